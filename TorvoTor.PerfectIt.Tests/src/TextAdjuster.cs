/*
 * Wraps one piece of text and answers questions about it: it classifies single characters by their
 * character code, tests punctuation, numbers and Roman numerals, matches a word against delimited
 * lists, cleans and normalises words and paragraph text, builds a short context snippet around a
 * word, and uses a spell-checker dictionary to judge whether a word is a name. Most literal
 * strings come from ResourceLoader.ResolveString, so the exact characters searched for are not
 * written in these methods. The character tests share the cached code in asciivalue, so methods
 * that need several positions build a fresh TextAdjuster for each character. Several methods
 * overwrite strStartText with their result, so the order of calls on one instance changes what
 * later calls see.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Text.RegularExpressions;


namespace TorvoTor.PerfectIt.Tests
{
    /// <summary>
    /// Instances are meant to be short-lived: methods here often build a new TextAdjuster for one
    /// character or a neighbouring word instead of reusing this one, because the character cache
    /// below is filled only once per instance.
    /// </summary>
    public class TextAdjuster
    {
        /// <summary>
        /// The text every method works on. It is public and mutable: ConvLtrToNum, RomanToArabic,
        /// both Create...Version methods, RemoveRegexSymbols, CleanMoneySymbols and the two
        /// Clean...OfAllPunc methods store their result back here, while MakeSafeForRegex and
        /// CleanUpParaText work on a copy and leave it unchanged.
        /// </summary>
        public string strStartText = string.Empty;
        /// <summary>
        /// Cached character code used by the single-character tests and by EndsInPunc. Zero means
        /// not yet read: the first test fills it from the position it is asked about, and every
        /// later test on the same instance reuses it, whatever locationInString it receives. A
        /// character whose code really is 0 is read again on every call.
        /// </summary>
        public int asciivalue = 0;

        /// <summary>
        /// Stores the reference as given, with no validation; a null text makes the Substring-based
        /// tests throw, while methods guarded by string.IsNullOrEmpty fall back to their default
        /// results.
        /// </summary>
        public TextAdjuster(string strToAdjust)
        {
            strStartText = strToAdjust;
        }

        /// <summary>
        /// True when the character code is 65–90, the ASCII capitals 'A' to 'Z'. Example: 'Q' is
        /// 81, inside the range, so true; 'q' is 113, above 90, so false. Accented capitals such as
        /// code 192 lie above 90 and return false here; IsCharacterForeignLetter covers them.
        /// </summary>
        public bool IsCharacterUppercase(int locationInString = 0)
        {
            if (asciivalue == 0)
            {
                // Substring throws ArgumentOutOfRangeException when locationInString is outside
                // the text, and also for position 0 on an empty text, so callers must pass a valid
                // position.
                asciivalue = Convert.ToInt32(Convert.ToChar(strStartText.Substring(locationInString, 1)));
            }
            if (asciivalue > 90)
            {
                return false;
            }
            else
            {
                if (asciivalue < 65)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// True for codes 97–122, 'a' to 'z'. Accented lower-case letters such as code 224 lie
        /// above 122 and return false. Checking below 97 first and above 122 second gives the same
        /// result as one inclusive range test.
        /// </summary>
        public bool IsCharacterLowercase(int locationInString = 0)
        {
            if (asciivalue == 0)
            {
                asciivalue = Convert.ToInt32(Convert.ToChar(strStartText.Substring(locationInString, 1)));
            }
            if (asciivalue < 97)
            {
                return false;
            }
            else
            {
                if (asciivalue > 122)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// True for any of nine codes: '(' (40), tab (9), straight double quote (34), straight
        /// apostrophe (39), the curly opening double and single quotes (8220 and 8216), form feed
        /// (12), '[' (91) and vertical tab (11). IsItAName checks six of these codes inline in the
        /// same order.
        /// </summary>
        public bool IsBracketFirst(int locationInString = 0)
        {
            if (asciivalue == 0)
            {
                asciivalue = Convert.ToInt32(Convert.ToChar(strStartText.Substring(locationInString, 1)));
            }
            if (asciivalue == 40)
            {
                return true;
            }
            else
            {
                if (asciivalue == 9)
                {
                    return true;
                }
                else
                {
                    if (asciivalue == 34)
                    {
                        return true;
                    }
                    else
                    {
                        if (asciivalue == 39)
                        {
                            return true;
                        }
                        else
                        {
                            if (asciivalue == 8220)
                            {
                                return true;
                            }
                            else
                            {
                                if (asciivalue == 8216)
                                {
                                    return true;
                                }
                                else
                                {
                                    if (asciivalue == 12)
                                    {
                                        return true;
                                    }
                                    else
                                    {
                                        if (asciivalue == 91)
                                        {
                                            return true;
                                        }
                                        else
                                        {
                                            if (asciivalue == 11)
                                            {
                                                return true;
                                            }
                                            else
                                            {
                                                return false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// True for the control codes 0–31, which include tab, line feed, vertical tab, form feed
        /// and carriage return; the space (32) itself is not counted. CleanUpParaText,
        /// GetTextForListbox and the Clean...OfAllPunc methods use it to find characters that carry
        /// no visible text.
        /// </summary>
        public bool IsCharacterSymbolBelow32(int locationInString = 0)
        {
            if (asciivalue == 0)
            {
                asciivalue = Convert.ToInt32(Convert.ToChar(strStartText.Substring(locationInString, 1)));
            }
            if (asciivalue < 32)
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Accepts codes 65–90 and 97–123, and rejects the run 91–96 that lies between the two
        /// alphabets. The checks run in the order lower limit, upper limit, then gap. Example: '7'
        /// is 55, below 65, so false; 'm' is 109 and passes all three checks.
        /// </summary>
        public bool IsCharacterALetterInEnglish(int locationInString = 0)
        {
            if (asciivalue == 0)
            {
                asciivalue = Convert.ToInt32(Convert.ToChar(strStartText.Substring(locationInString, 1)));
            }
            if (asciivalue < 65)
            {
                return false;
            }
            else
            {
                if (asciivalue > 123)
                {
                    return false;
                }
                else
                {
                    if (asciivalue > 90 && asciivalue < 97)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }

        }

        /// <summary>
        /// True only for a single digit '0'–'9' (codes 48–57). Signs, decimal points and
        /// multi-digit values are handled by IsNumeric, not here.
        /// </summary>
        public bool IsCharacterNumeric(int locationInString = 0)
        {
            if (asciivalue == 0)
            {
                asciivalue = Convert.ToInt32(Convert.ToChar(strStartText.Substring(locationInString, 1)));
            }
            if (asciivalue > 57)
            {
                return false;
            }
            else
            {
                if (asciivalue < 48)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }

        }

        /// <summary>
        /// Returns a regex-ready copy of the text. Ten literal Replace calls swap resolved search
        /// strings for resolved replacements, one Regex.Replace then applies a resolved pattern,
        /// and a final Replace runs unless ignoreOr is true. RemoveRegexSymbols deletes every
        /// search string used here, including the final one, plus one more.
        /// </summary>
        public string MakeSafeForRegex(bool ignoreOr = false)
        {
            // string.Copy gives a separate string, and only this local is reassigned, so
            // strStartText keeps its original value after the call.
            string strToClean = string.Copy(strStartText);
            // The swaps run in sequence, each on the output of the one before. Moving one can
            // change the result whenever an inserted replacement contains a search string used
            // later in the chain.
            strToClean = strToClean.Replace(ResourceLoader.ResolveString(1376140629), ResourceLoader.ResolveString(1376139984));
            strToClean = strToClean.Replace(ResourceLoader.ResolveString(1376139437), ResourceLoader.ResolveString(1376139304));
            strToClean = strToClean.Replace(ResourceLoader.ResolveString(1376139445), ResourceLoader.ResolveString(1376199651));
            strToClean = strToClean.Replace(ResourceLoader.ResolveString(1376139313), ResourceLoader.ResolveString(1376139321));
            strToClean = strToClean.Replace(ResourceLoader.ResolveString(1376139726), ResourceLoader.ResolveString(1376199656));
            strToClean = strToClean.Replace(ResourceLoader.ResolveString(1376171056), ResourceLoader.ResolveString(1376199665));
            strToClean = strToClean.Replace(ResourceLoader.ResolveString(1376199622), ResourceLoader.ResolveString(1376199630));
            strToClean = strToClean.Replace(ResourceLoader.ResolveString(1376199639), ResourceLoader.ResolveString(1376199647));
            strToClean = strToClean.Replace(ResourceLoader.ResolveString(1376199460), ResourceLoader.ResolveString(1376199468));
            strToClean = strToClean.Replace(ResourceLoader.ResolveString(1376199477), ResourceLoader.ResolveString(1376199485));
            // The resolved pattern is treated as a regular expression, not as literal text, and it
            // runs only after all ten literal swaps.
            strToClean = Regex.Replace(strToClean, ResourceLoader.ResolveString(1376199426), ResourceLoader.ResolveString(1376199441));
            
            // The string handled here is the same resolved string that DoesItMatch uses to wrap
            // list entries and GetTextForListbox uses to mark the central word. Passing ignoreOr
            // as true leaves it as it is.
            if (ignoreOr == false)
            {
                strToClean = strToClean.Replace(ResourceLoader.ResolveString(1376139890), ResourceLoader.ResolveString(1376139278));
            }

            return strToClean;
        }

        /// <summary>
        /// True when the cached code falls in one of seven ranges: 192–214, 217–221, 224–246,
        /// 249–385, 461–496, 504–539 or 550–563. The gaps leave out codes such as 215 and 247, and
        /// everything below 192, so plain ASCII letters return false here and need
        /// IsCharacterALetterInEnglish.
        /// </summary>
        public bool IsCharacterForeignLetter(int locationInString = 0)
        {
            if (asciivalue == 0)
            {
                asciivalue = Convert.ToInt32(Convert.ToChar(strStartText.Substring(locationInString, 1)));
            }

            //extended ascii characters 224-246 and 249 -255 (denoting extended alphabetic characters)
            if ((asciivalue >= 550) && (asciivalue <= 563))
            {
                return true;
            }
            else
            {
                if ((asciivalue >= 504) && (asciivalue <= 539))
                {
                    return true;
                }
                else
                {
                    if ((asciivalue >= 461) && (asciivalue <= 496))
                    {
                        return true;
                    }
                    else
                    {
                        if ((asciivalue >= 249) && (asciivalue <= 385))
                        {
                            return true;
                        }
                        else
                        {
                            if ((asciivalue >= 224) && (asciivalue <= 246))
                            {
                                return true;
                            }
                            else
                            {
                                if ((asciivalue >= 217) && (asciivalue <= 221))
                                {
                                    return true;
                                }
                                else
                                {
                                    if ((asciivalue >= 192) && (asciivalue <= 214))
                                    {
                                        return true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Decides whether the text ends a sentence-like unit by looking at its last character. It
        /// returns true for '.', ':', '!', '?', the ellipsis character (8230) and tab. A text
        /// ending in 'r' or 's' is compared as a whole, upper-cased, with resolved strings. A lone
        /// hyphen or en dash is judged by strPrevious, the text before it. Empty or null text gives
        /// false.
        /// </summary>
        public bool EndsInPunc(string strPrevious)
        {
            bool blnReturn = false;
            if (!string.IsNullOrEmpty(strStartText))
            {
                if (asciivalue == 0)
                {
                    // The cache is filled from the last character, not from position 0, and only
                    // if nothing filled it earlier. On an instance already tested at another
                    // position, the switch sees that earlier code instead.
                    asciivalue = Convert.ToInt32(Convert.ToChar(strStartText.Substring((strStartText.Length - 1), 1)));
                }
                switch (asciivalue)
                {
                    case 46:
                        blnReturn = true;
                        break;
                    case 58:
                        blnReturn = true;
                        break;
                    case 33:
                        blnReturn = true;
                        break;
                    case 63:
                        blnReturn = true;
                        break;
                    case 8230:
                        blnReturn = true;
                        break;
                    case 9:
                        blnReturn = true;
                        break;
                    // Codes 114 and 115 are 'r' and 's'. A match needs the first character,
                    // upper-cased, to equal one resolved string, and then the whole upper-cased
                    // text to equal one of three further resolved strings. The third of these also
                    // requires the first character, in its original case, to equal that first
                    // resolved string.
                    case 114:
                    case 115:

                        if (strStartText.Substring(0, 1).ToUpper() == ResourceLoader.ResolveString(1376199524))
                        {
                            string strUpper = strStartText.ToUpper();
                            if (strUpper == ResourceLoader.ResolveString(1376199532))
                            {
                                blnReturn = true;
                            }
                            else
                            {
                                if (strUpper == ResourceLoader.ResolveString(1376199541))
                                {
                                    blnReturn = true;
                                }
                                else
                                {
                                    if (strUpper == ResourceLoader.ResolveString(1376199547))
                                    {
                                        if (strStartText.Substring(0, 1) == ResourceLoader.ResolveString(1376199524))
                                        {
                                            blnReturn = true;
                                        }
                                        else
                                        {
                                            blnReturn = false;
                                        }
                                    }
                                    else
                                    {
                                        blnReturn = false;
                                    }
                                }
                            }
                        }
                        else
                        {
                            blnReturn = false;
                        }
                        break;
                    // Codes 8211 (en dash) and 45 (hyphen) count as an ending only when the text
                    // is that single character. A longer text ending in a dash gives false.
                    case 8211:
                    case 45:
                        if (strStartText.Length == 1)
                        {
                            if (!string.IsNullOrEmpty(strPrevious))
                            {
                                TextAdjuster myPrev = new TextAdjuster(strPrevious);

                                if (myPrev.IsNumeric())
                                {
                                    blnReturn = true;
                                }
                                else
                                {
                                    // A single-character previous text passes when upper-casing
                                    // leaves it unchanged. "B" gives true and "b" gives false, and
                                    // a digit or punctuation mark also passes because ToUpper does
                                    // not change it.
                                    if (strPrevious.Length == 1)
                                    {
                                        if (strPrevious.ToUpper() == strPrevious)
                                        {
                                            blnReturn = true;
                                        }
                                        else
                                        {
                                            blnReturn = false;
                                        }
                                    }
                                    else
                                    {
                                        // Previous texts of two or more characters that are not
                                        // numeric pass only when IsStringStarterNumber accepts
                                        // them.
                                        if (myPrev.IsStringStarterNumber() == true)
                                        {
                                            blnReturn = true;
                                        }
                                        else
                                        {
                                            blnReturn = false;
                                        }
                                    }
                                }

                            }
                            else
                            {
                                // With no previous text at all, a lone dash is treated as an
                                // ending.
                                blnReturn = true;
                            }
                        }
                        else
                        {
                            blnReturn = false;
                        }

                        break;
                    default:
                        blnReturn = false;
                        break;
                }
            }
            return blnReturn;
        }

        /// <summary>
        /// Drops every leading character that is neither an English letter nor a foreign letter and
        /// stops at the first letter. Trace for "(1) Text": '(', '1', ')' and the space each set
        /// the result to the text after them, and 'T' stops the loop, giving "Text". A text with no
        /// letters ends up empty, because the last step takes the zero-length tail. strStartText
        /// itself is not changed.
        /// </summary>
        public string RemoveNonLettersAtStart()
        {
            string strToReturn = strStartText;
            if (!string.IsNullOrEmpty(strToReturn))
            {
                int iTotalLengthOfStart = strStartText.Length;
                for (int iCounter = 0; iCounter < iTotalLengthOfStart; iCounter++)
                {
                    string strToTest = strStartText.Substring(iCounter, 1);

                    // A new instance per character makes each test read its own character instead
                    // of a code cached from an earlier position.
                    TextAdjuster myChar = new TextAdjuster(strToTest);

                    if (myChar.IsCharacterALetterInEnglish() == false)
                    {
                        if (myChar.IsCharacterForeignLetter() == false)
                        {
                            // The tail is always cut from the unmodified strStartText at iCounter
                            // + 1. Each step therefore replaces the previous result instead of
                            // shortening it, and the last non-letter before the first letter
                            // decides the outcome.
                            strToReturn = strStartText.Substring((iCounter + 1), (strStartText.Length - iCounter - 1));
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }


                }
            }

            return strToReturn;
        }

        /// <summary>
        /// Tests one candidate (strToTestUpper) against one entry or a delimited list
        /// (strFromArray), with FunctionChooser picking the rule. Rule 4 means the entry is
        /// contained in the candidate. Rules 5 and 9 mean the candidate is contained in the entry.
        /// Every other value uses the exact, whole-entry or prefix matching described below.
        /// arrCountResults, iGroup and blnMain refine some rules, and blnLookAgain is only ever
        /// written, to false, by rule 11. An empty or null entry returns false without any test.
        /// </summary>
        public bool DoesItMatch(string strToTestUpper,
            string strFromArray,
            int iCountDelimited,
            int FunctionChooser,
            int[,] arrCountResults,
            bool blnMain,
            ref bool blnLookAgain,
            int iGroup = 0)
        {
            bool blnReturn = false;

            // Any exception, such as an iGroup row or a column outside arrCountResults, is
            // swallowed, and the value blnReturn holds at that moment is returned.
            try
            {
                if (!string.IsNullOrEmpty(strFromArray))
                {
                    switch (FunctionChooser)
                    {
                        case 4:
                            if (strToTestUpper.IndexOf(strFromArray) > -1)
                            {
                                // Only rule 4 reads arrCountResults, and only column 2 of row
                                // iGroup, so the array needs at least three columns. A value of 7
                                // or 8 adds a condition: the candidate and the entry must either
                                // both contain a resolved marker string or both lack it, and 7 and
                                // 8 use different markers. Any other value accepts the containment
                                // match as it stands.
                                if (arrCountResults[iGroup, 2] == 7)
                                {
                                    if (strToTestUpper.IndexOf(ResourceLoader.ResolveString(1376199488)) > -1)
                                    {
                                        if (strFromArray.IndexOf(ResourceLoader.ResolveString(1376199488)) > -1)
                                        {
                                            blnReturn = true;
                                        }
                                    }
                                    else
                                    {
                                        if (strFromArray.IndexOf(ResourceLoader.ResolveString(1376199488)) == -1)
                                        {
                                            blnReturn = true;
                                        }
                                    }
                                }
                                else
                                {
                                    if (arrCountResults[iGroup, 2] == 8)
                                    {
                                        if (strToTestUpper.IndexOf(ResourceLoader.ResolveString(1376199511)) > -1)
                                        {
                                            if (strFromArray.IndexOf(ResourceLoader.ResolveString(1376199511)) > -1)
                                            {
                                                blnReturn = true;
                                            }
                                        }
                                        else
                                        {
                                            if (strFromArray.IndexOf(ResourceLoader.ResolveString(1376199511)) == -1)
                                            {
                                                blnReturn = true;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        blnReturn = true;
                                    }
                                }
                            }
                            break;
                        // Rules 5 and 9 reverse the direction: the result is true when the
                        // candidate occurs anywhere inside the entry, so a short candidate can
                        // match part of a longer entry.
                        case 5:
                        case 9:
                            if (strFromArray.IndexOf(strToTestUpper) > -1)
                            {
                                blnReturn = true;
                            }
                            break;
                        // All other rules first try exact, case-sensitive ordinal equality. When
                        // that fails, an iCountDelimited above zero means strFromArray holds
                        // several entries joined by a resolved delimiter and the search becomes
                        // whole-entry. At zero, the entry is treated as a single value.
                        default:
                            if (strToTestUpper == strFromArray)
                            {
                                blnReturn = true;
                            }
                            else
                            {
                                if (iCountDelimited > 0)
                                {
                                    // Both sides are wrapped in the delimiter so that only
                                    // complete entries match. With entries A, AB and C joined by a
                                    // delimiter d, the searched text is dAdABdCd. Looking for dBd
                                    // finds nothing, while dABd is found, so a candidate cannot
                                    // match the inside of a longer entry.
                                    if ((ResourceLoader.ResolveString(1376139890) + strFromArray + ResourceLoader.ResolveString(1376139890)).IndexOf(ResourceLoader.ResolveString(1376139890) + strToTestUpper + ResourceLoader.ResolveString(1376139890)) > -1)
                                    {
                                        blnReturn = true;
                                    }
                                    else
                                    {
                                        // When the entry contains one resolved string and the
                                        // candidate contains another, every straight apostrophe in
                                        // the candidate is replaced with a curly one and the
                                        // whole-entry search is repeated. The next branch makes
                                        // the reverse replacement when the two resolved strings
                                        // are found the other way round.
                                        if (strFromArray.IndexOf(ResourceLoader.ResolveString(1376139954)) > -1 && strToTestUpper.IndexOf(ResourceLoader.ResolveString(1376139946)) > -1)
                                        {
                                            if ((ResourceLoader.ResolveString(1376139890) + strFromArray + ResourceLoader.ResolveString(1376139890)).IndexOf(ResourceLoader.ResolveString(1376139890) + strToTestUpper.Replace('\'', '’') + ResourceLoader.ResolveString(1376139890)) > -1)
                                            {
                                                blnReturn = true;
                                            }
                                        }
                                        else
                                        {
                                            if (strFromArray.IndexOf(ResourceLoader.ResolveString(1376139946)) > -1 && strToTestUpper.IndexOf(ResourceLoader.ResolveString(1376139954)) > -1)
                                            {
                                                if ((ResourceLoader.ResolveString(1376139890) + strFromArray + ResourceLoader.ResolveString(1376139890)).IndexOf(ResourceLoader.ResolveString(1376139890) + strToTestUpper.Replace('’', '\'') + ResourceLoader.ResolveString(1376139890)) > -1)
                                                {
                                                    blnReturn = true;
                                                }
                                            }
                                            else
                                            {
                                                // Rules 10 to 18 are reached only when neither
                                                // replacement branch applies. They search for the
                                                // delimiter, then the candidate, then a different
                                                // resolved string instead of the closing delimiter,
                                                // so the candidate matches the start of an entry
                                                // that goes on past it.
                                                if ((FunctionChooser >= 10) && (FunctionChooser <= 18))
                                                {
                                                    if ((ResourceLoader.ResolveString(1376139890) + strFromArray + ResourceLoader.ResolveString(1376139890)).IndexOf(ResourceLoader.ResolveString(1376139890) + strToTestUpper + ResourceLoader.ResolveString(1376199516)) > -1)
                                                    {
                                                        blnReturn = true;
                                                    }
                                                    // Rule 11 adds a case-insensitive whole-entry test
                                                    // on upper-cased copies. A match there sets the
                                                    // result and also clears the caller's blnLookAgain
                                                    // flag, the only place this method writes it.
                                                    if (FunctionChooser == 11)
                                                    {
                                                        string strUpToTest = strToTestUpper.ToUpper();
                                                        string strUpFromArray = strFromArray.ToUpper();

                                                        if ((ResourceLoader.ResolveString(1376139890) + strUpFromArray + ResourceLoader.ResolveString(1376139890)).IndexOf(ResourceLoader.ResolveString(1376139890) + strUpToTest + ResourceLoader.ResolveString(1376139890)) > -1)
                                                        {
                                                            blnReturn = true;
                                                            blnLookAgain = false;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // With a single entry, the two apostrophe replacements are
                                    // checked by plain equality instead of the delimited search.
                                    if (strFromArray.IndexOf(ResourceLoader.ResolveString(1376139954)) > -1 && strToTestUpper.IndexOf(ResourceLoader.ResolveString(1376139946)) > -1)
                                    {
                                        if (strToTestUpper.Replace('\'', '’') == strFromArray)
                                        {
                                            blnReturn = true;
                                        }
                                    }
                                    else
                                    {
                                        if (strFromArray.IndexOf(ResourceLoader.ResolveString(1376139946)) > -1 && strToTestUpper.IndexOf(ResourceLoader.ResolveString(1376139954)) > -1)
                                        {
                                            if (strToTestUpper.Replace('’', '\'') == strFromArray)
                                            {
                                                blnReturn = true;
                                            }
                                        }
                                        else
                                        {
                                            // Rule 19 can match only when blnMain is true, and it
                                            // then ignores case by comparing both strings
                                            // upper-cased.
                                            if (FunctionChooser == 19)
                                            {
                                                if (blnMain == true)
                                                {
                                                    if (strToTestUpper.ToUpper() == strFromArray.ToUpper())
                                                    {
                                                        blnReturn = true;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Rules 10 to 18 use the same search as in the
                                                // delimited branch, the delimiter, the candidate and
                                                // the resolved ending, even though iCountDelimited
                                                // announced no delimiters.
                                                if ((FunctionChooser >= 10) && (FunctionChooser <= 18))
                                                {
                                                    if ((ResourceLoader.ResolveString(1376139890) + strFromArray + ResourceLoader.ResolveString(1376139890)).IndexOf(ResourceLoader.ResolveString(1376139890) + strToTestUpper + ResourceLoader.ResolveString(1376199516)) > -1)
                                                    {
                                                        blnReturn = true;
                                                    }
                                                }
                                                else
                                                {
                                                    // Any remaining rule, including 6, matches when the
                                                    // candidate starts with the entry, and this is tried
                                                    // only when blnMain is true or the rule is 6.
                                                    // Example: candidate "ABCD" with entry "AB" matches
                                                    // because IndexOf returns 0; entry "BC" returns 1
                                                    // and fails.
                                                    if (blnMain == true || FunctionChooser == 6)
                                                    {
                                                        if (strToTestUpper.IndexOf(strFromArray) == 0)
                                                        {
                                                            blnReturn = true;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            break;
                    }
                }
            }
            catch (Exception)
            {

            }
            return blnReturn;
        }

        /// <summary>
        /// Removes strStartText, framed by a resolved delimiter on both sides, from strWithCaps and
        /// leaves a single delimiter in its place. This happens only when the first occurrence
        /// starts beyond index 1. Replace acts on every occurrence, not only the first, and the
        /// caller's string is changed through ref.
        /// </summary>
        public void NotACappedPhrase(ref string strWithCaps)
        {
            int iPlaceInText = strWithCaps.IndexOf(ResourceLoader.ResolveString(1376140962) + strStartText + ResourceLoader.ResolveString(1376140962));
            // An occurrence at index 0 or 1 leaves strWithCaps untouched, and so does a missing
            // one, where IndexOf returns -1.
            if (iPlaceInText > 1)
            {
                strWithCaps = strWithCaps.Replace(ResourceLoader.ResolveString(1376140962) + strStartText + ResourceLoader.ResolveString(1376140962), ResourceLoader.ResolveString(1376140962));
            }
        }

        /// <summary>
        /// True when the last character is ',' (44), '.' (46) or ';' (59). A trailing hyphen (45)
        /// has its own case, but like the default it leaves the result false. Empty text returns
        /// false, and null text throws when its Length is read.
        /// </summary>
        public bool EndPuncForFix()
        {
            bool blnToReturn = false;
            if (strStartText.Length > 0)
            {
                switch (Convert.ToInt32(Convert.ToChar(strStartText.Substring(strStartText.Length - 1, 1))))
                {
                    case 45:
                        break;
                    case 44:
                        blnToReturn = true;
                        break;
                    case 46:
                        blnToReturn = true;
                        break;
                    case 59:
                        blnToReturn = true;
                        break;
                    default:
                        break;
                }
            }
            return blnToReturn;
        }

        /// <summary>
        /// True when the last character is an ASCII letter or a foreign letter as defined by
        /// IsCharacterForeignLetter. The inner length check repeats what IsNullOrEmpty already
        /// guarantees.
        /// </summary>
        public bool EndLetterForFix()
        {
            bool blnToReturn = false;
            if (!string.IsNullOrEmpty(strStartText))
            {
                if (strStartText.Length > 0)
                {
                    // A fresh one-character instance is used so that its cache holds the last
                    // character; all three tests then read that same cached code.
                    TextAdjuster myText = new TextAdjuster(strStartText.Substring(strStartText.Length - 1, 1));
                    if (myText.IsCharacterLowercase() == true)
                    {
                        blnToReturn = true;
                    }
                    else
                    {
                        if (myText.IsCharacterUppercase() == true)
                        {
                            blnToReturn = true;
                        }
                        else
                        {
                            if (myText.IsCharacterForeignLetter() == true)
                            {
                                blnToReturn = true;
                            }
                        }
                    }
                }
            }

            return blnToReturn;
        }

        /// <summary>
        /// Reads the text as a base-26 letter number with A as 1 and Z as 26, as spreadsheet column
        /// letters work. Trace for "ab": it is upper-cased to "AB", arrCol becomes [1, 2, 0], the
        /// exponent starts at 1, and the sum is 1×26 + 2×1 + 0 = 28. Characters outside A–Z still
        /// contribute their code minus 64, so they give values outside 1–26.
        /// </summary>
        public int ConvLtrToNum()
        {
            // The array has one slot more than the text. The extra last slot stays 0, so its term
            // adds nothing even though its exponent reaches -1, where (int)Math.Pow(26, -1) is 0.
            int[] arrCol = new int[strStartText.Length + 1];

            int iTotalOfNums = 0;

            // The upper-cased text is written back to strStartText, so the instance keeps it after
            // the call.
            strStartText = strStartText.ToUpper();

            for (int iCounter = 0; iCounter < strStartText.Length; iCounter++)
            {
                string strOneChar = strStartText.Substring(iCounter, 1);

                arrCol[iCounter] = Convert.ToInt32(Convert.ToChar(strOneChar)) - 64;
            }

            int iIndexer, iCounterThrough;
            iIndexer = arrCol.GetUpperBound(0) - 1;
            for (iCounterThrough = 0; iCounterThrough <= arrCol.GetUpperBound(0); iCounterThrough++)
            {
                // Each place weight is 26 raised to the number of letters after that place. The
                // double from Math.Pow is truncated to int before it is multiplied.
                iTotalOfNums = iTotalOfNums + (arrCol[iCounterThrough] * (int)Math.Pow(26, iIndexer));
                iIndexer--;
            }
            return iTotalOfNums;
        }

        /// <summary>
        /// Returns true when the upper-cased text is not found, framed by a resolved delimiter on
        /// both sides, inside strWordsThatMeanFigure, and also when the text is empty. It returns
        /// false only when the text is listed. To match, the entries in strWordsThatMeanFigure must
        /// be upper case and framed by that delimiter.
        /// </summary>
        public bool CheckTitleIsReallyATable(string strWordsThatMeanFigure)
        {
            bool blnNotListed = false;

            if (!string.IsNullOrEmpty(strStartText))
            {
                string strUp = strStartText.ToUpper();

                if (strWordsThatMeanFigure.IndexOf(ResourceLoader.ResolveString(1376140962) + strUp + ResourceLoader.ResolveString(1376140962)) == -1)
                {
                    blnNotListed = true;
                }
                else
                {
                    blnNotListed = false;
                }
            }
            else
            {
                blnNotListed = true;
            }

            return blnNotListed;
        }

        public int RomanToArabic()
        {
            // iPreviousChar starts at 1000, the largest numeral value, so the first character can
            // never trigger the subtraction.
            int iRomToArab = 0, iCurrentChar = 0, iPreviousChar = 1000, iCounter = 0;
            strStartText = strStartText.ToUpper();
            while (iCounter < strStartText.Length)
            {
                char cCurrentChar = Convert.ToChar(strStartText.Substring(iCounter, 1));
                switch (cCurrentChar)
                {
                    case 'I':
                        iCurrentChar = 1;
                        break;
                    case 'V':
                        iCurrentChar = 5;
                        break;
                    case 'X':
                        iCurrentChar = 10;
                        break;
                    case 'L':
                        iCurrentChar = 50;
                        break;
                    case 'C':
                        iCurrentChar = 100;
                        break;
                    case 'D':
                        iCurrentChar = 500;
                        break;
                    case 'M':
                        iCurrentChar = 1000;
                        break;
                    // J, K, W and any character not listed leave iCurrentChar as it was, so they
                    // repeat the previous numeral's value; "XK" therefore gives 20. An unlisted
                    // first character counts 0.
                    case 'J':
                    case 'K':
                    case 'W':
                        break;
                }
                if (iCurrentChar > iPreviousChar)
                {
                    iRomToArab = iRomToArab + iCurrentChar - (2 * iPreviousChar);
                }
                else
                {
                    iRomToArab = iRomToArab + iCurrentChar;
                }
                iPreviousChar = iCurrentChar;
                iCounter++;
            }
            return iRomToArab;
        }

        /// <summary>
        /// Replaces the lower-case accented codes 224–226, 232–234, 236–237, 241 and 231 with
        /// resolved strings, then upper-cases the whole text and stores it in strStartText. The
        /// listed letters must be replaced before ToUpper turns them into capitals. Upper-case
        /// accented letters, such as code 192, are not in the list and pass through unchanged.
        /// </summary>
        public string CreateNoForeignVersionUpper()
        {
            strStartText = strStartText.Replace(Convert.ToString(Convert.ToChar(224)), ResourceLoader.ResolveString(1376137180));
            strStartText = strStartText.Replace(Convert.ToString(Convert.ToChar(225)), ResourceLoader.ResolveString(1376137180));
            strStartText = strStartText.Replace(Convert.ToString(Convert.ToChar(226)), ResourceLoader.ResolveString(1376137180)); //à, á, â

            strStartText = strStartText.Replace(Convert.ToString(Convert.ToChar(232)), ResourceLoader.ResolveString(1376198821));
            strStartText = strStartText.Replace(Convert.ToString(Convert.ToChar(233)), ResourceLoader.ResolveString(1376198821));
            strStartText = strStartText.Replace(Convert.ToString(Convert.ToChar(234)), ResourceLoader.ResolveString(1376198821)); //è, é, ê

            strStartText = strStartText.Replace(Convert.ToString(Convert.ToChar(236)), ResourceLoader.ResolveString(1376147894));
            strStartText = strStartText.Replace(Convert.ToString(Convert.ToChar(237)), ResourceLoader.ResolveString(1376147894)); //ì, í

            strStartText = strStartText.Replace(Convert.ToString(Convert.ToChar(241)), ResourceLoader.ResolveString(1376198829)); // ñ

            strStartText = strStartText.Replace(Convert.ToString(Convert.ToChar(231)), ResourceLoader.ResolveString(1376198837)); //ç

            strStartText = strStartText.ToUpper();

            return strStartText;
        }

        /// <summary>
        /// Builds a looser comparison key. It starts with the same accent folding and upper-casing
        /// as CreateNoForeignVersionUpper, then applies further swaps and deletions on the
        /// upper-case text. For texts still longer than five characters it deletes six more
        /// resolved strings. The result replaces strStartText.
        /// </summary>
        public string CreateUpperCaseGenericVersion()
        {

            strStartText = strStartText.Replace(Convert.ToString(Convert.ToChar(224)), ResourceLoader.ResolveString(1376137180));
            strStartText = strStartText.Replace(Convert.ToString(Convert.ToChar(225)), ResourceLoader.ResolveString(1376137180));
            strStartText = strStartText.Replace(Convert.ToString(Convert.ToChar(226)), ResourceLoader.ResolveString(1376137180)); //à, á, â

            strStartText = strStartText.Replace(Convert.ToString(Convert.ToChar(232)), ResourceLoader.ResolveString(1376198821));
            strStartText = strStartText.Replace(Convert.ToString(Convert.ToChar(233)), ResourceLoader.ResolveString(1376198821));
            strStartText = strStartText.Replace(Convert.ToString(Convert.ToChar(234)), ResourceLoader.ResolveString(1376198821)); //è, é, ê

            strStartText = strStartText.Replace(Convert.ToString(Convert.ToChar(236)), ResourceLoader.ResolveString(1376147894));
            strStartText = strStartText.Replace(Convert.ToString(Convert.ToChar(237)), ResourceLoader.ResolveString(1376147894)); //ì, í

            strStartText = strStartText.Replace(Convert.ToString(Convert.ToChar(241)), ResourceLoader.ResolveString(1376198829)); // ñ

            strStartText = strStartText.Replace(Convert.ToString(Convert.ToChar(231)), ResourceLoader.ResolveString(1376198837)); //ç

            // Upper-casing happens before the later resolved swaps, so those search strings match
            // only in upper-case form; lower-case input has already been converted at this point.
            strStartText = strStartText.ToUpper();

            strStartText = strStartText.Replace(ResourceLoader.ResolveString(1376198845), ResourceLoader.ResolveString(1376198787));

            // Every Z becomes S; any lower-case z was turned into Z just above, so both cases are
            // folded.
            strStartText = strStartText.Replace('Z', 'S');

            strStartText = strStartText.Replace(ResourceLoader.ResolveString(1376199511), ResourceLoader.ResolveString(1376198792));

            // Hyphens become spaces before the deletions below, so "A-B" and "A B" produce the
            // same key.
            strStartText = strStartText.Replace('-', ' ');

            strStartText = strStartText.Replace(ResourceLoader.ResolveString(1376198800), ResourceLoader.ResolveString(1376198886));

            strStartText = strStartText.Replace(ResourceLoader.ResolveString(1376147186), ResourceLoader.ResolveString(1376139364));

            // A right single quote (8217) directly before the resolved string is dropped, and the
            // resolved string itself is kept.
            strStartText = strStartText.Replace(Convert.ToString(Convert.ToChar(8217)) + ResourceLoader.ResolveString(1376139364), ResourceLoader.ResolveString(1376139364));

            strStartText = strStartText.Replace(ResourceLoader.ResolveString(1376139932), string.Empty);


            // The length is measured after all the earlier changes. A text longer than five
            // characters on entry may skip these deletions if the earlier steps shortened it.
            if (strStartText.Length > 5)
            {
                strStartText = strStartText.Replace(ResourceLoader.ResolveString(1376139364), string.Empty);
                strStartText = strStartText.Replace(ResourceLoader.ResolveString(1376198890), string.Empty);
                strStartText = strStartText.Replace(ResourceLoader.ResolveString(1376198896), string.Empty);
                strStartText = strStartText.Replace(ResourceLoader.ResolveString(1376198905), string.Empty);
                strStartText = strStartText.Replace(ResourceLoader.ResolveString(1376198862), string.Empty);
                strStartText = strStartText.Replace(ResourceLoader.ResolveString(1376139296), string.Empty);
            }


            return strStartText;
        }

        /// <summary>
        /// Deletes twelve resolved strings from the text and stores the result in strStartText; an
        /// empty or null text is returned unchanged. IsItAName calls it on a word before
        /// concatenating that word into a Regex pattern.
        /// </summary>
        public string RemoveRegexSymbols()
        {

            if (!string.IsNullOrEmpty(strStartText))
            {
                strStartText = strStartText.Replace(ResourceLoader.ResolveString(1376139287), string.Empty);
                strStartText = strStartText.Replace(ResourceLoader.ResolveString(1376139437), string.Empty);
                strStartText = strStartText.Replace(ResourceLoader.ResolveString(1376139445), string.Empty);
                strStartText = strStartText.Replace(ResourceLoader.ResolveString(1376139313), string.Empty);
                strStartText = strStartText.Replace(ResourceLoader.ResolveString(1376139726), string.Empty);
                strStartText = strStartText.Replace(ResourceLoader.ResolveString(1376140629), string.Empty);
                strStartText = strStartText.Replace(ResourceLoader.ResolveString(1376199639), string.Empty);
                strStartText = strStartText.Replace(ResourceLoader.ResolveString(1376199477), string.Empty);
                strStartText = strStartText.Replace(ResourceLoader.ResolveString(1376199460), string.Empty);
                strStartText = strStartText.Replace(ResourceLoader.ResolveString(1376139890), string.Empty);
                strStartText = strStartText.Replace(ResourceLoader.ResolveString(1376171056), string.Empty);
                strStartText = strStartText.Replace(ResourceLoader.ResolveString(1376199622), string.Empty);
            }

            return strStartText;
        }

        /// <summary>
        /// True when the resolved pattern matches anywhere in the text. The Regex is built anew on
        /// every call, and a single match is enough.
        /// </summary>
        public bool ThereAreWildcards()
        {
            bool blnToReturn = false;
            string strPattern = ResourceLoader.ResolveString(1376198871);
            Regex rgxPattern = new Regex(strPattern);
            MatchCollection mcPattern = rgxPattern.Matches(strStartText);
            if (mcPattern.Count > 0)
            {
                blnToReturn = true;
            }

            return blnToReturn;
        }

        /// <summary>
        /// Works exactly like ThereAreWildcards with a different resolved pattern: true means the
        /// pattern matched at least once.
        /// </summary>
        public bool CheckNoRegex()
        {
            bool blnToReturn = false;
            string strPattern = ResourceLoader.ResolveString(1376198718);
            Regex rgxPattern = new Regex(strPattern);
            MatchCollection mcPattern = rgxPattern.Matches(strStartText);
            if (mcPattern.Count > 0)
            {
                blnToReturn = true;
            }

            return blnToReturn;
        }

        /// <summary>
        /// Returns true when neither end of the text looks like part of an address, and false for
        /// empty text. Only the first and last characters are read. '@' (64) or an en dash (8211)
        /// at either end gives false. '/' or '.' gives false only when one of them is at the start
        /// and one is at the end. For example, "/docs/" gives false and "docs/" gives true.
        /// </summary>
        public bool CheckNoURL()
        {
            int iCharCode = 0;
            bool blnToReturn = false; //short to say YES there are no URLs
            string strEndChar = string.Empty;
            char cEndChar = 'A';
            if (strStartText.Length > 0)
            {
                blnToReturn = true;
                bool blnIgnoreNextTime = false;
                // For a one-character text both passes read the same character, so a lone '/' or
                // '.' sets the flag and then returns false.
                for (int iCounterPlace = 1; iCounterPlace < 3; iCounterPlace++) //Two ways of checking at the beginning and the end - one iteration starting first, the second starting last
                {
                    if (iCounterPlace == 1)
                    {
                        strEndChar = strStartText.Substring(0, 1);
                    }
                    else
                    {
                        strEndChar = strStartText.Substring((strStartText.Length - 1), 1);
                    }
                    cEndChar = Convert.ToChar(strEndChar);
                    iCharCode = cEndChar;
                    switch (iCharCode)
                    {
                        case 47: //Slash at the start and at the end
                            if (iCounterPlace == 1)
                            {
                                // The flag set on the first pass is shared by the '/' and '.'
                                // cases, so "/index." returns false just as "/x/" does.
                                blnIgnoreNextTime = true;
                            }
                            else
                            {
                                if (blnIgnoreNextTime == true)
                                {
                                    blnToReturn = false;
                                }
                            }
                            break;
                        case 64: //At sign, as in an e-mail address
                            blnToReturn = false;
                            break;
                        case 46: //Full stop at the start and at the end
                            if (iCounterPlace == 1)
                            {
                                blnIgnoreNextTime = true;
                            }
                            else
                            {
                                if (blnIgnoreNextTime == true)
                                {
                                    blnToReturn = false;
                                }
                            }
                            break;
                        case 8211:// - if there's a dash at the front or the end, then it is not a URL.
                            blnToReturn = false;
                            break;
                    }
                }
            }

            return blnToReturn;
        }

        /// <summary>
        /// Decides whether the text is an integer once some resolved separators and symbols are
        /// removed. The first resolved string may be removed only if that shortens the text by at
        /// most one character. Four more resolved strings are then deleted, and a further pair is
        /// deleted only when both are present. Finally int.TryParse decides. Empty or null text,
        /// and text that becomes empty, returns false.
        /// </summary>
        public bool IsNumeric()
        {

            bool blnToReturn = false;
            if (!string.IsNullOrEmpty(strStartText))
            {
                string strNoComma = strStartText.Replace(ResourceLoader.ResolveString(1376140629), string.Empty);
                if (!string.IsNullOrEmpty(strNoComma))
                {
                    // If removing the first resolved string shortens the text by two or more
                    // characters, for instance two occurrences of a one-character string, the text
                    // is rejected at once.
                    if (strNoComma.Length < (strStartText.Length - 1))
                    {
                        blnToReturn = false;
                        return blnToReturn;
                    }
                    else
                    {
                        strNoComma = strNoComma.Replace(ResourceLoader.ResolveString(1376139932), string.Empty);
                        strNoComma = strNoComma.Replace(ResourceLoader.ResolveString(1376172190), string.Empty);
                        strNoComma = strNoComma.Replace(ResourceLoader.ResolveString(1376198755), string.Empty);
                        strNoComma = strNoComma.Replace(ResourceLoader.ResolveString(1376199460), string.Empty);

                        if (!string.IsNullOrEmpty(strNoComma))
                        {
                            // The pair is removed together only when both members occur; a text
                            // holding just one of them keeps it for the parse.
                            if (strNoComma.IndexOf(ResourceLoader.ResolveString(1376139437)) > -1)
                            {
                                if (strNoComma.IndexOf(ResourceLoader.ResolveString(1376139445)) > -1)
                                {
                                    strNoComma = strNoComma.Replace(ResourceLoader.ResolveString(1376139437), string.Empty);
                                    strNoComma = strNoComma.Replace(ResourceLoader.ResolveString(1376139445), string.Empty);
                                }
                            }
                            int iValue;
                            // int.TryParse applies the current culture's integer rules, which
                            // allow surrounding whitespace and a leading sign, and values outside
                            // the int range return false.
                            return int.TryParse(strNoComma, out iValue);
                        }
                    }
                }
            }

            return blnToReturn;

        }

        /// <summary>
        /// Decides whether strStartText sits between two resolved strings in strUCaseSentence,
        /// which should already be upper case. It is true when the word contains the first resolved
        /// string or that string appears within the three characters after the word's first
        /// occurrence. If not, it is true when the word contains the second resolved string or that
        /// string is the character just before the occurrence.
        /// </summary>
        public bool CheckIfBracketed(string strUCaseSentence)
        {
            bool blnToReturn = false;
            if (strStartText.IndexOf(ResourceLoader.ResolveString(1376139445)) == -1)
            {
                // IndexOf finds only the first occurrence of the upper-cased word, and every later
                // step measures from that one position.
                if (strUCaseSentence.IndexOf(strStartText.ToUpper()) + strStartText.Length < strUCaseSentence.Length)
                {

                    int iCharPlace = strUCaseSentence.IndexOf(strStartText.ToUpper()) + strStartText.Length;
                    string strCharBracket = strUCaseSentence.Substring(iCharPlace, 1);

                    if (strCharBracket == ResourceLoader.ResolveString(1376139445))
                    {
                        blnToReturn = true;
                    }
                    else
                    {
                        // When the next character is not the resolved string, the next three
                        // characters are searched. With fewer than three characters left after the
                        // word, this wider search is skipped.
                        strCharBracket = strUCaseSentence.Substring(iCharPlace, (strUCaseSentence.Length - iCharPlace));
                        if (strCharBracket.Length > 2)
                        {
                            strCharBracket = strCharBracket.Substring(0, 3);
                            if (strCharBracket.IndexOf(ResourceLoader.ResolveString(1376139445)) > -1)
                            {
                                blnToReturn = true;
                            }
                        }

                    }
                }
            }
            else
            {
                blnToReturn = true;
            }

            // The second test runs only when the first failed, and it mirrors the first on the
            // left side with the other resolved string. An occurrence at index 0 has nothing
            // before it and gives false.
            if (blnToReturn == false)
            {
                if (strStartText.IndexOf(ResourceLoader.ResolveString(1376139437)) == -1)
                {
                    // The word is upper-cased here, as in the check above, to match the upper-case
                    // sentence.
                    if (strUCaseSentence.IndexOf(strStartText.ToUpper()) > 0)
                    {
                        string strCharBracket = strUCaseSentence.Substring((strUCaseSentence.IndexOf(strStartText.ToUpper()) - 1), 1);
                        if (strCharBracket == ResourceLoader.ResolveString(1376139437))
                        {
                            blnToReturn = true;
                        }
                        else
                        {
                            blnToReturn = false;
                        }
                    }
                    else
                    {
                        blnToReturn = false;
                    }
                }
                else
                {
                    blnToReturn = true;
                }
            }
            return blnToReturn;
        }

        /// <summary>
        /// Returns a cleaned copy of a paragraph's text and leaves strStartText unchanged. It drops
        /// one trailing control character and turns tabs into spaces. It deletes vertical tabs,
        /// form feeds, carriage returns and codes 21 and 1, and turns non-breaking spaces into a
        /// resolved string. It trims the text both before and after those deletions. Empty or null
        /// text is returned as given.
        /// </summary>
        public string CleanUpParaText()
        {

            string strTempHold = strStartText;
            if (!string.IsNullOrEmpty(strTempHold))
            {
                //clean up from Word paragraph environment - Filter out all non-text characters (eg word marks, page numbers);
                string lastCharRead = strTempHold.Substring((strTempHold.Length - 1), 1);

                TextAdjuster lastCharInTest = new TextAdjuster(lastCharRead);

                // Only the very last character is tested, so a paragraph ending in two control
                // characters loses just one here; the Replace calls below still remove any that
                // appear in their list.
                if (lastCharInTest.IsCharacterSymbolBelow32() == true)
                {
                    strTempHold = strTempHold.Substring(0, (strTempHold.Length - 1));
                }

                strTempHold = strTempHold.Replace("\t", " ");
                strTempHold = strTempHold.Trim();
                strTempHold = strTempHold.Replace(Convert.ToString('\v'), string.Empty);
                strTempHold = strTempHold.Replace(Convert.ToString('\xA0'), ResourceLoader.ResolveString(1376139296));
                strTempHold = strTempHold.Replace(Convert.ToString('\f'), string.Empty);
                strTempHold = strTempHold.Replace(Convert.ToString('\r'), string.Empty);
                strTempHold = strTempHold.Replace(Convert.ToString((char)21), string.Empty);
                strTempHold = strTempHold.Replace(Convert.ToString((char)1), string.Empty);
                // The second Trim removes whitespace exposed by the deletions. Example: "abc \x01"
                // survives the first Trim because code 1 is not whitespace, becomes "abc " after
                // that code is deleted, and ends as "abc".
                strTempHold = strTempHold.Trim();
            }
            return strTempHold;

        }

        /// <summary>
        /// Builds the short text shown for one result in a list box. It takes the words of
        /// InputSentenceText around CentralWord up to the cut-off length, adds "..." or resolved
        /// markers where the sentence was cut, and wraps CentralWord in a resolved delimiter when
        /// that is unambiguous. strTextAround, when given, asks for a snippet that contains that
        /// text instead. strStartText plays no part.
        /// </summary>
        public string GetTextForListbox(string InputSentenceText,
            string CentralWord,
            string strTextAround = "")
        {
            //Cut off occurs more or less at a fixed length of 34 characters
            int iCutOff = 0;
            string strWeWantDots = string.Empty;
            string strWeWantDotsTwo = string.Empty;
            iCutOff = 34;
            string strLoopChar;
            string strTemp = string.Empty;
            // Every control character below 32 in the sentence is replaced with a resolved string,
            // using one new instance per character so each test reads its own code. strTemp is
            // adopted only when it is not empty, so an empty sentence stays as it was.
            for (int iCounter = 0; iCounter < InputSentenceText.Length; iCounter++)
            {
                strLoopChar = InputSentenceText.Substring(iCounter, 1);

                TextAdjuster myCharacter = new TextAdjuster(strLoopChar);
                if (myCharacter.IsCharacterSymbolBelow32() == false)
                {
                    strTemp = strTemp + strLoopChar;
                }
                else
                {
                    strTemp = strTemp + ResourceLoader.ResolveString(1376139296);
                }
            }
            if (strTemp.Length > 0)
            {
                InputSentenceText = strTemp;
            }

            // Pass 0 cleans the sentence and pass 1 the central word with the same list. Codes 14,
            // 11, 12, 13, 7 and 2 are deleted, the non-breaking space (160) becomes a resolved
            // string, and the result is trimmed. The central word gets no other control-character
            // treatment, while the sentence was already cleaned by the loop above.
            for (int iPass = 0; iPass < 2; iPass++)
            {

                //Strip control marks.
                string strToStrip = string.Empty;
                if (iPass == 0)
                {
                    strToStrip = string.Copy(InputSentenceText);
                }
                else
                {
                    strToStrip = string.Copy(CentralWord);
                }

                strToStrip = strToStrip.Replace(Convert.ToString((char)14), string.Empty);
                strToStrip = strToStrip.Replace(Convert.ToString((char)11), string.Empty);
                strToStrip = strToStrip.Replace(Convert.ToString((char)12), string.Empty);
                strToStrip = strToStrip.Replace(Convert.ToString((char)13), string.Empty);
                strToStrip = strToStrip.Replace(Convert.ToString((char)7), string.Empty);
                strToStrip = strToStrip.Replace(Convert.ToString((char)2), string.Empty);
                strToStrip = strToStrip.Replace(Convert.ToString((char)160), ResourceLoader.ResolveString(1376139296));

                strToStrip = strToStrip.Trim();

                if (iPass == 0)
                {
                    InputSentenceText = string.Copy(strToStrip);
                }
                else
                {
                    CentralWord = string.Copy(strToStrip);
                }
            }

            // Tabs are removed from the central word only when the sentence also contains one.
            if (CentralWord.IndexOf(Convert.ToString((char)9)) > -1)
            {
                if (InputSentenceText.IndexOf(Convert.ToString((char)9)) > -1)
                {
                    CentralWord = CentralWord.Replace(Convert.ToString((char)9), string.Empty);
                    CentralWord = CentralWord.Trim();
                }
            }

            if (!string.IsNullOrEmpty(CentralWord))
            {
                // A central word longer than five characters that starts with tabs loses at most
                // three leading tabs; shorter words keep theirs.
                if (Convert.ToInt32(Convert.ToChar(CentralWord.Substring(0, 1))) == 9)
                {
                    if (CentralWord.Length > 5)
                    {
                        for (int iCounter = 0; iCounter < 3; iCounter++)
                        {
                            if (Convert.ToInt32(Convert.ToChar(CentralWord.Substring(0, 1))) == 9)
                            {
                                CentralWord = CentralWord.Substring(1, CentralWord.Length - 1);
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
            }

            // Split with no arguments breaks on any whitespace and keeps an empty piece for each
            // extra whitespace character in a run. The word indexes used below are positions in
            // this array, not counts of visible words.
            string[] arrInputWordBucket = InputSentenceText.Split();
            string[] arrWordBucket = CentralWord.Split();

            // For a single-word selection that never follows the resolved separator in the
            // sentence, the search word is widened to the sentence word that ends with it, and if
            // several do, the last one wins. Example: a central word "ing" checked against the
            // sentence word "testing" is replaced in arrWordBucket by "testing".
            if (arrWordBucket.GetUpperBound(0) == 0)
            {
                //there's only one word in the selection
                if (InputSentenceText.IndexOf(ResourceLoader.ResolveString(1376139296) + CentralWord) == -1) //Is this word FIRST in a sentence?
                {
                    for (int iCounter = 0; iCounter <= arrInputWordBucket.GetUpperBound(0); iCounter++)
                    {
                        if (arrInputWordBucket[iCounter].Length >= CentralWord.Length)
                        {
                            if ((arrInputWordBucket[iCounter].Substring((arrInputWordBucket[iCounter].Length - CentralWord.Length), CentralWord.Length)) == CentralWord)
                            {
                                arrWordBucket[0] = string.Copy(arrInputWordBucket[iCounter]);
                            }
                        }
                    }
                }

            }

            int iStartPoint = 0;
            int iEndPoint = 0;
            int iSPWhenTrue = 0;
            int iEPWhenTrue = 0;
            int iCharCount = 0;
            int iNumFound = 0;
            string strPotentialText = string.Empty;
            string strFoundText = string.Empty;

            if (arrInputWordBucket.GetUpperBound(0) >= 0)
            {
                // Walks the sentence words looking for the search words in consecutive order.
                // iStartPoint counts how many search words have matched so far and picks the next
                // one to test, and it drops back to 0 on any mismatch. The loop stops at the first
                // complete match.
                for (int iCounter = 0; iCounter <= arrInputWordBucket.GetUpperBound(0); iCounter++)
                {
                    bool blnSuccessMatch = false; //Stays false if NOTHING is found - will set to true if only part of the array is found.

                    int iCounterComparisons = 0; //Word where the match begins.
                    int iCounterSubHolder = iStartPoint;
                    if (iCounterSubHolder <= arrWordBucket.GetUpperBound(0))
                    {
                        bool blnIsValid = false; //will indicate if it's true that the texts match (or not).
                        int iEndPos = 0;

                        iEndPos = arrInputWordBucket[iCounter].IndexOf(arrWordBucket[iCounterSubHolder]);
                        // A sentence word is accepted for the current search word in three cases.
                        // It may start with the search word, but a one-letter search word then
                        // counts only inside sentence words shorter than three characters. The
                        // search word may begin one or two characters in, within a length margin.
                        // Or the sentence word may contain a resolved prefix followed by the
                        // search word.
                        if (iEndPos == 0)
                        {
                            if ((arrWordBucket[iCounterSubHolder].Length == 1))
                            {
                                if (arrInputWordBucket[iCounter].Length < 3)
                                {
                                    blnIsValid = true;
                                }
                            }
                            else
                            {
                                blnIsValid = true;
                            }
                        }
                        else
                        {
                            //there can be at most two characters in front
                            if ((iEndPos == 1) || (iEndPos == 2))
                            {
                                // With one or two leading characters, the sentence word must be
                                // fewer than four characters longer than the search word. Example:
                                // "word" (4) fits "(word)" (6) because 6 < 8. Search words longer
                                // than six characters may have up to five extra characters when
                                // the sentence word holds either of two resolved strings.
                                if (arrInputWordBucket[iCounter].Length < arrWordBucket[iCounterSubHolder].Length + 4)
                                {
                                    blnIsValid = true;
                                }
                                else
                                {
                                    if (arrWordBucket[iCounterSubHolder].Length > 6)
                                    {
                                        if ((arrInputWordBucket[iCounter].IndexOf(ResourceLoader.ResolveString(1376139437)) > -1) || (arrInputWordBucket[iCounter].IndexOf(ResourceLoader.ResolveString(1376139445)) > -1))
                                        {
                                            if (arrInputWordBucket[iCounter].Length < arrWordBucket[iCounterSubHolder].Length + 6)
                                            {
                                                blnIsValid = true;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (arrInputWordBucket[iCounter].IndexOf(ResourceLoader.ResolveString(1376131207) + arrWordBucket[iCounterSubHolder]) > -1)
                                {
                                    blnIsValid = true;
                                }
                                else
                                {
                                    if (arrInputWordBucket[iCounter].IndexOf(ResourceLoader.ResolveString(1376139971) + arrWordBucket[iCounterSubHolder]) > -1)
                                    {
                                        blnIsValid = true;
                                    }
                                }
                            }
                        }

                        if (blnIsValid == true)
                        {
                            iStartPoint++;

                            // On the last search word the match is complete, and its start index
                            // is iCounter minus the number of extra search words. Example: with
                            // two search words whose second matches sentence word 5, the start is
                            // 4. A difference of 0 leaves iCounterComparisons at its initial 0,
                            // which is the same start.
                            if (iCounterSubHolder == arrWordBucket.GetUpperBound(0))
                            {
                                blnSuccessMatch = true;
                                if (arrWordBucket.GetUpperBound(0) == 0)
                                {
                                    iCounterComparisons = iCounter;
                                }
                                else
                                {
                                    if ((iCounter - arrWordBucket.GetUpperBound(0)) > 0)
                                    {
                                        iCounterComparisons = iCounter - arrWordBucket.GetUpperBound(0);
                                    }
                                }
                            }
                            else
                            {
                                if (blnSuccessMatch == false)
                                {
                                    if (iCounterComparisons != 0)
                                    {
                                        if ((iCounter > (iCounterComparisons + arrWordBucket.GetUpperBound(0))))
                                        {
                                            iCounterComparisons = iCounter;
                                        }
                                    }
                                }

                            }
                        }
                        else
                        {
                            blnSuccessMatch = false;
                            iStartPoint = 0;
                        }
                    }

                    // Only the first complete match is used. Its start becomes the anchor for both
                    // ends of the snippet, and its length seeds iCharCount. With no match, the
                    // anchor stays at word 0 and iCharCount at 0.
                    if (blnSuccessMatch == true)
                    {
                        iNumFound++;
                        if (iNumFound == 1)
                        {
                            iSPWhenTrue = iCounterComparisons;
                            iEndPoint = iCounterComparisons;
                            iEPWhenTrue = iCounterComparisons;
                            iCharCount = arrInputWordBucket[iCounterComparisons].Length;
                            break;
                        }

                    }

                }

                //This section builds text around the target text, as long as it doesn't tip the entire string over the cut-off length.

                int iRunNum = 0;
                bool blnWeHaveEnough = false;
                bool blnWeAreBackward = false;
                int iRunBackwards = 0;
                // Grows the snippet around the anchor while iCharCount plus the next word stays
                // within iCutOff, with each added word counting its length plus one. Round 1 also
                // adds a second word forward (iRunNum). Trace for The quick brown fox jumps,
                // anchored at brown (count 5): round 1 adds fox (9), jumps (15) and quick (21);
                // round 2 finds no word forward and adds The (25); round 3 finds none backward,
                // ending with all five words.
                for (int iCounter = 1; iCounter <= arrInputWordBucket.GetUpperBound(0); iCounter++)
                {
                    if (blnWeHaveEnough == false)
                    {
                        if (((iSPWhenTrue + iCounter + iRunNum) <= arrInputWordBucket.GetUpperBound(0)))
                        {
                            // Passing the cut-off going forward sets the trailing "..." and stops
                            // forward growth. Running out of words also stops it, but without
                            // dots.
                            if (((iCharCount + arrInputWordBucket[iSPWhenTrue + iCounter + iRunNum].Length) <= iCutOff))
                            {
                                iCharCount = iCharCount + arrInputWordBucket[iSPWhenTrue + iCounter + iRunNum].Length + 1;
                                iEPWhenTrue = iSPWhenTrue + iCounter + iRunNum;
                            }
                            else
                            {
                                strWeWantDots = "...";
                                blnWeHaveEnough = true;
                            }
                        }
                        else
                        {
                            blnWeHaveEnough = true;
                        }
                    }
                    if (iCounter == 1)
                    {
                        if (blnWeHaveEnough == false)
                        {
                            if (((iSPWhenTrue + iCounter + 1) <= arrInputWordBucket.GetUpperBound(0)))
                            {
                                if (((iCharCount + arrInputWordBucket[iSPWhenTrue + iCounter + 1].Length) <= iCutOff))
                                {
                                    iCharCount = iCharCount + arrInputWordBucket[iSPWhenTrue + iCounter + 1].Length + 1;
                                    iEPWhenTrue = iSPWhenTrue + iCounter + 1;
                                    iRunNum = 1;
                                }
                                else
                                {
                                    strWeWantDots = "...";
                                    blnWeHaveEnough = true;
                                }
                            }
                        }
                    }
                    // Backward growth mirrors the forward side and sets the leading dots when the
                    // next word would pass the cut-off.
                    if (blnWeAreBackward == false)
                    {
                        if (((iSPWhenTrue - iCounter) >= 0))
                        {
                            if (((iCharCount + arrInputWordBucket[iSPWhenTrue - iCounter].Length) <= iCutOff))
                            {
                                iCharCount = iCharCount + arrInputWordBucket[iSPWhenTrue - iCounter].Length + 1;
                                iEndPoint = iSPWhenTrue - iCounter;
                            }
                            else
                            {
                                blnWeAreBackward = true;
                                strWeWantDotsTwo = "...";
                            }
                        }
                        else
                        {
                            blnWeAreBackward = true;
                        }
                    }
                    if ((blnWeAreBackward == true) && (blnWeHaveEnough == true))
                    {
                        iRunBackwards = iCounter;
                        break;
                    }
                    iRunBackwards = iCounter;
                }
                // iRunBackwards holds the number of rounds, not the index actually reached, and
                // the leading dots are dropped when that many rounds reach back to the first word
                // or past it.
                if (!((iSPWhenTrue - iRunBackwards) > 0)) //If we're at the start, don't put dots at the start.
                {
                    strWeWantDotsTwo = string.Empty;
                }
                // Trailing dots are dropped when the rounds reach the last word, or when the first
                // occurrence of CentralWord ends exactly at the end of the sentence.
                if (!((iSPWhenTrue + iRunBackwards) < arrInputWordBucket.GetUpperBound(0)))
                {
                    strWeWantDots = string.Empty;
                }
                else
                {
                    if (InputSentenceText.IndexOf(CentralWord) + CentralWord.Length == InputSentenceText.Length)
                    {
                        strWeWantDots = string.Empty; //i.e., if it's at the end of the paragraph, then don't put dots there.
                    }
                }

                // Joins the chosen words from iEndPoint, the leftmost word reached going backward,
                // to iEPWhenTrue, the rightmost reached going forward, with the resolved separator
                // between words and none after the last.
                for (int iCounter = iEndPoint; iCounter <= iEPWhenTrue; iCounter++)
                {
                    if (iCounter < iEPWhenTrue)
                    {
                        strFoundText = strFoundText + arrInputWordBucket[iCounter] + ResourceLoader.ResolveString(1376139296);
                    }
                    else
                    {
                        strFoundText = strFoundText + arrInputWordBucket[iCounter];
                    }
                }
            }
            else
            {
                strFoundText = string.Copy(InputSentenceText);
            }

            //Check whether there's been something passed in - if so, then apply this specific wordset.
            if (!string.IsNullOrEmpty(strTextAround))
            {
                // When strTextAround is absent from the built text, the snippet is replaced by the
                // stretch between the separators around its first occurrence after the start of
                // CentralWord. If the text is not found past index 0, or either separator is
                // missing or at index 0, the built text is kept.
                if (!string.IsNullOrEmpty(strFoundText))
                {
                    if (strFoundText.IndexOf(strTextAround) == -1)
                    {
                        //The text passed in is not in the built text. Let's try and find it in the paragraph.
                        int perWordPos = InputSentenceText.IndexOf(CentralWord);
                        int iAroundPos = InputSentenceText.IndexOf(strTextAround, (perWordPos + 1));
                        if (iAroundPos > 0)
                        {
                            int iSpaceAfter = InputSentenceText.IndexOf(ResourceLoader.ResolveString(1376139296), (iAroundPos + strTextAround.Length));

                            // LastIndexOf searches backward starting at iAroundPos itself, so a
                            // separator at the very start of strTextAround counts as the separator
                            // before it.
                            int iSpaceBefore = InputSentenceText.LastIndexOf(ResourceLoader.ResolveString(1376139296), iAroundPos);
                            if ((iSpaceAfter > 0) && (iSpaceBefore > 0))
                            {
                                strFoundText = InputSentenceText.Substring(iSpaceBefore, (iSpaceAfter - iSpaceBefore)).Trim();
                            }
                        }
                    }
                }

            }

            // If the central word did not end up in the snippet, the text is rebuilt from
            // character positions in the sentence. iEndPoint and iEPWhenTrue are reused here as
            // character offsets, for the separator before the word and the one after it, not as
            // word indexes.
            if (strFoundText.IndexOf(CentralWord) == -1)
            {
                //The central word is not in the built text. Let's try and find the word in question, in the paragraph.
                iEndPoint = InputSentenceText.IndexOf(CentralWord);
                if (iEndPoint > 0)
                {
                    iEndPoint = InputSentenceText.LastIndexOf(ResourceLoader.ResolveString(1376139296), (iEndPoint - 1));
                }
                if (iEndPoint == -1)
                {
                    iEndPoint = InputSentenceText.IndexOf(CentralWord);
                }

                iEPWhenTrue = InputSentenceText.IndexOf(CentralWord);
                // When a separator comes before the word, strPotentialText takes everything from
                // that separator to the end and gets the resolved marker at the start, the end or
                // both, depending on where the word sits. A remainder longer than 34 characters,
                // and more than five characters longer than the word, keeps only as many
                // characters as the word has.
                if (iEndPoint != iEPWhenTrue)
                {
                    iEPWhenTrue = iEPWhenTrue + CentralWord.Length;
                    if (InputSentenceText.Length > (iEPWhenTrue + 1))
                    {
                        iEPWhenTrue = InputSentenceText.IndexOf(ResourceLoader.ResolveString(1376139296), (iEPWhenTrue + 1));
                    }
                    if (iEPWhenTrue == -1)
                    {
                        iEPWhenTrue = InputSentenceText.IndexOf(CentralWord) + CentralWord.Length;
                    }

                    if (iEndPoint > -1)
                    {
                        if (iEPWhenTrue > -1)
                        {
                            strPotentialText = InputSentenceText.Substring(iEndPoint, (InputSentenceText.Length - iEndPoint));
                            if (InputSentenceText.IndexOf(CentralWord) + CentralWord.Length == InputSentenceText.Length)
                            {
                                strPotentialText = ResourceLoader.ResolveString(1376198760) + strPotentialText.Trim(); //End of sentence
                            }
                            else
                            {
                                if (InputSentenceText.IndexOf(CentralWord) == 0)
                                {
                                    strPotentialText = strPotentialText.Trim() + ResourceLoader.ResolveString(1376198760); //Beginning of sentence, with more.
                                }
                                else
                                {
                                    if (((strPotentialText.Length > (CentralWord.Length + 5)) & (strPotentialText.Length > 34)))
                                    { 
                                        strPotentialText = ResourceLoader.ResolveString(1376198760) + strPotentialText.Substring(0, CentralWord.Length).Trim() + ResourceLoader.ResolveString(1376198760);
                                    }
                                    else
                                    {
                                        strPotentialText = ResourceLoader.ResolveString(1376198760) + strPotentialText.Trim() + ResourceLoader.ResolveString(1376198760);
                                    }
                                }
                            }
                        }
                        else
                        {
                            strPotentialText = ResourceLoader.ResolveString(1376198760) + CentralWord + ResourceLoader.ResolveString(1376198760);
                        }
                    }
                    else
                    {
                        strPotentialText = ResourceLoader.ResolveString(1376198760) + CentralWord + ResourceLoader.ResolveString(1376198760);
                    }
                }
                else
                {
                    // Otherwise the built text is used as it stands. If it is the start of the
                    // sentence and shorter than the sentence, the resolved marker is appended; in
                    // every other case the trailing dots chosen earlier are appended.
                    if (InputSentenceText.IndexOf(strFoundText) == 0)
                    {
                        if (strFoundText.Length < InputSentenceText.Length)
                        {
                            strPotentialText = strFoundText + ResourceLoader.ResolveString(1376198760);
                        }
                        else
                        {
                            strPotentialText = strFoundText + strWeWantDots;
                        }
                    }
                    else
                    {
                        strPotentialText = strFoundText + strWeWantDots;
                    }

                }
            }
            else
            {
                // The central word is present in the snippet. Snippets longer than three
                // characters get the leading and trailing dots chosen above, and shorter ones are
                // replaced by the central word between resolved markers.
                if (strFoundText.Length > 3)
                {
                    strPotentialText = strWeWantDotsTwo + strFoundText + strWeWantDots;
                }
                else
                {
                    strPotentialText = ResourceLoader.ResolveString(1376198760) + CentralWord + ResourceLoader.ResolveString(1376198760);
                }
            }

            string strReturnVariable = string.Copy(strPotentialText);

            // Wraps the central word in the resolved delimiter on both sides, but only for central
            // words under 29 characters, when the snippet does not already contain the delimiter
            // and is longer than the word. Replace marks every occurrence. An empty central word
            // instead marks the text after the last separator, or the whole text when there is no
            // separator.
            if (CentralWord.Length < 29)
            {
                if (strPotentialText.IndexOf(ResourceLoader.ResolveString(1376139890)) == -1)
                {
                    if (CentralWord.Length < strPotentialText.Length)
                    {
                        if (!string.IsNullOrEmpty(CentralWord))
                        {
                            strPotentialText = strPotentialText.Replace(CentralWord, ResourceLoader.ResolveString(1376139890) + CentralWord + ResourceLoader.ResolveString(1376139890));
                        }
                        else
                        {
                            int iLastSpace = strPotentialText.LastIndexOf(ResourceLoader.ResolveString(1376139296));
                            if (iLastSpace == -1)
                            {
                                strPotentialText = ResourceLoader.ResolveString(1376139890) + strPotentialText + ResourceLoader.ResolveString(1376139890);
                            }
                            else
                            {
                                if (iLastSpace != (strPotentialText.Length - 1))
                                {
                                    strPotentialText = strPotentialText.Substring(0, (iLastSpace + 1)) + ResourceLoader.ResolveString(1376139890) + strPotentialText.Substring((iLastSpace + 1), (strPotentialText.Length - iLastSpace - 1)) + ResourceLoader.ResolveString(1376139890);
                                }
                            }
                        }
                        // If splitting on '|' gives more than three pieces, the unmarked copy
                        // saved in strReturnVariable is returned instead, so a snippet with three
                        // or more '|' characters after marking comes back without marks.
                        string[] arrHolding = strPotentialText.Split('|');
                        if (arrHolding.GetUpperBound(0) > 2)
                        {
                            strPotentialText = strReturnVariable;
                        }
                    }
                }
            }

            return strPotentialText;
        }

        /// <summary>
        /// Returns the part of the first array element before a resolved string, with special
        /// cases. If the string is absent, the element is returned as it is. Found at index p &gt;
        /// 0, the result is Substring(0, p - 1), which also drops the character just before it; p =
        /// 4 gives the first three characters. Found at 0, the result is the element from index 2
        /// on when it is longer than one character, otherwise the next element if there is one. The
        /// array must hold at least one element.
        /// </summary>
        public string getStrFirstWordFromSplit(string[] arrSplitUp)
        {
            int iTotalPlace = arrSplitUp[0].IndexOf(ResourceLoader.ResolveString(1376131009));
            if (iTotalPlace == -1)
            {
                return arrSplitUp[0];
            }
            else
            {
                if (iTotalPlace > 0)
                {
                    return arrSplitUp[0].Substring(0, (iTotalPlace - 1));
                }
                else
                {
                    if (arrSplitUp[0].Length > 1)
                    {
                        return arrSplitUp[0].Substring(2, arrSplitUp[0].Length - 2);
                    }
                    else
                    {
                        if (arrSplitUp.GetLength(0) > 1)
                        {
                            return arrSplitUp[1];
                        }
                        else
                        {
                            return arrSplitUp[0];
                        }
                    }

                }

            }
        }

        /// <summary>
        /// Deletes five resolved strings and control code 2 from the text and stores the result in
        /// strStartText; empty or null text is returned unchanged. Three of the resolved strings
        /// are also among those IsNumeric deletes before parsing.
        /// </summary>
        public string CleanMoneySymbols()
        {
            if (!string.IsNullOrEmpty(strStartText))
            {
                strStartText = strStartText.Replace(ResourceLoader.ResolveString(1376199460), string.Empty);
                strStartText = strStartText.Replace(ResourceLoader.ResolveString(1376172190), string.Empty);
                strStartText = strStartText.Replace(ResourceLoader.ResolveString(1376198769), string.Empty);
                strStartText = strStartText.Replace(ResourceLoader.ResolveString(1376198755), string.Empty);
                strStartText = strStartText.Replace(ResourceLoader.ResolveString(1376140004), string.Empty);
                strStartText = strStartText.Replace(Convert.ToString(Convert.ToChar(2)), string.Empty);
            }

            return strStartText;
        }

        /// <summary>
        /// Returns the first run of word-like characters: ASCII letters and digits, codes 128–154
        /// except 152, 160–165, 192–255 except 247, both apostrophes, and '(' only as the first
        /// character. Characters up to code 32 before the run are skipped, and any other character
        /// met there is returned on its own. Trace: "  (Hello) world" gives "(Hello", because ')'
        /// ends the run; "#abc" gives "#".
        /// </summary>
        public string GetFirstWordLikeRange()
        {
            string strRange = string.Empty;
            bool blnIsCharWorthy = false;

            string strVariable = strStartText;
            bool blnRunStarted = false;
            for (int iCounter = 0; iCounter < strVariable.Length; iCounter++)
            {
                blnIsCharWorthy = false;
                // A new instance per position is needed because the character tests cache the
                // first code they read; reusing one instance would test the same position every
                // time.
                TextAdjuster myChar = new TextAdjuster(strVariable);
                if (myChar.IsCharacterUppercase(iCounter) == true)
                {
                    blnIsCharWorthy = true;
                }
                else
                {
                    if (myChar.IsCharacterLowercase(iCounter) == true)
                    {
                        blnIsCharWorthy = true;
                    }
                    else
                    {
                        if (myChar.IsCharacterNumeric(iCounter) == true)
                        {
                            blnIsCharWorthy = true;
                        }
                        else
                        {
                            int iCharCode = Convert.ToInt32(Convert.ToChar(strVariable.Substring(iCounter, 1)));
                            if (iCharCode == 247)
                            {
                                blnIsCharWorthy = false;
                            }
                            else
                            {
                                if (iCharCode == 152)
                                {
                                    blnIsCharWorthy = false;
                                }
                                else
                                {
                                    // The 128–154 and 160–165 ranges count as word characters
                                    // here, although IsCharacterForeignLetter does not include
                                    // them.
                                    if (((iCharCode >= 128) && (iCharCode <= 154)) || ((iCharCode >= 160) && (iCharCode <= 165))
                                        || ((iCharCode >= 192) && (iCharCode <= 255)))
                                    {
                                        blnIsCharWorthy = true;
                                    }
                                    else
                                    {
                                        if (iCharCode == 40) //bracket
                                        {
                                            if (blnRunStarted == false)
                                            {
                                                blnIsCharWorthy = true;
                                            }
                                            else
                                            {
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            if (iCharCode == 8217) //apostrophe
                                            {
                                                blnIsCharWorthy = true;
                                            }
                                            else
                                            {
                                                if (iCharCode == 39) //apostrophe
                                                {
                                                    blnIsCharWorthy = true;
                                                }
                                                else
                                                {
                                                    if (blnRunStarted == false)
                                                    {
                                                        if (iCharCode > 32)
                                                        {
                                                            strRange = strVariable.Substring(iCounter, 1);
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The run starts at the first qualifying character. After that, the first
                // character that does not qualify ends the loop, so a space inside the text ends
                // the word.
                if (blnRunStarted == false)
                {
                    if (blnIsCharWorthy == true)
                    {
                        blnRunStarted = true;
                    }
                }

                if (blnRunStarted == true)
                {
                    if (blnIsCharWorthy == true)
                    {
                        strRange = strRange + strVariable.Substring(iCounter, 1);
                    }
                    else
                    {
                        break;
                    }
                }

            }

            return strRange;
        }

        /// <summary>
        /// Starts from one plus the number of whitespace-separated pieces. When that total is below
        /// five, each empty piece from repeated whitespace subtracts one, and each character that
        /// is not a letter, foreign letter, digit or apostrophe adds one. Examples: "Hi there"
        /// gives 3, "Hi, there" gives 4 because of the comma, and "a  b" gives 1 + 3 - 1 = 3.
        /// Totals of five or more skip the scan, so the result is not capped at five.
        /// </summary>
        public int CountWordsLikeRangeUpToFive()
        {
            int iTotalWords = 1;
            string[] arrSlicer = strStartText.Split();
            iTotalWords = iTotalWords + arrSlicer.Length;
            if (iTotalWords < 5)
            {
                for (int iCounter = 0; iCounter < arrSlicer.Length; iCounter++)
                {
                    string strCutting = arrSlicer[iCounter];
                    if (!string.IsNullOrEmpty(strCutting))
                    {
                        for (int iCounterInternal = 0; iCounterInternal < strCutting.Length; iCounterInternal++)
                        {
                            string strCutChar = strCutting.Substring(iCounterInternal, 1);
                            TextAdjuster cutCharacter = new TextAdjuster(strCutChar);
                            if (cutCharacter.IsCharacterALetterInEnglish() == true)
                            {

                            }
                            else
                            {
                                if (cutCharacter.IsCharacterForeignLetter() == true)
                                {
                                    //Do nothing
                                }
                                else
                                {
                                    if (cutCharacter.IsCharacterNumeric() == true)
                                    {
                                        //Do nothing
                                    }
                                    else
                                    {
                                        // cutCharacter.asciivalue was filled by
                                        // IsCharacterALetterInEnglish a few lines up, so it can be
                                        // read directly here.
                                        if (cutCharacter.asciivalue == 8217)
                                        {
                                            //Do nothing
                                        }
                                        else
                                        {
                                            if (cutCharacter.asciivalue == 39)
                                            {
                                                //Do nothing
                                            }
                                            else
                                            {
                                                iTotalWords++;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        iTotalWords--;
                    }
                }
            }
            return iTotalWords;
        }

        /// <summary>
        /// Reads the text from the end and turns the last meaningful character into a code: '.' is
        /// 2, '?' and the ellipsis 3, '!' 4, ':' and both dashes 5, ';' 7 and ',' 9. A final 'd' or
        /// 'r' gives 8 or 10 when a resolved string appears near the end. Closing double quotes,
        /// ')' and ']' are skipped. Anything else, and empty text, ends as 11, so 0 is never
        /// returned. Example: "Really?)" skips ')' and returns 3.
        /// </summary>
        public int GetGatherPunctuationCode()
        {
            int iCodeValueForReturn = 0;
            bool blnBreak = false;
            int iLength = strStartText.Length;
            if (iLength > 0)
            {
                for (int iCounter = iLength - 1; iCounter >= 0; iCounter--)
                {
                    int iCharCode = System.Convert.ToInt32(System.Convert.ToChar(strStartText.Substring((iCounter), 1)));
                    // Codes up to 32 and the non-breaking space are skipped as blank. '!' is code
                    // 33, so it is kept here and reaches the '!' case below.
                    if ((iCharCode > 32) && (iCharCode != 160))
                    {
                        if ((iCharCode >= 65 && iCharCode <= 90) || (iCharCode >= 97 && iCharCode <= 122) || (iCharCode >= 48 && iCharCode <= 57))
                        {
                            // For a final 'd' (100) or 'r' (114), the trimmed text is cut to its
                            // last six characters, or kept whole if shorter. The first resolved
                            // string gives 8 and the second 10. Any other letter or digit gives 0,
                            // which becomes 11.
                            if (iCharCode == 100 || iCharCode == 114)
                            {
                                string strLastSix = strStartText.Trim();

                                if (strLastSix.Length >= 6)
                                {
                                    strLastSix = strLastSix.Substring((strLastSix.Length - 6), 6);
                                }

                                if (strLastSix.IndexOf(ResourceLoader.ResolveString(1376134519)) > -1)
                                {
                                    iCodeValueForReturn = 8;
                                }
                                else
                                {
                                    if (strLastSix.IndexOf(ResourceLoader.ResolveString(1376184065)) > -1)
                                    {
                                        iCodeValueForReturn = 10;
                                    }
                                    else
                                    {
                                        iCodeValueForReturn = 0;
                                    }
                                }
                            }
                            else
                            {
                                {
                                    iCodeValueForReturn = 0;
                                }
                            }

                            blnBreak = true;
                            break;
                        }
                        // Cases that only break out of the switch leave blnBreak false, so the
                        // scan moves one character further left; every other case stops the scan.
                        switch (iCharCode)
                        {
                            case '!':
                                iCodeValueForReturn = 4;
                                blnBreak = true;
                                break;

                            case '"':
                            case '”':
                                break;

                            case ':':
                                iCodeValueForReturn = 5;
                                blnBreak = true;
                                break;

                            case ';':
                                iCodeValueForReturn = 7;
                                blnBreak = true;
                                break;

                            case ',':
                                iCodeValueForReturn = 9;
                                blnBreak = true;
                                break;
                            case '-':
                            case '–':
                                iCodeValueForReturn = 5;
                                blnBreak = true;
                                break;

                            case '.':
                                iCodeValueForReturn = 2;
                                blnBreak = true;
                                break;

                            case '?':
                                iCodeValueForReturn = 3;
                                blnBreak = true;
                                break;

                            case ')':
                                break;

                            case ']':
                                break;

                            case '…':
                                iCodeValueForReturn = 3;
                                blnBreak = true;
                                break;

                            case '*':
                            case '+':
                                iCodeValueForReturn = 0;
                                blnBreak = true;
                                break;

                            default:
                                iCodeValueForReturn = 0;
                                blnBreak = true;
                                break;
                        }
                    }
                    if (blnBreak == true)
                    {
                        break;
                    }
                }
            }

            if (iCodeValueForReturn == 0)
            {
                iCodeValueForReturn = 11;
            }
            return iCodeValueForReturn;
        }

        /// <summary>
        /// Returns true when any of these holds, tested in order. The text is numeric per
        /// IsNumeric. It begins with a bullet (8226) or a black square (9632) and is under three
        /// characters long. Its last character equals one of two resolved strings, or a third one
        /// with the text under four characters. The part after the first occurrence of the second
        /// resolved string is numeric. Removing a further resolved string leaves nothing. Or it is
        /// under four characters and LettersAllRoman accepts it. A text starting with either bullet
        /// code gets no further tests.
        /// </summary>
        public bool IsStringStarterNumber()
        {
            bool retVal = false;

            if (!string.IsNullOrEmpty(strStartText))
            {

                int iFirstCharCode = Convert.ToInt32(Convert.ToChar(strStartText.Substring(0, 1)));

                TextAdjuster oCharacter = new TextAdjuster(strStartText);

                if (oCharacter.IsNumeric() == true)
                {
                    retVal = true;
                }
                else
                {
                    if (iFirstCharCode == 8226 || iFirstCharCode == 9632) //Bullets
                    {
                        if (strStartText.Length < 3)
                        {
                            retVal = true;
                        }
                    }
                    else
                    {
                        if (strStartText.Substring(strStartText.Length - 1, 1) == ResourceLoader.ResolveString(1376139445))
                        {
                            retVal = true;
                        }
                        else
                        {
                            if (strStartText.Substring(strStartText.Length - 1, 1) == ResourceLoader.ResolveString(1376140629))
                            {
                                retVal = true;
                            }
                            else
                            {
                                if (strStartText.Substring(strStartText.Length - 1, 1) == ResourceLoader.ResolveString(1376139726))
                                {
                                    if (strStartText.Length < 4)
                                    {
                                        retVal = true;
                                    }
                                }
                                else
                                {
                                    // Only the text after the first occurrence is tested, so
                                    // whatever comes before it does not affect the result.
                                    if (strStartText.IndexOf(ResourceLoader.ResolveString(1376140629)) > -1)
                                    {
                                        TextAdjuster textAfterSeparator = new TextAdjuster(strStartText.Substring(strStartText.IndexOf(ResourceLoader.ResolveString(1376140629)) + 1, strStartText.Length - strStartText.IndexOf(ResourceLoader.ResolveString(1376140629)) - 1));
                                        retVal = textAfterSeparator.IsNumeric();
                                    }
                                    else
                                    {
                                        // Only a text made entirely of copies of the resolved
                                        // string becomes empty here and returns true.
                                        string strMinusStub = strStartText.Replace(ResourceLoader.ResolveString(1376131009), string.Empty);
                                        strMinusStub.Trim();
                                        if (string.IsNullOrEmpty(strMinusStub))
                                        {
                                            retVal = true;
                                        }
                                        else
                                        {
                                            if (strStartText.Length < 4)
                                            {
                                                retVal = oCharacter.LettersAllRoman();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// True only when every character of the text appears in a resolved set of letters, which
        /// is extended by a second resolved set when blnTestFiftytoHundred is true. The loop stops
        /// at the first character outside the set, and empty text returns false.
        /// </summary>
        public bool LettersAllRoman(bool blnTestFiftytoHundred = false)
        {
            bool blnToReturn = false;
            string strLetters = ResourceLoader.ResolveString(1376135090);

            if (blnTestFiftytoHundred == true)
            {
                strLetters = strLetters + ResourceLoader.ResolveString(1376135045);
            }
            if (strStartText.Length >= 1)
            {
                for (int iCounter = 0; iCounter < strStartText.Length; iCounter++)
                {
                    string strChar = strStartText.Substring(iCounter, 1);
                    if (strLetters.IndexOf(strChar) > -1)
                    {
                        blnToReturn = true;
                    }
                    else
                    {
                        blnToReturn = false;
                        break;
                    }
                }
            }

            return blnToReturn;
        }

        /// <summary>
        /// Rates a paragraph with two flags: 1 when at least two sentence breaks are counted and 2
        /// when it has 40 or more words, so the result is 0, 1, 2 or 3. A positive lngWordsInPara
        /// replaces the word count from splitting on whitespace. Paragraphs of 100 or more words
        /// skip the scan, are treated as three sentences and give 3.
        /// </summary>
        public int GetParaSize(int lngWordsInPara = 0)
        {
            int iSentences = 0;
            int iWordCount = 0;
            string[] arrMainWord;
            if (lngWordsInPara > 0)
            {
                iWordCount = lngWordsInPara;
            }
            else
            {
                arrMainWord = new string[1];
                arrMainWord = strStartText.Split();
                iWordCount = arrMainWord.GetLength(0);
            }
            int iCounterChar = strStartText.Length;
            string strPreCut = string.Copy(strStartText);
            bool blnIsCapital = false;
            int iPlaceCounter = 0;
            // The scan repeatedly finds the earliest of three resolved strings in strPreCut,
            // judges whether it ends a sentence, and then cuts strPreCut just after it. The loop
            // bound is the original length, and the breaks inside usually stop it sooner.
            if (iWordCount < 100)
            {
                int iPlaceEX = 0;
                int iPlaceGrave = 0;
                int iPlaceFull = 0;
                int iPlace = 0;

                for (int iCounterTest = 0; iCounterTest < iCounterChar; iCounterTest++)
                {
                    iPlaceEX = strPreCut.IndexOf(ResourceLoader.ResolveString(1376140629));
                    iPlaceGrave = strPreCut.IndexOf(ResourceLoader.ResolveString(1376171056));
                    iPlaceFull = strPreCut.IndexOf(ResourceLoader.ResolveString(1376137052));

                    // A missing string gets 1000 so it loses every comparison, and a chosen 1000
                    // is turned back into -1. When no mark occurs before index 1000, the scan
                    // behaves as if none were found.
                    if (iPlaceEX == -1)
                    {
                        iPlaceEX = 1000;
                    }

                    if (iPlaceGrave == -1)
                    {
                        iPlaceGrave = 1000;
                    }

                    if (iPlaceFull == -1)
                    {
                        iPlaceFull = 1000;
                    }

                    if (iPlaceEX < iPlaceGrave)
                    {
                        if (iPlaceEX < iPlaceFull)
                        {
                            iPlace = iPlaceEX;
                        }
                        else
                        {
                            iPlace = iPlaceFull;
                        }
                    }
                    else
                    {
                        if (iPlaceGrave < iPlaceFull)
                        {
                            iPlace = iPlaceGrave;
                        }
                        else
                        {
                            iPlace = iPlaceFull;
                        }
                    }

                    if (iPlace == 1000)
                    {
                        iPlace = -1;
                    }

                    if (iPlace != -1)
                    {
                        // A mark within the last three characters ends the scan and adds one more
                        // sentence only when it lies beyond index 10.
                        if (iPlace >= (strPreCut.Length - 3))
                        {
                            if (iPlace > 10)
                            {
                                iSentences++;
                            }

                            break;
                        }

                        // A mark beyond index 10 counts as a sentence end when the character right
                        // after it is not an ASCII letter, digit or foreign letter, such as a
                        // space. A letter or digit straight after it adds the mark's offset to
                        // iPlaceCounter instead.
                        if (iPlace > 10)
                        {
                            blnIsCapital = true;
                            // A fresh instance is built for each check so the cache reads the
                            // character at iPlace + 1 of the current strPreCut.
                            TextAdjuster textAdjust = new TextAdjuster(strPreCut);

                            if (textAdjust.IsCharacterUppercase((iPlace + 1)) == true)
                            {
                                blnIsCapital = false;
                            }
                            else
                            {
                                if (textAdjust.IsCharacterLowercase((iPlace + 1)) == true)
                                {
                                    blnIsCapital = false;
                                }
                                else
                                {
                                    if (textAdjust.IsCharacterNumeric((iPlace + 1)) == true)
                                    {
                                        blnIsCapital = false;
                                    }
                                    else
                                    {
                                        if (textAdjust.IsCharacterForeignLetter((iPlace + 1)) == true)
                                        {
                                            blnIsCapital = false;
                                        }
                                    }
                                }
                            }

                            string strPass = strPreCut.Substring(0, iPlace - 1);

                            strPreCut = strPreCut.Substring((iPlace + 1), (strPreCut.Length - (iPlace + 1)));

                            if (blnIsCapital == true)
                            {
                                iPlaceCounter = 0;
                                iSentences++;
                            }
                            else
                            {
                                iPlaceCounter = iPlaceCounter + iPlace;
                            }

                            // This branch stops counting at three sentences, which is already
                            // enough to set the 1 flag.
                            if (iSentences > 2)
                            {
                                break;
                            }
                        }
                        else
                        {
                            // A mark at index 10 or earlier counts only when it is followed by a
                            // non-letter, lies past index 1, and iPlaceCounter plus this offset
                            // exceeds 10. This branch stops once two sentences are counted.
                            blnIsCapital = true;
                            TextAdjuster textAdjustShort = new TextAdjuster(strPreCut);

                            if (textAdjustShort.IsCharacterUppercase((iPlace + 1)) == true)
                            {
                                blnIsCapital = false;
                            }
                            else
                            {
                                if (textAdjustShort.IsCharacterLowercase((iPlace + 1)) == true)
                                {
                                    blnIsCapital = false;
                                }
                                else
                                {
                                    if (textAdjustShort.IsCharacterNumeric((iPlace + 1)) == true)
                                    {
                                        blnIsCapital = false;
                                    }
                                    else
                                    {
                                        if (textAdjustShort.IsCharacterForeignLetter((iPlace + 1)) == true)
                                        {
                                            blnIsCapital = false;
                                        }
                                    }
                                }
                            }

                            strPreCut = strPreCut.Substring((iPlace + 1), (strPreCut.Length - (iPlace + 1)));

                            if (blnIsCapital == false)
                            {
                                iPlaceCounter = iPlaceCounter + iPlace;
                            }
                            else
                            {
                                if (iPlace > 1)
                                {
                                    if ((iPlaceCounter + iPlace) > 10)
                                    {
                                        iSentences++;
                                        if (iSentences > 1)
                                        {
                                            break;
                                        }
                                        iPlaceCounter = 0;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // With no further marks, the rest of the text counts as one more sentence
                        // when at least one break was already counted and more than ten characters
                        // remain.
                        if (iSentences != 0)
                        {
                            if ((strPreCut.Length > 10))
                            {
                                iSentences++;
                            }
                        }
                        break;
                    }
                }
            }
            else
            {
                iSentences = 3;
            }

            int nReturn = 0;

            if (iSentences >= 2)
            {
                nReturn = 1;
            }

            if (iWordCount >= 40)
            {
                nReturn = nReturn + 2;
            }

            return nReturn;
        }

        /// <summary>
        /// Strips leading control codes, '(', '[', straight double quote, '#', '$', the straight
        /// apostrophe and the curly opening quotes (8220, 8216), and stops at the first ASCII
        /// letter. Any other first character, such as a digit or space, is kept, and nothing after
        /// it is removed. The result is stored in strStartText, and the last remaining character is
        /// never removed. Trace for ("Hello: '(' and then the quote go, and 'H' stops the loop,
        /// giving Hello.
        /// </summary>
        public string CleanStartStringOfAllPunc()
        {
            int iStillChecking = 0;
            while (iStillChecking < strStartText.Length)
            {
                bool blnzIsPunc = false;
                TextAdjuster textCheck = new TextAdjuster(strStartText.Substring(0, 1));
                if (textCheck.IsCharacterUppercase() == true)
                {
                    break;
                }
                else
                {
                    if (textCheck.IsCharacterLowercase() == true)
                    {
                        break;
                    }
                    else
                    {
                        if (textCheck.IsCharacterSymbolBelow32() == true)
                        {
                            blnzIsPunc = true;
                        }
                        else
                        {
                            int iCodeText = Convert.ToInt32(Convert.ToChar(strStartText.Substring(0, 1)));
                            switch (iCodeText)
                            {
                                case 40: //bracket
                                case 91: //bracket
                                    blnzIsPunc = true;
                                    break;

                                case 34:
                                case 35:
                                case 36:
                                    blnzIsPunc = true;
                                    break;
                                case 39: //apostrophe
                                    blnzIsPunc = true;
                                    break;
                                case 8220: //fancy apostrophe
                                    blnzIsPunc = true;
                                    break;
                                case 8216: // fancy apostrophe
                                    blnzIsPunc = true;
                                    break;
                            }
                        }
                    }
                }

                if (blnzIsPunc == true)
                {
                    // The length check keeps at least one character, so a text made only of these
                    // characters shrinks to its last one instead of becoming empty.
                    if ((strStartText.Length) > 1)
                    {
                        strStartText = strStartText.Substring(1, (strStartText.Length - 1));
                    }
                }

                iStillChecking++;
            }
            return strStartText;
        }

        /// <summary>
        /// Strips trailing control codes, '.', ',', '!', '?', ':', ';', the curly closing quotes
        /// (8221, 8217), the non-breaking space (160) and the ellipsis (8230), and stops at an
        /// ASCII letter. A final 's' ends the scan, and is first removed together with a straight
        /// or curly apostrophe before it. Trace for Smith's. : the full stop goes, then the
        /// apostrophe and s, leaving Smith. The result is stored in strStartText.
        /// </summary>
        public string CleanEndStringOfAllPunc()
        {
            int iCaseFlag = 0;
            while (iCaseFlag < strStartText.Length)
            {
                bool blnIsPunc = false;
                int iTestHolder = Convert.ToInt32(Convert.ToChar(strStartText.Substring((strStartText.Length - 1), 1)));
                TextAdjuster textChecker = new TextAdjuster(strStartText.Substring((strStartText.Length - 1), 1));

                if (iTestHolder == 115)
                {
                    //apostrophe:
                    if ((strStartText.Length) > 1)
                    {
                        int iTestHolderInside = Convert.ToInt32(Convert.ToChar(strStartText.Substring((strStartText.Length - 2), 1)));
                        if ((iTestHolderInside == 39) || (iTestHolderInside == 8217)) //straight or curly apostrophe
                        {
                            strStartText = strStartText.Substring(0, (strStartText.Length - 2));
                        }
                    }
                    break;
                }
                else
                {
                    if (textChecker.IsCharacterUppercase() == true)
                    {
                        break;
                    }
                    else
                    {
                        if (textChecker.IsCharacterLowercase() == true)
                        {
                            break;
                        }
                        else
                        {
                            if (textChecker.IsCharacterSymbolBelow32() == true)
                            {
                                blnIsPunc = true;
                            }
                            else
                            {
                                switch (iTestHolder)
                                {
                                    case 46://dot
                                        blnIsPunc = true;
                                        break;
                                    case 44: //comma
                                        blnIsPunc = true;
                                        break;
                                    case 33: //exlamation
                                        blnIsPunc = true;
                                        break;
                                    case 63: //Question
                                        blnIsPunc = true;
                                        break;
                                    case 58: //colon
                                        blnIsPunc = true;
                                        break;
                                    case 59: //semi
                                        blnIsPunc = true;
                                        break;
                                    case 8221:
                                        blnIsPunc = true;
                                        break;
                                    case 8217:
                                        blnIsPunc = true;
                                        break;
                                    case 160:
                                        blnIsPunc = true;
                                        break;
                                    case 8230: //ellipsis
                                        blnIsPunc = true;
                                        break;
                                        
                                }
                            }
                        }
                    }
                }

                if (blnIsPunc == true)
                {
                    // As at the start, a single remaining character is never removed, so the text
                    // cannot become empty here.
                    if ((strStartText.Length) > 1)
                    {
                        strStartText = strStartText.Substring(0, (strStartText.Length - 1));
                    }
                }

                iCaseFlag++;
            }
            return strStartText;
        }

        /// <summary>
        /// Guesses whether a word is a proper name. After one stray leading and one trailing
        /// non-letter are trimmed, a word found in the resolved upper-case list is a name.
        /// Otherwise the first letter, or the second after an opening quote, bracket or tab, must
        /// be A–Z. Words whose parts all pass the spell checker are then judged by their lower-case
        /// spellings. Words with unknown parts are judged by fixed substrings, strDocText and a
        /// resolved list. Any exception gives false.
        /// </summary>
        public bool IsItAName(NetSpell.SpellChecker.Dictionary.WordDictionary oDict, string strDocText = "")
        {
            bool blnToReturn = false;

            string upperVersion = ResourceLoader.ResolveString(1376198777);
            string strToTestDash = string.Empty;

            if (!string.IsNullOrEmpty(strStartText))
            {
                string strToTestFirstChar = strStartText.Substring(0, 1);
                TextAdjuster myTestText = new TextAdjuster(strToTestFirstChar);
                int iAscii;
                int iAsciiTwo;

                iAscii = Convert.ToInt32(Convert.ToChar(strToTestFirstChar));

                //Let's clean the text first of any punctuation that has snuck in - e.g., Position:
                if (strStartText.Length > 2)
                {
                    // Words longer than two characters lose a leading character whose code is
                    // below 65, above 122, or in 91–96, unless that first character is a foreign
                    // letter. iAscii then holds the new first character.
                    bool blnForeign = myTestText.IsCharacterForeignLetter();

                    if (blnForeign == true)
                    {
                        strToTestDash = strStartText;
                    }
                    else
                    {
                        if ((iAscii < 65) || (iAscii > 122))
                        {
                            strToTestDash = strStartText.Substring(1, (strStartText.Length - 1));
                            iAscii = Convert.ToInt32(Convert.ToChar(strToTestDash.Substring(0, 1)));
                        }
                        else
                        {
                            if ((iAscii >= 91) && (iAscii <= 96))
                            {
                                strToTestDash = strStartText.Substring(1, (strStartText.Length - 1));
                                iAscii = Convert.ToInt32(Convert.ToChar(strToTestDash.Substring(0, 1)));
                            }
                            else
                            {
                                strToTestDash = string.Copy(strStartText);
                            }
                        }
                    }

                    //To ensure that we don't mis-classify words like Speaker:
                    string strFixTest = strStartText.Substring((strStartText.Length - 1), 1);
                    TextAdjuster secondTest = new TextAdjuster(strFixTest);

                    if (secondTest.IsCharacterForeignLetter() == true) //ignore if it's a foreign last letter
                    {
                        //do nothing.
                    }
                    else
                    {
                        iAsciiTwo = Convert.ToInt32(Convert.ToChar(strFixTest));
                        // Codes below 65 or above 123 count as trailing punctuation here. After
                        // the cut, iAscii is read again from the first character of the shortened
                        // word.
                        if ((iAsciiTwo < 65) || (iAsciiTwo > 123))
                        {
                            strToTestDash = strToTestDash.Substring(0, (strToTestDash.Length - 1)); //deletes a :, or whatever punc exists on the end of the word. 
                            iAscii = Convert.ToInt32(Convert.ToChar(strToTestDash.Substring(0, 1)));
                        }
                    }
                }
                else
                {
                    // Words of one or two characters are looked up without any trimming.
                    strToTestDash = strStartText;
                }

                // The lookup frames the word in a resolved delimiter so only whole entries of
                // upperVersion count. A listed word returns true at once, without the dictionary.
                if (upperVersion.IndexOf(ResourceLoader.ResolveString(1376140962) + strToTestDash + ResourceLoader.ResolveString(1376140962)) == -1)
                {
                    //There could be two culprits - either the first, or the second.
                    bool blnCheckSecondAscii = false;
                    bool blnCheckCharAscii = false;
                    // A leading A–Z makes the word a candidate directly. A '(', tab, straight
                    // double quote, straight apostrophe or curly opening quote in front moves the
                    // test to the second character. Anything else, including a lower-case first
                    // letter, returns false.
                    if ((iAscii >= 65) && (iAscii <= 90))
                    {
                        blnCheckCharAscii = true;
                    }
                    else
                    {
                        if (iAscii == 40)
                        {
                            blnCheckSecondAscii = true;
                        }
                        else
                        {
                            if (iAscii == 9)
                            {
                                blnCheckSecondAscii = true;
                            }
                            else
                            {
                                if (iAscii == 34)
                                {
                                    blnCheckSecondAscii = true;
                                }
                                else
                                {
                                    if (iAscii == 39)
                                    {
                                        blnCheckSecondAscii = true;
                                    }
                                    else
                                    {
                                        if (iAscii == 8220)
                                        {
                                            blnCheckSecondAscii = true;
                                        }
                                        else
                                        {
                                            if (iAscii == 8216)
                                            {
                                                blnCheckSecondAscii = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (blnCheckSecondAscii == true)
                    {
                        if (strStartText.Length > 1 && strToTestDash.Length > 1)
                        {
                            iAscii = Convert.ToInt32(Convert.ToChar(strToTestDash.Substring(1, 1)));
                        }
                        if ((iAscii >= 65) && (iAscii <= 90))
                        {
                            blnCheckCharAscii = true;
                        }
                    }

                    // Before splitting, four resolved strings and the curly apostrophe (8217) are
                    // deleted from the word.
                    if (blnCheckCharAscii == true)
                    {
                        strToTestDash = strToTestDash.Replace(ResourceLoader.ResolveString(1376171056), string.Empty);
                        strToTestDash = strToTestDash.Replace(ResourceLoader.ResolveString(1376198571), string.Empty);
                        strToTestDash = strToTestDash.Replace(ResourceLoader.ResolveString(1376139445), string.Empty);
                        strToTestDash = strToTestDash.Replace(ResourceLoader.ResolveString(1376137081), string.Empty);
                        strToTestDash = strToTestDash.Replace(Convert.ToString(Convert.ToChar(8217)), string.Empty);
                        bool blnPartsKnown = false;
                        string strWordToSplit = string.Copy(strToTestDash);

                        try
                        {
                            // The NetSpell Spelling checker is given the caller's dictionary, and
                            // TestWord is applied to each part below.
                            NetSpell.SpellChecker.Spelling spellChecker = new NetSpell.SpellChecker.Spelling();
                            spellChecker.Dictionary = oDict;

                            // The word is split on spaces, line breaks, tab, carriage return,
                            // non-breaking space, '/', '.', ':' and '-', so a compound such as
                            // ab/cd or ab-cd is checked part by part; empty parts are skipped.
                            char[] delimiterChars = new char[] { ' ', '\n', '\t', '\r', Convert.ToChar(160), '/', '.', ':', '-' };
                            string[] arrParts = strWordToSplit.Split(delimiterChars);
                            for (int iPart = 0; iPart < arrParts.Length; iPart++)
                            {
                                string strToCheck = arrParts[iPart];
                                if ((strToCheck.Length > 0))
                                {
                                    if (spellChecker.TestWord(strToCheck))
                                    {
                                        blnPartsKnown = true;
                                    }
                                    else
                                    {
                                        int iLenTest = strToCheck.Length;

                                        if (iLenTest > 1)
                                        {
                                            // A part the checker rejects gets second chances. It
                                            // is retried without its last character when that
                                            // character is one of two resolved strings. If it is
                                            // still rejected and longer than three characters, it
                                            // is retried with one resolved three-character ending
                                            // swapped for another, or with a second
                                            // three-character ending removed. A part that still
                                            // fails and is not numeric ends the loop with
                                            // blnPartsKnown false.
                                            if (strToCheck.Substring((iLenTest - 1), 1) == ResourceLoader.ResolveString(1376139938))
                                            {
                                                string strToCheckLTest = strToCheck.Substring(0, (iLenTest - 1));
                                                if (spellChecker.TestWord(strToCheckLTest))
                                                {
                                                    blnPartsKnown = true;
                                                }

                                            }
                                            else
                                            {
                                                if (strToCheck.Substring((iLenTest - 1), 1) == ResourceLoader.ResolveString(1376198577))
                                                {
                                                    string strToCheckLTest = strToCheck.Substring(0, (iLenTest - 1));
                                                    if (spellChecker.TestWord(strToCheckLTest))
                                                    {
                                                        blnPartsKnown = true;
                                                    }

                                                }
                                            }

                                            if (blnPartsKnown == false)
                                            {
                                                if (iLenTest > 3)
                                                {
                                                    if (strToCheck.Substring((iLenTest - 3), 3) == ResourceLoader.ResolveString(1376171097))
                                                    {
                                                        string strToCheckLTest = strToCheck.Substring(0, (iLenTest - 3)) + ResourceLoader.ResolveString(1376171439);
                                                        if (spellChecker.TestWord(strToCheckLTest))
                                                        {
                                                            blnPartsKnown = true;
                                                        }
                                                    }
                                                    if (strToCheck.Substring((iLenTest - 3), 3) == ResourceLoader.ResolveString(1376171447))
                                                    {
                                                        string strToCheckLTest = strToCheck.Substring(0, (iLenTest - 3));
                                                        if (spellChecker.TestWord(strToCheckLTest))
                                                        {
                                                            blnPartsKnown = true;
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        if (blnPartsKnown == false)
                                        {
                                            TextAdjuster checkNum = new TextAdjuster(strToCheck);

                                            if (checkNum.IsNumeric() == true)
                                            {
                                                blnPartsKnown = true;
                                            }
                                            else
                                            {
                                                blnPartsKnown = false;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }

                            // When the first pass ends with blnPartsKnown true, the parts are
                            // checked again in lower case. Ending that pass with the flag true
                            // returns false. It ends false when a part fails all its checks while
                            // the flag is still false, or when a known part appears, in its
                            // original case, in upperVersion. In those cases the word is a name
                            // unless its lower-case form is in a second resolved list.
                            if (blnPartsKnown == true)
                            {
                                blnPartsKnown = false;

                                string[] arrPartsAgain = strWordToSplit.Split(delimiterChars);
                                for (int iPartAgain = 0; iPartAgain < arrPartsAgain.Length; iPartAgain++)
                                {
                                    string strCheckIfTest = arrPartsAgain[iPartAgain];

                                    if ((strCheckIfTest.Length > 0))
                                    {
                                        string strToCheckTest = strCheckIfTest.ToLower();
                                        if (spellChecker.TestWord(strToCheckTest))
                                        {
                                            blnPartsKnown = true;
                                            if (upperVersion.IndexOf(ResourceLoader.ResolveString(1376140962) + strCheckIfTest + ResourceLoader.ResolveString(1376140962)) > -1)
                                            {
                                                blnPartsKnown = false;
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            int iLenCheckTest = strToCheckTest.Length;

                                            if (iLenCheckTest > 1)
                                            {
                                                if (strToCheckTest.Substring((iLenCheckTest - 1), 1) == ResourceLoader.ResolveString(1376139938))
                                                {
                                                    string strToCheckLTest = strToCheckTest.Substring(0, (iLenCheckTest - 1));
                                                    if (spellChecker.TestWord(strToCheckLTest))
                                                    {
                                                        blnPartsKnown = true;
                                                    }

                                                }

                                                if (blnPartsKnown == false)
                                                {
                                                    if (iLenCheckTest > 3)
                                                    {
                                                        if (strCheckIfTest.Substring((iLenCheckTest - 3), 3) == ResourceLoader.ResolveString(1376171097))
                                                        {
                                                            string strToCheckLTest = strCheckIfTest.Substring(0, (iLenCheckTest - 3)) + ResourceLoader.ResolveString(1376171439);
                                                            if (spellChecker.TestWord(strToCheckLTest))
                                                            {
                                                                blnPartsKnown = true;
                                                            }
                                                        }
                                                        if (strCheckIfTest.Substring((iLenCheckTest - 3), 3) == ResourceLoader.ResolveString(1376171447))
                                                        {
                                                            string strToCheckLTest = strCheckIfTest.Substring(0, (iLenCheckTest - 3));
                                                            if (spellChecker.TestWord(strToCheckLTest))
                                                            {
                                                                blnPartsKnown = true;
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                            if (blnPartsKnown == false)
                                            {
                                                TextAdjuster checkNum = new TextAdjuster(strCheckIfTest);

                                                if (checkNum.IsNumeric() == true)
                                                {
                                                    blnPartsKnown = true;
                                                }
                                                else
                                                {
                                                    blnPartsKnown = false;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }

                                if (blnPartsKnown == false)
                                {
                                    string strJustLowered = strToTestDash.ToLower();
                                    if (ResourceLoader.ResolveString(1376198585).IndexOf(ResourceLoader.ResolveString(1376140962) + strJustLowered + ResourceLoader.ResolveString(1376140962)) == -1)
                                    {
                                        blnToReturn = true;
                                    }
                                    else
                                    {
                                        blnToReturn = false;
                                    }
                                }
                                else
                                {
                                    blnToReturn = false;
                                }
                            }
                            else
                            {
                                // When the first pass fails, a lower-case word containing any of
                                // four resolved strings is not a name. Otherwise, when strDocText
                                // is given, it is searched without regard to case for the resolved
                                // separator followed by the word, and any hit makes the word a
                                // name. Failing that, the word is a name unless it is listed in
                                // another resolved list.
                                bool blnFoundWord = false;
                                string strJustLowerA = strToTestDash.ToLower();
                                if (strJustLowerA.IndexOf(ResourceLoader.ResolveString(1376159989)) > -1)
                                {
                                    blnFoundWord = true;
                                }
                                else
                                {
                                    if (strJustLowerA.IndexOf(ResourceLoader.ResolveString(1376159781)) > -1)
                                    {
                                        blnFoundWord = true;
                                    }
                                    else
                                    {
                                        if (strJustLowerA.IndexOf(ResourceLoader.ResolveString(1376159807)) > -1)
                                        {
                                            blnFoundWord = true;
                                        }
                                        else
                                        {
                                            if (strJustLowerA.IndexOf(ResourceLoader.ResolveString(1376198536)) > -1)
                                            {
                                                blnFoundWord = true;
                                            }
                                        }
                                    }
                                }

                                if (blnFoundWord == false)
                                {
                                    if (!string.IsNullOrEmpty(strDocText))
                                    {
                                        TextAdjuster forRegUsage = new TextAdjuster(strToTestDash);
                                        // RemoveRegexSymbols strips twelve resolved strings from
                                        // the word before it is concatenated into the pattern, and
                                        // strToTestDash keeps that stripped form for the list
                                        // lookup that may follow.
                                        strToTestDash = forRegUsage.RemoveRegexSymbols();

                                        Regex reMinusOne = new Regex(ResourceLoader.ResolveString(1376139296) + strToTestDash.ToLower(), RegexOptions.IgnoreCase);
                                        MatchCollection mcMinOne = reMinusOne.Matches(strDocText);
                                        if (mcMinOne.Count > 0)
                                        {
                                            blnToReturn = true;
                                        }
                                    }

                                    if (blnToReturn == false)
                                    {
                                        string strUpExclZones = ResourceLoader.ResolveString(1376171045);
                                        string strJustLower = strToTestDash.ToLower();
                                        if (strUpExclZones.IndexOf(ResourceLoader.ResolveString(1376140962) + strJustLower + ResourceLoader.ResolveString(1376140962)) == -1)
                                        {
                                            blnToReturn = true;
                                        }
                                        else
                                        {
                                            blnToReturn = false;
                                        }
                                    }
                                }
                                else
                                {
                                    blnToReturn = false;
                                }
                            }

                            // The caller's dictionary is disposed here along with the checker, so
                            // oDict must not be used again after a call that reaches this point.
                            // Calls that return earlier, or throw inside the try, leave it
                            // undisposed.
                            oDict.Dispose();
                            spellChecker.Dispose();
                        }
                        catch
                        {
                            // Any failure in the spell-check path, including one raised by the
                            // dictionary, makes the word count as not a name.
                            blnToReturn = false;
                        }
                    }
                    else
                    {
                        blnToReturn = false;
                    }
                }
                else
                {
                    blnToReturn = true;
                }

            }
            else
            {
                blnToReturn = false;
            }

            return blnToReturn;

        }
    }
}
