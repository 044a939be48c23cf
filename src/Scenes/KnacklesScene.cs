using UnityEngine;
using static SceneList;

public static class KnacklesScene
{
	public static void Build()
	{
		MainCamera(new Vector3(0, 1.5f, -4));

		// Entering Idle picks the next movement, whose int parameter takes the animator there; the
		// movements run out back to Idle, and leaving Walk picks again.
		var animator = Add<Animator>("Knackles");
		animator.AddState("Idle", new KnacklesStateMachine());
		animator.AddState("Walk", 4f, new KnacklesStateMachineWalk());
		animator.AddState("RotRandom", 2f);
		animator.AddState("RotCasual", 3f);
		animator.AddState("Jump", 1f);
		Model("body", animator.transform, new Vector3(1, 2, 1));
		animator.gameObject.AddComponent<KnacklesMotions>();
		var sounds = animator.gameObject.AddComponent<KnaclesSounds>();
		sounds.KnaclesAudioSource = animator.gameObject.AddComponent<AudioSource>();
		sounds.VRAudios = new[] { Clip("VRAudios0", 2f), Clip("VRAudios1", 3f), Clip("VRAudios2", 1.5f) };
	}
}
