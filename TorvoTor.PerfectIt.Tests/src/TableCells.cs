/*
 * Codes that classify what a table cell holds. The classes are numbers, ranges, paragraphs, short
 * items, and sentences with or without final punctuation. The values are declared out of order,
 * and 5, 7 and 11 are not used. TableCells.bytIsNumber is 1, while TitleCase.bytIsNumber is 8, so
 * the class name must always be given.
 */
namespace TorvoTor.PerfectIt.Tests
{
    public static class TableCells
    {
        public const int bytIsNumber = 1;
        public const int bytIsRangeOrUsesNumbers = 9;
        public const int bytIsParagraphs = 12;

        public const int bytPuncNotFullStop = 13;
        public const int bytShortOrOneWordWithPunctuation = 2;
        public const int bytShortOrOneWordNoPunctuation = 4;
        public const int bytIsSentencesWithFinalPunc = 6;
        public const int bytIsSentencesWithoutFinalPunc = 10;
        public const int bytIsOneSentenceWithPunc = 3;
        public const int bytIsOneSentenceWithoutPunc = 8;
    }
}
