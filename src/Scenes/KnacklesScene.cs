using UnityEngine;

public static class KnacklesScene
{
	public static void Build()
	{
	}
}
