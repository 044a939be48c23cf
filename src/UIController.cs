/*
 * Runs the in-game HUD plus the death and pause screens with Unity's immediate-mode GUI, and keeps
 * one of three menu transforms active according to CurrentType. Awake publishes the singleton,
 * hooks pause drawing into the pause menu's MenuScreen event and hides all menus, so SetUiType
 * must be called to show one. Each frame, Update refreshes the alcohol bar from the player's
 * PowerUp or, in survival mode, from the player's Alcohol value. OnGUI draws the screen for the
 * current type. Buttons lead to GameController pause, resume and reset calls and to
 * PersonController view switching, with pause-menu resets confirmed through yes/no dialogs.
 */
using System;
using UnityEngine;

#region UIController
public class UIController : MonoBehaviour
{
    #region Consts

    #endregion

    #region Static Properties

    /// <summary>
    /// Assigned in Awake, so the last UIController to wake is the one referenced.
    /// </summary>
    public static UIController Instance;

    #endregion

    #region Properties

    /// <summary>
    /// Because it starts as InGame, the first SetUiType call hides the in-game menu before showing
    /// the requested one.
    /// </summary>
    public UIType CurrentType { get; private set; } //default value for CurrentType is 0

    #region Skins Vars

    public GUISkin inGameSkin;
    public GUISkin menuSkin;

    //camera button in inGame scene
    public Texture2D cameraButton;
    /// <summary>
    /// Passed through Tools.ScaleRect before drawing, unlike the fixed-pixel pause and next-song
    /// buttons.
    /// </summary>
    public Rect cameraButtonRect = new Rect(1004, 10, 50, 50);

    //pause button in inGame scene
    public Texture2D pauseButton;

    public Texture2D nextButton;



    //we use GUI instead GUILayout to have more controll on the position and size of buttons.

    public Texture2D goldenStaffIcon;
    public Texture2D wormholeIcon;
    public Texture2D wineBoosterIcon;
    public Texture2D tigerClawIcon;
    public Texture2D bottleIcon;
    /// <summary>
    /// Shared by all four power-up icons; only one is drawn at a time.
    /// </summary>
    public Rect powerUpIconRect = new Rect(895, 10, 70, 70);

    /// <summary>
    /// Drawn instead of a power-up icon in survival mode.
    /// </summary>
    public Rect bottleIconRect = new Rect(780, 10, 150, 50);

    #endregion

    #region Gui Consts

    private Rect pauseButtonRect;

    #endregion

    #region Minigame vars

    [Serializable]
    public class ProgressBar
    {
        public Vector3 position;
        public float width;

        public GUITexture background;
        public GUITexture foreground;

        private float progress;

        public float Progress
        {
            get { return progress; }
            // Example: width 10 and progress 0.3 put the foreground center at position.x + 1.5 - 5
            // = position.x - 3.5 with width 3, spanning -5 to -2 relative to position.x. Values
            // outside 0 to 1 are not clamped.
            set
            {
                progress = value;

                background.transform.localScale = new Vector3(width,
                                                              background.transform.localScale.y,
                                                              background.transform.localScale.z);

                foreground.transform.localPosition = new Vector3(position.x,
                                                                 position.y,
                                                                 position.z + 1); //higher z will make it draw in front

                foreground.transform.localPosition = new Vector3(
                    position.x + (((width * progress) / 2) - (width / 2)),
                    position.y,
                    position.z + 1); //higher z will make it draw in front

                foreground.transform.localScale = new Vector3(width * progress,
                                                              foreground.transform.localScale.y,
                                                              foreground.transform.localScale.z);
            }
        }

        public void Show()
        {
            background.enabled = true;
            foreground.enabled = true;
        }

        public void Hide()
        {
            background.enabled = false;
            foreground.enabled = false;
        }
    }

    /// <summary>
    /// Driven by UpdateAlcoholBar every frame; Start sets it to 0.
    /// </summary>
    public ProgressBar alcoholBar;

    #endregion

    #region Death Screen vars

    public Transform inGameMenu;
    public Transform pausedMenu;
    public Transform deathScreenMenu;

    #region Pause Screen vars

    /// <summary>
    /// The left column holds right-aligned labels and the right column left-aligned values; rows
    /// step down by pauseMenuTextPadding.
    /// </summary>
    public Rect pauseMenuRightTextRect = new Rect(620, 175, 350, 30);

    public Rect pauseMenuLeftTextRect = new Rect(280, 175, 330, 30);

    public float pauseMenuTextPadding = 43;
    #endregion

    #region DeaT Screen vars
    public Rect deathScreenTextRect = new Rect(50, 130, 924, 70);

    public Font deathScreenTextFont;

    public Font Rightfont;

    public Rect deathScreenScoreRect = new Rect(50, 170, 924, 110);

    public Font deathScreenScoreFont;

    public Rect deathScreenRightTextRect = new Rect(620, 175, 350, 30);

    public Rect deathScreenLeftTextRect = new Rect(280, 175, 330, 30);

    public float deathScreenTextPadding = 43;

    #endregion
    #region Death \ Pause menus vars

    /// <summary>
    /// Vertical step between stacked buttons, added to pauseButtonsPos.y on both the pause and
    /// death screens.
    /// </summary>
    public float buttonsPaddingY=110f;

    public Vector2 buttonsSize = new Vector2(127f, 98f);

    /// <summary>
    /// Top-left corner of the first button on both screens; the death screen adds 15 to y.
    /// </summary>
    public Vector2 pauseButtonsPos = new Vector2(88f, 150f);

    public Rect deathScreenTwitterRect = new Rect(426, 430, 82, 82);

    public Rect deathScreenFacebookRect = new Rect(530, 430, 82, 82);

    public Texture2D deathScreenTwitterButton;
    public Texture2D deathScreenFacebookButton;
    #endregion

    #endregion
    #endregion

    #region Singleton

    #region Methods
    /// <summary>
    /// Maps a UIType to its menu transform; None and any unlisted value give null.
    /// </summary>
    private Transform GetMenu(UIType type)
    {
        switch (type)
        {
            case UIType.InGame: return inGameMenu;
            case UIType.Pause: return pausedMenu;
            case UIType.DeathScreen: return deathScreenMenu;
        }
        return null;
    }
    private void SetMenuVisibility(UIType type, bool visible)
    {
        var gObj = GetMenu(type).gameObject;
        if (gObj != null)
            gObj.SetActiveRecursively(visible);
    }
    private void HideMenu(UIType type)
    {
        SetMenuVisibility(type, false);
    }
    private void ShowMenu(UIType type)
    {
        SetMenuVisibility(type, true);
    }

    /// <summary>
    /// Hides before showing, so passing the current type leaves that menu shown; CurrentType is
    /// updated last.
    /// </summary>
    public void SetUiType(UIType type)
    {
        HideMenu(CurrentType);
        ShowMenu(type);
        CurrentType = type;
    }

    /// <summary>
    /// Pause drawing is wired here to MenuScreen's OnNonScrollViewGUI, which is why OnGUI draws
    /// nothing itself for Pause.
    /// </summary>
    private void Awake()
    {
        Instance = this;

        pausedMenu.GetComponent<MenuScreen>().OnNonScrollViewGUI += DrawPauseMenu;

        // All three menus start hidden regardless of CurrentType.
        HideMenu(UIType.InGame);
        HideMenu(UIType.Pause);
        HideMenu(UIType.DeathScreen);
    }
    private void Start()
    {
        // Draws the bar empty before the first Update.
        alcoholBar.Progress = 0;
    }
    private void OnEnable()
    {
    }
    private void OnDisable()
    {
    }
    #endregion

    #region Singleton

    #endregion

    #endregion

    #region Methods

    #region Alcohol Bar Methods

    /// <summary>
    /// None is 10 rather than following DeathScreen, and GetMenu has no case for it.
    /// </summary>
    public enum UIType
    {
        InGame,
        Pause,
        DeathScreen,
        None=10
    }

    private void Update()
    {
        UpdateAlcoholBar();
    }

    private void UpdateAlcoholBar()
    {
        if (!GameController.IsSurvival)
        {
            // GetComponent returns the first PowerUp on the player; the bar shows the time left,
            // so Progress 0.3 gives 0.7, and it hides when there is no power-up.
            var powerUp = PersonController.Instance.GetComponent<PowerUp>();
            if (powerUp != null)
            {
                alcoholBar.Show();
                alcoholBar.Progress = 1 - powerUp.Progress;
            }
            else
                alcoholBar.Hide();
        }
        else
        {
            // Survival mode shows Alcohol / 100 (45 gives 0.45) without calling Show or Hide.
            alcoholBar.Progress = PersonController.Instance.Alcohol / 100f;
        }
    }

    private void OnGUI()
    {
        // Unity can call OnGUI several times per frame, once per GUI event; None draws nothing.
        switch (CurrentType)
        {
            case UIType.InGame:
                DrawInGameMenu();
                break;
                case UIType.Pause:
                break;
            case UIType.DeathScreen:
                DrawDeathScreenMenu();
                break;
        }
    }

    private void DrawDeathScreenMenu()
    {
        // menuSkin is used for the buttons and labels, then inGameSkin is restored at the end
        // before the social buttons.
        GUI.skin = menuSkin;

        float y = 15;
        GUI.backgroundColor = Color.white;
        // Reset(1) here and Reset(0) below match the pause menu's New Game and Main Menu actions.
        if (AudioController.ButtonSound(Tools.ScaledRect(pauseButtonsPos.x, pauseButtonsPos.y + y, buttonsSize.x, buttonsSize.y, true),"Play again"))
        {
            GameController.Instance.Reset(1);
        }

        y += buttonsPaddingY;
        GUI.backgroundColor = Color.white;
        if (AudioController.ButtonSound(Tools.ScaledRect(pauseButtonsPos.x, pauseButtonsPos.y + y, buttonsSize.x, buttonsSize.y, true),"Main Menu"))
        {
            GameController.Instance.Reset(0);
        }
        var style = new GUIStyle();
        style.font = deathScreenTextFont;
        style.alignment = TextAnchor.MiddleCenter;
        style.normal.textColor = Color.green;
        GUI.Label(Tools.ScaleRect(deathScreenTextRect, true), string.Format("You can do much better!"), style);

        var scoreStyle = new GUIStyle();
        scoreStyle.font = deathScreenScoreFont;
        scoreStyle.alignment = TextAnchor.MiddleCenter;
        scoreStyle.normal.textColor = Color.green;
        // {0:N0} prints the score with group separators and no decimals, e.g. 12345 as 12,345
        // under an English culture.
        GUI.Label(Tools.ScaleRect(deathScreenScoreRect, true), string.Format("{0:N0}", StatsController.Instance.Score), scoreStyle);

        var leftStyle = new GUIStyle();
        leftStyle.font = menuSkin.font;
        leftStyle.alignment = TextAnchor.MiddleRight;
        leftStyle.normal.textColor = Color.white;

        var rightStyle = new GUIStyle();
        rightStyle.font = Rightfont;
        rightStyle.alignment = TextAnchor.MiddleLeft;
        rightStyle.normal.textColor = new Color(0, 1, 1);
        // Rows restart at y = 0 and step by deathScreenTextPadding: 0, 43 and 86 with the default
        // padding.
        y = 0;

            GUI.Label(Tools.ScaledRect(deathScreenLeftTextRect.x, deathScreenLeftTextRect.y + y,
                        deathScreenLeftTextRect.width, deathScreenLeftTextRect.height, true), string.Format("{0}", "Distance:"), leftStyle);
            GUI.Label(Tools.ScaledRect(deathScreenRightTextRect.x, deathScreenRightTextRect.y + y,
                    deathScreenRightTextRect.width, deathScreenRightTextRect.height, true), string.Format("{0} m", StatsController.Instance.Distance), rightStyle);

        y += deathScreenTextPadding;
            GUI.Label(Tools.ScaledRect(deathScreenLeftTextRect.x, deathScreenLeftTextRect.y + y,
                        deathScreenLeftTextRect.width, deathScreenLeftTextRect.height, true), string.Format("{0}", "Rigns:"), leftStyle);
            GUI.Label(Tools.ScaledRect(deathScreenRightTextRect.x, deathScreenRightTextRect.y + y,
                    deathScreenRightTextRect.width, deathScreenRightTextRect.height, true), string.Format("{0}", StatsController.Instance.BottlesCount), rightStyle);

        y += deathScreenTextPadding;
            GUI.Label(Tools.ScaledRect(deathScreenLeftTextRect.x, deathScreenLeftTextRect.y + y,
                        deathScreenLeftTextRect.width, deathScreenLeftTextRect.height, true), string.Format("{0}", "Multiplier:"), leftStyle);
            GUI.Label(Tools.ScaledRect(deathScreenRightTextRect.x, deathScreenRightTextRect.y + y,
                    deathScreenRightTextRect.width, deathScreenRightTextRect.height, true), string.Format("{0} x", StatsController.Instance.Multiplier), rightStyle);


        GUI.skin = inGameSkin;

        DrawSocialButtons();
    }

    private void DrawSocialButtons()
    {
    }

    /// <summary>
    /// handleTap gates every action, and ButtonSound comes first in each &amp;&amp; so the button
    /// is drawn even when taps are ignored. When handleTap is false, the pressed text color is
    /// white instead of dark red.
    /// </summary>
    private void DrawPauseMenu(bool handleTap )
    {
        GUI.skin = menuSkin;

        var buttonStyle = new GUIStyle(GUI.skin.button);
        buttonStyle.active.textColor = !handleTap? Color.white:new Color(.2f, 0, 0);

        float y = 0;

            if(AudioController.ButtonSound(Tools.ScaledRect(pauseButtonsPos.x, pauseButtonsPos.y + y, buttonsSize.x, buttonsSize.y, true),"Resume", buttonStyle)
                &&handleTap
            )
                GameController.Resume();


        y += buttonsPaddingY;
        if(AudioController.ButtonSound(Tools.ScaledRect(pauseButtonsPos.x, pauseButtonsPos.y + y, buttonsSize.x, buttonsSize.y, true),"New Game", buttonStyle)
                && handleTap
            )
            pausedMenu.GetComponent<MenuScreen>().ShowDialog("Wise Decision?", "Are you sure you want to start a new game?\nYour progress would be lost.", MenuScreen.DialogInfo.DialogButtonsType.YesNo, 
                delegate { 
                    GameController.Instance.Reset(1);
                }
            );



        y += buttonsPaddingY;
        if(AudioController.ButtonSound(Tools.ScaledRect(pauseButtonsPos.x, pauseButtonsPos.y + y, buttonsSize.x, buttonsSize.y, true),"Main Menu", buttonStyle)
                && handleTap
            )
            pausedMenu.GetComponent<MenuScreen>().ShowDialog("Wise Decision?", "Are you sure you want to return to menu?\nYour progress would be lost.", MenuScreen.DialogInfo.DialogButtonsType.YesNo, 
                delegate { 
                    GameController.Instance.Reset(0);
                }
            );

        var leftStyle = new GUIStyle()
        {
            font = menuSkin.font,
            alignment = TextAnchor.MiddleRight,
            normal = { textColor = new Color(1, 1, 1) }
        };
        // Loaded through Resources.Load on every draw; a missing or non-Font asset makes the
        // as-cast give null.
        var rightStyle = new GUIStyle()
        {
            font = Resources.Load("Mido-score") as Font,
            alignment = TextAnchor.MiddleLeft,
            normal = { textColor = new Color(0, 1, 1) }
        };

        // Four rows (score, distance, count, multiplier), each one pauseMenuTextPadding lower than
        // the last.
        y = 0;
        GUI.Label(Tools.ScaledRect(pauseMenuLeftTextRect.x, pauseMenuLeftTextRect.y + y,
                    pauseMenuLeftTextRect.width, pauseMenuLeftTextRect.height, true), string.Format("{0}", "Score:"), leftStyle);
        GUI.Label(Tools.ScaledRect(pauseMenuRightTextRect.x, pauseMenuRightTextRect.y + y,
                pauseMenuRightTextRect.width, pauseMenuRightTextRect.height, true), string.Format("{0:N0}", StatsController.Instance.Score), rightStyle);

        y += pauseMenuTextPadding;

            GUI.Label(Tools.ScaledRect(pauseMenuLeftTextRect.x, pauseMenuLeftTextRect.y + y,
                        pauseMenuLeftTextRect.width, pauseMenuLeftTextRect.height, true), string.Format("{0}", "Distance:"), leftStyle);
            GUI.Label(Tools.ScaledRect(pauseMenuRightTextRect.x, pauseMenuRightTextRect.y + y,
                    pauseMenuRightTextRect.width, pauseMenuRightTextRect.height, true), string.Format("{0} m", StatsController.Instance.Distance), rightStyle);

        y += pauseMenuTextPadding;
            GUI.Label(Tools.ScaledRect(pauseMenuLeftTextRect.x, pauseMenuLeftTextRect.y + y,
                        pauseMenuLeftTextRect.width, pauseMenuLeftTextRect.height, true), string.Format("{0}", "Rngs:"), leftStyle);
            GUI.Label(Tools.ScaledRect(pauseMenuRightTextRect.x, pauseMenuRightTextRect.y + y,
                    pauseMenuRightTextRect.width, pauseMenuRightTextRect.height, true), string.Format("{0}", StatsController.Instance.BottlesCount), rightStyle);

        y += pauseMenuTextPadding;
            GUI.Label(Tools.ScaledRect(pauseMenuLeftTextRect.x, pauseMenuLeftTextRect.y + y,
                        pauseMenuLeftTextRect.width, pauseMenuLeftTextRect.height, true), string.Format("{0}", "Multiplier:"), leftStyle);
            GUI.Label(Tools.ScaledRect(pauseMenuRightTextRect.x, pauseMenuRightTextRect.y + y,
                    pauseMenuRightTextRect.width, pauseMenuRightTextRect.height, true), string.Format("{0} x", StatsController.Instance.Multiplier), rightStyle);
    }

    private void DrawInGameMenu()
    {
        GUI.skin = inGameSkin;

        // Toggles between FirstPerson and FreeFly; any other current view switches to FirstPerson.
        if (AudioController.ButtonSound(Tools.ScaleRect(cameraButtonRect, true),cameraButton))
            PersonController.PersonView = PersonController.PersonView == PersonController.ViewType.FirstPerson
                                          ? PersonController.ViewType.FreeFly
                                          : PersonController.ViewType.FirstPerson;

        // Unlike the other controls, the pause and next-song buttons use raw screen pixels, 80 by
        // 80 in the top-right corner.
        if (GUI.Button(new Rect(Screen.width - 80, 0, 80, 80), pauseButton))
            GameController.Pause();

        // GetInt returns 0 for a missing key, so the next-song button shows until rev is stored as
        // non-zero.
        if (PlayerPrefs.GetInt("rev") == 0)
        {
            if (GUI.Button(new Rect(Screen.width - 80, 100, 80, 80), nextButton))
                AudioController.Instance.nextSongButton ();
        }


        if (!GameController.IsSurvival)
        {
            // The same first PowerUp that UpdateAlcoholBar reads; its icon goes through
            // ButtonSound and the click result is ignored.
            var powerUp = PersonController.Instance.GetComponent<PowerUp>();
            if (powerUp != null)
            {
                switch (powerUp.powerUpType)
                {
                    case PowerUp.PowerUpType.GoldenStaff:
                        AudioController.ButtonSound(Tools.ScaledRect(powerUpIconRect.x, powerUpIconRect.y, powerUpIconRect.width, powerUpIconRect.height),goldenStaffIcon);
                        break;
                    case PowerUp.PowerUpType.WormHole:
                        AudioController.ButtonSound(Tools.ScaledRect(powerUpIconRect.x, powerUpIconRect.y, powerUpIconRect.width, powerUpIconRect.height),wormholeIcon);
                        break;
                    case PowerUp.PowerUpType.WineBooster:
                        AudioController.ButtonSound(Tools.ScaledRect(powerUpIconRect.x, powerUpIconRect.y, powerUpIconRect.width, powerUpIconRect.height),wineBoosterIcon);
                        break;
                    case PowerUp.PowerUpType.TigerClaw:
                        AudioController.ButtonSound(Tools.ScaledRect(powerUpIconRect.x, powerUpIconRect.y, powerUpIconRect.width, powerUpIconRect.height),tigerClawIcon);
                        break;
                }
            }
        }
        else
        {
            // Survival mode shows the bottle icon in place of any power-up icon.
            AudioController.ButtonSound(Tools.ScaledRect(bottleIconRect.x, bottleIconRect.y, bottleIconRect.width, bottleIconRect.height),bottleIcon);
        }


    }

    #endregion

    #region Share Methods

    private void FacebookShareOnClicked()
    {
    }

    private void TwitterShareOnClicked()
    {
    }

    /// <summary>
    /// A completed login continues straight to the post dialog.
    /// </summary>
    private static void OnFacebookLogin()
    {
        FacebookShowPostMessageDialog();
    }

    private static bool isInitialized = false;

    public static void FacebookShowPostMessageDialog()
    {
    }

    private void OnFacebookMessageSent()
    {
		// Ok-only dialog on the death screen menu, with no callback.
		deathScreenMenu.GetComponent<MenuScreen>().ShowDialog("Sent successfully", "Your message was sent successfully.", MenuScreen.DialogInfo.DialogButtonsType.Ok, null);
    }

    /// <summary>
    /// A completed login continues straight to composing the tweet.
    /// </summary>
    private static void OnTwitterLogin()
    {
        TwitterComposeTweet();
    }

    public static void TwitterComposeTweet()
    {
    }
    private void TwitterReponse(string str)
    {
    }

    #endregion

    #endregion
}
#endregion
