/*
 * Supplies a fixed list of personal titles resolved from resources.
 */
namespace TorvoTor.PerfectIt.Tests
{
    public class SpellingPrefs
    {
        public SpellingPrefs()
        { }

        public string[] PersonalTitles()
        {
            // Each call builds a new five-element array, so a caller's changes don't reach later
            // calls.
            string[] strArrTitles = {
                ResourceLoader.ResolveString(1376180400),
                ResourceLoader.ResolveString(1376180409),
                ResourceLoader.ResolveString(1376180367),
                ResourceLoader.ResolveString(1376180372),
                ResourceLoader.ResolveString(1376180379)};
            return strArrTitles;
        }
    }
}
