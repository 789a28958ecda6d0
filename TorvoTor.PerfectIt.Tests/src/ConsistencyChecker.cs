/*
 * Analyze takes parallel arrays that describe numbered entries, each with a text, word count,
 * punctuation code, numeric flag, row, column and place marker. It groups consecutive marked
 * entries into clusters and gives each entry a content form code. For every cluster it then picks
 * an axis, rows or columns. Along each line of that axis, and along spans of entries coded 36 to
 * 40, it looks for lines that mix two groups of forms. Entries on such lines get records in two
 * operation arrays handed back through the ref parameters. Listeners registered on the instance
 * receive a stage-opening call and a per-item tick as the passes run.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using TorvoTor.PerfectIt.Tests;

/// <summary>
/// Analyze keeps all of its working state in locals, and the only field it reads is the listener
/// chain, so separate calls never see each other's clusters or forms.
/// </summary>
internal sealed class ConsistencyChecker
{
    /// <summary>
    /// Analyze invokes it in two shapes. Before most passes it calls (0, count, 20, 0), giving the
    /// number of items that pass will walk. For each item it makes a one-argument call (1), which
    /// arrives through the defaults as (1, 0, 0, 0). A listener can tell the two apart by the first
    /// argument.
    /// </summary>
    public delegate void ProgressHandler(int lowerbound = 0, int upperbound = 0, int percentageNow = 0, int milestone = 0);
    /// <summary>
    /// Multicast chain of listeners; it is null while none is registered, which is why each call
    /// site in Analyze tests it before invoking.
    /// </summary>
    private ProgressHandler _reportProgress;
    private string _path = string.Empty;

    /// <summary>
    /// The path is stored as given, with no check for null or empty.
    /// </summary>
    public ConsistencyChecker(string path)
    {
        this._path = path;
    }

    /// <summary>
    /// Appends a listener without a lock: it combines against a snapshot of the field and retries
    /// when another thread changed the field in between, so concurrent adds are not lost. Adding
    /// the same handler twice places it twice in the chain, and it is then called twice per report.
    /// </summary>
    public void AddProgressListener(ProgressHandler reportProgress)
    {
        ProgressHandler current = _reportProgress;
        ProgressHandler previous;
        do
        {
            previous = current;
            ProgressHandler combined = (ProgressHandler)Delegate.Combine(previous, reportProgress);
            // CompareExchange writes combined only if the field still holds previous, and it
            // returns what it found. A different reference means a concurrent change, so the loop
            // takes that value as the new snapshot and combines again.
            current = Interlocked.CompareExchange(ref _reportProgress, combined, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Mirrors the add loop with Delegate.Remove, which takes out the last matching occurrence.
    /// Removing a handler that is not registered leaves the chain unchanged. Removing the only one
    /// sets the field back to null, so Analyze skips reporting.
    /// </summary>
    public void RemoveProgressListener(ProgressHandler reportProgress)
    {
        ProgressHandler current = _reportProgress;
        ProgressHandler previous;
        do
        {
            previous = current;
            ProgressHandler removed = (ProgressHandler)Delegate.Remove(previous, reportProgress);
            current = Interlocked.CompareExchange(ref _reportProgress, removed, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    /// <summary>
    /// Place markers kept in lCellPlace during the first pass: 0 means outside any cluster, INTABLE
    /// an ordinary member, TABLESTART the entry that opened a cluster, 3 the last member recorded
    /// when the cluster closes, and 4 an end-of-row mark.
    /// </summary>
    const int INTABLE = 1;
    const int TABLESTART = 2;

    /// <summary>
    /// Tells whether a content form code, as assigned in the classification pass of Analyze,
    /// belongs to the set tested in a given round of the axis vote. Round 1 accepts form 1, round 2
    /// form 4, round 3 forms 2, 3 and 8, and round 4 forms 6, 10 and 12; any other round number
    /// yields false.
    /// </summary>
    private static bool MatchesCheck(int iRound, int iContent)
    {
        if (iRound == 1)
        {
            return iContent == 1;
        }
        if (iRound == 2)
        {
            return iContent == 4;
        }
        if (iRound == 3)
        {
            return iContent == 3 || iContent == 8 || iContent == 2;
        }
        if (iRound == 4)
        {
            return iContent == 12 || iContent == 6 || iContent == 10;
        }
        return false;
    }

    /// <summary>
    /// Every input array is addressed by entry number from 1 and is also read at neighbouring
    /// positions, including index 0 for the first entry and a few positions after a cluster's last
    /// entry. Only entries 1 to alExpectedParas.Length - 2 are scanned. The returned string is
    /// empty on every path. The two ref arrays are replaced only when lTablesInDoc is positive;
    /// otherwise the caller's arrays come back untouched.
    /// </summary>
    public string Analyze(ref string[,] pstrOperations, ref int[,] plOperations, int[] alExpectedParas, string[] strParaTexts, int[] lWords, int[] lPuncCode, bool[] fNumeric, int[] lColumn, int[] lRow, int[] alPlaceInTable, string[] strFirstWords, int lTablesInDoc)
    {
        int lLoop;
        // alParaType is a recoded copy used for every type test below. The raw codes stay in
        // alExpectedParas, and the span pass reads codes 36 to 40 from there because this copy has
        // merged them into 9.
        int[] alParaType = new int[alExpectedParas.Length];
        // Index 0 is skipped, so alParaType[0] stays 0; codes 36 to 40 all become type 9 and 41
        // becomes 12.
        for (lLoop = 1; lLoop <= alExpectedParas.GetUpperBound(0); lLoop++)
        {
            switch (alExpectedParas[lLoop])
            {
                case 36:
                case 37:
                case 38:
                case 39:
                case 40:
                    {
                        alParaType[lLoop] = 9;
                        break;
                    }
                case 41:
                    {
                        alParaType[lLoop] = 12;
                        break;
                    }
                default:
                    {
                        alParaType[lLoop] = alExpectedParas[lLoop];
                        break;
                    }
            }
        }
        // Cluster arrays are 1-based and sized to hold every cluster the input can form; the
        // caller's upper bound is lowered later to the number of clusters actually found.
        int lClusterBound = Math.Max(lTablesInDoc, alExpectedParas.Length);
        // Per-cluster text, built in the first pass by appending each place-1 member's text.
        string[] strTableTexts = new string[lClusterBound + 1];
        bool[] fTableHasNumber = new bool[lClusterBound + 1];
        // fTitleCells[c, ROWS] is set when a type-9 entry sits in row 1 past column 1, and
        // fTitleCells[c, COLUMNS] when one sits in column 1 below row 1; the axis choice reads
        // both.
        bool[,] fTitleCells = new bool[lClusterBound + 1, 3];
        // lTableParas[c, 1] holds the entry number that opened cluster c and lTableParas[c, 2] its
        // last member. Every later per-cluster loop walks the entries between these two indices.
        int[,] lTableParas = new int[lClusterBound + 1, 3];
        // lTableSize[c, ROWS] and lTableSize[c, COLUMNS] end up as the largest row and column seen
        // among the cluster's place-1 entries, opener included. They size the slot blocks and
        // bound the per-column and per-slot loops.
        int[,] lTableSize = new int[lClusterBound + 1, 3];
        // ROWS and COLUMNS serve as second indices into fTitleCells and lTableSize, and as the
        // axis tag stored in alSlots[s, 1].
        int ROWS = 1;
        int COLUMNS = 2;
        // bBeyondBorder is true when any entry, index 0 and the final one included, carries code
        // 16. The span pass uses it to choose a lookahead distance of 6 instead of 4.
        bool bBeyondBorder = false;
        for (lLoop = 0; lLoop < alExpectedParas.Length; lLoop++)
        {
            if (alExpectedParas[lLoop] == 16)
            {
                bBeyondBorder = true;
                break;
            }
        }
        // With no clusters announced, nothing is computed and the method returns at once with an
        // empty string.
        if (lTablesInDoc > 0)
        {
            // The last entry is left out of all scans: with 10 codes in alExpectedParas, lLastPara
            // is 8 and entries 1 to 8 are visited. The per-entry work arrays are sized lLastPara +
            // 1 so that they can be addressed by entry number.
            int lLastPara = alExpectedParas.Length - 2;
            int[] lCellPlace = new int[lLastPara + 1];
            int[] lParaSize = new int[lLastPara + 1];
            int[] lTableOf = new int[lLastPara + 1];
            int[] lContent = new int[lLastPara + 1];
            bool[] fEndOfRow = new bool[lLastPara + 1];
            int lTables = 0;
            // Opens the first pass with lLastPara items; one tick follows per entry.
            if (_reportProgress != null)
            {
                _reportProgress(0, lLastPara, 20, 0);
            }
            // First pass: walks the entries in order and builds clusters from the place markers,
            // counting them in lTables. For each cluster it records the first and last entry, the
            // size, whether there is a numeric member, and the title flags.
            for (int lScan = 1; lScan <= lLastPara; lScan++)
            {
                if (_reportProgress != null)
                {
                    _reportProgress(1);
                }
                bool bNewTable = false;
                // A value of 1 opens or continues a cluster; any other positive value marks the
                // entry with form 4 and as an end-of-row mark. Zero closes the running cluster.
                if (alPlaceInTable[lScan] > 0)
                {
                    switch (alPlaceInTable[lScan])
                    {
                        case 1:
                            {
                                // The paragraph size is measured only for entries with text. An
                                // empty or null text leaves it 0, which never matches the size-3
                                // test in the classification pass.
                                if (!(string.IsNullOrEmpty(strParaTexts[lScan])))
                                {
                                    TextAdjuster lpText = new TextAdjuster(strParaTexts[lScan]);
                                    lParaSize[lScan] = lpText.GetParaSize(0);
                                }
                                lCellPlace[lScan] = INTABLE;
                                // An entry that does not qualify to open a cluster is attached to
                                // the most recently opened one, even when the previous entry was
                                // outside any cluster.
                                if (lRow[lScan] <= 1 && lColumn[lScan] <= 1)
                                {
                                    // A new cluster starts only when the previous entry was
                                    // outside any cluster and not an end-of-row mark, and this one
                                    // is at most at row 1 and column 1.
                                    if (lCellPlace[lScan - 1] == 0 && !fEndOfRow[lScan - 1])
                                    {
                                        lCellPlace[lScan] = TABLESTART;
                                        bNewTable = true;
                                    }
                                }
                                // The opening entry only records the start index. It is not tested
                                // for title cells or numeric content, so those flags depend on the
                                // other members.
                                if (bNewTable)
                                {
                                    lTables++;
                                    lTableParas[lTables, 1] = lScan;
                                }
                                else
                                {
                                    if (lRow[lScan] == 1)
                                    {
                                        if (lColumn[lScan] > 1)
                                        {
                                            if (alParaType[lScan] == 9)
                                            {
                                                fTitleCells[lTables, ROWS] = true;
                                            }
                                        }
                                    }
                                    else if (lColumn[lScan] == 1)
                                    {
                                        if (lRow[lScan] > 1)
                                        {
                                            if (alParaType[lScan] == 9)
                                            {
                                                fTitleCells[lTables, COLUMNS] = true;
                                            }
                                        }
                                    }
                                    // A single numeric member marks the whole cluster, which
                                    // enables round 1 of the axis vote.
                                    if (fNumeric[lScan])
                                    {
                                        fTableHasNumber[lTables] = true;
                                    }
                                }
                                // lTableOf records the cluster number for each place-1 entry.
                                lTableOf[lScan] = lTables;
                                // Tracks the cluster's largest row (ROWS) and largest column
                                // (COLUMNS); later stages size per-cluster slots
                                // from these maxima.
                                if (lRow[lScan] > lTableSize[lTables, ROWS])
                                {
                                    lTableSize[lTables, ROWS] = lRow[lScan];
                                }
                                if (lColumn[lScan] > lTableSize[lTables, COLUMNS])
                                {
                                    lTableSize[lTables, COLUMNS] = lColumn[lScan];
                                }
                                // Appends the member's text wrapped on both sides by the same
                                // resolved string. A null starting value concatenates as empty in
                                // C#.
                                strTableTexts[lTables] = strTableTexts[lTables] + ResourceLoader.ResolveString(1376139890) + strParaTexts[lScan] + ResourceLoader.ResolveString(1376139890);
                                break;
                            }
                        // Any positive place value other than 1 is an end-of-row mark. It gets
                        // place 4, is not counted in any cluster and does not change the size. Its
                        // nonzero place still keeps the cluster open and blocks the next entry
                        // from opening a new cluster.
                        default:
                            {
                                lCellPlace[lScan] = 4;
                                fEndOfRow[lScan] = true;
                                break;
                            }
                    }
                }
                else
                {
                    // A place of zero or below closes the cluster the previous entry belonged to,
                    // if any. When that previous entry carries code 16, the end is set two entries
                    // back. For example, with members 5 and 6, entry 6 coded 16 and entry 7
                    // outside, the cluster ends at 5 and entry 5 is re-marked 3.
                    lCellPlace[lScan] = 0;
                    // The guard keeps index lScan - 1 at 1 or above, so entry 1 being outside
                    // never closes anything.
                    if (lScan > 1)
                    {
                        if (lCellPlace[lScan - 1] > 0)
                        {
                            if (alExpectedParas[lScan - 1] == 16)
                            {
                                lTableParas[lTables, 2] = lScan - 2;
                                lCellPlace[lScan - 2] = 3;
                            }
                            else
                            {
                                lTableParas[lTables, 2] = lScan - 1;
                                lCellPlace[lScan - 1] = 3;
                            }
                        }
                    }
                }
            }
            // A cluster still open when entry lLastPara is reached never gets an end index; its
            // lTableParas[c, 2] stays 0 and the later loops over its members run zero times. The
            // announced count is lowered to the number found, so 3 announced and 2 found gives 2.
            // If the scan found more than announced, the count stays and clusters past it are
            // ignored by all later stages.
            if (lTables <= lTablesInDoc)
            {
                lTablesInDoc = lTables;
            }
            // Opens the classification pass, again with one tick per entry.
            if (_reportProgress != null)
            {
                _reportProgress(0, lLastPara, 20, 0);
            }
            // strCompareText survives across slots and clusters. It is only assigned when a form-4
            // entry with punctuation code 2 or 11 is examined in the slot walk.
            string strCompareText = String.Empty;
            // Classification pass: every entry with a nonzero place, end-of-row marks included,
            // gets a content form in lContent. The form comes from its word count, text length,
            // punctuation code, paragraph size and numeric flags. Entries outside clusters keep
            // form 0.
            for (int lScan = 1; lScan <= lLastPara; lScan++)
            {
                if (_reportProgress != null)
                {
                    _reportProgress(1);
                }
                int iReturn = 0;
                if (lCellPlace[lScan] > 0)
                {
                    if (lContent[lScan] != 12)
                    {
                        // hold is the caller's word count, and si is the text length, which stays
                        // 0 when the text is null or empty.
                        int hold = lWords[lScan];
                        string strCellText = String.Empty;
                        int si = 0;
                        if (!(string.IsNullOrEmpty(strParaTexts[lScan])))
                        {
                            strCellText = string.Copy(strParaTexts[lScan]);
                            si = strCellText.Length;
                        }
                        // bFlagNoMid marks short entries. Three words and 20 characters set it
                        // through the fewer-than-4 test, while 4 words need fewer than 14
                        // characters. Exactly 5 words need a punctuation code of 1 or more other
                        // than 11, plus fewer than 15 characters. Six or more words need fewer
                        // than 8 characters, and under 2 words it stays false.
                        bool bFlagNoMid = false;
                        if (hold >= 2)
                        {
                            if (hold < 5)
                            {
                                if (si < 14)
                                {
                                    bFlagNoMid = true;
                                }
                                else if (hold < 4)
                                {
                                    bFlagNoMid = true;
                                }
                            }
                            else if (hold == 5)
                            {
                                if (lPuncCode[lScan] >= 1)
                                {
                                    if (lPuncCode[lScan] != 11)
                                    {
                                        if (si < 15)
                                        {
                                            bFlagNoMid = true;
                                        }
                                        else if (hold < 5)
                                        {
                                            bFlagNoMid = true;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (si < 8)
                                {
                                    bFlagNoMid = true;
                                }
                            }
                        }
                        // Priority order is: the caller's numeric flag, then fewer than 2 words,
                        // then the length test, then the word-type checks.
                        if (fNumeric[lScan])
                        {
                            iReturn = 1;
                        }
                        else if (hold < 2)
                        {
                            iReturn = 0;
                        }
                        else if (bFlagNoMid)
                        {
                            // A short entry with punctuation code 11 becomes form 4 when it has
                            // more than 3 characters and form 0 otherwise; any other short entry
                            // becomes form 2.
                            if (lPuncCode[lScan] == 11)
                            {
                                if (si > 3)
                                {
                                    iReturn = 4;
                                }
                                else
                                {
                                    iReturn = 0;
                                }
                            }
                            else
                            {
                                iReturn = 2;
                            }
                        }
                        else
                        {
                            // Longer entries with paragraph size 3 get form 10 with punctuation
                            // 11, or form 6 otherwise. Punctuation codes 2 to 7 give form 3.
                            // Anything else becomes 9 when the first word or the last
                            // whitespace-separated token is numeric, and 8 otherwise.
                            if (lParaSize[lScan] == 3)
                            {
                                if (lPuncCode[lScan] == 11)
                                {
                                    iReturn = 10;
                                }
                                else
                                {
                                    iReturn = 6;
                                }
                            }
                            else if (lPuncCode[lScan] == 2)
                            {
                                iReturn = 3;
                            }
                            else if (lPuncCode[lScan] > 2 && lPuncCode[lScan] < 8)
                            {
                                iReturn = 3;
                            }
                            else
                            {
                                // Tests the caller's first word with TextAdjuster.IsNumeric before
                                // splitting the text itself.
                                TextAdjuster lpText = new TextAdjuster(strFirstWords[lScan]);
                                if (lpText.IsNumeric())
                                {
                                    iReturn = 9;
                                }
                                else
                                {
                                    // Split() with no arguments splits on whitespace, so the last
                                    // element is the final token; for "Total 45" that is "45" and
                                    // the form is 9. Text ending in whitespace yields an empty
                                    // last element.
                                    string[] strWords = strCellText.Split();
                                    lpText = new TextAdjuster(strWords[strWords.GetUpperBound(0)]);
                                    if (lpText.IsNumeric())
                                    {
                                        iReturn = 9;
                                    }
                                    else
                                    {
                                        iReturn = 8;
                                    }
                                }
                            }
                        }
                        // After this pass forms are 0, 1, 2, 3, 4, 6, 8, 9 or 10; form 12 is
                        // introduced only by the next pass.
                        lContent[lScan] = iReturn;
                    }
                }
            }
            if (_reportProgress != null)
            {
                _reportProgress(0, lLastPara, 20, 0);
            }
            // Runs of entries in one cell (same column and row) are looked at from the end of
            // each run backward; a run with more than one word-type form, or with an unclassified
            // entry, is marked 12 throughout.
            for (int lScan = 2; lScan <= lLastPara - 2; lScan++)
            {
                if (_reportProgress != null)
                {
                    _reportProgress(1);
                }
                // The cell-run pass looks from lScan = 2 to lLastPara - 2, so both neighbours
                // exist. An entry triggers the backward walk only when it shares row and column
                // with the previous entry and the next entry is in another cell. That is, it must
                // end a run of at least two.
                if (lCellPlace[lScan] > 0)
                {
                    if (lColumn[lScan] == lColumn[lScan - 1])
                    {
                        if (lRow[lScan] == lRow[lScan - 1])
                        {
                            if (lColumn[lScan] != lColumn[lScan + 1] || lRow[lScan] != lRow[lScan + 1])
                            {
                                // Walking back from the run's end, the first sentence-like entry
                                // (forms 2, 3, 6, 8, 10) keeps its form and each further one
                                // becomes 12. For forms 3, 8, 3 at entries 10, 11, 12, entry 12
                                // stays 3 while 11 and 10 become 12.
                                int iSentenceParas = 0;
                                int iRow = lRow[lScan];
                                int iColumn = lColumn[lScan];
                                for (int iBack = 0; iBack <= lScan; iBack++)
                                {
                                    int iIndex = lScan - iBack;
                                    if (lColumn[iIndex] != iColumn || lRow[iIndex] != iRow)
                                    {
                                        break;
                                    }
                                    // Entries with code 17 are passed over without being counted
                                    // or judged, though they still count toward the eight-entry
                                    // limit below.
                                    if (alExpectedParas[iIndex] != 17)
                                    {
                                        if (lContent[iIndex] == 3 || lContent[iIndex] == 8 || lContent[iIndex] == 2 || lContent[iIndex] == 10 || lContent[iIndex] == 6)
                                        {
                                            iSentenceParas += 1;
                                            if (iSentenceParas > 1)
                                            {
                                                lContent[iIndex] = 12;
                                            }
                                        }
                                        else if (lContent[iIndex] == 0)
                                        {
                                            // A form-0 entry turns every run entry before the
                                            // run's end into 12, leaving the end entry itself as
                                            // it was, and the walk goes on.
                                            for (int iCount = 1; iCount <= lScan; iCount++)
                                            {
                                                int iIndexWay = lScan - iCount;
                                                if (lColumn[iIndexWay] == iColumn && lRow[iIndexWay] == iRow)
                                                {
                                                    lContent[iIndexWay] = 12;
                                                }
                                                else
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Any other form, such as 1, 4 or 9, turns the whole
                                            // run, end entry included, into 12 and stops the walk.
                                            for (int iCount = 0; iCount <= lScan; iCount++)
                                            {
                                                int iIndexWay = lScan - iCount;
                                                if (lColumn[iIndexWay] == iColumn && lRow[iIndexWay] == iRow)
                                                {
                                                    lContent[iIndexWay] = 12;
                                                }
                                                else
                                                {
                                                    break;
                                                }
                                            }
                                            break;
                                        }
                                    }
                                    // A run that reaches an eighth examined entry, or a sixth
                                    // sentence-like one, is also marked 12 throughout.
                                    if (iBack == 7 || iSentenceParas == 6)
                                    {
                                        for (int iCount = 0; iCount <= lScan; iCount++)
                                        {
                                            int iIndexWay = lScan - iCount;
                                            if (lColumn[iIndexWay] == iColumn && lRow[iIndexWay] == iRow)
                                            {
                                                lContent[iIndexWay] = 12;
                                            }
                                            else
                                            {
                                                break;
                                            }
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Second-dimension indices for alTally: per column, ONESENTENCE counts forms 3 and 8,
            // SENTENCES counts forms 6 and 10, and TITLES counts type-9 entries.
            int ONESENTENCE = 1;
            int SENTENCES = 2;
            int TITLES = 3;
            // Every cluster that gets tallied replaces this first allocation before using it, so
            // its size does not bound the column index.
            int[,] alTally = new int[lTablesInDoc + 1, 6];
            for (int lScan = 1; lScan <= lTablesInDoc; lScan++)
            {
                bool flgAdjust = false;
                // Rebalancing applies only to clusters with more than 4 rows; the tally is
                // rebuilt per cluster and indexed by column.
                if (lTableSize[lScan, ROWS] > 4)
                {
                    flgAdjust = true;
                    alTally = new int[lTableSize[lScan, COLUMNS] + 1, 6];
                    // Only entries between the cluster's first and last index are tallied, per
                    // column; forms other than 3, 6, 8 and 10 are not counted.
                    for (int i = lTableParas[lScan, 1]; i <= lTableParas[lScan, 2]; i++)
                    {
                        if (alParaType[i] == 9)
                        {
                            alTally[lColumn[i], TITLES] = alTally[lColumn[i], TITLES] + 1;
                        }
                        else if (lContent[i] == 3)
                        {
                            alTally[lColumn[i], ONESENTENCE] = alTally[lColumn[i], ONESENTENCE] + 1;
                        }
                        else if (lContent[i] == 8)
                        {
                            alTally[lColumn[i], ONESENTENCE] = alTally[lColumn[i], ONESENTENCE] + 1;
                        }
                        else if (lContent[i] == 6)
                        {
                            alTally[lColumn[i], SENTENCES] = alTally[lColumn[i], SENTENCES] + 1;
                        }
                        else if (lContent[i] == 10)
                        {
                            alTally[lColumn[i], SENTENCES] = alTally[lColumn[i], SENTENCES] + 1;
                        }
                    }
                }
                if (flgAdjust)
                {
                    for (int iValue = 1; iValue <= lTableSize[lScan, COLUMNS]; iValue++)
                    {
                        int iReturn = 0;
                        // iTotal is the cluster's row count minus the column's type-9 count. If
                        // either group count already equals it, the column is skipped. It is also
                        // skipped when iTotal is 0, which keeps the percentage tests from dividing
                        // by zero.
                        int iTotal = lTableSize[lScan, ROWS] - alTally[iValue, TITLES];
                        if (iTotal != alTally[iValue, ONESENTENCE] && iTotal != alTally[iValue, SENTENCES])
                        {
                            if (iTotal != 0)
                            {
                                // If more than 80% of the non-type-9 entries in one column
                                // use one form, a lone entry of the opposite form there is flipped
                                // to match. For example, with 5 counted entries and 1 in column
                                // SENTENCES: 4*100/5 = 80 does not pass, so nothing changes.
                                if ((alTally[iValue, ONESENTENCE] * 100) / iTotal > 80)
                                {
                                    // iReturn names the group to be flipped, the opposite of the
                                    // dominant one. Take 10 rows, no type-9 entries, 9 single-form
                                    // and 1 multi-form: 900 / 10 = 90 passes. iReturn becomes
                                    // SENTENCES, and every form-6 or form-10 entry in the column
                                    // becomes a flip candidate.
                                    iReturn = SENTENCES;
                                }
                                else if ((alTally[iValue, SENTENCES] * 100) / iTotal > 80)
                                {
                                    iReturn = ONESENTENCE;
                                }
                            }
                        }
                        if (iReturn != 0)
                        {
                            // Every non-type-9 entry of the minority group in this column is
                            // tested; flgAdjust is reused here as the per-entry decision.
                            for (int i = lTableParas[lScan, 1]; i <= lTableParas[lScan, 2]; i++)
                            {
                                if (iValue == lColumn[i])
                                {
                                    if (alParaType[i] != 9)
                                    {
                                        flgAdjust = false;
                                        if (lContent[i] == 3)
                                        {
                                            if (iReturn == ONESENTENCE)
                                            {
                                                flgAdjust = true;
                                            }
                                        }
                                        else if (lContent[i] == 8)
                                        {
                                            if (iReturn == ONESENTENCE)
                                            {
                                                flgAdjust = true;
                                            }
                                        }
                                        else if (lContent[i] == 6)
                                        {
                                            if (iReturn == SENTENCES)
                                            {
                                                flgAdjust = true;
                                            }
                                        }
                                        else if (lContent[i] == 10)
                                        {
                                            if (iReturn == SENTENCES)
                                            {
                                                flgAdjust = true;
                                            }
                                        }
                                        if (flgAdjust)
                                        {
                                            int iRow = lRow[i];
                                            // The flip is skipped when another entry with the same
                                            // row already uses the same form.
                                            for (int j = lTableParas[lScan, 1]; j <= lTableParas[lScan, 2]; j++)
                                            {
                                                if (iRow == lRow[j])
                                                {
                                                    if (j != i)
                                                    {
                                                        if (alParaType[j] != 9)
                                                        {
                                                            if (lContent[j] == lContent[i])
                                                            {
                                                                flgAdjust = false;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            if (flgAdjust)
                                            {
                                                // Flips swap 3 with 6 and 8 with 10, moving the
                                                // entry between the ONESENTENCE and SENTENCES
                                                // groups.
                                                if (lContent[i] == 3)
                                                {
                                                    lContent[i] = 6;
                                                }
                                                else if (lContent[i] == 8)
                                                {
                                                    lContent[i] = 10;
                                                }
                                                else if (lContent[i] == 6)
                                                {
                                                    lContent[i] = 3;
                                                }
                                                else if (lContent[i] == 10)
                                                {
                                                    lContent[i] = 8;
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
            // pflgAdjust[c] true means the cluster is read along rows, and false means along
            // columns. A cluster for which no rule below decides keeps the default false.
            bool[] pflgAdjust = new bool[lTablesInDoc + 1];
            if (_reportProgress != null)
            {
                _reportProgress(0, lTablesInDoc, 20, 0);
            }
            for (int lScan = 1; lScan <= lTablesInDoc; lScan++)
            {
                if (_reportProgress != null)
                {
                    _reportProgress(1);
                }
                bool flgAdjust = false;
                // Chooses the axis per cluster: pflgAdjust true groups occurrences by row, false
                // by column. Single-row and single-column clusters decide it first, then the
                // title-cell flags, then the four check rounds.
                if (lTableSize[lScan, ROWS] == 1)
                {
                    flgAdjust = true;
                    pflgAdjust[lScan] = true;
                }
                else if (lTableSize[lScan, COLUMNS] == 1)
                {
                    flgAdjust = true;
                    pflgAdjust[lScan] = false;
                }
                // With only column-title flags, a cluster of more than 2 columns is read by row
                // and a narrower one by column. With only row-title flags, more than 2 rows gives
                // column reading and fewer gives row. When both flags are set neither rule applies
                // and the vote decides. For example, 3 rows by 4 columns with column-title flags
                // only is read by row.
                if (flgAdjust == false)
                {
                    if (fTitleCells[lScan, COLUMNS])
                    {
                        if (!fTitleCells[lScan, ROWS])
                        {
                            flgAdjust = true;
                            if (lTableSize[lScan, COLUMNS] > 2)
                            {
                                pflgAdjust[lScan] = true;
                            }
                            else
                            {
                                pflgAdjust[lScan] = false;
                            }
                        }
                    }
                    else if (fTitleCells[lScan, ROWS])
                    {
                        flgAdjust = true;
                        if (lTableSize[lScan, ROWS] > 2)
                        {
                            pflgAdjust[lScan] = false;
                        }
                        else
                        {
                            pflgAdjust[lScan] = true;
                        }
                    }
                }
                if (flgAdjust == false)
                {
                    // Round 1 runs only for clusters with a numeric cell; rounds 2 to 4
                    // always run, and the first round that finds agreement decides the axis.
                    for (int iRound = 1; iRound <= 4; iRound++)
                    {
                        // Round 1 is skipped for a cluster with no numeric member.
                        bool flgCheck = false;
                        if (iRound == 1)
                        {
                            if (fTableHasNumber[lScan])
                            {
                                flgCheck = true;
                            }
                        }
                        else
                        {
                            flgCheck = true;
                        }
                        if (flgCheck)
                        {
                            bool flgDoReverse = false;
                            bool flgDo = false;
                            // A member matching the round at row 2 past column 1 sets flgDo only
                            // when every other member of its column below row 1 also matches. A
                            // member matching at column 2 below row 1 does the same for its row
                            // through flgDoReverse. Column agreement gives column reading and row
                            // agreement row reading. In round 2, forms 4 at row 2 column 3 and row
                            // 3 column 3, with no other column-3 members below row 1, give column
                            // reading.
                            for (int i = lTableParas[lScan, 1]; i <= lTableParas[lScan, 2]; i++)
                            {
                                flgCheck = MatchesCheck(iRound, lContent[i]);
                                if (flgCheck)
                                {
                                    // A member at row 2 column 2 is tested only along its column,
                                    // because the column-2 branch is reached only from other rows.
                                    if (lRow[i] == 2)
                                    {
                                        if (lColumn[i] > 1)
                                        {
                                            for (int j = lTableParas[lScan, 1]; j <= lTableParas[lScan, 2]; j++)
                                            {
                                                if (lColumn[j] == lColumn[i])
                                                {
                                                    if (lRow[j] > 1)
                                                    {
                                                        if (j != i)
                                                        {
                                                            if (MatchesCheck(iRound, lContent[j]))
                                                            {
                                                                // flgDo turns true only when at least one other
                                                                // member was compared; a single mismatch clears it
                                                                // and ends the inner scan.
                                                                flgDo = true;
                                                            }
                                                            else
                                                            {
                                                                flgDo = false;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else if (lColumn[i] == 2)
                                    {
                                        if (lRow[i] > 1)
                                        {
                                            for (int j = lTableParas[lScan, 1]; j <= lTableParas[lScan, 2]; j++)
                                            {
                                                if (lRow[j] == lRow[i])
                                                {
                                                    if (lColumn[j] > 1)
                                                    {
                                                        if (j != i)
                                                        {
                                                            if (MatchesCheck(iRound, lContent[j]))
                                                            {
                                                                flgDoReverse = true;
                                                            }
                                                            else
                                                            {
                                                                flgDoReverse = false;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                // The first member whose check succeeds decides the axis and ends
                                // the round, and the outer loop then stops before the later
                                // rounds.
                                if (flgDo)
                                {
                                    flgAdjust = true;
                                    pflgAdjust[lScan] = false;
                                    break;
                                }
                                if (flgDoReverse)
                                {
                                    flgAdjust = true;
                                    pflgAdjust[lScan] = true;
                                    break;
                                }
                            }
                        }
                        if (flgAdjust)
                        {
                            break;
                        }
                    }
                }
            }
            // Each cluster gets one slot per line along its chosen axis, so the total is the sum
            // of row counts for row-read clusters and column counts for column-read ones.
            int iTotalElements = 0;
            for (int iScan = 1; iScan <= lTablesInDoc; iScan++)
            {
                if (pflgAdjust[iScan])
                {
                    iTotalElements += lTableSize[iScan, ROWS];
                }
                else
                {
                    iTotalElements += lTableSize[iScan, COLUMNS];
                }
            }
            // alSlots is 1-based. Per slot, column 1 holds the axis tag and 2 the line number,
            // while 3 and 4 hold the first and last entry. Columns 5 and 6 count the two form
            // groups, 7 holds the cluster, and 8 counts how many line starts were seen.
            int[,] alSlots = new int[iTotalElements + 1, 9];
            // alTitleSpans gives each cluster ten rows, one per code 36 to 40 plus a mirror row
            // per code. Column 1 holds the code, 3 and 4 the first and last entry, 5 and 6 the
            // group counts, and 7 the cluster.
            int[,] alTitleSpans = new int[lTablesInDoc * 10 + 1, 8];
            // alInsUnit per entry holds iOCount for the group of forms 2, 3 and 6, and iINSM for
            // forms 4, 8 and 10. It holds 13 for an entry excluded from grouping, and 0 when never
            // assigned.
            int[] alInsUnit = new int[lLastPara + 1];
            // Entries flagged in fKeepOut are treated as agreeing, and so left out of grouping,
            // when their cluster is read by column.
            bool[] fKeepOut = new bool[lLastPara + 1];
            // alOperations and strOperations become the outputs, with four columns each per entry.
            int[,] alOperations = new int[lLastPara + 1, 4];
            string[,] strOperations = new string[lLastPara + 1, 4];
            // iOCount and iINSM are the two group tags written to alInsUnit, not counters.
            int iOCount = 1;
            int iINSM = 2;
            int iSlot = 0;
            // iElementOffset is the number of slots used by earlier clusters, so slot
            // iElementOffset + n is line n of the current cluster.
            int iElementOffset = 0;
            if (_reportProgress != null)
            {
                _reportProgress(0, lTablesInDoc, 20, 0);
            }
            // Main per-cluster loop. It sets up slots, counts line starts and finds each slot's
            // first and last type-12 entry. It then tests the slots and the code 36 to 40 spans
            // for mixed groups and writes the operations.
            for (int lScan = 1; lScan <= lTablesInDoc; lScan++)
            {
                if (_reportProgress != null)
                {
                    _reportProgress(1);
                }
                int iReturn = 0;
                if (pflgAdjust[lScan])
                {
                    iReturn = lTableSize[lScan, ROWS];
                }
                else
                {
                    iReturn = lTableSize[lScan, COLUMNS];
                }
                // iReturn here is the number of lines along the chosen axis.
                for (int iSlotNo = iElementOffset + 1; iSlotNo <= iElementOffset + iReturn; iSlotNo++)
                {
                    if (pflgAdjust[lScan])
                    {
                        alSlots[iSlotNo, 1] = ROWS;
                    }
                    else
                    {
                        alSlots[iSlotNo, 1] = COLUMNS;
                    }
                    alSlots[iSlotNo, 2] = iSlotNo - iElementOffset;
                    alSlots[iSlotNo, 7] = lScan;
                }
                // Counts how often an entry begins a new position on its line. Read by row, an
                // entry counts when its column is past the previous entry's, when the previous
                // entry has code 16, or when it wraps back to column 1. Read by column, any change
                // of column from the previous entry counts, comparing two back when the previous
                // entry's type is 16.
                for (int iSlotNo = iElementOffset + 1; iSlotNo <= iElementOffset + iReturn; iSlotNo++)
                {
                    for (int i = lTableParas[lScan, 1]; i <= lTableParas[lScan, 2]; i++)
                    {
                        bool flgRing = false;
                        if (pflgAdjust[lScan])
                        {
                            if (lRow[i] + iElementOffset == iSlotNo)
                            {
                                flgRing = true;
                            }
                        }
                        else if (lColumn[i] + iElementOffset == iSlotNo)
                        {
                            flgRing = true;
                        }
                        if (flgRing)
                        {
                            // The first member is compared with the entry just before the cluster,
                            // which may add a start. For row reading, members at (row 1, column 1)
                            // and (row 1, column 2) give the second a start because 2 ≥ 1 + 1.
                            if (pflgAdjust[lScan])
                            {
                                if (lColumn[i] >= lColumn[i - 1] + 1 || alExpectedParas[i - 1] == 16 || lColumn[i] == 1 && lColumn[i - 1] > 1)
                                {
                                    alSlots[iSlotNo, 8] += 1;
                                }
                            }
                            else if (alParaType[i - 1] == 16)
                            {
                                if (lColumn[i] != lColumn[i - 2])
                                {
                                    alSlots[iSlotNo, 8] += 1;
                                }
                            }
                            else if (lColumn[i] != lColumn[i - 1])
                            {
                                alSlots[iSlotNo, 8] += 1;
                            }
                        }
                    }
                }
                // The spread of start counts across this cluster's slots feeds iMinStart below.
                int iStartsMin = alSlots[iElementOffset + 1, 8];
                int iStartsMax = iStartsMin;
                for (int iSlotNo = iElementOffset + 1; iSlotNo <= iElementOffset + iReturn; iSlotNo++)
                {
                    if (alSlots[iSlotNo, 8] < iStartsMin)
                    {
                        iStartsMin = alSlots[iSlotNo, 8];
                    }
                    if (alSlots[iSlotNo, 8] > iStartsMax)
                    {
                        iStartsMax = alSlots[iSlotNo, 8];
                    }
                }
                int iMinStart = 0;
                if (iStartsMin != iStartsMax)
                {
                    // iMinStart is the minimum value on the other axis an occurrence must reach to
                    // start a slot; it rises above 1 only when the last slot has the fewest
                    // starts.
                    if (alSlots[iElementOffset + iReturn, 8] == iStartsMin)
                    {
                        // Start counts of 3, 3 and 1, with the last slot lowest, give iMinStart =
                        // 3 - 1 + 1 = 3. On row reading, only a type-12 entry at column 3 or later
                        // can then open a row's slot.
                        iMinStart = iStartsMax - iStartsMin + 1;
                    }
                    else if (alSlots[iElementOffset + iReturn, 8] == iStartsMax)
                    {
                        iMinStart = 1;
                    }
                    else
                    {
                        iMinStart = 1;
                    }
                }
                else
                {
                    iMinStart = 1;
                }
                // Fills alSlots columns 3 and 4. The first type-12 entry that reaches iMinStart on
                // the other axis opens its slot, and each later type-12 entry on that line
                // overwrites the end. A slot whose opener is its only type-12 entry therefore ends
                // at 0, and its walk below runs no steps.
                for (int i = lTableParas[lScan, 1]; i <= lTableParas[lScan, 2]; i++)
                {
                    if (alParaType[i] == 12 || alParaType[i] == 17)
                    {
                        // An entry of type 12 or 17 at column 1, directly before a code 16 entry
                        // in a cluster with more than one column, is flagged so the column axis
                        // keeps it out of change marking.
                        if (alParaType[i + 1] == 16)
                        {
                            if (lColumn[i] == 1)
                            {
                                if (lTableSize[lScan, COLUMNS] > 1)
                                {
                                    fKeepOut[i] = true;
                                    if (alParaType[i] == 17)
                                    {
                                        if (alParaType[i - 1] == 12)
                                        {
                                            fKeepOut[i - 1] = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    bool flgRing = false;
                    if (pflgAdjust[lScan])
                    {
                        if (alSlots[iElementOffset + lRow[i], 3] == 0)
                        {
                            flgRing = true;
                        }
                    }
                    else if (alSlots[iElementOffset + lColumn[i], 3] == 0)
                    {
                        flgRing = true;
                    }
                    // Entries of other types on a slot not yet opened are ignored here.
                    if (flgRing)
                    {
                        if (alParaType[i] == 12)
                        {
                            if (pflgAdjust[lScan])
                            {
                                if (lColumn[i] >= iMinStart)
                                {
                                    alSlots[iElementOffset + lRow[i], 3] = i;
                                }
                            }
                            else if (lRow[i] >= iMinStart)
                            {
                                alSlots[iElementOffset + lColumn[i], 3] = i;
                            }
                        }
                    }
                    else if (alParaType[i] == 12)
                    {
                        if (pflgAdjust[lScan])
                        {
                            alSlots[iElementOffset + lRow[i], 4] = i;
                        }
                        else
                        {
                            alSlots[iElementOffset + lColumn[i], 4] = i;
                        }
                    }
                }
                // Walks each slot once, starting from the entry recorded as its first; iSlot is
                // set here and read throughout the walk.
                for (int i = lTableParas[lScan, 1]; i <= lTableParas[lScan, 2]; i++)
                {
                    bool flgRing = false;
                    if (pflgAdjust[lScan])
                    {
                        if (alSlots[iElementOffset + lRow[i], 3] == i)
                        {
                            flgRing = true;
                            iSlot = iElementOffset + lRow[i];
                        }
                    }
                    else if (alSlots[iElementOffset + lColumn[i], 3] == i)
                    {
                        flgRing = true;
                        iSlot = iElementOffset + lColumn[i];
                    }
                    if (flgRing)
                    {
                        // flgCheck1 and flgCheck2 record whether each group has a member. UCHyph
                        // records whether a form-1 entry has been seen, and UnPunc whether a form
                        // 6 or 12 has been seen. iLoops counts forms 1 and 4 for the conflict
                        // test.
                        bool UnPunc = false;
                        bool flgCheck1 = false;
                        bool flgCheck2 = false;
                        bool UCHyph = false;
                        int iLoops = 0;
                        // Only entries on the slot's own line are judged; other members between
                        // the first and last index are passed over.
                        for (int j = alSlots[iSlot, 3]; j <= alSlots[iSlot, 4]; j++)
                        {
                            flgRing = false;
                            if (pflgAdjust[lScan])
                            {
                                if (lRow[j] == alSlots[iSlot, 2])
                                {
                                    flgRing = true;
                                }
                            }
                            else if (lColumn[j] == alSlots[iSlot, 2])
                            {
                                flgRing = true;
                            }
                            if (flgRing)
                            {
                                bool isok = false;
                                // Some mixes drop the slot: a form 1 together with another form 1
                                // or a form 4, in either order. So does a form 6 or 12 together
                                // with a form 1 or 4, in either order. For forms 6 then 4, the
                                // first sets UnPunc with iLoops 0; the second raises iLoops, and
                                // the still-set UnPunc makes isok true.
                                if (lContent[j] == 1)
                                {
                                    if (iLoops > 0)
                                    {
                                        isok = true;
                                    }
                                    else
                                    {
                                        iLoops += 1;
                                        UCHyph = true;
                                    }
                                }
                                else if (lContent[j] == 12)
                                {
                                    UnPunc = true;
                                }
                                else if (lContent[j] == 6)
                                {
                                    UnPunc = true;
                                }
                                else if (lContent[j] == 4)
                                {
                                    if (UCHyph)
                                    {
                                        isok = true;
                                    }
                                    else
                                    {
                                        iLoops += 1;
                                    }
                                }
                                if (UnPunc)
                                {
                                    if (iLoops > 0)
                                    {
                                        isok = true;
                                    }
                                }
                                // Only entries with punctuation code 2 or 11 can join a group;
                                // others are set to 13.
                                if (isok == false)
                                {
                                    if (lPuncCode[j] == 2 || lPuncCode[j] == 11)
                                    {
                                        flgRing = false;
                                        if (lContent[j] == 4)
                                        {
                                            strCompareText = strParaTexts[j];
                                        }
                                        // Read by row, flgRing ends true when every other
                                        // same-type entry in the entry's column has the same form.
                                        // For form 4, it is also true when a same-type entry with
                                        // identical text is met before any mismatch. Such an entry
                                        // agrees across the cluster and is set to 13. With no
                                        // other same-type entry in the column it stays false. Read
                                        // by column, only the form-4 text match applies.
                                        for (int k = lTableParas[lScan, 1]; k <= lTableParas[lScan, 2]; k++)
                                        {
                                            if (pflgAdjust[lScan])
                                            {
                                                if (lColumn[k] == lColumn[j])
                                                {
                                                    if (alParaType[k] == alParaType[j])
                                                    {
                                                        if (k != j)
                                                        {
                                                            if (lContent[j] == 4)
                                                            {
                                                                if (strCompareText == strParaTexts[k])
                                                                {
                                                                    flgRing = true;
                                                                    break;
                                                                }
                                                            }
                                                            if (lContent[k] == lContent[j])
                                                            {
                                                                flgRing = true;
                                                            }
                                                            else
                                                            {
                                                                flgRing = false;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (lRow[k] == lRow[j])
                                                {
                                                    if (alParaType[k] == alParaType[j])
                                                    {
                                                        if (k != j)
                                                        {
                                                            if (lContent[j] == 4)
                                                            {
                                                                if (strCompareText == strParaTexts[k])
                                                                {
                                                                    flgRing = true;
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // On column reading, an entry flagged in fKeepOut is
                                        // always treated as agreeing and so set to 13.
                                        if (fKeepOut[j])
                                        {
                                            if (!pflgAdjust[lScan])
                                            {
                                                flgRing = true;
                                            }
                                        }
                                        // A type-12 entry with form 2, 3 or 6 joins the iOCount
                                        // group, and one with form 4, 8 or 10 joins iINSM, each
                                        // raising the slot's count. Forms 9 and 12 go to 13. Forms
                                        // 0 and 1, and entries of other types, stay unassigned.
                                        // Code 17 entries go to 13.
                                        if (!flgRing)
                                        {
                                            if (alExpectedParas[j] != 17)
                                            {
                                                if (alParaType[j] == 12)
                                                {
                                                    if (lContent[j] != 1)
                                                    {
                                                        if (lContent[j] == 9)
                                                        {
                                                            alInsUnit[j] = 13;
                                                        }
                                                        else if (lContent[j] == 12)
                                                        {
                                                            alInsUnit[j] = 13;
                                                        }
                                                        else if (lContent[j] == 2 || lContent[j] == 3 || lContent[j] == 6)
                                                        {
                                                            alInsUnit[j] = iOCount;
                                                            flgCheck1 = true;
                                                            alSlots[iSlot, 5] += 1;
                                                        }
                                                        else if (lContent[j] == 4 || lContent[j] == 8 || lContent[j] == 10)
                                                        {
                                                            alInsUnit[j] = iINSM;
                                                            alSlots[iSlot, 6] += 1;
                                                            flgCheck2 = true;
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                alInsUnit[j] = 13;
                                            }
                                        }
                                        else
                                        {
                                            alInsUnit[j] = 13;
                                        }
                                    }
                                    else
                                    {
                                        alInsUnit[j] = 13;
                                    }
                                }
                                else
                                {
                                    // A conflict clears the slot's range, which the emitting loop
                                    // later reads as a dropped slot.
                                    alSlots[iSlot, 3] = 0;
                                    alSlots[iSlot, 4] = 0;
                                    break;
                                }
                            }
                        }
                        // A slot survives only when both groups have at least one member;
                        // otherwise its range is cleared.
                        if (!flgCheck1)
                        {
                            alSlots[iSlot, 3] = 0;
                            alSlots[iSlot, 4] = 0;
                        }
                        else if (!flgCheck2)
                        {
                            alSlots[iSlot, 3] = 0;
                            alSlots[iSlot, 4] = 0;
                        }
                    }
                }
                // Records, per cluster and per code 36 to 40, the first and last entry carrying
                // that code. With only one such entry the end stays 0 and that span is never
                // walked.
                for (int i = lTableParas[lScan, 1]; i <= lTableParas[lScan, 2]; i++)
                {
                    if (alExpectedParas[i] >= 36)
                    {
                        if (alExpectedParas[i] <= 40)
                        {
                            // Each group owns ten alTitleSpans rows, five per code 36..40 and a mirror
                            // five rows further on; e.g. group 2, code 38 gives slot
                            // (2-1)*10+38-35 = 13, mirrored at 18.
                            iSlot = (lScan - 1) * 10 + alExpectedParas[i] - 35;
                            // The same values go into the row-wise row and its mirror, so both
                            // passes start from the same range.
                            alTitleSpans[iSlot, 1] = alExpectedParas[i];
                            alTitleSpans[iSlot + 5, 1] = alExpectedParas[i];
                            if (alTitleSpans[iSlot, 3] == 0)
                            {
                                alTitleSpans[iSlot, 3] = i;
                                alTitleSpans[iSlot + 5, 3] = i;
                            }
                            else
                            {
                                alTitleSpans[iSlot, 4] = i;
                                alTitleSpans[iSlot + 5, 4] = i;
                            }
                            alTitleSpans[iSlot, 7] = lScan;
                            alTitleSpans[iSlot + 5, 7] = lScan;
                        }
                    }
                }
                // The first pass walks the span by row and the second walks the mirror rows by
                // column; both use the same slot formula, offset by 5 on the second
                // pass.
                for (int CodeFix = 1; CodeFix <= 2; CodeFix++)
                {
                    // Two passes over the same codes: pass 1 uses the rows at iSlot, and pass 2
                    // uses the mirror rows, whose start pass 1 may have moved.
                    int iExtraTasks = 0;
                    if (CodeFix == 2)
                    {
                        iExtraTasks = 5;
                    }
                    for (int iCode = 36; iCode <= 40; iCode++)
                    {
                        bool UnPunc = false;
                        int iLoops = 0;
                        bool flgCheck1 = false;
                        bool flgCheck2 = false;
                        iSlot = (lScan - 1) * 10 + iCode - 35 + iExtraTasks;
                        int ii = 0;
                        // ii counts the rows (pass 1) or columns (pass 2) confirmed so far. An
                        // entry on the expected next line can extend it, and an entry off both the
                        // current and next line ends the span.
                        for (int i = alTitleSpans[iSlot, 3]; i <= alTitleSpans[iSlot, 4]; i++)
                        {
                            if (alExpectedParas[i] == iCode)
                            {
                                if (CodeFix == 1)
                                {
                                    // In pass 1, an entry on row ii + 1 looks up to 6 entries
                                    // ahead for the first entry in a later column. If that entry
                                    // has the same code, the row is counted and the mirror start
                                    // moves to i + 1. Otherwise the span ends at i - 1 and the
                                    // pass stops.
                                    if (lRow[i] == ii + 1)
                                    {
                                        // The lookahead runs only when at least holdee entries
                                        // remain in the span: 6 when any code 16 exists and 4
                                        // otherwise. Closer to the span end, the row is counted
                                        // without looking.
                                        int holdee = 6;
                                        if (!bBeyondBorder)
                                        {
                                            holdee = 4;
                                        }
                                        if (i + holdee <= alTitleSpans[iSlot, 4])
                                        {
                                            for (int ai = 1; ai <= 6; ai++)
                                            {
                                                if (lColumn[i + ai] > lColumn[i])
                                                {
                                                    if (alExpectedParas[i + ai] == iCode)
                                                    {
                                                        ii = ii + 1;
                                                        alTitleSpans[iSlot + 5, 3] = i + 1;
                                                    }
                                                    else
                                                    {
                                                        alTitleSpans[iSlot, 4] = i - 1;
                                                    }
                                                    break;
                                                }
                                            }
                                            if (alTitleSpans[iSlot, 4] == i - 1)
                                            {
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            ii = ii + 1;
                                            alTitleSpans[iSlot + 5, 3] = i + 1;
                                        }
                                    }
                                    else if (lRow[i] != ii)
                                    {
                                        // An entry on neither row ii nor row ii + 1 ends the span
                                        // just before it.
                                        alTitleSpans[iSlot, 4] = i - 1;
                                        break;
                                    }
                                }
                                else if (lColumn[i] != ii)
                                {
                                    if (lColumn[i] == ii + 1)
                                    {
                                        // Pass 2 mirrors pass 1 by column. At column ii + 1 it
                                        // finds the next entry in a later row and counts the
                                        // column if that entry has the code. For the first column
                                        // counted, it also sets the span start to this entry.
                                        for (int ai = i + 1; ai <= alTitleSpans[iSlot, 4]; ai++)
                                        {
                                            if (lRow[ai] > lRow[i])
                                            {
                                                if (alExpectedParas[ai] == iCode)
                                                {
                                                    if (ii == 0)
                                                    {
                                                        alTitleSpans[iSlot, 3] = i;
                                                    }
                                                    ii = ii + 1;
                                                }
                                                else
                                                {
                                                    alTitleSpans[iSlot, 4] = i - 1;
                                                }
                                                break;
                                            }
                                        }
                                        if (alTitleSpans[iSlot, 4] == i - 1)
                                        {
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        // A column that is neither the current one nor the next
                                        // one ends the span, unless nothing has been counted yet
                                        // and the row is 1; in that case the start moves past
                                        // this entry.
                                        if (ii > 0 || lRow[i] > 1)
                                        {
                                            alTitleSpans[iSlot, 4] = i - 1;
                                            break;
                                        }
                                        alTitleSpans[iSlot, 3] = i + 1;
                                    }
                                }
                                // Entries before the current start are not judged. Judging drops
                                // the span only for a form 6 or 12 together with a form 4, in
                                // either order; form 1 plays no part here.
                                if (i >= alTitleSpans[iSlot, 3])
                                {
                                    bool isok = false;
                                    if (lContent[i] == 12)
                                    {
                                        UnPunc = true;
                                    }
                                    else if (lContent[i] == 6)
                                    {
                                        UnPunc = true;
                                    }
                                    else if (lContent[i] == 4)
                                    {
                                        iLoops += 1;
                                    }
                                    if (UnPunc)
                                    {
                                        if (iLoops > 0)
                                        {
                                            isok = true;
                                        }
                                    }
                                    // Grouping matches the slot rule, except that forms 1, 9 and
                                    // 12 all go to 13.
                                    if (isok == false)
                                    {
                                        if (lPuncCode[i] == 2 || lPuncCode[i] == 11)
                                        {
                                            if (alExpectedParas[i] != 17)
                                            {
                                                if (lContent[i] == 1)
                                                {
                                                    alInsUnit[i] = 13;
                                                }
                                                else if (lContent[i] == 9)
                                                {
                                                    alInsUnit[i] = 13;
                                                }
                                                else if (lContent[i] == 12)
                                                {
                                                    alInsUnit[i] = 13;
                                                }
                                                else if (lContent[i] == 2 || lContent[i] == 3 || lContent[i] == 6)
                                                {
                                                    alInsUnit[i] = iOCount;
                                                    flgCheck1 = true;
                                                    alTitleSpans[iSlot, 5] += 1;
                                                }
                                                else if (lContent[i] == 4 || lContent[i] == 8 || lContent[i] == 10)
                                                {
                                                    alInsUnit[i] = iINSM;
                                                    alTitleSpans[iSlot, 6] += 1;
                                                    flgCheck2 = true;
                                                }
                                            }
                                            else
                                            {
                                                alInsUnit[i] = 13;
                                            }
                                        }
                                        else
                                        {
                                            alInsUnit[i] = 13;
                                        }
                                    }
                                    else
                                    {
                                        alTitleSpans[iSlot, 3] = 0;
                                        alTitleSpans[iSlot, 4] = 0;
                                        break;
                                    }
                                }
                            }
                        }
                        // As with slots, a span remains only with members in both groups.
                        if (!flgCheck1)
                        {
                            alTitleSpans[iSlot, 3] = 0;
                            alTitleSpans[iSlot, 4] = 0;
                        }
                        else if (!flgCheck2)
                        {
                            alTitleSpans[iSlot, 3] = 0;
                            alTitleSpans[iSlot, 4] = 0;
                        }
                    }
                }
                // Emits operations for the surviving spans of both passes, rows and mirror rows
                // alike.
                for (int CodeFix = 1; CodeFix <= 2; CodeFix++)
                {
                    int iExtraTasks = 0;
                    if (CodeFix == 2)
                    {
                        iExtraTasks = 5;
                    }
                    for (int iCode = 36; iCode <= 40; iCode++)
                    {
                        iSlot = (lScan - 1) * 10 + iCode + iExtraTasks - 35;
                        if (alTitleSpans[iSlot, 3] > 0)
                        {
                            for (int i = alTitleSpans[iSlot, 3]; i <= alTitleSpans[iSlot, 4]; i++)
                            {
                                if (alExpectedParas[i] == iCode)
                                {
                                    // Every entry carrying the code inside a surviving span gets
                                    // its text copied and a resolved label in column 3, even when
                                    // it is in no group. Column 2 then holds the dominant group
                                    // tag.
                                    strOperations[i, 0] = string.Copy(strParaTexts[i]);
                                    strOperations[i, 3] = ResourceLoader.ResolveString(1376179395);
                                    // The larger group is taken as dominant, with 11 standing for
                                    // iINSM and 2 for iOCount; a tie goes to 11. Each grouped
                                    // entry gets its own tag in column 1 and the span row number
                                    // in column 0. Only entries outside the dominant group get a
                                    // resolved string in column 1. Counts of 2 and 3 put 11 in
                                    // column 2 and give the two iOCount entries tag 2 with the
                                    // string.
                                    if (alTitleSpans[iSlot, 6] >= alTitleSpans[iSlot, 5])
                                    {
                                        alOperations[i, 2] = 11;
                                        if (alInsUnit[i] == iOCount)
                                        {
                                            alOperations[i, 0] = iSlot;
                                            strOperations[i, 1] = ResourceLoader.ResolveString(1376133988);
                                            alOperations[i, 1] = 2;
                                        }
                                        else if (alInsUnit[i] == iINSM)
                                        {
                                            alOperations[i, 0] = iSlot;
                                            alOperations[i, 1] = 11;
                                        }
                                    }
                                    else
                                    {
                                        alOperations[i, 2] = 2;
                                        if (alInsUnit[i] == iINSM)
                                        {
                                            alOperations[i, 0] = iSlot;
                                            strOperations[i, 1] = ResourceLoader.ResolveString(1376133988);
                                            alOperations[i, 1] = 11;
                                        }
                                        else if (alInsUnit[i] == iOCount)
                                        {
                                            alOperations[i, 0] = iSlot;
                                            alOperations[i, 1] = 2;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Emits slot operations the same way. Every type-12 entry on a surviving slot's
                // line gets its text, an axis-specific label in column 3 and the dominant tag,
                // with the same tie rule. Column 0 here holds an alSlots row number, a different
                // numbering from the span rows written above.
                for (int i = lTableParas[lScan, 1]; i <= lTableParas[lScan, 2]; i++)
                {
                    bool flgRing = false;
                    if (pflgAdjust[lScan])
                    {
                        if (alSlots[iElementOffset + lRow[i], 3] == i)
                        {
                            flgRing = true;
                            iSlot = iElementOffset + lRow[i];
                        }
                    }
                    else if (alSlots[iElementOffset + lColumn[i], 3] == i)
                    {
                        flgRing = true;
                        iSlot = iElementOffset + lColumn[i];
                    }
                    if (flgRing)
                    {
                        if (alSlots[iSlot, 3] > 0)
                        {
                            for (int j = alSlots[iSlot, 3]; j <= alSlots[iSlot, 4]; j++)
                            {
                                if (alParaType[j] == 12)
                                {
                                    bool isok = false;
                                    if (pflgAdjust[lScan])
                                    {
                                        if (lRow[j] == alSlots[iSlot, 2])
                                        {
                                            isok = true;
                                        }
                                    }
                                    else if (lColumn[j] == alSlots[iSlot, 2])
                                    {
                                        isok = true;
                                    }
                                    if (isok)
                                    {
                                        strOperations[j, 0] = string.Copy(strParaTexts[j]);
                                        if (pflgAdjust[lScan])
                                        {
                                            strOperations[j, 3] = ResourceLoader.ResolveString(1376179415);
                                        }
                                        else
                                        {
                                            strOperations[j, 3] = ResourceLoader.ResolveString(1376179421);
                                        }
                                        if (alSlots[iSlot, 6] >= alSlots[iSlot, 5])
                                        {
                                            alOperations[j, 2] = 11;
                                            if (alInsUnit[j] == iOCount)
                                            {
                                                alOperations[j, 0] = iSlot;
                                                strOperations[j, 1] = ResourceLoader.ResolveString(1376133988);
                                                alOperations[j, 1] = 2;
                                            }
                                            else if (alInsUnit[j] == iINSM)
                                            {
                                                alOperations[j, 0] = iSlot;
                                                alOperations[j, 1] = 11;
                                            }
                                        }
                                        else
                                        {
                                            alOperations[j, 2] = 2;
                                            if (alInsUnit[j] == iINSM)
                                            {
                                                alOperations[j, 0] = iSlot;
                                                strOperations[j, 1] = ResourceLoader.ResolveString(1376133988);
                                                alOperations[j, 1] = 11;
                                            }
                                            else if (alInsUnit[j] == iOCount)
                                            {
                                                alOperations[j, 0] = iSlot;
                                                alOperations[j, 1] = 2;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Advances past this cluster's block using the same axis maximum that sized it, so
                // slot numbers match the alSlots rows built at the start of the loop.
                if (pflgAdjust[lScan])
                {
                    iElementOffset += lTableSize[lScan, ROWS];
                }
                else
                {
                    iElementOffset += lTableSize[lScan, COLUMNS];
                }
            }
            // The outputs are replaced with the freshly built arrays; rows of entries with no
            // operation hold zeros and null strings.
            plOperations = alOperations;
            pstrOperations = strOperations;
        }
        return string.Empty;
    }
}
