// Part of the console host: builds the stand-in scene and prefab objects.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Privador.UI;

/// <summary>Small helpers that build scene and prefab objects with only the names and components the scripts look up.</summary>
public static class SceneBuilder
{
	public static GameObject Go(GameObject parent, string name, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent) go.transform.SetParent(parent.transform, false);
		if (!active) go.SetActive(false);
		return go;
	}

	public static GameObject Ui(GameObject parent, string name, bool active = true)
	{
		GameObject go = Go(parent, name, active);
		go.AddComponent<RectTransform>();
		return go;
	}

	public static T Add<T>(GameObject parent, string name, bool active = true) where T : Component
	{
		return Ui(parent, name, active).AddComponent<T>();
	}

	public static Text Text(GameObject parent, string name, string text = "", bool active = true)
	{
		Text t = Add<Text>(parent, name, active);
		t.text = text;
		return t;
	}

	public static Image Image(GameObject parent, string name, bool active = true)
	{
		return Add<Image>(parent, name, active);
	}

	/// <summary>A Button with an Image; a label makes a child "Text".</summary>
	public static Button Button(GameObject parent, string name, string label = null, bool active = true)
	{
		Image img = Image(parent, name, active);
		Button b = img.gameObject.AddComponent<Button>();
		b.targetGraphic = img;
		if (label != null) Text(b.gameObject, "Text", label);
		return b;
	}

	public static Toggle Toggle(GameObject parent, string name, bool active = true)
	{
		return Add<Toggle>(parent, name, active);
	}

	public static Sprite Sprite(string name)
	{
		Sprite s = UnityEngine.Sprite.Create(null, new Rect(0, 0, 1, 1), Vector2.zero);
		s.name = name;
		return s;
	}

	/// <summary>A hidden screen; the UIScreenManager opens the start screen.</summary>
	public static T Screen<T>(GameObject canvas, string name, UIEnums.UIScreenID id, bool canGoBack = true) where T : UIScreen
	{
		T s = Add<T>(canvas, name, false);
		s.screenID = id;
		s.canGoBack = canGoBack;
		return s;
	}

	public static Camera Camera(Vector3 position)
	{
		GameObject go = Go(null, "Main Camera");
		go.tag = "MainCamera";
		go.transform.position = position;
		return go.AddComponent<Camera>();
	}

	public static GameObject EventSystem()
	{
		GameObject go = Go(null, "EventSystem");
		go.AddComponent<EventSystem>();
		return go;
	}

	/// <summary>An object with Body_geo, Gloves_geo and Short_geo renderers under the given path.</summary>
	public static void Renderers(GameObject model, string path, params string[] extra)
	{
		GameObject at = model;
		if (path != null)
			foreach (string part in path.Split('/')) at = Go(at, part);
		foreach (string n in new[] { "Body_geo", "Gloves_geo", "Short_geo" }) Go(at, n).AddComponent<MeshRenderer>();
		foreach (string n in extra) Go(at, n).AddComponent<MeshRenderer>();
	}

	/// <summary>Stat bars (Health, Attack, Special) each holding "Text" and a filled "Image".</summary>
	public static GameObject Stats(GameObject parent, string name)
	{
		GameObject stats = Ui(parent, name);
		foreach (string n in new[] { "Health", "Attack", "Special" })
		{
			GameObject bar = Ui(stats, n);
			Text(bar, "Text", "0");
			Image(bar, "Image").fillAmount = 0f;
		}
		return stats;
	}

	/// <summary>"Close" (first, while IsOpen is false) and "Open" (while IsOpen is true).</summary>
	public static RuntimeAnimatorController ScreenAnimator(string name)
	{
		var c = new RuntimeAnimatorController();
		c.name = name;
		c.AddState("Close", 0.25f).When("IsOpen", false);
		c.AddState("Open", 0.25f).When("IsOpen", true);
		return c;
	}

	public static GameObject Canvas(UIEnums.UIScreenID start)
	{
		GameObject canvas = Ui(null, "Canvas");
		canvas.AddComponent<Canvas>();
		canvas.AddComponent<UIScreenManager>().screenToStart = start;
		return canvas;
	}

	/// <summary>The hidden popup (UIPopUpManager), Gratification and the hidden QuestCompleteUI.</summary>
	public static void Overlays(GameObject canvas)
	{
		GameObject popup = Ui(canvas, "PopUp", false);
		UIPopUpManager p = popup.AddComponent<UIPopUpManager>();
		p.messageText = Text(popup, "Message");
		p.yesButton = Button(popup, "Yes", "YES");
		p.noButton = Button(popup, "No", "NO");
		GameObject grat = Ui(canvas, "Gratification");
		grat.AddComponent<Gratification>().levelUpText = Text(grat, "LevelUpText");
		GameObject quest = Ui(canvas, "QuestCompleteUI", false);
		quest.AddComponent<QuestCompleteUI>().questText = Text(quest, "Text");
	}

	public static AudioClip Clip(string name)
	{
		return AudioClip.Create(name, 44100, 1, 44100, false);
	}

	/// <summary>The LevelAudioHolder with placeholder clips.</summary>
	public static void AudioHolder()
	{
		LevelAudioHolder h = Go(null, "LevelAudioHolder").AddComponent<LevelAudioHolder>();
		h.buttonClick = Clip("ButtonClick");
		h.punchSFX = new[] { Clip("Punch1"), Clip("Punch2") };
		h.kickSFX = new[] { Clip("Kick1"), Clip("Kick2") };
	}
}
