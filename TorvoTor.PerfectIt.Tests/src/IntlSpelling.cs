using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace TorvoTor.PerfectIt.Tests
{
    /// <summary>
    /// Holds the text to search for the international-spelling check; its event accessors do no
    /// locking, unlike the ones in Hyphenation.
    /// </summary>
    public class IntlSpelling
    {
        public delegate void ProgressUpdateHandler(int count = 0, int topValue = 0,
                                                   int proportionOfBar = 0, int countDirect = 0);

        public StyleResults oStyle;
        private string _sText = string.Empty;

        public IntlSpelling(string strToSearch)
        {
            _sText = strToSearch;
        }

        #region OnProgressUpdated

        private ProgressUpdateHandler pUpdateHandler;

        public event ProgressUpdateHandler OnProgressUpdated
        {
            add
            {
                pUpdateHandler = (ProgressUpdateHandler)Delegate.Combine(pUpdateHandler, value);
            }
            remove
            {
                pUpdateHandler = (ProgressUpdateHandler)Delegate.Remove(pUpdateHandler, value);
            }
        }

        #endregion

        /// <summary>
        /// Check 4. Words of the text that start with the same letter and give the same spelling
        /// key (TextAdjuster.CreateUpperCaseGenericVersion, which merges -ise and -ize among
        /// others) but are spelled differently, such as "organise" and "organize", are variants of
        /// one word. Each less used spelling gets a row against the most used one: strings [form
        /// to change, form most used, the same two as searched and replaced by Fix, bespoke note],
        /// counts [count of column 0, count of column 1, group 0, bespoke flag]. Returns each
        /// stored spelling after a "|", as Abbreviations.GetInitialList does.
        /// </summary>
        public string GetInitialList(ref string[,] arrString, ref int[,] arrInt)
        {
            bool blnFoundBespoke = oStyle != null && oStyle.BespokeExists;
            // Left out: the words WordListForCheck lists for this check and, with a bespoke style,
            // its '¬'-separated exclusions. Spellings taken by a bespoke row go into strDone.
            string strExcluded = "¬";
            foreach (string strWord in WordListForCheck(4, 0, string.Empty).Split('\n'))
            {
                strExcluded = strExcluded + strWord.Trim().ToUpper() + "¬";
            }
            if (blnFoundBespoke && !string.IsNullOrEmpty(oStyle.strExclude))
            {
                strExcluded = strExcluded + oStyle.strExclude.ToUpper() + "¬";
            }
            string strDone = "¬";
            List<string[]> lstRows = new List<string[]>();
            List<int[]> lstCounts = new List<int[]>();

            // A bespoke row [find, replace, extra] whose find occurs is reported even when its
            // replacement never does; count column 3 marks it for the pane and SearchFunctions.
            if (blnFoundBespoke && oStyle.arrFindReplace != null)
            {
                for (int j = 0; j <= oStyle.arrFindReplace.GetUpperBound(0); j++)
                {
                    string strFind = oStyle.arrFindReplace[j, 0];
                    string strReplace = oStyle.arrFindReplace[j, 1];
                    if (string.IsNullOrEmpty(strFind) || string.IsNullOrEmpty(strReplace))
                    {
                        continue;
                    }
                    int intFind = Regex.Matches(_sText, @"\b" + Regex.Escape(strFind) + @"\b", RegexOptions.IgnoreCase).Count;
                    if (intFind > 0)
                    {
                        lstRows.Add(new string[] { strFind, strReplace, strFind, strReplace, oStyle.arrFindReplace[j, 2] });
                        lstCounts.Add(new int[] { intFind, Regex.Matches(_sText, @"\b" + Regex.Escape(strReplace) + @"\b", RegexOptions.IgnoreCase).Count, 0, 1 });
                        strDone = strDone + strFind.ToLower() + "¬" + strReplace.ToLower() + "¬";
                    }
                }
            }

            // Spellings are compared in lower case, so a capital at the start of a sentence makes
            // no second spelling. dicKeys keeps the spellings of each key in the order found.
            Dictionary<string, List<string>> dicKeys = new Dictionary<string, List<string>>();
            Dictionary<string, int> dicCounts = new Dictionary<string, int>();
            MatchCollection mcWords = Regex.Matches(_sText, @"\b\p{L}+\b");
            if (pUpdateHandler != null)
            {
                pUpdateHandler(0, mcWords.Count, 25, 0);
            }
            foreach (Match mWord in mcWords)
            {
                if (pUpdateHandler != null)
                {
                    pUpdateHandler(1, 0, 0, 0);
                }
                string strWord = mWord.Value.ToLower();
                if (strExcluded.IndexOf("¬" + strWord.ToUpper() + "¬") > -1)
                {
                    continue;
                }
                if (dicCounts.ContainsKey(strWord))
                {
                    dicCounts[strWord]++;
                    continue;
                }
                dicCounts[strWord] = 1;
                TextAdjuster oText = new TextAdjuster(strWord);
                string strKey = strWord.Substring(0, 1) + oText.CreateUpperCaseGenericVersion();
                if (!dicKeys.ContainsKey(strKey))
                {
                    dicKeys[strKey] = new List<string>();
                }
                dicKeys[strKey].Add(strWord);
            }

            foreach (List<string> lstSpellings in dicKeys.Values)
            {
                // On a tie the spelling found first stays the most used, so the second goes to
                // column 0. A key that shares a spelling with a bespoke row is left to that row.
                string strMost = lstSpellings[0];
                bool blnDone = false;
                foreach (string strWord in lstSpellings)
                {
                    if (dicCounts[strWord] > dicCounts[strMost])
                    {
                        strMost = strWord;
                    }
                    blnDone = blnDone || strDone.IndexOf("¬" + strWord + "¬") > -1;
                }
                foreach (string strWord in lstSpellings)
                {
                    if (strWord != strMost && !blnDone)
                    {
                        lstRows.Add(new string[] { strWord, strMost, strWord, strMost, null });
                        lstCounts.Add(new int[] { dicCounts[strWord], dicCounts[strMost], 0, 0 });
                    }
                }
            }

            string[,] arrStrIntl = MultiArrayAdjuster.ToGrid(lstRows, 5);
            int[,] arrIntIntl = MultiArrayAdjuster.ToGrid(lstCounts, 4);
            string strRegexMatch = string.Empty;
            for (int i = 0; i < lstRows.Count; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    if ((strRegexMatch + "|").IndexOf("|" + lstRows[i][j] + "|") == -1)
                    {
                        strRegexMatch = strRegexMatch + "|" + lstRows[i][j];
                    }
                }
            }
            MultiArrayAdjuster oMultiArray = new MultiArrayAdjuster(arrStrIntl);
            oMultiArray.SortItTwoArrays(ref arrStrIntl, ref arrIntIntl);
            arrString = arrStrIntl;
            arrInt = arrIntIntl;
            return strRegexMatch;
        }

        /// <summary>
        /// Returns the newline-separated word list for check 1 to 14; lVariant and strForm
        /// choose the variant. Any other check number returns an empty string.
        /// </summary>
        private string WordListForCheck(int lCheckForWhichSpecific, int lVariant, string strForm)
        {
            string strFunctionResult;
            strFunctionResult = string.Empty;

            switch (lCheckForWhichSpecific)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                    // Both lVariant branches return the same list, so lVariant has no effect for
                    // checks 1 to 4.
                    if (lVariant == 0)
                    {
                        strFunctionResult = "cannot \n vice versa \n vis a vis \n reconsider \n Indydiary \n reactivate";
                    }
                    else
                    {
                        strFunctionResult = "cannot \n vice versa \n vis a vis \n reconsider \n Indydiary \n reactivate";
                    }

                    break;
                case 5:
                case 6:
                    if (lVariant == 0)
                    {
                        strFunctionResult = "over-ride \n over-rode \n over-rides \n over-riding \n";
                    }
                    else
                    {
                        strFunctionResult = "over-ride \n over-rode \n over-rides \n over-riding \n";
                    }

                    break;
                // Only lVariant 1 or 2 give a list for check 7; any other value returns an empty
                // string.
                case 7:
                    if (lVariant == 1)
                    {
                        strFunctionResult = "web  site \n internet  site";
                    }
                    else if (lVariant == 2)
                    {
                        strFunctionResult = "LR Data profile vs LR Data profile \n Application properties vs Application properties";
                    }

                    break;
                case 8:
                    if (lVariant == 0)
                    {
                        strFunctionResult = "non-party";
                    }
                    else
                    {
                        // An empty strForm gives the unhyphenated form; any other value
                        // takes the resource string.
                        switch (strForm)
                        {
                            case "":
                                strFunctionResult = "nonparty";
                                break;
                            default:
                                strFunctionResult = ResourceLoader.ResolveString(1376158243);
                                break;
                        }
                    }

                    break;
                case 9:
                    if (lVariant == 0)
                    {
                        strFunctionResult = "reoccur vs re-occur";
                    }
                    else
                    {
                        strFunctionResult = ResourceLoader.ResolveString(1376158626);
                    }

                    break;
                case 10:
                    strFunctionResult = "10th \n 10 th";
                    break;
                // lVariant values other than 0, 1 or 2 return an empty string for check 11.
                case 11:
                    if (lVariant == 0)
                    {
                        strFunctionResult = "co-ordination vs coordination \n co-ordinates \n co-ordinate \n co-ordinated";
                    }
                    else if (lVariant == 2)
                    {
                        strFunctionResult = "co-conspirators \n co-conspirator";
                    }
                    else if (lVariant == 1)
                    {
                        strFunctionResult = "coordination \n \n coordinate \n coordinated";
                    }

                    break;
                case 12:
                    if (lVariant == 0)
                    {
                        strFunctionResult = ResourceLoader.ResolveString(1376160716);
                    }
                    else
                    {
                        // "!hyphenate_only" returns only the hyphenated form, "hyphenate_only"
                        // only the spaced form, and anything else returns both, separated by a
                        // newline.
                        switch (strForm)
                        {
                            case "!hyphenate_only":
                                strFunctionResult = "cost-effective";
                                break;
                            case "hyphenate_only":
                                strFunctionResult = "cost effective";
                                break;
                            default:
                                strFunctionResult = "cost-effective \n cost effective";
                                break;
                        }
                    }

                    break;
                case 13:
                    if (lVariant == 0)
                    {
                        strFunctionResult = "PKI";
                    }
                    else
                    {
                        switch (strForm)
                        {
                            // Matches only the exact spellings "PKI" and "pki", so mixed case such
                            // as "Pki" falls to the default.
                            case "PKI":
                            case "pki":
                                strFunctionResult = "public key infrastructure";
                                break;
                            default:
                                strFunctionResult = "PKI";
                                break;
                        }
                    }

                    break;
                case 14:
                    if (lVariant == 0)
                    {
                        strFunctionResult = "public key infrastructure";
                    }
                    else
                    {
                        strFunctionResult = "public key infrastructure";
                    }

                    break;
            }

            return strFunctionResult;
        }
    }
}
