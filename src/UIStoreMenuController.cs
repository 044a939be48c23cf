/*
 * Runs the shop screen, where power-ups are bought and upgraded with the in-game currency.
 * InitButtons builds a static container whose Buttons list holds one UIStoreButton per item, and
 * each item restores its price, level and bought flag from PlayerPrefs keys formed from the item
 * id plus a suffix. Start then copies skins, fonts, textures and layouts onto every item and wires
 * their events back to this controller. MenuScreen calls DisplayContent inside its scroll view and
 * each item draws itself. A buy tap is routed by button type to a handler that spends currency,
 * updates the button and persists the change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = System.Object;

public class UIStoreMenuController : MonoBehaviour
{
  /// <summary>
  /// Item ids double as PlayerPrefs key prefixes; for example, GoldenStaff plus IsBought gives the
  /// GoldenStaffIsBought key that InitButtons reads.
  /// </summary>
  public const string GoldenStaffButtonId = "GoldenStaff";
  public const string WormHoleButtonId = "WormHole";
  public const string WineBoosterButtonId = "WineBooster";
  public const string TigerClawButtonId = "TigerClaw";
  public const string TheFatDragonButtonId = "TheFatDragon";
  public const string HoverBoardButtonId = "HoverBoard";
  public const string StolenCapeButtonId = "StolenCape";
  public const string UFOFromPlutoButtonId = "UFOFromPluto";
  public const string SurvivalModeButtonId = "SurvivalMode";

  /// <summary>
  /// Appended to an item id to form keys such as GoldenStaffLevel; the bottles-count constant is
  /// used the same way to form GoldenStaffBottlesCount.
  /// </summary>
  public const string LevelPlayerPrefsPrefix = "Level";
  public const string BottlesCountPlayerPrefsPrefix = "BottlesCount";
  public const string IsBoughtPlayerPrefsPostfix = "IsBought";
  public const string PlayerVehicleKey = "PlayerVehicle";

  private static string[] InAppPurchaseIds = new[]{UpgradeEverythingInAppPurchaseId, UpgradeEverythingInAppPurchaseId1, UpgradeEverythingInAppPurchaseId2, UpgradeEverythingInAppPurchaseId3, UpgradeEverythingInAppPurchaseId4, UpgradeEverythingInAppPurchaseId5};

  private static string UpgradeEverythingInAppPurchaseId = "sanic.7500rings";
  private static string UpgradeEverythingInAppPurchaseId1 = "sanic.45000rings";
  private static string UpgradeEverythingInAppPurchaseId2 = "sanic.180000rings";
  private static string UpgradeEverythingInAppPurchaseId3 = "sanic.500000rings";
  private static string UpgradeEverythingInAppPurchaseId4 = "sanic.1200000rings";
  private static string UpgradeEverythingInAppPurchaseId5 = "sanic.noads";
  private const int UpgradeEverythingBottlesQuantity = 300000;
  public const int MaxPowerUpLevel = 5;
  /// <summary>
  /// Indexed by the level being upgraded from: an item at level n costs PowerUpUpgradePrices[n], so
  /// going from 0 to MaxPowerUpLevel takes five purchases totalling 37000.
  /// </summary>
  private static readonly int[] PowerUpUpgradePrices = new[] {1000, 3000, 8000, 10000, 15000};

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
    /// Layout for an unchecked item; buttonsCheckedInfo is used instead while the item is checked.
    /// </summary>
    public StoreButtonInfo buttonsInfo;
    public StoreButtonInfo buttonsCheckedInfo;
    public float labelsTopPadding;
    public float labelsBottomPadding;
    /// <summary>
    /// Vertical gap handed to MenuScreen as the padding between consecutive items.
    /// </summary>
    public float buttonsPadding;

    public Texture2D buttonBackground;
    public Texture2D iconBackground;
    public Texture2D bottleIcon;
    public Texture2D levelIconOn;
    public Texture2D levelIconOff;
    public Texture2D bannerTexture;

    public GUIStyle customGUIStyle;

    /// <summary>
    /// One shop item; through the static Instance the type also serves as the holder of the item
    /// list.
    /// </summary>
    private class UIStoreButton : UIMenuListButton
    {
        /// <summary>
        /// Container built by InitButtons; UncheckAll, UnselectAll and the id lookups act on its
        /// Buttons list, and it is not one of the listed items itself.
        /// </summary>
        public static UIStoreButton Instance;
        public StoreMenuButtonType ButtonType { get; set; }

        public PersonController.PlayerVehicle PlayerVehicle { get; set; }
        
        public PowerUp.PowerUpType PowerUpType { get; set; }

        public int BottlesCount { get; set; }

        /// <summary>
        /// Current upgrade level, from 0 to MaxPowerUpLevel; -1 marks an item without levels, which
        /// hides the level icons and always shows the description.
        /// </summary>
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

        public delegate void StoreButtonEventsHandler(UIStoreButton button);

        public event StoreButtonEventsHandler OnBuyButtonClicked;
        
        public event StoreButtonEventsHandler OnStoreItemSelected;

        /// <summary>
        /// Draws one item with IMGUI, with every rect scaled by Tools.ScaledRect and moved down by
        /// padding. The buy area is drawn as a blank button first and gets its Buy label in a later
        /// pass, and handleTap gates only the background tap.
        /// </summary>
        public override void DisplayButton(float padding, bool handleTap)
        {
            GUI.skin = MenuSkin; //set default skin
            // The cast is needed because the base properties are typed as UIButtonInfo; Start
            // assigns StoreButtonInfo objects to both.
            var info = (StoreButtonInfo)(IsChecked ? CheckedInfo : Info);
            // A copy of the options skin style, so setting the font and padding does not change
            // the shared skin.
            var childTextStyle = new GUIStyle(OptionsSkin.button) {font = ButtonNameFont};

            childTextStyle.padding.top = 2;

            // display bottle button
            if (AudioController.ButtonSound(
                Tools.ScaledRect(info.buyButtonRect.x, info.buyButtonRect.y + padding,
                    info.buyButtonRect.width, info.buyButtonRect.height), "", childTextStyle))
            {
              Debug.Log("Buy button '" + Name + "' clicked");
                // Raised only when a handler is attached; Start attaches this controller's
                // OnBuyButtonClicked to each item.
                if (OnBuyButtonClicked != null)
                    OnBuyButtonClicked(this);
            }

            // display background button
            var buttonStyle = new GUIStyle {normal = {background = ButtonBackground}};

            // When handleTap allows, a background tap clears every check and then calls
            // SetChecked. Because UncheckAll also clears this button, the tap always checks an
            // unbought item rather than toggling it, so tapping the item again keeps it open.
            if (AudioController.ButtonSound(
                Tools.ScaledRect(info.backgroundRect.x, info.backgroundRect.y + padding,
                    info.backgroundRect.width, info.backgroundRect.height, true), "", buttonStyle) && handleTap){
                Instance.UncheckAll();
                SetChecked(this);
                // A bought item stays unchecked after SetChecked and raises OnStoreItemSelected
                // instead.
                if (IsBought){
                    if (OnStoreItemSelected != null)
                        OnStoreItemSelected(this);
                }
            }

            // display buy text on top of the bottle button
            if (!IsBought)
                AudioController.ButtonSound(
                    Tools.ScaledRect(info.buyButtonRect.x, info.buyButtonRect.y + padding,
                        info.buyButtonRect.width, info.buyButtonRect.height), "Buy", childTextStyle);

            // display button icon
            if (Icon != null){
                buttonStyle = new GUIStyle {normal = {background = Icon}};

                AudioController.ButtonSound(
                        Tools.ScaledRect(info.iconRect.x, info.iconRect.y + padding,
                            info.iconRect.width, info.iconRect.height), "", buttonStyle);
            }

            // display bonus name text
            var childLabelTextStyle = new GUIStyle {font = ButtonNameFont, alignment = TextAnchor.MiddleLeft, normal = {textColor = new Color(219f / 255f, 141f / 255f, 0f)}};
            GUI.Label(
                Tools.ScaledRect(info.nameRect.x, info.nameRect.y + padding,
                    info.nameRect.width, info.nameRect.height), Name, childLabelTextStyle);

            // display bottle or 'bought text'
            childLabelTextStyle = new GUIStyle { font = InGameSkin.font, alignment = TextAnchor.MiddleRight, normal = { textColor = IsBought ? new Color(219f / 255f, 141f / 255f, 0f) : new Color(219f / 255f, 141f / 255f, 0f) } };
            // An unbought item shows its price with group separators (3000 becomes 3,000 under
            // en-US); a bought item shows Active when selected and Bought otherwise.
            GUI.Label(
                Tools.ScaledRect(info.bottlesRect.x, info.bottlesRect.y + padding,
                    info.bottlesRect.width, info.bottlesRect.height),
                IsBought
                    ? IsSelected ? "Active" : "Bought"
                    : BottlesCount.ToString("N0"), childLabelTextStyle);

            // display bottle icon
            if (!IsBought){
                buttonStyle = new GUIStyle {normal = {background = BottleIcon}};

                AudioController.ButtonSound(
                    Tools.ScaledRect(info.bottleIconRect.x, info.bottleIconRect.y + padding,
                        info.bottleIconRect.width, info.bottleIconRect.height), "", buttonStyle);
            }

            // display level icons
            if (Level > -1){
                // Icon i is lit when i is below Level, so Level 3 lights icons 0 to 2 and dims 3
                // and 4; each icon is shifted right by i times levelIconPaddingX.
                for (var i = 0; i != MaxPowerUpLevel; i++){
                    buttonStyle = new GUIStyle {normal = {background = i <= Level - 1 ? LevelIconOn : LevelIconOff}};

                    AudioController.ButtonSound(
                            Tools.ScaledRect(info.levelIconRect.x + i * info.levelIconPaddingX, info.levelIconRect.y + padding,
                                info.levelIconRect.width, info.levelIconRect.height), "", buttonStyle);
                }
            }

            // display description text
            if (Level == -1 || IsChecked){ //for instant buttons or checked ones
                childLabelTextStyle = new GUIStyle {font = DescriptionFont, alignment = TextAnchor.MiddleLeft, normal = {textColor = new Color(0f, 0f, 0f)}};

                // An item without levels always takes its description position from the unchecked
                // layout; a checked item uses the checked layout.
                var descriptionPlace = Level == -1 ? (StoreButtonInfo)Info : info;

                GUI.Label(
                    Tools.ScaledRect(descriptionPlace.descriptionRect.x, descriptionPlace.descriptionRect.y + padding,
                        descriptionPlace.descriptionRect.width, descriptionPlace.descriptionRect.height), Description,
                    childLabelTextStyle);
            }
        }
        /// <summary>
        /// Builds the container and its four power-up items from PlayerPrefs. A missing price key
        /// falls back to the first upgrade price, a missing level to 0, and a missing bought flag
        /// reads as 0, which converts to false. It must run before the loop in Start, which reads
        /// Instance.
        /// </summary>
        public static void InitButtons() {
            Instance = new UIStoreButton {
                Buttons = new List<UIMenuListButton> {
                    new UIStoreButton {
                        Id = GoldenStaffButtonId,
                        Name = "Magnet",
                        ButtonType = StoreMenuButtonType.PowerUp,
                        PowerUpType = PowerUp.PowerUpType.GoldenStaff,
                        PlayerVehicle = PersonController.PlayerVehicle.None,
                        BottlesCount = PlayerPrefs.GetInt("GoldenStaffBottlesCount", PowerUpUpgradePrices[0]),
                        IsBought = Convert.ToBoolean(PlayerPrefs.GetInt("GoldenStaffIsBought")),
                        IsSelected = false,
                        Description = "Increase the duration of the Magnet",
                        Level = PlayerPrefs.GetInt("GoldenStaffLevel", 0),
                        AchievementId = "in.ellavel.gangnamrun.fullyupgrademagnet",
                        Icon = Resources.Load("icon-golden-staff") as Texture2D,
                    },
                    new UIStoreButton {
                        Id = WormHoleButtonId,
                        Name = "Doodle Doo",
                        ButtonType = StoreMenuButtonType.PowerUp,
                        PowerUpType = PowerUp.PowerUpType.WormHole,
                        PlayerVehicle = PersonController.PlayerVehicle.None,
                        BottlesCount = PlayerPrefs.GetInt("WormHoleBottlesCount", PowerUpUpgradePrices[0]),
                        IsBought = Convert.ToBoolean(PlayerPrefs.GetInt("WormHoleIsBought")), IsSelected = false,
                        Description = "Increase the duration of the Doodle Doo",
                        Level = PlayerPrefs.GetInt("WormHoleLevel", 0),
                        AchievementId = "in.ellavel.gangnamrun.fullyupgradedoodledoo",
                        Icon = Resources.Load("icon-wormhole") as Texture2D,
                    },
                    new UIStoreButton {
                        Id = WineBoosterButtonId,
                        Name = "Big Bite",
                        ButtonType = StoreMenuButtonType.PowerUp,
                        PowerUpType = PowerUp.PowerUpType.WineBooster,
                        PlayerVehicle = PersonController.PlayerVehicle.None,
                        BottlesCount = PlayerPrefs.GetInt("WineBoosterBottlesCount", PowerUpUpgradePrices[0]),
                        IsBought = Convert.ToBoolean(PlayerPrefs.GetInt("WineBoosterIsBought")), IsSelected = false,
                        Description = "Increase the duration of the Big Bite",
                        Level = PlayerPrefs.GetInt("WineBoosterLevel", 0),
                        AchievementId = "in.ellavel.gangnamrun.fullyupgrade2xbigbite",
                        Icon = Resources.Load("icon-megabottle") as Texture2D,
                    },
                    new UIStoreButton {
                        Id = TigerClawButtonId,
                        Name = "Shield",
                        ButtonType = StoreMenuButtonType.PowerUp,
                        PowerUpType = PowerUp.PowerUpType.TigerClaw,
                        PlayerVehicle = PersonController.PlayerVehicle.None,
                        BottlesCount = PlayerPrefs.GetInt("TigerClawBottlesCount", PowerUpUpgradePrices[0]),
                        IsBought = Convert.ToBoolean(PlayerPrefs.GetInt("TigerClawIsBought")), IsSelected = false,
                        Description = "Increase the duration of the Shield",
                        Level = PlayerPrefs.GetInt("TigerClawLevel", 0),
                        AchievementId = "in.ellavel.gangnamrun.fullyupgradeshield",
                        Icon = Resources.Load("icon-lion") as Texture2D,
                    },
                }
            };
        }
    }

    /// <summary>
    /// Items without an achievement id report nothing.
    /// </summary>
    private static void ReportButtonAchievement(UIStoreButton button) {
        if (button.AchievementId != null) {
            AchievementsController.ReportAchievement(button.AchievementId);
        }
    }

    private static void AddBottlesToTotalBottlesCount(int addBottleCount) {
        StatsController.Instance.BuyBottleOnStore(addBottleCount);
    }

    /// <summary>
    /// Adds a rect for each part DisplayButton draws; all are unscaled and are moved down by the
    /// padding passed to DisplayButton.
    /// </summary>
    [Serializable]
    public class StoreButtonInfo : UIMenuListButton.UIButtonInfo
    {
        public Rect iconRect;
        public Rect iconPadding;
        public Rect iconBackgroundRect;
        public Rect bottlesRect;
        public Rect descriptionRect;
        public Rect bottleIconRect;
        public Rect levelIconRect;
        public float levelIconPaddingX;
        public Rect buyButtonRect;
    }

    /// <summary>
    /// Decides which purchase handler OnBuyButtonClicked calls.
    /// </summary>
    public enum StoreMenuButtonType {
        PowerUp,
        Vehicle,
        Location
    }

    /// <summary>
    /// Reads the bought flag straight from PlayerPrefs, so it works before any buttons are built. A
    /// vehicle with no mapped id, such as None, counts as bought; a mapped vehicle counts as bought
    /// when its key, for example HoverBoardIsBought, holds a nonzero value.
    /// </summary>
    public static bool IsVehicleBought(PersonController.PlayerVehicle vehicle)
    {
        string id = null;
        switch (vehicle)
        {
            case PersonController.PlayerVehicle.HoverBoard:
                id = HoverBoardButtonId;
                break;

            case PersonController.PlayerVehicle.StolenCape:
                id = StolenCapeButtonId;
                break;
            
            case PersonController.PlayerVehicle.UFOFromPluto:
                id = UFOFromPlutoButtonId;
                break;
        }
        return id == null || PlayerPrefs.GetInt(id + IsBoughtPlayerPrefsPostfix) != 0;
    }

  // Use this for initialization
  private void Start () {
    // Subscribes DisplayContent so that MenuScreen draws the item list inside its scroll view.
    GetComponent<MenuScreen>().OnScrollViewGUI += DisplayContent;

    UIStoreButton.InitButtons();

    // The cast relies on InitButtons filling the list with UIStoreButton objects; every item gets
    // the same skins, textures and both layouts.
    foreach (UIStoreButton button in UIStoreButton.Instance.Buttons) {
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

        // Routes each item's buy and select events to this controller's handlers.
        button.OnBuyButtonClicked += OnBuyButtonClicked;
        button.OnStoreItemSelected += OnStoreItemSelected;
    }
  }

  // Update is called once per frame
  void Update () {
    
  }

  void OnGUI()
  {
    if (AudioController.ButtonSound(Tools.ScaleRect(bannerRect), string.Empty, customGUIStyle))
    {
    }

    GUI.skin = menuSkin; //set default skin

    GUIStyle childLabelTextStyle;

    // display bottles text
    childLabelTextStyle = new GUIStyle { font = bottlesFont, fontSize = 30, alignment = TextAnchor.MiddleLeft, normal = { textColor = new Color(219f / 255f, 141f / 255f, 0f) } };
    // Shows the player's total currency with group separators, read again on every GUI pass.
    GUI.Label(
            Tools.ScaleRect(bottlesRect),
            string.Format("{0:N0}", StatsController.Instance.TotalBottles), childLabelTextStyle);


    // display bottles icon
    GUIStyle buttonStyle = new GUIStyle { normal = { background = bottleIcon } };

    AudioController.ButtonSound(Tools.ScaleRect(bottlesIconRect), string.Empty, buttonStyle);


    //display back button

    {
      // Clears any checked item before going back, so no item is still expanded when the shop is
      // shown again, then switches to the main menu.
      if (AudioController.ButtonSound(Tools.ScaleRect(backButtonRect, true), "Back"))
      {
        UIStoreButton.Instance.UncheckAll();

          SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.MainMenu);

      }
    }
  }

  private void DisplayContent(bool handleTap) {
        // Starts at 0, so the group begins at the top of the scroll area.
        var heightDiff = 0f; //acumulated diff

        GUI.BeginGroup(new Rect(0, Tools.ScaleScalar(heightDiff), Screen.width, Screen.height));

        var powerUpsInfo = new MenuScreen.ButtonsSeriesInfo {
                                                                    buttonsPadding = new Rect(0, 0, 0, buttonsPadding),
                                                                    labelBottomPadding = labelsBottomPadding,
                                                                    labelTopPadding = labelsTopPadding,
                                                                    labelRect = labelsRect
                                                                };

        // Draws GoldenStaff, WineBooster and TigerClaw in that order under the Powerups label;
        // GetButtonsById throws if any of these ids is not in the list.
        heightDiff += GetComponent<MenuScreen>().UIDisplayButtonsSeries("Powerups",
            UIStoreButton.Instance.GetButtonsById(new List<string>{GoldenStaffButtonId, WineBoosterButtonId, TigerClawButtonId}),
            powerUpsInfo, handleTap);

        GUI.EndGroup();
    }

    /// <summary>
    /// Sends a buy tap to the purchase handler for the item's type; for power-ups, the Level read
    /// after the handler is the level after any upgrade.
    /// </summary>
    private void OnBuyButtonClicked(UIStoreButton button){
        switch (button.ButtonType) {
            case StoreMenuButtonType.PowerUp:
                OnUpgradePowerUpButtonClicked(button);
                var param = new Dictionary<string, string>();
                param.Add("Power up", button.Name);
                param.Add(LevelPlayerPrefsPrefix, button.Level.ToString());
                break;

            case StoreMenuButtonType.Vehicle:
                OnBuyVehicleButtonClicked(button);
                var param1 = new Dictionary<string, string>();
                param1.Add("Vehicle", button.Name);
                break;

            case StoreMenuButtonType.Location:
                OnBuyLocationButtonClicked(button);
                var param2 = new Dictionary<string, string>();
                param2.Add("Location", button.Name);
                break;
        }
    }

    /// <summary>
    /// Does nothing once the item is at MaxPowerUpLevel. Otherwise it charges BottlesCount, and on
    /// success it raises the level, saves it under the id plus Level, and updates the power-up
    /// duration for the new level. Example: level 2 at price 8000 becomes level 3 with a next price
    /// of 10000. Reaching level 5 marks the item bought and reports its achievement instead of
    /// setting a new price.
    /// </summary>
    private void OnUpgradePowerUpButtonClicked(UIStoreButton button) {
      
      if (button.Level < MaxPowerUpLevel) {
        
                Debug.Log("Distract rngs:" + button.BottlesCount);

                if (StatsController.TakeBottleLikeGameCoins(button.BottlesCount)) //if enought rngs
                {
                    button.Level++;

                    PlayerPrefs.SetInt(button.Id + LevelPlayerPrefsPrefix, button.Level);

                    PowerUp.SetPowerUpDurationTimeForPowerUpType(button.PowerUpType, button.Level);

                    if (button.Level >= MaxPowerUpLevel) {
                        MarkItemAsBought(button);
                        ReportButtonAchievement(button);
                    }else {
                        button.BottlesCount = PowerUpUpgradePrices[button.Level];
                        PlayerPrefs.SetInt(button.Id + BottlesCountPlayerPrefsPrefix, button.BottlesCount);
                    }
                }
                else
                {
                    // Shown when TakeBottleLikeGameCoins reports too little currency; the level,
                    // price and saved keys stay unchanged.
                    GetComponent<MenuScreen>().ShowDialog("Get Rgnis",
                        "Sorry, you have too few Rigns to purchase the item.",
                        MenuScreen.DialogInfo.DialogButtonsType.Ok);
                    
                }
            }
    }

    /// <summary>
    /// On successful payment a vehicle is marked bought, selected as the player's vehicle and
    /// reported in one step; otherwise only the dialog appears.
    /// </summary>
    private void OnBuyVehicleButtonClicked(UIStoreButton button) {
        if (StatsController.TakeBottleLikeGameCoins(button.BottlesCount)) //if enought rings
        {
            MarkItemAsBought(button);
            SelectPlayerVehicle(button);
            ReportButtonAchievement(button);
        }
        else
        {
            GetComponent<MenuScreen>().ShowDialog("Get RNGS",
                "Sorry, you have too few Rigns to purchase the item.",
                MenuScreen.DialogInfo.DialogButtonsType.Ok);
        }
    }

    /// <summary>
    /// On successful payment a location is only marked bought; nothing else changes.
    /// </summary>
    private void OnBuyLocationButtonClicked(UIStoreButton button) {
        if (StatsController.TakeBottleLikeGameCoins(button.BottlesCount)) //if enought rings
        {
            MarkItemAsBought(button);
        }
        else
        {
            GetComponent<MenuScreen>().ShowDialog("Get rngs",
                "Sorry, you have too few Rigns to purchase the item.",
                MenuScreen.DialogInfo.DialogButtonsType.Ok);
        }
    }

  private static void OnStoreItemSelected(UIStoreButton button)
  {
    // Only vehicles act on selection; other bought items ignore it.
    if (button.ButtonType == StoreMenuButtonType.Vehicle)
      SelectPlayerVehicle(button);
    
  }

  /// <summary>
  /// Saves the bought flag under the id plus IsBought, the key that InitButtons and IsVehicleBought
  /// read, and clears all checks so the item's expanded layout closes.
  /// </summary>
  private static void MarkItemAsBought(UIStoreButton button)
  {
    button.IsBought = true;

    PlayerPrefs.SetInt(button.Id + IsBoughtPlayerPrefsPostfix, 1);
    UIStoreButton.Instance.UncheckAll();
  }

  private static void SelectPlayerVehicle(UIStoreButton button)
  {
    // Stores the vehicle enum as its integer value, then clears every selection before selecting
    // this item, so at most one item shows Active.
    PlayerPrefs.SetInt(PlayerVehicleKey, (int)button.PlayerVehicle);
    UIStoreButton.Instance.UnselectAll();
    button.IsSelected = true;
  }

}
