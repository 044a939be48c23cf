/*
 * Shows "New Highscore!" in the middle of the screen for ShowTime seconds (real time) each time
 * showHighscore is set, then clears the flag.
 */
using UnityEngine;

public class NewHighscore : MonoBehaviour {

	public static NewHighscore Instance { get; private set; }

	public bool showHighscore;

	private const float ShowTime = 3f;
	private float shownTime;

	void Awake ()
	{
		Instance = this;
	}

	void Update ()
	{
		if (!showHighscore)
		{
			shownTime = 0;
			return;
		}

		shownTime += Time.unscaledDeltaTime;
		if (shownTime >= ShowTime)
		{
			showHighscore = false;
		}
	}

	void OnGUI ()
	{
		if (showHighscore)
		{
			GUI.Label(Tools.ScaledRect(0, -200, 400, 80, false, true), "New Highscore!");
		}
	}
}
