/*
 * Quests run in a fixed order, and the saved CurrnetQuestID marks the current one. Finishing a
 * quest adds its reward to the coins and advances the index. CoinsAfter sends one event through
 * QuestManager and returns the coin total, so two equal results in a row mean the event paid
 * nothing. Assigning Host = GameHost.Start() restarts the game from the saved values, which checks
 * that progress is kept.
 */
using Privador;
using Privador.GameConsts.Enums;
using Xunit;

public class QuestTests : HostTest
{
	static QuestManager Quests { get { return SingleTon<QuestManager>.Instance; } }

	static int CoinsAfter(QuestEventType e)
	{
		Quests.DoneQuestEvent(e);
		return SingleTon<GameManager>.Instance.GetAvailableCoins();
	}

	[Fact]
	public void BuyingAnItemFinishesTheFirstQuestAndTheNextOneIsSavedAndShown()
	{
		Assert.Contains("Text: Buy a power-up in the Store", Run("click Btn_Arcade", "show"));
		string shown = Run("click Btn_Store", "click HealthBoost", "click Yes", "show");
		// HealthBoost costs 200, and quest 0 pays 100, so coins go 200 - 200 + 100 = 100 and the
		// index moves from 0 to 1.
		Assert.Contains("QuestCompleteUI (QuestCompleteUI)\n  text Text: Buy a power-up in the Store", shown.Replace("\r", ""));
		Assert.Equal(100, SaveManager.GetInt("TotalCoins"));
		Assert.Equal(1, SaveManager.GetInt("CurrnetQuestID"));
		Assert.Contains("Text: Take part in an arcade fight", Run("click Btn_Arcade", "show"));

		Host = GameHost.Start();
		Assert.Contains("Text: Take part in an arcade fight", Run("click Btn_Arcade", "show"));
	}

	[Fact]
	public void AfterTheLastQuestNoQuestIsAvailableAndNoRewardRepeats()
	{
		// Index 9 is the last quest, so one win ends the list.
		SaveManager.SetInt("CurrnetQuestID", 9);
		Host = GameHost.Start();
		Assert.Contains("Text: Win a tournament", Run("click Btn_Arcade", "show"));

		// 200 + 500 = 700. The second win pays nothing, and the index stays at 10, past the last
		// quest.
		Assert.Equal(700, CoinsAfter(QuestEventType.TournamentWin));
		Assert.Equal(700, CoinsAfter(QuestEventType.TournamentWin));
		Assert.Equal(10, SaveManager.GetInt("CurrnetQuestID"));
		Assert.Contains("Text: Quest Not Available", Run("wait 0.1", "show"));

		Host = GameHost.Start();
		Assert.Contains("Text: Quest Not Available", Run("click Btn_Arcade", "show"));
		Assert.Equal(700, CoinsAfter(QuestEventType.TournamentWin));
	}

	[Fact]
	public void EventTypeIsTheFirstKeywordFoundInCheckOrder()
	{
		var q = new Quest();
		// Surrounding quotes do not stop a match.
		q.SetEventType("\"arcadeStart\"");
		Assert.Equal(QuestEventType.ArcadeParticipate, q.eventType);
		// arcadeLost is checked before tournamentWin, so it wins even though it comes later in the
		// string. Likewise lightAttackCombo is checked before heavyAttackCombo.
		q.SetEventType("tournamentWin_arcadeLost");
		Assert.Equal(QuestEventType.ArcadeLost, q.eventType);
		q.SetEventType("heavyAttackCombo_lightAttackCombo");
		Assert.Equal(QuestEventType.LightAttackCombo, q.eventType);
		q.SetEventType("rageMove");
		Assert.Equal(QuestEventType.PerformSpecialMove, q.eventType);
		q.SetEventType("specialMove");
		Assert.Equal(QuestEventType.PerformSpecialMove, q.eventType);
		// At least one of the strings above was not matched, and that was logged.
		Assert.True(Logged("Event type is not recognized"));
	}

	[Fact]
	public void CountsNeedThatManyEventsOfTheTypeAndANegativeOrDefaultCountNeedsOne()
	{
		Assert.False(new Quest().IsQuestFinished());
		// A negative eventCount is treated like the default: one matching event finishes the
		// quest.
		var q = new Quest { eventCount = -3 };
		Assert.False(q.IsQuestFinished());
		q.EventSuccess();
		Assert.True(q.IsQuestFinished());

		// Quests 0 and 1 are each finished by one event; quest 3 then still needs both of its
		// combos, and events of another type do not count.
		Assert.Equal(300, CoinsAfter(QuestEventType.PurchaseItem));
		// Trace from 200 coins: quest 0 pays 100 (300). ArcadeWin does not match quest 1, but
		// ArcadeParticipate does (+100, 400). Quest 2 pays 150 (550). Quest 3 needs two
		// LightAttackCombo events and ignores the HeavyAttackCombo in between (+150, 700).
		Assert.Equal(300, CoinsAfter(QuestEventType.ArcadeWin));
		Assert.Equal(400, CoinsAfter(QuestEventType.ArcadeParticipate));
		Assert.Equal(550, CoinsAfter(QuestEventType.ArcadeWin));
		Assert.Equal(550, CoinsAfter(QuestEventType.LightAttackCombo));
		Assert.Equal(550, CoinsAfter(QuestEventType.HeavyAttackCombo));
		Assert.Equal(700, CoinsAfter(QuestEventType.LightAttackCombo));
		Assert.Equal(4, SaveManager.GetInt("CurrnetQuestID"));
	}

	[Fact]
	public void FightEventsNeedTheQuestsLocationAndFightersButPurchasesDoNot()
	{
		GameManager gm = SingleTon<GameManager>.Instance;
		Quest q = Quests.currentQuest;
		q.SetEventType("arcadeWin");
		q.eventCount = -1;
		q.rewardAmount = 50;
		// Quoted names are accepted. Each fighter is checked separately, and a mismatch logs which
		// player is wrong and pays nothing.
		q.SetPlayers("\"Monty\"", "\"Rana\"");
		gm.player1 = Players.Monty;
		Assert.Equal(200, CoinsAfter(QuestEventType.ArcadeWin));
		Assert.True(Logged("Player 2 is in correct"));
		gm.player2 = Players.Rana;
		gm.player1 = Players.David;
		Assert.Equal(200, CoinsAfter(QuestEventType.ArcadeWin));
		Assert.True(Logged("Player 1 is in correct"));

		// Empty names no longer constrain the fighters. Location 0 does not match the scene in
		// play until an arcade fight is started, and then the win pays 50.
		q.SetPlayers("", "");
		q.SetLocationToLoad(0);
		Assert.Equal(200, CoinsAfter(QuestEventType.ArcadeWin));
		Assert.True(Logged("Location In correct"));
		Run("click Btn_Arcade", "click Fight", "wait 1");
		Assert.Equal(250, CoinsAfter(QuestEventType.ArcadeWin));

		q = Quests.currentQuest;
		q.SetEventType("purchaseItem");
		q.SetLocationToLoad(4);
		q.SetPlayers("\"Luca\"", "\"Gama\"");
		// The next quest, index 1, pays 100 for a purchase even though its location and fighters
		// match nothing.
		Assert.Equal(350, CoinsAfter(QuestEventType.PurchaseItem));
	}
}
