/*
 * Creates two opposing move tweens on this object and pauses both by id right away. Pressing A
 * resumes the move to 100, and pressing D resumes the move back to zero.
 */
using UnityEngine;

public class TestingIssue : MonoBehaviour {

	private LTDescr lt;
	private LTDescr ff;

	private int id;
	private int fid;

	// Use this for initialization
	void Start () {
		LeanTween.init ();

		lt = LeanTween.move(gameObject, 100.0f*Vector3.one, 2.0f ); 
		id = lt.id;

		LeanTween.pause (id);

		ff = LeanTween.move(gameObject, Vector3.zero, 2.0f );
		fid = ff.id;
		
		LeanTween.pause (fid);

		
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.A)) {
			LeanTween.resume(id);
		}

		if (Input.GetKeyDown (KeyCode.D)) {
			LeanTween.resume(fid);
		}
	
	}
}
