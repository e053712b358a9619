using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Privador.GameConsts.Enums;

namespace Privador
{
	/// <summary>
	/// Attacks, blocks and the walk toward the target. Player1 reads the screen (tap = light attack,
	/// swipe = heavy attack, hold = block); the AI calls the same attack methods. Light or heavy
	/// attacks chained within the combo window become the 2- and 3-hit combos. Each attack lands its
	/// hit at colliderCheckAt of its length when the target is within dist (CombatAnimSetsInfo).
	/// </summary>
	public class Combat : MonoBehaviour
	{
		#region PublicVars
		public Player target;
		/// <summary>Set of CombatAnimSetsInfo used for this fighter's attacks.</summary>
		public int combatAnimSetID = 0;
		public float walkSpeed = 1.5f;
		/// <summary>Seconds after an attack ends in which the next one continues the combo.</summary>
		public float comboWindow = 0.5f;

		public float tapMaxTime = 0.25f;
		public float holdTime = 0.5f;
		public float swipeDistance = 50f;

		public AttackType currentAttack = AttackType.LightAttack1;
		#endregion

		#region privateVars
		enum AttackKind { None, Light, Heavy }

		Player _player;
		int _attackSerial;
		bool _isAttacking;
		// Presses made during an attack, played one after the other (up to two, a 3-hit combo).
		List<AttackKind> _queued = new List<AttackKind>();
		AttackKind _lastKind = AttackKind.None;
		int _chainStep;
		int _comboHits;
		float _lastAttackEnd = -100f;
		float _approachDistance = -1f;

		// input
		bool _pressing;
		bool _blockByHold;
		float _pressTime;
		Vector3 _pressPos;
		#endregion

		#region properties
		Player Player { get { if (_player == null) _player = GetComponent<Player>(); return _player; } }
		public bool IsAttacking { get { return _isAttacking; } }

		/// <summary>Distance at which the fighters stop walking: a bit inside the shortest first-hit reach.</summary>
		public float ApproachDistance
		{
			get
			{
				if (_approachDistance < 0f)
				{
					float reach = Mathf.Min(GetAttackData(AttackType.LightAttack1).dist, GetAttackData(AttackType.HeavyAttack1).dist);
					_approachDistance = Mathf.Max(0.6f, reach * 0.9f);
				}
				return _approachDistance;
			}
		}

		public float DistanceToTarget { get { return target ? Mathf.Abs(target.transform.position.x - transform.position.x) : float.MaxValue; } }
		#endregion

		#region Unity Methods
		void Update()
		{
			if (Player.playerType == PlayerType.Player1)
				ReadInput();

			Walk();
		}
		#endregion

		#region Input
		bool CanReadInput()
		{
			return CanPlay() && !SingleTon<GameManager>.Instance.IsTutorialMessageBeingDisplayed;
		}

		static bool IsPointerOverHUD()
		{
			return HUD.Instance != null && UnityEngine.EventSystems.EventSystem.current != null && HUD.Instance.IsPointerOverHUDElements();
		}

		void ReadInput()
		{
			if (!CanReadInput())
			{
				// A press in progress is dropped; a block held by it ends.
				if (_blockByHold) StopBlock();
				_pressing = false;
				_blockByHold = false;
				return;
			}

			if (Input.GetMouseButtonDown(0) && !IsPointerOverHUD())
			{
				_pressing = true;
				_blockByHold = false;
				_pressTime = 0f;
				_pressPos = Input.mousePosition;
			}
			else if (_pressing && Input.GetMouseButton(0))
			{
				_pressTime += Time.deltaTime;
				// Once held long enough, the press blocks whenever the fighter can (after a hit, say).
				if (_pressTime >= holdTime && (_blockByHold || Moved() <= swipeDistance))
				{
					_blockByHold = true;
					StartBlock();
				}
			}

			if (_pressing && Input.GetMouseButtonUp(0))
			{
				_pressing = false;
				if (_blockByHold)
				{
					_blockByHold = false;
					StopBlock();
				}
				else if (IsPointerOverHUD())
				{
				}
				else if (Moved() > swipeDistance)
				{
					HeavyAttack();
				}
				else if (_pressTime < tapMaxTime)
				{
					LightAttack();
				}
			}
		}

		float Moved()
		{
			Vector3 d = Input.mousePosition - _pressPos;
			return Mathf.Sqrt(d.x * d.x + d.y * d.y);
		}
		#endregion

		#region Movement
		void Walk()
		{
			if (target == null || Player.CurrentState != PlayerStates.Idle || !SingleTon<LevelManager>.Instance.CanContinuePlay)
				return;
			if (target.IsKnockedOut || target.IsInSpecialMove)
				return;

			float dx = target.transform.position.x - transform.position.x;
			float gap = Mathf.Abs(dx) - ApproachDistance;
			if (gap <= 0f)
				return;
			float step = Mathf.Min(gap, walkSpeed * Time.deltaTime);
			Vector3 pos = transform.position;
			pos.x += Mathf.Sign(dx) * step;
			transform.position = pos;
			FaceTarget();
		}

		void FaceTarget()
		{
			bool targetOnRight = target.transform.position.x >= transform.position.x;
			transform.rotation = Quaternion.Euler(0f, targetOnRight ? 90f : -90f, 0f);
		}

		/// <summary>
		/// Places this fighter at offset from the target along x, on the side it stands, facing it.
		/// </summary>
		public void HardSnapToTarget(float offset)
		{
			if (target == null) return;
			float side = transform.position.x >= target.transform.position.x ? 1f : -1f;
			if (Mathf.Approximately(transform.position.x, target.transform.position.x))
				side = Player.playerType == PlayerType.Player1 ? -1f : 1f;
			Vector3 pos = transform.position;
			pos.x = target.transform.position.x + side * offset;
			transform.position = pos;
			FaceTarget();
		}
		#endregion

		#region Attacks
		public bool LightAttack() { return Attack(AttackKind.Light); }
		public bool HeavyAttack() { return Attack(AttackKind.Heavy); }

		static bool CanPlay()
		{
			return SingleTon<LevelManager>.Instance.CanContinuePlay && SingleTon<GameManager>.Instance.gameState != GameManager.GameState.Paused;
		}

		/// <summary>A target is set, the round is on and the game is not paused (the AI acts only then).</summary>
		public bool CanAttackNow()
		{
			return target != null && CanPlay();
		}

		bool Attack(AttackKind kind)
		{
			if (!CanAttackNow())
				return false;
			if (_isAttacking)
			{
				// Pressed during an attack: it follows when this one ends.
				if (_queued.Count < 2)
					_queued.Add(kind);
				return true;
			}
			PlayerStates state = Player.CurrentState;
			if (state != PlayerStates.Idle && state != PlayerStates.Block)
				return false;

			StartAttack(kind, NextStep(kind));
			return true;
		}

		/// <summary>The same kind within the combo window after an attack continues its combo, up to 3 hits.</summary>
		int NextStep(AttackKind kind)
		{
			return kind == _lastKind && _chainStep < 3 && Time.time - _lastAttackEnd <= comboWindow ? _chainStep + 1 : 1;
		}

		void StartAttack(AttackKind kind, int step)
		{
			_isAttacking = true;
			_lastKind = kind;
			_chainStep = step;
			currentAttack = GetAttackType(kind, step);
			_attackSerial++;

			Player.ChangeState(kind == AttackKind.Light ? PlayerStates.LightAttack : PlayerStates.HeavyAttack);
			ReportTutorial(kind, step);
			StartCoroutine(AttackRoutine(_attackSerial, currentAttack, step));
		}

		IEnumerator AttackRoutine(int serial, AttackType attackType, int step)
		{
			CombatAnimDataFetcher.AttackAnimData data = GetAttackData(attackType);
			float length = Player.AnimController.GetAttackLength(attackType);
			float hitAt = length * Mathf.Clamp01(data.colliderCheckAt);

			float t = 0f;
			while (t < hitAt)
			{
				yield return null;
				if (!StillAttacking(serial)) yield break;
				t += Time.deltaTime;
			}
			TryHit(attackType, data, step);

			while (t < length)
			{
				yield return null;
				if (!StillAttacking(serial)) yield break;
				t += Time.deltaTime;
			}

			_isAttacking = false;
			_lastAttackEnd = Time.time;
			if (_queued.Count > 0 && CanAttackNow())
			{
				AttackKind next = _queued[0];
				_queued.RemoveAt(0);
				StartAttack(next, NextStep(next));
			}
			else
			{
				_queued.Clear();
				Player.ChangeState(PlayerStates.Idle);
			}
		}

		/// <summary>
		/// False once another attack took over or the fighter left the attack state (hit, special
		/// move, round end); then this attack and its queued presses are dropped.
		/// </summary>
		bool StillAttacking(int serial)
		{
			if (serial != _attackSerial)
				return false;
			PlayerStates state = Player.CurrentState;
			if (state == PlayerStates.LightAttack || state == PlayerStates.HeavyAttack)
				return true;
			_isAttacking = false;
			_queued.Clear();
			return false;
		}

		void TryHit(AttackType attackType, CombatAnimDataFetcher.AttackAnimData data, int step)
		{
			bool landed = target != null && !target.IsKnockedOut && !target.IsInSpecialMove
				&& SingleTon<LevelManager>.Instance.CanContinuePlay && DistanceToTarget <= data.dist;
			if (!landed)
			{
				_comboHits = 0;
				Debug.Log(Player.playerType + " " + attackType + " misses");
				return;
			}

			int damage = GetDamage(attackType);
			if (Player.playerType == PlayerType.Player1 && SingleTon<GameManager>.Instance.IsPowerUpEnabled(PowerupFlags.DamageBooster))
				damage = Mathf.RoundToInt(damage * 1.5f);

			Debug.Log(Player.playerType + " " + (IsLight(attackType) ? "light" : "heavy") + " attack " + step + " hits for " + damage);
			target.Health.TakeDamage(damage, Player);

			_comboHits = step == 1 ? 1 : _comboHits + 1;
			if (step >= 2 && _comboHits == step && Player.playerType == PlayerType.Player1)
			{
				if (HUD.Instance != null)
					HUD.Instance.ShowComboText(step + " HIT COMBO", 1f);
				Debug.Log(Player.playerType + " " + step + " HIT COMBO");
				if (step == 3)
					SingleTon<QuestManager>.Instance.DoneQuestEvent(IsLight(attackType) ? QuestEventType.LightAttackCombo : QuestEventType.HeavyAttackCombo);
			}
		}

		/// <summary>Stops the attack in progress (hit, knocked out); its hit does not land.</summary>
		public void CancelAttack()
		{
			_attackSerial++;
			_isAttacking = false;
			_queued.Clear();
			_chainStep = 0;
			_comboHits = 0;
		}

		public void StartBlock()
		{
			if (!CanAttackNow() || Player.CurrentState != PlayerStates.Idle)
				return;
			Player.ChangeState(PlayerStates.Block);
			Debug.Log(Player.playerType + " blocks");
			if (Player.playerType == PlayerType.Player1 && SingleTon<GameManager>.Instance.IsTutorialActive)
				SingleTon<TutorialManager>.Instance.DoneAction(CombatActions.PerformBlock);
		}

		public void StopBlock()
		{
			if (Player.CurrentState == PlayerStates.Block)
				Player.ChangeState(PlayerStates.Idle);
		}
		#endregion

		#region Helpers
		void ReportTutorial(AttackKind kind, int step)
		{
			if (Player.playerType != PlayerType.Player1 || !SingleTon<GameManager>.Instance.IsTutorialActive)
				return;
			CombatActions action = CombatActions.Nothing;
			if (kind == AttackKind.Light)
				action = step == 1 ? CombatActions.PerformLightAttack : step == 2 ? CombatActions.Perform2LightHits : CombatActions.Perform3LightHits;
			else
				action = step == 1 ? CombatActions.PerformHeavyAttack : step == 2 ? CombatActions.Perform2HeavyHits : CombatActions.Perform3HeavyHits;
			SingleTon<TutorialManager>.Instance.DoneAction(action);
		}

		public bool IsTargetInRange(AttackType attackType)
		{
			return DistanceToTarget <= GetAttackData(attackType).dist;
		}

		public CombatAnimDataFetcher.AttackAnimData GetAttackData(AttackType attackType)
		{
			return CombatAnimDataFetcher.Instance.GetAttackAnimData(combatAnimSetID, attackType);
		}

		static AttackType GetAttackType(AttackKind kind, int step)
		{
			if (kind == AttackKind.Light)
				return step == 1 ? AttackType.LightAttack1 : step == 2 ? AttackType.LightAttack2 : AttackType.LightAttack3;
			return step == 1 ? AttackType.HeavyAttack1 : step == 2 ? AttackType.HeavyAttack2 : AttackType.HeavyAttack3;
		}

		static bool IsLight(AttackType attackType)
		{
			return attackType == AttackType.LightAttack1 || attackType == AttackType.LightAttack2 || attackType == AttackType.LightAttack3;
		}

		int GetDamage(AttackType attackType)
		{
			PlayerProperties.PlayerProps p = Player.properties;
			switch (attackType)
			{
			case AttackType.LightAttack1: return p.l1Damage;
			case AttackType.LightAttack2: return p.l2Damage;
			case AttackType.LightAttack3: return p.l3Damage;
			case AttackType.HeavyAttack1: return p.h1Damage;
			case AttackType.HeavyAttack2: return p.h2Damage;
			default: return p.h3Damage;
			}
		}
		#endregion
	}
}
