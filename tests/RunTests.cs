/*
 * Plays MainScene through the engine. The runner is driven by swipes, taps and held keys, and
 * items or obstacles are requested a few terrain parts ahead so a test can run into them. GodMode
 * keeps the runner alive when a test needs a long run; without it, a 10-second run is expected to
 * end in a crash. The last tests call StatsController, PowerUp, ChangingFrequency and the obstacle
 * planner directly, to pin down the numbers the run relies on. Person, Stats and Holder read the
 * scene's singletons, so they are valid only after a scene has loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Type = Obstacle.ObstacleType;

// The run in MainScene as built, then the rules it rests on.
public class RunTests : EngineTest
{
	static PersonController Person { get { return PersonController.Instance; } }
	static StatsController Stats { get { return StatsController.Instance; } }
	static Transform Holder { get { return Person.Character.Find("Holder"); } }
	/// <summary>
	/// Flattens each drawn record into its text and image name, so captions and icon names can both
	/// be searched.
	/// </summary>
	static IEnumerable<string> Drawn { get { return GUI.LastFrame.SelectMany(r => new[] { r.text, r.image }); } }

	static void StartRun(float seconds = 0.5f)
	{
		Engine.LoadScene("MainScene");
		Engine.Run(seconds);
	}

	static void Swipe(Vector2 direction)
	{
		var from = new Vector2(512, 384);
		// Starts the swipe at the screen centre and makes it 200 pixels long in the given
		// direction. The 0.2-second run lets the input register.
		Input.QueueSwipe(from, from + direction * 200);
		Engine.Run(0.2f);
	}

	// Asks for an item or obstacle in the middle stripe of a part not generated yet.
	static int Ahead(Type type, int parts = 3)
	{
		// Uses the newest generated part plus parts, with 3 by default. That part does not exist
		// yet, so the request is applied when it is generated.
		int index = TerrainController.Instance.LastPart.IndexNumber + parts;
		ObstaclesController.AddObstacleRequest(type, null, index);
		return index;
	}

	// The same on the next part, waiting until it is generated.
	static Obstacle Place(Type type)
	{
		Ahead(type, 1);
		// Steps until an obstacle of this type sits on the newest part. The loop has no step
		// limit.
		while (!ObstaclesController.Instance.generatedObstacles.Any(o => o.Type == type && o.IndexNumber == TerrainController.Instance.LastPart.IndexNumber))
			Engine.Step();
		return ObstaclesController.Instance.generatedObstacles.Last(o => o.Type == type);
	}

	static void RunTo(int index)
	{
		// Steps until the runner's current part reaches index. If it is already there, nothing
		// happens.
		while (Person.currTerrainPart.IndexNumber < index)
			Engine.Step();
	}

	static List<Type> Planned(int index)
	{
		// Lists every obstacle type that the planner has placed exactly on this part, because the
		// search range passed is 0.
		return Enum.GetValues(typeof(Type)).Cast<Type>().Where(t => ObstaclesController.NearestObstacleOfType(t, index, 0) != null).ToList();
	}

	[Fact]
	public void StartingARunPlacesTheChosenCharacterAndStartsEverything()
	{
		StartRun();
		var music = Person.followingCamera.GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		Assert.Contains(music.clip, SoundsProperties.Instance.BgmArray);
		Assert.Equal(PersonController.ViewType.ThirdPerson, PersonController.PersonView);
		Assert.Equal(UIController.UIType.InGame, UIController.Instance.CurrentType);
		Assert.Same(SkyboxesProperties.Instance.normalSkybox, RenderSettings.skybox);
		// More than 30 parts must already be generated ahead at the start.
		Assert.True(TerrainController.Instance.LastPart.IndexNumber > 30);
		Assert.Equal(0, Stats.BottlesCount);
		// Child 1 of the Holder is the chosen character's clone, and its spin ball is the one the
		// runner uses.
		Assert.Equal("SanicRunner(Clone)", Holder.GetChild(1).name);
		Assert.Same(Holder.GetChild(1).GetComponent<Character>().spinBall, Person.SpinBall_Sanic);
	}

	[Fact]
	public void RunningForwardScoresEachPartAndRecyclesTheRoadBehind()
	{
		StartRun(5);
		// Five seconds must cover 22 to 30 parts. With the multiplier at 1, the score equals the
		// distance, shown with N0 grouping.
		Assert.InRange(Stats.Distance, 22, 30);
		Assert.Equal(Stats.Distance * Stats.Multiplier, Stats.Score);
		var game = GameController.Instance;
		Assert.Equal(Stats.Score.ToString("N0"), game.scoreText.text);
		Assert.Equal(Stats.Score.ToString("N0"), game.scoreTextUI.text);
		Assert.Equal("1x", game.multiplierTextUI.text);
		Assert.Equal("0", game.ringTextUI.text);
		// The first part index above 10 shows that parts behind the runner have been recycled. The
		// newest one lies about 300 units ahead.
		Assert.True(TerrainController.Instance.FirstPart.IndexNumber > 10);
		Assert.InRange(Vector3.Distance(TerrainController.Instance.LastPart.transform.position, Person.Person.position), 290, 310);
	}

	[Fact]
	public void BuildingsLineTheRoadAndEachEnvironmentSwitchPopsATweet()
	{
		StartRun();
		var placed = Object.FindObjectsOfType<Building>().Where(b => b.transform.parent.GetComponent<TerrainPart>() != null).ToList();
		Assert.NotEmpty(placed);
		// Buildings placed on terrain parts stand 12 units to either side of the road centre.
		Assert.All(placed, b => Assert.Equal(12, Mathf.Abs(b.transform.localPosition.x)));
		Person.GodMode = true;
		// GodMode keeps the runner alive for up to 3000 frames, until the town environment ends.
		for (int i = 0; i != 3000 && BuildingsController.IsTown; i++)
			Engine.Step();
		Assert.False(BuildingsController.IsTown);
		int tweets = tweetsController.Instance.tweetsArray.Count;
		Engine.Run(13);
		// Within 13 seconds of the switch, exactly one more tweet must be added.
		Assert.Equal(tweets + 1, tweetsController.Instance.tweetsArray.Count);
		Assert.Contains(BuildingsController.CurrentEnvironment.buildings, b => b.buildingType != Building.BuildingType.Common);
	}

	[Fact]
	public void TheTutorialComesFirstThenPlannedObstaclesDragonsAndFire()
	{
		StartRun();
		var tutorial = new[] { Type.ArcLeft, Type.ArcMiddle, Type.ArcRight, Type.ArcMiddle, Type.Bridge, Type.Bridge, Type.Bridge, Type.ArcLanterns, Type.DragonsFire, Type.DragonsFire };
		// Each tutorial type must be planned on the part at the same index, for example ArcLeft on
		// part 50 and the two DragonsFire on 250 and 260.
		int[] at = { 50, 70, 90, 110, 160, 175, 190, 232, 250, 260 };
		for (int i = 0; i != at.Length; i++)
			Assert.Contains(tutorial[i], Planned(at[i]));
		// After the tutorial, at least one obstacle must be planned somewhere on parts 340 to 599.
		Assert.Contains(Enumerable.Range(340, 260), i => Planned(i).Any(Obstacle.IsObstacleType));
		Person.GodMode = true;
		Assert.Equal(0.5f, Place(Type.DragonsFire).transform.Find("ModelHolder/BurntPlane").localPosition.y);
		var dragon = Place(Type.Dragon);
		var motion = dragon.GetComponent<ConstantMotion>();
		Assert.False(motion.enabled);
		// The dragon's motion stays off until the runner is six parts before it.
		RunTo(dragon.IndexNumber - 6);
		Assert.True(motion.enabled);
		Assert.NotEqual(8f, motion.transform.Find("ModelHolder/DragonBody/Bone02").localPosition.y);
	}

	[Fact]
	public void SwipesChangeStripeJumpAndSlide()
	{
		StartRun();
		Swipe(Vector2.left);
		Engine.Run(0.5f);
		// One swipe to the left moves to stripe -1 at x -3. Two swipes to the right from there end
		// at stripe 1 at x +3, so the stripes are 3 apart.
		Assert.Equal(-1, Person.CurrentStripe);
		Assert.Equal(-3f, Person.Person.localPosition.x, 2);
		Swipe(Vector2.right);
		Swipe(Vector2.right);
		Engine.Run(0.5f);
		Assert.Equal(3f, Person.Person.localPosition.x, 2);
		Swipe(Vector2.up);
		Engine.Run(0.2f);
		Assert.True(Person.Person.localPosition.y > 5);
		Engine.Run(1);
		// A jump rises above 5 within 0.2 seconds and is back on the ground height of 3 after
		// another second.
		Assert.Equal(3f, Person.Person.localPosition.y, 2);
		Swipe(Vector2.down);
		Engine.Run(0.2f);
		// Sliding drops the runner below 2 and shows the spin ball.
		Assert.True(Person.Person.localPosition.y < 2);
		Assert.True(Person.SpinBall_Sanic.GetComponent<Renderer>().enabled);
	}

	[Fact]
	public void RingsCountScoreAndDoubleUnderTheWineBooster()
	{
		StartRun();
		Person.GodMode = true;
		// The ring is requested three parts ahead, and the runner goes one part past it. With the
		// multiplier at 1, the single ring adds 5 to the score.
		RunTo(Ahead(Type.Alcohol) + 1);
		Assert.Equal(1, Stats.BottlesCount);
		Assert.Equal(Stats.Distance + 5, Stats.Score);
		Assert.Contains(BottlesSoundsController.Instance.GetComponents<AudioSource>(), s => s.isPlaying);
		Assert.DoesNotContain(Object.FindObjectsOfType<Obstacle>(), o => o.Type == Type.Alcohol);
		var ring = Place(Type.Alcohol);
		RunTo(ring.IndexNumber - 2);
		// The booster is attached two parts before the second ring. Together the score must reach
		// the distance plus 15, so under the booster that ring counts 10.
		PowerUp.AttachPowerUp(Person.gameObject, PowerUp.PowerUpType.WineBooster, null);
		RunTo(ring.IndexNumber + 1);
		Assert.Equal(Stats.Distance + 15, Stats.Score);
	}

	[Theory]
	[InlineData(Type.GoldenStaff, PowerUp.PowerUpType.GoldenStaff, "goldenStaffIcon", 5)]
	[InlineData(Type.Claw, PowerUp.PowerUpType.TigerClaw, "tigerClawIcon", 5)]
	[InlineData(Type.WineBooster, PowerUp.PowerUpType.WineBooster, "wineBoosterIcon", 10)]
	[InlineData(Type.Portal, PowerUp.PowerUpType.WormHole, "wormholeIcon", 7)]
	public void APowerUpShowsItsIconForItsDuration(Type item, PowerUp.PowerUpType type, string icon, float duration)
	{
		// Setting the wine booster to upgrade level 1 before the run gives the duration expected
		// for it in the data.
		PowerUp.SetPowerUpDurationTimeForPowerUpType(PowerUp.PowerUpType.WineBooster, 1);
		StartRun();
		Person.GodMode = true;
		RunTo(Ahead(item));
		Engine.Run(0.2f);
		Assert.True(Person.IsPowerUp(type));
		Assert.Equal(duration, Person.GetComponent<PowerUp>().duration);
		Assert.Contains(icon, Drawn);
		// The wormhole also turns the runner into a Rooster clone held last in Holder. It lowers
		// it to height 1, shows the flash and moves the camera to z -13.
		if (type == PowerUp.PowerUpType.WormHole)
		{
			Assert.True(Person.IsRooster);
			Assert.Equal("Rooster(Clone)", Holder.GetChild(Holder.childCount - 1).name);
			Assert.Equal(1f, Person.Person.localPosition.y, 2);
			Assert.True(Person.flashTexture.gameObject.activeSelf);
			Assert.Equal(-13f, Person.followingCamera.transform.localPosition.z, 2);
		}
		// Once the duration has passed, the power-up, its icon and the Rooster are all gone, and
		// SanicRunner is the last child again.
		Engine.Run(duration);
		Assert.False(Person.IsPowerUp());
		Assert.DoesNotContain(icon, Drawn);
		Assert.False(Person.IsRooster);
		Assert.Equal("SanicRunner(Clone)", Holder.GetChild(Holder.childCount - 1).name);
	}

	[Fact]
	public void ACrashEndsTheRunWithTheDeathScreenThenPlayAgainOrMenu()
	{
		// Without GodMode, ten seconds of running are expected to end in a crash. The crash counts
		// a game and sets the ad counter to 2.
		StartRun(10);
		Assert.True(PersonController.stopped);
		Assert.Equal(1, PlayerPrefs.GetInt("TotalGames"));
		Assert.Equal(2, Ads.Instance.adsRestricter);
		Assert.False(GameController.IsPaused);
		Engine.Run(3);
		// The game pauses on the death screen only three seconds after the crash.
		Assert.True(GameController.IsPaused);
		Assert.Equal(UIController.UIType.DeathScreen, UIController.Instance.CurrentType);
		Assert.Contains(Stats.Distance + " m", Drawn);
		Assert.Contains("Rigns:", Drawn);
		Assert.Contains("1 x", Drawn);
		Tap("Play again");
		Assert.False(GameController.IsPaused);
		Assert.False(PersonController.stopped);
		Assert.Equal(0, Stats.Score);
		// Thirteen more seconds are given so the new run reaches the death screen again, where
		// Main Menu can be tapped.
		Engine.Run(13);
		Tap("Main Menu");
		Assert.Equal("Menu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.False(GameController.IsPaused);
	}

	[Fact]
	public void BoughtVehiclesGiveLivesAndTheRunnerIsRebornBlinking()
	{
		// Marking the UFO as bought gives extra lives, so the crash that would end the run instead
		// costs a life.
		PlayerPrefs.SetInt(StoreMenuController.UFOFromPlutoButtonId + StoreMenuController.IsBoughtPlayerPrefsPostfix, 1);
		StartRun(10);
		Assert.Equal(4, PersonController.Lives);
		Assert.False(PersonController.stopped);
		var blink = Holder.GetComponent<BlinkingRenderer>();
		Assert.True(blink.Blinking);
		var body = Holder.GetChild(0).GetComponentInChildren<Renderer>();
		var seen = new HashSet<bool>();
		// Over ten frames the body renderer must be seen both on and off, which means it is
		// blinking.
		for (int i = 0; i != 10; i++, Engine.Step())
			seen.Add(body.enabled);
		Assert.Equal(2, seen.Count);
		Engine.Run(4);
		// Four seconds later the blinking has ended with the body visible.
		Assert.False(blink.Blinking);
		Assert.True(body.enabled);
	}

	[Fact]
	public void PauseShowsTheNumbersResumeCountsDownAndNewGameAsks()
	{
		StartRun(3);
		Tap("pauseButton");
		Assert.True(GameController.IsPaused);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("Score:", Drawn);
		Assert.Contains(Stats.Distance + " m", Drawn);
		Assert.Contains("Rngs:", Drawn);
		Tap("Main Menu");
		// Main Menu from the pause screen first asks for confirmation, and No keeps the game
		// paused.
		Assert.Contains("Wise Decision?", Drawn);
		Tap("No");
		Tap("Resume");
		Assert.True(GameController.Instance.countdownTexture.enabled);
		Engine.Step();
		Assert.True(GameController.IsPaused);
		// While paused the countdown is expected to end after three seconds of real time, which
		// engine steps do not supply. The test therefore sleeps 3.1 seconds before stepping once
		// more.
		System.Threading.Thread.Sleep(3100);
		Engine.Step();
		Assert.False(GameController.IsPaused);
		Assert.False(GameController.Instance.countdownTexture.enabled);
		Tap("pauseButton");
		Tap("New Game");
		// New Game with Yes restarts immediately, unpaused and at distance 0.
		Tap("Yes");
		Assert.False(GameController.IsPaused);
		Assert.Equal(0, Stats.Distance);
	}

	[Fact]
	public void CameraAndNextSongButtonsAndTheNextSongAfterOneEnds()
	{
		StartRun();
		Tap("cameraButton");
		Assert.Equal(PersonController.ViewType.FirstPerson, PersonController.PersonView);
		Assert.True(Person.personCamera.enabled);
		Assert.False(Person.followingCamera.enabled);
		var music = Person.followingCamera.GetComponent<AudioSource>();
		var songs = SoundsProperties.Instance.BgmArray;
		Tap("nextButton");
		// The next button must start the first song. When that song stops, the next frame must
		// start the second one.
		Assert.Same(songs[0], music.clip);
		AudioController.StopMusic();
		Engine.Step();
		Assert.Same(songs[1], music.clip);
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void SpinDashFillsTheManaBarAndHyperspeedRunsTripleUntilItIsEmpty()
	{
		StartRun();
		var body = Place(Type.Enemie).transform;
		// Waits until the enemy is within 14 units so the spin dash reaches it.
		while (Vector3.Distance(body.position, Person.transform.position) > 14)
			Engine.Step();
		Swipe(Vector2.down);
		Engine.Run(0.5f);
		Assert.False(PersonController.stopped);
		Assert.False(body.gameObject.activeInHierarchy);
		// Destroying one enemy fills the mana bar to 0.075. Setting it to 1 shows the speed
		// button.
		Assert.Equal(0.075f, GameController.Instance.ManaBarUI.value, 3);
		GameController.Instance.ManaBarUI.value = 1;
		Engine.Step();
		Assert.True(GameController.Instance.activateSpeedButton.gameObject.activeSelf);
		Input.SetKeyHeld(KeyCode.H, true);
		Engine.Step();
		Assert.True(Person.followingCamera.transform.Find("SanicSpeed_Particles").gameObject.activeSelf);
		Assert.True(GameObject.Find("waveTest").GetComponent<Renderer>().enabled);
		int distance = Stats.Distance;
		Engine.Run(1);
		// Hyperspeed covers 15 to 22 parts in a second, against about 5 per second in a normal
		// run.
		Assert.InRange(Stats.Distance - distance, 15, 22);
		Engine.Run(4.2f);
		Assert.False(Person.hyperSpeed);
		Assert.False(Person.followingCamera.transform.Find("SanicSpeed_Particles").gameObject.activeSelf);
		// When hyperspeed ends, every generated obstacle has been switched off.
		Assert.All(ObstaclesController.Instance.generatedObstacles.Where(o => Obstacle.IsObstacle(o.gameObject)), o => Assert.False(o.gameObject.activeSelf));
		// The held key is released, because held input would otherwise stay set for later tests.
		Input.SetKeyHeld(KeyCode.H, false);
	}

	[Fact]
	public void SurvivalDrainsTheEnergyRingsRefillItAndEmptyEndsTheRun()
	{
		PlayerPrefs.SetInt("GameMode", 1);
		Engine.LoadScene("MainScene");
		// Generation is off so that the only item on the road is the ring requested below, and it
		// is switched on only while that ring is placed.
		ObstaclesController.Instance.generationEnabled = false;
		Engine.Run(2);
		Assert.True(GameController.IsSurvival);
		Assert.Same(SkyboxesProperties.Instance.survivalSkybox, RenderSettings.skybox);
		var grass = Object.FindObjectOfType<SurvivalObject>();
		Assert.Same(grass.survivalTexture, grass.renderers[0].material.mainTexture);
		Assert.Equal(90, Person.Alcohol, 0);
		Assert.Contains("bottleIcon", Drawn);
		// The bar's full width of 0.3 is scaled by 90 of 100 energy, giving 0.27.
		Assert.Equal(0.3f * 0.9f, UIController.Instance.alcoholBar.foreground.transform.localScale.x, 2);
		ObstaclesController.Instance.generationEnabled = true;
		var ring = Place(Type.Alcohol);
		ObstaclesController.Instance.generationEnabled = false;
		RunTo(ring.IndexNumber - 1);
		float before = Person.Alcohol;
		RunTo(ring.IndexNumber + 1);
		// The ring adds about 20 energy. The difference is measured over parts that also drain, so
		// it falls between 17 and 20.
		Assert.InRange(Person.Alcohol - before, 17, 20);
		Engine.Run(20);
		Assert.True(PersonController.stopped);
		Engine.Run(3);
		Tap("Main Menu");
	}

	[Fact]
	public void StatsAreSavedAchievementsReportedAndTheMultiplierGrows()
	{
		PlayerPrefs.SetInt("TotalDistance", 990);
		PlayerPrefs.SetInt(AchievementsController.IsAchievedPrefix + AchievementsController.Collect300Rings, 1);
		StartRun(10);
		// An achievement already stored as reached is logged as not reported again.
		Assert.Contains(logs, l => l.Contains(AchievementsController.Collect300Rings) && l.Contains("not reported"));
		Assert.True(PersonController.stopped);
		// 990 stored metres plus this run pass 1000, which reaches the distance achievement and
		// raises the multiplier to 2.
		Assert.Equal(2, Stats.Multiplier);
		Assert.Equal(Stats.Score, PlayerPrefs.GetInt("HighestScore"));
		Assert.Equal(990 + Stats.Distance, PlayerPrefs.GetInt("TotalDistance"));
		Assert.Equal(1, PlayerPrefs.GetInt(AchievementsController.IsAchievedPrefix + AchievementsController.Fly1000MetersId));
		Engine.Run(3);
		Tap("Play again");
		Assert.Equal("2x", GameController.Instance.multiplierTextUI.text);
		Input.QueueKeyDown(KeyCode.L);
		Engine.Run(0.1f);
		// Key L resets the highest score, and the "New Highscore!" caption must appear.
		Assert.Equal(0, Stats.HighestScore);
		Assert.Contains("New Highscore!", Drawn);
	}

	[Fact]
	public void TheCharacterLooksAsSavedAndTheSceneHelpersDoTheirPart()
	{
		// The head scale and hat saved as in the museum must be applied to the run's character
		// after one frame.
		PlayerPrefs.SetFloat("Head_JNT_Modern", 1.5f);
		PlayerPrefs.SetInt("ObeyHat_Modern", 1);
		StartRun();
		var sanic = Holder.GetChild(1).GetComponent<Character>();
		Engine.Step();
		Assert.Equal(Vector3.one * 1.5f, sanic.headJNT.localScale);
		Assert.True(sanic.ObeyHat.activeSelf);
		Assert.False(sanic.PixGlasses.activeSelf);
		Assert.True(Person.personHat);
		Assert.NotNull(Person.currTerrainPart.GetComponent<Floor>());
		var grass = Object.FindObjectOfType<GrassTerrainController>();
		Assert.NotEqual(Vector2.zero, grass.grass.GetComponent<Renderer>().material.mainTextureOffset);
		Person.GodMode = true;
		RunTo(Ahead(Type.Claw));
		Engine.Step();
		// Picking up the claw must switch on the shield effect.
		Assert.True(Person.specialEffects.ShieldEffect.nonParticles[0].enabled);
		var ring = Place(Type.Alcohol).transform.Find("RingModel");
		Engine.Step();
		// The ring model must turn to face the following camera.
		Assert.Equal(1, Vector3.Dot(ring.forward, (Person.followingCamera.transform.position - ring.position).normalized), 3);
		// Reset must put the camera at (0, 8, -14) and the runner at the origin.
		GameController.Instance.Reset(1);
		Assert.Equal(new Vector3(0, 8, -14), Person.followingCamera.transform.position);
		Assert.Equal(Vector3.zero, Person.transform.position);
	}

	[Theory]
	[InlineData(30, 60, 1500)]
	[InlineData(90, 80, 6000)]
	public void TheRunnerSpeedsUpOverAMinuteAndItsPositionFollows(float time, float speed, float z)
	{
		StartRun();
		Assert.Equal(speed, Person.SpeedAtTime(time), 3);
		// The position relative to part 0 is the distance divided by 8: 1500 becomes 187.5 and
		// 6000 becomes 750. TimeAtZ must invert it, taking 1500 back to 30 seconds.
		Assert.Equal(z / 8, Person.TerrainPartPositionRelative(0, 0, time), 2);
		Assert.Equal(time, Person.TimeAtZ(z), 2);
	}

	[Theory]
	[InlineData(3, false, 10, 45)]
	[InlineData(3, true, 0, 30)]
	public void ScoreIsPartsAndRingsTimesTheMultiplier(int multiplier, bool wine, int parts, int score)
	{
		PlayerPrefs.SetInt("Multiplier", multiplier);
		var stats = new GameObject("Stats").AddComponent<StatsController>();
		stats.ReportDistance(parts);
		// With multiplier 3, ten parts plus a plain ring give (10 + 5) * 3 = 45. A wine ring alone
		// gives 10 * 3 = 30.
		stats.ReportBottle(wine);
		Assert.Equal(score, stats.Score);
	}

	// With a multiplier of 100 a score of 5000 takes 50 parts.
	[Theory]
	[InlineData(199, 4900, 900, null, 0)]
	[InlineData(200, 0, 0, "sanic.200rings", 1)]
	[InlineData(0, 10000, 0, "sanic.run7000", 2)]
	[InlineData(0, 0, 1000, "sanic.1000meters", 1)]
	public void AchievementsAreReachedAtTheirThresholdsAndRaiseTheMultiplier(int totalBottles, int score, int totalDistance, string achievement, int reached)
	{
		PlayerPrefs.SetInt("TotalBottles", totalBottles);
		PlayerPrefs.SetInt("TotalDistance", totalDistance);
		PlayerPrefs.SetInt("Multiplier", 100);
		var stats = new GameObject("Stats").AddComponent<StatsController>();
		AchievementsController.ResetAchievementsInGameCounter();
		// Dividing by 100 turns the target score into parts, for example 4900 into 49. With 199
		// bottles and 900 metres nothing is reached, and the multiplier stays at 100.
		stats.ReportDistance(score / 100);
		stats.ReportGameOver();
		Assert.Equal(achievement != null, PlayerPrefs.GetInt(AchievementsController.IsAchievedPrefix + achievement) == 1);
		// Every reached achievement raises the multiplier by one. A score of 10000 is expected to
		// reach two.
		Assert.Equal(100 + reached, stats.Multiplier);
	}

	[Theory]
	[InlineData(PowerUp.PowerUpType.WormHole, 3, 30)]
	[InlineData(PowerUp.PowerUpType.WineBooster, 6, 5)]
	public void PowerUpsLastLongerPerUpgradeLevel(PowerUp.PowerUpType type, int level, float seconds)
	{
		PowerUp.SetPowerUpDurationTimeForPowerUpType(type, level);
		Assert.Equal(seconds, PowerUp.GetPowerUpDurationTimeForPowerUpType(type));
	}

	[Fact]
	public void ObstacleFrequencyChangesWithinItsLimits()
	{
		var frequency = new ObstaclesController.ChangingFrequency { Frequency = 0.1f, Min = 0.05f, Max = 0.25f, ChangeCoefficient = 1.5f };
		// The period is the rounded reciprocal of the frequency, so 0.1 gives 10.
		Assert.Equal(10, frequency.Period);
		frequency.Change();
		// One change multiplies 0.1 by 1.5, giving 0.15, and 1 / 0.15 ≈ 6.67 rounds to 7.
		Assert.Equal(7, frequency.Period);
		for (int i = 0; i != 5; i++)
			frequency.Change();
		// Five more changes would pass 0.25 (0.225, then 0.3375), so the frequency stops at Max.
		Assert.Equal(0.25f, frequency.Frequency);
		frequency.Reset();
		Assert.Equal(0.1f, frequency.Frequency);
		frequency.ChangeCoefficient = 0.1f;
		frequency.Change();
		// Reset returns to the starting 0.1. A coefficient of 0.1 would give 0.01, so the
		// frequency stops at Min, 0.05.
		Assert.Equal(0.05f, frequency.Frequency);
	}

	[Fact]
	public void TheTutorialKeepsItsPartsFreeAndThePlannerSpacesObstaclesRingsAndPowerUps()
	{
		StartRun();
		var planner = ObstaclesController.Instance;
		var free = planner.PlanTutorialObstacles();
		// The parts kept free by the tutorial start at 49, 50 and 51, and run to 162 but not 163.
		Assert.Equal(new[] { 49, 50, 51 }, free.Take(3));
		Assert.Contains(162, free);
		Assert.DoesNotContain(163, free);
		planner.Restart();
		planner.PlanObstacles(200, 1000, BuildingsController.Environment.EnvironmentType.Town);
		// Planning from part 1000 opens with a bridge or lanterns on part 1010, with no obstacle
		// on parts 1001 to 1009.
		Assert.Contains(Planned(1010), t => t == Type.Bridge || t == Type.ArcLanterns);
		Assert.DoesNotContain(Enumerable.Range(1001, 9), i => Planned(i).Any(Obstacle.IsObstacleType));
		for (int i = 1000; i != 1042; i++)
			Assert.Equal(i <= 1014 && i % 2 == 0, Planned(i).Contains(Type.Alcohol));
		// A power-up must be planned on one of parts 1189 to 1199.
		Assert.Contains(Enumerable.Range(1189, 11), i => Planned(i).Any(Obstacle.IsPowerUpType));
	}
}
