using TorvoTor.PerfectIt;
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using NetSpell.SpellChecker.Dictionary;

namespace TorvoTor.PerfectIt.Tests
{
    public partial class GatherMethods
    {
        /// <summary>
        /// intParagraphNumber must be a valid index into ArrWhetherFormattedLikeParagraph, since
        /// several branches write that slot. The method only ever writes false there, so an entry
        /// that arrives true stays true for the codes that do not clear it. bytMightBeAnEquation is
        /// only ever raised to 1 and never reset, so a caller passing a non-zero value gets 0 back
        /// for any text that is not numeric as a whole. oDict is passed by value, so a dictionary
        /// created inside serves the rest of this call but is not handed back; pass a loaded one in
        /// to reuse it across paragraphs.
        /// </summary>
        public int SimpleHeadingCaseInfo(int[] ArrExpectedParas, int intParagraphNumber, string strTextToCheck, ref int bytMightBeAnEquation, ref bool[] ArrWhetherFormattedLikeParagraph, string strNamesInDoc, ref bool blnIsReference, WordDictionary oDict = null, string strDocument = "")
        {
            //get the information we need to see if the headings in the text are all capped
            string strFancyCharacters = "([<\\(“\"‘]+)";
            string strNamesInDoc2;
            // The name lookup cuts each entry out of this string by finding the marker before a
            // hit and the marker after it. Putting the marker in front of strNamesInDoc gives the
            // first entry a marker before it as well, so its start can be found the same way as
            // the others.
            strNamesInDoc2 = "<​​" + strNamesInDoc;
            // Starts as the character set for the quoted-run pattern: straight and curly quotes,
            // punctuation, ASCII letters, some accented letters, a dash, brackets, a tab and
            // digits. The quoted-run branch also searches it for the second word wrapped in
            // apostrophes. Both branches of the title-like test empty it once they have decided,
            // and every later IndexOf lookup on it in this method comes after that point.
            string strTruncation = "'.:,’;!?‘“\"'*_A-Za-zÉÄÜÖéäöüß–‘“”@&/\\[\t()0-9";

            // Form feed, carriage return, vertical tab, bell and the two low control characters
            // are removed before any test. This keeps them from splitting words, from shifting the
            // half-length capital checks and from affecting the end-of-text comparison made for
            // quoted runs.
            strTextToCheck = strTextToCheck.Replace(Convert.ToString('\f'), string.Empty);
            strTextToCheck = strTextToCheck.Replace(Convert.ToString('\r'), string.Empty);
            strTextToCheck = strTextToCheck.Replace(Convert.ToString('\v'), string.Empty);
            strTextToCheck = strTextToCheck.Replace(Convert.ToString('\a'), string.Empty);
            strTextToCheck = strTextToCheck.Replace(Convert.ToString('\x0001'), string.Empty);
            strTextToCheck = strTextToCheck.Replace(Convert.ToString('\x0002'), string.Empty);

            // cel is a scratch TextAdjuster. Each check builds a new instance over the exact
            // string it tests, and this first one covers the whole cleaned text.
            TextAdjuster cel = new TextAdjuster(strTextToCheck);
            // The value returned. It stays 0 when the equation flag ends up non-zero, because the
            // case cascade is then skipped and the closing re-check runs only for code 1.
            int intArrfmt = 0;
            // Text that IsNumeric accepts as a whole returns 8 without reaching the equation,
            // reference or case tests, so bytMightBeAnEquation and blnIsReference keep whatever
            // values the caller passed in.
            if (cel.IsNumeric() == true)
            {
                intArrfmt = 8;
            }
            else
            {
                // Matches one or more non-tab characters, a tab, then one or more digits. The
                // pattern is not anchored, so a match anywhere in the text counts, for example a
                // line of working followed by a tab and 12.
                Regex oLookforEquations = new Regex("([^\u0009]+)(" + Convert.ToString('\u0009') + ")([0-9]+)");
                // Every match is looked at; the loop does not stop after the first.
                MatchCollection oColLookforEquations = oLookforEquations.Matches(strTextToCheck);
                foreach (Match oMatch in oColLookforEquations)
                {
                    string strCompareandMatch = oMatch.Groups[1].ToString();
                    if (strCompareandMatch.IndexOf(Convert.ToString('\u0009')) > -1)
                    {
                        strCompareandMatch = strCompareandMatch.Trim();
                        strCompareandMatch = strCompareandMatch.Replace(Convert.ToString('\u0009'), string.Empty);
                        cel = new TextAdjuster(strCompareandMatch);
                        if (cel.IsNumeric() == true)
                        {
                            strCompareandMatch = strTextToCheck.ToString();
                            strCompareandMatch = strCompareandMatch.Trim(' ');  //get rid of potential space at end
                            if (strCompareandMatch.Substring(strCompareandMatch.Length - oMatch.Value.Length, oMatch.Value.Length) == oMatch.Value)  //it is at the end of the paragraph
                            {
                                bytMightBeAnEquation = 1;
                            } //end of if it's the last part of the paragraph
                        } //end of it is numeric after a tab
                        else
                        {
                            bytMightBeAnEquation = 1;
                        } //end of it is not numeric after a tab
                    } //end of if a tab location is greater than -1
                    else
                    {
                        // A match whose leading text holds no tab raises the equation flag. The
                        // flag is only ever set to 1 and never cleared, so one match anywhere is
                        // enough and later matches leave it as it is.
                        bytMightBeAnEquation = 1;
                    } //end of if a tab location is not -1
                } //end of going through the matches of equations
                // Runs for all non-numeric text, before the case tests and whatever the equation
                // flag says, so a possible equation still gets its reference result.
                blnIsReference = IsItAReference(strTextToCheck);

                // An empty separator array makes Split break on every white-space character. Runs
                // of spaces give empty entries, so "A  B" becomes "A", "" and "B"; such entries
                // keep first-letter code 0, and the look-back tests treat them as gaps.
                string[] strBits = strTextToCheck.Split(new char[0]);   //split by spaces
                // intFirstLetter and intSecondLetter hold the UTF-16 codes of each word's first
                // two characters, index for index with strBits, read after skipping one leading
                // quote or bracket. A code of 0 means no such character, as for an empty word or
                // for the second slot of a one-character word.
                int[] intFirstLetter = new int[strBits.Length];
                int[] intSecondLetter = new int[strBits.Length];

                // The whole case cascade runs only when no equation was flagged; otherwise
                // intArrfmt stays 0 and the closing re-check does nothing.
                if (bytMightBeAnEquation == 0)
                {
                    // ToUpper and ToLower here use the current culture. Text that has no cased
                    // letters also equals its upper-case form, so it gets 4 unless an earlier
                    // check has already taken it.
                    if (strTextToCheck.ToUpper() == strTextToCheck) //if the string to check is all upper case
                    {
                        //the string to consider is all upper case and we'll ignore it
                        intArrfmt = 4;
                        // Most codes set in the cascade clear this slot. Code 3, code 8, the 2
                        // from the lower-case start tests and the 5 given to a single word leave
                        // it as passed in.
                        ArrWhetherFormattedLikeParagraph[intParagraphNumber] = false;
                    } //end of if the string to check is all upper case
                    else
                    {
                        // Text longer than 20 characters counts as capitals when either half is
                        // wholly upper case, so a capitalised run followed by a mixed-case tail
                        // still gets 4.
                        if (strTextToCheck.Length > 20)   //check the first half and the second half
                        {
                            // Integer division: for 25 characters the half is 12, so the first 12
                            // characters are tested, then the remaining 13.
                            int intHalfStrLength = strTextToCheck.Length / 2;
                            if (strTextToCheck.Substring(0, intHalfStrLength).ToUpper() == strTextToCheck.Substring(0, intHalfStrLength))
                            {
                                //it's upper
                                intArrfmt = 4;
                                // Same outcome as fully capital text: code 4 and the slot cleared.
                                ArrWhetherFormattedLikeParagraph[intParagraphNumber] = false;
                            }
                            else
                            {
                                // The second half starts at the midpoint and takes the rest, so
                                // for odd lengths it holds one character more than the first half.
                                if (strTextToCheck.Substring(intHalfStrLength, strTextToCheck.Length - intHalfStrLength).ToUpper() == strTextToCheck.Substring(intHalfStrLength, strTextToCheck.Length - intHalfStrLength))
                                {
                                    //it's upper
                                    intArrfmt = 4;
                                    ArrWhetherFormattedLikeParagraph[intParagraphNumber] = false;
                                }
                            } //end of whether the second half is capped
                        }
                        else
                        {
                            // For 11 to 20 characters the last two are ignored, so a short
                            // lower-case tail does not prevent 4. "CONTENTS PAGE a" is 15
                            // characters, and its first 13, "CONTENTS PAGE", are all capitals.
                            // Text of 10 or fewer characters gets no partial test.
                            if (strTextToCheck.Length > 10)   //it's between 11 and 20, so take two off the end and check the first part
                            {
                                if (strTextToCheck.Substring(0, strTextToCheck.Length - 2).ToUpper() == strTextToCheck.Substring(0, strTextToCheck.Length - 2))
                                {
                                    //it's upper
                                    intArrfmt = 4;
                                    ArrWhetherFormattedLikeParagraph[intParagraphNumber] = false;
                                }
                            }
                        } //end of the length issue
                    }
                    // Every later test runs only when none of the capital rules matched.
                    if (intArrfmt != 4)
                    {
                        // Reached only for text that differs from its upper-case form, so equality
                        // here means at least one lower-case letter and no capitals, as in "see
                        // below", which returns 3.
                        if (strTextToCheck.ToLower() == strTextToCheck)  //if the string to check is all lower case
                        {
                            // Code 3 skips every word-level test and leaves the slot in
                            // ArrWhetherFormattedLikeParagraph as passed in.
                            intArrfmt = 3;
                        } //end of if the string to check is all lower case
                        else
                        {
                            //now check whether it starts with internal lower case
                            Regex oLookforInternalLower = new Regex("\u001e(?![A-Z])");
                            // The pattern matches the control character written in it wherever no
                            // ASCII capital follows. The look-ahead consumes nothing, so each
                            // match is one character long.
                            MatchCollection oColLookforInternalLower = oLookforInternalLower.Matches(strTextToCheck);
                            // Any match sends the text to the foreign-letter test; the
                            // lower-case-start test below runs only when there are no matches.
                            if (oColLookforInternalLower.Count > 0)
                            {
                                foreach (Match oMatch in oColLookforInternalLower)
                                {
                                    //it's mixed case, but it doesn't start with an Initial Capital
                                    string strFirstLetter = oMatch.Value.ToString();
                                    // The match is a single character, so this keeps that
                                    // character for IsCharacterForeignLetter.
                                    strFirstLetter = strFirstLetter.Substring(0, 1);
                                    cel = new TextAdjuster(strFirstLetter);
                                    if (!cel.IsCharacterForeignLetter(0))
                                    {
                                        // The first match that IsCharacterForeignLetter rejects
                                        // sets 2 and ends the loop. If it accepts every match, the
                                        // code stays 0 and the word tests below still run.
                                        intArrfmt = 2;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                //start looking for just starts with lower case
                                Regex oLookforInternalLower2 = new Regex("^\\p{Ll}");
                                // \p{Ll} is any Unicode lower-case letter, accented ones included,
                                // and the anchor restricts it to the first character, so "de Facto
                                // Rules" gets 2 here.
                                MatchCollection oColLookforInternalLower2 = oLookforInternalLower2.Matches(strTextToCheck);
                                if (oColLookforInternalLower2.Count > 0)
                                {
                                    //it's mixed case, but it doesn't start with an Initial Capital
                                    intArrfmt = 2;
                                }
                            }
                            // The single & evaluates both sides. A text with several words that
                            // got 2 keeps 2 and skips the word tests. A one-word text goes to the
                            // else branch and gets 5 even after a 2, so "xRay" returns 5.
                            if (intArrfmt != 2 & strBits.Length != 1)   //if the whole string isn't all lower case and you've got more than one bit to consider
                            {
                                // First pass over every word, word 0 included, filling the two
                                // code arrays.
                                for (int intCounter = 0; intCounter <= strBits.Length - 1; intCounter++)
                                {
                                    // Empty entries left by repeated white space skip the whole
                                    // block and keep both codes at 0.
                                    if (!string.IsNullOrEmpty(strBits[intCounter]))
                                    {
                                        // Convert.ToChar on a one-character string gives its
                                        // UTF-16 code unit, so a character outside the Basic
                                        // Multilingual Plane yields only its leading surrogate.
                                        intFirstLetter[intCounter] = Convert.ToInt32(Convert.ToChar(strBits[intCounter].Substring(0, 1)));
                                        // A one-character word leaves its second slot at 0.
                                        if (strBits[intCounter].Length > 1) intSecondLetter[intCounter] = Convert.ToInt32(Convert.ToChar(strBits[intCounter].Substring(1, 1)));
                                        //drop the first character if it's a tab, speech marks or brackets
                                        bool blnSkipLeadingMark = false;
                                        // Codes 9, 8220, 8216, 34, 39 and 40 mark a leading
                                        // character to read past. Any other first character, an
                                        // opening square bracket for instance, is kept as the
                                        // first letter.
                                        switch (intFirstLetter[intCounter])
                                        {
                                            case 9:
                                                {
                                                    blnSkipLeadingMark = true;
                                                    break;
                                                }

                                            case 8220:  //left double quotation Unicode 8220
                                                {
                                                    blnSkipLeadingMark = true;
                                                    break;
                                                }

                                            case 8216:  //left single quotation Unicode 8216
                                                {
                                                    blnSkipLeadingMark = true;
                                                    break;
                                                }

                                            case 34: // "
                                                {
                                                    blnSkipLeadingMark = true;
                                                    break;
                                                }

                                            case 39:    //'
                                                {
                                                    blnSkipLeadingMark = true;
                                                    break;
                                                }

                                            case 40:    //(
                                                {
                                                    blnSkipLeadingMark = true;
                                                    break;
                                                }
                                        }
                                        // After a leading mark, both codes shift one place: "(see"
                                        // gives 115 and 101, "(a" gives 97 and 0, and a lone "("
                                        // gives 0 and 0, so it counts as a gap like an empty word.
                                        if (blnSkipLeadingMark)
                                        {
                                            if (strBits[intCounter].Length > 1)
                                            {
                                                intFirstLetter[intCounter] = Convert.ToInt32(Convert.ToChar(strBits[intCounter].Substring(1, 1)));
                                                if (strBits[intCounter].Length > 2)
                                                {
                                                    intSecondLetter[intCounter] = Convert.ToInt32(Convert.ToChar(strBits[intCounter].Substring(2, 1)));
                                                }
                                                else
                                                {
                                                    //there wasn't anything there
                                                    intSecondLetter[intCounter] = 0;
                                                }
                                            }
                                            else
                                            {
                                                //there wasn't anything there
                                                intFirstLetter[intCounter] = 0;
                                                intSecondLetter[intCounter] = 0;
                                            }
                                        } //end of whether the first letter is one we need to ignore

                                    } // end of if the string length is not 0

                                }

                                // Starts true and is cleared by any word after the first whose
                                // first-letter code is ASCII a to z, apart from the bracketed
                                // exceptions below. "Annual Report For Members" keeps it true;
                                // "Annual report" clears it.
                                bool blnMakeSentenceCase = true;
                                // The loop starts at 1, so the first word's case never affects
                                // this flag.
                                for (int intCounter = 1; intCounter <= strBits.Length - 1; intCounter++)
                                {
                                    // Only ASCII a to z count here, so a later word starting with
                                    // an accented lower-case letter does not clear the flag.
                                    if (intFirstLetter[intCounter] >= 97 & intFirstLetter[intCounter] <= 122)
                                    {
                                        //i.e. this bit starts with a lower case letter
                                        if (intCounter == intFirstLetter.Length - 1)
                                        {
                                            //it's the last bit in the string
                                            if (strBits[intCounter].Length > 0)
                                            {
                                                if (intSecondLetter[intCounter] >= 97 & intSecondLetter[intCounter] <= 122)
                                                {
                                                    if (Convert.ToInt32(Convert.ToChar(strBits[intCounter].Substring(0, 1))) != 40)
                                                    {
                                                        intArrfmt = 2;
                                                    } //end of if it's not (

                                                }
                                            } //end of if the bit is more than zero characters
                                        }
                                        // A word whose raw first character is not ( clears the
                                        // flag at once. A word that opens with ( is judged by the
                                        // rules below.
                                        if (Convert.ToInt32(Convert.ToChar(strBits[intCounter].Substring(0, 1))) != 40)
                                        {
                                            blnMakeSentenceCase = false;
                                        }
                                        else
                                        {
                                            // A bracketed word without an apostrophe keeps the
                                            // flag only if the pattern text holds the whole word.
                                            // One with an apostrophe keeps it up to 6 characters,
                                            // so "(it's)" keeps it and "(they're)", 9 characters,
                                            // clears it.
                                            if (strBits[intCounter].IndexOf("'") == -1)
                                            {
                                                if (strFancyCharacters.Replace("<​​", "(of the )").IndexOf(strBits[intCounter]) == -1)
                                                {
                                                    blnMakeSentenceCase = false;
                                                }
                                            }
                                            else
                                            {
                                                if (strBits[intCounter].Length > 6)
                                                {
                                                    blnMakeSentenceCase = false;
                                                }
                                            }
                                        }
                                    } //end of if the bit begins with a lower case letter
                                }

                                // The flag is still set only when no later word starts with a
                                // lower-case ASCII letter outside the bracketed exceptions. Quoted
                                // runs are then examined for code 6, and 5 is the fallback.
                                if (blnMakeSentenceCase)
                                {
                                    strTruncation = strTruncation.Replace(" . ", string.Empty);
                                    // The pattern is one opening mark from the listed quotes and
                                    // apostrophe, a run of characters from strTruncation's set,
                                    // then a straight apostrophe. A space is not in the set, so a
                                    // run stays inside one word: in "The 'Big' Plan" the match is
                                    // 'Big' at index 4.
                                    string strRegexSearchString = "(['\u0022“”" + Convert.ToString('‘') + Convert.ToString('“') + "])([" + strTruncation + "]+)'";
                                    Regex oQuoteCheck = new Regex(strRegexSearchString, RegexOptions.IgnoreCase);
                                    MatchCollection oQuoteCheckCollection = oQuoteCheck.Matches(strTextToCheck);
                                    // With no match at all, the text goes straight to 5.
                                    if (oQuoteCheckCollection.Count > 0)
                                    {
                                        foreach (Match oMatch in oQuoteCheckCollection)
                                        {
                                            // Matches at index 0 or 1 are ignored, so a quote that
                                            // opens the text never triggers 6.
                                            if (oMatch.Index > 1)
                                            {
                                                // Compares the stretch of the match's length that
                                                // ends one character before the end of the text, and
                                                // examines the match only when that stretch differs.
                                                // Because the index is at least 2, the start is at
                                                // least 1 and the Substring stays in range. For "The
                                                // 'Big' Plan", 14 characters with a 5-character
                                                // match, the stretch starts at 8 and reads "' Pla",
                                                // so the match goes on.
                                                if (strTextToCheck.Substring((strTextToCheck.Length - 1) - oMatch.Value.Length,
                                                                            oMatch.Value.Length) != oMatch.Value)
                                                {
                                                    // Set by any of the exemptions below. It is declared
                                                    // per match, so each quoted run is judged on its
                                                    // own, while a 6 set by an earlier run is kept.
                                                    bool blnDoNotChangeIt = false;
                                                    // When the first word has no first-letter code, as
                                                    // with leading white space or a lone opening mark,
                                                    // none of the exemptions run and any qualifying
                                                    // match gives 6.
                                                    if (intFirstLetter[0] > 0)
                                                    {
                                                        TextAdjuster cel2 =
                                                            new TextAdjuster(strBits[0].Substring(0, 1));
                                                        // When IsCharacterNumeric accepts the first word's
                                                        // first character, and that word has no lower-case
                                                        // letters, one more exemption is possible for a text
                                                        // that holds exactly one quoted run.
                                                        if (cel2.IsCharacterNumeric(0))
                                                        {
                                                            //check whether the rest of the string is caps
                                                            if (strBits[0].ToUpper() == strBits[0])
                                                            {
                                                                if (strBits.Length > 0)
                                                                {
                                                                    if (oQuoteCheckCollection.Count == 1)
                                                                    {
                                                                        // strBits[1] exists because this branch only runs
                                                                        // for more than one word. The test looks for the
                                                                        // second word, lower-cased and wrapped in
                                                                        // apostrophes, inside strTruncation, which still
                                                                        // holds the character set at this point.
                                                                        if (strTruncation.IndexOf("'" + strBits[1].ToLower() + "'") > -1)
                                                                        {
                                                                            blnDoNotChangeIt = true;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        if (!blnDoNotChangeIt)
                                                        {
                                                            // IndexOf finds the first occurrence of the matched
                                                            // text, which can come before oMatch.Index when the
                                                            // same text appears earlier in the paragraph.
                                                            if (strTextToCheck.IndexOf(oMatch.Value) < 3)
                                                            {
                                                                //if it's less than the third character
                                                                if (oMatch.Value.Substring(0, 1) == "'")
                                                                {
                                                                    // Worked case: in "1 'Go' Now" the run 'Go' is found
                                                                    // at index 2, so the prefix taken is Substring(0,
                                                                    // 1), which is "1", one character and within the
                                                                    // limit of 2. The run is exempt and this match does
                                                                    // not give 6.
                                                                    if (strTextToCheck.IndexOf(oMatch.Value) > 1)
                                                                    {
                                                                        string strBitOnly =
                                                                            strTextToCheck.Substring(0,
                                                                                                    strTextToCheck.IndexOf(
                                                                                                        oMatch.Value) - 1);
                                                                        strBitOnly = strBitOnly.Replace("\u0009", string.Empty);
                                                                        if (strBitOnly.Length <= 2)
                                                                        {
                                                                            blnDoNotChangeIt = true;
                                                                        }
                                                                    }
                                                                }
                                                            }

                                                            if (!blnDoNotChangeIt)
                                                            {
                                                                // Drops the opening mark and keeps the rest, closing
                                                                // apostrophe included. If that remainder is all
                                                                // capitals, as "UK'" from 'UK', the run is exempt.
                                                                string strTestMatch =
                                                                    oMatch.Value.ToString();
                                                                strTestMatch = strTestMatch.Substring(1,
                                                                                                    strTestMatch.Length -
                                                                                                    1);
                                                                if (strTestMatch.ToUpper() != strTestMatch)
                                                                {
                                                                    //this isn't upper case, so delve into it
                                                                    if (strTextToCheck.IndexOf(oMatch.Value) > 1)
                                                                    {
                                                                        // Reads the character at the run's first occurrence,
                                                                        // which is its opening mark, to choose which
                                                                        // exemption to try.
                                                                        string
                                                                            strTestMatch2 =
                                                                                strTextToCheck.Substring(
                                                                                    strTextToCheck.IndexOf(
                                                                                        oMatch.Value), 1);
                                                                        // An apostrophe opener followed at once by a second
                                                                        // apostrophe, with ( just before it, is exempt, as
                                                                        // in (''Term'.
                                                                        if (strTestMatch2 == "\'")
                                                                        {
                                                                            if (
                                                                                strTextToCheck.Substring(
                                                                                    strTextToCheck.IndexOf(
                                                                                        oMatch.Value) + 1, 1) == "\'"
                                                                            )
                                                                            {
                                                                                if ("(".IndexOf(
                                                                                    strTextToCheck.Substring(
                                                                                        strTextToCheck.IndexOf(
                                                                                            oMatch.Value) - 1, 1)) > -1)
                                                                                {
                                                                                    blnDoNotChangeIt = true;
                                                                                }
                                                                            } //end of it is a quote mark
                                                                        }
                                                                        else
                                                                        {
                                                                            // A straight double quote as the opener always makes
                                                                            // the run exempt.
                                                                            if (strTestMatch2 == "\"")
                                                                            {
                                                                                blnDoNotChangeIt = true;
                                                                            }
                                                                            else
                                                                            {
                                                                                // For any other opener, the character right after
                                                                                // the run is read only when the bounds check leaves
                                                                                // room for it. A straight double quote there, or a
                                                                                // character IsCharacterForeignLetter accepts, makes
                                                                                // the run exempt.
                                                                                if (strTextToCheck.IndexOf(oMatch.Value) +
                                                                                    1 + oMatch.Value.Length <=
                                                                                    strTextToCheck.Length)
                                                                                {
                                                                                    strTestMatch2 =
                                                                                        strTextToCheck.Substring(
                                                                                            strTextToCheck.IndexOf(
                                                                                                oMatch.Value) +
                                                                                            oMatch.Value.Length, 1);
                                                                                    if (strTestMatch2 == "\"")
                                                                                    {
                                                                                        blnDoNotChangeIt = true;
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        TextAdjuster
                                                                                            cel3 = new TextAdjuster(
                                                                                                strTestMatch2);
                                                                                        if (
                                                                                            cel3
                                                                                                .IsCharacterForeignLetter(
                                                                                                    0))
                                                                                        {
                                                                                            blnDoNotChangeIt = true;
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }

                                                                        if (oMatch.Value.Substring(0, 1) == "–")
                                                                        {
                                                                            //it is a dash
                                                                            strTestMatch =
                                                                                strTextToCheck.Substring(
                                                                                    strTextToCheck.IndexOf(
                                                                                        oMatch.Value) - 2, 1);
                                                                            cel =
                                                                                new TextAdjuster(strTestMatch);
                                                                            if (cel.IsCharacterNumeric(0))
                                                                            {
                                                                                blnDoNotChangeIt = true;
                                                                            }
                                                                            else
                                                                            {
                                                                                if (strTextToCheck.IndexOf(oMatch.Value) > 2)
                                                                                {
                                                                                    if (strTextToCheck.Substring(
                                                                                            strTextToCheck.IndexOf(
                                                                                                oMatch.Value) - 3, 1) ==
                                                                                        "\'")
                                                                                    {
                                                                                        if (strTestMatch.ToUpper() ==
                                                                                            strTestMatch)
                                                                                        {
                                                                                            blnDoNotChangeIt = true;
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                else //end of tests of the characters within the abbreviation
                                                                {
                                                                    // A quoted run whose content after the opening mark
                                                                    // is all capitals is exempt, so it cannot give 6.
                                                                    blnDoNotChangeIt = true;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    // Worked case: "The 'Big' Plan" passes the end test.
                                                    // Its run is not near the start, "Big'" is not all
                                                    // capitals, and the character after the opening
                                                    // apostrophe is B rather than a second apostrophe,
                                                    // so nothing exempts it and the code becomes 6.
                                                    if (!blnDoNotChangeIt)
                                                    {
                                                        // The 6 stands even when later matches are exempt,
                                                        // because an exemption only prevents this assignment
                                                        // and never undoes it.
                                                        intArrfmt = 6;
                                                        ArrWhetherFormattedLikeParagraph[intParagraphNumber] = false;
                                                    }
                                                }
                                            }
                                        }
                                        // The character set is emptied here, after its last use as
                                        // a set; the word lookups further down read this emptied
                                        // value.
                                        strTruncation = "";
                                        // Title-like text with no quoted run giving 6 becomes 5,
                                        // and that slot is cleared as well.
                                        if (intArrfmt != 6)
                                        {
                                            intArrfmt = 5;
                                            ArrWhetherFormattedLikeParagraph[intParagraphNumber] = false;
                                        }
                                    }
                                    else
                                    {
                                        // Emptied on this path too, before any of the later
                                        // lookups read it.
                                        strTruncation = "";
                                        //check that it's not a number
                                        bool blnNoDigitStart = true;
                                        // Some later word starts with a lower-case letter on this
                                        // path. If no word after the first starts with an ASCII
                                        // digit, read past any leading mark, the text gets 5;
                                        // otherwise 1. "Results of the survey" gives 5 and "Table
                                        // 3 of results" gives 1.
                                        for (int intCounter = 1; intCounter <= strBits.Length - 1; intCounter++)
                                        {
                                            // 48 to 57 are the ASCII digits, and the code is taken
                                            // after skipping a leading mark, so "(3)" counts as a
                                            // digit start.
                                            if (intFirstLetter[intCounter] >= 48 & intFirstLetter[intCounter] <= 57)
                                            {
                                                blnNoDigitStart = false;
                                                break;
                                            }
                                        }
                                        if (blnNoDigitStart)
                                        {
                                            intArrfmt = 5;
                                            ArrWhetherFormattedLikeParagraph[intParagraphNumber] = false;
                                        }
                                        else
                                        {
                                            intArrfmt = 1;
                                        }
                                    } //end of else
                                } //end of if they're all lower case anyway

                                // Runs for both outcomes of the lower-case path and for title-like
                                // text that got 5; a text that got 6 skips it.
                                if (!blnMakeSentenceCase | intArrfmt == 5)
                                {
                                    if (intArrfmt != 2)
                                    {
                                        bool blnFound = false;
                                        // For code 1 only, each later word that starts with a
                                        // lower-case letter is trimmed and looked up in
                                        // strTruncation. A hit sets blnFound and opens the capital
                                        // scan below, which code 5 enters regardless.
                                        if (intArrfmt != 5)
                                        {
                                            for (int intCounter = 1; intCounter <= intFirstLetter.Length - 1; intCounter++)
                                            {
                                                if (intFirstLetter[intCounter] >= 97 & intFirstLetter[intCounter] <= 122)
                                                {
                                                    int intLastLetter = Convert.ToInt32(Convert.ToChar(strBits[intCounter].Substring(strBits[intCounter].Length - 1, 1)));
                                                    string strWordOnly = string.Empty;
                                                    // A last character whose code is below 65 or above
                                                    // 123 is cut off, as "and," becomes "and" or
                                                    // "results’" becomes "results". Failing that, a
                                                    // first character in those ranges is cut, as "(see"
                                                    // becomes "see". At most one character is removed.
                                                    if (intLastLetter < 65)
                                                    {
                                                        strWordOnly = strBits[intCounter].Substring(0, strBits[intCounter].Length - 1);
                                                    }
                                                    else
                                                    {
                                                        if (intLastLetter > 123)
                                                        {
                                                            strWordOnly = strBits[intCounter].Substring(0, strBits[intCounter].Length - 1);
                                                        }
                                                        else
                                                        {
                                                            // intLastLetter is reused to hold the first
                                                            // character's code when the last character lies
                                                            // between 65 and 123.
                                                            intLastLetter = Convert.ToInt32(Convert.ToChar(strBits[intCounter].Substring(0, 1)));
                                                            if (intLastLetter < 65)
                                                            {
                                                                strWordOnly = strBits[intCounter].Substring(1, strBits[intCounter].Length - 1);
                                                            }
                                                            else
                                                            {
                                                                if (intLastLetter > 123)
                                                                {
                                                                    strWordOnly = strBits[intCounter].Substring(1, strBits[intCounter].Length - 1);
                                                                }
                                                                else
                                                                {
                                                                    strWordOnly = strBits[intCounter];
                                                                }
                                                            }
                                                        }
                                                    }
                                                    // strWordOnly is searched as a substring, so a hit
                                                    // can come from any part of the searched text.
                                                    if (strTruncation.IndexOf(strWordOnly) > -1)
                                                    {
                                                        blnFound = true;
                                                        break;
                                                    }
                                                }
                                            }
                                        }

                                        // The capital scan looks for a later word whose capital
                                        // start is not explained by its position or by
                                        // punctuation. Finding one gives 7 from code 1 or 10 from
                                        // code 5.
                                        if (blnFound | intArrfmt == 5)
                                        {
                                            blnFound = false;
                                            // Starts at 1, so the first word's capital is never a
                                            // candidate.
                                            for (int intCounter = 1; intCounter <= intFirstLetter.Length - 1; intCounter++)
                                            {
                                                // A candidate starts with an ASCII capital, is not
                                                // wholly capitals, and has a second character code
                                                // above 90, which takes in lower-case letters and
                                                // the ASCII marks between Z and a. "Survey"
                                                // qualifies; "USA", "A" and "A-level" do not.
                                                if (intFirstLetter[intCounter] >= 65 & intFirstLetter[intCounter] <= 90)
                                                {
                                                    //this is a capital letter
                                                    if (strBits[intCounter].ToUpper() != strBits[intCounter])
                                                    {
                                                        if (intSecondLetter[intCounter] > 90)
                                                        {
                                                            // blnStopTest records that the capital is explained,
                                                            // so the word is passed over.
                                                            bool blnStopTest = false;
                                                            bool blnFollowsFirstWord = false;
                                                            // blnFollowsFirstWord is set when every word between word
                                                            // 0 and this one is empty, so that this word
                                                            // effectively follows only the first word. The first
                                                            // word's form then decides whether the capital can
                                                            // be explained.
                                                            if (intCounter == 1)
                                                            {
                                                                //there are only two things to concentrate on, i.e. the first two words
                                                                blnFollowsFirstWord = true;
                                                            }
                                                            else
                                                            {
                                                                // Walks back from the word before this one. For word
                                                                // 3 it checks word 2 and then word 1, and ends true
                                                                // only when both have code 0; an earlier word with
                                                                // any first-letter code ends it false at once.
                                                                int intSearch = 1;
                                                                while (intSearch <= intCounter)
                                                                {
                                                                    if (intFirstLetter[intCounter - intSearch] != 0)
                                                                    {
                                                                        blnFollowsFirstWord = false;
                                                                        break;
                                                                    }
                                                                    if (intCounter - 1 == intSearch)
                                                                    {
                                                                        blnFollowsFirstWord = true;
                                                                        break;
                                                                    }
                                                                    intSearch++;
                                                                }
                                                            }

                                                            if (blnFollowsFirstWord)
                                                            {
                                                                // A capital that follows only the first word is
                                                                // explained when that word has no first-letter code,
                                                                // when IsCharacterNumeric accepts its first
                                                                // character, as with numbering such as "1
                                                                // Introduction", or when one of the first-word rules
                                                                // below holds.
                                                                if (intFirstLetter[0] > 0)
                                                                {
                                                                    string
                                                                        strFirstCharacter =
                                                                            strBits[0].Substring(0, 1);
                                                                    cel = new TextAdjuster(
                                                                        strFirstCharacter);
                                                                    if (cel.IsCharacterNumeric(0))
                                                                    {
                                                                        blnStopTest = true;
                                                                    }
                                                                    else
                                                                    {
                                                                        //check that it doesn't start with bullet or block character
                                                                        if (intFirstLetter[0] == 8226 |
                                                                            intFirstLetter[0] == 9632)
                                                                        {
                                                                            // A bullet or block first word shorter than 3
                                                                            // characters, such as a lone bullet, explains the
                                                                            // capital; a longer one does not.
                                                                            if (strBits[0].Length < 3)
                                                                            {
                                                                                blnStopTest = true;
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            // A first word ending in an apostrophe or a closing
                                                                            // curly quote explains the capital after it.
                                                                            if (strBits[0].Substring(strBits[0].Length - 1, 1) == "'")
                                                                            {
                                                                                blnStopTest = true;
                                                                            }
                                                                            else
                                                                            {
                                                                                if (strBits[0].Substring(strBits[0].Length - 1, 1) == "”")
                                                                                {
                                                                                    //it ends with a speech mark
                                                                                    blnStopTest = true;
                                                                                }
                                                                                else
                                                                                {
                                                                                    // When ” appears in the first word but does not end
                                                                                    // it, only the text after its first ” is passed to
                                                                                    // IsNumeric, and acceptance explains the capital.
                                                                                    if (strBits[0].IndexOf("”") > -1)
                                                                                    {
                                                                                        //it potentially ends with a speech mark
                                                                                        string
                                                                                            strAfterQuote =
                                                                                                strBits[0].Substring(
                                                                                                    strBits[0].IndexOf(
                                                                                                        "”") + 1,
                                                                                                    strBits[0].Length -
                                                                                                    (strBits[0].IndexOf(
                                                                                                         "”") + 1));
                                                                                        cel = new TextAdjuster(
                                                                                            strAfterQuote);
                                                                                        if (cel.IsNumeric())
                                                                                        {
                                                                                            blnStopTest = true;
                                                                                        }
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        string
                                                                                            strWithoutTabs =
                                                                                                strBits[0].Replace(
                                                                                                    Convert.ToString(
                                                                                                        '\u0009'),
                                                                                                    string.Empty);
                                                                                        strWithoutTabs =
                                                                                            strWithoutTabs.
                                                                                                Trim();
                                                                                        if (
                                                                                            string.IsNullOrEmpty(
                                                                                                strWithoutTabs)
                                                                                            )
                                                                                        {
                                                                                            //it ends with a tab
                                                                                            blnStopTest = true;
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // An empty or mark-only first word also explains a
                                                                    // capital that follows nothing but gaps.
                                                                    blnStopTest = true;
                                                                }
                                                            }
                                                            if (blnStopTest == false)
                                                            {
                                                                string
                                                                    strFirstCharacter =
                                                                        strBits[intCounter].Substring(0, 1);
                                                                if (Convert.ToInt32(Convert.ToChar(strFirstCharacter)) ==
                                                                    9)	// tab character
                                                                {
                                                                    blnStopTest = true;
                                                                }
                                                                if (blnStopTest == false)
                                                                {
                                                                    // With a previous word that has content, that word's
                                                                    // last character decides. A sentence-ending mark
                                                                    // from the list explains the capital, so in "Done.
                                                                    // Next" the word Next is passed over.
                                                                    if (intFirstLetter[intCounter - 1] > 0)
                                                                    {
                                                                        int intLetter =
                                                                            Convert.ToInt32(
                                                                                Convert.ToChar(
                                                                                    strBits[intCounter - 1].Substring(
                                                                                        strBits[intCounter - 1].Length - 1,
                                                                                        1)));
                                                                        switch (intLetter)
                                                                        {
                                                                            case 33:
                                                                            case 63:
                                                                            case 8230:
                                                                            case 46:
                                                                            case 58:
                                                                                //! ? … . :
                                                                                blnStopTest = true;
                                                                                break;
                                                                            // Code 8211 as the previous word's last character
                                                                            // explains the capital only when the word two back
                                                                            // ends in a character IsCharacterNumeric accepts, or
                                                                            // is a single character that ToUpper leaves
                                                                            // unchanged.
                                                                            case 8211:
                                                                                // The index guard keeps the look two words back
                                                                                // inside the array; for word 1 it fails and this
                                                                                // case explains nothing.
                                                                                if (intCounter - 2 >= 0)
                                                                                {
                                                                                    if (intFirstLetter[intCounter - 2] >
                                                                                        0)
                                                                                    {
                                                                                        string
                                                                                            strLastCharacter =
                                                                                                strBits[intCounter - 2]
                                                                                                    .Substring(
                                                                                                        strBits[
                                                                                                            intCounter -
                                                                                                            2].Length -
                                                                                                        1, 1);
                                                                                        cel = new TextAdjuster(
                                                                                            strLastCharacter);
                                                                                        if (cel.IsCharacterNumeric(0))
                                                                                        {
                                                                                            blnStopTest = true;
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            if (strBits[intCounter - 2]
                                                                                                    .Length == 1)
                                                                                            {
                                                                                                if (
                                                                                                    strBits[
                                                                                                        intCounter - 2]
                                                                                                        .ToUpper() ==
                                                                                                    strBits[
                                                                                                        intCounter - 2])
                                                                                                {
                                                                                                    blnStopTest = true;
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }

                                                                                break;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        //if you haven't got anything in the first letter, then look at the word before
                                                                        if (intCounter > 1)
                                                                        {
                                                                            // When the previous word has code 0, the word two
                                                                            // back is checked instead. This list lacks 33, so an
                                                                            // exclamation mark two words back does not explain
                                                                            // the capital, unlike the list above.
                                                                            if (intFirstLetter[intCounter - 2] > 0)
                                                                            {
                                                                                int intLetter =
                                                                                    Convert.ToInt32(
                                                                                        Convert.ToChar(
                                                                                            strBits[intCounter - 2]
                                                                                                .Substring(
                                                                                                    strBits[intCounter - 2]
                                                                                                        .Length - 1, 1)));
                                                                                switch (intLetter)
                                                                                {
                                                                                    case 63:
                                                                                    case 8230:
                                                                                    case 46:
                                                                                    case 58:
                                                                                        blnStopTest = true;
                                                                                        break;
                                                                                    case 8211:
                                                                                        // The dash rule mirrors the one above, moved one
                                                                                        // word further back.
                                                                                        if (intCounter - 3 >= 0)
                                                                                        {
                                                                                            if (intFirstLetter[
                                                                                                intCounter - 3] > 0)
                                                                                            {
                                                                                                string
                                                                                                    strLastCharacter =
                                                                                                        strBits[
                                                                                                            intCounter - 3]
                                                                                                            .Substring(
                                                                                                                strBits[
                                                                                                                    intCounter -
                                                                                                                    3].
                                                                                                                    Length -
                                                                                                                1, 1);
                                                                                                cel =
                                                                                                    new TextAdjuster(
                                                                                                        strLastCharacter);
                                                                                                if (
                                                                                                    cel.
                                                                                                        IsCharacterNumeric(
                                                                                                            0))
                                                                                                {
                                                                                                    blnStopTest = true;
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    if (strBits[intCounter - 3]
                                                                                                            .Length == 1)
                                                                                                    {
                                                                                                        if (
                                                                                                            strBits[
                                                                                                                intCounter -
                                                                                                                3].ToUpper
                                                                                                                () ==
                                                                                                            strBits[
                                                                                                                intCounter -
                                                                                                                3])
                                                                                                        {
                                                                                                            blnStopTest =
                                                                                                                true;
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }

                                                                                        break;
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            // The first capital left unexplained ends the scan.
                                                            if (blnStopTest == false)
                                                            {
                                                                blnFound = true;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        // Code 1 becomes 7 and code 5 becomes 10, and both clear
                                        // the slot; the name check below can still move them to 9
                                        // or 5.
                                        if (blnFound)
                                        {
                                            if (intArrfmt != 5)
                                            {
                                                intArrfmt = 7;
                                                ArrWhetherFormattedLikeParagraph[intParagraphNumber] = false;
                                            }
                                            else
                                            {
                                                intArrfmt = 10;
                                                ArrWhetherFormattedLikeParagraph[intParagraphNumber] = false;
                                            }
                                        }
                                        else
                                        {
                                            // With no unexplained capital, 5 stays 5, as for
                                            // "Results of the survey". Code 1 is re-checked
                                            // through its short lower-case words.
                                            if (intArrfmt != 5)
                                            {
                                                blnFound = true;
                                                // Every word, the first included, that starts with a
                                                // lower-case letter, is shorter than 5 characters
                                                // and does not open with ( must be found in
                                                // strTruncation; "of" and "the" are such words. The
                                                // first one not found clears blnFound.
                                                for (int intCounter = 0; intCounter <= intFirstLetter.Length - 1; intCounter++)
                                                {
                                                    if (intFirstLetter[intCounter] >= 97 & intFirstLetter[intCounter] <= 122)
                                                    {
                                                        //ie it starts w lower case
                                                        if (strBits[intCounter].Length < 5)
                                                        {
                                                            if (Convert.ToInt32(Convert.ToChar(strBits[intCounter].Substring(0, 1))) !=
                                                                40)
                                                            {
                                                                if (strTruncation.IndexOf(strBits[intCounter]) == -1)
                                                                {
                                                                    blnFound = false;
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                // A short word not found sets 1 again and clears the
                                                // slot, then a second scan looks for a capitalised
                                                // word.
                                                if (!blnFound)
                                                {
                                                    intArrfmt = 1;
                                                    ArrWhetherFormattedLikeParagraph[intParagraphNumber] = false;
                                                    // blnFound is reused here with the opposite sense:
                                                    // it starts true and a capitalised word clears it.
                                                    blnFound = true;
                                                    bool blnStarted = false;
                                                    for (int intCounter = 0; intCounter <= intFirstLetter.Length - 1; intCounter++)
                                                    {
                                                        if (blnStarted)
                                                        {
                                                            // Same candidate rule as the capital scan, plus a
                                                            // raw first character other than (. That excludes
                                                            // words such as "(Note", whose first-letter code
                                                            // comes from after the bracket. A hit gives 7 with
                                                            // none of the position or punctuation exemptions.
                                                            if (intFirstLetter[intCounter] >= 65 & intFirstLetter[intCounter] <= 90)
                                                            {
                                                                if (strBits[intCounter].ToUpper() != strBits[intCounter])
                                                                {
                                                                    if (intSecondLetter[intCounter] > 90)
                                                                    {
                                                                        if (Convert.ToInt32(Convert.ToChar(strBits[intCounter].Substring(0, 1))) != 40)
                                                                        {
                                                                            blnFound = false;
                                                                            break;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // The first word with any first-letter code starts
                                                            // the scan and is itself never tested; empty entries
                                                            // and lone marks before it are passed over.
                                                            if (intFirstLetter[intCounter] != 0)
                                                            {
                                                                blnStarted = true;
                                                            }
                                                        }
                                                    }
                                                    if (!blnFound)
                                                    {
                                                        intArrfmt = 7;
                                                        ArrWhetherFormattedLikeParagraph[intParagraphNumber] = false;
                                                    }
                                                }
                                                else
                                                {
                                                    // When all short lower-case words are found, the
                                                    // code is 1 and the slot is cleared.
                                                    intArrfmt = 1;
                                                    ArrWhetherFormattedLikeParagraph[intParagraphNumber] = false;
                                                }
                                            }
                                        }

                                        // Codes 7 and 10 are re-examined. Each capitalised word
                                        // after the first that is not explained by its position is
                                        // tested as part of a known name, then with the
                                        // dictionary; if all pass, 7 turns into 9 and 10 into 5.
                                        if (intArrfmt == 7 | intArrfmt == 10)
                                        {
                                            bool blnUpperInIt = false;
                                            bool blnIsName = false;
                                            // Search state in strNamesInDoc2, reset before each
                                            // word's lookup.
                                            int intNamePos = 0;
                                            int intStopAt = 0;
                                            if (strBits.Length > 1)
                                            {
                                                // Index of the last word covered by the most recent
                                                // name match. Words up to it count as names without
                                                // another lookup.
                                                int intNameEnd = 0;
                                                for (int intCounter = 1; intCounter <= strBits.Length - 1; intCounter++)
                                                {
                                                    // Reset to true on every pass and cleared only just
                                                    // before the break, so after the loop it is false
                                                    // exactly when some word failed the name tests.
                                                    blnUpperInIt = true;
                                                    // Unlike the capital scan, there is no
                                                    // second-character test, so a word such as "A-level"
                                                    // is a candidate here although the capital scan
                                                    // passed it over.
                                                    if (intFirstLetter[intCounter] >= 65 & intFirstLetter[intCounter] <= 90)
                                                    {
                                                        if (strBits[intCounter].ToUpper() != strBits[intCounter])
                                                        {
                                                            bool blnStopTest = false;
                                                            bool blnFollowsFirstWord = false;
                                                            if (intCounter == 1)
                                                            {
                                                                blnFollowsFirstWord = true;
                                                            }
                                                            else
                                                            {
                                                                int intSearch = 1;
                                                                while (intSearch <= intCounter)
                                                                {
                                                                    if (intFirstLetter[intCounter - intSearch] != 0)
                                                                    {
                                                                        blnFollowsFirstWord = false;
                                                                        break;
                                                                    }
                                                                    if (intCounter - 1 == intSearch)
                                                                    {
                                                                        blnFollowsFirstWord = true;
                                                                        break;
                                                                    }
                                                                    intSearch++;
                                                                }
                                                            }

                                                            if (blnFollowsFirstWord)
                                                            {
                                                                // The first-word rules match those of the capital
                                                                // scan, except for the last one below.
                                                                if (intFirstLetter[0] > 0)
                                                                {
                                                                    string strFirstCharacter = strBits[0].Substring(0, 1);
                                                                    cel = new TextAdjuster(strFirstCharacter);
                                                                    if (cel.IsCharacterNumeric(0))
                                                                    {
                                                                        blnStopTest = true;
                                                                    }
                                                                    else
                                                                    {
                                                                        //check first whether it starts with a bullet character or block character
                                                                        if (intFirstLetter[0] == 8226 | intFirstLetter[0] == 9632)
                                                                        {
                                                                            if (strBits[0].Length < 3)
                                                                            {
                                                                                blnStopTest = true;
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            if (strBits[0].Substring(strBits[0].Length - 1, 1) == "'")
                                                                            {
                                                                                blnStopTest = true;
                                                                            }
                                                                            else
                                                                            {
                                                                                if (strBits[0].Substring(strBits[0].Length - 1, 1) == "”")
                                                                                {
                                                                                    //it ends with a speech mark
                                                                                    blnStopTest = true;
                                                                                }
                                                                                else
                                                                                {
                                                                                    if (strBits[0].IndexOf("”") > -1)
                                                                                    {
                                                                                        //it potentially ends with a speech mark
                                                                                        string strAfterQuote =
                                                                                            strBits[0].Substring(
                                                                                                strBits[0].IndexOf("”") + 1,
                                                                                                strBits[0].Length -
                                                                                                (strBits[0].IndexOf("”") + 1));
                                                                                        cel = new TextAdjuster(strAfterQuote);
                                                                                        if (cel.IsNumeric())
                                                                                        {
                                                                                            blnStopTest = true;
                                                                                        }
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        // As the last first-word rule,
                                                                                        // TextAdjuster.IsStringStarterNumber is asked about
                                                                                        // the whole first word, and acceptance explains the
                                                                                        // capital.
                                                                                        cel = new TextAdjuster(strBits[0]);
                                                                                        if (cel.IsStringStarterNumber())
                                                                                        {
                                                                                            blnStopTest = true;
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    blnStopTest = true;
                                                                }
                                                            }

                                                            // This punctuation check runs whether or not the
                                                            // first-word rules have already explained the
                                                            // capital; it can only set blnStopTest, never clear
                                                            // it.
                                                            if (intFirstLetter[intCounter - 1] > 0)
                                                            {
                                                                int intLetter = Convert.ToInt32(Convert.ToChar(strBits[intCounter - 1].Substring(strBits[intCounter - 1].Length - 1, 1)));
                                                                // Here 33 is absent from the sentence-end list, and
                                                                // 45 joins 8211 in the dash case.
                                                                switch (intLetter)
                                                                {
                                                                    case 46:
                                                                    case 58:
                                                                    case 63:
                                                                    case 8230:
                                                                        blnStopTest = true;
                                                                        break;
                                                                    case 45:
                                                                    case 8211:
                                                                        // The dash case needs the dash to stand alone as the
                                                                        // previous word. The word before it then explains
                                                                        // the capital when it ends in a character
                                                                        // IsCharacterNumeric accepts, is a single character
                                                                        // that ToUpper leaves unchanged, or is longer and
                                                                        // accepted by IsStringStarterNumber.
                                                                        if (strBits[intCounter - 1].Length == 1)
                                                                        {
                                                                            if (intCounter - 2 >= 0)
                                                                            {
                                                                                if (intFirstLetter[intCounter - 2] > 0)
                                                                                {
                                                                                    string strLastCharacter =
                                                                                        strBits[intCounter - 2].Substring(
                                                                                            strBits[intCounter - 2].Length - 1, 1);
                                                                                    cel = new TextAdjuster(strLastCharacter);
                                                                                    if (cel.IsCharacterNumeric(0))
                                                                                    {
                                                                                        blnStopTest = true;
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        //if it's one character, check whether it's a capital
                                                                                        if (strBits[intCounter - 2].Length == 1)
                                                                                        {
                                                                                            if (strBits[intCounter - 2].ToUpper() == strBits[intCounter - 2])
                                                                                            {
                                                                                                blnStopTest = true;
                                                                                            }
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            cel = new TextAdjuster(strBits[intCounter - 2]);
                                                                                            if (cel.IsStringStarterNumber())
                                                                                            {
                                                                                                blnStopTest = true;
                                                                                            }
                                                                                        } //end of it isn't a number
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                        break;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // When the previous word is empty, the same rules
                                                                // are applied one word further back, with the dash
                                                                // standing alone two words back.
                                                                if (intCounter > 1)
                                                                {
                                                                    if (intFirstLetter[intCounter - 2] > 0)
                                                                    {
                                                                        int intLetter = Convert.ToInt32(Convert.ToChar(strBits[intCounter - 2].Substring(strBits[intCounter - 2].Length - 1, 1)));
                                                                        switch (intLetter)
                                                                        {
                                                                            case 46:
                                                                            case 58:
                                                                            case 63:
                                                                            case 8230:
                                                                                blnStopTest = true;
                                                                                break;
                                                                            case 45:
                                                                            case 8211:
                                                                                if (strBits[intCounter - 2].Length == 1)
                                                                                {
                                                                                    if (intCounter - 3 >= 0)
                                                                                    {
                                                                                        if (intFirstLetter[intCounter - 3] > 0)
                                                                                        {
                                                                                            string strLastCharacter =
                                                                                                strBits[intCounter - 3]
                                                                                                    .Substring(
                                                                                                        strBits[intCounter - 3]
                                                                                                            .Length - 1, 1);
                                                                                            cel = new TextAdjuster(strLastCharacter);
                                                                                            if (cel.IsCharacterNumeric(0))
                                                                                            {
                                                                                                blnStopTest = true;
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                //if it's 1 character, then check whether it's a Capital
                                                                                                if (strBits[intCounter - 3].Length == 1)
                                                                                                {
                                                                                                    if (strBits[intCounter - 3].ToUpper() == strBits[intCounter - 3])
                                                                                                    {
                                                                                                        blnStopTest = true;
                                                                                                    }
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    cel = new TextAdjuster(strBits[intCounter - 3]);
                                                                                                    if (cel.IsStringStarterNumber())
                                                                                                    {
                                                                                                        blnStopTest = true;
                                                                                                    }
                                                                                                }
                                                                                            } //end of it isn't a number
                                                                                        }
                                                                                    }
                                                                                }
                                                                                break;
                                                                        }
                                                                    }
                                                                }
                                                            }

                                                            if (blnStopTest == false)
                                                            {
                                                                // Words within the span of the last matched name
                                                                // count as names at once; while intNameEnd is still
                                                                // 0, every word needs the lookup.
                                                                if (intCounter > intNameEnd)
                                                                {
                                                                    blnIsName = false;
                                                                }
                                                                else
                                                                {
                                                                    blnIsName = true;
                                                                }
                                                                if (!blnIsName)
                                                                {
                                                                    intNamePos = 0;
                                                                    intStopAt = 0;
                                                                    // At most 10 hits in strNamesInDoc2 are tried for
                                                                    // this word, and each search resumes one character
                                                                    // past the marker that closed the previous entry.
                                                                    for (int intTry = 1; intTry <= 10; intTry++)
                                                                    {
                                                                        // IndexOf is a substring search, so a word can also
                                                                        // hit inside a longer word of an entry; the
                                                                        // full-entry checks below filter out such hits.
                                                                        intNamePos = strNamesInDoc2.IndexOf(strBits[intCounter],
                                                                                                              intStopAt + 1);
                                                                        // A miss leaves intStopAt unchanged, so the
                                                                        // remaining tries repeat the same search without
                                                                        // result.
                                                                        if (intNamePos > 0)
                                                                        {
                                                                            // The entry around the hit runs from one character
                                                                            // past the start of the preceding marker up to the
                                                                            // next marker, found here.
                                                                            intStopAt = strNamesInDoc2.IndexOf("<​​", intNamePos);
                                                                            // LastIndexOf, searching back from just before the
                                                                            // closing marker, finds the marker that opens this
                                                                            // entry.
                                                                            int intStartPos = strNamesInDoc2.LastIndexOf("<​​", intStopAt - 1);
                                                                            string strNameBit = strNamesInDoc2.Substring(intStartPos + 1,
                                                                                                                      intStopAt -
                                                                                                                      intStartPos -
                                                                                                                      1);
                                                                            // The entry counts only if its full text occurs
                                                                            // somewhere in the paragraph.
                                                                            if (strTextToCheck.IndexOf(strNameBit) != -1)
                                                                            {
                                                                                // The entry's words are split on white space in the
                                                                                // same way as the paragraph.
                                                                                string[] strNameBits = strNameBit.Split(new char[0]);
                                                                                int intZeroPos = 0;
                                                                                for (int intInnerLoop = 0;
                                                                                    intInnerLoop <= strNameBits.Length - 1;
                                                                                    intInnerLoop++)
                                                                                {
                                                                                    // Aligns the name with the paragraph. In "Trade With
                                                                                    // New South Wales", with an entry whose words are
                                                                                    // New, South and Wales, the word New is word 2 and
                                                                                    // name word 0, so intZeroPos is 2. If no name word
                                                                                    // equals this word exactly, intZeroPos stays 0.
                                                                                    if (strNameBits[intInnerLoop] == strBits[intCounter])
                                                                                    {
                                                                                        intZeroPos = intCounter - intInnerLoop;
                                                                                        break;
                                                                                    }
                                                                                }
                                                                                // The name must fit in the words that remain: 3 name
                                                                                // words from position 2 need 5 words, which that
                                                                                // text has.
                                                                                if (strNameBits.Length + intZeroPos <= strBits.Length)
                                                                                {
                                                                                    for (int intInnerLoop = 0;
                                                                                        intInnerLoop <= strNameBits.Length - 1;
                                                                                        intInnerLoop++)
                                                                                    {
                                                                                        // Positions before word 0 are skipped, which happens
                                                                                        // when the word sits later in the name than in the
                                                                                        // paragraph; the result then rests on the name words
                                                                                        // that do line up.
                                                                                        if (intZeroPos + intInnerLoop >= 0)
                                                                                        {
                                                                                            cel = new TextAdjuster(strBits[intZeroPos + intInnerLoop]);
                                                                                            string strTestAgainst = string.Empty;
                                                                                            // The last name word is compared with the result of
                                                                                            // CleanEndStringOfAllPunc and the first with the
                                                                                            // result of CleanStartStringOfAllPunc, while middle
                                                                                            // words must match exactly. A one-word name takes
                                                                                            // the last-word rule.
                                                                                            if (intInnerLoop == strNameBits.Length - 1)
                                                                                            {
                                                                                                //it's the last bit that we want to consider
                                                                                                strTestAgainst = cel.CleanEndStringOfAllPunc();
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                if (intInnerLoop == 0)
                                                                                                {
                                                                                                    strTestAgainst =
                                                                                                        cel.CleanStartStringOfAllPunc();
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    strTestAgainst =
                                                                                                        strBits[intZeroPos + intInnerLoop];
                                                                                                }
                                                                                            }
                                                                                            if (strNameBits[intInnerLoop] == strTestAgainst)
                                                                                            {
                                                                                                blnIsName = true;
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                // One mismatch rejects this entry, and the next try
                                                                                                // searches past its closing marker.
                                                                                                blnIsName = false;
                                                                                                break;
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                    // A full match records where the name ends, 2 + 3 -
                                                                                    // 1 = 4 in the example, so South and Wales are then
                                                                                    // accepted without another lookup.
                                                                                    if (blnIsName)
                                                                                    {
                                                                                        intNameEnd = intZeroPos + strNameBits.Length - 1;
                                                                                        break;
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }

                                                                    if (!blnIsName)
                                                                    {
                                                                        // The dictionary is created for the first word that
                                                                        // needs it and reused for the rest of the call. Its
                                                                        // file is en-GB.dic in the directory of the
                                                                        // executing assembly, located through the CodeBase
                                                                        // URI with its escapes removed.
                                                                        if (oDict == null)
                                                                        {
                                                                            oDict = new WordDictionary();
                                                                            string strSpellCheckDictionary =
                                                                                Path.GetDirectoryName(
                                                                                    System.Uri.UnescapeDataString(new System.UriBuilder(
                                                                                                                       Assembly
                                                                                                                           .GetExecutingAssembly()
                                                                                                                           .CodeBase).Path)) + "\\";
                                                                            strSpellCheckDictionary += "en-GB.dic";
                                                                            oDict.DictionaryFile = strSpellCheckDictionary;
                                                                            oDict.Initialize();
                                                                        }
                                                                        cel = new TextAdjuster(strBits[intCounter]);
                                                                        // IsItAName receives the dictionary and strDocument,
                                                                        // which is an empty string when the caller does not
                                                                        // supply one.
                                                                        if (cel.IsItAName(oDict, strDocument))
                                                                        {
                                                                            blnIsName = true;
                                                                        }
                                                                    }
                                                                    // A capitalised word that is neither inside a known
                                                                    // name nor accepted by IsItAName stops the pass and
                                                                    // leaves 7 or 10 in place.
                                                                    if (!blnIsName)
                                                                    {
                                                                        blnUpperInIt = false;
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                // A failed word keeps 7 or 10. When every word is
                                                // explained, 7 turns into 9 and 10 into 5, so a text
                                                // that reached 10 ends as 5 only when all its
                                                // unexplained capitalised words pass the name tests.
                                                if (!blnUpperInIt)
                                                {
                                                    if (intArrfmt != 10)
                                                    {
                                                        intArrfmt = 7;
                                                    }
                                                }
                                                else
                                                {
                                                    if (intArrfmt != 10)
                                                    {
                                                        intArrfmt = 9;
                                                    }
                                                    else
                                                    {
                                                        intArrfmt = 5;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                //it's a one word phrase
                                if (strBits.Length == 1)
                                {
                                    // A one-word text gets 5 here without clearing its slot.
                                    intArrfmt = 5;
                                }
                            }
                        } //end of if there are any letters that aren't all caps in the heading
                    } //end of if the text does not equal all upper case
                }

                bool blnProcess = false;
                bool blnWordNotListed = false;
                // Final re-check for code 1 with several words: when IsNumeric accepts none of the
                // words and a lower-case word is missing from strTruncation, a missing word turns
                // 1 into 2.
                if (intArrfmt == 1)
                {
                    if (strBits.Length > 1)
                    {
                        //check again whether it might be a phrase that doesn't have any numbers within it
                        bool blnNoNumericWord = false;
                        // blnNoNumericWord ends true only if IsNumeric rejects every word; the
                        // first word it accepts ends the loop with the flag false.
                        for (int intCounter = 0; intCounter <= strBits.Length - 1; intCounter++)
                        {
                            // IsNumeric is asked about each word separately here, unlike the
                            // whole-text check at the start.
                            cel = new TextAdjuster(strBits[intCounter]);
                            if (cel.IsNumeric() == false)
                            {
                                blnNoNumericWord = true;
                            }
                            else
                            {
                                blnNoNumericWord = false;
                                break;
                            }
                        }
                        if (blnNoNumericWord)
                        {
                            // blnProcess becomes true at the first word that starts with ASCII a
                            // to z, is wholly lower case and is absent from strTruncation, and the
                            // loop stops there.
                            for (int intCounter = 0; intCounter <= strBits.Length - 1; intCounter++)
                            {
                                if (intFirstLetter[intCounter] >= 97 & intFirstLetter[intCounter] <= 122)
                                {
                                    if (strBits[intCounter].ToLower() == strBits[intCounter])
                                    {
                                        if (strTruncation.IndexOf(strBits[intCounter]) == -1)
                                        {
                                            blnProcess = true;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    blnProcess = false;
                                }
                            }
                            if (blnProcess)
                            {
                                for (int intCounter = 0; intCounter <= strBits.Length - 1; intCounter++)
                                {
                                    // blnWordNotListed is set as soon as any word, in whatever case, is
                                    // missing from the word list.
                                    if (strTruncation.IndexOf(strBits[intCounter]) == -1)
                                    {
                                        blnWordNotListed = true;
                                        break;
                                    }
                                    blnWordNotListed = false;
                                }
                                // Only a word missing from strTruncation turns 1 into 2; otherwise
                                // 1 stands.
                                if (blnWordNotListed) intArrfmt = 2;
                            }
                        }
                    }
                }
            }

            // The ref parameters already carry the equation flag, the reference result and any
            // cleared slot when the code is returned.
            return intArrfmt;
        }
    }
}
