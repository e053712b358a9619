using UnityEngine;

/// <summary>
/// Opponent of the first fight. While the tutorial is active it keeps the AIController on the
/// same fighter from attacking or blocking, so the player can learn the moves.
/// </summary>
public class TutorialAI : MonoBehaviour
{
	public bool IsPassive { get { return SingleTon<GameManager>.Instance.IsTutorialActive; } }

	void Start()
	{
		Debug.Log("Tutorial opponent: passive while the tutorial is active");
	}
}
