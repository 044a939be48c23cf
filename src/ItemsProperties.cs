/*
 * Scene-wide holder for a configured list of obstacles, reached through the static Instance set in
 * Awake; the last instance to wake replaces any earlier one.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemsProperties : MonoBehaviour
{
	public List<Obstacle> obstacles;

	public static ItemsProperties Instance { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
