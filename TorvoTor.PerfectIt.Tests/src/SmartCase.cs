/*
 * Word lists for smart (title-style) case. There are regex alternations of minor words in lower
 * and in capitalised form, and each has a "CaseTestingOnly" copy that adds from/From and
 * into/Into. There are also semicolon lists of names that double as ordinary words and of phrases
 * that belong to names. Further lists hold abbreviations that stay lower case and minor words
 * exempt from hyphenation.
 */
namespace TorvoTor.PerfectIt.Tests
{
    public static class SmartCase
    {
        /// <summary>
        /// Each word is wrapped in \b word boundaries, so "a" does not match inside "cat". Each
        /// alternation begins with | and has none at the end, so it can be appended to another
        /// alternation. Used alone, the leading | adds an empty alternative that matches at every
        /// position.
        /// </summary>
        public const string smartLowerList = "|\\band\\b|\\ban\\b|\\bon\\b|\\bis\\b|\\bwas\\b|\\bare\\b|\\bam\\b|\\bwere\\b|\\bthe\\b|\\ba\\b|\\bor\\b|\\bnot\\b|\\bfor\\b|\\bbut\\b|\\bso\\b|\\byet\\b|\\bto\\b|\\bof\\b|\\bby\\b|\\bat\\b|\\bbut\\b|\\bin\\b|\\bwith\\b|\\bhas\\b|\\bde\\b|\\bvon\\b|\\bis\\b|\\bam\\b|\\bare\\b|\\band/or\\b|\\bvs\\b";
        public const string smartLowerListCaseTestingOnly = "|\\band\\b|\\ban\\b|\\bon\\b|\\bis\\b|\\bwas\\b|\\bare\\b|\\bam\\b|\\bwere\\b|\\bthe\\b|\\ba\\b|\\bor\\b|\\bnot\\b|\\bfor\\b|\\bbut\\b|\\bso\\b|\\byet\\b|\\bto\\b|\\bof\\b|\\bby\\b|\\bat\\b|\\bbut\\b|\\bin\\b|\\bwith\\b|\\bhas\\b|\\bde\\b|\\bvon\\b|\\bis\\b|\\bam\\b|\\bare\\b|\\band/or\\b|\\bvs\\b|\\bfrom\\b|\\binto\\b";

        /// <summary>
        /// These are names that are also common words, places or titles, such as May, Turkey or Dr.
        /// The string ends with a semicolon but does not start with one.
        /// </summary>
        public const string NamesThatAreNames = @"Amber;August;Baker;Bell;Bill;Brazil;Brown;Carol;Chambers;China;Chip;Clapper;Cook;Cooke;Cooper;Cross;Curie;Dean;Dick;Dickens;Don;Downing;Dr;Fang;Fife;Foster;Fox;Gale;Gamble;Garland;Glen;Glenn;Graham;Hall;Hardy;Hart;Haven;Hill;Jack;John;Josh;Ken;Khan;Knight;Lee;Lewis;March;Mark;Marsh;Martin;Mason;Matt;May;Mayo;Midlands;Miller;Mills;Mike;Molly;Morris;Ms;Nick;Oxford;Parker;Pat;Penny;Peter;Peters;Potter;Prentice;Randy;Ray;Reed;Rob;Robin;Roger;Rosy;San;Shephard;Smith;Steve;Stein;Sue;Summers;Sunny;Surrey;Terry;Turkey;Wells;Welsh;White;Wicks;Yaffe;Yang;";
        /// <summary>
        /// Some entries keep a lower-case minor word inside a name, such as "Department of" and
        /// "University of". Such phrases can stay capitalised even where of or for would otherwise
        /// be lowered.
        /// </summary>
        public const string NamesThatCanBeWords = @";Northern Ireland;Department of;University of;Faculty of;Department for;Audit Commission;Steer Davies Gleave;East Midlands;West Midlands;Borough of;Advice Bureau;North-East;North-West;South-East;South-West;North;South;East;West;Commission;Federal;Express;District;County;Bridge;River;Park;Road;Avenue;Street;Boulevard;New Zealand;New England;New Haven;United Kingdom;United States;The Economist;The Times;The Netherlands;New Scientist;Tower Hamlets;The Observer;The Guardian;Russian Federation;Great Britain;New York;South Africa;Association for;Association of;Society for;Kings Lynn;Professor of;Los Angeles;Alameda;England;South Carolina;North Carolina;South Dakota;North Dakota;";

        /// <summary>
        /// This is the capitalised twin of smartLowerList in the same \b form. vs stays lower case
        /// in both lists.
        /// </summary>
        public const string SmartUpperList = "|\\bAnd\\b|\\bAn\\b|\\bOn\\b|\\bIs\\b|\\bWas\\b|\\bAre\\b|\\bAm\\b|\\bWere\\b|\\bThe\\b|\\bA\\b|\\bOr\\b|\\bNot\\b|\\bFor\\b|\\bBut\\b|\\bSo\\b|\\bYet\\b|\\bTo\\b|\\bOf\\b|\\bBy\\b|\\bAt\\b|\\bBut\\b|\\bIn\\b|\\bWith\\b|\\bHas\\b|\\bDe\\b|\\bBon\\b|\\bIs\\b|\\bAm\\b|\\bAre\\b|\\bAnd/Or\\b|\\bvs\\b";
        public const string SmartUpperListCaseTestingOnly = "|\\bAnd\\b|\\bAn\\b|\\bOn\\b|\\bIs\\b|\\bWas\\b|\\bAre\\b|\\bAm\\b|\\bWere\\b|\\bThe\\b|\\bA\\b|\\bOr\\b|\\bNot\\b|\\bFor\\b|\\bBut\\b|\\bSo\\b|\\bYet\\b|\\bTo\\b|\\bOf\\b|\\bBy\\b|\\bAt\\b|\\bBut\\b|\\bIn\\b|\\bWith\\b|\\bHas\\b|\\bDe\\b|\\bBon\\b|\\bIs\\b|\\bAm\\b|\\bAre\\b|\\bAnd/Or\\b|\\bvs\\b|\\bFrom\\b|\\bInto\\b";

        /// <summary>
        /// Each abbreviation appears in every dotted and undotted spelling as a separate entry:
        /// e.g., eg, eg. and e.g.
        /// </summary>
        public const string WordsWeDontCapitalise = ";i.e.;ie;i.e;ie.;etc;etc.;e.g.;eg;eg.;e.g;aka;a.k.a.;";

        /// <summary>
        /// This list holds the minor words of smartLowerList as plain text without \b, plus from,
        /// into, between and alt.
        /// </summary>
        public const string NonHyphenatedWords = @";and;an;on;is;was;are;am;were;the;a;or;not;for;but;so;yet;to;of;by;at;but;in;with;has;de;von;is;am;are;and/or;vs;from;into;between;alt;";
    }
}
