using System.Collections.Generic;

/// <summary>
/// The player's game state: configuration, daily tasks and the rifles, with gold and cash added
/// through addGold and addCash.
/// </summary>
public class GameSetting {

    private static GameSetting instance;

    public PlayerConfiguration playerConfiguration = new PlayerConfiguration();

    public DailyTaskController dailyTaskController = new DailyTaskController();

    public List<Weapon> weapons = new List<Weapon> { new Weapon("Sniper"), new Weapon("SVD") };

    public static GameSetting GetInstance() {
        if (instance == null) {
            instance = new GameSetting();
        }
        return instance;
    }

    public Weapon weaponWithName(string name) {
        return weapons.Find(w => w.name == name);
    }

    public void addGold(int gold) {
        playerConfiguration.gold += gold;
    }

    public void addCash(int cash) {
        playerConfiguration.cash += cash;
    }
}
