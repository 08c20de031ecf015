// Stand-in for the Unity engine (UnityEngine), not the engine itself: objects, components, transforms
// and script messages, plain, with no rendering. Engine.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>Copies the object with its children and components into the scene, awake.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Engine.copy((GameObject)original, null);
			copy.name = original.name + "(Clone)";
			// The rotation argument is ignored in this stub; Unity gives the copy that rotation.
			copy.transform.position = position;
			Engine.wake(copy);
			return copy;
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			Engine.doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			this.transform = this.AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		/// <summary>
		/// Deactivating sends no OnDisable in this stub, unlike Unity, which calls OnDisable on the
		/// object's enabled scripts.
		/// </summary>
		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy)
				Engine.wake(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null)
					AddComponent(r.type);
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour && activeInHierarchy && Engine.live(this))
				Engine.enable((MonoBehaviour)c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>()
		{
			return Engine.tree(this).Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		/// <summary>Calls the named method on every script of the object; says so when none has it.</summary>
		public void SendMessage(string methodName)
		{
			if (!Engine.message(this, methodName))
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			// The name is matched whole in this stub, unlike Unity, where a name containing '/' is
			// followed as a path through the hierarchy.
			return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
		public Collider2D collider2D { get { return gameObject.collider2D; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }

		internal Component clone()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string methodName, float time)
		{
			Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, at = Time.time + time });
		}

		public void CancelInvoke(string methodName)
		{
			Engine.timers.RemoveAll(t => t.owner == this && t.method == methodName);
		}

		/// <summary>Runs the named coroutine up to its first yield; Engine resumes it.</summary>
		public void StartCoroutine(string methodName)
		{
			Engine.Timer timer = new Engine.Timer { owner = this, routine = (IEnumerator)Engine.find(GetType(), methodName, 0).Invoke(this, null) };
			Engine.timers.Add(timer);
			Engine.resume(timer);
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		/// <summary>
		/// Angles are stored raw and never wrapped here, so turning by -10 reads -10, where Unity
		/// reports 350.
		/// </summary>
		public Vector3 eulerAngles;
		internal List<Transform> children = new List<Transform>();
		private Transform parentTransform;

		/// <summary>Setting it keeps the world position.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = world;
			}
		}

		/// <summary>The parent's position plus localPosition; the parent's scale and rotation are not applied.</summary>
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform GetChild(int index) { return children[index]; }
		public int GetChildCount() { return children.Count; }

		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
		{
			// relativeTo is ignored and the angles are simply added, unlike Unity, which composes
			// the turn as a rotation in the object's own or the world frame.
			eulerAngles += eulers;
		}

		/// <summary>Turns the position about a unit axis through point, and the object with it.</summary>
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			float a = angle * Mathf.PI / 180f, cos = (float)Math.Cos(a), sin = (float)Math.Sin(a);
			Vector3 v = position - point;
			Vector3 cross = new Vector3(axis.y * v.z - axis.z * v.y, axis.z * v.x - axis.x * v.z, axis.x * v.y - axis.y * v.x);
			float dot = axis.x * v.x + axis.y * v.y + axis.z * v.z;
			position = point + v * cos + cross * sin + axis * (dot * (1f - cos));
			eulerAngles += axis * angle;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
