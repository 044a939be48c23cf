/*
 * Turns headJoint toward a goal with a slerp each frame. It first tries a fixed point two units
 * above the world origin. Only when that point lies behind the character beyond tolerance does it
 * fall back to a random look point, renewed every half to full lookFrequency seconds.
 */
using UnityEngine;


public class HeadLookAt : MonoBehaviour 
{
	[HideInInspector]
	public Vector3	 			lookGoal;

	public float 	lookFrequency = 3.0f; //frequency to look
	public Transform headJoint;

	private Quaternion 			origHeadRot;	

	// In Editor
	public float 	 tolerance;
	public Vector3   offsetRotation;
	private float timer;
	private float lookTimerMax = 1f;
	// Use this for initialization
	void  Start () 
	{
		lookGoal = Vector3.zero;
		origHeadRot = headJoint.localRotation;
	}	

	void Update ()
	{
		Vector3 checkGoal = Vector3.zero;
		checkGoal.y += 2;
		// Returning here also freezes the look timer.
		if (RotateHead(checkGoal,1))
		{
			return;
		}

		if(timer >= lookTimerMax)
        {
			PickRandomLookPoint();
        }
		timer += 1f * Time.deltaTime;
		RotateHead(lookGoal, 0.5f);
	}

	bool RotateHead(Vector3 goal, float speedMod = 1)
	{
		Vector3 charToGoal = goal - headJoint.position;
		float ahead = Vector3.Dot(charToGoal, transform.forward);

		if ( ahead >= -tolerance && goal.y >= -1)
		{
			Quaternion rotation = Quaternion.LookRotation(charToGoal, transform.right);
			rotation *= Quaternion.Euler(offsetRotation);
			// At 60 fps, full speed covers about 0.13 of the remaining angle per frame (8 / 60).
			headJoint.rotation = Quaternion.Slerp(headJoint.rotation , rotation, Time.deltaTime * 8f * speedMod);		
			return true;
		}
		return false;
	}

	public void Reset()
	{
		headJoint.localRotation = origHeadRot;
		PickRandomLookPoint();
	}

	public void PickRandomLookPoint()
	{
		Vector3 point = transform.position + transform.forward * 4;
		point += Random.onUnitSphere * 3f;

		// Keeps the goal at least 3 units high: y is clamped to 1, then raised by 2.
		point.y = Mathf.Max(1f, point.y);
		point.y += 2;

		lookGoal = point;
		timer = 0;
		lookTimerMax = UnityEngine.Random.Range(lookFrequency / 2, lookFrequency);
	}

	void OnDrawGizmos ()
	{
		Gizmos.DrawWireSphere(lookGoal, 0.1f);
	}

}
