/*
 * Plays this object's AudioSource at start when the "rev" preference is 0 or unset, and otherwise
 * stops it.
 */
using UnityEngine;

public class BGMRevisionMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt ("rev") == 0) {
			GetComponent <AudioSource> ().Play();
		} else {
			GetComponent <AudioSource> ().Stop();
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
