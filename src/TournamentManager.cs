/*
 * Runs a knockout tournament whose bracket is stored in GameManager.tournamentFixure, keyed by
 * RoundID values, so a new TournamentManager resumes from it. On the first start, a list of eight
 * players from PlayersList is stored as round 1; later starts pick up the last stored round. Each
 * fight takes the first two entries of the current round. A win builds the next round with player1
 * in slot 0, and a loss simulates every remaining round so the full bracket can still be
 * displayed.
 */
using System.Linq;using UnityEngine;
using Privador;
using System.Collections.Generic;

public class TournamentManager : SingleTon<TournamentManager>
{
	/// <summary>
	/// The keys of GameManager.tournamentFixure: the players of each round, then the winner.
	/// </summary>
	public enum RoundID
	{
		Round1 = 1,
		Round2 = 2,
		FinalRound = 3,
		FinalMatch = 4,
	}

	public List<GameConsts.Enums.Players> _playersInTournament;
	private bool _isTournamentFixureDisplayed;


	/// <summary>
	/// Holds the key of the latest stored round, from 1 to 4 as in RoundID.
	/// </summary>
	int _tournamentRoundIndex = (int)RoundID.Round1;

	private void Start()
	{
		// A list is drawn on every Start but is replaced below when a bracket already exists.
		_playersInTournament = SingleTon<PlayersList>.Instance.GetRandomPlayers( 8, SingleTon<GameManager>.Instance.player1);

		if( SingleTon<GameManager>.Instance.tournamentFixure.Count == 0 )
		{
			SingleTon<GameManager>.Instance.tournamentFixure.Add( _tournamentRoundIndex, _playersInTournament );
		}
		else
		{
			// Resumes from the most recently added round and its players.
			_tournamentRoundIndex 		= SingleTon<GameManager>.Instance.tournamentFixure.Keys.Last();
			_playersInTournament		= SingleTon<GameManager>.Instance.tournamentFixure.Values.Last();
		}
	}

	private void Update()
	{
		// Waits until the fixture UI exists, then fills it once for this manager.
		if( TournamentFixureUI.Instance != null && !_isTournamentFixureDisplayed )
		{
			FillTournamentFixure();
			_isTournamentFixureDisplayed = true;
		}
	}

	public static void FillTournamentFixure()
	{
		foreach( KeyValuePair<int, List<GameConsts.Enums.Players>> item in SingleTon<GameManager>.Instance.tournamentFixure )
		{
			TournamentFixureUI.Instance.FillTournamentFixureList( item.Key, item.Value );
		}
	}

	public void StartTournament()
	{
		// The fight always takes the first pair of the current round list.
		SingleTon<GameManager>.Instance.player1 = _playersInTournament[0];
		SingleTon<GameManager>.Instance.player2 = _playersInTournament[1];
		
		SingleTon<LevelManager>.Instance.StartGame();
		
		SingleTon<AchievementTracker>.Instance.TrackAchievement( "Right 2 Fight", false );
		
		HUD.Instance.ShowTournamentFixure(false);
	}

	public void FinishedTournamentFight( GameConsts.Enums.Winner winner )
	{
		if( winner != GameConsts.Enums.Winner.Player1)
		{
			Debug.Log("Lost TOURNAMENET");
			AutoFinishTournament();
			
			CameraManager.Instance.SetPlayerWonState(GameManager.Instance.GetPlayerGO(GameConsts.Enums.PlayerType.Player2).transform);
			HUD.Instance.ShowGameOver(GameConsts.Enums.GameOverState.TournamentLost);
			return;
		}
	
	
		_playersInTournament = GetUpdatedPlayersList();

		// Example: winning FinalRound (3) makes the index 4, FinalMatch, so the one-name list
		// stored under 4 is the winner and the tournament is won.
		_tournamentRoundIndex ++;

		if( _tournamentRoundIndex >= (int)RoundID.FinalMatch )
		{
			SingleTon<GameManager>.Instance.tournamentFixure.Add( _tournamentRoundIndex, _playersInTournament );

			SingleTon<QuestManager>.Instance.DoneQuestEvent( GameConsts.Enums.QuestEventType.TournamentWin );
			HUD.Instance.ShowGameOver(GameConsts.Enums.GameOverState.TournamentWon);
			
			SingleTon<AchievementTracker>.Instance.TrackAchievement( "Champion", false );
		}
		else
		{
			SingleTon<GameManager>.Instance.tournamentFixure.Add( _tournamentRoundIndex, _playersInTournament );
			
			CameraManager.Instance.SetPlayerWonState(GameManager.Instance.GetPlayerGO(GameConsts.Enums.PlayerType.Player1).transform);
			HUD.Instance.ShowGameOver(GameConsts.Enums.GameOverState.TournamentMatchWon);
		}
	}

	private void AutoFinishTournament()
	{
			// Example: a loss in round 2 adds round 3 with two names and round 4 with one, so the
			// bracket always reaches FinalMatch.
			while( _tournamentRoundIndex < (int)RoundID.FinalMatch )
			{
			_playersInTournament = GetUpdatedPlayersList( false );
			
			_tournamentRoundIndex ++;
			
			SingleTon<GameManager>.Instance.tournamentFixure.Add( _tournamentRoundIndex, _playersInTournament );
			
			}
	}

	private List<GameConsts.Enums.Players> GetUpdatedPlayersList( bool isPlayerWon = true )
	{
		List<GameConsts.Enums.Players>	playersList		= new List<GameConsts.Enums.Players>();
		
		// i steps by 2, pairing entries 0-1, 2-3 and so on, so 8 names give 4, 4 give 2 and 2 give
		// 1. A lone last entry in an odd-sized list gets no pair.
		for( int i = 0; i < _playersInTournament.Count-1;i ++, i++ )
		{
			playersList.Add( GetRandomWinner( _playersInTournament[i], _playersInTournament[i+1] ) );
		}

		if( isPlayerWon )
		{
			// The first pair held this fight, which player1 won, so the coin flip for slot 0 is
			// overridden.
			playersList[0]					= SingleTon<GameManager>.Instance.player1;
		}
		else
		{
			// After a loss, if player1 held slot 0, its slot 1 opponent goes through. Otherwise
			// the pair is decided randomly, which is what happens in every later simulated round.
			if( _playersInTournament[0] == SingleTon<GameManager>.Instance.player1 )
			{
				playersList[0]				= _playersInTournament[1];
			}
			else
			{
				playersList[0]				= GetRandomWinner( _playersInTournament[0], _playersInTournament[1] );
			}
		}

		return playersList;
	}

	private GameConsts.Enums.Players GetRandomWinner( GameConsts.Enums.Players player1, GameConsts.Enums.Players player2 )
	{
		// Random.value lies in [0,1], so each side wins about half the time.
		if( Random.value < 0.5f )
			return player1;

		return player2;
	}

}
