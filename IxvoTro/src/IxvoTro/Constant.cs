// Characters and message parts the space-removal passes (PerfectItTaskPane.Spaces.cs) build their
// search patterns and count messages from.
namespace IxvoTro
{
    public static class Constant
    {
        public const string cstrSpace = " ";
        public const string cstrComma = ",";
        public const string cstrFullStop = ".";
        /// <summary>The same mark as cstrFullStop; the passes swap it with cstrComma as the list separator.</summary>
        public const string cstrPeriod = ".";
        public const string cstrTab = "\t";
        /// <summary>The ideographic full stop of the "Eastern" patterns.</summary>
        public const string cstrCircle = "\u3002";

        // "Removed 3 matches with two spaces between characters." / "... with one space after a full stop."
        public const string cstrRemoved = "Removed ";
        public const string cstrFrench = " ";
        public const string cstrFeminin = "match";
        /// <summary>Plural ending, added for every count but 1.</summary>
        public const string cstrEs = "es";
        public const string cstrWith = " with ";
        public const string cstrTwoSpaces = "two spaces";
        public const string cstrBetweenCharacters = "between characters.";
        public const string cstrOneSpace = "one space";
        public const string cstrAfterFullStop = " after a full stop.";
    }
}
