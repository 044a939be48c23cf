/*
 * Caps LeanTween at 20 tweens in Awake, then spawns one cube per frame, with its collider removed,
 * until 20 exist. Each cube moves on estimated time while the time scale is forced to zero every
 * frame.
 */
using UnityEngine;

public class TestingMaxTweens : MonoBehaviour {

	private int tweenIter;

	static System.Action gl;


	void Awake(){
		LeanTween.init(20);
	}
	void Update () {
		if (tweenIter < 20) {
			GameObject go = GameObject.CreatePrimitive( PrimitiveType.Cube );
			Destroy (go.GetComponent(typeof(BoxCollider)));
			LeanTween.moveX( go, 100f, 2f ).setUseEstimatedTime(true).setOnComplete(()=>{
				Debug.Log("finishes Time:"+Time.timeScale);
			} ).setDelay(0.1f);
			tweenIter++;
		} 

		Time.timeScale=0f;
	}
}
