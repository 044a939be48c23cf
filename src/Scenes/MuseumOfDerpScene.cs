using UnityEngine;

public static class MuseumOfDerpScene
{
	public static void Build()
	{
	}
}
