using UnityEngine;
using Privador;
using Privador.GameConsts.Enums;

/// <summary>
/// Rounds of a fight: the clock, the end of a round on a knock out or time-up (reported to
/// LevelManager.ShowRoundWinner), the round wins and the best-of-three winner.
/// </summary>
public class FightManager : SingleTon<FightManager>
{
	#region PublicVars
	public Player player1;
	public Player player2;
	public float timeOfEachRound = 60f;
	public int roundsToPlay = 3;
	#endregion

	#region privateVars
	int _player1Wins;
	int _player2Wins;
	int _roundsPlayed;
	int _specialMoveCounter;
	bool _isRoundActive;
	float _timeLeft;
	#endregion

	#region properties
	/// <summary>Number of the round being played or about to start ("Round N").</summary>
	public int CurrentRound { get { return _roundsPlayed + 1; } }
	public bool IsRoundActive { get { return _isRoundActive; } }
	public float TimeLeft { get { return _timeLeft; } }
	public int SpecialMoveCount { get { return _specialMoveCounter; } }
	#endregion

	#region Round
	/// <summary>
	/// Called by LevelManager once "Round N" and "FIGHT!" have been shown: the clock starts.
	/// </summary>
	public void StartCurrentRound()
	{
		_isRoundActive = true;
		_timeLeft = timeOfEachRound;
		Debug.Log("Round " + CurrentRound + " started");
		UpdateTimerText();
	}

	void Update()
	{
		if (!_isRoundActive)
			return;
		// The clock holds while the tutorial is being taught.
		if (!SingleTon<GameManager>.Instance.IsTutorialActive)
			_timeLeft = Mathf.Max(0f, _timeLeft - Time.deltaTime);
		UpdateTimerText();
		if (_timeLeft <= 0f)
			OnTimeUp();
	}

	void UpdateTimerText()
	{
		int seconds = Mathf.CeilToInt(_timeLeft);
		if (HUD.Instance == null)
			return;
		HUD.Instance.IsTimerBelowTen = seconds < 10;
		HUD.Instance.UpdateFightTimer(seconds.ToString());
	}

	/// <summary>Health told us a fighter is down: the other one takes the round.</summary>
	public void OnPlayerKnockedOut(Player player)
	{
		EndRound(player.playerType == PlayerType.Player1 ? 2 : 1, false);
	}

	void OnTimeUp()
	{
		float p1 = player1 ? player1.Health.HealthFraction : 0f;
		float p2 = player2 ? player2.Health.HealthFraction : 0f;
		int id = p1 > p2 ? 1 : (p2 > p1 ? 2 : 3);
		EndRound(id, true);
	}

	/// <summary>
	/// id 1: player1 took the round, 2: player2, 3: draw (a win for both). Counted once per round.
	/// </summary>
	void EndRound(int id, bool isTimeUp)
	{
		if (!_isRoundActive)
			return;
		_isRoundActive = false;
		_roundsPlayed++;
		if (id == 1 || id == 3) _player1Wins++;
		if (id == 2 || id == 3) _player2Wins++;
		Debug.Log("Round " + _roundsPlayed + " over" + (isTimeUp ? " (time up)" : "") + ": " + (id == 1 ? "Player1" : id == 2 ? "Player2" : "draw")
			+ " - wins " + _player1Wins + ":" + _player2Wins);

		Player winner = id == 1 ? player1 : id == 2 ? player2 : null;
		if (winner && !winner.IsKnockedOut)
		{
			winner.Combat.CancelAttack();
			winner.ChangeState(PlayerStates.Victory);
		}

		SingleTon<LevelManager>.Instance.ShowRoundWinner(id, isTimeUp);
	}
	#endregion

	#region Fight
	/// <summary>
	/// Best of three: NoOne until a side has 2 round wins or all rounds were played.
	/// </summary>
	public Winner GetFightWinner()
	{
		bool p1Done = _player1Wins >= 2;
		bool p2Done = _player2Wins >= 2;
		if (p1Done || p2Done || _roundsPlayed >= roundsToPlay)
		{
			if (_player1Wins > _player2Wins) return Winner.Player1;
			if (_player2Wins > _player1Wins) return Winner.Player2;
			return Winner.Draw;
		}
		return Winner.NoOne;
	}

	public void ResetFight()
	{
		_player1Wins = 0;
		_player2Wins = 0;
		_roundsPlayed = 0;
		_specialMoveCounter = 0;
		_isRoundActive = false;
		_timeLeft = timeOfEachRound;
	}

	public void IncrementSpecialMoveCounter()
	{
		_specialMoveCounter++;
		Debug.Log("Special moves this fight: " + _specialMoveCounter);
	}
	#endregion
}
