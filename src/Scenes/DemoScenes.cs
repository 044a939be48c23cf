using UnityEngine;

public static class DemoScenes
{
	public static void Register()
	{
	}
}
