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
