// Stand-in for the Unity prefabs of the fight (built in code by the console host; art is blank).
using UnityEngine;
using UnityEngine.UI;
using Privador;
using Privador.GameConsts.Enums;

/// <summary>
/// The fight's prefabs: Players/&lt;name&gt; (Player, Health, Combat, AnimController, Animator with the
/// fighter controller, child "Spine"), ButtonPrefab/QTButtonManager (with the "QTButton" button) and
/// Particles/Punch3_fx (an effect that removes itself).
/// </summary>
public static class FighterPrefabs
{
	/// <summary>Resource name, fighter, special move id (the set of CombatAnimSetsInfo alternates).</summary>
	static readonly object[,] Fighters =
	{
		{ "David", Players.David, 1 },
		{ "Monty", Players.Monty, 2 },
		{ "Rana", Players.Rana, 1 },
		{ "Ronnie", Players.Ronnie, 2 },
		{ "Gama", Players.Gama, 1 },
		{ "Khaleed", Players.Khaleed, 2 },
		{ "Hammer", Players.TheHammer, 1 },
		{ "Luca", Players.Luca, 2 },
	};

	/// <summary>
	/// Builds one prefab per row of Fighters and registers it as "Players/&lt;name&gt;", then the
	/// quick-time button manager and the punch effect. The row index's parity is passed as the
	/// combat animation set, so the sets alternate down the table.
	/// </summary>
	public static void Register()
	{
		for (int i = 0; i < Fighters.GetLength(0); i++)
		{
			string name = (string)Fighters[i, 0];
			// For example, David (row 0) gets set 0 with move 1, Monty (row 1) gets set 1 with
			// move 2, and Rana (row 2) gets set 0 again.
			EngineHost.AddPrefab("Players/" + name, CreateFighter(name, (Players)Fighters[i, 1], (int)Fighters[i, 2], i % 2));
		}
		EngineHost.AddPrefab("ButtonPrefab/QTButtonManager", CreateQTButtonManager());
		EngineHost.AddPrefab("Particles/Punch3_fx", CreatePunchFx());
	}

	#region Fighter
	/// <summary>
	/// The Animator gets a controller of its own, named after the fighter.
	/// </summary>
	static GameObject CreateFighter(string name, Players fighter, int specialMoveId, int combatAnimSetID)
	{
		GameObject go = EngineHost.CreatePrefab(name);
		Player player = go.AddComponent<Player>();
		player.playerName = fighter;
		player.m_SpecialMoveId = specialMoveId;
		go.AddComponent<Health>();
		go.AddComponent<Combat>().combatAnimSetID = combatAnimSetID;
		go.AddComponent<AnimController>();
		Animator animator = go.AddComponent<Animator>();
		animator.runtimeAnimatorController = CreateFighterController(name);

		// SetParent with false keeps the local values, so "Spine" ends up 1.2 units above the
		// fighter's root.
		GameObject spine = new GameObject("Spine");
		spine.transform.SetParent(go.transform, false);
		spine.transform.localPosition = new Vector3(0f, 1.2f, 0f);
		return go;
	}

	/// <summary>
	/// States[0] Idle. KnockOut comes before the grapple states so a knock out during a grapple
	/// wins. The grapple states are picked by Grapple / IsVictim / SpecialMoveID.
	/// </summary>
	public static RuntimeAnimatorController CreateFighterController(string name)
	{
		RuntimeAnimatorController c = new RuntimeAnimatorController();
		c.name = name + "Controller";
		c.AddState(AnimController.IdleState, 1f, true);
		c.AddState(AnimController.KnockOutState, 2f, true).When(AnimController.KnockedOutParam, true);

		// Ids 1 and 2 cover every special move id in the Fighters table, so each fighter's move
		// has both an attack state and a victim state.
		AddGrapple(c, 1, 3f, new float[] { 0.3f, 0.6f, 0.9f });
		AddGrapple(c, 2, 3.5f, new float[] { 0.25f, 0.5f, 0.75f, 0.9f });

		// State names must equal the AttackType names, because AnimController.GetAttackLength
		// finds the attack's clip by that name.
		c.AddState(AttackType.LightAttack1.ToString(), 0.5f, false);
		c.AddState(AttackType.LightAttack2.ToString(), 0.5f, false);
		c.AddState(AttackType.LightAttack3.ToString(), 0.6f, false);
		c.AddState(AttackType.HeavyAttack1.ToString(), 0.8f, false);
		c.AddState(AttackType.HeavyAttack2.ToString(), 0.8f, false);
		c.AddState(AttackType.HeavyAttack3.ToString(), 1f, false);
		c.AddState(AnimController.BlockState, 1f, true);
		c.AddState(AnimController.HitState, 0.4f, false);
		c.AddState(AnimController.VictoryState, 2f, true);
		c.AddState(AnimController.SpecialMoveWaitState, 1f, true);
		return c;
	}

	static void AddGrapple(RuntimeAnimatorController c, int id, float length, float[] hitTimes)
	{
		// The attack and victim states need the same Grapple and SpecialMoveID values and differ
		// only in IsVictim. That lets AnimController.StartGrapple(isVictim) choose between them.
		c.AddState(AnimController.GrappleAttackState(id), length, false)
			.When(AnimController.GrappleParam, true)
			.When(AnimController.IsVictimParam, false)
			.When(AnimController.SpecialMoveIDParam, id)
			.With(new GrappleLift())
			.With(new Grapple_BackToPose());

		// Each move id gets its own victim behaviour holding that move's hit times.
		GrappleCompleteVictim victim = new GrappleCompleteVictim();
		victim.SM_PFXTime = hitTimes;
		c.AddState(AnimController.GrappleVictimState(id), length, false)
			.When(AnimController.GrappleParam, true)
			.When(AnimController.IsVictimParam, true)
			.When(AnimController.SpecialMoveIDParam, id)
			.With(victim);
	}
	#endregion

	#region QuickTime and effects
	/// <summary>
	/// Builds a UI root with a "QTButton" child whose Image is the click target, plus a "TAP!"
	/// label under it.
	/// </summary>
	static GameObject CreateQTButtonManager()
	{
		GameObject go = EngineHost.CreatePrefab("QTButtonManager");
		go.AddComponent<RectTransform>();
		go.AddComponent<QTButtonManager>();

		GameObject buttonGO = new GameObject("QTButton");
		buttonGO.transform.SetParent(go.transform, false);
		buttonGO.AddComponent<RectTransform>();
		Image image = buttonGO.AddComponent<Image>();
		Button button = buttonGO.AddComponent<Button>();
		button.targetGraphic = image;

		GameObject label = new GameObject("Text");
		label.transform.SetParent(buttonGO.transform, false);
		label.AddComponent<RectTransform>();
		label.AddComponent<Text>().text = "TAP!";

		// The button is stored inactive, so instances start with it hidden.
		buttonGO.SetActive(false);
		return go;
	}

	static GameObject CreatePunchFx()
	{
		GameObject go = EngineHost.CreatePrefab("Punch3_fx");
		// The effect removes itself half a second after it appears.
		go.AddComponent<TimedDestroy>().lifeTime = 0.5f;
		return go;
	}
	#endregion
}

/// <summary>Removes its object after lifeTime seconds (hit effects).</summary>
public class TimedDestroy : MonoBehaviour
{
	public float lifeTime = 0.5f;
	float _time;

	/// <summary>
	/// Adds up frame times rather than reading a start time. At 60 fps and a lifeTime of 0.5, the
	/// object goes after about 30 frames. A lifeTime of zero or less removes it on its first
	/// Update.
	/// </summary>
	void Update()
	{
		_time += Time.deltaTime;
		if (_time >= lifeTime)
			Destroy(gameObject);
	}
}
