using UnityEngine;
using Privador.UI;
using Privador.GameConsts.Enums;

/// <summary>
/// Grants XP to player 1's fighter at the end of a fight, by the result, doubled by the DoubleXP
/// power-up. Every ability gets the XP; "LEVEL UP" is shown when any level rises.
/// </summary>
public class PlayerXPSystem : SingleTon<PlayerXPSystem>
{
	public int winXP = 100;
	public int drawXP = 50;
	public int lossXP = 25;
	public int tournamentMatchXP = 150;
	public int tournamentWinXP = 300;

	// LevelManager clears the power-ups when the fight ends, before the game over, so the
	// DoubleXP used in this fight is remembered here (this object lives for the fight's scene).
	private bool _isDoubleXP;

	public void EnableDoubleXP()
	{
		_isDoubleXP = true;
	}

	public void UpdatePlayerXP()
	{
		int xp = GetXP(GameOverScreen.gameOverType);
		if (xp == 0)
			return;
		if (_isDoubleXP)
			xp *= 2;
		_isDoubleXP = false;

		Players player = SingleTon<GameManager>.Instance.player1;
		bool isLevelUp = false;
		isLevelUp |= SingleTon<PlayerXPSaveSystem>.Instance.AddXP(player, PlayerAbilities.Health, xp);
		isLevelUp |= SingleTon<PlayerXPSaveSystem>.Instance.AddXP(player, PlayerAbilities.Attack, xp);
		isLevelUp |= SingleTon<PlayerXPSaveSystem>.Instance.AddXP(player, PlayerAbilities.Special, xp);
		Debug.Log(player + " gained " + xp + " XP");

		if (isLevelUp)
			StartCoroutine(Gratification.Instance.LevelUpText("LEVEL UP"));
	}

	private int GetXP(GameOverState state)
	{
		switch (state)
		{
		case GameOverState.ArcadeWon:
			return winXP;
		case GameOverState.ArcadeDraw:
			return drawXP;
		case GameOverState.ArcadeMatchLost:
		case GameOverState.TournamentLost:
			return lossXP;
		case GameOverState.TournamentMatchWon:
			return tournamentMatchXP;
		case GameOverState.TournamentWon:
			return tournamentWinXP;
		default:
			return 0;
		}
	}
}
