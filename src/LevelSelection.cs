/*
 * Runs the location-selection scroll view. Drags set a direction, scroll changes snap the
 * scrollbar to one of five stops and choose a scene index, and Update pushes that scene to
 * GameManager every frame when it is available. Unlock state is a saved underscore-separated
 * string of 0/1 flags indexed by the Scenes value. A purchase checks coins, asks for confirmation,
 * then writes the flag, charges the coins, swaps the artwork and starts that scene's download.
 * Fight is clickable only when both player flags are set and the current scene is available.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Privador;
using Privador.GameConsts.Enums;
using Privador.UI;
using UnityEngine.EventSystems;

public class LevelSelection : MonoBehaviour , IBeginDragHandler, IEndDragHandler
{
	// Rect transform object of the scroll view content
	RectTransform panel;

	ScrollRect scr ;

	/// <summary>
	/// Only the first LevelSelection to Awake is kept here.
	/// </summary>
	static LevelSelection _instance = null;

	float scrollValue ;

	// Direction of the last drag ( left or right )
	int direction = 1 ;

	Button fightButton;

	public Scenes currentLocation;

	GameObject loc2Lock;
	GameObject loc3Lock;
	GameObject loc4Lock;
	GameObject loc5Lock;

	private int currentTickerCoins;
	private int targetTickerCoins;

	/// <summary>
	/// locationImages and enabledSprites share indexes 1 to 4 with the lock buttons, so each needs
	/// at least five entries.
	/// </summary>
	public Image[] locationImages;
	public Sprite[] enabledSprites;

	void OnEnable(){
		loc2Lock = GlobalHelper.FindChildGameObject(transform, "Loc2Lock", true);
		loc3Lock = GlobalHelper.FindChildGameObject(transform, "Loc3Lock", true);
		loc4Lock = GlobalHelper.FindChildGameObject(transform, "Loc4Lock", true);
		loc5Lock = GlobalHelper.FindChildGameObject(transform, "Loc5Lock", true);
		// Lock objects are looked up again on each enable, then the locks of bought locations are
		// hidden.
		CheckLevelsLockedOnEnable();
		SetLocation(Scenes.Ring);
		Debug.Log("get totla locations uncloked "+GetTotalLocationsUnlocked());

	}

	public static LevelSelection GetInstance()
	{
		return _instance;
	}

	void Awake (){
		if( _instance == null ) {
			_instance = this;
		}

		scr = GetComponent<ScrollRect>();

		panel = transform.FindChild( "Panel" ).GetComponent<RectTransform>();

		fightButton = transform.parent.Find("Fight").GetComponent<Button>();

		Button[] buttons = GetComponentsInChildren<Button>(true);

		foreach(Button b in buttons)
		{
			Button temp = b;
			// Each listener captures its own copy of the button, so a click reports the button
			// that was actually pressed.
			b.onClick.AddListener(()=>{OnClick(temp);});
		}
		if(!SaveManager.HasKey("UnlockedLevels")){
			// The default holds five flags, with the first and last set.
			SaveManager.SetString("UnlockedLevels", "1_0_0_0_1");
		}

		// Children are listed in hierarchy order, and their positions match the scrollbar stops 0
		// to 4. Index 0 is read right away, so at least one SceneDownloader child is required.
		scenes = new List<SceneDownloader>(GetComponentsInChildren<SceneDownloader>());
		SetLocation(scenes[_currentSceneIndex].sceneID);
	}

	void Update(){
		// Reapplied every frame, so SceneToLoad and the Fight button follow the snapped index
		// continuously.
		SetScene(_currentSceneIndex);
	}

	public void OnClick( Button button)
	{
		switch(button.name)
		{
case "Loc2Lock":
		UnlockLocation(Scenes.BoxingZone, 7500,loc2Lock, 1);
	break;
	case "Loc3Lock":
		UnlockLocation(Scenes.Street , 15000, loc3Lock,2);
	break;
	case "Loc4Lock":
		UnlockLocation(Scenes.Dockyard , 30000, loc4Lock,3);
		break;
	case "Loc5Lock":
		UnlockLocation(Scenes.Ring , 100, loc5Lock,4);
		break;

	}
	}

	public void OnValueChanged()
	{
		scrollValue = scr.horizontalScrollbar.value;
		ShowFightButtonLvlSel();
		// Direction 1 snaps from just below a stop: 0.48 becomes 0.5 and index 2. Direction -1
		// snaps from just above: 0.55 becomes 0.5 and index 2. Values outside every window keep
		// the previous index. The exact stop values lie outside the open intervals, so writing one
		// back causes no further change.
		if(direction == 1)
		{
			if( scrollValue > 0.2 && scrollValue < 0.25 )
			{
				scr.horizontalScrollbar.value = 0.25f;
				_currentSceneIndex = 1;
			}	
			else if( scrollValue > 0.47 && scrollValue < 0.5 )
			{
				scr.horizontalScrollbar.value = 0.5f;
				_currentSceneIndex = 2;
			}
			else if( scrollValue > 0.67 && scrollValue < 0.75 )
			{
				scr.horizontalScrollbar.value = 0.75f;
				_currentSceneIndex = 3;
			}
			else if( scrollValue > 0.89 && scrollValue < 1f)
			{
				scr.horizontalScrollbar.value = 1f;
				_currentSceneIndex = 4;
			}
			else if( scrollValue >0 && scrollValue < 0.2 )
			{
				_currentSceneIndex = 0;
			}
			
		}
		else
		{
			// In this direction the whole range from 0 to 0.25 maps to index 0 without snapping.
			if (scrollValue < 0.25 && scrollValue > 0) {
				_currentSceneIndex = 0;
			}
			else if( scrollValue < 0.3 && scrollValue > 0.25 )
			{
				scr.horizontalScrollbar.value = 0.25f;
				_currentSceneIndex = 1;
			}
			else if( scrollValue < 0.6 && scrollValue > 0.5 )
			{
				scr.horizontalScrollbar.value = 0.5f;
				_currentSceneIndex = 2;
			}
			else if( scrollValue < 0.8 && scrollValue > 0.75 )
			{
				scr.horizontalScrollbar.value = 0.75f;
				_currentSceneIndex = 3;
			}
			else if ( scrollValue == 1f) {
				_currentSceneIndex = 4;
			}
			

		}
		
	}
	private float value1,value2;
	private Vector3 pos1,pos2;
	
	public void OnBeginDrag( PointerEventData eventData )
	{
		Debug.Log("on begin draged"+Input.mousePosition);
		value1 = Input.mousePosition.x;
		pos1 = Input.mousePosition;
	}
	
	public void OnEndDrag( PointerEventData eventData )
	{
		value2 = Input.mousePosition.x ;	
		pos2 = Input.mousePosition;
		Debug.Log("on end draged"+Input.mousePosition);
		
		// A drag counts only if it is longer than 1% of the longer screen side, for example 19.2
		// px on a 1920x1080 screen. On a square screen neither branch runs and the direction stays
		// as it was. Ending left of the start gives direction 1.
		Vector3 dragVect = pos1 - pos2;
		if(Screen.width > Screen.height)
		{
			if( dragVect.magnitude > ( Screen.width * 0.01f ) )
			{
				if( value1 > value2 )
				{
					direction = 1;
				}
				else if( value1 < value2 )
				{
					direction = -1;
				}
			}
		}
		else if (Screen.width < Screen.height)
		{
			if( dragVect.magnitude > ( Screen.height * 0.01f ) )
			{
				if( value1 > value2 )
				{
					direction = 1;
				}
				else if( value1 < value2 )
				{
					direction = -1;
				}
			}
		}
		Debug.Log("direction "+direction);
	}
	
	
	public List<SceneDownloader> scenes;
	
	private int _currentSceneIndex = 0;
	
	void SetScene(int index)
	{
		// An index past the list is ignored. An unavailable scene leaves currentLocation and
		// SceneToLoad unchanged, but the Fight button is still recomputed.
		if(scenes.Count > 0 && index <= scenes.Count-1)
		{
			if(scenes[index].IsSceneAvailable)
			{
				currentLocation = scenes[index].sceneID;
				
				SingleTon<GameManager>.Instance.SceneToLoad = currentLocation;
			}
			ShowFightButtonLvlSel();
		}
	}

	public void SetLocation(Scenes location)
	{
	}

	private Scenes yesEventLocation;
	private int yesEventlocationValue = 0;

	private GameObject yesEventlockButton;

	private int yesEventLevelIndex;
	public void UnlockLocation(Scenes location , int locationValue, GameObject lockButton, int levelIndex)
	{
		if(SingleTon<GameManager>.Instance.HasEnoughCoins(locationValue))
		{
			// No coins are spent here. The pending purchase is kept in the yesEvent fields because
			// YesEvent takes no arguments.
			UIPopUpManager.Instance.ShowPopup("You need Internet connection to download this location. Would you like to continue to purchase this location?",YesEvent,NoEvent);
			yesEventLocation = location;
			yesEventlocationValue = locationValue;
			yesEventlockButton = lockButton;
			yesEventLevelIndex = levelIndex;
		}
		else
		{
			UIPopUpManager.Instance.ShowPopup("Insufficient coins", 1.5f);
		}
	}

	private GameObject coinImage;
	private void YesEvent()
	{
		// levelIndex serves as the index for both the location image and the scenes list.
		LevelsUnlocked(yesEventLocation);
		yesEventlockButton.SetActive(false);
		SetLocation(yesEventLocation);
		SingleTon<GameManager>.Instance.AddCoins(-yesEventlocationValue);
		locationImages[yesEventLevelIndex].sprite = enabledSprites[yesEventLevelIndex];
		locationImages[yesEventLevelIndex].color = new Color(1f,1f,1f,1f);
		ShowFightButtonLvlSel();
		scenes[yesEventLevelIndex].StartDownload();
		CheckAchievements();
	}

	private bool IsAllLocationsBought()
	{
		// All locations count as bought once no '0' remains in the saved string.
		return (!SaveManager.GetString("UnlockedLevels").Contains("0"));    	
	}

	private void CheckAchievements()
	{
		// Training Grounds is tracked on every purchase, and World Tour only once every flag is 1.
		SingleTon<AchievementTracker>.Instance.TrackAchievement("Training Grounds", false);
		if(IsAllLocationsBought())
		{
			SingleTon<AchievementTracker>.Instance.TrackAchievement("World Tour", false);
		}
	}

	private void NoEvent()
	{
		
	}

	public bool IsLocationBought(Scenes location)
	{
		string[] levels = SaveManager.GetString("UnlockedLevels").Split('_');
		// The Scenes value indexes the split flags, and "1" maps to true. A non-numeric entry
		// makes int.Parse throw.
		return Convert.ToBoolean(int.Parse(levels[(int)location]));
	}

	public int GetTotalLocationsUnlocked()
	{
		int totalLevelsUnlocked = 0;
		string[] levels = SaveManager.GetString("UnlockedLevels").Split('_');
		for (int i = 0; i<levels.Length; i++) {
			// Counts exact "1" entries, so the default string gives 2.
			if(levels[i] == "1")
				totalLevelsUnlocked++;
		}
		return totalLevelsUnlocked;
	}

	public void LevelsUnlocked(Scenes location)
	{
		string[] levels = SaveManager.GetString("UnlockedLevels").Split('_');
		levels[(int)location] = "1";
		// Rebuilds the string from "1" plus entries 1 onward. For example, "1_0_0_0_1" with index
		// 2 set becomes "1_0_1_0_1".
		string s = "1";
		for(int i = 1;i<levels.Length;i++)
		{
			s = s+"_"+levels[i]; 
		}
		SaveManager.SetString("UnlockedLevels", s);
	}

	public void CheckLevelsLockedOnEnable()
	{
		// A lock is hidden only if it is still active. Images 1 to 4 pair with locks 2 to 5.
		if(IsLocationBought(Scenes.BoxingZone) && loc2Lock.activeSelf)
		{
			loc2Lock.SetActive(false);
			locationImages[1].sprite = enabledSprites[1];
			locationImages[1].color = new Color(1f,1f,1f,1f);
		}
		if (IsLocationBought(Scenes.Street) && loc3Lock.activeSelf) {
			loc3Lock.SetActive(false);
			locationImages[2].sprite = enabledSprites[2];
			locationImages[2].color = new Color(1f,1f,1f,1f);
		}
		if (IsLocationBought(Scenes.Dockyard) && loc4Lock.activeSelf) {
			loc4Lock.SetActive(false);
			locationImages[3].sprite = enabledSprites[3];
			locationImages[3].color = new Color(1f,1f,1f,1f);
		}
		if (IsLocationBought(Scenes.Ring) && loc5Lock.activeSelf) {
			loc5Lock.SetActive(false);
			locationImages[4].sprite = enabledSprites[4];
			locationImages[4].color = new Color(1f,1f,1f,1f);
		}
	}

	/// <summary>
	/// Both flags must be true before Fight can be clicked.
	/// </summary>
	public bool player1Enabled = false;
	public bool player2Enabled = false;

	/// <summary>
	/// Update recomputes the button through ShowFightButtonLvlSel every frame, so a value set here
	/// lasts at most until the next frame.
	/// </summary>
	public void SetFightButton(bool isEnabled)
	{
		if(isEnabled)
		{
			fightButton.interactable = true;
		}
		else
		{
			fightButton.interactable = false;
		}
	}

	public void ShowFightButtonLvlSel()
	{
		fightButton.interactable = player1Enabled && player2Enabled && scenes[_currentSceneIndex].IsSceneAvailable;
	}
}
