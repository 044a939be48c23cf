/*
 * Turns this object every frame so its forward axis points at GameController's active camera.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.LookAt(GameController.ActiveCamera.transform);
	}
}
