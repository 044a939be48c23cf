/*
 * Runs the store screen that lists reward packages, each worth a fixed count of in-game currency.
 * Start builds the shared row list through BottlesButton.InitButtons, copies the inspector skins,
 * fonts and layout onto every row and subscribes to each row's click event. MenuScreen then calls
 * DisplayContent on each GUI pass, which draws the paid packages and the social ones not yet
 * claimed. A tap on a row's background marks it checked and raises BottlesButtonClicked, which
 * OnBottlesButtonClicked routes by type and Id. The social handlers credit currency through
 * StatsController and persist an IsBought flag in PlayerPrefs, so a claimed row is filtered out
 * from then on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class BottlesMenuController : MonoBehaviour
{
	public GUISkin menuSkin; 
	public GUISkin optionsSkin;
	public GUISkin inGameSkin;	
	public Texture2D buttonBackground;
	public BottlesButtonInfo buttonsInfo;
	public Font buttonNameFont;
	/// <summary>
	/// Layout passed to MenuScreen.DisplayButtonsSeries for both the paid and the free series.
	/// </summary>
	public MenuScreen.ButtonsSeriesInfo seriesInfo;
	public Rect backButtonRect;
	public Rect bannerRect;
	public GUIStyle customGUIStyle;

	//Bottles Buttons
	private const string UpgradeEverythingButtonId			= "UpgradeEverything";
	private const string UpgradeEverythingButtonId1			= "UpgradeEverything1";
	private const string UpgradeEverythingButtonId2			= "UpgradeEverything2";
	private const string UpgradeEverythingButtonId3			= "UpgradeEverything3";
	private const string UpgradeEverythingButtonId4			= "UpgradeEverything4";
	private const string ShareOnFacebookButtonId			= "ShareOnFacebook";
	private const string ShareOnTwitterButtonId				= "ShareOnTwitter";
	private const string LikeOnFacebookButtonId				= "LikeOnFacebook";
	private const string FollowOnTwitterButtonId			= "FollowOnTwitter";
	private const string SubscribeOnYoutubeButtonId			= "SubscribeOnYoutube";
	private const string ReviewInAppStoreButtonId			= "ReviewInAppStore";

	//Bottles Quantities
	private const int UpgradeEverythingBottlesQuantity		= 7500;
	private const int UpgradeEverythingBottlesQuantity1		= 45000;
	private const int UpgradeEverythingBottlesQuantity2		= 180000;
	private const int UpgradeEverythingBottlesQuantity3		= 500000;
	private const int UpgradeEverythingBottlesQuantity4		= 1200000;
	/// <summary>
	/// The social amounts are shown on their rows, and LikeOnFacebook, FollowOnTwitter,
	/// SubscribeOnYoutube and ReviewInAppStore credit theirs when claimed.
	/// </summary>
	private const int ShareOnFacebookBottlesQuantity		= 500;
	private const int ShareOnTwitterBottlesQuantity			= 500;
	private const int LikeOnFacebookBottlesQuantity			= 1000;
	private const int FollowOnTwitterBottlesQuantity		= 1000;
	private const int SubscribeOnYoutubeBottlesQuantity		= 1000;
	private const int ReviewInAppStoreBottlesQuantity		= 500;

	//In-App Purchase Id's
	private static string UpgradeEverythingInAppPurchaseId = "sanic.7500rings";
	private static string UpgradeEverythingInAppPurchaseId1 = "sanic.45000rings";
	private static string UpgradeEverythingInAppPurchaseId2 = "sanic.180000rings";
	private static string UpgradeEverythingInAppPurchaseId3 = "sanic.500000rings";
	private static string UpgradeEverythingInAppPurchaseId4 = "sanic.1200000rings";
	private static string UpgradeEverythingInAppPurchaseId5 = "sanic.noads";
	/// <summary>
	/// Static field initializers run in textual order, so this array picks up the ids declared
	/// above it; if it were declared before them, it would hold nulls.
	/// </summary>
	private static string[] InAppPurchaseIds =
	{
		UpgradeEverythingInAppPurchaseId,
		UpgradeEverythingInAppPurchaseId1,
		UpgradeEverythingInAppPurchaseId2,
		UpgradeEverythingInAppPurchaseId3,
		UpgradeEverythingInAppPurchaseId4,
		UpgradeEverythingInAppPurchaseId5,
	};

	//Prefs for Promotion bottles buttons
	private const string IsBoughtPlayerPrefsPrefix = "IsBought";

	/// <summary>
	/// A list row for one package; BottlesButton.Instance holds the real rows in its Buttons list,
	/// and every lookup and check or uncheck in this class goes through it.
	/// </summary>
	private class BottlesButton : MenuListButton
	{
		public static BottlesButton Instance;

		public delegate void BottlesButtonEventsHandler(BottlesButton button);
		public event BottlesButtonEventsHandler BottlesButtonClicked;

		public bool IsFree { get; set; }
		public int BottlesCount { get; set; }
		public float Price { get; set; }
		public Texture2D Icon { get; set; }
		public BottlesButtonType ButtonType { get; set; }
		public string InAppPurchaseId { get; set; }
		public GUISkin InGameSkin { get; set; }
		public GUISkin OptionsSkin { get; set; }

		/// <summary>
		/// Replaces Instance with a fresh list on each call. The five paid rows always start
		/// unbought, while each social row reads its claimed state from PlayerPrefs under Id +
		/// "IsBought", e.g. "LikeOnFacebookIsBought". A missing key yields 0, which
		/// Convert.ToBoolean turns into false. Social rows set no Price, so it stays 0.
		/// </summary>
		public static void InitButtons()
		{
			Instance = new BottlesButton()
			{
				Buttons = new List<MenuListButton>
				{
					new BottlesButton() { Id = UpgradeEverythingButtonId, Name = "Get 7500 Rigns", BottlesCount = UpgradeEverythingBottlesQuantity, IsBought = false, Price = 0.99f, ButtonType = BottlesButtonType.InAppPurchase, InAppPurchaseId = UpgradeEverythingInAppPurchaseId},
					new BottlesButton() { Id = UpgradeEverythingButtonId1, Name = "Get 45000 Rngis", BottlesCount = UpgradeEverythingBottlesQuantity1, IsBought = false, Price = 4.99f, ButtonType = BottlesButtonType.InAppPurchase, InAppPurchaseId = UpgradeEverythingInAppPurchaseId1},
					new BottlesButton() { Id = UpgradeEverythingButtonId2, Name = "Get 180000 Rgnis", BottlesCount = UpgradeEverythingBottlesQuantity2, IsBought = false, Price = 19.99f, ButtonType = BottlesButtonType.InAppPurchase, InAppPurchaseId = UpgradeEverythingInAppPurchaseId2},
					new BottlesButton() { Id = UpgradeEverythingButtonId3, Name = "Get 500000 Rigns", BottlesCount = UpgradeEverythingBottlesQuantity3, IsBought = false, Price = 49.99f, ButtonType = BottlesButtonType.InAppPurchase, InAppPurchaseId = UpgradeEverythingInAppPurchaseId3},
					new BottlesButton() { Id = UpgradeEverythingButtonId4, Name = "Get 1200000 Rigns", BottlesCount = UpgradeEverythingBottlesQuantity4, IsBought = false, Price = 99.99f, ButtonType = BottlesButtonType.InAppPurchase, InAppPurchaseId = UpgradeEverythingInAppPurchaseId4},
					new BottlesButton() { Id = ShareOnFacebookButtonId, Name = "Share GoSanicGoo! MLG ", BottlesCount = ShareOnFacebookBottlesQuantity, IsBought = Convert.ToBoolean(PlayerPrefs.GetInt(ShareOnFacebookButtonId + IsBoughtPlayerPrefsPrefix)), Icon = Resources.Load("facebook-share") as Texture2D, ButtonType = BottlesButtonType.SocialPromotion},
					new BottlesButton() { Id = ShareOnTwitterButtonId, Name = "Tweet Go Sanic Goo ", BottlesCount = ShareOnTwitterBottlesQuantity, IsBought = Convert.ToBoolean(PlayerPrefs.GetInt(ShareOnTwitterButtonId + IsBoughtPlayerPrefsPrefix)), Icon = Resources.Load("twitter-share") as Texture2D, ButtonType = BottlesButtonType.SocialPromotion},
					new BottlesButton() { Id = LikeOnFacebookButtonId, Name = "Like On Facebook", IsBought = Convert.ToBoolean(PlayerPrefs.GetInt(LikeOnFacebookButtonId + IsBoughtPlayerPrefsPrefix)), BottlesCount = LikeOnFacebookBottlesQuantity, Icon = Resources.Load("facebook-like") as Texture2D, ButtonType = BottlesButtonType.SocialPromotion},
					new BottlesButton() { Id = FollowOnTwitterButtonId, Name = "Follow On Twitter", IsBought = Convert.ToBoolean(PlayerPrefs.GetInt(FollowOnTwitterButtonId + IsBoughtPlayerPrefsPrefix)), BottlesCount = FollowOnTwitterBottlesQuantity, Icon = Resources.Load("twitter-follow") as Texture2D, ButtonType = BottlesButtonType.SocialPromotion},
					new BottlesButton() { Id = SubscribeOnYoutubeButtonId, Name = "Subscribe On YouTube", IsBought = Convert.ToBoolean(PlayerPrefs.GetInt(SubscribeOnYoutubeButtonId + IsBoughtPlayerPrefsPrefix)), BottlesCount = SubscribeOnYoutubeBottlesQuantity, Icon = Resources.Load("youtube-subscribe") as Texture2D, ButtonType = BottlesButtonType.SocialPromotion}
				}
			};
		}

		/// <summary>
		/// Draws one row; padding is added to every rect's y so the caller can stack rows
		/// vertically, and handleTap decides whether a background press counts.
		/// </summary>
		public override void DisplayButton(float padding, bool handleTap)
		{
			GUI.skin = MenuSkin;
			
			BottlesButtonInfo info = this.IsChecked ? this.Info as BottlesButtonInfo : this.Info as BottlesButtonInfo;

			GUIStyle style = new GUIStyle(this.OptionsSkin.button)
			{               
				font = this.ButtonNameFont,
				padding =
				{
					top		= 2,
				},
			};

			// The Buy button only writes a log line; selection and rewards go through the
			// background tap below.
			if (GUI.Button(Tools.ScaledRect(info.buyButtonRect.x, info.buyButtonRect.y + padding, info.buyButtonRect.width, info.buyButtonRect.height, false, false), "Buy", style))
			{
				Debug.Log("Buy button '" + this.Name + "' clicked");
			}

			//background
			style = new GUIStyle();
			style.normal.background = this.ButtonBackground;
			
			// The background is drawn after the Buy button and acts as the row's tap target; a
			// press counts only when handleTap is true.
			if (AudioController.ButtonSound(Tools.ScaledRect(info.backgroundRect.x, info.backgroundRect.y + padding, info.backgroundRect.width, info.backgroundRect.height, true, false), string.Empty, style) && handleTap)
			{   
				// Because every row is unchecked first, SetChecked always sees wasChecked as
				// false, so the press leaves this row checked unless it is already bought, and at
				// most one row stays checked.
				Instance.UncheckAll();
				this.SetChecked(this);
				
				// The event is raised only when a handler is attached; Start attaches
				// OnBottlesButtonClicked to every row.
				if (this.BottlesButtonClicked != null)
				{			
					this.BottlesButtonClicked(this);
				}
			}
			
			//icon
			if (this.Icon != null)
			{
				style = new GUIStyle();
				style.normal.background = this.Icon;
				
				// The icon is drawn as a button-shaped image, but its click result is ignored.
				AudioController.ButtonSound(Tools.ScaledRect(info.iconRect.x, info.iconRect.y + padding, info.iconRect.width, info.iconRect.height, false, false), string.Empty, style);				
			}			
			
			//name
			style = new GUIStyle();
			style.font = this.ButtonNameFont;
			style.fontSize = 30;
			style.alignment = TextAnchor.MiddleLeft;
			style.normal.textColor = new Color(219f / 255f, 141f / 255f, 0f);
			
			// With an icon, the name shifts right by the icon width plus the icon padding width,
			// e.g. 80 + 10 moves it 90 units; without an icon it starts at nameRect.x.
			GUI.Label(Tools.ScaledRect(info.nameRect.x + (this.Icon != null ? info.iconPadding.width + info.iconRect.width : 0), info.nameRect.y + padding, info.nameRect.width, info.nameRect.height, false, false), this.Name, style);			
			
			//bottles quantity
			style = new GUIStyle();
			style.font = this.InGameSkin.font;
			
			style.alignment = TextAnchor.MiddleRight;
			style.normal.textColor = this.IsBought ? new Color(219f / 255f, 141f / 255f, 0f) : new Color(219f / 255f, 141f / 255f, 0f);
			
			// N0 adds group separators and no decimals, so 1200000 shows as 1,200,000 under a
			// culture that groups with commas.
			GUI.Label(Tools.ScaledRect(info.bottlesRect.x, info.bottlesRect.y + padding, info.bottlesRect.width, info.bottlesRect.height, false, false), String.Format("{0:N0}", this.BottlesCount), style);
			
			//price
			style = new GUIStyle();
			style.font = info.priceFont;
			style.alignment = TextAnchor.MiddleRight;
			style.normal.textColor = new Color(219f / 255f, 141f / 255f, 0f);
			
			// The price gets a fixed dollar sign and two decimals, so 0.99f shows as $0.99 and a
			// social row's zero price as $0.00.
			GUI.Label(Tools.ScaledRect(info.priceRect.x, info.priceRect.y + padding, info.priceRect.width, info.priceRect.height, false, false), String.Format("${0:0.00}", this.Price), style);			
		}
	}

	/// <summary>
	/// Layout for one row, edited in the inspector through buttonsInfo; Start gives the same
	/// instance to every row as both Info and CheckedInfo, so all rows share one layout.
	/// </summary>
	[Serializable]
	public class BottlesButtonInfo : MenuListButton.ButtonInfo
	{
		public Rect iconRect;
		public Rect bottlesRect;
		public Rect priceRect;
		public Font priceFont;
		public Rect iconPadding;		
		public Rect buyButtonRect;
	}

	public enum BottlesButtonType
	{
		InAppPurchase,
		SocialPromotion
	}

	private static bool IsIpad()
	{
		return false;
	}

	// Use this for initialization
	void Start()
	{		
		// InitButtons must run before DisplayContent or OnGUI touch BottlesButton.Instance, which
		// stays null until then.
		GetComponent<MenuScreen>().OnNonScrollViewGUI += this.DisplayContent;
		
		BottlesButton.InitButtons();
		
		// Each new row gets the inspector skins, fonts, layout and click handler here. The cast in
		// foreach holds because InitButtons fills the list only with BottlesButton objects. Since
		// InitButtons creates fresh rows, each row receives these values exactly once.
		foreach (BottlesButton button in BottlesButton.Instance.Buttons)
		{
			button.ButtonBackground						= this.buttonBackground;
			button.MenuSkin								= this.menuSkin;
			button.Info									= this.buttonsInfo;
			button.CheckedInfo							= this.buttonsInfo;
			button.OptionsSkin							= this.optionsSkin;
			button.InGameSkin							= this.inGameSkin;
			button.ButtonNameFont						= this.buttonNameFont;
			button.BottlesButtonClicked					+= this.OnBottlesButtonClicked;
		}
	}

	void OnEnable()
	{
	}

	void OnDisable()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}
	
	/// <summary>
	/// Draws two series inside nested GUI groups. YPos starts at 80 for the outer group and grows
	/// by the value DisplayButtonsSeries returns for the paid series. Rows already claimed are left
	/// out by GetNonBoughtButtonsById.
	/// </summary>
	private void DisplayContent(bool handleTap)
	{
		float YPos = 80.0f;
		
		GUI.BeginGroup(new Rect(0, Tools.ScaleScalar(YPos), Screen.width, Screen.height));
				
		YPos += GetComponent<MenuScreen>().DisplayButtonsSeries("Paid Rngsm",
		                                                        BottlesButton.Instance.GetNonBoughtButtonsById(new List<string>()
		                                                                                                   {
		                                                                                                   		UpgradeEverythingButtonId,
		                                                                                                   		UpgradeEverythingButtonId1,
		                                                                                                   		UpgradeEverythingButtonId2,
		                                                                                                   		UpgradeEverythingButtonId3,
		                                                                                                   		UpgradeEverythingButtonId4
																									   }),
		                                                        this.seriesInfo, handleTap);
		// Group coordinates nest, so the 80 already applied by the outer group is subtracted: if
		// the paid series returns 300, YPos becomes 380 and this group sits at the scaled 300
		// inside the outer one.
		GUI.BeginGroup(new Rect(0, Tools.ScaleScalar(YPos - 80.0f), Screen.width, Screen.height));
		YPos += GetComponent<MenuScreen>().DisplayButtonsSeries("Free Rngs", BottlesButton.Instance.GetNonBoughtButtonsById(new List<string>() { LikeOnFacebookButtonId, FollowOnTwitterButtonId, SubscribeOnYoutubeButtonId }), this.seriesInfo, handleTap);
		GUI.EndGroup();
		// Each BeginGroup needs a matching EndGroup in the same pass; these two close the inner
		// and then the outer group.
		GUI.EndGroup();
	}
		
	void OnGUI()
	{		
		GUI.skin = this.menuSkin;
		
		if (AudioController.ButtonSound(Tools.ScaleRect(this.bannerRect), string.Empty, this.customGUIStyle))
		{			
		}
			
		// Leaving the screen first clears every row's checked state, so no row stays highlighted
		// on return.
		if (AudioController.ButtonSound(Tools.ScaleRect(this.backButtonRect, true, false), "Back"))
		{
			BottlesButton.Instance.UncheckAll();
			SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.StoreMenu);
		}
	}

	/// <summary>
	/// Only SocialPromotion rows are routed by Id; InAppPurchase rows fall to default, and nothing
	/// happens for them here.
	/// </summary>
	private void OnBottlesButtonClicked(BottlesButton button)
	{
		switch (button.ButtonType)
		{
		default:
			break;
		case BottlesButtonType.SocialPromotion:
			switch (button.Id)
			{
				case ShareOnFacebookButtonId:
					ShareOnFacebook();
					break;
				case ShareOnTwitterButtonId:
					ShareOnTwitter();
					break;
				case LikeOnFacebookButtonId:
					LikeOnFacebook();
					break;
				case FollowOnTwitterButtonId:
					FollowOnTwitter();
					break;
				case SubscribeOnYoutubeButtonId:
					SubscribeOnYoutube();
					break;
				case ReviewInAppStoreButtonId:
					ReviewInAppStore();
					break;
			}
			break;
		}
	}

	private static void ShareOnFacebook()
	{
	}

	private static void ShareOnTwitter()
	{
	}

	/// <summary>
	/// Credits the reward, then records the claim both on the row and in PlayerPrefs. On the next
	/// GUI pass GetNonBoughtButtonsById drops the row, so it cannot be claimed twice from the list.
	/// </summary>
	private static void LikeOnFacebook()
	{		
		AddBottlesToTotalBottlesCount(LikeOnFacebookBottlesQuantity);
		MarkButtonAsBought(LikeOnFacebookButtonId);
	}

	private static void FollowOnTwitter()
	{
		AddBottlesToTotalBottlesCount(FollowOnTwitterBottlesQuantity);
		MarkButtonAsBought(FollowOnTwitterButtonId);
	}

	private static void SubscribeOnYoutube()
	{		
		AddBottlesToTotalBottlesCount(SubscribeOnYoutubeBottlesQuantity);
		MarkButtonAsBought(SubscribeOnYoutubeButtonId);
	}

	private static void ReviewInAppStore()
	{
		AddBottlesToTotalBottlesCount(ReviewInAppStoreBottlesQuantity);
		MarkButtonAsBought(ReviewInAppStoreButtonId);
	}

	/// <summary>
	/// Every currency credit in this class goes through this one call to StatsController.
	/// </summary>
	private static void AddBottlesToTotalBottlesCount(int addBottleCount)
	{
		StatsController.Instance.BuyBottleOnStore(addBottleCount);
	}

	/// <summary>
	/// Scans every row rather than stopping at the first match, so rows with duplicate Ids would
	/// all be marked. The key written here, Id + "IsBought" set to 1, is the one InitButtons reads
	/// back, so the claim survives a restart.
	/// </summary>
	private static void MarkButtonAsBought(string buttonId)
	{
		foreach (BottlesButton button in BottlesButton.Instance.Buttons)
		{
			if (button.Id == buttonId)
			{
				Debug.Log(button.Id);
				button.IsBought = true;
				
				PlayerPrefs.SetInt(button.Id + IsBoughtPlayerPrefsPrefix, 1);
			}
		}
	}
}
