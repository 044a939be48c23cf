/*
 * Marks wall objects; IsWall reports whether a game object carries this component.
 */
using UnityEngine;

public class Wall : MonoBehaviour {

	public static bool IsWall(GameObject gObj)
	{
		return gObj.GetComponent<Wall>() != null;
	}
}
