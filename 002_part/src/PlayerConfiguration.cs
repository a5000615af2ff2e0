/// <summary>
/// The player's progress and purse. endlessSniperWeaponIndex is 0 for no rifle, 1 for Sniper and 2
/// for SVD.
/// </summary>
public class PlayerConfiguration {

    public int level = 1;

    public int gold;

    public int cash;

    public int endlessSniperWeaponIndex;

    public int maxEndlessSniperWave;

    public int killZombieCount;

    public int deaths;

    public int shootHeadCount;

    public bool isNotNewToScopeMode;

    public int GetLevel() {
        return level;
    }
}
