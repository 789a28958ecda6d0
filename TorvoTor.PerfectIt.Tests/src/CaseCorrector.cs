/*
 * Works out which case style each heading level, or each group of headings, mostly uses, and
 * records which headings disagree with it and whether rewriting them would alter their text.
 * CorrectHeadingCase makes several passes over parallel per-row arrays. It classifies each heading
 * through GatherMethods.SimpleHeadingCaseInfo, tallies the classes per level code or per group
 * slot, and picks the most frequent of classes 2, 6 and 7. It then marks mismatching headings and
 * calls CorrectWord only to test whether their text would change. CorrectWord applies title,
 * sentence or every-word capitalisation using word lists read through ResourceLoader, with
 * ApplyWordCase setting each word's first letter; a NetSpell WordDictionary loaded beside the
 * executing assembly is passed to the name tests.
 */
using System;

using System.Text; using System.Collections.Generic; using System.Linq; using System.IO;
using NetSpell.SpellChecker.Dictionary; 
using System.Reflection; 
using TorvoTor.PerfectIt.Tests;

/// <summary>
/// Keeps only the progress subscribers and the evaluation characters between calls;
/// CorrectHeadingCase builds its working tables afresh on each call, though in group mode it also
/// rewrites several columns of the caller's nHeadingExceptions array.
/// </summary>
internal sealed class CaseCorrector
{
    /// <summary>
    /// CorrectHeadingCase calls this before each long pass with a first argument of 0 plus a range
    /// and a further value, then with 1 alone once per row or group in that pass; every parameter
    /// defaults to 0, so the short form is legal.
    /// </summary>
    public delegate void ProgressCallback(int nSwitch = 0, int iLowValue = 0, int iHighValue = 0, int iPercentComplete = 0);

    /// <summary>
    /// Multicast list of progress subscribers; it is replaced as a whole by the add and remove
    /// loops below and is read without a lock by CorrectHeadingCase, which checks it for null
    /// before every call.
    /// </summary>
    private ProgressCallback reportProgress;
    
    /// <summary>
    /// Adds a subscriber without a lock: it combines the new handler with the delegate it last read
    /// and stores the result with Interlocked.CompareExchange only if the field still holds that
    /// same delegate; if another thread changed the field in between, the loop retries with the
    /// newer value, so no concurrent add or remove is lost.
    /// </summary>
    public void AddProgressHandler(ProgressCallback value)
    {
        ProgressCallback prior;
        ProgressCallback current = this.reportProgress;

        do
        {
            prior = current;
            ProgressCallback combined = (ProgressCallback)System.Delegate.Combine(prior, value);
            current = System.Threading.Interlocked.CompareExchange(ref this.reportProgress, combined, prior);
        } while ((object)current != (object)prior);
    }
    
    /// <summary>
    /// Same compare-and-swap retry as AddProgressHandler, using Delegate.Remove; removing a handler
    /// that is not subscribed leaves the list as it was, and removing the last one sets the field
    /// back to null, which the null checks in CorrectHeadingCase then see.
    /// </summary>
    public void RemoveProgressHandler(ProgressCallback value)
    {
        ProgressCallback prior;
        ProgressCallback current = this.reportProgress;

        do
        {
            prior = current;
            ProgressCallback reduced = (ProgressCallback)System.Delegate.Remove(prior, value);
            current = System.Threading.Interlocked.CompareExchange(ref this.reportProgress, reduced, prior);
        } while ((object)current != (object)prior);
    }
    
    
    /// <summary>
    /// Set once by the constructor and passed to TextAdjuster.IsItAName by the sentence-case mode
    /// of CorrectWord.
    /// </summary>
    string strEvaluationCharacters = string.Empty; // A string to use for character evaluation. 
 
   
    // Constructor for this class.
    public CaseCorrector(string sEvaluationCharacters)  
    {
        strEvaluationCharacters = sEvaluationCharacters;
    }
    
    
    // This method works out the prevailing case of each heading level (or of each group of headings) and records 
    // which headings have to change to match it.
    public string CorrectHeadingCase(ref string[,] sHeadingCaseCommands, ref int[,] nInfoArray, int[] nRowHead, int nLowestCode, string[] strOriginalHeading, string strAcronyms, string strPhrasesInCaps, string[] strHeadingStyleInfo, int[,] nHeadingExceptions, bool[] bIgnoreHeading)
    {
        // The message is never assigned again, so the method returns an empty string; its real
        // output is the two ref arrays, which are replaced by new arrays at the end. nRowHead
        // holds one code per row, and strOriginalHeading, strHeadingStyleInfo, bIgnoreHeading and
        // the rows of nHeadingExceptions are indexed by the same row number.
        string strReturnMessage = "";
        // The per-row passes stop at Length - 2, so the final element of nRowHead is never
        // classified or recorded, though it still counts towards nMaxRow and nMaxCode. Example: 12
        // codes give nLastIndex 10, and per-row work arrays have 11 entries.
        int nLastIndex = nRowHead.Length - 2;

        // Any threshold other than the default means that the headings are evaluated in groups.
        bool bUseGroups = false;
        // Group mode reads each row's group from column 1 of nHeadingExceptions and keeps tallies
        // per group slot rather than per code; only the value 100 keeps the per-level tallies.
        if (nLowestCode != 100)
            bUseGroups = true;

        // Run through the array of actual rows and get the max row.
        int nMaxRow = 0; 
        // nMaxRow sizes the per-code tallies and caps which rows take part in every later pass; if
        // no code lies between 100 and 999 it stays 0, and no row with a positive code qualifies.
        for (int nActualRowLoop = 0; nActualRowLoop <= nRowHead.GetUpperBound(0); nActualRowLoop++)
        {
            // Only codes from 100 to 999 can raise nMaxRow. Rows whose code is below nLowestCode
            // or above nMaxRow get no case information and stay 0 in nSimpleHeadtmp.
            if ((nRowHead[nActualRowLoop] >= 100 ) && (nRowHead[nActualRowLoop] <= 999))
            {
              if (nRowHead[nActualRowLoop] > nMaxRow)
                  nMaxRow = nRowHead[nActualRowLoop];
            }
        }

        // The two keys that the group slot passes follow: pass 1 walks column 4 and looks ahead at
        // column 5, pass 2 walks column 5 and looks ahead at column 4.
        int nFirstKeyColumn = 4;
        int nSecondKeyColumn = 5;
        // Per-row ignore flags set from the code cut-off, the style substrings and, in group mode,
        // heading number 1; they decide which rows are recorded and which can confirm a change,
        // but never affect the tallies.
        bool[] bIgnoreHeadingLocal = new bool[nLastIndex + 1];

        // Run through the test values and get the max value. 
        int nMaxCode = 0;
        for (int nRowLoop = 0; nRowLoop <= nRowHead.GetUpperBound(0); nRowLoop++)
        {
            if (nRowHead[nRowLoop] > nMaxCode)
                nMaxCode = nRowHead[nRowLoop];  
        }  
        
        // nIsSimpleCase is indexed by code, so it must cover the largest code seen in nRowHead.
        int nActualNumberRows = 0; 
        if (nMaxRow > nMaxCode)
        {
            nActualNumberRows = nMaxRow;
        }
        else
        {
            nActualNumberRows = nMaxCode;
        }

        // Set up an array to determine if a row is being processed.
        int[] nIsSimpleCase = new int[nActualNumberRows + 1];
        // Codes are used directly as indexes here and in the later tables, so every code in
        // nRowHead must be non-negative.
        bool[] bCodeUsed = new bool[nMaxCode + 1];
        for (int ni = 0; ni <= nRowHead.GetUpperBound(0); ni++)
        {
            bCodeUsed[nRowHead[ni]] = true; 
        }
        
        // Starting at 110, look for a run of 20 values that aren't there.  Anything from that value on is ignored.
        int n1stNotFoundValue = nMaxCode + 1; 
        int nMissingRun = 0; 
        
        // Example: codes 110 to 115 present and nothing from 116 up to at least 135; the run
        // reaches 20 at 135, so n1stNotFoundValue becomes 135 and every row with code 135 or more
        // is ignored. With nMaxCode of 110 or less, or no such run, the cut-off stays nMaxCode + 1
        // and nothing is ignored this way.
        if (nMaxCode > 110)
        {
            for (int na = 110; na <= nMaxCode; na++)
            {
               if (bCodeUsed[na] == true)
                {
                    if (nMissingRun >= 20)
                    {
                        n1stNotFoundValue = na;
                        break;   
                    }
                    else
                    {
                        nMissingRun = 0; 
                    }
                }
                else
                {
                    nMissingRun = nMissingRun + 1;
                    if (nMissingRun >= 20)
                    {
                        n1stNotFoundValue = na;
                        break;
                    }
                }
            }
        }
        
        for (int nMainRow = 0; nMainRow <= nLastIndex; nMainRow++)
        {
            if (nRowHead[nMainRow] >= n1stNotFoundValue)
            {
                bIgnoreHeadingLocal[nMainRow] = true; 
            }
        }
        
        int[] nSimpleHeadtmp = new int[nLastIndex + 1];
        bool[] bIgnoreWord = new bool[nLastIndex + 1];
        // Two style substrings read through ResourceLoader; a row whose uppercased style name
        // contains either one is flagged in bIgnoreHeadingLocal, both in the classification test
        // and again in the group test.
        string strArtificialStyle1 = ResourceLoader.ResolveString(1376172127);
        string strArtificialStyle2 = ResourceLoader.ResolveString(1376172468);
        int nGroup = 0;
        WordDictionary fastSimpleDictionary = new WordDictionary(); 
        string strDictionaryPath = "";

        // Initialize the dictionary that is used to recognise names. 
        fastSimpleDictionary = new NetSpell.SpellChecker.Dictionary.WordDictionary();

        // Get the path to the dictionary file.
        strDictionaryPath = Path.GetDirectoryName(Uri.UnescapeDataString(new UriBuilder(Assembly.GetExecutingAssembly().CodeBase).Path)) + ResourceLoader.ResolveString(1376139287);
        // The dictionary file is found under the directory of the executing assembly's CodeBase,
        // with the URI path unescaped, plus two path parts read through ResourceLoader;
        // CorrectWord builds the same path when it is given no dictionary.
        strDictionaryPath = strDictionaryPath + ResourceLoader.ResolveString(1376134096);

        fastSimpleDictionary.DictionaryFile = strDictionaryPath;
        // The loaded dictionary is shared by every SimpleHeadingCaseInfo and CorrectWord call made
        // during this run.
        fastSimpleDictionary.Initialize();    


        if (reportProgress != null)
        {
            reportProgress(0, nLastIndex, 20, 0);
        }
        // First pass, starting at row 1, so row 0 is never classified: each qualifying heading
        // gets a case class, and in group mode the highest group number is found.
        for (int nContinue = 1; nContinue <= nLastIndex; nContinue++)  
        {
            if (reportProgress != null)
            {
                reportProgress(1);
            }
            if ((nRowHead[nContinue] >= nLowestCode) && (nRowHead[nContinue] <= nMaxRow))
            {
                int nHeadingNumber = 0; 
                GatherMethods gm = new GatherMethods(); 
                string strTestString = strOriginalHeading[nContinue];
                bool bIgnoreHeadingLocal2 = false;
                if (!string.IsNullOrEmpty(strTestString))
                {
                    // SimpleHeadingCaseInfo returns the row's case class and may set
                    // nHeadingNumber. This method treats classes 2, 6 and 7 as firm styles, takes
                    // classes 9 and 10 into account only when the prevailing class is a particular
                    // one, and never changes any other class, 1 and 5 included. Empty headings
                    // keep class 0.
                    nSimpleHeadtmp[nContinue] = gm.SimpleHeadingCaseInfo(nRowHead, nContinue, strTestString, ref nHeadingNumber, ref bIgnoreWord, strPhrasesInCaps, ref bIgnoreHeadingLocal2, fastSimpleDictionary, strEvaluationCharacters);
                    if (!string.IsNullOrEmpty(strHeadingStyleInfo[nContinue]))
                    {
                        string strCheckIfArti = strHeadingStyleInfo[nContinue].ToUpper(); 
                        if (strCheckIfArti.IndexOf(strArtificialStyle1) > -1)
                            bIgnoreHeadingLocal[nContinue] = true; 
                        else if (strCheckIfArti.IndexOf(strArtificialStyle2) > -1) 
                            bIgnoreHeadingLocal[nContinue] = true; 
                    } 
                    // In group mode a row for which SimpleHeadingCaseInfo reports heading number 1
                    // is ignored. In both modes the code is marked in nIsSimpleCase, which the
                    // third and fourth passes require before looking at a row.
                    if (bUseGroups == true)
                    {
                        nIsSimpleCase[nRowHead[nContinue]] = 1;
                        if (nHeadingNumber == 1)
                            bIgnoreHeadingLocal[nContinue] = true;
                    }
                    else
                        nIsSimpleCase[nRowHead[nContinue]] = 1;
                }
            }
            // Group discovery looks at every row from 1 to nLastIndex whatever its code. A row
            // counts when column 1 is positive and bIgnoreHeading is false, except rows that have
            // heading text but no style info. nGroup ends as the highest group number seen, not a
            // count of distinct groups.
            if (bUseGroups == true)
            {
                if ((nHeadingExceptions[nContinue, 1] > 0) && (bIgnoreHeading[nContinue] == false))
                {
                    if (!(string.IsNullOrEmpty(strHeadingStyleInfo[nContinue]) && !string.IsNullOrEmpty(strOriginalHeading[nContinue])))
                    {
                        if (!string.IsNullOrEmpty(strHeadingStyleInfo[nContinue]))
                        {
                            string strCheckIfArti = strHeadingStyleInfo[nContinue].ToUpper(); 
                            if (strCheckIfArti.IndexOf(strArtificialStyle1) > -1)
                                bIgnoreHeadingLocal[nContinue] = true; 
                            else if (strCheckIfArti.IndexOf(strArtificialStyle2) > -1) 
                                bIgnoreHeadingLocal[nContinue] = true; 
                        }
                        if (nHeadingExceptions[nContinue, 1] > nGroup)
                            nGroup = nHeadingExceptions[nContinue, 1];
                    }
                }
            }
        }  // for loop end for the first pass.

        // Each group has ten slots, five codes (36 to 40) times two passes, so group tallies need
        // nGroupCount * 10 rows; in level mode the tallies are indexed directly by code up to
        // nMaxRow.
        int nGroupCount = nGroup;
        nActualNumberRows = 0;
        if (bUseGroups == false)
            nActualNumberRows = nMaxRow;
        else
            nActualNumberRows = nGroupCount * 10;

        // nCaseCounts holds a count per case class 0 to 10; nGroupBounds holds a group's first and
        // last row in columns 1 and 2; nGroupRanges holds a slot's start and end rows in columns 3
        // and 4; nPreferredCase holds the most and second most used class in columns 1 and 2.
        int[,] nCaseCounts = new int[nActualNumberRows + 1, 11];
        int[,] nGroupBounds = new int[nActualNumberRows + 1, 3];
        int[,] nGroupRanges = new int[nActualNumberRows + 1, 5];
        int[,] nPreferredCase = new int[nActualNumberRows + 1, 3];

        // If any row has code 16, the row offsets below shift by one: a group's end is looked for
        // two rows back instead of one, and slot starts are set one row later.
        bool bHasCode16 = false;
        for (int nRow = 0; nRow < nRowHead.Length; nRow++)
        {
            if (nRowHead[nRow] == 16)
            {
                bHasCode16 = true;
                break;
            }
        }

        if (bUseGroups == true)
        {
            // Find the first and last rows of each group.
            nGroupBounds = new int[nGroupCount + 2, 3];
            nGroup = 0;
            // Starts at row 2 so that nRow - 2 stays in range. A group starts at the first row
            // whose group number exceeds the running count, which only ever rises by one; it ends
            // at the next row with group 0, as the row before it (two before with code 16) if that
            // row is grouped. Example: rows 5 to 8 in group 1 and row 9 ungrouped give bounds 5
            // and 8 without code 16.
            for (int nRow = 2; nRow <= nLastIndex; nRow++)
            {
                if (nHeadingExceptions[nRow, 1] > nGroup)
                {
                    if (!(string.IsNullOrEmpty(strHeadingStyleInfo[nRow]) && !string.IsNullOrEmpty(strOriginalHeading[nRow])))
                    {
                        nGroup = nGroup + 1;
                        nGroupBounds[nGroup, 1] = nRow;
                    }
                }
                else if (nHeadingExceptions[nRow, 1] == 0)
                {
                    if (bHasCode16 == true)
                    {
                        if (nHeadingExceptions[nRow - 2, 1] > 0)
                            nGroupBounds[nGroup, 2] = nRow - 2;
                    }
                    else
                    {
                        if (nHeadingExceptions[nRow - 1, 1] > 0)
                            nGroupBounds[nGroup, 2] = nRow - 1;
                    }
                }
            }
            // Column 1 of the caller's nHeadingExceptions is cleared here and from now on holds
            // each row's slot number instead of its group number; the caller sees the slot numbers
            // after the call.
            for (int nRow = 0; nRow <= nLastIndex; nRow++)
            {
                nHeadingExceptions[nRow, 1] = 0;
            }

            nGroup = 0;
            if (reportProgress != null)
            {
                reportProgress(0, nGroupCount, 10, 0);
            }
            // Second pass in group mode: for each group, each code from 36 to 40 and each of two
            // passes, the group's rows are walked in order, matching rows are assigned to a slot
            // in column 1, and their case classes are tallied. nMatched counts the key values
            // followed so far, and a key that cannot be followed ends that code's scan.
            for (int nGroupLoop = 1; nGroupLoop <= nGroupCount; nGroupLoop++)
            {
                if (reportProgress != null)
                {
                    reportProgress(1);
                }
                for (int nPass = 1; nPass <= 2; nPass++)
                {
                    int nOffset = 0;
                    if (nPass == 2)
                        nOffset = 5;
                    for (int nCode = 36; nCode <= 40; nCode++)
                    {
                        // Slot numbers are unique per group, code and pass. Example: group 2, code
                        // 38, pass 2 gives 10 + 3 + 5 = 18; group 1 uses slots 1 to 10.
                        int nSlot = (nGroupLoop - 1) * 10 + nCode - 35 + nOffset;
                        int nMatched = 0;
                        // A group whose end was never recorded keeps 0 in column 2, so this loop
                        // does nothing for it.
                        for (int nRow = nGroupBounds[nGroupLoop, 1]; nRow <= nGroupBounds[nGroupLoop, 2]; nRow++)
                        {
                            if (nRowHead[nRow] != nCode)
                                continue;

                            // Pass 1 follows column 4. A row whose key equals nMatched joins the
                            // slot and becomes its end; it also sets the start of the paired
                            // pass-2 slot (nSlot + 5) to this row, or to the next row when code 16
                            // is present.
                            if (nPass == 1)
                            {
                                if (nHeadingExceptions[nRow, nFirstKeyColumn] == nMatched)
                                {
                                    nGroupRanges[nSlot, 4] = nRow;
                                    if (bHasCode16 == true)
                                        nGroupRanges[nSlot + 5, 3] = nRow + 1;
                                    else
                                        nGroupRanges[nSlot + 5, 3] = nRow;
                                    nHeadingExceptions[nRow, 1] = nSlot;
                                    nCaseCounts[nSlot, nSimpleHeadtmp[nRow]]++;
                                }
                                else if (nHeadingExceptions[nRow, nFirstKeyColumn] == nMatched + 1)
                                {
                                    // Key one higher: with at least six rows left in the group,
                                    // the next six rows are searched for the first whose column 5
                                    // exceeds this row's. If that row has the same code, this row
                                    // joins the slot and nMatched advances; otherwise the slot
                                    // ends at the previous row and this code's scan stops. Nearer
                                    // the group's end the row joins without the look-ahead.
                                    if (nRow + 6 <= nGroupBounds[nGroupLoop, 2])
                                    {
                                        for (int nLook = 1; nLook <= 6; nLook++)
                                        {
                                            if (nHeadingExceptions[nRow + nLook, nSecondKeyColumn] > nHeadingExceptions[nRow, nSecondKeyColumn])
                                            {
                                                if (nRowHead[nRow + nLook] == nRowHead[nRow])
                                                {
                                                    nMatched = nMatched + 1;
                                                    nCaseCounts[nSlot, nSimpleHeadtmp[nRow]]++;
                                                    nHeadingExceptions[nRow, 1] = nSlot;
                                                    // Only the first row that joins through the
                                                    // look-ahead sets the slot's start.
                                                    if (nGroupRanges[nSlot, 3] == 0)
                                                        nGroupRanges[nSlot, 3] = nRow;
                                                    if (bHasCode16 == true)
                                                        nGroupRanges[nSlot + 5, 3] = nRow + 1;
                                                    else
                                                        nGroupRanges[nSlot + 5, 3] = nRow;
                                                }
                                                else
                                                {
                                                    nGroupRanges[nSlot, 4] = nRow - 1;
                                                }
                                                break;
                                            }
                                        }
                                        if (nGroupRanges[nSlot, 4] == nRow - 1)
                                            break;
                                    }
                                    else
                                    {
                                        nCaseCounts[nSlot, nSimpleHeadtmp[nRow]]++;
                                        nHeadingExceptions[nRow, 1] = nSlot;
                                        nMatched = nMatched + 1;
                                        if (bHasCode16 == true)
                                            nGroupRanges[nSlot + 5, 3] = nRow + 1;
                                        else
                                            nGroupRanges[nSlot + 5, 3] = nRow;
                                    }
                                }
                                else
                                {
                                    // Any other key value ends this code's scan for the pass.
                                    break;
                                }
                            }
                            else
                            {
                                // Pass 2 mirrors pass 1 with the keys swapped: a row whose column
                                // 5 equals nMatched joins the slot and becomes its end.
                                if (nHeadingExceptions[nRow, nSecondKeyColumn] == nMatched)
                                {
                                    nGroupRanges[nSlot, 4] = nRow;
                                    nHeadingExceptions[nRow, 1] = nSlot;
                                    nCaseCounts[nSlot, nSimpleHeadtmp[nRow]]++;
                                }
                                else if (nHeadingExceptions[nRow, nSecondKeyColumn] == nMatched + 1)
                                {
                                    // Key one higher and past the slot's start: later rows are
                                    // searched for one with a larger column 4 and the same column
                                    // 5. A same-code row lets this row join and advances nMatched,
                                    // and the first such join sets the slot's start; a different
                                    // code, when the shared column 5 value exceeds 1, ends the
                                    // slot at the previous row.
                                    if (nRow > nGroupRanges[nSlot, 3])
                                    {
                                        for (int nLook = nRow; nLook <= nGroupBounds[nGroupLoop, 2]; nLook++)
                                        {
                                            if ((nHeadingExceptions[nLook, nFirstKeyColumn] > nHeadingExceptions[nRow, nFirstKeyColumn]) && (nHeadingExceptions[nLook, nSecondKeyColumn] == nHeadingExceptions[nRow, nSecondKeyColumn]))
                                            {
                                                if (nRowHead[nLook] == nRowHead[nRow])
                                                {
                                                    nCaseCounts[nSlot, nSimpleHeadtmp[nRow]]++;
                                                    nHeadingExceptions[nRow, 1] = nSlot;
                                                    if (nMatched == 0)
                                                    {
                                                        if (nRow > nGroupRanges[nSlot, 3])
                                                            nGroupRanges[nSlot, 3] = nRow;
                                                    }
                                                    nMatched = nMatched + 1;
                                                    break;
                                                }
                                                if (nHeadingExceptions[nRow, nSecondKeyColumn] > 1)
                                                {
                                                    nGroupRanges[nSlot, 4] = nRow - 1;
                                                    break;
                                                }
                                            }
                                        }
                                        if (nGroupRanges[nSlot, 4] == nRow - 1)
                                            break;
                                    }
                                }
                                else
                                {
                                    // Any other key: once something has matched, or column 4
                                    // exceeds 1, the slot closes at the previous row, or its start
                                    // is reset to 0 if the previous row is not past the start, and
                                    // the scan stops. Before that, the slot's start simply moves
                                    // on to this row (one row later with code 16).
                                    if ((nMatched > 0) || (nHeadingExceptions[nRow, nFirstKeyColumn] > 1))
                                    {
                                        if (nRow - 1 > nGroupRanges[nSlot, 3])
                                            nGroupRanges[nSlot, 4] = nRow - 1;
                                        else
                                            nGroupRanges[nSlot, 3] = 0;
                                        break;
                                    }
                                    if (nRow + 1 > nGroupRanges[nSlot, 3])
                                    {
                                        if (bHasCode16 == true)
                                            nGroupRanges[nSlot, 3] = nRow + 1;
                                        else
                                            nGroupRanges[nSlot, 3] = nRow;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // Level mode needs no slots: each classified row adds one to the tally of its own code and
        // class, and rows outside nLowestCode to nMaxRow add nothing.
        if (bUseGroups == false)
        {
            for (int nRow = 0; nRow <= nLastIndex; nRow++)
            {
                if ((nRowHead[nRow] >= nLowestCode) && (nRowHead[nRow] <= nMaxRow))
                    nCaseCounts[nRowHead[nRow], nSimpleHeadtmp[nRow]]++;
            }
        }

        // Work out the most used and the second most used case for each heading level or group.
        if (bUseGroups == false)
        {
            for (int nCode = 1; nCode <= nCaseCounts.GetUpperBound(0); nCode++)
            {
                if (nCode >= nLowestCode)
                {
                    int nBestCount = 0;
                    int nBestCase = 0;
                    int nSecondCase = 0;
                    // Only classes 2, 6 and 7 compete, in that order. A count equal to or above
                    // the best so far takes over and pushes the old best into second place, so
                    // ties go to the later class. Example: counts 3, 5 and 1 for classes 2, 6 and
                    // 7 give best 6 and second 2, as the count of 1 is below nSecondCase, which
                    // then holds 2. A code with none of these classes keeps 0 in both columns.
                    for (int nCaseLoop = 1; nCaseLoop <= 9; nCaseLoop++)
                    {
                        if ((nCaseLoop == 2) || (nCaseLoop == 6) || (nCaseLoop == 7))
                        {
                            int nCount = nCaseCounts[nCode, nCaseLoop];
                            if (nCount > 0)
                            {
                                if (nCount >= nBestCount)
                                {
                                    nBestCount = nCount;
                                    nSecondCase = nBestCase;
                                    nBestCase = nCaseLoop;
                                }
                                else if (nCount >= nSecondCase)
                                {
                                    nSecondCase = nCaseLoop;
                                }
                            }
                        }
                    }
                    nPreferredCase[nCode, 1] = nBestCase;
                    nPreferredCase[nCode, 2] = nSecondCase;
                }
            }
        }
        else
        {
            if (nGroupCount > 0)
            {
                // The same selection runs over every slot from 1 to nGroupCount * 10, with no
                // threshold on the slot number.
                for (int nCode = 1; nCode <= nCaseCounts.GetUpperBound(0); nCode++)
                {
                    int nBestCount = 0;
                    int nBestCase = 0;
                    int nSecondCase = 0;
                    for (int nCaseLoop = 1; nCaseLoop <= 9; nCaseLoop++)
                    {
                        if ((nCaseLoop == 2) || (nCaseLoop == 6) || (nCaseLoop == 7))
                        {
                            int nCount = nCaseCounts[nCode, nCaseLoop];
                            if (nCount > 0)
                            {
                                if (nCount >= nBestCount)
                                {
                                    nBestCount = nCount;
                                    nSecondCase = nBestCase;
                                    nBestCase = nCaseLoop;
                                }
                                else if (nCount >= nSecondCase)
                                {
                                    nSecondCase = nCaseLoop;
                                }
                            }
                        }
                    }
                    nPreferredCase[nCode, 1] = nBestCase;
                    nPreferredCase[nCode, 2] = nSecondCase;
                }
            }
            // Each slotted row copies its slot's best and second class into columns 2 and 3 and
            // the slot's start and end rows into columns 6 and 7, so the later passes can read
            // them per row.
            for (int nRow = 1; nRow <= nHeadingExceptions.GetUpperBound(0); nRow++)
            {
                if (nHeadingExceptions[nRow, 1] > 0)
                {
                    nHeadingExceptions[nRow, 2] = nPreferredCase[nHeadingExceptions[nRow, 1], 1];
                    nHeadingExceptions[nRow, 3] = nPreferredCase[nHeadingExceptions[nRow, 1], 2];
                    nHeadingExceptions[nRow, 6] = nGroupRanges[nHeadingExceptions[nRow, 1], 3];
                    nHeadingExceptions[nRow, 7] = nGroupRanges[nHeadingExceptions[nRow, 1], 4];
                }
            }
        }

        // bRowChanges is indexed by code and bGroupChanges by slot number; a flag means that at
        // least one heading in that level or slot should change.
        bool[] bRowChanges = new bool[nMaxRow + 1];
        bool[] bGroupChanges = new bool[nLastIndex + 1];
        nActualNumberRows = 0;
        // From here nActualNumberRows sizes nKeyChoice, whose keys are codes in level mode and
        // slot numbers in group mode.
        if (nLastIndex > nMaxRow)
            nActualNumberRows = nLastIndex;
        else
            nActualNumberRows = nMaxRow;

        // Find out which heading levels or groups contain a heading that differs from the prevailing case.
        if (reportProgress != null)
        {
            reportProgress(0, nLastIndex, 15, 0);
        }
        for (int nRow = 1; nRow <= nLastIndex; nRow++)
        {
            int nHead = nRowHead[nRow];
            if (reportProgress != null)
            {
                reportProgress(1);
            }
            // Third pass: for each qualifying row, decide whether its class disagrees with the
            // prevailing one. Class 5 is never checked, class 9 only when the best class is 6,
            // class 10 only when it is 2, and every other class always.
            if ((nHead >= nLowestCode) && (nIsSimpleCase[nHead] > 0) && (nHead <= nMaxRow))
            {
                int nChoice = nSimpleHeadtmp[nRow];
                bool bCheck = false;
                if (nChoice != 5)
                {
                    if (nChoice == 9)
                    {
                        if (bUseGroups == false)
                        {
                            if (nPreferredCase[nHead, 1] == 6)
                                bCheck = true;
                        }
                        else
                        {
                            if (nHeadingExceptions[nRow, 2] == 6)
                                bCheck = true;
                        }
                    }
                    else if (nChoice == 10)
                    {
                        if (bUseGroups == false)
                        {
                            if (nPreferredCase[nHead, 1] == 2)
                                bCheck = true;
                        }
                        else
                        {
                            if (nHeadingExceptions[nRow, 2] == 2)
                                bCheck = true;
                        }
                    }
                    else
                    {
                        bCheck = true;
                    }
                }
                if (bCheck == true)
                {
                    int nFirstCase = 0;
                    int nSecondChoice = 0;
                    if (bUseGroups == false)
                    {
                        nFirstCase = nPreferredCase[nHead, 1];
                        nSecondChoice = nPreferredCase[nHead, 2];
                    }
                    else
                    {
                        nFirstCase = nHeadingExceptions[nRow, 2];
                        nSecondChoice = nHeadingExceptions[nRow, 3];
                    }
                    // The target is the best class, falling back to the second best when the best
                    // is 5, 9 or 10.
                    int nTargetCase = nFirstCase;
                    if ((nFirstCase == 5) || (nFirstCase == 9) || (nFirstCase == 10))
                        nTargetCase = nSecondChoice;

                    bool bChange = false;
                    // Mismatches: 2, 6 and 7 each differ from the other two; 9 differs only from
                    // target 6 and 10 only from target 2; any other class never mismatches.
                    // Example: class 7 against target 6 is a change, class 9 against target 7 is
                    // not.
                    switch (nChoice)
                    {
                        case 2:
                            if ((nTargetCase == 6) || (nTargetCase == 7))
                                bChange = true;
                            break;
                        case 6:
                            if ((nTargetCase == 7) || (nTargetCase == 2))
                                bChange = true;
                            break;
                        case 7:
                            if ((nTargetCase == 6) || (nTargetCase == 2))
                                bChange = true;
                            break;
                        case 9:
                            if (nTargetCase == 6)
                                bChange = true;
                            break;
                        case 10:
                            if (nTargetCase == 2)
                                bChange = true;
                            break;
                    }

                    // In group mode a mismatch only counts if some row in the slot's start-to-end
                    // range has the same code, already has the target class and is not ignored,
                    // and a row with code 40 is never confirmed. The scan stops early at the first
                    // row of the next slot. A confirmed change flags both the code and the slot.
                    if (bUseGroups == true)
                    {
                        if (bChange == true)
                        {
                            nGroup = nHeadingExceptions[nRow, 1];
                            bChange = false;
                            for (int nScan = nHeadingExceptions[nRow, 6]; nScan <= nHeadingExceptions[nRow, 7]; nScan++)
                            {
                                if (nHeadingExceptions[nScan, 1] == nGroup)
                                {
                                    if ((nHead == nRowHead[nScan]) && (nHead != 40) && (nSimpleHeadtmp[nScan] == nTargetCase) && (bIgnoreHeadingLocal[nScan] == false))
                                    {
                                        bChange = true;
                                        break;
                                    }
                                }
                                else if (nHeadingExceptions[nScan, 1] == nGroup + 1)
                                {
                                    break;
                                }
                            }
                        }
                        if (bChange == true)
                        {
                            bRowChanges[nHead] = true;
                            bGroupChanges[nGroup] = true;
                        }
                    }
                    else
                    {
                        if (bChange == true)
                            bRowChanges[nHead] = true;
                    }
                }
            }
        }

        // Record the changes for each heading.
        int[,] nResultInfo = new int[nLastIndex + 1, 5];
        string[,] strResultCommands = new string[nLastIndex + 1, 3];
        if (reportProgress != null)
        {
            reportProgress(0, nLastIndex, 15, 0);
        }
        for (int nRow = 1; nRow <= nLastIndex; nRow++)
        {
            if (reportProgress != null)
            {
                reportProgress(1);
            }
            int nHead = nRowHead[nRow];
            // Fourth pass: only rows of flagged codes that are not ignored are recorded, and in
            // group mode only when their own slot was flagged too, so a code flagged by one group
            // does not pull in rows of another group.
            if ((nHead >= nLowestCode) && (nIsSimpleCase[nHead] > 0) && (nHead <= nMaxRow) && (bIgnoreHeadingLocal[nRow] == false) && (bRowChanges[nHead] == true))
            {
                bool bProceed = true;
                if (bUseGroups == true)
                {
                    bProceed = false;
                    nGroup = nHeadingExceptions[nRow, 1];
                    if (bGroupChanges[nGroup] == true)
                        bProceed = true;
                }
                if (bProceed == true)
                {
                    // The check here is wider than in the third pass: class 9 goes ahead when the
                    // best is 6 or 2, class 10 when it is 2, 6 or 7, and any other class except 1
                    // and 5 always.
                    int nChoice = nSimpleHeadtmp[nRow];
                    bool bCheck = false;
                    if (nChoice == 9)
                    {
                        if (bUseGroups == false)
                        {
                            if ((nPreferredCase[nHead, 1] == 6) || (nPreferredCase[nHead, 1] == 2))
                                bCheck = true;
                        }
                        else
                        {
                            if ((nHeadingExceptions[nRow, 2] == 6) || (nHeadingExceptions[nRow, 2] == 2))
                                bCheck = true;
                        }
                    }
                    else if (nChoice == 10)
                    {
                        if (bUseGroups == false)
                        {
                            if ((nPreferredCase[nHead, 1] == 2) || (nPreferredCase[nHead, 1] == 6) || (nPreferredCase[nHead, 1] == 7))
                                bCheck = true;
                        }
                        else
                        {
                            if ((nHeadingExceptions[nRow, 2] == 2) || (nHeadingExceptions[nRow, 2] == 6) || (nHeadingExceptions[nRow, 2] == 7))
                                bCheck = true;
                        }
                    }
                    else if ((nChoice != 5) && (nChoice != 1))
                    {
                        bCheck = true;
                    }

                    int nFirstCase = 0;
                    int nSecondChoice = 0;
                    if (bUseGroups == false)
                    {
                        nFirstCase = nPreferredCase[nHead, 1];
                        nSecondChoice = nPreferredCase[nHead, 2];
                    }
                    else
                    {
                        nFirstCase = nHeadingExceptions[nRow, 2];
                        nSecondChoice = nHeadingExceptions[nRow, 3];
                    }
                    // Unlike the third pass, a best class of 10 is kept as the target here.
                    int nTargetCase = nFirstCase;
                    if ((nFirstCase == 5) || (nFirstCase == 9))
                        nTargetCase = nSecondChoice;

                    bool bChange = false;
                    if (bCheck == true)
                    {
                        switch (nChoice)
                        {
                            case 2:
                                if ((nTargetCase == 6) || (nTargetCase == 7))
                                    bChange = true;
                                break;
                            case 6:
                                if ((nTargetCase == 7) || (nTargetCase == 2))
                                    bChange = true;
                                break;
                            case 7:
                                if ((nTargetCase == 6) || (nTargetCase == 2))
                                    bChange = true;
                                break;
                            // A class-9 row against target 6, or a class-10 row against target 2,
                            // is rewritten both locally and in nSimpleHeadtmp as class 7 when the
                            // second best is 7, otherwise as 2 or 6 respectively. It then differs
                            // from the target, so CorrectWord is run below. Example: class 10 with
                            // best 2 and second 7 becomes class 7 and is tested against target 2.
                            case 9:
                                if (nTargetCase == 6)
                                {
                                    bChange = true;
                                    if (nSecondChoice == 7)
                                    {
                                        nChoice = 7;
                                        nSimpleHeadtmp[nRow] = 7;
                                    }
                                    else
                                    {
                                        nChoice = 2;
                                        nSimpleHeadtmp[nRow] = 2;
                                    }
                                }
                                break;
                            case 10:
                                if (nTargetCase == 2)
                                {
                                    bChange = true;
                                    if (nSecondChoice == 7)
                                    {
                                        nChoice = 7;
                                        nSimpleHeadtmp[nRow] = 7;
                                    }
                                    else
                                    {
                                        nChoice = 6;
                                        nSimpleHeadtmp[nRow] = 6;
                                    }
                                }
                                break;
                        }
                        if (bChange == true)
                        {
                            // Column 1 of the commands receives a fixed command string, read
                            // through ResourceLoader, for every row that mismatches.
                            strResultCommands[nRow, 1] = ResourceLoader.ResolveString(1376133988);
                        }
                    }

                    // A row is recorded when it mismatches, when its firm class (2, 6 or 7)
                    // already equals the target, or as a forced entry when it is a class 9 or 10
                    // row that passed the check without mismatching.
                    bool bRecord = false;
                    int nForced = 0;
                    if (bChange == true)
                    {
                        bRecord = true;
                    }
                    else if ((nChoice == nTargetCase) && ((nChoice == 2) || (nChoice == 6) || (nChoice == 7)))
                    {
                        bRecord = true;
                    }
                    else if ((nChoice == 10) || (nChoice == 9))
                    {
                        if (bCheck == true)
                        {
                            bRecord = true;
                            nForced = 1;
                        }
                    }

                    // Forced and already matching rows count as changed outright; a mismatching
                    // row is kept only if CorrectWord reports that its text would change, and
                    // CorrectWord's returned text is not used. Target 7 reaches CorrectWord as
                    // title case and target 6 as every-word capitals.
                    if (bRecord == true)
                    {
                        bool bChanged = false;
                        if (nForced != 0)
                            bChanged = true;
                        else if (nChoice != nTargetCase)
                            CorrectWord(nTargetCase, strOriginalHeading[nRow], strAcronyms, strPhrasesInCaps, ref bChanged, fastSimpleDictionary);
                        else
                            bChanged = true;

                        if (bChanged == true)
                        {
                            // nResultInfo columns: 0 is the key (the code, or the slot in group
                            // mode), 1 the row's class, 2 the target, 3 is filled below, 4 the
                            // forced flag. A forced row stores the target in column 1, so it never
                            // counts as a changed class; column 0 of the commands gets a copy of
                            // the original heading.
                            int nKey = 0;
                            if (bUseGroups == false)
                                nKey = nHead;
                            else
                                nKey = nHeadingExceptions[nRow, 1];
                            nResultInfo[nRow, 0] = nKey;
                            nResultInfo[nRow, 1] = nChoice;
                            nResultInfo[nRow, 2] = nTargetCase;
                            if (nForced > 0)
                            {
                                nResultInfo[nRow, 4] = nForced;
                                nResultInfo[nRow, 1] = nTargetCase;
                            }
                            strResultCommands[nRow, 0] = string.Copy(strOriginalHeading[nRow]);
                        }
                        else
                        {
                            // A zero key keeps the row out of the key summary below, although a
                            // command string set above stays in place.
                            nResultInfo[nRow, 0] = 0;
                        }
                    }
                }
            }
        }

        // For each level or group, store the first original case that was changed.
        int[,] nKeyChoice = new int[nActualNumberRows + 1, 2];
        // Column 0 marks each key that has at least one recorded row.
        for (int nRow = 0; nRow <= nResultInfo.GetUpperBound(0); nRow++)
        {
            if (nResultInfo[nRow, 0] > 0)
                nKeyChoice[nResultInfo[nRow, 0], 0] = 1;
        }
        // For each key, column 1 takes the class of the first recorded row, in row order, whose
        // class differs from its target and is not 5, 9 or 10; with no such row it stays 0.
        // Example: key 37 with rows of classes 6, 2 and 7, all targeting 6, stores 2, and every
        // row of key 37 then gets 2 in column 3.
        for (int nKey = 0; nKey <= nKeyChoice.GetUpperBound(0); nKey++)
        {
            if (nKeyChoice[nKey, 0] > 0)
            {
                for (int nRow = 0; nRow <= nResultInfo.GetUpperBound(0); nRow++)
                {
                    if ((nKey == nResultInfo[nRow, 0]) && (nResultInfo[nRow, 1] != nResultInfo[nRow, 2]))
                    {
                        int nOldChoice = nResultInfo[nRow, 1];
                        if ((nOldChoice != 5) && (nOldChoice != 9) && (nOldChoice != 10))
                        {
                            nKeyChoice[nKey, 1] = nOldChoice;
                            break;
                        }
                    }
                }
            }
        }
        for (int nRow = 0; nRow <= nResultInfo.GetUpperBound(0); nRow++)
        {
            if (nResultInfo[nRow, 0] > 0)
                nResultInfo[nRow, 3] = nKeyChoice[nResultInfo[nRow, 0], 1];
        }

        // Rows that were never recorded have key 0 and all-zero columns in nInfoArray.
        nInfoArray = nResultInfo;
        sHeadingCaseCommands = strResultCommands;
        return strReturnMessage; 
    }

    // Changes the case of the words of a heading.  Case 1 (or 7) capitalises all but the minor words, case 2 lowercases 
    // all but the first word and names, and case 3 (or 6) capitalises every word.  bChanged tells whether the heading was altered.
    public string CorrectWord(int nCase, string strWord, string strKeepWords, string strPhrasesInCaps, ref bool bChanged, WordDictionary wordDictionary)
    {
        // Each word list is a single string read through ResourceLoader, and membership is tested
        // with IndexOf on the word wrapped in a separator, so entries must sit between separators.
        // Minor and lower words use one separator; fixed words, phrases and strKeepWords use
        // another. The phrase list is the built-in one followed by strPhrasesInCaps.
        string strLowerWords = ResourceLoader.ResolveString(1376173915);
        string strMinorWords = ResourceLoader.ResolveString(1376172498);
        string strFixedWords = ResourceLoader.ResolveString(1376141791);
        string strPhrases = ResourceLoader.ResolveString(1376141587) + strPhrasesInCaps;
        string strOriginal;
        bool bStartOfSentence, bAfterPunctuation, bBracketFirst, bNotAllUpper;
        string strResult;
        int nPhraseEnd;
        string[] strWords;
        int nWord;
        string strCharacter, strCore, strStripped;
        int nCharCode;
        TextAdjuster ta;
        TextAdjuster taWord;

        // With no dictionary supplied, one is loaded from the same path that CorrectHeadingCase
        // uses; CorrectHeadingCase passes its own loaded instance in.
        if (wordDictionary == null)
        {
            wordDictionary = new WordDictionary();
            string strDictionaryPath = Path.GetDirectoryName(Uri.UnescapeDataString(new UriBuilder(Assembly.GetExecutingAssembly().CodeBase).Path)) + ResourceLoader.ResolveString(1376139287);
            strDictionaryPath += ResourceLoader.ResolveString(1376134096);
            wordDictionary.DictionaryFile = strDictionaryPath;
            wordDictionary.Initialize();
        }

        // Modes 7 and 6 from the heading classes map to 1 and 3 here; only modes 1, 2 and 3
        // produce text, and any other mode leaves strResult empty.
        switch (nCase)
        {
            case 7:
                nCase = 1;
                break;
            case 6:
                nCase = 3;
                break;
        }

        // Remove a trailing control character.
        if (Convert.ToInt32(Convert.ToChar(strWord.Substring(strWord.Length - 1, 1))) < 32)
            strWord = strWord.Substring(0, strWord.Length - 1);

        // strOriginal is taken after the trailing control character is removed, so that removal
        // alone does not set bChanged. strWord must not be empty, since its last character is read
        // unconditionally.
        strOriginal = string.Copy(strWord);
        bStartOfSentence = false;
        bAfterPunctuation = false;
        bBracketFirst = false;
        strResult = string.Empty;
        bNotAllUpper = false;
        nPhraseEnd = 0;

        // Mode 1 splits on single spaces, so consecutive spaces leave empty entries, which are
        // skipped but keep their place in the array. bStartOfSentence is raised for word 0 only,
        // and bAfterPunctuation carries from one word to the next.
        if (nCase == 1)
        {
            strWords = strWord.Split(new char[] { ' ' });
            for (nWord = 0; nWord <= strWords.GetUpperBound(0); nWord++)
            {
                if (nWord == 0)
                    bStartOfSentence = true;
                if (string.IsNullOrEmpty(strWords[nWord]))
                    continue;

                // The first word, the last word and any word following punctuation take the else
                // branch; only inner words are looked up in the word lists.
                if (!bStartOfSentence && (nWord != strWords.GetUpperBound(0)) && !bAfterPunctuation)
                {
                    // A word within the heading: strip surrounding punctuation before looking it up.
                    strCharacter = strWords[nWord].Substring(strWords[nWord].Length - 1, 1);
                    ta = new TextAdjuster(strCharacter);
                    strCore = string.Copy(strWords[nWord]);
                    // Only one side is stripped: a trailing character that is neither an English
                    // nor a foreign letter, or, when the word ends in an English letter, a leading
                    // non-letter; a word ending in a foreign letter is kept whole. The stripped
                    // core is used only for lookups, while the word itself keeps its punctuation.
                    if (!ta.IsCharacterForeignLetter(0))
                    {
                        if (!ta.IsCharacterALetterInEnglish(0))
                        {
                            strCore = strWords[nWord].Substring(0, strWords[nWord].Length - 1);
                        }
                        else
                        {
                            strCharacter = strWords[nWord].Substring(0, 1);
                            ta = new TextAdjuster(strCharacter);
                            if (!ta.IsCharacterForeignLetter(0) && !ta.IsCharacterALetterInEnglish(0))
                                strCore = strWords[nWord].Substring(1, strWords[nWord].Length - 1);
                        }
                    }

                    // An inner word found in neither the minor nor the lower list is capitalised
                    // unless it is a fixed word; a word found in either list goes through mode 2
                    // instead. Fixed words are left as written and do not refresh
                    // bAfterPunctuation.
                    if ((strMinorWords.IndexOf(ResourceLoader.ResolveString(1376137167) + strCore + ResourceLoader.ResolveString(1376137167)) == -1) && (strLowerWords.IndexOf(ResourceLoader.ResolveString(1376137167) + strCore + ResourceLoader.ResolveString(1376137167)) == -1))
                    {
                        if (strFixedWords.IndexOf(ResourceLoader.ResolveString(1376140962) + strCore + ResourceLoader.ResolveString(1376140962)) == -1)
                        {
                            strCharacter = strWords[nWord].Substring(0, 1);
                            ta = new TextAdjuster(strCharacter);
                            bBracketFirst = ta.IsBracketFirst(0);
                            if (!bBracketFirst)
                            {
                                strWords[nWord] = ApplyWordCase(bBracketFirst, 1, strWords[nWord]);
                            }
                            else if (strWords[nWord].Length > 2)
                            {
                                // A word opening with a bracket is capitalised only when longer
                                // than two characters with a lowercase second character, and then
                                // only if the text after the bracket is not a lower word, or is
                                // also a minor word.
                                strCharacter = strWords[nWord].Substring(1, 1);
                                ta = new TextAdjuster(strCharacter);
                                if (ta.IsCharacterLowercase(0))
                                {
                                    strCore = strWords[nWord].Substring(1, strWords[nWord].Length - 1);
                                    if (strLowerWords.IndexOf(ResourceLoader.ResolveString(1376137167) + strCore + ResourceLoader.ResolveString(1376137167)) == -1)
                                        strWords[nWord] = ApplyWordCase(bBracketFirst, 1, strWords[nWord]);
                                    else if (strMinorWords.IndexOf(ResourceLoader.ResolveString(1376137167) + strCore + ResourceLoader.ResolveString(1376137167)) > -1)
                                        strWords[nWord] = ApplyWordCase(bBracketFirst, 1, strWords[nWord]);
                                }
                            }
                            // TextAdjuster.EndsInPunc, built on this word and given the previous
                            // one, sets the flag that decides whether the next word takes the else
                            // branch.
                            ta = new TextAdjuster(strWords[nWord]);
                            if (nWord > 0)
                                bAfterPunctuation = ta.EndsInPunc(strWords[nWord - 1]);
                            else
                                bAfterPunctuation = ta.EndsInPunc(string.Empty);
                        }
                    }
                    else
                    {
                        strCharacter = strWords[nWord].Substring(0, 1);
                        ta = new TextAdjuster(strCharacter);
                        bBracketFirst = ta.IsBracketFirst(0);
                        strWords[nWord] = ApplyWordCase(bBracketFirst, 2, strWords[nWord]);
                        ta = new TextAdjuster(strWords[nWord]);
                        if (nWord > 0)
                            bAfterPunctuation = ta.EndsInPunc(strWords[nWord - 1]);
                        else
                            bAfterPunctuation = ta.EndsInPunc(string.Empty);
                    }
                }
                else
                {
                    // The first word, the last word or a word after punctuation.
                    strCharacter = strWords[nWord].Substring(0, 1);
                    ta = new TextAdjuster(strCharacter);
                    bBracketFirst = ta.IsBracketFirst(0);
                    // A word in first position keeps its first letter while bStartOfSentence
                    // holds; a last word or a word after punctuation is capitalised when it starts
                    // lowercase. A bracketed word longer than two characters is capitalised
                    // unless, once two resource characters are removed, LettersAllRoman accepts
                    // it.
                    if (!bBracketFirst)
                    {
                        if (ta.IsCharacterLowercase(0) && !bStartOfSentence)
                            strWords[nWord] = ApplyWordCase(bBracketFirst, 1, strWords[nWord]);
                    }
                    else if (strWords[nWord].Length > 2)
                    {
                        strStripped = strWords[nWord].Replace(ResourceLoader.ResolveString(1376139437), string.Empty);
                        strStripped = strStripped.Replace(ResourceLoader.ResolveString(1376139445), string.Empty);
                        ta = new TextAdjuster(strStripped);
                        if (!ta.LettersAllRoman(false))
                            strWords[nWord] = ApplyWordCase(bBracketFirst, 1, strWords[nWord]);
                    }

                    // This word's last character sets up the next word: a closing parenthesis
                    // (code 41) restarts a sentence, unless the word has six or more characters
                    // and lacks a certain resource string. A one-character opening word keeps
                    // bStartOfSentence only when its code is 32 or less.
                    nCharCode = Convert.ToInt32(Convert.ToChar(strWords[nWord].Substring(strWords[nWord].Length - 1, 1)));
                    bAfterPunctuation = false;
                    if ((strWords[nWord].Length > 1) || !bStartOfSentence)
                    {
                        bStartOfSentence = false;
                        ta = new TextAdjuster(strWords[nWord]);
                        if (nWord > 0)
                            bAfterPunctuation = ta.EndsInPunc(strWords[nWord - 1]);
                        else
                            bAfterPunctuation = ta.EndsInPunc(string.Empty);
                        if (nCharCode == 41)
                        {
                            bStartOfSentence = true;
                            if ((strWords[nWord].Length >= 6) && (strWords[nWord].IndexOf(ResourceLoader.ResolveString(1376140629)) == -1))
                                bStartOfSentence = false;
                        }
                    }
                    else if (nCharCode > 32)
                    {
                        bStartOfSentence = false;
                    }
                }
            }
            // The words are joined back with a separator read through ResourceLoader, with empty
            // entries kept in place.
            strResult = string.Join(ResourceLoader.ResolveString(1376139296), strWords);
        }
        else if (nCase == 2)
        {
            // In mode 2, all-capital words survive when the heading as a whole is not in capitals;
            // when the entire heading is in capitals, every word is open to lowering.
            if (strWord.ToUpper() != strWord)
                bNotAllUpper = true;
            strWords = strWord.Split(new char[] { ' ' });
            for (nWord = 0; nWord <= strWords.GetUpperBound(0); nWord++)
            {
                if (nWord == 0)
                    bStartOfSentence = true;
                if (string.IsNullOrEmpty(strWords[nWord]))
                    continue;

                if (!bStartOfSentence)
                {
                    // A word starting with a certain resource character counts as following
                    // punctuation and is left unchanged.
                    if (strWords[nWord].Substring(0, 1) == ResourceLoader.ResolveString(1376131009))
                        bAfterPunctuation = true;
                    if (!bAfterPunctuation)
                    {
                        ta = new TextAdjuster(string.Copy(strWords[nWord]));
                        // Only words that TextAdjuster takes neither for a name nor for all Roman
                        // letters, and that are not listed in strKeepWords, may be lowered; with
                        // an empty strKeepWords every such word qualifies.
                        if (!ta.IsItAName(wordDictionary, strEvaluationCharacters) && !ta.LettersAllRoman(false))
                        {
                            bool bCanChange = false;
                            if (string.IsNullOrEmpty(strKeepWords))
                                bCanChange = true;
                            else if (strKeepWords.IndexOf(ResourceLoader.ResolveString(1376140962) + strWords[nWord] + ResourceLoader.ResolveString(1376140962)) == -1)
                                bCanChange = true;

                            // Example: in the mixed-case heading "Using the API Tools", "API" is
                            // all capitals and fails this test, while "Tools" passes it; a
                            // one-letter word always passes.
                            if (bCanChange && ((bNotAllUpper && (strWords[nWord].ToUpper() != strWords[nWord])) || (strWords[nWord].Length == 1) || !bNotAllUpper))
                            {
                                // A word ending with a certain resource character whose remaining
                                // part is all capitals is kept as well.
                                if (strWords[nWord].Substring(strWords[nWord].Length - 1, 1) == ResourceLoader.ResolveString(1376139938))
                                {
                                    if (strWords[nWord].Substring(0, strWords[nWord].Length - 1).ToUpper() == strWords[nWord].Substring(0, strWords[nWord].Length - 1))
                                        bCanChange = false;
                                }
                                if (bCanChange)
                                {
                                    // Leave the word alone if it is part of a known phrase.
                                    bool bInPhrase = false;
                                    // Words before nPhraseEnd belong to a phrase matched at an
                                    // earlier word and are left unchanged.
                                    if (nWord < nPhraseEnd)
                                        bInPhrase = true;
                                    if (!bInPhrase)
                                    {
                                        int nStart = 0;
                                        int nEnd = 0;
                                        // Up to ten occurrences of the word in the phrase list are
                                        // tried. The search stops when the word is absent, found
                                        // at position 0, or already all lowercase. Each hit is
                                        // widened to the separators around it to get the whole
                                        // phrase, which must appear in the heading and then match
                                        // word by word at the aligned position.
                                        for (int nAttempt = 1; nAttempt <= 10; nAttempt++)
                                        {
                                            nStart = strPhrases.IndexOf(strWords[nWord], nEnd + 1);
                                            if (!((nStart > 0) && (strWords[nWord].ToLower() != strWords[nWord])))
                                                break;
                                            nEnd = strPhrases.IndexOf(ResourceLoader.ResolveString(1376140962), nStart);
                                            nStart = strPhrases.LastIndexOf(ResourceLoader.ResolveString(1376140962), nEnd - 1);
                                            string strPhrase = strPhrases.Substring(nStart + 1, nEnd - nStart - 1);
                                            if (strWord.IndexOf(strPhrase) > -1)
                                            {
                                                string[] strPhraseWords = strPhrase.Split(new char[0]);
                                                int nFirst = 0;
                                                for (int nPhraseWord = 0; nPhraseWord <= strPhraseWords.GetUpperBound(0); nPhraseWord++)
                                                {
                                                    if (strPhraseWords[nPhraseWord] == strWords[nWord])
                                                    {
                                                        // nFirst aligns the phrase with the heading.
                                                        // Example: heading words The, Red, Sea, Trip and the
                                                        // phrase "Red Sea" met at word 1 give nFirst 1;
                                                        // words 1 and 2 match, and nPhraseEnd becomes 2.
                                                        nFirst = nWord - nPhraseWord;
                                                        break;
                                                    }
                                                }
                                                for (int nPhraseWord = 0; nPhraseWord <= strPhraseWords.GetUpperBound(0); nPhraseWord++)
                                                {
                                                    // A phrase word that would fall before the heading's
                                                    // first word is skipped; one that would run past its
                                                    // last word rejects the phrase.
                                                    if (nFirst + nPhraseWord < 0)
                                                        continue;
                                                    if (nFirst + nPhraseWord > strWords.GetUpperBound(0))
                                                    {
                                                        bInPhrase = false;
                                                        break;
                                                    }
                                                    string strCompare = string.Copy(strWords[nFirst + nPhraseWord]);
                                                    // Only the first and last heading words of the
                                                    // phrase are cleaned by CleanEndStringOfAllPunc
                                                    // before comparing; inner words must match exactly.
                                                    if ((nPhraseWord == strPhraseWords.GetUpperBound(0)) || (nPhraseWord == 0))
                                                    {
                                                        ta = new TextAdjuster(strWords[nFirst + nPhraseWord]);
                                                        strCompare = ta.CleanEndStringOfAllPunc();
                                                    }
                                                    if (strPhraseWords[nPhraseWord] == strCompare)
                                                    {
                                                        bInPhrase = true;
                                                    }
                                                    else
                                                    {
                                                        bInPhrase = false;
                                                        break;
                                                    }
                                                }
                                                if (bInPhrase)
                                                {
                                                    // nPhraseEnd is the index of the phrase's last
                                                    // heading word, so later words inside the phrase
                                                    // skip the search.
                                                    nPhraseEnd = nFirst + strPhraseWords.GetUpperBound(0);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    if (!bInPhrase)
                                    {
                                        strCharacter = strWords[nWord].Substring(0, 1);
                                        ta = new TextAdjuster(strCharacter);
                                        bBracketFirst = ta.IsBracketFirst(0);
                                        // A word outside any phrase has its first letter lowered.
                                        // A bracketed word longer than two characters is lowered
                                        // only if its second character is a capital and everything
                                        // from the third character on is already lowercase.
                                        if (!bBracketFirst)
                                        {
                                            strWords[nWord] = ApplyWordCase(bBracketFirst, 2, strWords[nWord]);
                                        }
                                        else if (strWords[nWord].Length > 2)
                                        {
                                            strCharacter = strWords[nWord].Substring(1, 1);
                                            ta = new TextAdjuster(strCharacter);
                                            if (ta.IsCharacterUppercase(0))
                                            {
                                                if (strWords[nWord].Substring(2, strWords[nWord].Length - 2).ToLower() == strWords[nWord].Substring(2, strWords[nWord].Length - 2))
                                                    strWords[nWord] = ApplyWordCase(bBracketFirst, 2, strWords[nWord]);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The punctuation flag is refreshed after every non-opening word, whether or
                    // not it was changed.
                    taWord = new TextAdjuster(strWords[nWord]);
                    if (nWord > 0)
                        bAfterPunctuation = taWord.EndsInPunc(strWords[nWord - 1]);
                    else
                        bAfterPunctuation = taWord.EndsInPunc(string.Empty);
                }
                else
                {
                    // The start of a sentence keeps its capital.
                    strCharacter = strWords[nWord].Substring(0, 1);
                    ta = new TextAdjuster(strCharacter);
                    bBracketFirst = ta.IsBracketFirst(0);
                    if (!bBracketFirst)
                    {
                        // A capital first letter with a certain resource string in the word and a
                        // non-capital second letter has the rest of the word lowered.
                        // bAfterPunctuation is then set, so the next word is left alone, when the
                        // last character is numeric, when the word ends with another resource
                        // character and is under three characters, or when IsStringStarterNumber
                        // accepts a word starting with 1 to 9 or shorter than four characters.
                        nCharCode = Convert.ToInt32(Convert.ToChar(strWords[nWord].Substring(0, 1)));
                        if ((nCharCode < 97) || (nCharCode > 112))
                        {
                            if ((nCharCode >= 65) && (nCharCode <= 90))
                            {
                                if (strWords[nWord].IndexOf(ResourceLoader.ResolveString(1376139971)) > -1)
                                {
                                    ta = new TextAdjuster(strWords[nWord].Substring(1, 1));
                                    if (!ta.IsCharacterUppercase(0))
                                        strWords[nWord] = Convert.ToString(Convert.ToChar(nCharCode)) + strWords[nWord].Substring(1, strWords[nWord].Length - 1).ToLower();
                                }
                                if (strWords[nWord].IndexOf(ResourceLoader.ResolveString(1376140629)) < strWords[nWord].Length - 1)
                                {
                                    strCharacter = strWords[nWord].Substring(strWords[nWord].Length - 1, 1);
                                    ta = new TextAdjuster(strCharacter);
                                    if (ta.IsNumeric())
                                        bAfterPunctuation = true;
                                }
                                else if (strWords[nWord].IndexOf(ResourceLoader.ResolveString(1376139445)) == strWords[nWord].Length - 1)
                                {
                                    if (strWords[nWord].Length < 3)
                                        bAfterPunctuation = true;
                                }
                            }
                            else if (((nCharCode > 48) && (nCharCode < 58)) || (strWords[nWord].Length < 4))
                            {
                                ta = new TextAdjuster(strWords[nWord]);
                                if (ta.IsStringStarterNumber())
                                    bAfterPunctuation = true;
                            }
                        }
                    }
                    else if (strWords[nWord].Length > 2)
                    {
                        // A bracketed opening word longer than two characters is capitalised
                        // unless LettersAllRoman accepts it; either way the next word may be
                        // treated as following punctuation.
                        strStripped = strWords[nWord].Replace(ResourceLoader.ResolveString(1376139437), string.Empty);
                        strStripped = strStripped.Replace(ResourceLoader.ResolveString(1376139445), string.Empty);
                        ta = new TextAdjuster(strStripped);
                        if (!ta.LettersAllRoman(false))
                        {
                            strWords[nWord] = ApplyWordCase(bBracketFirst, 3, strWords[nWord]);
                            ta = new TextAdjuster(strWords[nWord]);
                            if (ta.IsStringStarterNumber())
                                bAfterPunctuation = true;
                        }
                        else
                        {
                            bAfterPunctuation = true;
                        }
                    }

                    // bStartOfSentence is cleared after each sentence start. For word 0 only, a
                    // closing parenthesis at its end restarts the sentence unless the word is over
                    // five characters and lacks a resource string. A one-character word keeps the
                    // sentence open when it is a space or control character or a digit from 1 to
                    // 9.
                    bStartOfSentence = false;
                    if (strWords[nWord].Length > 1)
                    {
                        if (bAfterPunctuation && (nWord <= 0))
                        {
                            taWord = new TextAdjuster(strWords[nWord]);
                            bAfterPunctuation = taWord.EndsInPunc(string.Empty);
                            nCharCode = Convert.ToInt32(Convert.ToChar(strWords[nWord].Substring(strWords[nWord].Length - 1, 1)));
                            if (nCharCode == 41)
                            {
                                bStartOfSentence = true;
                                if ((strWords[nWord].Length > 5) && (strWords[nWord].IndexOf(ResourceLoader.ResolveString(1376140629)) == -1))
                                    bStartOfSentence = false;
                            }
                        }
                    }
                    else
                    {
                        nCharCode = Convert.ToInt32(Convert.ToChar(strWords[nWord].Substring(strWords[nWord].Length - 1, 1)));
                        if (nCharCode < 33)
                            bStartOfSentence = true;
                        else if ((nCharCode > 48) && (nCharCode < 58))
                            bStartOfSentence = true;
                        taWord = new TextAdjuster(strWords[nWord]);
                        if (!bStartOfSentence)
                            bAfterPunctuation = taWord.EndsInPunc(string.Empty);
                    }
                }
            }
            strResult = string.Join(ResourceLoader.ResolveString(1376139296), strWords);
        }
        else if (nCase == 3)
        {
            // Mode 3 capitalises every word except fixed words, whose lookup ignores one leading
            // non-letter, and an opening word accepted by IsStringStarterNumber. Bracketed words
            // are changed only when longer than two characters.
            strWords = strWord.Split(new char[] { ' ' });
            for (nWord = 0; nWord <= strWords.GetUpperBound(0); nWord++)
            {
                if (string.IsNullOrEmpty(strWords[nWord]))
                    continue;

                strCharacter = strWords[nWord].Substring(0, 1);
                ta = new TextAdjuster(strCharacter);
                strCore = string.Copy(strWords[nWord]);
                if (!ta.IsCharacterForeignLetter(0))
                {
                    if (!ta.IsCharacterALetterInEnglish(0))
                        strCore = strWords[nWord].Substring(1, strWords[nWord].Length - 1);
                }
                if (strFixedWords.IndexOf(ResourceLoader.ResolveString(1376140962) + strCore + ResourceLoader.ResolveString(1376140962)) == -1)
                {
                    bBracketFirst = ta.IsBracketFirst(0);
                    bool bApply = true;
                    if (nWord == 0)
                    {
                        ta = new TextAdjuster(strWords[nWord]);
                        if (ta.IsStringStarterNumber())
                            bApply = false;
                    }
                    if (bApply)
                    {
                        if (!bBracketFirst)
                            strWords[nWord] = ApplyWordCase(bBracketFirst, 3, strWords[nWord]);
                        else if (strWords[nWord].Length > 2)
                            strWords[nWord] = ApplyWordCase(bBracketFirst, 3, strWords[nWord]);
                    }
                }
            }
            strResult = string.Join(ResourceLoader.ResolveString(1376139296), strWords);
        }

        // Fix the case of the letter that follows a separator.
        for (int nSeparatorType = 1; nSeparatorType <= 4; nSeparatorType++)
        {
            int nSeparator = 0;
            // Each of four separators is handled at its first occurrence only: a resource string,
            // the non-breaking space (160), and control characters 30 and 11; later occurrences in
            // the same heading are left as they are.
            if (nSeparatorType == 1)
                nSeparator = strResult.IndexOf(ResourceLoader.ResolveString(1376131207));
            else if (nSeparatorType == 2)
                nSeparator = strResult.IndexOf(Convert.ToString(Convert.ToChar(160)));
            else if (nSeparatorType == 3)
                nSeparator = strResult.IndexOf(Convert.ToString(Convert.ToChar(30)));
            else if (nSeparatorType == 4)
                nSeparator = strResult.IndexOf(Convert.ToString(Convert.ToChar(11)));

            if ((nSeparator > -1) && (nSeparator < strResult.Length - 1))
            {
                int nNextCode = Convert.ToInt32(Convert.ToChar(strResult.Substring(nSeparator + 1, 1)));
                strCharacter = strResult.Substring(nSeparator + 1, 1);
                ta = new TextAdjuster(strCharacter);
                // In mode 2 a capital right after the separator is lowered when the following
                // character is a lowercase ASCII letter and the word up to the next resource
                // separator is not accepted by IsItAName.
                if (ta.IsCharacterUppercase(0))
                {
                    if (nCase == 2)
                    {
                        if (strResult.Length > nSeparator + 2)
                        {
                            nNextCode = Convert.ToInt32(Convert.ToChar(strResult.Substring(nSeparator + 2, 1)));
                            if ((nNextCode >= 97) && (nNextCode <= 122))
                            {
                                strCore = strResult.Substring(nSeparator + 1, strResult.Length - (nSeparator + 1));
                                if (strCore.IndexOf(ResourceLoader.ResolveString(1376139296)) > 0)
                                    strCore = strCore.Substring(0, strCore.IndexOf(ResourceLoader.ResolveString(1376139296)));
                                ta = new TextAdjuster(strCore);
                                if (!ta.IsItAName(wordDictionary, strCore))
                                {
                                    nNextCode = Convert.ToInt32(Convert.ToChar(strResult.Substring(nSeparator + 1, 1)));
                                    strResult = strResult.Substring(0, nSeparator + 1) + Convert.ToString(Convert.ToChar(nNextCode + 32)) + strResult.Substring(nSeparator + 2, strResult.Length - (nSeparator + 2));
                                }
                            }
                            else if (nNextCode == 32)
                            {
                                nNextCode = Convert.ToInt32(Convert.ToChar(strResult.Substring(nSeparator + 1, 1)));
                                strResult = strResult.Substring(0, nSeparator) + Convert.ToString(Convert.ToChar(nNextCode + 32)) + strResult.Substring(nSeparator + 2, strResult.Length - (nSeparator + 2));
                            }
                        }
                        else
                        {
                            strResult = strResult.Substring(0, nSeparator) + Convert.ToString(Convert.ToChar(nNextCode + 32)) + strResult.Substring(nSeparator + 2, strResult.Length - (nSeparator + 2));
                        }
                    }
                }
                else if (ta.IsCharacterLowercase(0))
                {
                    // In modes 1 and 3 a lowercase letter after the separator is capitalised when
                    // the following word is not a lower word (mode 3 skips that list) and either
                    // lacks a certain resource character or is longer than six characters.
                    if ((nCase == 1) || (nCase == 3))
                    {
                        string strNextWord = strResult.Substring(nSeparator + 1, strResult.Length - nSeparator - 1).Trim();
                        int nSpace = strNextWord.IndexOf(ResourceLoader.ResolveString(1376139296));
                        if (nSpace > -1)
                            strNextWord = strNextWord.Substring(0, nSpace).Trim();
                        if (!string.IsNullOrEmpty(strNextWord))
                        {
                            if ((strLowerWords.IndexOf(ResourceLoader.ResolveString(1376137167) + strNextWord + ResourceLoader.ResolveString(1376137167)) == -1) || (nCase == 3))
                            {
                                if ((strNextWord.IndexOf(ResourceLoader.ResolveString(1376139445)) == -1) || (strNextWord.Length > 6))
                                    strResult = strResult.Substring(0, nSeparator + 1) + Convert.ToString(Convert.ToChar(nNextCode - 32)) + strResult.Substring(nSeparator + 2, strResult.Length - (nSeparator + 2));
                            }
                        }
                        else
                        {
                            strResult = strResult.Substring(0, nSeparator) + Convert.ToString(Convert.ToChar(nNextCode - 32)) + strResult.Substring(nSeparator + 2, strResult.Length - (nSeparator + 2));
                        }
                    }
                }
            }
        }

        // bChanged compares against the text after the trailing control character was removed; the
        // result is returned either way.
        if (strResult != strOriginal)
            bChanged = true;
        else
            bChanged = false;
        return strResult;
    }

    // Sets the case of the first letter of a word: modes 1 and 3 capitalise it, mode 2 lowercases it.  
    // When the word starts with a bracket, the leading characters are kept as they are.
    public string ApplyWordCase(bool bBracketFirst, int nMode, string strWord)
    {
        string strPrefix = string.Empty;
        string strRest = string.Empty;
        bool bApply = false;
        int nCharCode;
        string strLetter, strResult;

        // Without a bracket the whole word is the rest, and its first character decides. With a
        // bracket, the scan starts at the second character and stops at the first ASCII letter or
        // other printable character; characters below 33, quotes and codes 3220 and 8216 are
        // passed over, and so is an opening parenthesis unless certain resource characters in the
        // word end the scan.
        if (bBracketFirst)
        {
            if (strWord.Length > 2)
            {
                int nLength = strWord.Length;
                for (int nPosition = 1; nPosition < nLength; nPosition++)
                {
                    strRest = strWord.Substring(nPosition, nLength - nPosition);
                    nCharCode = Convert.ToInt32(Convert.ToChar(strRest.Substring(0, 1)));
                    // A lowercase letter is raised only in modes 1 and 3. When it is the third
                    // character after a leading parenthesis and the word holds a certain resource
                    // character, it stays lowercase if the word has six characters or fewer or
                    // contains another resource string.
                    if ((nCharCode >= 97) && (nCharCode <= 122))
                    {
                        if ((nMode == 1) || (nMode == 3))
                            bApply = true;
                        else
                            bApply = false;
                        strPrefix = strWord.Substring(0, nPosition - 1);
                        if (string.IsNullOrEmpty(strPrefix))
                            strPrefix = strWord.Substring(0, 1);
                        if (bApply && (nPosition == 2) && (Convert.ToInt32(Convert.ToChar(strWord.Substring(0, 1))) == 40) && (strWord.IndexOf(ResourceLoader.ResolveString(1376139445)) > -1))
                        {
                            if (strWord.Length <= 6)
                                bApply = false;
                            else if (strWord.IndexOf(ResourceLoader.ResolveString(1376171669)) > -1)
                                bApply = false;
                        }
                        break;
                    }
                    // An uppercase letter is lowered only in mode 2, and the prefix keeps every
                    // character before it.
                    if ((nCharCode >= 65) && (nCharCode <= 90))
                    {
                        if (nMode == 2)
                            bApply = true;
                        else
                            bApply = false;
                        strPrefix = strWord.Substring(0, nPosition);
                        break;
                    }
                    if (nCharCode == 40)
                    {
                        if (strWord.IndexOf(ResourceLoader.ResolveString(1376139445)) > -1)
                        {
                            if (strWord.Length <= 6)
                            {
                                bApply = false;
                                break;
                            }
                            if (strWord.IndexOf(ResourceLoader.ResolveString(1376171669)) > -1)
                            {
                                bApply = false;
                                break;
                            }
                        }
                    }
                    else if ((nCharCode >= 33) && !((nCharCode == 9) || (nCharCode == 34) || (nCharCode == 39) || (nCharCode == 3220) || (nCharCode == 8216) || (nCharCode == 12)))
                    {
                        strPrefix = strWord.Substring(0, nPosition);
                        break;
                    }
                }
            }
        }
        else
        {
            bApply = true;
            strRest = string.Copy(strWord);
        }

        // Only ASCII letters change, by shifting the code by 32. In mode 2 a single capital such
        // as "A" is left alone, and a word containing a certain resource string has its rest
        // lowercased too; every other combination returns the prefix plus the rest unchanged.
        if (bApply)
        {
            nCharCode = Convert.ToInt32(Convert.ToChar(strRest.Substring(0, 1)));
            if ((nCharCode >= 97) && (nCharCode <= 122))
            {
                if ((nMode == 1) || (nMode == 3))
                {
                    strLetter = Convert.ToString(Convert.ToChar(nCharCode - 32));
                    if (strRest.Length > 1)
                        strResult = strPrefix + strLetter + strRest.Substring(1, strRest.Length - 1);
                    else
                        strResult = strPrefix + strLetter;
                }
                else
                {
                    strResult = strPrefix + strRest;
                }
            }
            else if ((nCharCode >= 65) && (nCharCode <= 90))
            {
                if ((nMode == 2) && (strRest.Length > 1))
                {
                    strLetter = Convert.ToString(Convert.ToChar(nCharCode + 32));
                    if (strRest.IndexOf(ResourceLoader.ResolveString(1376139971)) == -1)
                        strResult = strPrefix + strLetter + strRest.Substring(1, strRest.Length - 1);
                    else
                        strResult = strPrefix + strLetter + strRest.Substring(1, strRest.Length - 1).ToLower();
                }
                else
                {
                    strResult = strPrefix + strRest;
                }
            }
            else
            {
                strResult = strPrefix + strRest;
            }
        }
        else
        {
            strResult = strPrefix + strRest;
        }
        return strResult;
    }
}
