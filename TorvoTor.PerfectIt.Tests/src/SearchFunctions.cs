/*
 * Configures and runs a term search, where the integer in FunctionChooser picks the branch taken
 * in most methods. The setup methods write shared public fields that later methods read:
 * ReverseExists sets blnReverseExists, Delimited sets arrSplitResults and iCountDelimited, and
 * GetRegexString reads all three before building strBigPattern. BeforeAndAfter sets blnCheckAfter
 * and blnAllowApostropheOrS. SetUpGroupArrays fills arrMainStringsUCase and arrReverseStringsUCase
 * from arrStringResults, and GetTester sets strToTestUpper; GetGroup and AcroFilter compare
 * against these. For choosers 10, 11, 12, 16 and 19 the "UCase"/"Upper" fields keep the original
 * case. GoPastResults and the two character checks use counts and the characters around a match to
 * decide whether a hit is kept.
 */
using System;
namespace TorvoTor.PerfectIt.Tests
{
    public class SearchFunctions
    {
        #region Global Variables

        /// <summary>
        /// Which function is being run
        /// </summary>
        public int FunctionChooser;

        /// <summary>
        /// Holds the term list of string to search in the 2 columns depending on whether reverse exists
        /// </summary>
        public string[,] arrStringResults;

        /// <summary>
        /// Is there a reversed value in this
        /// </summary>
        public bool blnReverseExists;

        /// <summary>
        /// How many different values are delimited
        /// </summary>
        public int iCountDelimited;

        /// <summary>
        /// Holds a universal version of the delimiters
        /// so that they can be checked for
        /// </summary>
        public string[] arrSplitResults;

        /// <summary>
        /// Holds the big regex pattern
        /// </summary>
        public string strBigPattern;

        /// <summary>
        /// Holds whether to also check the character/word after the word
        /// </summary>
        public bool blnCheckAfter;

        /// <summary>
        /// Whether an apostrophe or 's' is also allowed
        /// </summary>
        public bool blnAllowApostropheOrS;

        /// <summary>
        /// Holds the upper case main strings of this test
        /// </summary>
        public string[] arrMainStringsUCase;

        /// <summary>
        /// Holds the upper case reverse strings if any
        /// </summary>
        public string[] arrReverseStringsUCase;

        /// <summary>
        /// Holds the upper case of the string to test
        /// </summary>
        public string strToTestUpper;
        #endregion
        #region Preliminary checks
        /// <summary>
        /// Checks whether it should go past the results and stop checking it any further
        /// </summary>
        public bool GoPastResults(int iStage, int[,] arrCountResults)
        {
            // Returns true to skip row iStage of arrCountResults. The columns read depend on the
            // chooser, so the array needs at least six columns for chooser 5, four for 4, 9 and
            // 19, and three for 1, 2 and 10.
            bool blnGoPast = false;
            #region Conditions
            switch (FunctionChooser)
            {
                case 14:
                    // Chooser 14 keeps the row only when column 0 exceeds 1, e.g. a count of 1 is
                    // skipped and 2 is kept.
                    if (!(arrCountResults[iStage, 0] > 1))
                    {
                        blnGoPast = true;
                    }
                    break;
                //inconsistent
                case 1:
                case 2:
                case 10:
                    // For 1, 2 and 10, when column 0 or column 1 is zero, the row is kept only if
                    // column 2 is 1, column 0 is non-zero and column 1 is zero. For example, [3,
                    // 0, 1] is kept, while [0, 2, 1] and [3, 0, 0] are skipped; a row with neither
                    // column at zero is always kept.
                    if (arrCountResults[iStage, 0] == 0 | arrCountResults[iStage, 1] == 0)
                    {
                        if (!(arrCountResults[iStage, 2] == 1))
                        {
                            blnGoPast = true;
                        }
                        else if (arrCountResults[iStage, 0] == 0 & arrCountResults[iStage, 1] == 0)
                        {
                            blnGoPast = true;
                        }
                        else if (arrCountResults[iStage, 2] == 1 & arrCountResults[iStage, 0] == 0)
                        {
                            blnGoPast = true;
                        }
                    }
                    break;
                case 5:
                    if (arrCountResults[iStage, 0] == 0 | arrCountResults[iStage, 1] == 0)
                    {
                        // Chooser 5 uses column 5 instead: with one of columns 0 and 1 at zero,
                        // the row is kept only if column 5 is non-zero and the other of the two is
                        // non-zero, e.g. [0, 4, …, 1] is kept.
                        if (arrCountResults[iStage, 5] == 0)
                        {
                            blnGoPast = true;
                        }
                        else if (arrCountResults[iStage, 0] == 0 & arrCountResults[iStage, 1] == 0)
                        {
                            blnGoPast = true;
                        }
                    }
                    break;
                case 4:
                case 9:
                case 19:
                    if (arrCountResults[iStage, 0] == 0 | arrCountResults[iStage, 1] == 0)
                    {
                        // For 4, 9 and 19, a row with column 0 or 1 at zero is skipped when column
                        // 3 is 0, when both are zero, or when column 3 is 1 with column 0 at zero.
                        // For example, [0, 2, _, 2] is kept but [0, 2, _, 1] is skipped.
                        if (arrCountResults[iStage, 3] == 0)
                        {
                            blnGoPast = true;
                        }
                        else if (arrCountResults[iStage, 0] == 0 & arrCountResults[iStage, 1] == 0)
                        {
                            blnGoPast = true;
                        }
                        else if (arrCountResults[iStage, 3] == 1 & arrCountResults[iStage, 0] == 0)
                        {
                            blnGoPast = true;
                        }
                    }
                    break;
                case 11:
                case 12:
                case 18:
                case 20:
                case 26:
                    // These choosers keep a row only when both column 0 and column 1 are non-zero.
                    if (arrCountResults[iStage, 0] == 0 | arrCountResults[iStage, 1] == 0)
                    {
                        blnGoPast = true;
                    }
                    break;
                //consistent
                case 21:
                case 22:
                case 23:
                case 24:
                case 25:
                case 27:
                case 29:
                case 30:
                    // Choosers 21 to 25, 27, 29 and 30 never skip a row here, whatever the counts.
                    break;
                default:
                    // Any other chooser skips the row only when column 0 is zero.
                    if (arrCountResults[iStage, 0] == 0)
                    {
                        blnGoPast = true;
                    }
                    break;
            }
            #endregion
            return blnGoPast;
        }

        /// <summary>
        /// Checks whether a paragraph is enough
        /// </summary>
        public bool ResultsBasedOnParagraph()
        {
            // Returns true for choosers 20 to 27, 29 and 30 and false for every other value; the
            // three branches give the same result.
            bool blnSatisfiesParagraph = false;
            if (FunctionChooser == 20 | FunctionChooser == 26)
            {
                blnSatisfiesParagraph = true;
            }
            else if (FunctionChooser == 21 | FunctionChooser == 22 | FunctionChooser == 23 | FunctionChooser == 24)
            {
                blnSatisfiesParagraph = true;
            }
            else if (FunctionChooser == 25 | FunctionChooser == 27 | FunctionChooser == 30 | FunctionChooser == 29)
            {
                blnSatisfiesParagraph = true;
            }
            return blnSatisfiesParagraph;
        }

        /// <summary>
        /// Checks to see whether there is reverse string in the string collection
        /// </summary>
        public bool ReverseExists()
        {
            // Sets the shared blnReverseExists field as well as returning it. It starts true, so
            // every chooser not listed below is treated as having reverse strings.
            blnReverseExists = true;
            #region Conditions
            switch (FunctionChooser)
            {
                case 3:
                case 6:
                case 8:
                case 14:
                case 16:
                case 19:
                case 32:
                    // For these choosers GetRegexString and SetUpGroupArrays skip column 1, and
                    // GetGroup searches the main strings only.
                    blnReverseExists = false;
                    break;
            }
            #endregion
            return blnReverseExists;
        }
        #endregion
        #region Remove delimiters from string
        /// <summary>
        /// Splits any delimited strings into multiple terms
        /// </summary>
        public string Delimited()
        {
            // Collects every non-empty column 0 or column 1 entry of arrStringResults that
            // contains '|', then splits the collected text into arrSplitResults.
            string strRemovedDelimiters = String.Empty;
            #region Conditions
            switch (FunctionChooser)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 8:
                case 9:
                case 19:
                case 32:
                    // These choosers collect nothing, so they end with an empty return value, a
                    // null arrSplitResults and iCountDelimited 0.
                    break;
                default:
                    for (int iStage = 0; iStage <= arrStringResults.GetUpperBound(0); iStage++)
                    {
                        if (!(String.IsNullOrEmpty(arrStringResults[iStage, 0])))
                        {
                            if (arrStringResults[iStage, 0].IndexOf("|") > -1)
                            {
                                // Each delimited entry is added whole with a '|' before it;
                                // entries without a '|' contribute nothing here.
                                strRemovedDelimiters += "|" + arrStringResults[iStage, 0];
                            }

                            // Column 1 of a row is looked at only when column 0 of that row is
                            // non-empty.
                            if (!(String.IsNullOrEmpty(arrStringResults[iStage, 1])))
                            {
                                if (arrStringResults[iStage, 1].IndexOf("|") > -1)
                                {
                                    strRemovedDelimiters += "|" + arrStringResults[iStage, 1];
                                }
                            }
                        }
                    }
                    break;
            }
            #endregion
            // Both fields are reset on every call, so a previous call's split does not survive
            // when nothing is delimited.
            arrSplitResults = null;
            iCountDelimited = 0;
            if (!(String.IsNullOrEmpty(strRemovedDelimiters)))
            {
                // Escaped '\|' sequences become plain pipes first, so they are split as well.
                // Because each collected entry starts with '|', the first split element is always
                // empty: e.g. 'a|b' and 'c|d' give '|a|b|c|d', which splits into five elements
                // with iCountDelimited 5.
                strRemovedDelimiters = strRemovedDelimiters.Replace(@"\|", "|");
                arrSplitResults = strRemovedDelimiters.Split('|');
                iCountDelimited = arrSplitResults.GetUpperBound(0) + 1;         //count how many parts the split produced
            }
            // The returned string keeps its leading '|' and is empty when nothing was collected.
            return strRemovedDelimiters;
        }
        #endregion
        #region Get the regular expression string
        /// <summary>
        /// Gets the regular expression string depending on the function desired
        /// </summary>
        public bool GetRegexString()
        {
            // Fills arrBigArray from arrStringResults and arrSplitResults, then writes
            // strBigPattern. Returns true only when some pattern part was produced. It reads
            // blnReverseExists, iCountDelimited and arrSplitResults as left by ReverseExists and
            // Delimited.
            bool blnRegexWorks = false;
            #region Get Big Array from Main/Reverse Array
            // Length of a two-dimensional array counts every cell, so 3 rows of 4 columns plus 5
            // split parts give 3 × 4 × 2 + 5 = 29 slots. Slots not filled below stay null.
            string[] arrBigArray = new string[((arrStringResults.Length) * 2) + iCountDelimited];
            #region Conditions
            switch (FunctionChooser)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                    // For choosers 1 to 9 arrBigArray stays empty, and the pattern step below
                    // works only from what strBigPattern already holds.
                    break;
                default:
                    for (int iStage = 0; iStage <= arrStringResults.GetUpperBound(0); iStage++)
                    {
                        if (!(string.IsNullOrEmpty(arrStringResults[iStage, 0])))
                        {
                            // Without delimited terms every main string is copied to its own row
                            // index. With them, entries containing '|' are left null, because
                            // their parts come from arrSplitResults instead.
                            if (iCountDelimited == 0)
                            {
                                arrBigArray[iStage] = String.Copy(arrStringResults[iStage, 0]);
                            }
                            else
                            {
                                if (arrStringResults[iStage, 0].IndexOf("|") == -1)
                                {
                                    arrBigArray[iStage] = String.Copy(arrStringResults[iStage, 0]);
                                }
                            }
                        }
                    }
                    // Reverse strings are copied only when ReverseExists reported them.
                    if (blnReverseExists)
                    {
                        // Reverse strings go to the slots after the main ones, so row r lands at
                        // index rows + r, e.g. row 1 of 3 rows at index 4.
                        int iCount = arrStringResults.GetUpperBound(0) + 1;
                        for (int iStage = iCount; iStage <= iCount + arrStringResults.GetUpperBound(0); iStage++)
                        {
                            if (!(string.IsNullOrEmpty(arrStringResults[iStage - iCount, 1])))
                            {
                                if (iCountDelimited == 0)
                                {
                                    arrBigArray[iStage] = String.Copy(arrStringResults[iStage - iCount, 1]);
                                }
                                else
                                {
                                    if (arrStringResults[iStage - iCount, 1].IndexOf("|") == -1)     //look for delimiter
                                    {
                                        arrBigArray[iStage] = String.Copy(arrStringResults[iStage - iCount, 1]);
                                    }
                                }
                            }
                        }
                    }
                    if (iCountDelimited > 0)
                    {
                        // Split parts start at index 2 × GetUpperBound(0) + 1, e.g. 5 for three
                        // rows. Empty parts are skipped, including the leading one Delimited
                        // produces.
                        int iCount = arrStringResults.GetUpperBound(0) * 2 + 1;
                        for (int iStage = iCount; iStage <= iCount + (arrSplitResults.GetUpperBound(0)); iStage++)
                        {
                            if (!(string.IsNullOrEmpty(arrSplitResults[iStage - iCount])))
                            {
                                arrBigArray[iStage] = String.Copy(arrSplitResults[iStage - iCount]);
                            }
                        }
                    }
                    // For these choosers each filled entry is passed through
                    // TextAdjuster.MakeSafeForRegex(false) before the pattern is built.
                    switch (FunctionChooser)
                    {
                        case 10:
                        case 11:
                        case 12:
                        case 14:
                        case 16:
                        case 18:
                        case 32:
                            for (int iStage = 0; iStage < arrBigArray.GetUpperBound(0); iStage++)
                            {
                                if (!(String.IsNullOrEmpty(arrBigArray[iStage])))
                                {
                                    // A single trailing '|' is dropped before escaping, so 'A|B|'
                                    // is escaped as 'A|B'.
                                    if (arrBigArray[iStage].Substring(arrBigArray[iStage].Length - 1, 1) == "|")
                                    {
                                        arrBigArray[iStage] = arrBigArray[iStage].Substring(0, (arrBigArray[iStage].Length - 1));
                                    }
                                    TextAdjuster prepText = new TextAdjuster(arrBigArray[iStage]);
                                    arrBigArray[iStage] = prepText.MakeSafeForRegex(false);
                                }
                            }
                            break;
                        case 13:
                        case 15:
                        case 17:
                            break;
                    }
                    break;
            }
            #endregion
            #endregion
            #region Actual pattern
            #region Conditions
            switch (FunctionChooser)
            {
                case 1:
                case 2:
                case 3:
                case 6:
                case 7:
                case 8:
                    // strBigPattern must already hold a list whose last character Substring drops.
                    // For example, 'CAT|DOG|' under chooser 3 becomes '\bCAT|DOG)\b\s('.
                    if (!(String.IsNullOrEmpty(strBigPattern)))
                    {
                        if (FunctionChooser == 6 | FunctionChooser == 8 | FunctionChooser == 3 | FunctionChooser == 7)
                        {
                            strBigPattern = @"\b" + strBigPattern.Substring(0, strBigPattern.Length - 1) + @")\b\s(";
                        }
                        else
                        {
                            // Choosers 1 and 2 also require whitespace before the list, e.g.
                            // '\b\sCAT|DOG)\b\s(', and then get '\b\s' appended below.
                            strBigPattern = @"\b\s" + strBigPattern.Substring(0, strBigPattern.Length - 1) + @")\b\s(";
                        }
                        blnRegexWorks = true;
                    }
                    // This append runs even when strBigPattern was empty, leaving just '\b\s'
                    // while blnRegexWorks stays false.
                    if (FunctionChooser == 1 | FunctionChooser == 2)
                    {
                        strBigPattern += @"\b\s";
                    }
                    break;
                case 4:
                case 5:
                case 9:
                    if (!(String.IsNullOrEmpty(strBigPattern)))
                    {
                        blnRegexWorks = true;
                        // Chooser 4 keeps strBigPattern unchanged. Choosers 5 and 9 unescape pipes
                        // and prefix two groups that capture the first and last word characters of
                        // a preceding word of at least two characters; e.g. 'A|B|' becomes
                        // '(\w)\w*(\w)\b\s\b(A|B)\b\s('.
                        if (FunctionChooser == 5 | FunctionChooser == 9)
                        {
                            strBigPattern = strBigPattern.Replace(@"\|", "|");
                            strBigPattern = @"(\w)\w*(\w)\b\s\b(" + strBigPattern.Substring(0, strBigPattern.Length - 1) + @")\b\s(";
                        }
                    }
                    break;
                case 10:
                case 11:
                case 12:
                case 14:
                case 16:
                case 18:
                case 19:
                case 32:
                    //foreign options
                    strBigPattern = @"\b";
                    // For these choosers the pattern is rebuilt from arrBigArray through
                    // ArrayAdjuster.fnBigPattern, replacing any earlier strBigPattern. The
                    // result's last character is dropped and the rest is wrapped as '\b…)\b\s('.
                    ArrayAdjuster adjustBigArray = new ArrayAdjuster(arrBigArray);
                    string strToAdd = adjustBigArray.fnBigPattern();
                    if (!(String.IsNullOrEmpty(strToAdd)))
                    {
                        strToAdd = strToAdd.Substring(0, (strToAdd.Length - 1));
                        strBigPattern = strBigPattern + strToAdd + @")\b\s(";
                        blnRegexWorks = true;
                    }
                    // If fnBigPattern returned nothing, strBigPattern stays '\b' and blnRegexWorks
                    // stays false, except as changed for 19 and 32 below.
                    if (FunctionChooser == 19)
                    {
                        strBigPattern += @"\b\s";
                    }
                    else if (FunctionChooser == 32)
                    {
                        // For 32 a bare '\b' means nothing was added, so the pattern is cleared;
                        // otherwise '\b\s' is appended unless the pattern ends with ')\b'.
                        if (!(strBigPattern == @"\b"))
                        {
                            if (strBigPattern.Substring((strBigPattern.Length - 3), 3) != ")\b")
                            {
                                if (strBigPattern.Substring((strBigPattern.Length - 3), 3) != @")\b")
                                {
                                    strBigPattern += @"\b\s";
                                }
                            }
                        }
                        else
                        {
                            strBigPattern = String.Empty;
                        }
                        // Every entry whose first character TextAdjuster does not treat as an
                        // English letter is then added as a further '|' alternative, or becomes
                        // the whole pattern if it was cleared. Each such entry also sets
                        // blnRegexWorks.
                        for (int iStage = 0; iStage <= arrBigArray.GetUpperBound(0); iStage++)
                        {
                            if (!(String.IsNullOrEmpty(arrBigArray[iStage])))
                            {
                                TextAdjuster isFirstLetterForeign = new TextAdjuster(arrBigArray[iStage].Substring(0, 1));
                                if (!(isFirstLetterForeign.IsCharacterALetterInEnglish(0)))
                                {
                                    blnRegexWorks = true;
                                    if (!(String.IsNullOrEmpty(strBigPattern)))
                                    {
                                        strBigPattern = strBigPattern + "|" + arrBigArray[iStage];
                                    }
                                    else
                                    {
                                        strBigPattern = String.Copy(arrBigArray[iStage]);
                                    }
                                }
                            }
                        }
                    }
                    break;
                case 13:
                case 15:
                case 17:
                    // Choosers 13, 15 and 17, like any unlisted chooser, leave strBigPattern
                    // untouched and return false.
                    break;
            }
            #endregion
            #endregion
            return blnRegexWorks;
        }
        #endregion
        #region Which Case and whether to check before and after the term
        /// <summary>
        /// Whether the string compasisons should be case sensitive
        /// </summary>
        public bool CaseSensitive()
        {
            // True only for choosers 10, 11, 12 and 16; the two case groups give the same result.
            bool blnCaseIsSensitive = false;
            #region Conditions
            switch (FunctionChooser)
            {
                case 10:
                case 16:
                    blnCaseIsSensitive = true;
                    break;
                case 11:
                case 12:
                    blnCaseIsSensitive = true;
                    break;
            }
            #endregion
            return blnCaseIsSensitive;
        }

        /// <summary>
        /// Where to search before and after the term
        /// </summary>
        public bool BeforeAndAfter()
        {
            // Returns false only for 4, 5, 9 and 32. Both fields are reset on each call, so they
            // reflect only the current chooser.
            bool blnCanGoThroughBeforeAndAfter = true;
            blnCheckAfter = true;       //default to true and then make sure not to check all the false areas after
            blnAllowApostropheOrS = false;
            //holds whether the apostrophe or 's' is allowed
            #region Conditions
            switch (FunctionChooser)
            {
                // These choosers skip both the before-and-after pass and the after-check.
                case 4:
                case 5:
                case 9:
                case 32:
                    blnCanGoThroughBeforeAndAfter = false;
                    blnCheckAfter = false;
                    break;
                // These choosers skip the after-check but set blnAllowApostropheOrS.
                case 10:
                case 11:
                case 12:
                case 14:
                case 16:
                case 18:
                    blnCheckAfter = false;
                    blnAllowApostropheOrS = true;
                    break;
                case 6:
                case 7:
                case 8:
                case 13:
                case 15:
                case 17:
                default:
                    break;
            }
            #endregion
            return blnCanGoThroughBeforeAndAfter;
        }
        #endregion
        #region Set up the 2 main arrays and then get over the areas preventing the check
        /// <summary>
        /// Pushes the main options into their arrays and gets over groups like phrases
        /// </summary>
        public void SetUpGroupArrays()
        {
            if (!(FunctionChooser == 32))       //Acronyms should not be set up in this way since the string is long and contains a lot of multiple letters.
            {
                // Both target arrays are written by row index and never allocated here, so they
                // must already hold at least as many elements as arrStringResults has rows. A row
                // with an empty column 0 leaves its main slot as it was.
                for (int iStage = 0; iStage <= arrStringResults.GetUpperBound(0); iStage++)
                {
                    if (!(String.IsNullOrEmpty(arrStringResults[iStage, 0])))
                    {
                        #region Conditions
                        switch (FunctionChooser)
                        {
                            case 4:
                            case 5:
                            case 9:
                                // For 4, 5 and 9 the main text comes from column 2 and the reverse
                                // text from column 3, so arrStringResults needs at least four
                                // columns for them.
                                arrMainStringsUCase[iStage] = arrStringResults[iStage, 2].ToUpper();
                                break;
                            case 10:
                            case 11:
                            case 12:
                            case 16:
                            case 19:
                                // These choosers keep the original case and, except for 19, drop
                                // one trailing '|', e.g. 'ABC|' becomes 'ABC'.
                                arrMainStringsUCase[iStage] = String.Copy(arrStringResults[iStage, 0]);
                                if (FunctionChooser != 19)
                                {
                                    if (arrMainStringsUCase[iStage].Substring(arrMainStringsUCase[iStage].Length - 1, 1) == "|")
                                    {
                                        arrMainStringsUCase[iStage] = arrMainStringsUCase[iStage].Substring(0, arrMainStringsUCase[iStage].Length - 1);
                                    }
                                }
                                break;
                            case 6:
                            case 7:
                            case 8:
                            case 13:
                            case 14:
                            case 15:
                            default:
                                arrMainStringsUCase[iStage] = arrStringResults[iStage, 0].ToUpper();
                                break;
                        }
                        #endregion
                    }
                    #region Reverse if there is one
                    // The reverse slot is filled only when column 1 is non-empty; for 4, 5 and 9
                    // it also needs a non-empty column 3.
                    if (blnReverseExists)
                    {
                        if (!(String.IsNullOrEmpty(arrStringResults[iStage, 1])))
                        {
                            #region Conditions
                            switch (FunctionChooser)
                            {
                                case 4:
                                case 5:
                                case 9:
                                    if (!(String.IsNullOrEmpty(arrStringResults[iStage, 3])))
                                    {
                                        arrReverseStringsUCase[iStage] = arrStringResults[iStage, 3].ToUpper();
                                    }
                                    break;
                                case 10:
                                case 11:
                                case 12:
                                case 16:
                                case 19:
                                    arrReverseStringsUCase[iStage] = String.Copy(arrStringResults[iStage, 1]);
                                    if (FunctionChooser != 19)
                                    {
                                        if (arrReverseStringsUCase[iStage].Substring(arrReverseStringsUCase[iStage].Length - 1, 1) == "|")
                                        {
                                            arrReverseStringsUCase[iStage] = arrReverseStringsUCase[iStage].Substring(0, arrReverseStringsUCase[iStage].Length - 1);
                                        }
                                    }
                                    break;
                                case 6:
                                case 7:
                                case 8:
                                case 13:
                                case 14:
                                case 15:
                                default:
                                    // Other choosers upper-case column 1 directly.
                                    arrReverseStringsUCase[iStage] = arrStringResults[iStage, 1].ToUpper();
                                    break;
                            }
                            #endregion
                        }
                    }
                    #endregion
                }
            }
        }
        #endregion
        /// <summary>
        /// Gets the term to test
        /// </summary>
        public string GetTester(ref string strToTest)
        {
            // Cleans strToTest in place through ref and stores its comparison form in
            // strToTestUpper, which GetGroup and AcroFilter read. For example, '..ABC.' loses its
            // trailing '.' and then one leading '.', giving '.ABC'.
            strToTestUpper = String.Empty;
            #region Check the punctuation at the end of the string
            switch (strToTest.Substring(strToTest.Length - 1, 1))
            {
                case ".":
                case ",":
                    // A trailing "." or "," is removed; throws on an
                    // empty string.
                    strToTest = strToTest.Substring(0, strToTest.Length - 1);
                    break;
            }
            #endregion
            #region Remove punctuation at the beginning
            // Only one leading '.' is removed, after the trailing check. A one-character '.' or
            // ',' input is left empty by the previous step, and this Substring then throws
            // ArgumentOutOfRangeException.
            switch (strToTest.Substring(0, 1))
            {
                case ".":
                    strToTest = strToTest.Substring(1, strToTest.Length - 1);
                    break;
            }
            #endregion
            #region Conditions
            // These choosers keep the original case, as SetUpGroupArrays does for them.
            switch (FunctionChooser)
            {
                case 10:
                case 11:
                case 12:
                case 16:
                case 19:
                    strToTestUpper = String.Copy(strToTest);
                    break;
                default:
                    strToTestUpper = strToTest.ToUpper();
                    break;
            }
            #endregion
            return strToTestUpper;
        }
        /// <summary>
        /// Gets the group of the term matched
        /// </summary>
        public int GetGroup(ref bool blnMain, ref bool blnReverse, int[,] arrCountResults, ref bool blnLookAgain)
        {
            // blnMain and blnReverse are only set true here, apart from the reset below, so the
            // caller should pass them in as false. iGroup stays 0 when nothing matches, so those
            // flags, not the return value, tell a real match on row 0 apart from no match.
            int iGroup = 0;         //the index of the string that was matched
            if (blnReverseExists)
            {
                for (int iStage = 0; iStage <= arrStringResults.GetUpperBound(0); iStage++)
                {
                    // Reverse strings are tried first. Each match overwrites iGroup, so the last
                    // matching row wins unless a match as long as the tested text stops the loop
                    // early.
                    TextAdjuster adjusterOutput = new TextAdjuster(strToTestUpper);
                    if (adjusterOutput.DoesItMatch(strToTestUpper, arrReverseStringsUCase[iStage], iCountDelimited, FunctionChooser, arrCountResults, false, ref blnLookAgain, iStage))
                    {
                        blnReverse = true;
                        iGroup = iStage;
                        //Stop at an exact length match
                        if (strToTestUpper.Length == arrReverseStringsUCase[iStage].Length)
                        {
                            // An exact-length reverse match ends the search with blnReverse still
                            // true, even if that row's main string is equal.
                            break;
                        }
                        else if (strToTestUpper == arrMainStringsUCase[iStage])
                        {
                            // A shorter-length reverse match that equals the same row's main
                            // string is not counted as a reverse hit, which lets the main loop
                            // below run. A later reverse match can set blnReverse again.
                            blnReverse = false;
                        }
                    }
                }
            }
            // Main strings are searched only when no reverse match stands and the chooser is not
            // 32. The same last-wins and exact-length stop rule applies.
            if (!(FunctionChooser == 32))
            {
                if (!blnReverse)
                {
                    for (int iStage = 0; iStage <= arrStringResults.GetUpperBound(0); iStage++)
                    {
                        TextAdjuster adjusterOutput = new TextAdjuster(strToTestUpper);
                        if (adjusterOutput.DoesItMatch(strToTestUpper, arrMainStringsUCase[iStage], iCountDelimited, FunctionChooser, arrCountResults, true, ref blnLookAgain, iStage))
                        {
                            blnMain = true;
                            iGroup = iStage;
                            if (strToTestUpper.Length == arrMainStringsUCase[iStage].Length)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            return iGroup;
        }

        /// <summary>
        /// Acromonyms require strings ending in 's' which should be dbl checked and an extra condition
        /// </summary>
        public void AcroFilter(ref bool blnLookAgain, int[,] arrCountResults, int iGroup, string strDoNotMatch, bool blnReverse)
        {
            // Clears blnLookAgain under each chooser's own condition and leaves it unchanged for
            // choosers other than 12, 16 and 18. iGroup selects the row of arrCountResults that is
            // read.
            switch (FunctionChooser)
            {
                case 12:
                    // Chooser 12 stops looking again once column 1 of the matched row is positive.
                    if (arrCountResults[iGroup, 1] > 0)
                    {
                        blnLookAgain = false;
                    }
                    break;
                // Chooser 16 stops when column 0 of the row is positive, or when strToTestUpper
                // (set by GetTester) appears in strDoNotMatch with '|' on both sides. For example,
                // '|ABC|DEF|' blocks 'ABC' but not 'AB'.
                case 16:
                    if (arrCountResults[iGroup, 0] > 0)
                    {
                        blnLookAgain = false;
                    }
                    else if (strDoNotMatch.IndexOf("|" + strToTestUpper + "|") > -1)
                    {
                        blnLookAgain = false;
                    }
                    break;
                case 18:
                    // Chooser 18 stops for a reverse hit when column 0 is zero, and for any other
                    // hit when column 1 is positive.
                    if (blnReverse)
                    {
                        if (arrCountResults[iGroup, 0] == 0)
                        {
                            blnLookAgain = false;
                        }
                    }
                    else if (arrCountResults[iGroup, 1] > 0)
                    {
                        blnLookAgain = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// Checks the term to test againts that just before what is being found
        /// </summary>
        /// <returns></returns>
        public bool IsCharacterBeforeNodeALetterOrNumber(string search, bool blnCheckAfter, string strCharBefore, string strCharAfter)
        {
            // Returns true when the character before the match, or failing that the one after it,
            // is an upper- or lower-case letter, a digit or a foreign letter according to
            // TextAdjuster. The blnCheckAfter parameter hides the field of the same name, so only
            // the passed value counts.
            bool blnFound = false;

            string searchCopy = String.Copy(search);
            //needs to check for strings in and after the expression and that the character found is a alpha or letter or apostrophe or apos s
            //because it shouldn't be followed or preceeded by any other characters
            if (searchCopy.Substring(0, 1) != "")
            {
                TextAdjuster isCorrectCharBefore = new TextAdjuster(strCharBefore);
                if (isCorrectCharBefore.IsCharacterUppercase(0))
                {
                    blnFound = true;
                }
                else if (isCorrectCharBefore.IsCharacterLowercase(0))
                {
                    blnFound = true;
                }
                else if (isCorrectCharBefore.IsCharacterNumeric(0))
                {
                    blnFound = true;
                }
                else if (isCorrectCharBefore.IsCharacterForeignLetter(0))
                {
                    blnFound = true;
                }
                else
                {
                    blnFound = false;
                }
            }

            // The after-check runs only when blnCheckAfter is true, the before-check found
            // nothing, and search does not end with '.'. For example, 'ABC' followed by 'd' gives
            // true, while 'ETC.' is never checked after.
            if (blnCheckAfter == true)
            {
                if (blnFound == false)
                {
                    string lastCharacter = search.Substring(search.Length - 1, 1);
                    if (lastCharacter != "" && lastCharacter != ".")
                    {
                        TextAdjuster isCorrectCharAfter = new TextAdjuster(strCharAfter);
                        if (isCorrectCharAfter.IsCharacterUppercase(0))
                        {
                            blnFound = true;
                        }
                        else if (isCorrectCharAfter.IsCharacterLowercase(0))
                        {
                            blnFound = true;
                        }
                        else if (isCorrectCharAfter.IsCharacterNumeric(0))
                        {
                            blnFound = true;
                        }
                        else if (isCorrectCharAfter.IsCharacterForeignLetter(0))
                        {
                            blnFound = true;
                        }
                        else
                        {
                            blnFound = false;
                        }
                    }
                }
            }

            return blnFound;
        }

        /// <summary>
        /// Checks the character after the node and what is included before and after and then gets over the nodes that fall into that range
        /// </summary>
        public bool IsCharacterAfterNodeAnApostropheOrSOrPunc(string search, string strCharAfter, string strCharTwoAfter, ref int iTotalMoved)
        {
            // Returns true when what follows the match ends the term: a '.' or ',' always does, an
            // apostrophe does only when the character after it is not a letter, digit or foreign
            // letter, and anything else does only when it is not one of those itself. iTotalMoved
            // tells the caller how many extra characters to step over; it is 1 only for an
            // accepted apostrophe.
            bool blnFound = false;
            string searchCopy = String.Copy(search);
            //needs to check for strings in and after the expression and that the character found is a alpha or letter or apostrophe or apos s
            //because it shouldn't be followed or preceeded by any other characters

            switch (strCharAfter)
            {
                //special check for apostrophe's. subsequent check for s needed
                case "'":
                case "’":

                    // Both the straight and the typographic apostrophe land here. For example,
                    // "ABC' " returns true with iTotalMoved 1, while "ABC's" returns false with 0
                    // because 's' is a lower-case letter.
                    TextAdjuster isCorrectCharTwoAfter = new TextAdjuster(strCharTwoAfter);
                    if (isCorrectCharTwoAfter.IsCharacterUppercase(0))
                    {
                        blnFound = false;
                    }
                    else if (isCorrectCharTwoAfter.IsCharacterLowercase(0))
                    {
                        blnFound = false;
                    }
                    else if (isCorrectCharTwoAfter.IsCharacterNumeric(0))
                    {
                        blnFound = false;
                    }
                    else if (isCorrectCharTwoAfter.IsCharacterForeignLetter(0))
                    {
                        blnFound = false;
                    }
                    else
                    {
                        blnFound = true;
                    }
                    if (!(blnFound))
                    {
                        iTotalMoved = 0;
                    }
                    else
                    {
                        iTotalMoved = 1;
                    }
                    break;
                case ".":
                case ",":
                    iTotalMoved = 0;        //don't move forward to the next character as it might be another type of punctuation 
                    blnFound = true;
                    break;
                default:
                    // For example, a space after 'ABC' gives true and a following 'D' gives false,
                    // with iTotalMoved 0 either way.
                    TextAdjuster isCorrectCharAfter = new TextAdjuster(strCharAfter);
                    if (isCorrectCharAfter.IsCharacterUppercase(0))
                    {
                        blnFound = false;
                    }
                    else if (isCorrectCharAfter.IsCharacterLowercase(0))
                    {
                        blnFound = false;
                    }
                    else if (isCorrectCharAfter.IsCharacterNumeric(0))
                    {
                        blnFound = false;
                    }
                    else if (isCorrectCharAfter.IsCharacterForeignLetter(0))
                    {
                        blnFound = false;
                    }
                    else
                    {
                        blnFound = true;
                    }
                    iTotalMoved = 0;
                    break;
            }
            return blnFound;
        }
    }
}
