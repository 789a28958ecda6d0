using TorvoTor.PerfectIt.Tests;
using Xunit;

namespace UnitTests.Engine
{
    // Checks 11, 12, 14 and 18 of Abbreviations, called as Test.StartTest calls them. The hidden
    // strings give GetInitialList and AcronymsSentenceMethod no acronym to find, so most tests hand
    // over the definitions grid as StartTest does when it reuses an earlier one.
    public class AbbreviationChecksTests
    {
        private const string Sep = "1376140962"; // the stand-in's acronym-list separator
        private const string Def = "British Broadcasting Corporation";

        private static Abbreviations WithDefinitions(string text, string definition)
        {
            var abb = new Abbreviations(text) { docTextForRegex = text, oStyle = new StyleResults() };
            abb.ListOfAllAcronyms = Sep + "BBC" + Sep;
            abb.arrAcronymMatches = new string[1, 18];
            abb.arrAcronymMatches[0, 1] = "BBC";
            abb.arrAcronymMatches[0, 2] = definition;
            abb.SetAcroLocations();
            return abb;
        }

        private static string Run(Abbreviations abb, int check, out string[,] rows, out int[,] counts)
        {
            rows = null;
            counts = null;
            return abb.AcronymSentenceReturnMatches(ref rows, ref counts, check, false);
        }

        [Fact]
        public void FullChain_HiddenPatternsFindNoAcronym_SoNothingIsLocatedOrReported()
        {
            string text = "The " + Def + " (BBC) began in 1922.\rLater the " + Def + " moved.";
            var abb = new Abbreviations(text) { docTextForRegex = text, oStyle = new StyleResults() };
            string[,] rows = null;
            int[,] counts = null;
            abb.GetInitialList(ref rows, ref counts, 11);
            abb.AcronymsSentenceMethod();
            abb.SetAcroLocations();

            Assert.Empty(abb.sentences);
            Assert.Equal("", Run(abb, 11, out rows, out counts));
            Assert.Equal(0, counts.GetLength(0));
        }

        [Fact]
        public void SetAcroLocations_KeepsBracketedAndColonUsesWithTheirSentence()
        {
            string text = "The BBC met us. Then the U.S. Office of the " + Def + " (BBC) spoke.\rBBC: " + Def + "\rNo more.";
            var abb = WithDefinitions(text, Def);

            Assert.Equal(2, abb.sentences.Length);
            SentenceToInvestigate bracketed = abb.sentences[0], colon = abb.sentences[1];
            Assert.Equal("Then the U.S. Office of the " + Def + " (BBC) spoke.", bracketed.Sentence);
            Assert.Equal(text.IndexOf("Then"), bracketed.LocationInDocument);
            Assert.Equal(bracketed.Sentence.IndexOf("BBC"), bracketed.CheckNoCharacterBefore);
            Assert.Equal(8, bracketed.CheckNoCharacterAfter);
            Assert.True(bracketed.Abbreviation && !bracketed.Definition);
            Assert.Equal("BBC: " + Def, colon.Sentence);
            Assert.True(colon.Definition && !colon.Abbreviation);
            Assert.Equal(0, colon.AbbrevNumber);
        }

        [Fact]
        public void Check11_FullFormUsedAfterTheDefinitionAndAbbreviationNeverUsed()
        {
            var abb = WithDefinitions("The " + Def + " (BBC) began in 1922. Later the ABBC and the british broadcasting corporation moved.", Def);

            string pattern = Run(abb, 11, out var rows, out var counts);

            Assert.Equal(new[] { Def, Def + " (BBC)", "BBC", Def, "british broadcasting corporation" },
                new[] { rows[0, 0], rows[0, 1], rows[0, 2], rows[0, 3], rows[0, 4] });
            Assert.Equal(new[] { 1, 1 }, new[] { counts[0, 0], counts[0, 1] });
            Assert.Equal("1376139890BBC1376139890" + Def, pattern);
            Assert.Equal(0, Run(abb, 18, out rows, out counts).Length);
        }

        [Fact]
        public void Check18_FullFormRepeatedWhileTheAbbreviationIsInUse()
        {
            var abb = WithDefinitions("The " + Def + " (BBC) began. The BBC grew. The " + Def + "s merged.", Def);

            Run(abb, 18, out var rows, out var counts);

            Assert.Equal(new[] { Def + " (BBC)", Def, "BBC", Def }, new[] { rows[0, 0], rows[0, 1], rows[0, 2], rows[0, 3] });
            Assert.Equal(new[] { 2, 1 }, new[] { counts[0, 0], counts[0, 1] });
            Run(abb, 11, out rows, out counts);
            Assert.Equal(0, counts.GetLength(0));
        }

        [Fact]
        public void Check12_UsedBeforeItsDefinition()
        {
            var abb = WithDefinitions("The BBC began in 1922. The BBC grew. Then the " + Def + " (BBC) moved.", Def);

            Run(abb, 12, out var rows, out var counts);

            Assert.Equal(new[] { "BBC", Def + " (BBC)", Def, "BBC", Def }, new[] { rows[0, 0], rows[0, 1], rows[0, 2], rows[0, 3], rows[0, 4] });
            Assert.Equal(new[] { 3, 0 }, new[] { counts[0, 0], counts[0, 1] });
        }

        [Fact]
        public void Check14_DefinedTwice_FirstDefinitionIsItemZero()
        {
            var abb = WithDefinitions("The BBC (" + Def + ") began.\rIn 1927 the " + Def + " (BBC) grew.", Def);

            Run(abb, 14, out var rows, out var counts);

            Assert.Equal(new[] { "BBC (" + Def + ")", "BBC", Def }, new[] { rows[0, 0], rows[0, 1], rows[0, 2] });
            Assert.Equal(new[] { 2, 0 }, new[] { counts[0, 0], counts[0, 1] });
            Run(abb, 12, out rows, out counts);
            Assert.Equal(0, counts.GetLength(0));
        }

        [Fact]
        public void BracketWithoutTheDefinition_CountsAsUndefined()
        {
            var abb = WithDefinitions("The BBC (in London) began. The BBC grew. The " + Def + " moved.", Def);

            Assert.Single(abb.sentences);
            Assert.Equal("", Run(abb, 18, out var rows, out var counts));
            Assert.Equal(0, rows.GetLength(0));
        }
    }
}
