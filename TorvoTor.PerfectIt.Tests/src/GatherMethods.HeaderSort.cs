/*
 * Reclassifies paragraphs by rewriting the integer type codes in arrExpectedType and
 * arrConfirmedType, and builds per-paragraph header descriptions. HeaderSort makes one pass over
 * the paragraphs. It promotes paired runs of type-14 paragraphs to type 7. It tests paragraphs
 * whose byte condition 2 is at least 1 against their table's format row to choose between types 12
 * and 9. For the remaining paragraphs it fills arrIntegerHeaderDescriptions, condenses it into a
 * numeric key and gives each distinct key a number in arrHeaderPerPara, counted by lngCountHeader.
 * NumberedList reads those outputs, marks numbered runs that follow list paragraphs as type 7,
 * reverts isolated type-7 paragraphs to 14 and strips header status from some header groups.
 */
using System;
using TorvoTor;
using System.Linq;
namespace TorvoTor.PerfectIt.Tests
{
    public partial class GatherMethods
    {
        /// <summary>
        /// Paragraph data arrives as parallel arrays indexed by paragraph number, read from index
        /// 1. Conditions are columns of arrIntegerConditions, arrByteConditions and
        /// arrStringConditions, and integer condition 9 is the table index into arrTableFormat,
        /// arrLngHighestColumnPerTable, arrLngHighestRowPerTable and arrLowerAndUpperTableBounds.
        /// Per-format arrays such as bytNumberingCheck and intParagraphFontSize are indexed
        /// 0..intNumberOfParagraphFormats-1. Type changes made for one paragraph are visible to
        /// later iterations, so processing order matters.
        /// </summary>
        public void HeaderSort(ref int[] arrConfirmedType,ref int[] arrExpectedType,int intNumberofParagraphs, int[,] arrIntegerConditions, int[,] arrByteConditions, bool[] arrBooleanFormattedLikeParagraph, int[] intParagraphFontSize, int[] arrLngHighestColumnPerTable, bool[] arrBlnNumbersInTable, int[,] arrTableFormat, int intNumberOfParagraphFormats, string[,] arrStringConditions, ref int[,] arrIntegerHeaderDescriptions, int[] arrLngHighestRowPerTable,int[,] arrLowerAndUpperTableBounds, int[] intParagraphJustification,int[] bytNumberingCheck,int[] intParagraphHeadingLevel,ref int lngCountHeader,int[] intParagraphListLevel,ref int[] arrHeaderPerPara)
        {
            // Holds the condensed header key of each paragraph processed by the final branch,
            // indexed by paragraph.
            double[] arrHeaderKeys = new double[intNumberofParagraphs + 1];
            // Largest font size across the paragraph formats; a key built only from zeros gets the
            // font size appended only when the paragraph's font is larger than this. Max throws on
            // an empty array, so at least one format must be supplied.
            int intMaxFontSize = intParagraphFontSize.Max();
            // Distinct header keys by header number. Slots not yet filled stay 0, so the search at
            // the end can match only filled slots or a zero key.
            double[] arrHeaders = new double[intNumberofParagraphs + 1];
            // Stops at intNumberofParagraphs-1 because the first block reads the following
            // paragraph; the last paragraph is never classified here.
            for (int intIncrementPara = 1; intIncrementPara <= intNumberofParagraphs - 1; intIncrementPara++)
            {

                // First pass: a type-14 paragraph is a candidate for joining a type-7 run together
                // with the next paragraph, skipping over one type-17 paragraph in between.
                if (arrExpectedType[intIncrementPara] == 14)
                {
                    int intParagraphIncrement = 2;
                    // The partner is two paragraphs ahead when the next one is type 17 and one
                    // ahead otherwise. For example, with types 14,17,14 at paragraphs 5,6,7,
                    // paragraph 5 pairs with 7.
                    if (arrExpectedType[intIncrementPara + 1] == 17)
                        intParagraphIncrement = 2;
                    else
                        intParagraphIncrement = 1;
                    // Only the partner index is bounds-checked against intNumberofParagraphs; the
                    // pair must fit inside the document.
                    if (intIncrementPara + intParagraphIncrement <= intNumberofParagraphs)
                    {
                        if (arrExpectedType[intIncrementPara + intParagraphIncrement] == 14)
                        {
                            // Both paragraphs must be not formatted like a body paragraph, have
                            // byte condition 2 equal to 0, byte condition 5 above 0 and byte
                            // condition 13 of at least 2. Each nested test ends the attempt on
                            // failure.
                            if (arrBooleanFormattedLikeParagraph[intIncrementPara] == false)
                            {
                                if (arrBooleanFormattedLikeParagraph[intIncrementPara + intParagraphIncrement] == false)
                                    {
                                    if (arrByteConditions[intIncrementPara, 2] == 0)
                                    {
                                        if (arrByteConditions[intIncrementPara + intParagraphIncrement, 2] == 0)
                                        {
                                            if (arrByteConditions[intIncrementPara, 5] > 0)
                                            {
                                                if (arrByteConditions[intIncrementPara + intParagraphIncrement, 5] > 0)
                                                {
                                                    if (arrByteConditions[intIncrementPara, 13] >= 2)
                                                    {
                                                        if (arrByteConditions[intIncrementPara + intParagraphIncrement, 13] >= 2)
                                                        {
                                                            // Both paragraphs must agree on whether string
                                                            // condition 3 is numeric: two numeric values pass,
                                                            // and two non-numeric values pass as well.
                                                            TextAdjuster taTryNumeric = new TextAdjuster(arrStringConditions[intIncrementPara, 3]);
                                                            bool blnNumbering = taTryNumeric.IsNumeric();
                                                            taTryNumeric = new TextAdjuster(arrStringConditions[intIncrementPara + intParagraphIncrement, 3]);
                                                            if (taTryNumeric.IsNumeric() == blnNumbering)
                                                            {
                                                                bool blnMatch = false;
                                                                // The pair is converted only if some paragraph
                                                                // format has both the numbering check equal to this
                                                                // paragraph's byte condition 5 and the font size
                                                                // equal to its byte condition 11. Only the first
                                                                // paragraph of the pair is compared with the
                                                                // formats.
                                                                for (int intT = 0; intT <= intNumberOfParagraphFormats - 1; intT++)
                                                                {
                                                                    if (arrByteConditions[intIncrementPara, 5] == bytNumberingCheck[intT])
                                                                    {
                                                                        if (arrByteConditions[intIncrementPara, 11] == intParagraphFontSize[intT])
                                                                        {
                                                                            blnMatch = true;
                                                                            break;
                                                                        }
                                                                    }
                                                                }
                                                                // On a match the run is grown in both directions
                                                                // from the pair.
                                                                if (blnMatch == true)
                                                                {

                                                                    // Because the partner is now type 7 rather than 14,
                                                                    // the outer loop will not start a second pair when
                                                                    // it reaches it.
                                                                    arrExpectedType[intIncrementPara] = 7;
                                                                    arrExpectedType[intIncrementPara + intParagraphIncrement] = 7;
                                                                    // Forward growth covers offsets up to 25 past the
                                                                    // first paragraph, starting just after the partner.
                                                                    // A type 14 or 10 paragraph that passes the same
                                                                    // four single-paragraph tests becomes 7, type 17 is
                                                                    // passed over unchanged, and anything else ends the
                                                                    // run.
                                                                    for (int incrO = intParagraphIncrement + 1; incrO <= 25; incrO++)
                                                                    {
                                                                        if (intIncrementPara + incrO <= intNumberofParagraphs)
                                                                        {
                                                                            // Unlike the pair itself, extension also accepts
                                                                            // type 10. The numeric and format-table tests are
                                                                            // not repeated here.
                                                                            if (arrExpectedType[intIncrementPara + incrO] == 14 ||
                                                                                arrExpectedType[intIncrementPara + incrO] == 10)
                                                                            {
                                                                                if (arrBooleanFormattedLikeParagraph[intIncrementPara + incrO] == false)
                                                                                {
                                                                                    if (arrByteConditions[intIncrementPara + incrO, 2] == 0)
                                                                                    {
                                                                                        if (arrByteConditions[intIncrementPara + incrO, 5] > 0)
                                                                                        {
                                                                                            if (arrByteConditions[intIncrementPara + incrO, 13] >= 2)
                                                                                            {
                                                                                                arrExpectedType[intIncrementPara + incrO] = 7;
                                                                                            }
                                                                                            else
                                                                                                break;
                                                                                        }
                                                                                        else
                                                                                            break;
                                                                                    }
                                                                                    else
                                                                                        break;
                                                                                }
                                                                                else
                                                                                    break;
                                                                            }
                                                                            else if (arrExpectedType[intIncrementPara + incrO] == 17)
                                                                            { }
                                                                            else
                                                                                break;
                                                                        }
                                                                        else
                                                                            break;
                                                                    }
                                                                    // Backward growth looks up to 10 paragraphs before
                                                                    // the first one with the same rules as forward
                                                                    // growth. It has no check against the start of the
                                                                    // arrays, so the first paragraphs of the document
                                                                    // need care when this is changed.
                                                                    for (int incrO = 1; incrO <= 10; incrO++)
                                                                    {
                                                                        if (arrExpectedType[intIncrementPara - incrO] == 14 ||
                                                                            arrExpectedType[intIncrementPara - incrO] == 10)
                                                                        {
                                                                            if (arrBooleanFormattedLikeParagraph[intIncrementPara - incrO] == false)
                                                                            {
                                                                                if (arrByteConditions[intIncrementPara - incrO, 2] == 0)
                                                                                {
                                                                                    if (arrByteConditions[intIncrementPara - incrO, 5] > 0)
                                                                                    {
                                                                                        if (arrByteConditions[intIncrementPara - incrO, 13] >= 2)
                                                                                        {
                                                                                            arrExpectedType[intIncrementPara - incrO] = 7;
                                                                                        }
                                                                                        else
                                                                                            break;
                                                                                    }
                                                                                    else
                                                                                        break;
                                                                                }
                                                                                else
                                                                                    break;
                                                                            }
                                                                            else
                                                                                break;
                                                                        }
                                                                        else if (arrExpectedType[intIncrementPara - incrO] == 17)
                                                                        { }
                                                                        else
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
                                }

                            }
                        }
                    }
                    
                }

                // Second pass for the same paragraph, which may already have been retyped above.
                // Paragraphs with byte condition 2 of at least 1 are compared with the format row
                // of the table named by integer condition 9. All other paragraphs go to the
                // header-description branch in the else part.
                if (arrByteConditions[intIncrementPara, 2] >= 1)
                {
                    // Types 16, 8, 6 and 17 are left untouched by the whole table branch.
                    if (arrExpectedType[intIncrementPara] != 16)
                    {
                        if ((arrExpectedType[intIncrementPara] != 8) & (arrExpectedType[intIncrementPara] != 6) & (arrExpectedType[intIncrementPara] != 17))
                        {
                            // A paragraph that is type 12 in both arrays is reset to expected 14
                            // so it must requalify below. If it fails the format match, the
                            // type-14 step that follows turns it into 9.
                            if (arrExpectedType[intIncrementPara] == 12)
                            {
                                if (arrConfirmedType[intIncrementPara] == 12)
                                {
                                    arrExpectedType[intIncrementPara] = 14;
                                }
                            }

                            // Byte conditions 10 and 11 must equal columns 3 and 4 of the table's
                            // format row, and integer condition 12 must equal column 19.
                            if (arrByteConditions[intIncrementPara, 10] == arrTableFormat[arrIntegerConditions[intIncrementPara, 9], 3])
                            {
                                if (arrByteConditions[intIncrementPara, 11] == arrTableFormat[arrIntegerConditions[intIncrementPara, 9], 4])
                                {
                                    // When byte condition 6 is 4, the paragraph passes only if
                                    // integer condition 1 or 2 equals 1, as the comment says. Any
                                    // other value of byte condition 6 passes.
                                    if ((arrByteConditions[intIncrementPara, 6] != 4) || (arrByteConditions[intIncrementPara, 6] == 4 // if the begining is imbranked but in a table with a style then it can't be identified as a header
                                        & (arrIntegerConditions[intIncrementPara, 1] == 1 | arrIntegerConditions[intIncrementPara, 2] == 1)))
                                    {
                                        if (arrIntegerConditions[intIncrementPara, 12] == arrTableFormat[arrIntegerConditions[intIncrementPara, 9], 19])
                                        {

                                            // Types 25, 26 and 27 keep their type even when the
                                            // format matches.
                                            if (arrExpectedType[intIncrementPara] == 25 ||  // do not check for top or bottom tables
                                           arrExpectedType[intIncrementPara] == 26 ||
                                           arrExpectedType[intIncrementPara] == 27)
                                            { }
                                            else
                                            {
                                                // Type 12 is assigned either when integer condition
                                                // 10 equals column 20 of the table's format row, or,
                                                // failing that, when integer condition 1 or 2 is
                                                // above 1. So a cell with both equal to 1 and a
                                                // differing condition 10 keeps its current type.
                                                if (arrIntegerConditions[intIncrementPara, 10] == arrTableFormat[arrIntegerConditions[intIncrementPara, 9], 20])
                                                {
                                                    arrExpectedType[intIncrementPara] = 12;

                                                }
                                                else if (arrIntegerConditions[intIncrementPara, 1] > 1 ||// if it is the continuing in a column or row the normal style must be found
                                                         arrIntegerConditions[intIncrementPara, 2] > 1)
                                                {
                                                    arrExpectedType[intIncrementPara] = 12;

                                                } 
                                            } 
                                        }
                                    }
                                }
                            }
                            // Any paragraph still type 14 here becomes expected 9, whether it came
                            // from the reset above or arrived as 14. Confirmed 9 is set only for
                            // cells at position 1 of integer condition 1 or 2, or for cells that
                            // follow a confirmed-9 cell.
                            if (arrExpectedType[intIncrementPara] == 14) //new to assist with the paragraph list tags being the expected type
                            {
                                arrExpectedType[intIncrementPara] = 9;
                                if (arrIntegerConditions[intIncrementPara, 1] == 1 | arrIntegerConditions[intIncrementPara, 2] == 1)// if it is the first cell of the table it must be a header
                                {
                                    arrConfirmedType[intIncrementPara] = 9;
                                }
                                else
                                {
                                    // Looks back at most 4 paragraphs for a paragraph with the
                                    // same integer condition 1 and an integer condition 2 lower by
                                    // exactly one that is confirmed 9. For example, a cell at
                                    // (2,3) inherits confirmed 9 from a confirmed-9 cell at (2,2)
                                    // among the four previous paragraphs. Only the first match is
                                    // used.
                                    for (int incrL = 1; incrL <= 4; incrL++)
                                    {
                                        if (arrIntegerConditions[intIncrementPara - incrL, 2] == arrIntegerConditions[intIncrementPara, 2] - 1)
                                        {
                                            if (arrIntegerConditions[intIncrementPara - incrL, 1] == arrIntegerConditions[intIncrementPara, 1])
                                            {
                                                if (arrConfirmedType[intIncrementPara - incrL] == 9)
                                                {
                                                    arrConfirmedType[intIncrementPara] = 9;
                                                    break;
                                                }

                                            }

                                        }
                                    }
                                }

                            }


                            // A type-12 cell with integer condition 2 equal to 1 that is not
                            // confirmed 9, is not a number, and sits in a table whose
                            // highest-column value exceeds 2 becomes 9 when every later cell
                            // sharing its integer condition 1, up to the table's last paragraph,
                            // is a number.
                            if (arrIntegerConditions[intIncrementPara, 2] == 1)
                            {
                                if (arrExpectedType[intIncrementPara] == 12)
                                {
                                    if (arrConfirmedType[intIncrementPara] != 9)
                                    {
                                        if (arrBlnNumbersInTable[intIncrementPara] == false)
                                        {
                                            if (arrLngHighestColumnPerTable[arrIntegerConditions[intIncrementPara, 9]] > 2)
                                            {
                                                bool blnJustNumbers = true;
                                                // The scan runs from the next paragraph to column 1
                                                // of arrLowerAndUpperTableBounds for this table,
                                                // which is taken as the table's last paragraph
                                                // index.
                                                for (int introw = intIncrementPara + 1; introw <= arrLowerAndUpperTableBounds[arrIntegerConditions[intIncrementPara, 9], 1]; introw++)
                                                {
                                                    if (arrIntegerConditions[introw, 1] == arrIntegerConditions[intIncrementPara, 1])
                                                    {
                                                        if (arrBlnNumbersInTable[introw] == false)
                                                        {
                                                            // A non-number cell of type 17 does not spoil the
                                                            // result if the paragraph just before or just after
                                                            // it is a number. Any other non-number cell ends the
                                                            // scan with blnJustNumbers false.
                                                            if (!(arrExpectedType[introw] == 17 & (
                                                              arrBlnNumbersInTable[introw + 1] | arrBlnNumbersInTable[introw - 1])
                                                              ))
                                                            {
                                                                blnJustNumbers = false;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                                // If no later cell shares the same integer condition
                                                // 1, the flag stays true and the paragraph still
                                                // becomes 9.
                                                if (blnJustNumbers == true)
                                                {
                                                    arrExpectedType[intIncrementPara] = 9;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // The same test mirrored: integer condition 1 equal to 1, the table's
                            // highest-row value above 2, and every later cell with the same
                            // integer condition 2 must be a number. Here type-17 cells get no
                            // exemption.
                            if (arrIntegerConditions[intIncrementPara, 1] == 1)
                            {
                                if (arrExpectedType[intIncrementPara] == 12)
                                {
                                    if (arrConfirmedType[intIncrementPara] != 9)
                                    {
                                        if (arrBlnNumbersInTable[intIncrementPara] == false)
                                        {
                                            if (arrLngHighestRowPerTable[arrIntegerConditions[intIncrementPara, 9]] > 2)
                                            {
                                                bool blnJustNumbers = true;
                                                for (int intcolumn = intIncrementPara + 1; intcolumn <= arrLowerAndUpperTableBounds[arrIntegerConditions[intIncrementPara, 9], 1]; intcolumn++)
                                                {
                                                    if (arrIntegerConditions[intcolumn, 2] == arrIntegerConditions[intIncrementPara, 2])
                                                    {
                                                        if (arrBlnNumbersInTable[intcolumn] == false)
                                                        {
                                                            blnJustNumbers = false;
                                                            break;
                                                        }
                                                    }
                                                }
                                                if (blnJustNumbers == true)
                                                {
                                                    arrExpectedType[intIncrementPara] = 9;
                                                }
                                            }
                                        }
                                    }
                                }
                            }


                            // Paragraphs that have reached 9 in either array are checked once more
                            // and may be demoted to 12 when they continue a neighbouring header
                            // cell.
                            if ((arrExpectedType[intIncrementPara] == 9) | (arrConfirmedType[intIncrementPara] == 9))
                            {
                                // if headers below one another must be merged with same preceeding data then this is a column header
                                if (intIncrementPara - 3 > 1)
                                {
                                    // The paragraph three places back must be expected 9 or 6,
                                    // have byte condition 2 above 0, and share table, integer
                                    // condition 1 and integer condition 2. Then that paragraph,
                                    // this one and the two between all become 12 in both arrays.
                                    // The guard intIncrementPara - 3 > 1 means this only applies
                                    // from paragraph 5 onward.
                                    if (arrExpectedType[intIncrementPara - 3] == 9 | arrExpectedType[intIncrementPara - 3] == 6)
                                    {
                                        if (arrByteConditions[intIncrementPara - 3, 2] > 0)
                                        {
                                            if (arrIntegerConditions[intIncrementPara - 3, 9] == arrIntegerConditions[intIncrementPara, 9])
                                            {
                                                if (arrIntegerConditions[intIncrementPara - 3, 1] == arrIntegerConditions[intIncrementPara, 1])
                                                {
                                                    if (arrIntegerConditions[intIncrementPara - 3, 2] == arrIntegerConditions[intIncrementPara, 2])
                                                    {
                                                        // All four entries are overwritten without checking
                                                        // the types of the two middle paragraphs.
                                                        for (int dx = 0; dx <= 3; dx++)
                                                        {
                                                            arrExpectedType[intIncrementPara - dx] = 12;
                                                            arrConfirmedType[intIncrementPara - dx] = 12;
                                                        }
                                                    }

                                                }
                                            }
                                        }
                                    }
                                }
                                // if headers next to one another must be merged the this is a row header
                                if ((arrExpectedType[intIncrementPara] == 9) | (arrConfirmedType[intIncrementPara] == 9))
                                {
                                    // The previous paragraph must have the same integer conditions
                                    // 1 and 2, meaning it belongs to the same cell, before any of
                                    // the three cases below is considered.
                                    if (arrIntegerConditions[intIncrementPara - 1, 1] == arrIntegerConditions[intIncrementPara, 1])
                                    {
                                        if (arrIntegerConditions[intIncrementPara - 1, 2] == arrIntegerConditions[intIncrementPara, 2])
                                        {
                                            // Previous paragraph type 12 or 6: this paragraph
                                            // becomes 12 only when its integer condition 10 is 0.
                                            if (arrExpectedType[intIncrementPara - 1] == 12 | arrExpectedType[intIncrementPara - 1] == 6)
                                            {
                                                //col span 
                                                if (arrIntegerConditions[intIncrementPara, 10] == 0) // this is not absolutly neccasary but will avoid some imperfections
                                                {
                                                    arrExpectedType[intIncrementPara] = 12;
                                                    arrConfirmedType[intIncrementPara] = 12;
                                                }
                                            }
                                            else if (arrExpectedType[intIncrementPara - 1] == 17)// this is not absolutly neccasary but will avoid some imperfections
                                            {
                                                //row span
                                                if (intIncrementPara > 5)
                                                {
                                                    // Previous paragraph type 17 and paragraph index
                                                    // above 5: look back 2 to 5 paragraphs while they
                                                    // stay in the same cell. The first one found with
                                                    // type 12 or 9 makes this paragraph 12. Leaving the
                                                    // cell stops the search.
                                                    for (int incrx = 2; incrx <= 5; incrx++)
                                                    {
                                                        if (arrIntegerConditions[intIncrementPara - incrx, 1] == arrIntegerConditions[intIncrementPara, 1])
                                                        {
                                                            if (arrIntegerConditions[intIncrementPara - incrx, 2] == arrIntegerConditions[intIncrementPara, 2])
                                                            {
                                                                if (arrExpectedType[intIncrementPara - incrx] == 12 | arrExpectedType[intIncrementPara - incrx] == 9)
                                                                {
                                                                    arrExpectedType[intIncrementPara] = 12;
                                                                    arrConfirmedType[intIncrementPara] = 12;
                                                                    break;
                                                                }
                                                            }
                                                            else
                                                                break;
                                                        }
                                                        else
                                                            break;
                                                    }
                                                }
                                            }
                                            else if (arrExpectedType[intIncrementPara - 1] == 9 | arrExpectedType[intIncrementPara - 1] == 6)//if this is a a header directly under a header then it must be left justified to be identified as a column header
                                            {
                                                // Previous paragraph type 9 or 6: this paragraph
                                                // becomes 12 only when byte condition 1 is 3.
                                                if (arrByteConditions[intIncrementPara, 1] == 3)
                                                {
                                                    arrExpectedType[intIncrementPara] = 12;
                                                    arrConfirmedType[intIncrementPara] = 12;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Header-description branch for paragraphs with byte condition 2 below 1. Only
                    // expected 14, expected 10 or confirmed 10 are considered, and any other type
                    // gets description column 0 set to 0 at the end.
                    if (arrExpectedType[intIncrementPara] == 14 | arrExpectedType[intIncrementPara] == 10 | arrConfirmedType[intIncrementPara] == 10)
                    {
                        // Besides type, the paragraph must be formatted like a body paragraph and
                        // not be expected 14. So expected 14 always falls to the else branch and
                        // receives column 0 equal to 0.
                        if ((arrBooleanFormattedLikeParagraph[intIncrementPara] == true) & (arrExpectedType[intIncrementPara] != 14))
                        { 
                            // Description column 1 takes byte condition 10 only for values 1 to
                            // 31. Like the other description columns below, it is set but never
                            // cleared in this method, so a value already in the array stays when
                            // the condition fails.
                            if (arrByteConditions[intIncrementPara, 10] > 0 & arrByteConditions[intIncrementPara, 10] < 32)
                            {
                                arrIntegerHeaderDescriptions[intIncrementPara, 1] = arrByteConditions[intIncrementPara, 10];
                            }
                            // Sorts the caller's heading-level array in place on every qualifying
                            // paragraph, so that its last element is the largest. The caller sees
                            // the array in sorted order afterwards.
                            Array.Sort(intParagraphHeadingLevel);
                            // Column 5 takes byte condition 12 only when it is at least the
                            // largest heading level.
                            if (arrByteConditions[intIncrementPara, 12] >= Convert.ToInt16(intParagraphHeadingLevel[intParagraphHeadingLevel.GetUpperBound(0)]))
                            {
                                arrIntegerHeaderDescriptions[intIncrementPara, 5] = arrByteConditions[intIncrementPara, 12];
                            }
                            // Each of the next three scans asks whether the paragraph's value
                            // appears anywhere in a per-format array, without regard to which
                            // format it belongs to.
                            bool blnFormatMatch = false;
                            // Column 9 records byte condition 13 when it equals some format's list
                            // level.
                            for (int intarray = 0; intarray <= intNumberOfParagraphFormats - 1; intarray++)
                            {
                                if (arrByteConditions[intIncrementPara, 13] == intParagraphListLevel[intarray])
                                {
                                    blnFormatMatch = true;
                                    break;
                                }
                            }
                            if (blnFormatMatch == true)
                            {
                                arrIntegerHeaderDescriptions[intIncrementPara, 9] = arrByteConditions[intIncrementPara, 13];
                            }
                            blnFormatMatch = false;
                            // Column 12 becomes 1 when byte condition 5 equals some format's
                            // numbering check.
                            for (int intarray = 0; intarray <= intNumberOfParagraphFormats - 1; intarray++)
                            {
                                if (arrByteConditions[intIncrementPara, 5] == bytNumberingCheck[intarray])
                                {
                                    blnFormatMatch = true;
                                    break;
                                }
                            }
                            if (blnFormatMatch == true)
                            {
                                arrIntegerHeaderDescriptions[intIncrementPara, 12] = 1;
                            }
                            blnFormatMatch = false;
                            // When byte condition 16 equals some format's justification, column 13
                            // becomes 1 if that value is 1, and 0 otherwise.
                            for (int intarray = 0; intarray <= intNumberOfParagraphFormats - 1; intarray++)
                            {
                                if (arrByteConditions[intIncrementPara, 16] == intParagraphJustification[intarray])
                                {
                                    blnFormatMatch = true;

                                    break;
                                }
                            }
                            if (blnFormatMatch == true)
                            {

                                if (arrByteConditions[intIncrementPara, 16] == 1)
                                {
                                    arrIntegerHeaderDescriptions[intIncrementPara, 13] = 1;
                                }
                                else
                                {
                                    arrIntegerHeaderDescriptions[intIncrementPara, 13] = 0;
                                }
                            }
                            blnFormatMatch = false;
                            // Column 15 flags byte condition 6 equal to 4, column 19 flags integer
                            // condition 12 above 1, and column 20 flags byte condition 6 of 6, 7
                            // or 10. Column 20 is not part of the key built next.
                            if (arrByteConditions[intIncrementPara, 6] == 4)
                            {
                                arrIntegerHeaderDescriptions[intIncrementPara, 15] = 1;
                            }
                            if (arrIntegerConditions[intIncrementPara, 12] > 1)
                            {
                                arrIntegerHeaderDescriptions[intIncrementPara, 19] = 1;
                            }
                            if (arrByteConditions[intIncrementPara, 6] == 6 | arrByteConditions[intIncrementPara, 6] == 7 | arrByteConditions[intIncrementPara, 6] == 10)
                            {
                                arrIntegerHeaderDescriptions[intIncrementPara, 20] = 1;
                            }
                            // The key is the decimal text of description columns 1, 5, 9, 12, 13,
                            // 15 and 19 joined in that order. For example, the values
                            // 2,0,3,1,0,0,0 give "2031000".
                            string strHeaderKey = Convert.ToString(arrIntegerHeaderDescriptions[intIncrementPara, 1]) +
                                                                 Convert.ToString(arrIntegerHeaderDescriptions[intIncrementPara, 5]) +
                                                                 Convert.ToString(arrIntegerHeaderDescriptions[intIncrementPara, 9]) +
                                                                 Convert.ToString(arrIntegerHeaderDescriptions[intIncrementPara, 12]) +
                                                                 Convert.ToString(arrIntegerHeaderDescriptions[intIncrementPara, 13]) +
                                                                 Convert.ToString(arrIntegerHeaderDescriptions[intIncrementPara, 15]) +
                                                                 Convert.ToString(arrIntegerHeaderDescriptions[intIncrementPara, 19]);
                            // A non-zero key has byte condition 11 and integer condition 3
                            // appended. With font size 14 and integer condition 3 equal to 1,
                            // "2031000" becomes "2031000141". An all-zero key gets only the font
                            // size, and only when it exceeds intMaxFontSize.
                            if (Convert.ToDouble(strHeaderKey) != 0)
                            {
                                strHeaderKey = strHeaderKey + Convert.ToString(arrByteConditions[intIncrementPara, 11]) + Convert.ToString(arrIntegerConditions[intIncrementPara, 3]);
                            }
                            else if (arrByteConditions[intIncrementPara, 11] > intMaxFontSize)
                            {
                                strHeaderKey = strHeaderKey + Convert.ToString(arrByteConditions[intIncrementPara, 11]);
                            }
                            // Removes every zero digit, so "2031000141" becomes the key 231141.
                            // Slot boundaries are lost, for example a column value of 10 and a
                            // value of 1 yield the same digit.
                            strHeaderKey = strHeaderKey.Replace("0", string.Empty);
                            // A key left with no digits is stored as 0.
                            arrHeaderKeys[intIncrementPara] = strHeaderKey.Length == 0 ? 0 : Convert.ToDouble(strHeaderKey);
                            bool blnHeaderNotFound = true;
                            // Searches header slots 0 up to the current paragraph index for an
                            // equal key. Unfilled slots hold 0, so a zero key matches the first
                            // zero slot, normally slot 0, and gets header number 0 without
                            // increasing the count.
                            for (int j = 0; j <= (intIncrementPara - 1); j++)
                            {
                                if (arrHeaderKeys[intIncrementPara] == arrHeaders[j])
                                {
                                    blnHeaderNotFound = false;
                                    arrHeaderPerPara[intIncrementPara] = j;
                                    break;
                                }
                            }
                            // A key not seen before gets the next header number. lngCountHeader is
                            // incremented first and then used as the slot index into arrHeaders,
                            // and the caller keeps the final count.
                            if (blnHeaderNotFound == true)
                            {
                                lngCountHeader = lngCountHeader + 1;
                                arrHeaderPerPara[intIncrementPara] = lngCountHeader;
                                arrHeaders[lngCountHeader] = arrHeaderKeys[intIncrementPara];
                            }
                            // Description column 0 summarises the result. A key of 0 gives 0.
                            // Otherwise the value is 1 only when byte condition 1 is above 1, the
                            // paragraph is not confirmed 10 and byte condition 4 is 1, and 2 in
                            // every other case.
                            if (arrHeaderKeys[intIncrementPara] > 0)
                            {
                                if (arrByteConditions[intIncrementPara, 1] > 1)
                                {
                                    if (arrConfirmedType[intIncrementPara] != 10)
                                    {
                                        if (arrByteConditions[intIncrementPara, 4] == 1)
                                        {
                                            arrIntegerHeaderDescriptions[intIncrementPara, 0] = 1;
                                        }
                                        else
                                        {
                                            arrIntegerHeaderDescriptions[intIncrementPara, 0] = 2;
                                        }
                                    }
                                    else
                                    {
                                        arrIntegerHeaderDescriptions[intIncrementPara, 0] = 2;
                                    }
                                }
                                else
                                {
                                    arrIntegerHeaderDescriptions[intIncrementPara, 0] = 2;
                                }
                            }
                            else
                            {
                                arrIntegerHeaderDescriptions[intIncrementPara, 0] = 0;
                            }
                        }
                        else
                        {
                            arrIntegerHeaderDescriptions[intIncrementPara, 0] = 0;
                        }
                    }
                    else
                    {
                        arrIntegerHeaderDescriptions[intIncrementPara, 0] = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Must see the arrays as HeaderSort left them. The third part groups paragraphs by
        /// arrHeaderPerPara and column 0 of the header descriptions, and arrReassignNumbered is
        /// sized from lngCountHeader.
        /// </summary>
        public void NumberedList(ref int[] arrConfirmedType,ref int[] arrExpectedType,int intNumberofParagraphs, int[,] arrIntegerConditions, int[,] arrByteConditions, string[,] arrStringConditions,int[] arrCountWordsPerPara,int[] arrHeaderPerPara,ref int[,] arrIntegerHeaderDescriptions,int lngCountHeader)
        {
            // Set by the first type-10 or type-23 paragraph with byte condition 5 equal to 0.
            bool blnListedBefore = false;

            // Becomes true once a second such paragraph or a qualifying type-14 paragraph follows
            // the first. While it is true, the next paragraphs are tested as the start of a
            // numbered run.
            bool blnListedInParaIndicator = false;
            // True while a numbered run has just been marked. While it is true the classification
            // step at the bottom of the loop is skipped, so the two flags above keep their values.
            bool blnListedBetweenIndicator = false;
            // Like HeaderSort, the loop stops before the last paragraph.
            for (int intPara = 1; intPara < intNumberofParagraphs; intPara++)
            {
                // Runs with the flag state left by the previous paragraph, so a list is detected
                // on one paragraph and the run is tested from the next one onward.
                if (blnListedInParaIndicator == true)
                {

                    // The candidate must not already be type 7 or 4, must have byte condition 5
                    // equal to 3, and string condition 3 must start with a numeric character. Each
                    // failure clears blnListedBetweenIndicator so the classification step below
                    // runs for this paragraph.
                    if (arrExpectedType[intPara] != 7 & arrExpectedType[intPara] != 4)
                    {
                        if (arrByteConditions[intPara, 5] == 3)
                        {
                            if (!String.IsNullOrEmpty(arrStringConditions[intPara, 3]))
                            {
                                // Only the first character of string condition 3 is tested, so "3
                                // Results" passes while "Results 3" does not.
                                TextAdjuster taTryNumeric = new TextAdjuster(arrStringConditions[intPara, 3].Substring(0, 1));

                                if (taTryNumeric.IsNumeric())
                                {
                                    // The partner is chosen as in HeaderSort: two ahead when the
                                    // next paragraph is type 17, otherwise the next one. If the
                                    // partner fails, blnListedBetweenIndicator keeps its previous
                                    // value.
                                    int intParagraphIncrement = 2;
                                    if (arrExpectedType[intPara + 1] == 17)
                                        intParagraphIncrement = 2;
                                    else
                                        intParagraphIncrement = 1;

                                    if (arrByteConditions[intPara + intParagraphIncrement, 5] == 3)
                                    {
                                        if (!String.IsNullOrEmpty(arrStringConditions[intPara + intParagraphIncrement, 3]))
                                        {
                                            taTryNumeric = new TextAdjuster(arrStringConditions[intPara + intParagraphIncrement, 3].Substring(0, 1));
                                            if (taTryNumeric.IsNumeric())
                                            {
                                                // Both paragraphs of the pair become 7 in the
                                                // expected and the confirmed arrays.
                                                arrExpectedType[intPara] = 7;
                                                arrConfirmedType[intPara] = 7;
                                                arrExpectedType[intPara + intParagraphIncrement] = 7;
                                                arrConfirmedType[intPara + intParagraphIncrement] = 7;  
                                                blnListedBetweenIndicator = true;
                                                // Extends the run up to 10 paragraphs past the
                                                // candidate. Paragraphs with byte condition 5 equal
                                                // to 3 and a numeric first character become 7,
                                                // type-17 paragraphs are passed over, and anything
                                                // else ends the extension.
                                                for (int parasearch = intParagraphIncrement + 1; parasearch <= 10; parasearch++)
                                                {
                                                    // As when loading lists from external apps it is difficult to judge what is common for lists in the document
                                                    // the list must also have the begining and end paragraphs contigous with the list to be corrected
                                                    if (arrByteConditions[intPara + parasearch, 5] == 3)
                                                    {
                                                        if (!String.IsNullOrEmpty(arrStringConditions[intPara + parasearch, 3]))
                                                        {
                                                            taTryNumeric = new TextAdjuster(arrStringConditions[intPara + parasearch, 3].Substring(0, 1));
                                                            if (taTryNumeric.IsNumeric())
                                                            {
                                                                arrExpectedType[intPara + parasearch] = 7;
                                                                arrConfirmedType[intPara + parasearch] = 7;
                                                            }
                                                            else
                                                                break;
                                                        }
                                                        else
                                                            break;
                                                    }
                                                    else if (arrExpectedType[intPara + parasearch] == 17)
                                                    { }
                                                    else
                                                        break;

                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                    blnListedBetweenIndicator = false;
                            }
                            else
                                blnListedBetweenIndicator = false;
                        }
                        else
                            blnListedBetweenIndicator = false;
                    }
                    else
                        blnListedBetweenIndicator = false;
                }
                // Classification step, skipped while a run has just been marked. On the paragraph
                // after a run, which is normally type 7, the test above clears
                // blnListedBetweenIndicator, and this step then resets both list flags.
                if (blnListedBetweenIndicator != true)
                {
                    // A type-10 or type-23 paragraph with byte condition 5 equal to 0 advances the
                    // state: the first sets blnListedBefore and a second one sets
                    // blnListedInParaIndicator. With byte condition 5 not 0, both flags are reset.
                    if (arrExpectedType[intPara] == 10 | arrExpectedType[intPara] == 23)
                    {
                        if (arrByteConditions[intPara, 5] == 0)
                        {
                            if (blnListedBefore == true)
                            {
                                blnListedInParaIndicator = true;
                            }
                            else
                            {
                                blnListedBefore = true;
                            }
                        }
                        else
                        {
                            blnListedInParaIndicator = false;
                            blnListedBefore = false;
                        }
                    }
                    else if (arrExpectedType[intPara] == 17)
                    { }
                    else if (arrExpectedType[intPara] == 14)
                    {
                        // A type-14 paragraph after a list paragraph sets blnListedInParaIndicator
                        // when byte condition 10 is 0 or 32 and byte condition 5 is 0. If byte
                        // condition 10 is 0 or 32 but byte condition 5 is not 0, nothing changes.
                        // Any other byte condition 10 resets both flags.
                        if (blnListedBefore | blnListedInParaIndicator)
                        {
                            if (arrByteConditions[intPara, 10] == 0 | arrByteConditions[intPara, 10] == 32)
                            {
                                if (arrByteConditions[intPara, 5] == 0)
                                {
                                    blnListedInParaIndicator = true;
                                }
                            }
                            else
                            {
                                blnListedInParaIndicator = false;
                                blnListedBefore = false;
                            }
                        }
                        else
                        {
                            blnListedInParaIndicator = false;
                            blnListedBefore = false;
                        }
                    }
                    else
                    {
                        blnListedInParaIndicator = false;
                        blnListedBefore = false;
                    }
                }
            }
            // Second part: removes isolated type-7 paragraphs. A 7 survives only when a
            // neighbouring paragraph is 7, or when it is separated from another 7 by exactly one
            // type-17 paragraph.
            for (int intPara = 1; intPara < intNumberofParagraphs; intPara++)
            {
                if (arrExpectedType[intPara] == 7)
                {
                    if (arrExpectedType[intPara + 1] != 7)
                    {
                        if (arrExpectedType[intPara - 1] != 7)
                        {
                            // Only the first matching distance-two case is considered. For types
                            // 7,14,7 at paragraphs 4,5,6, paragraph 4 sees paragraph 6 as 7 and
                            // paragraph 5 not 17, so it becomes 14 without the paragraph-2 test
                            // being tried.
                            if (arrExpectedType[intPara + 2] == 7)
                            {
                                if (arrExpectedType[intPara + 1] == 17)
                                { }
                                else
                                {
                                    arrExpectedType[intPara] = 14;
                                }
                            }
                            else if (intPara > 1 && arrExpectedType[intPara - 2] == 7)
                            {
                                if (arrExpectedType[intPara - 1] == 17)
                                { }
                                else
                                {
                                    arrExpectedType[intPara] = 14;
                                }
                            }
                            else
                            {
                                // With no type-7 paragraph within two places, the paragraph
                                // reverts to expected 14. arrConfirmedType keeps 7.
                                arrExpectedType[intPara] = 14;
                            }
                        }
                    }

                }

            }
            // Collects distinct group identifiers to re-examine: header numbers from
            // arrHeaderPerPara for expected types below 100, and the expected type itself for
            // types of 100 and above. Slots are used from index 1.
            int[] arrReassignNumbered = new int[lngCountHeader + 1];
            int intReassignCount = 0;
            // A log of identifiers wrapped in "end" markers used to detect duplicates. After
            // adding 3 it reads "end3end", and searching for "end13end" does not match it. Header
            // numbers and expected-type values share this log, so equal values from the two
            // sources are collected only once.
            string strLogReassignNumbered = "end" ;
            for (int dim = 1; dim <= intNumberofParagraphs; dim++)
            {
                // A paragraph contributes only if it is a described header (column 0 of at least
                // 1) or has an expected type above 100, and its byte condition 1 is 3.
                if (arrIntegerHeaderDescriptions[dim, 0] >= 1 | arrExpectedType[dim] > 100)
                {
                    if (arrByteConditions[dim, 1] == 3) // needs to be numbered
                    {
                        if (arrExpectedType[dim] < 100)
                        {
                            // Expected type 100 itself, if reached through a non-zero description
                            // column 0, is recorded by its expected type in the else branch below.
                            string strfind = "end" + Convert.ToString(arrHeaderPerPara[dim]) + "end";
                            if (strLogReassignNumbered.IndexOf(strfind) == -1)
                            {
                                strLogReassignNumbered = strLogReassignNumbered + Convert.ToString(arrHeaderPerPara[dim]) + "end";
                                intReassignCount = intReassignCount + 1;
                                arrReassignNumbered[intReassignCount] = arrHeaderPerPara[dim];
                            }
                        }
                        else
                        {
                            string strfind = "end" + Convert.ToString(arrExpectedType[dim]) + "end";
                            if (strLogReassignNumbered.IndexOf(strfind) == -1)
                            {
                                strLogReassignNumbered = strLogReassignNumbered + Convert.ToString(arrExpectedType[dim]) + "end";
                                intReassignCount = intReassignCount + 1;
                                arrReassignNumbered[intReassignCount] = arrExpectedType[dim];
                            }
                        }
                    }
                }
            }
            // Each collected identifier is checked against every paragraph, including those in the
            // group whose byte condition 1 is not 3.
            for (int reassignnum = 1; reassignnum <= intReassignCount; reassignnum++)
            {
                for (int reassigncount = 1; reassigncount <= intNumberofParagraphs; reassigncount++)
                {
                    // Paragraphs with expected type above 100 and equal to the identifier go back
                    // to 14 only when byte condition 10 is 0 or 32 and they have more than 8
                    // words.
                    if (arrExpectedType[reassigncount] > 100)
                    {
                        if (arrReassignNumbered[reassignnum] == arrExpectedType[reassigncount]) // check to see if it has been very clearly identified as a header 
                        {
                            if (arrByteConditions[reassigncount, 10] == 0 | arrByteConditions[reassigncount, 10] == 32)
                            {
                                if (arrCountWordsPerPara[reassigncount] > 8)
                                {
                                    arrExpectedType[reassigncount] = 14;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Other paragraphs in the header group keep a non-zero description column
                        // 0 only when they have 8 words or fewer and byte condition 10 is neither
                        // 0 nor 32. Otherwise column 0 becomes 0. For example, a 12-word member is
                        // cleared whatever its byte condition 10.
                        if (arrHeaderPerPara[reassigncount] == arrReassignNumbered[reassignnum]) //check to see if it is identified as a header
                        {
                            if (arrIntegerHeaderDescriptions[reassigncount, 0] != 0)
                            {
                                if (arrCountWordsPerPara[reassigncount] > 8)
                                {
                                    arrIntegerHeaderDescriptions[reassigncount, 0] = 0;
                                }
                                else if (arrByteConditions[reassigncount, 10] == 0 | arrByteConditions[reassigncount, 10] == 32)
                                {
                                    arrIntegerHeaderDescriptions[reassigncount, 0] = 0;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
