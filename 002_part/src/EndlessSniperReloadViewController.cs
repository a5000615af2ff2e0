/*
 * Plays a reload animation over a background. startReload stops any running animation and restarts
 * it, stepping through sprites reload0 to reload6 in seven equal slices of the duration, then
 * hides both objects.
 */
using UnityEngine;
using System.Collections;

public class EndlessSniperReloadViewController : MonoBehaviour {

    public GameObject g;

    public GameObject bg;

    private float duration;

    public bool test;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Ticking test in the Inspector plays one 2-second reload.
        if (test)
        {
            startReload(2.0f);
            test = false;
        }
	}

    public void startReload(float duration)
    {
        this.duration = duration;
        StopAllCoroutines();
        StartCoroutine(reload());
    }

    private IEnumerator reload()
    {
        bg.SetActive(true);
        g.SetActive(true);
        g.GetComponent<UISprite>().spriteName = "reload0";
        // With duration 2.0, each of the seven frames lasts about 0.29 s.
        float clipTime = duration / 7;
        yield return new WaitForSeconds(clipTime);

        for (int i = 0; i < 6; i++)
        {
            g.GetComponent<UISprite>().spriteName = "reload" + (i + 1);
            yield return new WaitForSeconds(clipTime);
        }

        g.SetActive(false);

        bg.SetActive(false);

    }


}
