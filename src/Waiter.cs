/*
 * Waits WaitingTime seconds of game time from the moment it is added, then raises OnEnd and
 * removes itself.
 */
using UnityEngine;

public class Waiter : MonoBehaviour
{
	public event System.Action OnEnd;

	public float WaitingTime { get; set; }

	private float waited;

	void Update()
	{
		waited += Time.deltaTime;
		if (waited < WaitingTime)
		{
			return;
		}

		Destroy(this);
		if (OnEnd != null)
		{
			OnEnd();
		}
	}
}
