/*
 * Keeps one news holder alive across scene loads, with posts kept in tweetsArray.
 */
using System.Collections;
using UnityEngine;

public class tweetsController : MonoBehaviour {

	public static tweetsController Instance;
	public ArrayList tweetsArray;
	private void Awake()
	{
		// A later copy destroys its own GameObject.
		if(Instance)
		{
			DestroyImmediate(gameObject);
		}
		else
		{
			DontDestroyOnLoad(gameObject);
			Instance = this;
		}
		tweetsArray = new ArrayList();

	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
