// Stand-in of the Unity engine (UnityEngine) for running the game's scripts outside Unity: Animator with a plain state machine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Named states; states[0] is the default state.</summary>
	public class RuntimeAnimatorController : Object
	{
		public List<AnimatorState> states = new List<AnimatorState>();

		public AnimatorState AddState(string name, float length = 1f, bool holds = true)
		{
			AnimatorState s = new AnimatorState { name = name, length = length, holds = holds };
			states.Add(s);
			return s;
		}

		/// <summary>The clips the states play, each named like its state and as long as it.</summary>
		public AnimationClip[] animationClips { get { return states.Select(s => new AnimationClip { name = s.name, length = s.length }).ToArray(); } }
	}

	public class AnimationClip : Object
	{
		public float length { get; internal set; }
	}

	/// <summary>A state: its length, whether it holds (else back to states[0] after length), the parameter values that select it, its behaviours.</summary>
	public class AnimatorState
	{
		public string name;
		public float length = 1f;
		public bool holds = true;
		public Dictionary<string, object> conditions = new Dictionary<string, object>();
		public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
		public AnimatorState When(string parameter, object value) { conditions[parameter] = value; return this; }
		public AnimatorState With(StateMachineBehaviour behaviour) { behaviours.Add(behaviour); return this; }
	}

	public struct AnimatorStateInfo
	{
		internal string name;
		public float normalizedTime { get; internal set; }
		public bool IsName(string n) { return n == name || n == "Base Layer." + name; }
	}

	/// <summary>Gets callbacks from the Animator states it is added to; each Animator has its own copies.</summary>
	public abstract class StateMachineBehaviour : Object
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	/// <summary>Parameters and the controller's states, stepped once a frame by deltaTime * speed.</summary>
	public class Animator : Behaviour
	{
		RuntimeAnimatorController controller;
		Dictionary<string, object> values = new Dictionary<string, object>();
		Dictionary<AnimatorState, List<StateMachineBehaviour>> own = new Dictionary<AnimatorState, List<StateMachineBehaviour>>();
		AnimatorState current;
		float timeIn;
		bool entered;
		public float speed = 1f;

		public RuntimeAnimatorController runtimeAnimatorController { get { return controller; } set { controller = value; own.Clear(); Rewind(); } }
		public void SetBool(string name, bool value) { values[name] = value; }
		public bool GetBool(string name) { object v; return values.TryGetValue(name, out v) && v is bool && (bool)v; }
		public void SetInteger(string name, int value) { values[name] = value; }
		/// <summary>
		/// Always false here, and every state change is instant; Unity reports true while a
		/// transition blends between states.
		/// </summary>
		public bool IsInTransition(int layerIndex) { return false; }
		/// <summary>
		/// The layer index is ignored because there is only one state machine; Unity keeps a
		/// separate current state for each layer.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return Info(); }

		public void Play(string stateName)
		{
			AnimatorState s = controller == null ? null : controller.states.FirstOrDefault(x => x.name == stateName);
			if (s != null) Enter(s);
		}

		AnimatorStateInfo Info()
		{
			float len = current == null ? 1f : current.length;
			return new AnimatorStateInfo { name = current == null ? "" : current.name, normalizedTime = len > 0 ? timeIn / len : 1f };
		}

		List<StateMachineBehaviour> Own(AnimatorState s)
		{
			List<StateMachineBehaviour> l;
			if (!own.TryGetValue(s, out l)) own[s] = l = s.behaviours.Select(b => (StateMachineBehaviour)EngineHost.Copy(b, null)).ToList();
			return l;
		}

		void Notify(Action<StateMachineBehaviour, AnimatorStateInfo> call)
		{
			AnimatorStateInfo info = Info();
			foreach (StateMachineBehaviour b in Own(current).ToList())
			{
				try { call(b, info); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}

		void Enter(AnimatorState s)
		{
			if (entered && current != null) Notify((b, i) => b.OnStateExit(this, i, 0));
			current = s;
			timeIn = 0f;
			entered = true;
			Notify((b, i) => b.OnStateEnter(this, i, 0));
		}

		void Rewind()
		{
			current = controller != null ? controller.states.FirstOrDefault() : null;
			timeIn = 0f;
			entered = false;
		}

		bool Holds(string name, object want)
		{
			object have;
			values.TryGetValue(name, out have);
			if (want is bool) return (have is bool && (bool)have) == (bool)want;
			return (have is int ? (int)have : 0) == (int)want;
		}

		internal void Tick()
		{
			if (controller == null || controller.states.Count == 0) return;
			if (!entered || current == null) Enter(controller.states[0]);
			timeIn += Time.deltaTime * speed;
			if (!current.holds && Info().normalizedTime >= 1f) Enter(controller.states[0]);
			else
			{
				// The next state is the first other state whose conditions all match the current
				// parameters, with no transition list or exit time, unlike Unity, where the
				// controller's transitions decide.
				AnimatorState next = controller.states.FirstOrDefault(s => s != current && s.conditions.Count > 0 && s.conditions.All(c => Holds(c.Key, c.Value)));
				if (next != null) Enter(next);
			}
			Notify((b, i) => b.OnStateUpdate(this, i, 0));
		}

		internal override void Live(bool on)
		{
			if (on) return;
			values.Clear();
			Rewind();
		}

		internal override void Cloned() { Rewind(); }
	}
}
