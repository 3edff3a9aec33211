// Stand-in for UnityEngine (Unity engine): namespaces that src/ names only in using directives; one internal type
// each makes the namespace exist in the assembly.
namespace UnityEngine.Analytics { internal static class NamespaceMarker { } }
namespace UnityEngine.Serialization { internal static class NamespaceMarker { } }
namespace UnityEngine.Playables { internal static class NamespaceMarker { } }
namespace UnityEngine.Assertions { internal static class NamespaceMarker { } }
