/*
 * Finds paragraphs that begin with list markers and groups them into numbered lists.
 * ComputeNumbering first reads each paragraph named in RowLinks, pulls a prefix and a marker out
 * of its start with a regular expression, and splits the marker into runs of digits, upper-case
 * and lower-case letters, passing runs that are not numeric through ConvLtrToNum. It then pairs
 * each row with the nearest earlier row that has the same prefix, opens a group when their runs
 * compare as a match, and walks forward adding later rows with that prefix until a look-ahead or a
 * formatting mark ends the walk. Formatting marks found in paragraph start words can veto a match.
 * Registered progress callbacks are called between steps, and the add and remove methods update
 * the shared delegate field without locks.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
namespace TorvoTor.PerfectIt.Tests
{
    internal sealed class ListNumbering
    {
        /// <summary>
        /// ComputeNumbering calls this with Flag 0 before each of its two passes, passing the step
        /// count in Start and 50 in End, then with Flag 1 and zeros once per step; Current is 0 in
        /// all these calls.
        /// </summary>
        public delegate void ProgressCallback(int Flag = 0, int Start = 0 , int End = 0 , int Current = 0 );
        /// <summary>
        /// Combined delegate of every registered callback, or null when none is registered;
        /// ComputeNumbering checks it for null before each call.
        /// </summary>
        private ProgressCallback onChangedEvent;
        private string Value = string.Empty; 
        public ListNumbering(string str) 
        {
            Value = str;
        }
        /// <summary>
        /// Lock-free add: combines value with a snapshot of onChangedEvent and stores the result
        /// only if the field still holds that snapshot. CompareExchange returns the value it found,
        /// so the loop retries with the newer delegate until no other thread changed the field in
        /// between. Adding the same callback twice makes it run twice.
        /// </summary>
        public void AddProgressCallback(ProgressCallback value) 
        {
            ProgressCallback temp, tempOld;
            temp = onChangedEvent;
            do
            {
                tempOld = temp;
                temp = (ProgressCallback)Delegate.Combine(tempOld, value);
                temp = System.Threading.Interlocked.CompareExchange<ProgressCallback>(ref onChangedEvent, temp, tempOld);
            }
            while((object)temp != (object)tempOld);
        }
        /// <summary>
        /// Same retry loop as AddProgressCallback; Delegate.Remove drops the last occurrence of
        /// value and returns the list unchanged when value is not in it, so removing an unknown
        /// callback still ends the loop after one pass.
        /// </summary>
        public void RemoveProgressCallback(ProgressCallback value)
        {
            ProgressCallback temp, tempOld;
            temp = onChangedEvent;
            do
            {
                tempOld = temp;
                temp = (ProgressCallback)Delegate.Remove(tempOld, value);
                temp = System.Threading.Interlocked.CompareExchange<ProgressCallback>(ref onChangedEvent, temp, tempOld);
            }
            while((object)temp != (object)tempOld);
        }
        /// <summary>
        /// Results come back only through ResultText and ResultCounts; the return value is always an
        /// empty string. ResultCounts[p,0] holds the list group number of paragraph p, or 0 if p is in
        /// no list. ResultText[p,0] holds the paragraph text for every paragraph placed in a list.
        /// Column 1 of RowLinks must hold a paragraph index between 1 and
        /// ExpectedParaTypes.Length - 2.
        /// </summary>
        public string ComputeNumbering(ref string[,] ResultText, ref int[,] ResultCounts, int[] ExpectedParaTypes, string[] ParaText, int[,] RowLinks)
        {
            // Matches text between the \x301D and \x301E characters or between single quotes, and
            // adds one capture group each time it is embedded in the marker pattern below. Because
            // .+ is greedy, the capture can run from the first opening quote to a later closing
            // one.
            string SourceSignificantListMarker = "(\x301D.+\x301E|'.+')";
            // A trailing "|" is stripped from an isolated marker, and any "|" left inside is
            // turned into "(" so that it separates runs.
            string SplitFlag = "|";
            // The highest paragraph index. For example, an ExpectedParaTypes of 12 entries gives
            // paragraphs 1 to 10.
            int LastPara = ExpectedParaTypes.Length - 2; 
            // One row per RowLinks row. Column 1 holds the prefix with a trailing space, column 2
            // the isolated marker, column 3 the run count as a string, and columns 4 to 13 the
            // runs, so a marker can hold at most ten runs. Rows with no regex match keep a null
            // column 1 and are skipped by every later pass.
            string[,] RedInterimValue = new string[RowLinks.GetUpperBound(0)+1, 14];
            // IsLinkedPara and LinkRowOfPara map a paragraph index to its RowLinks row; if two
            // rows name the same paragraph, the row with the higher index wins.
            bool[] IsLinkedPara = new bool[LastPara+1];
            int[] LinkRowOfPara = new int[LastPara+1];
            // Set for paragraphs whose upper-cased start word is one of the pipe-enclosed entries
            // of FormattingMarks; a mark anywhere in the paragraph range between two rows can veto
            // a match.
            bool[] HasFormattingMarks = new bool[LastPara+1]; 
            string[] ParaStartWord = new string[LastPara + 1];
            // Entries are enclosed in pipes so that IndexOf on "|word|" matches whole entries
            // only; a null start word builds "||", which never occurs here, so it matches nothing.
            string FormattingMarks = "|•|‰|©|®|+| ";
            // SortArray.Sort is called on RowLinks before any row index is recorded, so
            // LinkRowOfPara and every row number used later refer to the order it leaves.
            SortArray.Sort<int>(RowLinks, 0, "1");
            //Find if this start has already been tested
            for(int v = 1; v <= RowLinks.GetUpperBound(0); v++)
            {
                // Row 0 of RowLinks is skipped here and never becomes a current row, though
                // RowLinks[0, 1] is read later as the start of a formatting scan.
                IsLinkedPara[RowLinks[v,1]] = true;
                LinkRowOfPara[RowLinks[v, 1]] = v; 
            }
            //Notify worker progress
            if (onChangedEvent != null)
                onChangedEvent(0, LastPara, 50, 0);
            // First pass: builds start words and formatting flags for every paragraph and parses
            // markers only for paragraphs named in RowLinks.
            for (int RedI = 1; RedI <= LastPara; RedI++)
            {
                //Notify worker progress
                if (onChangedEvent != null)
                    onChangedEvent(1, 0, 0, 0);

                TextAdjuster TA;
                // Paragraphs with null or empty text, or text that cleans to empty, keep a null
                // ParaStartWord.
                if (string.IsNullOrEmpty(ParaText[RedI]) == false)
                {
                    //Set up the ParaStartWord
                    TA = new TextAdjuster(ParaText[RedI]);
                    string ParaTextLocal = TA.CleanUpParaText();

                    if (string.IsNullOrEmpty(ParaTextLocal) == false)
                    {
                        // Split() with no arguments splits on whitespace; the word taken from the
                        // pieces is upper-cased so the lookup in FormattingMarks ignores case.
                        string[] ParaTextSplit = ParaTextLocal.Split();
                        TA = new TextAdjuster(ParaTextLocal);
                        ParaStartWord[RedI] = TA.getStrFirstWordFromSplit(ParaTextSplit).ToUpper();
                    }
                }
                //If ParaStartWord[RedI] matches any of FormattingMarks then set HasFormattingMarks[RedI] true
                if (ExpectedParaTypes[RedI] > 100)
                {
                    if (string.IsNullOrEmpty(ParaStartWord[RedI]) == false)
                    {
                        if (FormattingMarks.IndexOf("|" + ParaStartWord[RedI] + "|") > -1)
                        {
                            HasFormattingMarks[RedI] = true;
                        }
                    }
                }

                // The regex parsing below runs only for paragraphs listed in
                // RowLinks.
                if(IsLinkedPara[RedI] == true) //Has been identified as being the lowest start so we need to check
                {
                    // LinkRow indexes RedInterimValue as well, since that array shares the row
                    // numbering of RowLinks.
                    int LinkRow = LinkRowOfPara[RedI]; 
                    //If ParaStartWord[RedI] matches any of FormattingMarks then set HasFormattingMarks[RedI] true
                    if (FormattingMarks.IndexOf("|" + ParaStartWord[RedI] + "|") > -1)
                    {
                        HasFormattingMarks[RedI] = true;
                    }
                    // RedI starts at 1 and LinkRow was recorded for paragraph RedI, so this test
                    // holds for each row reached here.
                    if (RowLinks[LinkRow, 1] > 0)
                    {
                        // The text is cleaned again from ParaText and then trimmed, so leading
                        // whitespace cannot keep the anchored pattern from matching at position 0.
                        TA = new TextAdjuster(ParaText[RedI]);
                        string PText = TA.CleanUpParaText();
                        PText = PText.Trim();
                        // Group 1 is the first marker part: a quoted stretch, roman letters,
                        // digits with optional dots, or letters. Group 3 repeats a quoted stretch
                        // followed by roman letters, with group 4 its quoted part; group 5 is an
                        // optional quoted stretch followed by digits and dots, with group 6 its
                        // quoted part; group 7 takes trailing letters, and one to four whitespace
                        // characters must follow. IgnoreCase lets [IVXLCM] and [a-z] match either
                        // case, and Groups[4] gives only the last capture of its repeat.
                        Regex RgxListMarker = new Regex(@"^(" + SourceSignificantListMarker + @"\s*|[IVXLCM]+\s*|\d+\.*\s*|[a-z]+)(" + SourceSignificantListMarker + @"[IVXLCM]+)*(" + SourceSignificantListMarker + @"\d+\.*){0,1}([a-z])*\s{1,4}", RegexOptions.IgnoreCase); 
                        // With ^ and no Multiline option the pattern can only match at the start
                        // of the text, so mc holds at most one match.
                        MatchCollection mc = RgxListMarker.Matches(PText);

                        foreach (Match m in mc)
                        {
                            if(m.Index == 0)
                            {
                                string IsolatedMarker =  string.Empty;
                                //SourceSignificantListMarker
                                if (string.IsNullOrEmpty(m.Groups[1].ToString()) == false)
                                {
                                    RedInterimValue[LinkRow, 1] = m.Groups[1].ToString()+ " "; //May or may not be source significant - note that "'" could be mistaken for a distinguishing marker
                                    IsolatedMarker = string.Copy(m.Value.ToString());
                                    IsolatedMarker = IsolatedMarker.Trim();
                                    // SourceSLen is the length of group 1, so the substring drops
                                    // that many characters from the front of the trimmed match,
                                    // clamped to its length. For "3. Text", group 1 is "3.", the
                                    // match trims to "3." and the marker becomes empty.
                                    int SourceSLen = RedInterimValue[LinkRow, 1].Length-1;
                                    IsolatedMarker = IsolatedMarker.Substring(Math.Min(SourceSLen + 1, IsolatedMarker.Length)).Trim();
                                    int LastCharacterOfMarker = IsolatedMarker.Length;
                                    // IndexOf finds the first "|", so a trailing pipe is removed
                                    // only when it is the only one; failing that, a trailing "("
                                    // is removed. For example "2|" becomes "2", while "1|2|" is
                                    // kept.
                                    if (LastCharacterOfMarker > 0 && IsolatedMarker.IndexOf(SplitFlag) == (LastCharacterOfMarker - 1))
                                    {
                                        IsolatedMarker = IsolatedMarker.Substring(0, IsolatedMarker.Length - 1).Trim();
                                    }
                                    else
                                    {
                                        if (LastCharacterOfMarker > 0 && IsolatedMarker.IndexOf("(") == (LastCharacterOfMarker - 1))
                                        {
                                            IsolatedMarker = IsolatedMarker.Substring(0, IsolatedMarker.Length - 1).Trim();
                                        }
                                    }
                                }
                                if (string.IsNullOrEmpty(m.Groups[4].ToString()) == false)//Match a roman numeral and convert it to numeric
                                {
                                    // Group 4 replaces the prefix, so a paragraph with a quoted
                                    // stretch before roman letters is grouped by that stretch.
                                    RedInterimValue[LinkRow, 1] = m.Groups[4].ToString() + " ";
                                    IsolatedMarker = string.Copy(m.Value.ToString());
                                    IsolatedMarker = IsolatedMarker.Trim();
                                    // The cut skips group 4's length plus one from the front of
                                    // the whole match. For "A'b'IV Text", group 1 is "A", group 4
                                    // is "'b'" and the match is "A'b'IV ", so SourceSLen is 3,
                                    // Substring(4, 2) gives "IV", and the prefix becomes "'b' ".
                                    int SourceSLen = RedInterimValue[LinkRow, 1].Length-1;
                                    IsolatedMarker = IsolatedMarker.Substring(SourceSLen + 1, IsolatedMarker.Length - (SourceSLen + 1)).Trim();
                                    int LastCharacterOfMarker = IsolatedMarker.Length;
                                    if (IsolatedMarker.IndexOf(SplitFlag) == (LastCharacterOfMarker - 1))
                                    {
                                        IsolatedMarker = IsolatedMarker.Substring(0, IsolatedMarker.Length - 1).Trim();
                                    }
                                    else
                                    {
                                        if (IsolatedMarker.IndexOf("(") == (LastCharacterOfMarker - 1))
                                        {
                                            IsolatedMarker = IsolatedMarker.Substring(0, IsolatedMarker.Length - 1).Trim();
                                        }
                                    }
                                    // A "(" is put in front of RomanToArabic's result; in the
                                    // classification pass a character not classed 1 to 3 starts no
                                    // run but ends the current one.
                                    TA = new TextAdjuster(IsolatedMarker);
                                    IsolatedMarker = "(" + TA.RomanToArabic();
                                }
                                if (string.IsNullOrEmpty(m.Groups[6].ToString()) == false)//Match either a non-roman letter or a numeric
                                {
                                    //If it is using '.' then we cannot differentiate if it is a letter or a numeral..... so we must guess... and we can only have one guess or it is too messy
                                    RedInterimValue[LinkRow, 1] = m.Groups[6].ToString() + " ";
                                    IsolatedMarker = string.Copy(m.Value.ToString());
                                    IsolatedMarker = IsolatedMarker.Trim();
                                    // As with group 4, the cut skips group 6's length plus one.
                                    // For "A'b'12 Text", group 6 is "'b'" and the match is "A'b'12
                                    // ", so the marker becomes "12".
                                    int SourceSLen = RedInterimValue[LinkRow, 1].Length-1;
                                    IsolatedMarker = IsolatedMarker.Substring(SourceSLen + 1, IsolatedMarker.Length-(SourceSLen+1)).Trim();
                                    int LastCharacterOfMarker = IsolatedMarker.Length;
                                    if(IsolatedMarker.IndexOf(SplitFlag) == (LastCharacterOfMarker-1))
                                    {
                                        IsolatedMarker = IsolatedMarker.Substring(0, IsolatedMarker.Length - 1).Trim();
                                    }
                                    else
                                    {
                                        if (IsolatedMarker.IndexOf("(") == (LastCharacterOfMarker - 1))
                                        {
                                            IsolatedMarker = IsolatedMarker.Substring(0, IsolatedMarker.Length - 1).Trim();
                                        }
                                    }
                                    // The first character is replaced by its character code
                                    // followed by "(", so "12" becomes "49(2", since '1' has code
                                    // 49; the rest is kept, with any inner "|" turned into "(" to
                                    // separate runs.
                                    int FirstCharacterCode = Convert.ToInt32(Convert.ToChar(IsolatedMarker.Substring(0, 1)));
                                    //Now we try the possibility that it was a letter...  
                                    IsolatedMarker =  FirstCharacterCode.ToString() + "(" + IsolatedMarker.Substring(1, IsolatedMarker.Length - 1);
                                    IsolatedMarker = IsolatedMarker.Replace("|", "(");
                                }
                                // Column 2 is written whether or not groups 4 or 6 matched, so a
                                // match with only group 1 can leave it empty, as in the "3."
                                // example.
                                RedInterimValue[LinkRow, 2] = IsolatedMarker;
                            }

                        }

                    }
                    
                }
            }
            //Now we have identified the list markers but we need to classify them
            //1) Number, 2) Upper case, 3) Lower case, 4) Something else

            for (int IndexI = 1; IndexI <= RedInterimValue.GetUpperBound(0); IndexI++)
            {
                if (string.IsNullOrEmpty(RedInterimValue[IndexI, 1]) == false)
                {
                    int SClassCounter = 0;
                    int LastClass = 0;
                    int ThisClass = 0;
                    // Column 3 is written inside this loop, so an empty marker leaves it null;
                    // Convert.ToInt32 turns a null string into 0, so later passes treat such a row
                    // as having no runs.
                    for(int j = 0; j <=(RedInterimValue[IndexI,2].Length -1);j++)
                    {
                        string OneCharacter = RedInterimValue[IndexI, 2].Substring(j,1);
                        TextAdjuster TA = new TextAdjuster(OneCharacter);
                        if(TA.IsCharacterNumeric(0) == true)
                        {
                            ThisClass = 1;
                        }
                        else
                        {
                            if(TA.IsCharacterUppercase(0) == true)
                            {
                                ThisClass = 2;
                            }
                            else 
                            {
                                if(TA.IsCharacterLowercase(0) == true)
                                {
                                    ThisClass = 3;
                                }
                                else //Its something else 
                                {
                                    ThisClass = 4;
                                }
                            }
                        }
                        // A run is a stretch of characters of one class from 1 to 3; a class 4
                        // character stores nothing but still updates LastClass, so the next
                        // character starts a new run even if it matches the class before it. For
                        // example, if "49(2" classes as 1, 1, 4, 1, column 4 gets "49", column 5
                        // gets "2" and column 3 gets "2".
                        if(ThisClass >= 1 & ThisClass <= 3) //If it is something else we do not mark it
                        {
                            if(LastClass != ThisClass)
                            {
                                SClassCounter = SClassCounter + 1; //This is now a new class/group
                                RedInterimValue[IndexI, 3 + SClassCounter] = string.Copy(OneCharacter);
                            }
                            else
                            {
                                RedInterimValue[IndexI, 3 + SClassCounter] = RedInterimValue[IndexI, 3 + SClassCounter] + OneCharacter; //But its the same as the lastclass or type
                            }
                        }
                        LastClass = ThisClass; 
                        RedInterimValue[IndexI, 3] = SClassCounter.ToString();
                    }
                }
            }
            //Convert all letters to numbers if it is not a roman numeral
            for (int IndexI = 1; IndexI <= RedInterimValue.GetUpperBound(0); IndexI++)
            {
                if (string.IsNullOrEmpty(RedInterimValue[IndexI, 1]) == false)
                {
                    for (int SClassCounter = 1; SClassCounter <= Convert.ToInt32(RedInterimValue[IndexI, 3]); SClassCounter++)
                    {
                        if (string.IsNullOrEmpty(RedInterimValue[IndexI, 3+SClassCounter]) == false)
                        {
                            string TestIfNumeric = string.Copy(RedInterimValue[IndexI, 3 + SClassCounter]);
                            TextAdjuster NumericTest = new TextAdjuster(TestIfNumeric);
                            // Later passes read every run with Convert.ToInt32, so each run must
                            // be numeric after this step; a run that fails IsNumeric is replaced
                            // by ConvLtrToNum's result as a string.
                            if (NumericTest.IsNumeric() == false) //Could possibly be a roman numeral
                            {
                                NumericTest = new TextAdjuster(RedInterimValue[IndexI, 3 + SClassCounter]);
                                RedInterimValue[IndexI, 3 + SClassCounter] = Convert.ToString(NumericTest.ConvLtrToNum());
                            }
                        }
                    }
                }
            }
            //We now know it had some sort of sourcesignificant marker we now need to identify the rest

            string[,] ListRows = new string[RowLinks.GetUpperBound(0)+1, 11];
            // Indexed by paragraph, not by row. It records which paragraphs have already been
            // placed in a list, and ParaListRow records the row that placed them.
            bool[] IsParaInList = new bool[LastPara + 1];
            int[] ParaListRow = new int[LastPara + 1];
            // Only column 0 of GroupNumbers and GroupTexts is written; it holds the group number
            // and paragraph text handed back to the caller.
            int[,] GroupNumbers = new int[LastPara + 1, 3];
            string[,] GroupTexts = new string[LastPara + 1, 3];
            // Groups are numbered from 1 in the order they are opened, so 0 in the result means a
            // paragraph in no group.
            int GroupCount = 0;
            // LastAddedRow changes only when the forward walk adds a row through its else branch
            // and is not reset when a new group opens; while it is 0 the formatting scan starts
            // from the paragraph in RowLinks[0, 1].
            int LastAddedRow = 0;
            //We now resample everything to establish if they are all the same or all different... there are assumed to have a SourceSignificant list marker
            if (onChangedEvent != null)
                onChangedEvent(0, RedInterimValue.GetUpperBound(0), 50, 0);
            // Second pass over RowLinks rows: each row with a prefix looks for a partner behind it
            // and, on a match, opens a group and extends it forwards.
            for (int RedI = 1; RedI <= RedInterimValue.GetUpperBound(0); RedI++)
            {
                //Notify worker progress
                if (onChangedEvent != null)
                    onChangedEvent(1, 0, 0, 0);
                //If there is a red value then see if it matches with any other
                if (string.IsNullOrEmpty(RedInterimValue[RedI, 1]) == false)
                {
                    // Column 0 of ListRows is never written, so this test is always true.
                    if (string.IsNullOrEmpty(ListRows[RedI, 0]) == true)
                    {
                        bool PrefixFound = false;
                        // The prefix keeps the trailing space added during parsing, and
                        // comparisons upper-case both sides.
                        string Prefix = string.Copy(RedInterimValue[RedI, 1]);
                        // Walks back from the nearest earlier row. Only the first row with the
                        // same prefix, compared without case, is considered;
                        // PrefixFound stops the walk after it whether or not the runs
                        // match.
                        for (int j = 1; j < RedI; j++)
                        {
                            if (PrefixFound == true)
                            {
                                break;
                            }
                            if (string.IsNullOrEmpty(RedInterimValue[RedI - j, 1]) == false)
                            {
                                if (Prefix.ToUpper() == RedInterimValue[RedI - j, 1].ToUpper())
                                {
                                    PrefixFound = true;
                                    int LastClass = 0;
                                    // LastClass is the larger run count of the two rows, so the
                                    // row with fewer runs is compared against empty columns at the
                                    // end.
                                    if (Convert.ToInt32(RedInterimValue[RedI, 3]) < Convert.ToInt32(RedInterimValue[RedI - j, 3]))
                                    {
                                        LastClass = Convert.ToInt32(RedInterimValue[RedI - j, 3]);
                                    }
                                    else
                                    {
                                        LastClass = Convert.ToInt32(RedInterimValue[RedI, 3]);
                                    }

                                    // Positions are compared left to right, current row against
                                    // earlier row. A larger current run, or a current run where
                                    // the earlier row has none, stops without a match; equal runs
                                    // before the last position, or an earlier run with no current
                                    // run, move on; a smaller current run, equal runs at the last
                                    // position, or both empty give a match. For example, runs 1,2
                                    // against 1,3 pass the 1 and match at 2, while 5 against 2
                                    // stops at once.
                                    for (int i = 1; i <= LastClass; i++)
                                    {
                                        bool MatchFound = false;

                                        if (string.IsNullOrEmpty(RedInterimValue[RedI, 3 + i]) || string.IsNullOrEmpty(RedInterimValue[RedI - j, 3 + i]))
                                        {
                                            if (string.IsNullOrEmpty(RedInterimValue[RedI, 3 + i]) == false)
                                            {
                                                //No need to check further
                                                break;
                                            }
                                            if (string.IsNullOrEmpty(RedInterimValue[RedI - j, 3 + i]) == true)
                                            {
                                                MatchFound = true;
                                            }
                                        }
                                        else
                                        {
                                            if (Convert.ToInt32(RedInterimValue[RedI, 3 + i]) > Convert.ToInt32(RedInterimValue[RedI - j, 3 + i]))
                                            {
                                                break;
                                            }
                                            if ((Convert.ToInt32(RedInterimValue[RedI, 3 + i]) == Convert.ToInt32(RedInterimValue[RedI - j, 3 + i])) && (i == LastClass) == false)
                                            {
                                                MatchFound = false;
                                            }
                                            else
                                            {
                                                MatchFound = true;
                                            }
                                        }

                                        //A formatting mark between the two rows means that it is a bullet point so we ignore it
                                        if (MatchFound == true)
                                        {
                                            // The scan runs only when the current paragraph is not
                                            // yet in a list; it covers every paragraph from the
                                            // earlier row's to the current row's, both ends
                                            // included, and clears the match when one has a
                                            // formatting mark and column 4 of the current row is
                                            // "(".
                                            if (IsParaInList[RowLinks[RedI, 1]] == false)
                                            {
                                                for (int k = RowLinks[RedI - j, 1]; k <= RowLinks[RedI, 1]; k++)
                                                {
                                                    if (HasFormattingMarks[k] == true)
                                                    {
                                                        if (RedInterimValue[RedI, 4] == "(")
                                                        {
                                                            MatchFound = false;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // When the match stands but the current paragraph is
                                        // already in a list, nothing is written and the loop goes
                                        // on to the next position.
                                        if (MatchFound == true)
                                        {
                                            // Opens a new list group that holds both rows. Columns
                                            // 1, 9 and 10 of ListRows record the row tag,
                                            // the shared prefix and the group number.
                                            if (IsParaInList[RowLinks[RedI, 1]] == false)
                                            {
                                                // The earlier row joins the new group even if it
                                                // already belongs to one; its group number is
                                                // overwritten.
                                                GroupCount = GroupCount + 1;
                                                ListRows[RedI - j, 10] = Convert.ToString(GroupCount);
                                                IsParaInList[RowLinks[RedI - j, 1]] = true;
                                                ParaListRow[RowLinks[RedI - j, 1]] = (RedI - j);
                                                ListRows[RedI - j, 1] = "Adj_" + Convert.ToString(RedI - j);
                                                ListRows[RedI - j, 9] = string.Copy(Prefix);
                                                IsParaInList[RowLinks[RedI, 1]] = true;
                                                ParaListRow[RowLinks[RedI, 1]] = RedI;
                                                ListRows[RedI, 1] = "Adj_" + Convert.ToString(RedI);
                                                ListRows[RedI, 9] = string.Copy(Prefix);
                                                GroupNumbers[RowLinks[RedI, 1], 0] = GroupCount;
                                                GroupNumbers[RowLinks[RedI - j, 1], 0] = GroupCount;
                                                // ExitF ends the forward walk; it is set when the
                                                // look-ahead finds a row that outranks the row just
                                                // added, or when a formatting scan supplies the
                                                // match.
                                                bool ExitF = false;
                                                //Here We have to walk from RedI  forwards to see if it matches other groups... if it does we have to mark them up
                                                for (int k = RedI + 1; k <= RedInterimValue.GetUpperBound(0); k++)
                                                {
                                                    if (ExitF == true)
                                                    {
                                                        break;
                                                    }
                                                    if (string.IsNullOrEmpty(RedInterimValue[k, 1]) == false)
                                                    {
                                                        if (Prefix.ToUpper() == RedInterimValue[k, 1].ToUpper())
                                                        {
                                                            // Later rows are compared with the group's first
                                                            // row, RedI - j, not with RedI or with the last row
                                                            // added.
                                                            if (Convert.ToInt32(RedInterimValue[RedI - j, 3]) < Convert.ToInt32(RedInterimValue[k, 3]))
                                                            {
                                                                LastClass = Convert.ToInt32(RedInterimValue[k, 3]);
                                                            }
                                                            else
                                                            {
                                                                LastClass = Convert.ToInt32(RedInterimValue[RedI - j, 3]);
                                                            }

                                                            // Per position, row k against the group's first row:
                                                            // a larger run in k, or a run in k where the first
                                                            // row has none, is a match and adds k below; no run
                                                            // in k sets DoNotMatch. Without a match, unless the
                                                            // formatting scan supplies one, equal runs before
                                                            // the last position move on and anything else adds k
                                                            // through the else branch.
                                                            for (int n = 1; n <= LastClass; n++)
                                                            {
                                                                bool DoNotMatch = false;
                                                                if (ExitF == true)
                                                                {
                                                                    break;
                                                                }
                                                                MatchFound = false;
                                                                if (string.IsNullOrEmpty(RedInterimValue[RedI - j, 3 + n]) || string.IsNullOrEmpty(RedInterimValue[k, 3 + n]))
                                                                {
                                                                    if (string.IsNullOrEmpty(RedInterimValue[k, 3 + n]) == false)
                                                                    {
                                                                        MatchFound = true;
                                                                    }
                                                                    else
                                                                    {
                                                                        DoNotMatch = true;
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    if (Convert.ToInt32(RedInterimValue[RedI - j, 3 + n]) < Convert.ToInt32(RedInterimValue[k, 3 + n]))
                                                                    {
                                                                        MatchFound = true;
                                                                    }
                                                                }
                                                                bool HasZeroMatch = false;
                                                                if (MatchFound == false)
                                                                {
                                                                    //A formatting mark since the last matched row ends the list
                                                                    for (int jj = RowLinks[LastAddedRow, 1]; jj <= RowLinks[k, 1]; jj++)
                                                                    {
                                                                        if (HasFormattingMarks[jj] == true)
                                                                        {
                                                                            if (RedInterimValue[k, 4] == "(")
                                                                            {
                                                                                MatchFound = true;
                                                                                HasZeroMatch = true;
                                                                                break;
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                if (MatchFound == true)
                                                                {
                                                                    if (HasZeroMatch == false)
                                                                    {
                                                                        IsParaInList[RowLinks[k, 1]] = true;
                                                                        ParaListRow[RowLinks[k, 1]] = k;
                                                                        ListRows[k, 1] = "Adj_" + Convert.ToString(k);
                                                                        ListRows[k, 9] = string.Copy(Prefix);
                                                                        ListRows[k, 10] = Convert.ToString(GroupCount);
                                                                        GroupNumbers[RowLinks[k, 1], 0] = GroupCount;
                                                                        // Row k has been added without moving LastAddedRow.
                                                                        // Each later row jj with the same prefix is compared
                                                                        // with the group's first row; if jj has a larger
                                                                        // run, or a run where the first row has none, it is
                                                                        // then compared with row k, and a larger run in jj
                                                                        // or no run in k sets ExitF. The ii and jj loops do
                                                                        // not stop on ExitF, but the n and k loops do.
                                                                        for (int jj = k + 1; jj <= RedInterimValue.GetUpperBound(0); jj++)
                                                                        {
                                                                            if (string.IsNullOrEmpty(RedInterimValue[jj, 1]) == false)
                                                                            {
                                                                                if (Prefix.ToUpper() == RedInterimValue[jj, 1].ToUpper())
                                                                                {
                                                                                    if (Convert.ToInt32(RedInterimValue[RedI - j, 3]) < Convert.ToInt32(RedInterimValue[jj, 3]))
                                                                                    {
                                                                                        LastClass = Convert.ToInt32(RedInterimValue[jj, 3]);
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        LastClass = Convert.ToInt32(RedInterimValue[RedI - j, 3]);
                                                                                    }
                                                                                    for (int ii = 1; ii <= LastClass; ii++)
                                                                                    {
                                                                                        MatchFound = false;
                                                                                        DoNotMatch = false;
                                                                                        if (string.IsNullOrEmpty(RedInterimValue[RedI - j, 3 + ii]) || string.IsNullOrEmpty(RedInterimValue[jj, 3 + ii]))
                                                                                        {
                                                                                            if (string.IsNullOrEmpty(RedInterimValue[RedI - j, 3 + ii]) == false)
                                                                                            {
                                                                                                DoNotMatch = true;
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                if (string.IsNullOrEmpty(RedInterimValue[jj, 3 + ii]) == false)
                                                                                                {
                                                                                                    MatchFound = true;
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            if (Convert.ToInt32(RedInterimValue[RedI - j, 3 + ii]) < Convert.ToInt32(RedInterimValue[jj, 3 + ii]))
                                                                                            {
                                                                                                MatchFound = true;
                                                                                            }
                                                                                        }
                                                                                        if (MatchFound == true)
                                                                                        {
                                                                                            //Compare the later row against the row that was just marked
                                                                                            int LastClass2 = 0;
                                                                                            if (Convert.ToInt32(RedInterimValue[k, 3]) < Convert.ToInt32(RedInterimValue[jj, 3]))
                                                                                            {
                                                                                                LastClass2 = Convert.ToInt32(RedInterimValue[jj, 3]);
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                LastClass2 = Convert.ToInt32(RedInterimValue[k, 3]);
                                                                                            }
                                                                                            for (int z = 1; z <= LastClass2; z++)
                                                                                            {
                                                                                                MatchFound = false;
                                                                                                DoNotMatch = false;
                                                                                                if (string.IsNullOrEmpty(RedInterimValue[k, 3 + z]) || string.IsNullOrEmpty(RedInterimValue[jj, 3 + z]))
                                                                                                {
                                                                                                    if (string.IsNullOrEmpty(RedInterimValue[k, 3 + z]) == false)
                                                                                                    {
                                                                                                        DoNotMatch = true;
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        MatchFound = true;
                                                                                                    }
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    if (Convert.ToInt32(RedInterimValue[k, 3 + z]) < Convert.ToInt32(RedInterimValue[jj, 3 + z]))
                                                                                                    {
                                                                                                        MatchFound = true;
                                                                                                    }
                                                                                                }
                                                                                                if (MatchFound == true)
                                                                                                {
                                                                                                    ExitF = true;
                                                                                                    break;
                                                                                                }
                                                                                                if (DoNotMatch == true)
                                                                                                {
                                                                                                    break;
                                                                                                }
                                                                                                if ((Convert.ToInt32(RedInterimValue[k, 3 + z]) == Convert.ToInt32(RedInterimValue[jj, 3 + z]) && (z == LastClass) == false) == false)
                                                                                                {
                                                                                                    break;
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            if (DoNotMatch == true)
                                                                                            {
                                                                                                break;
                                                                                            }
                                                                                            if ((Convert.ToInt32(RedInterimValue[RedI - j, 3 + ii]) == Convert.ToInt32(RedInterimValue[jj, 3 + ii]) && (ii == LastClass) == false) == false)
                                                                                            {
                                                                                                break;
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        // A match supplied only by the formatting scan
                                                                        // leaves row k out of the group and stops the
                                                                        // forward walk.
                                                                        ExitF = true;
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // The runs differ or the last position was reached,
                                                                    // so row k is added to the group anyway and becomes
                                                                    // the new LastAddedRow.
                                                                    if (DoNotMatch == true || (Convert.ToInt32(RedInterimValue[RedI - j, 3 + n]) == Convert.ToInt32(RedInterimValue[k, 3 + n]) && (n == LastClass) == false) == false)
                                                                    {
                                                                        LastAddedRow = k;
                                                                        IsParaInList[RowLinks[k, 1]] = true;
                                                                        ParaListRow[RowLinks[k, 1]] = k;
                                                                        ListRows[k, 1] = "Adj_" + Convert.ToString(k);
                                                                        ListRows[k, 9] = string.Copy(Prefix);
                                                                        ListRows[k, 10] = Convert.ToString(GroupCount);
                                                                        GroupNumbers[RowLinks[k, 1], 0] = GroupCount;
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                // Leaves the position loop once a group has been
                                                // opened; PrefixFound then ends the backward walk as
                                                // well.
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
            //Keep the paragraph text of every row that was matched into a list
            for (int RedI = 1; RedI <= LastPara; RedI++)
            {
                // Paragraphs placed in a list get their original ParaText, not the cleaned text;
                // all others keep a null text and a group number of 0.
                if (IsParaInList[RedI] == true)
                {
                    GroupTexts[RedI, 0] = string.Copy(ParaText[RedI]);
                }
                else
                {
                    GroupNumbers[RedI,0] = 0;
                }
            }

            
            // The new arrays replace the caller's arrays, so any data the caller passed in through
            // ResultText and ResultCounts is discarded.
            ResultText = GroupTexts;
            ResultCounts = GroupNumbers;

            return string.Empty;
        }
    }
}
