/*
 * A timed motion attached to a game object. AddMotion starts one: after the delay it runs for the
 * given time along a curve (Linear, Smooth or SquareRoot) from the first vector to the second
 * (FromTo) or from where the object is to the first vector (To). An Abstract motion only moves its
 * AbstractVector, for callers that read it; a Position motion moves the object (local or world
 * position) by adding each frame's change, so other code moving the object at the same time keeps
 * its share, and onlyX / onlyY keep it to one axis. realTime runs on unscaled time, loop starts it
 * over instead of ending. When it ends, OnEnd is raised and the motion removes itself.
 */
using UnityEngine;

public class Motion : MonoBehaviour
{
	public enum MotionType { Abstract, Position }

	public enum BehaviourType { FromTo, To }

	public enum FunctionType { Linear, Smooth, SquareRoot }

	public event System.Action OnEnd;

	public Vector3 AbstractVector { get; private set; }

	private MotionType type;
	private BehaviourType behaviour;
	private FunctionType function;
	private float time, delay, elapsed;
	private Vector3 from, to, applied;
	private bool local, realTime, loop, onlyX, onlyY;
	private bool started;

	public static Motion AddMotion(GameObject gObj, MotionType type, BehaviourType behaviour, FunctionType function,
		float time, float delay, Vector3 first, Vector3 second,
		bool local, bool realTime = false, bool loop = false, bool onlyX = false, bool onlyY = false)
	{
		Motion motion = gObj.AddComponent<Motion>();
		motion.type = type;
		motion.behaviour = behaviour;
		motion.function = function;
		motion.time = time;
		motion.delay = delay;
		motion.from = behaviour == BehaviourType.FromTo ? first : Vector3.zero;
		motion.to = behaviour == BehaviourType.FromTo ? second : first;
		motion.local = local;
		motion.realTime = realTime;
		motion.loop = loop;
		motion.onlyX = onlyX;
		motion.onlyY = onlyY;
		motion.AbstractVector = motion.from;
		return motion;
	}

	public static void RemoveMotions(GameObject gObj)
	{
		foreach (Motion motion in gObj.GetComponents<Motion>())
		{
			motion.enabled = false;
			Destroy(motion);
		}
	}

	private Vector3 CurrentPosition
	{
		get { return local ? transform.localPosition : transform.position; }
	}

	private void Begin()
	{
		started = true;
		if (type == MotionType.Position)
		{
			applied = CurrentPosition;
			if (behaviour == BehaviourType.To)
			{
				from = applied;
			}
		}
	}

	private float Shape(float t)
	{
		switch (function)
		{
			case FunctionType.Smooth:
				return t * t * (3 - 2 * t);
			case FunctionType.SquareRoot:
				return Mathf.Sqrt(t);
			default:
				return t;
		}
	}

	private void Apply(Vector3 value)
	{
		AbstractVector = value;
		if (type != MotionType.Position)
		{
			return;
		}

		Vector3 delta = value - applied;
		applied = value;
		if (onlyX)
		{
			delta = new Vector3(delta.x, 0, 0);
		}
		if (onlyY)
		{
			delta = new Vector3(0, delta.y, 0);
		}
		if (local)
		{
			transform.localPosition += delta;
		}
		else
		{
			transform.position += delta;
		}
	}

	void Update()
	{
		elapsed += realTime ? Time.unscaledDeltaTime : Time.deltaTime;
		if (elapsed < delay)
		{
			return;
		}
		if (!started)
		{
			Begin();
		}

		float t = time > 0 ? (elapsed - delay) / time : 1;
		if (t < 1)
		{
			Apply(Vector3.Lerp(from, to, Shape(t)));
			return;
		}

		Apply(to);
		if (loop)
		{
			elapsed = delay;
			Apply(from);
			return;
		}

		Destroy(this);
		if (OnEnd != null)
		{
			OnEnd();
		}
	}
}
