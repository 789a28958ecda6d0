/*
 * Turns the text found by one check into parallel arrays: replacement text, option-button labels
 * and query comment text. The found text sits in arrTextFromRanges, with one row per item and one
 * column per instance. Each method branches on FunctionChooser, or on the test's TestNumber, to
 * pick the rules for that check. BuildFixArray reads the criteria in arrStringResults and the
 * counts in arrCountResults and arrCountResultsClassic, and stores its result in arrMainFixArray
 * or arrReverseFixArray. BuildOptionButtonArray then takes that fix array and stores labels in
 * arrMainOptionButton or arrReverseOptionButton, which arrCommentQueryText reads back through the
 * test's oFix for test 11. An iMain of 0 means the main direction and any other value means the
 * reverse.
 */
using System;
using System.IO;
using System.Reflection;
using BitFactory.Logging;
using NetSpell.SpellChecker.Dictionary;

namespace TorvoTor.PerfectIt.Tests
{
    /// <summary>
    /// All state lives in public fields that the caller fills before calling the builders. The
    /// class declares no constructor, so arrTextFromRanges, arrStringResults, arrCountResults and
    /// logger start null and must be set first. In the counts, arrCountResults[i, 0] is row i's
    /// instance count and [i, 2] its group or sub-type. Each arrCountResultsClassic row holds a
    /// group number in column 0 and two values in columns 1 and 2 that are compared to select rows.
    /// Columns 2 and 3 hold the variant indexes used by the main and reverse directions.
    /// </summary>
    public class Fix
    {
        /// <summary>
        /// Set to true by BuildFixArray and BuildOptionButtonArray whenever building a cell throws.
        /// Nothing in this class resets it, so once set it stays true until the caller clears it,
        /// across any number of builds.
        /// </summary>
        public bool blnHitError;

        /// <summary>
        /// Preset FunctionChooser
        /// Contains an ID for running PerfectIt commands
        /// </summary>
        public int FunctionChooser;

        public bool blnDefinitionThenAcronym;

        /// <summary>
        /// Count results used to find the suggestion for each variant
        /// </summary>
        public int[,] arrCountResultsClassic;

        /// <summary>
        /// Array that shows the counts of the arrTextFromRanges array
        /// </summary>
        public int[,] arrCountResults;

        /// <summary>
        /// Array of the fix criteria
        /// </summary>
        public string[,] arrStringResults;

        /// <summary>
        /// Test text to find, localized copy of the range array
        /// </summary>
        public string[,] arrTextFromRanges;

        public string[,] arrReverseTextFromRanges;

        /// <summary>
        /// Holds the text and locations of the current test in the document
        /// </summary>
        public string[,] arrMainTextFromRanges;

        /// <summary>
        /// A list of all acronyms in the document
        /// </summary>
        public string strAcrosInDoc;

        /// <summary>
        /// A list of all the proper nouns in the document
        /// </summary>
        public string strCappedPhrasesInDoc;

        /// <summary>
        /// The text of the document being checked
        /// </summary>
        public string strDocumentText;

        /// <summary>
        /// Memory logger for the fix
        /// </summary>
        public MemoryLogger logger;

        /// <summary>
        /// First response to a query
        /// </summary>
        public string[,] arrMainFixArray;

        /// <summary>
        /// Second response to a query
        /// </summary>
        public string[,] arrReverseFixArray;
        
        /// <summary>
        /// Bespoke Style Interface items
        /// </summary>
        public StyleResults oStyle;

        /// <summary>
        /// Row groupings of the errors for the test
        /// </summary>
        public int[,] arrErrorGroupingsMain;
        /// <summary>
        /// Descriptive text for each row of the query
        /// </summary>
        public string[] arrDescriptionText;

        /// <summary>
        /// Choices of query based on the instance of the test
        /// </summary>
        public string[,] arrMainOptionButton;

        /// <summary>
        /// Choices of query based on the instance of the test
        /// </summary>
        public string[,] arrReverseOptionButton;

        /// <summary>
        /// Returns the largest count in the given column
        /// </summary>
        private int iLargestCount(int iDirection)
        {
            // Starting at zero means an array with no rows, or a column holding only zero or
            // negative counts, yields 0. For column values 3, 7 and 2 the loop keeps 7. Both undo
            // builders use this result as their column count.
            int maxCount = 0;
            // GetUpperBound returns the last index, so the loop covers every row inclusively.
            // iDirection must be a valid column of arrCountResults, or the indexer throws.
            for (int i = 0; i <= arrCountResults.GetUpperBound(0); i++)
            {
                if (arrCountResults[i, iDirection] > maxCount)
                {
                    maxCount = arrCountResults[i, iDirection];
                }
            }
            return maxCount;
        }

        /// <summary>
        /// Changes the capitalisation of a word to ensure capitalisation matches the doc
        /// </summary>
        /// <param name="strOldWord"></param>
        /// <param name="strNewWord"></param>
        public void MatchCapitalization(string strOldWord, ref string strNewWord)
        {
            // When both words have the same length, case is copied position by position from the
            // old word, so the new letters keep their identity but take the old word's case
            // pattern. For example, old 'Grey' and new 'gray' give 'Gray' when TextAdjuster
            // reports only the first old character as upper case. Any position not reported as
            // upper case takes the lower-case form, including digits and punctuation.
            if (strNewWord.Length == strOldWord.Length)
            {
                string strMatched = string.Empty;
                for (int i = 0; i < strOldWord.Length; i++)
                {
                    // A one-character TextAdjuster is built for each position, so
                    // IsCharacterUppercase(0) tests just that single old character.
                    TextAdjuster oAdj = new TextAdjuster(strOldWord.Substring(i, 1));
                    if (oAdj.IsCharacterUppercase(0))
                    {
                        strMatched += strNewWord.Substring(i, 1).ToUpper();
                    }
                    else
                    {
                        strMatched += strNewWord.Substring(i, 1).ToLower();
                    }
                }
                // Assigning through the ref parameter is the only way the result reaches the
                // caller, because the method returns nothing.
                strNewWord = string.Copy(strMatched);
            }
            else
            {
                // When the lengths differ, the rule depends on the check. Tests 1 and 2 reshape
                // the word around resource string 1376139971. Tests 3, 4, 6 and 8 apply the old
                // word's overall case pattern. Every other test capitalises only the first letter,
                // and only in a narrow case.
                if (FunctionChooser == 1 || FunctionChooser == 2)
                {
                    // Only a difference of one or two characters is handled, in either direction.
                    // A larger difference leaves strNewWord exactly as it was passed in.
                    int lengthDifference = strNewWord.Length - strOldWord.Length;
                    if (lengthDifference == 1 || lengthDifference == -1)
                    {
                        // The reshaping is skipped when either word contains resource string
                        // 1376139296. In that case the new word keeps the spelling the caller
                        // built.
                        if (strNewWord.IndexOf(ResourceLoader.ResolveString(1376139296)) == -1)
                        {
                            if (strOldWord.IndexOf(ResourceLoader.ResolveString(1376139296)) == -1)
                            {
                                // If the old word lacks resource string 1376139971, the result is
                                // the old word with that string inserted where the new word has
                                // it. For example, with the string at index 3 of the new word, the
                                // result is the first three old characters, then the string, then
                                // the rest of the old word. If the old word has the string, every
                                // occurrence is removed, the first character is kept as is and the
                                // rest are lowered.
                                int hyphenPos = strOldWord.IndexOf(ResourceLoader.ResolveString(1376139971));
                                if (hyphenPos == -1)
                                {
                                    hyphenPos = strNewWord.IndexOf(ResourceLoader.ResolveString(1376139971));
                                    strNewWord = strOldWord.Substring(0, hyphenPos) + ResourceLoader.ResolveString(1376139971) + strOldWord.Substring(hyphenPos, strOldWord.Length - hyphenPos);
                                }
                                else
                                {
                                    strNewWord = strOldWord.Replace(ResourceLoader.ResolveString(1376139971), string.Empty);
                                    strNewWord = strNewWord.Substring(0, 1) + strNewWord.Substring(1, strNewWord.Length - 1).ToLower();
                                }
                            }
                        }
                    }
                    else if (lengthDifference == 2 || lengthDifference == -2)
                    {
                        if (strNewWord.IndexOf(ResourceLoader.ResolveString(1376139296)) == -1)
                        {
                            if (strOldWord.IndexOf(ResourceLoader.ResolveString(1376139296)) == -1)
                            {
                                int hyphenPos = strOldWord.IndexOf(ResourceLoader.ResolveString(1376139971));
                                if (hyphenPos == -1)
                                {
                                    hyphenPos = strNewWord.IndexOf(ResourceLoader.ResolveString(1376139971));
                                    strNewWord = strOldWord.Substring(0, hyphenPos) + ResourceLoader.ResolveString(1376139971) + strOldWord.Substring(hyphenPos, strOldWord.Length - hyphenPos);
                                }
                                else
                                {
                                    strNewWord = strOldWord.Replace(ResourceLoader.ResolveString(1376139971), string.Empty);
                                    strNewWord = strNewWord.Substring(0, 1) + strNewWord.Substring(1, strNewWord.Length - 1).ToLower();
                                    hyphenPos = strOldWord.LastIndexOf(ResourceLoader.ResolveString(1376139971));
                                    if (hyphenPos > -1 && hyphenPos != strOldWord.IndexOf(ResourceLoader.ResolveString(1376139971)))
                                    {
                                        strNewWord = strNewWord.Substring(0, 1) + strNewWord.Substring(1, strNewWord.Length - 1).ToLower();
                                    }
                                }
                            }
                        }
                    }
                }
                else if (FunctionChooser == 4 || FunctionChooser == 6 || FunctionChooser == 3 || FunctionChooser == 8)
                {
                    // An old word equal to its own lower-case form, which includes words with no
                    // letters at all, makes the new word entirely lower case. An old word equal to
                    // its upper-case form makes the new word entirely upper case.
                    if (strOldWord.ToLower() == strOldWord)
                    {
                        strNewWord = strNewWord.ToLower();
                    }
                    else if (strOldWord.ToUpper() == strOldWord)
                    {
                        strNewWord = strNewWord.ToUpper();
                    }
                    else
                    {
                        // A mixed-case old word holds at least one upper-case and one lower-case
                        // letter, so it has at least two characters, which the second-character
                        // test needs. The first new character follows the old first character, and
                        // all the rest follow the old second character. Old 'Colour' with new
                        // 'color' gives 'Color'. Old 'McKay' with new 'mckee' gives 'Mckee',
                        // because the old 'c' is lower case.
                        TextAdjuster oAdj = new TextAdjuster(strOldWord.Substring(0, 1));
                        string strFirst = string.Empty;
                        if (oAdj.IsCharacterUppercase(0))
                        {
                            strFirst = strNewWord.Substring(0, 1).ToUpper();
                        }
                        else
                        {
                            strFirst = strNewWord.Substring(0, 1).ToLower();
                        }

                        oAdj = new TextAdjuster(strOldWord.Substring(1, 1));
                        if (oAdj.IsCharacterUppercase(0))
                        {
                            strNewWord = strFirst + strNewWord.Substring(1, strNewWord.Length - 1).ToUpper();
                        }
                        else
                        {
                            strNewWord = strFirst + strNewWord.Substring(1, strNewWord.Length - 1).ToLower();
                        }
                    }
                }
                else
                {
                    // Every other test changes only one case, and only when all of these hold: the
                    // words share a first letter ignoring case, and the old word starts with a
                    // character equal to its upper-case form and is otherwise lower case. The new
                    // word must also be entirely lower case and longer than one character. Old
                    // 'Colour' with new 'color' gives 'Color', while old 'COLOUR' leaves 'color'
                    // untouched.
                    if (strNewWord.Substring(0, 1).ToUpper() == strOldWord.Substring(0, 1).ToUpper())
                    {
                        if (strOldWord.Substring(0, 1).ToUpper() == strOldWord.Substring(0, 1))
                        {
                            if (strNewWord.Length > 1)
                            {
                                if (strNewWord.ToLower() == strNewWord)
                                {
                                    if (strOldWord.Substring(1, strOldWord.Length - 1).ToLower() == strOldWord.Substring(1, strOldWord.Length - 1))
                                    {
                                        strNewWord = strNewWord.Substring(0, 1).ToUpper() + strNewWord.Substring(1, strNewWord.Length - 1);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the fix array based on the criteria for the current test
        /// </summary>
        /// <param name="iMain"></param>
        /// <returns></returns>
        public string[,] BuildFixArray(int iMain = 0 )
        {
            // The output has the same shape as arrTextFromRanges. Cells with no text, and cells
            // whose build throws, stay null.
            string[,] arrFixArray = new string[arrTextFromRanges.GetUpperBound(0) + 1, (arrTextFromRanges.GetUpperBound(1)) + 1];
            // A dictionary object is created on every call. Only tests 20 and 26 load a file into
            // it, and only their branch passes it on to CaseCorrector.
            NetSpell.SpellChecker.Dictionary.WordDictionary oSpell = new NetSpell.SpellChecker.Dictionary.WordDictionary();
            // Stays true unless test 12 finds a qualifying bespoke style setting below. Test 12's
            // fix then uses this flag to decide whether the typo or the correction comes first in
            // the text it builds.
            bool blnFullParagraph = true;

            // The single bar evaluates both comparisons. For these plain integer tests it gives
            // the same result as a short-circuit or.
            if (FunctionChooser == 20 | FunctionChooser == 26)
            {
                // CodeBase is a URI, so its path part is unescaped back to file-system form before
                // the directory is taken; for example, %20 becomes a space. Two resource strings
                // are then appended to that directory to reach the dictionary file that Initialize
                // loads.
                string strDictionaryPath = Path.GetDirectoryName(System.Uri.UnescapeDataString(new System.UriBuilder(Assembly.GetExecutingAssembly().CodeBase).Path)) + ResourceLoader.ResolveString(1376139287);
                strDictionaryPath += ResourceLoader.ResolveString(1376134096);
                oSpell.DictionaryFile = strDictionaryPath;
                //Load the spell checker dictionary
                oSpell.Initialize();
            }
            else if (FunctionChooser == 12)
            {
                // A null oStyle, or one reporting no bespoke style, leaves blnFullParagraph true
                // for test 12.
                if (oStyle != null)
                {
                    if (oStyle.BespokeExists)
                    {
                        // Rows with an empty name in column 0 are skipped. The first named row
                        // whose value in column 1 differs from resource string 1376129615 sets the
                        // flag false and ends the scan, so one such setting is enough.
                        for (int i = 0; i <= oStyle.arrSettings.GetUpperBound(0); i++)
                        {
                            if (!string.IsNullOrEmpty(oStyle.arrSettings[i, 0]))
                            {
                                if (oStyle.arrSettings[i, 1] != ResourceLoader.ResolveString(1376129615))
                                {
                                    blnFullParagraph = false;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // Each row i is one item of the check and each column j one instance of it. Cells are
            // visited row by row, left to right, which the duplicate reuse below relies on.
            for (int i = 0; i <= arrTextFromRanges.GetUpperBound(0); i++)
            {
                for (int j = 0; j <= (arrTextFromRanges.GetUpperBound(1)); j++)
                {
                    bool blnBuildFix = true;

                    // Null or empty text means the cell has no instance, so no fix is built and
                    // the output cell stays null.
                    if (string.IsNullOrEmpty(arrTextFromRanges[i, j]))
                    {
                        blnBuildFix = false;
                    }
                    else
                    {
                        // reuse the result of an identical earlier range
                        if (j > 0)
                        {
                            // Every earlier column with the same raw text is checked, and the loop
                            // does not stop at the first match. Since earlier duplicates were
                            // themselves copied, they all hold one value. With texts 'a', 'b',
                            // 'a', column 2 takes column 0's fix. Tests whose fix depends on the
                            // column, such as 12, 16, 18 and the intClassicRow tests, therefore
                            // reuse the first column's result for repeated text.
                            for (int k = 0; k < j; k++)
                            {
                                if (arrTextFromRanges[i, j] == arrTextFromRanges[i, k])
                                {
                                    // copy the value
                                    arrFixArray[i, j] = arrFixArray[i, k];
                                    blnBuildFix = false;
                                }
                            }
                        }
                    }

                    if (blnBuildFix)
                    {
                        // Every branch works on the trimmed text. Only the duplicate check above
                        // and test 25 read the raw, untrimmed cell.
                        string strOldString = arrTextFromRanges[i, j].Trim();
                        // The upper-case copy lets branches match without regard to case by
                        // comparing it with upper-cased criteria through IndexOf.
                        string strOldStringUpper = strOldString.ToUpper();
                        string strNewWord = string.Empty;

                        // A failure in one cell is caught below: it is logged and sets
                        // blnHitError, and the cell stays null. The loops then continue with the
                        // next cell.
                        try
                        {
                            int intGroup = 0; int intClassicRow = 0;
                            switch (FunctionChooser)
                            {
                                case 20:
                                case 21:
                                case 22:
                                case 23:
                                case 24:
                                case 25:
                                case 26:
                                    // For tests 20–26, intClassicRow becomes the row in
                                    // arrCountResultsClassic used for column j. It is the j-th row
                                    // of group intGroup that qualifies for this direction. For
                                    // example, if j is 1 and rows 3 and 5 qualify, intClassicRow is 5. If
                                    // too few rows qualify, intClassicRow is left as a count, not a row
                                    // found by the search.
                                    intGroup = arrCountResults[i, 2];
                                    for (int k = 0; k <= arrCountResultsClassic.GetUpperBound(0); k++)
                                    {
                                        if (arrCountResultsClassic[k, 0] == intGroup)
                                        {
                                            bool qualifiedMatch = false;
                                            switch (FunctionChooser)
                                            {
                                                case 20:
                                                case 21:
                                                case 22:
                                                case 23:
                                                case 24:
                                                case 25:
                                                case 26:
                                                    // The main direction (iMain 0) takes rows whose
                                                    // columns 1 and 2 differ. Any other iMain takes rows
                                                    // where those columns are equal.
                                                    if (iMain == 0)
                                                    {
                                                        if (arrCountResultsClassic[k, 1] != arrCountResultsClassic[k, 2])
                                                        {
                                                            qualifiedMatch = true;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (arrCountResultsClassic[k, 1] == arrCountResultsClassic[k, 2])
                                                        {
                                                            qualifiedMatch = true;
                                                        }
                                                    }
                                                    break;
                                            }
                                            if (qualifiedMatch)
                                            {
                                                // The counter starts at 0, so for column 0 the first
                                                // qualifying row is taken at once and the search
                                                // stops there.
                                                if (intClassicRow == j)
                                                {
                                                    intClassicRow = k;
                                                    break;
                                                }
                                                else
                                                {
                                                    intClassicRow += 1;
                                                }
                                            }
                                        }
                                    }
                                    break;
                            }


                            switch (FunctionChooser)
                            {
                                // Tests 1 and 2 try their rules in order and stop at the first
                                // that applies. First, exact containment of either variant swaps
                                // it for the other in either direction. Test 1 then tries a
                                // case-insensitive match. Next, the two resource-string checks
                                // convert between forms. Only when none applies does iMain choose
                                // a whole replacement, and every outcome is then recased.
                                case 1:
                                case 2:
                                    if (strOldString.IndexOf(arrStringResults[i, 0]) > -1)
                                    {
                                        // Replace is ordinal and changes every occurrence, so a
                                        // text that holds the variant twice has both occurrences
                                        // swapped.
                                        strNewWord = strOldString.Replace(arrStringResults[i, 0], arrStringResults[i, 1]);
                                    }
                                    else if (strOldString.IndexOf(arrStringResults[i, 1]) > -1)
                                    {
                                        strNewWord = strOldString.Replace(arrStringResults[i, 1], arrStringResults[i, 0]);
                                    }
                                    else if (FunctionChooser == 1 && strOldStringUpper.IndexOf(arrStringResults[i, 0].ToUpper()) > -1)
                                    {
                                        // When the match differs only in case, ProcessHyphenDash
                                        // copies the other variant's resource-string pattern onto
                                        // the found text. The found text keeps its own letters and
                                        // their case.
                                        strNewWord = ProcessHyphenDash(arrStringResults[i, 1], strOldString);
                                    }
                                    else if (FunctionChooser == 1 && strOldStringUpper.IndexOf(arrStringResults[i, 1].ToUpper()) > -1)
                                    {
                                        strNewWord = ProcessHyphenDash(arrStringResults[i, 0], strOldString);
                                    }
                                    else if (strOldString.IndexOf(ResourceLoader.ResolveString(1376139296)) > -1)
                                    {
                                        //replaces spaces with hyphens
                                        strNewWord = strOldString.Replace(' ', '-');
                                    }
                                    else if (strOldString.IndexOf(ResourceLoader.ResolveString(1376139971)) > -1)
                                    {
                                        //strips the hyphen from the string
                                        if (FunctionChooser == 1)
                                        {
                                            // Test 1 turns each literal '-' into a space. Test 2
                                            // instead deletes resource string 1376139971 and joins
                                            // the parts around it.
                                            strNewWord = strOldString.Replace('-', ' ');
                                        }
                                        else
                                        {
                                            strNewWord = strOldString.Replace(ResourceLoader.ResolveString(1376139971), string.Empty);
                                        }
                                    }
                                    else
                                    {
                                        // When no rule above matched, the direction picks the
                                        // whole variant: column 1 for the main direction and
                                        // column 0 for the reverse.
                                        if (iMain == 0)
                                        {
                                            strNewWord = string.Copy(arrStringResults[i, 1]);
                                        }
                                        else
                                        {
                                            strNewWord = string.Copy(arrStringResults[i, 0]);
                                        }
                                    }

                                    // Recasing applies to every outcome of tests 1 and 2. When the
                                    // length changed by one or two characters, MatchCapitalization
                                    // may instead rebuild the word from the old one.
                                    MatchCapitalization(strOldString, ref strNewWord);
                                    break;
                                // Test 9 toggles between forms. Text with resource string
                                // 1376139971 has each literal '-' turned into a space. Otherwise,
                                // text with 1376139296 has each space turned into '-'. Text with
                                // neither keeps an empty fix, and no recasing is applied.
                                case 9:
                                    if (strOldString.IndexOf(ResourceLoader.ResolveString(1376139971)) > -1)
                                    {
                                        strNewWord = strOldString.Replace('-', ' ');
                                    }
                                    else if (strOldString.IndexOf(ResourceLoader.ResolveString(1376139296)) > -1)
                                    {
                                        strNewWord = strOldString.Replace(' ', '-');
                                    }
                                    break;
                                case 4:
                                    // Test 4 replaces within the upper-cased text: column 2 by
                                    // column 3 in the main direction, and the reverse otherwise.
                                    // Because both sides are upper-cased the match ignores case,
                                    // but the interim result is all capitals. MatchCapitalization
                                    // at the end restores the old case pattern.
                                    if (iMain == 0)
                                    {
                                        strNewWord = strOldStringUpper.Replace(arrStringResults[i, 2].ToUpper(), arrStringResults[i, 3].ToUpper());
                                    }
                                    else
                                    {
                                        strNewWord = strOldStringUpper.Replace(arrStringResults[i, 3].ToUpper(), arrStringResults[i, 2].ToUpper());
                                    }

                                    // Sub-type 11 adjusts endings of the upper-cased result. A
                                    // length above 3 means at least four characters, which the
                                    // four-character cut below needs. A three-character ending
                                    // equal to one resource string has its last character swapped.
                                    // An ending equal to another has its last four characters
                                    // replaced. After that, any occurrence of resource string
                                    // 1376147964 is replaced whenever 1376147951 is present.
                                    if (arrCountResults[i, 2] == 11)
                                    {
                                        if (strNewWord.Length > 3)
                                        {
                                            if (strNewWord.Substring(strNewWord.Length - 3, 3) == ResourceLoader.ResolveString(1376147844))
                                            {
                                                strNewWord = strNewWord.Substring(0, strNewWord.Length - 1) + ResourceLoader.ResolveString(1376147850);
                                            }
                                            else if (strNewWord.Substring(strNewWord.Length - 3, 3).ToUpper() == ResourceLoader.ResolveString(1376147859))
                                            {
                                                strNewWord = strNewWord.Substring(0, strNewWord.Length - 4) + ResourceLoader.ResolveString(1376147865);
                                            }
                                            if (strNewWord.IndexOf(ResourceLoader.ResolveString(1376147951)) > -1)
                                            {
                                                strNewWord = strNewWord.Replace(ResourceLoader.ResolveString(1376147964), ResourceLoader.ResolveString(1376147909));
                                            }
                                        }
                                    }
                                    else if (arrCountResults[i, 2] == 12)
                                    {
                                        // Sub-type 12 applies only when the new word starts with
                                        // one of two resource prefixes. The whole upper-cased old
                                        // text is then looked up in a fixed list of pairs. The
                                        // last two entries map to each other, so that pair swaps
                                        // both ways. Text not in the list keeps the replaced word.
                                        if (strNewWord.IndexOf(ResourceLoader.ResolveString(1376147914)) == 0 || strNewWord.IndexOf(ResourceLoader.ResolveString(1376147920)) == 0)
                                        {
                                            if (strOldStringUpper == ResourceLoader.ResolveString(1376147751))
                                            {
                                                strNewWord = ResourceLoader.ResolveString(1376147789);
                                            }
                                            else if (strOldStringUpper == ResourceLoader.ResolveString(1376147765))
                                            {
                                                strNewWord = ResourceLoader.ResolveString(1376147803);
                                            }
                                            else if (strOldStringUpper == ResourceLoader.ResolveString(1376147712))
                                            {
                                                strNewWord = ResourceLoader.ResolveString(1376147126);
                                            }
                                            else if (strOldStringUpper == ResourceLoader.ResolveString(1376147738))
                                            {
                                                strNewWord = ResourceLoader.ResolveString(1376147072);
                                            }
                                            else if (strOldStringUpper == ResourceLoader.ResolveString(1376147818))
                                            {
                                                strNewWord = ResourceLoader.ResolveString(1376147837);
                                            }
                                            else if (strOldStringUpper == ResourceLoader.ResolveString(1376147837))
                                            {
                                                strNewWord = ResourceLoader.ResolveString(1376147818);
                                            }
                                        }
                                    }
                                    // Recasing after test 4 either copies case letter by letter
                                    // or, when the length changed, applies the old word's overall
                                    // case pattern.
                                    MatchCapitalization(strOldString, ref strNewWord);
                                    break;
                                case 5:
                                    // Each entry of the spelled list is paired with its index: a
                                    // numeral selects an entry by index, and a matched entry
                                    // yields its index as digits. The lookup therefore works in
                                    // both directions.
                                    NumbersInText oNums = new NumbersInText(string.Empty);
                                    string[] arrWhole = oNums.ListSpelledNumbers();
                                    TextAdjuster oAdj = new TextAdjuster(strOldString);
                                    // A numeric text above zero is replaced by the entry at that
                                    // index, so '7' becomes entry 7. A value Convert.ToInt32
                                    // cannot read, or an index beyond the list, throws and is
                                    // logged by the catch below. Zero or less gives resource
                                    // string 1376147091 instead.
                                    if (oAdj.IsNumeric())
                                    {
                                        if (Convert.ToInt32(strOldString) > 0)
                                        {
                                            strNewWord = arrWhole[Convert.ToInt32(strOldString)];
                                        }
                                        else
                                        {
                                            //no fix - fail safe if something has gone wrong
                                            strNewWord = ResourceLoader.ResolveString(1376147091);
                                        }
                                    }
                                    else
                                    {
                                        //check for a word or words
                                        strOldString = strOldString.Replace(' ', '-').ToLower();

                                        //search the array
                                        for (int k = 0; k <= arrWhole.GetUpperBound(0); k++)
                                        {
                                            // Word forms are compared in lower case with spaces
                                            // turned into '-', so a two-word spelling written with
                                            // a space matches a hyphenated entry. The index of the
                                            // first equal entry becomes the fix in digits. No
                                            // match leaves the fix empty.
                                            if (strOldString == arrWhole[k])
                                            {
                                                strNewWord = Convert.ToString(k);
                                                break;
                                            }
                                        }
                                    }

                                    break;
                                case 3:
                                case 6:
                                case 8:
                                    // Tests 3, 6 and 8 take the whole variant for the direction:
                                    // column 1 for the main direction and column 0 for the
                                    // reverse.
                                    if (iMain == 0)
                                    {
                                        strNewWord = string.Copy(arrStringResults[i, 1]);
                                    }
                                    else
                                    {
                                        strNewWord = string.Copy(arrStringResults[i, 0]);
                                    }

                                    // For test 6, a text that starts with column 0
                                    // (case-sensitive) and is longer keeps its extra ending. With
                                    // column 0 'cat', column 1 'dog' and text 'cats', the main fix
                                    // is 'dogs'. The same ending is appended in the reverse
                                    // direction.
                                    if (FunctionChooser == 6)
                                    {
                                        if (strOldString.Length > arrStringResults[i, 0].Length)
                                        {
                                            if (strOldString.IndexOf(arrStringResults[i, 0]) == 0)
                                            {
                                                string strApp = strOldString.Substring(arrStringResults[i, 0].Length, strOldString.Length - arrStringResults[i, 0].Length);
                                                strNewWord += strApp;
                                            }
                                        }
                                    }
                                    //matchcaps
                                    if (FunctionChooser != 3)
                                    {
                                        MatchCapitalization(strOldString, ref strNewWord);
                                    }
                                    else
                                    {
                                        // Test 3 keeps the variant's own case when the row's
                                        // sub-type is 1 and recases it otherwise. Tests 6 and 8
                                        // are always recased.
                                        if (arrCountResults[i, 2] != 1)
                                        {
                                            MatchCapitalization(strOldString, ref strNewWord);
                                        }
                                    }
                                    break;
                                case 10:
                                    // Test 10 replaces column 0 with column 1 in the main
                                    // direction, and the reverse otherwise. The result is then
                                    // adjusted by the resource-string rules that follow.
                                    if (iMain == 0)
                                    {
                                        strNewWord = strOldString.Replace(arrStringResults[i, 0], arrStringResults[i, 1]);
                                    }
                                    else
                                    {
                                        strNewWord = strOldString.Replace(arrStringResults[i, 1], arrStringResults[i, 0]);
                                    }

                                    // If the replacement changed nothing, the fix becomes the old
                                    // text with resource string 1376140629 removed.
                                    if (strOldString == strNewWord.Trim()) {
                                        strNewWord = strOldString.Replace(ResourceLoader.ResolveString(1376140629), string.Empty);
                                    }

                                    // Any occurrence of resource string 1376140637, wherever it
                                    // sits, causes the last character of the fix to be dropped.
                                    if (strNewWord.IndexOf(ResourceLoader.ResolveString(1376140637)) > -1) {
                                        strNewWord = strNewWord.Substring(0, strNewWord.Length - 1);
                                    }

                                    // When 1376140629 is present and the last two characters equal
                                    // 1376147174, 1376140629 is appended once more.
                                    if (strNewWord.IndexOf(ResourceLoader.ResolveString(1376140629)) > -1) {
                                        if (strNewWord.Substring(strNewWord.Length - 2, 2) == ResourceLoader.ResolveString(1376147174)) {
                                            strNewWord += ResourceLoader.ResolveString(1376140629);
                                        }
                                    }
                                    break;
                                case 11:
                                    string strTempStr = string.Empty;
                                    // Test 11 starts the fix from the variant for the direction:
                                    // column 2 for the main direction and column 3 for the
                                    // reverse. It then looks for the other variant in the old
                                    // text, ignoring case.
                                    if (iMain == 1)
                                    {
                                        strNewWord = string.Copy(arrStringResults[i, 3]);
                                        strTempStr = string.Copy(arrStringResults[i, 2]);
                                    }
                                    else
                                    {
                                        strNewWord = string.Copy(arrStringResults[i, 2]);
                                        strTempStr = string.Copy(arrStringResults[i, 3]);
                                    }
                                    string strLookFor = strTempStr.ToUpper();

                                    // If the other variant occurs, each of two suffix forms found
                                    // after it adds its own ending, and both may apply. Otherwise,
                                    // unless the fix already ends in resource string 1376139364,
                                    // the same two checks are made after the text in column 4.
                                    if (strOldStringUpper.IndexOf(strLookFor) > -1)
                                    {
                                        if (strOldStringUpper.IndexOf(strLookFor + ResourceLoader.ResolveString(1376139364)) > -1)
                                        {
                                            strNewWord += ResourceLoader.ResolveString(1376139938);
                                        }
                                        if (strOldStringUpper.IndexOf(strLookFor + ResourceLoader.ResolveString(1376147183)) > -1)
                                        {
                                            strNewWord += ResourceLoader.ResolveString(1376139904);
                                        }
                                    }
                                    else if (strNewWord.Substring(strNewWord.Length - 1, 1).ToUpper() != ResourceLoader.ResolveString(1376139364))
                                    {
                                        strTempStr = string.Copy(arrStringResults[i, 4]);

                                        string strTempStrTwo = strTempStr.ToUpper();
                                        if (strOldStringUpper.IndexOf(strTempStrTwo + ResourceLoader.ResolveString(1376139364)) > -1)
                                        {
                                            strNewWord += ResourceLoader.ResolveString(1376139938);
                                        }
                                        if (strOldStringUpper.IndexOf(strTempStrTwo + ResourceLoader.ResolveString(1376147183)) > -1)
                                        {
                                            strNewWord += ResourceLoader.ResolveString(1376139904);
                                        }
                                    }
                                    break;
                                case 12:
                                    {
                                        // Column 0 may hold several forms separated by the
                                        // character with code 124. The first non-empty form
                                        // becomes the typo text. If every form is empty, the typo
                                        // stays empty.
                                        string[] arrMiniVariants = arrStringResults[i, 0].Split(Convert.ToChar(124));
                                        string localtypo = string.Empty;
                                        for (int k = 0; k < arrMiniVariants.Length; k++)
                                        {
                                            if (!string.IsNullOrEmpty(arrMiniVariants[k]))
                                            {
                                                localtypo = arrMiniVariants[k];
                                                break;
                                            }
                                        }

                                        // Every column before the last instance, as counted in
                                        // arrCountResults[i, 0], gets a combined
                                        // typo-and-correction text. The last column gets the typo
                                        // alone, with any suffix. With a count of 4, columns 0 to
                                        // 2 take the first path and column 3 the second.
                                        if (j < arrCountResults[i, 0] - 1)
                                        {
                                            string theCorrection = arrStringResults[i, 2];
                                            // Outside full-paragraph mode, the typo is extended by
                                            // the first of three suffixes found directly after it
                                            // in the old text. The fix then reads typo, separator,
                                            // correction and closing string.
                                            if (!blnFullParagraph)
                                            {
                                                if (strOldString.IndexOf(localtypo + ResourceLoader.ResolveString(1376139904)) > -1)
                                                {
                                                    localtypo = localtypo + ResourceLoader.ResolveString(1376139904);
                                                }
                                                else if (strOldString.IndexOf(localtypo + ResourceLoader.ResolveString(1376139938)) > -1)
                                                {
                                                    localtypo = localtypo + ResourceLoader.ResolveString(1376139938);
                                                }
                                                else if (strOldString.IndexOf(localtypo + ResourceLoader.ResolveString(1376139963)) > -1)
                                                {
                                                    localtypo = localtypo + ResourceLoader.ResolveString(1376139963);
                                                }
                                                strNewWord = localtypo + ResourceLoader.ResolveString(1376132915) + theCorrection + ResourceLoader.ResolveString(1376139445);
                                            }
                                            else
                                            {
                                                // In full-paragraph mode the order reverses and the
                                                // correction comes first. A correction not ending in
                                                // resource string 1376139938 takes the first suffix
                                                // found after the typo. If the correction already
                                                // ends that way, the suffix goes on the typo
                                                // instead, and only when the old text ends in that
                                                // string and the typo does not.
                                                if (theCorrection.Substring(theCorrection.Length - 1, 1) != ResourceLoader.ResolveString(1376139938))
                                                {
                                                    if (strOldString.IndexOf(localtypo + ResourceLoader.ResolveString(1376139904)) > -1)
                                                    {
                                                        theCorrection = theCorrection + ResourceLoader.ResolveString(1376139904);
                                                    }
                                                    else if (strOldString.IndexOf(localtypo + ResourceLoader.ResolveString(1376139938)) > -1)
                                                    {
                                                        theCorrection = theCorrection + ResourceLoader.ResolveString(1376139938);
                                                    }
                                                    else if (strOldString.IndexOf(localtypo + ResourceLoader.ResolveString(1376139963)) > -1)
                                                    {
                                                        theCorrection = theCorrection + ResourceLoader.ResolveString(1376139963);
                                                    }
                                                }
                                                else
                                                {
                                                    if (strOldString.Substring(strOldString.Length - 1, 1) == ResourceLoader.ResolveString(1376139938))
                                                    {
                                                        if (localtypo.Substring(localtypo.Length - 1, 1) != ResourceLoader.ResolveString(1376139938))
                                                        {
                                                            if (strOldString.IndexOf(localtypo + ResourceLoader.ResolveString(1376139904)) > -1)
                                                            {
                                                                localtypo = localtypo + ResourceLoader.ResolveString(1376139904);
                                                            }
                                                            else if (strOldString.IndexOf(localtypo + ResourceLoader.ResolveString(1376139938)) > -1)
                                                            {
                                                                localtypo = localtypo + ResourceLoader.ResolveString(1376139938);
                                                            }
                                                            else if (strOldString.IndexOf(localtypo + ResourceLoader.ResolveString(1376139963)) > -1)
                                                            {
                                                                localtypo = localtypo + ResourceLoader.ResolveString(1376139963);
                                                            }
                                                        }
                                                    }
                                                }
                                                strNewWord = theCorrection + ResourceLoader.ResolveString(1376132915) + localtypo + ResourceLoader.ResolveString(1376139445);
                                            }
                                        }
                                        else
                                        {
                                            // For the last column, suffixes after the correction
                                            // are checked first, ignoring case, and then suffixes
                                            // after the typo. The first hit decides which ending
                                            // the typo carries. With no hit, the plain typo is
                                            // used.
                                            if (strOldStringUpper.IndexOf(arrStringResults[i, 2].ToUpper() + ResourceLoader.ResolveString(1376139364)) > -1)
                                            {
                                                strNewWord = localtypo + ResourceLoader.ResolveString(1376139938);
                                            }
                                            else if (strOldStringUpper.IndexOf(arrStringResults[i, 2].ToUpper() + ResourceLoader.ResolveString(1376147183)) > -1)
                                            {
                                                strNewWord = localtypo + ResourceLoader.ResolveString(1376139904);
                                            }
                                            else if (strOldStringUpper.IndexOf(arrStringResults[i, 2].ToUpper() + ResourceLoader.ResolveString(1376147186)) > -1)
                                            {
                                                strNewWord = localtypo + ResourceLoader.ResolveString(1376139963);
                                            }
                                            else if (strOldString.IndexOf(localtypo + ResourceLoader.ResolveString(1376139938)) > -1)
                                            {
                                                strNewWord = localtypo + ResourceLoader.ResolveString(1376139938);
                                            }
                                            else if (strOldString.IndexOf(localtypo + ResourceLoader.ResolveString(1376139904)) > -1)
                                            {
                                                strNewWord = localtypo + ResourceLoader.ResolveString(1376139904);
                                            }
                                            else if (strOldString.IndexOf(localtypo + ResourceLoader.ResolveString(1376139963)) > -1)
                                            {
                                                strNewWord = localtypo + ResourceLoader.ResolveString(1376139963);
                                            }
                                            else
                                            {
                                                strNewWord = localtypo;
                                            }
                                        }
                                        break;
                                    }
                                case 14:
                                    // Test 14 uses column 1 as the fix. It adds one of two endings
                                    // when the old text shows column 1 followed by the matching
                                    // suffix, ignoring case; otherwise column 1 is used alone.
                                    if (strOldStringUpper.IndexOf(arrStringResults[i, 1].ToUpper() + ResourceLoader.ResolveString(1376139364)) > -1)
                                    {
                                        strNewWord = arrStringResults[i, 1] + ResourceLoader.ResolveString(1376139938);
                                    }
                                    else if (strOldStringUpper.IndexOf(arrStringResults[i, 1].ToUpper() + ResourceLoader.ResolveString(1376147183)) > -1)
                                    {
                                        strNewWord = arrStringResults[i, 1] + ResourceLoader.ResolveString(1376139904);
                                    }
                                    else
                                    {
                                        strNewWord = arrStringResults[i, 1];
                                    }
                                    break;
                                case 16:
                                    // Test 16 reads the criteria row at index j, not i, and looks
                                    // it up case-insensitively in the bespoke find column. The
                                    // first match supplies the replacement from column 1, and no
                                    // match leaves the fix empty. Errors inside this lookup are
                                    // caught here without logging or setting blnHitError. The cell
                                    // then receives whatever fix had been set.
                                    if (oStyle.BespokeExists)
                                    {
                                        try
                                        {
                                            string strFind = arrStringResults[j, 0].ToUpper();
                                            for (int k = 0; k <= oStyle.arrFindReplace.GetUpperBound(0); k++)
                                            {
                                                if (!string.IsNullOrEmpty(oStyle.arrFindReplace[k, 0]))
                                                {
                                                    if (strFind == oStyle.arrFindReplace[k, 0].ToUpper())
                                                    {
                                                        strNewWord = oStyle.arrFindReplace[k, 1];
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            // current code makes some unsafe assumptions about valid array bounds, etc
                                        }
                                    }
                                    break;
                                // Tests 7 and 32, like 27, 29 and 30 below, build no fix. Their
                                // cells therefore receive an empty string, not null.
                                case 7:
                                case 32:
                                    break;
                                case 18:
                                    // Test 18 treats column 0 specially: it gets the first part of
                                    // column 1, split on character code 124. Later columns treat
                                    // the first column's text as the sentence and search it for
                                    // column 2 followed by either suffix, to build a noun form.
                                    if (j > 0)
                                    {
                                        string localsentence = arrTextFromRanges[i, 0].Trim();
                                        localsentence = localsentence.ToUpper();
                                        string localnoun = string.Empty;
                                        if (localsentence.IndexOf(arrStringResults[i, 2].ToUpper() + ResourceLoader.ResolveString(1376139364)) > -1)
                                        {
                                            localnoun = arrStringResults[i, 2] + ResourceLoader.ResolveString(1376139938);
                                        }
                                        else if (localsentence.IndexOf(arrStringResults[i, 2].ToUpper() + ResourceLoader.ResolveString(1376147183)) > -1)
                                        {
                                            localnoun = arrStringResults[i, 2] + ResourceLoader.ResolveString(1376139904);
                                        }

                                        // A later column whose own text shows column 3 plus a
                                        // suffix gets column 2 with the matching ending. Failing
                                        // that, the noun form is used only when this column's text
                                        // occurs within the sentence. Otherwise column 2 is used
                                        // alone.
                                        if (strOldStringUpper.IndexOf(arrStringResults[i, 3].ToUpper() + ResourceLoader.ResolveString(1376139364)) > -1)
                                        {
                                            strNewWord = arrStringResults[i, 2] + ResourceLoader.ResolveString(1376139938);
                                        }
                                        else if (strOldStringUpper.IndexOf(arrStringResults[i, 3].ToUpper() + ResourceLoader.ResolveString(1376147183)) > -1)
                                        {
                                            strNewWord = arrStringResults[i, 2] + ResourceLoader.ResolveString(1376139904);
                                        }
                                        else if (!string.IsNullOrEmpty(localnoun))
                                        {
                                            if (localsentence.IndexOf(strOldStringUpper) > -1)
                                            {
                                                strNewWord = string.Copy(localnoun);
                                            }
                                            else
                                            {
                                                strNewWord = string.Copy(arrStringResults[i, 2]);
                                            }
                                        }
                                        else
                                        {
                                            strNewWord = string.Copy(arrStringResults[i, 2]);
                                        }
                                    }
                                    else
                                    {
                                        string[] arrOutput = arrStringResults[i, 1].Split(Convert.ToChar(124));
                                        strNewWord = string.Copy(arrOutput[0]);
                                    }
                                    break;
                                case 19:
                                    //full variant swap
                                    if (iMain == 0)
                                    {
                                        strNewWord = string.Copy(arrStringResults[i, 1]);
                                    }
                                    else
                                    {
                                        strNewWord = string.Copy(arrStringResults[i, 0]);
                                    }
                                    break;
                                case 20:
                                case 26:
                                    // arrCaseModes maps a variant index to the mode passed to
                                    // CorrectWord: index 7 to 1, 2 to 2 and 6 to 3, and every
                                    // other index from 0 to 10 to 0. If the chosen classic row
                                    // holds 6, mode 3 is passed. An index of 11 or more throws and
                                    // is logged.
                                    int[] arrCaseModes = new int[11];
                                    arrCaseModes[7] = 1;
                                    arrCaseModes[2] = 2;
                                    arrCaseModes[6] = 3;
                                    // A new CaseCorrector is built from the whole document text
                                    // for each cell. The main direction reads the variant index
                                    // from column 2 of the classic row found above, and the
                                    // reverse reads column 3.
                                    CaseCorrector oCaseCorrector = new CaseCorrector(strDocumentText);
                                    bool blnChanged = false;
                                    if (iMain == 0)
                                    {
                                        strNewWord = oCaseCorrector.CorrectWord(arrCaseModes[arrCountResultsClassic[intClassicRow, 2]], strOldString, strAcrosInDoc, strCappedPhrasesInDoc, ref blnChanged, oSpell);
                                    }
                                    else
                                    {
                                        strNewWord = oCaseCorrector.CorrectWord(arrCaseModes[arrCountResultsClassic[intClassicRow, 3]], strOldString, strAcrosInDoc, strCappedPhrasesInDoc, ref blnChanged, oSpell);
                                    }
                                    break;
                                case 21:
                                case 22:
                                    // Tests 21 and 22 take the symbol from
                                    // PunctuationSymbols(true) at the index held in column 2
                                    // (main) or column 3 (reverse) of the classic row found above.
                                    PunctuationSigns oPun = new PunctuationSigns();
                                    string[] arrPunctuationVariants = oPun.PunctuationSymbols(true);
                                    if (iMain == 0)
                                    {
                                        strNewWord = arrPunctuationVariants[arrCountResultsClassic[intClassicRow, 2]];
                                    }
                                    else
                                    {
                                        strNewWord = arrPunctuationVariants[arrCountResultsClassic[intClassicRow, 3]];
                                    }
                                    break;
                                case 23: //lower/upper words
                                case 24: //lower/upper words
                                    // Tests 23 and 24 flip the case of the first character by
                                    // ASCII code. Codes 65 to 90 (A to Z) gain 32 and codes 97 to
                                    // 122 (a to z) lose 32, so 'apple' gives 'Apple' and 'Berry'
                                    // gives 'berry'. At most one branch runs, because the ranges
                                    // do not overlap. A first character outside both ranges, such
                                    // as a digit, leaves the fix empty.
                                    int intAsc = Convert.ToInt32(Convert.ToChar(strOldString.Substring(0, 1)));
                                    if (intAsc >= 65 && intAsc <= 90)
                                    {
                                        strNewWord = Convert.ToString(Convert.ToChar(intAsc + 32)) + strOldString.Substring(1, strOldString.Length - 1);
                                    }

                                    if (intAsc >= 97 && intAsc <= 122)
                                    {
                                        strNewWord = Convert.ToString(Convert.ToChar(intAsc - 32)) + strOldString.Substring(1, strOldString.Length - 1);
                                    }
                                    break;
                                // Test 25 toggles resource string 1376140629. Text without it gets
                                // that string as its fix, and text that already has it gets an
                                // empty fix.
                                case 25:
                                    if (string.IsNullOrEmpty(arrTextFromRanges[i, j]))
                                    {
                                        strNewWord = ResourceLoader.ResolveString(1376140629);
                                    }
                                    else if (arrTextFromRanges[i, j].IndexOf(ResourceLoader.ResolveString(1376140629)) == -1)
                                    {
                                        strNewWord = ResourceLoader.ResolveString(1376140629);
                                    }
                                    else
                                    {
                                        strNewWord = string.Empty;
                                    }
                                    break;
                                case 27:
                                    break;
                                case 29:
                                    //not available for this method
                                    break;
                                case 30:
                                    //not available for this method
                                    break;
                            }
                            
                            // The result is copied into the cell even when it is empty, so after a
                            // successful pass a built cell is never null.
                            arrFixArray[i, j] = string.Copy(strNewWord);
                        }
                        catch (Exception errorObject)
                        {
                            // The log entry, at Critical severity, names the trimmed old text and
                            // whatever new text had been set before the failure.
                            string logstr = string.Empty;
                            logstr += ResourceLoader.ResolveString(1376147195);
                            logstr += ResourceLoader.ResolveString(1376147157) + strOldString + ResourceLoader.ResolveString(1376137081);
                            logstr += ResourceLoader.ResolveString(1376146976) + strNewWord + ResourceLoader.ResolveString(1376137081);
                            logger.Log(LogSeverity.Critical, logstr, errorObject);
                            blnHitError = true;
                        }
                    }
                }
            }

            // Storing the result by direction lets the option and comment builders read it later.
            // Any nonzero iMain counts as the reverse, and the same array instance is both stored
            // and returned.
            if (iMain == 0)
            {
                arrMainFixArray = arrFixArray;
            }
            else
            {
                arrReverseFixArray = arrFixArray;
            }

            return arrFixArray;

        }

        /// <summary>
        /// Sets the hyphen or dash to match the previous instance
        /// </summary>
        /// <param name="initialvalue"></param>
        /// <param name="currentvalue"></param>
        /// <returns></returns>
        private string ProcessHyphenDash(string initialvalue, string currentvalue)
        {
            // Walks the first initialvalue.Length characters of both strings in step. Where
            // currentvalue has resource string 1376139296 and initialvalue has 1376139971 at that
            // position, initialvalue's string is taken, and the same applies the other way round.
            // Every other position keeps currentvalue's character. A found text therefore keeps
            // its letters and case but takes initialvalue's pattern, and currentvalue must be at
            // least as long as initialvalue.
            string finalvalue = string.Empty;
            // this function processes inputs to see if a hyphen should be lost
            for (int i = 0; i < initialvalue.Length; i++)
            {
                string first = initialvalue.Substring(i, 1);
                string second = currentvalue.Substring(i, 1);
                if (second == ResourceLoader.ResolveString(1376139296))
                {
                    if (first == ResourceLoader.ResolveString(1376139971))
                    {
                        finalvalue += first;
                    }
                    else
                    {
                        finalvalue += second;
                    }
                }
                else if (second == ResourceLoader.ResolveString(1376139971))
                {
                    if (first == ResourceLoader.ResolveString(1376139296))
                    {
                        finalvalue += first;
                    }
                    else
                    {
                        finalvalue += second;
                    }
                }
                else
                {
                    finalvalue += second;
                }
            }

            // The rebuilt prefix is substituted with Replace, which changes every occurrence of
            // that prefix text in currentvalue, not only the one at the start. When nothing
            // changed, the call returns an equal string.
            return currentvalue.Replace(currentvalue.Substring(0, finalvalue.Length), finalvalue);
        }

        /// <summary>
        /// Converts the array into strings for queries for each part of the Fix array
        /// </summary>
        /// <param name="arrFixArray"></param>
        /// <param name="oTest"></param>
        /// <returns></returns>
        public string[,] arrCommentQueryText(string[,] arrFixArray, Test oTest)
        {
            // The comment array mirrors the fix array's shape. Any cell that gets no comment stays
            // null.
            string[,] arrLocalCommentText = new string[arrFixArray.GetUpperBound(0) + 1, arrFixArray.GetUpperBound(1) + 1];
            bool blnAnyCounts = false;
            // Comments are built only if some row has a nonzero value in column 0 or 1 of the
            // test's counts; the bitwise or is nonzero when either value is. A null count array,
            // or one with all zeros there, returns an array whose cells are all null.
            if (oTest.arrResultsCount != null)
            {
                for (int i = 0; i < oTest.arrResultsCount.GetLength(0); i++)
                {
                    if ((oTest.arrResultsCount[i, 0] | oTest.arrResultsCount[i, 1]) != 0)
                    {
                        blnAnyCounts = true;
                        break;
                    }
                }
            }

            if (blnAnyCounts)
            {
                string strVariant1 = string.Empty;

                // strGroupsDescribed lists the groups already described. Each number is wrapped in the
                // delimiter on both sides, so group 1 does not match group 11.
                string strGroupsDescribed = ResourceLoader.ResolveString(1376140962);

                // Each row is handled in its own try. A failing row is logged through the test's
                // own logger at Status severity and sets the test's blnHitError, while later rows
                // are still built.
                for (int i = 0; i < oTest.arrResultsCount.GetLength(0); i++)
                {
                    try
                    {
                        int intOptionColumn = 0;

                        if (oTest.TestNumber == 14 | oTest.TestNumber == 18)
                        {
                            intOptionColumn = 1;
                        }

                        string strVar2 = string.Empty;
                        string strVar3 = string.Empty;
                        string strVar4 = string.Empty;
                        string strVar5 = string.Empty;
                        int counta = 0;
                        int countb = 0;
                        int intColumn = 0;
                        string strOne = string.Empty;
                        string strTwo = string.Empty;

                        // Only rows with a positive instance count get text. Most branches fill
                        // columns 0 to count minus 1. Tests 20 to 26 and 30 instead fill columns
                        // in the order in which classic rows qualify. The switch is on the test's
                        // TestNumber, but the classic counts and groupings are read from this
                        // object's fields.
                        if (oTest.arrResultsCount[i, 0] > 0)
                        {
                            switch (oTest.TestNumber)
                            {
                                case 1:
                                case 2:
                                    // Tests 1 and 2 choose one of four phrasings. The choice
                                    // depends on whether the first result string contains resource
                                    // string 1376139971 and on whether the count in column 1 is
                                    // above 1, which gives singular or plural wording.
                                    if (oTest.arrResultsString[i, 0].IndexOf(ResourceLoader.ResolveString(1376139971), 0) != -1)
                                    {
                                        if (oTest.arrResultsCount[i, 1] > 1)
                                        {
                                            strVar2 = ResourceLoader.ResolveString(1376147007);
                                        }
                                        else
                                        {
                                            strVar2 = ResourceLoader.ResolveString(1376146953);
                                        }
                                    }
                                    else
                                    {
                                        if (oTest.arrResultsCount[i, 1] > 1)
                                        {
                                            strVar2 = ResourceLoader.ResolveString(1376147042);
                                        }
                                        else
                                        {
                                            strVar2 = ResourceLoader.ResolveString(1376147057);
                                        }
                                    }

                                    for (int j = 0; j < oTest.arrResultsCount[i, 0]; j++)
                                    {
                                        // A column gets text only when the count in column 1 is
                                        // positive and column 2 is zero. Rows with a nonzero
                                        // column 2 keep null comments.
                                        if (oTest.arrResultsCount[i, 1] > 0 & oTest.arrResultsCount[i, 2] == 0)
                                        {
                                            arrLocalCommentText[i, j] = ResourceLoader.ResolveString(1376147023) + arrFixArray[i, j] + ResourceLoader.ResolveString(1376129422) + oTest.arrResultsCount[i, 1] + strVar2 + ResourceLoader.ResolveString(1376147028);
                                        }
                                    }
                                    break;
                                case 4:
                                case 10:
                                case 19:
                                    // Tests 4, 10 and 19 pick plural or singular wording from the
                                    // count in column 1. Test 19 uses a different verb and test 10
                                    // a different closing. Each column's text quotes that column's
                                    // own fix.
                                    if (oTest.arrResultsCount[i, 1] > 1)
                                    {
                                        strVar2 = ResourceLoader.ResolveString(1376147337);
                                    }
                                    else
                                    {
                                        strVar2 = ResourceLoader.ResolveString(1376147355);
                                    }

                                    for (int j = 0; j < oTest.arrResultsCount[i, 0]; j++)
                                    {
                                        bool blnFound = false;
                                        string fVerb = ResourceLoader.ResolveString(1376147436);
                                        if (oTest.TestNumber == 19)
                                        {
                                            fVerb = ResourceLoader.ResolveString(1376147455);
                                        }
                                        if (oTest.arrResultsCount[i, 1] > 0 & !blnFound)
                                        {
                                            if (oTest.TestNumber != 10)
                                            {
                                                arrLocalCommentText[i, j] = ResourceLoader.ResolveString(1376147400) + fVerb + ResourceLoader.ResolveString(1376147244) + arrFixArray[i, j] + ResourceLoader.ResolveString(1376147251) + oTest.arrResultsCount[i, 1] + strVar2 + ResourceLoader.ResolveString(1376147206);
                                            }
                                            else
                                            {
                                                arrLocalCommentText[i, j] = ResourceLoader.ResolveString(1376147400) + fVerb + ResourceLoader.ResolveString(1376147244) + arrFixArray[i, j] + ResourceLoader.ResolveString(1376147251) + oTest.arrResultsCount[i, 1] + strVar2 + ResourceLoader.ResolveString(1376147277);
                                            }
                                        }
                                    }
                                    break;
                                case 5:
                                    if (oTest.arrResultsCount[i, 0] > 0)
                                    {
                                        if (oTest.arrResultsCount[i, 1] > 1)
                                        {
                                            strVar2 = ResourceLoader.ResolveString(1376147337);
                                        }
                                        else
                                        {
                                            strVar2 = ResourceLoader.ResolveString(1376147355);
                                        }

                                        string straTemp = string.Empty;
                                        // Test 5 words its comment by row position: row 0 has one
                                        // phrase, row 1 another, and all later rows share a third.
                                        // Text is written only while the count in column 1 is
                                        // positive and column 5 is zero.
                                        if (i == 0)
                                        {
                                            straTemp = ResourceLoader.ResolveString(1376146570);
                                        }
                                        else if (i == 1)
                                        {
                                            straTemp = ResourceLoader.ResolveString(1376146588);
                                        }
                                        else
                                        {
                                            straTemp = ResourceLoader.ResolveString(1376146671);
                                        }


                                        for (int j = 0; j < oTest.arrResultsCount[i, 0]; j++)
                                        {
                                            if (oTest.arrResultsCount[i, 1] > 0 & oTest.arrResultsCount[i, 5] == 0)
                                            {
                                                arrLocalCommentText[i, j] = ResourceLoader.ResolveString(1376146686) + straTemp + ResourceLoader.ResolveString(1376146637) + oTest.arrResultsCount[i, 1] + strVar2 + ResourceLoader.ResolveString(1376146469);
                                            }
                                        }
                                    }

                                    break;
                                case 9:
                                    if (oTest.arrResultsCount[i, 0] > 0)
                                    {
                                        for (int j = 0; j < oTest.arrResultsCount[i, 0]; j++)
                                        {
                                            // Test 9 repeats the text prepared in result string
                                            // column 6 for every instance of the row.
                                            arrLocalCommentText[i, j] = oTest.arrResultsString[i, 6];
                                        }
                                    }
                                    break;
                                case 8:
                                    // Test 8 wraps each column's fix in fixed text, but only when
                                    // the row's first result string is not empty.
                                    if (!string.IsNullOrEmpty(oTest.arrResultsString[i, 0]))
                                    {
                                        for (int j = 0; j < oTest.arrResultsCount[i, 0]; j++)
                                        {
                                            arrLocalCommentText[i, j] = ResourceLoader.ResolveString(1376146554) + arrFixArray[i, j] + ResourceLoader.ResolveString(1376146823);
                                        }
                                    }
                                    break;
                                case 3:
                                case 6:
                                case 7:
                                    // Of tests 3, 6 and 7, only test 6 writes text, quoting result
                                    // string column 1. Tests 3 and 7 leave these comments null.
                                    if (!string.IsNullOrEmpty(oTest.arrResultsString[i, 0]))
                                    {
                                        for (int j = 0; j < oTest.arrResultsCount[i, 0]; j++)
                                        {
                                            if (oTest.TestNumber == 6)
                                            {
                                                arrLocalCommentText[i, j] = ResourceLoader.ResolveString(1376146826) + oTest.arrResultsString[i, 1] + ResourceLoader.ResolveString(1376146923);
                                            }
                                        }
                                    }
                                    break;
                                case 11:
                                    string straResultsOne = string.Empty;
                                    string straResultsTwo = string.Empty;

                                    // Test 11 names the two choices. When the test has a Fix
                                    // attached, they come from that Fix's stored option labels for
                                    // the main and reverse directions, so BuildOptionButtonArray
                                    // must already have run for both. Otherwise columns 2 and 3 of
                                    // the result strings are cut at the first resource string
                                    // 1376139890, or used whole when it is absent.
                                    if (oTest.oFix != null)
                                    {
                                        straResultsOne = oTest.oFix.arrMainOptionButton[i, intOptionColumn];
                                        straResultsTwo = oTest.oFix.arrReverseOptionButton[i, 0];
                                    }
                                    else
                                    {
                                        if (!string.IsNullOrEmpty(oTest.arrResultsString[i, 2]))
                                        {
                                            if (oTest.arrResultsString[i, 2].IndexOf(ResourceLoader.ResolveString(1376139890)) == -1)
                                            {
                                                straResultsOne = oTest.arrResultsString[i, 2];
                                            }
                                            else
                                            {
                                                straResultsOne = oTest.arrResultsString[i, 2].Substring(0, oTest.arrResultsString[i, 2].IndexOf(ResourceLoader.ResolveString(1376139890)));
                                            }
                                        }

                                        if (!string.IsNullOrEmpty(oTest.arrResultsString[i, 3]))
                                        {
                                            if (oTest.arrResultsString[i, 3].IndexOf(ResourceLoader.ResolveString(1376139890)) == -1)
                                            {
                                                straResultsTwo = oTest.arrResultsString[i, 3];
                                            }
                                            else
                                            {
                                                straResultsTwo = oTest.arrResultsString[i, 3].Substring(0, oTest.arrResultsString[i, 3].IndexOf(ResourceLoader.ResolveString(1376139890)));
                                            }
                                        }
                                    }

                                    for (int j = 0; j < oTest.arrResultsCount[i, 0]; j++)
                                    {
                                        arrLocalCommentText[i, j] = ResourceLoader.ResolveString(1376147023) + oTest.arrResultsString[i, 4] + ResourceLoader.ResolveString(1376146942) + straResultsOne + ResourceLoader.ResolveString(1376146733) + straResultsTwo + ResourceLoader.ResolveString(1376146694);
                                    }
                                    break;
                                case 12:
                                    // Test 12 counts one instance fewer than column 0, because the
                                    // last column holds the plain typo text. With 4 instances,
                                    // countb is 3 and plural wording applies. Column 0 gets the
                                    // opening form, columns 1 and 2 the middle form, and column 3
                                    // a closing form that repeats the item text.
                                    countb = oTest.arrResultsCount[i, 0] - 1;
                                    strVar4 = oTest.arrResultsString[i, 3];
                                    strVar3 = oTest.arrResultsString[i, 2];
                                    if (countb > 1)
                                    {
                                        strVar2 = ResourceLoader.ResolveString(1376146155);
                                    }
                                    else
                                    {
                                        strVar2 = ResourceLoader.ResolveString(1376146175);
                                    }
                                    for (int j = 0; j < oTest.arrResultsCount[i, 0]; j++)
                                    {
                                        if (j == 0)
                                        {
                                            arrLocalCommentText[i, j] = ResourceLoader.ResolveString(1376147023) + strVar4 + ResourceLoader.ResolveString(1376146114) + System.Convert.ToString(countb) + ResourceLoader.ResolveString(1376139296) + strVar2 + ResourceLoader.ResolveString(1376146137);
                                        }
                                        else if (j < oTest.arrResultsCount[i, 0] - 1)
                                        {
                                            arrLocalCommentText[i, j] = ResourceLoader.ResolveString(1376147023) + strVar4 + ResourceLoader.ResolveString(1376146114) + System.Convert.ToString(countb) + ResourceLoader.ResolveString(1376139296) + strVar2 + ResourceLoader.ResolveString(1376146046);
                                        }
                                        else
                                        {
                                            arrLocalCommentText[i, j] = ResourceLoader.ResolveString(1376147023) + strVar4 + ResourceLoader.ResolveString(1376146114) + System.Convert.ToString(countb) + ResourceLoader.ResolveString(1376139296) + strVar2 + ResourceLoader.ResolveString(1376146335) + strVar4 + ResourceLoader.ResolveString(1376146264);
                                        }

                                    }
                                    break;
                                case 14:
                                    // Test 14 writes the column index itself into each comment.
                                    // From column 2 on it appends resource string 1376139938 to
                                    // the word after the index, so columns 0 and 1 share the
                                    // shorter form.
                                    countb = oTest.arrResultsCount[i, 0];
                                    strVar4 = oTest.arrResultsString[i, 1];
                                    strVar3 = oTest.arrResultsString[i, 2];
                                    for (int j = 0; j < oTest.arrResultsCount[i, 0]; j++)
                                    {
                                        strVar2 = ResourceLoader.ResolveString(1376145599);

                                        if (j > 1)
                                        {
                                            strVar2 += ResourceLoader.ResolveString(1376139938);
                                        }

                                        arrLocalCommentText[i, j] = ResourceLoader.ResolveString(1376147023) + strVar4 + ResourceLoader.ResolveString(1376145551) + strVar3 + ResourceLoader.ResolveString(1376145608) + System.Convert.ToString(j) + strVar2 + ResourceLoader.ResolveString(1376145625);
                                    }
                                    break;
                                case 16:
                                    for (int j = 0; j < oTest.arrResultsCount[i, 0]; j++)
                                    {
                                        // Test 16 always quotes row 0's fix for column j,
                                        // whichever row i is being filled.
                                        arrLocalCommentText[i, j] = ResourceLoader.ResolveString(1376145427) + arrFixArray[0, j] + ResourceLoader.ResolveString(1376145476);
                                    }
                                    break;
                                case 18:
                                    // Test 18 gives every instance of the row the same comment,
                                    // built from result columns 2 and 3.
                                    countb = oTest.arrResultsCount[i, 0];
                                    if (countb <= 1)
                                    {
                                        strVar2 = ResourceLoader.ResolveString(1376146175);
                                    }
                                    else
                                    {
                                        strVar2 = ResourceLoader.ResolveString(1376146155);
                                    }
                                    strVar4 = oTest.arrResultsString[i, 2];
                                    strVar3 = oTest.arrResultsString[i, 3];
                                    for (int j = 0; j < oTest.arrResultsCount[i, 0]; j++)
                                    {
                                        arrLocalCommentText[i, j] = ResourceLoader.ResolveString(1376147023) + strVar4 + ResourceLoader.ResolveString(1376145551) + strVar3 + ResourceLoader.ResolveString(1376145817);
                                    }
                                    break;
                                case 20:
                                case 26:
                                    strVar4 = string.Empty;
                                    if (oTest.TestNumber == 26)
                                    {
                                        strVar4 = ResourceLoader.ResolveString(1376145712);
                                    }

                                    // Tests 20 and 26 write one comment for each classic row of
                                    // this row's group whose columns 1 and 2 differ, filling
                                    // columns 0, 1 and onward in turn. The two words come from
                                    // arrWordsForCase at the indexes in classic columns 2 and 3.
                                    // Test 26 adds a resource prefix, and a count above 1 switches
                                    // to plural pieces. For example, group 4 with differing
                                    // classic rows 2 and 5 fills columns 0 and 1.
                                    WordsForCase oWord = new WordsForCase();
                                    string[] arrcomwords = oWord.arrWordsForCase();
                                    for (int j = 0; j <= arrCountResultsClassic.GetUpperBound(0); j++)
                                    {
                                        if (arrCountResultsClassic[j, 0] == oTest.arrResultsCount[i, 2])
                                        {
                                            if (arrCountResultsClassic[j, 1] != arrCountResultsClassic[j, 2])
                                            {
                                                strVar3 = (arrcomwords[arrCountResultsClassic[j, 2]]);
                                                strVar2 = (arrcomwords[arrCountResultsClassic[j, 3]]);
                                                strVar5 = string.Empty;
                                                strOne = ResourceLoader.ResolveString(1376147544);
                                                if (oTest.arrResultsCount[i, 1] > 1)
                                                {
                                                    strVar5 = ResourceLoader.ResolveString(1376139938);
                                                    strOne = ResourceLoader.ResolveString(1376147579);
                                                }
                                                // intColumn advances only when a comment is written,
                                                // so comments pack into the leftmost columns of row
                                                // i.
                                                arrLocalCommentText[i, intColumn] = ResourceLoader.ResolveString(1376145669) + strVar4 + ResourceLoader.ResolveString(1376145693) + strVar2 + ResourceLoader.ResolveString(1376145788) + oTest.arrResultsCount[i, 1] + ResourceLoader.ResolveString(1376145737) + strVar5 + ResourceLoader.ResolveString(1376145754) + strOne + ResourceLoader.ResolveString(1376147244) + strVar3 + ResourceLoader.ResolveString(1376146823);
                                                intColumn += 1;
                                            }
                                        }
                                    }
                                    break;
                                case 21:
                                case 22:
                                case 23:
                                case 24:
                                case 25:

                                    strVar3 = string.Empty;
                                    strVar4 = string.Empty;
                                    // Tests 21 to 25 describe at most one group per row.
                                    // strGroupsDescribed lives outside the row loop, so a group
                                    // described for an earlier row is not described again for a
                                    // later one.
                                    PunctuationSigns oPun = new PunctuationSigns();
                                    string[] arrpunvar = oPun.PresentPunctuationNames();
                                    WordsForCase oWords = new WordsForCase();
                                    string[] arrnamecaps = oWords.arrNameCaps();
                                    string strTemp1 = string.Empty;
                                    string strTemp2 = string.Empty;
                                    if (oTest.TestNumber == 25)
                                    {
                                        strVariant1 = ResourceLoader.ResolveString(1376145076);
                                        strVar3 = ResourceLoader.ResolveString(1376145076);
                                    }
                                    for (int j = 0; j <= arrCountResultsClassic.GetUpperBound(0); j++)
                                    {
                                        // Classic rows with group 0 are ignored. For the first
                                        // undescribed group met, the inner scan starts at that row
                                        // and runs forward.
                                        if (arrCountResultsClassic[j, 0] != 0)
                                        {
                                            countb = arrCountResultsClassic[j, 0];
                                            if (strGroupsDescribed.IndexOf(ResourceLoader.ResolveString(1376140962) + System.Convert.ToString(countb) + ResourceLoader.ResolveString(1376140962)) == -1)
                                            {
                                                countb = arrCountResultsClassic[j, 0];
                                                counta = intColumn;
                                                // Each row of the same group whose columns 1 and 2
                                                // differ adds a comment in the next free column and
                                                // marks the group described. A row with a higher
                                                // group number ends the scan, except for test 25,
                                                // which scans to the end of the array.
                                                for (int k = j; k <= arrCountResultsClassic.GetUpperBound(0); k++)
                                                {
                                                    if (arrCountResultsClassic[k, 0] == countb)
                                                    {
                                                        if (arrCountResultsClassic[k, 1] != arrCountResultsClassic[k, 2])
                                                        {
                                                            if (oTest.TestNumber == 24 | oTest.TestNumber == 23)
                                                            {
                                                                //Case
                                                                strTemp1 = arrnamecaps[System.Convert.ToInt32(arrCountResultsClassic[k, 1])].ToLower();
                                                                strTemp2 = (arrnamecaps[System.Convert.ToInt32(arrCountResultsClassic[k, 2])].ToLower());
                                                                // For the case and punctuation tests, the cell is
                                                                // written only when the count in column 1 is
                                                                // positive and column 4 is zero. The group is still
                                                                // marked described and the column still advances
                                                                // when nothing is written.
                                                                if (oTest.arrResultsCount[i, 1] > 0 & oTest.arrResultsCount[i, 4] == 0)
                                                                {
                                                                    arrLocalCommentText[i, intColumn] = ResourceLoader.ResolveString(1376145080) + strTemp1 + ResourceLoader.ResolveString(1376145048) + strTemp2 + ResourceLoader.ResolveString(1376140629);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                //punctuation
                                                                if (oTest.TestNumber == 21 | oTest.TestNumber == 22)
                                                                {
                                                                    strTemp2 = arrpunvar[System.Convert.ToInt32(arrCountResultsClassic[k, 1])].ToLower();
                                                                    strVar2 = (arrpunvar[System.Convert.ToInt32(arrCountResultsClassic[k, 2])].ToLower());

                                                                    if (oTest.arrResultsCount[i, 1] > 0 & oTest.arrResultsCount[i, 4] == 0)
                                                                    {
                                                                        arrLocalCommentText[i, intColumn] = ResourceLoader.ResolveString(1376145089) + strTemp2 + ResourceLoader.ResolveString(1376144929) + strVar2 + ResourceLoader.ResolveString(1376140629);
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // Test 25 writes to the row that
                                                                    // arrErrorGroupingsMain lists for the group, not to
                                                                    // row i, and does not check the counts before
                                                                    // writing.
                                                                    int iGroupRow = arrErrorGroupingsMain[countb, 0];
                                                                    strTemp2 = (arrpunvar[System.Convert.ToInt32(arrCountResultsClassic[k, 1])].ToLower());
                                                                    strVar2 = (arrpunvar[System.Convert.ToInt32(arrCountResultsClassic[k, 2])].ToLower());
                                                                    arrLocalCommentText[iGroupRow, intColumn] = ResourceLoader.ResolveString(1376144918) + strTemp2 + ResourceLoader.ResolveString(1376145005) + strVar2 + ResourceLoader.ResolveString(1376140629);

                                                                }
                                                            }
                                                            // The group's delimited number is appended once per
                                                            // qualifying row. Repeats do not change the result
                                                            // of the IndexOf check above.
                                                            strGroupsDescribed += ResourceLoader.ResolveString(1376140962) + System.Convert.ToString(countb) + ResourceLoader.ResolveString(1376140962);
                                                            intColumn++;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (arrCountResultsClassic[k, 0] > countb)
                                                        {
                                                            if (oTest.TestNumber != 25)
                                                            {
                                                                break;

                                                            }
                                                        }
                                                    }
                                                }

                                                // Once a group has added at least one column, the
                                                // walk over classic rows stops. Each row therefore
                                                // receives at most one group's comments per call.
                                                if (counta != intColumn)
                                                {

                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    break;
                                case 29:
                                    for (int j = 0; j < oTest.arrResultsCount[i, 0]; j++)
                                    {
                                        // Test 29 uses one phrase for column 0, another for the
                                        // last column and a third for those in between. With a
                                        // single instance only the first phrase is used, because
                                        // the column 0 test comes first.
                                        if (j == 0)
                                        {
                                            arrLocalCommentText[i, j] = ResourceLoader.ResolveString(1376144979);
                                        }
                                        else if (j == oTest.arrResultsCount[i, 0] - 1)
                                        {
                                            arrLocalCommentText[i, j] = ResourceLoader.ResolveString(1376145191);
                                        }
                                        else
                                        {
                                            arrLocalCommentText[i, j] = ResourceLoader.ResolveString(1376144564);
                                        }
                                    }
                                    break;
                                case 30:
                                    strTwo = ResourceLoader.ResolveString(1376144395);
                                    // Test 30 writes the same phrase once for each classic row
                                    // with a nonzero group, in consecutive columns of row i.
                                    for (int j = 0; j <= arrCountResultsClassic.GetUpperBound(0); j++)
                                    {
                                        if (arrCountResultsClassic[j, 0] != 0)
                                        {
                                            arrLocalCommentText[i, intColumn] = ResourceLoader.ResolveString(1376144511);
                                            intColumn += 1;
                                        }
                                    }
                                    break;
                                case 32:
                                    for (int j = 0; j < oTest.arrResultsCount[i, 0]; j++)
                                    {
                                        // Test 32 gives every instance of the row the same fixed
                                        // phrase.
                                        arrLocalCommentText[i, j] = ResourceLoader.ResolveString(1376144819);
                                    }
                                    break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        oTest.blnHitError = true;
                        oTest.logger.Log(LogSeverity.Status, ex);
                    }
                }
            }
            // Rows with no count keep null cells. A row whose build failed part way keeps the
            // cells written before the failure.
            return arrLocalCommentText;
        }

        /// <summary>
        /// Obtains the button descriptors for a query
        /// </summary>
        /// <param name="FixArray"></param>
        /// <param name="iMain"></param>
        /// <returns></returns>
        public string[,] BuildOptionButtonArray(string[,] FixArray, int iMain = 0)
        {
            // Labels start as an empty array shaped like arrTextFromRanges. For copying tests it
            // is replaced by a copy of the fix array, which then sets the shape.
            string[,] arrLocalOptionButton = new string[arrTextFromRanges.GetUpperBound(0) + 1, arrTextFromRanges.GetUpperBound(1) + 1];
            bool blnCopiedFromFix = false;

            MultiArrayAdjuster oMulArrAdj = new MultiArrayAdjuster(FixArray);
            switch (FunctionChooser)
            {
                // For these tests the label is the fix text itself in both directions, only
                // recased further down. Tests 3, 6 and 8 copy only in the main direction and build
                // their reverse labels cell by cell.
                case 1:
                case 2:
                case 4:
                case 10:
                case 11:
                case 19:
                    blnCopiedFromFix = true;
                    arrLocalOptionButton = oMulArrAdj.Copy2DStringArray();
                    break;
                case 3:
                case 6:
                case 8:
                    if (iMain == 0)
                    {
                        blnCopiedFromFix = true;
                        arrLocalOptionButton = oMulArrAdj.Copy2DStringArray();
                    }
                    break;
                case 9:
                    // Test 9 gets a new description array with one entry per row, filled in while
                    // its labels are built.
                    arrDescriptionText = new string[arrTextFromRanges.GetUpperBound(0) + 1];
                    break;
            }

            if (!blnCopiedFromFix)
            {
                for (int i = 0; i <= arrTextFromRanges.GetUpperBound(0); i++)
                {
                    for (int j = 0; j <= arrTextFromRanges.GetUpperBound(1); j++)
                    {
                        bool blnBuildLabel = true;
                        // An empty cell normally gets no label, with three exceptions. Tests 3, 6
                        // and 8 still build one. Test 5 builds one when column 5 of the row's
                        // counts is positive. Test 9 builds one when the row's column 3 is 2 and
                        // the fix cell has text.
                        if (string.IsNullOrEmpty(arrTextFromRanges[i, j]))
                        {
                            switch (FunctionChooser)
                            {
                                case 3:
                                case 6:
                                case 8:
                                    //Do nothing
                                    break;
                                case 5:
                                    blnBuildLabel = false;
                                    if (i <= arrCountResults.GetUpperBound(0))
                                    {
                                        if (arrCountResults[i, 5] > 0)
                                        {
                                            blnBuildLabel = true;
                                        }
                                    }
                                    break;
                                case 9:
                                    blnBuildLabel = false;
                                    if (i <= arrCountResults.GetUpperBound(0))
                                    {
                                        if (arrCountResults[i, 3] == 2)
                                        {
                                            if (j <= FixArray.GetUpperBound(0))
                                            {
                                                if (!string.IsNullOrEmpty(FixArray[i, j]))
                                                {
                                                    blnBuildLabel = true;
                                                }
                                            }
                                        }
                                    }
                                    break;
                                default:
                                    blnBuildLabel = false;
                                    break;
                            }

                        }
                        else
                        {
                            // Tests 12, 14 and 18 build each column separately, because their
                            // labels depend on the column position. Every other test reuses the
                            // label of an earlier column with identical text, taking the last such
                            // match.
                            if (j > 0)
                            {
                                switch (FunctionChooser)
                                {
                                    case 12:
                                    case 14:
                                    case 18:
                                        break;
                                    default:
                                        //Copy any existing results to save on query
                                        for (int k = 0; k < j; k++)
                                        {
                                            if (arrTextFromRanges[i, j] == arrTextFromRanges[i, k])
                                            {
                                                // copy the existing string
                                                arrLocalOptionButton[i, j] = arrLocalOptionButton[i, k];
                                                blnBuildLabel = false;
                                            }
                                        }
                                        break;
                                }
                            }
                        }



                        if (blnBuildLabel)
                        {
                            int intGroup = 0;
                            int intClassicRow = 0;

                            switch (FunctionChooser)
                            {
                                case 20:
                                case 21:
                                case 22:
                                case 23:
                                case 24:
                                case 25:
                                case 26:
                                    {
                                        // This search is the same one BuildFixArray runs and must
                                        // stay identical to it, so that a cell's label and its fix
                                        // read the same classic row.
                                        intGroup = arrCountResults[i, 2];
                                        for (int k = 0; k <= arrCountResultsClassic.GetUpperBound(0); k++)
                                        {
                                            if (arrCountResultsClassic[k, 0] == intGroup)
                                            {
                                                bool qualifiedMatch = false;
                                                switch (FunctionChooser)
                                                {
                                                    case 20:
                                                    case 21:
                                                    case 22:
                                                    case 23:
                                                    case 24:
                                                    case 25:
                                                    case 26:
                                                        if (iMain == 0)
                                                        {
                                                            if (arrCountResultsClassic[k, 1] != arrCountResultsClassic[k, 2])
                                                            {
                                                                qualifiedMatch = true;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (arrCountResultsClassic[k, 1] == arrCountResultsClassic[k, 2])
                                                            {
                                                                qualifiedMatch = true;
                                                            }
                                                        }
                                                        break;
                                                }
                                                if (qualifiedMatch)
                                                {
                                                    if (intClassicRow == j)
                                                    {
                                                        intClassicRow = k;
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        intClassicRow = intClassicRow + 1;
                                                    }
                                                }
                                            }
                                        }
                                        break;
                                    }
                            }

                            string strOne = string.Empty;
                            try
                            {

                                switch (FunctionChooser)
                                {
                                    case 9:
                                        string strTemp = string.Empty;
                                        // Test 9 builds its label from a prefix, part of result
                                        // column 2 (main) or 3 (reverse), and an ending chosen by
                                        // whether the fix contains resource string 1376139971.
                                        string strPrefix = ResourceLoader.ResolveString(1376139946);
                                        if (FixArray[i, j].IndexOf(ResourceLoader.ResolveString(1376139971)) == -1)
                                        {
                                            strTemp = ResourceLoader.ResolveString(1376144869);
                                        }
                                        else
                                        {
                                            strTemp = ResourceLoader.ResolveString(1376144891);
                                        }
                                        string strTemp1 = string.Empty;
                                        string[] arrTempStrings = arrStringResults[i, (iMain + 2)].Split(Convert.ToChar(124));
                                        // If the fix contains 1376139971, the cut is made at the
                                        // first 1376139296 in the criteria; otherwise it is made
                                        // at the first 1376139971. Sub-type 4 keeps the text after
                                        // that point, drops the ending's first character and adds
                                        // a resource string to the prefix. Other sub-types keep
                                        // the text before it. The position is found in the whole
                                        // criteria string but cut from its first part after
                                        // splitting on character code 124.
                                        if (arrCountResults[i, 2] == 4)
                                        {
                                            strTemp = strTemp.Substring(1, strTemp.Length - 1);
                                            if (FixArray[i, j].IndexOf(ResourceLoader.ResolveString(1376139971)) == -1)
                                            {
                                                strPrefix = strPrefix + ResourceLoader.ResolveString(1376139296);
                                            }
                                            else
                                            {
                                                strPrefix = strPrefix + ResourceLoader.ResolveString(1376139971);
                                            }

                                            if (FixArray[i, j].IndexOf(ResourceLoader.ResolveString(1376139971)) > -1)
                                            {
                                                int lpos = (arrStringResults[i, (iMain + 2)].IndexOf(ResourceLoader.ResolveString(1376139296)));
                                                strTemp1 = arrTempStrings[0].Substring((lpos + 1), arrTempStrings[0].Length - (lpos + 1));
                                            }
                                            else
                                            {
                                                int lpos = (arrStringResults[i, (iMain + 2)].IndexOf(ResourceLoader.ResolveString(1376139971)));
                                                strTemp1 = arrTempStrings[0].Substring((lpos + 1), arrTempStrings[0].Length - (lpos + 1));
                                            }

                                            strOne = strPrefix + strTemp1 + strTemp;
                                        }
                                        else
                                        {
                                            if (FixArray[i, j].IndexOf(ResourceLoader.ResolveString(1376139971)) > -1)
                                            {
                                                strTemp1 = arrTempStrings[0].Substring(0, arrStringResults[i, (iMain + 2)].IndexOf(ResourceLoader.ResolveString(1376139296)));
                                            }
                                            else
                                            {
                                                strTemp1 = arrTempStrings[0].Substring(0, arrStringResults[i, (iMain + 2)].IndexOf(ResourceLoader.ResolveString(1376139971)));
                                            }


                                            strOne = strPrefix + strTemp1 + strTemp;
                                        }
                                        // The row's description depends only on its sub-type and,
                                        // for sub-type 2, on the lower-cased result column for the
                                        // direction. Each column of the row therefore rewrites the
                                        // same text. Sub-types other than 1 to 4 leave the
                                        // description null.
                                        switch (arrCountResults[i, 2])
                                        {
                                            case 1:
                                                arrDescriptionText[i] = ResourceLoader.ResolveString(1376144850);
                                                break;
                                            case 2:
                                                arrDescriptionText[i] = ResourceLoader.ResolveString(1376144668) + arrStringResults[i, iMain].ToLower() + ResourceLoader.ResolveString(1376144747);
                                                break;
                                            case 3:
                                                arrDescriptionText[i] = ResourceLoader.ResolveString(1376144728);
                                                break;
                                            case 4:
                                                arrDescriptionText[i] = ResourceLoader.ResolveString(1376144030);
                                                break;
                                        }
                                        break;
                                    case 5:
                                        string strTemp2 = string.Empty;
                                        if (i <= arrStringResults.GetUpperBound(0))
                                        {
                                            // Test 5's label depends on which resource strings
                                            // appear in result column 4. The six strings form
                                            // three pairs, and each pair yields one main label and
                                            // one reverse label. A column containing none of them
                                            // gets an empty label.
                                            if (arrStringResults[i, 4].IndexOf(ResourceLoader.ResolveString(1376144082)) > -1)
                                            {
                                                strTemp2 = ResourceLoader.ResolveString(1376143909);
                                            }
                                            else if (arrStringResults[i, 4].IndexOf(ResourceLoader.ResolveString(1376143935)) > -1)
                                            {
                                                strTemp2 = ResourceLoader.ResolveString(1376143887);
                                            }
                                            else if (arrStringResults[i, 4].IndexOf(ResourceLoader.ResolveString(1376143974)) > -1)
                                            {
                                                strTemp2 = ResourceLoader.ResolveString(1376143991);
                                            }
                                            else if (arrStringResults[i, 4].IndexOf(ResourceLoader.ResolveString(1376143951)) > -1)
                                            {
                                                strTemp2 = ResourceLoader.ResolveString(1376143953);
                                            }
                                            else if (arrStringResults[i, 4].IndexOf(ResourceLoader.ResolveString(1376144298)) > -1)
                                            {
                                                strTemp2 = ResourceLoader.ResolveString(1376144314);
                                            }
                                            else if (arrStringResults[i, 4].IndexOf(ResourceLoader.ResolveString(1376144277)) > -1)
                                            {
                                                strTemp2 = ResourceLoader.ResolveString(1376144357);
                                            }
                                            if (iMain == 0)
                                            {
                                                if (arrStringResults[i, 4].IndexOf(ResourceLoader.ResolveString(1376144082)) > -1 | arrStringResults[i, 4].IndexOf(ResourceLoader.ResolveString(1376143951)) > -1)
                                                {
                                                    strOne = ResourceLoader.ResolveString(1376144380);
                                                }
                                                else if (arrStringResults[i, 4].IndexOf(ResourceLoader.ResolveString(1376143935)) > -1 | arrStringResults[i, 4].IndexOf(ResourceLoader.ResolveString(1376144298)) > -1)
                                                {
                                                    strOne = ResourceLoader.ResolveString(1376144341);
                                                }
                                                else if (arrStringResults[i, 4].IndexOf(ResourceLoader.ResolveString(1376143974)) > -1 | arrStringResults[i, 4].IndexOf(ResourceLoader.ResolveString(1376144277)) > -1)
                                                {
                                                    strOne = ResourceLoader.ResolveString(1376144171);
                                                }
                                            }
                                            else
                                            {
                                                if (arrStringResults[i, 4].IndexOf(ResourceLoader.ResolveString(1376144082)) > -1 | arrStringResults[i, 4].IndexOf(ResourceLoader.ResolveString(1376143951)) > -1)
                                                {
                                                    strOne = ResourceLoader.ResolveString(1376144141);
                                                }
                                                else if (arrStringResults[i, 4].IndexOf(ResourceLoader.ResolveString(1376143935)) > -1 | arrStringResults[i, 4].IndexOf(ResourceLoader.ResolveString(1376144298)) > -1)
                                                {
                                                    strOne = ResourceLoader.ResolveString(1376144224);
                                                }
                                                else if (arrStringResults[i, 4].IndexOf(ResourceLoader.ResolveString(1376143974)) > -1 | arrStringResults[i, 4].IndexOf(ResourceLoader.ResolveString(1376144277)) > -1)
                                                {
                                                    strOne = ResourceLoader.ResolveString(1376144197);
                                                }
                                            }
                                        }
                                        break;
                                    case 3:
                                    case 6:
                                    case 8:
                                        // Only the reverse direction reaches this case for tests
                                        // 3, 6 and 8, since the main direction copied the fix.
                                        // Tests 6 and 8 get fixed labels and test 3 gets an empty
                                        // one.
                                        if (FunctionChooser == 6)
                                        {
                                            strOne = ResourceLoader.ResolveString(1376143526);
                                        }
                                        else if (FunctionChooser == 8)
                                        {
                                            strOne = ResourceLoader.ResolveString(1376143488);
                                        }
                                        break;
                                    case 12:
                                        // Test 12 quotes the fix in every column except the last,
                                        // which gets a fixed label. This matches the column where
                                        // the fix itself switches from combined text to the typo
                                        // alone.
                                        if (j < arrCountResults[i, 0] - 1)
                                        {
                                            strOne = ResourceLoader.ResolveString(1376143596) + FixArray[i, j] + ResourceLoader.ResolveString(1376143583);
                                        }
                                        else
                                        {
                                            strOne = ResourceLoader.ResolveString(1376143393);
                                        }
                                        break;
                                    case 14:
                                        // Test 14 quotes the fix only in column 0. Later columns
                                        // use the same fixed label that test 12 gives its last
                                        // column.
                                        if (j > 0)
                                        {
                                            strOne = ResourceLoader.ResolveString(1376143393);
                                        }
                                        else
                                        {
                                            strOne = (ResourceLoader.ResolveString(1376143475) + FixArray[i, j] + ResourceLoader.ResolveString(1376143437));
                                        }
                                        break;
                                    case 16:
                                        strOne = ResourceLoader.ResolveString(1376143854);
                                        break;
                                    case 18:
                                        // Test 18 quotes the fix in every column, framed one way
                                        // for column 0 and another way for the rest.
                                        if (j > 0)
                                        {
                                            strOne = (ResourceLoader.ResolveString(1376143629) + FixArray[i, j] + ResourceLoader.ResolveString(1376143583));
                                        }
                                        else
                                        {
                                            strOne = (ResourceLoader.ResolveString(1376143475) + FixArray[i, j] + ResourceLoader.ResolveString(1376143738));
                                        }
                                        break;
                                    case 20:
                                    case 26:
                                        WordsForCase oWord = new WordsForCase();
                                        string[] arrcomwords = oWord.arrWordsForCase();

                                        // The label word comes from the same classic row and
                                        // column as the fix for tests 20 and 26: column 2 for the
                                        // main direction and column 3 for the reverse.
                                        if (iMain == 0)
                                        {
                                            strOne = arrcomwords[arrCountResultsClassic[intClassicRow, 2]];
                                        }
                                        else
                                        {
                                            strOne = (arrcomwords[arrCountResultsClassic[intClassicRow, 3]]);
                                        }
                                        break;
                                    case 21:
                                    case 22:
                                        PunctuationSigns oPun = new PunctuationSigns();
                                        string[] arrpunvar = oPun.PresentPunctuationNames();
                                        if (iMain == 0)
                                        {
                                            strOne = arrpunvar[arrCountResultsClassic[intClassicRow, 2]];
                                        }
                                        else
                                        {
                                            strOne = arrpunvar[arrCountResultsClassic[intClassicRow, 3]];
                                        }
                                        break;
                                    case 23:
                                    case 24:
                                        WordsForCase misc = new WordsForCase();
                                        string[] arrnamecaps = misc.arrNameCaps();
                                        // For tests 23 and 24, the reverse label toggles on the
                                        // current form named by classic column 1. If that name
                                        // equals entry 3, the label is entry 4; anything else
                                        // gives entry 3.
                                        if (iMain == 0)
                                        {
                                            strOne = arrnamecaps[arrCountResultsClassic[intClassicRow, 2]];
                                        }
                                        else
                                        {
                                            string str = arrnamecaps[arrCountResultsClassic[intClassicRow, 1]];
                                            if (str == arrnamecaps[3])
                                            {
                                                strOne = arrnamecaps[4];
                                            }
                                            else
                                            {
                                                strOne = arrnamecaps[3];
                                            }
                                        }
                                        break;
                                    case 25:
                                        PunctuationSigns oPunWord = new PunctuationSigns();
                                        string[] arrnamespunc = oPunWord.PresentPunctuationNames();
                                        // Test 25's reverse label toggles the same way, between
                                        // punctuation names 11 and 2. A current form named as
                                        // entry 11 gives entry 2, and anything else gives entry
                                        // 11.
                                        if (iMain == 0)
                                        {
                                            strOne = arrnamespunc[arrCountResultsClassic[intClassicRow, 2]];
                                        }
                                        else
                                        {
                                            string str = arrnamespunc[arrCountResultsClassic[intClassicRow, 1]];
                                            if (str == arrnamespunc[11])
                                            {
                                                strOne = arrnamespunc[2];
                                            }
                                            else
                                            {
                                                strOne = arrnamespunc[11];
                                            }
                                        }
                                        break;
                                    case 27:
                                        strOne = ResourceLoader.ResolveString(1376143004);
                                        break;
                                    case 30:
                                        strOne = ResourceLoader.ResolveString(1376143057);
                                        break;
                                    case 29:
                                        strOne = ResourceLoader.ResolveString(1376142918);
                                        break;
                                    case 7:
                                    case 32:
                                        strOne = ResourceLoader.ResolveString(1376143328);
                                        break;
                                }

                                // Labels are stored even when empty. A thrown error is logged at
                                // Critical severity with the label reached so far, sets
                                // blnHitError and leaves the cell null.
                                arrLocalOptionButton[i, j] = string.Copy(strOne);
                            }
                            catch (Exception ex)
                            {
                                string logstr = string.Empty;
                                logstr += ResourceLoader.ResolveString(1376143314);
                                logstr += ResourceLoader.ResolveString(1376146976) + strOne + ResourceLoader.ResolveString(1376137081);
                                logger.Log(LogSeverity.Critical, logstr,ex);
                                blnHitError = true;
                            }
                        }

                    }
                }
            }
            else
            {
                //Changes the capitalization of the option 
                switch (FunctionChooser)
                {
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 6:
                    case 8:
                        // Copied labels are recased only in column 0, so other columns keep the
                        // fix's case. This happens only for tests 1, 2, 3, 4, 6 and 8, and rows
                        // with sub-type 1 keep their case.
                        for (int i = 0; i <= arrLocalOptionButton.GetUpperBound(0); i++)
                        {
                            if (!string.IsNullOrEmpty(arrLocalOptionButton[i, 0]))
                            {
                                string strTemp = string.Copy(arrLocalOptionButton[i, 0]);
                                if (arrCountResults[i, 2] != 1)
                                {
                                    TextAdjuster oAdj = new TextAdjuster(strTemp.Substring(0, 1));
                                    // A label whose first character is lower case becomes all
                                    // lower case, and so does an all-capital label. A capitalised
                                    // label whose remaining letters are lower case is lowered only
                                    // for sub-type 0 and only when it lacks resource string
                                    // 1376143157. So 'COLOUR' gives 'colour', while 'Colour' gives
                                    // 'colour' for sub-type 0 but stays 'Colour' for sub-type 2.
                                    if (oAdj.IsCharacterLowercase(0))
                                    {
                                        strTemp = strTemp.ToLower();
                                    }
                                    else
                                    {
                                        if (strTemp.Substring(1, strTemp.Length - 1).ToLower() == strTemp.Substring(1, strTemp.Length - 1))
                                        {
                                            if (strTemp.IndexOf(ResourceLoader.ResolveString(1376143157)) == -1)
                                            {
                                                if (arrCountResults[i, 2] == 0)
                                                {
                                                    strTemp = strTemp.ToLower();
                                                }
                                            }
                                        }
                                        else if (strTemp.ToUpper() == strTemp)
                                        {
                                            strTemp = strTemp.ToLower();
                                        }
                                    }
                                }
                                arrLocalOptionButton[i, 0] = strTemp;
                            }
                        }
                        break;
                }
            }



            // The labels are stored by direction so that arrCommentQueryText can read both sets
            // for test 11 through the test's Fix.
            if (iMain == 0)
            {
                arrMainOptionButton = arrLocalOptionButton;
            }
            else
            {
                arrReverseOptionButton = arrLocalOptionButton;
            }

            return arrLocalOptionButton;
        }



        /// <summary>
        /// Builds an empty undo array sized for the main fixes
        /// </summary>
        /// <returns></returns>
        public string[,] BuildMainUndoArray()
        {
            // The undo array has one row per criteria row and as many columns as the largest
            // main-direction count. Counts of 2, 5 and 3 give five columns, and all-zero counts
            // give none.
            int localiMain = iLargestCount(0);
            string[,] arrLocalUndoArray = new string[arrStringResults.GetUpperBound(0) + 1, localiMain];
            return arrLocalUndoArray;
        }

        /// <summary>
        /// Builds an empty undo array sized for the reverse fixes
        /// </summary>
        /// <returns></returns>
        public string[,] BuildReverseUndoArray()
        {
            // Built like the main undo array, but sized from the reverse-direction counts in
            // column 1 of arrCountResults.
            int localiReverse = iLargestCount(1);
            string[,] arrLocalUndoArray = new string[arrStringResults.GetUpperBound(0) + 1, localiReverse];
            return arrLocalUndoArray;
        }

        /// <summary>
        /// Determines which groups to display in the viewer
        /// </summary>
        /// <returns></returns>
        public bool[] DescriptionToDisplay()
        {
            // Holds five flags. Index 0 is never set, so it stays false. Every listed test sets
            // flags 1 to 3, only tests 3, 6 and 8 set flag 4, and an unlisted FunctionChooser
            // returns all five flags false.
            bool[] arrToDisplay = new bool[5];
            switch (FunctionChooser)
            {
                case 1:
                case 2:
                case 4:
                case 5:
                case 9:
                case 10:
                case 11:
                case 19:
                case 20:
                case 21:
                case 22:
                case 23:
                case 24:
                case 25:
                case 26:
                    arrToDisplay[1] = true;
                    arrToDisplay[2] = true;
                    arrToDisplay[3] = false;
                    break;
                case 3:
                case 6:
                case 8:
                    arrToDisplay[1] = true;
                    arrToDisplay[2] = false;
                    arrToDisplay[3] = true;
                    arrToDisplay[4] = true;
                    break;
                case 7:
                case 12:
                case 14:
                case 16:
                case 18:
                case 27:
                case 29:
                case 30:
                case 32:
                    arrToDisplay[1] = false;
                    arrToDisplay[2] = false;
                    arrToDisplay[3] = true;
                    break;

            }

            return arrToDisplay;
        }
    }
}
