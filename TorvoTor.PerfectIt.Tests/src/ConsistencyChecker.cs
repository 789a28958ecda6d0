using System;
using System.Collections.Generic;
using System.Threading;
using TorvoTor.PerfectIt.Tests;

internal sealed class ConsistencyChecker
{
    public delegate void ProgressHandler(int lowerbound = 0, int upperbound = 0, int percentageNow = 0, int milestone = 0);
    private ProgressHandler _reportProgress;
    private string _path = string.Empty;

    public ConsistencyChecker(string path)
    {
        this._path = path;
    }

    public void AddProgressListener(ProgressHandler reportProgress)
    {
        // Lock-free add: retries the compare-exchange until no other thread has replaced the
        // delegate between the read and the write, so concurrent adds are never lost.
        ProgressHandler current = _reportProgress;
        ProgressHandler previous;
        do
        {
            previous = current;
            ProgressHandler combined = (ProgressHandler)Delegate.Combine(previous, reportProgress);
            // CompareExchange returns the value it found; if that is not the one read earlier,
            // another thread got in first and the loop combines again from the new value.
            current = Interlocked.CompareExchange(ref _reportProgress, combined, previous);
        }
        while (!ReferenceEquals(current, previous));
    }

    public void RemoveProgressListener(ProgressHandler reportProgress)
    {
        // Lock-free removal that mirrors AddProgressListener. Removing a listener that was never
        // added leaves the list as it was.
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

    const int fDORAGONIST = 1;
    const int fDOANTAGONIST = 2;

    /// <summary>
    /// Maps a check round (1 to 4) to the form codes it accepts; any other round accepts nothing.
    /// </summary>
    private static bool MatchesCheck(int flgFirstCheck, int iTermType)
    {
        if (flgFirstCheck == 1)
        {
            return iTermType == 1;
        }
        if (flgFirstCheck == 2)
        {
            return iTermType == 4;
        }
        if (flgFirstCheck == 3)
        {
            return iTermType == 3 || iTermType == 8 || iTermType == 2;
        }
        if (flgFirstCheck == 4)
        {
            return iTermType == 12 || iTermType == 6 || iTermType == 10;
        }
        return false;
    }

    /// <summary>
    /// Runs in stages: it groups occurrences into clusters, classifies the form of each occurrence,
    /// picks a dominant axis per cluster, then fills the operations arrays. The input arrays are
    /// read from index 1; index 0 is only a lookback target. The returned string is always empty.
    /// </summary>
    public string Analyze(ref string[,] pstrOperations, ref int[,] plOperations, int[] alConfidence, string[] strCapRefTerm, int[] lWords, int[] lCapWords, bool[] fCapWordHasNoMiddle, int[] lStartCap, int[] alExclusions, int[] alHyphenExclusions, string[] strExclusion, int lLAWGraduatingRefTerm)
    {
        int lLoop;
        var lpsPunctuationSigns = new PunctuationSigns();
        var aPunctuationSymbols = lpsPunctuationSigns.PunctuationSymbols(false);
        int[] alRefTermType = new int[alConfidence.Length];
        // Index 0 is skipped, so alRefTermType[0] stays 0; codes 36 to 40 all become type 9 and 41
        // becomes 12.
        for (lLoop = 1; lLoop <= alConfidence.GetUpperBound(0); lLoop++)
        {
            switch (alConfidence[lLoop])
            {
                case 36:
                case 37:
                case 38:
                case 39:
                case 40:
                    {
                        alRefTermType[lLoop] = 9;
                        break;
                    }
                case 41:
                    {
                        alRefTermType[lLoop] = 12;
                        break;
                    }
                default:
                    {
                        alRefTermType[lLoop] = alConfidence[lLoop];
                        break;
                    }
            }
        }
        // Cluster arrays are 1-based and sized to hold every cluster the input can form; the
        // caller's upper bound is lowered later to the number of clusters actually found.
        int lClusterBound = Math.Max(lLAWGraduatingRefTerm, alConfidence.Length);
        string[] alCapRefTermClusters = new string[lClusterBound + 1];
        bool[] fUCCluster = new bool[lClusterBound + 1];
        bool[,] fOtherReferential = new bool[lClusterBound + 1, 3];
        int[,] ContainsLowerCase = new int[lClusterBound + 1, 3];
        int[,] ContainsUpperCase = new int[lClusterBound + 1, 3];
        int CERTAIN = 1;
        int PROBABLE = 2;
        bool bIsReferential = false;
        // Set when any entry has code 16; it later widens the look-ahead from 4 to 6.
        for (lLoop = 0; lLoop < alConfidence.Length; lLoop++)
        {
            if (alConfidence[lLoop] == 16)
            {
                bIsReferential = true;
                break;
            }
        }
        // With no clusters allowed, no stage runs and the ref arrays are left as they were.
        if (lLAWGraduatingRefTerm > 0)
        {
            // The last two entries are left out of every scan so the lookahead at lScan + 1 and i
            // + 1 stays in range.
            int lKeywordEnd = alConfidence.Length - 2;
            int[] lMethods1 = new int[lKeywordEnd + 1];
            int[] lMethods2 = new int[lKeywordEnd + 1];
            int[] lMethods3 = new int[lKeywordEnd + 1];
            int[] lMethods4 = new int[lKeywordEnd + 1];
            bool[] bhasgraduation = new bool[lKeywordEnd + 1];
            int lReferences = 0;
            if (_reportProgress != null)
            {
                // Each stage resets the progress range and then sends one tick per item; listeners
                // get only the lowerbound argument on a tick.
                _reportProgress(0, lKeywordEnd, 20, 0);
            }
            for (int lScan = 1; lScan <= lKeywordEnd; lScan++)
            {
                if (_reportProgress != null)
                {
                    _reportProgress(1);
                }
                bool bHasGraduation = false;
                // A value of 1 opens or continues a cluster; any other positive value marks the
                // entry with form 4 and as graduated. Zero closes the running cluster.
                if (alHyphenExclusions[lScan] > 0)
                {
                    switch (alHyphenExclusions[lScan])
                    {
                        case 1:
                            {
                                if (!(string.IsNullOrEmpty(strCapRefTerm[lScan])))
                                {
                                    string strStorageString = string.Copy(strCapRefTerm[lScan]);
                                    TextAdjuster lpText = new TextAdjuster(strStorageString);
                                    lMethods2[lScan] = lpText.GetParaSize(0);
                                }
                                lMethods1[lScan] = fDORAGONIST;
                                if (alExclusions[lScan] <= 1 && lStartCap[lScan] <= 1)
                                {
                                    // A new cluster starts only when the previous entry was
                                    // outside any cluster and not graduated, and this entry has at
                                    // most one word and start 1.
                                    if (lMethods1[lScan - 1] == 0 && !bhasgraduation[lScan - 1])
                                    {
                                        lMethods1[lScan] = fDOANTAGONIST;
                                        bHasGraduation = true;
                                    }
                                }
                                if (bHasGraduation)
                                {
                                    lReferences++;
                                    // Column 1 holds the first index of the cluster and column 2,
                                    // set when it closes, the last.
                                    ContainsLowerCase[lReferences, 1] = lScan;
                                }
                                else
                                {
                                    if (alExclusions[lScan] == 1)
                                    {
                                        if (lStartCap[lScan] > 1)
                                        {
                                            if (alRefTermType[lScan] == 9)
                                            {
                                                fOtherReferential[lReferences, CERTAIN] = true;
                                            }
                                        }
                                    }
                                    else if (lStartCap[lScan] == 1)
                                    {
                                        if (alExclusions[lScan] > 1)
                                        {
                                            if (alRefTermType[lScan] == 9)
                                            {
                                                fOtherReferential[lReferences, PROBABLE] = true;
                                            }
                                        }
                                    }
                                    if (fCapWordHasNoMiddle[lScan])
                                    {
                                        fUCCluster[lReferences] = true;
                                    }
                                }
                                lMethods3[lScan] = lReferences;
                                // Tracks the cluster's largest word count (CERTAIN) and largest
                                // start position (PROBABLE); later stages size per-cluster slots
                                // from these maxima.
                                if (alExclusions[lScan] > ContainsUpperCase[lReferences, CERTAIN])
                                {
                                    ContainsUpperCase[lReferences, CERTAIN] = alExclusions[lScan];
                                }
                                if (lStartCap[lScan] > ContainsUpperCase[lReferences, PROBABLE])
                                {
                                    ContainsUpperCase[lReferences, PROBABLE] = lStartCap[lScan];
                                }
                                // Builds a delimited list of the cluster's terms; the delimiter
                                // comes from the resource table.
                                alCapRefTermClusters[lReferences] = alCapRefTermClusters[lReferences] + ResourceLoader.ResolveString(1376139890) + strCapRefTerm[lScan] + ResourceLoader.ResolveString(1376139890);
                                break;
                            }
                        default:
                            {
                                lMethods1[lScan] = 4;
                                bhasgraduation[lScan] = true;
                                break;
                            }
                    }
                }
                else
                {
                    lMethods1[lScan] = 0;
                    if (lScan > 1)
                    {
                        // Closing a cluster: the end is the previous entry, or the one before it
                        // when the previous entry has code 16; that end entry is marked form 3.
                        if (lMethods1[lScan - 1] > 0)
                        {
                            if (alConfidence[lScan - 1] == 16)
                            {
                                ContainsLowerCase[lReferences, 2] = lScan - 2;
                                lMethods1[lScan - 2] = 3;
                            }
                            else
                            {
                                ContainsLowerCase[lReferences, 2] = lScan - 1;
                                lMethods1[lScan - 1] = 3;
                            }
                        }
                    }
                }
            }
            // Only lowers the bound; clusters beyond the caller's limit were still indexed, and
            // their data is dropped here.
            if (lReferences <= lLAWGraduatingRefTerm)
            {
                lLAWGraduatingRefTerm = lReferences;
            }
            if (_reportProgress != null)
            {
                _reportProgress(0, lKeywordEnd, 20, 0);
            }
            string strStoreString = String.Empty;
            for (int lScan = 1; lScan <= lKeywordEnd; lScan++)
            {
                if (_reportProgress != null)
                {
                    _reportProgress(1);
                }
                int iReturn = 0;
                if (lMethods1[lScan] > 0)
                {
                    // Form 12 set by the run-breaking stage is never reclassified.
                    if (lMethods4[lScan] != 12)
                    {
                        int hold = lWords[lScan];
                        string strStorageString = String.Empty;
                        int si = 0;
                        if (!(string.IsNullOrEmpty(strCapRefTerm[lScan])))
                        {
                            strStorageString = string.Copy(strCapRefTerm[lScan]);
                            si = strStorageString.Length;
                        }
                        bool bFlagNoMid = false;
                        // Short terms count as having no middle: 2 to 4 words under 14 characters
                        // (or 2 to 3 words at any length), exactly 5 words under 15 characters, or
                        // more than 5 words under 8 characters.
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
                                if (lCapWords[lScan] >= 1)
                                {
                                    if (lCapWords[lScan] != 11)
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
                        // Priority order is: the caller's no-middle flag, then fewer than 2 words,
                        // then the length test, then the word-type checks.
                        if (fCapWordHasNoMiddle[lScan])
                        {
                            iReturn = 1;
                        }
                        else if (hold < 2)
                        {
                            iReturn = 0;
                        }
                        else if (bFlagNoMid)
                        {
                            if (lCapWords[lScan] == 11)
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
                            if (lMethods2[lScan] == 3)
                            {
                                if (lCapWords[lScan] == 11)
                                {
                                    iReturn = 10;
                                }
                                else
                                {
                                    iReturn = 6;
                                }
                            }
                            else if (lCapWords[lScan] == 2)
                            {
                                iReturn = 3;
                            }
                            else if (lCapWords[lScan] > 2 && lCapWords[lScan] < 8)
                            {
                                iReturn = 3;
                            }
                            else
                            {
                                TextAdjuster lpText = new TextAdjuster(strExclusion[lScan]);
                                if (lpText.IsNumeric())
                                {
                                    iReturn = 9;
                                }
                                else
                                {
                                    // Split() with no arguments splits on white space; the last
                                    // piece decides whether the term ends in a number.
                                    string[] strWords = strStorageString.Split();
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
                        lMethods4[lScan] = iReturn;
                    }
                }
            }
            if (_reportProgress != null)
            {
                _reportProgress(0, lKeywordEnd, 20, 0);
            }
            // Runs of entries that share both start and word count are looked at from the end of
            // each run backward; a run with more than one word-type form, or with an unclassified
            // entry, is marked 12 throughout.
            for (int lScan = 2; lScan <= lKeywordEnd - 2; lScan++)
            {
                if (_reportProgress != null)
                {
                    _reportProgress(1);
                }
                if (lMethods1[lScan] > 0)
                {
                    if (lStartCap[lScan] == lStartCap[lScan - 1])
                    {
                        if (alExclusions[lScan] == alExclusions[lScan - 1])
                        {
                            if (lStartCap[lScan] != lStartCap[lScan + 1] || alExclusions[lScan] != alExclusions[lScan + 1])
                            {
                                int iStarCap = 0;
                                int numberofwords = alExclusions[lScan];
                                int alStarCap = lStartCap[lScan];
                                for (int iWordsBack = 0; iWordsBack <= lScan; iWordsBack++)
                                {
                                    int iIndex = lScan - iWordsBack;
                                    if (lStartCap[iIndex] != alStarCap || alExclusions[iIndex] != numberofwords)
                                    {
                                        break;
                                    }
                                    if (alConfidence[iIndex] != 17)
                                    {
                                        if (lMethods4[iIndex] == 3 || lMethods4[iIndex] == 8 || lMethods4[iIndex] == 2 || lMethods4[iIndex] == 10 || lMethods4[iIndex] == 6)
                                        {
                                            iStarCap += 1;
                                            if (iStarCap > 1)
                                            {
                                                lMethods4[iIndex] = 12;
                                            }
                                        }
                                        else if (lMethods4[iIndex] == 0)
                                        {
                                            for (int iCount = 1; iCount <= lScan; iCount++)
                                            {
                                                int iIndexWay = lScan - iCount;
                                                if (lStartCap[iIndexWay] == alStarCap && alExclusions[iIndexWay] == numberofwords)
                                                {
                                                    lMethods4[iIndexWay] = 12;
                                                }
                                                else
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            for (int iCount = 0; iCount <= lScan; iCount++)
                                            {
                                                int iIndexWay = lScan - iCount;
                                                if (lStartCap[iIndexWay] == alStarCap && alExclusions[iIndexWay] == numberofwords)
                                                {
                                                    lMethods4[iIndexWay] = 12;
                                                }
                                                else
                                                {
                                                    break;
                                                }
                                            }
                                            break;
                                        }
                                    }
                                    // Caps the backward walk at 8 entries or 6 counted forms; past
                                    // that, the whole run is marked 12.
                                    if (iWordsBack == 7 || iStarCap == 6)
                                    {
                                        for (int iCount = 0; iCount <= lScan; iCount++)
                                        {
                                            int iIndexWay = lScan - iCount;
                                            if (lStartCap[iIndexWay] == alStarCap && alExclusions[iIndexWay] == numberofwords)
                                            {
                                                lMethods4[iIndexWay] = 12;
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
            int RR = 1;
            int LL = 2;
            int N = 3;
            int[,] alTally = new int[lLAWGraduatingRefTerm + 1, 6];
            for (int lScan = 1; lScan <= lLAWGraduatingRefTerm; lScan++)
            {
                bool flgAdjust = false;
                // Rebalancing applies only to clusters whose longest term has more than 4 words;
                // the tally is rebuilt per cluster and indexed by start position.
                if (ContainsUpperCase[lScan, CERTAIN] > 4)
                {
                    flgAdjust = true;
                    alTally = new int[ContainsUpperCase[lScan, PROBABLE] + 1, 6];
                    for (int i = ContainsLowerCase[lScan, 1]; i <= ContainsLowerCase[lScan, 2]; i++)
                    {
                        if (alRefTermType[i] == 9)
                        {
                            alTally[lStartCap[i], N] = alTally[lStartCap[i], N] + 1;
                        }
                        else if (lMethods4[i] == 3)
                        {
                            alTally[lStartCap[i], RR] = alTally[lStartCap[i], RR] + 1;
                        }
                        else if (lMethods4[i] == 8)
                        {
                            alTally[lStartCap[i], RR] = alTally[lStartCap[i], RR] + 1;
                        }
                        else if (lMethods4[i] == 6)
                        {
                            alTally[lStartCap[i], LL] = alTally[lStartCap[i], LL] + 1;
                        }
                        else if (lMethods4[i] == 10)
                        {
                            alTally[lStartCap[i], LL] = alTally[lStartCap[i], LL] + 1;
                        }
                    }
                }
                if (flgAdjust)
                {
                    for (int iValue = 1; iValue <= ContainsUpperCase[lScan, PROBABLE]; iValue++)
                    {
                        int iReturn = 0;
                        int iTotal = ContainsUpperCase[lScan, CERTAIN] - alTally[iValue, N];
                        if (iTotal != alTally[iValue, RR] && iTotal != alTally[iValue, LL])
                        {
                            if (iTotal != 0)
                            {
                                // If more than 80% of the non-type-9 entries at one start position
                                // use one form, a lone entry of the opposite form there is flipped
                                // to match. For example, with 5 counted entries and 1 in column
                                // LL: 4*100/5 = 80 does not pass, so nothing changes.
                                if ((alTally[iValue, RR] * 100) / iTotal > 80)
                                {
                                    iReturn = LL;
                                }
                                else if ((alTally[iValue, LL] * 100) / iTotal > 80)
                                {
                                    iReturn = RR;
                                }
                            }
                        }
                        if (iReturn != 0)
                        {
                            for (int i = ContainsLowerCase[lScan, 1]; i <= ContainsLowerCase[lScan, 2]; i++)
                            {
                                if (iValue == lStartCap[i])
                                {
                                    if (alRefTermType[i] != 9)
                                    {
                                        flgAdjust = false;
                                        if (lMethods4[i] == 3)
                                        {
                                            if (iReturn == RR)
                                            {
                                                flgAdjust = true;
                                            }
                                        }
                                        else if (lMethods4[i] == 8)
                                        {
                                            if (iReturn == RR)
                                            {
                                                flgAdjust = true;
                                            }
                                        }
                                        else if (lMethods4[i] == 6)
                                        {
                                            if (iReturn == LL)
                                            {
                                                flgAdjust = true;
                                            }
                                        }
                                        else if (lMethods4[i] == 10)
                                        {
                                            if (iReturn == LL)
                                            {
                                                flgAdjust = true;
                                            }
                                        }
                                        if (flgAdjust)
                                        {
                                            int iw = i;
                                            int nw = alExclusions[iw];
                                            // The flip is skipped when another entry with the same
                                            // word count already uses the same form.
                                            for (int j = ContainsLowerCase[lScan, 1]; j <= ContainsLowerCase[lScan, 2]; j++)
                                            {
                                                if (nw == alExclusions[j])
                                                {
                                                    if (j != iw)
                                                    {
                                                        if (alRefTermType[j] != 9)
                                                        {
                                                            if (lMethods4[j] == lMethods4[iw])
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
                                                if (lMethods4[i] == 3)
                                                {
                                                    lMethods4[i] = 6;
                                                }
                                                else if (lMethods4[i] == 8)
                                                {
                                                    lMethods4[i] = 10;
                                                }
                                                else if (lMethods4[i] == 6)
                                                {
                                                    lMethods4[i] = 3;
                                                }
                                                else if (lMethods4[i] == 10)
                                                {
                                                    lMethods4[i] = 8;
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
            bool[] pflgAdjust = new bool[lLAWGraduatingRefTerm + 1];
            if (_reportProgress != null)
            {
                _reportProgress(0, lLAWGraduatingRefTerm, 20, 0);
            }
            for (int lScan = 1; lScan <= lLAWGraduatingRefTerm; lScan++)
            {
                if (_reportProgress != null)
                {
                    _reportProgress(1);
                }
                bool flgAdjust = false;
                // Chooses the axis per cluster: pflgAdjust true groups occurrences by word count,
                // false by start position. Single-word and single-start clusters decide it first,
                // then the referential flags, then the four check rounds.
                if (ContainsUpperCase[lScan, CERTAIN] == 1)
                {
                    flgAdjust = true;
                    pflgAdjust[lScan] = true;
                }
                else if (ContainsUpperCase[lScan, PROBABLE] == 1)
                {
                    flgAdjust = true;
                    pflgAdjust[lScan] = false;
                }
                if (flgAdjust == false)
                {
                    if (fOtherReferential[lScan, PROBABLE])
                    {
                        if (!fOtherReferential[lScan, CERTAIN])
                        {
                            flgAdjust = true;
                            if (ContainsUpperCase[lScan, PROBABLE] > 2)
                            {
                                pflgAdjust[lScan] = true;
                            }
                            else
                            {
                                pflgAdjust[lScan] = false;
                            }
                        }
                    }
                    else if (fOtherReferential[lScan, CERTAIN])
                    {
                        flgAdjust = true;
                        if (ContainsUpperCase[lScan, CERTAIN] > 2)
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
                    // Round 1 runs only for clusters flagged as having no middle; rounds 2 to 4
                    // always run, and the first round that finds agreement decides the axis.
                    for (int flgFirstCheck = 1; flgFirstCheck <= 4; flgFirstCheck++)
                    {
                        bool flgCheck = false;
                        if (flgFirstCheck == 1)
                        {
                            if (fUCCluster[lScan])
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
                            for (int i = ContainsLowerCase[lScan, 1]; i <= ContainsLowerCase[lScan, 2]; i++)
                            {
                                flgCheck = MatchesCheck(flgFirstCheck, lMethods4[i]);
                                if (flgCheck)
                                {
                                    if (alExclusions[i] == 2)
                                    {
                                        if (lStartCap[i] > 1)
                                        {
                                            for (int j = ContainsLowerCase[lScan, 1]; j <= ContainsLowerCase[lScan, 2]; j++)
                                            {
                                                if (lStartCap[j] == lStartCap[i])
                                                {
                                                    if (alExclusions[j] > 1)
                                                    {
                                                        if (j != i)
                                                        {
                                                            if (MatchesCheck(flgFirstCheck, lMethods4[j]))
                                                            {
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
                                    else if (lStartCap[i] == 2)
                                    {
                                        if (alExclusions[i] > 1)
                                        {
                                            for (int j = ContainsLowerCase[lScan, 1]; j <= ContainsLowerCase[lScan, 2]; j++)
                                            {
                                                if (alExclusions[j] == alExclusions[i])
                                                {
                                                    if (lStartCap[j] > 1)
                                                    {
                                                        if (j != i)
                                                        {
                                                            if (MatchesCheck(flgFirstCheck, lMethods4[j]))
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
            // Total slots across clusters along the chosen axis; each cluster gets a contiguous
            // block starting at iElementOffset + 1.
            int iTotalElements = 0;
            for (int iScan = 1; iScan <= lLAWGraduatingRefTerm; iScan++)
            {
                if (pflgAdjust[iScan])
                {
                    iTotalElements += ContainsUpperCase[iScan, CERTAIN];
                }
                else
                {
                    iTotalElements += ContainsUpperCase[iScan, PROBABLE];
                }
            }
            int[,] CheckAgonists = new int[iTotalElements + 1, 9];
            // Sized for ten rows per group, since the slot formula reaches (groups-1)*10+10 at
            // most; row 0 is never used.
            int[,] Checker = new int[lLAWGraduatingRefTerm * 10 + 1, 8];
            int[] alInsUnit = new int[lKeywordEnd + 1];
            bool[] fBotchedInsert = new bool[lKeywordEnd + 1];
            int[,] alOperations = new int[lKeywordEnd + 1, 4];
            string[,] strOperations = new string[lKeywordEnd + 1, 4];
            int iOCount = 1;
            int iINSM = 2;
            int iSlot = 0;
            int iElementOffset = 0;
            if (_reportProgress != null)
            {
                _reportProgress(0, lLAWGraduatingRefTerm, 20, 0);
            }
            for (int lScan = 1; lScan <= lLAWGraduatingRefTerm; lScan++)
            {
                if (_reportProgress != null)
                {
                    _reportProgress(1);
                }
                int iReturn = 0;
                if (pflgAdjust[lScan])
                {
                    iReturn = ContainsUpperCase[lScan, CERTAIN];
                }
                else
                {
                    iReturn = ContainsUpperCase[lScan, PROBABLE];
                }
                for (int ab = iElementOffset + 1; ab <= iElementOffset + iReturn; ab++)
                {
                    if (pflgAdjust[lScan])
                    {
                        CheckAgonists[ab, 1] = CERTAIN;
                    }
                    else
                    {
                        CheckAgonists[ab, 1] = PROBABLE;
                    }
                    // Column 2 holds the slot's position within the cluster (1-based), column 7
                    // the cluster.
                    CheckAgonists[ab, 2] = ab - iElementOffset;
                    CheckAgonists[ab, 7] = lScan;
                }
                for (int ab = iElementOffset + 1; ab <= iElementOffset + iReturn; ab++)
                {
                    for (int i = ContainsLowerCase[lScan, 1]; i <= ContainsLowerCase[lScan, 2]; i++)
                    {
                        bool flgRing = false;
                        if (pflgAdjust[lScan])
                        {
                            if (alExclusions[i] + iElementOffset == ab)
                            {
                                flgRing = true;
                            }
                        }
                        else if (lStartCap[i] + iElementOffset == ab)
                        {
                            flgRing = true;
                        }
                        if (flgRing)
                        {
                            if (pflgAdjust[lScan])
                            {
                                // Counts the occurrences at which the chosen value begins, i.e.
                                // where it differs from the preceding entry, skipping over a code
                                // 16 separator.
                                if (lStartCap[i] >= lStartCap[i - 1] + 1 || alConfidence[i - 1] == 16 || lStartCap[i] == 1 && lStartCap[i - 1] > 1)
                                {
                                    CheckAgonists[ab, 8] += 1;
                                }
                            }
                            else if (alRefTermType[i - 1] == 16)
                            {
                                if (lStartCap[i] != lStartCap[i - 2])
                                {
                                    CheckAgonists[ab, 8] += 1;
                                }
                            }
                            else if (lStartCap[i] != lStartCap[i - 1])
                            {
                                CheckAgonists[ab, 8] += 1;
                            }
                        }
                    }
                }
                int LeftToRightApplyMin = CheckAgonists[iElementOffset + 1, 8];
                int LeftToRightApplyMax = LeftToRightApplyMin;
                for (int ab = iElementOffset + 1; ab <= iElementOffset + iReturn; ab++)
                {
                    if (CheckAgonists[ab, 8] < LeftToRightApplyMin)
                    {
                        LeftToRightApplyMin = CheckAgonists[ab, 8];
                    }
                    if (CheckAgonists[ab, 8] > LeftToRightApplyMax)
                    {
                        LeftToRightApplyMax = CheckAgonists[ab, 8];
                    }
                }
                int alppi = 0;
                if (LeftToRightApplyMin != LeftToRightApplyMax)
                {
                    // alppi is the minimum value on the other axis an occurrence must reach to
                    // start a slot; it rises above 1 only when the last slot has the fewest
                    // starts.
                    if (CheckAgonists[iElementOffset + iReturn, 8] == LeftToRightApplyMin)
                    {
                        alppi = LeftToRightApplyMax - LeftToRightApplyMin + 1;
                    }
                    else if (CheckAgonists[iElementOffset + iReturn, 8] == LeftToRightApplyMax)
                    {
                        alppi = 1;
                    }
                    else
                    {
                        alppi = 1;
                    }
                }
                else
                {
                    alppi = 1;
                }
                for (int i = ContainsLowerCase[lScan, 1]; i <= ContainsLowerCase[lScan, 2]; i++)
                {
                    if (alRefTermType[i] == 12 || alRefTermType[i] == 17)
                    {
                        // An entry of type 12 or 17 at start 1, directly before a code 16 entry in
                        // a cluster with more than one start position, is flagged so the
                        // start-position axis keeps it out of change marking.
                        if (alRefTermType[i + 1] == 16)
                        {
                            if (lStartCap[i] == 1)
                            {
                                if (ContainsUpperCase[lScan, PROBABLE] > 1)
                                {
                                    fBotchedInsert[i] = true;
                                    if (alRefTermType[i] == 17)
                                    {
                                        if (alRefTermType[i - 1] == 12)
                                        {
                                            fBotchedInsert[i - 1] = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    bool flgRing = false;
                    if (pflgAdjust[lScan])
                    {
                        // Column 3 receives the first qualifying type-12 occurrence of the slot;
                        // column 4 the last one seen while column 3 was already set.
                        if (CheckAgonists[iElementOffset + alExclusions[i], 3] == 0)
                        {
                            flgRing = true;
                        }
                    }
                    else if (CheckAgonists[iElementOffset + lStartCap[i], 3] == 0)
                    {
                        flgRing = true;
                    }
                    if (flgRing)
                    {
                        if (alRefTermType[i] == 12)
                        {
                            if (pflgAdjust[lScan])
                            {
                                if (lStartCap[i] >= alppi)
                                {
                                    CheckAgonists[iElementOffset + alExclusions[i], 3] = i;
                                }
                            }
                            else if (alExclusions[i] >= alppi)
                            {
                                CheckAgonists[iElementOffset + lStartCap[i], 3] = i;
                            }
                        }
                    }
                    else if (alRefTermType[i] == 12)
                    {
                        if (pflgAdjust[lScan])
                        {
                            CheckAgonists[iElementOffset + alExclusions[i], 4] = i;
                        }
                        else
                        {
                            CheckAgonists[iElementOffset + lStartCap[i], 4] = i;
                        }
                    }
                }
                for (int i = ContainsLowerCase[lScan, 1]; i <= ContainsLowerCase[lScan, 2]; i++)
                {
                    bool flgRing = false;
                    if (pflgAdjust[lScan])
                    {
                        if (CheckAgonists[iElementOffset + alExclusions[i], 3] == i)
                        {
                            flgRing = true;
                            iSlot = iElementOffset + alExclusions[i];
                        }
                    }
                    else if (CheckAgonists[iElementOffset + lStartCap[i], 3] == i)
                    {
                        flgRing = true;
                        iSlot = iElementOffset + lStartCap[i];
                    }
                    if (flgRing)
                    {
                        bool UnPunc = false;
                        bool flgCheck1 = false;
                        bool flgCheck2 = false;
                        bool UCHyph = false;
                        int iLoops = 0;
                        for (int j = CheckAgonists[iSlot, 3]; j <= CheckAgonists[iSlot, 4]; j++)
                        {
                            flgRing = false;
                            if (pflgAdjust[lScan])
                            {
                                if (alExclusions[j] == CheckAgonists[iSlot, 2])
                                {
                                    flgRing = true;
                                }
                            }
                            else if (lStartCap[j] == CheckAgonists[iSlot, 2])
                            {
                                flgRing = true;
                            }
                            if (flgRing)
                            {
                                bool isok = false;
                                if (lMethods4[j] == 1)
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
                                else if (lMethods4[j] == 12)
                                {
                                    UnPunc = true;
                                }
                                else if (lMethods4[j] == 6)
                                {
                                    UnPunc = true;
                                }
                                else if (lMethods4[j] == 4)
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
                                if (isok == false)
                                {
                                    if (lCapWords[j] == 2 || lCapWords[j] == 11)
                                    {
                                        flgRing = false;
                                        if (lMethods4[j] == 4)
                                        {
                                            strStoreString = strCapRefTerm[j];
                                        }
                                        for (int k = ContainsLowerCase[lScan, 1]; k <= ContainsLowerCase[lScan, 2]; k++)
                                        {
                                            if (pflgAdjust[lScan])
                                            {
                                                if (lStartCap[k] == lStartCap[j])
                                                {
                                                    if (alRefTermType[k] == alRefTermType[j])
                                                    {
                                                        if (k != j)
                                                        {
                                                            if (lMethods4[j] == 4)
                                                            {
                                                                if (strStoreString == strCapRefTerm[k])
                                                                {
                                                                    flgRing = true;
                                                                    break;
                                                                }
                                                            }
                                                            if (lMethods4[k] == lMethods4[j])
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
                                                if (alExclusions[k] == alExclusions[j])
                                                {
                                                    if (alRefTermType[k] == alRefTermType[j])
                                                    {
                                                        if (k != j)
                                                        {
                                                            if (lMethods4[j] == 4)
                                                            {
                                                                if (strStoreString == strCapRefTerm[k])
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
                                        if (fBotchedInsert[j])
                                        {
                                            if (!pflgAdjust[lScan])
                                            {
                                                flgRing = true;
                                            }
                                        }
                                        if (!flgRing)
                                        {
                                            if (alConfidence[j] != 17)
                                            {
                                                if (alRefTermType[j] == 12)
                                                {
                                                    if (lMethods4[j] != 1)
                                                    {
                                                        if (lMethods4[j] == 9)
                                                        {
                                                            alInsUnit[j] = 13;
                                                        }
                                                        else if (lMethods4[j] == 12)
                                                        {
                                                            alInsUnit[j] = 13;
                                                        }
                                                        else if (lMethods4[j] == 2 || lMethods4[j] == 3 || lMethods4[j] == 6)
                                                        {
                                                            alInsUnit[j] = iOCount;
                                                            flgCheck1 = true;
                                                            CheckAgonists[iSlot, 5] += 1;
                                                        }
                                                        else if (lMethods4[j] == 4 || lMethods4[j] == 8 || lMethods4[j] == 10)
                                                        {
                                                            alInsUnit[j] = iINSM;
                                                            CheckAgonists[iSlot, 6] += 1;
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
                                    // A mixed slot is abandoned by zeroing its bounds, which also
                                    // keeps the output stage from treating it.
                                    CheckAgonists[iSlot, 3] = 0;
                                    CheckAgonists[iSlot, 4] = 0;
                                    break;
                                }
                            }
                        }
                        // As in the span pass, a slot survives only if both opposing forms were
                        // counted.
                        if (!flgCheck1)
                        {
                            CheckAgonists[iSlot, 3] = 0;
                            CheckAgonists[iSlot, 4] = 0;
                        }
                        else if (!flgCheck2)
                        {
                            CheckAgonists[iSlot, 3] = 0;
                            CheckAgonists[iSlot, 4] = 0;
                        }
                    }
                }
                for (int i = ContainsLowerCase[lScan, 1]; i <= ContainsLowerCase[lScan, 2]; i++)
                {
                    if (alConfidence[i] >= 36)
                    {
                        if (alConfidence[i] <= 40)
                        {
                            // Each group owns ten Checker rows, five per code 36..40 and a mirror
                            // five rows further on; e.g. group 2, code 38 gives slot
                            // (2-1)*10+38-35 = 13, mirrored at 18.
                            iSlot = (lScan - 1) * 10 + alConfidence[i] - 35;
                            Checker[iSlot, 1] = alConfidence[i];
                            // The mirror row is filled with the same code and span so the second
                            // pass of the loop below can work on its own copy of the range.
                            Checker[iSlot + 5, 1] = alConfidence[i];
                            // A zero start means the slot is still unused, because index 0 never
                            // holds an occurrence; the first hit sets the start and every later
                            // hit moves the end.
                            if (Checker[iSlot, 3] == 0)
                            {
                                Checker[iSlot, 3] = i;
                                Checker[iSlot + 5, 3] = i;
                            }
                            else
                            {
                                Checker[iSlot, 4] = i;
                                Checker[iSlot + 5, 4] = i;
                            }
                            Checker[iSlot, 7] = lScan;
                            Checker[iSlot + 5, 7] = lScan;
                        }
                    }
                }
                // The first pass walks the span by word count and the second walks the mirror rows
                // by start position; both use the same slot formula, offset by 5 on the second
                // pass.
                for (int CodeFix = 1; CodeFix <= 2; CodeFix++)
                {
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
                        for (int i = Checker[iSlot, 3]; i <= Checker[iSlot, 4]; i++)
                        {
                            if (alConfidence[i] == iCode)
                            {
                                if (CodeFix == 1)
                                {
                                    if (alExclusions[i] == ii + 1)
                                    {
                                        // The look-ahead needs 6 entries when a code 16 entry
                                        // exists anywhere in the input and 4 otherwise; the inner
                                        // loop still reads up to i + 6.
                                        int holdee = 6;
                                        if (!bIsReferential)
                                        {
                                            holdee = 4;
                                        }
                                        // When the span has too few entries left for the
                                        // look-ahead, the occurrence is counted directly and the
                                        // mirror start moves past it.
                                        if (i + holdee <= Checker[iSlot, 4])
                                        {
                                            for (int ai = 1; ai <= 6; ai++)
                                            {
                                                if (lStartCap[i + ai] > lStartCap[i])
                                                {
                                                    if (alConfidence[i + ai] == iCode)
                                                    {
                                                        ii = ii + 1;
                                                        Checker[iSlot + 5, 3] = i + 1;
                                                    }
                                                    else
                                                    {
                                                        Checker[iSlot, 4] = i - 1;
                                                    }
                                                    break;
                                                }
                                            }
                                            // An end of i - 1 means the look-ahead cut the span
                                            // just before this occurrence, so the scan stops.
                                            if (Checker[iSlot, 4] == i - 1)
                                            {
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            ii = ii + 1;
                                            Checker[iSlot + 5, 3] = i + 1;
                                        }
                                    }
                                    else if (alExclusions[i] != ii)
                                    {
                                        Checker[iSlot, 4] = i - 1;
                                        break;
                                    }
                                }
                                else if (lStartCap[i] != ii)
                                {
                                    if (lStartCap[i] == ii + 1)
                                    {
                                        for (int ai = i + 1; ai <= Checker[iSlot, 4]; ai++)
                                        {
                                            if (alExclusions[ai] > alExclusions[i])
                                            {
                                                if (alConfidence[ai] == iCode)
                                                {
                                                    if (ii == 0)
                                                    {
                                                        Checker[iSlot, 3] = i;
                                                    }
                                                    ii = ii + 1;
                                                }
                                                else
                                                {
                                                    Checker[iSlot, 4] = i - 1;
                                                }
                                                break;
                                            }
                                        }
                                        if (Checker[iSlot, 4] == i - 1)
                                        {
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        // A start position that is neither the current one nor the
                                        // next one ends the span, unless nothing has been counted
                                        // yet and the word count is 1; in that case the start
                                        // moves past this entry.
                                        if (ii > 0 || alExclusions[i] > 1)
                                        {
                                            Checker[iSlot, 4] = i - 1;
                                            break;
                                        }
                                        Checker[iSlot, 3] = i + 1;
                                    }
                                }
                                // Only entries at or after the possibly moved start are classified
                                // into the two opposing forms.
                                if (i >= Checker[iSlot, 3])
                                {
                                    bool isok = false;
                                    if (lMethods4[i] == 12)
                                    {
                                        UnPunc = true;
                                    }
                                    else if (lMethods4[i] == 6)
                                    {
                                        UnPunc = true;
                                    }
                                    else if (lMethods4[i] == 4)
                                    {
                                        iLoops += 1;
                                    }
                                    // Once a form of 12 or 6 is seen, any earlier form 4 means
                                    // both kinds are mixed in the span; the span is then dropped
                                    // by zeroing its bounds.
                                    if (UnPunc)
                                    {
                                        if (iLoops > 0)
                                        {
                                            isok = true;
                                        }
                                    }
                                    if (isok == false)
                                    {
                                        if (lCapWords[i] == 2 || lCapWords[i] == 11)
                                        {
                                            if (alConfidence[i] != 17)
                                            {
                                                if (lMethods4[i] == 1)
                                                {
                                                    alInsUnit[i] = 13;
                                                }
                                                else if (lMethods4[i] == 9)
                                                {
                                                    alInsUnit[i] = 13;
                                                }
                                                else if (lMethods4[i] == 12)
                                                {
                                                    alInsUnit[i] = 13;
                                                }
                                                else if (lMethods4[i] == 2 || lMethods4[i] == 3 || lMethods4[i] == 6)
                                                {
                                                    alInsUnit[i] = iOCount;
                                                    flgCheck1 = true;
                                                    Checker[iSlot, 5] += 1;
                                                }
                                                else if (lMethods4[i] == 4 || lMethods4[i] == 8 || lMethods4[i] == 10)
                                                {
                                                    alInsUnit[i] = iINSM;
                                                    Checker[iSlot, 6] += 1;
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
                                        Checker[iSlot, 3] = 0;
                                        Checker[iSlot, 4] = 0;
                                        break;
                                    }
                                }
                            }
                        }
                        // A span is kept only if both opposing forms occurred; otherwise there is
                        // nothing to make consistent and its bounds are cleared.
                        if (!flgCheck1)
                        {
                            Checker[iSlot, 3] = 0;
                            Checker[iSlot, 4] = 0;
                        }
                        else if (!flgCheck2)
                        {
                            Checker[iSlot, 3] = 0;
                            Checker[iSlot, 4] = 0;
                        }
                    }
                }
                for (int CodeFix = 1; CodeFix <= 2; CodeFix++)
                {
                    int iExtraTasks = 0;
                    if (CodeFix == 2)
                    {
                        iExtraTasks = 5;
                    }
                    for (int iCode = 36; iCode <= 40; iCode++)
                    {
                        // The slot is computed as in the pass above so the counts in columns 5 and
                        // 6 line up with these rows.
                        iSlot = (lScan - 1) * 10 + iCode + iExtraTasks - 35;
                        // A start of 0 marks a span that was cleared above, or a slot no
                        // occurrence reached.
                        if (Checker[iSlot, 3] > 0)
                        {
                            for (int i = Checker[iSlot, 3]; i <= Checker[iSlot, 4]; i++)
                            {
                                if (alConfidence[i] == iCode)
                                {
                                    strOperations[i, 0] = string.Copy(strCapRefTerm[i]);
                                    strOperations[i, 3] = ResourceLoader.ResolveString(1376179395);
                                    // The form with more occurrences wins, and a tie goes to the
                                    // form counted in column 6. Occurrences of the other form get
                                    // the replacement text and are marked as the ones to change.
                                    if (Checker[iSlot, 6] >= Checker[iSlot, 5])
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
                for (int i = ContainsLowerCase[lScan, 1]; i <= ContainsLowerCase[lScan, 2]; i++)
                {
                    bool flgRing = false;
                    if (pflgAdjust[lScan])
                    {
                        if (CheckAgonists[iElementOffset + alExclusions[i], 3] == i)
                        {
                            flgRing = true;
                            iSlot = iElementOffset + alExclusions[i];
                        }
                    }
                    else if (CheckAgonists[iElementOffset + lStartCap[i], 3] == i)
                    {
                        flgRing = true;
                        iSlot = iElementOffset + lStartCap[i];
                    }
                    if (flgRing)
                    {
                        if (CheckAgonists[iSlot, 3] > 0)
                        {
                            for (int j = CheckAgonists[iSlot, 3]; j <= CheckAgonists[iSlot, 4]; j++)
                            {
                                if (alRefTermType[j] == 12)
                                {
                                    bool isok = false;
                                    if (pflgAdjust[lScan])
                                    {
                                        if (alExclusions[j] == CheckAgonists[iSlot, 2])
                                        {
                                            isok = true;
                                        }
                                    }
                                    else if (lStartCap[j] == CheckAgonists[iSlot, 2])
                                    {
                                        isok = true;
                                    }
                                    if (isok)
                                    {
                                        strOperations[j, 0] = string.Copy(strCapRefTerm[j]);
                                        if (pflgAdjust[lScan])
                                        {
                                            strOperations[j, 3] = ResourceLoader.ResolveString(1376179415);
                                        }
                                        else
                                        {
                                            strOperations[j, 3] = ResourceLoader.ResolveString(1376179421);
                                        }
                                        // Same majority rule as the span output, with the tie
                                        // going to the column 6 form; the marker text depends on
                                        // which axis the cluster used.
                                        if (CheckAgonists[iSlot, 6] >= CheckAgonists[iSlot, 5])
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
                // slot numbers match the CheckAgonists rows built at the start of the loop.
                if (pflgAdjust[lScan])
                {
                    iElementOffset += ContainsUpperCase[lScan, CERTAIN];
                }
                else
                {
                    iElementOffset += ContainsUpperCase[lScan, PROBABLE];
                }
            }
            // The ref arrays are replaced only when clusters were processed; they are new arrays,
            // and entries never touched stay null or 0.
            plOperations = alOperations;
            pstrOperations = strOperations;
        }
        string strHoldBoolean = string.Empty;
        return strHoldBoolean;
    }
}
