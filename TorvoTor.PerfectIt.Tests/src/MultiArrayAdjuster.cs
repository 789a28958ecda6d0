/*
 * Builds, resizes, copies and sorts two-dimensional result grids. The constructor stores one
 * string grid, which ReduceMultiArraySize, ReduceMultiArraySizeWithCounts, GrowMultiDStringArray
 * and Copy2DStringArray read to produce new grids. SortItTwoArrays ignores the stored grid and
 * sorts the grids passed to it by reference. ToGrid is static and turns a list of collected rows
 * into a grid. Hyphenation and IntlSpelling call ToGrid, then construct an instance with the
 * result and call SortItTwoArrays, so that a text grid and its parallel count grid stay
 * row-aligned.
 */
using System;
using System.Collections.Generic;

namespace TorvoTor.PerfectIt.Tests
{
    public class MultiArrayAdjuster
    {
        /// <summary>
        /// Only the reference is stored, and no method here writes through it, so the caller's grid
        /// is left as it was.
        /// </summary>
        private string[,] _multiArray;

        public MultiArrayAdjuster(string[,] arrStringArray)
        {
            _multiArray = arrStringArray;
        }

        /// <summary>
        /// A result grid of the rows collected by a check, one grid row per list item; items longer
        /// than intColumns are cut to it.
        /// </summary>
        public static T[,] ToGrid<T>(List<T[]> lstRows, int intColumns)
        {
            // Each list item must have at least intColumns entries, or the indexing throws. An
            // empty list gives a grid with zero rows and intColumns columns. Example: two
            // three-string rows with intColumns 3 give a 2×3 grid in list order.
            T[,] arrGrid = new T[lstRows.Count, intColumns];
            for (int i = 0; i < lstRows.Count; i++)
            {
                for (int j = 0; j < intColumns; j++)
                {
                    arrGrid[i, j] = lstRows[i][j];
                }
            }
            return arrGrid;
        }

        /// <summary>
        /// Packs into a new grid, in their original order, the rows whose iColToCheck cell is
        /// neither null nor empty, leaving no gaps. iNewTotal sets the row count: it must be at
        /// least the number of kept rows or the write throws, and any extra rows stay null.
        /// Empty-string cells come out as null. Example: key cells "a", null, "b" with iNewTotal 2
        /// give rows "a" and "b".
        /// </summary>
        public string[,] ReduceMultiArraySize(int iColToCheck, int iNewTotal)
        {
            string[,] functionReturnValue = new string[0,0];
            int iBaseTotal;
            int iSubTotal;
            int iNewRow;
            
            iBaseTotal = _multiArray.GetLength(0);
            iSubTotal = _multiArray.GetLength(1);
            
            iNewRow = 0; 
            functionReturnValue = new string[iNewTotal, iSubTotal]; 
            for (int iBaseCounter = 0; iBaseCounter < iBaseTotal; iBaseCounter++)
            {
                if (!String.IsNullOrEmpty(_multiArray[iBaseCounter, iColToCheck]))
                {
                    for (int iSubCounter = 0; iSubCounter < iSubTotal; iSubCounter++)
                    {
                        if (!String.IsNullOrEmpty(_multiArray[iBaseCounter, iSubCounter]))
                        {
                            functionReturnValue[iNewRow, iSubCounter] =
                                string.Copy(_multiArray[iBaseCounter, iSubCounter]);
                        }

                    }

                    iNewRow += 1;
                }

            }
            
            return functionReturnValue;

        }

        /// <summary>
        /// Packs rows as ReduceMultiArraySize does, but also copies each kept row's counts from the
        /// same row of arrInt. arrInt is then replaced by the reduced grid, so text and counts stay
        /// aligned. arrInt needs at least as many rows as the string grid.
        /// </summary>
        public string[,] ReduceMultiArraySizeWithCounts(int iColToCheck, int iNewTotal, ref int[,] arrInt)
        {
            string[,] functionReturnValue = new string[0,0];
            int iBaseTotal;
            int iSubTotal;
            int iSubTotalInt;
            int iNewRow;
            int iSubCounterMaximum;
            int[,] arrIntReduced = new int[0,0];
            
            iBaseTotal = _multiArray.GetLength(0);
            iSubTotal = _multiArray.GetLength(1);
            iSubTotalInt = arrInt.GetLength(1);
            iNewRow = 0;
            // Looping to the wider of the two column counts lets one pass fill both grids; each
            // cell is written only when its column exists in that grid.
            iSubCounterMaximum = iSubTotal; 
            
            if (iSubTotalInt > iSubTotal)
                iSubCounterMaximum = iSubTotalInt;
            
            functionReturnValue = new string[iNewTotal, iSubTotal];
            arrIntReduced = new int[iNewTotal, iSubTotalInt];
            
            for (int iBaseCounter = 0; iBaseCounter < iBaseTotal; iBaseCounter++)
            {
                if (!String.IsNullOrEmpty(_multiArray[iBaseCounter, iColToCheck]))
                {
                    for (int iSubCounter = 0; iSubCounter < iSubCounterMaximum; iSubCounter++)
                    {
                        if (iSubCounter < iSubTotal)
                        {
                            if (!String.IsNullOrEmpty(_multiArray[iBaseCounter, iSubCounter]))
                            {
                                functionReturnValue[iNewRow, iSubCounter] = string.Copy(_multiArray[iBaseCounter, iSubCounter]);
                            }
                        }

                        if (iSubCounter < iSubTotalInt)
                        {
                            // Counts are copied whatever they hold, zero included, while string
                            // cells are copied only when non-empty.
                            arrIntReduced[iNewRow, iSubCounter] = arrInt[iBaseCounter, iSubCounter];
                        }
                    }
                    iNewRow += 1;
                }
            }
            arrInt = arrIntReduced;
            return functionReturnValue;
        }

        /// <summary>
        /// Returns a grid iNumberToGrowBy rows longer, with each row kept at its own index rather
        /// than packed. A row whose iColToCheck cell is null or empty becomes all null, as do the
        /// added rows. Cells are copied when not null, so empty strings in kept rows stay empty
        /// strings, unlike in the Reduce methods. Example: a 3-row grid grown by 2 has 5 rows, with
        /// rows 3 and 4 null.
        /// </summary>
        public string[,] GrowMultiDStringArray(int iNumberToGrowBy, int iColToCheck)
        {
            string[,] functionReturnValue = new string[0,0];
            int iRows;
            int iColumns;
            int iSubCounter;
            
            iRows = _multiArray.GetLength(0);
            iColumns = _multiArray.GetLength(1);

            functionReturnValue = new string[iRows + iNumberToGrowBy, iColumns];
            
            for (int iCounter = 0; iCounter < iRows; iCounter++)
            {
                if (!String.IsNullOrEmpty(_multiArray[iCounter, iColToCheck]))
                {
                    for (iSubCounter = 0; iSubCounter < iColumns; iSubCounter++)
                    {
                        if (_multiArray[iCounter, iSubCounter] != null)
                        {
                            functionReturnValue[iCounter, iSubCounter] = string.Copy(_multiArray[iCounter, iSubCounter]);
                        }
                    }
                }

            }
            return functionReturnValue;
        }

        /// <summary>
        /// Returns a grid of the same size in which empty-string cells become null and every other
        /// cell is copied.
        /// </summary>
        public string[,] Copy2DStringArray()
        {
            string[,] functionReturnValue = new string[0,0];
            int iBaseCounter, iSubCounter;
            int iUpper1, iUpper2;
            
            iUpper1 = _multiArray.GetUpperBound(0);
            iUpper2 = _multiArray.GetUpperBound(1);

            functionReturnValue = new string[iUpper1 + 1, iUpper2 + 1];
	        for(iBaseCounter = 0;iBaseCounter <= iUpper1;iBaseCounter++)
	        {
		        for(iSubCounter = 0;iSubCounter <= iUpper2;iSubCounter++)
		        {
				    if (!String.IsNullOrEmpty(_multiArray[iBaseCounter, iSubCounter]))
				    {
					    functionReturnValue[iBaseCounter, iSubCounter] = 
						    string.Copy(_multiArray[iBaseCounter, iSubCounter]);
				    }
		        }	
	        }
            return functionReturnValue;
        }

        /// <summary>
        /// Sorts the rows of arrMultiStrings by column 0, compared upper-cased and ascending, and
        /// moves each row's cells in arrMultiIntegers with it. Rows without text in column 0 end up
        /// after the rows with text. arrMultiIntegers needs at least as many rows as are compared.
        /// An empty grid leaves both arrays untouched.
        /// </summary>
        public void SortItTwoArrays(ref string[,] arrMultiStrings, ref int[,] arrMultiIntegers)
        {
            int iUbound;
            int iCounter;
            int iShortCounter;
            int iIntColumns;
            int iStringColumns;
            bool[] blnRowHasText;

            string strContentOfOne;
            string strContentOfTwo;
            string strTempString;
            int iTempInt;

            // variables for the comparison
            int iMaxColumns;
            int iInnerCounter;
            int iStringCompareResult;
            bool blnStringSwapped;
            bool blnStringMoved;

            iUbound = arrMultiStrings.GetLength(0);
            blnRowHasText = new bool[iUbound];

            // blnRowHasText tracks which rows currently hold column-0 text, and it is updated on
            // every move so that later comparisons see each row's new place.
            for (iCounter = 0; iCounter < iUbound; iCounter++) //check for something other than nothing
            {
                if (!String.IsNullOrEmpty(arrMultiStrings[iCounter, 0])) //if text present
                {
                    blnRowHasText[iCounter] = true;
                }
            }

            // The limit is cut to just past the last row with text, so trailing empty rows are
            // never visited. Example: five rows with text in rows 0 and 2 give iUbound 3. The loop
            // stops before row 0, so when no later row has text the full length is kept.
            for (iCounter = iUbound - 1; iCounter > 0; iCounter--)
            {
                if (blnRowHasText[iCounter])
                {
                    iUbound = iCounter + 1;
                    break;
                }
            }

            strTempString = string.Empty;
            iTempInt = 0;
            iStringColumns = arrMultiStrings.GetLength(1);
            iIntColumns = arrMultiIntegers.GetLength(1);
            iStringCompareResult = 0;

            if (iIntColumns > iStringColumns)
            {
                iMaxColumns = iIntColumns;
            }
            else
            {
                iMaxColumns = iStringColumns;
            }

            strContentOfOne = string.Empty;
            strContentOfTwo = string.Empty;

            // This is an exchange sort: every later row with text is compared with the current
            // position. After the inner loop the position holds the smallest remaining key, or, if
            // it started empty, the first text row found.
            for (iCounter = 0; iCounter < iUbound - 1; iCounter++)
            {
                for (iShortCounter = iCounter + 1; iShortCounter < iUbound; iShortCounter++)
                {
                    // for each item in the array beyond the iCounter index
                    iStringCompareResult = 0;
                    if (blnRowHasText[iShortCounter])
                    {
                        // An empty row at the current position is filled from the later row: that
                        // row's non-empty string cells move up and string.Empty is left behind.
                        // Column 0 is always non-empty here, so blnStringMoved is set at column 0,
                        // every count column moves as well, and the source counts become 0.
                        if (!blnRowHasText[iCounter])
                        {
                            // Move the later row up into the empty row
                            blnStringMoved = false;
                            for (iInnerCounter = 0; iInnerCounter < iMaxColumns; iInnerCounter++)
                            {
                                if (iInnerCounter < iStringColumns)
                                {
                                    if (!String.IsNullOrEmpty(arrMultiStrings[iShortCounter, iInnerCounter]))
                                    {
                                        blnStringMoved = true;
                                        arrMultiStrings[iCounter, iInnerCounter] =
                                            string.Copy(arrMultiStrings[iShortCounter, iInnerCounter]);
                                        arrMultiStrings[iShortCounter, iInnerCounter] = string.Empty;
                                        if (iInnerCounter == 0)
                                        {
                                            blnRowHasText[iShortCounter] = false;
                                            blnRowHasText[iCounter] = true;
                                        }
                                    }
                                }

                                if (iInnerCounter < iIntColumns && blnStringMoved)
                                {
                                    arrMultiIntegers[iCounter, iInnerCounter] =
                                        arrMultiIntegers[iShortCounter, iInnerCounter];
                                    arrMultiIntegers[iShortCounter, iInnerCounter] = 0;
                                }
                            }
                        }
                        else
                        {
                            strContentOfOne = string.Copy(arrMultiStrings[iCounter, 0]);
                            strContentOfTwo = string.Copy(arrMultiStrings[iShortCounter, 0]);
                            strContentOfOne = strContentOfOne.ToUpper();
                            strContentOfTwo = strContentOfTwo.ToUpper();
                            // String.CompareTo is culture-sensitive, and both keys are upper-cased
                            // first. So "beta" against "Alpha" compares "BETA" with "ALPHA", gives
                            // a positive result and swaps. Keys that are equal after upper-casing
                            // are never swapped.
                            iStringCompareResult = strContentOfOne.CompareTo(strContentOfTwo);
                            // here's the comparison code

                            if (iStringCompareResult > 0)
                            {
                                // Swap the content around
                                blnStringSwapped = false;
                                // Across the three branches, each column is exchanged: cells
                                // non-empty on both sides are swapped, and a cell filled on one
                                // side only moves across and leaves string.Empty behind. Both
                                // column-0 cells are non-empty here, so blnStringSwapped is set at
                                // column 0 and every count column is swapped.
                                for (iInnerCounter = 0; iInnerCounter < iMaxColumns; iInnerCounter++)
                                {
                                    if (iInnerCounter < iStringColumns)
                                    {
                                        if (!String.IsNullOrEmpty(arrMultiStrings[iCounter, iInnerCounter]))
                                        {
                                            if (!String.IsNullOrEmpty(arrMultiStrings[iShortCounter, iInnerCounter]))
                                            {
                                                blnStringSwapped = true;
                                                strTempString = string.Copy(arrMultiStrings[iCounter, iInnerCounter]);
                                                arrMultiStrings[iCounter, iInnerCounter] =
                                                    string.Copy(arrMultiStrings[iShortCounter, iInnerCounter]);
                                                arrMultiStrings[iShortCounter, iInnerCounter] =
                                                    string.Copy(strTempString);
                                                if (iInnerCounter == 0)
                                                {
                                                    blnRowHasText[iShortCounter] = true;
                                                    blnRowHasText[iCounter] = true;
                                                }
                                            }
                                            else if (!String.IsNullOrEmpty(arrMultiStrings[iShortCounter, 0]))
                                            {
                                                arrMultiStrings[iShortCounter, iInnerCounter] =
                                                    string.Copy(arrMultiStrings[iCounter, iInnerCounter]);
                                                arrMultiStrings[iCounter, iInnerCounter] = string.Empty;
                                                if (iInnerCounter == 0)
                                                {
                                                    blnRowHasText[iShortCounter] = true;
                                                    blnRowHasText[iCounter] = false;
                                                }
                                            }
                                        }
                                        else if (!String.IsNullOrEmpty(arrMultiStrings[iShortCounter, 0]))
                                        {
                                            if (!String.IsNullOrEmpty(arrMultiStrings[iShortCounter, iInnerCounter]))
                                            {
                                                arrMultiStrings[iCounter, iInnerCounter] =
                                                    string.Copy(arrMultiStrings[iShortCounter, iInnerCounter]);
                                                arrMultiStrings[iShortCounter, iInnerCounter] = string.Empty;
                                                if (iInnerCounter == 0)
                                                {
                                                    blnRowHasText[iCounter] = true;
                                                    blnRowHasText[iShortCounter] = false;
                                                }
                                            }
                                        }
                                    }

                                    if (iInnerCounter < iIntColumns && blnStringSwapped)
                                    {
                                        // This keeps the connections to the number fields up to date
                                        iTempInt = arrMultiIntegers[iCounter, iInnerCounter];
                                        arrMultiIntegers[iCounter, iInnerCounter] =
                                            arrMultiIntegers[iShortCounter, iInnerCounter];
                                        arrMultiIntegers[iShortCounter, iInnerCounter] = iTempInt;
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
