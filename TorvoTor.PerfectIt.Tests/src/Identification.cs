/*
 * Paragraph-content codes: 0 marks a blank line and 5 marks bullets or numbering.
 */
namespace TorvoTor.PerfectIt.Tests
{
    public static class Identification
    {
        // PARAGRAPH CONTENTS
        public const int lngBlankLine = 0;
        public const int lngBulletsOrNumbering = 5;
    }
}
