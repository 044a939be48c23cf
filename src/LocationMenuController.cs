/*
 * Shows the playable locations as a horizontal strip that scrolls one location per swipe and
 * starts the chosen one. Start hooks DisplayLocations into MenuScreen's non-scroll GUI event.
 * Update turns swipes into Next or Previous, which animate startPosition toward a computed x
 * through a MotionsCollection and copy the animated x back each frame until the motion ends. Only
 * the location at currentLocation reacts to a tap. Unless GetLocked reports it as locked, a tap
 * stores its index as the GameMode preference and loads scene 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class LocationMenuController : MonoBehaviour
{
	public List<Texture2D> locationsTextures; 
	public Vector2 locationsSize; 
	public Rect locationsPadding; 
	public Vector2 startPosition;
	public Texture2D lockTexture; 
	public Rect lockedRect; 
	public GUISkin menuSkin;
	public Rect buttonBackRect; 
	public Font buttonNameFont; 
	public GUISkin noBordersSkin;

	private int currentLocation;
	private bool moving;
	private MotionsCollection movingMotion;	
	public Texture2D buttonBackground;
	private const float LocationsListMovingTime = 0.2f;
	/// <summary>
	/// Keeps the start position from Start, so every destination is measured from the same origin
	/// rather than from the animated startPosition.
	/// </summary>
	private Vector2 stPos;
	
	// Use this for initialization
	void Start()
	{
		this.currentLocation = 0;
		this.moving = false;
		this.stPos = this.startPosition;
		
		this.GetComponent<MenuScreen>().OnNonScrollViewGUI += this.DisplayLocations;
	}
	
	// Update is called once per frame
	void Update()
	{
		if (InputController.Instance.IsInput(InputController.InputType.SwipeLeft, -1.0f))
		{
			this.Next();
		}

		if (InputController.Instance.IsInput(InputController.InputType.SwipeRight, -1.0f))
		{
			this.Previous();
		}
		
		if (this.moving)
		{
			this.startPosition = new Vector2(this.movingMotion[0].AbstractVector.x, this.startPosition.y);
		}
	}
	
	/// <summary>
	/// Only index 1 can be locked, and it is locked while the SurvivalModeIsBought preference is 0
	/// or missing.
	/// </summary>
	private static bool GetLocked(int index)
	{
		switch (index)
		{
			case 0:
				return false;
			case 1:
				return PlayerPrefs.GetInt("SurvivalModeIsBought", 0) == 0 ? true : false;
			default:
				return false;
		}
	}
	
	/// <summary>
	/// The UI is set back to the main menu before the lock check, so that happens even when a
	/// locked location is tapped.
	/// </summary>
	private static void RunLocation(int index)
	{
		SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.MainMenu);
		if (!GetLocked(index))
		{
			PlayerPrefs.SetInt("GameMode", index);
			Application.LoadLevel(1);
		}
	}
					
	private void DisplayLocations(bool handleTap)
	{
		GUI.skin = this.noBordersSkin;
		
		for (int i = 0; i != this.locationsTextures.Count; i++)
		{
			// Location i sits at startPosition.x + (i+1)·padding.x + i·(padding.width + size.x),
			// so neighbours are one step of size.x + padding.x + padding.width apart, the same
			// step Move uses.
			Rect levelRect = Tools.ScaledRect(this.startPosition.x + (i + 1) *
			                                                  this.locationsPadding.x + i * this.locationsPadding.width +
			                                                          i * this.locationsSize.x,
		                                           this.startPosition.y + (i + 1) * this.locationsPadding.y,
		                                           this.locationsSize.x, this.locationsSize.y, false, false, true);

			GUI.BeginGroup(levelRect);
							
			if (GUI.Button(new Rect(0, 0, levelRect.width, levelRect.height), this.locationsTextures[i]) && i == this.currentLocation)
			{

				if (handleTap)
				{
					if (!InputController.Instance.IsTouchHandled)
					{
						AudioController.PlayButtonSound();
						Debug.Log("stage number " + i);
						LocationMenuController.RunLocation(i);
					}
				}
			}
			
			GUI.EndGroup();
		}
	}
		
	void OnGUI()
	{		
		GUI.skin = this.menuSkin;
		
		if (AudioController.ButtonSound(Tools.ScaleRect(this.buttonBackRect, true, false), "Back"))
		{
			SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.MainMenu);
		}
	}
		
	private void Move(bool next)
	{
		if (this.moving)
		{
			return;
		}
		
		// Moves the strip one step left for next and right for previous: with stPos.x 0, width 400
		// and paddings of 20 and 20, going from location 0 to 1 gives destX = -440.
		float destX = this.stPos.x + (this.locationsSize.x + this.locationsPadding.x + this.locationsPadding.width) * (this.currentLocation + (next ? 1 : -1)) * -1;
		
		this.movingMotion = new MotionsCollection();
		this.movingMotion.AddMotion(Motion.AddMotion(this.gameObject, Motion.MotionType.Abstract, Motion.BehaviourType.FromTo, Motion.FunctionType.SquareRoot, LocationMenuController.LocationsListMovingTime, 0f, new Vector3(this.startPosition.x, 0, 0), new Vector3(destX, 0, 0), false, true));
		
		this.moving = true;
		
		// The index and final position change only when the motion ends, and moving blocks new
		// swipes until then, so a fast second swipe is ignored.
		this.movingMotion.OnMotionsEnd += () =>
		{
			this.moving = false;
			this.currentLocation += next ? 1 : -1;
			
			this.startPosition = new Vector2(destX, this.startPosition.y);
		};
	}

	private void Next()
	{
		if (this.currentLocation == this.locationsTextures.Count - 1)
		{
			return;
		}
		
		this.Move(true);
	}

	private void Previous()
	{
		if (this.currentLocation == 0)
		{
			return;
		}
		
		this.Move(false);
	}
}
