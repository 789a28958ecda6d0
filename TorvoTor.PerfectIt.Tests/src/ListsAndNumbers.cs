namespace TorvoTor.PerfectIt.Tests
{
    public static class ListsAndNumbers
    {
        /// <summary>
        /// List codes start at 2, and 3 covers any numbering that is not recognised as outline
        /// numbering.
        /// </summary>
        public const int bytOutlineNumbering = 2;
        public const int bytUnknownNumbering = 3; // At least one kind of numbering
        public const int bytBullets = 4;
    }
}
