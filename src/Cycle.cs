/*
 * Moves the object up and down on a sine wave centred at height 7 while keeping x and z. Each
 * frame it eases the wave's speed and amplitude toward the slow-large or the fast-small pair, as
 * largeAndSlow selects.
 */
using UnityEngine;

public class Cycle : MonoBehaviour {

	public float offset;
	public float timer;

	public float currSpeed = 1f;
	public float currRange = 5f;

	public float slowSpeed = 1f;
	public float largeRange = 5f;

	public float fastSpeed = 7f;
	public float smallRange = 1.5f;

	public float changeSpeed = 1.5f;
	public float changeRange = 1f;

	public bool largeAndSlow = true;


	void Update () {
		timer = (timer + Time.deltaTime * currSpeed) % 6.28318548f;
		// The amplitude currRange sets the swing: with 5 the height runs from 2 to 12.
		transform.position = new Vector3 (transform.position.x,Mathf.Sin (timer) * currRange + 7f, transform.position.z );

		// MoveTowards changes each value by at most changeSpeed or changeRange per second, so
		// switching modes blends smoothly.
		if (largeAndSlow) {
			currSpeed = Mathf.MoveTowards (currSpeed, slowSpeed, Time.deltaTime * changeSpeed);
			currRange = Mathf.MoveTowards (currRange, largeRange, Time.deltaTime * changeRange);
		} else {
			currSpeed =Mathf.MoveTowards (currSpeed, fastSpeed, Time.deltaTime * changeSpeed);
			currRange =Mathf.MoveTowards (currRange, smallRange, Time.deltaTime * changeRange);
		}
	}
}
