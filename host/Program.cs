// The console host (the start): builds the world that the engine stand-in runs, then takes typed commands.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Privador.UI;

/// <summary>Console start: builds the world, then runs one command per input line.</summary>
public static class Program
{
	/// <summary>
	/// Runs until EngineHost reports a quit request or standard input ends. A null or empty result
	/// prints nothing.
	/// </summary>
	public static void Main()
	{
		GameHost host = GameHost.Start();
		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string shown = host.Execute(line);
			if (!string.IsNullOrEmpty(shown)) Console.WriteLine(shown);
		}
	}
}

/// <summary>The world and the typed commands (click, toggle, key, tap, swipe, hold, scroll, wait, show).</summary>
public class GameHost
{
	/// <summary>
	/// This many frames are stepped after each command that changes the world, and once at start.
	/// </summary>
	public const int FramesAfterCommand = 5;

	public static GameHost Start()
	{
		// Reset comes first so that registration starts from an empty engine. All scenes and
		// prefabs are registered before the first LoadScene.
		EngineHost.Reset();
		MainMenuScene.Register();
		ArenaScene.Register();
		FighterPrefabs.Register();
		EngineHost.LoadScene("MainMenu");
		Frames(FramesAfterCommand);
		return new GameHost();
	}

	public string Execute(string commandLine)
	{
		// Splits on whitespace into at most two parts, so "tap 10 20" gives the command tap and
		// the argument "10 20". A null line counts as empty and returns null.
		string[] a = (commandLine ?? "").Trim().Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) return null;
		string arg = a.Length > 1 ? a[1].Trim() : "";
		string result = null;
		// Command names match case-insensitively. An unknown command returns at once without
		// stepping frames.
		switch (a[0].ToLowerInvariant())
		{
			// show only reads the world and steps no frames.
			case "show": return Show();
			case "click": result = Click(arg); break;
			case "toggle": result = FlipToggle(arg); break;
			case "key":
				KeyCode key;
				// Key names parse case-insensitively, so escape and Escape both give
				// KeyCode.Escape. An unknown key returns before any frame is stepped.
				if (!Enum.TryParse(arg, true, out key)) return "unknown key " + arg;
				Input.PressKey(key);
				break;
			case "tap": result = Tap(arg); break;
			// This is a fixed drag of 200 pixels to the right from the screen centre over four
			// frames; swipe ignores any argument.
			case "swipe": Drag(Centre, new Vector3(200, 0), 4); break;
			case "hold":
				Input.SetMouse(true, Centre);
				// The mouse stays down at the centre while the engine runs for the parsed amount,
				// then it is released. The release is seen in the frames stepped after the switch.
				EngineHost.Run(F(arg));
				Input.SetMouse(false, Centre);
				break;
			case "scroll": result = Scroll(F(arg)); break;
			case "wait": EngineHost.Run(F(arg)); break;
			default: return "unknown command " + a[0];
		}
		Frames(FramesAfterCommand);
		return result;
	}

	/// <summary>
	/// Invariant culture makes 0.5 parse the same on every locale. An empty or non-numeric argument
	/// throws FormatException, which Execute does not catch.
	/// </summary>
	static float F(string s) { return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }

	/// <summary>
	/// For example, an 800 by 600 screen gives (400, 300, 0).
	/// </summary>
	static Vector3 Centre { get { return new Vector3(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f); } }

	static void Frames(int n)
	{
		// Stops early once a quit is requested, so no frame runs after quitting.
		for (int i = 0; i < n && !EngineHost.QuitRequested; i++) EngineHost.Step();
	}

	/// <summary>Live objects in hierarchy order (roots, then depth first).</summary>
	static List<GameObject> Walk() { return EngineHost.AllObjects.ToList(); }

	static List<T> Active<T>(string name) where T : Component
	{
		// Matches the exact name among objects active in the hierarchy, keeping only those with a
		// T, in hierarchy order.
		return Walk().Where(g => g.activeInHierarchy && g.name == name).Select(g => g.GetComponent<T>()).Where(c => c != null).ToList();
	}

	static bool InPopup(Component c) { return c.GetComponentInParent<UIPopUpManager>() != null; }

	string Click(string name)
	{
		List<Button> found = Active<Button>(name);
		// The list is reversed so later objects in hierarchy order are tried first. Buttons under
		// a UIPopUpManager then move ahead of the rest, so a popup's button beats a same-named one
		// behind it.
		found.Reverse();
		found = found.Where(InPopup).Concat(found.Where(b => !InPopup(b))).ToList();
		SetPointerOverUI(true);
		// Any stops at the first Press that returns true, so at most one button fires.
		// pointerOverUI stays true through that press and one more frame.
		bool fired = found.Any(b => b.Press());
		Frames(1);
		SetPointerOverUI(false);
		return fired ? null : "no active interactable button " + name;
	}

	static void SetPointerOverUI(bool val)
	{
		if (EventSystem.current) EventSystem.current.pointerOverUI = val;
	}

	string FlipToggle(string name)
	{
		List<Toggle> found = Active<Toggle>(name);
		found.Reverse();
		SetPointerOverUI(true);
		// As in Click, the last toggle in hierarchy order is tried first, but popups get no
		// priority. The reply gives the state after the press, for example "Sound off".
		Toggle t = found.FirstOrDefault(x => x.Press());
		Frames(1);
		SetPointerOverUI(false);
		return t == null ? "no active interactable toggle " + name : name + (t.isOn ? " on" : " off");
	}

	string Tap(string arg)
	{
		string[] p = arg.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		// No argument taps the centre and two numbers tap those screen coordinates. One word taps
		// the named collider's screen point, and three or more parts fall back to the centre.
		Vector3 pos = Centre;
		if (p.Length == 2) pos = new Vector3(F(p[0]), F(p[1]));
		else if (p.Length == 1)
		{
			Vector3? at = ScreenPointOf(p[0]);
			if (at == null) return "nothing named " + p[0] + " under the pointer";
			pos = at.Value;
		}
		Input.SetMouse(true, pos);
		// The mouse is held down for one frame; the release is seen in the frames Execute steps
		// afterwards.
		EngineHost.Step();
		Input.SetMouse(false, pos);
		return null;
	}

	/// <summary>The screen point of the named object's collider through the main camera, when a ray from it hits that collider.</summary>
	static Vector3? ScreenPointOf(string name)
	{
		Camera cam = Camera.main;
		// Takes the last active object of that name that has a Collider.
		Collider col = Walk().Where(g => g.activeInHierarchy && g.name == name).Select(g => g.GetComponent<Collider>()).LastOrDefault(c => c != null);
		if (cam == null || col == null) return null;
		Vector3 s = cam.WorldToScreenPoint(col.transform.position);
		Ray r = cam.ScreenPointToRay(s);
		RaycastHit hit;
		// Projects the collider's transform position to the screen and casts a ray back through
		// that point. If nothing is hit, or another collider is hit first, the result is null.
		return Physics.Raycast(r.origin, r.direction, out hit) && hit.collider == col ? s : (Vector3?)null;
	}

	static void Drag(Vector3 from, Vector3 by, int frames)
	{
		Input.SetMouse(true, from);
		EngineHost.Step();
		// The first step is the press. Step i then moves to from + by * i / frames, so (200, 0)
		// over 4 frames reaches x offsets 50, 100, 150 and 200.
		for (int i = 1; i <= frames; i++)
		{
			Input.SetMouse(true, from + by * (i / (float)frames));
			EngineHost.Step();
		}
		// The release happens at the end point, without a step here.
		Input.SetMouse(false, from + by);
	}

	string Scroll(float value)
	{
		// Uses the last active ScrollRect in hierarchy order and only its horizontal scrollbar.
		ScrollRect sr = Walk().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<ScrollRect>()).LastOrDefault(c => c != null);
		if (sr == null || sr.horizontalScrollbar == null) return "no active scroll view";
		// Dragging left (-200) heads toward a larger value, and dragging right (+200) toward a
		// smaller one.
		Vector3 from = Centre, to = from + new Vector3(value > sr.horizontalScrollbar.value ? -200 : 200, 0);
		PointerEventData data = new PointerEventData(EventSystem.current);
		SetPointerOverUI(true);
		Input.SetMouse(true, from);
		EngineHost.Step();
		// The begin and end drag handlers are called directly, with one shared PointerEventData,
		// around a one-frame pointer move.
		foreach (IBeginDragHandler h in sr.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(data);
		Input.SetMouse(true, to);
		EngineHost.Step();
		foreach (IEndDragHandler h in sr.GetComponents<IEndDragHandler>()) h.OnEndDrag(data);
		Input.SetMouse(false, to);
		Scrollbar bar = sr.horizontalScrollbar;
		// Walks the value toward the target in 0.01 steps so listeners see each intermediate
		// value. The loop variable is local, so the loop ends within 0.005 whatever the setter
		// does, and the exact target is set afterwards. From 0 to 0.5 this sets about 0.00, 0.01,
		// …, 0.49, then 0.5.
		for (float v = bar.value; Mathf.Abs(v - value) > 0.005f; v += Mathf.Sign(value - v) * 0.01f) bar.value = v;
		bar.value = value;
		EngineHost.Step();
		SetPointerOverUI(false);
		// Reports the value the scrollbar holds afterwards, for example "scroll 0.5".
		return "scroll " + sr.horizontalScrollbar.value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>Active screens, popup, HUD and gratification texts with their texts, buttons and toggles.</summary>
	public string Show()
	{
		var sb = new StringBuilder();
		var groups = new List<KeyValuePair<Component, List<string>>>();
		// Each active object joins the group of its nearest owner. Groups keep first-seen order,
		// and objects with no owner are skipped.
		foreach (GameObject g in Walk())
		{
			if (!g.activeInHierarchy) continue;
			Component owner = Owner(g.transform);
			if (owner == null) continue;
			var group = groups.FirstOrDefault(x => x.Key == owner).Value;
			if (group == null) groups.Add(new KeyValuePair<Component, List<string>>(owner, group = new List<string>()));
			string line = Describe(g, owner);
			if (line != null) group.Add(line);
		}
		// An owner with no described lines is still listed when it is a UIScreen, so an active but
		// empty screen still shows.
		foreach (var gr in groups.Where(x => x.Value.Count > 0 || x.Key is UIScreen))
		{
			UIScreen s = gr.Key as UIScreen;
			sb.AppendLine(s != null ? "screen " + s.screenID + " (" + s.name + ")" : gr.Key.GetType().Name + " (" + gr.Key.name + ")");
			foreach (string l in gr.Value) sb.AppendLine("  " + l);
		}
		GameManager gm = SingleTon<GameManager>.Instance;
		// The last line always reports the GameManager state, whatever screens are active.
		sb.AppendLine("game " + gm.gameState + " " + gm.gameType + ", " + gm.player1 + " vs " + gm.player2 + ", scene " + gm.SceneToLoad + ", coins " + gm.GetAvailableCoins());
		return sb.ToString().TrimEnd();
	}

	/// <summary>
	/// Each transform is checked in this order, nearest first. A transform carrying several of
	/// these types is owned by the earliest one, and a popup inside a screen owns its own lines.
	/// </summary>
	static readonly Type[] OwnerTypes = { typeof(UIPopUpManager), typeof(Gratification), typeof(QuestCompleteUI), typeof(HudUIDescription), typeof(MainMenu), typeof(UIScreen) };

	static Component Owner(Transform t)
	{
		for (; t != null; t = t.parent)
			foreach (Type type in OwnerTypes)
			{
				Component c = t.GetComponent(type);
				if (c != null) return c;
			}
		return null;
	}

	static string Path(Transform t, Component owner)
	{
		// Joins the names from just below the owner down to t with /, for example Image/Text for a
		// Text under an Image child of the owner.
		return t.parent == null || t.parent == owner.transform ? t.name : Path(t.parent, owner) + "/" + t.name;
	}

	static string Describe(GameObject g, Component owner)
	{
		Button b = g.GetComponent<Button>();
		if (b != null)
		{
			Text label = g.transform.Find("Text") ? g.transform.Find("Text").GetComponent<Text>() : null;
			// A button line shows its active, non-empty Text label in quotes, its sprite name in
			// brackets, and a mark when it is not interactable.
			return "button " + g.name + (label && label.gameObject.activeSelf && label.text != "" ? " \"" + label.text + "\"" : "") + (b.image && b.image.sprite ? " [" + b.image.sprite.name + "]" : "") + (b.IsInteractable() ? "" : " (not interactable)");
		}
		PlayerHealthbarUI hb = g.GetComponent<PlayerHealthbarUI>();
		if (hb != null && hb.healthFill) return "health " + hb.playerType + ": " + hb.healthFill.fillAmount.ToString("0.00");
		SpecialMoveButton sm = g.GetComponent<SpecialMoveButton>();
		if (sm != null && sm.progressFiller) return "special meter " + sm.playerType + ": " + sm.progressFiller.fillAmount.ToString("0.00");
		Toggle t = g.GetComponent<Toggle>();
		if (t != null) return "toggle " + g.name + (t.isOn ? " on" : " off");
		Text text = g.GetComponent<Text>();
		// A Text named Text directly under a Button is skipped because the button line already
		// shows it. Other Texts named Text are shown with their path to tell them apart.
		if (text != null && text.enabled && !string.IsNullOrEmpty(text.text) && !(g.name == "Text" && g.transform.parent.GetComponent<Button>()))
			return "text " + (g.name == "Text" ? Path(g.transform, owner) : g.name) + ": " + text.text;
		return null;
	}
}
