// Stand-in for Stans Assets Foundation: the game imports StansAssets.Foundation.Extensions and
// StansAssets.Foundation.Patterns but uses none of their types or members (SoundSettings' base
// ScriptableSingleton<T> is the game's own), so the namespaces only have to exist.
namespace StansAssets.Foundation.Extensions
{
    internal static class NamespaceAnchor { }
}

namespace StansAssets.Foundation.Patterns
{
    internal static class NamespaceAnchor { }
}
