/*
 * Codes for the type a paragraph is expected to be, such as bullet, numbered list, figure header,
 * table title, table data, table of contents and reference. The values run from 4 to 41 but skip
 * 5, 11, 13, 15, 19 to 22 and 29. Because of those gaps, a code should be compared only against
 * these named constants and never treated as an index. Most names describe an expected type.
 * intConfirmedParagraph (23) is the only confirmed one.
 */
namespace TorvoTor.PerfectIt.Tests
{
    public static class ParagraphTypes
    {
        public const int intExpectedSplitPara = 4;
        public const int intExpectedBullet = 6;
        public const int intExpectedNumberedList = 7;
        public const int intExpectedFigureHeader = 8;
        public const int intExpectedTitleInTable = 9;
        public const int intExpectedParagraph = 10;
        public const int intExpectedDataInTable = 12;
        public const int intExpectedUnknown = 14;
        public const int IntExpectedBeyondTableBorder = 16;
        public const int intExpectedBlankPara = 17;
        public const int intExpectedTableOfContents = 18;
        public const int intConfirmedParagraph = 23;
        public const int intExpectedReference = 24;
        public const int intExpectedTableOfAcronymsHeader = 25;
        public const int intExpectedReferencesHeader = 26;
        public const int intExpectedTOCHeader = 27;
        public const int intExpectedEquationOrAddress = 28;
        public const int intExpectedFigure = 30;
        public const int intExpectedBulletInTable = 31;
        public const int intExpectedParaInTable = 32;
        public const int intExpectedBlankInTable = 33;
        public const int intExpectedParaInNumberedList = 34;
        public const int intExpectedParaInBullets = 35;
        /// <summary>
        /// The five styled title-in-table codes take the consecutive values 36 to 40 (regular,
        /// bold, italic, bold italic, all caps). The general title-in-table code, 9, sits far from
        /// them.
        /// </summary>
        public const int intExpectedTitleInTableRegular = 36;
        public const int intExpectedTitleInTableBold = 37;
        public const int intExpectedTitleInTableItalic = 38;
        public const int intExpectedTitleInTableBoldItalic = 39;
        public const int intExpectedTitleInTableAllCaps = 40;
        public const int intExpectedNumberInTable = 41;
    }
}
