/*
 * Defines two separate groups of numeric codes. The first group, 1 to 4, gives the kind of
 * compound: compass, compound word, number or fraction. The second group, 1 to 15, gives the
 * prefix, from anti through mid. The groups reuse the same values, so lngCompass and lngAnti are
 * both 1. A value only has meaning together with the group it was taken from.
 */
namespace TorvoTor.PerfectIt.Tests
{
    public static class Compounds
    {
        public const int lngCompass = 1;
        public const int lngCompoundWord = 2;
        public const int lngNumber = 3;
        public const int lngFraction = 4;
        public const int lngAnti = 1;
        public const int lngIntra = 2;
        public const int lngInter = 3;
        public const int lngSemi = 4;
        public const int lngSub = 5;
        public const int lngHyper = 6;
        public const int lngNon = 7;
        public const int lngSupra = 8;
        public const int lngHypo = 9;
        public const int lngPre = 10;
        public const int lngTrans = 11;
        public const int lngInfra = 12;
        public const int lngPseudo = 13;
        public const int lngMulti = 14;
        public const int lngMid = 15;
    }
}
