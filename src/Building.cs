/*
 * Holds building data set in the inspector: its type, distance and length, plus flags for the left
 * side and left rotation. It runs no logic.
 */
using UnityEngine;

public class Building : MonoBehaviour {
	public enum BuildingType {Roadside = 0, Mountain=1, Risefield=2, Other=3, Common = Roadside }
	public BuildingType buildingType;
	public float distance;
	public bool noLeft;
	public float length;
	public bool rotateLeft = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
