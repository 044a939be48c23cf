/*
 * While enabled, moves this object by position every second, in its parent's space.
 */
using UnityEngine;

public class ConstantMotion : MonoBehaviour
{
	public Vector3 position;

	void Update()
	{
		transform.localPosition += position * Time.deltaTime;
	}
}
