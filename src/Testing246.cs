/*
 * Moves this object to x = 5 over two seconds, then passes the string "hi" back to tweenFinished
 * as the completion parameter.
 */
using UnityEngine;

public class Testing246 : MonoBehaviour {
	float nextElapsed = 0f;
	public GameObject tweenAlpha ;
	public float gameScale = 1.0f;

	// Use this for initialization
	void Start () {
		System.Object testingObj = "hi";
		LeanTween.moveX( this.gameObject, 5.0f, 2.0f ).setOnComplete(tweenFinished, testingObj);
	}

	void tweenFinished(System.Object obj){
		string test = obj as string;
	}



	
}
