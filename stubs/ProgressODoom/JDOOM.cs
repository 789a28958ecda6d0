// Replacement for the namespace JDOOM: the pane only names it in a using directive
// (PerfectItTaskPane.Spaces.cs), so this one empty class is just enough for the namespace to exist.
namespace JDOOM
{
    internal static class NamespaceMarker { }
}
