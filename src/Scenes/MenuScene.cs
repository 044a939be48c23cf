/*
 * Scene 0, the menu: SelectModeSceneController with its six IMGUI menu screens (main, locations, options,
 * stats, store, rings), the uGUI options and stats controls, the uGUI shop (Purchaser) under the store,
 * the other games' links, and the services the menu scripts use (stats, audio, input, ads, tweets).
 */
using System.Collections.Generic;
using Prototype.NetworkLobby;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static SceneList;

public static class MenuScene
{
	public static void Build()
	{
		// Each skin carries only a placeholder Font named after the skin.
		GUISkin Skin(string name) { return new GUISkin { name = name, font = Font(name) }; }
		var menuSkin = Skin("menuSkin");
		var optionsSkin = Skin("optionsSkin");
		var inGameSkin = Skin("inGameSkin");

		// Main Camera is a bare object holding the AudioListener. The same listener is given to
		// AudioController.
		var listener = Obj("Main Camera").AddComponent<AudioListener>();
		Add<StatsController>("StatsController");
		Add<AchievementsController>("AchievementsController");
		Add<InputController>("InputController");
		Add<AudioController>("AudioController").listener = listener;
		Add<tweetsController>("tweetsController");
		Add<Ads>("Ads");
		Add<FontsController>("FontsController");
		Add<MuteAllAudio>("MuteAllAudio");
		// Menu music is a looping 120-second clip.
		var music = Add<AudioSource>("MenuMusic");
		music.clip = Clip("menuMusic", 120);
		music.loop = true;
		music.gameObject.AddComponent<BGMRevisionMenu>();
		// Purchaser is created before the menus because the main menu and the shop buttons bind
		// its methods.
		var purchaser = Add<Purchaser>("Purchaser");

		var select = Add<SelectModeSceneController>("Menus");
		// Every screen is placed under Menus, shares menuSkin, and has a header 1024 wide and 60
		// tall, starting at y 10.
		MenuScreen Menu(string name, string title)
		{
			var screen = Add<MenuScreen>(name, select.transform);
			screen.menuSkin = menuSkin;
			screen.title = title;
			screen.headerRect = new Rect(0, 10, 1024, 60);
			return screen;
		}
		select.mainMenu = Menu("MainMenu", "Main Menu");
		select.locationMenu = Menu("LocationMenu", "Locations");
		select.optionsMenu = Menu("OptionsMenu", "Options");
		select.statsMenu = Menu("StatsMenu", "Stats");
		select.storeMenu = Menu("StoreMenu", "Upgrades/SWAG");
		select.bottlesMenu = Menu("BottlesMenu", "Get Rings");
		// showMain is built once and reused by the options and stats Back buttons.
		UnityAction showMain = () => select.SetUiType(SelectModeSceneController.UIType.MainMenu);
		// Each button gets a Label text equal to its own name and one click listener.
		Button UIButton(string name, Transform parent, UnityAction call)
		{
			var button = Add<Button>(name, parent);
			button.onClick.AddListener(call);
			Add<Text>("Label", button.transform).text = name;
			return button;
		}

		var main = select.mainMenu.gameObject.AddComponent<MainMenuController>();
		main.menuSkin = menuSkin;
		main.buttonsSize = new Vector2(300, 80);
		main.buttonsPos = new Vector2(362, 260);
		main.buttonsPaddingY = 100;
		var otherGames = Add<OtherGames>("OtherGames", main.transform);
		otherGames.fakeNEwsURL = "https://example.com/news";
		foreach (var game in new[] { "ReploidZero_Game", "SanicBall_Game", "SanicClickMAnia_Game", "SanicMLGJumper", "DeadMist", "GunsOfWars" })
		{
			// gameButton is declared inside the loop body, so each lambda captures its own
			// variable. The variable is filled by the time anyone can click, so each button passes
			// its own GameObject to OpenURl.
			Button gameButton = null;
			gameButton = UIButton(game, otherGames.transform, () => otherGames.OpenURl(gameButton.gameObject));
		}
		UIButton("FakeNews", otherGames.transform, otherGames.OpenFakeNewsURl);
		// The main menu's remove-ads button calls the same BuyRemoveAds as the shop's RemoveAds
		// button.
		purchaser.ButtonAdsFromMenu = UIButton("ButtonAdsFromMenu", main.transform, purchaser.BuyRemoveAds).gameObject;

		var locations = select.locationMenu.gameObject.AddComponent<LocationMenuController>();
		locations.locationsTextures = new List<Texture2D> { Texture("Normal"), Texture("Survival") };
		locations.locationsSize = new Vector2(500, 400);
		// A padding of 262 on each side of the 500-wide location image gives 262 + 500 + 262 =
		// 1024, the header width.
		locations.locationsPadding = new Rect(262, 0, 262, 0);
		locations.startPosition = new Vector2(0, 150);
		locations.menuSkin = menuSkin;
		locations.noBordersSkin = Skin("noBordersSkin");
		// The back button spans y 668 to 748. The store uses the same rectangle.
		locations.buttonBackRect = new Rect(20, 668, 200, 80);

		var options = select.optionsMenu.gameObject.AddComponent<UIOptionsController>();
		options.tutorialToggle = Add<Toggle>("TutorialToggle", options.transform);
		options.tutorialToggle.onValueChanged.AddListener(options.TutorialToggle);
		options.MusicSlider = Add<Slider>("MusicSlider", options.transform);
		options.MusicSlider.onValueChanged.AddListener(options.MusicVolumeSlider);
		options.SoundSlider = Add<Slider>("SoundSlider", options.transform);
		options.SoundSlider.onValueChanged.AddListener(options.SoundVolumeSlider);
		// Back in options runs GoBack first, then showMain, in the order the listeners were added.
		UIButton("Back", options.transform, options.GoBack).onClick.AddListener(showMain);

		var stats = select.statsMenu.gameObject.AddComponent<UIStatsMenuController>();
		stats.StatsText = Add<Text>("StatsText", stats.transform);
		UIButton("Back", stats.transform, showMain);

		var store = select.storeMenu.gameObject.AddComponent<StoreMenuController>();
		store.menuSkin = menuSkin;
		store.inGameSkin = inGameSkin;
		store.optionsSkin = optionsSkin;
		store.bottlesIconRect = new Rect(20, 80, 50, 50);
		store.bottlesRect = new Rect(80, 80, 300, 50);
		store.bannerRect = new Rect(624, 75, 380, 60);
		store.getBottlesButtonRect = new Rect(784, 668, 220, 80);
		store.backButtonRect = new Rect(20, 668, 200, 80);
		store.labelsRect = new Rect(20, 0, 400, 40);
		store.labelsTopPadding = 150;
		store.labelsBottomPadding = 10;
		store.buttonsPadding = 10;
		// The normal and the checked store buttons share one layout.
		store.buttonsInfo = store.buttonsCheckedInfo = new StoreMenuController.StoreButtonInfo
		{
			backgroundRect = new Rect(20, 0, 984, 120), nameRect = new Rect(40, 10, 400, 40), iconRect = new Rect(450, 10, 40, 40),
			bottlesRect = new Rect(600, 10, 200, 40), bottleIconRect = new Rect(810, 10, 40, 40), descriptionRect = new Rect(40, 60, 560, 40),
			levelIconRect = new Rect(620, 70, 30, 30), levelIconPaddingX = 35, buyButtonRect = new Rect(860, 30, 130, 60)
		};
		store.buttonBackground = Texture("buttonBackground");
		store.iconBackground = Texture("iconBackground");
		store.bottleIcon = Texture("bottleIcon");
		store.levelIconOn = Texture("levelIconOn");
		store.levelIconOff = Texture("levelIconOff");
		store.bannerTexture = Texture("bannerTexture");
		// The banner style draws bannerTexture as its normal background.
		store.customGUIStyle = new GUIStyle { normal = { background = store.bannerTexture } };

		var rings = select.bottlesMenu.gameObject.AddComponent<BottlesMenuController>();
		rings.menuSkin = menuSkin;
		rings.optionsSkin = optionsSkin;
		rings.inGameSkin = inGameSkin;
		// The rings screen reuses the store's texture, banner and back rectangles and its style,
		// so the store must be filled in first.
		rings.buttonBackground = store.buttonBackground;
		rings.buttonsInfo = new BottlesMenuController.BottlesButtonInfo
		{
			backgroundRect = new Rect(20, 0, 984, 50), nameRect = new Rect(40, 5, 400, 40), iconRect = new Rect(40, 5, 40, 40),
			iconPadding = new Rect(0, 0, 10, 0), bottlesRect = new Rect(480, 5, 150, 40), priceRect = new Rect(660, 5, 150, 40),
			buyButtonRect = new Rect(860, 5, 130, 40)
		};
		rings.seriesInfo = new MenuScreen.ButtonsSeriesInfo { labelRect = new Rect(20, 0, 400, 40), labelTopPadding = 20, labelBottomPadding = 10, buttonsPadding = new Rect(0, 0, 0, 5) };
		rings.bannerRect = store.bannerRect;
		rings.backButtonRect = store.backButtonRect;
		rings.customGUIStyle = store.customGUIStyle;

		// The uGUI shop panel lives under the store screen. ItemContainer is where Purchaser
		// receives its item parent.
		var shop = Obj("ShopPanel", store.transform);
		purchaser.itemContainer = Obj("ItemContainer", shop.transform);
		// Each purchase button is bound straight to its Purchaser method.
		UIButton("Shop", shop.transform, purchaser.fillStore);
		UIButton("Buy7500Rings", shop.transform, purchaser.Buy7500Rings);
		UIButton("Buy45000Rings", shop.transform, purchaser.Buy45000Rings);
		UIButton("Buy180000Rings", shop.transform, purchaser.Buy180000Rings);
		UIButton("Buy500000Rings", shop.transform, purchaser.Buy500000Rings);
		UIButton("Buy1200000Rings", shop.transform, purchaser.Buy1200000Rings);
		purchaser.buttonRemoveAds = UIButton("RemoveAds", shop.transform, purchaser.BuyRemoveAds).gameObject;
		purchaser.Restore = UIButton("Restore", shop.transform, purchaser.RestorePurchases).gameObject;
		purchaser.MagnetSprite = Sprite("MagnetSprite");
		purchaser.doubleRingsSprite = Sprite("doubleRingsSprite");
		purchaser.ShieldSprite = Sprite("ShieldSprite");
		purchaser.crappyCharsSprite = Sprite("crappyCharsSprite");
		purchaser.TailsDollSprite = Sprite("TailsDollSprite");
		purchaser.DankeyKangSprite = Sprite("DankeyKangSprite");
		purchaser.MakeMySWAGSprite = Sprite("MakeMySWAGSprite");
		purchaser.KnacklesTinySprite = Sprite("KnacklesTinySprite");

		// A separate prefab holder keeps the StoreItem template out of the live menu.
		var prefabs = PrefabHolder();
		// Marker creates an Image with a sprite named after it, under the prefab holder.
		Image Marker(string name) { var marker = Add<Image>(name, prefabs); marker.sprite = Sprite(name); return marker; }
		var item = Add<UIStoreItem>("StoreItem", prefabs);
		item.nameOfItem = Add<Text>("Name", item.transform);
		item.descriptionOfItem = Add<Text>("Description", item.transform);
		item.UIpriceOfItem = Add<Text>("Price", item.transform);
		item.thumbnailOfItem = Add<Image>("Thumbnail", item.transform);
		item.levelOfItemOn = Marker("LevelOn");
		item.levelOfItemOff = Marker("LevelOff");
		item.BuyThisPls = Add<Button>("BuyThisPls", item.transform);
		item.BuyThisPls.gameObject.AddComponent<EventTrigger>();
		item.BuyThisShit = Add<Button>("BuyThisShit", item.transform);
		item.BuyThisShit.gameObject.AddComponent<confirmPurchase>();
		item.BuyThisShit.gameObject.AddComponent<EventTrigger>();
		// Clicking Buy activates this item's own confirm button.
		item.BuyThisPls.onClick.AddListener(item.BuyThisShit.gameObject.Show);
		Add<Text>("Label", item.BuyThisPls.transform).text = "Buy";
		Add<Text>("Label", item.BuyThisShit.transform).text = "Confirm";
		item.LevelParentGO = Obj("LevelParentGO", item.transform);
		// Purchaser gets the StoreItem component itself as its item template.
		purchaser.itemStorePrefab = item;

		// The info panel starts inactive and is handed to Purchaser.
		var panel = Add<LobbyInfoPanel>("InfoPanel");
		panel.infoText = Add<Text>("InfoText", panel.transform);
		panel.singleButton = Add<Button>("InfoButton", panel.transform);
		panel.buttonText = Add<Text>("InfoButtonText", panel.singleButton.transform);
		panel.gameObject.SetActive(false);
		purchaser.infoPanel = panel;
	}

	// GameObject.SetActive(true) as a listener the editor would hold: bound to the object, so copies call their own.
	static void Show(this GameObject gameObject)
	{
		gameObject.SetActive(true);
	}
}
