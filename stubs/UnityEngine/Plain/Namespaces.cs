// Stand-in for UnityEngine.Events, UnityEngine.UI and UnityEngine.Assertions: UnityAction, and the two namespaces that src/ only imports.
namespace UnityEngine.Events
{
	public delegate void UnityAction();
}

namespace UnityEngine.UI
{
	// src/ imports this namespace but names none of its types.
	internal static class Imported { }
}

namespace UnityEngine.Assertions
{
	// src/ imports this namespace but names none of its types.
	internal static class Imported { }
}
