/*
 * Starts an x-move tween and keeps its id, so that a later call can look up its descriptor and log
 * whether it is still tweening.
 */
using UnityEngine;

public class TestingDescr : MonoBehaviour {

	private int tweenId;
	public GameObject go;

	public void startTween () {
		tweenId = LeanTween.moveX( go, 10f, 1f).id;
		Debug.Log ("tweenId:" + tweenId);
	}

	public void checkTweenDescr(){
		LTDescr descr = LeanTween.descr(tweenId);
		Debug.Log ("descr:"+descr);

		Debug.Log("isTweening:"+LeanTween.isTweening(tweenId));
	}
	
}
