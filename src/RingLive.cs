/*
 * Gives each spawned ring a fixed lifetime: after 3 seconds it shrinks to zero over 1 second, and
 * it is destroyed at 6 seconds.
 */
using UnityEngine;
using System.Collections;

public class RingLive : MonoBehaviour {
    // Use this for initialization
    void Start () {
        LeanTween.scale(gameObject, new Vector3(0,0,0), 1f).setDelay(3f).setEase(LeanTweenType.easeInBack);
        // Started by a string name, which must match the coroutine method exactly.
        StartCoroutine("Dissmis");
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    IEnumerator Dissmis()
    {
        yield return new WaitForSeconds(6f);
        Destroy(gameObject);
    }
}
