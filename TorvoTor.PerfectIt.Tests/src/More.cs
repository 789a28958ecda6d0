/*
 * String constants only, grouped in nested static classes by the kind of list heading they name,
 * plus one line-break constant. Every value is upper case, so a case-sensitive comparison matches
 * them only against upper-cased text.
 */
namespace TorvoTor.PerfectIt.Tests
{
    /// <summary>
    /// Upper-case heading words that CheckKeyWords recognises.
    /// </summary>
    public static class More
    {
        public static class WORDOPTION_GLOSSARY
        {
            public const string TERM = "TERM";
            public const string TERMS = "TERMS";
            public const string ENTRY = "ENTRY";
            public const string ENTRIES = "ENTRIES";
            public const string ABREVIATION = "ABREVIATION";
            public const string ABREVIATIONS = "ABREVIATIONS";
            public const string ACRONYM = "ACRONYM";
            public const string ACRONYMS = "ACRONYMS";
            public const string UPPERCASED_ACRONYM = "ACRONYMES";
            public const string GLOSSARY = "GLOSSARY";
            public const string ABBREVIATIONS = "ABBREVIATIONS";
        }

        public static class WORDOPTION_REFERENCES
        {
            public const string REFERENCELIST = "REFERENCES";
        }

        /// <summary>
        /// Short forms used as headings. ABBREVIATIONLIST holds the singular full word, while the
        /// plural ABBREVIATIONS is under WORDOPTION_GLOSSARY.
        /// </summary>
        public static class WORDOPTION_ABBREVIATIONS
        {
            public const string ABBREVIATIONLIST = "ABBREVIATION";
            public const string ABBREVIATIONLISTS = "ABBREVS";
            public const string ABBRVLIST = "ABBRV";
            public const string ABBRVLISTS = "ABBRVS";
        }
    }

    public static class GlobalChanges
    {
        /// <summary>
        /// A carriage return plus line feed, fixed whatever Environment.NewLine is.
        /// </summary>
        public const string vbNL = "\r\n";
    }
}
