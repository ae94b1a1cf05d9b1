// Stand-in for the Unity engine (UnityEngine): objects, components, behaviours, the transform
// hierarchy and coroutines. Only the members the game's scripts and the host's part call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// As in Unity, a destroyed object equals null and is false as a bool.
		public static implicit operator bool(Object o) => o != null;

		public static bool operator ==(Object a, Object b)
		{
			if (ReferenceEquals(a, b)) return true;
			if ((object)a == null) return b.destroyed;
			if ((object)b == null) return a.destroyed;
			return false;
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

		public override int GetHashCode() => base.GetHashCode();

		public static void Destroy(Object obj, float t = 0) => Engine.Destroy(obj, t);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
			=> Engine.Instantiate(original, position, rotation);

		public static void DontDestroyOnLoad(Object target)
			=> Engine.Root(target is Component c ? c.gameObject : (GameObject)target).keepOnLoad = true;
	}

	public sealed class GameObject : Object
	{
		/// <summary>
		/// Any string is accepted as a tag here. Unity throws when a tag has not been defined in
		/// its tag list.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		bool activeSelfValue = true;
		internal bool prefab, keepOnLoad;
		internal readonly List<Component> components = new List<Component>();

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.objects.Add(this);
		}

		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeSelf => activeSelfValue;
		public bool activeInHierarchy => activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public bool active { get => activeInHierarchy; set => SetActive(value); }

		public void SetActive(bool value)
		{
			activeSelfValue = value;
			if (!value) Engine.StopInactiveCoroutines();
		}

		void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
		}

		public Component AddComponent(Type type)
		{
			// Only the constructor runs here. Unity runs a new behaviour's Awake inside
			// AddComponent, before the caller can set any fields.
			var c = (Component)Activator.CreateInstance(type);
			Attach(c);
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component GetComponent(Type type) => components.Find(c => type.IsInstanceOfType(c) && !c.destroyed);

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

		public bool CompareTag(string tag) => this.tag == tag;

		/// <summary>Calls the method on every behaviour of this object, by name and of any access.</summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			if (activeInHierarchy)
				foreach (var c in components.ToArray())
					if (c is MonoBehaviour b) received |= Engine.Call(b, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + methodName + " has no receiver on " + name);
		}

		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			SendMessage(methodName, value, options);
			foreach (var child in transform.children.ToArray()) child.gameObject.BroadcastMessage(methodName, value, options);
		}

		public static GameObject Find(string name) => Array.Find(Engine.Active(), o => o.name == name);

		public static GameObject FindWithTag(string tag) => Array.Find(Engine.Active(), o => o.tag == tag);

		public static GameObject[] FindGameObjectsWithTag(string tag) => Array.FindAll(Engine.Active(), o => o.tag == tag);
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject => owner;
		public Transform transform => owner.transform;
		public string tag => owner.tag;
		public override string name { get => owner.name; set => owner.name = value; }

		public Component GetComponent(Type type) => owner.GetComponent(type);

		public T GetComponent<T>() => owner.GetComponent<T>();

		public bool CompareTag(string tag) => owner.CompareTag(tag);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);

		public Coroutine StartCoroutine(string methodName)
			=> Engine.StartCoroutine(this, (IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null), methodName);

		/// <summary>Stops the coroutines this behaviour started under that name, as Unity does.</summary>
		public void StopCoroutine(string methodName)
		{
			foreach (var c in Engine.coroutines)
				if (c.owner == this && c.name == methodName) c.done = true;
		}

		public static void print(object message) => Debug.Log(message);
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal bool done;
		internal int readyFrame;
		internal double readyTime;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public sealed class Transform : Component
	{
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localScale = Vector3.one;

		public Vector3 localPosition { get => localPos; set => localPos = value; }
		public Quaternion localRotation { get => localRot; set => localRot = value; }
		Vector3 lossyScale => parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale);

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent
		{
			get => parentValue;
			set
			{
				var pos = position;
				var rot = rotation;
				var scale = lossyScale;
				parentValue?.children.Remove(this);
				parentValue = value;
				value?.children.Add(this);
				position = pos;
				rotation = rot;
				localScale = value == null ? scale : Vector3.Scale(scale, Vector3.Inverse(value.lossyScale));
			}
		}

		public Vector3 position
		{
			get => parentValue == null ? localPos : parentValue.rotation * Vector3.Scale(parentValue.lossyScale, localPos) + parentValue.position;
			set => localPos = parentValue == null ? value
				: Vector3.Scale(Quaternion.Inverse(parentValue.rotation) * (value - parentValue.position), Vector3.Inverse(parentValue.lossyScale));
		}

		public Quaternion rotation
		{
			get => parentValue == null ? localRot : parentValue.rotation * localRot;
			set => localRot = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value;
		}

		public Vector3 localEulerAngles => localRot.eulerAngles;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;
		public Vector3 forward => rotation * Vector3.forward;

		public void Rotate(float x, float y, float z) => localRot = localRot * Quaternion.Euler(x, y, z);

		public void Rotate(Vector3 eulers) => Rotate(eulers.x, eulers.y, eulers.z);

		public void Translate(Vector3 translation, Space relativeTo = Space.Self)
			=> position += relativeTo == Space.World ? translation : rotation * translation;

		public void Translate(float x, float y, float z, Space relativeTo = Space.Self) => Translate(new Vector3(x, y, z), relativeTo);

		public void DetachChildren()
		{
			foreach (var child in children.ToArray()) child.parent = null;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public enum Space { World, Self }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
