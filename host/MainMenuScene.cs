// Stand-in for the Unity scenes (built in code by the console host; art is blank): the MainMenu scene and the menu prefabs.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Privador.UI;
using Privador.GameConsts.Enums;
using static SceneBuilder;

/// <summary>The MainMenu scene (a persistent menu bar carrying MainMenu; MainMenu, Arcade, Tournament, Store and Credits screens; overlays) and the UI, audio and icon prefabs.</summary>
public static class MainMenuScene
{
	/// <summary>
	/// The order matters. CharacterModels casts index i to Players value i + 1, so David is 1 and
	/// Luca is 8. BuildTournament uses the first two, and each name also gets a TournamentIcons
	/// sprite prefab.
	/// </summary>
	public static readonly string[] Fighters = { "David", "Monty", "Rana", "Khaleed", "TheHammer", "Gama", "Ronnie", "Luca" };

	public static void Register()
	{
		// Only the builder is registered; Build runs when MainMenu is loaded.
		EngineHost.AddScene("MainMenu", Build);
		// Prefabs are registered under path-like keys, for example TournamentIcons/David.
		EngineHost.AddPrefab("Animations/DefaultUIScreenAnimator", ScreenAnimator("DefaultUIScreenAnimator"));
		foreach (string f in Fighters) EngineHost.AddPrefab("TournamentIcons/" + f, Sprite(f));
		// The UIDescription prefab has a RectTransform root, an Image child holding a Text, and a
		// Close button.
		GameObject desc = EngineHost.CreatePrefab("UIDescription");
		desc.AddComponent<RectTransform>();
		Text(Image(desc, "Image").gameObject, "Text");
		Button(desc, "Close", "Close");
		EngineHost.AddPrefab("UI/UIDescription", desc);
		GameObject audio = EngineHost.CreatePrefab("LevelAudio");
		// The LevelAudio prefab plays a looping crowd clip at half volume and gives LevelAudio a
		// separate music clip. CrowdVolumeController sits on the same object as that AudioSource.
		AudioSource crowd = audio.AddComponent<AudioSource>();
		crowd.clip = Clip("Crowd");
		crowd.loop = true;
		crowd.volume = 0.5f;
		audio.AddComponent<LevelAudio>().music = Clip("LevelMusic");
		audio.AddComponent<CrowdVolumeController>();
		EngineHost.AddPrefab("Audio/LevelAudio", audio);
	}

	static void Build()
	{
		Camera(new Vector3(0, 1, -10));
		EventSystem();
		AudioHolder();
		Go(null, "AssetBundleLoader").AddComponent<AssetBundleLoader>();
		GameObject canvas = Canvas(UIEnums.UIScreenID.MainMenu);
		// The MainMenu screen itself carries only InGameDummyScreen. The MainMenu component lives
		// on MenuBar, a sibling under the canvas, so its buttons sit outside any single screen.
		GameObject main = Screen<InGameDummyScreen>(canvas, "MainMenu", UIEnums.UIScreenID.MainMenu).gameObject;
		GameObject bar = Ui(canvas, "MenuBar");
		MainMenu menu = bar.AddComponent<MainMenu>();
		var buttons = new List<Button>();
		foreach (string n in new[] { "Arcade", "Tournament", "Store", "Credits" })
		{
			Button b = Button(bar, "Btn_" + n, n.ToUpper());
			// This relies on the Button helper giving a child named Text when a label is passed.
			// Without it, Find returns null and this line throws. The GoogleSignIn label below
			// depends on the same child.
			b.transform.Find("Text").gameObject.AddComponent<Shadow>();
			buttons.Add(b);
		}
		// The button order is Arcade, Tournament, Store, Credits.
		menu.menuButtons = buttons.ToArray();
		menu.highlightSprite = Sprite("Highlight");
		menu.normalSprite = Sprite("Normal");
		// Every button starts with the normal sprite; highlightSprite is only stored for MainMenu
		// to use.
		foreach (Button b in buttons) b.image.sprite = menu.normalSprite;
		menu.googleText = Button(bar, "GoogleSignIn", "Sign In").transform.Find("Text").GetComponent<Text>();
		Button(bar, "Btn_Achievements", "Achievements");
		Button(bar, "Btn_Leaderboard", "Leaderboard");
		menu.dailyQuest = Ui(main, "DailyQuest");

		// scoreTexts gets the Arcade, Tournament and Store coin texts in that order; Credits adds
		// none.
		menu.scoreTexts.Add(BuildArcade(canvas));
		menu.scoreTexts.Add(BuildTournament(canvas));
		menu.scoreTexts.Add(BuildStore(canvas));
		BuildCredits(canvas);
		Overlays(canvas);
	}

	/// <summary>
	/// Creates a Ui object for each path part but the last, and a Text reading 0 for the last. For
	/// example, Panel/CoinsText/TournamentText makes Panel, then CoinsText inside it, then the
	/// text.
	/// </summary>
	static Text CoinsText(GameObject parent, string path)
	{
		string[] parts = path.Split('/');
		GameObject at = parent;
		for (int i = 0; i < parts.Length - 1; i++) at = Ui(at, parts[i]);
		return Text(at, parts[parts.Length - 1], "0");
	}

	static Text BuildArcade(GameObject canvas)
	{
		ArcadeScreen s = Screen<ArcadeScreen>(canvas, "ArcadeScreen", UIEnums.UIScreenID.Arcade);
		GameObject a = s.gameObject;
		GameObject panel = Ui(a, "Panel");
		Text coins = CoinsText(panel, "CoinsText/ArcadeText");
		Button(panel, "Fight", "FIGHT");
		Ui(panel, "PopUp");
		s.player1Stats = Stats(a, "Player1Stats");
		s.player2Stats = Stats(a, "Player2Stats");
		s.lock1 = Lock(a, "UnlockPlayer1");
		s.lock2 = Lock(a, "UnlockPlayer2");
		Text(a, "Player1Name");
		Text(a, "Player2Name");
		s.dailyQuest = Ui(a, "DailyQuest");
		Text(Image(Image(s.dailyQuest, "DailyChallenge").gameObject, "Image").gameObject, "Text");
		s.soundButton = Toggle(a, "Sound");
		foreach (string n in new[] { "RightArrow", "LeftArrow", "LeftArrow1", "RightArrow1", "Back" }) Button(a, n);
		s.player1Models = CharacterModels("Player1Models", new Vector3(-2, 0, 0));
		s.player2Models = CharacterModels("Player2Models", new Vector3(2, 0, 0));

		GameObject sel = Ui(panel, "LevelSelection");
		ScrollRect scroll = sel.AddComponent<ScrollRect>();
		LevelSelection ls = sel.AddComponent<LevelSelection>();
		GameObject content = Ui(sel, "Panel");
		// These are the same five locations, in the same order, as ArenaScene.Locations.
		Scenes[] locations = { Scenes.Warehouse, Scenes.BoxingZone, Scenes.Street, Scenes.Dockyard, Scenes.Ring };
		ls.locationImages = new Image[locations.Length];
		ls.enabledSprites = new Sprite[locations.Length];
		for (int i = 0; i < locations.Length; i++)
		{
			Image img = Image(content, locations[i].ToString());
			img.gameObject.AddComponent<SceneDownloader>().sceneID = locations[i];
			ls.locationImages[i] = img;
			ls.enabledSprites[i] = Sprite(locations[i] + "Enabled");
			// Only locations after the first get a lock button. i = 1 gives Loc2Lock labelled
			// 7500, i = 2 Loc3Lock 15000, i = 3 Loc4Lock 30000 and i = 4 Loc5Lock 100. Indexing
			// with i - 1 keeps the lookup within the table's four entries.
			if (i >= 1) Button(img.gameObject, "Loc" + (i + 1) + "Lock", new[] { 7500, 15000, 30000, 100 }[i - 1].ToString());
		}
		scroll.horizontalScrollbar = Add<Scrollbar>(sel, "Scrollbar");
		// Every change of the scrollbar value calls LevelSelection.OnValueChanged. GameHost.Scroll
		// depends on this by stepping bar.value.
		scroll.horizontalScrollbar.onValueChanged.AddListener(v => ls.OnValueChanged());
		return coins;
	}

	static GameObject Lock(GameObject parent, string name)
	{
		Button b = Button(parent, name, "");
		Ui(b.gameObject, "RS_sym");
		Image(b.gameObject, "Image");
		return b.gameObject;
	}

	/// <summary>The 8 UICharacter models of one side, hidden until the Arcade screen shows them.</summary>
	static GameObject CharacterModels(string name, Vector3 at)
	{
		// Both sides get all eight models under one root, and the root's position offsets them to
		// -2 or 2 on x.
		GameObject root = Go(null, name, false);
		root.transform.position = at;
		for (int i = 0; i < Fighters.Length; i++)
		{
			GameObject m = Go(root, Fighters[i], false);
			m.AddComponent<Animator>();
			m.AddComponent<UICharacter>().playerName = (Players)(i + 1);
			// Only Khaleed passes the extra name AI_hair_03 to Renderers.
			if (Fighters[i] == "Khaleed") Renderers(m, null, "AI_hair_03");
			else Renderers(m, null);
		}
		return root;
	}

	static Text BuildTournament(GameObject canvas)
	{
		TournamentScreen s = Screen<TournamentScreen>(canvas, "TournamentScreen", UIEnums.UIScreenID.Tournament);
		GameObject t = s.gameObject;
		Text coins = CoinsText(t, "Panel/CoinsText/TournamentText");
		// Find works here only because CoinsText above already created Panel. If the two lines
		// swap, Find returns null and this line throws.
		s.fightButton = Button(t.transform.Find("Panel").gameObject, "Fight", "FIGHT");
		s.player1Stats = Stats(t, "Player1Stats");
		s.player2Stats = Stats(t, "Player2Stats");
		s.soundButton = Toggle(t, "Sound");
		Button(t, "Back");
		// Only the first two fighters get tournament models, placed at x -1.5 and 1.5.
		s.tournamnetModels = Go(null, "TournamentModels", false);
		for (int i = 0; i < 2; i++)
		{
			GameObject m = Go(s.tournamnetModels, Fighters[i]);
			m.transform.position = new Vector3(i == 0 ? -1.5f : 1.5f, 1, 0);
			m.AddComponent<Animator>();
			m.AddComponent<UICharacter>().playerName = (Players)(i + 1);
			Renderers(m, "Model/Model/Geometry");
			// The collider lets the host's tap command reach these models, because ScreenPointOf
			// needs a Collider that its raycast hits.
			m.AddComponent<BoxCollider>().size = new Vector3(1.5f, 3, 1.5f);
		}
		return coins;
	}

	static Text BuildStore(GameObject canvas)
	{
		StoreScreen s = Screen<StoreScreen>(canvas, "StoreScreen", UIEnums.UIScreenID.Store);
		GameObject st = s.gameObject;
		Text coins = CoinsText(st, "Count/CoinsText/StoreText");
		string[] items = { "HealthBoost", "ExtraDamage", "SpecialAttack", "DoubleXP" };
		// The four arrays are parallel to items. Index i holds that item button's Count text, and
		// Pack(i + 1)'s price text, RS_sym object and sprite.
		s.displayText = new Text[4];
		s.inAppDisplayImagesForAndroid = new Sprite[4];
		s.inAppText = new Text[4];
		s.rupeeSymbol = new GameObject[4];
		GameObject packs = Ui(Ui(st, "StoreItems"), "Panel");
		for (int i = 0; i < 4; i++)
		{
			// Each item button is labelled with its item name, and its Count text starts at 0.
			s.displayText[i] = Text(Button(st, items[i], items[i]).gameObject, "Count", "0");
			Button pack = Button(packs, "Pack" + (i + 1));
			Image(pack.gameObject, "Image");
			s.inAppText[i] = Text(pack.gameObject, "Price");
			s.rupeeSymbol[i] = Ui(pack.gameObject, "RS_sym", false);
			s.inAppDisplayImagesForAndroid[i] = Sprite("Pack" + (i + 1));
		}
		Button(st, "Back");
		return coins;
	}

	static void BuildCredits(GameObject canvas)
	{
		CreditsScreen s = Screen<CreditsScreen>(canvas, "CreditsScreen", UIEnums.UIScreenID.Credits, false);
		Button(s.gameObject, "Back");
	}
}
