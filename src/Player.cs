using UnityEngine;
using Privador.GameConsts.Enums;

namespace Privador
{
	/// <summary>
	/// One fighter in the arena. Holds its properties (from PlayerProperties and the saved ability
	/// levels), its current state, and the sibling Health, Combat and AnimController components.
	/// </summary>
	public class Player : MonoBehaviour
	{
		#region PublicVars
		public PlayerType playerType;
		/// <summary>Which fighter this prefab is; its saved ability levels are read for it.</summary>
		public Players playerName;
		public PlayerProperties.PlayerProps properties;
		/// <summary>Selects the grapple states of the special move (SpecialMoveID parameter).</summary>
		public int m_SpecialMoveId = 1;
		#endregion

		#region privateVars
		PlayerStates _currentState = PlayerStates.None;
		bool _leftIdle;
		Health _health;
		Combat _combat;
		AnimController _animController;
		#endregion

		#region properties
		public Health Health { get { if (_health == null) _health = GetComponent<Health>(); return _health; } }
		public Combat Combat { get { if (_combat == null) _combat = GetComponent<Combat>(); return _combat; } }
		public AnimController AnimController { get { if (_animController == null) _animController = GetComponent<AnimController>(); return _animController; } }
		public PlayerStates CurrentState { get { return _currentState; } }
		public bool IsKnockedOut { get { return _currentState == PlayerStates.KnockOut; } }
		public bool IsInSpecialMove
		{
			get
			{
				return _currentState == PlayerStates.SpecialMoveWait || _currentState == PlayerStates.SpecialMove
					|| _currentState == PlayerStates.SpecialMoveReceive;
			}
		}
		#endregion

		#region Unity Methods
		void Update()
		{
			// States that the animator leaves on its own (hit, grapple) end here once the
			// animator is back in Idle after having left it.
			if (IsTransient(_currentState) && AnimController != null)
			{
				bool inIdle = AnimController.IsInState(AnimController.IdleState);
				if (!inIdle)
					_leftIdle = true;
				else if (_leftIdle)
					_currentState = PlayerStates.Idle;
			}
		}
		#endregion

		#region SetUp
		/// <summary>
		/// Reads this fighter's ability levels, gets its properties, sets the health and finds the
		/// opponent as the combat target.
		/// </summary>
		public void SetUpPlayer()
		{
			int healthLevel = GetAbilityLevel(PlayerAbilities.Health);
			int attackLevel = GetAbilityLevel(PlayerAbilities.Attack);
			int specialLevel = GetAbilityLevel(PlayerAbilities.Special);

			PlayerProperties playerProps = SingleTon<PlayerProperties>.Instance;
			properties = playerProps.GetPlayerProps(healthLevel, attackLevel, specialLevel);
			if (properties.health == 0)
			{
				// No data cached yet: read the file and ask again.
				playerProps.InitializeData();
				properties = playerProps.GetPlayerProps(healthLevel, attackLevel, specialLevel);
			}

			Health.maxHealth = properties.health;
			Health.ResetHealth();
			// The health booster is on for the whole fight, so player 1 gets it again on each respawn.
			if (playerType == PlayerType.Player1 && SingleTon<GameManager>.Instance.IsPowerUpEnabled(PowerupFlags.HPBooster))
				Health.EnableHealthBooster(0.25f);

			Player opponent = FindOpponent();
			if (opponent != null)
			{
				Combat.target = opponent;
				opponent.Combat.target = this;
			}
			Debug.Log(playerType + " " + playerName + " set up: health " + properties.health + " (levels " + healthLevel + "/" + attackLevel + "/" + specialLevel + ")");
		}

		int GetAbilityLevel(PlayerAbilities ability)
		{
			return int.Parse(SingleTon<PlayerXPSaveSystem>.Instance.GetAbilityVals(playerName, ability)[0]);
		}

		/// <summary>The newest live fighter of the other side.</summary>
		Player FindOpponent()
		{
			return SingleTon<GameManager>.Instance.GetPlayer(playerType == PlayerType.Player1 ? PlayerType.Player2 : PlayerType.Player1);
		}
		#endregion

		#region States
		public void ChangeState(PlayerStates state)
		{
			// A knocked out fighter stays down until it is respawned.
			if (_currentState == PlayerStates.KnockOut && state != PlayerStates.KnockOut)
				return;

			_currentState = state;
			AnimController anim = AnimController;
			if (anim == null)
				return;

			switch (state)
			{
			case PlayerStates.Idle:
				anim.StopGrapple();
				anim.PlayState(AnimController.IdleState);
				break;
			case PlayerStates.LightAttack:
			case PlayerStates.HeavyAttack:
				anim.PlayState(Combat.currentAttack.ToString());
				break;
			case PlayerStates.Block:
				anim.PlayState(AnimController.BlockState);
				break;
			case PlayerStates.Hit:
				anim.PlayState(AnimController.HitState);
				break;
			case PlayerStates.KnockOut:
				anim.SetKnockedOut(true);
				Debug.Log(playerType + " knocked out");
				break;
			case PlayerStates.Victory:
				anim.PlayState(AnimController.VictoryState);
				break;
			case PlayerStates.SpecialMoveWait:
				anim.PlayState(AnimController.SpecialMoveWaitState);
				break;
			case PlayerStates.SpecialMove:
				anim.StartGrapple(false);
				Debug.Log(playerType + " starts special move " + m_SpecialMoveId);
				break;
			case PlayerStates.SpecialMoveReceive:
				anim.StartGrapple(true);
				break;
			}
			_leftIdle = !anim.IsInState(AnimController.IdleState);
		}

		static bool IsTransient(PlayerStates state)
		{
			// Attacks are ended by Combat, which times them.
			return state == PlayerStates.Hit || state == PlayerStates.SpecialMove || state == PlayerStates.SpecialMoveReceive;
		}
		#endregion
	}
}
