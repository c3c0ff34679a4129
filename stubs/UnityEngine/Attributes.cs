// Stands in for the Unity engine (part 14): the attributes scripts put on fields, classes and methods.
using System;

namespace UnityEngine
{
	/// <summary>Serializes a private field (Instantiate copies it; the host and Resources fill it).</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	/// <summary>Base of inspector field attributes.</summary>
	[AttributeUsage(AttributeTargets.Field, Inherited = true)]
	public abstract class PropertyAttribute : Attribute
	{
	}

	/// <summary>Shows a string field as a text area (no effect here).</summary>
	public sealed class TextAreaAttribute : PropertyAttribute
	{
		/// <summary>Lines shown at least and at most.</summary>
		public TextAreaAttribute(int minLines, int maxLines) { }
	}

	/// <summary>AddComponent adds the named component first when the object lacks it.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>The required component type.</summary>
		internal readonly Type type;

		/// <summary>Requires a component of that type.</summary>
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}

	/// <summary>Adds an inspector menu entry for a method (no effect here).</summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class ContextMenu : Attribute
	{
		/// <summary>Entry named itemName.</summary>
		public ContextMenu(string itemName) { }
	}
}
