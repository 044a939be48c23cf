using UnityEngine;

public static class ClassicSanicScene
{
	public static void Build()
	{
	}
}
