/*
 * Picks a size class from the screen height at Start and stores the matching Resources subfolder
 * name in the static ResourcesFolder. It then loads fonts by name from that folder into whichever
 * UI singletons exist in the scene. UIController and SelectModeSceneController are each handled
 * only if their Instance is set, so one script serves both the game and the menu scene. If an
 * Instance is not yet assigned when Start runs, its fonts are left unchanged.
 */
using UnityEngine;

public class FontsController : MonoBehaviour
{
	public enum FontsSize
	{
		iPad = 0,
		iPhone3gs = 1,
		iPhone4 = 2
	}

	private FontsSize size;

	/// <summary>
	/// Set only in Start; anything that reads it earlier gets null.
	/// </summary>
	public static string ResourcesFolder { get; private set; }

	public GUISkin menuSkin;
	public GUISkin inGameMenuSkin;
	public GUISkin optionsMenuSkin;

	public Font rightFont;

	void Start()
	{
		// Heights in pixels: up to 520 gives iPhone3gs, 521 to 1000 gives iPhone4, and anything
		// larger gives iPad. For example, a height of 960 selects iPhone4 and the folder
		// "iPhone_4".
		if (Screen.height <= 520)
		{
			size = FontsSize.iPhone3gs;
		}
		else if (Screen.height <= 1000)
		{
			size = FontsSize.iPhone4;
		}
		else
		{
			size = FontsSize.iPad;
		}
		ResourcesFolder = GetFontsFolderName(size);
		if (UIController.Instance)
		{
			// Each font is loaded as "folder/name". Resources.Load returns null for a missing
			// asset, and "as Font" yields null for a non-font one, so a wrong name leaves the
			// field null rather than throwing.
			UIController.Instance.deathScreenScoreFont =
				Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "Mido-score-big")) as Font;

			UIController.Instance.deathScreenTextFont =
				Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "BADABB__")) as Font;

			UIController.Instance.transform.Find("DeathScreen").GetComponent<MenuScreen>().header.font =
				Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "SegaSonic")) as Font;

			UIController.Instance.transform.Find("Pause").GetComponent<MenuScreen>().header.font =
				Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "SegaSonic")) as Font;

			// The score and multiplier texts receive their fonts through Tools.SetFont rather than
			// by direct assignment.
			Tools.SetFont(UIController.Instance.transform.Find("InGame").Find("ScoreText").GetComponent<GUIText>(),
				Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "Mido-score")) as Font);
			Tools.SetFont(UIController.Instance.transform.Find("InGame").Find("MultiplierText").GetComponent<GUIText>(),
				Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "Mido-multiplier")) as Font);
		}

		if (SelectModeSceneController.Instance)
		{

			SelectModeSceneController.Instance.mainMenu.header.font =
				Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "SegaSonic")) as Font;

			SelectModeSceneController.Instance.locationMenu.header.font =
				Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "SegaSonic")) as Font;

			SelectModeSceneController.Instance.optionsMenu.header.font =
				Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "SegaSonic")) as Font;

			SelectModeSceneController.Instance.statsMenu.header.font =
				Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "SegaSonic")) as Font;

			SelectModeSceneController.Instance.storeMenu.header.font =
				Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "SegaSonic")) as Font;

			SelectModeSceneController.Instance.bottlesMenu.header.font =
				Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "SegaSonic")) as Font;

			// The store and bottles menus also get fonts held on their controller components, used
			// for drawing their own buttons, descriptions and prices.
			SelectModeSceneController.Instance.storeMenu.GetComponent<StoreMenuController>().bottlesFont =
				Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "Mido-score-big")) as Font;
			SelectModeSceneController.Instance.storeMenu.GetComponent<StoreMenuController>().buttonNameFont =
				Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "BADABB__")) as Font;
			SelectModeSceneController.Instance.storeMenu.GetComponent<StoreMenuController>().descriptionFont =
				Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "arial-price")) as Font;
			SelectModeSceneController.Instance.bottlesMenu.GetComponent<BottlesMenuController>().buttonNameFont =
				Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "letter sseungi-store")) as Font;
			SelectModeSceneController.Instance.bottlesMenu.GetComponent<BottlesMenuController>().buttonsInfo.priceFont =
				Resources.Load(string.Format("{0}/{1}", ResourcesFolder, "arial-price")) as Font;
		}
	}

	/// <summary>
	/// Maps each enum value to its folder name. It returns null only for a value outside the three
	/// defined cases.
	/// </summary>
	private string GetFontsFolderName(FontsSize size)
	{
		switch (size)
		{
			case FontsSize.iPad:
				return "iPad";
			case FontsSize.iPhone3gs:
				return "iPhone_3gs";
			case FontsSize.iPhone4:
				return "iPhone_4";
		}
		return null;
	}

	void Update()
	{

	}
}
