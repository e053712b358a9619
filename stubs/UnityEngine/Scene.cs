// Stand-in of the Unity engine (UnityEngine) for running the game's scripts outside Unity: camera, physics, render, audio placeholders.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A pinhole camera with its near plane at 0.3; main = the first enabled camera tagged "MainCamera".</summary>
	public class Camera : Behaviour
	{
		const float NearClip = 0.3f;
		public float fieldOfView = 60f;
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public static Camera main { get { return EngineHost.Find(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); } }

		float TanHalf { get { return (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 d = new Vector3((position.x / Screen.width * 2 - 1) * TanHalf * aspect, (position.y / Screen.height * 2 - 1) * TanHalf, 1);
			return new Ray(transform.position + transform.rotation * (d * NearClip), transform.rotation * d);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((l.x / (l.z * TanHalf * aspect) + 1) / 2 * Screen.width, (l.y / (l.z * TanHalf) + 1) / 2 * Screen.height, l.z);
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public class Collider : Component { }

	/// <summary>An axis-aligned box around the object's position (size scaled by the object).</summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	/// <summary>Raycasts against the BoxColliders of active objects.</summary>
	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity) { RaycastHit h; return Raycast(origin, direction, out h, maxDistance); }

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
		{
			hitInfo = default(RaycastHit);
			Vector3 d = direction.normalized;
			bool hit = false;
			foreach (BoxCollider b in EngineHost.Find(typeof(BoxCollider)))
			{
				Vector3 c = b.transform.position, s = Vector3.Scale(b.transform.lossyScale, b.size);
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for (int i = 0; i < 3; i++)
				{
					float o = origin[i] - c[i], h = Mathf.Abs(s[i]) / 2;
					if (Mathf.Abs(d[i]) < 1e-8f) { if (Mathf.Abs(o) > h) far = float.NegativeInfinity; continue; }
					float t1 = (-h - o) / d[i], t2 = (h - o) / d[i];
					near = Mathf.Max(near, Mathf.Min(t1, t2));
					far = Mathf.Min(far, Mathf.Max(t1, t2));
				}
				if (near <= far && near >= 0 && near <= maxDistance)
				{
					hit = true;
					maxDistance = near;
					hitInfo = new RaycastHit { collider = b };
				}
			}
			return hit;
		}
	}

	/// <summary>A named placeholder; Find gives the same one for the same name.</summary>
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
		Shader() { }
		public static Shader Find(string name)
		{
			Shader s;
			if (!found.TryGetValue(name, out s)) found[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; }
	}

	/// <summary>Draws nothing; holds its own material, a "Standard" one made on first use.</summary>
	public class Renderer : Component
	{
		Material _material;
		public Material material { get { return _material ?? (_material = new Material(Shader.Find("Standard"))); } }
	}

	public class MeshRenderer : Renderer { }

	public class Texture2D : Object { }

	public class Sprite : Object
	{
		Sprite() { }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { name = "" }; }
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }
		AudioClip() { }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
		}
	}

	/// <summary>Plays nothing; keeps the state: playing until Stop or the clip's length (unscaled) unless it loops.</summary>
	public class AudioSource : Behaviour
	{
		bool playing;
		double started;
		public AudioClip clip;
		public float volume = 1f;
		public bool loop, playOnAwake = true;
		public bool isPlaying { get { return playing && live && (loop || clip == null || EngineHost.unscaled - started < clip.length); } }
		public void Play() { playing = true; started = EngineHost.unscaled; }
		public void Stop() { playing = false; }
		internal override void Live(bool on) { if (!on) playing = false; else if (playOnAwake && clip != null) Play(); }
	}


	public class Canvas : Behaviour { }

	/// <summary>Interactable and raycast blocking for a UI subtree.</summary>
	public class CanvasGroup : Behaviour
	{
		public bool interactable = true, blocksRaycasts = true;
	}
}
