// Stand-in for Unity's built-in components and assets the game uses: Camera, Sprite,
// SpriteRenderer, AudioClip, AudioSource, ParticleSystem, Animator, ScriptableObject and the
// serialization attributes.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type)
		{
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new() => new T { name = typeof(T).Name };
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public Color backgroundColor;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

		/// <summary>Orthographic: screen pixels to world units around the camera's position.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			float halfHeight = orthographicSize, halfWidth = halfHeight * Screen.width / Screen.height;
			Vector3 p = transform.position;
			return new Vector3(p.x + (screen.x / Screen.width * 2 - 1) * halfWidth, p.y + (screen.y / Screen.height * 2 - 1) * halfHeight, screen.z);
		}
	}

	/// <summary>A blank placeholder with a size in world units.</summary>
	public class Sprite : Object
	{
		public Bounds bounds { get; }

		public Sprite(string name, float width, float height)
		{
			this.name = name;
			bounds = new Bounds(Vector3.zero, new Vector3(width, height));
		}
	}

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		public Vector2 size;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	/// <summary>Playing a clip prints its name.</summary>
	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) => Host.Print("sound: " + clip?.name);
	}

	/// <summary>Plays on awake, emits for a second (or until stopped when looping), then its particles fade within half a second.</summary>
	public class ParticleSystem : Component
	{
		const float duration = 1, lifetime = 0.5f;
		public bool loop;
		[NonSerialized]
		float startTime = Time.time, stopTime = float.MaxValue;

		public void Play()
		{
			startTime = Time.time;
			stopTime = float.MaxValue;
		}

		public void Stop() => stopTime = Math.Min(stopTime, Time.time);

		float EmissionEnd => loop ? stopTime : Math.Min(stopTime, startTime + duration);

		public bool isEmitting => Time.time < EmissionEnd;

		public int particleCount => Time.time < EmissionEnd + lifetime ? 1 : 0;
	}

	public struct AnimatorStateInfo
	{
		public float length;
	}

	public class Animator : Behaviour
	{
		[NonSerialized]
		readonly System.Collections.Generic.Dictionary<string, bool> bools = new System.Collections.Generic.Dictionary<string, bool>();

		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { length = 1 };
	}
}
