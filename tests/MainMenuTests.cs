/*
 * Drives the main menu with scripted commands given to Run, then checks the current Screen, saved
 * values, which menu button carries the highlight sprite, and logged lines. The first test shows
 * that a new player starts with 200 coins. Later tests in this file rely on that starting state.
 * Some tests call components directly instead: DailyRewardIcon on a hand-built object,
 * AchievementsScreen in a scene assembled by the test, and UnsupportedAppStateClient.
 */
using System;
using GooglePlayGames.Native;
using Privador.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : HostTest
{
	/// <summary>
	/// Compares sprite references rather than names. The tests below use index 0 for the Arcade
	/// button and index 2 for the Store button.
	/// </summary>
	static bool Highlighted(int index)
	{
		return MainMenu.Instance.menuButtons[index].image.sprite == MainMenu.Instance.highlightSprite;
	}

	[Fact]
	public void NewPlayerGetsDefaultsAndMenuButtonsOpenScreensThatBackWalks()
	{
		Assert.Equal(200, SaveManager.GetInt("TotalCoins"));
		// PowerUpCount holds one count per power-up, joined by underscores, in the store's order
		// HealthBoost, ExtraDamage, SpecialAttack, DoubleXP. A new player owns one HealthBoost and
		// one ExtraDamage.
		Assert.Equal("1_1_0_0", SaveManager.GetString("PowerUpCount"));
		Assert.Equal(0, SaveManager.GetInt("ArcadePlayed"));

		Run("click Btn_Arcade");
		Assert.Equal(UIEnums.UIScreenID.Arcade, Screen);
		Assert.True(Highlighted(0));
		// Opening Tournament and then Store builds the history Arcade, Tournament, Store. The
		// Store highlight must replace the Arcade one rather than add to it.
		Run("click Btn_Tournament", "click Btn_Store");
		Assert.Equal(UIEnums.UIScreenID.Store, Screen);
		Assert.True(Highlighted(2));
		Assert.False(Highlighted(0));

		// Back steps one entry back in that history, not straight to the menu.
		Run("click Back");
		Assert.Equal(UIEnums.UIScreenID.Tournament, Screen);
		// A new player has no TutorialDone, so the tournament raises its lock popup. Each No
		// answers the popup before the next Escape is read.
		Run("key Escape", "click No", "key Escape", "click No");
		Assert.Equal(UIEnums.UIScreenID.MainMenu, Screen);

		// Back from the arcade, reopened after the tournament, leaves the menu first in a longer history.
		Run("click Btn_Arcade", "click Btn_Tournament", "click No", "click Btn_Arcade", "key Escape", "click No", "key Escape", "click No");
		Assert.Equal(UIEnums.UIScreenID.MainMenu, Screen);
		// Checks the whole walk, including the longer history, for any logged exception.
		Assert.False(Logged("Exception"));
	}

	[Fact]
	public void EscapeOnTheMenuAsksToQuitAndYesQuits()
	{
		Run("key Escape");
		Assert.Contains("Message: Would you like to quit the game?", Run("show"));
		// Opening the quit popup must not quit by itself.
		Assert.False(EngineHost.QuitRequested);
		Run("click Yes");
		// The exit interstitial is logged before the quit request is set.
		Assert.True(Logged("[Ads] exit interstitial shown"));
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void EscapeClosesOpenCreditsWithoutAskingToQuit()
	{
		Run("click Btn_Credits");
		Assert.Equal(UIEnums.UIScreenID.Credits, Screen);
		Run("key Escape");
		Assert.Equal(UIEnums.UIScreenID.MainMenu, Screen);
		// Escape only closes Credits. The quit question appears only when the bare menu gets
		// Escape.
		Assert.False(UIPopUpManager.Instance.IsAnyPopupActive);
	}

	[Fact]
	public void GoogleSignInTogglesAndAchievementsShowWhatPlayReported()
	{
		// The player starts signed in, so the toggle offers Sign Out, and each click flips the
		// label.
		Assert.Contains("GoogleSignIn \"Sign Out\"", Run("show"));
		Run("click GoogleSignIn");
		Assert.Contains("GoogleSignIn \"Sign In\"", Run("show"));
		Run("click GoogleSignIn");
		Assert.Contains("GoogleSignIn \"Sign Out\"", Run("show"));

		// Buying a HealthBoost unlocks achievement_extra_health, which the achievements view then
		// reports.
		Run("click Btn_Store", "click HealthBoost", "click Yes", "click Btn_Achievements");
		Assert.True(Logged("achievement_extra_health"));
		Run("click Btn_Leaderboard");
		Assert.True(Logged("Leaderboards UI:"));
	}

	[Fact]
	public void ButtonClickedHighlightsOnlyTheButtonOfThatScreen()
	{
		MainMenu.Instance.buttonClicked(UIEnums.UIScreenID.Store);
		Assert.True(Highlighted(2));
		Assert.False(Highlighted(0) || Highlighted(1) || Highlighted(3));
		// HUD has no menu button, so calling buttonClicked with it must at least clear the Store
		// highlight.
		MainMenu.Instance.buttonClicked(UIEnums.UIScreenID.HUD);
		Assert.False(Highlighted(2));
	}

	[Fact]
	public void DailyRewardIconDimsAndRestoresItselfAndItsChildren()
	{
		GameObject icon = new GameObject("DailyReward");
		icon.AddComponent<Image>();
		GameObject label = new GameObject("Text");
		label.transform.SetParent(icon.transform);
		Text text = label.AddComponent<Text>();
		DailyRewardIcon reward = icon.AddComponent<DailyRewardIcon>();

		// HighLight(false) sets alpha to 120/255, about 0.471, on the icon's Image and on the
		// child Text. The check compares to 3 decimal places.
		reward.HighLight(false);
		Assert.Equal(120f / 255f, icon.GetComponent<Image>().color.a, 3);
		Assert.Equal(120f / 255f, text.color.a, 3);
		reward.HighLight(true);
		Assert.Equal(1f, text.color.a);
	}

	[Fact]
	public void AchievementsScreenEscapeOnlyLogsWhenItIsTheOnlyScreen()
	{
		// The only screen in this scene is the Achievements screen, and its screenID is MainMenu.
		// Escape is therefore handled by AchievementsScreen itself, which logs both OnEscape and
		// QuitPoopup.
		EngineHost.AddScene("Achievements", () =>
		{
			GameObject canvas = new GameObject("Canvas");
			canvas.AddComponent<UIScreenManager>().screenToStart = UIEnums.UIScreenID.MainMenu;
			GameObject screen = new GameObject("Achievements");
			screen.transform.SetParent(canvas.transform);
			screen.AddComponent<AchievementsScreen>().screenID = UIEnums.UIScreenID.MainMenu;
		});
		EngineHost.LoadScene("Achievements");
		Run("key Escape");
		Assert.True(Logged("Achievements OnEscape"));
		Assert.True(Logged("QuitPoopup"));
		Assert.Equal(UIEnums.UIScreenID.MainMenu, Screen);
	}

	[Fact]
	public void UnsupportedAppStateClientRefusesEveryOperationWithItsMessage()
	{
		// The message is required. Each operation then throws NotImplementedException carrying
		// that message.
		Assert.Throws<ArgumentNullException>(() => new UnsupportedAppStateClient(null));
		var client = new UnsupportedAppStateClient("no app state here");
		Exception e = Assert.Throws<NotImplementedException>(() => client.LoadState(0, null));
		Assert.Equal("no app state here", e.Message);
		Assert.Throws<NotImplementedException>(() => client.UpdateState(0, new byte[0], null));
	}
}
