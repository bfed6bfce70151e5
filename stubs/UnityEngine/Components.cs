// Stand-in for the Unity engine (not Unity's code): the components and assets the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture
	{
		/// <summary>
		/// Width and height are ignored and no pixels exist, unlike Unity, where the texture takes
		/// that size.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public class AudioClip : Object { }

	public class AnimationClip : Object { }

	public class Mesh : Object
	{
		Vector3[] points = new Vector3[0];
		public Vector3[] vertices { get { return (Vector3[])points.Clone(); } set { points = (Vector3[])value.Clone(); } }
		/// <summary>
		/// This does nothing here, while Unity recomputes the normals from the triangles.
		/// </summary>
		public void RecalculateNormals() { }
	}

	public sealed class GUIStyle
	{
		public int fontSize;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	/// <summary>isPlaying from Play to Stop; every clip played is noted in Engine.sounds.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		bool playing;
		public bool isPlaying { get { return playing; } }

		/// <summary>
		/// isPlaying stays true until Stop, unlike Unity, where it turns false once a non-looping
		/// clip ends.
		/// </summary>
		public void Play()
		{
			playing = true;
			Note(clip);
		}

		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip clip) { Note(clip); }
		/// <summary>
		/// This only notes the clip, while Unity also makes a temporary object that plays it at the
		/// position.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Note(clip); }
		static void Note(AudioClip clip) { Engine.sounds.Add(clip ? clip.name : "none"); }
	}

	public enum PlayMode { StopSameLayer, StopAll }

	public class AnimationState
	{
		public string name;
		public float speed = 1;
		public float normalizedTime;
	}

	/// <summary>Every clip lasts 1 s; the one cross-faded to plays once, then ends back at 0.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		AnimationState playing;

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }
		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
		public void AddClip(AnimationClip clip, string newName) { states.Add(new AnimationState { name = newName }); }
		/// <summary>
		/// This switches at once and ignores fadeLength and mode, while Unity blends over
		/// fadeLength.
		/// </summary>
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { playing = this[animation]; }

		internal void Advance()
		{
			if (playing == null)
				return;
			playing.normalizedTime += Time.deltaTime * playing.speed;
			if (playing.normalizedTime >= 1)
			{
				playing.normalizedTime = 0;
				playing = null;
			}
		}
	}

	/// <summary>Walks straight to its destination at speed, facing the way it goes.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		Vector3 target;
		bool going;

		public Vector3 destination { get { return target; } }

		public bool SetDestination(Vector3 target)
		{
			this.target = target;
			going = true;
			return true;
		}

		public void Stop() { going = false; }
		public void Resume() { going = true; }

		/// <summary>
		/// No path is planned and nothing blocks the way, while Unity's agent follows the NavMesh.
		/// </summary>
		internal void Move()
		{
			Vector3 way = target - transform.position;
			float step = speed * Time.deltaTime;
			if (!going || way.magnitude < 1e-4f || step <= 0)
				return;
			transform.rotation = Quaternion.LookRotation(new Vector3(way.x, 0, way.z), Vector3.up);
			transform.position = way.magnitude <= step ? target : transform.position + way.normalized * step;
		}
	}

	public class ParticleEmitter : Component
	{
		public float minEmission, maxEmission, maxSize;
		public bool emit = true;
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		internal abstract Vector3 Size { get; }

		/// <summary>The world box: centre, and half its size on each world axis.</summary>
		internal void Box(out Vector3 mid, out Vector3 half)
		{
			// Every shape is tested as this axis-aligned box, unlike Unity, which tests spheres
			// and capsules by their true shape.
			Transform t = transform;
			mid = t.TransformPoint(center);
			Vector3 s = Vector3.Scale(t.lossyScale, Size) / 2;
			Vector3 a = t.right * s.x, b = t.up * s.y, c = t.forward * s.z;
			half = new Vector3(Mathf.Abs(a.x) + Mathf.Abs(b.x) + Mathf.Abs(c.x), Mathf.Abs(a.y) + Mathf.Abs(b.y) + Mathf.Abs(c.y), Mathf.Abs(a.z) + Mathf.Abs(b.z) + Mathf.Abs(c.z));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 Size { get { return size; } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override Vector3 Size { get { return Vector3.one * radius * 2; } }
	}

	/// <summary>Upright, along local Y.</summary>
	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f, height = 2;
		internal override Vector3 Size { get { return new Vector3(radius * 2, height, radius * 2); } }
	}

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePosition = 14, FreezeRotation = 112 }

	/// <summary>No forces: it holds its values.</summary>
	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;
		public bool isKinematic;
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public class Camera : Behaviour
	{
		public float[] layerCullDistances = new float[32];

		public static Camera main
		{
			get
			{
				foreach (Component c in Engine.components)
					if (c is Camera cam && Engine.Live(c) && c.tag == "MainCamera")
						return cam;
				return null;
			}
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	/// <summary>pixelInset is in screen pixels from the bottom left.</summary>
	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
		public bool HitTest(Vector3 screenPosition) { return Engine.Live(this) && pixelInset.Contains(new Vector2(screenPosition.x, screenPosition.y)); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode { Escape = 27, P = 112, U = 117 }
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}
}
