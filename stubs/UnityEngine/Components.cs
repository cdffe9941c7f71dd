// Stand-in for Unity's built-in components and assets (Transform, Rigidbody, colliders, Renderer,
// Material, Texture, Animation, AudioSource, AudioClip, GUIText): only what src/ calls, plus what
// the example host sets. Nothing is drawn or heard; the state is kept for the host to show. As in
// the engine, a rotation is normalised when set, and Animation.Play stops the object's other clips.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component
	{
		public Vector3 position;
		Quaternion rotation = Quaternion.identity;
		/// <summary>Kept at unit length, as the engine normalises a rotation when it is set.</summary>
		public Quaternion localRotation
		{
			get => rotation;
			set
			{
				float length = Mathf.Sqrt(value.x * value.x + value.y * value.y + value.z * value.z + value.w * value.w);
				rotation = new Quaternion(value.x / length, value.y / length, value.z / length, value.w / length);
			}
		}
		public Transform parent;
		public Vector3 TransformDirection(Vector3 direction) => localRotation * direction;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool freezeRotation;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			velocity += mode == ForceMode.VelocityChange ? force : force / mass * Time.deltaTime;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
		public float height = 2;
		public Bounds bounds => new Bounds(transform.position, new Vector3(2 * radius, height, 2 * radius));
	}

	public class MeshCollider : Collider { }

	public class BoxCollider : Collider { }

	public class Collision
	{
		public ContactPoint[] contacts;
		public Rigidbody rigidbody;
		public Transform transform;
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
		public Collider otherCollider;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		/// <summary>A unit box around the transform.</summary>
		public Bounds bounds => new Bounds(transform.position, Vector3.one);
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture { }

	public class AnimationState
	{
		public string name;
		public bool enabled;
		public float time;
		public float speed = 1;
	}

	/// <summary>The states are advanced each frame by the engine: time moves by speed x deltaTime.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> states = new List<AnimationState>();

		/// <summary>For the host: adds a clip's state.</summary>
		public AnimationState AddClip(string name)
		{
			var state = new AnimationState { name = name };
			states.Add(state);
			return state;
		}

		public AnimationState this[string name] => states.FirstOrDefault(s => s.name == name);
		public IEnumerator GetEnumerator() => states.GetEnumerator();

		/// <summary>Plays that clip and stops the object's other clips, as the engine's default play mode does.</summary>
		public void Play(string name)
		{
			var state = this[name];
			if (state == null) return;
			foreach (var other in states.Where(s => s != state)) Stop(other);
			state.enabled = true;
		}

		public void Stop(string name)
		{
			var state = this[name];
			if (state != null) Stop(state);
		}

		static void Stop(AnimationState state)
		{
			state.enabled = false;
			state.time = 0;
		}

		public bool IsPlaying(string name) => this[name]?.enabled == true;
	}

	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		/// <summary>For the host: the names of the clips played, in order.</summary>
		public readonly List<string> played = new List<string>();

		public void Play() => played.Add(clip?.name);
		public void PlayOneShot(AudioClip clip) => played.Add(clip?.name);
	}

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
		public TextAlignment alignment;
		public TextAnchor anchor;
		public Material material = new Material();
		public Vector2 pixelOffset;
	}
}
