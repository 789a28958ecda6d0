/*
 * Holds character ranges of a document and answers whether a given start–end range may be checked.
 * FillHeaderRanges and FillReferenceRanges copy selected rows of arrParagraphRanges into
 * arrHeaderRanges and arrReferenceRanges. IsRangeOutsideOfHeaders and IsRangeOutsideOfReferences
 * then test against those, so the fill methods must run first for those exclusions to apply.
 * IsRangeAllowed applies the StartPoint/EndPoint window plus two further exclusion lists, and
 * BlankExpectedParasOutsideOfRange recodes paragraphs outside that window. All range arrays hold
 * rows of [start, end].
 */
namespace TorvoTor.PerfectIt.Tests
{
    public class SectionsOfDocument
    {
        /// <summary>
        /// An EndPoint of 0 turns off the window check in IsRangeAllowed and the upper limit in
        /// BlankExpectedParasOutsideOfRange.
        /// </summary>
        public int StartPoint;
        public int EndPoint;
        public int[,] arrParagraphRanges;
        public int[,] arrHeaderRanges;
        public int[,] arrReferenceRanges;
        public int[,] arrFieldsNotToCheck;
        public int[,] arrSectionsNotToCheck;
        /// <summary>
        /// Indexed by paragraph; FillReferenceRanges reads it up to the smaller upper bound of
        /// arrParagraphRanges and arrExpected, so it must be at least that long.
        /// </summary>
        public bool[] arrParasToRemoveForRefs;
        /// <summary>
        /// Returns false when the range falls outside the window or lies wholly inside a row of
        /// arrSectionsNotToCheck or arrFieldsNotToCheck; a null list is skipped.
        /// </summary>
        public bool IsRangeAllowed(int iStartOfRange, int iEndOfRange)
        {
            bool blnGoAheadWithIt = true;
            // For example, with StartPoint 100 and EndPoint 500 the range 90–120 is refused, but
            // with EndPoint 0 it passes on to the exclusion lists.
            if (iStartOfRange < StartPoint | iEndOfRange > EndPoint)
            {
                if (EndPoint != 0)
                {
                    blnGoAheadWithIt = false;
                }
            }
            if (blnGoAheadWithIt)
            {
                if (arrSectionsNotToCheck != null)
                {
                    for (int iStage = 0; iStage <= arrSectionsNotToCheck.GetUpperBound(0); iStage++)
                    {
                        // A range is refused only when start ≥ row start and end ≤ row end. A
                        // range that merely overlaps a row's edge passes, e.g. 40–60 against a row
                        // 50–80.
                        if (iEndOfRange <= arrSectionsNotToCheck[iStage, 1])
                        {
                            if (iStartOfRange >= arrSectionsNotToCheck[iStage, 0])
                            {
                                blnGoAheadWithIt = false;
                                break;
                            }
                        }
                    }
                }
                if (arrFieldsNotToCheck != null)
                {
                    for (int iStage = 0; iStage <= arrFieldsNotToCheck.GetUpperBound(0); iStage++)
                    {
                        if (iEndOfRange <= arrFieldsNotToCheck[iStage, 1])
                        {
                            if (iStartOfRange >= arrFieldsNotToCheck[iStage, 0])
                            {
                                blnGoAheadWithIt = false;
                                break;
                            }
                        }
                    }
                }
            }
            return blnGoAheadWithIt;
        }

        /// <summary>
        /// Works out whether we are in the range of the index/ToCs just dipped into or not
        /// </summary>
        public bool IsRangeOutsideOfHeaders(int iStartOfRange, int iEndOfRange)
        {
            bool blnGoAheadWithIt = true;

            if (arrHeaderRanges != null)
            {
                for (int iStage = 0; iStage <= arrHeaderRanges.GetUpperBound(0); iStage++)
                {
                    if (iEndOfRange <= arrHeaderRanges[iStage, 1])
                    {
                        if (iStartOfRange >= arrHeaderRanges[iStage, 0])
                        {
                            blnGoAheadWithIt = false;
                            break;
                        }
                    }
                }
            }

            return blnGoAheadWithIt;
        }

        /// <summary>
        /// Works out whether we are in the range of the references just dipped into or not
        /// </summary>
        public bool IsRangeOutsideOfReferences(int iStartOfRange, int iEndOfRange)
        {
            bool blnGoAheadWithIt = true;

            if (arrReferenceRanges != null)
            {
                for (int iStage = 0; iStage <= arrReferenceRanges.GetUpperBound(0); iStage++)
                {
                    if (iEndOfRange <= arrReferenceRanges[iStage, 1])
                    {
                        if (iStartOfRange >= arrReferenceRanges[iStage, 0])
                        {
                            blnGoAheadWithIt = false;
                            break;
                        }
                    }
                }
            }

            return blnGoAheadWithIt;
        }

        /// <summary>
        /// Creates an array containing only those paragraphs that are to be treated as headers
        /// </summary>
        public void FillHeaderRanges(int[] arrExpected)
        {
            // Rows for paragraphs that are not selected stay [0, 0]. Only indexes up to the
            // smaller of the two upper bounds are visited, so extra entries in either array are
            // ignored.
            arrHeaderRanges = new int[arrParagraphRanges.GetUpperBound(0) + 1, 2];
            int iMax = arrParagraphRanges.GetUpperBound(0);
            if (!(arrExpected.GetUpperBound(0) >= iMax))
            {
                iMax = arrExpected.GetUpperBound(0);
            }
            for (int iStage = 0; iStage <= iMax; iStage++)
            {
                bool blnShouldBeRemoved = false;
                // Codes 6, 7, 10, 12, 32, 34 and 35 leave the row at zero. Every other code,
                // including those listed explicitly, copies the paragraph's range into
                // arrHeaderRanges.
                switch (arrExpected[iStage])
                {
                    case 6:
                    case 7:
                    case 10:
                    case 12:
                    case 32:
                    case 34:
                    case 35:
                        break;
                    case 8:
                    case 9:
                    case 11:
                    case 33:
                    default:
                        blnShouldBeRemoved = true;
                        break;
                }
                if (blnShouldBeRemoved)
                {
                    arrHeaderRanges[iStage, 0] = arrParagraphRanges[iStage, 0];
                    arrHeaderRanges[iStage, 1] = arrParagraphRanges[iStage, 1];
                }
            }
        }

        /// <summary>
        /// Creates an array containing only those paragraphs that nad be removed for references
        /// </summary>
        public void FillReferenceRanges(int[] arrExpected, bool blnIncludeAddresses)
        {
            arrReferenceRanges = new int[arrParagraphRanges.GetUpperBound(0) + 1, 2];
            int iMax = arrParagraphRanges.GetUpperBound(0);
            if (!(arrExpected.GetUpperBound(0) >= iMax))
            {
                iMax = arrExpected.GetUpperBound(0);
            }
            for (int iStage = 0; iStage <= iMax; iStage++)
            {
                bool blnIsAnAddress = false;
                // A paragraph is copied when arrParasToRemoveForRefs flags it, or, with
                // blnIncludeAddresses set, when its code is 28.
                if (blnIncludeAddresses)
                {
                    if (arrExpected[iStage] == 28)
                    {
                        blnIsAnAddress = true;
                    }
                }
                if (arrParasToRemoveForRefs[iStage] | blnIsAnAddress)
                {
                    arrReferenceRanges[iStage, 0] = arrParagraphRanges[iStage, 0];
                    arrReferenceRanges[iStage, 1] = arrParagraphRanges[iStage, 1];
                }
            }
        }

        /// <summary>
        /// Does nothing when both StartPoint and EndPoint are 0. Otherwise it changes, through the
        /// ref array, the code of a paragraph that ends before StartPoint or starts after a
        /// non-zero EndPoint to 17. For example, with StartPoint 100 and EndPoint 0, a paragraph at
        /// 20–80 becomes 17, while one at 90–150 keeps its code.
        /// </summary>
        public void BlankExpectedParasOutsideOfRange(ref int[] arrExpected)
        {
            int iMax;
            if (StartPoint > 0 | EndPoint > 0)
            {
                iMax = arrParagraphRanges.GetUpperBound(0);
                if (!(arrExpected.GetUpperBound(0) >= iMax))
                {
                    iMax = arrExpected.GetUpperBound(0);
                }
                for (int iStage = 0; iStage <= iMax; iStage++)
                {
                    if (arrParagraphRanges[iStage, 1] < StartPoint)
                    {
                        arrExpected[iStage] = 17;
                    }
                    else if (arrParagraphRanges[iStage, 0] > EndPoint && EndPoint > 0)
                    {
                        arrExpected[iStage] = 17;
                    }
                }
            }
        }
    }
}
