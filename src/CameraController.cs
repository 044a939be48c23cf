/*
 * In each LateUpdate, while the person is the rooster and not smashed, adds a time-based sine
 * offset to the camera's local x and one unit each to its local y and z.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(!PlayerPrefs.GetString("sanicType").Equals("doll")){
		}
	}
	
	// Update is called once per frame
	void LateUpdate () {
		//if the player is the rooster, we introduce a sinus effect
		if (PersonController.Instance.IsRooster && !PersonController.Instance.smashed) {
			transform.localPosition = new Vector3 (transform.localPosition.x + Mathf.Sin (Time.time/5)*4,transform.localPosition.y+1,transform.localPosition.z+1);
		}
	}
}
