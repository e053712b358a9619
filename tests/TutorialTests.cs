/*
 * A new player's first arcade fight is a tutorial. The player works through seven input steps, and
 * each success is logged as SUCCESS! After the last step TutorialDone is saved and Achievement
 * Certified is logged. The tutorial opponent is passive with a quarter less health. Until the
 * tutorial is done, the tournament stays behind a popup.
 */
using System.Linq;
using Privador;
using Privador.GameConsts.Enums;
using Privador.UI;
using Xunit;

public class TutorialTests : HostTest
{
	/// <summary>A new player's first arcade fight, up to the power-up info.</summary>
	string StartFirstFight()
	{
		// The waits cover the intro and the first tap before the power-up info appears.
		return Run("click Btn_Arcade", "click Fight", "wait 9", "tap", "wait 3", "show");
	}

	int Successes { get { return Log.Count(l => l.Contains("SUCCESS!")); } }

	[Fact]
	public void FirstArcadeFightTeachesEachMoveUntilTutorialDone()
	{
		Assert.Contains("Power-ups you own are shown here", StartFirstFight());
		Run("click Close", "wait 6");
		// Taps and swipes, once, twice, then three times, followed by a hold of 1.5 seconds. Each
		// step gets a 4-second wait.
		string[][] steps =
		{
			new[] { "tap" }, new[] { "swipe" }, new[] { "tap", "tap" }, new[] { "swipe", "swipe" },
			new[] { "tap", "tap", "tap" }, new[] { "swipe", "swipe", "swipe" }, new[] { "hold 1.5" },
		};
		for (int i = 0; i < steps.Length; i++)
		{
			Assert.False(SaveManager.GetBool("TutorialDone"));
			Run(steps[i].Concat(new[] { "wait 4" }).ToArray());
			// Exactly one SUCCESS! line is added per step, so no step may be counted twice.
			Assert.Equal(i + 1, Successes);
		}
		Run("wait 3");
		Assert.True(Logged("WELCOME TO REAL FIGHTING!"));
		Assert.True(SaveManager.GetBool("TutorialDone"));
		Assert.True(Logged("Achievement Certified"));
		Assert.False(SingleTon<GameManager>.Instance.IsTutorialActive);
	}

	[Fact]
	public void TutorialOpponentIsPassiveWithAQuarterLessHealth()
	{
		StartFirstFight();
		Run("click Close", "wait 8");
		GameManager gm = SingleTon<GameManager>.Instance;
		Assert.NotNull(gm.GetPlayerGO(PlayerType.Player2).GetComponent<TutorialAI>());
		// Monty's 1200 at his levels, less a quarter.
		Assert.Equal(900, gm.GetPlayer(PlayerType.Player2).Health.maxHealth);
		Assert.False(Logged("Player2 light attack") || Logged("Player2 heavy attack"));
		// Player 1 still has full health, which confirms that no attack landed.
		Assert.Equal(1f, gm.GetPlayer(PlayerType.Player1).Health.HealthFraction);
	}

	[Fact]
	public void TournamentIsLockedWithItsPopupUntilTutorialDone()
	{
		SaveManager.SetInt("TotalCoins", 600);
		string shown = Run("click Btn_Tournament", "show");
		Assert.Contains("Message: Finish one Arcade fight to enter Tournament.", shown);
		Assert.Contains("button Fight \"FIGHT\" (not interactable)", shown);
		Run("click No", "tap Monty", "click Fight");
		// Behind the lock, tapping Monty does not replace David, and Fight takes no fee.
		Assert.Equal(Players.David, SingleTon<GameManager>.Instance.player1);
		Assert.Equal(600, SaveManager.GetInt("TotalCoins"));

		SaveManager.SetBool("TutorialDone", true);
		// 500 equals the fee exactly, so Fight becomes interactable.
		SaveManager.SetInt("TotalCoins", 500);
		shown = Run("click Back", "click Btn_Tournament", "tap Monty", "show");
		Assert.False(UIPopUpManager.Instance.IsAnyPopupActive);
		Assert.Contains("button Fight \"FIGHT\"\n", shown.Replace("\r", ""));
		Assert.Equal(Players.Monty, SingleTon<GameManager>.Instance.player1);
	}
}
