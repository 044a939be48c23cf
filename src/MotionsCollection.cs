/*
 * Groups motions so that a caller can read them by index and learn when all of them have ended:
 * OnMotionsEnd is raised once the last added motion raises its OnEnd.
 */
using System.Collections.Generic;

public class MotionsCollection
{
	public event System.Action OnMotionsEnd;

	private readonly List<Motion> motions = new List<Motion>();
	private int running;

	public Motion this[int index]
	{
		get { return motions[index]; }
	}

	public void AddMotion(Motion motion)
	{
		motions.Add(motion);
		running++;
		motion.OnEnd += () =>
		{
			running--;
			if (running == 0 && OnMotionsEnd != null)
			{
				OnMotionsEnd();
			}
		};
	}
}
