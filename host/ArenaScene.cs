// Stand-in for the Unity scenes (built in code by the console host; art is blank): the arena scene of each location.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Privador.UI;
using Privador.GameConsts.Enums;
using static SceneBuilder;

/// <summary>The arena scene of every location: HUD, PauseMenu, GameOver and fixture screens (none walks back on Escape;
/// PauseMenu and GameOver hide their base Update, so they are not animated), managers, intro objects, crowd.</summary>
public static class ArenaScene
{
	/// <summary>
	/// Every name is registered to the same Build, so all five locations get an identical arena.
	/// The names and their order match the Scenes values that the Arcade level selection in
	/// MainMenuScene lists.
	/// </summary>
	public static readonly string[] Locations = { "Warehouse", "BoxingZone", "Street", "Dockyard", "Ring" };

	public static void Register()
	{
		// This only registers builders, and nothing is built until EngineHost loads one of these
		// names. It must therefore run before such a load, as GameHost.Start does.
		foreach (string s in Locations) EngineHost.AddScene(s, Build);
	}

	public static void Build()
	{
		// The camera is made first because the HUD built below keeps a reference to it.
		Camera cam = Camera(new Vector3(0, 1.5f, -5));
		cam.gameObject.AddComponent<CameraManager>();
		EventSystem();
		AudioHolder();
		GameObject canvas = Canvas(UIEnums.UIScreenID.HUD);
		HUD(canvas).cam = cam;
		Pause(canvas);
		GameOver(canvas);
		Fixture(canvas);
		Ui(canvas, "HudUIDescription").AddComponent<HudUIDescription>();
		Overlays(canvas);

		Go(null, "LevelManager").AddComponent<LevelManager>();
		Go(null, "FightManager").AddComponent<FightManager>();
		// GameManager's gameType is read once, while the scene is built, so it must already be set
		// before the location loads. An arcade fight gets no TournamentManager at all.
		if (SingleTon<GameManager>.Instance.gameType == GameType.Tournament) Go(null, "TournamentManager").AddComponent<TournamentManager>();
		// This is only a named empty object; nothing is added to it here.
		Go(null, "Intro_Animation_objects");
		// One controller with a single Cheer state is shared by all three crowd Animators.
		var crowd = new RuntimeAnimatorController();
		crowd.AddState("Cheer", 1f);
		for (int i = 0; i < 3; i++)
		{
			GameObject c = Go(null, "Crowd" + (i + 1));
			// x is -4 + 4i, so Crowd1 is at -4, Crowd2 at 0 and Crowd3 at 4, all six units ahead
			// on z.
			c.transform.position = new Vector3(-4 + 4 * i, 0, 6);
			c.AddComponent<Animator>().runtimeAnimatorController = crowd;
			c.AddComponent<CrowdLookAt>();
		}
		Go(null, "MC_AutoRotate").AddComponent<MC_AutoRotate>().rotation = new Vector3(0, 45, 0);
	}

	static HUD HUD(GameObject canvas)
	{
		HUD h = Screen<HUD>(canvas, "HUD", UIEnums.UIScreenID.HUD, false);
		GameObject hud = h.gameObject;
		GameObject timer = Ui(hud, "Timer", false);
		// Index 0 is the seconds digit, 1 the tens of seconds and 2 the minutes. Laid out as
		// minutes, colon, tens, seconds, the start texts read 1:00.
		h.fightTimer = new[] { Text(timer, "Seconds", "0"), Text(timer, "TenSeconds", "0"), Text(timer, "Minutes", "1") };
		h.colonText = Text(timer, "colon", ":");
		h.pauseButton = Button(hud, "Pause", null, false).gameObject;
		h.powerUpPanel = Ui(hud, "PowerUps", false);
		// Each power-up button gets a Count text at 0. The buttons themselves are kept in no HUD
		// field and are reachable only through powerUpPanel.
		foreach (string p in new[] { "HPBooster", "DamageBooster", "SpecialAttack", "DoubleXP" }) Text(Button(h.powerUpPanel, p).gameObject, "Count", "0");
		h.powerUpPanel.AddComponent<PowerEnable>();
		// Index 0 is Player1 and index 1 is Player2, the same order as the two health bars.
		h.specialMoveButtons = new[] { SpecialMove(hud, PlayerType.Player1), SpecialMove(hud, PlayerType.Player2) };
		h.p1_Healthbar = HealthBar(hud, PlayerType.Player1);
		h.p2_HealthBar = HealthBar(hud, PlayerType.Player2);
		GameObject props = Ui(hud, "PlayerProperties", false);
		foreach (string p in new[] { "Name", "Country", "Height", "Weight", "Chest", "Biceps", "Fighting Style" }) Text(props, p);
		props.AddComponent<PlayerPropertiesUI>();
		h.vsImage = Image(hud, "VS", false);
		h.touchToFightText = Text(hud, "TouchToFight", "TOUCH TO FIGHT", false);
		h.tapToSkipText = Text(hud, "TapToSkip", "TAP TO SKIP", false).gameObject;
		h.displayWinImage = new GameObject[4];
		// i / 2 picks the player and i % 2 the win, so the array holds P1Win1, P1Win2, P2Win1,
		// P2Win2. The marker for player p and win w sits at (p - 1) * 2 + (w - 1).
		for (int i = 0; i < 4; i++) h.displayWinImage[i] = Image(hud, "P" + (i / 2 + 1) + "Win" + (i % 2 + 1), false).gameObject;
		h.ComboText = new Text[2];
		for (int i = 0; i < 2; i++)
		{
			h.ComboText[i] = Text(hud, "ComboText" + (i + 1));
			// Each combo text gets its own Animator, and both use the controller that
			// ScreenAnimator gives for ComboText.
			h.ComboText[i].gameObject.AddComponent<Animator>().runtimeAnimatorController = ScreenAnimator("ComboText");
		}
		Image tut = Image(hud, "TutorialUI", false);
		h.tutorialUI = tut.gameObject.AddComponent<TutorialUI>();
		h.tutorialUI.tutorialText = Text(tut.gameObject, "Text");
		tut.gameObject.AddComponent<Animator>().runtimeAnimatorController = ScreenAnimator("TutorialUI");
		return h;
	}

	/// <summary>Meter (filler with "S_HG", "Arrow") and the timed "SP_Move" button with its timer text.</summary>
	static SpecialMoveButton SpecialMove(GameObject hud, PlayerType type)
	{
		// The object name uses the numeric value of PlayerType, unlike the health bars, which use
		// the enum name.
		SpecialMoveButton s = Add<SpecialMoveButton>(hud, "SpecialMove" + (int)type, false);
		s.playerType = type;
		GameObject meter = Ui(s.gameObject, "Meter");
		s.progressFiller = Image(meter, "Filler");
		// The meter starts empty.
		s.progressFiller.fillAmount = 0;
		Image(s.progressFiller.gameObject, "S_HG");
		Image(meter, "Arrow", false);
		s.buttonSetup = Ui(s.gameObject, "ButtonSetup", false);
		s.spMoveButton = Button(s.buttonSetup, "SP_Move", "SP MOVE");
		// The SP_Move button starts non-interactable.
		s.spMoveButton.interactable = false;
		s.spMoveDisableTimer = Text(Ui(s.buttonSetup, "SPTimer", false), "Timer", "00");
		return s;
	}

	static GameObject HealthBar(GameObject hud, PlayerType type)
	{
		// The name comes from the enum name, for example Player1HealthBar. The method returns the
		// GameObject rather than the component because the HUD health bar fields hold GameObjects.
		PlayerHealthbarUI bar = Add<PlayerHealthbarUI>(hud, type + "HealthBar", false);
		bar.playerType = type;
		bar.healthFill = Image(bar.gameObject, "HealthFill");
		bar.boosterFill = Image(bar.gameObject, "BoosterFill");
		return bar.gameObject;
	}

	static void Pause(GameObject canvas)
	{
		PauseMenu p = Screen<PauseMenu>(canvas, "PauseMenu", UIEnums.UIScreenID.PauseMenu, false);
		p.requireAnimations = false;
		// Each button's name and label are the same text.
		foreach (string b in new[] { "RESUME", "RESTART", "MAIN MENU" }) Button(p.gameObject, b, b);
	}

	static void GameOver(GameObject canvas)
	{
		GameOverScreen g = Screen<GameOverScreen>(canvas, "GameOverScreen", UIEnums.UIScreenID.GameOver, false);
		g.requireAnimations = false;
		g.resultText = Text(g.gameObject, "Result");
		g.coinsText = Text(g.gameObject, "Coins");
		g.arcadeButtons = Ui(g.gameObject, "ArcadeButtons", false);
		// The arcade and tournament buttons sit in separate containers, kept in arcadeButtons and
		// tournamentButtons. Only the forfeit button is also kept on its own.
		foreach (string b in new[] { "MainMenu", "Restart", "Store", "FB", "Twitter" }) Button(g.arcadeButtons, b, b);
		g.tournamentButtons = Ui(g.gameObject, "TournamentButtons", false);
		Button(g.tournamentButtons, "ContinueButton", "CONTINUE");
		g.forfeit = Button(g.tournamentButtons, "ForFeit", "FORFEIT").gameObject;
	}

	static void Fixture(GameObject canvas)
	{
		// TournametFixure is the enum's own spelling.
		TournamentFixureUI f = Screen<TournamentFixureUI>(canvas, "TournamentFixure", UIEnums.UIScreenID.TournametFixure, false);
		GameObject go = f.gameObject;
		// The first rounds have four slots each and the second rounds two. The texts are therefore
		// A1-1 to A1-4, A2-1 and A2-2, B1-1 to B1-4, and B2-1 and B2-2.
		Slots(go, "GroupAFirstRound", "A1-", 4);
		Slots(go, "GroupASecondRound", "A2-", 2);
		Slots(go, "GroupBFirstRound", "B1-", 4);
		Slots(go, "GroupBSecondRound", "B2-", 2);
		GameObject final = Ui(go, "FinalRound");
		f.finalRoundTexts = new List<Text>();
		f.finalRoundImages = new List<Image>();
		// There are two finalists: texts F-1 and F-2 and icons Icon1 and Icon2, with list index 0
		// holding the first.
		for (int i = 1; i <= 2; i++)
		{
			f.finalRoundTexts.Add(Text(final, "F-" + i));
			f.finalRoundImages.Add(Image(final, "Icon" + i));
		}
		f.winnerTextBG = Image(go, "WinnerTextBG", false).gameObject;
		f.winnerText = Text(f.winnerTextBG, "WinnerText");
		f.winnerImage = Image(go, "WinnerImage", false);
		Button(go, "Continue", "CONTINUE");
	}

	/// <summary>
	/// Adds count slot texts named prefix plus 1..count, each beside an IconN image that gets a
	/// Mask. Icon names repeat across groups, so only the group parent tells them apart.
	/// </summary>
	static void Slots(GameObject parent, string name, string slot, int count)
	{
		GameObject g = Ui(parent, name);
		for (int i = 1; i <= count; i++)
		{
			Text(g, slot + i);
			Image(g, "Icon" + i).gameObject.AddComponent<Mask>();
		}
	}
}
