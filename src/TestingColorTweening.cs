/*
 * Tweens a colour from red to green over one second and logs each step along with the extra
 * parameter array, which holds the string "2".
 */
using UnityEngine;

public class TestingColorTweening : MonoBehaviour {

	// Use this for initialization
	void Start () {
		LeanTween.value(this.gameObject, Color.red, Color.green, 1.0f ).setOnUpdate( OnTweenUpdate ).setOnUpdateParam( new object[]{ "" + 2 } );
	}

	void OnTweenUpdate (Color update, System.Object obj) {
		object[] nowObj = obj as object[];
		Debug.Log ("update:" + update+" obj:"+nowObj[0]);
	}
}
