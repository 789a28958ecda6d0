/*
 * Delimited phrase lists. The first holds letter sign-offs. The others hold upper-case words that
 * mark a figure, a table, a title, a key or note line, or an annex.
 */
namespace TorvoTor.PerfectIt.Tests
{
    public static class Phrases
    {
        /// <summary>
        /// The entries are joined by ",," so that every phrase has its own pair of commas around
        /// it, for example ",Sincerely,". The other lists use single semicolons on both ends. The
        /// title and key lists spell each word with and without a trailing colon, such as NOTE and
        /// NOTE:.
        /// </summary>
        public const string strSignOffs = ",All the best,,Yours sincerely,,Yours faithfully,,Kind regards,,With kind regards,,Warmest regards,,Sincerely,,Faithfully,,";
        public const string strWordsForFigure = ";FIGURE;CHART;DIAGRAM;MAP;BOX;";
        public const string strWordsForTable = ";TABLE;";
        public const string strTitleWords = ";SECTION;ABSTRACT;INTRODUCTION;PRESENT;ABSENT;NOTE;TITLE;SECTION:;ABSTRACT:;INTRODUCTION:;PRESENT:;ABSENT:;NOTE:;TITLE:;";
        public const string strWordsForKey = ";*;**;***;SOURCE;SOURCE:;NOTE;NOTE:;-;KEY;KEY:;N/A;NB;N.B;NB:;N.B.;N.B:;OF;AND;";
        public const string strAnnexWords = ";APPENDIX;ANNEX;";

    }
}
