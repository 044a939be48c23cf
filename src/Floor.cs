/*
 * Marks floor objects; IsFloor reports whether a game object carries this component.
 */
using UnityEngine;

public class Floor : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static bool IsFloor(GameObject gObj)
	{
		return gObj.GetComponent<Floor>() != null;
	}
}
