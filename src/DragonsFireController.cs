/*
 * Lets other code set the height of the BurntPlane child under ModelHolder, keeping its x and z
 * unchanged. The plane is looked up by path on every access.
 */
using UnityEngine;

public class DragonsFireController : MonoBehaviour {

	private Transform Plane
	{
		get { return transform.Find("ModelHolder").Find("BurntPlane"); }
	}

	public void SetRoadHeight(float height)
	{
		Plane.localPosition = new Vector3(
			Plane.localPosition.x,
			height,
			Plane.localPosition.z
			);
	}

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
