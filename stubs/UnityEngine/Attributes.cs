// Stand-in for the Unity engine: the attributes the scripts carry (the inspector ones do nothing here).
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public abstract class PropertyAttribute : Attribute { }
	public sealed class RangeAttribute : PropertyAttribute {
		public readonly float min, max;
		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}
	public class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
	/// <summary>
	/// The menu name is dropped; Unity keeps it as componentMenu and lists the component under that
	/// path in the Add Component menu.
	/// </summary>
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute {
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
	[AttributeUsage(AttributeTargets.Class, Inherited = false)] public sealed class DisallowMultipleComponent : Attribute { }
	public sealed class ExecuteInEditMode : Attribute { }
	public sealed class SelectionBase : Attribute { }
}

namespace UnityEngine.Serialization {
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class FormerlySerializedAsAttribute : Attribute {
		public FormerlySerializedAsAttribute(string oldName) { this.oldName = oldName; }
		public string oldName { get; }
	}
}
