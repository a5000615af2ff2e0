using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads levels and keeps the stack of opened ones. transmitObject hands a value to the next level.
/// </summary>
public class LevelController {

    private static LevelController instance;

    public object transmitObject;

    public Stack<string> levelStack = new Stack<string>();

    public static LevelController GetInstance() {
        if (instance == null) {
            instance = new LevelController();
        }
        return instance;
    }

    public void loadLevelWithLoadingScen(string name) {
        levelStack.Push(name);
        Application.LoadLevel(name);
    }

    public void loadLevelWithClearStack(string name) {
        levelStack.Clear();
        loadLevelWithLoadingScen(name);
    }
}
