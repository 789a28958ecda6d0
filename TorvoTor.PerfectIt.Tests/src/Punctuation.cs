/*
 * Codes for the punctuation that ends a list item or paragraph. They run 1 to 11 but leave out 3,
 * 4 and 6.
 */
namespace TorvoTor.PerfectIt.Tests
{
    public static class Punctuation
    {
        public const int bytUnknownPunc = 1;
        public const int bytFullStopAtEnd = 2;
        public const int bytColonAtEnd = 5;
        public const int bytSemiColonAtEnd = 7;
        public const int bytAndAtEnd = 8;
        public const int bytCommaAtEnd = 9;
        public const int bytOrAtEnd = 10;
        public const int bytNoPunc = 11;
    }
}
