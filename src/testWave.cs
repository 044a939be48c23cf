/*
 * The wave shown when hyperspeed starts. WaveTestingButton sets it off: for waveTime seconds the
 * object's renderer is shown while the object grows from its own size to waveScale times that,
 * then it is hidden and back to its size.
 */
using UnityEngine;

public class testWave : MonoBehaviour {

	public float waveTime = 1f;
	public float waveScale = 10f;

	private Vector3 startScale;
	private float waveStart;
	private bool waving;

	void Start ()
	{
		startScale = transform.localScale;
		GetComponent<Renderer>().enabled = false;
	}

	void Update ()
	{
		if (!waving)
		{
			return;
		}

		float t = (Time.time - waveStart) / waveTime;
		if (t >= 1)
		{
			waving = false;
			transform.localScale = startScale;
			GetComponent<Renderer>().enabled = false;
			return;
		}
		transform.localScale = startScale * Mathf.Lerp(1, waveScale, t);
	}

	public void WaveTestingButton()
	{
		waving = true;
		waveStart = Time.time;
		transform.localScale = startScale;
		GetComponent<Renderer>().enabled = true;
	}
}
