/*
 * Runs the store screen, which lets the player spend the ring currency on power-up upgrades,
 * vehicles and locations, and saves what was bought in PlayerPrefs. Start builds the shared
 * StoreButton list and subscribes the controller to each item's buy and select events. OnGUI draws
 * the header: balance, banner, "Get Rings" and "Back". The list itself is drawn in DisplayContent,
 * which MenuScreen calls through OnScrollViewGUI. Each item draws itself and raises events back
 * here, where the price is taken through StatsController and the new level, price or bought flag
 * is saved under keys built from the item Id plus a fixed suffix.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;


/// <summary>
/// Needs a MenuScreen on the same GameObject, because Start, DisplayContent and the "not enough
/// rings" dialogs all call GetComponent&lt;MenuScreen&gt;().
/// </summary>
public class StoreMenuController : MonoBehaviour {
    private static string[] InAppPurchaseIds = new[] { UpgradeEverythingInAppPurchaseId, UpgradeEverythingInAppPurchaseId1, UpgradeEverythingInAppPurchaseId2, UpgradeEverythingInAppPurchaseId3, UpgradeEverythingInAppPurchaseId4, UpgradeEverythingInAppPurchaseId5 };
    private static string UpgradeEverythingInAppPurchaseId = "sanic.7500rings";
    private static string UpgradeEverythingInAppPurchaseId1 = "sanic.45000rings";
    private static string UpgradeEverythingInAppPurchaseId2 = "sanic.180000rings";
    private static string UpgradeEverythingInAppPurchaseId3 = "sanic.500000rings";
    private static string UpgradeEverythingInAppPurchaseId4 = "sanic.1200000rings";
    private static string UpgradeEverythingInAppPurchaseId5 = "sanic.noads";
    public const string GoldenStaffButtonId = "GoldenStaff";
    public const string WormHoleButtonId = "WormHole";
    public const string WineBoosterButtonId = "WineBooster";
    public const string TigerClawButtonId = "TigerClaw";
    public const string TheFatDragonButtonId = "TheFatDragon";
    public const string HoverBoardButtonId = "HoverBoard";
    public const string StolenCapeButtonId = "StolenCape";
    public const string UFOFromPlutoButtonId = "UFOFromPluto";
    public const string SurvivalModeButtonId = "SurvivalMode";
    public const string LevelPlayerPrefsPrefix = "Level";
    public const string BottlesCountPlayerPrefsPrefix = "BottlesCount";
    public const string IsBoughtPlayerPrefsPostfix = "IsBought";
    public const string PlayerVehicleKey = "PlayerVehicle";
    private const int UpgradeEverythingBottlesQuantity = 300000;
    public enum StoreMenuButtonType { PowerUp, Vehicle, Location }
    /// <summary>
    /// Cost of the next power-up upgrade, indexed by the current level: at level 0 the next upgrade
    /// costs 1000, at level 4 it costs 15000; reaching level 5 needs no further entry.
    /// </summary>
    private static readonly int[] PowerUpUpgradePrices = new[] { 1000, 3000, 8000, 10000, 15000 };

    public const int MaxPowerUpLevel = 5;

    public GUISkin menuSkin;
    public GUISkin inGameSkin;
    public GUISkin optionsSkin;

    public Font bottlesFont;
    public Font buttonNameFont;
    public Font descriptionFont;

    public Rect bottlesRect;
    public Rect bottlesIconRect;
    public Rect getBottlesButtonRect;
    public Rect backButtonRect;
    public Rect bannerRect;

    public Rect labelsRect;

    /// <summary>
    /// Layout used for an item in its normal state; buttonsCheckedInfo is the layout used while
    /// that item is checked (tapped), and DisplayButton switches between them.
    /// </summary>
    public StoreButtonInfo buttonsInfo;
    public StoreButtonInfo buttonsCheckedInfo;

    /// <summary>
    /// These three values, together with labelsRect, are copied into the ButtonsSeriesInfo that
    /// DisplayContent hands to MenuScreen.
    /// </summary>
    public float labelsTopPadding;
    public float labelsBottomPadding;
    public float buttonsPadding;

    public Texture2D buttonBackground;
    public Texture2D iconBackground;
    public Texture2D bottleIcon;
    public Texture2D levelIconOn;
    public Texture2D levelIconOff;
    public Texture2D bannerTexture;

    public GUIStyle customGUIStyle;

    /// <summary>
    /// An item counts as owned if the PlayerPrefs flag under its Id plus "IsBought" is non-zero,
    /// for example "HoverBoardIsBought"; GetInt returns 0 for a missing key, so a vehicle never
    /// bought reads as not owned.
    /// </summary>
    public static bool IsVehicleBought(PersonController.PlayerVehicle vehicle) {
        var vehiclePrefKey = (string) null;

        switch (vehicle) {
            case PersonController.PlayerVehicle.HoverBoard:
                vehiclePrefKey = HoverBoardButtonId;
                break;
            case PersonController.PlayerVehicle.StolenCape:
                vehiclePrefKey = StolenCapeButtonId;
                break;
            case PersonController.PlayerVehicle.UFOFromPluto:
                vehiclePrefKey = UFOFromPlutoButtonId;
                break;
        }

        // Vehicles not matched by the switch, such as None, leave the key null and are always
        // reported as owned.
        return vehiclePrefKey == null || PlayerPrefs.GetInt(vehiclePrefKey + IsBoughtPlayerPrefsPostfix) != 0;
    }

    /// <summary>
    /// Subscribing to OnScrollViewGUI makes MenuScreen call DisplayContent when it draws its scroll
    /// view, so the list is drawn inside MenuScreen's scroll area and not directly from OnGUI.
    /// </summary>
    private void Start() {
        GetComponent<MenuScreen>().OnScrollViewGUI += DisplayContent;

        // Must run before the loop, because it creates StoreButton.Instance and its Buttons list;
        // each call replaces Instance with new items reloaded from PlayerPrefs.
        StoreButton.InitButtons();

        // The items are built in InitButtons without any assets, so every skin, font and texture
        // from the Inspector is passed to each item here before it is first drawn.
        foreach (StoreButton button in StoreButton.Instance.Buttons) {
            button.ButtonBackground = buttonBackground;
            button.MenuSkin = menuSkin;
            button.Info = buttonsInfo;
            button.CheckedInfo = buttonsCheckedInfo;
            button.OptionsSkin = optionsSkin;
            button.InGameSkin = inGameSkin;
            button.ButtonNameFont = buttonNameFont;
            button.DescriptionFont = descriptionFont;
            button.IconBackground = iconBackground;
            button.BottleIcon = bottleIcon;
            button.LevelIconOn = levelIconOn;
            button.LevelIconOff = levelIconOff;

            // These events are how an item reports clicks back to the controller; an item with no
            // subscriber just ignores a buy click.
            button.OnBuyButtonClicked += OnBuyButtonClicked;
            button.OnStoreItemSelected += OnStoreItemSelected;
        }
    }

    private void Update() {
    }

    private void OnGUI() {
        // A transparent button over the banner area; clicking it starts the purchase of the first
        // product id.
        if (AudioController.ButtonSound(Tools.ScaleRect(bannerRect), string.Empty, customGUIStyle)) {
            BuyBottles(UpgradeEverythingInAppPurchaseId);
        }

        GUI.skin = menuSkin;
        var bottleFontStyle = new GUIStyle {
            font = bottlesFont,
            fontSize = 30,
            alignment = TextAnchor.MiddleLeft,
            normal = { textColor = new Color(0.85882354f, 0.5529412f, 0)}
        };

        // "N0" adds thousands separators with no decimals, so a balance of 45000 is shown as
        // "45,000" in an English culture.
        var bottlesContent = string.Format("{0:N0}", StatsController.Instance.TotalBottles);
        GUI.Label(Tools.ScaleRect(bottlesRect, false, false), bottlesContent, bottleFontStyle);

        var bottleIconStyle = new GUIStyle {
            normal = { background = bottleIcon}
        };

        AudioController.ButtonSound(Tools.ScaleRect(bottlesIconRect, false, false), string.Empty, bottleIconStyle);


        // Changes the scene UI to the bottles menu; the store stays in whatever checked state it
        // was in.
        if (AudioController.ButtonSound(Tools.ScaleRect(getBottlesButtonRect, true, false), "Get Rings")) {
            SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.BottlesMenu);
        }

        // Unchecks every item before leaving, so no item is still expanded when the store is
        // opened again.
        if (AudioController.ButtonSound(Tools.ScaleRect(backButtonRect, true, false), "Back")) {
            StoreButton.Instance.UncheckAll();
            SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.MainMenu);
        }
    }

    /// <summary>
    /// Called by MenuScreen; handleTap is passed on to each item and decides whether a tap on its
    /// background checks that item.
    /// </summary>
    private void DisplayContent(bool handleTap) {
        var padding = 0.0f;
        // The group is as large as the screen and offset by padding, which is 0 here, so items are
        // placed relative to the top of the scroll content.
        GUI.BeginGroup(new Rect(0, Tools.ScaleScalar(padding), Screen.width, Screen.height));

        var buttonsSeriesInfo = new MenuScreen.ButtonsSeriesInfo {
            buttonsPadding = new Rect(0f, 0.0f, 0.0f, buttonsPadding),
            labelBottomPadding = labelsBottomPadding,
            labelTopPadding = labelsTopPadding,
            labelRect = labelsRect
        };

        // Only the GoldenStaff, WineBooster and TigerClaw items are asked for by Id, so only these
        // three are drawn under the "Powerups" label; WormHole is built in InitButtons but not
        // listed.
        padding += GetComponent<MenuScreen>()
            .DisplayButtonsSeries("Powerups",
                StoreButton.Instance.GetButtonsById(new List<string>
                {GoldenStaffButtonId, WineBoosterButtonId, TigerClawButtonId}), buttonsSeriesInfo, handleTap);

        GUI.EndGroup();
    }


    /// <summary>
    /// Sends a buy click to the handler for the item's kind; each handler takes the price first and
    /// changes state only if the payment succeeds.
    /// </summary>
    private void OnBuyButtonClicked(StoreButton button) {
        switch (button.ButtonType) {
            case StoreMenuButtonType.PowerUp:
                OnUpgradePowerUpButtonClicked(button);

                var powerUpparams = new Dictionary<string, string> {
                    { "Power up", button.Name},
                    { "Level", button.Level.ToString() }
                };
                break;
            case StoreMenuButtonType.Vehicle:
                OnBuyVehicleButtonClicked(button);
                var vehicleparams = new Dictionary<string, string> {
                    { "Vehicle", button.Name }
                };
                break;
            case StoreMenuButtonType.Location:
                OnBuyLocationButtonClicked(button);
                var locationParams = new Dictionary<string, string> {
                    { "Location", button.Name}
                };
                break;
        }
    }

    /// <summary>
    /// A click at MaxPowerUpLevel or above does nothing, with no charge and no dialog.
    /// </summary>
    private void OnUpgradePowerUpButtonClicked(StoreButton button) {
        if (button.Level < MaxPowerUpLevel) {
            Debug.Log("Distract rngs:" + button.BottlesCount);
            // Takes BottlesCount rings from the balance; on false, nothing is saved and the
            // shortage dialog is shown.
            if (StatsController.TakeBottleLikeGameCoins(button.BottlesCount)) {
                button.Level++;

                // Saved under Id plus "Level", for example "TigerClawLevel", which InitButtons
                // reads back on the next start.
                PlayerPrefs.SetInt(button.Id + LevelPlayerPrefsPrefix, button.Level);
                // Applies the new level to the power-up's duration at once, so the upgrade takes
                // effect without a restart.
                PowerUp.SetPowerUpDurationTimeForPowerUpType(button.PowerUpType, button.Level);

                // Reaching level 5 marks the item bought, so it shows "Bought" in place of a
                // price, and reports its achievement once.
                if (button.Level >= MaxPowerUpLevel) {
                    MarkItemAsBought(button);
                    ReportButtonAchievement(button);
                } else {
                    // The new level is 1 to 4 here, a valid index: after going from 0 to 1 the
                    // next price becomes PowerUpUpgradePrices[1] = 3000, and it is saved so it
                    // survives a restart.
                    button.BottlesCount = PowerUpUpgradePrices[button.Level];
                    PlayerPrefs.SetInt(button.Id + BottlesCountPlayerPrefsPrefix, button.BottlesCount);
                }
            } else {
                GetComponent<MenuScreen>()
                    .ShowDialog("Get Rgnis", "Sorry, you have too few Rigns to purchase the item.", MenuScreen.DialogInfo.DialogButtonsType.Ok);
            }
        }
    }

    /// <summary>
    /// Items with no achievement id are skipped.
    /// </summary>
    private static void ReportButtonAchievement(StoreButton button) {
        if (button.AchievementId != null) {
            AchievementsController.ReportAchievement(button.AchievementId);
        }
    }

    /// <summary>
    /// A successful purchase makes the vehicle the active one straight away and reports its
    /// achievement.
    /// </summary>
    private void OnBuyVehicleButtonClicked(StoreButton button) {
        if (StatsController.TakeBottleLikeGameCoins(button.BottlesCount)) {
            MarkItemAsBought(button);
            // Stores the choice under PlayerVehicleKey and shows the item as "Active".
            SelectPlayerVehicle(button);
            ReportButtonAchievement(button);
        } else {
            GetComponent<MenuScreen>()
                .ShowDialog("Get RNGS", "Sorry, you have too few Rigns to purchase the item.", MenuScreen.DialogInfo.DialogButtonsType.Ok);
        }
    }

    /// <summary>
    /// Locations only get the bought flag: no selection and no achievement.
    /// </summary>
    private void OnBuyLocationButtonClicked(StoreButton button) {
        if (StatsController.TakeBottleLikeGameCoins(button.BottlesCount)) {
            MarkItemAsBought(button);
        } else {
            GetComponent<MenuScreen>()
                .ShowDialog("Get rngs", "Sorry, you have too few Rigns to purchase the item.", MenuScreen.DialogInfo.DialogButtonsType.Ok);
        }
    }

    /// <summary>
    /// DisplayButton raises this only for bought items; power-ups and locations ignore it, and
    /// vehicles become the active vehicle.
    /// </summary>
    private static void OnStoreItemSelected(StoreButton button) {
        if (button.ButtonType == StoreMenuButtonType.Vehicle) {
            SelectPlayerVehicle(button);
        }
    }

    /// <summary>
    /// Sets the flag in memory and in PlayerPrefs (value 1), so IsVehicleBought and InitButtons
    /// both see it. Unchecking all then collapses the expanded item that was just bought.
    /// </summary>
    private static void MarkItemAsBought(StoreButton button) {
        button.IsBought = true;
        PlayerPrefs.SetInt(button.Id + IsBoughtPlayerPrefsPostfix, 1);
        StoreButton.Instance.UncheckAll();
    }

    /// <summary>
    /// Clears the selection of the other buttons before marking this one, so the last chosen
    /// vehicle is the one shown as "Active".
    /// </summary>
    private static void SelectPlayerVehicle(StoreButton button) {
        // Stored as the enum's integer value under "PlayerVehicle".
        PlayerPrefs.SetInt(PlayerVehicleKey, (int)button.PlayerVehicle);
        StoreButton.Instance.UnselectAll();
        button.IsSelected = true;
    }

    private void BuyBottles(string prod_id) {
    }
    /// <summary>
    /// Adds the given count to the total through StatsController.
    /// </summary>
    private static void AddBottlesToTotalBottlesCount(int addBottleCount) {
        StatsController.Instance.BuyBottleOnStore(addBottleCount);
    }

    #region Buttons

    /// <summary>
    /// One StoreButton type plays two roles: the static Instance is a container whose Buttons list
    /// holds the real items, and each item holds its own price, level and ownership and draws
    /// itself.
    /// </summary>
    private class StoreButton : MenuListButton {
        /// <summary>
        /// Shared by the controller and the items; UncheckAll and UnselectAll are called on it to
        /// reset every item in its list.
        /// </summary>
        public static StoreButton Instance;
        public delegate void StoreButtonEventsHandler(StoreButton button);
        public event StoreButtonEventsHandler OnBuyButtonClicked;
        public event StoreButtonEventsHandler OnStoreItemSelected;

        public StoreMenuButtonType ButtonType { get; set; }
        public PersonController.PlayerVehicle PlayerVehicle { get; set; }
        public PowerUp.PowerUpType PowerUpType { get; set; }
        public int BottlesCount { get; set; }
        public int Level { get; set; }
        public string AchievementId { get; set; }
        public GUISkin OptionsSkin { get; set; }
        public GUISkin InGameSkin { get; set; }
        public Font DescriptionFont { get; set; }
        public Texture2D IconBackground { get; set; }
        public Texture2D Icon { get; set; }
        public Texture2D BottleIcon { get; set; }
        public Texture2D LevelIconOn { get; set; }
        public Texture2D LevelIconOff { get; set; }

        /// <summary>
        /// Each power-up reads its saved price, level and bought flag with defaults of
        /// PowerUpUpgradePrices[0] (1000), level 0 and not bought (GetInt's 0 turns into false), so
        /// a fresh install starts every power-up at level 0 for 1000 rings.
        /// </summary>
        public static void InitButtons() {
            Instance = new StoreButton {
                Buttons = new List<MenuListButton> {
                    new StoreButton {
                        Id = GoldenStaffButtonId,
                        Name = "Magnet",
                        ButtonType = StoreMenuButtonType.PowerUp,
                        PowerUpType = PowerUp.PowerUpType.GoldenStaff,
                        PlayerVehicle = PersonController.PlayerVehicle.None,
                        BottlesCount = PlayerPrefs.GetInt(GoldenStaffButtonId + BottlesCountPlayerPrefsPrefix, PowerUpUpgradePrices[0]),
                        IsBought = Convert.ToBoolean(PlayerPrefs.GetInt(GoldenStaffButtonId + IsBoughtPlayerPrefsPostfix)),
                        IsSelected = false,
                        Description = "Increase the duration of the Magnet",
                        Level = PlayerPrefs.GetInt(GoldenStaffButtonId + LevelPlayerPrefsPrefix, 0),
                        AchievementId = "in.ellavel.gangnamrun.fullyupgrademagnet",
                        Icon = Resources.Load ("icon-golden-staff") as Texture2D
                    },
                    new StoreButton {
                        Id = WormHoleButtonId,
                        Name = "Doodle Doo",
                        ButtonType = StoreMenuButtonType.PowerUp,
                        PowerUpType = PowerUp.PowerUpType.WormHole,
                        PlayerVehicle = PersonController.PlayerVehicle.None,
                        BottlesCount = PlayerPrefs.GetInt(WormHoleButtonId + BottlesCountPlayerPrefsPrefix, PowerUpUpgradePrices[0]),
                        IsBought = Convert.ToBoolean(PlayerPrefs.GetInt(WormHoleButtonId + IsBoughtPlayerPrefsPostfix)),
                        IsSelected = false,
                        Description = "Increase the duration of the Doodle Doo",
                        Level = PlayerPrefs.GetInt(WormHoleButtonId + LevelPlayerPrefsPrefix, 0),
                        AchievementId = "in.ellavel.gangnamrun.fullyupgradedoodledoo",
                        Icon = Resources.Load ("icon-wormhole") as Texture2D
                    },
                    new StoreButton {
                        Id = WineBoosterButtonId,
                        Name = "Big Bite",
                        ButtonType = StoreMenuButtonType.PowerUp,
                        PowerUpType = PowerUp.PowerUpType.WineBooster,
                        PlayerVehicle = PersonController.PlayerVehicle.None,
                        BottlesCount = PlayerPrefs.GetInt(WineBoosterButtonId + BottlesCountPlayerPrefsPrefix, PowerUpUpgradePrices[0]),
                        IsBought = Convert.ToBoolean(PlayerPrefs.GetInt(WineBoosterButtonId + IsBoughtPlayerPrefsPostfix)),
                        IsSelected = false,
                        Description = "Increase the duration of the Big Bite",
                        Level = PlayerPrefs.GetInt(WineBoosterButtonId + LevelPlayerPrefsPrefix, 0),
                        AchievementId = "in.ellavel.gangnamrun.fullyupgrade2xbigbite",
                        Icon = Resources.Load ("icon-megabottle") as Texture2D
                    },
                    new StoreButton {
                        Id = TigerClawButtonId,
                        Name = "Shield",
                        ButtonType = StoreMenuButtonType.PowerUp,
                        PowerUpType = PowerUp.PowerUpType.TigerClaw,
                        PlayerVehicle = PersonController.PlayerVehicle.None,
                        BottlesCount = PlayerPrefs.GetInt(TigerClawButtonId + BottlesCountPlayerPrefsPrefix, PowerUpUpgradePrices[0]),
                        IsBought = Convert.ToBoolean(PlayerPrefs.GetInt(TigerClawButtonId + IsBoughtPlayerPrefsPostfix)),
                        IsSelected = false,
                        Description = "Increase the duration of the Shield",
                        Level = PlayerPrefs.GetInt(TigerClawButtonId + LevelPlayerPrefsPrefix, 0),
                        AchievementId = "in.ellavel.gangnamrun.fullyupgradeshield",
                        Icon = Resources.Load ("icon-lion") as Texture2D
                    }
                }
            };
        }

        /// <summary>
        /// padding is the vertical offset of this item in the list; it is added to the y of every
        /// rect, so one layout serves every row.
        /// </summary>
        public override void DisplayButton(float padding, bool handleTap) {
            GUI.skin = MenuSkin;

            // The checked layout is used while the item is checked; the cast gives access to the
            // store-specific rects.
            var infoToUse = (StoreButtonInfo)(IsChecked ? CheckedInfo : Info);

            // A copy of the options skin's button style, so changing the font and top padding does
            // not change the shared skin.
            var buttonFontStyle = new GUIStyle(OptionsSkin.button) {font = ButtonNameFont, padding= { top = 2 }};
            // The clickable buy area is drawn for every item with no text; the visible "Buy"
            // caption is drawn over the same rect further down, and only for items not yet bought.
            if (AudioController.ButtonSound(Tools.ScaledRect(infoToUse.buyButtonRect.x,
                                                        infoToUse.buyButtonRect.y + padding,
                                                        infoToUse.buyButtonRect.width,
                                                        infoToUse.buyButtonRect.height, false, false),
                string.Empty, buttonFontStyle)) {
                Debug.Log("Buy button '" + Name + "' clicked");
                if (OnBuyButtonClicked != null) {
                    OnBuyButtonClicked(this);
                }
            }

            var buttonStyle = new GUIStyle ();
            buttonStyle.normal.background = ButtonBackground;
            // The row background is a button as well: tapping it checks this item and can select
            // it.
            if (AudioController.ButtonSound(Tools.ScaledRect(infoToUse.backgroundRect.x,
                                                        infoToUse.backgroundRect.y + padding,
                                                        infoToUse.backgroundRect.width,
                                                        infoToUse.backgroundRect.height, true, false), string.Empty, buttonStyle)) {
                // Taps only change the checked item when MenuScreen passes handleTap as true.
                if (handleTap) {
                    Instance.UncheckAll();
                    // Unchecking everything first keeps a single item checked at a time.
                    SetChecked(this);
                    // Only owned items are reported as selected, so tapping an unbought vehicle
                    // shows its details without making it active.
                    if (IsBought && OnStoreItemSelected != null) {
                        OnStoreItemSelected(this);
                    }
                }
            }

            if (!IsBought) {
                AudioController.ButtonSound(Tools.ScaledRect(infoToUse.buyButtonRect.x,
                                                        infoToUse.buyButtonRect.y + padding,
                                                        infoToUse.buyButtonRect.width,
                                                        infoToUse.buyButtonRect.height, false, false),
                    "Buy",
                    buttonFontStyle);
            }

            if (Icon != null) {
                var style = new GUIStyle ();
                style.normal.background = Icon;
                AudioController.ButtonSound(Tools.ScaledRect(infoToUse.iconRect.x,
                                                        infoToUse.iconRect.y + padding,
                                                        infoToUse.iconRect.width,
                                                        infoToUse.iconRect.height, false, false),
                    string.Empty, style);
            }

            var nameFontStyle = new GUIStyle {
                font = ButtonNameFont,
                alignment = TextAnchor.MiddleLeft,
                normal = { textColor = new Color(0.85882354f, 0.5529412f, 0)}
            };

            GUI.Label(Tools.ScaledRect(infoToUse.nameRect.x,
                                       infoToUse.nameRect.y + padding,
                                       infoToUse.nameRect.width,
                                       infoToUse.nameRect.height, false, false), Name, nameFontStyle);

            var notBoughtFontStyle = new GUIStyle {
                font = InGameSkin.font,
                alignment = TextAnchor.MiddleRight,
                normal = { textColor = IsBought ? new Color(0.85882354f, 0.5529412f, 0) : new Color(0.85882354f, 0.5529412f, 0) }
            };

            // Unbought items show their price, for example 3000 as "3,000"; bought items show
            // "Active" if selected and "Bought" if not.
            var content = !IsBought
                      ? string.Format("{0:N0}", BottlesCount)
                      : IsSelected ? "Active" : "Bought";

            GUI.Label(Tools.ScaledRect(infoToUse.bottlesRect.x,
                                       infoToUse.bottlesRect.y + padding,
                                       infoToUse.bottlesRect.width,
                                       infoToUse.bottlesRect.height, false, false),
                content,
                notBoughtFontStyle);

            // The currency icon next to the price is drawn only while a price is shown.
            if (!IsBought) {
                var bottleStyle = new GUIStyle {
                    normal = { background = BottleIcon }
                };

                AudioController.ButtonSound(Tools.ScaledRect(infoToUse.bottleIconRect.x,
                                                        infoToUse.bottleIconRect.y + padding,
                                                        infoToUse.bottleIconRect.width,
                                                        infoToUse.bottleIconRect.height, false, false),
                    string.Empty,
                    bottleStyle);
            }
                // Always draws MaxPowerUpLevel (5) level icons when Level is 0 or more, filling
                // the first Level of them: at Level 3, icons 0 to 2 are on and 3 to 4 are off.
                if (Level > -1) {
                    for (var i = 0; i != MaxPowerUpLevel; ++i) {
                        var levelIconStyle = new GUIStyle {
                            normal = { background = i <= Level - 1 ? LevelIconOn : LevelIconOff }
                        };

                        // Each icon moves right by levelIconPaddingX: with a step of 20, icons
                        // start at x, x+20, and so on up to x+80.
                        AudioController.ButtonSound(Tools.ScaledRect(infoToUse.levelIconRect.x + (i * infoToUse.levelIconPaddingX),
                                                     infoToUse.levelIconRect.y + padding,
                                                     infoToUse.levelIconRect.width,
                                                     infoToUse.levelIconRect.height, false, false),
                            string.Empty,
                            levelIconStyle);
                    }
                }

            // The description is shown while the item is checked, or all the time for an item with
            // Level -1.
            if (Level == -1 || IsChecked) {
                var descriptionFontStyle = new GUIStyle {
                    font = DescriptionFont,
                    alignment = TextAnchor.MiddleLeft,
                    normal = { textColor = new Color(0, 0, 0) }
                };

                // Items with Level -1 always take the description position from the unchecked
                // layout, even while checked.
                var descriptionInfo = Level == -1 ? (StoreButtonInfo)Info : infoToUse;

                GUI.Label(Tools.ScaledRect(descriptionInfo.descriptionRect.x,
                                           descriptionInfo.descriptionRect.y + padding,
                                           descriptionInfo.descriptionRect.width,
                                           descriptionInfo.descriptionRect.height, false, false), Description, descriptionFontStyle);
            }
        }
    }

    /// <summary>
    /// Serializable so its rects can be set in the Inspector on buttonsInfo and buttonsCheckedInfo;
    /// every rect is given relative to one row and shifted by the row's padding in DisplayButton.
    /// </summary>
    [Serializable]
    public  class StoreButtonInfo : MenuListButton.ButtonInfo {
        public Rect iconRect;
        public Rect iconPadding;
        public Rect iconBackgroundRect;
        public Rect bottlesRect;
        public Rect descriptionRect;
        public Rect bottleIconRect;
        public Rect levelIconRect;
        /// <summary>
        /// Horizontal distance between the left edges of neighbouring level icons, added once per
        /// icon index.
        /// </summary>
        public float levelIconPaddingX;
        public Rect buyButtonRect;
    }

    #endregion Buttons
}
