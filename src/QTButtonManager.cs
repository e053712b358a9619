using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Quick-time button of a special move. Spawned from Resources (ButtonPrefab/QTButtonManager):
/// it shows its child button for displayTime seconds; a click in time reports true, a miss
/// reports false through QuickTimeOutput, and the object goes away.
/// </summary>
public class QTButtonManager : MonoBehaviour
{
	public static event System.Action<bool> QuickTimeOutput;

	#region PublicVars
	public string buttonName = "QTButton";
	public float displayTime = 2f;
	#endregion

	#region privateVars
	Button _button;
	float _timer;
	bool _isDone;
	#endregion

	void Awake()
	{
		// Shown on the HUD when there is one, so it is clicked like the other HUD buttons.
		if (HUD.Instance != null)
			transform.SetParent(HUD.Instance.transform, false);

		GameObject buttonGO = transform.FindChildGameObject(buttonName, true);
		buttonGO.SetActive(true);
		_button = buttonGO.GetComponent<Button>();
		_button.onClick.AddListener(OnButtonClicked);
		Debug.Log("Quick time button shown");
	}

	void Update()
	{
		if (_isDone || SingleTon<GameManager>.Instance.gameState == GameManager.GameState.Paused)
			return;
		_timer += Time.deltaTime;
		if (_timer >= displayTime)
			Finish(false);
	}

	void OnButtonClicked()
	{
		if (!_isDone)
			Finish(true);
	}

	void Finish(bool isSuccess)
	{
		_isDone = true;
		_button.gameObject.SetActive(false);
		Debug.Log("Quick time " + (isSuccess ? "success" : "missed"));
		if (QuickTimeOutput != null)
			QuickTimeOutput(isSuccess);
		Destroy(gameObject);
	}
}
