/*
 * Shows the end-of-match result and routes the player onward. A caller sets the static
 * gameOverType before this object is enabled. OnEnable reads it once to set the result text and
 * colour and to choose which button group is shown. It also awards coins and increments saved play
 * and win counters, which are sent on to the leaderboard and quest trackers. OnDisable resets the
 * type to None, so each showing needs it set again, and button presses arrive through the base
 * class's OnClick wiring and are dispatched by GameObject name.
 */
using UnityEngine;
using UnityEngine.UI;
using Privador;
using Privador.UI;
using Privador.GameConsts;

public class GameOverScreen : UIScreen {
	private static GameOverScreen _instance;
	public static GameOverScreen Instance {
		get{ return _instance;}
	}

	/// <summary>
	/// Static so it can be set before an instance exists or is enabled; OnDisable clears it.
	/// </summary>
	public static Enums.GameOverState gameOverType ;

	public GameObject forfeit;
	public Text resultText;
	public Text coinsText;
	public GameObject arcadeButtons;
	public GameObject tournamentButtons;
	int arcadePlayed;
	int arcadeWon;
	int tournamentWon;
	int tournamentPlayed;
    private static string _TwitterURL = "http://www.gamestudio.example/brothersGame/socialshare.php?s=twitter";
    
	public override void Awake () {
		base.Awake ();
		_instance = this;
		// Opening this screen marks the first fight as over in the shared GameManager.
		SingleTon<GameManager>.Instance.IsFirstFight = false;

	}

    private void OnEnable()
    {
        SingleTon<GameManager>.Instance.SetGameState(GameManager.GameState.EndGame);
        // Unity objects convert to false when missing or destroyed, so the ad coroutine starts
        // only when the video-ad singleton exists.
        if (SingleTon<PrivadorPlugin.PrivadorVideoAds>.Instance)
            StartCoroutine(SingleTon<PrivadorPlugin.PrivadorVideoAds>.Instance.ShowAdWhenReady());
        
		// Each counter update is a read, increment and write on SaveManager: with ArcadePlayed
		// stored as 4, the case saves and reports 5. A value with no matching case, such as None,
		// changes nothing on the screen and records nothing.
		switch (gameOverType) {
            case Enums.GameOverState.ArcadeMatchLost:{
                arcadeButtons.SetActive(true);
                resultText.text = "YOU LOST";
                changeResultTextColour(1, 0, 0);
                coinsText.text = SaveManager.GetInt("TotalCoins").ToString();
                arcadePlayed = SaveManager.GetInt("ArcadePlayed");
                arcadePlayed++;
                SaveManager.SetInt("ArcadePlayed", arcadePlayed);
                SingleTon<LeaderboardTracker>.Instance.TrackLeaderBoard("ArcadePlayed", arcadePlayed);
                SingleTon<QuestManager>.Instance.DoneQuestEvent(Enums.QuestEventType.ArcadeLost);
                SingleTon<QuestManager>.Instance.DoneQuestEvent(Enums.QuestEventType.ArcadeParticipate);
                break; }
            // Win cases add coins through GameManager and leave coinsText alone here, while loss
            // and draw cases show the saved TotalCoins directly.
            case Enums.GameOverState.ArcadeWon:{
			
				arcadeButtons.SetActive(true);
				resultText.text = "YOU WON";
				changeResultTextColour(0, 0.8862745f, 0.04313726f);
				SingleTon<AchievementTracker>.Instance.TrackAchievement("Maiden", false);
                SingleTon<GameManager>.Instance.AddCoins(100);
				
				arcadePlayed = SaveManager.GetInt ("ArcadePlayed");
				arcadePlayed++;
				SaveManager.SetInt ("ArcadePlayed", arcadePlayed);
				
				arcadeWon = SaveManager.GetInt ("ArcadeWon");
				arcadeWon++;
				SaveManager.SetInt ("ArcadeWon", arcadeWon);
				SingleTon<LeaderboardTracker>.Instance.TrackLeaderBoard("ArcadePlayed", arcadePlayed);
				SingleTon<LeaderboardTracker>.Instance.TrackLeaderBoard("ArcadeWins", arcadeWon);
				SingleTon<QuestManager>.Instance.DoneQuestEvent(Enums.QuestEventType.ArcadeParticipate);
				break;}
			case Enums.GameOverState.ArcadeDraw:{
				arcadeButtons.SetActive(true);
				resultText.text = "DRAW!";
				changeResultTextColour(1, 0.9647059f, 0);
				coinsText.text = SaveManager.GetInt("TotalCoins").ToString();
				arcadePlayed = SaveManager.GetInt ("ArcadePlayed");
				arcadePlayed++;
				SaveManager.SetInt ("ArcadePlayed", arcadePlayed);
				SingleTon<LeaderboardTracker>.Instance.TrackLeaderBoard("ArcadePlayed", arcadePlayed);
				SingleTon<QuestManager>.Instance.DoneQuestEvent(Enums.QuestEventType.ArcadeParticipate);
				break;}
            // Unlike TournamentMatchWon, this case only shows the result, hides the forfeit button
            // and adds coins; no counters or quest events are updated.
            case Enums.GameOverState.TournamentWon: {
				tournamentButtons.SetActive(true);
				forfeit.SetActive(false);
				resultText.text = "MATCH WON!";
				changeResultTextColour(0, 0.8862745f, 0.04313726f);
                SingleTon<GameManager>.Instance.AddCoins(250);
				break;}
			case Enums.GameOverState.TournamentLost:{
				tournamentButtons.SetActive(true);
				forfeit.SetActive(false);
				resultText.text = "MATCH LOST!";
				changeResultTextColour(1, 0, 0);
				coinsText.text = SaveManager.GetInt("TotalCoins").ToString();
				tournamentPlayed = SaveManager.GetInt ("TournamentPlayed");
				tournamentPlayed++;
				SaveManager.SetInt ("TournamentPlayed", tournamentPlayed);
				SingleTon<LeaderboardTracker>.Instance.TrackLeaderBoard("TournamanetPlayed", tournamentPlayed);
				SingleTon<QuestManager>.Instance.DoneQuestEvent(Enums.QuestEventType.TournamentParticipate);
				break;}
			case Enums.GameOverState.TournamentMatchWon:{
			
				tournamentButtons.SetActive(true);
				resultText.text = "MATCH WON";
				changeResultTextColour(0, 0.8862745f, 0.04313726f);
				SingleTon<AchievementTracker>.Instance.TrackAchievement("Maiden", false);
				SingleTon<GameManager>.Instance.AddCoins(250);
				
				tournamentPlayed = SaveManager.GetInt ("TournamentPlayed");
				tournamentPlayed++;
				SaveManager.SetInt ("TournamentPlayed", tournamentPlayed);
				
				tournamentWon = SaveManager.GetInt ("TournamentWon");
				tournamentWon++;
				SaveManager.SetInt ("TournamentWon", tournamentWon);
				SingleTon<LeaderboardTracker>.Instance.TrackLeaderBoard("TournamanetPlayed", tournamentPlayed);
				SingleTon<LeaderboardTracker>.Instance.TrackLeaderBoard("TournamentWins", tournamentWon);
				SingleTon<QuestManager>.Instance.DoneQuestEvent(Enums.QuestEventType.TournamentParticipate);
				break;}
		}
	}

	private void SetLeaderboardScores(int score){
	}

	/// <summary>
	/// Animates coinsText from the current coin total towards reward. The last argument is 3% of
	/// the gap, truncated after Abs: a reward of 350 with 100 coins gives 250 * 0.03 = 7.5, passed
	/// as 7.
	/// </summary>
	public void SetCoinsText(int reward)
	{
		int initialCoins = SingleTon<GameManager>.Instance.GetAvailableCoins();
        Debug.Log("Reward " + reward + "  " + initialCoins);
		StartCoroutine(Gratification.Instance.ScoreTicker(initialCoins, reward, coinsText, (int)Mathf.Abs((reward - initialCoins) * 0.03f)));
	}

	void changeResultTextColour(float r, float g, float b){
		Color color = new Color (r, g, b);
		resultText.color = color;
	}

	/// <summary>
	/// Replaces the base Update without calling it, so the animator-driven interactability and
	/// self-deactivation in UIScreen.Update do not run for this screen.
	/// </summary>
	public override void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {

			ShowQuitMainMenu();
		}
	}


    /// <summary>
    /// Arcade games return to the main menu at once. Other game types ask for confirmation first,
    /// and only the confirm callback loads the menu and shows an interstitial when the ad instance
    /// exists.
    /// </summary>
    private void ShowQuitMainMenu()
    {
        if (SingleTon<GameManager>.Instance.gameType == Enums.GameType.Arcade)
            SingleTon<GameManager>.Instance.LoadLevel(Enums.Scenes.MainMenu);
        else
            UIPopUpManager.Instance.ShowPopup("Are you sure you want to go back to Main Menu?", () =>
            {
                SingleTon<GameManager>.Instance.LoadLevel(Enums.Scenes.MainMenu);
                if (PrivadorPlugin.PrivadorAds.GetInstance()) PrivadorPlugin.PrivadorAds.GetInstance().ShowInterstitial();
            });
    }
    
	private void QuitYesEvent ()
	{
		Application.Quit ();
	}

	/// <summary>
	/// base.OnClick runs first, so the click sound, any cooldown and the shared Back button still
	/// apply before the name-based cases here.
	/// </summary>
	public override void OnClick (Button button)
	{
		base.OnClick (button);

		switch (button.name) {
		case "MainMenu":
			ShowQuitMainMenu();
			break;
		case "Restart":
            SingleTon<GameManager>.Instance.RestartLevel();
			break;
		case "ForFeit":
            UIPopUpManager.Instance.ShowPopup("ARE YOU SURE YOU WANT TO LEAVE TOURNAMENT?", () =>
            {
                SingleTon<GameManager>.Instance.LoadLevel(Enums.Scenes.MainMenu);
                if (PrivadorPlugin.PrivadorAds.GetInstance()) PrivadorPlugin.PrivadorAds.GetInstance().ShowInterstitial();
            });
			break;
		case "ContinueButton":
			// TournamentLost and TournamentWon go to the fixture screen; any other state, such as
			// TournamentMatchWon, starts the next tournament match directly.
			if(gameOverType == Enums.GameOverState.TournamentLost || gameOverType == Enums.GameOverState.TournamentWon)
                Privador.UI.UIScreenManager.Instance.GoToScreen(Privador.UI.UIEnums.UIScreenID.TournametFixure);
			else
                SingleTon<GameManager>.Instance.StartTournamentMatch();
			break;
		case "FB":
            SingleTon<PrivadorPlugin.PrivadorFb>.Instance.FbShare();
			break;
		case "Twitter":
            Application.OpenURL(_TwitterURL);
			break;
        // screenToStart is stored on GameManager so that UIScreenManager.Awake, in a scene whose
        // name contains MainMenu, opens the store screen first.
        case "Store":            
            SingleTon<GameManager>.Instance.LoadLevel(Enums.Scenes.MainMenu);
            if (PrivadorPlugin.PrivadorAds.GetInstance()) PrivadorPlugin.PrivadorAds.GetInstance().ShowInterstitial();
            SingleTon<GameManager>.Instance.screenToStart = UIEnums.UIScreenID.Store;
			break;
		}
	}

    /// <summary>
    /// Clearing the static type keeps a later enable from replaying the previous result.
    /// </summary>
    void OnDisable()
    {
        gameOverType = Enums.GameOverState.None;
    }
}
