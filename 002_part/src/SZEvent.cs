using UnityEngine;

/// <summary>
/// An event of a wave's state: activeSZEvent starts it, and it sets isDone when it is over.
/// </summary>
public abstract class SZEvent : MonoBehaviour {

    public bool isDone;

    public int _fkInstanceID;

    public abstract void activeSZEvent();
}
