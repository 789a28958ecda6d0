using TorvoTor.PerfectIt.Tests;
using Xunit;

namespace UnitTests.Engine
{
    public class CapitalsTests
    {
        static readonly string Sep = ResourceLoader.ResolveString(1376140962);
        static readonly int[] Body = { 0, ParagraphTypes.intExpectedParagraph, ParagraphTypes.intExpectedParagraph };

        static string Run(string[] paras, bool namesOnly, out Capitals caps, out string[,] strings, out int[,] counts, StyleResults style = null)
        {
            caps = new Capitals(string.Join("", paras)) { oStyle = style };
            strings = new string[1, 1];
            counts = new int[1, 1];
            return caps.GetInitialList(ref strings, ref counts, Body, string.Empty, string.Empty, paras, namesOnly);
        }

        [Fact]
        public void NamesOnly_ReturnsTheListAndLeavesTheGridsAlone()
        {
            string[] paras = { null, "Ask the Board.\r", "Then the board agreed.\r" };
            string list = Run(paras, true, out Capitals caps, out string[,] strings, out int[,] counts);

            Assert.Equal(Sep + "Board" + Sep, list);
            Assert.Equal(new string[1, 1], strings);
            Assert.Equal(new int[1, 1], counts);
        }

        [Fact]
        public void StyleSheetCapitalisation_WinsOverTheCommonerForm()
        {
            var style = new StyleResults { BespokeExists = true, arrFindReplace = new string[,] { { "", "Board", "house style" } } };
            string[] paras = { null, "Ask the board and the Board.\r", "Then the board agreed.\r" };
            Run(paras, false, out _, out string[,] strings, out int[,] counts, style);

            Assert.Equal(new string[,] { { "board", "Board", null, "house style" } }, strings);
            Assert.Equal(new int[,] { { 2, 1, 0, 1 } }, counts);
        }

        [Fact]
        public void NothingCapitalisedMidSentence_EmptyListAndNoRows()
        {
            string[] paras = { null, "Nothing here is capitalised.\r", "The board agreed.\r" };
            string list = Run(paras, false, out Capitals caps, out string[,] strings, out int[,] counts);

            Assert.Equal(string.Empty, list);
            Assert.Equal(string.Empty, caps.strThingsInCaps);
            Assert.Equal(0, strings.GetLength(0));
            Assert.Equal(0, counts.GetLength(0));
        }
    }
}
