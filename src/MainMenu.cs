/*
 * Drives the main menu: it wires every child button to one click handler that dispatches on the
 * button's name, seeds default save values on first run, and keeps one of four menu buttons
 * highlighted to show the active screen. Awake publishes the instance and adds the listeners.
 * Start then caches each menu button's Text and Shadow, which buttonClicked later reads by slot.
 * Update handles the back key and rewrites the sign-in label every frame, and OnClick reads that
 * label to choose between signing in and signing out. The daily quest panel slides between two
 * anchored positions captured in OnEnable, through nested coroutines.
 */
using System.Collections.Generic;
using Privador;
using Privador.UI;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
public class MainMenu : MonoBehaviour
{
    public GameObject dailyQuest;
    /// <summary>
    /// Resting anchored position of the quest panel, captured each time the menu is enabled; toPos
    /// is the shown position.
    /// </summary>
    Vector3 fromPos;
    Vector3 toPos;
    public Image ShiftImage;
    /// <summary>
    /// Slots 0 to 3 are the Arcade, Tournament, Store and Credits buttons, as buttonClicked maps
    /// them; the cached arrays below have four entries, so this array must not be longer.
    /// </summary>
    public Button[] menuButtons;
    public Sprite highlightSprite;
    public Sprite normalSprite;
    public Text googleText;
    private bool shiftOn = true;
    private UIEnums.UIScreenID screenName;
    private Text displayText;
    private bool isDisplayed;
    private float time2;
    /// <summary>
    /// Arcade player slots default to 0 and 1 and are reset to those values in Awake.
    /// </summary>
    private int _arcadePlayer1Index = 0;
    private int _arcadePlayer2Index = 1;
    /// <summary>
    /// Set in Awake; if several menus wake, the last one to do so is the instance.
    /// </summary>
    private static MainMenu _instance = null;

    public static MainMenu Instance
    {
        get { return _instance; }
    }

    public int ArcadePlayer1Index
    {
        get { return _arcadePlayer1Index; }
        set { _arcadePlayer1Index = value; }
    }

    public int ArcadePlayer2Index
    {
        get { return _arcadePlayer2Index; }
        set { _arcadePlayer2Index = value; }
    }

    /// <summary>
    /// Filled in Start from each menu button's child named Text, one entry per slot.
    /// </summary>
    Text[] buttonText = new Text[4];
    Shadow[] buttonTextShadow = new Shadow[4];
    
    public List<Text> scoreTexts = new List<Text>();

    void OnEnable()
    {
        // Cleared on every enable so Update can set it again once quest data is ready.
        isDisplayed = false;
        // Both positions start from the panel's current anchored position; only toPos moves, to x
        // = 30.
        fromPos = dailyQuest.transform.GetComponent<RectTransform>().anchoredPosition;
        toPos = dailyQuest.transform.GetComponent<RectTransform>().anchoredPosition;
        toPos.x = 30;
    }


    void Awake()
    {
        // The instance is published in Awake, ahead of Start, so other scripts can reach the menu
        // from their own Start.
        _instance = this;
        _arcadePlayer1Index = 0;
        _arcadePlayer2Index = 1;
        // Passing true includes inactive children, so buttons under hidden panels are wired too.
        Button[] all = GetComponentsInChildren<Button>(true);
        foreach (Button b in all)
        {
            // A per-iteration copy gives each delegate its own button; with a shared loop
            // variable, compilers before C# 5 would send every click to the last button.
            Button b1 = b;
            b.onClick.AddListener(delegate
            {
                OnClick(b1);
            });
        }
        // Each default is written only when its key is absent, so saved progress is kept.
        // PowerUpCount holds four underscore-separated counts that StoreScreen splits on '_'.
        if (!SaveManager.HasKey("PowerUpCount"))
        {
            SaveManager.SetString("PowerUpCount", "1_1_0_0");
        }
        if (!SaveManager.HasKey("TotalCoins"))
        {
            SaveManager.SetInt("TotalCoins", 200);
        }
        if (!SaveManager.HasKey("ArcadePlayed"))
        {
            SaveManager.SetInt("ArcadePlayed", 0);
        }
        if (!SaveManager.HasKey("TournamentPlayed"))
        {
            SaveManager.SetInt("TournamentPlayed", 0);
        }
        if (!SaveManager.HasKey("ArcadeWon"))
        {
            SaveManager.SetInt("ArcadeWon", 0);
        }
        if (!SaveManager.HasKey("TournamentWon"))
        {
            SaveManager.SetInt("TournamentWon", 0);
        }
    }

    // Use this for initialization

    void Start()
    {
        // Lerp with t = 1 returns toPos, so toPos keeps the value set in OnEnable.
        toPos = Vector3.Lerp(fromPos, toPos, 1);

        PrivadorPlugin.PrivadorAnalytics.GetInstance().LogEvent("Current Screen Visited : Main Menu");
        PrivadorPlugin.PrivadorAds.GetInstance().ShowBanner();
        PrivadorPlugin.PrivadorGPGS.GetInstance().Activate();

        // Each button needs a child named Text carrying Text and Shadow, and i must stay below
        // four because the cache arrays have four slots.
        for (int i = 0; i < menuButtons.Length; i++)
        {
            buttonText[i] = menuButtons[i].transform.FindChild("Text").GetComponent<Text>();
            buttonTextShadow[i] = menuButtons[i].transform.FindChild("Text").GetComponent<Shadow>();
        }

        // A pending screenToStart highlights slot 2 (Store) and is then reset to NONE so it
        // applies only once; otherwise slot 0 (Arcade) is highlighted.
        if (SingleTon<GameManager>.Instance.screenToStart != UIEnums.UIScreenID.NONE)
        {
            menuButtons[2].GetComponent<Image>().sprite = highlightSprite;
            buttonText[2].color = new Color(255, 255, 255);
            buttonTextShadow[2].effectColor = new Color(255, 255, 255, 0.501f);
            SingleTon<GameManager>.Instance.screenToStart = UIEnums.UIScreenID.NONE;
        }
        else
        {
            menuButtons[0].GetComponent<Image>().sprite = highlightSprite;
            buttonText[0].color = new Color(255, 255, 255);
            buttonTextShadow[0].effectColor = new Color(255, 255, 255, 0.501f);
        }

        SingleTon<GameManager>.Instance.SetGameState(GameManager.GameState.Menu);
        SingleTon<GameManager>.Instance.DisableAllPowerups();
    }

	// Update is called once per frame


	void Update ()
	{
	    if (SingleTon<QuestManager>.Instance.IsQuestDataAvailable && !isDisplayed)
	    {
	        isDisplayed = true;
	    }
        // The back key closes the credits screen when it is open; otherwise it asks before
        // quitting, with no callback for declining.
        if (Input.GetKeyDown(KeyCode.Escape))
	    {
	        if (CreditsScreen.Instance.IsCreditsActive)
	        {
	            CreditsScreen.Instance.EnableScreen(false);
	        }
	        else
	        {
	            UIPopUpManager.Instance.ShowPopup("Would you like to quit the game?", QuitYesEvent, null);
	        }
	    }
	    // Refreshed every frame so the label follows sign-in changes made anywhere.
	    SetGPGSButtonText();
	}

    private void QuitYesEvent()
    {
        // The exit interstitial is requested only when GetInstance yields an ads instance;
        // Application.Quit runs either way.
        if (PrivadorPlugin.PrivadorAds.GetInstance())
        {
            PrivadorPlugin.PrivadorAds.GetInstance().ShowInterstitialAtExit();
        }
        Application.Quit();
    }
    /// <summary>
    /// Slides the quest panel in over half a second, holds it for duration seconds, then slides it
    /// back; each yield on StartCoroutine waits for that move to finish.
    /// </summary>
    private IEnumerator DisplayQuest(float duration)
    {
        Debug.Log("Display Quest Called");
        yield return StartCoroutine(LerpTo(0.5f, toPos));
        yield return new WaitForSeconds(duration);
        yield return StartCoroutine(LerpTo(0.5f, fromPos));
    }

    /// <summary>
    /// Advances t by deltaTime times 1/duration each frame: for 0.5 seconds at 60 frames per second
    /// that is about 0.033 per frame, so roughly 30 frames. The parameter toPos hides the field of
    /// the same name.
    /// </summary>
    private IEnumerator LerpTo(float duration, Vector3 toPos)
    {
        Vector3 originalPos = dailyQuest.transform.GetComponent<RectTransform>().anchoredPosition;
        displayText.text = SingleTon<QuestManager>.Instance.GetCurrentQuestDescription();

        float t = 0f;
        float rate = 1 / duration;
        while (t < 1)
        {
            t += Time.deltaTime*rate;
            // anchoredPosition is a Vector2, so the z of each Vector3 is dropped; the assignment
            // after the loop leaves the panel exactly on target.
            dailyQuest.transform.GetComponent<RectTransform>().anchoredPosition = Vector3.Lerp(originalPos, toPos, t);
            yield return null;
        }

        dailyQuest.transform.GetComponent<RectTransform>().anchoredPosition = toPos;
    }

    //Coins text
    public void SetCoinsText(int scoreToShow) {
        // Starts one ticker per registered Text, each counting from the coin total GameManager
        // reports at that moment to scoreToShow.
        foreach (Text text in scoreTexts) {
            int oldScore = SingleTon<GameManager>.Instance.GetAvailableCoins();
            // The last argument is 3% of the difference, truncated: 200 to 500 gives 300 * 0.03 =
            // 9, and any difference under 34 gives 0.
            StartCoroutine(Gratification.Instance.ScoreTicker(oldScore, scoreToShow, text, (int)(Mathf.Abs(scoreToShow - oldScore) * 0.03f)));
        }
    }

    /// <summary>
    /// Plays the click sound at the button, then dispatches on the GameObject name, so renaming a
    /// button in the scene drops its action. Screen buttons also move the highlight; Achievements
    /// and Leaderboard only start the GPGS coroutines.
    /// </summary>
    public void OnClick(Button button)
    {
        SingleTon<AudioManager>.Instance.Play(
                            SingleTon<LevelAudioHolder>.Instance.buttonClick,
                            button.gameObject.transform);

        switch (button.name)
        {
            case "Btn_Arcade":
                UIScreenManager.Instance.GoToScreen(UIEnums.UIScreenID.Arcade, true);
                HighLightButton(button);
                break;
            case "Btn_Tournament":
                UIScreenManager.Instance.GoToScreen(UIEnums.UIScreenID.Tournament, true);
                HighLightButton(button);
                break;
            case "Btn_Achievements":
                StartCoroutine(PrivadorPlugin.PrivadorGPGS.GetInstance().ShowAchievements());
                break;
            case "Btn_Store":
                UIScreenManager.Instance.GoToScreen(UIEnums.UIScreenID.Store, true);
                HighLightButton(button);
                break;
            case "Btn_Leaderboard":
                StartCoroutine(PrivadorPlugin.PrivadorGPGS.GetInstance().ShowLeaderBoards());
                break;
            case "Btn_Credits":
                UIScreenManager.Instance.GoToScreen(UIEnums.UIScreenID.Credits, true);
                HighLightButton(button);
                break;
            // These names are matched but do nothing.
            case "LeaderBoards":
                break;
            case "Facebook":
                break;
            case "Twitter":
                break;
            case "GoogleSignIn":
                // Clears any pending GPGS action before signing in or out.
                PrivadorPlugin.PrivadorGPGS.GetInstance().actionToPerform = PrivadorPlugin.PrivadorGPGS.ActionToPerform.None;
                Debug.Log("worked");
                // The branch is chosen from the label text, which SetGPGSButtonText rewrites each
                // frame from localUser.authenticated.
                if (googleText.text == "Sign In")
                {
                    PrivadorPlugin.PrivadorGPGS.GetInstance().Activate();
                    
                }
                else if (googleText.text == "Sign Out")
                {
                    PrivadorPlugin.PrivadorGPGS.GetInstance().SignOut();
                }
                break;
        }
    }

    /// <summary>
    /// Both strings must stay identical to the ones OnClick compares.
    /// </summary>
    public void SetGPGSButtonText()
    {
        googleText.text = Social.Active.localUser.authenticated == false ? "Sign In" : "Sign Out";
    }
    /// <summary>
    /// Resets all four slots to the normal sprite and colours, then highlights the slot mapped to
    /// screenName; any other screen leaves every slot unhighlighted. This uses the Text and Shadow
    /// cached in Start, so it must not run before Start.
    /// </summary>
    public void buttonClicked(UIEnums.UIScreenID screenName)
    {
        for (int i = 0; i < menuButtons.Length; i++)
        {
            menuButtons[i].GetComponent<Image>().sprite = normalSprite;
            buttonText[i].color = new Color(38f / 255, 0.11764706f, 32f / 255, 1);
            buttonTextShadow[i].effectColor = new Color(38f / 255, 0.11764706f, 32f / 255, 0.5019608f);
        }
        if (screenName == UIEnums.UIScreenID.Arcade)
        {
            menuButtons[0].GetComponent<Image>().sprite = highlightSprite;
            buttonText[0].color = new Color(255,255,255);
            buttonTextShadow[0].effectColor = new Color(255, 255, 255, 0.501f);
        }
        if (screenName == UIEnums.UIScreenID.Tournament)
        {
            menuButtons[1].GetComponent<Image>().sprite = highlightSprite;
            buttonText[1].color = new Color(255, 255, 255);
            buttonTextShadow[1].effectColor = new Color(255, 255, 255, 0.501f);
        }
        if (screenName == UIEnums.UIScreenID.Store)
        {
            menuButtons[2].GetComponent<Image>().sprite = highlightSprite;
            buttonText[2].color = new Color(255, 255, 255);
            buttonTextShadow[2].effectColor = new Color(255, 255, 255, 0.501f);
        }
        if (screenName == UIEnums.UIScreenID.Credits)
        {
            menuButtons[3].GetComponent<Image>().sprite = highlightSprite;
            buttonText[3].color = new Color(255, 255, 255);
            buttonTextShadow[3].effectColor = new Color(255, 255, 255, 0.501f);
        }
    }

    /// <summary>
    /// Buttons are compared by reference; a button that is not in menuButtons leaves every slot
    /// unhighlighted.
    /// </summary>
    private void HighLightButton(Button b)
    {
        for (int i = 0; i < menuButtons.Length; i++)
        {
            HighLight(menuButtons[i], menuButtons[i] == b);
        }
    }


    /// <summary>
    /// Reads the first Text and Shadow under the button instead of the cached ones, and stops the
    /// click clip tied to this button's transform.
    /// </summary>
    void HighLight(Button b, bool val)
    {
        b.image.sprite = val ? highlightSprite : normalSprite;
        b.GetComponentInChildren<Text>().color = val ? new Color(255, 255, 255) : new Color(38f / 255,
                0.11764706f, 32f / 255, 1);
        b.GetComponentInChildren<Shadow>().effectColor = val ? new Color(255, 255, 255, 0.501f) : new Color(38f / 255,
                0.11764706f, 32f / 255, 0.5019608f);
        SingleTon<AudioManager>.Instance.StopAudioClip(
                        SingleTon<LevelAudioHolder>.Instance.buttonClick,
                        b.gameObject.transform);
    }
    /// <summary>
    /// These handlers only log the choice.
    /// </summary>
    void OnSelectYes()
    {
        Debug.Log("YES Selected");
    }

    void OnSelectNo()
    {
        Debug.Log("NO selected");
    }

    void OnSelectCancel()
    {
        Debug.Log("Cancel Selected");
    }
}
