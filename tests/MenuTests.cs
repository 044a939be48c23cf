/*
 * Seeds PlayerPrefs, loads the Menu scene, and drives it in two ways: IMGUI buttons are tapped by
 * caption, and uGUI objects are clicked by name. What was drawn is read back from GUI.LastFrame,
 * and results are checked in PlayerPrefs, StatsController totals and the logs. The tests cover
 * menu navigation, choosing a location after a swipe, options that persist, the stats text, and
 * upgrade pricing. They also cover the ring-buying dialogs, the uGUI store, handling of paid
 * purchases, and music and ads depending on the removead flag.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// The Menu scene as built, driven like the example (IMGUI taps by caption, uGUI clicks by name).
public class MenuTests : EngineTest
{
	/// <summary>
	/// Prefs are written before the scene loads so its start-up code reads them. The 0.1-second run
	/// lets the first frames draw, which GUI.LastFrame needs before any Tap or Drawn check.
	/// </summary>
	void Load(params (string key, int value)[] prefs)
	{
		foreach (var pref in prefs)
			PlayerPrefs.SetInt(pref.key, pref.value);
		Engine.LoadScene("Menu");
		Engine.Run(0.1f);
	}

	/// <summary>
	/// Matches a caption against either the text or the image name of every record drawn in the
	/// last frame.
	/// </summary>
	static bool Drawn(string caption) { return GUI.LastFrame.Any(r => r.text == caption || r.image == caption); }

	static int Rings { get { return StatsController.Instance.TotalBottles; } }

	/// <summary>
	/// Relies on draw order: it returns the text of the record drawn offset positions after the one
	/// whose text is name. The tests use offset 1 to read an item's price, which is drawn right
	/// after its name.
	/// </summary>
	static string Label(string name, int offset) { var i = GUI.LastFrame.ToList().FindIndex(r => r.text == name); return GUI.LastFrame[i + offset].text; }

	[Theory]
	[InlineData("Play", "Locations")]
	[InlineData("Options", "Options")]
	[InlineData("Stats", "Stats")]
	[InlineData("Upgrades/SWAG", "Upgrades/SWAG")]
	public void EachMainMenuButtonShowsItsMenuAndBackReturns(string button, string title)
	{
		Load();
		Tap(button);
		Assert.True(Drawn(title));
		// Some menus draw Back as an IMGUI button and others as a uGUI object, so the caption is
		// tried first before falling back to clicking by name.
		if (Drawn("Back")) Tap("Back"); else Click("Back");
		Assert.True(Drawn("Main Menu"));
		Assert.DoesNotContain(logs, l => l.Contains("Exception"));
	}

	[Theory]
	[InlineData(0, 0, -1)]
	[InlineData(1, 1, 1)]
	public void TheSecondLocationAfterASwipeRunsOnlyWhenBought(int bought, int level, int gameMode)
	{
		Load(("SurvivalModeIsBought", bought));
		Tap("Play");
		// A 200-pixel swipe to the left from the screen centre scrolls the location list. Half a
		// second later the Survival card must sit at x 262.
		Input.QueueSwipe(new Vector2(512, 384), new Vector2(312, 384));
		Engine.Run(0.5f);
		Assert.Equal(262, GUI.LastFrame.First(r => r.image == "Survival").screenRect.x, 1);
		Tap("Survival");
		// Without the purchase, tapping Survival leaves level 0 loaded and GameMode unset, so
		// GetInt returns its default of -1. With it, level 1 loads and GameMode is 1.
		Assert.Equal(level, Application.loadedLevel);
		Assert.Equal(gameMode, PlayerPrefs.GetInt("GameMode", -1));
	}

	[Fact]
	public void OptionsAreSavedOnBackAndShownNextTime()
	{
		Load();
		Tap("Options");
		Click("TutorialToggle");
		// The sliders are set directly, without an event click, so the test relies on the scene
		// reacting to a value change.
		GameObject.Find("MusicSlider").GetComponent<Slider>().value = 0.3f;
		GameObject.Find("SoundSlider").GetComponent<Slider>().value = 0.5f;
		// Back is what saves: the clicked toggle turns the tutorial off (0), and both volumes are
		// written.
		Click("Back");
		Assert.Equal(0, PlayerPrefs.GetInt("Tutorial"));
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("MusicVolume"));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("AudioVolume"));

		// Reloading the scene must show the saved values in the controls again.
		Load();
		Tap("Options");
		Assert.False(GameObject.Find("TutorialToggle").GetComponent<Toggle>().isOn);
		Assert.Equal(0.3f, GameObject.Find("MusicSlider").GetComponent<Slider>().value);
	}

	[Fact]
	public void StatsTextShowsTheSavedStats()
	{
		Load(("HighestScore", 4321), ("TotalGames", 7), ("TotalBottles", 12345));
		Tap("Stats");
		string text = GameObject.Find("StatsText").GetComponent<Text>().text;
		Assert.Contains("Highest Score: <color=white>4321 m", text);
		Assert.Contains("Total Games:  <color=white>7", text);
		// N0 groups thousands, so 12345 is expected to show as "12,345" under a culture that uses
		// a comma separator.
		Assert.Contains("Total Rngss:  <color=white>12,345", text);
	}

	[Fact]
	public void TooFewRingsShowTheGetRingsDialogAndOkClosesIt()
	{
		// 999 rings is one short of the first upgrade price of 1000, so Buy must open the dialog
		// instead of upgrading.
		Load(("TotalBottles", 999));
		Tap("Upgrades/SWAG");
		Tap("Buy");
		Assert.True(Drawn("Get Rgnis"));
		Tap("Ok");
		Assert.False(Drawn("Get Rgnis"));
		// Closing the dialog must leave both the ring total and the upgrade level untouched.
		Assert.Equal(999, Rings);
		Assert.Equal(0, PlayerPrefs.GetInt("GoldenStaffLevel"));
	}

	// Each upgrade takes the price, raises the level, sets the next price and the longer duration; the last one marks it bought and reports the achievement.
	[Fact]
	public void UpgradesFollowThePriceAndDurationTables()
	{
		Load(("TotalBottles", 40000));
		Tap("Upgrades/SWAG");
		// The five prices add up to 37000, so starting from 40000 the last purchase leaves 3000.
		// The duration at each index is the one expected after buying that level.
		int[] prices = { 1000, 3000, 8000, 10000, 15000 };
		float[] durations = { 10, 15, 25, 30, 35 };
		int rings = 40000;
		for (int level = 1; level <= 5; level++)
		{
			// Before each purchase the label after "Magnet" shows the current price, formatted
			// with N0 just as the menu formats it.
			Assert.Equal(prices[level - 1].ToString("N0"), Label("Magnet", 1));
			Tap("Buy");
			rings -= prices[level - 1];
			Assert.Equal(rings, Rings);
			Assert.Equal(level, PlayerPrefs.GetInt("GoldenStaffLevel"));
			Assert.Equal(durations[level - 1], PowerUp.GetPowerUpDurationTimeForPowerUpType(PowerUp.PowerUpType.GoldenStaff));
		}
		// After level 5 the price label reads "Bought", and both the bought flag and the
		// achievement flag are stored.
		Assert.Equal("Bought", Label("Magnet", 1));
		Assert.Equal(1, PlayerPrefs.GetInt("GoldenStaffIsBought"));
		Assert.Equal(1, PlayerPrefs.GetInt("IsAchievedin.ellavel.gangnamrun.fullyupgrademagnet"));
	}

	[Fact]
	public void GetRingsOpensTheRingsMenuWhosePaidPacksOnlyLogAndBackReturnsToTheStore()
	{
		Load(("TotalBottles", 100));
		Tap("Upgrades/SWAG");
		Tap("Get Rings");
		Assert.True(Drawn("Paid Rngsm"));
		Tap("Buy");
		// A paid pack's Buy only writes this log line, so the ring total stays at 100.
		Assert.Contains("Buy button 'Get 7500 Rigns' clicked", logs);
		Assert.Equal(100, Rings);
		Tap("Back");
		Assert.True(Drawn("Upgrades/SWAG"));
	}

	[Fact]
	public void APromotionGivesItsRingsOnceAndStaysMarkedBought()
	{
		Load(("TotalBottles", 100));
		Tap("Upgrades/SWAG");
		Tap("Get Rings");
		// The tap is queued at the centre of the promotion button's rectangle, and the following
		// 0.1-second run processes it.
		GUI.QueueTap(GUI.LastFrame.First(r => r.text == "Like On Facebook").screenRect.center);
		Engine.Run(0.1f);
		// The promotion adds 1000 rings (100 to 1100), and its button is no longer drawn.
		Assert.Equal(1100, Rings);
		Assert.False(Drawn("Like On Facebook"));
		Load();
		Tap("Upgrades/SWAG");
		Tap("Get Rings");
		// After a reload the used promotion stays hidden while the next one is still offered, so
		// its bought state is persisted.
		Assert.False(Drawn("Like On Facebook"));
		Assert.True(Drawn("Follow On Twitter"));
	}

	/// <summary>
	/// Opens the store through the IMGUI menu and then the uGUI Shop button, and returns the store
	/// items in the order FindObjectsOfType yields them. The tests index into that order.
	/// </summary>
	UIStoreItem[] FillStore()
	{
		Tap("Upgrades/SWAG");
		Click("Shop");
		return Object.FindObjectsOfType<UIStoreItem>();
	}

	/// <summary>
	/// Returns null while no InfoText object is found. GameObject.Find skips inactive objects, so a
	/// hidden panel also reads as null.
	/// </summary>
	static string Panel { get { var info = GameObject.Find("InfoText"); return info ? info.GetComponent<Text>().text : null; } }

	[Fact]
	public void ConfirmingAnItemBuysItWithRingsAndOnlyItsConfirmButtonShows()
	{
		Load(("TotalBottles", 4000));
		var items = FillStore();
		Assert.Equal(new[] { "Tiny Knuckles", "Dankey Kang", "Make My SWAG", "Crappy Character Pack", "Magnet", "Double Rgins! 2xX!", "Shield", "TailsDoll" },
			items.Select(i => i.nameOfItem.text));
		// Index 4 is the Magnet item, according to the name order asserted just above.
		var magnet = items[4];
		Click(items[0].BuyThisPls.gameObject);
		Click(magnet.BuyThisPls.gameObject);
		// Picking a second item must leave only the last picked item's confirm button active.
		Assert.Equal(new[] { magnet }, items.Where(i => i.BuyThisShit.gameObject.activeSelf));
		Click(magnet.BuyThisShit.gameObject);
		// Confirming the Magnet costs 1000 of the 4000 rings, raises it to level 1, and shows the
		// next price. One of its five level markers is switched on.
		Assert.Equal(3000, Rings);
		Assert.Equal(1, magnet.Level);
		Assert.Equal("3000", magnet.UIpriceOfItem.text);
		Assert.Equal(new[] { "LevelOn(Clone)", "LevelOff(Clone)", "LevelOff(Clone)", "LevelOff(Clone)", "LevelOff(Clone)" },
			magnet.LevelParentGO.transform.Cast<Transform>().Select(t => t.name));

		Click(items[0].BuyThisPls.gameObject);
		Click(items[0].BuyThisShit.gameObject);
		// Tiny Knuckles then costs the remaining 3000, leaving 0 rings, and its unlock flag is
		// stored.
		Assert.Equal(0, Rings);
		Assert.Equal(1, PlayerPrefs.GetInt("TinyKnuckles"));
		Click(items[7].BuyThisPls.gameObject);
		Click(items[7].BuyThisShit.gameObject);
		// With 0 rings, confirming TailsDoll must show the not-enough-rings message and store
		// nothing.
		Assert.StartsWith("| NEed MOaR Rgnis |", Panel);
		Assert.Equal(0, PlayerPrefs.GetInt("TailsDollActive"));
	}

	[Theory]
	[InlineData("Buy7500Rings")]
	[InlineData("RemoveAds")]
	public void RingPacksAndRemoveAdsAnswerPurchaseFailed(string button)
	{
		Load(("TotalBottles", 50));
		FillStore();
		Click(button);
		// Both buttons are expected to end in the failure message. The info button then closes the
		// panel, leaving rings and the removead flag untouched.
		Assert.StartsWith("| Purchase failed|", Panel);
		Click("InfoButton");
		Assert.Null(Panel);
		Assert.Equal(50, Rings);
		Assert.Equal(0, PlayerPrefs.GetInt("removead"));
	}

	// The billing stand-in never pays: a paid purchase is handed to Purchaser here.
	[Theory]
	[InlineData("7500Rings", 7500)]
	[InlineData("1200000Rings", 1200000)]
	[InlineData("removeAds", 0)]
	[InlineData("other", 0)]
	public void PaidPurchasesAddTheirRingsOrRemoveTheAds(string product, int rings)
	{
		Load(("TotalBottles", 10));
		var purchaser = GameObject.Find("Purchaser").GetComponent<Purchaser>();
		// ProcessPurchase is called directly with a product id, and every id, including an unknown
		// one, must answer Complete.
		Assert.Equal(PurchaseProcessingResult.Complete, purchaser.ProcessPurchase(new PurchaseEventArgs(new Product(product, ProductType.Consumable))));
		// Ring packs add their amount to the 10 already held, while removeAds and unknown ids add
		// nothing.
		Assert.Equal(10 + rings, Rings);
		bool removed = product == "removeAds";
		Assert.Equal(removed ? 1 : 0, PlayerPrefs.GetInt("removead"));
		// Only removeAds sets removead to 1, hides the remove-ads button and removes the Ads
		// object.
		Assert.Equal(removed, purchaser.buttonRemoveAds.activeSelf == false);
		Assert.Equal(removed, GameObject.Find("Ads") == null);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void MenuMusicAndAdsUnlessRemovedFontsAndOtherGames(int removed)
	{
		// The removead and rev prefs both take the same value, so each case runs fully with ads or
		// fully without them.
		Load(("removead", removed), ("rev", removed));
		Engine.Run(0.1f);
		Assert.Equal(removed == 0, GameObject.Find("MenuMusic").GetComponent<AudioSource>().isPlaying);
		Assert.Equal(removed == 0, GameObject.Find("Ads") != null);
		// Without removal, the scene's three ad calls must all appear in the logs. With removal
		// none may appear, so && fails as required.
		Assert.Equal(removed == 0, logs.Contains("AppLovin: showing interstitial") && logs.Contains("Chartboost: showing interstitial at Default")
			&& logs.Contains("RevMob: showing banner at 0, 0 size 100 x 50"));
		Assert.Equal("iPhone_4", FontsController.ResourcesFolder);
		Click("SanicBall_Game");
		Click("FakeNews");
		// These two buttons must log the links they open, whatever the ad setting.
		Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.examplestudio.SanicNoAds", logs);
		Assert.Contains("OpenURL: https://example.com/news", logs);
	}
}
