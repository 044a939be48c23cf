/*
 * Remembers the world position and rotation it has at Awake and restores both when Restart is
 * called.
 */
using UnityEngine;

public class ResettableObject : MonoBehaviour 
{
    private Vector3 startPos;
    private Quaternion startRot;

  void Awake()
  {
      startPos = transform.position;
      startRot = transform.rotation;
  }
   
	void Update () 
    {
	}

    public void Restart()
    {
        transform.position = startPos;
        transform.rotation = startRot;
    }
}
