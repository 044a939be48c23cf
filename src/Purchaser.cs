/*
 * Runs an in-game store that lets the player spend rings on power-up upgrades and characters, and
 * buy ring packs or ad removal with real money through Unity Purchasing. fillStore builds a list
 * of UIStoreItem buttons from PlayerPrefs state, and each buy click is routed through
 * BuyButtonClicked to a handler that deducts rings via StatsController. Progress is saved under
 * PlayerPrefs keys made from a button's Id plus a suffix, and fillStore reads the same keys back
 * on the next build. Real-money purchases start in Start through InitializePurchasing, which is
 * asynchronous. The store controller is only ready after OnInitialized runs, and credits are
 * granted in ProcessPurchase.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing;
using System.Linq;

// Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
public class Purchaser : MonoBehaviour, IStoreListener
{

    /// <summary>
    /// Both of these are set only in OnInitialized, and IsInitialized needs both to be non-null
    /// before any purchase is attempted.
    /// </summary>
    private IStoreController m_StoreController;          // The Unity Purchasing system.
    private IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.
    private ConfigurationBuilder m_builder;
    private IStoreController m_controller;                          // The Unity Purchasing system.
    private IExtensionProvider m_extensions;                        // The store-specific Purchasing subsystems.
    private IAppleExtensions m_appleExtensions;

    /// <summary>
    /// Parent transform for every store item that fillStore instantiates. The items are added in
    /// the order they are created.
    /// </summary>
    public GameObject itemContainer;
    /// <summary>
    /// Hidden in Start when the "removead" flag is already saved, and hidden again in
    /// ProcessPurchase right after the remove-ads product is bought.
    /// </summary>
    public GameObject buttonRemoveAds;
    public GameObject Restore;
    public GameObject ButtonAdsFromMenu;
    public UIStoreItem itemStorePrefab;
    /// <summary>
    /// Shows the "not enough rings" message from the three buy handlers, and the failure message
    /// from OnPurchaseFailed.
    /// </summary>
    public Prototype.NetworkLobby.LobbyInfoPanel infoPanel;
    /// <summary>
    /// Stays null until fillStore runs. onClicked, UncheckAll, UnselectAll and the lookup methods
    /// all iterate it, so fillStore must run before any of them.
    /// </summary>
    public List<UIStoreItem> Buttons { get; protected set; }
    public Sprite MagnetSprite;
    public Sprite doubleRingsSprite;
    public Sprite ShieldSprite;
    public Sprite crappyCharsSprite;
    public Sprite TailsDollSprite;
    public Sprite DankeyKangSprite;
    public Sprite MakeMySWAGSprite;
    public Sprite KnacklesTinySprite;
    /// <summary>
    /// Set once fillStore has built the buttons, so later calls return at once instead of
    /// instantiating a second copy of every item.
    /// </summary>
    private bool StoreIsFilled;
    // Product identifiers for all products capable of being purchased: "convenience" general identifiers for use with Purchaser class buying and transaction history methods, and their store-specific identifier counterparts 
    // for use with and outside of Unity Purchasing. Define store-specific identifiers also on each platform's publisher dashboard (iTunes Connect, Google Play Developer Console, etc.)

    // General product identifiers for the consumable, non-consumable, and subscription products.
    // Use these handles in the code to reference which product to purchase.
    private static string kProductIDConsumable = "consumable";
    private static string kProductIDNonConsumable = "nonconsumable";
    private static string kProductIDSubscription = "subscription";


    // Remove the ads 
    private static string kProductIDRemoveAds = "removeAds";

    // Store the rings
    private static string kProductID7500Rings = "7500Rings";
    private static string kProductID45000Rings = "45000Rings";
    private static string kProductID180000Rings = "180000Rings";
    private static string kProductID500000Rings = "500000Rings";
    private static string kProductID1200000Rings = "1200000Rings";


    // Store-specific product identifiers for the remove-ads and ring products.
    private static string kProductNameAppleRemoveAds = "sanic.noads";
    private static string kProductNameGoogleRemoveAds = "sanic.noads";

    private static string kProductNameApple7500Rings = "sanic.7500rings";
    private static string kProductNameApple45000Rings = "sanic.45000rings";
    private static string kProductNameApple180000Rings = "sanic.180000rings";
    private static string kProductNameApple500000Rings = "sanic.500000rings";
    private static string kProductNameApple1200000Rings = "sanic.1200000rings";

    private static string kProductNameGoogle7500Rings = "sanic.7500rings";
    private static string kProductNameGoogle45000Rings = "sanic.45000rings";
    private static string kProductNameGoogle180000Rings = "sanic.180000rings";
    private static string kProductNameGoogle500000Rings = "sanic.500000rings";
    private static string kProductNameGoogle1200000Rings = "sanic.1200000rings";

    /// <summary>
    /// Ids given to UIStoreItem buttons. Each Id is also the prefix of that item's PlayerPrefs
    /// keys.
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
    /// Suffixes appended to a button Id to form its PlayerPrefs keys. For example, "GoldenStaff" +
    /// "Level" gives "GoldenStaffLevel", which is the key fillStore reads for the Magnet level.
    /// </summary>
    public const string LevelPlayerPrefsPrefix = "Level";
    public const string BottlesCountPlayerPrefsPrefix = "BottlesCount";
    public const string IsBoughtPlayerPrefsPostfix = "IsBought";
    public const string PlayerVehicleKey = "PlayerVehicle";

    /// <summary>
    /// Ids of the character items. SelectPlayerVehicle compares a bought button's Id against these
    /// to decide which ownership flag to save.
    /// </summary>
    public const string TaildDollButtonId = "TailsDollButtonID";
    public const string FriendsButtonId = "FriendsButtonID";
    public const string DankeyKangButtonID = "DankeyKangButtonID";
    public const string MySwagButtonID = "MySwagButtonID";
    public const string TinyKnucklesButtonID = "TinyKnucklesButtonID";

    private const int UpgradeEverythingBottlesQuantity = 300000;
    /// <summary>
    /// Ring cost of the next power-up upgrade, indexed by the current level. Level 0 costs 1000,
    /// and level 4 costs 15000 for the last step.
    /// </summary>
    private static readonly int[] PowerUpUpgradePrices = { 1000, 3000, 8000, 10000, 15000 };

    /// <summary>
    /// Top power-up level. Reaching it marks the item as bought, and it is also the number of level
    /// markers drawn.
    /// </summary>
    public const int MaxPowerUpLevel = 5;

    /// <summary>
    /// Starts store initialization on the first Start, while the controller is still null, and
    /// hides the remove-ads button if ads were removed in an earlier session.
    /// </summary>
    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        m_builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }




        // A missing key reads as 0, so the button stays visible until ProcessPurchase has saved 1.
        if (PlayerPrefs.GetInt("removead") == 1)
        {
            buttonRemoveAds.SetActive(false);
        }

    }




    /// <summary>
    /// Builds the store list once per component lifetime. It instantiates the character items the
    /// player does not own yet and all three power-ups, then draws level markers and bought state
    /// for each one.
    /// </summary>
    public void fillStore()
    {

        if (StoreIsFilled)
        {
            return;
        }

        Buttons = new List<UIStoreItem>();

        UIStoreItem vehicleItem;

        // Each character is listed only while its ownership flag reads 0 (the default for a
        // missing key). SelectPlayerVehicle writes 1 to that flag after purchase, so a bought
        // character is left out of the next build.
        if (PlayerPrefs.GetInt("TinyKnuckles") == 0)
        {
            vehicleItem = Instantiate(itemStorePrefab, itemContainer.transform, false); ;
            vehicleItem.Id = TinyKnucklesButtonID;
            vehicleItem.nameOfItem.text = "Tiny Knuckles";
            vehicleItem.ButtonType = UIStoreItem.StoreMenuButtonType.Vehicle;
            vehicleItem.PowerUpType = PowerUp.PowerUpType.None;
            vehicleItem.PlayerVehicle = PersonController.PlayerVehicle.TheFatDragon;
            vehicleItem.PriceCount = 3000;
            vehicleItem.UIpriceOfItem.text = vehicleItem.PriceCount.ToString();
            vehicleItem.IsBought = false;
            // The item shows as selected when the saved vehicle value is 0, which is also the
            // value read when nothing has been saved yet.
            vehicleItem.IsSelected = PlayerPrefs.GetInt(PlayerVehicleKey, 0) == 0;
            vehicleItem.descriptionOfItem.text = "DO U KNO DA WEI?";
            // A level of -1 makes UpdateLevelMarkers draw no markers for this item.
            vehicleItem.Level = -1;
            vehicleItem.AchievementId = null;
            vehicleItem.thumbnailOfItem.sprite = KnacklesTinySprite;
            Buttons.Add(vehicleItem);
        }






        if (PlayerPrefs.GetInt("DankeyKang") == 0)
        {
            vehicleItem = Instantiate(itemStorePrefab, itemContainer.transform, false); ;
            vehicleItem.Id = DankeyKangButtonID;
            vehicleItem.nameOfItem.text = "Dankey Kang";
            vehicleItem.ButtonType = UIStoreItem.StoreMenuButtonType.Vehicle;
            vehicleItem.PowerUpType = PowerUp.PowerUpType.None;
            vehicleItem.PlayerVehicle = PersonController.PlayerVehicle.TheFatDragon;
            vehicleItem.PriceCount = 2500;
            vehicleItem.UIpriceOfItem.text = vehicleItem.PriceCount.ToString();
            vehicleItem.IsBought = false;
            vehicleItem.IsSelected = PlayerPrefs.GetInt(PlayerVehicleKey, 0) == 0;
            vehicleItem.descriptionOfItem.text = "IS BLUE, COLLECT RINGS AND GOES FAST/COMING SOON";
            vehicleItem.Level = -1;
            vehicleItem.AchievementId = null;
            vehicleItem.thumbnailOfItem.sprite = DankeyKangSprite;
            Buttons.Add(vehicleItem);
        }





        if (PlayerPrefs.GetInt("MakeMySwag") == 0)
        {
            vehicleItem = Instantiate(itemStorePrefab, itemContainer.transform, false); ;
            vehicleItem.Id = MySwagButtonID;
            vehicleItem.nameOfItem.text = "Make My SWAG";
            vehicleItem.ButtonType = UIStoreItem.StoreMenuButtonType.Vehicle;
            vehicleItem.PowerUpType = PowerUp.PowerUpType.None;
            vehicleItem.PlayerVehicle = PersonController.PlayerVehicle.TheFatDragon;
            vehicleItem.PriceCount = 2500;
            vehicleItem.UIpriceOfItem.text = vehicleItem.PriceCount.ToString();
            vehicleItem.IsBought = false;
            vehicleItem.IsSelected = PlayerPrefs.GetInt(PlayerVehicleKey, 0) == 0;
            vehicleItem.descriptionOfItem.text = "Add Dank SWAG to Classic, Modern and Future Sanic";
            vehicleItem.Level = -1;
            vehicleItem.AchievementId = null;
            vehicleItem.thumbnailOfItem.sprite = MakeMySWAGSprite;
            Buttons.Add(vehicleItem);
        }



        if (PlayerPrefs.GetInt("RetardedFriends") == 0)
        {
            vehicleItem = Instantiate(itemStorePrefab, itemContainer.transform, false); ;
            vehicleItem.Id = FriendsButtonId;
            vehicleItem.nameOfItem.text = "Crappy Character Pack";
            vehicleItem.ButtonType = UIStoreItem.StoreMenuButtonType.Vehicle;
            vehicleItem.PowerUpType = PowerUp.PowerUpType.None;
            vehicleItem.PlayerVehicle = PersonController.PlayerVehicle.TheFatDragon;
            vehicleItem.PriceCount = 3000;
            vehicleItem.UIpriceOfItem.text = vehicleItem.PriceCount.ToString();
            vehicleItem.IsBought = false;
            vehicleItem.IsSelected = PlayerPrefs.GetInt(PlayerVehicleKey, 0) == 0;
            vehicleItem.descriptionOfItem.text = "3 Extra Characters\n Oh god, why?";
            vehicleItem.Level = -1;
            vehicleItem.AchievementId = null;
            vehicleItem.thumbnailOfItem.sprite = crappyCharsSprite;
            Buttons.Add(vehicleItem);
        }


        // Power-up items are always listed. Their price, bought state and level are restored from
        // keys built from the Id, with the first upgrade price used when no price has been saved
        // yet.
        UIStoreItem GoldenStaff = Instantiate(itemStorePrefab, itemContainer.transform, false); ;
        GoldenStaff.Id = GoldenStaffButtonId;
        GoldenStaff.nameOfItem.text = "Magnet";
        GoldenStaff.ButtonType = UIStoreItem.StoreMenuButtonType.PowerUp;
        GoldenStaff.PowerUpType = PowerUp.PowerUpType.GoldenStaff;
        GoldenStaff.PlayerVehicle = PersonController.PlayerVehicle.None;
        // A saved next price overrides the table. UpgradePowerUpButtonClicked writes this key
        // after every upgrade that leaves the item below the top level.
        GoldenStaff.PriceCount = PlayerPrefs.GetInt("GoldenStaffBottlesCount", PowerUpUpgradePrices[0]);
        GoldenStaff.UIpriceOfItem.text = GoldenStaff.PriceCount.ToString();
        // PlayerPrefs has no bool, so the saved 0 or 1 written by MarkItemAsBought is turned into
        // a bool here. A missing key gives false.
        GoldenStaff.IsBought = Convert.ToBoolean(PlayerPrefs.GetInt("GoldenStaffIsBought"));
        GoldenStaff.IsSelected = false;
        GoldenStaff.descriptionOfItem.text = "Increase the duration of the Magnet";
        GoldenStaff.Level = PlayerPrefs.GetInt("GoldenStaffLevel", 0);
        // Reported through ReportButtonAchievement once this power-up reaches MaxPowerUpLevel.
        GoldenStaff.AchievementId = "in.ellavel.gangnamrun.fullyupgrademagnet";
        GoldenStaff.thumbnailOfItem.sprite = MagnetSprite;

        Buttons.Add(GoldenStaff);



        UIStoreItem WineBooster = Instantiate(itemStorePrefab, itemContainer.transform, false); ;
        WineBooster.Id = WineBoosterButtonId;
        WineBooster.nameOfItem.text = "Double Rgins! 2xX!";
        WineBooster.ButtonType = UIStoreItem.StoreMenuButtonType.PowerUp;
        WineBooster.PowerUpType = PowerUp.PowerUpType.WineBooster;
        WineBooster.PlayerVehicle = PersonController.PlayerVehicle.None;
        WineBooster.PriceCount = PlayerPrefs.GetInt("WineBoosterBottlesCount", PowerUpUpgradePrices[0]);
        WineBooster.UIpriceOfItem.text = WineBooster.PriceCount.ToString();
        WineBooster.IsBought = Convert.ToBoolean(PlayerPrefs.GetInt("WineBoosterIsBought"));
        WineBooster.IsSelected = false;
        WineBooster.descriptionOfItem.text = "Increase the duration of the Double Rings 2xx";
        WineBooster.Level = PlayerPrefs.GetInt("WineBoosterLevel", 0);
        WineBooster.AchievementId = "in.ellavel.gangnamrun.fullyupgrade2xbigbite";
        WineBooster.thumbnailOfItem.sprite = doubleRingsSprite;
        Buttons.Add(WineBooster);



        UIStoreItem TigerClaw = Instantiate(itemStorePrefab, itemContainer.transform, false); ;
        TigerClaw.Id = TigerClawButtonId;
        TigerClaw.nameOfItem.text = "Shield";
        TigerClaw.ButtonType = UIStoreItem.StoreMenuButtonType.PowerUp;
        TigerClaw.PowerUpType = PowerUp.PowerUpType.TigerClaw;
        TigerClaw.PlayerVehicle = PersonController.PlayerVehicle.None;
        TigerClaw.PriceCount = PlayerPrefs.GetInt("TigerClawBottlesCount", PowerUpUpgradePrices[0]);
        TigerClaw.UIpriceOfItem.text = TigerClaw.PriceCount.ToString();
        TigerClaw.IsBought = Convert.ToBoolean(PlayerPrefs.GetInt("TigerClawIsBought"));
        TigerClaw.IsSelected = false;
        TigerClaw.descriptionOfItem.text = "Increase the duration of the Shield";
        TigerClaw.Level = PlayerPrefs.GetInt("TigerClawLevel", 0);
        TigerClaw.AchievementId = "in.ellavel.gangnamrun.fullyupgradeshield";
        TigerClaw.thumbnailOfItem.sprite = ShieldSprite;
        Buttons.Add(TigerClaw);



        if (PlayerPrefs.GetInt("TailsDollActive") == 0)
        {
            vehicleItem = Instantiate(itemStorePrefab, itemContainer.transform, false); ;
            vehicleItem.Id = TaildDollButtonId;
            vehicleItem.nameOfItem.text = "TailsDoll";
            vehicleItem.ButtonType = UIStoreItem.StoreMenuButtonType.Vehicle;
            vehicleItem.PowerUpType = PowerUp.PowerUpType.None;
            vehicleItem.PlayerVehicle = PersonController.PlayerVehicle.TheFatDragon;
            vehicleItem.PriceCount = 3500;
            vehicleItem.UIpriceOfItem.text = vehicleItem.PriceCount.ToString();
            vehicleItem.IsBought = false;
            vehicleItem.IsSelected = PlayerPrefs.GetInt(PlayerVehicleKey, 0) == 0;
            vehicleItem.descriptionOfItem.text = "Play with TailsDoll\n Can You feel the sunshine?";
            vehicleItem.Level = -1;
            vehicleItem.AchievementId = null;
            vehicleItem.thumbnailOfItem.sprite = TailsDollSprite;
            Buttons.Add(vehicleItem);
        }







        // The markers need the item's Level and IsBought already set, which is why this loop runs
        // after every item has been added.
        for (int i = 0; i < Buttons.Count; i++)
        {


            UpdateLevelMarkers(Buttons[i]);
        }

        StoreIsFilled = true;
    }

    /// <summary>
    /// Hides the buy control on every listed item except those whose description text equals the
    /// clicked one. Matching items, including the clicked item, are left as they are.
    /// </summary>
    public void onClicked(UIStoreItem buton)
    {



        for (int i = 0; i < Buttons.Count; i++)
        {
            // Items are matched by description text, not by reference or Id. Two items with the
            // same description would therefore both keep their buy control.
            if (buton.descriptionOfItem.text.Equals(Buttons[i].descriptionOfItem.text))
            {
                Debug.Log("you cicked  -- " + buton.descriptionOfItem.text);
            }
            else
            {
                Buttons[i].BuyThisShit.gameObject.SetActive(false);
            }
        }



    }

    /// <summary>
    /// Dispatches a buy click to the handler for the item's ButtonType. Items of any other type do
    /// nothing.
    /// </summary>
    public void BuyButtonClicked(UIStoreItem button)
    {
        Debug.Log("Buyiing this ...");
        switch (button.ButtonType)
        {
            case UIStoreItem.StoreMenuButtonType.PowerUp:
                UpgradePowerUpButtonClicked(button);
                Dictionary<string, string> dict = new Dictionary<string, string>();
                dict.Add("Power up", button.nameOfItem.text);
                dict.Add("Level", button.Level.ToString());
                break;

            case UIStoreItem.StoreMenuButtonType.Vehicle:
                Debug.Log("COmprando un behiculo");
                OnBuyVehicleButtonClicked(button);
                Dictionary<string, string> dict2 = new Dictionary<string, string>();
                dict2.Add("Vehicle", button.nameOfItem.text);
                break;

            case UIStoreItem.StoreMenuButtonType.Location:
                OnBuyLocationButtonClicked(button);
                Dictionary<string, string> dict3 = new Dictionary<string, string>();
                dict3.Add("Location", button.nameOfItem.text);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Charges the current price and raises the level by one. A button already at MaxPowerUpLevel
    /// is ignored entirely, and its markers are not redrawn.
    /// </summary>
    private void UpgradePowerUpButtonClicked(UIStoreItem button)
    {
        if (button.Level < MaxPowerUpLevel)
        {

            Debug.Log("Distract rngs:" + button.PriceCount);
            // The level only advances when this returns true. A false result shows the
            // not-enough-rings panel and leaves level, price and saved keys unchanged.
            if (StatsController.TakeBottleLikeGameCoins(button.PriceCount))
            {

                button.Level++;
                PlayerPrefs.SetInt(button.Id + LevelPlayerPrefsPrefix, button.Level);
                // Pushes the new level to the power-up so that its in-game duration matches the
                // upgrade.
                PowerUp.SetPowerUpDurationTimeForPowerUpType(button.PowerUpType, button.Level);
                // Reaching the top level marks the item bought and reports its achievement, so no
                // new price is computed for it.
                if (button.Level >= MaxPowerUpLevel)
                {
                    MarkItemAsBought(button);
                    ReportButtonAchievement(button);
                }
                else
                {
                    // The new level indexes the price table. After buying from level 0 at 1000,
                    // Level is 1 and the price becomes 3000. The five steps cost 37000 rings in
                    // total.
                    button.PriceCount = PowerUpUpgradePrices[button.Level];
                    button.UIpriceOfItem.text = button.PriceCount.ToString();
                    PlayerPrefs.SetInt(button.Id + BottlesCountPlayerPrefsPrefix, button.PriceCount);
                }
            }
            else
            {
                infoPanel.Display("| NEed MOaR Rgnis |\n----------------------------\n Sorry, you have too few Rigns to purchase the item., ", "Okay", null);
            }

            // Runs after both success and failure, so the markers always match the button's
            // current Level.
            UpdateLevelMarkers(button);
        }
    }

    /// <summary>
    /// Charges the character's price. On success it marks the item bought, makes it the selected
    /// vehicle and reports its achievement, which is skipped because character items have a null
    /// AchievementId.
    /// </summary>
    public void OnBuyVehicleButtonClicked(UIStoreItem button)
    {
        if (StatsController.TakeBottleLikeGameCoins(button.PriceCount))
        {
            Debug.Log("MAS datow mas datos");
            MarkItemAsBought(button);
            SelectPlayerVehicle(button);
            ReportButtonAchievement(button);
        }
        else
        {
            infoPanel.Display("| NEed MOaR Rgnis |\n----------------------------\n Sorry, you have too few Rigns to purchase the item., ", "Okay", null);
        }
    }

    /// <summary>
    /// Charges the price and marks the item bought. No item built in fillStore has the Location
    /// type.
    /// </summary>
    public void OnBuyLocationButtonClicked(UIStoreItem button)
    {
        if (StatsController.TakeBottleLikeGameCoins(button.PriceCount))
        {
            MarkItemAsBought(button);
        }
        else
        {
            infoPanel.Display("| NEed MOaR Rgnis |\n----------------------------\n Sorry, you have too few Rigns to purchase the item., ", "Okay", null);
        }
    }




    /// <summary>
    /// Sets the in-memory flag, saves Id + "IsBought" = 1 (the same key fillStore reads back), then
    /// clears the checked state of every listed item.
    /// </summary>
    public void MarkItemAsBought(UIStoreItem button)
    {
        button.IsBought = true;
        PlayerPrefs.SetInt(button.Id + IsBoughtPlayerPrefsPostfix, 1);
    

        UncheckAll();
    }

    /// <summary>
    /// Only power-up items carry an AchievementId, so the report is made just for them.
    /// </summary>
    public void ReportButtonAchievement(UIStoreItem button)
    {
        if (button.AchievementId != null)
        {
            AchievementsController.ReportAchievement(button.AchievementId);
        }
    }

    /// <summary>
    /// Saves the chosen vehicle as its enum's integer value, then sets the ownership flag that
    /// fillStore checks. That flag only keeps the item out of the next build, and the instance
    /// already shown stays in the list.
    /// </summary>
    public void SelectPlayerVehicle(UIStoreItem button)
    {
        PlayerPrefs.SetInt(PlayerVehicleKey, (int)button.PlayerVehicle);




        if (button.Id.Equals(TaildDollButtonId))
        {
            PlayerPrefs.SetInt("TailsDollActive", 1);
        }


        if (button.Id.Equals(FriendsButtonId))
        {
            PlayerPrefs.SetInt("RetardedFriends", 1);
        }



        if (button.Id.Equals(DankeyKangButtonID))
        {
            PlayerPrefs.SetInt("DankeyKang", 1);
        }



        if (button.Id.Equals(MySwagButtonID))
        {
            PlayerPrefs.SetInt("MakeMySwag", 1);
        }


        if (button.Id.Equals(MySwagButtonID))
        {
            PlayerPrefs.SetInt("MakeMySwag", 1);
        }



        if (button.Id.Equals(TinyKnucklesButtonID))
        {
            PlayerPrefs.SetInt("TinyKnuckles", 1);
        }


        // Clearing every selection before setting this one leaves exactly one selected item among
        // those listed.
        UnselectAll();
        button.IsSelected = true;

        Debug.Log("Se ha selecconado el vehiculos con....\t\tPlayerPrefs.SetInt(PlayerVehicleKey, (int)button.PlayerVehicle);");
    }

    void UncheckAll()
    {
        for (int i = 0; i < Buttons.Count; i++)
        {
            Buttons[i].IsChecked = false;
        }
    }

    void UnselectAll()
    {
        for (int i = 0; i < Buttons.Count; i++)
        {
            Buttons[i].IsSelected = false;
        }
    }

    /// <summary>
    /// A bought item is always forced to unchecked. Any other item flips its checked state on each
    /// call.
    /// </summary>
    public void SetChecked(UIStoreItem button)
    {
        bool wasChecked = button.IsChecked;
        if (button.IsBought)
        {
            button.IsChecked = false;
        }
        else
        {
            button.IsChecked = !wasChecked;
        }
    }

    /// <summary>
    /// The item becomes selected only if it is bought. An unbought item is deselected.
    /// </summary>
    public void SetSelected(UIStoreItem button)
    {
        button.IsSelected = button.IsBought;
    }

    /// <summary>
    /// Returns the first listed item with a matching Id. LINQ First throws
    /// InvalidOperationException when no item matches, for example for an owned character that
    /// fillStore left out.
    /// </summary>
    UIStoreItem GetButtonById(string id)
    {
        return Buttons.Where(button => button.Id == id).First();
    }

    /// <summary>
    /// Keeps the order of the ids given, and one item appears per id, so a repeated id yields the
    /// same item twice.
    /// </summary>
    public List<UIStoreItem> GetButtonsById(List<string> ids)
    {
        return ids.Select(id => GetButtonById(id)).ToList();
    }

    /// <summary>
    /// Resolves every id first, so an unknown id throws before any filtering happens, and only then
    /// drops the items already bought.
    /// </summary>
    public List<UIStoreItem> GetNonBoughtButtonsById(List<string> ids)
    {
        return GetButtonsById(ids).Where(button => button.IsBought == false).ToList();
    }








    /// <summary>
    /// Rebuilds the level marker row from scratch and then locks the buy controls if the item is
    /// bought. It is safe to call repeatedly, since old markers are removed first.
    /// </summary>
    public void UpdateLevelMarkers(UIStoreItem button)
    {
        // Destroy any existing marker objects
        foreach (Transform oldLevelGraphic in button.LevelParentGO.transform)
        {
            // Unity's Destroy takes effect at the end of the frame, so the children are still
            // there while this loop enumerates them.
            Destroy(oldLevelGraphic.gameObject);
        }
        // If this is a powerup button
        if (button.Level > -1)
        {
            // Add new level marker objects
            for (int i = 0; i != MaxPowerUpLevel; ++i)
            {
                // The first Level slots are "on" and the rest are "off". At Level 2, slots 0 and 1
                // are on and slots 2 to 4 are off.
                if (i <= button.Level - 1)
                {
                    // Instantiate an "On" graphic marker
                    Instantiate(button.levelOfItemOn, button.LevelParentGO.transform, false);
                }
                else
                {
                    // Instantiate the "Off" graphic marker
                    Instantiate(button.levelOfItemOff, button.LevelParentGO.transform, false);
                }
            }
        }





        // Applies to bought characters as well as to fully upgraded power-ups, since both set
        // IsBought.
        if (button.IsBought)
        {
            button.BuyThisPls.interactable = false;
            button.UIpriceOfItem.text = "Bought at Max!";
            button.BuyThisShit.GetComponent<UnityEngine.UI.Button>().interactable = false;
        }

    }

    /// <summary>
    /// Registers the remove-ads and ring-pack products with the store and starts asynchronous
    /// initialization. It returns at once when the references are already set, which keeps a second
    /// call from re-initializing.
    /// </summary>
    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add a product to sell / restore by way of its identifier, associating the general identifier
        // with its store-specific identifiers.
        builder.AddProduct(kProductIDRemoveAds, ProductType.NonConsumable, new IDs(){
                {kProductNameAppleRemoveAds, AppleAppStore.Name},
                {kProductNameGoogleRemoveAds, GooglePlay.Name}
         });

        // Ring packs are consumable, so they can be bought repeatedly, and each purchase reaches
        // ProcessPurchase again. The Apple and Google identifiers are the same string for every
        // pack.
        builder.AddProduct(kProductID7500Rings, ProductType.Consumable, new IDs(){
                {kProductNameApple7500Rings, AppleAppStore.Name},
                {kProductNameGoogle7500Rings, GooglePlay.Name}
         });


        builder.AddProduct(kProductID45000Rings, ProductType.Consumable, new IDs(){
                {kProductNameApple45000Rings, AppleAppStore.Name},
                {kProductNameGoogle45000Rings, GooglePlay.Name}
         });

        builder.AddProduct(kProductID180000Rings, ProductType.Consumable, new IDs(){
                {kProductNameApple180000Rings, AppleAppStore.Name},
                {kProductNameGoogle180000Rings, GooglePlay.Name}
         });

        builder.AddProduct(kProductID500000Rings, ProductType.Consumable, new IDs(){
                {kProductNameApple500000Rings, AppleAppStore.Name},
                {kProductNameGoogle500000Rings, GooglePlay.Name}
         });

        builder.AddProduct(kProductID1200000Rings, ProductType.Consumable, new IDs(){
                {kProductNameApple1200000Rings, AppleAppStore.Name},
                {kProductNameGoogle1200000Rings, GooglePlay.Name}
         });


        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Becomes true only after OnInitialized has stored the controller and the extension provider.
    /// </summary>
    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    public void BuyConsumable()
    {
        // Buy the consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDConsumable);
    }

    public void BuyRemoveAds()
    {
        // Buy the remove-ads product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDRemoveAds);
    }


    /// <summary>
    /// Each ring-pack method only starts the purchase by its general identifier. The rings are
    /// credited later, in ProcessPurchase, once the store confirms the payment.
    /// </summary>
    public void Buy7500Rings()
    {
        BuyProductID(kProductID7500Rings);
    }

    public void Buy45000Rings()
    {
        BuyProductID(kProductID45000Rings);
    }


    public void Buy180000Rings()
    {
        BuyProductID(kProductID180000Rings);
    }


    public void Buy500000Rings()
    {
        BuyProductID(kProductID500000Rings);
    }


    public void Buy1200000Rings()
    {
        BuyProductID(kProductID1200000Rings);
    }



    public void BuyNonConsumable()
    {
        // Buy the non-consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDNonConsumable);
    }


    public void BuySubscription()
    {
        // Buy the subscription product using its the general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDSubscription);
    }


    /// <summary>
    /// Starts a purchase without returning any result. All failures here are logged and not shown
    /// to the player, and a started purchase ends in ProcessPurchase or OnPurchaseFailed.
    /// </summary>
    void BuyProductID(string productId)
    {
        try
        {
            // If Purchasing has been initialized ...
            if (IsInitialized())
            {
                // ... look up the Product reference with the general product identifier and the Purchasing 
                // system's products collection.
                Product product = m_StoreController.products.WithID(productId);

                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                    // asynchronously.
                    m_StoreController.InitiatePurchase(product);
                }
                // Otherwise ...
                else
                {
                    // ... report the product look-up failure situation  
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            // Otherwise ...
            else
            {
                // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
                // retrying initiailization.
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }
        catch (Exception e)
        {
            // Exceptions are caught and logged here and never passed to the caller, so a UI click
            // cannot break out of this method.
            Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
        }
    }


    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            // Stops here before initialization. Once initialized, the method returns without
            // further action.
            return;
        }

    }


    //
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;

        bool restored = false;
    }


    /// <summary>
    /// After a failure the store references stay null, so every later buy or restore call logs that
    /// the store is not initialized.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Credits rings through the StatsController singleton instance. Unlike ring spending, this
    /// path does not go through the static TakeBottleLikeGameCoins.
    /// </summary>
    private static void AddBottlesToTotalBottlesCount(int addBottleCount)
    {
        StatsController.Instance.BuyBottleOnStore(addBottleCount);
    }

    /// <summary>
    /// Grants what was bought, matched by an exact, case-sensitive comparison of the general
    /// product id. It always returns Complete, even for an unrecognized id.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // A consumable product has been purchased by this user.
        if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            Debug.Log("ESTo funcionó");
        }
        // Or ... the remove-ads product has been purchased by this user.
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDRemoveAds, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            Debug.Log("me compraste mi nuevoproducto");

            // The banner is hidden and released before its object is destroyed below. The banner
            // is checked separately because it may be null while the Ads instance exists.
            if (Ads.Instance && Ads.Instance.banner != null)
            {
                Ads.Instance.banner.Hide();
                Ads.Instance.banner.Release();
            }

           
            // This is the flag Start reads on the next launch to keep the remove-ads button
            // hidden.
            PlayerPrefs.SetInt("removead", 1);

            if (Ads.Instance != null)
            {
                DestroyImmediate(Ads.Instance.gameObject);
            }

            // Hides the button for the current session. After a restart, Start handles this from
            // the saved flag.
            buttonRemoveAds.SetActive(false);

        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductID7500Rings, StringComparison.Ordinal))
        {
            // Each pack credits the number of rings in its identifier. For example, "7500Rings"
            // adds 7500.
            AddBottlesToTotalBottlesCount(7500);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductID45000Rings, StringComparison.Ordinal))
        {
            AddBottlesToTotalBottlesCount(45000);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductID180000Rings, StringComparison.Ordinal))
        {
            AddBottlesToTotalBottlesCount(180000);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductID500000Rings, StringComparison.Ordinal))
        {
            AddBottlesToTotalBottlesCount(500000);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kProductID1200000Rings, StringComparison.Ordinal))
        {
            AddBottlesToTotalBottlesCount(1200000);
        }

        // Or ... a non-consumable product has been purchased by this user.
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        // Or ... a subscription product has been purchased by this user.
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDSubscription, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        // Or ... an unknown product has been purchased by this user.
        else
        {
            // An unknown product is only logged. It still falls through to the Complete return
            // below.
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
        // Shown for every failure reason. The reason itself only goes to the log.
        infoPanel.Display("| Purchase failed|\n----------------------------\n The purchase failed ", "Okay", null);

    }
}
