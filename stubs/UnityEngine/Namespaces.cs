// The engine namespaces the game imports without using a type from them.
namespace UnityEngine.Networking
{
    internal static class NamespaceMarker
    {
    }
}

namespace UnityEngine.Advertisements
{
    internal static class NamespaceMarker
    {
    }
}
