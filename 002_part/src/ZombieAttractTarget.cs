using System.Collections;
using UnityEngine;

/// <summary>
/// A target that zombies follow; it dies when a wave ends.
/// </summary>
public class ZombieAttractTarget : MonoBehaviour {

    public IEnumerator die() {
        Destroy(gameObject);
        yield break;
    }
}
