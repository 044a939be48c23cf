/*
 * Scrolls the grass material's texture in step with how far this object has moved on x and z since
 * Start. It also holds the grass transform at its starting world rotation every frame.
 */
using UnityEngine;

public class GrassTerrainController : MonoBehaviour
{
	public Transform grass;
	public float offsetCoefficient;

	private Vector3 startingPosition;
	private Quaternion grassStartingRotation;

	// Use this for initialization
	void Start ()
	{
		startingPosition = transform.position;
		grassStartingRotation = grass.rotation;
	}
	
	// Update is called once per frame
	void Update ()
	{
		var finalPosition = transform.position;
		// The offset is offsetCoefficient × the distance moved; a coefficient of 0.1 and a 20-unit
		// move along z gives (0, 2). Reading .material gives this renderer its own material
		// instance.
		grass.GetComponent<Renderer>().material.mainTextureOffset = offsetCoefficient * new Vector2(finalPosition.x - startingPosition.x, finalPosition.z - startingPosition.z);
		grass.rotation = grassStartingRotation;
	}

}
