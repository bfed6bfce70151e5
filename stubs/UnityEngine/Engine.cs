// Stand-in for the Unity engine (not Unity's code): the player loop, and the small API through
// which a host (the example program, the tests) builds scenes, plays frames and reads the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>One thing drawn on a frame: a button, label, texture, GUITexture or UI text.</summary>
	public struct Drawn
	{
		public string kind, name;
		public Rect rect;
		public Color color;

		public override string ToString()
		{
			return kind + " " + name.Replace("\n", "\\n") + (kind == "text" ? "" : " " + rect) + (color.Equals(Color.white) ? "" : " color " + color);
		}
	}

	public static class Engine
	{
		internal static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		internal static int building, loadedLevel;
		internal static int? pendingLoad;
		internal static Touch[] touches = new Touch[0];
		internal static KeyCode? keyDown, keyUp;
		static float time;
		static List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
		static List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		static List<(Object target, float at)> doomed = new List<(Object, float)>();
		static Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>The device's tilt, as Input.acceleration reads it.</summary>
		public static Vector3 acceleration;
		public static bool quit;
		/// <summary>What the last frame drew, bottom first.</summary>
		public static List<Drawn> drawn = new List<Drawn>();
		/// <summary>Scene loads, opened links, quitting, script errors and the services' lines.</summary>
		public static List<string> events = new List<string>();
		/// <summary>The name of every clip played.</summary>
		public static List<string> sounds = new List<string>();
		public static Action<string> echo;

		/// <summary>Forgets the scenes and the engine's state and reads PlayerPrefs again; scripts' statics stay.</summary>
		public static void Reset()
		{
			scenes.Clear();
			Load(() => { });
			events.Clear();
			sounds.Clear();
			drawn.Clear();
			touches = new Touch[0];
			keyDown = keyUp = null;
			acceleration = Vector3.zero;
			quit = false;
			pendingLoad = null;
			time = 0;
			Time.timeScale = 1;
			Time.fixedDeltaTime = 0.02f;
			Time.maximumDeltaTime = 1 / 3f;
			AudioListener.volume = 1;
			Random.rng = new System.Random(1);
			PlayerPrefs.Reload();
		}

		/// <summary>Adds a scene to the build list; build makes its objects.</summary>
		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		public static void Load(string name) { Load(SceneIndex(name)); }

		internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

		public static void Load(int index)
		{
			if (index < 0 || index >= scenes.Count)
			{
				Say("no scene " + index);
				return;
			}
			loadedLevel = index;
			Say("scene: " + index + " " + scenes[index].Key);
			Load(scenes[index].Value);
		}

		/// <summary>
		/// Old objects are only marked destroyed and get no OnDisable or OnDestroy, which Unity
		/// sends on a scene load.
		/// </summary>
		static void Load(Action build)
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
			}
			objects.Clear();
			components.Clear();
			routines.Clear();
			invokes.Clear();
			doomed.Clear();
			contacts.Clear();
			Physics.ignored.Clear();
			building++;
			build();
			building--;
			AwakeAll();
		}

		/// <summary>Takes an object out of the scene: it is not updated, drawn or found, only copied by Instantiate.</summary>
		public static GameObject Prefab(GameObject go)
		{
			foreach (Component c in go.components)
				components.Remove(c);
			objects.Remove(go);
			foreach (Transform child in go.transform.children)
				Prefab(child.gameObject);
			return go;
		}

		/// <summary>Any object of the scene by name, inactive ones too.</summary>
		public static GameObject Find(string name) { return objects.Find(o => o.name == name); }

		public static void Step(int frames)
		{
			for (int i = 0; i < frames && !quit; i++)
				Frame();
		}

		public static bool Tap(string name) { return Hold(name, 1); }

		/// <summary>Touches the centre of what was last drawn as name for the given frames, then lifts.</summary>
		public static bool Hold(string name, int frames)
		{
			int i = drawn.FindLastIndex(d => d.name == name);
			if (i < 0)
				return false;
			Rect r = drawn[i].rect;
			Vector2 at = new Vector2(r.x + r.width / 2, Screen.height - r.y - r.height / 2);
			for (int f = 0; f <= frames && !quit; f++)
			{
				touches = new[] { new Touch { position = at, phase = f == 0 ? TouchPhase.Began : f == frames ? TouchPhase.Ended : TouchPhase.Stationary } };
				Frame();
			}
			touches = new Touch[0];
			return true;
		}

		/// <summary>Down on one frame, up on the next.</summary>
		public static void Key(KeyCode key)
		{
			keyDown = key;
			Frame();
			keyDown = null;
			keyUp = key;
			Frame();
			keyUp = null;
		}

		internal static void Say(string line)
		{
			events.Add(line);
			echo?.Invoke(line);
		}

		/// <summary>
		/// FixedUpdate is never called, and OnGUI runs once a frame, unlike Unity, which calls
		/// FixedUpdate on a fixed timestep and OnGUI once per GUI event.
		/// </summary>
		static void Frame()
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
				if (Live(b) && !b.started)
				{
					b.started = true;
					if (Call(b, "Start") is IEnumerator routine)
						Resume(b, routine);
				}
			Each("Update");
			foreach (Component c in components.ToArray())
				if (Live(c))
				{
					(c as NavMeshAgent)?.Move();
					(c as Animation)?.Advance();
				}
			// A routine that yields anything but WaitForSeconds, such as a nested IEnumerator or
			// WaitForEndOfFrame, resumes on the next frame here, while Unity waits for the nested
			// routine to finish or for the end of the frame.
			foreach (var r in routines.FindAll(r => time >= r.at || !r.owner || !r.owner.gameObject.activeInHierarchy))
			{
				routines.Remove(r);
				if (r.owner && r.owner.gameObject.activeInHierarchy)
					Resume(r.owner, r.routine);
			}
			foreach (var i in invokes.FindAll(i => time >= i.at))
			{
				invokes.Remove(i);
				if (i.owner)
					Call(i.owner, i.method);
			}
			Each("LateUpdate");
			Contacts();
			drawn.Clear();
			GUI.color = Color.white;
			foreach (Component c in components)
				if (c is GUITexture g && Live(g))
					Draw("guitexture", g.texture ? g.texture.name : "none", new Rect(g.pixelInset.x, Screen.height - g.pixelInset.y - g.pixelInset.height, g.pixelInset.width, g.pixelInset.height));
				else if (c is UI.Text t && Live(t))
					Draw("text", t.text, new Rect());
			Each("OnGUI");
			foreach (var d in doomed.FindAll(d => time >= d.at))
			{
				doomed.Remove(d);
				DestroyNow(d.target);
			}
			time += Time.deltaTime;
			if (pendingLoad is int level)
			{
				pendingLoad = null;
				Load(level);
			}
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
				if (b.started && Live(b))
					Call(b, message);
		}

		static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			try
			{
				if (routine.MoveNext())
					routines.Add((owner, routine, time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
			}
			catch (Exception e)
			{
				Say("exception in " + owner.GetType().Name + ": " + e.Message);
			}
		}

		static object Call(Component c, string name, object arg = null)
		{
			Type type = c.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo m))
				methods[(type, name)] = m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return null;
			try
			{
				return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Say("exception in " + type.Name + "." + name + ": " + e.InnerException);
				return null;
			}
		}

		internal static bool Live(Component c)
		{
			return !c.destroyed && c.gameObject.activeInHierarchy && !(c is Behaviour b && !b.enabled) && !(c is Collider k && !k.enabled);
		}

		internal static void Draw(string kind, string name, Rect rect) { drawn.Add(new Drawn { kind = kind, name = name, rect = rect, color = GUI.color }); }

		internal static void Attach(GameObject go, Component c)
		{
			c.gameObject = go;
			go.components.Add(c);
			components.Add(c);
			foreach (FieldInfo f in c.GetType().GetFields())
				if (f.FieldType == typeof(GUIStyle) && f.GetValue(c) == null)
					f.SetValue(c, new GUIStyle());
			AwakeAll();
		}

		/// <summary>Awake, in creation order, for every script on an active object that has not had it.</summary>
		internal static void AwakeAll()
		{
			if (building > 0)
				return;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.awoken && !c.destroyed && c.gameObject.activeInHierarchy)
				{
					c.awoken = true;
					Call(c, "Awake");
				}
		}

		internal static GameObject Copy(GameObject original, Transform parent)
		{
			GameObject copy = new GameObject(original.name + (parent == null ? "(Clone)" : "")) { tag = original.tag };
			copy.activeSelf = original.activeSelf;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components)
				if (!(c is Transform))
				{
					Component k = c.Clone();
					k.awoken = k.started = false;
					Attach(copy, k);
				}
			foreach (Transform child in original.transform.children)
				Copy(child.gameObject, copy.transform);
			return copy;
		}

		internal static void DestroyLater(Object target, float delay) { doomed.Add((target, time + delay)); }

		/// <summary>
		/// Destruction happens at once, and no OnDisable or OnDestroy is sent, unlike Unity, which
		/// sends OnDestroy to the destroyed scripts.
		/// </summary>
		internal static void DestroyNow(Object target)
		{
			if (!target)
				return;
			if (target is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray())
					DestroyNow(child.gameObject);
				go.transform.Detach();
				foreach (Component c in go.components)
					c.destroyed = true;
				objects.Remove(go);
			}
			else if (target is Component k)
				k.gameObject.components.Remove(k);
			target.destroyed = true;
			components.RemoveAll(c => c.destroyed);
		}

		internal static List<Collider> Colliders() { return components.OfType<Collider>().Where(Live).ToList(); }

		/// <summary>Pairs of colliders with other roots whose world boxes overlap, and the messages their changes send.</summary>
		static void Contacts()
		{
			// Any two overlapping colliders send messages here, even with no Rigidbody on either,
			// and OnCollisionStay is never sent, while Unity needs a Rigidbody on at least one of
			// them and sends OnCollisionStay while non-trigger colliders touch.
			List<Collider> all = Colliders();
			Vector3[] mids = new Vector3[all.Count], halves = new Vector3[all.Count];
			for (int i = 0; i < all.Count; i++)
				all[i].Box(out mids[i], out halves[i]);
			Dictionary<(Collider, Collider), bool> now = new Dictionary<(Collider, Collider), bool>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Vector3 gap = mids[i] - mids[j], reach = halves[i] + halves[j];
					if (all[i].transform.root != all[j].transform.root && !Physics.ignored.Contains((all[i], all[j]))
						&& Mathf.Abs(gap.x) < reach.x && Mathf.Abs(gap.y) < reach.y && Mathf.Abs(gap.z) < reach.z)
						now[(all[i], all[j])] = all[i].isTrigger || all[j].isTrigger;
				}
			foreach (var pair in now)
			{
				(Collider a, Collider b) = pair.Key;
				if (!contacts.ContainsKey(pair.Key))
					Touch(a, b, pair.Value ? "OnTriggerEnter" : "OnCollisionEnter");
				if (pair.Value)
					Touch(a, b, "OnTriggerStay");
				Spray(a, b);
				Spray(b, a);
			}
			foreach (var pair in contacts)
				if (!now.ContainsKey(pair.Key))
					Touch(pair.Key.Item1, pair.Key.Item2, pair.Value ? "OnTriggerExit" : "OnCollisionExit");
			contacts = now;
		}

		static void Touch(Collider a, Collider b, string message)
		{
			Send(a.gameObject, message, message.StartsWith("OnTrigger") ? b : (object)new Collision { collider = b, gameObject = b.gameObject });
			Send(b.gameObject, message, message.StartsWith("OnTrigger") ? a : (object)new Collision { collider = a, gameObject = a.gameObject });
		}

		/// <summary>
		/// No particles are simulated, so the message goes out on every overlapping frame while
		/// emit is set, while Unity sends it only when emitted particles hit the collider.
		/// </summary>
		static void Spray(Collider from, Collider to)
		{
			ParticleEmitter emitter = from.gameObject.particleEmitter;
			if (emitter && emitter.emit)
				Send(to.gameObject, "OnParticleCollision", from.gameObject);
		}

		static void Send(GameObject to, string message, object arg)
		{
			if (to)
				foreach (Component c in to.components.ToArray())
					if (c is MonoBehaviour)
						Call(c, message, arg);
		}

		internal static void Invoke(MonoBehaviour owner, string method, float delay) { invokes.Add((owner, method, time + delay)); }
	}
}
