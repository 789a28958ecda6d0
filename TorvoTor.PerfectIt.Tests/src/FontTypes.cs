/*
 * Font-format codes 1 to 8. They cover no fonts, all fonts, each pair of underline, all caps and
 * small caps, and each of those three on its own.
 */
namespace TorvoTor.PerfectIt.Tests
{
    public static class FontTypes
    {
        public const int lngNoFonts = 1;
        public const int lngAllFonts = 2;
        public const int lngUnderLineAndAllCaps = 3;
        public const int lngUnderLineAndSmallCaps = 4;
        public const int lngAllCapsAndSmallCaps = 5;
        public const int lngUnderLine = 6;
        public const int lngAllCaps = 7;
        public const int lngSmallCaps = 8;
    }
}
