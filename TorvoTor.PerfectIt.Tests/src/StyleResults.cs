/*
 * Holds style-check results as public fields that callers set and read directly.
 */
namespace TorvoTor.PerfectIt.Tests
{
    public class StyleResults
    {
        public bool BespokeExists;
        public string strExclude;
        public string strRemoveHardCoding;
        public string[,] arrFindReplace;
        public string[,] arrSettings;

        public StyleResults()
        { }
    }
}
