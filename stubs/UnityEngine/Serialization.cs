// Stand-in for the Unity engine: UnityEngine.Serialization (imported by TopStayUI, nothing used).
// A namespace exists in an assembly's metadata only through a type declared in it.
namespace UnityEngine.Serialization
{
    internal static class Namespace
    {
    }
}
