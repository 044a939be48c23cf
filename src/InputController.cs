/*
 * Turns touch and mouse drags into swipes. A drag starts when a finger touches the screen (or, with
 * no finger on it, when the left mouse button goes down) and is judged when it is let go: if it
 * went at least SwipeMinLength (measured on a 1024-wide screen) it is a swipe in its main
 * direction, which IsInput reports during that frame only. Touch screens also send the finger as a
 * mouse, so a mouse press made while a finger is down is ignored and each swipe counts once.
 * IsInput's maxTime limits how long the drag may have taken (SwipeMaxTime by default, any time
 * when negative); time here is real time, so swipes work while the game is paused.
 * IsTouchHandled tells that the touch let go in this frame was a swipe, so a button under it can
 * ignore the tap.
 */
using UnityEngine;

public class InputController : MonoBehaviour
{
	public enum InputType { SwipeUp, SwipeDown, SwipeLeft, SwipeRight }

	public static InputController Instance { get; private set; }

	private const float SwipeMinLength = 50f;
	private const float SwipeMaxTime = 0.5f;

	private int processedFrame = -1;
	private bool tracking, trackingTouch;
	private Vector2 startPosition;
	private float startTime;
	private bool swiped;
	private InputType swipe;
	private float swipeTime;

	void Awake()
	{
		Instance = this;
	}

	void Update()
	{
		ProcessInput();
	}

	public bool IsInput(InputType type, float maxTime = SwipeMaxTime)
	{
		ProcessInput();
		return swiped && swipe == type && (maxTime < 0 || swipeTime <= maxTime);
	}

	public bool IsTouchHandled
	{
		get
		{
			ProcessInput();
			return swiped;
		}
	}

	private void ProcessInput()
	{
		if (processedFrame == Time.frameCount)
		{
			return;
		}
		processedFrame = Time.frameCount;
		swiped = false;

		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Began)
			{
				Begin(touch.position, true);
			}
			else if (tracking && trackingTouch && (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled))
			{
				End(touch.position, touch.phase == TouchPhase.Ended);
			}
		}
		else if (Input.GetMouseButtonDown(0))
		{
			Begin(Input.mousePosition, false);
		}

		if (tracking && !trackingTouch && Input.GetMouseButtonUp(0))
		{
			End(Input.mousePosition, true);
		}
	}

	private void Begin(Vector2 position, bool touch)
	{
		tracking = true;
		trackingTouch = touch;
		startPosition = position;
		startTime = Time.unscaledTime;
	}

	private void End(Vector2 position, bool judge)
	{
		tracking = false;
		Vector2 delta = position - startPosition;
		if (!judge || delta.magnitude < Tools.ScaleScalar(SwipeMinLength))
		{
			return;
		}

		swiped = true;
		swipeTime = Time.unscaledTime - startTime;
		if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
		{
			swipe = delta.x > 0 ? InputType.SwipeRight : InputType.SwipeLeft;
		}
		else
		{
			swipe = delta.y > 0 ? InputType.SwipeUp : InputType.SwipeDown;
		}
	}
}
