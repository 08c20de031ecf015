// Stand-in for the Unity engine's 2D physics, animation, particle and renderer components (UnityEngine),
// not the engine itself: plain values that Engine.cs acts on, with nothing drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1f;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		/// <summary>The Rigidbody2D on the object or its nearest ancestor that has one.</summary>
		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.rigidbody2D != null)
						return t.rigidbody2D;
				return null;
			}
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	/// <summary>Integer parameters, and clip events that the scene gives it in place of clips.</summary>
	public class Animator : Behaviour
	{
		private class ClipEvent
		{
			public string parameter, message;
			public int value;
			public float seconds;
			public bool sent;
		}

		private Dictionary<string, int> values = new Dictionary<string, int>();
		private Dictionary<string, float> since = new Dictionary<string, float>();
		private List<ClipEvent> events = new List<ClipEvent>();

		public int GetInteger(string name) { int v; values.TryGetValue(name, out v); return v; }

		public void SetInteger(string name, int value)
		{
			if (GetInteger(name) == value)
				return;
			values[name] = value;
			since[name] = Time.time;
			events.Where(e => e.parameter == name).ToList().ForEach(e => e.sent = false);
		}

		/// <summary>Host call: while the parameter holds value for seconds, send message to this object once.</summary>
		public void clip(string parameter, int value, float seconds, string message)
		{
			events.Add(new ClipEvent { parameter = parameter, value = value, seconds = seconds, message = message });
		}

		internal void tick()
		{
			foreach (ClipEvent e in events)
			{
				float start;
				since.TryGetValue(e.parameter, out start);
				if (!e.sent && GetInteger(e.parameter) == e.value && Time.time - start >= e.seconds)
				{
					e.sent = true;
					gameObject.SendMessage(e.message);
				}
			}
		}
	}

	/// <summary>Alive for its duration after Play.</summary>
	public class ParticleSystem : Component
	{
		public float duration = 1f;
		public bool enableEmission = true;
		private float playedAt = float.NegativeInfinity;

		public void Play(bool withChildren = true)
		{
			foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this })
				p.playedAt = Time.time;
		}

		public bool IsAlive(bool withChildren = true)
		{
			return (withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }).Any(p => Time.time - p.playedAt < p.duration);
		}
	}

	public class Renderer : Component
	{
		public int sortingLayerID, sortingOrder;
		public string sortingLayerName = "Default";
	}

	public class MeshRenderer : Renderer
	{
	}
}
