// Stands in for the Unity engine (part 1): Object, Component and Behaviour, the bases of every engine object.
using System;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// Base of every engine object: a name and a destroyed flag. A destroyed object tests false and
	/// compares equal to null, as in Unity.
	/// </summary>
	public class Object
	{
		/// <summary>Name of an object that is not a component (a component shares its GameObject's).</summary>
		internal string objName = "";
		/// <summary>Set when the object is really destroyed (at the end of the frame that asked).</summary>
		internal bool destroyed;

		/// <summary>The object's name; a component reads and writes its GameObject's name.</summary>
		public string name
		{
			get { Component c = this as Component; return c is null || c.go is null ? objName : c.go.objName; }
			set { Component c = this as Component; if (c is null || c.go is null) objName = value; else c.go.objName = value; }
		}

		/// <summary>Destroys the object (a GameObject with its children, or one component) at the end of the frame.</summary>
		public static void Destroy(Object obj) { EngineLoop.QueueDestroy(obj, 0f); }

		/// <summary>Destroys the object at the end of the frame once <paramref name="t"/> seconds have passed.</summary>
		public static void Destroy(Object obj, float t) { EngineLoop.QueueDestroy(obj, t); }

		/// <summary>Keeps the object (or a component's GameObject) and its children through scene loads.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component c ? c.go : target as GameObject;
			if (go is not null) go.keepOnLoad = true;
		}

		/// <summary>Clones a GameObject (or a component's GameObject) with its children and components; the copy is named "(Clone)".</summary>
		public static Object Instantiate(Object original) { return EngineLoop.Instantiate(original); }

		/// <summary>The first component of type T on an object active in the hierarchy, else null.</summary>
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject g in EngineLoop.objects)
			{
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.components)
					if (c is T t) return t;
			}
			return null;
		}

		/// <summary>False for null and for destroyed objects.</summary>
		public static implicit operator bool(Object exists) { return exists is not null && !exists.destroyed; }

		/// <summary>Unity's comparison: a destroyed object equals null.</summary>
		public static bool operator ==(Object x, Object y)
		{
			bool xNull = x is null || x.destroyed, yNull = y is null || y.destroyed;
			if (xNull || yNull) return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		/// <summary>Negation of ==.</summary>
		public static bool operator !=(Object x, Object y) { return !(x == y); }

		/// <summary>Reference equality (keeps dictionaries of objects exact).</summary>
		public override bool Equals(object other) { return ReferenceEquals(this, other); }

		/// <summary>Reference hash.</summary>
		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

		/// <summary>"name (Type)", as Unity prints objects.</summary>
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
	}

	/// <summary>
	/// A part attached to a GameObject.
	/// </summary>
	public class Component : Object
	{
		/// <summary>The GameObject this component is attached to.</summary>
		internal GameObject go;

		/// <summary>The GameObject this component is attached to.</summary>
		public GameObject gameObject { get { return go; } }

		/// <summary>The GameObject's Transform.</summary>
		public Transform transform { get { return go.transform; } }

		/// <summary>The GameObject's tag.</summary>
		public string tag { get { return go.tag; } }

		/// <summary>The first component of type T (or a subtype) on the same GameObject.</summary>
		public T GetComponent<T>() { return go.GetComponent<T>(); }

		/// <summary>Calls the method on every MonoBehaviour of the GameObject, with the given receiver rule.</summary>
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, null, options); }

		/// <summary>Calls the method with one argument on every MonoBehaviour of the GameObject, with the given receiver rule.</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
	}

	/// <summary>
	/// A component that can be switched on and off.
	/// </summary>
	public class Behaviour : Component
	{
		/// <summary>Backing value of enabled.</summary>
		internal bool isEnabled = true;

		/// <summary>A disabled behaviour gets no Start, Update or FixedUpdate (its coroutines keep running).</summary>
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
	}

	/// <summary>
	/// Whether SendMessage logs an error when no method answers.
	/// </summary>
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1,
	}
}
