// Stand-in for the Unity engine's player loop, not the engine itself: the scene, the messages found by
// name, timers, coroutines, plain physics, and the host's calls (load a scene, step a frame, a pointer
// on an object, a key).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Timer
		{
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public float at;
			public int frame;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Timer> timers = new List<Timer>();
		internal static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static string level;
		private static HashSet<Tuple<Collider2D, Collider2D>> contacts = new HashSet<Tuple<Collider2D, Collider2D>>();
		private static Dictionary<Tuple<Type, string, int>, MethodInfo> methods = new Dictionary<Tuple<Type, string, int>, MethodInfo>();
		private static GameObject held;
		private static bool loading;
		private static int frame;

		/// <summary>Clears the scene, builds the new one, then wakes its active objects.</summary>
		public static void load(string name, Action build)
		{
			clear(name);
			loading = true;
			build();
			loading = false;
			foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList())
				wake(g);
		}

		/// <summary>Takes an object and its children out of the scene, to be copied by Instantiate.</summary>
		public static void prefab(GameObject g)
		{
			foreach (GameObject part in tree(g))
				objects.Remove(part);
		}

		public static void step(float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			physics();
			foreach (MonoBehaviour b in behaviours<MonoBehaviour>())
				if (!b.started && running(b))
				{
					b.started = true;
					send(b, "Start");
				}
			foreach (MonoBehaviour b in behaviours<MonoBehaviour>())
				if (b.started && running(b))
					send(b, "Update");
			foreach (Animator a in behaviours<Animator>())
				a.tick();
			foreach (Timer t in timers.OrderBy(t => t.at).ToList())
			{
				if (t.owner.destroyed || (t.routine != null && !t.owner.gameObject.activeInHierarchy))
					timers.Remove(t);
				else if (t.at <= Time.time && t.frame < frame && timers.Contains(t))
				{
					if (t.routine != null)
						resume(t);
					else
					{
						timers.Remove(t);
						send(t.owner, t.method);
					}
				}
			}
			foreach (KeyValuePair<Object, float> d in doomed.Where(d => d.Value <= Time.time).ToList())
			{
				doomed.Remove(d);
				kill(d.Key);
			}
			keys.Clear();
			if (level != null)
				clear(level);
		}

		/// <summary>A press on the object; false when it takes none (inactive, or no enabled Collider2D).</summary>
		public static bool press(GameObject g)
		{
			if (!touchable(g))
				return false;
			held = g;
			message(g, "OnMouseDown");
			return true;
		}

		/// <summary>The release; a click only over the object that was pressed.</summary>
		public static bool release(GameObject g)
		{
			bool over = held == g && touchable(g);
			held = null;
			if (over)
				message(g, "OnMouseUpAsButton");
			return over;
		}

		public static bool leave(GameObject g)
		{
			if (!touchable(g))
				return false;
			message(g, "OnMouseExit");
			return true;
		}

		/// <summary>The key is down for the next frame.</summary>
		public static void key(KeyCode code)
		{
			keys.Add(code);
		}

		private static bool touchable(GameObject g)
		{
			return g.activeInHierarchy && g.collider2D != null && g.collider2D.enabled;
		}

		private static void clear(string name)
		{
			objects.Clear();
			timers.Clear();
			doomed.Clear();
			contacts.Clear();
			Application.loadedLevelName = name;
			level = null;
		}

		internal static bool live(GameObject g)
		{
			return !loading && objects.Contains(g);
		}

		internal static IEnumerable<GameObject> tree(GameObject g)
		{
			return new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => tree(c.gameObject)));
		}

		/// <summary>Awake (once) and OnEnable for the scripts of an object that has just become active.</summary>
		internal static void wake(GameObject g)
		{
			if (live(g))
				foreach (GameObject part in tree(g).Where(p => p.activeInHierarchy))
					foreach (MonoBehaviour b in part.components.OfType<MonoBehaviour>().ToList())
						enable(b);
		}

		internal static void enable(MonoBehaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				send(b, "Awake");
			}
			if (b.enabled)
				send(b, "OnEnable");
		}

		internal static GameObject copy(GameObject original, Transform parent)
		{
			GameObject g = new GameObject(original.name);
			g.tag = original.tag;
			g.activeSelf = original.activeSelf;
			g.transform.parent = parent;
			g.transform.localPosition = original.transform.localPosition;
			g.transform.localScale = original.transform.localScale;
			g.transform.eulerAngles = original.transform.eulerAngles;
			foreach (Component c in original.components.Where(c => !(c is Transform)))
			{
				Component part = c.clone();
				part.gameObject = g;
				g.components.Add(part);
			}
			foreach (Transform child in original.transform.children)
				copy(child.gameObject, g.transform);
			return g;
		}

		private static void kill(Object obj)
		{
			Component component = obj as Component;
			if (component != null)
			{
				component.destroyed = true;
				component.gameObject.components.Remove(component);
				return;
			}
			GameObject g = (GameObject)obj;
			foreach (GameObject part in tree(g).ToList())
			{
				part.destroyed = true;
				part.components.ForEach(c => c.destroyed = true);
				objects.Remove(part);
			}
			g.transform.parent = null;
		}

		internal static void resume(Timer t)
		{
			t.frame = frame;
			if (!t.routine.MoveNext())
			{
				timers.Remove(t);
				return;
			}
			WaitForSeconds wait = t.routine.Current as WaitForSeconds;
			t.at = Time.time + (wait == null ? 0f : wait.seconds);
		}

		private static bool running(MonoBehaviour b)
		{
			return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
		}

		private static List<T> behaviours<T>() where T : Component
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();
		}

		/// <summary>Gravity down to the ground line y = 0, velocity, then trigger and collision messages.</summary>
		private static void physics()
		{
			foreach (Rigidbody2D body in behaviours<Rigidbody2D>())
			{
				// This stub's ground line at y = 0 is its own; Unity has no floor, and a body
				// falls until a collider stops it.
				body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
				Vector3 p = body.transform.position + (Vector3)(body.velocity * Time.deltaTime);
				if (p.y < 0f)
				{
					p.y = 0f;
					body.velocity.y = 0f;
				}
				body.transform.position = p;
			}
			// This stub tests only CircleCollider2D, unlike Unity, where every Collider2D shape
			// takes part. Touching colliders here only get messages, while Unity pushes
			// non-trigger bodies apart.
			List<CircleCollider2D> colliders = behaviours<CircleCollider2D>().Where(c => c.enabled).ToList();
			HashSet<Tuple<Collider2D, Collider2D>> now = new HashSet<Tuple<Collider2D, Collider2D>>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					CircleCollider2D a = colliders[i], b = colliders[j];
					if ((a.attachedRigidbody != null || b.attachedRigidbody != null) && a.attachedRigidbody != b.attachedRigidbody
						&& Vector2.Distance(a.transform.position, b.transform.position) <= a.radius + b.radius)
						now.Add(Tuple.Create<Collider2D, Collider2D>(a, b));
				}
			foreach (Tuple<Collider2D, Collider2D> pair in now.Except(contacts).ToList())
			{
				if (pair.Item1.isTrigger || pair.Item2.isTrigger)
				{
					message(pair.Item1.gameObject, "OnTriggerEnter2D", pair.Item2);
					message(pair.Item2.gameObject, "OnTriggerEnter2D", pair.Item1);
				}
				else
				{
					message(pair.Item1.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = pair.Item2.gameObject });
					message(pair.Item2.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = pair.Item1.gameObject });
				}
			}
			foreach (Tuple<Collider2D, Collider2D> pair in contacts.Except(now).ToList())
				if ((pair.Item1.isTrigger || pair.Item2.isTrigger) && !pair.Item1.destroyed && !pair.Item2.destroyed)
				{
					message(pair.Item1.gameObject, "OnTriggerExit2D", pair.Item2);
					message(pair.Item2.gameObject, "OnTriggerExit2D", pair.Item1);
				}
			contacts = now;
		}

		/// <summary>Sends the message to every script of the object that has it; false when none has.</summary>
		internal static bool message(GameObject g, string name, params object[] args)
		{
			bool found = false;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				found |= send(b, name, args);
			return found;
		}

		/// <summary>Calls a method by name, private or of a base class too; an exception in it is logged.</summary>
		internal static bool send(MonoBehaviour target, string name, params object[] args)
		{
			MethodInfo m = find(target.GetType(), name, args.Length);
			if (m == null)
				return false;
			try
			{
				m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException);
			}
			return true;
		}

		internal static MethodInfo find(Type type, string name, int count)
		{
			Tuple<Type, string, int> key = Tuple.Create(type, name, count);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == count);
				methods[key] = m;
			}
			return m;
		}
	}
}
