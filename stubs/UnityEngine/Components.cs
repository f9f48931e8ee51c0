// Stand-in for the Unity 3.x engine (not Unity's code): the built-in components the scripts use.
// Nothing is drawn or heard; each keeps its state so the scripts read back what they set.
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public abstract class Renderer : Component
	{
		public bool enabled = true;
		Material shared;
		bool ownMaterial;

		public bool isVisible { get { return enabled && go.activeSelf && !go.destroyed; } }

		public Material sharedMaterial
		{
			get { return shared; }
			set { shared = value; ownMaterial = false; }
		}

		// Like Unity: the first use of material gives this renderer its own copy.
		public Material material
		{
			get
			{
				if (shared != null && !ownMaterial)
				{
					shared = (Material)shared.Copy();
					ownMaterial = true;
				}
				return shared;
			}
			set { sharedMaterial = value; }
		}

		internal override void CopyTo(Component clone)
		{
			Renderer r = (Renderer)clone;
			r.enabled = enabled;
			r.shared = shared;
		}
	}

	public sealed class MeshRenderer : Renderer { }

	public sealed class MeshFilter : Component
	{
		Mesh shared;
		bool ownMesh;

		public Mesh sharedMesh
		{
			get { return shared; }
			set { shared = value; ownMesh = false; }
		}

		public Mesh mesh
		{
			get
			{
				if (shared == null) { shared = new Mesh(); ownMesh = true; }
				else if (!ownMesh) { shared = (Mesh)shared.Copy(); ownMesh = true; }
				return shared;
			}
			set { sharedMesh = value; }
		}

		internal override void CopyTo(Component clone) { ((MeshFilter)clone).shared = shared; }
	}

	public class Collider : Component
	{
		public bool enabled = true;

		internal override void CopyTo(Component clone) { ((Collider)clone).enabled = enabled; }
	}

	public sealed class BoxCollider : Collider { }

	public sealed class Camera : Behaviour
	{
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		// An orthographic view 3.84 units high, as the game's cursor maths assumes.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float half = Screen.height / 2f;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) / half * 3.84f, c.y + (p.y - half) / half * 3.84f, c.z + p.z);
		}

		/// <summary>
		/// In this stub the ray always points along world +z. In Unity its direction follows the
		/// camera's rotation and projection.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), Vector3.forward); }

		internal override void CopyTo(Component clone) { ((Camera)clone).rect = rect; }
	}

	public sealed class AnimationState
	{
		public float speed = 1f;
		internal float length = Engine.clipLength;
		internal float startTime = float.NegativeInfinity;

		internal bool playing
		{
			get { return Time.time < startTime + length / System.Math.Max(System.Math.Abs(speed), 0.001f); }
		}
	}

	// The clips are art that is not here: each plays for a fixed short time and moves nothing.
	public sealed class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState();
				return s;
			}
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in states.Values) if (s.playing) return true;
				return false;
			}
		}

		/// <summary>
		/// In this stub, Play with no name starts a state called "idle". Unity plays the
		/// animation's default clip instead.
		/// </summary>
		public bool Play() { return Play("idle"); }

		public bool Play(string name)
		{
			this[name].startTime = Time.time;
			return true;
		}

		internal override void CopyTo(Component clone)
		{
			Animation a = (Animation)clone;
			foreach (KeyValuePair<string, AnimationState> kv in states) a[kv.Key].speed = kv.Value.speed;
		}
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		float startTime = float.NegativeInfinity;

		public bool isPlaying
		{
			get { return clip != null && (loop ? startTime > float.NegativeInfinity : Time.time < startTime + clip.length); }
		}

		public void Play() { startTime = Time.time; }
		public void Stop() { startTime = float.NegativeInfinity; }
		/// <summary>
		/// In this stub PlayOneShot plays nothing and leaves isPlaying unchanged. Unity plays the
		/// given clip once.
		/// </summary>
		public void PlayOneShot(AudioClip oneShot) { }

		internal override void CopyTo(Component clone)
		{
			AudioSource a = (AudioSource)clone;
			a.clip = clip;
			a.volume = volume;
			a.loop = loop;
		}
	}

	public sealed class ParticleEmitter : Component
	{
		public bool emit = true;

		internal override void CopyTo(Component clone) { ((ParticleEmitter)clone).emit = emit; }
	}
}
