/*
 * Runs the game session as a scene-wide singleton. Awake publishes Instance and reads the saved
 * mode. Start lays out the HUD, loads shared assets from the property singletons and calls
 * Restart, which resets the pool, player, obstacles, buildings, terrain and stats and spawns the
 * chosen character. Each Update sets the time scale from the static pause flag, advances the
 * resume countdown, and refreshes the HUD text and the speed-bar button. Game over reports the
 * score, schedules the death screen and paces interstitial ads; Resume unpauses only after a
 * three-second countdown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.UI;
using System;

public class GameController : MonoBehaviour
{
		static int levelMaintain = 1;
		/// <summary>
		/// Static, so it survives restarts; Restart reloads it from the "Tutorial" preference,
		/// which counts as true when unset.
		/// </summary>
		public static bool IsTutorial = true;

		/// <summary>
		/// Applied to Time.timeScale in each Update while the game is not paused; pausing forces 0
		/// and this value comes back afterwards.
		/// </summary>
		public float timeScale;
		public GUIText scoreText;
		public GUIText multiplierText;
		public GUIText bottlesText;
        public GUITexture BarFore;
        public GUITexture ForBar;
        public GUITexture BarBack;
        public GUITexture Background;
		public Text scoreTextUI;
		public Text multiplierTextUI;
		public Text ringTextUI;
		public Slider ManaBarUI;
        public Button activateSpeedButton;
    	/// <summary>
    	/// Set in Awake; the static members below reach other controllers through it, so they need
    	/// this component in the scene.
    	/// </summary>
    	public static GameController Instance;

	public AudioClip sceneMusicNormal;
  	public AudioClip sceneMusicSurvival;

	public Material normalSkybox;
	public Material survivalSkybox;

	/// <summary>
	/// Makes the full-bar reaction in Update run once per fill rather than every frame.
	/// </summary>
	private bool barIsNowFullOnce;

	public GUITexture countdownTexture;
	/// <summary>
	/// Wall-clock moment Resume was called; CountDown measures elapsed real seconds from it.
	/// </summary>
	private DateTime startTime;
	private TimeSpan deltaTime;
	/// <summary>
	/// True from Resume until CountDown finishes, while the game is still paused.
	/// </summary>
	private bool isResuming;

	private string chartBoostAppId = "YOUR_CHARTBOOST_APP_ID";
	private string chartBoostAppSignature = "YOUR_CHARTBOOST_APP_SIGNATURE";

    void Awake ()
    {
			Instance = this;
       // Reading the mode here as well as in Restart sets Mode before any Start method runs; a
       // missing preference gives Normal (0).
       Mode = (GameMode)PlayerPrefs.GetInt ("GameMode", (int)GameMode.Normal);
    }

		void Start ()
		{
      // A stored "removead" of 1 gives the HUD texts and bars zero offsets; any other value,
      // including an unset key, offsets them by 90 pixels on the y axis.
      if(PlayerPrefs.GetInt("removead") == 1)
      {
        Debug.Log("ES PRO");
        UIController.Instance.powerUpIconRect.y = 0.95f;
				Vector2 none = new Vector2(0, 0);
				scoreText.pixelOffset = none;
				multiplierText.pixelOffset = none;
				bottlesText.pixelOffset = none;

				Rect pixelInset = new Rect(0,0,0,0);
				BarFore.pixelInset = pixelInset;
				ForBar.pixelInset = pixelInset;
				BarBack.pixelInset = pixelInset;
				Background.pixelInset = pixelInset;
      }
      else{
        Debug.Log("NOOO ESSES PRO");
        UIController.Instance.powerUpIconRect.y = 0.81f;
				Vector2 yOffset = new Vector2(0, 90);
				scoreText.pixelOffset = yOffset;
				multiplierText.pixelOffset = yOffset;
				bottlesText.pixelOffset = yOffset;

				Rect insetOffset = new Rect(0, 90, 0, 0);
				BarFore.pixelInset = insetOffset;
				ForBar.pixelInset = insetOffset;
				BarBack.pixelInset = insetOffset;
				Background.pixelInset = insetOffset;
			}
        UIController.Instance.powerUpIconRect.y = 0.95f;


				scoreText.material.color = Color.white;
				multiplierText.material.color = Color.white;
				bottlesText.material.color = Color.black;


        // Scene assets come from the property singletons, which must have assigned their Instance
        // in Awake before this Start.
        sceneMusicNormal = SoundsProperties.Instance.sceneMusicNormal;
        sceneMusicSurvival = SoundsProperties.Instance.sceneMusicSurvival;
		
				AudioController.Instance.ButtonsSound = SoundsProperties.Instance.buttonsSound;

        TheFatDragonAnimation = CharactersProperties.Instance.TheFatDragonAnimation;
				HoverBoardAnimation = CharactersProperties.Instance.HoverBoardAnimation;
				StolenCapeAnimation = CharactersProperties.Instance.StolenCapeAnimation;
				UFOFromPlutoAnimation = CharactersProperties.Instance.UFOFromPlutoAnimation;
				RoosterAnimation = CharactersProperties.Instance.RoosterAnimation;

        normalSkybox = SkyboxesProperties.Instance.normalSkybox;

        // The survival skybox keeps its inspector value when the property holder has none.
        if(SkyboxesProperties.Instance.survivalSkybox != null)
        {
           survivalSkybox = SkyboxesProperties.Instance.survivalSkybox;
        }

		ManaBarUI.value = 0.0f;
		// Restart performs the full round setup; Reset(1) reuses it for replays.
		Restart ();
		}
		
		public void Restart ()
		{
       IsTutorial = PlayerPrefs.GetInt("Tutorial", 1) == 1;
       Mode = (GameMode)PlayerPrefs.GetInt ("GameMode", (int)GameMode.Normal);

			
        StartTime = Time.time;

        // Integer Random.Range excludes its upper bound, so any index from 0 to Length-1 can be
        // picked. With "sanicType" set to "doll", the track at index 15 plays instead, so BgmArray
        // needs at least 16 entries.
        if (PlayerPrefs.GetString ("sanicType") != "doll") {
            sceneMusicNormal = SoundsProperties.Instance.BgmArray [UnityEngine.Random.Range (0, SoundsProperties.Instance.BgmArray.Length)];
            // Survival mode ignores the random pick and plays sceneMusicSurvival.
            AudioController.PlayMusic (Mode == GameMode.Normal ? sceneMusicNormal : sceneMusicSurvival);
            Debug.Log (sceneMusicNormal);
        } else {
            AudioController.PlayMusic (SoundsProperties.Instance.BgmArray [15]);
        }

		
		// A camera preference of 1 means first person; any other value, including unset, means
		// third person.
		bool isFirstPerson = PlayerPrefs.GetInt ("Camera", 0) == 1;
		PersonController.PersonView = isFirstPerson ? PersonController.ViewType.FirstPerson : PersonController.ViewType.ThirdPerson;

			UIController.Instance.SetUiType (UIController.UIType.InGame);
				
			RenderSettings.skybox = Mode == GameMode.Normal ? normalSkybox : survivalSkybox;
			// Every SurvivalObject in the scene retextures itself for the current mode.
			foreach (SurvivalObject survivalObject in FindObjectsOfType<SurvivalObject>()) survivalObject.SetTexture(Mode);
				
			ObjectsPool.Instance.Restart ();
			
			PersonController.Instance.gameObject.SetActiveRecursively(true);
			PersonController.Instance.Restart ();
			
			ObstaclesController.Instance.Restart ();
			BuildingsController.Instance.Restart ();
			TerrainController.Instance.Restart ();
			
			StatsController.Instance.ResetCurrentGameStats ();
			AchievementsController.ResetAchievementsInGameCounter ();
            // Captured before the character swap below, which is called with fromWormhole true and
            // so puts the camera back at this position.
            savePersonCameraPosition = PersonController.Instance.personCamera.transform.localPosition;
		
            string vehicleString = string.Empty;

            Debug.Log("what the fuck is this piece of shit");
            // Only these four vehicles spawn a character here; any other value keeps the current
            // character and leaves vehicleString empty.
            switch (PersonController.Vehicle)
            {
				case PersonController.PlayerVehicle.TheFatDragon:
                    ChangeCharacterOnScene(TheFatDragonAnimation, true, null);
					vehicleString = "TheFatDragon";
					break;
				case PersonController.PlayerVehicle.HoverBoard:
					ChangeCharacterOnScene(HoverBoardAnimation, true, null);
                    vehicleString = "HoverBoard";
					break;
				case PersonController.PlayerVehicle.StolenCape:
					ChangeCharacterOnScene(StolenCapeAnimation, true, null);
                    vehicleString = "StolenCape";
					break;
				case PersonController.PlayerVehicle.UFOFromPluto:
					ChangeCharacterOnScene(UFOFromPlutoAnimation, true, null);
                    vehicleString = "UFOFromPluto";
					break;
			}

            Dictionary<string, string> stats = new Dictionary<string, string>()
            {
                { "GameMode", Mode == GameMode.Normal ? "Normal" : "Survival" },
                { "IsTutorial", IsTutorial ? "Yes" : "No" },
                { "PersonView", PersonController.PersonView == PersonController.ViewType.FirstPerson ? "FirstPerson" : "ThirdPerson" },
                { "Vehicle", vehicleString }
            };

			ManaBarUI.value = 0.0f;
			// Hides the speed particles under the following camera; the child is found by name, so
			// renaming it makes Find return null.
			PersonController.Instance.followingCamera.transform.Find("SanicSpeed_Particles").gameObject.SetActive(false);
			
		}
		public enum GameMode
		{
			Survival = 1,
			Normal = 0
		}

		public static float StartTime { get; private set; }
		public GameMode Mode { get; private set; }
		/// <summary>
		/// Returns the camera for the current view type, and null only for an unknown view value.
		/// </summary>
		public static Camera ActiveCamera
		{
			get
			{
				switch (PersonController.PersonView)
				{
				case PersonController.ViewType.FirstPerson:
					return PersonController.Instance.personCamera;
				case PersonController.ViewType.ThirdPerson:
					return PersonController.Instance.followingCamera;
				default:
				  return null;
				}
			}
		}
		
		void Update ()
		{
			              
	    	// Runs before the time scale is set, so a countdown that has just ended takes effect
	    	// in the same frame.
	    	CountDown();

          
		
			// A time scale of 0 halts physics and scaled time; Time.time and WaitForSeconds stop
			// with it.
			Time.timeScale = IsPaused ? 0.0f : timeScale;
			
			// Q pauses the editor through Debug.Break for inspection.
			if (Input.GetKeyDown (KeyCode.Q))
				Debug.Break ();
			
			// N0 adds group separators with no decimals: a score of 12345 shows as "12,345" under
			// an English culture, and a multiplier of 3 as "3x".
			scoreText.text = string.Format("{0:N0}", StatsController.Instance.Score);
			scoreTextUI.text = string.Format("{0:N0}", StatsController.Instance.Score);
			multiplierText.text = string.Format("{0:N0}x", StatsController.Instance.Multiplier);
			multiplierTextUI.text = string.Format("{0:N0}x", StatsController.Instance.Multiplier);
			bottlesText.text = string.Format("{0}", StatsController.Instance.BottlesCount);
			ringTextUI.text = string.Format("{0}", StatsController.Instance.BottlesCount);
		
			
			// In Normal mode this flag is set again every frame.
			if (Mode == GameMode.Normal)
			{
				PersonController.Instance.AlcoConsumptionZero = true;
			}

		// On the first frame the bar is full, a looping yellow ping-pong tween starts on the fill
		// child and the speed button appears. Below full, every frame hides the button, cancels
		// that tween and copies the fill rect's own colour onto the child, so no tint is left
		// behind.
		if (ManaBarUI.value >= 1f) {
            if (barIsNowFullOnce == false)
            {
                LeanTween.color
                (Instance.ManaBarUI.fillRect.GetChild (0).GetComponent<RectTransform> (), Color.yellow, 1f).setLoopPingPong ();
                activateSpeedButton.gameObject.SetActive(true);
                barIsNowFullOnce = true;
            }
		} else {
            activateSpeedButton.gameObject.SetActive(false);
            barIsNowFullOnce = false;
            LeanTween.cancel (Instance.ManaBarUI.fillRect.GetChild (0).GetComponent<RectTransform> ());
            Instance.ManaBarUI.fillRect.GetChild (0).GetComponent<Image> ().color = Instance.ManaBarUI.fillRect.GetComponent<Image> ().color;
        }
		}

		void OnGUI ()
		{
		}
		
	public GameObject TheFatDragonAnimation;
	public GameObject HoverBoardAnimation;
	public GameObject StolenCapeAnimation;
	public GameObject UFOFromPlutoAnimation;
	public GameObject RoosterAnimation;
	
    private GameObject currentCharacter;
    /// <summary>
    /// The prefab last passed with fromWormhole true.
    /// </summary>
    [HideInInspector] public GameObject saveCharacterString;

    /// <summary>
    /// Local camera position restored when a character is swapped with fromWormhole true.
    /// </summary>
    private Vector3 savePersonCameraPosition = Vector3.zero;

    /// <summary>
    /// Passes the same prefab twice, so the three-argument overload instantiates it through its
    /// non-null character branch.
    /// </summary>
    public void ChangeCharacterOnScene(GameObject person, bool fromWormhole)
    {
        ChangeCharacterOnScene(person, fromWormhole, person);
    }
    
    /// <summary>
    /// Replaces the current character model under the holder. With fromWormhole true, the prefab is
    /// remembered and the camera returns to the saved position. Otherwise the camera position is
    /// saved first and, in fly mode, moved relative to the person: a person at local y 5 and z 10
    /// puts the camera at (0, 3.2, 6.2).
    /// </summary>
    public void ChangeCharacterOnScene(GameObject stringPerson, bool fromWormhole, GameObject character = null)
    {
        if (fromWormhole)
        {
            saveCharacterString = stringPerson;
        }
        else
        {
            savePersonCameraPosition = PersonController.Instance.personCamera.transform.localPosition;
        }


        Destroy(this.currentCharacter);
        currentCharacter = null;

        if (character == null)
        {
            currentCharacter = Instantiate(stringPerson, stringPerson.transform.position, stringPerson.transform.rotation);
        }else
        {
            Debug.Log("AAAHAHAHAHAHAHPOR QUEEE!!!!");
            currentCharacter = Instantiate(character, character.transform.position, character.transform.rotation);
        }

        if (currentCharacter == null)
            Debug.LogError("Error: can't instatiate character prefab");

        // Parenting first and then resetting local position, scale and rotation below seats the
        // model exactly at the holder's origin.
        currentCharacter.transform.parent = PersonController.Instance.Character.Find(UNITYTAG_CharacterHolder);
        // The new model's Character component supplies the spin ball and body references that the
        // person controller uses.
        PersonController.Instance.SpinBall_Sanic = currentCharacter.GetComponent<Character>().spinBall;
        PersonController.Instance.meshBody = currentCharacter.GetComponent<Character>().bodySanic;


        if (!fromWormhole)
        {
            if (PersonController.Instance.IsFlyMode)
            {
                PersonController.Instance.personCamera.transform.localPosition = new Vector3(0, PersonController.Instance.Person.localPosition.y - 1.8F, PersonController.Instance.Person.localPosition.z - 3.8F);
            }
        }
        else
        {
            PersonController.Instance.personCamera.transform.localPosition = savePersonCameraPosition;
        }

        currentCharacter.transform.localPosition = Vector3.zero;
        currentCharacter.transform.localScale = Vector3.one;
        currentCharacter.transform.localRotation = Quaternion.identity;
    }
    
	/// <summary>
	/// Always unpauses first. A level of 0 reloads scene index 0, 1 restarts the round in place,
	/// and any other value only unpauses.
	/// </summary>
	public void Reset (int level)
		{
			Unpause ();
			if (level == 0) {
				Application.LoadLevel (level);
			} else if (level == 1) {
				Restart ();
			}
		}
		
		public static void DeathScreen (float time)
		{
			// Static entry point; the coroutine runs on the singleton.
			Instance.StartCoroutine (Instance.DeathScreenAfterTime (time));
		}
		 
		private IEnumerator DeathScreenAfterTime (float time)
		{
			// WaitForSeconds counts scaled time, so the delay stalls while the time scale is 0.
			yield return new WaitForSeconds (time);
			Pause ();
			UIController.Instance.SetUiType (UIController.UIType.DeathScreen);
		}
	
		static bool IsGameCenterAvailable {
				get {
						if (Application.platform != RuntimePlatform.IPhonePlayer)
								return false;
						return false;
				}
		}
		
		public void GameOver ()
		{
        // The score goes to the "SanicFastLeader" leaderboard only on iPhone.
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            ReportScore (StatsController.Instance.Score, "SanicFastLeader");
        }

			PowerUp.UnattachPowerUps (PersonController.Instance.gameObject);
			
			StatsController.Instance.ReportGameOver ();
		
			// The death screen appears after three seconds of scaled time and pauses the game.
			DeathScreen (3.0f);

      if (!StatsController.Instance.IsGameUpgradedToProVersion)
        {
          // An interstitial shows only when the counter is even, and the counter then increments,
          // so consecutive game overs alternate: at 0 the ad shows, at 1 it does not, at 2 it
          // shows again.
          if (Ads.Instance.adsRestricter % 2 == 0)
          {
            Ads.Instance.showApplovin();
          }
          Ads.Instance.adsRestricter++;
        }
		}
		
public static bool IsPaused { get; private set; }
	
public static void Pause ()
{
    // Repeated calls return early, so the pause screen is set only once per pause.
    if (IsPaused) return;

    IsPaused = true;
    UIController.Instance.SetUiType (UIController.UIType.Pause);
}

/// <summary>
/// Only clears the flag; the UI type is left to the caller, and Update restores the time scale on
/// the next frame.
/// </summary>
private static void Unpause ()
	{
			if (!IsPaused) {
					return;
			}
			
			IsPaused = false;
	}


public void CountDown ()
	{
		if (isResuming == true)
		{
			// Real time is needed because the game is still paused here, and scaled time does not
			// advance.
			var deltaTime = DateTime.Now - startTime;
			
			if (deltaTime.TotalSeconds > 3)
			{
				Unpause();
				countdownTexture.GetComponent<GUITexture>().enabled = false;
				
				isResuming = false;
			}
			else
			{
				// The texture name ends with the seconds left, rounded down from 4 minus elapsed
				// time: 0.5 s loads "resume_timer_13" and 2.9 s loads "resume_timer_11". A missing
				// resource leaves the texture null.
				countdownTexture.texture = Resources.Load(string.Format("resume_timer_1{0}", Mathf.FloorToInt(4f - (float)deltaTime.TotalSeconds))) as Texture2D;
			}
		}
	}
	
	/// <summary>
	/// Shows the in-game UI and the countdown at once but leaves IsPaused set; CountDown unpauses
	/// after three seconds.
	/// </summary>
	public static void Resume ()
	{
		Instance.startTime = DateTime.Now;
		Instance.countdownTexture.GetComponent<GUITexture>().enabled = true;
		Instance.isResuming = true;
		UIController.Instance.SetUiType(UIController.UIType.InGame);
	}

	public static bool IsSurvival
	{
		// Reads the singleton's Mode, so Instance must already be assigned.
		get { return Instance.Mode == GameMode.Survival; }
	}

	private static void ReportScore (long score, string leaderboardID)
	{
		Debug.Log("Reporting score " + score + " on leaderboard " + leaderboardID);
		// The callback reports success asynchronously, and the result is only logged.
		Social.ReportScore(score, leaderboardID, success =>
		{
			Debug.Log(success ? "Reported score successfully" : "Failed to report score");
		});
	}

    /// <summary>
    /// Name of the child under PersonController.Instance.Character that new character models are
    /// parented to.
    /// </summary>
    private const string UNITYTAG_CharacterHolder = "Holder";
}
