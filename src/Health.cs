using UnityEngine;
using Privador.GameConsts.Enums;

namespace Privador
{
	/// <summary>
	/// Health of a fighter. Damage first goes to an enabled health booster, blocking cuts it, the HUD
	/// bar and the victim's special meter are updated, and at 0 the fighter is knocked out and the
	/// FightManager ends the round.
	/// </summary>
	public class Health : MonoBehaviour
	{
		#region PublicVars
		public int maxHealth;
		/// <summary>Share of a blocked hit that still gets through.</summary>
		public float blockDamageFactor = 0.25f;
		#endregion

		#region privateVars
		int _currentHealth;
		float _booster;
		Player _player;
		#endregion

		#region properties
		public int currentHealth { get { return _currentHealth; } }
		public float HealthFraction { get { return maxHealth > 0 ? (float)_currentHealth / maxHealth : 0f; } }
		bool IsDead { get { return _currentHealth <= 0; } }
		Player Player { get { if (_player == null) _player = GetComponent<Player>(); return _player; } }
		#endregion

		public void ResetHealth()
		{
			_currentHealth = maxHealth;
		}

		#region Damage
		/// <summary>
		/// A hit of an attack. A blocking fighter takes a quarter of it,
		/// a hit that gets through puts the fighter in the Hit state.
		/// </summary>
		public void TakeDamage(int damage, Player attacker)
		{
			if (IsDead || damage <= 0)
				return;

			bool blocked = Player.CurrentState == PlayerStates.Block;
			if (blocked)
				damage = Mathf.Max(1, Mathf.RoundToInt(damage * blockDamageFactor));

			ApplyDamage(damage);
			Debug.Log(Player.playerType + (blocked ? " blocks, takes " : " takes ") + damage + " damage, health " + _currentHealth + "/" + maxHealth);

			if (HUD.Instance != null)
				HUD.Instance.FillSpecialMoveMeter(damage, Player.playerType);

			if (_currentHealth <= 0)
				KnockOut();
			else if (!blocked && !Player.IsInSpecialMove)
			{
				Player.Combat.CancelAttack();
				Player.ChangeState(PlayerStates.Hit);
			}
		}

		/// <summary>
		/// One hit of a special move (GrappleCompleteVictim): no block, the grapple keeps playing.
		/// </summary>
		public void DoDamageSpecialAttack(int damage)
		{
			if (IsDead || damage <= 0)
				return;
			ApplyDamage(damage);
			Debug.Log(Player.playerType + " takes special move damage " + damage + ", health " + _currentHealth + "/" + maxHealth);
			if (_currentHealth <= 0)
				KnockOut();
		}

		void ApplyDamage(int damage)
		{
			if (_booster > 0f)
			{
				float absorbed = Mathf.Min(_booster, damage);
				_booster -= absorbed;
				damage -= Mathf.RoundToInt(absorbed);
				if (HUD.Instance != null)
					HUD.Instance.EnableHealthBoosterPowerUp(_booster, _booster > 0f);
			}
			_currentHealth = Mathf.Max(0, _currentHealth - damage);
			if (HUD.Instance != null)
				HUD.Instance.UpdatePlayerHealthBar(_currentHealth, maxHealth, Player.playerType);
		}

		void KnockOut()
		{
			Player.Combat.CancelAttack();
			Player.ChangeState(PlayerStates.KnockOut);
			SingleTon<FightManager>.Instance.OnPlayerKnockedOut(Player);
		}
		#endregion

		#region Modifiers
		/// <summary>
		/// Cuts the total health by a fraction (first fight: the opponent gets 0.25 less).
		/// </summary>
		public void ReduceTotalHealthBy(float fraction)
		{
			maxHealth = Mathf.RoundToInt(maxHealth * (1f - Mathf.Clamp01(fraction)));
			_currentHealth = Mathf.Min(_currentHealth, maxHealth);
			Debug.Log(Player.playerType + " total health reduced to " + maxHealth);
		}

		/// <summary>
		/// HPBooster power-up: an extra fraction * maxHealth that absorbs damage first.
		/// </summary>
		public void EnableHealthBooster(float fraction)
		{
			_booster = maxHealth * fraction;
			Debug.Log(Player.playerType + " health booster " + _booster);
			if (HUD.Instance != null)
				HUD.Instance.EnableHealthBoosterPowerUp(_booster, true);
		}
		#endregion
	}
}
