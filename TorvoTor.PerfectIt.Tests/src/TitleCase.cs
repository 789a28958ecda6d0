/*
 * Case-style codes 0 to 10 with no gaps. The "Either" codes (5, 9, 10) stand for a title that
 * passes under more than one style, for example sentence case or smart case.
 */
namespace TorvoTor.PerfectIt.Tests
{
    public static class TitleCase
    {
        public const int bytTestCase = 0;
        public const int bytUnknownCase = 1;
        public const int bytSentenceCase = 2;
        public const int bytLowerCase = 3;
        public const int bytUpperCase = 4;
        public const int bytEitherSentenceOrSmartOrAllCaps = 5;
        public const int bytAllWordsStartCaps = 6;
        public const int bytSmartCase = 7;
        public const int bytIsNumber = 8;
        public const int bytEitherSentenceOrSmartCaps = 9;
        public const int bytEitherSmartorAllCaps = 10;
    }
}
