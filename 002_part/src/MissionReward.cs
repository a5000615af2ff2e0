/// <summary>
/// The result of a run, handed to the score level through LevelController.transmitObject.
/// </summary>
public class MissionReward {

    public float lostHP;

    public bool isSuccess;

    public Resource resource = new Resource(0, 0);

    public int headshots;

    public int kills;

    public int exp;

    public int time;

    public int headshotCash;

    public int wave;

    public Resource endlessResource;
}
