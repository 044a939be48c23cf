/*
 * Moves go toward z = 100 over ten seconds, jumps it to the five-second point by setting passed
 * and updating once, then pauses it. Meanwhile go2 grows linearly to 1.5 times its scale.
 */
using UnityEngine;

public class TestingIssue2 : MonoBehaviour {
	public RectTransform rect;
	public GameObject go;
	public GameObject go2;

	private LTDescr descr;
	private bool set = false;	

	// Use this for initialization
	void Start () {
		descr = LeanTween.move(go,new Vector3(0.0f,0.0f,100.0f),10.0f);
		descr.passed = 5;
		descr.updateNow();
		descr.pause();


		LeanTween.scaleX( go2, (go2.transform.localScale*1.5f).x, 15.0f ).setEase (LeanTweenType.easeLinear);
		LeanTween.scaleY( go2, (go2.transform.localScale*1.5f).y, 15.0f ).setEase (LeanTweenType.easeLinear );
		LeanTween.scaleZ( go2, (go2.transform.localScale*1.5f).z, 15.0f ).setEase (LeanTweenType.easeLinear );
	}
	
	// Update is called once per frame
	void Update () {
		// After five unscaled seconds the paused move resumes, and the set flag makes sure this
		// happens on one frame only.
		if (Time.unscaledTime > 5 && !set) {
			set = true;

			descr.resume();
			Debug.Log("resuming");
		}
	}
}
