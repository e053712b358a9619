/*
 * Plays fights end to end through the scripted host: loading and spawning, the intro, touch input
 * turned into attacks and blocks, the AI, round and fight results, special moves, pause,
 * power-ups, crowd effects and the round clock. Most tests call Fight, which marks the tutorial
 * done, seeds Random, starts the default Warehouse fight from Arcade and passes the intro. P1 and
 * P2 re-read the fighters from GameManager on every use, because a fighter object is replaced
 * between rounds. KO deals damage far above any health so that a round ends through the fighter's
 * own Health. WinFight chains two such rounds with waits long enough for the respawn and the game
 * over screen.
 */
using System.Linq;
using Privador;
using Privador.UI;
using Privador.GameConsts.Enums;
using UnityEngine;
using Xunit;

public class FightTests : HostTest
{
	static GameManager Game { get { return SingleTon<GameManager>.Instance; } }
	static Player P1 { get { return Game.GetPlayer(PlayerType.Player1); } }
	static Player P2 { get { return Game.GetPlayer(PlayerType.Player2); } }

	/// <summary>A returning player (tutorial done; meter and button explained unless asked) fights from Arcade to "FIGHT!".</summary>
	void Fight(float roundTime = 60f, bool explained = true)
	{
		// Without TutorialDone the first fight runs the tutorial, which holds the clock, as the
		// last test shows.
		SaveManager.SetBool("TutorialDone", true);
		// Passing explained as false leaves both special move explanations unseen, so they appear
		// on the first hits.
		SaveManager.SetBool("SpecialMoveInfoMeter", explained);
		SaveManager.SetBool("SpecialMoveInfoButton", explained);
		// A fixed seed makes every run draw the same random numbers, so timed checks such as the
		// AI's opening moves repeat.
		Random.InitState(3);
		Run("click Btn_Arcade", "click Fight");
		// Set after the fight starts and before the intro is passed, so the round that begins
		// afterwards lasts roundTime. The time-up test uses 12 and the draw test uses 0.5.
		SingleTon<FightManager>.Instance.timeOfEachRound = roundTime;
		// Eight seconds, one tap and two more seconds take the fight through the intro to a
		// running round.
		Run("wait 8", "tap", "wait 2");
	}

	/// <summary>Knocks out the fighter through its own Health and lets the round end.</summary>
	static void KO(Player p, Player by) { p.Health.TakeDamage(100000, by); }

	/// <summary>
	/// Each KO ends a round in player 1's favour. The nine-second wait covers the round end and
	/// respawn, and the final four seconds reach the game over screen after the second win of the
	/// best of three.
	/// </summary>
	void WinFight()
	{
		KO(P2, P1);
		Run("wait 9");
		KO(P2, P1);
		Run("wait 4");
	}

	[Fact]
	public void FightLoadsTheLocationAndSpawnsBothFightersWithTheirProperties()
	{
		SaveManager.SetBool("TutorialDone", true);
		Run("click Btn_Arcade", "click Fight");
		Assert.Equal(Scenes.Warehouse, Game.GetCurrentScene());
		Assert.Equal(Players.David, P1.playerName);
		Assert.Equal(Players.Monty, P2.playerName);
		// David: health 3, attack 3; Monty: attack 2 (PlayerProps rows: HP 120, LA1 3.3 / 3.2).
		Assert.Equal(1200, P1.Health.maxHealth);
		Assert.Equal(33, P1.properties.l1Damage);
		Assert.Equal(32, P2.properties.l1Damage);
		Assert.NotNull(P2.GetComponent<AIController>());
		// Player 1's combat target is the player 2 object itself, not a copy.
		Assert.Same(P2, P1.Combat.target);
	}

	[Fact]
	public void IntroShowsFighterCardsVsAndTouchToFightThenRoundOneFightAndTheClock()
	{
		SaveManager.SetBool("TutorialDone", true);
		Run("click Btn_Arcade", "click Fight", "wait 2.5");
		Assert.Contains("Name: David", Run("show"));
		Run("wait 2");
		Assert.Contains("Fighting Style: Street Fighting", Run("show"));
		Run("tap", "wait 2");
		Assert.True(HUD.Instance.vsImage.gameObject.activeSelf);
		Assert.Contains("TouchToFight: TOUCH TO FIGHT", Run("show"));
		// The first tap only brings up VS and TOUCH TO FIGHT; the round starts on the second tap.
		Assert.False(Logged("Round 1"));

		Run("tap", "wait 2");
		Assert.False(HUD.Instance.vsImage.gameObject.activeSelf);
		Assert.True(Logged("Round 1") && Logged("FIGHT!"));
		Run("wait 3");
		string shown = Run("show");
		Assert.Contains("Minutes: 0", shown);
		// Three seconds into a 60 second round about 57 seconds remain, shown as 0 minutes and a
		// tens digit of 5.
		Assert.Contains("TenSeconds: 5", shown);
	}

	[Fact]
	public void TapSwipeAndHoldGiveLightHeavyAndBlockAndThreeHitsShowComboText()
	{
		// The AI opens with a combo; then player 1 taps three times.
		Fight();
		Run("wait 2", "tap", "tap", "tap", "wait 1");
		Assert.True(Logged("Player1 light attack 1 hits"));
		Assert.Contains("3 HIT COMBO", Run("show"));
		Run("swipe", "wait 1");
		Assert.True(Logged("Player1 HeavyAttack1") || Logged("Player1 heavy attack 1"));
		Run("hold 1");
		Assert.True(Logged("Player1 blocks"));
	}

	[Fact]
	public void AHoldBegunWhileHitBlocksOnceTheHitIsOver()
	{
		Fight();
		// Polls in 0.05 second steps, at most 40 times (two seconds), until player 1 is being hit.
		// The hold follows whether or not that state was reached.
		for (int i = 0; i < 40 && P1.CurrentState != PlayerStates.Hit; i++)
			Run("wait 0.05");
		// Only log lines written after this count are searched, so a block logged before the hold
		// cannot pass the check.
		int before = Log.Count;
		Run("hold 4");
		Assert.Contains(Log.Skip(before), l => l.StartsWith("Player1 blocks"));
	}

	[Fact]
	public void TheAIAttacksOnItsOwnAndHealthBarsFall()
	{
		Fight();
		Run("wait 5");
		Assert.True(Logged("Player2 light attack") || Logged("Player2 heavy attack"));
		Assert.True(HUD.Instance.p1_Healthbar.GetComponent<PlayerHealthbarUI>().healthFill.fillAmount < 1f);
	}

	[Fact]
	public void AKnockOutEndsTheRoundWithWinMarkersThenRespawnAndRoundTwo()
	{
		Fight();
		Player oldP2 = P2;
		KO(oldP2, P1);
		Run("wait 2.5");
		Assert.True(Logged("ROUND FINISHED!") && Logged("YOU WON"));
		// Slot 0 shows player 1's first round win and slot 2 shows player 2's first, as the later
		// loss confirms.
		Assert.True(HUD.Instance.displayWinImage[0].activeSelf);
		Assert.False(HUD.Instance.displayWinImage[2].activeSelf);
		Run("wait 5");
		Assert.True(Logged("Camera fade out done"));
		// The old player 2 object now evaluates as false, Unity's test for a destroyed object, and
		// a new full-health fighter has taken its place.
		Assert.False(oldP2);
		Assert.Equal(P2.Health.maxHealth, P2.Health.currentHealth);
		Assert.Contains("health Player2: 1.00", Run("show"));
		Assert.True(Logged("Round 2 started"));

		KO(P1, P2);
		Run("wait 2.5");
		Assert.True(Logged("YOU LOST"));
		Assert.True(HUD.Instance.displayWinImage[2].activeSelf);
	}

	[Fact]
	public void BestOfThreeWinShowsGameOverWithCoinsCountersLeaderboardsAndXP()
	{
		Fight();
		WinFight();
		Assert.True(Logged("YOU WON THE FIGHT!"));
		Assert.Equal(UIEnums.UIScreenID.GameOver, Screen);
		string shown = Run("show");
		Assert.Contains("Result: YOU WON", shown);
		Assert.Contains("Coins: 300", shown);
		// A won result is drawn green with no red; the lost result in a later test has red at 1.
		Assert.True(GameOverScreen.Instance.resultText.color.g > 0.8f && GameOverScreen.Instance.resultText.color.r == 0f);
		Assert.Equal(300, SaveManager.GetInt("TotalCoins"));
		Assert.Equal(1, SaveManager.GetInt("ArcadePlayed"));
		Assert.Equal(1, SaveManager.GetInt("ArcadeWon"));
		Assert.True(Logged("Leaderboard ArcadeWins (leaderboard_arcadewins) 1 reported"));
		Assert.True(Logged("David gained 100 XP"));
	}

	[Fact]
	public void GameOverButtonsGoToMainMenuRestartAndTheStore()
	{
		Fight();
		WinFight();
		Run("click MainMenu");
		Assert.Equal(UIEnums.UIScreenID.MainMenu, Screen);

		Fight();
		WinFight();
		Run("click Restart");
		Assert.Equal(Scenes.Warehouse, Game.GetCurrentScene());
		// There are three location intros: the first Fight, the second Fight after Main Menu, and
		// the Restart.
		Assert.Equal(3, Log.Count(l => l == "Camera state LocationIntro"));
		// Restart does not pass the intro by itself, so the same steps as in Fight follow.
		Run("wait 8", "tap", "wait 2");
		WinFight();
		Run("click Store");
		Assert.Equal(UIEnums.UIScreenID.Store, Screen);
	}

	[Fact]
	public void SpecialMoveMeterButtonQuickTimeGrappleAndFirstTimeExplanations()
	{
		Fight(60f, false);
		// 100 damage partly fills player 1's meter and brings up the meter explanation, which
		// stops time until it is closed.
		P1.Health.TakeDamage(100, P2);
		Run("wait 0.5");
		Assert.Contains("fills whenever you get hit", Run("show"));
		Assert.Equal(0f, Time.timeScale);
		// Closed in the same frame as the hit that shows the next one, before the old overlay is gone.
		SingleTon<HudUIDescription>.Instance.Close();
		Assert.Equal(1f, Time.timeScale);
		// 500 more, 600 in total, fills the meter and shows the button explanation. The AI test
		// fills player 2's meter with the same 600.
		P1.Health.TakeDamage(500, P2);
		Run("wait 0.5");
		Assert.Contains("pressing this button will unleash Special move", Run("show"));
		Run("click SP_Move");
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("QTButton", Run("show"));
		Run("click QTButton", "wait 4");
		// The quick-time button was clicked, so the move lands for 73 damage, shakes the camera
		// and counts once in SpecialMoveCount.
		Assert.True(Logged("Player2 takes special move damage 73"));
		Assert.NotNull(Camera.main.GetComponent<CameraShake>());
		Assert.True(Logged("Achievement Rager"));
		Assert.Equal(1, SingleTon<FightManager>.Instance.SpecialMoveCount);

		// After the G key no QTButton click is sent. The miss must be logged, and three seconds
		// later neither fighter may still be in a special move.
		Run("key G", "wait 3");
		Assert.True(Logged("Quick time missed"));
		Assert.False(P1.IsInSpecialMove || P2.IsInSpecialMove);
	}

	[Fact]
	public void TheAIsFullMeterGivesItItsMove()
	{
		Fight();
		P2.Health.TakeDamage(600, P1);
		Run("wait 4");
		Assert.True(Logged("AI special move ready"));
		Assert.True(Logged("AI deploys special move 2"));
		Assert.True(Logged("Player1 takes special move damage"));
	}

	[Fact]
	public void PauseButtonAndEscapePauseWithResumeRestartAndMainMenu()
	{
		Fight();
		Run("click Pause");
		Assert.Equal(UIEnums.UIScreenID.PauseMenu, Screen);
		// Pausing stops time; resuming restores timeScale 1 and the HUD screen.
		Assert.Equal(0f, Time.timeScale);
		Run("click RESUME");
		Assert.Equal(UIEnums.UIScreenID.HUD, Screen);
		Assert.Equal(1f, Time.timeScale);

		Run("key Escape", "click RESTART");
		// There are two location intros: the first Fight and the RESTART from the pause menu.
		Assert.Equal(2, Log.Count(l => l == "Camera state LocationIntro"));
		Run("wait 8", "tap", "wait 2", "key Escape", "click MAIN MENU");
		Assert.Contains("ARE YOU SURE YOU WANT TO QUIT?", Run("show"));
		Run("click No");
		Assert.Equal(UIEnums.UIScreenID.PauseMenu, Screen);
		// No keeps the pause menu open; Yes goes to the main menu and shows an interstitial ad.
		Run("click MAIN MENU", "click Yes");
		Assert.Equal(UIEnums.UIScreenID.MainMenu, Screen);
		Assert.True(Logged("[Ads] interstitial shown"));
	}

	[Fact]
	public void OwnedPowerUpsAreEnabledForTheFightAndAllDisabledAtItsEnd()
	{
		Game.SetPowerUpCount(PowerupFlags.SpecialAttack, 1);
		Game.SetPowerUpCount(PowerupFlags.DoubleXP, 1);
		Fight();
		Run("click HPBooster", "click DamageBooster", "click SpecialAttack", "click DoubleXP");
		// One click of each power-up brings all four saved counts to 0.
		Assert.Equal("0_0_0_0", SaveManager.GetString("PowerUpCount"));
		Assert.True(Logged("Player1 health booster 300"));
		Assert.True(HUD.Instance.p1_Healthbar.GetComponent<PlayerHealthbarUI>().boosterFill.gameObject.activeSelf);
		Assert.Contains("button SP_Move \"SP MOVE\"", Run("show"));
		Run("wait 1.2", "tap", "wait 0.5");
		// With DamageBooster on, light attack 1 hits for 50, where David's base l1Damage is 33.
		Assert.True(Logged("Player1 light attack 1 hits for 50"));

		KO(P2, P1);
		Run("wait 9");
		// The health booster is applied again when the fighters respawn for round two, so its line
		// appears twice.
		Assert.Equal(2, Log.Count(l => l == "Player1 health booster 300"));
		KO(P2, P1);
		Run("wait 4");
		// DoubleXP turns the 100 XP of a normal win into 200, and all four power-ups are off once
		// the fight ends.
		Assert.True(Logged("David gained 200 XP"));
		Assert.False(Game.IsPowerUpEnabled(PowerupFlags.HPBooster) || Game.IsPowerUpEnabled(PowerupFlags.DamageBooster)
			|| Game.IsPowerUpEnabled(PowerupFlags.SpecialAttack) || Game.IsPowerUpEnabled(PowerupFlags.DoubleXP));
	}

	[Fact]
	public void CrowdTurnsAndFreezesWhenPausedCrowdSoundLoopsAndBoostsAndMCAutoRotateSpins()
	{
		Fight();
		GameObject crowd = GameObject.Find("Crowd1");
		Vector3 toCamera = Camera.main.transform.position - crowd.transform.position;
		// The height difference is dropped so that only horizontal facing is compared. A dot
		// product above 0.99 means within about eight degrees of the camera.
		toCamera.y = 0;
		Assert.True(Vector3.Dot(crowd.transform.forward, toCamera.normalized) > 0.99f);
		Assert.Equal(1f, crowd.GetComponent<Animator>().speed);
		Run("click Pause");
		Assert.Equal(0f, crowd.GetComponent<Animator>().speed);
		Run("click RESUME");

		AudioSource sound = CrowdVolumeController.Instance.GetComponent<AudioSource>();
		Assert.True(sound.isPlaying);
		float volume = sound.volume;
		Assert.True(volume < 0.8f);
		Run("key B", "wait 1");
		// Key B raises the crowd sound to 0.8. Two seconds later it is back at its earlier level,
		// and muting effects stops it.
		Assert.Equal(0.8f, sound.volume);
		Run("wait 2");
		Assert.Equal(volume, sound.volume);
		SingleTon<AudioManager>.Instance.MuteSFX = true;
		Run("wait 0.1");
		Assert.False(sound.isPlaying);

		Quaternion before = GameObject.Find("MC_AutoRotate").transform.rotation;
		Run("wait 1");
		// Quaternion inequality here means a dot product of at most 0.999999, so one second of
		// spin must turn the object noticeably.
		Assert.NotEqual(before, GameObject.Find("MC_AutoRotate").transform.rotation);
	}

	[Fact]
	public void TimeUpGivesTheRoundToTheHealthierFighterAndTheClockTurnsRedUnderTen()
	{
		Fight(12f);
		// With player 2 down 1000 health, player 1 is the healthier fighter when time runs out.
		P2.Health.TakeDamage(1000, P1);
		Run("wait 4");
		// Four seconds on, the 12 second round has under ten seconds left, so the first timer
		// digit turns pure red.
		Assert.Equal(1f, HUD.Instance.fightTimer[0].color.r);
		Assert.Equal(0f, HUD.Instance.fightTimer[0].color.g);
		Run("wait 8");
		Assert.True(Logged("TIME UP!"));
		Assert.True(Logged("Round 1 over (time up): Player1 - wins 1:0"));
		Assert.True(Logged("YOU WON"));
	}

	[Fact]
	public void TwoDrawnRoundsMarkBothSidesAndDrawTheFight()
	{
		// Half a second is too short for a hit to land: both end the rounds untouched.
		Fight(0.5f);
		Run("wait 2.5");
		// With both fighters untouched, the time-up round is a draw that counts as a win for each
		// side. The log therefore reads 1:1 and both first-win markers show.
		Assert.True(Logged("Round 1 over (time up): draw - wins 1:1"));
		Assert.True(HUD.Instance.displayWinImage[0].activeSelf && HUD.Instance.displayWinImage[2].activeSelf);
		Run("wait 10");
		Assert.True(Logged("THIS FIGHT IS A DRAW!"));
		Assert.Contains("Result: DRAW!", Run("show"));
		// A drawn fight adds nothing to the default 200 coins and counts as played but not won.
		Assert.Equal(200, SaveManager.GetInt("TotalCoins"));
		Assert.Equal(1, SaveManager.GetInt("ArcadePlayed"));
		Assert.Equal(0, SaveManager.GetInt("ArcadeWon"));
	}

	[Fact]
	public void BestOfThreeGoesToAThirdRoundAtOneAllAndTwoLossesLoseTheFight()
	{
		Fight();
		KO(P2, P1);
		// Both KOs land in the same frame, yet only one round end is logged. The 1:1 after round
		// two shows that round one went to player 1.
		KO(P1, P2);
		Run("wait 9");
		Assert.Equal(1, Log.Count(l => l.StartsWith("Round 1 over")));
		KO(P1, P2);
		Run("wait 9");
		Assert.True(Logged("Round 2 over: Player2 - wins 1:1"));
		Assert.True(Logged("Round 3 started"));
		KO(P2, P1);
		Run("wait 4");
		Assert.True(Logged("YOU WON THE FIGHT!"));

		// Restart, pass the intro by hand, then lose two rounds.
		Run("click Restart", "wait 8", "tap", "wait 2");
		KO(P1, P2);
		Run("wait 9");
		KO(P1, P2);
		Run("wait 4");
		Assert.True(Logged("YOU HAVE LOST THE FIGHT!"));
		Assert.Contains("Result: YOU LOST", Run("show"));
		Assert.Equal(1f, GameOverScreen.Instance.resultText.color.r);
		// ArcadeWon keeps the earlier win while ArcadePlayed counts both fights.
		Assert.Equal(1, SaveManager.GetInt("ArcadeWon"));
		Assert.Equal(2, SaveManager.GetInt("ArcadePlayed"));
	}

	[Fact]
	public void InTheFirstFightTheClockHoldsWhileTheTutorialIsActive()
	{
		// TutorialDone is not set, so this first fight runs its tutorial. The clock still shows
		// the full 60 seconds after 2.5 seconds.
		Run("click Btn_Arcade", "click Fight", "wait 8", "tap", "wait 2.5");
		Assert.Equal(60f, SingleTon<FightManager>.Instance.TimeLeft);
	}
}
