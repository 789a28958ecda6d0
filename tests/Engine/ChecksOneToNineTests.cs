using TorvoTor.PerfectIt.Tests;
using Xunit;

namespace UnitTests.Engine
{
    public class ChecksOneToNineTests
    {
        private static StyleResults Style(string[,] findReplace = null, string exclude = null, string[,] settings = null)
        {
            return new StyleResults { BespokeExists = true, arrFindReplace = findReplace, strExclude = exclude, arrSettings = settings };
        }

        [Fact]
        public void Check1_PairsHyphenatedWithOpenForms_LessUsedFormFirst()
        {
            var check = new Hyphenation("An e-mail, an e mail and an e-mail. Long term plans, long term gains, a long-term view. Up-to-date.", 1);
            int progressSteps = 0;
            check.OnProgressUpdated += (count, top, bar, direct) => progressSteps += count;
            check.GetHyphenArrays();
            string[,] text = null; int[,] counts = null; string log = null;
            string pattern = check.GetInitialList(ref text, ref counts, ref log);

            Assert.Equal(new[,] { { "e mail", "e-mail", null }, { "long-term", "Long term", null } }, text);
            Assert.Equal(new[,] { { 1, 2, 0 }, { 1, 2, 0 } }, counts);
            Assert.Equal("|e mail|e-mail|long-term|Long term", pattern);
            Assert.Equal(3, progressSteps);
            Assert.Null(log);
        }

        [Fact]
        public void Check2_ReusesCheck1Pairs_AndSetsThemAgainstClosedForms()
        {
            const string doc = "We co-operate. They cooperate and cooperate. The up-to-date list is uptodate.";
            var first = new Hyphenation(doc, 1);
            first.GetHyphenArrays();
            var second = new Hyphenation(doc, 2) { arrHyphenMatches = first.arrHyphenMatches };
            string[,] text = null; int[,] counts = null; string log = null;
            second.GetInitialList(ref text, ref counts, ref log);

            Assert.Equal(new[,] { { "co-operate", "cooperate", null } }, text);
            Assert.Equal(new[,] { { 1, 2, 0 } }, counts);
        }

        [Fact]
        public void Check1_StyleRowReportsALoneFindForm_AndExcludedWordsAreLeftOut()
        {
            var check = new Hyphenation("Send an Email. A part-time job, a part time job.", 1)
            {
                oStyle = Style(new[,] { { "email", "e-mail", "House style" } }, "part time")
            };
            check.GetHyphenArrays();
            string[,] text = null; int[,] counts = null; string log = null;
            check.GetInitialList(ref text, ref counts, ref log);

            Assert.Equal(new[,] { { "Email", "e-mail", "House style" } }, text);
            Assert.Equal(new[,] { { 1, 0, 1 } }, counts);
        }

        [Fact]
        public void Check2_WithoutPairs_BuildsThemAndLogs_AndOneFormOnlyFindsNothing()
        {
            var check = new Hyphenation("An e-mail and another e-mail.", 2);
            string[,] text = null; int[,] counts = null; string log = null;
            string pattern = check.GetInitialList(ref text, ref counts, ref log);

            Assert.Equal(1, check.arrHyphenMatches.GetLength(0));
            Assert.NotEmpty(log);
            Assert.Equal(0, text.GetLength(0));
            Assert.Equal(0, counts.GetLength(0));
            Assert.Equal(string.Empty, pattern);
        }

        [Fact]
        public void Check3_ReportsStyleFindWords_CapitalisedOnesMatchedWithTheirCase()
        {
            var check = new ContractionsAndReplacements("Colour matters. The colour of NATO, not Nato.", 3)
            {
                oStyle = Style(new[,] { { "colour", "color", "US spelling" }, { "Nato", "NATO", null }, { "grey", "gray", null } })
            };
            string[,] text = null; int[,] counts = null;
            string pattern = check.GetInitialList(ref text, ref counts, 1);

            Assert.Equal(new[,] { { "colour", "color", "US spelling" }, { "Nato", "NATO", null } }, text);
            Assert.Equal(new[,] { { 2, 0, 0 }, { 1, 0, 1 } }, counts);
            Assert.Equal("|colour|Nato", pattern);
        }

        [Fact]
        public void Check6_CountsWordsBeginningWithTheFindWord_ExceptExcludedOnes()
        {
            var check = new ContractionsAndReplacements("Recieve it; he recieved it; she recieves it.", 6)
            {
                oStyle = Style(new[,] { { "recieve", "receive", null } }, "recieves")
            };
            string[,] text = null; int[,] counts = null;
            check.GetInitialList(ref text, ref counts, 1);

            Assert.Equal(new[,] { { 2, 0, 0 } }, counts);
        }

        [Fact]
        public void Check9_GroupsCompoundForms_KeepingTheWayUsedMost()
        {
            var check = new CompoundWords("Make a backup. The back-up failed; another backup. Go north-east, then north east, then north-east.");
            string[,] text = null; int[,] counts = null;
            string pattern = check.GetInitialList(ref text, ref counts);

            Assert.Equal(2, text.GetLength(0));
            Assert.Equal(new[] { "back-up", "backup", "back-up", "backup", "backup" },
                new[] { text[0, 0], text[0, 1], text[0, 2], text[0, 3], text[0, 4] });
            Assert.Equal(new[] { "north east", "north-east", "compass points" }, new[] { text[1, 0], text[1, 1], text[1, 4] });
            Assert.Equal(new[,] { { 1, 2, Compounds.lngCompoundWord, 0 }, { 1, 2, Compounds.lngCompass, 0 } }, counts);
            Assert.Equal("|back-up|backup|north east|north-east", pattern);
        }

        [Fact]
        public void Check9_SettingChoosesTheWayKept_SoOneWayOnlyIsReported()
        {
            var check = new CompoundWords("It rose by twenty-one and thirty-five points.")
            {
                oStyle = Style(settings: new[,] { { "numbers", "2", "open" } })
            };
            string[,] text = null; int[,] counts = null;
            check.GetInitialList(ref text, ref counts);

            Assert.Equal(new[] { "twenty-one", "twenty-one|thirty-five", "open" }, new[] { text[0, 0], text[0, 2], text[0, 5] });
            Assert.Equal(new[,] { { 2, 0, Compounds.lngNumber, 2 } }, counts);
        }
    }
}
