/*
 * Shared constants for the test harness. There are numeric ids for each kind of check (1 to 34)
 * and numeric ids for each run mode (1 to 5). The two ranges overlap, so a value such as 3 means
 * TestPreferredSpelling or MultipleFileWithDetailsTest depending only on which group the caller
 * reads it as.
 */
namespace TorvoTor.PerfectIt.Tests
{
    public static class GlobalVar
    {
        /// <summary>
        /// Because this is a const and not a field, it cannot be changed at run time. Any branch on
        /// it always takes the true path.
        /// </summary>
        public const bool blnScriptRunning = true;

        public const int TestHyphenationSpaces = 1;
        public const int TestHyphenationWords = 2;
        public const int TestPreferredSpelling = 3;
        public const int TestIntlSpelling = 4;
        public const int TestNumCharacters = 5;
        public const int TestCommonTypos = 6;
        public const int TestWarningWords = 7;
        public const int TestContractions = 8;
        public const int TestCompoundWords = 9;
        public const int TestAbbrevInTwoForms = 10;
        public const int TestAbbrevWithTwoDefinitions = 11;
        public const int TestAbbrevUsedBeforeDefinition = 12;
        public const int TestDefinedPhraseUsedBeforeDefinition = 13;
        public const int TestAbbrevDefinedTwice = 14;
        public const int TestDefinedPhraseDefinedTwice = 15;
        public const int TestAbbrevWithoutDefinitions = 16;
        public const int TestDefinedPhraseWithoutDefinitions = 17;
        public const int TestAbbrevNotUsed = 18;
        public const int TestCapOfPhrases = 19;
        public const int TestCapOfHeadings = 20;
        public const int TestBulletPuncWithinAList = 21;
        public const int TestPuncWithinANoList = 22;
        public const int TestBulletCapWithinAList = 23;
        public const int TestCapWithinANoList = 24;
        public const int TestTblPunc = 25;
        public const int TestCapInTbls = 26;
        public const int TestTblTitlesConsistency = 27;
        /// <summary>
        /// The id numbers skip 28 here and 31 before TestEditorialComments. The ids are therefore
        /// not a contiguous range, and a loop from 1 to 34 reaches values that have no named test.
        /// </summary>
        public const int TestTblBoxFigureOrder = 29;
        public const int TestTblTitlesMissing = 30;
        public const int TestEditorialComments = 32;
        public const int TestAdditionalTasks = 33;
        public const int TestGenerateAbbrevTable = 34;

        /// <summary>
        /// These run-mode codes restart at 1, so they share values with the test ids above.
        /// </summary>
        public const int SingleFileTest = 1;
        public const int MultipleFileTest = 2;
        public const int MultipleFileWithDetailsTest = 3;
        public const int FileExtractionTest = 4;
        public const int ConvertAccents = 5;
    }
}
