/*
 * While Blinking is true, toggles every renderer on this object and its descendants every half
 * period. Turning blinking off shows them all again.
 */
using UnityEngine;

public class BlinkingRenderer : MonoBehaviour {

	public float period;
	private float nextChangeVisibility;
	private bool visible;
	private bool blinking;
	public bool Blinking {
		get {
			return blinking;
		}
		set {
			if (blinking == value) {
				return;
			}
			blinking = value;
			if(blinking){
				// The first switch comes half a period after blinking starts.
				nextChangeVisibility = Time.time + period / 2f;	
				visible = true;
			}
			else {
				visible = true;
				SetVisibilityRecursive (transform, visible);
			}
		}
	}

	// Use this for initialization
	void Start () {
		blinking = false;		
	}
	
	// Update is called once per frame
	void Update () {
		if (!blinking)
			return;

		if(Time.time >= nextChangeVisibility){
			visible = !visible;
			SetVisibilityRecursive(transform, visible);
			// Adding to the scheduled time rather than to the current time keeps the rhythm steady
			// despite uneven frames. With a period of 1, switches fall every 0.5 s.
			nextChangeVisibility += period / 2f;
		}
	}

	private static void SetVisibilityRecursive (Transform target, bool vis){
		Renderer targetRenderer = target.GetComponent<Renderer>();
		if(targetRenderer != null)
			targetRenderer.enabled = vis;
		foreach(Transform child in target){
			SetVisibilityRecursive(child, vis);
		}
	}
}
