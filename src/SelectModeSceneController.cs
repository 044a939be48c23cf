/*
 * Shows one of six menu screens and hides the rest; Awake publishes the component through the
 * static Instance and opens the main menu. All six screens must be assigned before Awake, because
 * SetUiType touches each of them.
 */
using UnityEngine;

public class SelectModeSceneController : MonoBehaviour
{
	/// <summary>
	/// Holds the most recent instance to run Awake; a later one replaces it.
	/// </summary>
	public static SelectModeSceneController Instance;

	public enum UIType
	{
		MainMenu,
		LocationMenu,
		OptionsMenu,
		StatsMenu,
		StoreMenu,
		BottlesMenu
	}

	public MenuScreen mainMenu;
	public MenuScreen locationMenu;
	public MenuScreen optionsMenu;
	public MenuScreen statsMenu;
	public MenuScreen storeMenu;
	public MenuScreen bottlesMenu;

	void Awake()
	{
		Instance = this;

		this.SetUiType(UIType.MainMenu);
	}

	public void SetUiType(UIType type)
	{
		this.mainMenu.gameObject.SetActive(type == UIType.MainMenu);
		this.locationMenu.gameObject.SetActive(type == UIType.LocationMenu);
		this.optionsMenu.gameObject.SetActive(type == UIType.OptionsMenu);
		this.statsMenu.gameObject.SetActive(type == UIType.StatsMenu);
		this.storeMenu.gameObject.SetActive(type == UIType.StoreMenu);
		this.bottlesMenu.gameObject.SetActive(type == UIType.BottlesMenu);
	}
}
