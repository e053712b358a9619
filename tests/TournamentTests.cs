/*
 * Covers a tournament from the player's point of view. The tests check the 500 entry fee, the draw
 * of eight fighters, and match results and payouts. They also check the automatic finish of the
 * bracket after a loss, the final in the Ring, forfeiting, and the shader change when a model is
 * picked. Game.tournamentFixure maps round numbers 1 to 4 to lists of fighters. Enter and Match
 * drive the screens, while Match ends each round by damaging the loser directly.
 */
using System.Collections.Generic;
using System.Linq;
using Privador.GameConsts.Enums;
using Privador.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TournamentTests : HostTest
{
	static GameManager Game { get { return SingleTon<GameManager>.Instance; } }

	static List<Players> Round(TournamentManager.RoundID id)
	{
		// RoundID is cast to the dictionary key, and keys run from 1 to 4.
		return Game.tournamentFixure[(int)id];
	}

	static string BodyShader(string model)
	{
		// Follows a fixed hierarchy path. If any part is missing, Find returns null and the call
		// throws.
		return GameObject.Find("TournamentModels/" + model + "/Model/Model/Geometry/Body_geo").GetComponent<Renderer>().material.shader.name;
	}

	/// <summary>Each fighter of the next round is one of its pair in the round before.</summary>
	static void AssertPairs(List<Players> before, List<Players> next)
	{
		// Fighters 2i and 2i+1 form pair i. For example, 8 fighters give 4 winners.
		Assert.Equal(before.Count / 2, next.Count);
		for (int i = 0; i < next.Count; i++)
			Assert.Contains(next[i], new[] { before[2 * i], before[2 * i + 1] });
	}

	/// <summary>TutorialDone and coins saved, Monty picked, Fight pressed: the fixture of the first round is on view.</summary>
	string Enter(int coins = 2000)
	{
		// TutorialDone avoids the lock popup. The default 2000 coins covers the 500 fee.
		SaveManager.SetBool("TutorialDone", true);
		SaveManager.SetInt("TotalCoins", coins);
		return Run("click Btn_Tournament", "tap Monty", "click Fight");
	}

	/// <summary>Continue on the fixture, then two rounds each ended by knocking the loser out through its Health.</summary>
	void Match(PlayerType loser)
	{
		Run("click Continue");
		for (int round = 0; round < 2; round++)
		{
			// Popups and the intro have to be cleared before a round goes active. The 60-try limit
			// keeps the loop from hanging.
			for (int i = 0; i < 60 && !SingleTon<FightManager>.Instance.IsRoundActive; i++)
				Run("click Close", "tap", "wait 0.5");
			Run("click Close");
			// 100000 is far above any max health, so one hit ends the round.
			Game.GetPlayer(loser).Health.DoDamageSpecialAttack(100000);
		}
		// Waits at most 40 half-second steps for the GameOver screen.
		for (int i = 0; i < 40 && Screen != UIEnums.UIScreenID.GameOver; i++)
			Run("click Close", "wait 0.5");
	}

	[Fact]
	public void TappingAModelPicksPlayerOneAndSwapsTheShaders()
	{
		SaveManager.SetBool("TutorialDone", true);
		Run("click Btn_Tournament", "tap Monty");
		Assert.True(Logged("Ray hit something Monty"));
		Assert.Equal(Players.Monty, Game.player1);
		// The picked model gets the unlit shader, and the others get vertex-lit.
		Assert.Equal("Mobile/Unlit (Supports Lightmap)", BodyShader("Monty"));
		Assert.Equal("Mobile/VertexLit", BodyShader("David"));

		Run("tap David");
		Assert.Equal(Players.David, Game.player1);
		Assert.Equal("Mobile/Unlit (Supports Lightmap)", BodyShader("David"));
		Assert.Equal("Mobile/VertexLit", BodyShader("Monty"));
	}

	[Fact]
	public void FightTakesTheFeeDrawsTheBracketAndShowsTheFixture()
	{
		// 499 is one coin short of the 500 fee, so Fight stays inactive and no coins are taken.
		Assert.Contains("no active interactable button Fight", Enter(499));
		Assert.Equal(499, Game.GetAvailableCoins());

		Run("click Back");
		Enter(600);
		// 600 - 500 = 100.
		Assert.Equal(100, Game.GetAvailableCoins());
		Assert.Equal(GameType.Tournament, Game.gameType);
		Assert.Equal(UIEnums.UIScreenID.TournametFixure, Screen);
		Assert.NotEqual(Scenes.Ring, Game.GetCurrentScene());

		List<Players> bracket = Round(TournamentManager.RoundID.Round1);
		// The player always takes the first slot, among eight different fighters.
		Assert.Equal(Players.Monty, bracket[0]);
		Assert.Equal(8, bracket.Distinct().Count());
		string shown = Run("show");
		Assert.Contains("A1-1: Monty", shown);
		// TheHammer is displayed with a space.
		Assert.Contains("B1-4: " + (bracket[7] == Players.TheHammer ? "The Hammer" : bracket[7].ToString()), shown);
		List<Image> icons = TournamentFixureUI.Instance.groupARound1Images;
		// Icon sprites are named after the fighter enum, in bracket order.
		Assert.Equal(bracket.Select(p => p.ToString()), icons.Select(i => i.sprite.name));
	}

	[Fact]
	public void WonMatchPays250AndContinueButtonLoadsTheNextRound()
	{
		Enter();
		Match(PlayerType.Player2);
		Assert.Contains("Result: MATCH WON", Run("show"));
		// 2000 - 500 fee + 250 = 1750.
		Assert.Equal(1750, Game.GetAvailableCoins());
		Assert.Equal(1, SaveManager.GetInt("TournamentPlayed"));
		Assert.Equal(1, SaveManager.GetInt("TournamentWon"));
		Assert.True(Logged("Achievement Right 2 Fight"));
		Assert.True(Logged("Leaderboard TournamentWins"));

		Run("click ContinueButton");
		Assert.Equal(UIEnums.UIScreenID.TournametFixure, Screen);
		Assert.NotEqual(Scenes.Ring, Game.GetCurrentScene());
		List<Players> round2 = Round(TournamentManager.RoundID.Round2);
		Assert.Equal(Players.Monty, round2[0]);
		Assert.Contains("A2-1: Monty", Run("show"));

		Run("click Continue", "wait 1");
		Assert.Equal(round2[1], Game.player2);
		Assert.Equal(UIEnums.UIScreenID.HUD, Screen);
	}

	[Fact]
	public void LostMatchFinishesTheBracketToAWinner()
	{
		Enter();
		Match(PlayerType.Player1);
		Assert.Contains("Result: MATCH LOST!", Run("show"));
		// 2000 - 500 = 1500, with no payout after a loss.
		Assert.Equal(1500, Game.GetAvailableCoins());
		Assert.Equal(1, SaveManager.GetInt("TournamentPlayed"));
		Assert.Equal(0, SaveManager.GetInt("TournamentWon"));
		// After the loss the remaining rounds are decided automatically. The player's first
		// opponent moves on in the player's place.
		Assert.Equal(4, Game.tournamentFixure.Count);
		Assert.Equal(Round(TournamentManager.RoundID.Round1)[1], Round(TournamentManager.RoundID.Round2)[0]);
		for (int r = 2; r <= 4; r++)
			AssertPairs(Game.tournamentFixure[r - 1], Game.tournamentFixure[r]);

		Run("click ContinueButton");
		string shown = Run("show");
		Assert.Contains(" won the tournament....", shown);
		Assert.DoesNotContain("You have won", shown);
		Run("click Continue");
		Assert.Equal(Scenes.MainMenu, Game.GetCurrentScene());
		Assert.Equal(GameType.Arcade, Game.gameType);
		// Leaving clears the fixture and returns the game type to Arcade.
		Assert.Empty(Game.tournamentFixure);
	}

	[Fact]
	public void WinningTheFinalInTheRingPays750AndContinueReturnsToTheMenu()
	{
		Enter();
		Match(PlayerType.Player2);
		Run("click ContinueButton");
		Match(PlayerType.Player2);
		Run("click ContinueButton");
		// The third match, the final, is played in the Ring.
		Assert.Equal(Scenes.Ring, Game.GetCurrentScene());
		Match(PlayerType.Player2);
		Assert.Contains("Result: MATCH WON!", Run("show"));
		Assert.True(Logged("Achievement Champion"));
		int coins = Game.GetAvailableCoins();

		Run("click ContinueButton");
		Assert.Contains("WinnerText: You have won the Tournament", Run("show"));
		// The 750 is paid on ContinueButton, and Continue adds nothing more.
		Assert.Equal(coins + 750, Game.GetAvailableCoins());
		Assert.Equal("Monty", TournamentFixureUI.Instance.winnerImage.sprite.name);
		Run("click Continue");
		Assert.Equal(UIEnums.UIScreenID.MainMenu, Screen);
		Assert.Equal(coins + 750, Game.GetAvailableCoins());
	}

	[Fact]
	public void ForFeitAsksAndLeavesForTheMenu()
	{
		Enter();
		Match(PlayerType.Player2);
		Run("click ForFeit");
		Assert.Contains("ARE YOU SURE YOU WANT TO LEAVE TOURNAMENT?", Run("show"));
		Run("click Yes");
		Assert.Equal(Scenes.MainMenu, Game.GetCurrentScene());
		Assert.Equal(UIEnums.UIScreenID.MainMenu, Screen);
	}

	[Fact]
	public void BracketRoundsPairUpKeepThePlayerFirstOnAWinAndAutoFinishToTheFinalMatch()
	{
		Enter();
		Run("click Continue", "wait 1");
		TournamentManager manager = SingleTon<TournamentManager>.Instance;
		// Player1 wins the first two rounds, so Monty leads the final round. The final's Player2
		// win leaves only FinalRound[1] in FinalMatch.
		manager.FinishedTournamentFight(Winner.Player1);
		manager.FinishedTournamentFight(Winner.Player1);
		Assert.Equal(new List<Players> { Players.Monty }, Round(TournamentManager.RoundID.FinalRound).Take(1));
		manager.FinishedTournamentFight(Winner.Player2);

		Assert.Equal(new[] { 1, 2, 3, 4 }, Game.tournamentFixure.Keys);
		AssertPairs(Round(TournamentManager.RoundID.Round1), Round(TournamentManager.RoundID.Round2));
		AssertPairs(Round(TournamentManager.RoundID.Round2), Round(TournamentManager.RoundID.FinalRound));
		Assert.Equal(Players.Monty, Round(TournamentManager.RoundID.Round2)[0]);
		Assert.Equal(new List<Players> { Round(TournamentManager.RoundID.FinalRound)[1] }, Round(TournamentManager.RoundID.FinalMatch));
	}
}
