/*
 * Drives the in-fight heads-up display. Awake publishes the most recently awakened HUD through a
 * static accessor, and Start collects the health bars, the player properties panel and the colon
 * label from its children. Button clicks come in through OnClick and are routed by button name to
 * screen changes, a scene reload or deploying a special move. Game code pushes fight state in
 * through public methods (health, timer text, special move meters, win markers and combo labels),
 * while coroutines animate the versus image and the combo labels.
 */
using UnityEngine;
using System.Collections;
using Privador;
using Privador.UI;
using UnityEngine.UI;
using Privador.GameConsts.Enums;

public class HUD : UIScreen {

	public Camera cam;

	public bool isDamaged;

	public UnityEngine.UI.Image vsImage;
	public UnityEngine.UI.Text touchToFightText;

	/// <summary>
	/// Awake overwrites this every time, so a later HUD replaces an earlier one.
	/// </summary>
	private static HUD _instance;
	public static HUD Instance
	{
		get{return _instance;}
	}

	public GameObject cubePosition;

	public UnityEngine.UI.Text[] fightTimer;
	public UnityEngine.UI.Text colonText;

	public GameObject pauseButton;

	public GameObject powerUpPanel;

	public UnityEngine.UI.Button b;

	public GameObject gameOver;

	/// <summary>
	/// Makes ShowGameOver award XP only once per HUD; Start clears it again.
	/// </summary>
	private bool _isXPUpdated = false;

	public GameObject tapToSkipText;

	public SpecialMoveButton[] specialMoveButtons;

#region Healthbar
	/// <summary>
	/// Start replaces this empty list with every PlayerHealthbarUI found among the children.
	/// </summary>
	public System.Collections.Generic.List<PlayerHealthbarUI> playerHealthBars = new System.Collections.Generic.List<PlayerHealthbarUI>();
#endregion

	public TutorialUI tutorialUI;
	/// <summary>
	/// DisplayWins reads slots 0 to 3, so it needs at least four entries.
	/// </summary>
	public GameObject[] displayWinImage;

	private PlayerPropertiesUI _playerProperties;

	/// <summary>
	/// A one-shot flag: UpdateFightTimer clears it after tinting, so it has to be set again before
	/// each update that should flash.
	/// </summary>
	public bool IsTimerBelowTen{get;set;}

	public bool CanShowSpecialMoveButton {get;set;}

	public override void Awake()
	{
		base.Awake();
		_instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		_isXPUpdated = false;
		// Passing true also finds inactive bars, so bars hidden by EnableHUDElements(false) still
		// get listed.
		playerHealthBars = new System.Collections.Generic.List<PlayerHealthbarUI>(GetComponentsInChildren<PlayerHealthbarUI>(true));
		_playerProperties = GlobalHelper.FindChildGameObject(transform, "PlayerProperties", true).GetComponent<PlayerPropertiesUI>();
		IsTimerBelowTen = false;
		colonText = GlobalHelper.FindChildGameObject(transform, "colon", true).GetComponent<UnityEngine.UI.Text>();

		// The back key first closes an open description pop-up and stops there. Otherwise, unless
		// the game is already paused, it simulates a Pause click, so the CanContinuePlay check in
		// OnClick still applies.
		onEscape =()=>{
			if (HudUIDescription.Instance.IsAnyPopUpActive()) {
				HudUIDescription.Instance.Close();
				return;
			}
			if(GameManager.Instance.gameState != GameManager.GameState.Paused)
			{
				var button = GetButton("Pause", true);
				this.OnClick(button);
			}
		};
	}
	
	public override void OnClick(UnityEngine.UI.Button button)
	{
		base.OnClick(button);
		// Dispatch is by GameObject name, so scene buttons must use these exact strings; any other
		// name does nothing here beyond the base handling.
		switch(button.name)
		{
		case "Pause":
			if(LevelManager.Instance.CanContinuePlay)
			{
				UIScreenManager.Instance.GoToScreen(UIEnums.UIScreenID.PauseMenu);
			}
			break;
		case "GameOver":
			UIScreenManager.Instance.GoToScreen(UIEnums.UIScreenID.GameOver);
			break;
		case "Action":
			Debug.Log("action");
			break;
			
		case "Restart":
			// Reloads the currently loaded scene, restarting the fight from scratch.
			Application.LoadLevel(Application.loadedLevel);
			break;
		case "SP_Move":
			if(HudUIDescription.Instance){
				HudUIDescription.Instance.Close();
			}
			SingleTon<AudioManager>.Instance.Play(SingleTon<LevelAudioHolder>.Instance.buttonClick, transform);
			LevelManager.Instance.DeploySpecialMove();
			// Both players' meters are emptied after any special move is deployed.
			ResetSpecialMove(PlayerType.Player1);
			ResetSpecialMove(PlayerType.Player2);
			// The special attack power-up is consumed by this use if it was on.
			if(GameManager.Instance.IsPowerUpEnabled(PowerupFlags.SpecialAttack))
			{
				GameManager.Instance.DisablePowerUp(PowerupFlags.SpecialAttack);
			}
			break;
		}
	}

	public void ShowTournamentFixure(bool val)
	{
		if(val){
			UIScreenManager.Instance.GoToScreen(UIEnums.UIScreenID.TournametFixure);
		}
		else{
			UIScreenManager.Instance.GoToScreen(UIEnums.UIScreenID.HUD, true);
		}
	}

	public override void Update ()
	{
		base.Update ();
	}

	private void QuitYesEvent()
	{
		Application.Quit();
	}	

	public void ShowGameOver(GameOverState gameOverState)
	{
		// The outcome is stored before the screen switch, so it is already in place when the game
		// over screen opens.
		GameOverScreen.gameOverType = gameOverState;
		UIScreenManager.Instance.GoToScreen(UIEnums.UIScreenID.GameOver, true);
		// Repeated game-over calls switch screens again but award XP only once.
		if(!_isXPUpdated)
		{
			PlayerXPSystem.Instance.UpdatePlayerXP();
			_isXPUpdated = true;
		}
	}

	/// <summary>
	/// Only active bars of the given player are updated and shaken; hidden bars are left untouched.
	/// </summary>
	public void UpdatePlayerHealthBar(int val, int maxHealth ,PlayerType playerType)
	{
		foreach(PlayerHealthbarUI playerHealthBar in playerHealthBars){
			if(playerHealthBar.playerType == playerType){
				if(playerHealthBar.gameObject.activeSelf)
				{
					playerHealthBar.UpdateHealthBar(val, maxHealth);
					playerHealthBar.StartHealthBarShake();
				}
			}
		}
	}

	/// <summary>
	/// The text must parse as an integer, or int.Parse throws. fightTimer needs at least three
	/// labels: [0] is the seconds ones digit, [1] the seconds tens digit and [2] the minutes. For
	/// example, "75" gives seconds 15, so the labels read "5", "1" and "1", which is 1:15. Minutes
	/// are not padded, so 600 shows "10".
	/// </summary>
	public void UpdateFightTimer(string text)
	{
		int counter = int.Parse(text);
		int seconds = counter % 60;
		string sec = (seconds % 10).ToString();
		string sec2 = (seconds / 10).ToString();
		
		string mins = (counter / 60).ToString();
		
		// Every label is reset to the base color first, so an earlier red flash does not persist
		// into a normal update.
		Color c = new Color(255,255,255,255);
		for(int i=0; i<fightTimer.Length; i++)
		{
			fightTimer[i].color = c;
		}
		colonText.color = c;
		fightTimer[0].text = sec;
		fightTimer[1].text = sec2;
		fightTimer[2].text = mins;
		
		// The rounded PingPong over Time.time*2 gives a one-second cycle: alpha is 1 from 0.25 s
		// to 0.75 s and 0 for the rest of the cycle. The blink only shows on calls where the flag
		// is set.
		if(IsTimerBelowTen)
		{
			Color tempColor = fightTimer[0].color;
			for(int i=0; i<fightTimer.Length; i++)
			{
				tempColor = fightTimer[i].color;
				// Continuously switching between 0 and 1
				tempColor.a = Mathf.Round(Mathf.PingPong(Time.time*2f, 1f)); 
				
				// Set red
				tempColor.r = 1f;
				tempColor.b = 0f;
				tempColor.g = 0f;
				fightTimer[i].color = tempColor;
			}
			// The colon takes the last label's red color and alpha, so it blinks in step with the
			// digits.
			colonText.color = tempColor;
			IsTimerBelowTen = false;
		}
	}

	public void ShowVs()
	{
		StartCoroutine("ShowVsImage");

	}
	
	/// <summary>
	/// The image is scaled from 10 down to 1 at rate 2, which takes about half a second. It then
	/// holds for one second and snaps to exactly 1 before the touch-to-fight text appears. Each
	/// ShowVs call starts another copy of this coroutine.
	/// </summary>
	IEnumerator ShowVsImage()
	{
		vsImage.gameObject.SetActive(true);
		vsImage.transform.localScale = new Vector3(10f, 10f, 10f);
		Vector3 originalScale = vsImage.transform.localScale;
		Vector3 toScale = new Vector3(1f,1f,1f);
		float t = 0f;
		float rate = 2f;
		while(t < 1f)
		{
			t += Time.deltaTime * rate;
			vsImage.transform.localScale = Vector3.Lerp(originalScale, toScale , t);
			yield return null;
		}
		
		yield return new WaitForSeconds(1.0f);
		vsImage.transform.localScale = toScale;
		touchToFightText.gameObject.SetActive(true);
	}

	public bool IsTapToSkipActive()
	{
		return tapToSkipText.activeSelf;
	}

	public void SetTapToSkipActive(bool val)
	{
		tapToSkipText.SetActive(val);
	}

	public void EnableHUDElements(bool val)
	{
		for(int i=0; i<fightTimer.Length; i++)
		{
			// The parent of each timer label is toggled, so the whole timer group hides or shows.
			fightTimer[i].transform.parent.gameObject.SetActive(val);
		}
		pauseButton.SetActive(val);

		powerUpPanel.SetActive(val);

		for(int i = 0; i< specialMoveButtons.Length; i++){
			specialMoveButtons[i].gameObject.SetActive(val);
		}
		if(playerHealthBars.Count > 0){
			foreach(PlayerHealthbarUI playerHealthBar in playerHealthBars){
				playerHealthBar.gameObject.SetActive(val);
				// Each bar runs Setup again every time it is re-enabled.
				if(val){
					playerHealthBar.Setup();
				}
			}
		}
	}

	/// <summary>
	/// Activates the power-up panel if needed, then asks its PowerEnable component, if it has one,
	/// to show the info.
	/// </summary>
	public void ShowPowerUpTutorial()
	{
		if(powerUpPanel){
			if(!powerUpPanel.activeSelf){
				powerUpPanel.SetActive(true);
			}
			var powerUpEnable = powerUpPanel.GetComponent<PowerEnable>();
			if(powerUpEnable){
				powerUpEnable.ShowPowerUpInfo();
			}
		}
	}

	/// <summary>
	/// The damage feeds every special move button belonging to that player.
	/// </summary>
	public void FillSpecialMoveMeter(int damage, PlayerType playerType){
		foreach(SpecialMoveButton specialMoveButton in specialMoveButtons){
			if(specialMoveButton.playerType == playerType){
				specialMoveButton.FillSpecialMove(damage);
			}
		}
	}

	public void ResetSpecialMove(PlayerType playerType){
		foreach(SpecialMoveButton specialMoveButton in specialMoveButtons){
			if(specialMoveButton.playerType == playerType){
				specialMoveButton.Reset();
			}
		}
	}

	/// <summary>
	/// Only Player1's health bars receive the booster.
	/// </summary>
	public void EnableHealthBoosterPowerUp(float val, bool value)
	{
		foreach(PlayerHealthbarUI playerHealthBar in playerHealthBars){
			if(playerHealthBar.playerType == PlayerType.Player1){
				playerHealthBar.EnableHealthBooster(val, value);
			}
		}
	}

	/// <summary>
	/// True when the pointer is over any object the current EventSystem reports, not only this
	/// HUD's children.
	/// </summary>
	public bool IsPointerOverHUDElements()
	{
		return UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject();
	}

	public void ShowPlayerProps(Privador.GameConsts.Enums.Players player)
	{
		if(_playerProperties){
			if(!_playerProperties.gameObject.activeSelf){
				_playerProperties.gameObject.SetActive(true);
			}
			_playerProperties.FillPlayerProperties(player);
		}
	}

	public void DisablePlayerProps()
	{
		if(_playerProperties){
			_playerProperties.gameObject.SetActive(false);
		}

	}

	/// <summary>
	/// Showing the tutorial hides the banner ad, and hiding it shows the banner again; the ads
	/// instance is checked each time.
	/// </summary>
	public void EnableTutorialUI(bool val)
	{
		if(val){
			if(PrivadorPlugin.PrivadorAds.GetInstance()){
				PrivadorPlugin.PrivadorAds.GetInstance().HideBanner();
			}
		}
		else{
			if(PrivadorPlugin.PrivadorAds.GetInstance()){
				PrivadorPlugin.PrivadorAds.GetInstance().ShowBanner();
			}
		}
		if(tutorialUI){
		tutorialUI.gameObject.SetActive(val);
		}
	}

	/// <summary>
	/// winId 1 fills slot 0 and then slot 1, and winId 2 fills slot 2 and then slot 3. winId 3
	/// marks slots 0 and 2 together when both are empty, and otherwise slots 1 and 3. Other ids
	/// change nothing. For example, two calls with 1 activate slots 0 and 1.
	/// </summary>
	public void DisplayWins(int winId)
	{
		if(winId == 1){
			if(!displayWinImage[0].activeSelf)
				displayWinImage[0].SetActive(true);
			else
				displayWinImage[1].SetActive(true);
		}
		if(winId == 2){
			if(!displayWinImage[2].activeSelf)
				displayWinImage[2].SetActive(true);
			else
				displayWinImage[3].SetActive(true);	
		}
		if(winId == 3){
			if(!displayWinImage[0].activeSelf && !displayWinImage[2].activeSelf){
				displayWinImage[0].SetActive(true);
				displayWinImage[2].SetActive(true);	
			}
			else{
				displayWinImage[1].SetActive(true);
				displayWinImage[3].SetActive(true);	
			}
		}
	}

	private int comboTextNum = 0;
	public Text[] ComboText;

	/// <summary>
	/// Uses the first label whose Animator has IsOpen false. If every label is busy, the text is
	/// dropped. Each ComboText entry must carry an Animator.
	/// </summary>
	public void ShowComboText(string Text, float duration)
	{
		for(int i=0; i<ComboText.Length;i++)
		{
			if(!ComboText[i].GetComponent<Animator>().GetBool("IsOpen"))
			{
				StartCoroutine(ShowComboText(Text, ComboText[i],duration));
				break;
			}
		}
	}
	/// <summary>
	/// The label is opened for the given duration, closed, and its text cleared 0.1 s later.
	/// </summary>
	IEnumerator ShowComboText(string text, Text textUI, float duration)
	{
		textUI.text = text;
		textUI.GetComponent<Animator>().SetBool("IsOpen", true);
		yield return new WaitForSeconds(duration);
		textUI.GetComponent<Animator>().SetBool("IsOpen", false);
		yield return new WaitForSeconds(.1f);
		textUI.text = string.Empty;

	}

	public GameObject p1_Healthbar;
	public GameObject p2_HealthBar;
}
