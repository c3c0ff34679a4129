// Stands in for the Unity engine (part 2): GameObject, with its active flag, components, lookups and messages.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// A scene object: name, tag, active flag, a Transform and a list of components.
	/// </summary>
	public sealed class GameObject : Object
	{
		/// <summary>Components in the order they were added; the Transform is first.</summary>
		internal readonly List<Component> components = new List<Component>();
		/// <summary>Backing value of activeSelf.</summary>
		internal bool activeFlag = true;
		/// <summary>A prefab loaded by Resources: not in the scene, never active in the hierarchy.</summary>
		internal bool isAsset;
		/// <summary>Marked by the host: GetComponent adds a missing stand-in component.</summary>
		internal bool placeholder;
		/// <summary>Set by DontDestroyOnLoad.</summary>
		internal bool keepOnLoad;
		/// <summary>Guards against destroying twice while OnDestroy runs.</summary>
		internal bool dying;
		private readonly Transform trans;

		/// <summary>A new active object named "New Game Object" at the root of the scene.</summary>
		public GameObject() : this("New Game Object") { }

		/// <summary>A new active object at the root of the scene.</summary>
		public GameObject(string name) : this(name, false) { }

		/// <summary>A new object; an asset one is kept out of the scene's object list.</summary>
		internal GameObject(string name, bool asset)
		{
			objName = name;
			isAsset = asset;
			trans = new Transform();
			trans.go = this;
			components.Add(trans);
			if (!asset) EngineLoop.objects.Add(this);
		}

		/// <summary>The tag ("Untagged" unless set).</summary>
		public string tag { get; set; } = "Untagged";

		/// <summary>The object's Transform.</summary>
		public Transform transform { get { return trans; } }

		/// <summary>The object's own active flag.</summary>
		public bool activeSelf { get { return activeFlag; } }

		/// <summary>True when the object and all its parents are active (and it is a scene object).</summary>
		public bool activeInHierarchy
		{
			get
			{
				if (isAsset || destroyed) return false;
				for (Transform t = trans; t is not null; t = t.parentT)
					if (!t.go.activeFlag) return false;
				return true;
			}
		}

		/// <summary>Activates or deactivates the object. Activation wakes behaviours not yet awake;
		/// deactivation stops the coroutines of the behaviours that leave the active hierarchy.</summary>
		public void SetActive(bool value)
		{
			if (activeFlag == value) return;
			bool was = activeInHierarchy;
			activeFlag = value;
			EngineLoop.HierarchyChanged(this, was);
		}

		/// <summary>The first component of type T (or a subtype); on a placeholder a missing stand-in component is added.</summary>
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		/// <summary>The first component of the type (or a subtype); on a placeholder a missing stand-in component is added.</summary>
		public Component GetComponent(Type type)
		{
			Component c = FindComponent(type);
			if (c is not null) return c;
			if (placeholder && EngineLoop.AutoAddFilter != null && typeof(Component).IsAssignableFrom(type)
				&& !type.IsAbstract && EngineLoop.AutoAddFilter(type))
				return AddComponent(type);
			return null;
		}

		/// <summary>All components of type T (or a subtype), in order.</summary>
		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (c is T t) found.Add(t);
			return found.ToArray();
		}

		/// <summary>Lookup without the placeholder rule.</summary>
		internal Component FindComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		/// <summary>Adds a component (and those its RequireComponent attributes name); a MonoBehaviour
		/// added to an active object gets Awake at once.</summary>
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>Adds a component of the type (see AddComponent&lt;T&gt;).</summary>
		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (req.type is not null && FindComponent(req.type) is null) AddComponent(req.type);
			Component c = Attach(componentType);
			if (c is MonoBehaviour mb && activeInHierarchy && !EngineLoop.HoldAwake) EngineLoop.Awake(mb);
			return c;
		}

		/// <summary>Creates and attaches a component without waking it.</summary>
		internal Component Attach(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.go = this;
			components.Add(c);
			return c;
		}

		/// <summary>Calls the method by name on every MonoBehaviour of the object (private ones too).</summary>
		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

		/// <summary>Calls the method by name with one argument on every MonoBehaviour of the object.</summary>
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

		/// <summary>Calls the method by name on every MonoBehaviour of the object, with the given receiver rule.</summary>
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		/// <summary>Calls the method by name (with the argument, when it takes one) on every MonoBehaviour of an active
		/// object, disabled ones included. With no receiver it logs an error unless DontRequireReceiver.</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy)
			{
				foreach (Component c in components.ToArray())
				{
					if (c is not MonoBehaviour mb || mb.destroyed) continue;
					MethodInfo m = EngineLoop.FindMessage(mb.GetType(), methodName, value);
					if (m is null) continue;
					received = true;
					EngineLoop.Call(mb, m, m.GetParameters().Length == 0 ? null : new object[] { value });
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>The first object active in the hierarchy with that name. A name with "/" is a path
		/// matched upward from its last part; a leading "/" makes the first part a root object.</summary>
		public static GameObject Find(string name)
		{
			bool anchored = name.StartsWith("/");
			string[] parts = (anchored ? name.Substring(1) : name).Split('/');
			foreach (GameObject g in EngineLoop.objects)
			{
				if (g.objName != parts[parts.Length - 1] || !g.activeInHierarchy) continue;
				Transform t = g.trans;
				bool ok = true;
				for (int i = parts.Length - 2; i >= 0 && ok; i--)
				{
					t = t.parentT;
					ok = t is not null && t.go.objName == parts[i];
				}
				if (ok && anchored && t.parentT is not null) ok = false;
				if (ok) return g;
			}
			return null;
		}

		/// <summary>The first object active in the hierarchy with that tag, else null.</summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject g in EngineLoop.objects)
				if (g.tag == tag && g.activeInHierarchy) return g;
			return null;
		}
	}
}
