/*
 * Shared helpers. GUI rects are laid out for a 1024 x 768 screen and scaled by Screen.width / 1024
 * (by Screen.height / 768 with scaleByHeight); centerVertically moves the layout down so that its
 * 768 rows sit in the middle of the screen, fromScreenCenter takes x and y as the offset of the
 * rect from the middle of the screen. Also random helpers, a ground-plane distance, mesh sizes,
 * animation timing, GUIText fonts and a camera visibility test for renderers.
 */
using UnityEngine;

public static class Tools
{
	private const float LayoutWidth = 1024f;
	private const float LayoutHeight = 768f;

	public static Rect ScaledRect(float x, float y, float width, float height,
		bool centerVertically = false, bool fromScreenCenter = false, bool scaleByHeight = false)
	{
		float scale = scaleByHeight ? Screen.height / LayoutHeight : Screen.width / LayoutWidth;
		Rect rect = new Rect(x * scale, y * scale, width * scale, height * scale);
		if (fromScreenCenter)
		{
			rect.x += (Screen.width - rect.width) / 2;
			rect.y += (Screen.height - rect.height) / 2;
		}
		else if (centerVertically)
		{
			rect.y += (Screen.height - LayoutHeight * scale) / 2;
		}
		return rect;
	}

	public static Rect ScaleRect(Rect rect, bool centerVertically = false, bool fromScreenCenter = false)
	{
		return ScaledRect(rect.x, rect.y, rect.width, rect.height, centerVertically, fromScreenCenter);
	}

	public static float ScaleScalar(float value)
	{
		return value * Screen.width / LayoutWidth;
	}

	public static bool RandomBool
	{
		get { return Random.value < 0.5f; }
	}

	// An exponentially distributed value with the given average, kept between min and max.
	public static float RandomExp(float min, float average, float max)
	{
		float value = average > 0 ? -average * Mathf.Log(1 - Random.value) : min;
		return Mathf.Clamp(value, min, max);
	}

	// Picks an index with a chance proportional to its weight.
	public static int IntFromProbabilities(float[] probabilities)
	{
		float total = 0;
		foreach (float probability in probabilities)
		{
			total += probability;
		}

		float pick = Random.value * total;
		for (int i = 0; i != probabilities.Length; i++)
		{
			pick -= probabilities[i];
			if (pick < 0)
			{
				return i;
			}
		}
		return probabilities.Length - 1;
	}

	// Distance on the ground plane (x and z).
	public static float Distance2D(Vector3 a, Vector3 b)
	{
		return Vector2.Distance(new Vector2(a.x, a.z), new Vector2(b.x, b.z));
	}

	public static Vector3 GetScaledMeshSize(GameObject gObj)
	{
		MeshFilter meshFilter = gObj.GetComponentInChildren<MeshFilter>();
		return Vector3.Scale(meshFilter.sharedMesh.bounds.size, meshFilter.transform.lossyScale);
	}

	// Sets the clip's playing speed so that it lasts duration seconds.
	public static void SetAnimationDuration(Animation animation, string clipName, float duration)
	{
		AnimationState state = animation[clipName];
		state.speed = state.length / duration;
	}

	// Changes the font while keeping the colour the text's material already has.
	public static void SetFont(GUIText text, Font font)
	{
		Color color = text.material.color;
		text.font = font;
		text.material.color = color;
	}

	public static bool IsVisibleFrom(this Renderer renderer, Camera camera)
	{
		Plane[] planes = GeometryUtility.CalculateFrustumPlanes(camera);
		return GeometryUtility.TestPlanesAABB(planes, renderer.bounds);
	}
}
