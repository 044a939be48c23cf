/*
 * Draws the main menu as a column of four buttons that each switch the scene's UI through
 * SelectModeSceneController, with a Loading label in their place while a level loads. Start makes
 * sure the removead preference exists. Only on an iPhone player does it sign the local user in
 * through Unity's Social API and then request the scores of the leaderboard id stored in
 * LeaderboardID.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.Purchasing;

public class MainMenuController : MonoBehaviour
{	
	public GUISkin menuSkin; 
	public Vector2 buttonsSize; 
	public Vector2 buttonsPos; 
	public float buttonsPaddingY;
	/// <summary>
	/// Static, so the flag outlives this component and stays set after the first Start for the rest
	/// of the run.
	/// </summary>
	private static bool isInitialized = false;
	private static string LeaderboardID = "SanicFastLeader";
	private static string UpgradeEverythingInAppPurchaseId = "sanic.7500rings";
	private static string UpgradeEverythingInAppPurchaseId1 = "sanic.45000rings";
	private static string UpgradeEverythingInAppPurchaseId2 = "sanic.180000rings";
	private static string UpgradeEverythingInAppPurchaseId3 = "sanic.500000rings";
	private static string UpgradeEverythingInAppPurchaseId4 = "sanic.1200000rings";
	private static string UpgradeEverythingInAppPurchaseId5 = "sanic.noads";
	private static string[] InAppPurchaseIds =
	{
		UpgradeEverythingInAppPurchaseId,
		UpgradeEverythingInAppPurchaseId1,
		UpgradeEverythingInAppPurchaseId2,
		UpgradeEverythingInAppPurchaseId3,
		UpgradeEverythingInAppPurchaseId4,
		UpgradeEverythingInAppPurchaseId5,
	};
	private int removead = 0;
	public Texture2D presentsTexture;
   	public float presentsTextureWidth;

    void OnGUI() {

		GUI.skin = this.menuSkin;	
		if (!Application.isLoadingLevel)
		{
			// Each button sits buttonsPaddingY below the previous one, starting 70 above
			// buttonsPos.y: with buttonsPos.y 300 and a padding of 100, the rows land at 230, 330,
			// 430 and 530 before scaling.
			float YPos = -70.0f;

			if (AudioController.ButtonSound(Tools.ScaledRect(this.buttonsPos.x, this.buttonsPos.y + YPos, Mathf.RoundToInt(this.buttonsSize.x), Mathf.RoundToInt(this.buttonsSize.y), true, false), "Play"))
			{
				SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.LocationMenu);
			}
			
			YPos += this.buttonsPaddingY;
			
			if (AudioController.ButtonSound(Tools.ScaledRect(this.buttonsPos.x, this.buttonsPos.y + YPos, Mathf.RoundToInt(this.buttonsSize.x), Mathf.RoundToInt(this.buttonsSize.y), true, false), "Options"))
			{
				SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.OptionsMenu);
			}
			
			YPos += this.buttonsPaddingY;
			
			if (AudioController.ButtonSound(Tools.ScaledRect(this.buttonsPos.x, this.buttonsPos.y + YPos, Mathf.RoundToInt(this.buttonsSize.x), Mathf.RoundToInt(this.buttonsSize.y), true, false), "Stats"))
			{
				SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.StatsMenu);
			}
			
			YPos += this.buttonsPaddingY;
			
			if (AudioController.ButtonSound(Tools.ScaledRect(this.buttonsPos.x, this.buttonsPos.y + YPos, Mathf.RoundToInt(this.buttonsSize.x), Mathf.RoundToInt(this.buttonsSize.y), true, false), "Upgrades/SWAG"))
			{				
				SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.StoreMenu);
			}
			
			YPos += this.buttonsPaddingY;
		}
		
		else
		{
			GUIStyle style = new GUIStyle()
			             {
				alignment = TextAnchor.MiddleCenter,               
       		 };
			// GUI.color tints what is drawn after it, so the white text color set below is drawn
			// green.
			GUI.color = Color.green;
			style.normal.textColor = new Color(1, 1, 1);
			GUI.Label(Tools.ScaledRect(0, 0, 200, 50, true, true), "Loading...", style);

		}
	}

	void Start()
	{
		// Writes 0 only when the key is absent, so a stored value is never overwritten here.
		if (!PlayerPrefs.HasKey("removead"))
		
		{
			PlayerPrefs.SetInt("removead",0);
		}

		if (StatsController.Instance.IsGameUpgradedToProVersion)
		{
		}
		if (!isInitialized)
		{
			isInitialized = true;
		}
		
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			this.authenticationUser();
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
	
	private void authenticationUser()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// Authenticate reports its outcome through the callback; the leaderboard is requested
			// only after a successful sign-in.
			Social.localUser.Authenticate(success =>
		                              	{
				if (success)
				{
					Debug.Log("Authentication successful");
					string userInfo = "Username: " + Social.localUser.userName +
									"\nUser ID: " +
	                      			Social.localUser.id +
	                      			"\nIsUnderage: " +
	                      			Social.localUser.underage;
					Debug.Log(userInfo);
	                      			
	                      			Loadleaderboard();
				}
				else
					Debug.Log("Authentication failed");
			});
		}
	}

	private static void Loadleaderboard ()
	{
		// LoadScores hands its result array to the callback, which forwards it to
		// ProcessLoadedScores; that method only logs.
		Social.LoadScores(LeaderboardID, success => { ProcessLoadedScores(success); });
	}

	 static void ProcessLoadedScores(IScore[] scores)
	{
		Debug.Log("load scores");
	}

	private void ShowLeaderboard()
	{
		Social.CreateLeaderboard().id = "SanicFastLeader";
		Social.ShowLeaderboardUI();
	}
	
	private void ShowAchievements()
	{
		Social.ShowAchievementsUI();
	}
}
