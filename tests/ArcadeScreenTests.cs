/*
 * Drives the arcade screen through a scripted game host and checks what it shows and saves:
 * fighter selection with the arrow buttons, stat bars, the sound toggle, buying fighters and
 * locations, the location carousel and the quest panel. Each test sends command strings such as
 * click, scroll, wait and show to Run, then searches the returned screen text. It also reads the
 * GameManager singleton, SaveManager keys and the log through Logged. Starting a new host with
 * GameHost.Start partway through a test checks that a value survives a restart, since SaveManager
 * keys carry over while the screen is rebuilt. Coin checks follow totals set with
 * SaveManager.SetInt, or the default of 200 when none is set.
 */
using System.IO;
using Privador;
using Privador.GameConsts.Enums;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ArcadeScreenTests : HostTest
{
	static GameManager Game { get { return SingleTon<GameManager>.Instance; } }

	/// <summary>
	/// Strips carriage returns so that checks ending in "\n" match on either line-ending style. A
	/// Fight button line with the (not interactable) suffix then fails those checks.
	/// </summary>
	static string Shown(string s) { return s.Replace("\r", ""); }

	[Fact]
	public void ArrowsCycleEachSideSkippingTheOtherSidesPickWithNamesAndStatBars()
	{
		// One click of RightArrow moves player 1 from David, the default, to Rana.
		string shown = Run("click Btn_Arcade", "click RightArrow", "wait 1", "show");
		Assert.Equal(Players.Rana, Game.player1);
		string health = SingleTon<PlayerXPSaveSystem>.Instance.GetAbilityVals(Players.Rana, PlayerAbilities.Health)[0];
		Assert.Contains("text Player1Stats/Health/Text: " + health, shown);
		Assert.Contains("text Player1Name: Rana", shown);
		Image bar = ArcadeScreen.GetInstance().player1Stats.transform.Find("Health/Image").GetComponent<Image>();
		// A stat of value v fills its bar to v / 10, so a health value of 3 gives 0.3. The
		// comparison rounds both values to three decimal places.
		Assert.Equal(float.Parse(health) / 10, bar.fillAmount, 3);

		Assert.Contains("text Player2Name: Khaleed", Run("click LeftArrow1", "show"));
		Assert.Equal(Players.Khaleed, Game.player2);
		// RightArrow1 returns player 2 to Monty and LeftArrow returns player 1 to David, so each
		// arrow pair steps back and forth on its own side only.
		Run("click RightArrow1", "click LeftArrow");
		Assert.Equal(Players.Monty, Game.player2);
		Assert.Equal(Players.David, Game.player1);
	}

	[Fact]
	public void ALockedFighterShowsItsPriceAndDisablesFight()
	{
		// LeftArrow from David shows Luca, a locked fighter. GameManager's player1 stays David, so
		// a locked fighter is displayed but not chosen.
		string shown = Run("click Btn_Arcade", "click LeftArrow", "show");
		Assert.Contains("text Player1Name: Luca", shown);
		Assert.Contains("button UnlockPlayer1 \"20000\"", shown);
		Assert.Contains("button Fight \"FIGHT\" (not interactable)", shown);
		Assert.Equal(Players.David, Game.player1);
	}

	[Fact]
	public void SoundToggleMutesMusicAndEffectsAndIsSaved()
	{
		// One toggle sets both MuteMusic and MuteSFX. The restart below checks that the muted
		// state is read back at start.
		Assert.Contains("Sound on", Run("click Btn_Arcade", "toggle Sound"));
		Assert.True(SingleTon<AudioManager>.Instance.MuteMusic && SingleTon<AudioManager>.Instance.MuteSFX);

		Host = GameHost.Start();
		Assert.Contains("toggle Sound on", Run("click Btn_Arcade", "show"));
		Assert.True(SingleTon<AudioManager>.Instance.MuteSFX);
	}

	[Fact]
	public void UnlockingAFighterTakesThePriceSavesItAndEnablesFight()
	{
		// With 3000 coins, three RightArrow clicks reach TheHammer. Buying it leaves 500, so its
		// price is 2500, and the fifth flag of UnlockedCharacters turns to 1.
		SaveManager.SetInt("TotalCoins", 3000);
		Run("click Btn_Arcade", "click RightArrow", "click RightArrow", "click RightArrow");
		Assert.Contains("Message: Would you like to buy this character?", Run("click UnlockPlayer1", "show"));
		string shown = Run("click Yes", "show");
		Assert.Equal(500, SaveManager.GetInt("TotalCoins"));
		Assert.Equal("1_1_1_1_1_0_0_0", SaveManager.GetString("UnlockedCharacters"));
		Assert.Contains("button Fight \"FIGHT\"\n", Shown(shown));
		Assert.Equal(Players.TheHammer, Game.player1);
		// Buying one fighter logs achievement_one_more but not achievement_massive, which the
		// all-fighters test expects only once all eight flags are 1.
		Assert.True(Logged("achievement_one_more"));
		Assert.False(Logged("achievement_massive"));
	}

	[Fact]
	public void TooFewCoinsForAFighterOrALocationSaysInsufficientCoins()
	{
		// With the default 200 coins, both the fighter purchase and the location purchase are
		// refused. Coins and both flag strings stay at their defaults: four fighters and the first
		// and fifth locations unlocked.
		Assert.Contains("Message: Insufficient coins", Run("click Btn_Arcade", "click LeftArrow", "click UnlockPlayer1", "show"));
		Run("wait 1.5");
		Assert.Contains("Message: Insufficient coins", Run("scroll 0.25", "click Loc2Lock", "show"));
		Assert.Equal(200, SaveManager.GetInt("TotalCoins"));
		Assert.Equal("1_1_1_1_0_0_0_0", SaveManager.GetString("UnlockedCharacters"));
		Assert.Equal("1_0_0_0_1", SaveManager.GetString("UnlockedLevels"));
	}

	[Fact]
	public void TheCarouselChoosesAnAvailableLocationToLoad()
	{
		// Scrolling the carousel to 1 selects Ring and scrolling to 0 selects Warehouse. At 0.25
		// it rests on a locked location, which disables Fight and leaves SceneToLoad at Ring, the
		// last available one.
		Run("click Btn_Arcade", "scroll 1");
		Assert.Equal(Scenes.Ring, Game.SceneToLoad);
		string shown = Run("scroll 0.25", "show");
		Assert.Contains("button Fight \"FIGHT\" (not interactable)", shown);
		// Loc5Lock is absent because the fifth location is unlocked by default, as the 1_0_0_0_1
		// flags show.
		Assert.DoesNotContain("Loc5Lock", shown);
		Assert.Equal(Scenes.Ring, Game.SceneToLoad);
		Run("scroll 0");
		Assert.Equal(Scenes.Warehouse, Game.SceneToLoad);
	}

	[Fact]
	public void BuyingALocationDownloadsItAndMakesItPlayable()
	{
		// 8000 coins minus the location price leave 500, so this location costs 7500. Its flag is
		// the second one in UnlockedLevels.
		SaveManager.SetInt("TotalCoins", 8000);
		Run("click Btn_Arcade", "scroll 0.5", "click Loc2Lock");
		Assert.Contains("Would you like to continue to purchase this location?", Run("show"));
		// The download is checked through log lines after a half-second wait, and
		// playableLocations must then hold BoxingZone.
		string shown = Shown(Run("click Yes", "wait 0.5", "scroll 0.25", "show"));
		Assert.Equal(500, SaveManager.GetInt("TotalCoins"));
		Assert.Equal("1_1_0_0_1", SaveManager.GetString("UnlockedLevels"));
		Assert.True(Logged("Downloading BoxingZone from http://games.example/brothersGame/boxingzone.unity3d"));
		Assert.True(Logged("BoxingZone downloaded"));
		Assert.Contains(Scenes.BoxingZone, SingleTon<LocationManager>.Instance.playableLocations);
		Assert.Equal(Scenes.BoxingZone, Game.SceneToLoad);
		Assert.Contains("button Fight \"FIGHT\"\n", shown);
		Assert.DoesNotContain("Loc2Lock", shown);
		Assert.True(Logged("achievement_training_grounds"));

		// A fresh host must still hide the lock and list BoxingZone as playable, so both the
		// purchase and the download carry over a restart.
		Host = GameHost.Start();
		Assert.DoesNotContain("Loc2Lock", Run("click Btn_Arcade", "show"));
		Assert.Contains(Scenes.BoxingZone, SingleTon<LocationManager>.Instance.playableLocations);
	}

	[Fact]
	public void QuestPanelShowsTheCurrentQuestOrQuestNotAvailable()
	{
		// The expected text is the Description of the first entry under quests, in the JSON served
		// from EngineHost.ServerRoot.
		string quests = File.ReadAllText(Path.Combine(EngineHost.ServerRoot, "games.example/brothersGame/brothersQuests.json"));
		string first = JSON.Parse(quests)["quests"][0]["Description"].Value;
		Assert.Contains("DailyChallenge/Image/Text: " + first, Run("click Btn_Arcade", "show"));

		string server = EngineHost.ServerRoot;
		try
		{
			// Using an empty temporary folder as server root leaves no quests file to fetch, which
			// must show Quest Not Available. ServerRoot is static, so the finally block restores
			// it for later tests.
			EngineHost.ServerRoot = Directory.CreateTempSubdirectory().FullName;
			Host = GameHost.Start();
			Assert.Contains("DailyChallenge/Image/Text: Quest Not Available", Run("click Btn_Arcade", "show"));
		}
		finally { EngineHost.ServerRoot = server; }
	}

	[Fact]
	public void AssetBundleLoaderFetchesTheWarehouseAtStart()
	{
		// No commands are run, because this line is logged while the host starts.
		Assert.True(Logged("[ASSET BUNDLE MSG] - Scene is available"));
	}

	[Fact]
	public void AFighterBoughtWhileTheOtherSideIsLockedFightsAndBuyingAllEarnsMassive()
	{
		// The four fighters bought from 40000 leave 2500, so together they cost 37500. TheHammer
		// alone costs 2500 and Luca 20000, as the other tests show.
		SaveManager.SetInt("TotalCoins", 40000);
		Run("click Btn_Arcade", "click RightArrow", "click RightArrow", "click RightArrow");
		Run("click LeftArrow1", "click LeftArrow1", "click LeftArrow1");
		// Each side buys its own locked pick. Player 1 buys TheHammer, and player 2, after three
		// LeftArrow1 clicks, buys Gama. Both then become the chosen fighters.
		Run("click UnlockPlayer1", "click Yes", "click UnlockPlayer2", "click Yes");
		Assert.Equal(Players.TheHammer, Game.player1);
		Assert.Equal(Players.Gama, Game.player2);
		// RightArrow moves player 1 onto Ronnie, still locked, while player 2 buys Luca. Buying
		// Ronnie then makes him player 1, so a purchase works whether or not the other side shows
		// a locked fighter.
		Run("click RightArrow", "click LeftArrow1", "click UnlockPlayer2", "click Yes");
		Assert.Equal(Players.Luca, Game.player2);
		Run("click UnlockPlayer1", "click Yes");
		Assert.Equal(Players.Ronnie, Game.player1);
		Assert.Equal("1_1_1_1_1_1_1_1", SaveManager.GetString("UnlockedCharacters"));
		Assert.Equal(2500, SaveManager.GetInt("TotalCoins"));
		Assert.True(Logged("achievement_massive"));
	}

	[Fact]
	public void BuyingEveryLocationSetsAllFlagsAndEarnsWorldTour()
	{
		SaveManager.SetInt("TotalCoins", 60000);
		// Three locations bought from 60000 leave 7500, a total of 52500. achievement_world_tour
		// is logged only once all five UnlockedLevels flags are 1.
		Run("click Btn_Arcade", "scroll 0.25", "click Loc2Lock", "click Yes", "scroll 0.5", "click Loc3Lock", "click Yes");
		Assert.Equal("1_1_1_0_1", SaveManager.GetString("UnlockedLevels"));
		Assert.False(Logged("achievement_world_tour"));
		Run("scroll 0.75", "click Loc4Lock", "click Yes", "wait 0.5");
		Assert.Equal("1_1_1_1_1", SaveManager.GetString("UnlockedLevels"));
		Assert.True(Logged("achievement_world_tour"));
		Assert.True(Logged("Dockyard downloaded"));
		Assert.Equal(7500, SaveManager.GetInt("TotalCoins"));
	}
}
