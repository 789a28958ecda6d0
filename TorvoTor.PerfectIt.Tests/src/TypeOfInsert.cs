/*
 * Kinds of insert: 1 is a table, 2 is a figure and 3 is a box.
 */
namespace TorvoTor.PerfectIt.Tests
{
    public static class TypeOfInsert
    {
        public const int lngTable = 1;
        public const int lngFigure = 2;
        public const int lngBox = 3;
    }
}
