using UnityEngine;
using System.Collections;
using Privador.GameConsts;
using UnityEngine.UI;
using Privador.UI;
using Privador;
using Privador.GameConsts.Enums;


/// <summary>
/// This is key class to keep in terms to manage states of the overall game. 
/// </summary>
public class LevelManager : SingleTon<LevelManager>
{
	#region PublicVars
	public enum LevelState
	{
		None,
		LocationIntro,
		Char1Intro,
		Char2Intro,
		InFight,
		EndFight,
	}
	#endregion

	#region privateVars
	bool _fightWinnerDisplayed = false;
	Player _player1;
	Player _player2;

	CameraManager _camMgr;
	GameObject _introObj;
	#endregion

	#region properties

	public bool CanContinuePlay { get; private set; }
	public bool LevelIntroDone { get; set; }

	public bool fightMsgShown { get; set; }
	#endregion

	public PlayersList list;
	public LevelState currentLevelState;

	void Start ()
	{
		_camMgr = CameraManager.Instance;

		_introObj = GameObject.Find ("Intro_Animation_objects");

		if(_introObj)
			_camMgr.GetIntroObjects(_introObj.transform);
		
		switch(SingleTon<GameManager>.Instance.gameType)
		{
			//For arcade game.....
		case GameType.Arcade:
			StartGame();
			break;

		default:
			TournamentManager.Instance._playersInTournament = null;
			HUD.Instance.ShowTournamentFixure(true);
			break;
		}

		QTButtonManager.QuickTimeOutput += QTSuccessOrFail;

		LevelAudio levelAudio = FindObjectOfType(typeof(LevelAudio)) as LevelAudio;
		if(levelAudio == null)
			Instantiate(Resources.Load("Audio/LevelAudio"), Vector3.zero, Quaternion.identity); 
				
		//Update the game manager state
		GameManager.Instance.SetGameState(GameManager.GameState.InGame);
	}

	public void StartGame()
	{
		LoadPlayers();
		UIScreenManager.Instance.GoToScreen(UIEnums.UIScreenID.HUD, true);
		StartIntro();
	}

	public void StartIntro()
	{
		if(_introObj) _camMgr.SetState(CameraStates.LocationIntro);
		else _camMgr.SetState(CameraStates.Fighting);
	}
	

	void OnDestroy()
	{
		QTButtonManager.QuickTimeOutput -= QTSuccessOrFail;
	}

	#region LoadPlayers
	/// <summary>
	/// Called on game start to Initialize the players.
	/// </summary>
	public void LoadPlayers()
	{
		StartCoroutine ("LoadAndInitializePlayers");
	}
	#endregion
	
	#region privateMethods
	private IEnumerator LoadAndInitializePlayers()
	{
		while(SingleTon<PlayersList>.Instance == null) yield return null;

		// Both fighters are spawned in the same frame, and Idle is set only after the end of the
		// frame, once SetUpPlayer on each has run.
		Player p1 = SingleTon<PlayersList>.Instance.LoadPlayer (SingleTon<GameManager>.Instance.player1, PlayerType.Player1);
		Player p2 = SingleTon<PlayersList>.Instance.LoadPlayer (SingleTon<GameManager>.Instance.player2, PlayerType.Player2);
		
		yield return new WaitForEndOfFrame();
		
		if(p1 != null)
			p1.ChangeState(PlayerStates.Idle);

		if(p2 != null) 
		{
			p2.ChangeState(PlayerStates.Idle);
			// Player2 always gets an AIController. On the first arcade fight without the saved
			// TutorialDone flag, TutorialAI is added on top of it.
			p2.GetOrAddComponent<AIController>();

			//For Tutorial Purpose, Load the tutorial AI
			if(!SaveManager.GetBool ("TutorialDone") && SingleTon<GameManager>.Instance.gameType == GameType.Arcade)
			{
				p2.GetOrAddComponent<TutorialAI>();
				SingleTon<GameManager>.Instance.IsFirstFight = true;
				SingleTon<GameManager>.Instance.IsTutorialActive = true;
			}	

			if(SingleTon<GameManager>.Instance.IsFirstFight)
			{
				// In a first fight, the opponent's total health is reduced by 0.25 before the
				// round starts.
				p2.Health.ReduceTotalHealthBy(0.25f);
			}

		}

		//While carrying an event..let the players know
		FightManager.Instance.player1 = p1;
		FightManager.Instance.player2 = p2;

		_player1 = p1;
		_player2 = p2;

		// If either LoadPlayer returned null, these lines throw, because _player1 and _player2 are
		// dereferenced with no check.
		HUD.Instance.ResetSpecialMove(_player1.playerType);
		HUD.Instance.ResetSpecialMove(_player2.playerType);
	}
	#endregion

	#region Round UI Display
	public void ShowRoundNum(int num)
	{
		StartCoroutine ("ShowRoundNumber", num);
	}

	/// <summary>
	/// Show the text for FIGHT! and ROUND[NO] on the screen.....
	/// Rotate text from bottom to center of the screen when this round starts.
	/// </summary>
	/// <returns>The round number.</returns>
	/// <param name="num">Number.</param>
	private IEnumerator ShowRoundNumber(int num)
	{
		CanContinuePlay = false;
		// CanContinuePlay stays false until both the "Round N" text and the "FIGHT!" text have
		// finished, so play resumes only after the round has been announced.
		yield return StartCoroutine (Gratification.Instance.LevelUpText ("Round " + num, .8f));	

		//make the Fight Text Visible
		yield return StartCoroutine(Gratification.Instance.LevelUpText ("FIGHT!", .8f));
		CanContinuePlay = true;

		// The round is started only after the intro texts, so the round logic never runs during
		// the announcement.
		SingleTon<FightManager>.Instance.StartCurrentRound();

		if(SingleTon<GameManager>.Instance.IsTutorialActive && !SingleTon<TutorialManager>.Instance.IsTutorialStarted)
		{
			yield return new WaitForSeconds(1);
			HUD.Instance.ShowPowerUpTutorial();
		}
	}
	#endregion

	#region showWinner
	/// <summary>
	/// called from FightManager when player has successfully attacked the required way... 
	/// </summary>
	public void ShowRoundWinner(int id, bool isTimeUp = false)
	{
		StartCoroutine (ShowRoundWin (id, isTimeUp));
	}

	/// <summary>
	/// Shows the round win text....Moves the text to centre....Once Text reaches the centre..
	/// make other player fall down....
	/// </summary>
	/// <returns>The round win.</returns>
	private IEnumerator ShowRoundWin(int id, bool isTimeUp = false)
	{
		CanContinuePlay = false;

		//Show the end of the round and no one has a win. anyone would be acceptable....
		yield return StartCoroutine(Gratification.Instance.LevelUpText (isTimeUp?"TIME UP!":"ROUND FINISHED!"));

		string name = string.Empty;
		// An id of 1 means player1 took the round, 2 means the opponent did, and 3 means a draw.
		// Any other id leaves the text empty.
		switch(id)
		{
		case 1:
			name = "YOU WON";
			break;
		case 2:
			name = "YOU LOST";
			break;
		case 3:
			name = "DRAW!";
			break;
		}

		//show the player wins decalration
		yield return StartCoroutine(Gratification.Instance.LevelUpText (name));
		
		Winner winner = SingleTon<FightManager>.Instance.GetFightWinner();

		// NoOne means the fight is not over yet. In that case the players are respawned for the
		// next round instead of a game-over screen being shown.
		if(winner != Winner.NoOne)
		{
			SingleTon<GameManager>.Instance.DisableAllPowerups();

			if(SingleTon<GameManager>.Instance.gameType == GameType.Arcade)
			{
				Debug.Log ("Fight finished winner is : " + winner);
				//show the game over panel for displaying.....
				ShowFightWinner(winner);

				if(winner == Winner.Player1)
				{
					SingleTon<QuestManager>.Instance.DoneQuestEvent(QuestEventType.ArcadeWin);
				}
			}
			else if (SingleTon<GameManager>.Instance.gameType == GameType.Tournament)
			{
				SingleTon<FightManager>.Instance.ResetFight();
				SingleTon<TournamentManager>.Instance.FinishedTournamentFight(winner);
			}
		}
		else 
		{
			//Ad Thing
			if(PrivadorPlugin.PrivadorAds.GetInstance())
				PrivadorPlugin.PrivadorAds.GetInstance().ShowInterstitial();

			//once our wins are declared.....perform the fade effect....and respawn the characters.....
			CameraFade.StartAlphaFade(Color.black, false, 1.5f, .3f, ResetPlayers);

			//Display the text that says how many wins player has and how many opponent has....
			HUD.Instance.DisplayWins(id);
		}
	}
	
	/// <summary>
	/// Kills the currently loaded players and respawns again......
	/// </summary>
	private void ResetPlayers()
	{
		// The old fighters are destroyed before LoadPlayers spawns new copies at the base
		// positions. CanContinuePlay is set back to true only when the fade-in completes.
		Destroy (_player1.gameObject);
		Destroy (_player2.gameObject);

		LoadPlayers ();

		CameraManager.Instance.ResetImmediate = true;
		CameraFade.StartAlphaFade(Color.black, true, 1.5f, 0, ()=>
								  {
									CanContinuePlay = true;	
		                          });
	}
	#endregion

	#region Victory FIGHT State

	/// <summary>
	/// Show the Victory Text and send the camera to loser and stop character....
	/// </summary>
	/// <param name="winner">Winner.</param>
	public void ShowFightWinner(Winner winner)
	{
		// This guard lets the fight result show at most once per LevelManager, even if it is
		// called again.
		if(!_fightWinnerDisplayed)
		{
			StartCoroutine ("ShowFightWinnerInfo", winner);
			_fightWinnerDisplayed = true;
		}
	}

	private IEnumerator ShowFightWinnerInfo(Winner winner)
	{
		CanContinuePlay = false;	

		string str = string.Empty;
		var state = GameOverState.None;

		Transform playerWon = null, loser = null;

		switch(winner)
		{
		case Winner.Player1:
			str = "YOU WON THE FIGHT!";
			state = GameOverState.ArcadeWon;
			playerWon = SingleTon<GameManager>.Instance.GetPlayerGO(PlayerType.Player1).transform;
			loser = SingleTon<GameManager>.Instance.GetPlayerGO(PlayerType.Player2).transform;
			break;

		case Winner.Player2:
			str = "YOU HAVE LOST THE FIGHT!";
			state = GameOverState.ArcadeMatchLost;
			playerWon = SingleTon<GameManager>.Instance.GetPlayerGO(PlayerType.Player2).transform;
			loser = SingleTon<GameManager>.Instance.GetPlayerGO(PlayerType.Player1).transform;
			break;
			

		case Winner.Draw:
			str = "THIS FIGHT IS A DRAW!";
			state = GameOverState.ArcadeDraw;
			playerWon = SingleTon<GameManager>.Instance.GetPlayerGO(PlayerType.Player1).transform;
			loser = SingleTon<GameManager>.Instance.GetPlayerGO(PlayerType.Player2).transform;
			break;
		}
		
		yield return StartCoroutine(Gratification.Instance.LevelUpText (str));	
		// The loser is hidden after the text, and the camera then focuses on playerWon. In a draw,
		// Player1 counts as playerWon.
		loser.gameObject.SetActive(false);

		CameraManager.Instance.SetPlayerWonState(playerWon);
		HUD.Instance.ShowGameOver(state);
	}
	#endregion

	public void ResetLevelIntro()
	{
		LevelIntroDone = false;
		CanContinuePlay = false;
	}

	#region Updates
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.G))
		{
			DeploySpecialMove();
		}
		LevelStateUpdate ();
	}

	void LevelStateUpdate()
	{
		switch(currentLevelState)
		{
		case LevelState.LocationIntro:

			break;
			
		//for character 1
		case LevelState.Char1Intro:

			break;
			
		//for character 2
		case LevelState.Char2Intro:

			break;
		}
	}
	#endregion

	#region SpecialMove
	public void DeploySpecialMove()
	{
		// A QTButtonManager is spawned from Resources. Its QuickTimeOutput event, subscribed in
		// Start, reports the result to QTSuccessOrFail.
		Instantiate(Resources.Load("ButtonPrefab/QTButtonManager", 
		                           typeof(GameObject)), Vector3.zero, Quaternion.identity);

		_player1.ChangeState(PlayerStates.SpecialMoveWait);
		_player2.ChangeState(PlayerStates.SpecialMoveWait);
	}

	private void QTSuccessOrFail(bool isSuccess)
	{
		//if success..
		if(isSuccess)
		{
			_player1.ChangeState(PlayerStates.SpecialMove);
			_player2.ChangeState(PlayerStates.SpecialMoveReceive);

			_player1.AnimController.SetSpecialMoveID(_player1.m_SpecialMoveId);
			// Both animators get player1's special-move id, so the attack and the receive
			// animations match.
			_player2.AnimController.SetSpecialMoveID(_player1.m_SpecialMoveId);

			// Player2 is snapped to an offset that depends on the move id, so the two animations
			// line up.
			_player2.Combat.HardSnapToTarget(SingleTon<SpecialMoveManager>.Instance.GetOffsetValue (_player1.m_SpecialMoveId));
		}
		else
		{
			_player1.ChangeState(PlayerStates.Idle);
			_player2.ChangeState(PlayerStates.Idle);
		}
	}
	#endregion
}
