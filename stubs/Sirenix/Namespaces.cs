// Stand-in for Odin Inspector (Sirenix): the game imports Sirenix.OdinInspector and Sirenix.Utilities but
// uses none of their types or members (inspector-only), so the namespaces only have to exist.
namespace Sirenix.OdinInspector
{
    internal static class NamespaceAnchor { }
}

namespace Sirenix.Utilities
{
    internal static class NamespaceAnchor { }
}
