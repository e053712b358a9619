/*
 * Covers both kinds of store purchase. Power-ups are paid in coins through a confirm popup and
 * update PowerUpCount. Packs go through PrivadorStore billing, and a completed purchase adds that
 * pack's coins.
 */
using Privador;
using Privador.GameConsts.Enums;
using PrivadorPlugin;
using Xunit;

public class StoreTests : HostTest
{
	[Fact]
	public void EachPowerUpBoughtThroughConfirmTakesItsPriceAndAddsOneSavedAndShown()
	{
		// 5000 covers all four prices, 1900 in total.
		SaveManager.SetInt("TotalCoins", 5000);
		Run("click Btn_Store");
		Assert.Equal(QuestEventType.PurchaseItem, SingleTon<QuestManager>.Instance.currentQuest.eventType);
		int reward = SingleTon<QuestManager>.Instance.currentQuest.rewardAmount;
		string[] items = { "HealthBoost", "ExtraDamage", "SpecialAttack", "DoubleXP" };
		int[] prices = { 200, 300, 400, 1000 };
		string[] achievements = { "achievement_extra_health", "achievement_extra_damage", "achievement_performer", null };
		// Each purchase adds one at its item's position in the starting 1_1_0_0.
		string[] counts = { "2_1_0_0", "2_2_0_0", "2_2_1_0", "2_2_1_1" };
		for (int i = 0; i < 4; i++)
		{
			int before = SaveManager.GetInt("TotalCoins");
			Assert.Contains("Message: Would you like to buy this item?", Run("click " + items[i], "show"));
			string shown = Run("click Yes", "wait 1", "show").Replace("\r", "");
			// The first purchase also finishes quest 0, whose reward is read before the loop. For
			// example, 5000 - 200 + 100 = 4900.
			Assert.Equal(before - prices[i] + (i == 0 ? reward : 0), SaveManager.GetInt("TotalCoins"));
			Assert.Equal(counts[i], SaveManager.GetString("PowerUpCount"));
			// Split('_')[i] picks the count of item i, which its button shows.
			Assert.Contains("button " + items[i] + " \"" + items[i] + "\"\n  text Count: " + counts[i].Split('_')[i], shown);
			Assert.Contains("text StoreText: " + SaveManager.GetInt("TotalCoins"), shown);
			// DoubleXP has no achievement.
			if (achievements[i] != null) Assert.True(Logged(achievements[i]));
		}
		// Only the first purchase advances the quest.
		Assert.Equal(1, SaveManager.GetInt("CurrnetQuestID"));
	}

	[Fact]
	public void TooFewCoinsForAPowerUpSaysInsufficientCoins()
	{
		// DoubleXP costs 1000, more than the 200 a new player has, so nothing changes.
		Assert.Contains("Message: Insufficient coins", Run("click Btn_Store", "click DoubleXP", "show"));
		Assert.Equal(200, SaveManager.GetInt("TotalCoins"));
		Assert.Equal("1_1_0_0", SaveManager.GetString("PowerUpCount"));
	}

	[Fact]
	public void PacksGoToTheBillingStandInWhichAnswersUnpaid()
	{
		Assert.Contains("text Price: 75", Run("click Btn_Store", "show"));
		for (int i = 1; i <= 4; i++)
		{
			Run("click Pack" + i);
			// Each pack maps to a product id ending in pack1 to pack4. Unpaid answers leave the
			// coins unchanged.
			Assert.True(Logged("[Billing] purchase of com.privador.brothersthegame.pack" + i + " was not paid"));
		}
		Assert.Equal(200, SaveManager.GetInt("TotalCoins"));
	}

	[Fact]
	public void APaidPurchaseReachesConfirmBuyAndAddsThePacksCoins()
	{
		Run("click Btn_Store");
		int[] coins = { 2500, 5250, 10750, 27500 };
		for (int i = 0; i < 4; i++)
		{
			int before = SaveManager.GetInt("TotalCoins");
			// Completes the purchase as paid. The coins are added at once.
			PrivadorStore.GetInstance().CompletePurchaseForTest("com.privador.brothersthegame.pack" + (i + 1));
			Assert.Equal(before + coins[i], SaveManager.GetInt("TotalCoins"));
		}
		// 200 + 2500 + 5250 + 10750 + 27500 = 46200. The store text shows the total only after the
		// wait.
		Assert.Contains("text StoreText: 46200", Run("wait 3", "show"));
	}
}
