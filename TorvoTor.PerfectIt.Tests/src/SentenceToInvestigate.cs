namespace TorvoTor.PerfectIt.Tests
{
    /// <summary>
    /// Data for one sentence containing parentheses, kept so it can be checked later as a possible
    /// abbreviation or definition, together with how many characters to check on each side of the
    /// term.
    /// </summary>
    public class SentenceToInvestigate
    {
        /// <summary>
        /// If this sentence is detected to be an abbreviated term with the parenthesis
        /// </summary>
        public bool Abbreviation;
        /// <summary>
        /// Whether this sentence is detected to be a definition i.e. a colon is detected
        /// </summary>
        public bool Definition;
        /// <summary>
        /// Where the sentence is within the document overall
        /// </summary>
        public int LocationInDocument;
        /// <summary>
        /// The sentence concerned with parenthesis still to be investigated
        /// </summary>
        public string Sentence;
        /// <summary>
        /// The number associated with the abbreviated term
        /// </summary>
        public int AbbrevNumber;
        /// <summary>
        /// Details about how many characters before the term to check
        /// </summary>
        public int CheckNoCharacterBefore;
        /// <summary>
        /// Details about how many characters after the term to check
        /// </summary>
        public int CheckNoCharacterAfter;
    }
}
