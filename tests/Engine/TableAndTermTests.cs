using System.Collections.Generic;
using TorvoTor.PerfectIt.Tests;
using Xunit;

namespace UnitTests.Engine
{
    public class TableAndTermTests
    {
        /// <summary>
        /// Paragraph arrays shaped as GatherInfo.getDocumentInfoTableHeaders leaves them. Markup at
        /// the start of a paragraph: "[g]" an inline graphic, "[f]" a paragraph the gatherer typed
        /// as a figure (30), "[b]" bordered and shaded, "[r,c]" a table cell at row r, column c.
        /// </summary>
        private sealed class Layout
        {
            public int[] Expected, Column, Row, RangeEnd, PlaceInTable, InBorder, Graphics;
            public string[] Texts;
            public bool[] Shaded;

            public Layout(params string[] paras)
            {
                int n = paras.Length;
                Expected = new int[n + 2];
                Column = new int[n + 1]; Row = new int[n + 1]; RangeEnd = new int[n + 1];
                PlaceInTable = new int[n + 1]; InBorder = new int[n + 1];
                Texts = new string[n + 1]; Shaded = new bool[n + 1];
                var graphics = new List<int> { 0 };
                int end = 0;
                for (int p = 1; p <= n; p++)
                {
                    string s = paras[p - 1];
                    if (s.Length > 4 && s[2] == ',')
                    {
                        PlaceInTable[p] = 1;
                        Row[p] = s[1] - '0';
                        Column[p] = s[3] - '0';
                        s = s.Substring(5);
                    }
                    if (s.StartsWith("[g]")) { graphics.Add(end); s = "\u0001" + s.Substring(3); }
                    else if (s.StartsWith("[f]")) { Expected[p] = 30; s = s.Substring(3); }
                    else if (s.StartsWith("[b]")) { InBorder[p] = 1; Shaded[p] = true; s = s.Substring(3); }
                    Texts[p] = s + "\r";
                    end += Texts[p].Length;
                    RangeEnd[p] = end;
                }
                Graphics = graphics.ToArray();
            }

            public TableLayoutAnalyzer Run(bool fill, int test, ref string[,] texts, ref int[,] counts)
            {
                var analyzer = new TableLayoutAnalyzer("doc");
                analyzer.AnalyzeTable(ref texts, ref counts, Expected, Texts, Graphics, Column, Row, RangeEnd,
                    PlaceInTable, InBorder, Shaded, fill, test);
                return analyzer;
            }
        }

        [Fact]
        public void Check27_ReportsFiguresWithoutCaption_LayoutTablesCountAsFiguresAndPlainTablesNot()
        {
            var doc = new Layout("Intro.", "[g]", "Figure 1: Sites", "Text.", "[f]", "Text.",
                "[1,1]Name", "[1,2]Cost", "Text.", "[1,1][g]", "[1,2]Legend", "Text.");
            string[,] texts = null; int[,] counts = null;
            doc.Run(true, 27, ref texts, ref counts);

            Assert.Equal(13, counts.GetLength(0));
            Assert.Equal(new[] { 1, 0, 2 }, new[] { counts[5, 0], counts[5, 1], counts[5, 2] });
            Assert.Equal("\r", texts[5, 0]);
            Assert.Equal(1, counts[10, 0]);
            Assert.Equal(0, counts[2, 0]);
            Assert.Equal(0, counts[7, 0]);
        }

        [Fact]
        public void Check29_RowLinksPairEachInsertWithOneCaption_SkippingBlanksAndNotes_GridsUntouched()
        {
            var doc = new Layout("Table 1 Costs", "[1,1]A", "[1,2]B", "", "[g]", "Source: survey",
                "Figure 1 Sites", "[g]", "Figure 2 Roads", "Box 1 Terms", "[b]Shaded text.");
            string[,] texts = new string[1, 1]; int[,] counts = new int[1, 1];
            string[,] textsBefore = texts; int[,] countsBefore = counts;
            int[,] links = doc.Run(false, 29, ref texts, ref counts).RowLinks;

            Assert.Equal(new[,] { { 0, 0 }, { 2, 1 }, { 5, 7 }, { 8, 9 }, { 11, 10 } }, links);
            Assert.Same(textsBefore, texts);
            Assert.Same(countsBefore, counts);
        }

        [Fact]
        public void Check30_ListsEveryCaptionOfAKindWithOneOutOfStep()
        {
            var doc = new Layout("Text.", "[g]", "Figure 1 A", "[g]", "Figure 2 B", "Text.", "Figure 3 C", "[g]",
                "Text.", "Table 1 D", "[1,1]x", "Text.");
            string[,] texts = null; int[,] counts = null;
            doc.Run(true, 30, ref texts, ref counts);

            Assert.Equal(new[] { 1, 2, 2 }, new[] { counts[3, 0], counts[3, 1], counts[3, 2] });
            Assert.Equal(new[] { 1, 2, 2 }, new[] { counts[5, 0], counts[5, 1], counts[5, 2] });
            Assert.Equal(new[] { 1, 1, 2 }, new[] { counts[7, 0], counts[7, 1], counts[7, 2] });
            Assert.Equal("Figure 3 C\r", texts[7, 0]);
            Assert.Equal(0, counts[10, 0]);
        }

        [Fact]
        public void TableCaptionRow_CountsOnlyWhenItFillsItsRow()
        {
            var doc = new Layout("Text.", "[1,1]Table 1 Costs", "[2,1]A", "[2,2]B", "Text.",
                "[1,1]Table 2", "[1,2]Cost", "Text.");
            string[,] texts = null; int[,] counts = null;
            int[,] links = doc.Run(false, 29, ref texts, ref counts).RowLinks;

            Assert.Equal(new[,] { { 0, 0 }, { 2, 2 } }, links);
        }

        [Fact]
        public void Check32_GroupsAllCapsHeadings_SkipsTitleWordsAndExclusions_AddsExplanations()
        {
            string[] paras = { null, "RESULTS\r", "Body text.\r", "NOTE: READ THIS\r", "METHODS\r",
                "RESULTS\r", "NATO\r", "2019\r", "Mixed CASE\r" };
            var first = new string[paras.Length];
            for (int i = 1; i < paras.Length; i++) first[i] = paras[i].TrimEnd('\r').Split(' ')[0].ToUpper();
            var scanner = new TermScanner("doc")
            {
                Results = new StyleResults
                {
                    BespokeExists = true,
                    strExclude = "nato¬",
                    arrFindReplace = new[,] { { "Methods", "Use sentence case" }, { "Other", "x" } }
                }
            };
            string[,] texts = null; int[,] counts = null;
            scanner.CheckText(ref texts, ref counts, first, paras);

            Assert.Equal(new[,] { { "RESULTS", null }, { "METHODS", "Methods|Use sentence case|" } }, texts);
            Assert.Equal(new[,] { { 2, 0 }, { 1, 0 } }, counts);
        }
    }
}
