// Stand-in for Unity's inspector attributes and the UnityEngineInternal namespace (engine not available here).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}

namespace UnityEngineInternal
{
	// The scripts only name this namespace in a using directive.
	public static class NamespaceMarker { }
}
