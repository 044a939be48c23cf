/*
 * Exercises three scenes. In MuseumOfDerp the user browses models, plays moves, adds accessories,
 * drops rings, changes the fog and morphs joints. In ClassicSanic they shuffle the figure and drag
 * an eye rig, and in Knackles the animator picks moves. State passes between visits through
 * PlayerPrefs, so many tests leave a scene with a Back or goBack button and reload it, or call
 * Engine.Reset, to check that the saved values come back. The tests locate objects by name and
 * drive buttons by clicking them, in the same way as the other test classes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Scenes 2-4: the museum, the customizer and Knackles, through the scenes as built.
public class MuseumTests : EngineTest
{
	/// <summary>
	/// One frame is stepped after loading so the manager has set its Instance before the test uses
	/// it.
	/// </summary>
	static MuseumOfDerpManager Museum()
	{
		Engine.LoadScene("MuseumOfDerp");
		Engine.Step();
		return MuseumOfDerpManager.Instance;
	}

	static AudioSource Source(string name) { return GameObject.Find(name).GetComponent<AudioSource>(); }
	static string Scene() { return SceneManager.GetActiveScene().name; }
	/// <summary>
	/// Arms come first, then legs, and the head last, so the head's scale is always the final
	/// element of the sequence.
	/// </summary>
	static IEnumerable<Transform> Joints(Character c) { return c.armsJNT.Concat(c.legsJNT).Append(c.headJNT); }

	[Theory]
	[InlineData("RetardedFriends", true, "SanicClassicRunner FutureSanic Sanichu Sanichu_G Sanichu_Sphere SanicRunner")]
	[InlineData("TailsDollActive DankeyKang", false, "DankeyKang TailsDollsPrefab FutureSanic SanicClassicRunner SanicRunner")]
	public void BrowsingSkipsLockedModelsBothWaysAndSavesTheChoice(string unlocked, bool next, string expected)
	{
		// Each listed key is stored as 1 to unlock that model before the museum loads.
		foreach (string key in unlocked.Split(' ', System.StringSplitOptions.RemoveEmptyEntries))
			PlayerPrefs.SetInt(key, 1);
		var manager = Museum();
		var seen = new List<string>();
		foreach (string _ in expected.Split(' '))
		{
			Click(next ? "Next" : "Previous");
			// Single requires exactly one active model after each click. The stored
			// CurrentDerpModel index must point at that same model, so the choice is saved on
			// every step.
			seen.Add(manager.SanicModel.Single(m => m.activeSelf).name);
			Assert.Equal(seen.Last(), manager.SanicModel[PlayerPrefs.GetInt("CurrentDerpModel")].name);
		}
		// The expected lists show locked models being skipped and browsing wrapping around. With
		// only TailsDollActive and DankeyKang unlocked, going back from SanicRunner visits five
		// models and returns to it.
		Assert.Equal(expected, string.Join(" ", seen));
	}

	[Fact]
	public void MovesPlayWithSoundsAndTheControlsSetSpeedPauseAndMute()
	{
		PlayerPrefs.SetInt("TailsDollActive", 1);
		var manager = Museum();
		var animator = GameObject.Find("SanicRunner_model").GetComponent<Animator>();
		Assert.False(manager.soundsSource.isPlaying);
		// Each button must switch the runner's animator to its state and start a move sound.
		foreach (var (button, state) in new[] { ("Jump", "jump"), ("Slide", "bend"), ("Fall", "fallBoth") })
		{
			Click(button);
			Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName(state));
			Assert.True(manager.soundsSource.isPlaying);
		}
		GameObject.Find("speedSliderAnim").GetComponent<Slider>().value = 0.25f;
		// A slider value of 0.25 must give an animator speed of 0.5.
		Assert.Equal(0.5f, animator.speed);

		var label = GameObject.Find("PlayButtonLabel").GetComponent<Text>();
		Click("PlayButton");
		// The play button toggles between paused, showing "|>" with timeScale 0, and running,
		// showing "||" with timeScale 1.
		Assert.Equal(("|>", 0f), (label.text, Time.timeScale));
		Click("PlayButton");
		Assert.Equal(("||", 1f), (label.text, Time.timeScale));
		Click("muteMusicButton");
		Assert.True(Source("UIAudioSource").mute && Source("GangstaUIAudioSource").mute);
		Click("muteMusicButton");
		// Without an accessory, unmuting brings back only the background track, while the
		// accessory track stays muted.
		Assert.True(!Source("UIAudioSource").mute && Source("GangstaUIAudioSource").mute);

		// The Tails Doll has legacy clips instead of an Animator.
		Click("Next"); Click("Next"); Click("Next");
		Click("Jump");
		Assert.True(GameObject.Find("TailsDollsPrefab_model").GetComponent<Animation>().IsPlaying("jump"));
	}

	[Fact]
	public void SwagRingsFogAndBackSavesTheAccessoriesForTheNextVisit()
	{
		PlayerPrefs.SetInt("MakeMySwag", 1);
		var manager = Museum();
		// The MakeMySwag flag unlocks all three accessory buttons.
		Assert.True(manager.ObeyHat.interactable && manager.PixelGlasses.interactable && manager.gangsta.interactable);
		Click("ObeyHat");

		Click("DropRings");
		var ring = GameObject.Find("Ring(Clone)");
		Assert.True(manager.soundsSource.isPlaying);
		// Dropped rings must shrink below a scale of 0.1 by 4.5 seconds. By 6.1 seconds they are
		// destroyed, and Unity's == treats a destroyed object as null.
		Engine.Run(4.5f);
		Assert.True(ring.transform.localScale.x < 0.1f);
		Engine.Run(1.6f);
		Assert.True(ring == null);

		var fog = RenderSettings.fogColor;
		Click("Fog");
		// The fog button changes the fog colour and copies it to the camera background straight
		// away, and the floor plane follows within a second.
		Assert.NotEqual(fog, RenderSettings.fogColor);
		Assert.Equal(RenderSettings.fogColor, Camera.main.backgroundColor);
		Engine.Run(1f);
		Assert.Equal(RenderSettings.fogColor, GameObject.Find("Plane").GetComponent<Renderer>().sharedMaterial.color);

		Click("Back");
		// Back loads Menu and saves the hat as worn (1) and the glasses as not worn (0).
		Assert.Equal(("Menu", 1, 0), (Scene(), PlayerPrefs.GetInt("ObeyHat_Modern"), PlayerPrefs.GetInt("PixelGlass_Modern")));
		Assert.True(Museum().SanicModel[0].GetComponent<Character>().ObeyHat.activeSelf);
		// On the next visit the first model wears the saved hat, so the accessory track is
		// unmuted.
		Assert.False(Source("GangstaUIAudioSource").mute);
		Click("ClassicSanic");
		Assert.Equal("ClassicSanic", Scene());
	}

	[Fact]
	public void AccessoryButtonsStayLockedWithoutMakeMySwag()
	{
		var manager = Museum();
		Assert.False(manager.ObeyHat.interactable || manager.PixelGlasses.interactable || manager.gangsta.interactable);
	}

	// The accessory track plays, and the background one is muted, exactly while the shown model wears one.
	[Theory]
	[InlineData("ObeyHat")]
	[InlineData("PixelGlasses")]
	[InlineData("gangsta")]
	public void DankMusicPlaysWhileTheShownModelWearsAnAccessory(string button)
	{
		PlayerPrefs.SetInt("MakeMySwag", 1);
		Museum();
		// Asserts that exactly one of the two tracks is muted, and returns whether the background
		// one is, which means the accessory track is playing.
		bool Dank() { Assert.NotEqual(Source("UIAudioSource").mute, Source("GangstaUIAudioSource").mute); return Source("UIAudioSource").mute; }
		Assert.False(Dank());
		Click(button);
		Assert.True(Dank());
		Click("Next");
		// The next model wears nothing, so the background track returns. Going back to the dressed
		// model brings the accessory track back.
		Assert.False(Dank());
		Click("Previous");
		Assert.True(Dank());
		Click(button);
		Assert.False(Dank());

		// Muted, both stay quiet through accessory and model changes.
		Click("muteMusicButton");
		Click(button);
		Click("Next");
		Assert.True(Source("UIAudioSource").mute && Source("GangstaUIAudioSource").mute);
	}

	[Fact]
	public void MorphsScaleTheJointsOverTimeRestoreAndLoadBringThemBack()
	{
		var manager = Museum();
		var runner = GameObject.Find("SanicRunner").GetComponent<Character>();
		Click("MorphHead"); Click("MorphArms"); Click("MorphLegs");
		Assert.True(manager.soundsSource.isPlaying);
		// The head scale is read at the moment of the clicks, to show that it keeps changing
		// during the following second.
		float half = runner.headJNT.localScale.x;
		Engine.Run(1f);
		float[] morphed = Joints(runner).Select(j => j.localScale.x).ToArray();
		Assert.NotEqual(half, morphed.Last());
		// Morphs scale each joint uniformly: x must equal y on every joint.
		Assert.All(Joints(runner), j => Assert.Equal(j.localScale.x, j.localScale.y));
		Assert.Contains(morphed, s => s != 1f);

		Click("Back");
		// The model is taken again from the reloaded museum. Its joints must match the scales
		// saved by Back.
		runner = Museum().SanicModel[0].GetComponent<Character>();
		Assert.Equal(morphed, Joints(runner).Select(j => j.localScale.x));
		Click("RestoreSanic");
		// RestoreSanic resets every joint to scale one, and LoadSanic brings the saved scales
		// back.
		Assert.All(Joints(runner), j => Assert.Equal(Vector3.one, j.localScale));
		Click("LoadSanic");
		Assert.Equal(morphed, Joints(runner).Select(j => j.localScale.x));
	}

	// What the museum saves for each runner is what its Character loads in the run (same keys).
	[Theory]
	[InlineData(0, "SanicRunner")]
	[InlineData(1, "SanicClassicRunner")]
	[InlineData(2, "FutureSanic")]
	public void SavedJointsAndAccessoriesLoadOnTheRunnerInMainScene(int nexts, string model)
	{
		PlayerPrefs.SetInt("MakeMySwag", 1);
		Museum();
		// Each Next moves one model further from SanicRunner, which selects the model named in the
		// data.
		for (int i = 0; i < nexts; i++)
			Click("Next");
		Click("MorphHead"); Click("MorphArms"); Click("MorphLegs"); Click("ObeyHat");
		Engine.Run(1f);
		float[] saved = Joints(GameObject.Find(model).GetComponent<Character>()).Select(j => j.localScale.x).ToArray();
		Click("Back");

		// MainScene is replaced with a minimal scene: a disabled PersonController named Person
		// plus a clone of the chosen model. Only the Character's loading is exercised.
		Engine.ClearScenes();
		Engine.RegisterScene("MainScene", () =>
		{
			SceneList.Add<PersonController>("Person").enabled = false;
			MainScenePrefabs.Character(model + "(Clone)", null);
		});
		Engine.LoadScene("MainScene");
		Engine.Step();
		var character = GameObject.Find(model + "(Clone)").GetComponent<Character>();
		// The clone must load the same joint scales and hat the museum saved, and must report the
		// hat to the PersonController.
		Assert.Equal(saved, Joints(character).Select(j => j.localScale.x));
		Assert.True(character.ObeyHat.activeSelf && !character.PixGlasses.activeSelf && PersonController.Instance.personHat);
	}

	[Fact]
	public void ShufflesEaseTheFigureResetEasesBackAndBothAreSaved()
	{
		Engine.LoadScene("ClassicSanic");
		Engine.Step();
		var head = GameObject.Find("Head_JNT").transform;
		var headRotation = head.rotation;
		var music = GameObject.Find("music").GetComponent<AudioSource>();
		// Every shuffle button is clicked once, then four seconds let the eased values settle.
		foreach (string button in new[] { "Shuffle", "ShuffleHead", "ShuffleFeet", "ShuffleColor", "ShuffleEyeColor", "ShuffleBGColor", "ShuffleEyes" })
			Click(button);
		Engine.Run(4f);
		var shuffle = Object.FindObjectOfType<ShuffleJointSize>();
		// Checks to two decimals that each joint, each foot joint, the head and the red channel of
		// the body colour have reached their targets.
		void Eased()
		{
			for (int i = 0; i < shuffle.joints.Length; i++)
				Assert.Equal(shuffle.jointTargetScale[i], shuffle.joints[i].localScale.x, 2);
			for (int i = 0; i < shuffle.feetJoints.Length; i++)
				Assert.Equal(shuffle.feetJointsTargetScale[i], shuffle.feetJoints[i].localScale.x, 2);
			Assert.Equal(shuffle.headJointTargetScale, shuffle.headJoint.localScale.x, 2);
			Assert.Equal(shuffle.sonicTargetColor.r, shuffle.GetSonicColor().r, 2);
		}
		Eased();
		Assert.Contains(shuffle.jointTargetScale, s => s != 1f);
		Assert.NotEqual(Color.white, shuffle.sonicTargetColor);
		Assert.Equal(shuffle.bgTargetColor.g, shuffle.bgMat.color.g, 2);
		// Both eyes must share one colour, the music pitch must differ from 1, and the head must
		// have turned.
		Assert.Equal(shuffle.sonicEyeRenderer.material.color, shuffle.sonicEyeRenderer2.material.color);
		Assert.NotEqual(1f, music.pitch);
		Assert.NotEqual(headRotation, head.rotation);
		var (head0, joints0, feet0, color0) = (shuffle.headJointTargetScale, shuffle.jointTargetScale.ToArray(), shuffle.feetJointsTargetScale.ToArray(), shuffle.sonicTargetColor);

		// The engine is reset and the scene reloaded, and the targets must come back as saved,
		// including every joint and foot value in order.
		Engine.Reset();
		Engine.LoadScene("ClassicSanic");
		Engine.Step();
		shuffle = Object.FindObjectOfType<ShuffleJointSize>();
		Assert.Equal((head0, color0), (shuffle.headJointTargetScale, shuffle.sonicTargetColor));
		Assert.Equal(joints0.Concat(feet0), shuffle.jointTargetScale.Concat(shuffle.feetJointsTargetScale));
		Engine.Run(4f);
		Eased();
		Click("ResetSonic");
		Engine.Run(4f);
		// The reset button sets every joint target to 1 and the colour target to white, and the
		// figure eases back to them.
		Assert.True(shuffle.jointTargetScale.All(s => s == 1f) && shuffle.sonicTargetColor == Color.white);
		Eased();
		Click("goBack");
		Assert.Equal("Menu", Scene());
	}

	[Fact]
	public void ADraggedEyeRigMovesInTheViewPlaneTheEyeFollowsAndGoBackSavesItsPlace()
	{
		// Reloads ClassicSanic, so each call shows the rig at its saved place.
		Transform Rig() { Engine.LoadScene("ClassicSanic"); Engine.Step(); return GameObject.Find("EyeRiggingLeft_UI").transform; }
		void Drag(Transform rig)
		{
			foreach (var handler in rig.GetComponents<IDragHandler>())
				handler.OnDrag(new PointerEventData(null) { delta = new Vector2(100, 50) });
			Engine.Step();
		}
		// 4 units in front of the camera, half the screen's 768 pixels span 4 * tan(30) units.
		var step = new Vector3(100, 50, 0) * (4 * Mathf.Tan(30 * Mathf.Deg2Rad) / 384);
		var rig = Rig();
		var start = rig.position;
		Drag(rig);
		Assert.True(Vector3.Distance(start + step, rig.position) < 1e-4f);
		var eye = GameObject.Find("Eye_L_JNT").transform;
		// The eye must face the rig's first child exactly, which means the dot product of its
		// forward and the direction to the child is 1.
		Assert.Equal(1f, Vector3.Dot(eye.forward, (rig.GetChild(0).position - eye.position).normalized), 4);
		Click("goBack");

		rig = Rig();
		// The rig reloads at the dragged place, and a second drag adds a second step from there.
		Assert.True(Vector3.Distance(start + step, rig.position) < 1e-4f);
		Drag(rig);
		Assert.True(Vector3.Distance(start + step * 2, rig.position) < 1e-4f);
	}

	[Fact]
	public void MouseAndStateChangesPickMovesAndIdleSoundsPlay()
	{
		Engine.LoadScene("Knackles");
		Engine.Step();
		var animator = GameObject.Find("Knackles").GetComponent<Animator>();
		string[] moves = { "Walk", "RotRandom", "RotCasual" };
		// Clears all three move parameters to 0 and sets head and jaw to 2. Any later change then
		// shows which choice was made.
		void Clear() { foreach (string m in moves) animator.SetInteger(m, 0); animator.SetInteger("HeadRot", 2); animator.SetInteger("JawMov", 2); }
		int Moves() { return moves.Sum(m => animator.GetInteger(m)); }

		Clear();
		Input.QueueMouseClick(0, Vector2.zero);
		Engine.Step();
		// A left click must pick exactly one move, leaving the head and jaw parameters at 2.
		Assert.Equal((1, 2, 2), (Moves(), animator.GetInteger("HeadRot"), animator.GetInteger("JawMov")));
		Input.QueueMouseClick(1, Vector2.zero);
		Engine.Run(0.1f);
		// A right click must change the head or the jaw, or start the jump state.
		Assert.True(animator.GetInteger("HeadRot") != 2 || animator.GetInteger("JawMov") != 2 || animator.GetCurrentAnimatorStateInfo(0).IsName("Jump"));

		// Entering Idle and leaving Walk each pick a new movement.
		Clear();
		animator.Play("Idle");
		Engine.Step();
		Assert.Equal(1, Moves());
		animator.Play("Walk");
		Engine.Step();
		// Walk is played first so that moving on from it to RotCasual counts as leaving Walk,
		// which must again pick exactly one move.
		Clear();
		animator.Play("RotCasual");
		Engine.Step();
		Assert.Equal(1, Moves());

		var source = GameObject.Find("Knackles").GetComponent<AudioSource>();
		bool played = false;
		// The source is checked before each of 270 steps (9 * 30). A sound must play at least once
		// in that time.
		for (int i = 0; i < 9 * 30; i++, Engine.Step())
			played |= source.isPlaying;
		Assert.True(played);
	}
}
