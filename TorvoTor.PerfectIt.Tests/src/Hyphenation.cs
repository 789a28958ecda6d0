using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace TorvoTor.PerfectIt.Tests
{
    /// <summary>
    /// Holds the text to search and the chosen function number for the hyphenation check, and
    /// raises progress events through OnProgressUpdated.
    /// </summary>
    public class Hyphenation
    {
        public delegate void ProgressUpdateHandler(int count = 0, int topValue = 0,
            int proportionOfBar = 0, int countDirect = 0);

        public StyleResults oStyle;
		private string _sText = String.Empty;
        private int _lChooseFunction;

        public string[,] arrHyphenMatches;

        public Hyphenation(string strToSearch, int ChooseFunction)
        {
            _sText = strToSearch;
            _lChooseFunction = ChooseFunction;
        }

        /// <summary>
        /// Fills arrHyphenMatches with one row for each hyphenated word of the text, as first
        /// written: column 0 the hyphenated form, column 1 its open form (hyphens as spaces),
        /// column 2 its closed form (hyphens dropped). The closed form stays null when a part is
        /// one of SmartCase.NonHyphenatedWords, so "up-to-date" is never paired with "uptodate".
        /// A word whose forms are in the bespoke exclusion list is left out, which is why a
        /// check with its own style has to rebuild the rows.
        /// </summary>
        public void GetHyphenArrays()
        {
            string strExcluded = string.Empty;
            if (oStyle != null && oStyle.BespokeExists && !string.IsNullOrEmpty(oStyle.strExclude))
            {
                strExcluded = "¬" + oStyle.strExclude.ToLower() + "¬";
            }
            List<string[]> lstPairs = new List<string[]>();
            string strFound = "|";
            MatchCollection mcHyphens = Regex.Matches(_sText, @"(?<![\w-])[^\W\d_]+(?:-[^\W\d_]+)+(?![\w-])");
            foreach (Match mHyphen in mcHyphens)
            {
                string strHyphen = mHyphen.Value;
                string[] arrForms = new string[] { strHyphen, strHyphen.Replace('-', ' '), strHyphen.Replace("-", string.Empty) };
                foreach (string strPart in strHyphen.Split('-'))
                {
                    if (SmartCase.NonHyphenatedWords.IndexOf(";" + strPart.ToLower() + ";") > -1)
                    {
                        arrForms[2] = null;
                    }
                }
                bool blnSkip = strFound.IndexOf("|" + strHyphen.ToLower() + "|") > -1;
                foreach (string strForm in arrForms)
                {
                    if (strForm != null && strExcluded.IndexOf("¬" + strForm.ToLower() + "¬") > -1)
                    {
                        blnSkip = true;
                    }
                }
                if (!blnSkip)
                {
                    strFound = strFound + strHyphen.ToLower() + "|";
                    lstPairs.Add(arrForms);
                }
            }
            arrHyphenMatches = MultiArrayAdjuster.ToGrid(lstPairs, 3);
        }

        /// <summary>
        /// Check 1 sets each hyphenated word of arrHyphenMatches against its open form, check 2
        /// against its closed form; a pair is reported when the text holds both forms (whole
        /// words, any case). Before them, each row of the bespoke style (arrFindReplace: find,
        /// replace, note) whose find form the text holds is reported as a fixed replacement, even
        /// when the replacement is absent. Grids, one row a pair, sorted by column 0: text
        /// [form used less (the one to change), form used more, bespoke note]; counts [times of
        /// column 0, times of column 1, 1 for a bespoke row]. On a tie the unhyphenated form goes
        /// to column 0. Returns the forms of the rows, each after "|" (empty when there are none).
        /// An error stops the search, keeps the rows found so far and is added to errorLog.
        /// </summary>
        public string GetInitialList(ref string[,] arrString, ref int[,] arrInt, ref string errorLog)
        {
            if (arrHyphenMatches == null)
            {
                errorLog = errorLog + "Hyphenation: the hyphen pairs had not been built; they are built now. ";
                GetHyphenArrays();
            }
            List<string[]> lstText = new List<string[]>();
            List<int[]> lstCount = new List<int[]>();
            string strDone = "|";
            string[,] arrFindReplace = (oStyle != null && oStyle.BespokeExists) ? oStyle.arrFindReplace : null;
            int intBespoke = (arrFindReplace == null) ? 0 : arrFindReplace.GetLength(0);
            if (pUpdateHandler != null)
            {
                pUpdateHandler(0, intBespoke + arrHyphenMatches.GetLength(0), 25, 0);
            }
            try
            {
                for (int i = 0; i < intBespoke; i++)
                {
                    if (pUpdateHandler != null)
                    {
                        pUpdateHandler(1, 0, 0, 0);
                    }
                    string strFind = arrFindReplace[i, 0];
                    string strReplace = arrFindReplace[i, 1];
                    if (string.IsNullOrEmpty(strFind) || string.IsNullOrEmpty(strReplace))
                    {
                        continue;
                    }
                    int intFind = CountForm(ref strFind);
                    if (intFind > 0)
                    {
                        string strReplaceInText = strReplace;
                        lstText.Add(new string[] { strFind, strReplace, arrFindReplace.GetLength(1) > 2 ? arrFindReplace[i, 2] : null });
                        lstCount.Add(new int[] { intFind, CountForm(ref strReplaceInText), 1 });
                        strDone = strDone + strFind.ToLower() + "|" + strReplace.ToLower() + "|";
                    }
                }
                int intOther = (_lChooseFunction == 1) ? 1 : 2;
                for (int i = 0; i < arrHyphenMatches.GetLength(0); i++)
                {
                    if (pUpdateHandler != null)
                    {
                        pUpdateHandler(1, 0, 0, 0);
                    }
                    string strHyphen = arrHyphenMatches[i, 0];
                    string strOther = arrHyphenMatches[i, intOther];
                    if (string.IsNullOrEmpty(strOther) || strDone.IndexOf("|" + strHyphen.ToLower() + "|") > -1
                        || strDone.IndexOf("|" + strOther.ToLower() + "|") > -1)
                    {
                        continue;
                    }
                    int intHyphenCount = CountForm(ref strHyphen);
                    int intOtherCount = CountForm(ref strOther);
                    if (intHyphenCount > 0 && intOtherCount > 0)
                    {
                        if (intHyphenCount < intOtherCount)
                        {
                            lstText.Add(new string[] { strHyphen, strOther, null });
                            lstCount.Add(new int[] { intHyphenCount, intOtherCount, 0 });
                        }
                        else
                        {
                            lstText.Add(new string[] { strOther, strHyphen, null });
                            lstCount.Add(new int[] { intOtherCount, intHyphenCount, 0 });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                bAbortedDueToError = true;
                errorLog = errorLog + "Hyphenation check " + _lChooseFunction + " stopped: " + ex.Message + " ";
            }
            arrString = MultiArrayAdjuster.ToGrid(lstText, 3);
            arrInt = MultiArrayAdjuster.ToGrid(lstCount, 3);
            MultiArrayAdjuster oMultiArray = new MultiArrayAdjuster(arrString);
            oMultiArray.SortItTwoArrays(ref arrString, ref arrInt);
            string strPattern = string.Empty;
            for (int i = 0; i < lstText.Count; i++)
            {
                strPattern = strPattern + "|" + arrString[i, 0] + "|" + arrString[i, 1];
            }
            return strPattern;
        }

        /// <summary>
        /// Counts the form in the text as a whole word (not part of a longer hyphenated word), in
        /// any case, and hands back its spelling at the first place it occurs.
        /// </summary>
        private int CountForm(ref string strForm)
        {
            MatchCollection mcForm = Regex.Matches(_sText, @"(?<![\w-])" + Regex.Escape(strForm) + @"(?![\w-])", RegexOptions.IgnoreCase);
            if (mcForm.Count > 0)
            {
                strForm = mcForm[0].Value;
            }
            return mcForm.Count;
        }

        #region OnProgressUpdated

        private ProgressUpdateHandler pUpdateHandler;
        private bool bAbortedDueToError = false;

        public event ProgressUpdateHandler OnProgressUpdated
        {
            // Uses compare-and-swap loops so that concurrent subscribe and unsubscribe calls are
            // not lost; the loop retries until no other thread has changed the handler in between.
            add
            {
                ProgressUpdateHandler pOriginalValue;
                ProgressUpdateHandler pNewValue;
                do
                {
                    pOriginalValue = pUpdateHandler;
                    pNewValue = (ProgressUpdateHandler) Delegate.Combine(pOriginalValue, value);
                } while (pOriginalValue != System.Threading.Interlocked.CompareExchange(ref pUpdateHandler, pNewValue,
                             pOriginalValue));
            }
            remove
            {
                ProgressUpdateHandler pOriginalValue;
                ProgressUpdateHandler pNewValue;
                do
                {
                    pOriginalValue = pUpdateHandler;
                    pNewValue = (ProgressUpdateHandler) Delegate.Remove(pOriginalValue, value);
                } while (pOriginalValue != System.Threading.Interlocked.CompareExchange(ref pUpdateHandler, pNewValue,
                             pOriginalValue));
            }
        }

        #endregion
    }
}
