// Stands in for the Unity engine (part 3): Transform, a translation-only hierarchy.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Position in the hierarchy. Translation only: position = parent.position + localPosition.
	/// Scale and angles are kept but do not affect positions.
	/// </summary>
	public class Transform : Component
	{
		/// <summary>The parent, null at the root.</summary>
		internal Transform parentT;
		/// <summary>Children in order.</summary>
		internal readonly List<Transform> children = new List<Transform>();
		private Vector3 local;

		/// <summary>Only GameObject makes transforms.</summary>
		internal Transform() { }

		/// <summary>Position relative to the parent.</summary>
		public Vector3 localPosition { get { return local; } set { local = value; } }

		/// <summary>World position: the parent's position plus the local position.</summary>
		public Vector3 position
		{
			get { return parentT is null ? local : Vector3.Add(parentT.position, local); }
			set { local = parentT is null ? value : Vector3.Sub(value, parentT.position); }
		}

		/// <summary>Scale (kept, not applied).</summary>
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		/// <summary>Rotation angles (kept, not applied).</summary>
		public Vector3 localEulerAngles { get; set; }

		/// <summary>The parent. Setting it keeps the world position.</summary>
		public Transform parent
		{
			get { return parentT; }
			set
			{
				for (Transform t = value; t is not null; t = t.parentT)
					if (ReferenceEquals(t, this)) return;
				bool was = go.activeInHierarchy;
				Vector3 world = position;
				if (parentT is not null) parentT.children.Remove(this);
				parentT = value;
				if (value is not null) value.children.Add(this);
				position = world;
				EngineLoop.HierarchyChanged(go, was);
			}
		}

		/// <summary>Number of direct children.</summary>
		public int childCount { get { return children.Count; } }

		/// <summary>The direct child at that index.</summary>
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>The descendant at a relative path of child names ("A/B"), inactive ones included; null if none.</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform c in t.children)
					if (c.go.objName == part) { next = c; break; }
				if (next is null) return null;
				t = next;
			}
			return t;
		}
	}
}
