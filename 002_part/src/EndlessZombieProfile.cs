/// <summary>
/// The current wave's zombie strength, as multipliers of attack and HP.
/// </summary>
public class EndlessZombieProfile {

    public float attack_Rate;

    public float hp_rate;
}
