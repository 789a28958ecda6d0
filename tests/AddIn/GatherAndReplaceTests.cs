using System;
using System.IO;
using System.Text;
using BitFactory.Logging;
using IxvoTro;
using TorvoTor.PerfectIt.Tests;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace UnitTests.AddIn
{
    public class GatherAndReplaceTests : IDisposable
    {
        /// <summary>
        /// The GUID makes the folder unique to each test instance, and Dispose deletes it with its
        /// contents, so runs never see each other's files.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "gather-" + Guid.NewGuid().ToString("N"));

        public GatherAndReplaceTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private Word.Document Open(params string[] paragraphs)
        {
            string path = Path.Combine(folder, "doc.txt");
            // Paragraphs are joined with Word's paragraph mark plus a final one, so each argument
            // becomes one paragraph. A new Application is used each time because Documents.Open
            // would return an already open document for the same path instead of rereading the
            // rewritten file.
            File.WriteAllText(path, string.Join("\r", paragraphs) + "\r", Encoding.UTF8);
            return new Word.Application().Documents.Open(path);
        }

        // A heading, a lead-in, four bullets (the second without punctuation) and body text. The
        // bullets carry type 6, as the pane hands GatherInfo's types on to the bullet checks.
        private GatherInfo GatherBullets(out Word.Document doc)
        {
            doc = Open("Introduction", "The report covers:", "\u2022\tfirst item;", "\u2022\tsecond item", "\u2022\tthird item;", "\u2022\tfourth item.", "Body text follows.");
            const int body = ParagraphTypes.intExpectedParagraph, bullet = ParagraphTypes.intExpectedBullet;
            var gather = new GatherInfo(doc) { logger = new MemoryLogger(), oPrefs = new Preferences() };
            // Index 0 goes unused; indexes 1 to 7 line up with the seven paragraphs, as the
            // asserted arrParagraphStrings shows, so the four bullet types sit at 3 to 6.
            gather.arrExpectedParaTypes = new[] { 0, body, body, bullet, bullet, bullet, bullet, body, 0 };
            gather.getDocumentStrings();
            gather.getDocumentInfoBullets(21);
            return gather;
        }

        private static WordDocumentReplacer Replacer(Word.Document doc, int check)
        {
            return new WordDocumentReplacer { logger = new MemoryLogger(), activeDocument = doc, checkNumber = check, preferences = new Preferences() };
        }

        private static Test Run(int check, Word.Document doc, Action<Test> fill)
        {
            // The document text serves both as the test text and as the regex text. arrTestsPassed
            // has 34 slots so check numbers up to 33 index it directly, and fill runs before
            // StartTest so any copied arrays are in place when the check starts.
            var test = new Test(check, 1, doc.Content.Text) { docTextForRegex = doc.Content.Text, logger = new MemoryLogger(), oStyle = new StyleResults(), arrTestsPassed = new bool[34] };
            fill(test);
            test.StartTest();
            return test;
        }

        /// <summary>
        /// Reads the first count columns of one row of a range grid as their texts.
        /// </summary>
        private static string[] Texts(Word.Range[,] ranges, int row, int count)
        {
            var texts = new string[count];
            for (int i = 0; i < count; i++) texts[i] = ranges[row, i].Text;
            return texts;
        }

        [Fact]
        public void GatherInfo_BulletList_HandsTheEngineTextsEndPunctuationAndMarkers()
        {
            GatherInfo gather = GatherBullets(out _);

            Assert.Equal(new[] { null, "Introduction\r", "The report covers:\r", "\u2022\tfirst item;\r", "\u2022\tsecond item\r", "\u2022\tthird item;\r", "\u2022\tfourth item.\r", "Body text follows.\r" }, gather.arrParagraphStrings);
            // 7 semicolon, 11 none, 2 full stop; only bullet paragraphs are read.
            Assert.Equal(new[] { 0, 0, 0, 7, 11, 7, 2, 0 }, gather.arrParaPunctuationCode);
            // 8226 is the code of U+2022, the bullet character opening each bullet paragraph.
            Assert.Equal(new[] { 0, 0, 0, 8226, 8226, 8226, 8226, 0 }, gather.arrLngTypeOfCharacter);
            Assert.Equal(new int[8], gather.arrLngParaTableCell);
        }

        [Fact]
        public void Fixes_Check21_GroupsParagraphRows_BulletOutOfStepIsMainAndTheOthersReverse()
        {
            GatherInfo gather = GatherBullets(out Word.Document doc);
            Test test = Run(21, doc, t =>
            {
                t.arrExpectedParagraphs = gather.arrExpectedParaTypes;
                t.arrParagraphStrings = gather.arrParagraphStrings;
                t.arrStrFirstWordsSplit = gather.arrStrFirstWordsSplit;
                t.arrLngParaStop = gather.arrLngParaStops;
                t.arrLngParaTableCell = gather.arrLngParaTableCell;
                t.arrBlnBoldBullet = gather.arrBlnBoldBullet;
                t.arrParaPunctuationCode = gather.arrParaPunctuationCode;
                t.arrLngTypeOfCharacter = gather.arrLngTypeOfCharacter;
            });
            string[,] strings = test.arrResultsString;
            // perParagraph keeps the grid the check produced, so Assert.Same can show that Fixes
            // hands that same array back through classic after replacing counts.
            int[,] counts = test.arrResultsCount, perParagraph = counts, extraCounts = null, classic = null;
            Word.Range[,] main = null, reverse = null, extraMain = null, extraReverse = null;

            Replacer(doc, 21).Fixes(gather.arrExpectedParaTypes, ref main, ref reverse, ref extraMain, ref extraReverse, ref strings, ref counts, ref extraCounts, ref classic, new SectionsOfDocument(), test, test.RegexPattern);

            Assert.Same(perParagraph, classic);
            // One group (1): main and reverse counts, the group, then the paragraph's columns 3-4.
            Assert.Equal(new[,] { { 1, 2, 1, 11, 0 } }, counts);
            Assert.Equal(new[] { "item" }, Texts(main, 0, 1));
            Assert.Equal(new[] { "item;", "item;" }, Texts(reverse, 0, 2));
            // Paragraph 4 is "•\tsecond item": bullet, tab and "second " take 9 characters, so the
            // main range starts at "item", the word lacking the semicolon.
            Assert.Equal(doc.Paragraphs.Item(4).Range.Start + 9, main[0, 0].Start);
            Assert.Equal(new int[1, 2], extraCounts);
        }

        [Fact]
        public void Fixes_Check1_WholeWordsOnly_ReferencesGoToExtra_RowWithoutMainInTextDropped()
        {
            // Paragraph 3 becomes the reference section, so its "e mail" goes to the extra grids,
            // and "long-term", found only there, leaves its row with no main occurrence in the
            // text.
            Word.Document doc = Open("An e-mail, an e mail and an e-mail.", "The e-mails went: long term plans, long term gains.", "Smith (2001), long-term e mail use.");
            Test test = Run(1, doc, t => { });
            Assert.Equal(new[,] { { "e mail", "e-mail", null }, { "long-term", "long term", null } }, test.arrResultsString);
            string[,] strings = test.arrResultsString;
            int[,] counts = test.arrResultsCount, extraCounts = null, classic = null;
            Word.Range[,] main = null, reverse = null, extraMain = null, extraReverse = null;
            Word.Range references = doc.Paragraphs.Item(3).Range;
            var sections = new SectionsOfDocument { arrReferenceRanges = new[,] { { references.Start, references.End } } };

            Replacer(doc, 1).Fixes(null, ref main, ref reverse, ref extraMain, ref extraReverse, ref strings, ref counts, ref extraCounts, ref classic, sections, test, test.RegexPattern);

            Assert.Equal(new[,] { { "e mail", "e-mail", null } }, strings);
            Assert.Equal(new[,] { { 1, 2, 0 } }, counts);
            Assert.Equal(new[,] { { 1, 0 } }, extraCounts);
            Assert.Equal(new[] { "e mail" }, Texts(main, 0, 1));
            // In "An e-mail, an e mail and an e-mail." the hyphenated forms start at 3 and 28;
            // "e-mails" in paragraph 2 is not counted because only whole words match.
            Assert.Equal(new[] { 3, 28 }, new[] { reverse[0, 0].Start, reverse[0, 1].Start });
            Assert.Equal(new[] { "e-mail", "e-mail" }, Texts(reverse, 0, 2));
            Assert.True(extraMain[0, 0].Start > references.Start);
            Assert.Equal("e mail", extraMain[0, 0].Text);
            Assert.Null(classic);
        }

        [Fact]
        public void Fixes_GridThatDoesNotFitItsCheck_RaisesIsEnabledAndLogs()
        {
            Word.Document doc = Open("An e mail.");
            WordDocumentReplacer fix = Replacer(doc, 1);
            // A single-column grid where the check's rows carry three columns, as the previous
            // test's results show, so Fixes cannot place it.
            string[,] strings = { { "e mail" } };
            int[,] counts = { { 1, 1, 0 } }, extraCounts = null, classic = null;
            Word.Range[,] main = null, reverse = null, extraMain = null, extraReverse = null;

            fix.Fixes(null, ref main, ref reverse, ref extraMain, ref extraReverse, ref strings, ref counts, ref extraCounts, ref classic, null, new Test(1, 1, "An e mail."), string.Empty);

            Assert.True(fix.hitError);
            Assert.Contains("Fixes could not place the results of check 1", fix.logger.ToString());
            Assert.Null(main);
        }
    }
}
