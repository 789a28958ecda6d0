/*
 * Caption words that can open a table or figure title, separated by pipes with none at either end.
 * The string can therefore be placed straight inside a regex group. "Case Study" and "Case study"
 * are both listed, and Fig covers the short form.
 */
namespace TorvoTor.PerfectIt.Tests
{
    public static class TableWords
    {
        public const string strTableTitles = @"Table|Figure|Case|Case Study|Case study|Box|Graphic|Diagram|Chart|Example|Equation|Map|Plan|Exhibit|List|Fig";
    }
}
