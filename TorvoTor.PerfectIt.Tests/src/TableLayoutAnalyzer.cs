using System;
using System.Threading;

namespace TorvoTor.PerfectIt.Tests
{
    /// <summary>
    /// Finds the inserts of a document (figures, tables and shaded boxes) and pairs each with its
    /// caption, for checks 27 (figures without a caption), 30 (captions placed on the other side
    /// of their insert than the rest of their kind) and 29 (the caption paragraphs handed to
    /// ListNumbering through RowLinks). Paragraph arrays are indexed from 1 as GatherInfo fills
    /// them; slot 0 is never a paragraph.
    /// </summary>
    public sealed class TableLayoutAnalyzer
    {
        /// <summary>
        /// Count 0 announces the number of steps in topValue and the bar share in proportionOfBar;
        /// count 1 reports one step.
        /// </summary>
        public delegate void ProgressCallback(int count = 0, int topValue = 0, int proportionOfBar = 0, int countDirect = 0);

        private ProgressCallback progressHandler;

        private string strDocumentText = string.Empty;

        private int[] arrLayoutFlags;

        // Row 0 is left empty, as ListNumbering reads rows from 1.
        private int[,] arrRowLinks = new int[1, 2];

        // Insert kinds; they are also the group numbers in column 0 of the count grid.
        private const int intKindFigure = 1;
        private const int intKindTable = 2;
        private const int intKindBox = 3;

        // Where a caption stands relative to its insert.
        private const int intCaptionNone = 0;
        private const int intCaptionAbove = 1;
        private const int intCaptionBelow = 2;

        public TableLayoutAnalyzer(string text)
        {
            strDocumentText = text;
        }

        /// <summary>
        /// Lock-free subscribe: the compare-exchange is retried until no other thread has replaced
        /// the delegate between the read and the write.
        /// </summary>
        public void AddProgressHandler(ProgressCallback value)
        {
            ProgressCallback current = progressHandler;
            ProgressCallback prior;
            do
            {
                prior = current;
                ProgressCallback combined = (ProgressCallback)Delegate.Combine(prior, value);
                current = Interlocked.CompareExchange(ref progressHandler, combined, prior);
            }
            while ((object)current != (object)prior);
        }

        /// <summary>
        /// Figure flags per paragraph from another reader of the document; any non-zero entry
        /// marks that paragraph as holding a figure. May be null.
        /// </summary>
        public int[] LayoutFlags
        {
            set { arrLayoutFlags = value; }
        }

        /// <summary>
        /// One row per insert that has a caption, in document order from row 1: column 0 the
        /// insert's first paragraph, column 1 its caption paragraph.
        /// </summary>
        public int[,] RowLinks
        {
            get { return arrRowLinks; }
        }

        /// <summary>
        /// Pairs every insert with its caption and fills RowLinks. With blnFillResults the grids are
        /// replaced by new ones with a row per paragraph (Length - 1 rows of arrExpectedParas);
        /// count columns: 0 group (the insert kind: 1 figure, 2 table, 3 box; 0 = not reported), 1
        /// caption position found (0 none, 1 above, 2 below), 2 position expected (the majority of
        /// that kind; on a tie the first caption's); string column 0 the paragraph text. Test 27
        /// reports, at its first paragraph, each figure without a caption. Test 30 reports, at
        /// their caption paragraphs, all captioned inserts of every kind in which one caption stands
        /// on the other side. Without blnFillResults the grids are left as they are. The return
        /// value is always empty.
        /// </summary>
        public string AnalyzeTable(ref string[,] arrStrResults, ref int[,] arrIntResults, int[] arrExpectedParas, string[] arrParaStrings, int[] arrTrackGraphics, int[] arrColumn, int[] arrRow, int[] arrRangeEnd, int[] arrPlaceInTable, int[] arrInABorder, bool[] arrBorderColour, bool blnFillResults, int intTestNumber)
        {
            int intLastPara = arrExpectedParas.Length - 2;
            bool[] arrBlnFigure = new bool[intLastPara + 2];
            for (int p = 1; p <= intLastPara; p++)
            {
                if (arrExpectedParas[p] == ParagraphTypes.intExpectedFigure)
                {
                    arrBlnFigure[p] = true;
                }
                else if (arrLayoutFlags != null && p <= arrLayoutFlags.GetUpperBound(0) && arrLayoutFlags[p] != 0)
                {
                    arrBlnFigure[p] = true;
                }
            }
            // The graphics positions come sorted, with unused slots as leading zeros (so a graphic
            // at position 0 cannot be told from them). A graphic belongs to the paragraph whose
            // range end is the first one past its position.
            if (arrTrackGraphics != null)
            {
                int intPara = 1;
                for (int i = 0; i <= arrTrackGraphics.GetUpperBound(0); i++)
                {
                    if (arrTrackGraphics[i] > 0)
                    {
                        while (intPara <= intLastPara && arrRangeEnd[intPara] <= arrTrackGraphics[i])
                        {
                            intPara++;
                        }
                        if (intPara <= intLastPara)
                        {
                            arrBlnFigure[intPara] = true;
                        }
                    }
                }
            }

            // Columns of arrInserts: 0 kind, 1 first paragraph, 2 last paragraph, 3 caption
            // paragraph, 4 caption position.
            int[,] arrInserts = new int[intLastPara + 1, 5];
            int intInserts = 0;
            bool[] arrBlnCaptionTaken = new bool[intLastPara + 2];
            if (progressHandler != null)
            {
                progressHandler(0, intLastPara, 50);
            }
            int intStart = 1;
            while (intStart <= intLastPara)
            {
                int intKind = 0;
                int intEnd = intStart;
                if (arrPlaceInTable[intStart] > 0)
                {
                    // A table holding a graphic is a layout table: the whole table is the figure.
                    intKind = intKindTable;
                    while (intEnd < intLastPara && arrPlaceInTable[intEnd + 1] > 0)
                    {
                        intEnd++;
                    }
                    for (int p = intStart; p <= intEnd; p++)
                    {
                        if (arrBlnFigure[p])
                        {
                            intKind = intKindFigure;
                        }
                    }
                }
                else if (arrBlnFigure[intStart])
                {
                    intKind = intKindFigure;
                    while (intEnd < intLastPara && arrBlnFigure[intEnd + 1] && arrPlaceInTable[intEnd + 1] == 0)
                    {
                        intEnd++;
                    }
                }
                else if (arrInABorder[intStart] > 0 && arrBorderColour[intStart])
                {
                    // Only a bordered run that is also shaded is a box; a plain border is left as
                    // ordinary text.
                    intKind = intKindBox;
                    while (intEnd < intLastPara && arrInABorder[intEnd + 1] > 0 && arrBorderColour[intEnd + 1] && !arrBlnFigure[intEnd + 1] && arrPlaceInTable[intEnd + 1] == 0)
                    {
                        intEnd++;
                    }
                }
                if (intKind > 0)
                {
                    intInserts++;
                    arrInserts[intInserts, 0] = intKind;
                    arrInserts[intInserts, 1] = intStart;
                    arrInserts[intInserts, 2] = intEnd;
                    // The paragraph above is tried first, then, for a table, a caption row at its
                    // top or bottom, then the paragraph below. A caption serves one insert only.
                    int intCaption = NearestCaption(intStart - 1, -1, intKind, intLastPara, arrExpectedParas, arrParaStrings, arrPlaceInTable, arrBlnFigure, arrBlnCaptionTaken);
                    int intPosition = intCaptionAbove;
                    if (intCaption == 0 && arrPlaceInTable[intStart] > 0)
                    {
                        int intFirstCell = NextNonBlank(intStart, 1, intEnd, arrParaStrings);
                        if (intFirstCell > 0 && IsCaption(intFirstCell, intKind, arrExpectedParas, arrParaStrings) && AloneInRow(intFirstCell, intStart, intEnd, arrParaStrings, arrColumn, arrRow))
                        {
                            intCaption = intFirstCell;
                        }
                        else
                        {
                            int intLastCell = NextNonBlank(intEnd, -1, intStart, arrParaStrings);
                            if (intLastCell > 0 && IsCaption(intLastCell, intKind, arrExpectedParas, arrParaStrings) && AloneInRow(intLastCell, intStart, intEnd, arrParaStrings, arrColumn, arrRow))
                            {
                                intCaption = intLastCell;
                                intPosition = intCaptionBelow;
                            }
                        }
                    }
                    if (intCaption == 0)
                    {
                        intCaption = NearestCaption(intEnd + 1, 1, intKind, intLastPara, arrExpectedParas, arrParaStrings, arrPlaceInTable, arrBlnFigure, arrBlnCaptionTaken);
                        intPosition = intCaptionBelow;
                    }
                    if (intCaption > 0)
                    {
                        arrBlnCaptionTaken[intCaption] = true;
                        arrInserts[intInserts, 3] = intCaption;
                        arrInserts[intInserts, 4] = intPosition;
                    }
                }
                for (int p = intStart; p <= intEnd; p++)
                {
                    if (progressHandler != null)
                    {
                        progressHandler(1, 0, 0, 0);
                    }
                }
                intStart = intEnd + 1;
            }

            int intLinks = 0;
            for (int i = 1; i <= intInserts; i++)
            {
                if (arrInserts[i, 3] > 0)
                {
                    intLinks++;
                }
            }
            arrRowLinks = new int[intLinks + 1, 2];
            intLinks = 0;
            // Per kind: column 1 captions above, 2 captions below, 3 the first caption's position.
            int[,] arrKindCounts = new int[4, 4];
            for (int i = 1; i <= intInserts; i++)
            {
                if (arrInserts[i, 3] > 0)
                {
                    intLinks++;
                    arrRowLinks[intLinks, 0] = arrInserts[i, 1];
                    arrRowLinks[intLinks, 1] = arrInserts[i, 3];
                    arrKindCounts[arrInserts[i, 0], arrInserts[i, 4]]++;
                    if (arrKindCounts[arrInserts[i, 0], 3] == 0)
                    {
                        arrKindCounts[arrInserts[i, 0], 3] = arrInserts[i, 4];
                    }
                }
            }

            if (blnFillResults)
            {
                int[] arrExpectedPosition = new int[4];
                bool[] arrBlnKindOutOfStep = new bool[4];
                for (int k = 1; k <= 3; k++)
                {
                    if (arrKindCounts[k, intCaptionAbove] > arrKindCounts[k, intCaptionBelow])
                    {
                        arrExpectedPosition[k] = intCaptionAbove;
                    }
                    else if (arrKindCounts[k, intCaptionBelow] > arrKindCounts[k, intCaptionAbove])
                    {
                        arrExpectedPosition[k] = intCaptionBelow;
                    }
                    else
                    {
                        arrExpectedPosition[k] = arrKindCounts[k, 3];
                    }
                }
                for (int i = 1; i <= intInserts; i++)
                {
                    if (arrInserts[i, 3] > 0 && arrInserts[i, 4] != arrExpectedPosition[arrInserts[i, 0]])
                    {
                        arrBlnKindOutOfStep[arrInserts[i, 0]] = true;
                    }
                }
                int[,] arrCounts = new int[intLastPara + 1, 3];
                string[,] arrTexts = new string[intLastPara + 1, 3];
                for (int i = 1; i <= intInserts; i++)
                {
                    int intKind = arrInserts[i, 0];
                    int intRow = 0;
                    if (intTestNumber == 27)
                    {
                        if (intKind == intKindFigure && arrInserts[i, 3] == 0)
                        {
                            intRow = arrInserts[i, 1];
                        }
                    }
                    else if (intTestNumber == 30)
                    {
                        if (arrInserts[i, 3] > 0 && arrBlnKindOutOfStep[intKind])
                        {
                            intRow = arrInserts[i, 3];
                        }
                    }
                    if (intRow > 0)
                    {
                        arrCounts[intRow, 0] = intKind;
                        arrCounts[intRow, 1] = arrInserts[i, 4];
                        arrCounts[intRow, 2] = arrExpectedPosition[intKind];
                        arrTexts[intRow, 0] = arrParaStrings[intRow];
                    }
                }
                arrStrResults = arrTexts;
                arrIntResults = arrCounts;
            }
            return string.Empty;
        }

        /// <summary>
        /// Walks from intPara in steps of intStep over blank paragraphs and note lines (Source:,
        /// Note:, Key and the like) and returns the first other paragraph if it is a free caption
        /// of the kind, else 0. A table, a figure or the document's edge ends the walk.
        /// </summary>
        private int NearestCaption(int intPara, int intStep, int intKind, int intLastPara, int[] arrExpectedParas, string[] arrParaStrings, int[] arrPlaceInTable, bool[] arrBlnFigure, bool[] arrBlnCaptionTaken)
        {
            for (int p = intPara; p >= 1 && p <= intLastPara; p += intStep)
            {
                if (arrPlaceInTable[p] > 0 || arrBlnFigure[p])
                {
                    break;
                }
                string strClean = new TextAdjuster(arrParaStrings[p]).CleanUpParaText();
                if (!string.IsNullOrEmpty(strClean))
                {
                    if (Phrases.strWordsForKey.IndexOf(";" + strClean.Split((char[])null)[0].ToUpper() + ";") == -1)
                    {
                        if (!arrBlnCaptionTaken[p] && IsCaption(p, intKind, arrExpectedParas, arrParaStrings))
                        {
                            return p;
                        }
                        break;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// A caption is a paragraph the gatherer typed as an insert label (8), or one whose first
        /// word, without trailing full stop or colon, names the kind: TABLE for tables, a figure
        /// word (FIGURE, CHART, DIAGRAM, MAP, BOX) for figures and boxes.
        /// </summary>
        private bool IsCaption(int intPara, int intKind, int[] arrExpectedParas, string[] arrParaStrings)
        {
            if (arrExpectedParas[intPara] == ParagraphTypes.intExpectedFigureHeader)
            {
                return true;
            }
            string strClean = new TextAdjuster(arrParaStrings[intPara]).CleanUpParaText();
            if (string.IsNullOrEmpty(strClean))
            {
                return false;
            }
            string strFirstWord = strClean.Split((char[])null)[0].ToUpper().TrimEnd('.', ':');
            string strWords = Phrases.strWordsForFigure;
            if (intKind == intKindTable)
            {
                strWords = Phrases.strWordsForTable;
            }
            return strWords.IndexOf(";" + strFirstWord + ";") > -1;
        }

        /// <summary>
        /// A caption inside a table fills its row alone: no other cell of that row has text.
        /// </summary>
        private bool AloneInRow(int intPara, int intStart, int intEnd, string[] arrParaStrings, int[] arrColumn, int[] arrRow)
        {
            for (int p = intStart; p <= intEnd; p++)
            {
                if (arrRow[p] == arrRow[intPara] && arrColumn[p] != arrColumn[intPara])
                {
                    if (!string.IsNullOrEmpty(new TextAdjuster(arrParaStrings[p]).CleanUpParaText()))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The first paragraph from intPara towards intLimit (inclusive) with text, or 0.
        /// </summary>
        private int NextNonBlank(int intPara, int intStep, int intLimit, string[] arrParaStrings)
        {
            for (int p = intPara; intStep > 0 ? p <= intLimit : p >= intLimit; p += intStep)
            {
                if (!string.IsNullOrEmpty(new TextAdjuster(arrParaStrings[p]).CleanUpParaText()))
                {
                    return p;
                }
            }
            return 0;
        }
    }
}
