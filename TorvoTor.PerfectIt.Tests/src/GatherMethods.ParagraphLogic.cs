using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace TorvoTor.PerfectIt.Tests
{
    public partial class GatherMethods
    {
        public void ApplyParagraphLogic2(ref int[] intParagraphFontSize, ref int[] intParagraphHeadingLevel, ref int[] intParagraphListLevel, ref int[] intParagraphFirstLineIndent, ref int[] bytNumberingCheck, ref int[] intParagraphJustification, int intNumberofParagraphs, ref int[] arrConfirmedType, int[,] arrByteConditions, int[,] arrIntegerConditions, ref int[] arrExpectedType, ref bool[] arrBooleanFormattedLikeParagraph)
        {
            // Each of the seven passes repeats the same lookups for paragraph type 10 and stores
            // the result at index lngRow, so all seven slots end up holding the same values; every
            // array passed in needs room for at least 7 entries.
            for (int lngRow = 0; lngRow < 7; lngRow++)
            {
                GatherMethods objGathering = new GatherMethods();
                intParagraphFontSize[lngRow] = objGathering.fnDetermineMostFrequentIntegerFast(intNumberofParagraphs, arrExpectedType, arrByteConditions, 11, 10, arrIntegerConditions, 0);// To get most frequent font size from a given paragraph type
                intParagraphHeadingLevel[lngRow] = objGathering.fnDetermineMostFrequentIntegerFast(intNumberofParagraphs, arrExpectedType, arrByteConditions, 12, 10, arrIntegerConditions, 0);// To get most frequent heading level from a given paragraph type
                intParagraphListLevel[lngRow] = objGathering.fnDetermineMostFrequentIntegerFast(intNumberofParagraphs, arrExpectedType, arrByteConditions, 13, 10, arrIntegerConditions, 0);// To get most frequent list level from a given paragraph type
                // This call reads column 4 of the integer conditions array and not of the byte
                // conditions array, because the first-line indent is stored there.
                intParagraphFirstLineIndent[lngRow] = objGathering.fnDetermineMostFrequentIntegerFast(intNumberofParagraphs, arrExpectedType, arrIntegerConditions, 4, 10, arrIntegerConditions, 0);// To get most frequent indent given a given paragraph type
                bytNumberingCheck[lngRow] = objGathering.fnDetermineMostFrequentIntegerFast(intNumberofParagraphs, arrExpectedType, arrByteConditions, 5, 10, arrIntegerConditions, 0);// To get most frequent numbering level from a given paragraph type
                intParagraphJustification[lngRow] = objGathering.fnDetermineMostFrequentIntegerFast(intNumberofParagraphs, arrExpectedType, arrByteConditions, 16, 10, arrIntegerConditions, 0);// To get most frequent justification given a given paragraph type
                for (int lngCheckPara = 1; lngCheckPara <= intNumberofParagraphs; lngCheckPara++)
                {// Re-Apply paragraph logic to those that have numbering but no body text of that  
                    // A paragraph that is already flagged keeps its flag, so this loop only ever
                    // changes flags from false to true and never clears one.
                    if (!arrBooleanFormattedLikeParagraph[lngCheckPara]) // We only need to mark as body text once per call to apppargalogic2() from this module
                    {
                        if ((arrByteConditions[lngCheckPara, 13] == intParagraphListLevel[lngRow]) && (arrByteConditions[lngCheckPara, 12] == intParagraphHeadingLevel[lngRow]) && (arrByteConditions[lngCheckPara, 11] == intParagraphFontSize[lngRow]))
                        {
                            if (arrByteConditions[lngCheckPara, 10] > 18)
                            {
                                if ((arrByteConditions[lngCheckPara, 10] < 26) || (arrByteConditions[lngCheckPara, 10] == 32))
                                {
                                    if (arrByteConditions[lngCheckPara, 5] == bytNumberingCheck[lngRow])
                                    {
                                        if (arrByteConditions[lngCheckPara, 16] == intParagraphJustification[lngRow])
                                        {
                                            // The indent may differ from the most frequent indent
                                            // by at most 1 in either direction. With a usual
                                            // indent of 10, values 9 to 11 pass and 12 does not.
                                            if ((arrIntegerConditions[lngCheckPara, 4] - intParagraphFirstLineIndent[lngRow]) < 2 && (arrIntegerConditions[lngCheckPara, 4] - intParagraphFirstLineIndent[lngRow]) > -2)
                                            {
                                                arrBooleanFormattedLikeParagraph[lngCheckPara] = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Stops two short of the end because the look-ahead further down reads the type at
                // lngLookForNumber + 2.
                for (int lngLookForNumber = 1; lngLookForNumber <= (intNumberofParagraphs - 2); lngLookForNumber++)
                {
                    if ((arrExpectedType[lngLookForNumber] == 10) && arrBooleanFormattedLikeParagraph[lngLookForNumber])
                    {
                        // Body text that matches the usual formatting is moved to type 23, while
                        // its confirmed type of 10 is kept in arrConfirmedType.
                        arrExpectedType[lngLookForNumber] = 23;
                        arrConfirmedType[lngLookForNumber] = 10; // WARNING: This requires a permanent record of the type not changing!!!
                    }
                    if ((arrExpectedType[lngLookForNumber] == 14) && (arrBooleanFormattedLikeParagraph[lngLookForNumber]))
                    {
                        if ((arrByteConditions[lngLookForNumber, 10] == 0) || (arrByteConditions[lngLookForNumber, 10] == 32) || (arrByteConditions[lngLookForNumber, 10] == 27))
                        {
                            if (arrByteConditions[lngLookForNumber, 14] == 2) // Style Value 2
                            {
                                arrExpectedType[lngLookForNumber] = 23;
                                arrConfirmedType[lngLookForNumber] = 10;
                            }
                            else if (arrByteConditions[lngLookForNumber, 14] == 3) // Style Value 3
                            {
                                arrExpectedType[lngLookForNumber] = 23;
                                arrConfirmedType[lngLookForNumber] = 10;
                            }
                            else if (arrByteConditions[lngLookForNumber, 14] == 5) // There are lots of exclusions for this condition to be true which limit it to stray anomolies
                            {
                                if (arrExpectedType[lngLookForNumber + 1] == 6)
                                {
                                    arrExpectedType[lngLookForNumber] = 23;
                                    arrConfirmedType[lngLookForNumber] = 10;
                                }
                                else if (arrExpectedType[lngLookForNumber + 2] == 6)
                                {
                                    // This branch runs only when the type two paragraphs ahead is
                                    // 6, so it cannot also be 17 and the assignment inside never
                                    // runs.
                                    if (arrExpectedType[lngLookForNumber + 2] == 17)
                                    {
                                        arrExpectedType[lngLookForNumber] = 23;
                                        arrConfirmedType[lngLookForNumber] = 10;
                                    }
                                }
                            }
                            // This check runs after the column 14 checks above, so it can still
                            // reclassify the paragraph even when none of those checks matched.
                            if (arrByteConditions[lngLookForNumber, 1] == 3)
                            {
                                arrExpectedType[lngLookForNumber] = 23;
                                arrConfirmedType[lngLookForNumber] = 10;
                            }
                            else if (arrByteConditions[lngLookForNumber, 1] >= 1 && arrByteConditions[lngLookForNumber, 14] >= 1 && arrByteConditions[lngLookForNumber, 14] < 11)
                            {
                                arrExpectedType[lngLookForNumber] = 23;
                                arrConfirmedType[lngLookForNumber] = 10;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// strHeading1to9 needs at least 10 entries because it is indexed directly by outline
        /// levels up to 9. For each level only the first heading text found is kept.
        /// </summary>
        public void GetHeadingLevels(int intNumberofParagraphs, ref int[] arrExpectedType, int[,] arrByteConditions, bool[] arrBlnHeadInStyle, int[] intParagraphHeadingLevel, string[,] arrStringConditions, ref string[] strHeading1to9)
        {
            for (int lngRow = 1; lngRow <= intNumberofParagraphs; lngRow++)
            {
                if ((arrExpectedType[lngRow] == 14))
                {// This loop gets the heading text values for each heading level
                    if ((arrByteConditions[lngRow, 2] == 0))
                    {
                        if (arrBlnHeadInStyle[lngRow])
                        {
                            int intCurrentHeadingLevel = arrByteConditions[lngRow, 12];
                            //Use intParagraphHeadingLevel to see if the outline level has been previously identified as a heading level
                            bool blnHeadingAlreadyFound = false;
                            // Levels that were already found as body-text heading levels are
                            // skipped, so their texts are never collected.
                            for (int i = 0; i < intParagraphHeadingLevel.Length; i++)
                            {
                                if (intParagraphHeadingLevel[i] == intCurrentHeadingLevel)
                                {
                                    blnHeadingAlreadyFound = true;
                                }
                            }
                            if (!blnHeadingAlreadyFound)
                            {
                                string strHeadingValue = arrStringConditions[lngRow, 4];
                                if (intCurrentHeadingLevel <= 9)
                                {
                                    if (strHeading1to9[intCurrentHeadingLevel] == strHeadingValue)
                                    {//A new heading is being repeated and don't need to collect it again
                                        // The continue only skips a text that is exactly the one
                                        // already stored; every other text is dropped by the empty
                                        // check below.
                                        continue;
                                    }
                                    if (String.IsNullOrEmpty(strHeading1to9[intCurrentHeadingLevel]))
                                    {
                                        strHeading1to9[intCurrentHeadingLevel] = strHeadingValue;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        public void GetBoxes(int intNumberofParagraphs, ref int[] arrLngInABorder, bool[] arrBorderColour, int[] arrExpectedType, int[] arrFigurePoints, ref int lngCountBoxes)
        {
            // Stops three short of the end because the look-ahead reads up to lngRow + 3. Starting
            // at 1 means lngRow - 1 can read index 0.
            for (int lngRow = 1; lngRow <= intNumberofParagraphs - 3; lngRow++)
            {
                if (arrLngInABorder[lngRow] == 1) // is 'in a border' = 1 If Not BoxLabel
                {
                    // Only the first paragraph of a bordered run starts box detection; the later
                    // paragraphs in that run go straight to the renumbering below.
                    if (arrLngInABorder[lngRow - 1] == 0) // No break from before
                    {
                        //Is it a two line box? Look for light gray (not black) line working down
                        for (int lngSkim = 1; lngSkim <= 3; lngSkim++)
                        {
                            if (arrLngInABorder[lngRow + lngSkim] == 0)
                            {
                                if (arrBorderColour[lngRow])
                                {
                                    // A run of one to three bordered paragraphs with this border
                                    // colour flag is cleared back to 0 and is not counted as a
                                    // box.
                                    for (int lngSetRemainingBoxParasToStart = 0; lngSetRemainingBoxParasToStart <= lngSkim - 1; lngSetRemainingBoxParasToStart++)
                                    {
                                        arrLngInABorder[lngRow + lngSetRemainingBoxParasToStart] = 0;
                                    }
                                    break; // i.e. off to the next paragraph as this one has been processed
                                }
                                else // it's a grey line, but it might actually be a blank paragraph so check for body / figure content
                                {
                                    if (arrExpectedType[lngRow] == 14 || arrExpectedType[lngRow] > 100 || arrExpectedType[lngRow] == 17)
                                    {// This doesn't disrupt a grey box as it is more like a column separator
                                        // The figure-point window reaches 7 paragraphs above and 7
                                        // below, so it is only used when both ends stay within 1
                                        // to the paragraph count. Near either end of the document
                                        // the box is counted without the check.
                                        if (lngRow + 7 <= intNumberofParagraphs && lngRow - 7 > 0)
                                        {
                                            // Only service figure caption breaks lower down the page as low down paras are otherwise unaffected
                                            for (int lngCheckFigureRows = lngRow - 7; lngCheckFigureRows <= (lngRow + 7); lngCheckFigureRows++)
                                            {
                                                if (arrFigurePoints[lngCheckFigureRows] == 30)
                                                {
                                                    lngCountBoxes = lngCountBoxes + 1;
                                                    break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            lngCountBoxes = lngCountBoxes + 1;
                                        }
                                    }
                                    else
                                    {//End box
                                        lngCountBoxes = lngCountBoxes + 1;
                                    }
                                    break; // i.e. off to the next paragraph as this one has been processed
                                }
                            }
                            if (arrExpectedType[lngRow + lngSkim] == 17)
                            {
                                if (lngSkim == 3)
                                {
                                    lngCountBoxes = lngCountBoxes + 1;
                                }
                            }
                            else
                            {
                                lngCountBoxes = lngCountBoxes + 1;
                                break; // i.e. off to the next paragraph as this one has been processed
                            }
                        }
                    }
                    // Every paragraph that is still bordered is stamped with the current box
                    // count, so all paragraphs of one box share one number that can be used to
                    // highlight them together.
                    if (arrLngInABorder[lngRow] != 0)
                    {
                        arrLngInABorder[lngRow] = lngCountBoxes;
                    }// Overwrite number of lines in box with box count (using to highlight all instances same)
                }
            }
        }
        // Message Numbering will treat as a Bullet Scheme
        public void GetBullets(int intNumberofParagraphs, ref int[] arrExpectedType, int[,] arrPreviousNonBlanks, ref int[,] arrByteConditions, int[] arrLngInABorder)
        {
            // Starts at 2 because the border check below reads lngRow - 2.
            for (int lngRow = 2; lngRow <= intNumberofParagraphs; lngRow++)
            {
                if ((arrExpectedType[lngRow] == 6))
                {
                    if ((arrPreviousNonBlanks[lngRow, 0] != 6))
                    {
                        // Allow for indenting where there might be lines in between the lines and text boxes to start a page renders adjacent paras non-consecutive
                        if ((lngRow + 7) <= intNumberofParagraphs)
                        {
                            int lngTBCheck = lngRow + 1;
                            // Skips paragraphs of types 17 and 16 to find the next real paragraph.
                            // If all six are skipped, lngTBCheck stays on the next paragraph.
                            for (int lngCheck = lngRow + 1; lngCheck <= lngRow + 6; lngCheck++)
                            {
                                if (arrExpectedType[lngCheck] != 17)
                                {
                                    if (arrExpectedType[lngCheck] != 16)
                                    {
                                        lngTBCheck = lngCheck;
                                        break;
                                    }
                                }
                            }

                            // Only a lone bullet is changed here: one that follows a paragraph
                            // that is not type 6 and is followed by a paragraph that is not type
                            // 6.
                            if (arrExpectedType[lngTBCheck] != 6)
                            {
                                if (arrByteConditions[lngTBCheck, 2] > 0) // Contains a 'symbol' bullet response
                                {
                                    arrExpectedType[lngRow] = 14; // Treat 'Bullet' Per as the same as a Text Box
                                    arrByteConditions[lngRow, 5] = 0; // to prevent polluting the body indent checking with bullet items
                                }
                                else if (arrByteConditions[lngRow, 2] > 0) // contains a 'symbol' bullet response
                                {
                                    arrExpectedType[lngRow] = 14; // Treat 'Bullet' Per as the same as a Text Box
                                    arrByteConditions[lngRow, 5] = 0; // to prevent polluting the body indent checking with bullet items
                                }
                                else if (arrLngInABorder[lngRow] > 0) // Text Border - so usually a grey border box surrounding a list
                                {
                                    if (arrLngInABorder[lngRow - 2] == 0 || arrLngInABorder[lngRow - 1] == 0) // Identified as not a multiple box set of bullets
                                    {
                                        arrExpectedType[lngRow] = 14; // Treat 'Bullet' Per as the same as a Text Box
                                        arrByteConditions[lngRow, 5] = 0; // to prevent polluting the body indent checking with bullet items
                                    }
                                }
                                else if (arrLngInABorder[lngTBCheck] > 0) // Contains a 'symbol' bullet response
                                {
                                    arrExpectedType[lngRow] = 14; // Treat 'Bullet' Per as the same as a Text Box
                                    arrByteConditions[lngRow, 5] = 0; // to prevent polluting the body indent checking with bullet items
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Used to return the most frequent instance of an integer property for a given paragraph type
        /// </summary>
        /// <param name="fnNumberOfParagraphs">Number of paragraphs</param>
        /// <param name="fnarrExpected">Expected Type (xx_ParaType)s for paragraphs</param>
        /// <param name="fnByteConditions">Bytes collected from first pass</param>
        /// <param name="intConditionToCheck">The column of the condition to check</param>
        /// <param name="intExpectedType">Which paragraph type to look for</param>
        /// <param name="fnArrayIntegerConditions">Array of integer properties to consult</param>
        /// <param name="fnTableNumber">Table number (0 for those not in a table)</param>
        /// <returns>The most frequent instance of the queried condition</returns>
        public int fnDetermineMostFrequentIntegerFast(int fnNumberOfParagraphs, int[] fnarrExpected, int[,] fnByteConditions, int intConditionToCheck, int intExpectedType, int[,] fnArrayIntegerConditions, int fnTableNumber)
        {
            // Only values 1 to 999 are remembered as already counted; a value of 0 or of 1000 and
            // above is counted again every time it is met, which costs time but gives the same
            // counts.
            bool[] blnTested = new bool[1000];
            int intSamplingPoint = fnNumberOfParagraphs / 2;
            int lngHighestCount = 0;
            int lngReturnConditionValue = 0;
            int lngCloserToBeginning = 0;
            int lngCloserToEnd = 0;
            int lngTemporaryHolder = 0;
            int lngRow;
            // For a table, the scan is limited to the range from the first to the last paragraph
            // of the requested type that carries this table number in column 9. Outside a table
            // the whole range from 1 to the paragraph count is scanned.
            if (fnTableNumber > 0)
            {
                for (lngRow = 1; lngRow <= fnNumberOfParagraphs; lngRow++)
                {
                    if ((fnarrExpected[lngRow] == intExpectedType))
                    {
                        if (fnArrayIntegerConditions[lngRow, 9] == fnTableNumber)
                        {
                            lngCloserToBeginning = lngRow;
                            break;
                        }
                    }
                }
                for (lngRow = 1; lngRow <= fnNumberOfParagraphs; lngRow++)
                {
                    lngTemporaryHolder = fnNumberOfParagraphs - lngRow + 1;
                    if ((fnarrExpected[lngTemporaryHolder] == intExpectedType))
                    {
                        if (fnArrayIntegerConditions[lngTemporaryHolder, 9] == fnTableNumber)
                        {
                            lngCloserToEnd = lngTemporaryHolder;
                            break;
                        }

                    }
                }
            }
            else
            {
                // With table number 0 the outer loop still only counts paragraphs whose column 9
                // is 0, that is, paragraphs that are not in a table.
                lngCloserToBeginning = 1;
                lngCloserToEnd = fnNumberOfParagraphs;
            }

            for (lngRow = lngCloserToBeginning; lngRow <= lngCloserToEnd; lngRow++)
            {
                if ((fnarrExpected[lngRow] == intExpectedType))
                {
                    if (fnArrayIntegerConditions[lngRow, 9] == fnTableNumber)
                    {
                        int lngCount = 0;
                        int lngConditionToCheckValue = 0;
                        bool blnAlreadyCounted = false;
                        if (fnByteConditions[lngRow, intConditionToCheck] > 0)
                        {
                            if (fnByteConditions[lngRow, intConditionToCheck] < blnTested.Length)
                            {
                                if (blnTested[fnByteConditions[lngRow, intConditionToCheck]] == false)
                                {
                                    blnTested[fnByteConditions[lngRow, intConditionToCheck]] = true;
                                }
                                else
                                {
                                    blnAlreadyCounted = true;
                                }
                            }
                        }
                        if (!blnAlreadyCounted)
                        {
                            for (int lngInnerLoop = lngCloserToBeginning; lngInnerLoop <= lngCloserToEnd; lngInnerLoop++)
                            {
                                if ((fnarrExpected[lngInnerLoop] == intExpectedType))
                                {
                                    // The inner loop compares values without checking the table
                                    // number in column 9, so inside the start and end range it
                                    // also counts paragraphs of the same type from other tables.
                                    if (fnByteConditions[lngRow, intConditionToCheck] == fnByteConditions[lngInnerLoop, intConditionToCheck])
                                    {
                                        lngCount = lngCount + 1;
                                        lngConditionToCheckValue = fnByteConditions[lngRow, intConditionToCheck];
                                    }
                                }
                            }
                            // A strict greater-than means that on a tie the value met first in
                            // paragraph order is kept.
                            if (lngCount > lngHighestCount)
                            {
                                lngReturnConditionValue = lngConditionToCheckValue;
                                lngHighestCount = lngCount;
                                // Stops early once one value covers more than half of the
                                // paragraph count, since no other value can then reach a higher
                                // count. With 40 paragraphs the sampling point is 20, so a count
                                // of 21 ends the search.
                                if (lngHighestCount > intSamplingPoint)
                                {  //We've won based on the sampling rate
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            // Returns 0 when no paragraph of the requested type is found, so callers cannot tell
            // "no match" from a real value of 0.
            return lngReturnConditionValue;
        }
        //this function simply checks for any row with a pPerValue of 17 (blank paragraph) and returns the previous paragraph type ignoring blank paragraph types
        public int[,] intPreviousNonBlank(int[] ArrExpected, int lngParasTotalCount)
        {
            // Row 0 is never filled, and row i describes paragraph i using index i - 1 of
            // ArrExpected. Column 0 holds the type and column 1 holds the index.
            int[,] intreturnPreviousNonBlank = new int[ArrExpected.Length + 1, 2];
            for (int chkintPrevious = 1; chkintPrevious <= lngParasTotalCount; chkintPrevious++)
            {
                if (ArrExpected[chkintPrevious - 1] == 17)
                {
                    // If every earlier entry is blank, the row stays at 0 and 0.
                    for (int intprevnb = 2; intprevnb <= chkintPrevious; intprevnb++)
                    {
                        if (ArrExpected[chkintPrevious - intprevnb] != 17)
                        {
                            intreturnPreviousNonBlank[chkintPrevious, 0] = ArrExpected[chkintPrevious - intprevnb];
                            intreturnPreviousNonBlank[chkintPrevious, 1] = chkintPrevious - intprevnb;
                            break;
                        }
                    }
                }
                else
                {
                    intreturnPreviousNonBlank[chkintPrevious, 0] = ArrExpected[chkintPrevious - 1];
                    intreturnPreviousNonBlank[chkintPrevious, 1] = chkintPrevious - 1;
                }
            }
            return intreturnPreviousNonBlank;
        }
        public int[,] fnGroupExpectedTypes(int[] ArrExpected, int[,] InfoOnPrevious)
        {
            // The group count leaves out the last element of ArrExpected.
            int lngParaTotalCounter = ArrExpected.Length - 2;
            int lngHighestType = 0;
            int[,] arrParaConsecTotalCount = new int[lngParaTotalCounter + 1, 9];
            for (int chklngParaTotalCount = 1; chklngParaTotalCount <= lngParaTotalCounter; chklngParaTotalCount++)
            {// find the highest paragraph type in use
                if (lngHighestType < ArrExpected[chklngParaTotalCount])
                {
                    lngHighestType = ArrExpected[chklngParaTotalCount];
                }
            }
            //Create a local version of this array as we are going to mangle the data in it to help group the matches, but it being reference will preclude this
            int[] CountPreviousOccurance = new int[lngHighestType + 1];
            int[] ExpectedCD = new int[ArrExpected.Length];
            for (int tempExpCount = 0; tempExpCount < ArrExpected.Length; tempExpCount++)
            {
                ExpectedCD[tempExpCount] = ArrExpected[tempExpCount];
            }
            // Types 34 and 35 are counted with types 7 and 6, and types 9, 16 and 31 to 41 are all
            // treated as 12, so that paragraphs that are alike fall into one group. The same
            // mapping is applied to the previous-paragraph types so that both sides compare
            // equally.
            for (int DoByType = 1; DoByType <= lngParaTotalCounter; DoByType++)
            {//mangle the CopyExpected paratype value so we can group them together
                if (ExpectedCD[DoByType] == 34)
                {
                    ExpectedCD[DoByType] = 7;
                }
                else if (ExpectedCD[DoByType] == 35)
                {
                    ExpectedCD[DoByType] = 6;
                }
                else if (ExpectedCD[DoByType] == 9 || ExpectedCD[DoByType] == 16 || (ExpectedCD[DoByType] >= 31 && ExpectedCD[DoByType] <= 41))
                {
                    ExpectedCD[DoByType] = 12;
                }
            }
            int[,] CopyInfoOnPrevious = new int[InfoOnPrevious.GetUpperBound(0) + 1, 2];
            for (int DoByInfoType = 0; DoByInfoType <= InfoOnPrevious.GetUpperBound(0); DoByInfoType++)
            {
                for (int DoByInfoColumn = 0; DoByInfoColumn <= 1; DoByInfoColumn++)
                {
                    CopyInfoOnPrevious[DoByInfoType, DoByInfoColumn] = InfoOnPrevious[DoByInfoType, DoByInfoColumn];
                }
            }
            for (int DoByInfoType = 1; DoByInfoType <= lngParaTotalCounter; DoByInfoType++)
            {//mangle the CopyInfoOnPrevious value so we can group them together
                if (CopyInfoOnPrevious[DoByInfoType, 0] == 34)
                {
                    CopyInfoOnPrevious[DoByInfoType, 0] = 7;
                }
                else if (CopyInfoOnPrevious[DoByInfoType, 0] == 35)
                {
                    CopyInfoOnPrevious[DoByInfoType, 0] = 6;
                }
                else if (CopyInfoOnPrevious[DoByInfoType, 0] == 9 || CopyInfoOnPrevious[DoByInfoType, 0] == 16 || (CopyInfoOnPrevious[DoByInfoType, 0] >= 31 && CopyInfoOnPrevious[DoByInfoType, 0] <= 41))
                {
                    CopyInfoOnPrevious[DoByInfoType, 0] = 12;
                }
            }
            int lngGroupLength = 0;
            int intGroupType = 0;
            int lngGroupStart = 0;
            for (int getMatched = 0; getMatched <= lngParaTotalCounter; getMatched++)
            {
                // A group starts when the type differs from the previous non-blank type. Blank
                // paragraphs (17) never start a group and join the current one instead.
                if (ExpectedCD[getMatched] != CopyInfoOnPrevious[getMatched, 0] && ExpectedCD[getMatched] != 17)
                {//a new group starts here, so close off the previous one
                    if (lngGroupLength > 0)
                    {
                        for (int k = 1; k <= lngGroupLength; k++)
                        {
                            // Column 2 of every paragraph in the closed group is set to the
                            // group's last index. Columns hold 0 = type, 1 = start, 2 = end and 3
                            // = the running count of groups of this type.
                            arrParaConsecTotalCount[getMatched - k, 2] = getMatched - 1;
                        }
                    }
                    lngGroupStart = getMatched;
                    lngGroupLength = 1;
                    intGroupType = ExpectedCD[getMatched];
                    arrParaConsecTotalCount[getMatched, 0] = intGroupType;
                    arrParaConsecTotalCount[getMatched, 1] = lngGroupStart;
                    CountPreviousOccurance[ExpectedCD[getMatched]] = CountPreviousOccurance[ExpectedCD[getMatched]] + 1;
                    arrParaConsecTotalCount[getMatched, 3] = CountPreviousOccurance[ExpectedCD[getMatched]];
                }
                else if (ExpectedCD[getMatched] == 17)
                {//blank paragraphs are carried along with the current group
                    lngGroupLength = lngGroupLength + 1;
                    arrParaConsecTotalCount[getMatched, 0] = intGroupType;
                    arrParaConsecTotalCount[getMatched, 1] = lngGroupStart;
                    arrParaConsecTotalCount[getMatched, 3] = CountPreviousOccurance[ExpectedCD[lngGroupStart]];
                    if (arrParaConsecTotalCount[getMatched, 0] == 12)
                    {
                        // Reads getMatched + 1, which relies on ArrExpected having at least one
                        // entry past lngParaTotalCounter.
                        if (ExpectedCD[getMatched + 1] == 12)
                        {
                            // Clearing the previous type of the next paragraph makes a type-12
                            // paragraph after a blank start its own group instead of continuing
                            // this one.
                            CopyInfoOnPrevious[getMatched + 1, 0] = 0;
                        }
                    }
                    if (getMatched == lngParaTotalCounter)
                    {
                        if (lngGroupLength > 0)
                        {
                            for (int k = 1; k <= lngGroupLength; k++)
                            {
                                if (getMatched - k > -1)
                                {
                                    arrParaConsecTotalCount[getMatched - k, 2] = getMatched - 1;
                                }
                            }
                        }
                    }
                }
                else
                {
                    lngGroupLength = lngGroupLength + 1;
                    arrParaConsecTotalCount[getMatched, 0] = intGroupType;
                    arrParaConsecTotalCount[getMatched, 1] = lngGroupStart;
                    arrParaConsecTotalCount[getMatched, 3] = CountPreviousOccurance[ExpectedCD[lngGroupStart]];
                    if (getMatched == lngParaTotalCounter)
                    {
                        if (lngGroupLength > 0)
                        {
                            for (int k = 1; k <= lngGroupLength; k++)
                            {
                                arrParaConsecTotalCount[getMatched - k, 2] = getMatched - 1;
                            }
                        }
                    }
                }
            }
            return arrParaConsecTotalCount;
        }

        /// <summary>
        /// Simple string parsing to multiple choice the start of a given string, used to guage numbering styles on new documents
        /// </summary>
        /// <param name="strFirstWordToTest">String to analyze</param>
        /// <param name="blnOnlyWantNumbers">Passed true to ignore the alphanumeric detections, used to check for numbering uniformity</param>
        /// <returns>0 if empty or not numeric (when blnOnlyWantNumbers), 1 if all numbers, 2 if all uppercase or the first two chars are uppercase, 3 if all lowercase or the first char is lowercase, 4 if an uppercase first char is followed by a lowercase one, 5 otherwise (including a numeric first char)</returns>
        public int GetFirstWordCode(string strFirstWordToTest, bool blnOnlyWantNumbers = false)
        {
            int ReturnFirstWordCode = 5;//set to 5
            if (String.IsNullOrEmpty(strFirstWordToTest)) { return 0; }
            TextAdjuster objNumberCheck = new TextAdjuster(strFirstWordToTest);
            if (objNumberCheck.IsNumeric())
            {
                return 1;
            }
            else
            {
                if (blnOnlyWantNumbers) { return 0; } //We're not interested in Alpha-numerics, nor case types nor pure alphas
            }
            // The whole-string case checks run before the character checks, so text with no
            // letters that is not numeric returns 2.
            if (strFirstWordToTest.ToUpper() == strFirstWordToTest) { return 2; }
            if (strFirstWordToTest.ToLower() == strFirstWordToTest) { return 3; }
            string strFirstChar = strFirstWordToTest.Substring(0, 1);
            string strSecondChar = string.Empty;
            if (strFirstWordToTest.Length > 1)
            {
                strSecondChar = strFirstWordToTest.Substring(1, 1);
            }
            else
            {
                // For a one-character word the character is compared with itself in the checks
                // below.
                strSecondChar = strFirstChar;
            }
            objNumberCheck = new TextAdjuster(strFirstChar);
            if (objNumberCheck.IsNumeric())
            {
                return 5;
            }
            if (strFirstChar.ToUpper() == strFirstChar)
            {
                if (strSecondChar.ToLower() == strSecondChar)
                {
                    return 4;
                }
                else
                {//so now we know that the first char is upper, but we have more than one characters to test
                    if (strFirstChar.ToUpper() == strFirstChar)
                    {
                        if (strSecondChar.ToUpper() == strSecondChar)
                        {//two uppercase, which we'll consider to be a heading with caps
                            return 2;
                        }
                        else
                        {
                            return 5;
                        }
                    }
                }
            }
            else
            {//so now we know that the first char is lower, but we have more than one characters to test
                if (strFirstChar.ToLower() == strFirstChar)//lower case first char
                {
                    return 3;//1st value is lower!!!
                }
                else
                {
                    return 5;
                }
            }
            return ReturnFirstWordCode;
        }

        public bool PageBreaksBetweenTwoParas(int[] arrPageBreakParas, int ParaLow, int ParaHigh)
        {//To avoid convoluting the multiple possible preceding blanks here we do a more global less effective check
            bool blnReturnPageBreak = false;
            // Both ends are inclusive, and a break found in the middle of the range ends the
            // search at once.
            for (int chkbreaks = ParaLow; chkbreaks <= ParaHigh; chkbreaks++)
            {//It doesn't need to be the opener or capper blank paragraph, any break will upset the body flow as it could have been that one
                if (arrPageBreakParas[chkbreaks] > 0)
                {
                    blnReturnPageBreak = true;
                    if (chkbreaks == ParaLow)
                    {
                        if (arrPageBreakParas[chkbreaks] <= 2)
                        {
                            blnReturnPageBreak = false;
                        }
                        else
                        {
                            break;
                        }
                    }
                    else if (chkbreaks == ParaHigh)
                    {
                        if (arrPageBreakParas[chkbreaks] > 1)
                        {
                            blnReturnPageBreak = false;
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
            return blnReturnPageBreak;
        }

        public bool IsItAReference(string strTextToCheck)
        {
            bool blnfnReturn = false;
            // The pattern is compiled again on every call.
            System.Text.RegularExpressions.Regex objReferenceRegex = new Regex(RegexTestPatterns.References);
            MatchCollection objReferenceMatches = objReferenceRegex.Matches(strTextToCheck);
            if (objReferenceMatches.Count > 0)
            {
                // Text shorter than 320 characters needs one match to count as a reference. Longer
                // text needs four or more matches, so that passing mentions in long paragraphs are
                // not counted.
                if (strTextToCheck.Length < 320)
                {
                    blnfnReturn = true;
                    //in reference (see case) so next check XrefTally
                }
                else
                {
                    if (objReferenceMatches.Count > 3)
                    {
                        blnfnReturn = true;
                        //in reference (see case) so next check XrefTally
                    }
                }
            }
            return blnfnReturn;
        }

    }

}
