/*
 * Builds the museum scene: fog, camera, a floor plane, the ring spawn point and two looping music
 * sources, the second one muted. MuseumOfDerpManager then gets its sounds, a ring template kept
 * under the prefab holder, and one figure per entry in models as its children.
 * MySanicSystemManager is wired to the head, arm and leg joints of the three runner figures. Those
 * joints are found by child name, so the Figure loop must run before the lookups. Last, a canvas
 * of buttons and a slider is bound to the methods of both managers.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static SceneList;

public static class MuseumOfDerpScene
{
	// Browsing order: the manager's children in this order.
	static readonly string[] models = { "SanicRunner", "SanicClassicRunner", "FutureSanic", "TailsDollsPrefab", "Sanichu", "Sanichu_G", "Sanichu_Sphere", "DankeyKang" };
	/// <summary>
	/// These names serve both as legacy clip names and as Animator state names.
	/// </summary>
	static readonly string[] moves = { "jump", "bend", "fallBoth" };

	public static void Build()
	{
		RenderSettings.fog = true;
		RenderSettings.fogColor = new Color(0.5f, 0.6f, 0.7f);
		MainCamera(new Vector3(0, 2, -8));
		Model("Plane", null, new Vector3(20, 0.1f, 20));
		var ringInstancer = Obj("ringInstancer");
		ringInstancer.transform.position = new Vector3(0, 6, 0);
		// Both music sources loop 120-second clips. Only the gangsta one is muted.
		Music("UIAudioSource", "BGMusic");
		Music("GangstaUIAudioSource", "DankMusic").mute = true;

		var manager = Add<MuseumOfDerpManager>("MuseumOfDerpManager");
		manager.gameObject.AddComponent<AudioSource>().playOnAwake = false;
		manager.jumpSound = Clip("jumpSound", 0.5f);
		manager.ringSound = Clip("ringSound", 0.5f);
		manager.slideSound = Clip("slideSound", 0.5f);
		manager.fallingSound = Clip("fallingSound", 1f);
		manager.ringInstancer = ringInstancer;
		// The ring template sits under the prefab holder with a Rigidbody and RingLive. The
		// manager receives it together with the spawn point at height 6.
		var ring = Model("Ring", PrefabHolder(), new Vector3(1, 1, 0.2f));
		ring.AddComponent<Rigidbody>();
		ring.AddComponent<RingLive>();
		manager.ringObject = ring;
		// Three figures count as runners: SanicRunner and SanicClassicRunner (their names contain
		// Runner) and FutureSanic. Only TailsDollsPrefab uses legacy animation.
		foreach (string model in models)
			Figure(model, manager.transform, model.Contains("Runner") || model == "FutureSanic", model == "TailsDollsPrefab");

		var sanic = Add<MySanicSystemManager>("MySanicSystemManager");
		sanic.minScale = 0.5f;
		sanic.maxScale = 3f;
		sanic.mySanicInflated = Clip("mySanicInflated", 0.5f);
		sanic.mySanicDeinflated = Clip("mySanicDeinflated", 0.5f);
		// Find looks only at direct children of the manager, which Figure named exactly after
		// these model names.
		var future = manager.transform.Find("FutureSanic").GetComponent<Character>();
		var classic = manager.transform.Find("SanicClassicRunner").GetComponent<Character>();
		var modern = manager.transform.Find("SanicRunner").GetComponent<Character>();
		sanic.headJoint_Future = future.headJNT; sanic.armJoints_Future = future.armsJNT; sanic.feetJoints_Future = future.legsJNT;
		sanic.headJoint_Classic = classic.headJNT; sanic.armJoints_Classic = classic.armsJNT; sanic.feetJoints_Classic = classic.legsJNT;
		sanic.headJoint_Modern = modern.headJNT; sanic.armJoints_Modern = modern.armsJNT; sanic.feetJoints_Modern = modern.legsJNT;

		var ui = Obj("Canvas").transform;
		// A null label leaves the button without text. An empty string creates an empty Text that
		// the manager can fill later.
		Button Btn(string name, UnityAction call, string label = null)
		{
			var button = Add<Button>(name, ui);
			button.onClick.AddListener(call);
			if (label != null)
				Add<Text>(name + "Label", button.transform).text = label;
			return button;
		}
		manager.PlayButton = Btn("PlayButton", manager.pausePlayButton, "||");
		manager.muteMusicButton = Btn("muteMusicButton", manager.muteBgMusic, "");
		manager.PixelGlasses = Btn("PixelGlasses", manager.showGlasses);
		manager.ObeyHat = Btn("ObeyHat", manager.showHat);
		manager.gangsta = Btn("gangsta", manager.showBling);
		Btn("Jump", manager.Jump);
		Btn("Slide", manager.Slide);
		Btn("Fall", manager.Fall);
		Btn("Next", manager.NextModelButton);
		Btn("Previous", manager.PreviousModelButton);
		Btn("DropRings", manager.dropTheRings);
		Btn("Fog", manager.changeFog);
		Btn("MorphHead", sanic.MorphHead);
		Btn("MorphArms", sanic.MorphArms);
		Btn("MorphLegs", sanic.MorphLegs);
		Btn("LoadSanic", sanic.LoadSanic);
		Btn("RestoreSanic", sanic.RestoreSanic);
		Btn("Back", manager.loadMainScene);
		Btn("ClassicSanic", manager.loadRagdollScene);
		var slider = Add<Slider>("speedSliderAnim", ui);
		// The value is set before the listener is added, so this 0.5 starting value does not call
		// changeSpeedAnim.
		slider.value = 0.5f;
		slider.onValueChanged.AddListener(manager.changeSpeedAnim);
		manager.speedSliderAnim = slider;
	}

	static AudioSource Music(string name, string clip)
	{
		var source = Add<AudioSource>(name);
		source.clip = Clip(clip, 120f);
		source.loop = true;
		return source;
	}

	// A model: Character on the root and ModelHolder/<name>_model with the Animator (states idle, jump, bend,
	// fallBoth) or a legacy Animation with those clips. Runners also get the joints, named as MainScene's
	// runner names them (Character loads what MySanicSystemManager saves under these names), and the hidden
	// hat, glasses, bling and pendant.
	static void Figure(string name, Transform parent, bool runner, bool legacy)
	{
		var character = Add<Character>(name, parent);
		var inner = Obj(name + "_model", Obj("ModelHolder", character.transform).transform).transform;
		// Legacy figures get the three clips, one second each. The others get an Animator with
		// idle plus the same three moves as one-second states.
		if (legacy)
		{
			var animation = inner.gameObject.AddComponent<Animation>();
			foreach (string move in moves)
				animation.AddClip(new AnimationClip { name = move, length = 1f }, move);
		}
		else
		{
			var animator = inner.gameObject.AddComponent<Animator>();
			animator.AddState("idle");
			foreach (string move in moves)
				animator.AddState(move, 1f);
		}
		Model("body", inner, new Vector3(1, 2, 1));
		// Non-runners end here, with no joints and no accessories.
		if (!runner)
			return;

		Transform Joint(string joint) { return Obj(joint, inner).transform; }
		character.headJNT = Joint("Head_JNT");
		character.armsJNT = new[] { Joint("L_Arm_JNT"), Joint("R_Arm_JNT") };
		character.legsJNT = new[] { Joint("L_Leg_JNT"), Joint("R_Leg_JNT") };
		GameObject Accessory(string accessory, Transform on)
		{
			var go = Model(accessory, on, new Vector3(0.5f, 0.3f, 0.5f));
			go.SetActive(false);
			return go;
		}
		// The hat and glasses hang from the head joint. The bling and pendant sit on the model
		// itself. All four start hidden.
		character.ObeyHat = Accessory("Hat", character.headJNT);
		character.PixGlasses = Accessory("Glasses", character.headJNT);
		character.GangstaBling = Accessory("Bling", inner);
		character.GangstaPendent = Accessory("Pendant", inner);
	}
}
