using UnityEngine;
using Privador;
using Privador.GameConsts.Enums;

/// <summary>
/// Sits on the main camera. Runs the level intro (location pan, both fighter cards, VS and
/// "touch to fight"), then the fight view that starts the round, and the winner view.
/// A tap while "tap to skip" shows jumps to the VS screen.
/// </summary>
public class CameraManager : SingleTon<CameraManager>
{
	#region PublicVars
	public float locationIntroTime = 2f;
	public float playerIntroTime = 2f;
	public float panDistance = 2f;
	public Vector3 fightViewOffset = new Vector3(0f, 1.5f, -5f);
	public Vector3 playerViewOffset = new Vector3(0f, 1.5f, -2.5f);

	/// <summary>Set after a respawn: the next round starts in the fight view at once.</summary>
	public bool ResetImmediate { get; set; }
	#endregion

	#region privateVars
	CameraStates _state = CameraStates.None;
	float _stateTime;
	bool _vsPressed;
	Transform _introRoot;
	#endregion

	#region Intro
	/// <summary>
	/// The intro objects of the arena. Children named like the intro states (LocationIntro,
	/// Player1Intro, Player2Intro, VsIntro) are used as camera points when present.
	/// </summary>
	public void GetIntroObjects(Transform introRoot)
	{
		_introRoot = introRoot;
	}

	public void SetState(CameraStates state)
	{
		_state = state;
		_stateTime = 0f;
		Debug.Log("Camera state " + state);

		switch (state)
		{
		case CameraStates.LocationIntro:
			PlaceAt(state.ToString(), new Vector3(-panDistance * 0.5f, 2.5f, -7f), Vector3.up);
			break;

		case CameraStates.Player1Intro:
			LookAtPlayer(state, PlayerType.Player1);
			if (HUD.Instance != null)
			{
				HUD.Instance.ShowPlayerProps(SingleTon<GameManager>.Instance.player1);
				HUD.Instance.SetTapToSkipActive(true);
			}
			break;

		case CameraStates.Player2Intro:
			LookAtPlayer(state, PlayerType.Player2);
			if (HUD.Instance != null)
				HUD.Instance.ShowPlayerProps(SingleTon<GameManager>.Instance.player2);
			break;

		case CameraStates.VsIntro:
			_vsPressed = false;
			PlaceAt(state.ToString(), fightViewOffset, Vector3.up);
			if (HUD.Instance != null)
			{
				HUD.Instance.DisablePlayerProps();
				HUD.Instance.ShowVs();
			}
			break;

		case CameraStates.Fighting:
			PlaceAt(string.Empty, fightViewOffset, Vector3.up);
			SingleTon<LevelManager>.Instance.LevelIntroDone = true;
			if (HUD.Instance != null)
			{
				HUD.Instance.EnableHUDElements(true);
				HUD.Instance.CanShowSpecialMoveButton = true;
			}
			SingleTon<LevelManager>.Instance.ShowRoundNum(SingleTon<FightManager>.Instance.CurrentRound);
			break;
		}
	}

	void Update()
	{
		if (ResetImmediate)
		{
			// A frame after the respawn, so only the new fighters are around.
			ResetImmediate = false;
			SetState(CameraStates.Fighting);
			return;
		}

		_stateTime += Time.deltaTime;
		switch (_state)
		{
		case CameraStates.LocationIntro:
			if (_introRoot == null || _introRoot.Find(CameraStates.LocationIntro.ToString()) == null)
			{
				// Short pan along x.
				Vector3 pos = transform.position;
				pos.x += panDistance / Mathf.Max(0.01f, locationIntroTime) * Time.deltaTime;
				transform.position = pos;
			}
			if (_stateTime >= locationIntroTime)
				SetState(CameraStates.Player1Intro);
			break;

		case CameraStates.Player1Intro:
		case CameraStates.Player2Intro:
			if (IsTapToSkipActive() && Input.GetMouseButtonDown(0))
				SetState(CameraStates.VsIntro);
			else if (_stateTime >= playerIntroTime)
				SetState(_state == CameraStates.Player1Intro ? CameraStates.Player2Intro : CameraStates.VsIntro);
			break;

		case CameraStates.VsIntro:
			// "Touch to fight": a press and release once the prompt shows.
			if (HUD.Instance != null && HUD.Instance.touchToFightText != null && !HUD.Instance.touchToFightText.gameObject.activeSelf)
				break;
			if (Input.GetMouseButtonDown(0))
				_vsPressed = true;
			else if (_vsPressed && Input.GetMouseButtonUp(0))
			{
				if (HUD.Instance != null)
				{
					if (HUD.Instance.vsImage != null) HUD.Instance.vsImage.gameObject.SetActive(false);
					if (HUD.Instance.touchToFightText != null) HUD.Instance.touchToFightText.gameObject.SetActive(false);
					if (HUD.Instance.tapToSkipText != null) HUD.Instance.SetTapToSkipActive(false);
				}
				SetState(CameraStates.Fighting);
			}
			break;
		}
	}

	static bool IsTapToSkipActive()
	{
		return HUD.Instance != null && HUD.Instance.tapToSkipText != null && HUD.Instance.IsTapToSkipActive();
	}
	#endregion

	#region Won
	/// <summary>The camera looks at the winner.</summary>
	public void SetPlayerWonState(Transform winner)
	{
		_state = CameraStates.PlayerWon;
		_stateTime = 0f;
		if (winner == null)
			return;
		PlaceAt(string.Empty, winner.position + playerViewOffset, winner.position + Vector3.up);
		Debug.Log("Camera looks at the winner " + winner.name);
	}
	#endregion

	#region Placement
	void LookAtPlayer(CameraStates state, PlayerType type)
	{
		GameObject go = SingleTon<GameManager>.Instance.GetPlayerGO(type);
		if (go != null)
			PlaceAt(state.ToString(), go.transform.position + playerViewOffset, go.transform.position + Vector3.up);
	}

	/// <summary>At the intro point of that name when there is one, else at the offset looking at lookAt.</summary>
	void PlaceAt(string pointName, Vector3 position, Vector3 lookAt)
	{
		Transform point = (_introRoot && !string.IsNullOrEmpty(pointName)) ? _introRoot.Find(pointName) : null;
		if (point != null)
		{
			transform.position = point.position;
			transform.rotation = point.rotation;
			return;
		}
		transform.position = position;
		Vector3 dir = lookAt - position;
		if (dir.sqrMagnitude > 0.0001f)
			transform.rotation = Quaternion.LookRotation(dir);
	}
	#endregion
}
