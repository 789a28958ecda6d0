/*
 * Finds numbers written both in words and in digits in the stored text and reports, per range or
 * per number, which form is used less. GetInitialList builds one regex from ListSpelledNumbers,
 * whose entry positions double as the numeric values. It skips matches that the bespoke style
 * excludes or that follow a word from WordsWithNumbersAfter, tallies each remaining match into a
 * slot, and turns slots holding both forms into result rows. Progress goes through
 * OnProgressUpdated, once with the match total and then once per match.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace TorvoTor.PerfectIt.Tests
{
    /// <summary>
    /// Holds the text to search for the number-word check and supplies the number-word lists it
    /// uses.
    /// </summary>
    public class NumbersInText
	{
		/// <summary>
		/// Invoked with (0, total, 25, 0) before the matches are walked and with (1, 0, 0, 0) for
		/// each match.
		/// </summary>
		public delegate void ProgressUpdateHandler(int count = 0, int topValue = 0, int proportionOfBar = 0, int countDirect = 0);

		/// <summary>
		/// Only BespokeExists and strExclude are read here; when it is null, nothing is excluded.
		/// </summary>
		public StyleResults oStyle;
		private string _sText = string.Empty;

        public NumbersInText(string strToSearch)
        {
            _sText = strToSearch;
        }

        #region  OnProgresssUpdated 

        private ProgressUpdateHandler pUpdateHandler;

        public event ProgressUpdateHandler OnProgressUpdated
        {
            add
            {
                pUpdateHandler = (ProgressUpdateHandler)System.Delegate.Combine(pUpdateHandler, value);
            }
            remove
            {
                pUpdateHandler = (ProgressUpdateHandler)System.Delegate.Remove(pUpdateHandler, value);
            }
        }

        #endregion

        /// <summary>
        /// Check 5. Finds the numbers 1 to 99 written in words (ListSpelledNumbers, with a hyphen
        /// or a space between the parts) and in digits, leaving out a number right after a word of
        /// WordsWithNumbersAfter (such as "page 5") and the spellings a bespoke style excludes.
        /// Mode 1 groups the numbers by range, row 0 one to nine and row 1 10 to 99, each row in
        /// its place; mode 3 gives each number its own row. A row is kept when both forms occur:
        /// strings [spellings of the less used form, of the more used form ("|"-separated), the
        /// same two between bars as SearchFunctions searches them, the instruction the pane shows
        /// and Fix reads the range from, free for a bespoke note], counts [count of column 0, count
        /// of column 1, range, 0, 0, bespoke flag 0]. Returns every stored spelling followed by
        /// "|", as SearchFunctions.GetRegexString expects.
        /// </summary>
        public string GetInitialList(ref string[,] arrString, ref int[,] arrInt, int mode)
        {
            string[] arrWhole = ListSpelledNumbers();
            string strWordsBefore = WordsWithNumbersAfter(false);
            string strExcluded = "¬";
            if (oStyle != null && oStyle.BespokeExists && !string.IsNullOrEmpty(oStyle.strExclude))
            {
                strExcluded = strExcluded + oStyle.strExclude.ToUpper() + "¬";
            }

            // The words longest first, so that "twenty-one" is taken before "twenty", then the
            // digits. Decimals, thousands, percentages and ordinals such as "5th" are not numbers
            // here.
            string strNumbers = string.Empty;
            // Entry 0 is skipped. Regex.Escape leaves hyphens alone, so each hyphen can be swapped
            // for "[- ]" to accept a space too. Every alternative ends with "|", so the digit
            // pattern follows as the last alternative.
            foreach (string strWord in arrWhole.Skip(1).OrderByDescending(s => s.Length))
            {
                strNumbers = strNumbers + Regex.Escape(strWord).Replace("-", "[- ]") + "|";
            }
            // [1-9]\d? limits digits to 1–99 with no leading zero, and the guards reject numbers
            // inside larger ones. In "3.5" neither digit matches, "12%" and "1,000" fail the
            // lookahead, "100" fails because \b cannot fall between its digits, and "5th" fails
            // because "t" is a word character.
            Regex rX_Numbers = new Regex(@"(?<![\d.,])\b(" + strNumbers + @"[1-9]\d?)\b(?![.,]?\d|%)", RegexOptions.IgnoreCase);
            MatchCollection mcNumbers = rX_Numbers.Matches(_sText);
            if (pUpdateHandler != null)
            {
                pUpdateHandler(0, mcNumbers.Count, 25, 0);
            }

            // One slot per range (mode 1) or per number (mode 3): counts of words and digits and
            // which form came first (1 words, 2 digits); the spellings of each form between bars.
            int intSlots = (mode == 3) ? 100 : 2;
            int[,] arrIntFound = new int[intSlots, 3];
            string[,] arrStrFound = new string[intSlots, 2];
            foreach (Match mNumber in mcNumbers)
            {
                if (pUpdateHandler != null)
                {
                    pUpdateHandler(1, 0, 0, 0);
                }
                string strFound = mNumber.Value;
                // Walks back over whitespace and then over letters to take the word right before
                // the match. Example: in "page  5", strBefore is "page"; after "(" or at the start
                // of the text it is empty, and the word test below is skipped.
                int p = mNumber.Index - 1;
                while (p >= 0 && char.IsWhiteSpace(_sText[p]))
                {
                    p--;
                }
                int q = p;
                while (q >= 0 && char.IsLetter(_sText[q]))
                {
                    q--;
                }
                string strBefore = _sText.Substring(q + 1, p - q);
                // The exclusion is matched against the spelling as it appears, upper-cased, so
                // "twenty one" and "twenty-one" need separate entries.
                if (strExcluded.IndexOf("¬" + strFound.ToUpper() + "¬") > -1)
                {
                    continue;
                }
                // The preceding word is sought as a whole word, ignoring case, anywhere in the
                // list string.
                if (strBefore.Length > 0 && Regex.IsMatch(strWordsBefore, @"\b" + Regex.Escape(strBefore) + @"\b", RegexOptions.IgnoreCase))
                {
                    continue;
                }
                int intForm = 0;
                // Spaces become hyphens again before the lookup, and the search starts at 1 to
                // agree with the pattern. No hit means the match was digits, so intForm becomes 1
                // and the value is parsed. Example: "42" gives value 42, which is slot 1 in mode 1
                // or slot 42 in mode 3.
                int intValue = Array.FindIndex(arrWhole, 1, s => string.Equals(s, strFound.Replace(' ', '-'), StringComparison.OrdinalIgnoreCase));
                if (intValue == -1)
                {
                    intForm = 1;
                    intValue = Convert.ToInt32(strFound);
                }
                int intSlot = (mode == 3) ? intValue : (intValue < 10 ? 0 : 1);
                arrIntFound[intSlot, intForm]++;
                // Column 2 is set once, recording which form appeared first in the text.
                if (arrIntFound[intSlot, 2] == 0)
                {
                    arrIntFound[intSlot, 2] = intForm + 1;
                }
                if (arrStrFound[intSlot, intForm] == null)
                {
                    arrStrFound[intSlot, intForm] = "|";
                }
                // Each spelling is kept once, ignoring case, in the case first met: "Five"
                // followed by "five" leaves "|Five|".
                if (arrStrFound[intSlot, intForm].ToUpper().IndexOf("|" + strFound.ToUpper() + "|") == -1)
                {
                    arrStrFound[intSlot, intForm] = arrStrFound[intSlot, intForm] + strFound + "|";
                }
            }

            string[,] arrStrNum = new string[intSlots, 6];
            int[,] arrIntNum = new int[intSlots, 6];
            int intRowCount = 0;
            string strRegexMatch = string.Empty;
            for (int k = 0; k < intSlots; k++)
            {
                if (arrIntFound[k, 0] > 0 && arrIntFound[k, 1] > 0)
                {
                    // Mode 1 rows keep their slot index, so if only the 10–99 slot qualifies, row
                    // 0 stays empty and two rows are returned. Mode 3 packs rows in ascending
                    // order of value.
                    int intRow = (mode == 3) ? intRowCount : k;
                    int intRange = (mode == 3) ? (k < 10 ? 0 : 1) : k;
                    // The less used form goes to column 0; on a tie, the form found second.
                    int intMinor = (arrIntFound[k, 0] < arrIntFound[k, 1] || (arrIntFound[k, 0] == arrIntFound[k, 1] && arrIntFound[k, 2] == 2)) ? 0 : 1;
                    // Example: 2 word matches against 5 digit matches give intMinor 0, putting the
                    // words in column 0 and the digits in column 1. A 3–3 tie where digits came
                    // first also gives 0.
                    for (int c = 0; c < 2; c++)
                    {
                        int intForm = (c == 0) ? intMinor : 1 - intMinor;
                        // Column c holds the spellings without their outer bars, so "|five|two|"
                        // becomes "five|two", while column c + 2 keeps the bars.
                        arrStrNum[intRow, c] = arrStrFound[k, intForm].Trim('|');
                        arrStrNum[intRow, c + 2] = arrStrFound[k, intForm];
                        arrIntNum[intRow, c] = arrIntFound[k, intForm];
                        strRegexMatch = strRegexMatch + arrStrNum[intRow, c] + "|";
                    }
                    arrIntNum[intRow, 2] = intRange;
                    // The instruction is one resource string for range 0 and another for range 1.
                    // Count columns 3 to 5 stay 0, and string column 5 stays null.
                    arrStrNum[intRow, 4] = ResourceLoader.ResolveString(intRange == 0 ? 1376144082 : 1376143935);
                    intRowCount = intRow + 1;
                }
            }
            // Rows after the last one kept are dropped; nothing found gives grids with no rows.
            arrString = new string[intRowCount, 6];
            arrInt = new int[intRowCount, 6];
            // Array.Copy walks both grids in row-major order, and both have six columns, so
            // copying intRowCount × 6 elements takes exactly the first intRowCount rows.
            Array.Copy(arrStrNum, arrString, intRowCount * 6);
            Array.Copy(arrIntNum, arrInt, intRowCount * 6);
            return strRegexMatch;
        }

        /// <summary>
        /// Returns 100 resource strings, positions 0 to 99. GetInitialList takes each position as
        /// the entry's value, so entries 1 to 99 must stay in numeric order; entry 0 is never
        /// matched.
        /// </summary>
        public string[] ListSpelledNumbers()
        {
            string[] arrFullWordNumbers = new string[]
            {
                ResourceLoader.ResolveString(1376147091), ResourceLoader.ResolveString(1376129729),
                ResourceLoader.ResolveString(1376187352), ResourceLoader.ResolveString(1376187182),
                ResourceLoader.ResolveString(1376187186), ResourceLoader.ResolveString(1376187193),
                ResourceLoader.ResolveString(1376187148), ResourceLoader.ResolveString(1376187154),
                ResourceLoader.ResolveString(1376187238), ResourceLoader.ResolveString(1376187242),
                ResourceLoader.ResolveString(1376187249), ResourceLoader.ResolveString(1376187207),
                ResourceLoader.ResolveString(1376187208), ResourceLoader.ResolveString(1376187229),
                ResourceLoader.ResolveString(1376186540), ResourceLoader.ResolveString(1376186559),
                ResourceLoader.ResolveString(1376186497), ResourceLoader.ResolveString(1376186515),
                ResourceLoader.ResolveString(1376186595), ResourceLoader.ResolveString(1376186610),
                ResourceLoader.ResolveString(1376186565), ResourceLoader.ResolveString(1376186582),
                ResourceLoader.ResolveString(1376186407), ResourceLoader.ResolveString(1376186420),
                ResourceLoader.ResolveString(1376186371), ResourceLoader.ResolveString(1376186385),
                ResourceLoader.ResolveString(1376186479), ResourceLoader.ResolveString(1376186492),
                ResourceLoader.ResolveString(1376186443), ResourceLoader.ResolveString(1376186790),
                ResourceLoader.ResolveString(1376186804), ResourceLoader.ResolveString(1376186809),
                ResourceLoader.ResolveString(1376186774), ResourceLoader.ResolveString(1376186855),
                ResourceLoader.ResolveString(1376186866), ResourceLoader.ResolveString(1376186816),
                ResourceLoader.ResolveString(1376186846), ResourceLoader.ResolveString(1376186671),
                ResourceLoader.ResolveString(1376186682), ResourceLoader.ResolveString(1376186633),
                ResourceLoader.ResolveString(1376186727), ResourceLoader.ResolveString(1376186731),
                ResourceLoader.ResolveString(1376186747), ResourceLoader.ResolveString(1376186699),
                ResourceLoader.ResolveString(1376186713), ResourceLoader.ResolveString(1376186038),
                ResourceLoader.ResolveString(1376185991), ResourceLoader.ResolveString(1376186007),
                ResourceLoader.ResolveString(1376186085), ResourceLoader.ResolveString(1376186099),
                ResourceLoader.ResolveString(1376186048), ResourceLoader.ResolveString(1376186068),
                ResourceLoader.ResolveString(1376185892), ResourceLoader.ResolveString(1376185908),
                ResourceLoader.ResolveString(1376185858), ResourceLoader.ResolveString(1376185875),
                ResourceLoader.ResolveString(1376185952), ResourceLoader.ResolveString(1376185968),
                ResourceLoader.ResolveString(1376185934), ResourceLoader.ResolveString(1376185948),
                ResourceLoader.ResolveString(1376186285), ResourceLoader.ResolveString(1376186289),
                ResourceLoader.ResolveString(1376186241), ResourceLoader.ResolveString(1376186257),
                ResourceLoader.ResolveString(1376186351), ResourceLoader.ResolveString(1376186364),
                ResourceLoader.ResolveString(1376186317), ResourceLoader.ResolveString(1376186333),
                ResourceLoader.ResolveString(1376186155), ResourceLoader.ResolveString(1376186169),
                ResourceLoader.ResolveString(1376186134), ResourceLoader.ResolveString(1376186136),
                ResourceLoader.ResolveString(1376186230), ResourceLoader.ResolveString(1376186180),
                ResourceLoader.ResolveString(1376186192), ResourceLoader.ResolveString(1376185519),
                ResourceLoader.ResolveString(1376185530), ResourceLoader.ResolveString(1376185480),
                ResourceLoader.ResolveString(1376185572), ResourceLoader.ResolveString(1376185584),
                ResourceLoader.ResolveString(1376185551), ResourceLoader.ResolveString(1376185552),
                ResourceLoader.ResolveString(1376185377), ResourceLoader.ResolveString(1376185406),
                ResourceLoader.ResolveString(1376185357), ResourceLoader.ResolveString(1376185371),
                ResourceLoader.ResolveString(1376185449), ResourceLoader.ResolveString(1376185414),
                ResourceLoader.ResolveString(1376185429), ResourceLoader.ResolveString(1376185760),
                ResourceLoader.ResolveString(1376185790), ResourceLoader.ResolveString(1376185731),
                ResourceLoader.ResolveString(1376185744), ResourceLoader.ResolveString(1376185825),
                ResourceLoader.ResolveString(1376185852), ResourceLoader.ResolveString(1376185802),
                ResourceLoader.ResolveString(1376185816), ResourceLoader.ResolveString(1376185641),
                ResourceLoader.ResolveString(1376185604), ResourceLoader.ResolveString(1376185619)
            };

            return arrFullWordNumbers;
        }

        /// <summary>
        /// With ListForCaps true it returns only the first resource list, upper-cased; otherwise it
        /// returns both lists joined as they are, with nothing between them.
        /// </summary>
        public string WordsWithNumbersAfter(bool ListForCaps)
        {
            string functionReturnValue = string.Empty;
            var strFirstList = string.Empty;
            var strSecondList = string.Empty;


            strFirstList = ResourceLoader.ResolveString(1376185697);
            strSecondList = ResourceLoader.ResolveString(1376183936);

            if ((ListForCaps))
            {
                functionReturnValue = strFirstList.ToUpper();
            }
            else
            {
                functionReturnValue = strFirstList + strSecondList;
            }

            return functionReturnValue;
        }
    }
}
