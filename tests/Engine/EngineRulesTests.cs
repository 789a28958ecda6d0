using System.IO;
using TorvoTor.PerfectIt.Tests;
using Xunit;

namespace UnitTests.Engine
{
    [Collection("Preferences file")]
    public class EngineRulesTests
    {
        [Fact]
        public void SplitTextToParagraphs_BreaksOnVerticalTabAndDropsFollowingReturn()
        {
            var gather = new GatherFromString("One ¬two\u000B\rThree\u000BFour");
            gather.SplitTextToParagraphs();
            Assert.Equal(new[] { "One  two", "Three", "Four" }, gather.arrDocumentParas);
        }

        [Fact]
        public void Preferences_WrittenThenRead_KeepsEveryValue()
        {
            var prefs = new Preferences();
            string file = prefs.strFullFilePath();
            string saved = File.Exists(file) ? File.ReadAllText(file) : null;
            try
            {
                prefs.arrTestsSelected = new bool[34];
                prefs.arrTestsSelected[2] = prefs.arrTestsSelected[33] = true;
                prefs.WriteTestPrefFromArrayToString();
                prefs.blnBubbleHelp = false;
                prefs.revMode = Preferences.RevisionsMode.Automatic;
                prefs.strDefaultStyle = "House";
                prefs.WriteToFile();

                var read = new Preferences();
                read.ReadFromFile();
                read.FillTestPrefsArrayFromString();
                Assert.False(read.blnBubbleHelp);
                Assert.Equal(Preferences.RevisionsMode.Automatic, read.revMode);
                Assert.Equal("House", read.strDefaultStyle);
                Assert.Equal(prefs.arrTestsSelected, read.arrTestsSelected);
            }
            finally
            {
                if (saved == null) File.Delete(file); else File.WriteAllText(file, saved);
            }
        }

        [Theory]
        [InlineData("XIV", 14)]
        [InlineData("mcmxc", 1990)]
        public void RomanToArabic_SubtractsSmallerLetterBeforeLarger(string roman, int expected)
        {
            Assert.Equal(expected, new TextAdjuster(roman).RomanToArabic());
        }

        [Fact]
        public void GetGatherPunctuationCode_TextEndingInAnExclamationMark_GivesCode4()
        {
            Assert.Equal(4, new TextAdjuster("Stop it!").GetGatherPunctuationCode());
        }

        [Fact]
        public void TableSort_MapsInlineParagraphsByEquationCodeAndForcesBorderedHeadingsToBlocks()
        {
            const int paragraphs = 3;
            int[] confirmed = { 0, (int)ESRuleType.esrtInlineParagraph, (int)ESRuleType.esrtInlineParagraph, (int)ESRuleType.esrtUndocTableHeading };
            int[] expected = (int[])confirmed.Clone();
            var conditions = new int[paragraphs + 1, 21];
            conditions[1, (int)ESByteOptions.esboEqTextPresent] = 26;
            conditions[2, (int)ESByteOptions.esboEqTextPresent] = 5;
            var empty = new string[paragraphs + 1];
            for (int i = 0; i <= paragraphs; i++) empty[i] = "";

            new GatherMethods().TableSort(ref confirmed, ref expected, paragraphs, conditions, empty, empty,
                new bool[paragraphs + 1], new int[paragraphs + 1, 2], new bool[paragraphs + 1], new[] { 0, 0, 0, 1 });

            Assert.Equal((int)ESRuleType.esrtHeadingInTable, confirmed[1]);
            Assert.Equal((int)ESRuleType.esrtUndocTableHeading, confirmed[2]);
            Assert.Equal((int)ESRuleType.esrtBlock, confirmed[3]);
            Assert.Equal((int)ESRuleType.esrtBlock, expected[3]);
        }

        [Fact]
        public void NumberedList_ALoneListItemAsTheFirstParagraph_BecomesUnknownAgain()
        {
            // Sized as GatherInfo sizes them: a list item with no list item before or after it is not a list.
            const int paragraphs = 3;
            int[] confirmed = new int[paragraphs + 2];
            int[] expected = { 0, 7, 14, 14, 0 };
            var descriptions = new int[paragraphs + 1, 21];
            new GatherMethods().NumberedList(ref confirmed, ref expected, paragraphs, new int[paragraphs + 1, 14], new int[paragraphs + 3, 21],
                new string[paragraphs + 1, 5], new int[paragraphs + 1], new int[paragraphs + 1], ref descriptions, 0);

            Assert.Equal(new[] { 0, 14, 14, 14, 0 }, expected);
        }
    }
}
