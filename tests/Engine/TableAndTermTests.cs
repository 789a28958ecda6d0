/*
 * Builds small check 29 documents with Doc.Make, runs TableLayoutAnalyzer.AnalyzeTable on them,
 * and compares its RowLinks, one row per caption-to-insert pairing after a zero first row, with
 * expected pairs.
 */
using TorvoTor.PerfectIt.Tests;
using Xunit;

namespace UnitTests.Engine
{
    // TableLayoutAnalyzer's row links for check 29, called directly: through Test.StartTest the
    // numbering pass after it stops on a hidden string (see StartTestTests).
    public class TableAndTermTests
    {
        private static int[,] RowLinks(params string[] paras)
        {
            Test t = Doc.Make(29, paras);
            string[,] texts = new string[1, 1]; int[,] counts = new int[1, 1];
            // The original array references are kept so the test can show that AnalyzeTable leaves
            // the text and count grids unreplaced.
            string[,] textsBefore = texts; int[,] countsBefore = counts;
            var analyzer = new TableLayoutAnalyzer("doc");
            analyzer.AnalyzeTable(ref texts, ref counts, t.arrExpectedParagraphs, t.arrParagraphStrings, t.arrTrackGraphics, t.arrColumnNumber,
                t.arrRowNumber, t.arrLngRangeEnd, t.arrPlaceInTable, t.arrLngInABorder, t.arrBorderColour, false, 29);
            Assert.Same(textsBefore, texts);
            Assert.Same(countsBefore, counts);
            return analyzer.RowLinks;
        }

        [Fact]
        public void Check29_RowLinksPairEachInsertWithOneCaption_SkippingBlanksAndNotes_GridsUntouched()
        {
            int[,] links = RowLinks("Table 1 Costs", "[1,1]A", "[1,2]B", "", "[g]", "Source: survey",
                "Figure 1 Sites", "[g]", "Figure 2 Roads", "Box 1 Terms", "[b]Shaded text.");

            // Counting paragraphs from 1, the insert at 5 passes over the note to take caption 7,
            // and the box at 11 takes caption 10.
            Assert.Equal(new[,] { { 0, 0 }, { 2, 1 }, { 5, 7 }, { 8, 9 }, { 11, 10 } }, links);
        }

        [Fact]
        public void TableCaptionRow_CountsOnlyWhenItFillsItsRow()
        {
            int[,] links = RowLinks("Text.", "[1,1]Table 1 Costs", "[2,1]A", "[2,2]B", "Text.", "[1,1]Table 2", "[1,2]Cost", "Text.");

            // Caption 6 shares its row with a cell, so only caption 2, alone in its row, counts.
            Assert.Equal(new[,] { { 0, 0 }, { 2, 2 } }, links);
        }
    }
}
