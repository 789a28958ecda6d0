/*
 * Runs one numbered document check chosen by TestNumber and supplies that number's titles,
 * descriptions, tips and feature flags from resource strings. StartTest hands the document text to
 * the checker class for that number and wires each checker's progress to UpdateForm through
 * updateProgressBar. It stores the returned pattern and result grids in RegexPattern,
 * arrResultsString and arrResultsCount. Several fields act as caches between runs: the acronym
 * list, acronym definitions, sentence locations, hyphen pairs and capitalised phrases, with
 * arrTestsPassed and appType deciding when a run reuses them instead of recomputing. A caller sets
 * the input fields, calls StartTest, then calls PresentResults to format what it left;
 * UpdateProgress and LogSummary compute a bar position and a summary across all tests.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using BitFactory.Logging;

namespace TorvoTor.PerfectIt.Tests
{
    /// <summary>
    /// Holds one check's number, input text, shared caches and result grids. Every lookup method
    /// switches on TestNumber, so changing TestNumber after construction changes every string and
    /// flag the instance returns, as well as which branch StartTest runs.
    /// </summary>
    public class Test
    {
        /// <summary>
        /// Read by StartTest and PresentResults. Consistency makes test 2 reuse the stored hyphen
        /// pairs. Abbreviations makes the abbreviation tests reuse sentences once any run has set
        /// them. Nothing applies the rules based on arrTestsPassed and limits which empty results
        /// PresentResults still displays.
        /// </summary>
        public enum AppTestType : int
        {
            Nothing = 0,
            Consistency = 1,
            Abbreviations = 2
        }
        /// <summary>
        /// TestBespoke recognises only the three members numbered 0 to 2. The members after them
        /// are numbered implicitly from 3 to 10 in order, and any of those makes TestBespoke return
        /// false.
        /// </summary>
        public enum EditorMode : int
        {
            styleFindReplace = 0,
            styleExcludeWords = 1,
            styleListsNumbersCompounds = 2,
            Filters, TestList, TestView, edManagerImport, edManagerReset, edManagerExport, rcl, lcr,
            // The pane asks in this mode whether a check takes exclusion words: its item that adds
            // the found forms to the style sheet adds them as exclusions (OnAddStyleItemClick).
            replace = styleExcludeWords
        }
        /// <summary>
        /// The signature matches the private updateProgressBar, so that method can forward each
        /// checker's progress to subscribers. All four values default to 0, and this class passes
        /// them on without reading them.
        /// </summary>
        public delegate void UpdateFormHandler(int count = 0, int topValue= 0, int proportionOfBar = 0, int countDirect = 0); // for progress bar
        /// <summary>
        /// StartTest checks this for emptiness: when it is null or empty, no check runs and the
        /// results come back as empty grids. The abbreviation, heading-case, list, table, graphics
        /// and numbering checkers are built on this field rather than on docTextForRegex.
        /// </summary>
        public string text = ""; // document text unmanipulated
        /// <summary>
        /// Left empty by the constructor. StartTest copies text into it when it is still empty, so
        /// a caller wanting a separate plain-text form must set it before StartTest. The
        /// hyphenation, spelling, numbers, contractions, compounds, Capitals and heading-caps
        /// checkers are built on this field.
        /// </summary>
        public string docTextForRegex = ""; // document text in plain text for Regex and Aspose
        /// <summary>
        /// Selects the branch in StartTest and in every lookup method. Numbers with no case there,
        /// such as 13, 15, 17, 28 or 31, run no check in StartTest and give empty strings from the
        /// text lookups.
        /// </summary>
        public int TestNumber = 0; // this is the test that we need to run
        
        /// <summary>
        /// Passed unchanged to AcronymSentenceReturnMatches for tests 11, 12, 14 and 18; nothing
        /// else here reads it.
        /// </summary>
        public bool inAspose = false;
        /// <summary>
        /// Handed to most checkers as their oStyle or Results before they run. Test 2 also reads
        /// BespokeExists from it in the Nothing mode once test 1 has passed, so it must be set
        /// before that path is reached.
        /// </summary>
        public StyleResults oStyle; // object containing all input from Word and external text file
        /// <summary>
        /// Cache of sentence locations shared by abbreviation runs. StartTest copies the checker's
        /// sentences back after tests 11, 12, 14 and 18, and hands them in instead of recomputing
        /// when the arrTestsPassed rules or appType allow it.
        /// </summary>
        public SentenceToInvestigate[] sentences; // abbreviations only - contains arrays of the sentences of definitions in the doc
        /// <summary>
        /// Starts as an empty array. Each run of test 1 or 2 stores the checker's pairs here, and
        /// test 2 may take them instead of rebuilding them, so an earlier test 1 run on the same
        /// instance supplies them.
        /// </summary>
        public string[,] arrHyphenMatches = new string[,] { }; // pair unhyphenated against hyphenated words
        /// <summary>
        /// Filled only by test 16 in the Abbreviations mode. The two table fields then refer to the
        /// same grid objects that StartTest also stores as the results.
        /// </summary>
        public string[,] arrStringResultsForTable = new string[0, 0]; // pair matches and text
        public int[,] arrCountResultsForTable = new int[0, 0]; // pair matches and counts
        public string[,] arrMainFixWords = new string[0, 0]; // just a grid of the pairs of matches that we might fix if triggered
        public string[,] arrCommentText = new string[0, 0]; // second grid of the comment that we would attach to any fix
        /// <summary>
        /// The abbreviation checker for tests 11, 12, 14, 16, 18 and 34 receives this logger and
        /// hands its own logger back afterwards. StartTest's catch writes here with Info severity.
        /// </summary>
        public MemoryLogger logger = new MemoryLogger();
        /// <summary>
        /// Set true by StartTest's catch. For the abbreviation group other than test 19, it is
        /// overwritten with the checker's own flag, which StartTest first sets to false on that
        /// checker.
        /// </summary>
        public bool blnHitError = false;
        /// <summary>
        /// Indexed by test number. StartTest reads entries 1, 11, 12, 15 and 16 to decide whether
        /// earlier results can be reused, so it must be allocated before test 2 or tests 11 to 18
        /// run in the Nothing mode.
        /// </summary>
        public bool[] arrTestsPassed; // all tests that have already been run
        /// <summary>
        /// Read only in PresentResults: when true, a type-1 run with neither a pattern nor counts
        /// is displayed whatever its test number.
        /// </summary>
        public bool logOfFix = false; // whether it would populate the log
        public string[,] arrMainListBoxCurrentText;
        public string[,] arrReverseListBoxCurrentText;
        /// <summary>
        /// StartTest treats 2 as a study run, in which stored hyphen pairs and sentence locations
        /// are reused. It treats 3 as a separate mode only for test 5. PresentResults takes its own
        /// parameter of the same name instead of this field.
        /// </summary>
        public int intTypeOfTest = 1; // for instance not track changes, and which section of the software we are in using enums below
        public AppTestType appType = AppTestType.Nothing; // whether we have just run track changes and should present that or it's been run now
        /// <summary>
        /// Read only by TestBespoke here, which returns true only for the first three modes.
        /// </summary>
        public EditorMode editMode = EditorMode.styleFindReplace;
        public Fix oFix; // this object is our fix
        /// <summary>
        /// Raised only through updateProgressBar; with no subscriber, progress from the checkers is
        /// dropped.
        /// </summary>
        public event UpdateFormHandler UpdateForm; // pipes into a method to update the progress bar
        /// <summary>
        /// StartTest treats this like intTypeOfTest 2 in its reuse rules. In PresentResults it
        /// makes an empty type-1 result always display.
        /// </summary>
        public bool cycleAllTests = false; // if we are studying a particular test or cycling all of them
        /// <summary>
        /// Holds the pattern from the last checker call in the StartTest branch, because later
        /// calls in a branch overwrite earlier ones. PresentResults treats an empty value as having
        /// no pattern and then looks at the count grid.
        /// </summary>
        public string RegexPattern; // the pattern around which our usual Regex queries pivot
        /// <summary>
        /// Cache shared by the abbreviation and capitals tests. An empty value makes StartTest run
        /// the abbreviation GetInitialList scan to fill it, and a non-empty value is handed to the
        /// checker instead, so clearing it forces a rescan.
        /// </summary>
        public string ListOfAllAcronyms = "";
        /// <summary>
        /// Starts as a 1-by-1 grid, and StartTest treats its Length of 1, like null, as not yet
        /// computed. Any larger grid is handed to the checker unchanged. For example, the initial
        /// 1x1 grid triggers AcronymsSentenceMethod, while a 4x2 grid (Length 8) is reused.
        /// </summary>
        public string[,] arrAcronymDefinitions = new string[1, 1];
        /// <summary>
        /// Rebuilt from the abbreviation checker's definitions by test 19, and by tests 20 and 26
        /// when no capitalised phrases are cached yet.
        /// </summary>
        public string strDefinedPhrases = "";
        /// <summary>
        /// Cache of capitalised phrases. Test 19 always refreshes it, tests 20, 23, 24 and 26 fill
        /// it only when it is empty, and tests 21 and 22 only read it.
        /// </summary>
        public string strPhrasesInCaps = "";
        /// <summary>
        /// Starts null, which string concatenation treats as empty. StartTest's catch appends to
        /// it, and test 1 and 2 pass it by ref so the hyphenation checker may replace it.
        /// </summary>
        public string ErrorLog;

        /// <summary>
        /// Set at the end of every StartTest call, even when the text is empty or an exception was
        /// caught. A 2x2 count grid with zero in both rows of its first column is replaced by empty
        /// 0x0 grids.
        /// </summary>
        public string[,] arrResultsString = new string[0, 0];
        public int[,] arrResultsCount = new int[0, 0];
        /// <summary>
        /// Null by default. Test 10 uses it only when it is set, but tests 19 to 26 pass it through
        /// TransformToLocal, which needs a non-null array.
        /// </summary>
        public int[] arrExpectedParagraphs = null;
        /// <summary>
        /// The paragraph, table and graphics arrays from here down are only passed through to
        /// checkers in StartTest. Each is read only by the test numbers whose calls name it, so
        /// each must be filled before those tests run.
        /// </summary>
        public string[] arrStrFirstWordsSplit;
        public string[] arrStrUcaseFirstWordsSplit;
        public string[] arrParagraphStrings;
        public string[] arrStringFontName;
        public int[,] arrTableNoAndHeading;
        public bool[] arrOutsideBorder;
        public int[] arrLngParaStop;
        public int[] arrLngParaTableCell;
        public bool[] arrBlnBoldBullet;
        public int[] arrParaPunctuationCode;
        public int[] arrLngTypeOfCharacter;
        public int[] arrIntRangeCountWords;
        public bool[] arrBlnNumeric;
        public int[] arrColumnNumber;
        public int[] arrRowNumber;
        public int[] arrPlaceInTable;
        public int intNumberOfTablesInDoc;
        public bool[] arrBlnColouredCell;
        public bool[] arrBorderColour;
        public int[] arrLngInABorder;
        public int[] arrLngRangeEnd;
        public int[] arrTrackGraphics;
        public int[] arrAsposeFigures;

        /// <summary>
        /// Stores only the three inputs, so every other field keeps its initialiser. Caches such as
        /// ListOfAllAcronyms, arrAcronymDefinitions and sentences therefore start empty and must be
        /// copied in by the caller to carry results over from another Test instance.
        /// </summary>
        public Test(int ChooseFunction, int iTypeOfTest, string strDocumentText)
        {
            text = strDocumentText; // we start and end with text
            TestNumber = ChooseFunction; // for instance .Dashes
            intTypeOfTest = iTypeOfTest; // for instance without comments
        }



        /// <summary>
        /// Returns false for tests 21 to 27, 29 and 30, and true for every other number, including
        /// numbers that no check uses.
        /// </summary>
        public bool testAvailableInStandard()
        {
            // where does a test not apply to Standard
            bool blnReturn = true;
            switch (TestNumber)
            {
                case 21: // CapitalsBilingual
                    blnReturn = false;
                    break;
                case 22: // CapitalsBilingual
                    blnReturn = false;
                    break;
                case 23: // CapitalsAcronyms
                    blnReturn = false;
                    break;
                case 24: // CapitalsAcronyms
                    blnReturn = false;
                    break;
                case 25: // Tables
                    blnReturn = false;
                    break;
                case 26: // AbbreviationsAllCaps
                    blnReturn = false;
                    break;
                case 27: // Graphics
                    blnReturn = false;
                    break;
                case 29: // Figures
                    blnReturn = false;
                    break;
                case 30: // GraphicsPositioning
                    blnReturn = false;
                    break;
            }
            return blnReturn;
        }
        /// <summary>
        /// The answer depends on both editMode and TestNumber. For example, test 1 is true in the
        /// first two modes but false in the lists mode, while test 21 is true only in the lists
        /// mode. Modes numbered 3 and above always give false.
        /// </summary>
        public bool TestBespoke()
        {
            bool blnReturn = false;
            if (editMode == EditorMode.styleExcludeWords)
            {
                switch (TestNumber)
                {
                    case 1: // dashes
                        blnReturn = true;
                        break;
                    case 2: // SpellingOld
                        blnReturn = true;
                        break;
                    case 4: // SpellingIntlVar
                        blnReturn = true;
                        break;
                    case 6: // ContractionsVar
                        blnReturn = true;
                        break;
                    case 8:
                        blnReturn = true;
                        break;
                    case 10: // AbbreviationsPeriodVar
                        blnReturn = true;
                        break;
                    case 16:
                        blnReturn = true;
                        break;
                    case 19:
                        blnReturn = true;
                        break;
                    // Tests 3, 5, 7 and 9 fall through to the initial false in the exclusion mode,
                    // just as unlisted numbers do.
                    case 3:
                        break;
                    case 5:
                        break;
                    case 7:
                        break;
                    case 9:
                        break;
                }
            }
            else if (editMode == EditorMode.styleFindReplace)
            {
                switch (TestNumber)
                {
                    case 1: // dashes
                        blnReturn = true;
                        break;
                    case 2: // SpellingOld
                        blnReturn = true;
                        break;
                    case 3: // SpellingVar
                        blnReturn = true;
                        break;
                    case 4: // SpellingIntlVar
                        blnReturn = true;
                        break;
                    case 7: // Contractions
                        blnReturn = true;
                        break;
                    case 10: // AbbreviationsPeriodVar
                        blnReturn = true;
                        break;
                    case 16:
                        blnReturn = true;
                        break;
                    case 19:
                        blnReturn = true;
                        break;
                    case 32 :
                        blnReturn = true;
                        break;
                }
            }
            else if (editMode == EditorMode.styleListsNumbersCompounds)
            {
                switch (TestNumber)
                {
                    case 3: // SpellingVar
                        blnReturn = true;
                        break;
                    case 4: // SpellingIntlVar
                        blnReturn = true;
                        break;
                    case 5:
                        blnReturn = true;
                        break;
                    case 9: // CompoundWords
                        blnReturn = true;
                        break;
                    case 16:
                        blnReturn = true;
                        break;
                    case 21: // CapitalsBilingual
                        blnReturn = true;
                        break;
                    case 22: // CapitalsBilingual
                        blnReturn = true;
                        break;
                    case 23: // CapitalsAcronyms
                        blnReturn = true;
                        break;
                    case 24: // CapitalsAcronyms
                        blnReturn = true;
                        break;
                }
            }
            return blnReturn;
        }
        /// <summary>
        /// True for the nineteen listed test numbers and false for all others, including 7, 11, 12,
        /// 16 and every number above 26.
        /// </summary>
        public bool ActivateFixAll()
        {
            bool blnReturn = false;
            switch (TestNumber)
            {
                case 1: // Dash
                    blnReturn = true;
                    break;
                case 2: // SpellingOld
                    blnReturn = true;
                    break;
                case 9: // Compounds
                    blnReturn = true;
                    break;
                case 3: // SpellingVar
                    blnReturn = true;
                    break;
                case 4: // SpellingIntlVar
                    blnReturn = true;
                    break;
                case 5: // NumbersInText
                    blnReturn = true;
                    break;
                case 6: // ContractionVar
                    blnReturn = true;
                    break;
                case 8: // Replacements
                    blnReturn = true;
                    break;
                case 10: // AbbreviationsPeriodVar
                    blnReturn = true;
                    break;
                case 14: // AbbreviationsLength
                    blnReturn = true;
                    break;
                case 18: // AbbreviationsRepeated
                    blnReturn = true;
                    break;
                case 19: // AbbreviationsNew
                    blnReturn = true;
                    break;
                case 20: // Capitals
                    blnReturn = true;
                    break;
                case 26: // AbbreviationsAllCaps
                    blnReturn = true;
                    break;
                case 21: // CapitalsBilingual
                    blnReturn = true;
                    break;
                case 22: // CapitalsBilingual
                    blnReturn = true;
                    break;
                case 23: // CapitalsAcronyms
                    blnReturn = true;
                    break;
                case 24: // CapitalsAcronyms
                    blnReturn = true;
                    break;
                case 25: // Tables
                    blnReturn = true;
                    break;
                default:
                    blnReturn = false;
                    break;
            }
            return blnReturn;
        }
        /// <summary>
        /// Tests 11 and 20 each resolve their own string; every other number, including unused
        /// ones, shares the default string.
        /// </summary>
        public string DescriptionForBonusLocations()
        {
            string strDescription = "";
            switch (TestNumber)
            { 
                case 11: // AbbreviationsUseable
                    strDescription = ResourceLoader.ResolveString(1376179246);
                    break;
                case 20: // Capitals
                    strDescription = ResourceLoader.ResolveString(1376179277);
                    break;
                default:
                    strDescription = ResourceLoader.ResolveString(1376179690);
                    break;
            }
            return strDescription;
        }
        /// <summary>
        /// Unmapped numbers such as 0, 13, 15, 17, 28 and 31 return an empty string. LogSummary
        /// calls this method for the name it prints on each row.
        /// </summary>
        public string TestName()
        {
            string StrTestTitle = "";
            switch (TestNumber)
            {
                case 1: // Dash
                    StrTestTitle = ResourceLoader.ResolveString(1376179495);
                    break;
                case 2: // SpellingOld
                    StrTestTitle = ResourceLoader.ResolveString(1376179512);
                    break;
                case 3: // SpellingVar
                    StrTestTitle = ResourceLoader.ResolveString(1376179487);
                    break;
                case 4: // SpellingIntlVar
                    StrTestTitle = ResourceLoader.ResolveString(1376179572);
                    break;
                case 5: // NumbersInText
                    StrTestTitle = ResourceLoader.ResolveString(1376179530);
                    break;
                case 8: // Replacements
                    StrTestTitle = ResourceLoader.ResolveString(1376178849);
                    break;
                case 6: // ContractionVar
                    StrTestTitle = ResourceLoader.ResolveString(1376178876);
                    break;
                case 7: // Contractions
                    StrTestTitle = ResourceLoader.ResolveString(1376178827);
                    break;
                case 9: // Compounds
                    StrTestTitle = ResourceLoader.ResolveString(1376178921);
                    break;
                case 10: // AbbreviationsPeriodVar
                    StrTestTitle = ResourceLoader.ResolveString(1376178882);
                    break;
                case 11: // AbbreviationsUseable
                    StrTestTitle = ResourceLoader.ResolveString(1376178723);
                    break;
                case 12: // AbbreviationsDefinedTwice
                    StrTestTitle = ResourceLoader.ResolveString(1376178700);
                    break;
                case 14: // AbbreviationsLength
                    StrTestTitle = ResourceLoader.ResolveString(1376178803);
                    break;
                case 16: // AbbreviationsUndefined
                    StrTestTitle = ResourceLoader.ResolveString(1376178769);
                    break;
                case 18: // AbbreviationsRepeated
                    StrTestTitle = ResourceLoader.ResolveString(1376179129);
                    break;
                case 19: // AbbreviationsNew
                    StrTestTitle = ResourceLoader.ResolveString(1376179098);
                    break;
                case 20: // Capitals
                    StrTestTitle = ResourceLoader.ResolveString(1376179184);
                    break;
                case 21: // CapitalsBilingual
                    StrTestTitle = ResourceLoader.ResolveString(1376179159);
                    break;
                case 22: // CapitalsBilingual
                    StrTestTitle = ResourceLoader.ResolveString(1376178988);
                    break;
                case 23: // CapitalsAcronyms
                    StrTestTitle = ResourceLoader.ResolveString(1376178951);
                    break;
                case 24: // CapitalsAcronyms
                    StrTestTitle = ResourceLoader.ResolveString(1376178961);
                    break;
                case 25: // Tables
                    StrTestTitle = ResourceLoader.ResolveString(1376179053);
                    break;
                case 26: // AbbreviationsAllCaps
                    StrTestTitle = ResourceLoader.ResolveString(1376179009);
                    break;
                case 27: // Graphics
                    StrTestTitle = ResourceLoader.ResolveString(1376178342); 
                    break;
                case 29: // Figures
                    StrTestTitle = ResourceLoader.ResolveString(1376178315); 
                    break;
                case 30: // GraphicsPositioning
                    StrTestTitle = ResourceLoader.ResolveString(1376178412);
                    break;
                case 32 : // HeadingCheck
                    StrTestTitle = ResourceLoader.ResolveString(1376178390);
                    break;
                case 33: // HyphenVar
                    StrTestTitle = ResourceLoader.ResolveString(1376178230);
                    break;
                case 34 :
                    StrTestTitle = ResourceLoader.ResolveString(1376178177);
                    break;
            }
            return StrTestTitle;
        }
        /// <summary>
        /// The flag picks between two resource tables. Tests 5, 9, 21 to 25, 27, 29 and 30 resolve
        /// the same id in both, so only the other tests change with it. Test 34 and unmapped
        /// numbers give an empty string either way.
        /// </summary>
        public string TestDescription(bool makeDescriptionSingular)
        {
            string strDescription = "";
            if (makeDescriptionSingular == false)
            {
                switch (TestNumber)
                {
                    case 1:
                        strDescription = ResourceLoader.ResolveString(1376178274);
                        break;
                    case 2:
                        strDescription = ResourceLoader.ResolveString(1376178596);
                        break;
                    case 4:
                        strDescription = ResourceLoader.ResolveString(1376178584);
                        break;
                    case 5:
                        strDescription = ResourceLoader.ResolveString(1376178653);
                        break;
                    case 8:
                        strDescription = ResourceLoader.ResolveString(1376178542);
                        break;
                    case 6:
                        strDescription = ResourceLoader.ResolveString(1376177804);
                        break;
                    case 7:
                        strDescription = ResourceLoader.ResolveString(1376177870);
                        break;
                    case 3:
                        strDescription = ResourceLoader.ResolveString(1376177691);
                        break;
                    case 9:
                        strDescription = ResourceLoader.ResolveString(1376177752);
                        break;
                    case 10:
                        strDescription = ResourceLoader.ResolveString(1376178079);
                        break;
                    case 11:
                        strDescription = ResourceLoader.ResolveString(1376178132);
                        break;
                    case 12:
                        strDescription = ResourceLoader.ResolveString(1376178045);
                        break;
                    case 14:
                        strDescription = ResourceLoader.ResolveString(1376177293);
                        break;
                    case 16:
                        strDescription = ResourceLoader.ResolveString(1376177362);
                        break;
                    case 18:
                        strDescription = ResourceLoader.ResolveString(1376177155);
                        break;
                    case 19:
                        strDescription = ResourceLoader.ResolveString(1376177235);
                        break;
                    case 20:
                        strDescription = ResourceLoader.ResolveString(1376177639);
                        break;
                    case 21:
                        strDescription = ResourceLoader.ResolveString(1376177457);
                        break;
                    case 22:
                        strDescription = ResourceLoader.ResolveString(1376177479);
                        break;
                    case 23:
                        strDescription = ResourceLoader.ResolveString(1376176772);
                        break;
                    case 24:
                        strDescription = ResourceLoader.ResolveString(1376176850);
                        break;
                    case 25:
                        strDescription = ResourceLoader.ResolveString(1376176667);
                        break;
                    case 26:
                        strDescription = ResourceLoader.ResolveString(1376177077);
                        break;
                    case 27:
                        strDescription = ResourceLoader.ResolveString(1376177093);
                        break;
                    case 29:
                        strDescription = ResourceLoader.ResolveString(1376176898);
                        break;
                    case 30:
                        strDescription = ResourceLoader.ResolveString(1376176963);
                        break;
                    case 32:
                        strDescription = ResourceLoader.ResolveString(1376176314);
                        break;
                    case 34:
                        strDescription = "";
                        break;
                    default:
                        strDescription = "";
                        break;
                }
            }
            else
            {
                switch (TestNumber)
                {
                    case 1:
                        strDescription = ResourceLoader.ResolveString(1376176335);
                        break;
                    case 2:
                        strDescription = ResourceLoader.ResolveString(1376176129);
                        break;
                    case 4:
                        strDescription = ResourceLoader.ResolveString(1376176197);
                        break;
                    case 5:
                        strDescription = ResourceLoader.ResolveString(1376178653);
                        break;
                    case 8:
                        strDescription = ResourceLoader.ResolveString(1376176568);
                        break;
                    case 6:
                        strDescription = ResourceLoader.ResolveString(1376176600);
                        break;
                    case 7:
                        strDescription = ResourceLoader.ResolveString(1376176415);
                        break;
                    case 3:
                        strDescription = ResourceLoader.ResolveString(1376175786);
                        break;
                    case 9:
                        strDescription = ResourceLoader.ResolveString(1376177752);
                        break;
                    case 10:
                        strDescription = ResourceLoader.ResolveString(1376175851);
                        break;
                    case 11:
                        strDescription = ResourceLoader.ResolveString(1376175651);
                        break;
                    case 12:
                        strDescription = ResourceLoader.ResolveString(1376175693);
                        break;
                    case 14:
                        strDescription = ResourceLoader.ResolveString(1376176017);
                        break;
                    case 16:
                        strDescription = ResourceLoader.ResolveString(1376176091);
                        break;
                    case 18:
                        strDescription = ResourceLoader.ResolveString(1376175885);
                        break;
                    case 19:
                        strDescription = ResourceLoader.ResolveString(1376175955);
                        break;
                    case 20:
                        strDescription = ResourceLoader.ResolveString(1376175334);
                        break;
                    case 21:
                        strDescription = ResourceLoader.ResolveString(1376177457);
                        break;
                    case 22:
                        strDescription = ResourceLoader.ResolveString(1376177479);
                        break;
                    case 23:
                        strDescription = ResourceLoader.ResolveString(1376176772);
                        break;
                    case 24:
                        strDescription = ResourceLoader.ResolveString(1376176850);
                        break;
                    case 25:
                        strDescription = ResourceLoader.ResolveString(1376176667);
                        break;
                    case 26:
                        strDescription = ResourceLoader.ResolveString(1376175155);
                        break;
                    case 27:
                        strDescription = ResourceLoader.ResolveString(1376177093);
                        break;
                    case 29:
                        strDescription = ResourceLoader.ResolveString(1376176898);
                        break;
                    case 30:
                        strDescription = ResourceLoader.ResolveString(1376176963);
                        break;
                    case 32:
                        strDescription = ResourceLoader.ResolveString(1376175170);
                        break;
                    case 34:
                        strDescription = "";
                        break;
                    default:
                        strDescription = "";
                        break;
                }
            }
            return strDescription;
        }
        /// <summary>
        /// Builds one entry per test slot and ignores TestNumber. The array has 34 slots, so index
        /// i holds test i; slot 0 and slots 28 and 31 have no case and stay null, and test 34 has
        /// no slot. Each filled slot is prefix, test text and suffix, with a second prefix and
        /// suffix pair used when blnCheckingVersion is true.
        /// </summary>
        public string[] TestDescriptionsForSelecter(bool blnCheckingVersion)
        {
            string[] arrStrDetail = new string[34];
            string strShort = ResourceLoader.ResolveString(1376175497);
            string strLong = ResourceLoader.ResolveString(1376140629);
            if (blnCheckingVersion == true)
            {
                strShort = ResourceLoader.ResolveString(1376175514);
                strLong = ResourceLoader.ResolveString(1376175594);
            }
            // The switch writes the slot equal to i, so each case runs exactly once across the
            // loop.
            for (int i = 1; i <= 33 ; i++)
            {
                switch (i)
                {
                    case 1:
                        arrStrDetail[1] = strShort +   ResourceLoader.ResolveString(1376175600) + strLong;  
                        break;
                    case 2:
                        arrStrDetail[2] = strShort + ResourceLoader.ResolveString(1376175402) + strLong;  
                        break;
                    case 4:
                        arrStrDetail[4] = strShort + ResourceLoader.ResolveString(1376175462) + strLong;  
                        break;
                    case 5:
                        arrStrDetail[5] = strShort + ResourceLoader.ResolveString(1376175432) + strLong;  
                        break;
                    case 6:
                        arrStrDetail[6] = strShort + ResourceLoader.ResolveString(1376174725) + strLong;  
                        break;
                    case 8:
                        arrStrDetail[8] = strShort + ResourceLoader.ResolveString(1376174748) + strLong;  
                        break;
                    case 7:
                        arrStrDetail[7] = strShort + ResourceLoader.ResolveString(1376174839) + strLong;  
                        break;
                    case 3:
                        arrStrDetail[3] = strShort + ResourceLoader.ResolveString(1376174807) + strLong;  
                        break;
                    case 9:
                        arrStrDetail[9] = strShort + ResourceLoader.ResolveString(1376174637) + strLong;  
                        break;
                    case 10:
                        arrStrDetail[10] = strShort + ResourceLoader.ResolveString(1376174698) + strLong;  
                        break;
                    case 11:
                        arrStrDetail[11] = strShort + ResourceLoader.ResolveString(1376175012) + strLong;  
                        break;
                    case 12:
                        arrStrDetail[12] = strShort + ResourceLoader.ResolveString(1376175006) + strLong;  
                        break;
                    case 13:
                        arrStrDetail[13] = strShort + ResourceLoader.ResolveString(1376175051) + strLong;  
                        break;
                    case 14:
                        arrStrDetail[14] = strShort + ResourceLoader.ResolveString(1376174852) + strLong;  
                        break;
                    case 15:
                        arrStrDetail[15] = strShort + ResourceLoader.ResolveString(1376174967) + strLong;  
                        break;
                    case 16:
                        arrStrDetail[16] = strShort + ResourceLoader.ResolveString(1376174246) + strLong;  
                        break;
                    case 17:
                        arrStrDetail[17] = strShort + ResourceLoader.ResolveString(1376174225) + strLong;  
                        break;
                    case 18:
                        arrStrDetail[18] = strShort + ResourceLoader.ResolveString(1376174280) + strLong;  
                        break;
                    case 19:
                        arrStrDetail[19] = strShort + ResourceLoader.ResolveString(1376174089) + strLong;  
                        break;
                    case 20:
                        arrStrDetail[20] = strShort + ResourceLoader.ResolveString(1376174154) + strLong;  
                        break;
                    case 21:
                        arrStrDetail[21] = strShort + ResourceLoader.ResolveString(1376174493) + strLong;  
                        break;
                    case 22:
                        arrStrDetail[22] = strShort + ResourceLoader.ResolveString(1376174369) + strLong;  
                        break;
                    case 23:
                        arrStrDetail[23] = strShort + ResourceLoader.ResolveString(1376174444) + strLong;  
                        break;
                    case 24:
                        arrStrDetail[24] = strShort + ResourceLoader.ResolveString(1376206526) + strLong;  
                        break;
                    case 25:
                        arrStrDetail[25] = strShort + ResourceLoader.ResolveString(1376206587) + strLong;  
                        break;
                    case 26:
                        arrStrDetail[26] = strShort + ResourceLoader.ResolveString(1376206383) + strLong;  
                        break;
                    case 27:
                        arrStrDetail[27] = strShort + ResourceLoader.ResolveString(1376206452) + strLong;  
                        break;
                    case 29:
                        arrStrDetail[29] = strShort + ResourceLoader.ResolveString(1376206426) + strLong;  
                        break;
                    case 30:
                        arrStrDetail[30] = strShort + ResourceLoader.ResolveString(1376206822) + strLong;  
                        break;
                    case 32:
                        arrStrDetail[32] = strShort + ResourceLoader.ResolveString(1376206785) + strLong;  
                        break;
                    case 33:
                        arrStrDetail[33] = ResourceLoader.ResolveString(1376206601); // no usual prefix and suffix
                        break;
                }
            }
            return arrStrDetail;
        }
        /// <summary>
        /// Tests 21 to 24 reuse the resource ids that TestDescription uses for them. Tests 5, 9,
        /// 27, 30, 32 and any unmapped number return an empty string.
        /// </summary>
        public string WordDescriptionBox()
        {
            string strDescription = "";
            switch (TestNumber)
            {
                case 1:
                    strDescription = ResourceLoader.ResolveString(1376206003);
                    break;
                case 2:
                    strDescription = ResourceLoader.ResolveString(1376206058);
                    break;
                case 4:
                    strDescription = ResourceLoader.ResolveString(1376205867);
                    break;
                case 8:
                    strDescription = ResourceLoader.ResolveString(1376205850);
                    break;
                case 6:
                    strDescription = ResourceLoader.ResolveString(1376206213);
                    break;
                case 7:
                    strDescription = ResourceLoader.ResolveString(1376206274);
                    break;
                case 3:
                    strDescription = ResourceLoader.ResolveString(1376206111);
                    break;
                case 10:
                    strDescription = ResourceLoader.ResolveString(1376206164);
                    break;
                case 11:
                    strDescription = ResourceLoader.ResolveString(1376205452);
                    break;
                case 12:
                    strDescription = ResourceLoader.ResolveString(1376205358);
                    break;
                case 14:
                    strDescription = ResourceLoader.ResolveString(1376205429);
                    break;
                case 16:
                    strDescription = ResourceLoader.ResolveString(1376205740);
                    break;
                case 18:
                    strDescription = ResourceLoader.ResolveString(1376205806);
                    break;
                case 19:
                    strDescription = ResourceLoader.ResolveString(1376205623);
                    break;
                case 20:
                    strDescription = ResourceLoader.ResolveString(1376205673);
                    break;
                case 21:
                    strDescription = ResourceLoader.ResolveString(1376177457);
                    break;
                case 22:
                    strDescription = ResourceLoader.ResolveString(1376177479);
                    break;
                case 23:
                    strDescription = ResourceLoader.ResolveString(1376176772);
                    break;
                case 24:
                    strDescription = ResourceLoader.ResolveString(1376176850);
                    break;
                case 25:
                    strDescription = ResourceLoader.ResolveString(1376204985);
                    break;
                case 26:
                    strDescription = ResourceLoader.ResolveString(1376205021);
                    break;
                case 27:
                    strDescription = "";
                    break;
                case 29:
                    strDescription = ResourceLoader.ResolveString(1376204899);
                    break;
                case 30:
                    strDescription = "";
                    break;
                case 32:
                    strDescription = "";
                    break;
                case 34:
                    strDescription = ResourceLoader.ResolveString(1376205236);
                    break;
                default:
                    strDescription = "";
                    break;
            }
            return strDescription;
        }
        /// <summary>
        /// Several tests share one instruction: 1, 2, 9 and 11 share one string; 7, 12, 14, 16, 18,
        /// 27, 29, 30 and 32 share another; 20 and 26 share a third. Test 5 is explicitly empty,
        /// like unmapped numbers.
        /// </summary>
        public string ReverseInstruction()
        {
            string strInstruction = "";
            switch (TestNumber)
            {
                case 1:
                    strInstruction = ResourceLoader.ResolveString(1376205213);
                    break;
                case 2:
                    strInstruction = ResourceLoader.ResolveString(1376205213);
                    break;
                case 9:
                    strInstruction = ResourceLoader.ResolveString(1376205213);
                    break;
                case 11:
                    strInstruction = ResourceLoader.ResolveString(1376205213);
                    break;
                case 4:
                    strInstruction = ResourceLoader.ResolveString(1376205311);
                    break;
                case 8:
                    strInstruction = ResourceLoader.ResolveString(1376205279);
                    break;
                case 3:
                    strInstruction = ResourceLoader.ResolveString(1376205096);
                    break;
                case 6:
                    strInstruction = ResourceLoader.ResolveString(1376205058);
                    break;
                case 10:
                    strInstruction = ResourceLoader.ResolveString(1376205086);
                    break;
                case 7:
                    strInstruction = ResourceLoader.ResolveString(1376205178);
                    break;
                case 12:
                    strInstruction = ResourceLoader.ResolveString(1376205178);
                    break;
                case 14:
                    strInstruction = ResourceLoader.ResolveString(1376205178);
                    break;
                case 16:
                    strInstruction = ResourceLoader.ResolveString(1376205178);
                    break;
                case 18:
                    strInstruction = ResourceLoader.ResolveString(1376205178);
                    break;
                case 19:
                    strInstruction = ResourceLoader.ResolveString(1376205131);
                    break;
                case 20:
                    strInstruction = ResourceLoader.ResolveString(1376204469);
                    break;
                case 21:
                    strInstruction = ResourceLoader.ResolveString(1376204516);
                    break;
                case 22:
                    strInstruction = ResourceLoader.ResolveString(1376204484);
                    break;
                case 23:
                    strInstruction = ResourceLoader.ResolveString(1376204326);
                    break;
                case 24:
                    strInstruction = ResourceLoader.ResolveString(1376204293);
                    break;
                case 25:
                    strInstruction = ResourceLoader.ResolveString(1376204386);
                    break;
                case 26:
                    strInstruction = ResourceLoader.ResolveString(1376204469);
                    break;
                case 5:
                    strInstruction = "";
                    break;
                case 27:
                    strInstruction = ResourceLoader.ResolveString(1376205178);
                    break;
                case 29:
                    strInstruction = ResourceLoader.ResolveString(1376205178);
                    break;
                case 30:
                    strInstruction = ResourceLoader.ResolveString(1376205178);
                    break;
                case 32:
                    strInstruction = ResourceLoader.ResolveString(1376205178);
                    break;
                case 34:
                    strInstruction = ResourceLoader.ResolveString(1376204411);
                    break;
                default:
                    strInstruction = "";
                    break;
            }
            return strInstruction;
        }
        /// <summary>
        /// Empty for tests 1, 3, 6, 8 and 33 and for any number without a case; every listed test
        /// has its own string.
        /// </summary>
        public string MessageWithNoErrors()
        {
            string strInstruction = "";
            switch (TestNumber)
            {
                case 2:
                    strInstruction = ResourceLoader.ResolveString(1376204685);
                    break;
                case 4:
                    strInstruction = ResourceLoader.ResolveString(1376204628);
                    break;
                case 9:
                    strInstruction = ResourceLoader.ResolveString(1376203847);
                    break;
                case 5:
                    strInstruction = ResourceLoader.ResolveString(1376204146);
                    break;
                case 7:
                    strInstruction = ResourceLoader.ResolveString(1376203466);
                    break;
                case 10:
                    strInstruction = ResourceLoader.ResolveString(1376203379);
                    break;
                case 11:
                    strInstruction = ResourceLoader.ResolveString(1376203526);
                    break;
                case 12:
                    strInstruction = ResourceLoader.ResolveString(1376203612);
                    break;
                case 14:
                    strInstruction = ResourceLoader.ResolveString(1376202948);
                    break;
                case 16:
                    strInstruction = ResourceLoader.ResolveString(1376202771);
                    break;
                case 18:
                    strInstruction = ResourceLoader.ResolveString(1376202844);
                    break;
                case 19:
                    strInstruction = ResourceLoader.ResolveString(1376203207);
                     break;
                case 20:
                    strInstruction = ResourceLoader.ResolveString(1376203106);
                    break;
                case 21:
                    strInstruction = ResourceLoader.ResolveString(1376202391);
                    break;
                case 22:
                    strInstruction = ResourceLoader.ResolveString(1376202456);
                    break;
                case 23:
                    strInstruction = ResourceLoader.ResolveString(1376202340);
                    break;
                case 24:
                    strInstruction = ResourceLoader.ResolveString(1376202669);
                    break;
                case 25:
                    strInstruction = ResourceLoader.ResolveString(1376202740);
                    break;
                case 26:
                    strInstruction = ResourceLoader.ResolveString(1376202545);
                    break;
                case 27:
                    strInstruction = ResourceLoader.ResolveString(1376202584);
                    break;
                case 29:
                    strInstruction = ResourceLoader.ResolveString(1376201952);
                    break;
                case 30:
                    strInstruction = ResourceLoader.ResolveString(1376201786);
                    break;
                case 32:
                    strInstruction = ResourceLoader.ResolveString(1376201794);
                    break;
                    case 34:
                    strInstruction = ResourceLoader.ResolveString(1376202131);
                    break;
                default:
                    strInstruction = "";
                    break;
            }
            return strInstruction;
        }
        /// <summary>
        /// Only tests 1, 5, 10, 16, 19, 25, 27, 29 and 33 have a tip; all others return an empty
        /// string.
        /// </summary>
        public string StyleTip()
        {
            string strTip = "";
            switch (TestNumber)
            {
                case 1:
                    strTip = ResourceLoader.ResolveString(1376202028);
                    break;
                case 5:
                    strTip = ResourceLoader.ResolveString(1376201455);
                    break;
                case 10:
                    strTip = ResourceLoader.ResolveString(1376201267);
                    break;
                case 16:
                    strTip = ResourceLoader.ResolveString(1376201293);
                    break;
                case 19:
                    strTip = ResourceLoader.ResolveString(1376201618);
                    break;
                case 25:
                    strTip = ResourceLoader.ResolveString(1376201515);
                    break;
                case 27:
                    strTip = ResourceLoader.ResolveString(1376201593);
                    break;
                case 29:
                    strTip = ResourceLoader.ResolveString(1376200951);
                    break;
                case 33:
                    strTip = ResourceLoader.ResolveString(1376200725);
                    break;
                default:
                    strTip = "";
                    break;
            }
            return strTip;
        }
        /// <summary>
        /// StartTest registers this method with each checker's progress event or registration
        /// method, so checker progress reaches UpdateForm. The null check skips the call when no
        /// handler has subscribed, since invoking a null event delegate would throw.
        /// </summary>
        void updateProgressBar(int count = 0, int topValue = 0, int proportionOfBar = 0, int countDirect = 0)
        {
            if (UpdateForm != null)
            {
                UpdateForm(count, topValue, proportionOfBar, countDirect);
            }
        }
        /// <summary>
        /// Runs the check chosen by TestNumber and leaves its outcome in RegexPattern,
        /// arrResultsString and arrResultsCount, plus any caches the branch fills. An exception
        /// from any checker is caught, logged and flagged in blnHitError. The result grids are then
        /// still assigned from whatever the branch left in the local arrays.
        /// </summary>
        public void StartTest() // this is the most important method - it performs the object's key task
        {
            // These are the default grids. If no branch replaces them, the all-zero 2x2 count grid
            // is turned into empty grids at the end, so an empty text or an unmapped test number
            // yields 0x0 results.
            int[,] arrIntCount = new int[2, 2];
            string[,] arrStrText = new string[1, 1];
            if (string.IsNullOrEmpty(text) == false)
            {
                // Only fills docTextForRegex when it is empty, so a value set by the caller is
                // kept. The copy made here stays on the instance for later runs.
                if (string.IsNullOrEmpty(docTextForRegex))
                {
                    docTextForRegex = String.Copy(text);
                }
                try
                {
                    switch (TestNumber)
                    {
                        case 1: // dashes 
                        case 2: // old-fashioned spelling 
                            // Tests 1 and 2 share one checker class, which receives TestNumber to
                            // tell them apart.
                            Hyphenation oHypTest = new Hyphenation(docTextForRegex, TestNumber);
                            oHypTest.OnProgressUpdated += updateProgressBar;
                            oHypTest.oStyle = oStyle;
                            // Test 1 always rebuilds the hyphen pairs. Test 2 reuses the stored
                            // pairs in study or cycle runs, in the Consistency mode, or in the
                            // Nothing mode when test 1 has passed and no bespoke style exists. In
                            // every other case, including the Abbreviations mode, it rebuilds
                            // them.
                            bool blnFullText = true;
                            if (TestNumber == 2)
                            {
                                if (intTypeOfTest == 2 || cycleAllTests)
                                {
                                    blnFullText = false;
                                }
                                else if (appType == AppTestType.Consistency)
                                {
                                    blnFullText = false;
                                }
                                else if (appType == AppTestType.Nothing)
                                {
                                    // Index 1 is test 1. A bespoke style forces a rebuild even
                                    // after test 1 has passed.
                                    if (arrTestsPassed[1] == true)
                                    {
                                        if (oStyle.BespokeExists == false)
                                        {
                                            blnFullText = false;
                                        }
                                    }
                                }
                            }
                            if (blnFullText == true)
                            {
                                oHypTest.GetHyphenArrays();
                            }
                            else
                            {
                                // Reuse hands over whatever this field holds, which is the empty
                                // initial array until an earlier run of test 1 or 2 on this
                                // instance, or the caller, has filled it.
                                oHypTest.arrHyphenMatches = this.arrHyphenMatches;
                            }
                            RegexPattern = oHypTest.GetInitialList(ref arrStrText, ref arrIntCount, ref ErrorLog);
                            // Copied back after every run so that a later test 2 on this instance
                            // can reuse the pairs.
                            this.arrHyphenMatches = oHypTest.arrHyphenMatches;
                            break;
                        case 4: // Spelling variations
                            IntlSpelling oIntSpelTest = new IntlSpelling(docTextForRegex);
                            oIntSpelTest.OnProgressUpdated += updateProgressBar;
                            oIntSpelTest.oStyle = oStyle;
                            RegexPattern = oIntSpelTest.GetInitialList(ref arrStrText, ref arrIntCount);
                            break;
                        case 5: // Numbers in text
                            NumbersInText oNumTest = new NumbersInText(docTextForRegex);
                            oNumTest.OnProgressUpdated += updateProgressBar;
                            oNumTest.oStyle = oStyle;
                            // Only intTypeOfTest 3 is passed through as 3; every other type is
                            // passed as 1.
                            if (intTypeOfTest == 3)
                            {
                                RegexPattern = oNumTest.GetInitialList(ref arrStrText, ref arrIntCount, 3);
                            }
                            else
                            {
                                RegexPattern = oNumTest.GetInitialList(ref arrStrText, ref arrIntCount, 1);
                            }
                            break;
                        case 3: // Spelling variations
                        case 6: // Spelling contractions
                        case 7: // Spelling contractions
                        case 8: // Spelling variations
                            // One class serves tests 3, 6, 7 and 8 and receives TestNumber to tell
                            // them apart.
                            ContractionsAndReplacements oContTest = new ContractionsAndReplacements(docTextForRegex, TestNumber);
                            oContTest.OnProgressUpdated += updateProgressBar;
                            oContTest.oStyle = oStyle;
                            RegexPattern = oContTest.GetInitialList(ref arrStrText, ref arrIntCount, 1);
                            break;
                        case 9: // Compound words
                            CompoundWords oCompTest = new CompoundWords(docTextForRegex);
                            oCompTest.OnProgressUpdated += updateProgressBar;
                            oCompTest.oStyle = oStyle;
                            RegexPattern = oCompTest.GetInitialList(ref arrStrText, ref arrIntCount);
                            break;
                        case 10: // Abbreviations period
                            // Built on the unmodified text, with the plain-text version set
                            // separately on the next line.
                            Abbreviations oAbbTest = new Abbreviations(text);
                            oAbbTest.docTextForRegex = docTextForRegex; // to attach the correct end of para character
                            oAbbTest.OnProgressUpdated += updateProgressBar;
                            oAbbTest.oStyle = oStyle;
                            // The expected types and the paragraph strings are handed over
                            // together, and only when expected types exist.
                            if (arrExpectedParagraphs != null)
                            {
                                oAbbTest.arrExpectedType = arrExpectedParagraphs;
                                oAbbTest.arrDocParagraphs = arrParagraphStrings;
                            }
                            RegexPattern = oAbbTest.GetInitialList(ref arrStrText, ref arrIntCount, TestNumber);
                            // Fills the shared acronym list so later abbreviation and capitals
                            // tests can skip this scan.
                            ListOfAllAcronyms = oAbbTest.ListOfAllAcronyms;
                            break;
                        case 11:
                        case 12: // Abbreviations mentioned twice
                        case 14:
                        case 16:
                        case 18:
                        case 19:
                        case 34:
                            // Reuses the oAbbTest variable declared under case 10. All sections of
                            // a C# switch share one scope, so that declaration is visible here
                            // even though case 10 did not run; it is assigned here before use.
                            oAbbTest = new Abbreviations(text);
                            oAbbTest.docTextForRegex = docTextForRegex;
                            oAbbTest.blnHitError = false;
                            // The shared logger goes in here and is taken back after the branch,
                            // so the checker's entries accumulate in this instance's logger.
                            oAbbTest.logger = logger;
                            oAbbTest.oStyle = oStyle;
                            oAbbTest.OnProgressUpdated += updateProgressBar;
                            // An empty list triggers a full scan. RegexPattern holds that scan's
                            // pattern only until a later call in this branch overwrites it.
                            if (string.IsNullOrEmpty(ListOfAllAcronyms))
                            {
                                RegexPattern = oAbbTest.GetInitialList(ref arrStrText, ref arrIntCount, TestNumber);
                                ListOfAllAcronyms = oAbbTest.ListOfAllAcronyms;
                            }
                            else
                            {
                                oAbbTest.ListOfAllAcronyms = ListOfAllAcronyms;
                            }
                            // The definitions cache treats null and the initial 1x1 grid alike as
                            // not computed; any other grid is handed to the checker.
                            if (arrAcronymDefinitions == null)
                            {
                                RegexPattern = oAbbTest.AcronymsSentenceMethod();
                                arrAcronymDefinitions = oAbbTest.arrAcronymMatches;
                            }
                            else
                            {
                                // A Length of 1 matches the untouched 1x1 initial grid. A computed
                                // result with exactly one element is also recomputed on each run.
                                if (arrAcronymDefinitions.Length == 1)
                                {
                                    RegexPattern = oAbbTest.AcronymsSentenceMethod();
                                    arrAcronymDefinitions = oAbbTest.arrAcronymMatches;
                                }
                                else
                                {
                                    oAbbTest.arrAcronymMatches = this.arrAcronymDefinitions;
                                }
                            }
                            switch (TestNumber)
                            {
                                case 11:
                                case 12:
                                case 14:
                                case 18:
                                    // Locations are computed unless an earlier passed test makes
                                    // the stored sentences reusable. Test 12 reuses them after
                                    // test 15 has passed, test 14 after test 12, and test 18 only
                                    // after both 12 and 16. In study or cycle runs, any of the
                                    // four reuses them once test 11 has passed.
                                    bool blnShouldSetAcroLocations = false;
                                    // In the Consistency mode neither branch below runs, so
                                    // locations are neither computed nor handed in from the stored
                                    // sentences.
                                    if (appType == AppTestType.Nothing)
                                    {
                                        blnShouldSetAcroLocations = true;
                                        switch (TestNumber)
                                        {
                                            case 12:
                                                if (arrTestsPassed[15])
                                                {
                                                    blnShouldSetAcroLocations = false;
                                                }
                                                break;
                                            case 14:
                                                if (arrTestsPassed[12])
                                                {
                                                    blnShouldSetAcroLocations = false;
                                                }
                                                break;
                                            case 18:
                                                if (arrTestsPassed[12] == true)
                                                {
                                                    if (arrTestsPassed[16])
                                                    {
                                                        blnShouldSetAcroLocations = false;
                                                    }
                                                }
                                                break;
                                        }
                                        if (intTypeOfTest == 2 || cycleAllTests)
                                        { // a study test of abbreviations
                                            if (arrTestsPassed[11])
                                            {
                                                blnShouldSetAcroLocations = false;
                                            }
                                        }
                                        // When reusing, the instance's sentences are handed in as
                                        // they are, which may still be null if no earlier run
                                        // stored any.
                                        if (blnShouldSetAcroLocations == true)
                                        {
                                            oAbbTest.SetAcroLocations();
                                        }
                                        else
                                        {
                                            oAbbTest.sentences = sentences;
                                        }
                                    }
                                    else if (appType == AppTestType.Abbreviations)
                                    {
                                        // In the Abbreviations mode the first run that finds
                                        // sentences null computes them, and later runs reuse the
                                        // stored ones.
                                        if (sentences == null)
                                        {
                                            oAbbTest.SetAcroLocations(); 
                                        }
                                        else
                                        {
                                            oAbbTest.sentences = sentences; 
                                        }
                                    }

                                    // This call's pattern is the one kept for tests 11, 12, 14 and
                                    // 18.
                                    RegexPattern = oAbbTest.AcronymSentenceReturnMatches(ref arrStrText, ref arrIntCount, TestNumber, inAspose);
                                    sentences = oAbbTest.sentences; // these will have acquired locations from the first test if appropriate
                                    break;
                                case 16:
                                    // Test 16 receives the raw expected-paragraph codes, not the
                                    // TransformToLocal copy, together with the first-word split.
                                    RegexPattern = oAbbTest.AcronymsWithoutDefintitions(ref arrStrText, ref arrIntCount, TestNumber, arrExpectedParagraphs, arrStrFirstWordsSplit);
                                    if (appType == AppTestType.Abbreviations) // because we want to record locations in an array and use it later
                                    {
                                        // These assignments copy references, so the table fields
                                        // and the result fields set at the end of StartTest point
                                        // at the same grids.
                                        arrStringResultsForTable = arrStrText;
                                        arrCountResultsForTable = arrIntCount;
                                    }
                                    break;
                                case 34 :
                                    BringTogetherAbbrevDefinitions();
                                    // The undefined-abbreviation grids go straight into
                                    // GenerateTableOfAbbrevs, whose pattern replaces the one
                                    // returned by the first call.
                                    RegexPattern = oAbbTest.AcronymsWithoutDefintitions(ref arrStrText, ref arrIntCount, TestNumber, arrExpectedParagraphs, arrStrFirstWordsSplit);
                                    RegexPattern = oAbbTest.GenerateTableOfAbbrevs(arrIntCount, arrStrText);
                                    break;
                                case 19:
                                    // Test 19 always refreshes strDefinedPhrases and
                                    // strPhrasesInCaps, so a run of it also fills the caches that
                                    // tests 20 to 24 and 26 read.
                                    strDefinedPhrases = oAbbTest.strListOfAcronymDefinitions();
                                    Capitals oAcroCapsTest = new Capitals(docTextForRegex);
                                    oAcroCapsTest.OnProgressUpdated += updateProgressBar;
                                    // TransformToLocal sees TestNumber 19 here, so the codes are
                                    // remapped with the test-19 values.
                                    int[] arrExpectedParas = TransformToLocal(arrExpectedParagraphs);
                                    oAcroCapsTest.oStyle = oStyle;
                                    RegexPattern = oAcroCapsTest.GetInitialList(ref arrStrText, ref arrIntCount, arrExpectedParas, ListOfAllAcronyms, strDefinedPhrases, arrParagraphStrings, false);
                                    strPhrasesInCaps = String.Copy(oAcroCapsTest.strThingsInCaps);
                                    break; // abbreviations new
                                case 13:
                                    break;
                                case 15:
                                    break;
                                case 17:
                                    break;
                            }
                            if (TestNumber != 19) // not AbbreviationsNew which tends to set this anyway, resulting in less accurate reporting
                            {
                                blnHitError = oAbbTest.blnHitError;
                                logger = oAbbTest.logger;
                            }
                            break;
                        case 20 : // Capitals
                        case 26 : // AbbreviationsAllCaps
                            oAbbTest = new Abbreviations(text);
                            oAbbTest.docTextForRegex = docTextForRegex;
                            oAbbTest.oStyle = oStyle;
                            oAbbTest.OnProgressUpdated += updateProgressBar;
                            // The same acronym-list cache as in the group above: an empty value
                            // triggers a scan, otherwise the stored list is handed in.
                            if (string.IsNullOrEmpty(ListOfAllAcronyms))
                            {
                                RegexPattern = oAbbTest.GetInitialList(ref arrStrText, ref arrIntCount, TestNumber);
                                ListOfAllAcronyms = oAbbTest.ListOfAllAcronyms;
                            }
                            else
                            {
                                oAbbTest.ListOfAllAcronyms = ListOfAllAcronyms;
                            }
                            // Null is filled first. The Length test that follows then runs on
                            // whatever the grid holds at that point, whether new or cached.
                            if (arrAcronymDefinitions == null)
                            {
                                RegexPattern = oAbbTest.AcronymsSentenceMethod();
                                arrAcronymDefinitions = oAbbTest.arrAcronymMatches;
                            }
                            if (arrAcronymDefinitions.Length == 1)
                            {
                                RegexPattern = oAbbTest.AcronymsSentenceMethod();
                                arrAcronymDefinitions = oAbbTest.arrAcronymMatches;
                            }
                            else
                            {
                                oAbbTest.arrAcronymMatches = this.arrAcronymDefinitions;
                            }
                            // Unlike test 19, the caps phrases here come from GetInitialList's
                            // return value, and only when none are cached. This call writes the
                            // ref grids, which CorrectHeadingCase then receives by ref.
                            if (string.IsNullOrEmpty(strPhrasesInCaps))
                            {
                                strDefinedPhrases = oAbbTest.strListOfAcronymDefinitions();
                                Capitals oAcroCapsTest2 = new Capitals(docTextForRegex);
                                oAcroCapsTest2.oStyle = oStyle;
                                oAcroCapsTest2.OnProgressUpdated += updateProgressBar;
                                int[] arrExpectedParasForCaps = TransformToLocal(arrExpectedParagraphs);
                                strPhrasesInCaps = oAcroCapsTest2.GetInitialList(ref arrStrText, ref arrIntCount, arrExpectedParasForCaps, ListOfAllAcronyms, strDefinedPhrases, arrParagraphStrings, false);
                            }
                            int[] arrExpectedParasForHeadings = TransformToLocal(arrExpectedParagraphs);
                            // The heading-case checker reads the unmodified text. Test 20 passes
                            // 100 and test 26 passes 0 as its fourth argument, which is the only
                            // difference between the two calls.
                            CaseCorrector oHeadingCaseTest = new CaseCorrector(text);
                            oHeadingCaseTest.AddProgressHandler(updateProgressBar);
                            if (TestNumber == 20)
                            {
                                RegexPattern = oHeadingCaseTest.CorrectHeadingCase(ref arrStrText, ref arrIntCount, arrExpectedParasForHeadings, 100, arrParagraphStrings, ListOfAllAcronyms, strPhrasesInCaps, arrStringFontName, arrTableNoAndHeading, arrOutsideBorder);
                            }
                            else
                            {
                                RegexPattern = oHeadingCaseTest.CorrectHeadingCase(ref arrStrText, ref arrIntCount, arrExpectedParasForHeadings, 0, arrParagraphStrings, ListOfAllAcronyms, strPhrasesInCaps, arrStringFontName, arrTableNoAndHeading, arrOutsideBorder);
                            }
                            break;
                       case 21 : // BilingualCaps : Capitals
                       case 22 : // ..French
                       case 23 : // CapitalsAcronyms two letters
                       case 24: // CapitalsAcronyms five letters
                            // One engine serves tests 21 to 24 on the unmodified text; oStyle
                            // reaches it through Results just before the check.
                            StyleCheckEngine oListTest = new StyleCheckEngine(text);
                            oListTest.AddProgress(updateProgressBar);
                            int[] arrExpectedParasForLists = TransformToLocal(arrExpectedParagraphs);
                            // This block runs only for tests 23 and 24. Tests 21 and 22 use
                            // whatever strPhrasesInCaps already holds.
                            if (TestNumber == 23 | TestNumber == 24)
                            {
                                if (string.IsNullOrEmpty(strPhrasesInCaps))
                                {
                                    // The acronym list is filled first so that the Capitals scan
                                    // below receives a populated list.
                                    if (string.IsNullOrEmpty(ListOfAllAcronyms))
                                    {
                                        oAbbTest = new Abbreviations(text);
                                        oAbbTest.docTextForRegex = docTextForRegex;
                                        oAbbTest.OnProgressUpdated += updateProgressBar;
                                        RegexPattern = oAbbTest.GetInitialList(ref arrStrText, ref arrIntCount, TestNumber);
                                        ListOfAllAcronyms = oAbbTest.ListOfAllAcronyms;
                                    }
                                    Capitals oPhrasesCapsTest = new Capitals(docTextForRegex);
                                    oPhrasesCapsTest.oStyle = oStyle;
                                    oPhrasesCapsTest.OnProgressUpdated += updateProgressBar;
                                    int[] arrExpectedParas = TransformToLocal(arrExpectedParagraphs);
                                    // No defined phrases are passed here, unlike the Capitals
                                    // calls for tests 19, 20 and 26.
                                    strPhrasesInCaps = oPhrasesCapsTest.GetInitialList(ref arrStrText, ref arrIntCount, arrExpectedParas, ListOfAllAcronyms, string.Empty, arrParagraphStrings, false);
                                }
                            }
                            oListTest.Results = oStyle;
                            // Tests 21 and 23 pass 6 and tests 22 and 24 pass 7 as the fifth
                            // argument; the other arguments are identical. The single bar is a
                            // non-short-circuit OR, which gives the same result here because both
                            // sides are plain comparisons.
                            if (TestNumber == 21 | TestNumber == 23)
                            {
                                RegexPattern = oListTest.CheckText(ref arrStrText, ref arrIntCount, arrExpectedParasForLists, TestNumber, 6, strPhrasesInCaps, arrParagraphStrings, arrLngParaStop, arrLngParaTableCell, arrBlnBoldBullet, arrParaPunctuationCode, arrLngTypeOfCharacter, arrStrFirstWordsSplit);
                            }
                            else
                            {
                                RegexPattern = oListTest.CheckText(ref arrStrText, ref arrIntCount, arrExpectedParasForLists, TestNumber, 7, strPhrasesInCaps, arrParagraphStrings, arrLngParaStop, arrLngParaTableCell, arrBlnBoldBullet, arrParaPunctuationCode, arrLngTypeOfCharacter, arrStrFirstWordsSplit);
                            }
                           break;
                        case 25: // Tables
                            ConsistencyChecker oTablesTest = new ConsistencyChecker(text);
                            oTablesTest.AddProgressListener(updateProgressBar);
                            // The table check receives the remapped expected types alongside the
                            // raw word counts, numeric flags and cell positions.
                            int[] arrExpectedParasForTables = TransformToLocal(arrExpectedParagraphs);
                            RegexPattern = oTablesTest.Analyze(ref arrStrText, ref arrIntCount, arrExpectedParasForTables, arrParagraphStrings, arrIntRangeCountWords, arrParaPunctuationCode, arrBlnNumeric, arrColumnNumber, arrRowNumber, arrPlaceInTable, arrStrFirstWordsSplit, intNumberOfTablesInDoc);
                            break;
                        case 27 : // Graphics 
                        case 30: // positioning
                            TableLayoutAnalyzer oGraphicsTest = new TableLayoutAnalyzer(text);
                            oGraphicsTest.AddProgressHandler(updateProgressBar);
                            // Tests 27 and 30 share one call, distinguished only by TestNumber.
                            // The true flag is what separates them from test 29, and their
                            // expected-paragraph codes are passed without TransformToLocal.
                            oGraphicsTest.LayoutFlags = arrAsposeFigures;
                             RegexPattern = oGraphicsTest.AnalyzeTable(ref arrStrText, ref arrIntCount, arrExpectedParagraphs, arrParagraphStrings, arrTrackGraphics, arrColumnNumber, arrRowNumber, arrLngRangeEnd, arrPlaceInTable, arrLngInABorder, arrBorderColour, true, TestNumber);
                            break;
                        case 29 : // the graphics analysis runs first and its results are handed on
                            oGraphicsTest = new TableLayoutAnalyzer(text);
                            oGraphicsTest.AddProgressHandler(updateProgressBar);
                            oGraphicsTest.LayoutFlags = arrAsposeFigures;
                             // Here the flag is false, and the pattern from this call is
                             // overwritten by the numbering call that follows.
                             RegexPattern = oGraphicsTest.AnalyzeTable(ref arrStrText, ref arrIntCount,arrExpectedParagraphs, arrParagraphStrings, arrTrackGraphics, arrColumnNumber, arrRowNumber, arrLngRangeEnd, arrPlaceInTable, arrLngInABorder, arrBorderColour, false, TestNumber);
                            ListNumbering oNumberingTest = new ListNumbering(text);
                            oNumberingTest.AddProgressCallback(updateProgressBar);
                            // ComputeNumbering takes the RowLinks that AnalyzeTable produced, so
                            // the two calls must stay in this order.
                            RegexPattern = oNumberingTest.ComputeNumbering(ref arrStrText, ref arrIntCount, arrExpectedParagraphs, arrParagraphStrings, oGraphicsTest.RowLinks);
                            break;
                        case 32: // Headings in all caps
                            // Reads the uppercase first-word split rather than
                            // arrStrFirstWordsSplit, which the other tests use.
                            TermScanner oHCTest = new TermScanner(docTextForRegex);
                            oHCTest.AddProgress(updateProgressBar);
                            oHCTest.Results = oStyle;
                             RegexPattern = oHCTest.CheckText(ref arrStrText, ref arrIntCount, arrStrUcaseFirstWordsSplit, arrParagraphStrings);
                            break;
                    }
                }
                catch (Exception e)
                {
                    // Only the message, trace and test number are recorded. Any grids the branch
                    // had already written through its ref arguments still reach the result fields
                    // below.
                    ErrorLog = ErrorLog + ResourceLoader.ResolveString(1376171453) + e.Message + e.StackTrace + ResourceLoader.ResolveString(1376200786) + TestNumber;
                    String strLogMessage = ResourceLoader.ResolveString(1376201124) + System.Convert.ToString(TestNumber) + ResourceLoader.ResolveString(1376137081);
                    strLogMessage += ResourceLoader.ResolveString(1376201129);
                    strLogMessage = strLogMessage + e.StackTrace + ResourceLoader.ResolveString(1376137081);
                    logger.Log(LogSeverity.Info, strLogMessage);
                    blnHitError = true;
                }
            }
            // Assigned whether the text was empty, the test number was unmapped, or a check threw.
            this.arrResultsString = arrStrText;
            this.arrResultsCount = arrIntCount;
            // A null count grid from a checker gives empty grids for both outputs.
            if (arrResultsCount == null)
            {
                arrResultsString = new string[0,0];
                arrResultsCount = new int[0,0];
            }
            // A 2x2 grid with zero in [0,0] and [1,0] is treated as no result and becomes 0x0,
            // which is what PresentResults tests with Length. Only the first column is examined,
            // so a returned grid {{0,5},{0,2}} is cleared as well.
            if (arrResultsCount.GetUpperBound(0) == 1)
            {
                if (arrResultsCount.GetUpperBound(1) == 1)
                {
                    if (arrResultsCount[0, 0] == 0)
                    {
                        if (arrResultsCount[1, 0] == 0)
                        {
                            arrResultsString = new string[0,0];
                            arrResultsCount = new int[0,0];
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns a copy of the expected-paragraph codes with some codes rewritten for the current
        /// TestNumber, and leaves the input array unchanged. A null input throws when Length is
        /// read, and inside StartTest that exception lands in its catch.
        /// </summary>
        public int[] TransformToLocal(int[] arrExpectedParas)
        {
            int[] arrPara = new int[arrExpectedParas.Length];
            for (int i = 0; i <= arrExpectedParas.GetUpperBound(0); i++)
            {
                arrPara[i] = arrExpectedParas[i];
            }
            // Index 0 is copied but never remapped, because this loop starts at 1.
            for (int i = 1; i <= arrExpectedParas.GetUpperBound(0); i++)
            {
                // For TestNumber 21, codes 31 and 35 become 6, 34 becomes 7, and 32, 33 and 41
                // stay as they are. For TestNumber 26, codes 31, 32, 33 and 41 all become 12. Any
                // code or test with no case here is copied unchanged, so test 20 gets a plain
                // copy.
                switch (arrPara[i])
                {
                    // For TestNumber 19, codes 32, 34 and 35 become 10 and code 31 becomes 12. For
                    // TestNumber 25, codes 31 and 32 become 12.
                    case 32:
                        switch (TestNumber)
                        {
                            case 25:
                                arrPara[i] = 15 - 3;
                                break;
                            case 19:
                                arrPara[i] = 13 - 3;
                                break;
                            case 26:
                                arrPara[i] = 15 - 3;
                                break;
                        }
                        break;
                    case 31:
                        switch (TestNumber)
                        {
                            case 21:
                            case 22:
                                arrPara[i] = 9 - 3;
                                break;
                            case 23:
                            case 24:
                                arrPara[i] = 9 - 3;
                                break;
                            case 25:
                                arrPara[i] = 15 - 3;
                                break;
                            case 26:
                                arrPara[i] = 15 - 3;
                                break;
                            case 19:
                                arrPara[i] = 15 - 3;
                                break;
                        }
                        break;
                    case 33:
                        if (TestNumber == 26)
                        {
                            arrPara[i] = 15 - 3;
                        }
                        break;
                    case 34:
                        switch (TestNumber)
                        {
                            case 19:
                                arrPara[i] = 13 - 3;
                                break;
                            case 21:
                            case 22:
                                arrPara[i] = 10 - 3;
                                break;
                        }
                        break;
                    case 35:
                        switch (TestNumber)
                        {
                            case 19:
                                arrPara[i] = 13 - 3;
                                break;
                            case 21:
                            case 22:
                                arrPara[i] = 9 - 3;
                                break;
                        }
                        break;
                    case 41:
                        if (TestNumber == 26)
                        {
                            arrPara[i] = 15 - 3;
                        }
                        break;


                }
            }
            return arrPara;
        }
        /// <summary>
        /// Formats oTest's results through Results.DisplayResults. The path depends on whether
        /// oTest has a pattern and on the intTypeOfTest argument, not the field. appType, however,
        /// is read from this instance rather than from oTest.
        /// </summary>
        public string PresentResults(int intTypeOfTest, Test oTest, string docPath = "")
        { // after we have used the above method StartTest(), this method gathers and presents the main results
            string printResults = string.Empty;
            if (string.IsNullOrEmpty(oTest.RegexPattern) == false)
            {
                Results oResults1 = new Results();
                printResults = printResults + oResults1.DisplayResults(oTest, intTypeOfTest, docPath);
                // Type 1 appends one resource string after non-empty output, so an empty display
                // stays empty; other types return the display text alone.
                if (intTypeOfTest == 1)
                {
                    if (string.IsNullOrEmpty(printResults) == false)
                    {
                        printResults = printResults + ResourceLoader.ResolveString(1376201099);
                    }
                }
            }
            else
            {
                // With no pattern, type 2 returns a fixed resource string without calling
                // DisplayResults. Types other than 1 and 2 return an empty string.
                if (intTypeOfTest == 2)
                { // study words
                    printResults = printResults + ResourceLoader.ResolveString(1376184208);
                }
                else
                {
                    if (intTypeOfTest == 1)
                    {
                        // A type-1 run with no pattern still displays when its count grid is
                        // non-empty. StartTest's clearing to 0x0 is what sends empty results to
                        // the decision below.
                        if (oTest.arrResultsCount != null && oTest.arrResultsCount.Length > 0)
                        {
                            Results oResults1 = new Results();
                            printResults = printResults + oResults1.DisplayResults(oTest, intTypeOfTest, docPath);
                            if (intTypeOfTest == 1)
                            {
                                if (string.IsNullOrEmpty(printResults) == false)
                                {
                                    printResults = printResults + ResourceLoader.ResolveString(1376201099);
                                }
                            }
                        }
                        else
                        {
                            bool blnMakePresentResults = false;
                            // Applies when there is neither a pattern nor counts. Cycling or
                            // logging runs always display. Otherwise the Nothing mode displays
                            // only tests 2, 4, 5 and 10, and other modes display every test except
                            // 6, 8 and 11. For example, test 7 displays in the Consistency mode
                            // but not in the Nothing mode.
                            if (oTest.cycleAllTests == false & oTest.logOfFix == false)
                            {
                                if (appType == AppTestType.Nothing)
                                {
                                    switch (oTest.TestNumber)
                                    {
                                        case 2:
                                            blnMakePresentResults = true;
                                            break;
                                        case 4:
                                            blnMakePresentResults = true;
                                            break;
                                        case 5:
                                            blnMakePresentResults = true;
                                            break;
                                        case 10:
                                            blnMakePresentResults = true;
                                            break;
                                    }
                                }
                                else
                                {
                                    blnMakePresentResults = true;
                                    switch (oTest.TestNumber)
                                    {
                                        case 6:
                                            blnMakePresentResults = false;
                                            break;
                                        case 7:
                                            blnMakePresentResults = true;
                                            break;
                                        case 8:
                                            blnMakePresentResults = false;
                                            break;
                                        case 11:
                                            blnMakePresentResults = false;
                                            break;
                                    }
                                }
                            }
                            else
                            {
                                blnMakePresentResults = true;
                            }
                            if (blnMakePresentResults == true)
                            {
                                Results oResults = new Results();
                                printResults = printResults + oResults.DisplayResults(oTest, intTypeOfTest, docPath);
                                if (string.IsNullOrEmpty(printResults) == false)
                                {
                                    printResults = printResults + ResourceLoader.ResolveString(1376201099);
                                }
                            }
                        }
                    }
                }
            }
            return printResults;
        }
        /// <summary>
        /// Returns a bar position as a percentage: the share of selected tests up to and including
        /// FunctionChooser, plus part of one test's step scaled by the errors handled so far.
        /// arrTestsSelected needs at least 34 entries, since indices 1 to 33 are read.
        /// </summary>
        public int UpdateProgress(double FunctionChooser, double dblErrorInFunction, double dblCountTotalErrorsFoundInTest, bool[] arrTestsSelected)
        {
            double dblSelectedBoxCount = 0;
            double dblSelectedBoxCountBeforeFunction = 0;
            double dblStepPerTest = 0;
            double ProgressBarPosition = 0;
            // first we need dblStepPerTest
            for (int i = 1; i <= 33; i++)
            {
                if (arrTestsSelected[i] == true)
                {
                    dblSelectedBoxCount++;
                }
                else if (i == 33)
                { // hyphenation variations
                    dblSelectedBoxCount++;
                }
            }
            if (dblSelectedBoxCount > 0)
            {
                // For example, with tests 1, 2 and 5 selected and 33 not marked, the count is 4
                // and each test gets a step of 25 points.
                dblStepPerTest = 100 / dblSelectedBoxCount;
            }
            else
            {
                dblStepPerTest = 0;
            }
            // then we work out the percentage of tests complete so far
            dblSelectedBoxCountBeforeFunction = 0;
            // Counts the selected tests up to and including FunctionChooser, so the current test
            // is already included; slot 33 is not forced here. With FunctionChooser 2 in the
            // example this gives 2, which is 50 points.
            for (int i = 1; i <= 33; i++)
            {
                if (i <= FunctionChooser)
                {
                    if (arrTestsSelected[i] == true)
                    {
                        dblSelectedBoxCountBeforeFunction++;
                    }
                }
                else
                {
                    break;
                }
            }
            if (dblErrorInFunction > 0)
            {
                // The +1 keeps the divisor above zero when no errors have been totalled.
                // Continuing the example, 3 errors out of 5 gives 3 / 6 * 25 = 12.5, so the bar
                // sits at 62.5, returned as 62 after truncation.
                dblStepPerTest = dblErrorInFunction / (dblCountTotalErrorsFoundInTest + 1) * dblStepPerTest;
            }
            else
            {
                dblStepPerTest = 0;
            }
            

            ProgressBarPosition = 0;
            if (dblSelectedBoxCount > 0)
            {
               ProgressBarPosition = dblSelectedBoxCountBeforeFunction / dblSelectedBoxCount * 100 + dblStepPerTest;
            }
            return (int)ProgressBarPosition;
        }
        /// <summary>
        /// Builds a text summary from per-test location counts. Rows 0 to 32 of each grid are read,
        /// the total grid needing columns 0 to 2 and the fixed grid columns 0 and 1. Rows with a
        /// total of zero or less are skipped, and rows for numbers outside the four case groups add
        /// nothing even when they have a total.
        /// </summary>
        public string LogSummary(int[,]arrCountTotalLocations, int[,] arrCountFixedLocations)
        {
            string strLog = ResourceLoader.ResolveString(1376201104);
            for (int i = 0; i < 33; i++)
            {
                int intTotalCount = arrCountTotalLocations[i, 2];
                if (intTotalCount > 0)
                {
                    int intDocLocation = arrCountTotalLocations[i, 0];
                    int intDocCycle = arrCountTotalLocations[i, 1];
                    // Fixes recorded in columns 0 and 1 are summed into one count.
                    int intFixed = arrCountFixedLocations[i, 0] + arrCountFixedLocations[i, 1];
                    // Swapped so that intDocLocation holds the smaller count; for example, 7 and 3
                    // become 3 and 7.
                    if (intDocCycle < intDocLocation)
                    {
                        int intSwitch = intDocLocation;
                        intDocLocation = intDocCycle;
                        intDocCycle = intSwitch;
                    }
                    string strPlace = ResourceLoader.ResolveString(1376182762);
                    string strLocation = ResourceLoader.ResolveString(1376201152);
                    string strCycles = ResourceLoader.ResolveString(1376145599);
                    string strFixed =  ResourceLoader.ResolveString(1376145599);
                    // Each label gets an extra resource string appended when its count is not 1.
                    // The place text also switches to a different string when the fixed count is
                    // not 1.
                    if (intTotalCount != 1)
                    { 
                        strLocation = strLocation + ResourceLoader.ResolveString(1376139938);
                    }
                    if (intDocCycle != 1)
                    { 
                        strCycles = strCycles + ResourceLoader.ResolveString(1376139938);
                    }
                    if (intFixed != 1)
                    { 
                        strFixed = strFixed + ResourceLoader.ResolveString(1376139938);
                        strPlace = ResourceLoader.ResolveString(1376182538);
                    }

                    // Built with empty text only to call TestName for row i, since TestName reads
                    // nothing but TestNumber.
                    Test oTestForName = new Test(i, 1, string.Empty); // we use this just to get the test name
                    switch (i)
                    {
                        case 1:
                        case 2:
                        case 4:
                        case 5:
                        case 9:
                        case 10:
                        case 19:
                        case 20:
                        case 21:
                        case 22:
                        case 23:
                        case 24:
                        case 25:
                        case 26:
                            // This group prints the total, a location label chosen by the total,
                            // and the sum of both location counts in the cycles position. For
                            // example, counts of 3 and 7 print 10 there.
                            if (intTotalCount != 1)
                            { 
                                strLocation = ResourceLoader.ResolveString(1376201173);
                            }
                            else
                            {
                                strLocation = ResourceLoader.ResolveString(1376201004);
                            }

                            strLog = strLog + ResourceLoader.ResolveString(1376201017) + oTestForName.TestName() + ResourceLoader.ResolveString(1376200976) + intTotalCount + ResourceLoader.ResolveString(1376201078) + strLocation + ResourceLoader.ResolveString(1376201030) + Convert.ToString(intDocLocation + intDocCycle) + strCycles + ResourceLoader.ResolveString(1376201033) + intFixed + strFixed + strPlace + ResourceLoader.ResolveString(1376200357);
                            break;
                        case 16:
                        case 32:
                            // Tests 16 and 32 print intDocCycle as the main count and leave out
                            // the cycles part. Their label depends on intDocCycle rather than on
                            // the total.
                            if (intDocCycle != 1)
                            {
                                strLocation = ResourceLoader.ResolveString(1376200370);
                            }
                            else
                            {
                                strLocation = ResourceLoader.ResolveString(1376201152);
                            }
                           strLog = strLog + ResourceLoader.ResolveString(1376201017) + oTestForName.TestName() + ResourceLoader.ResolveString(1376200976) + intDocCycle + ResourceLoader.ResolveString(1376201078) + strLocation + ResourceLoader.ResolveString(1376201033) + intFixed + strFixed + strPlace + ResourceLoader.ResolveString(1376200357);

                            break;
                        case 3:
                        case 6: //  Contraction Type Untestable
                        case 7: // Contraction Type Testable
                        case 8: // Contraction Replacement
                        case 11:
                        case 12:
                        case 14:
                        case 18:
                        case 29:
                            // This group prints the total, then intDocCycle alone in the cycles
                            // position, keeping the label set above.
                            strLog = strLog + ResourceLoader.ResolveString(1376201017) + oTestForName.TestName() + ResourceLoader.ResolveString(1376200976) + intTotalCount + ResourceLoader.ResolveString(1376201078) + strLocation + ResourceLoader.ResolveString(1376201030) + intDocCycle + strCycles + ResourceLoader.ResolveString(1376201033) + intFixed + strFixed + strPlace + ResourceLoader.ResolveString(1376200357);
                            break;
                        case 27:
                        case 30:
                            // Same layout as the previous group except for the resource string
                            // that follows the test name.
                            strLog = strLog + ResourceLoader.ResolveString(1376201017) + oTestForName.TestName() + ResourceLoader.ResolveString(1376200324) + intTotalCount + ResourceLoader.ResolveString(1376201078) + strLocation + ResourceLoader.ResolveString(1376201030) + intDocCycle + strCycles + ResourceLoader.ResolveString(1376201033) + intFixed + strFixed + strPlace + ResourceLoader.ResolveString(1376200357);
                            break;
                    }
                }
            }
            // After all rows, a closing string is appended and every occurrence of one resource
            // string anywhere in the log is replaced by another.
            strLog += ResourceLoader.ResolveString(1376200428);
            strLog = strLog.Replace(ResourceLoader.ResolveString(1376200315), ResourceLoader.ResolveString(1376200609));

            return strLog;
        }
        public void BringTogetherAbbrevDefinitions()
        {

        }
    }
}
