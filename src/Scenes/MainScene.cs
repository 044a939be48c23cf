/*
 * Scene 1, the run: the properties objects, the singletons, the HUD (legacy GUI texts and a uGUI
 * canvas), the road, the runner with its cameras and effects, and the game controller. Creation
 * order stands for script order: whatever others read in Awake comes first, the runner starts
 * before GameController (its Start sets the speeds and moves the cameras; GameController's Start
 * starts the run), and ObstaclesController wakes after GameController (it asks for the mode).
 */
using System.Collections.Generic;
using Sanic.Data;
using UnityEngine;
using UnityEngine.UI;
using static SceneList;
using static MainScenePrefabs;

/// <summary>
/// The static class is a single scene-building pass. Every object it creates is wired by direct
/// references rather than by lookups.
/// </summary>
public static class MainScene
{
	public static void Build()
	{
		// This one holder parents all the prefab templates: the characters, the Rooster, the
		// environments, the hindrances, the items, and the two one-shot effects.
		var prefabs = PrefabHolder();
		// The runner template is built first because ActiveData on the next line needs it as the
		// selected character's Prefab.
		var sanic = Character("SanicRunner", prefabs);

		// Art fills RevAssets' empty Texture2D, AudioClip and Font fields with named placeholders
		// before anything else reads them.
		Art(Add<RevAssets>("RevAssets"));
		// What the character choice sets: the runner the menus picked (SanicRunner, legacy animation).
		Add<ActiveData>("ActiveData").selectedCharacter = new CharacterInfo { name = "SanicRunner", Prefab = sanic };

		// Properties is only a parent that groups the nine properties objects below.
		var properties = Obj("Properties").transform;
		// Art matches only plain AudioClip fields, so the BgmArray array is left empty here and
		// filled by hand just below.
		var sounds = Art(Add<SoundsProperties>("SoundsProperties", properties));
		// There are 16 tracks, each a 30-second clip named Bgm0 through Bgm15. The loop runs i
		// from 0 to 15 and stops when i reaches 16.
		sounds.BgmArray = new AudioClip[16];
		for (int i = 0; i != 16; i++)
			sounds.BgmArray[i] = Clip("Bgm" + i, 30);
		var characters = Add<CharactersProperties>("CharactersProperties", properties);
		characters.HoverBoardAnimation = Character("HoverBoardAnimation", prefabs);
		characters.StolenCapeAnimation = Character("StolenCapeAnimation", prefabs);
		characters.UFOFromPlutoAnimation = Character("UFOFromPlutoAnimation", prefabs);
		characters.RoosterAnimation = Rooster(prefabs);
		var skyboxes = Add<SkyboxesProperties>("SkyboxesProperties", properties);
		skyboxes.normalSkybox = Material("normalSkybox");
		skyboxes.survivalSkybox = Material("survivalSkybox");
		var speed = Add<SpeedProperties>("SpeedProperties", properties);
		speed.forwardMinMovingSpeed = 40;
		speed.forwardMaxMovingSpeed = 80;
		speed.speedIncreasingTime = 60;
		// Each starting frequency lies inside its own range: 0.05 ≤ 0.1 ≤ 0.25 for obstacles, and
		// 0.05 ≤ 0.1 ≤ 0.5 for double stripes.
		speed.obstaclesFreqFrequence = 0.1f;
		speed.obstaclesFreqMin = 0.05f;
		speed.obstaclesFreqMax = 0.25f;
		speed.obstaclesFreqChangeCoefficient = 1.02f;
		speed.doubleStripeFreqFrequence = 0.1f;
		speed.doubleStripeFreqMin = 0.05f;
		speed.doubleStripeFreqMax = 0.5f;
		speed.doubleStripeFreqChangeCoefficient = 1.02f;
		speed.movingUpTime = 1;
		speed.movingDownTime = 1;
		speed.movingUpAltitude = 4;
		speed.movingDownAltitude = -2;
		speed.movingUpXRotation = -10;
		speed.movingDownXRotation = 10;
		speed.cameraDeltaY = -2;
		var terrainProperties = Add<TerrainProperties>("TerrainProperties", properties);
		terrainProperties.destroyingDistance = 30;
		terrainProperties.curveParts = 20;
		terrainProperties.straightParts = 40;
		terrainProperties.roadTextureScale = Vector2.one;
		terrainProperties.roadMaterialColor = Color.white;
		// With StripeWidth 3, the full-width hindrance boxes are 3·3 + 0.5 = 9.5 wide, just inside
		// this road width of 10.
		terrainProperties.roadWidth = 10;
		Add<EnvironmentProperties>("EnvironmentProperties", properties).environments = Environments(prefabs);
		Add<HidrancesProperties>("HidrancesProperties", properties).obstacles = Hindrances(prefabs);
		// The power-up list goes into a field named obstacles as well, because Items returns
		// Obstacle components.
		Add<ItemsProperties>("ItemsProperties", properties).obstacles = Items(prefabs);

		Add<ObjectsPool>("ObjectsPool");
		var audio = Add<AudioController>("AudioController");
		var bottlesSounds = Add<BottlesSoundsController>("BottlesSoundsController");
		// Four sources with a pitch step of 0.1.
		bottlesSounds.sourcesCount = 4;
		bottlesSounds.deltaPitch = 0.1f;
		Add<StatsController>("StatsController");
		Add<AchievementsController>("AchievementsController");
		var input = Add<InputController>("InputController");
		Add<tweetsController>("tweetsController");
		Add<Ads>("Ads");
		Add<NewHighscore>("NewHighscore");

		// IMGUI and legacy GUI: UIController with its three screens; the HUD texts live in InGame.
		var ui = Art(Add<UIController>("UIController"));
		// Both skins are created in code, carrying only a font. Font returns a placeholder named
		// after the skin.
		ui.inGameSkin = new GUISkin { name = "inGameSkin", font = Font("inGameFont") };
		ui.menuSkin = new GUISkin { name = "menuSkin", font = Font("menuFont") };
		var inGame = Obj("InGame", ui.transform).transform;
		// Label puts each HUD text under InGame. Picture also assigns a texture named after the
		// object. A null parent, as used for Countdown and Flash, leaves the picture at the scene
		// root.
		GUIText Label(string name) { return Add<GUIText>(name, inGame); }
		GUITexture Picture(string name, Transform parent) { var t = Add<GUITexture>(name, parent); t.texture = Texture(name); return t; }
		var scoreText = Label("ScoreText");
		var multiplierText = Label("MultiplierText");
		var bottlesText = Label("BottlesText");
		var alcoholText = Label("AlcoholText");
		var barBack = Picture("BarBack", inGame);
		var barFore = Picture("BarFore", inGame);
		// The bar uses the two pictures made just above: BarBack as its background and BarFore as
		// its foreground.
		ui.alcoholBar = new UIController.ProgressBar { position = new Vector3(0.5f, 0.9f, 0), width = 0.3f, background = barBack, foreground = barFore };
		MenuScreen Menu(string name, string title) { var m = Add<MenuScreen>(name, ui.transform); m.menuSkin = ui.menuSkin; m.title = title; return m; }
		// The in-game menu is the InGame transform itself, which holds the HUD texts and the bar.
		ui.inGameMenu = inGame;
		ui.pausedMenu = Menu("Pause", "Paused").transform;
		ui.deathScreenMenu = Menu("DeathScreen", "Game Over").transform;
		Add<FontsController>("FontsController");

		// uGUI: score, multiplier and rings, the mana bar with its glowing fill, the hyperspeed
		// button, and the tweet bubble.
		var canvas = Obj("Canvas").transform;
		var mana = Add<Slider>("ManaBarUI", canvas);
		var fill = Obj("Fill", mana.transform);
		fill.AddComponent<RectTransform>();
		fill.AddComponent<Image>().color = Color.cyan;
		// FillGlow is a child of Fill, so it follows the fill as the slider resizes it.
		var glow = Obj("FillGlow", fill.transform);
		glow.AddComponent<RectTransform>();
		glow.AddComponent<Image>().color = Color.cyan;
		mana.fillRect = (RectTransform)fill.transform;
		var activate = Add<Button>("ActivateSpeedButton", canvas);
		var dialog = Add<DialogSanic>("DialogSanic", canvas);
		// The tweet bubble reads its lines from a text asset named tweets.txt and plays a
		// 0.5-second pop clip.
		dialog.tweetsTxt = Text("tweets.txt");
		dialog.frase = Add<Text>("Frase", dialog.transform);
		dialog.popTweet = Clip("popTweet", 0.5f);

		var countdown = Picture("Countdown", null);
		countdown.enabled = false;
		var flash = Picture("Flash", null);
		flash.gameObject.SetActive(false);

		var terrain = Add<TerrainController>("TerrainController");
		Add<BuildingsController>("BuildingsController").dialog = dialog;

		// The runner: PersonController moves along the road; Person carries the character (Holder
		// keeps the model PersonController animates; GameController adds the chosen character next
		// to it) and its effects; the cameras follow.
		var person = Art(Add<PersonController>("PersonController"));
		// ResettableObject is added to three objects: the PersonController object, the Person body
		// and the following camera.
		person.gameObject.AddComponent<ResettableObject>();
		var body = Obj("Person", person.transform).transform;
		// The body sits RunHeight (3) above the PersonController root, at the height the obstacle
		// triggers are built around.
		body.localPosition = new Vector3(0, RunHeight, 0);
		body.gameObject.AddComponent<ResettableObject>();
		var character = Obj("Character", body).transform;
		// The nested Obj calls run from the inside out: Holder is created under Character, then
		// SanicModel under Holder, then ModelHolder, and finally Sanic, which is returned as the
		// rig.
		var rig = Obj("Sanic", Obj("ModelHolder", Obj("SanicModel", Obj("Holder", character).transform).transform).transform);
		Obj("Armature", rig.transform);
		Box("SanicMesh", rig.transform, 0, 0, new Vector3(1.5f, 2, 1));
		var animation = rig.AddComponent<Animation>();
		// Each of the seven one-second clips is added under its own name.
		foreach (var clip in new[] { "flying", "left", "right", "jump", "bend", "fall", "fallBoth" })
			animation.AddClip(new AnimationClip { name = clip, length = 1 }, clip);
		var effects = Obj("SpecialEffects", character).transform;
		// Magnet, Shield and WineBooster sit under SpecialEffects, so they travel with the
		// character. attackSparks and RebirthEffect go under the prefab holder as templates. Only
		// the Shield gets a visible mesh, because of the true argument.
		person.specialEffects = new PersonController.SpecialEffectsInfo
		{
			MagnetEffect = Effect("MagnetEffect", effects, SpecialEffect.EffectType.Continuous),
			ShieldEffect = Effect("ShieldEffect", effects, SpecialEffect.EffectType.Continuous, true),
			WineBoosterEffect = Effect("WineBoosterEffect", effects, SpecialEffect.EffectType.Continuous),
			attackSparks = Effect("attackSparks", prefabs, SpecialEffect.EffectType.Once),
			RebirthEffect = Effect("RebirthEffect", prefabs, SpecialEffect.EffectType.Once).transform
		};
		var following = Add<Camera>("FollowingCamera", person.transform);
		following.fieldOfView = 80;
		// The camera sits 8 above and 14 behind the runner, tilted 15° down, with a field of view
		// of 80.
		following.transform.localPosition = new Vector3(0, 8, -14);
		following.transform.localRotation = Quaternion.Euler(15, 0, 0);
		following.gameObject.AddComponent<ResettableObject>();
		following.gameObject.AddComponent<CameraController>();
		// The scene's only AudioListener rides on the following camera and is also handed to
		// AudioController.
		audio.listener = following.gameObject.AddComponent<AudioListener>();
		Add<ParticleSystem>("SanicSpeed_Particles", following.transform);
		// Box first places the cube at (0, 0.5, 0), bottom at 0. The chained line then overwrites
		// that with (0, 0, 10), 10 units in front of the camera.
		Box("waveTest", following.transform, 0, 0, Vector3.one).AddComponent<testWave>().transform.localPosition = new Vector3(0, 0, 10);
		var personCamera = Add<Camera>("PersonCamera", person.transform);
		// The person camera sits at 3 − 1.5 = 1.5 above the root and 0.5 behind it.
		personCamera.transform.localPosition = new Vector3(0, RunHeight - 1.5f, -0.5f);
		var grassTerrain = Add<GrassTerrainController>("GrassTerrain", person.transform);
		// The grass bottom is at −0.5, so Box centres it at −0.5 + 0.1/2 = −0.45. The grass moves
		// with the runner because its parent is under person.transform.
		var grass = Box("Grass", grassTerrain.transform, 0, -0.5f, new Vector3(200, 0.1f, 400));
		grassTerrain.grass = grass.transform;
		grassTerrain.offsetCoefficient = 0.01f;
		var survival = Art(grass.AddComponent<SurvivalObject>());
		survival.renderers = new List<Renderer> { grass.GetComponent<Renderer>() };
		// SpeedProperties was created earlier than the body and the camera, so these two
		// references can only be filled in at this point.
		speed.PersonTransform = body;
		speed.CameraTransform = following.transform;

		person.person = body;
		person.followingCamera = following;
		person.personCamera = personCamera;
		person.inputController = input;
		person.terrainController = terrain;
		person.asideMovingSpeed = 4;
		// Stripes −1 to 1 at a width of 3 give three lanes, at x = −3, 0 and 3.
		person.stripeWidth = StripeWidth;
		person.minStripe = -1;
		person.maxStripe = 1;
		person.followingCameraCoeficient = 0.5f;
		person.collideRadius = 2;
		person.slideGroundSound = new[] { Clip("slideGroundSound0"), Clip("slideGroundSound1") };
		person.alcoholDecSpeed = 5;
		person.alcoholText = alcoholText;
		person.flashTexture = flash.transform;
		person.followingCameraSmoothRate = 5;
		// The terrain and the runner hold references to each other.
		terrain.personController = person;

		var game = Add<GameController>("GameController");
		// The back reference can only be set once GameController exists.
		person.gameController = game;
		// The uGUI hyperspeed button calls the runner directly, not GameController.
		activate.onClick.AddListener(person.ActivateHyperspeed);
		game.timeScale = 1;
		game.scoreText = scoreText;
		game.multiplierText = multiplierText;
		game.bottlesText = bottlesText;
		game.BarFore = barFore;
		game.BarBack = barBack;
		// ForBar and Background are two more HUD pictures under InGame.
		game.ForBar = Picture("ForBar", inGame);
		game.Background = Picture("Background", inGame);
		game.scoreTextUI = Add<Text>("ScoreTextUI", canvas);
		game.multiplierTextUI = Add<Text>("MultiplierTextUI", canvas);
		game.ringTextUI = Add<Text>("RingTextUI", canvas);
		game.ManaBarUI = mana;
		game.activateSpeedButton = activate;
		game.countdownTexture = countdown;

		// Road parts are counted from the start, and obstacles begin at part 10.
		Add<ObstaclesController>("ObstaclesController").startAtPart = 10;
	}

	// Blank art for the art fields the inspector filled: each empty Texture2D, AudioClip and Font
	// field gets a placeholder named after the field.
	static T Art<T>(T target) where T : Object
	{
		// GetFields with no flags returns public fields only. They are read from T, the static
		// type passed in, not from the object's runtime type.
		foreach (var field in typeof(T).GetFields())
		{
			// Fields that already hold a value are kept.
			if (field.GetValue(target) != null)
				continue;
			// The types must match exactly, so fields typed as Texture, Object or arrays are
			// skipped.
			if (field.FieldType == typeof(Texture2D))
				field.SetValue(target, Texture(field.Name));
			else if (field.FieldType == typeof(AudioClip))
				field.SetValue(target, Clip(field.Name));
			else if (field.FieldType == typeof(Font))
				field.SetValue(target, Font(field.Name));
		}
		// Returning the target allows Art(Add<...>(...)) to be used inline.
		return target;
	}
}
