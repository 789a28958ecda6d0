using TorvoTor.PerfectIt.Tests;
using Xunit;

namespace UnitTests.Engine
{
    // Rules of Abbreviations.SetAcroLocations and AcronymSentenceReturnMatches that StartTestTests
    // does not reach. The hidden strings give AcronymsSentenceMethod no acronym to find, so the
    // tests hand over the definitions grid as StartTest does when it reuses an earlier one.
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
        public void BracketWithoutTheDefinition_CountsAsUndefined()
        {
            var abb = WithDefinitions("The BBC (in London) began. The BBC grew. The " + Def + " moved.", Def);

            Assert.Single(abb.sentences);
            Assert.Equal("", Run(abb, 18, out var rows, out var counts));
            Assert.Equal(0, rows.GetLength(0));
        }
    }
}
