/*
 * Holds word lists used when testing capitalisation. The lists are single delimited strings rather
 * than arrays. Two lists hold the labels that can come before a number, one in upper case and one
 * in lower case. A third holds words that may be abbreviations, and a fourth holds words that a
 * spell checker is not expected to know.
 */
namespace TorvoTor.PerfectIt.Tests
{
    /// <summary>
    /// Every entry in the upper-case list sits between two pipes, so a whole entry can be found
    /// with a plain substring search: "|CASE|" occurs, while CASES sits inside "|CASES|" and is not
    /// matched by it. The lower-case list repeats the same words and adds recommendation(s),
    /// age(s), aged, number(s), x and yr. That list opens with a pipe but ends on yr with no
    /// closing one. The other two lists use semicolons on both ends instead. The abbreviation list
    /// gives dotted and undotted spellings as separate entries (e.g and eg, i.e and ie). It also
    /// lists ff after each digit 0 to 9.
    /// </summary>
    public static class CapTests
    {
        // STRINGS

        // Words that are followed by a numbers that need to be capitalised
        public const string WordsWithNumbersAfterCapTrue = "|TABLE|FIGURE|BOX|GRAPHIC|ANNEX|SECTION|OBJECTIVE|OBJECTIVES|APPENDIX|CASE|CASE STUDY|DIAGRAM|CHART|STATUTE|ARTICLE|CODE|EQUATION|PARA|PARAGRAPH|PAGE|PP|MAP|LEVEL|STAGE|PHASE|TABLES|FIGURES|BOXES|GRAPHICS|ANNEXES|SECTIONS|APPENDICES|CASES|CASE STUDIES|DIAGRAMS|CHARTS|STATUTES|ARTICLES|CODES|EQUATIONS|PARAS|PARAGRAPHS|PAGES|MAPS|LEVELS|STAGES|PHASES|EXHIBITS|EXHIBIT|SCENARIO|SCENARIOS|YEARS|YEAR|BUSES|BUS|PARTS|PART|PRIORITY|INTERSTATES|INTERSTATE|ROUNDS|ROUND|QUESTIONS|QUESTION|EQUATIONS|EQUATION|PLANS|PLAN|STRANDS|STRAND|LISTS|LIST|EXAMPLES|EXAMPLE|POINTS|POINT|VERSIONS|VERSION|CHAPTERS|CHAPTER|GRADES|GRADE|LINES|LINE|ROUTES|ROUTE|ACT|SCHEDULE|ACTIONS|ACTION|TYPES|TYPE|MODELS|MODEL|RULES|RULE|JUNCTIONS|JUNCTION|BULLETS|BULLET|CATEGORIES|CATEGORY|CLASS|CLAUSES|CLAUSE|COMPONENT|CONCLUSION|DISTRICTS|DISTRICT|FOOTNOTES|FOOTNOTE|HEADINGS|HEADING|ITEMS|ITEM|LAYERS|LAYER|PROJECTS|PROJECT|PROPOSALS|PROPOSAL|REGULATIONS|REGULATION|SCREENS|SCREEN|STEPS|STEP|SUBPARAGRAPHS|SUBPARAGRAPH|WEEKS|WEEK|JANUARY|JAN|FEBRUARY|FEB|MARCH|MAR|APRIL|MAY|JUNE|JULY|AUGUST|AUG|SEPTEMBER|SEPT|OCTOBER|OCT|NOVEMBER|NOV|DECEMBER|DEC|ASSUMPTION|BASEL|BETA|COM|DATED|FORTIER|GROUP|NVQ|OBJ|ROW|COLUMN|WP|PACKAGE|PACKAGES|SG|SID|STAG|VOLUME|ISSUE|JAVA|TASK|SESSION|SERIES|PILLAR|QUESTIONNAIRE|PRINCIPLE|CONTROLLER|CRITERIA|CRITERION|FIELD|FIELDS|FRIDAY|FRI|MONDAY|MON|PATHS|SATURDAY|SAT|SESSIONS|SUNDAY|SUN|THURSDAY|THURS|THUR|TUESDAY|TUES|WEDNESDAY|WEDS|WED|TARGET|";

        // Words that are followed by a numbers that do not need to be capitalised
        public const string WordsWithNumbersAfterCapFalse = "|table|figure|box|graphic|annex|section|objective|objectives|appendix|case|case study|diagram|chart|statute|article|code|equation|para|paragraph|page|pp|map|level|stage|phase|tables|figures|boxes|graphics|annexes|sections|appendices|cases|case studies|diagrams|charts|statutes|articles|codes|equations|paras|paragraphs|pages|maps|levels|stages|phases|exhibits|exhibit|scenario|scenarios|years|year|buses|bus|parts|part|priority|interstates|interstate|rounds|round|questions|question|equations|equation|plans|plan|strands|strand|lists|list|examples|example|points|point|versions|version|chapters|chapter|grades|grade|lines|line|routes|route|act|schedule|actions|action|types|type|models|model|rules|rule|junctions|junction|bullets|bullet|categories|category|class|clauses|clause|component|conclusion|districts|district|footnotes|footnote|headings|heading|items|item|layers|layer|projects|project|proposals|proposal|regulations|regulation|screens|screen|steps|step|subparagraphs|subparagraph|weeks|week|january|jan|february|feb|march|mar|april|may|june|july|august|aug|september|sept|october|oct|november|nov|december|dec|assumption|basel|beta|com|dated|fortier|group|nvq|obj|row|column|wp|package|packages|sg|sid|stag|volume|issue|java|task|session|series|pillar|questionnaire|principle|controller|criteria|criterion|field|fields|friday|fri|monday|mon|paths|saturday|sat|sessions|sunday|sun|thursday|thurs|thur|tuesday|tues|wednesday|weds|wed|target|recommendation|recommendations|age|ages|aged|numbers|number|x|yr";

        // Words that can be abbreviation words
        public const string strAbbreviationWords = ";ltd;isc;niv;etc;e.g;eg;fax;i.e;ie;kg;lb;lbs;km;pm;inc;pp;ff;no;1ff;2ff;3ff;4ff;5ff;6ff;7ff;8ff;9ff;0ff;";

        // Words that wont be in the Spell Checcker dictionary
        public const string strWordsNotInChecker = ";humanities;";
    }
}
