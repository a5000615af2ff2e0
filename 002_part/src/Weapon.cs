/// <summary>
/// A rifle of the player's. Level 0 means it is not owned; upgrades raise it up to maxLevel.
/// </summary>
public class Weapon {

    public string name;

    public int level;

    public int maxLevel = 5;

    public Weapon(string name) {
        this.name = name;
    }

    public bool hasWeapon() {
        return level > 0;
    }

    public bool isTopLevel {
        get { return level >= maxLevel; }
    }
}
