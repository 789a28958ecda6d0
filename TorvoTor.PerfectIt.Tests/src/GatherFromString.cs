/*
 * Splits a document string into paragraphs, classifies each one by filling shared public arrays,
 * finds where a block of reference-like paragraphs starts, and removes those paragraphs from the
 * text. Callers are expected to run SplitTextToParagraphs first, then GetFirstWords and
 * CheckForAbbreviationHeaders for each paragraph index, then MakeDocArryToRemoveReferencesList,
 * then RemoveRefsFromText. The per-paragraph methods pass work along through the strParaText and
 * arrSplitEachPara fields, so GetFirstWords(n) must run right before
 * CheckForAbbreviationHeaders(n). The arrays arrExpectedPara, arrCountWordsPerPara,
 * arrStrFirstWordsSplit and arrSignsOfReference are never allocated here, so the caller must size
 * them to at least the paragraph count.
 */
using System;
using System.Text.RegularExpressions;

namespace TorvoTor.PerfectIt.Tests
{
    public class GatherFromString
    {
        #region Methods.

        public GatherFromString(string strDocument)
        {
            docText = strDocument;
        }

        public void SplitTextToParagraphs()
        {
            // Any '¬' already in the text becomes a space so that '¬' can serve as the only
            // paragraph delimiter. Collapsing "\r\r" is a single pass, so "\r\r\r" becomes "\r\r".
            // Only vertical tabs split paragraphs, and a "\r" right after one is dropped. For
            // example, "A\x0B\rB" becomes "A¬B", which splits into ["A","B"].
            string strCloseOutParagraph = docText.Replace('¬', ' ');
            strCloseOutParagraph = strCloseOutParagraph.Replace("\r\r", "\r");
            strCloseOutParagraph = strCloseOutParagraph.Replace('\x000B', '¬');
            strCloseOutParagraph = strCloseOutParagraph.Replace("¬\r", "¬");
            arrDocumentParas = strCloseOutParagraph.Split('¬');
        }

        public void GetFirstWords(int aParaNumber)
        {
            strParaText = arrDocumentParas[aParaNumber];
            arrSplitEachPara = strParaText.Split(' ');
            // This counts the spaces in the raw paragraph before any cleanup, so "a b c" gives 2
            // and an empty paragraph gives 0.
            arrCountWordsPerPara[aParaNumber] = arrSplitEachPara.Length - 1;

            if (!String.IsNullOrEmpty(strParaText))
            {
                TextAdjuster textAdjuster = new TextAdjuster(strParaText);
                strParaText = textAdjuster.CleanUpParaText();
            }

            // If cleanup leaves nothing, the paragraph is marked 17 instead of getting a first
            // word. CheckForAbbreviationHeaders skips paragraphs with that mark.
            if (!String.IsNullOrEmpty(strParaText))
            {
                arrSplitEachPara = strParaText.Split(' ');
                TextAdjuster adjuster = new TextAdjuster(strParaText);
                arrStrFirstWordsSplit[aParaNumber] = adjuster.getStrFirstWordFromSplit(arrSplitEachPara);
            }
            else
            {
                arrExpectedPara[aParaNumber] = 17;
            }
        }

        public void CheckForAbbreviationHeaders(int[,] arrByteConditions, int aParaNumber, bool[] arrBlnNumbersInTable, ref int lngLocateAbbrevHeader, ref int lngLocateGlossary, ref int lngReferenceHeaderParagraphNumber)
        {
            // A paragraph is tested only when its column 1 condition is below 2, it has not been
            // marked 17, and it is not flagged as numbers in a table. All three depend on state
            // set earlier for the same index.
            if (arrByteConditions[aParaNumber, 1] < 2)
            {
                if (arrExpectedPara[aParaNumber] != 17)
                {
                    if (!arrBlnNumbersInTable[aParaNumber])
                    {
                        string strWordToMatch = "";
                        int startIndexOfTestPara = 0;
                        TextAdjuster cleaner = new TextAdjuster(arrSplitEachPara[0]);
                        strWordToMatch = cleaner.CleanStartStringOfAllPunc();
                        strWordToMatch = cleaner.CleanEndStringOfAllPunc();

                        // When the first token is a number, the match word is taken from the next
                        // non-empty token. For example, "1.  Abbreviations" splits on single
                        // spaces into ["1.","","Abbreviations"], so index 2 is used. With exactly
                        // two tokens and an empty second one, the index stays 0 and the number
                        // itself is cleaned again.
                        if (cleaner.IsStringStarterNumber())
                        {
                            if (arrSplitEachPara.GetLength(0) > 1)
                            {
                                if (!String.IsNullOrEmpty(arrSplitEachPara[1]))
                                {
                                    startIndexOfTestPara = 1;
                                }
                                else if (arrSplitEachPara.GetLength(0) > 2)
                                {
                                    startIndexOfTestPara = 2;
                                }

                                TextAdjuster newCleaner = new TextAdjuster(arrSplitEachPara[startIndexOfTestPara]);
                                strWordToMatch = newCleaner.CleanStartStringOfAllPunc();
                                strWordToMatch = newCleaner.CleanEndStringOfAllPunc();
                            }
                        }

                        strWordToMatch = strWordToMatch.ToUpper();
                        // This overwrites the shared strParaText with its upper-case form, so
                        // later readers of the field see upper case.
                        strParaText = strParaText.ToUpper();

                        // The lookbehind (?<=\.) means the optional [,.] must actually consume a
                        // period. The regex therefore matches only tokens that start with '.' at
                        // the start of the text or after whitespace, and the match includes that
                        // dot.
                        Regex regex = new Regex(@"(?<=^|\s)[,.]?(?<=\.)\w+(?=[\s\.,!?]|$)");
                        MatchCollection matchCollection = regex.Matches(strParaText);

                        foreach (Match match in matchCollection)
                        {
                            GatherMethods methods = new GatherMethods();
                            int intResult = methods.CheckKeyWords(match.Value, strWordToMatch, strParaText.Length, strParaText, ref lngLocateAbbrevHeader, ref lngLocateGlossary, ref lngReferenceHeaderParagraphNumber, aParaNumber, arrExpectedPara.GetLength(0));
                            // Each positive result overwrites the mark, so when several matches
                            // score, the last one wins. A zero or negative result leaves the mark
                            // unchanged.
                            if (intResult > 0)
                            {
                                arrExpectedPara[aParaNumber] = intResult;
                            }
                        }
                    }
                }
            }
        }

        public void MakeDocArryToRemoveReferencesList()
        {
            int intParaStartRefs = 0;

            // The flag array is sized from arrExpectedPara, while the loops below index
            // arrDocumentParas, so both must cover the same paragraphs.
            arrParasToRemoveForRefs = new bool[arrExpectedPara.GetUpperBound(0) + 1];

            if (!String.IsNullOrEmpty(docText))
            {
                for (int a = 0; a <= arrDocumentParas.GetUpperBound(0); a++)
                {
                    // The loop does not stop at the first hit, so the last paragraph marked 26
                    // becomes the start.
                    if (arrExpectedPara[a] == 26)
                    {
                        intParaStartRefs = a;
                    }
                }
                // A start at index 0 cannot be told apart from no start, so a 26 found only at
                // paragraph 0 also falls through to the search for 24.
                if (intParaStartRefs == 0)
                {
                    int intCandidateStart = 0;
                    for (int a = 0; ((intParaStartRefs <= 0) && (a <= arrDocumentParas.GetUpperBound(0))); a++)
                    {
                        if (arrExpectedPara[a] == 24)
                        {
                            intCandidateStart = a;

                            // A paragraph marked 24 is accepted only past index 60. It is then
                            // checked against entries 1 to 20: if any entry there is neither 24
                            // nor one of the allowed marks and has no reference signs, the
                            // candidate is rejected. Reaching b == 20, or running past the end of
                            // the array, accepts it.
                            if (a > 60)
                            {
                                for (int b = 1; b <= 20; b++)
                                {
                                    if ((b <= arrExpectedPara.GetUpperBound(0)))
                                    {
                                        if (arrExpectedPara[b] != 24)
                                        {
                                            if (!((arrExpectedPara[b] == 17) || (arrExpectedPara[b] == 33) || (arrExpectedPara[b] == 16) || (arrSignsOfReference[b] > 0) || (arrExpectedPara[b] == 28)))
                                            {
                                                break;
                                            }
                                        }
                                        if (b == 20)
                                        {
                                            intParaStartRefs = intCandidateStart;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        intParaStartRefs = intCandidateStart;
                                    }
                                }
                            }
                        }
                    }
                }

                if (intParaStartRefs > 0)
                {
                    if (arrExpectedPara != null)
                    {
                        int intConsecutiveOtherPara = 0;
                        // The scan covers at most 200 paragraphs from the start and skips empty
                        // ones and ones of 20 characters or fewer. After more than five
                        // non-reference paragraphs, nothing more is flagged, although the loop
                        // keeps running.
                        for (int c = intParaStartRefs; (c < intParaStartRefs + 200) && (c <= arrDocumentParas.GetUpperBound(0)); c++)
                        {
                            if (!String.IsNullOrEmpty(arrDocumentParas[c]))
                            {
                                if (arrDocumentParas[c].Length > 20)
                                {
                                    if (!(intConsecutiveOtherPara > 5))
                                    {
                                        if ((arrExpectedPara[c] == 26) || (arrExpectedPara[c] == 24) || (arrSignsOfReference[c] > 0))
                                        {
                                            arrParasToRemoveForRefs[c] = true;
                                        }
                                        else
                                        {
                                            GatherMethods gather = new GatherMethods();
                                            if (gather.IsItAReference(arrDocumentParas[c]))
                                            {
                                                arrParasToRemoveForRefs[c] = true;
                                            }
                                            else
                                            {
                                                // Paragraphs marked 28 that fail the reference test
                                                // are passed over without adding to the count of
                                                // non-reference paragraphs.
                                                if (arrExpectedPara[c] == 28)
                                                {
                                                    continue;
                                                }
                                                intConsecutiveOtherPara++;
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

        public string RemoveRefsFromText()
        {
            string tempDoc = String.Empty;

            if (!String.IsNullOrEmpty(docText))
            {
                tempDoc = String.Copy(docText);
                for (int a = 0; a <= arrParasToRemoveForRefs.GetUpperBound(0); a++)
                {
                    if (arrParasToRemoveForRefs[a])
                    {
                        // Replace removes every occurrence of the paragraph's text anywhere in the
                        // document, not just at its own position. The text is also recorded with a
                        // '|' separator, which RemoveRefsWithDelimitedString uses later.
                        tempDoc = tempDoc.Replace(arrDocumentParas[a], String.Empty);
                        DelimitedTextToRemove += arrDocumentParas[a] + "|";
                    }
                }
            }

            return tempDoc;
        }
        /// <summary>
        /// This repeats the removal using only the recorded delimited text, so it needs
        /// DelimitedTextToRemove to have been filled, for example by RemoveRefsFromText. A
        /// paragraph that itself contains '|' is removed piece by piece.
        /// </summary>
        public string RemoveRefsWithDelimitedString()
        {
            string tempDoc = String.Empty;

            if (!String.IsNullOrEmpty(docText))
            {
                tempDoc = String.Copy(docText);
                if (!String.IsNullOrEmpty(DelimitedTextToRemove))
                {
                    String[] arrParasToDeleteDelimited = DelimitedTextToRemove.Split('|');
                    for (int a = 0; a <= arrParasToDeleteDelimited.GetUpperBound(0); a++)
                    {
                        if (!String.IsNullOrEmpty(arrParasToDeleteDelimited[a]))
                        {
                            tempDoc = tempDoc.Replace(arrParasToDeleteDelimited[a], String.Empty);
                        }
                    }
                }
            }

            return tempDoc;
        }
        #endregion

        #region Fields
        public string docText;
        /// <summary>
        /// Holds one integer mark per paragraph. GetFirstWords sets 17 here, CheckKeyWords results
        /// are stored here, and the reference search reads it.
        /// </summary>
        public int[] arrExpectedPara;
        public string[] arrDocumentParas;
        public string[] arrStrFirstWordsSplit;
        public int[] arrCountWordsPerPara;
        /// <summary>
        /// Holds the tokens of whichever paragraph GetFirstWords last processed, split on single
        /// spaces.
        /// </summary>
        public string[] arrSplitEachPara;
        public string strParaText;
        public int[] arrSignsOfReference;
        /// <summary>
        /// Holds one flag per paragraph, set by MakeDocArryToRemoveReferencesList and read by
        /// RemoveRefsFromText.
        /// </summary>
        public bool[] arrParasToRemoveForRefs;
        public String DelimitedTextToRemove;
        #endregion
    }
}
