/*
 * Smooths a value that changes every frame: Add records one sample and GetSmoothFloat gives the
 * average of the last smoothRate samples. Float is the one kind of value it smooths.
 */
using System.Collections.Generic;
using System.Linq;

public class SmoothUnit
{
	public enum SmoothUnitType { Float }

	private readonly int smoothRate;
	private readonly Queue<float> values = new Queue<float>();

	public SmoothUnit(SmoothUnitType type, int smoothRate)
	{
		this.smoothRate = smoothRate;
	}

	public void Add(float value)
	{
		values.Enqueue(value);
		if (values.Count > smoothRate)
		{
			values.Dequeue();
		}
	}

	public float GetSmoothFloat()
	{
		return values.Average();
	}
}
