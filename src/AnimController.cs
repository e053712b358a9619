using UnityEngine;
using Privador.GameConsts.Enums;

namespace Privador
{
	/// <summary>
	/// Drives the fighter's Animator. Plain states are played by name; the grapple states are
	/// selected by the "Grapple", "IsVictim" and "SpecialMoveID" parameters and the knock out by
	/// "IsKnockedOut", so the StateMachineBehaviours on them run on entry and exit.
	/// </summary>
	public class AnimController : MonoBehaviour
	{
		#region Consts
		public const string IdleState = "Idle";
		public const string BlockState = "Block";
		public const string HitState = "Hit";
		public const string KnockOutState = "KnockOut";
		public const string VictoryState = "Victory";
		public const string SpecialMoveWaitState = "SpecialMoveWait";

		public const string GrappleParam = "Grapple";
		public const string IsVictimParam = "IsVictim";
		public const string SpecialMoveIDParam = "SpecialMoveID";
		public const string KnockedOutParam = "IsKnockedOut";

		/// <summary>Attacker's grapple state of a move id, e.g. "SpecialMove1_Attack".</summary>
		public static string GrappleAttackState(int id) { return "SpecialMove" + id + "_Attack"; }
		/// <summary>Victim's grapple state of a move id, e.g. "SpecialMove1_Victim".</summary>
		public static string GrappleVictimState(int id) { return "SpecialMove" + id + "_Victim"; }
		#endregion

		Animator _animator;

		public Animator Animator { get { if (_animator == null) _animator = GetComponent<Animator>(); return _animator; } }

		#region Parameters
		public void SetSpecialMoveID(int id)
		{
			if (Animator) Animator.SetInteger(SpecialMoveIDParam, id);
		}

		public void StartGrapple(bool isVictim)
		{
			if (!Animator) return;
			Animator.SetBool(IsVictimParam, isVictim);
			Animator.SetBool(GrappleParam, true);
		}

		public void StopGrapple()
		{
			if (!Animator) return;
			Animator.SetBool(GrappleParam, false);
			Animator.SetBool(IsVictimParam, false);
		}

		public void SetKnockedOut(bool val)
		{
			if (Animator) Animator.SetBool(KnockedOutParam, val);
		}
		#endregion

		#region States
		public void PlayState(string stateName)
		{
			if (Animator) Animator.Play(stateName);
		}

		public bool IsInState(string stateName)
		{
			return Animator && Animator.GetCurrentAnimatorStateInfo(0).IsName(stateName);
		}

		/// <summary>Length in seconds of the attack's clip (named like the attack) in this fighter's controller.</summary>
		public float GetAttackLength(AttackType attackType)
		{
			return System.Array.Find(Animator.runtimeAnimatorController.animationClips, c => c.name == attackType.ToString()).length;
		}
		#endregion
	}
}
