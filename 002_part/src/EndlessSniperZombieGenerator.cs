using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns num zombies of the kinds in zombieList, one every deltaTime, each a GameObject named after
/// its kind and tagged "zombie". When all are spawned and destroyed it is done and calls OnEventDone.
/// </summary>
public class EndlessSniperZombieGenerator : SZEvent {

    public EndlessZombieProfile endlessZombieProfile;

    public Action<SZEvent> OnEventDone;

    public int num;

    public string[] zombieList;

    public float deltaTime;

    public override void activeSZEvent() {
        isDone = false;
        StartCoroutine(spawn());
    }

    private IEnumerator spawn() {
        List<GameObject> zombies = new List<GameObject>();
        for (int i = 0; i < num; i++) {
            if (i > 0) {
                yield return new WaitForSeconds(deltaTime);
            }
            GameObject zombie = new GameObject(zombieList[i]);
            zombie.tag = "zombie";
            zombies.Add(zombie);
        }
        while (zombies.Exists(z => z != null)) {
            yield return null;
        }
        isDone = true;
        OnEventDone(this);
    }
}
