using UnityEngine;
using Privador;
using Privador.GameConsts.Enums;

/// <summary>
/// Player2's brain. Combat walks it to the target; in range it attacks every so often (light or
/// heavy, sometimes chained into a combo through Combat's queue) and sometimes blocks an attack it
/// sees coming. When its special meter fills it gets the special move and grapples player1 within
/// the given time.
/// With a TutorialAI on it, it stays passive while the tutorial is active.
/// </summary>
public class AIController : MonoBehaviour
{
	#region PublicVars
	public float minThinkTime = 0.8f;
	public float maxThinkTime = 1.6f;
	public float heavyChance = 0.35f;
	public float comboChance = 0.5f;
	public float blockChance = 0.25f;
	public float blockTime = 0.8f;
	#endregion

	#region privateVars
	Player _player;
	TutorialAI _tutorialAI;
	float _thinkTimer;
	float _blockTimer;
	bool _targetWasAttacking;
	float _specialTime;
	float _specialElapsed;
	float _specialDeployAt;
	#endregion

	public bool IsSpecialMoveReady { get; private set; }

	Player Player { get { if (_player == null) _player = GetComponent<Player>(); return _player; } }
	Combat Combat { get { return Player.Combat; } }

	void Start()
	{
		_thinkTimer = Random.Range(minThinkTime, maxThinkTime);
		_tutorialAI = GetComponent<TutorialAI>();
	}

	#region Update
	void Update()
	{
		if (!Combat.CanAttackNow() || Player.IsKnockedOut || Combat.target.IsKnockedOut)
			return;

		if (_tutorialAI != null && _tutorialAI.IsPassive)
		{
			if (Player.CurrentState == PlayerStates.Block)
				Combat.StopBlock();
			return;
		}

		if (IsSpecialMoveReady && UpdateSpecialMove())
			return;

		UpdateBlock();
		UpdateAttack();
	}

	bool IsTargetNear()
	{
		return Combat.DistanceToTarget <= Combat.ApproachDistance * 1.5f;
	}

	void UpdateBlock()
	{
		if (Player.CurrentState == PlayerStates.Block)
		{
			_blockTimer -= Time.deltaTime;
			if (_blockTimer <= 0f)
				Combat.StopBlock();
		}

		// Sees the target start an attack: sometimes blocks it.
		bool targetAttacking = Combat.target.Combat.IsAttacking;
		if (targetAttacking && !_targetWasAttacking && Player.CurrentState == PlayerStates.Idle
			&& IsTargetNear() && Random.value < blockChance)
		{
			_blockTimer = blockTime;
			Combat.StartBlock();
		}
		_targetWasAttacking = targetAttacking;
	}

	void UpdateAttack()
	{
		if (Player.CurrentState != PlayerStates.Idle || Combat.IsAttacking)
			return;
		_thinkTimer -= Time.deltaTime;
		if (_thinkTimer > 0f)
			return;
		if (!Combat.IsTargetInRange(AttackType.LightAttack1) || Combat.target.IsInSpecialMove)
			return;

		_thinkTimer = Random.Range(minThinkTime, maxThinkTime);
		bool heavy = Random.value < heavyChance;
		// 1 to 3 hits: the ones after the first wait in Combat's queue.
		int hits = 1 + (Random.value < comboChance ? Random.Range(1, 3) : 0);
		for (int i = 0; i < hits; i++)
		{
			if (heavy) Combat.HeavyAttack();
			else Combat.LightAttack();
		}
	}
	#endregion

	#region SpecialMove
	/// <summary>
	/// From the special meter: the move is ready and is deployed within time seconds.
	/// </summary>
	public void SetSpecialMove(float time)
	{
		IsSpecialMoveReady = true;
		_specialTime = time;
		_specialElapsed = 0f;
		_specialDeployAt = Random.Range(0.3f, 0.7f) * time;
		Debug.Log("AI special move ready for " + time + " s");
	}

	/// <summary>True when the move was deployed this frame.</summary>
	bool UpdateSpecialMove()
	{
		_specialElapsed += Time.deltaTime;
		Player target = Combat.target;
		bool canDeploy = (Player.CurrentState == PlayerStates.Idle || Player.CurrentState == PlayerStates.Block)
			&& !target.IsInSpecialMove && IsTargetNear();

		if (_specialElapsed >= _specialDeployAt && canDeploy)
		{
			DeploySpecialMove(target);
			return true;
		}
		if (_specialElapsed >= _specialTime)
		{
			IsSpecialMoveReady = false;
			Debug.Log("AI special move expired");
		}
		return false;
	}

	/// <summary>
	/// Player2 grapples player1: the quick-time success path with the roles swapped.
	/// </summary>
	void DeploySpecialMove(Player target)
	{
		IsSpecialMoveReady = false;
		Combat.CancelAttack();
		target.Combat.CancelAttack();

		Player.ChangeState(PlayerStates.SpecialMove);
		target.ChangeState(PlayerStates.SpecialMoveReceive);

		Player.AnimController.SetSpecialMoveID(Player.m_SpecialMoveId);
		target.AnimController.SetSpecialMoveID(Player.m_SpecialMoveId);

		target.Combat.HardSnapToTarget(SingleTon<SpecialMoveManager>.Instance.GetOffsetValue(Player.m_SpecialMoveId));
		Debug.Log("AI deploys special move " + Player.m_SpecialMoveId);
	}
	#endregion
}
