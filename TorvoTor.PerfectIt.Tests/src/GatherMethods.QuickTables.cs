/*
 * Reworks per-paragraph classification arrays in place, with every array indexed by paragraph
 * number from 1. QuickTables first collects per-table maxima of two integer conditions into
 * arrTableFormat. It then retypes code-14 table paragraphs to 12 where those maxima fit, stores
 * five per-table values from fnDetermineMostFrequentIntegerFast, writes each paragraph's
 * first-word code and retypes short code-14 paragraphs to 28. InsertCheck detects and numbers
 * inserts: bordered runs, unbordered paragraphs with figure points of 30, and paragraphs whose
 * byte condition 2 is 2. It then revisits each insert to find a nearby paragraph whose first word
 * is in a resolved list of insert words, and sets that paragraph to type 8 in both type arrays.
 * Its results reach the caller through the ref arrays and lngTotalInserts.
 */
using System;
using System.Collections.Generic;
using NetSpell.SpellChecker;
using BitFactory.Logging;

namespace TorvoTor.PerfectIt.Tests {
    public partial class GatherMethods {
        /// <summary>
        /// Makes four passes over paragraphs 1..intNumberofParagraphs, so every per-paragraph array
        /// needs at least intNumberofParagraphs + 1 rows, and arrTableFormat needs a row for each
        /// table number. The first three passes run only when intNumberOfTablesInDoc is above zero;
        /// the last always runs. arrTableFormat columns 21 and 22 must start no higher than the
        /// real maxima (zero works), because the first pass can only raise them.
        /// </summary>
        public void
            QuickTables(
                ref int[] arrConfirmedType, 
                ref int[] arrExpectedType,
                int intNumberofParagraphs, 
                int intNumberOfTablesInDoc,
                ref int[,] arrTableFormat, 
                int[,] arrIntegerConditions,
                int[,] arrByteConditions, 
                int[] arrCountWordsPerPara, 
                string[] arrStringFromRangeFirstWord
            )
        {
            int intTable;
            int intPara;
            int intRow;

            GatherMethods gather;
            int intMostColour;
            int intMostFontSize;
            int intMostFormatting;
            int intMostShading;
            int intMostAlignment;
            int intParaLoop;

            if ( intNumberOfTablesInDoc > 0 ) {
                // *************************************************
                // Loop through the doc to get all the max's first
                // *************************************************
                intTable = 0;
                // A value above 0 in column 9 of arrIntegerConditions is used as the paragraph's
                // table number. Each table's arrTableFormat columns 21 and 22 end as the largest
                // integer conditions 1 and 2 among its paragraphs. Example: a table whose
                // paragraphs carry (1,1), (1,2) and (1,3) ends with 21 = 1 and 22 = 3.
                for ( intPara = 1; intPara <= intNumberofParagraphs; intPara++ ) {
                    if ( arrIntegerConditions[ intPara, 9 ] > 0 ) {
                        intTable = arrIntegerConditions[ intPara, 9 ];
                        if ( arrIntegerConditions[ intPara, 1 ] > arrTableFormat[ intTable, 21 ] ) {
                            arrTableFormat[ intTable, 21 ] = arrIntegerConditions[ intPara, 1 ];
                        }
                        if ( arrIntegerConditions[ intPara, 2 ] > arrTableFormat[ intTable, 22 ] ) {
                            arrTableFormat[ intTable, 22 ] = arrIntegerConditions[ intPara, 2 ];
                        }
                    }
                }
                // Needs the finished maxima from the pass above, so it cannot be merged into it. A
                // code-14 paragraph becomes 12 only in a table where the column 21 maximum is
                // exactly 1 and the column 22 maximum exceeds 1, and only when the paragraph's own
                // condition 2 is above 1. With the example maxima 21 = 1 and 22 = 3, the
                // paragraphs with condition 2 of 2 and 3 change, while the one with 1 stays 14.
                for ( intParaLoop = 1; intParaLoop <= intNumberofParagraphs; intParaLoop++ ) {
                    if ( arrIntegerConditions[ intParaLoop, 9 ] > 0 ) {
                        intTable = arrIntegerConditions[ intParaLoop, 9 ];
                        if ( arrTableFormat[ intTable, 21 ] == 1 ) {
                            if ( arrTableFormat[ intTable, 22 ] > 1 ) {
                                if ( arrIntegerConditions[ intParaLoop, 2 ] > 1 ) {
                                    if ( arrExpectedType[ intParaLoop ] == 14 ) {
                                        arrExpectedType[ intParaLoop ] = 12;
                                    }
                                }
                            }
                        }
                        else if ( arrTableFormat[ intTable, 22 ] == 1 ) {
                            // Reached only when the table's column 21 maximum is not 1. Here
                            // column 22 must be exactly 1, column 21 above 1 and the paragraph's
                            // own condition 1 above 1, the mirror of the case above. A table whose
                            // maxima are both 1 changes nothing in either branch.
                            if ( arrTableFormat[ intTable, 21 ] > 1 ) {
                                if ( arrIntegerConditions[ intParaLoop, 1 ] > 1 ) {
                                    if ( arrExpectedType[ intParaLoop ] == 14 ) {
                                        arrExpectedType[ intParaLoop ] = 12;
                                    }
                                }
                            }
                        }
                    }
                }
                // Runs after the retyping above, so all five calls see arrExpectedType with the
                // new 12 codes; 12 is also the value passed to each call. The calls differ only in
                // the conditions array and column passed: byte columns 11, 10 and 16, then integer
                // columns 12 and 10.
                for ( intTable = 1; intTable <= intNumberOfTablesInDoc; intTable++ ) {
                    gather = new GatherMethods();
                    intMostFontSize = gather.fnDetermineMostFrequentIntegerFast( intNumberofParagraphs, arrExpectedType, arrByteConditions, 11, 12, arrIntegerConditions, intTable );
                    intMostFormatting = gather.fnDetermineMostFrequentIntegerFast( intNumberofParagraphs, arrExpectedType, arrByteConditions, 10, 12, arrIntegerConditions, intTable );
                    intMostAlignment = gather.fnDetermineMostFrequentIntegerFast( intNumberofParagraphs, arrExpectedType, arrByteConditions, 16, 12, arrIntegerConditions, intTable );
                    intMostColour = gather.fnDetermineMostFrequentIntegerFast( intNumberofParagraphs, arrExpectedType, arrIntegerConditions, 12, 12, arrIntegerConditions, intTable );
                    intMostShading = gather.fnDetermineMostFrequentIntegerFast( intNumberofParagraphs, arrExpectedType, arrIntegerConditions, 10, 12, arrIntegerConditions, intTable );
                    // The five results go into fixed arrTableFormat columns: 3 formatting, 4 font
                    // size, 13 alignment, 19 colour and 20 shading, following the variable names.
                    // Byte column 10 and integer column 10 belong to different arrays, so
                    // formatting and shading come from different data despite the shared number.
                    arrTableFormat[ intTable, 3 ] = intMostFormatting;
                    arrTableFormat[ intTable, 4 ] = intMostFontSize;
                    arrTableFormat[ intTable, 13 ] = intMostAlignment;
                    arrTableFormat[ intTable, 19 ] = intMostColour;
                    arrTableFormat[ intTable, 20 ] = intMostShading;
                }
            }
            // Runs whether or not the document has tables, and after the table passes, so a
            // paragraph already retyped to 12 is no longer 14 and cannot become 28 here. Byte
            // column 20 of every paragraph is overwritten with the value GetFirstWordCode returns
            // for its first word, with true as the second argument.
            for ( intRow = 1; intRow <= intNumberofParagraphs; intRow++ ) {
                gather = new GatherMethods();
                arrByteConditions[ intRow, 20 ] = gather.GetFirstWordCode( arrStringFromRangeFirstWord[ intRow ], true );

                // A code-14 paragraph becomes 28 only when byte condition 2 is 0, byte condition
                // 19 is 1 and it has fewer than 60 words. A paragraph of 59 words qualifies; one
                // of 60 stays 14.
                if ( arrExpectedType[ intRow ] == 14 ) {
                    if ( arrByteConditions[ intRow, 2 ] == 0 ) {
                        if ( arrByteConditions[ intRow, 19 ] == 1 ) {
                            if ( arrCountWordsPerPara[ intRow ] < 60 ) {
                                arrExpectedType[ intRow ] = 28;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works in two phases. Detection numbers inserts from 1 in paragraph order, recording each
        /// insert's kind in arrBoxTableOrFigureNumber and its top and bottom paragraphs in columns
        /// 1 and 2 of arrTopAndBottomOfInserts. Checking revisits the same paragraphs in the same
        /// order and recounts, so insert numbers agree between phases. In arrInsertsFound, column 1
        /// flags a type-8 paragraph found at or above the insert's top and column 2 one found
        /// below. blnCheckNextCondition serves as a working flag, so the caller sees whatever value
        /// the last test left.
        /// </summary>
        public void
            InsertCheck(
                ref int[] arrConfirmedType,
                ref int[] arrExpectedType,
                int intNumberofParagraphs,
                int[,] arrIntegerConditions,
                int[,] arrByteConditions,
                int[] arrLngInABorder,
                int[] arrFigurePoints,
                int[,] arrPreviousNonBlanks,
                string[,] arrStringConditions,
                int[] arrCountWordsPerPara,
                bool[] arrBlnIllustrates,
                string[] arrStringFromRangeFirstWord,
                int[] arrBlnPageBreakInPara,
                string[] arrStringSplitLastWord,
                string[] arrStringSplitFirstWord,
                ref int[] arrBoxTableOrFigureNumber,
                ref int[,] arrTopAndBottomOfInserts,
                ref bool[,] arrInsertsFound,
                ref int lngTotalInserts,
                ref bool blnCheckNextCondition
            )
        {
            string strInsertsAreType = ResourceLoader.ResolveString( 1376173019 );
            // strListSeeInserts is the upper-cased type list with the string resolved from
            // 1376139890 added at both ends. Every membership test below wraps the candidate word
            // in that same string before IndexOf, so a match needs the word bounded by it on both
            // sides. IndexOf(string) compares case-sensitively here, and candidate words are not
            // upper-cased before the lookup.
            string strListSeeInserts = ResourceLoader.ResolveString( 1376139890 ) + strInsertsAreType.ToUpper() + ResourceLoader.ResolveString( 1376139890 );
            // Holds the insert kind (1, 2 or 3) at the paragraph where an insert was opened and 0
            // elsewhere. The checking phase uses it to find each insert again.
            int[] arrInsertKindAtPara = new int[ intNumberofParagraphs + 1 ];
            int lngInsertNumber = 0;
            int lngPara;

            // *********************************************
            // Check if SEE interleaved inserts
            // Identify type of Insert
            // Insert Table?
            // *********************************************
            for ( lngPara = 2; lngPara <= intNumberofParagraphs - 2; lngPara++ ) {
                // The loop runs from paragraph 2 to intNumberofParagraphs − 2, so lngPara − 1,
                // lngPara + 1 and lngPara + 2 stay inside the arrays here and in the checking
                // phase. Byte condition 2 selects the branch: 0 leads to the border and
                // figure-point tests, 2 opens a kind-1 insert, 3 closes the current insert, and
                // any other value does nothing.
                if ( arrByteConditions[ lngPara, 2 ] == 0 ) {
                    // A bordered run opens a kind-3 insert at its first paragraph (previous
                    // paragraph unbordered) and closes it at its last (next paragraph unbordered).
                    // A run over paragraphs 5–7 gives top 5 and bottom 7, and paragraph 6 changes
                    // nothing. A one-paragraph run is opened and closed on the same paragraph.
                    if ( arrLngInABorder[ lngPara ] > 0 ) {
                        if ( arrLngInABorder[ lngPara - 1 ] == 0 ) {
                            lngInsertNumber = lngInsertNumber + 1;
                            arrInsertKindAtPara[ lngPara ] = 3;
                            arrBoxTableOrFigureNumber[ lngInsertNumber ] = 3;
                            arrTopAndBottomOfInserts[ lngInsertNumber, 1 ] = lngPara;
                        }
                        if ( arrLngInABorder[ lngPara + 1 ] == 0 ) {
                            arrTopAndBottomOfInserts[ lngInsertNumber, 2 ] = lngPara;
                        }
                    }
                    else {
                        // Check for floating tables with a framePR set
                        if ( arrFigurePoints[ lngPara ] == 30 ) {
                            // An unbordered paragraph with figure points of exactly 30 forms a
                            // one-paragraph kind-2 insert, so its top and bottom are the same
                            // paragraph.
                            lngInsertNumber = lngInsertNumber + 1;
                            arrInsertKindAtPara[ lngPara ] = 2;
                            arrBoxTableOrFigureNumber[ lngInsertNumber ] = 2;
                            arrTopAndBottomOfInserts[ lngInsertNumber, 1 ] = lngPara;
                            arrTopAndBottomOfInserts[ lngInsertNumber, 2 ] = lngPara;
                        }
                    }
                }
                else {
                    if ( arrByteConditions[ lngPara, 2 ] == 2 ) {
                        // FRAME Insert
                        lngInsertNumber = lngInsertNumber + 1;
                        // A kind-1 insert is closed on its opening paragraph only when the next
                        // two paragraphs both have byte condition 2 equal to 0. Otherwise its
                        // bottom is written later, by a paragraph with byte condition 2 of 3.
                        arrInsertKindAtPara[ lngPara ] = 1;
                        arrBoxTableOrFigureNumber[ lngInsertNumber ] = 1;
                        arrTopAndBottomOfInserts[ lngInsertNumber, 1 ] = lngPara;
                        if ( arrByteConditions[ lngPara + 1, 2 ] == 0 ) {
                            if ( arrByteConditions[ lngPara + 2, 2 ] == 0 ) {
                                // Check to see if the following two paras are normal text
                                arrTopAndBottomOfInserts[ lngInsertNumber, 2 ] = lngPara;
                            }
                        }
                    }
                    else {
                        if ( arrByteConditions[ lngPara, 2 ] == 3 ) {
                            // Writes the bottom of the insert with the current number, whatever
                            // its kind; that number is 0 until the first insert opens.
                            arrTopAndBottomOfInserts[ lngInsertNumber, 2 ] = lngPara;
                        }
                    }
                }
            }

            // Passes the count of detected inserts back to the caller; rows 1..lngTotalInserts of
            // the insert arrays are the ones detection fills.
            lngTotalInserts = lngInsertNumber;
            bool blnContinue;

            // ****************************************************
            // Checking Execution beginning here 
            // ****************************************************
            int intTypeThreshold = 0;
            // Sets intTypeThreshold from how many inserts have a preceding paragraph, taken from
            // arrPreviousNonBlanks[p, 1], of expected type above 100. With no inserts the
            // threshold stays 0 and the whole checking phase is skipped.
            if ( lngInsertNumber > 0 ) {
                int intInsertsNearHeading = 0;
                int intDocWithSee = 0;
                for ( lngPara = 2; lngPara <= intNumberofParagraphs - 2; lngPara++ ) {
                    if ( arrInsertKindAtPara[ lngPara ] > 0 ) {
                        intDocWithSee = arrPreviousNonBlanks[ lngPara, 1 ];
                        if ( arrExpectedType[ intDocWithSee ] > 100 ) {
                            intInsertsNearHeading = intInsertsNearHeading + 1;
                        }
                    }
                }
                // Both counts are converted to double so the ratio keeps its fraction; integer
                // division would give 0 whenever fewer than all inserts qualify. With 2 of 3 the
                // ratio is about 0.67, above 0.5, giving 200; with 2 of 4 it is exactly 0.5 and
                // gives 100.
                if ( System.Convert.ToDouble( intInsertsNearHeading ) / System.Convert.ToDouble( lngInsertNumber ) > 0.5 ) {
                    intTypeThreshold = 200;
                }
                else {
                    intTypeThreshold = 100;
                }
                // Reset so the checking loop, which visits the same insert paragraphs in the same
                // order, numbers them 1, 2, … exactly as detection did.
                lngInsertNumber = 0;
                int intNumberOfLinesToCheck;
                int intLoop;
                int intLoopStop;
                int intInsertKind = 0;
                int intStartOffset;
                int intParaLoop;
                string strLastWordUpper;
                string strTemp3;
                string strTemp;
                string strWord1;
                bool blnOK1;
                bool blnOK2;
                bool blnOKIfZero;
                for ( lngPara = 2; lngPara <= intNumberofParagraphs - 2; lngPara++ ) {
                    if ( arrInsertKindAtPara[ lngPara ] > 0 ) {
                        // Only paragraphs where an insert was opened pass this test, so lngPara is
                        // the insert's top paragraph throughout this body.
                        intInsertKind = arrInsertKindAtPara[ lngPara ];
                        lngInsertNumber = lngInsertNumber + 1;
                        intNumberOfLinesToCheck = 1;
                        intStartOffset = -1;
                        // Examines paragraph lngPara − intLoop for offsets −1, 0 and 1: first the
                        // paragraph after the top, then the top itself, then the one before it.
                        // Offset −1 is examined only when the top paragraph and the one before it
                        // are both type 17. The first accepted paragraph is set to 8 and ends the
                        // scan; most rejections also end it with break.
                        for ( intLoop = intStartOffset; intLoop <= intNumberOfLinesToCheck; intLoop++ ) {
                            blnCheckNextCondition = true;
                            if ( intLoop == -1 ) {
                                blnCheckNextCondition = false;
                                if ( arrExpectedType[ lngPara ] == 17 ) { // Footnote
                                    if ( arrExpectedType[ lngPara - 1 ] == 17 ) { // Footnote
                                        blnCheckNextCondition = true;
                                    }
                                }
                            }
                            if ( blnCheckNextCondition == true ) {
                                strTemp3 = string.Empty;
                                // The word is trimmed only for the emptiness test; the list lookup
                                // uses the untrimmed word, so leading or trailing spaces prevent a
                                // match.
                                if ( !string.IsNullOrEmpty(arrStringFromRangeFirstWord[ lngPara - intLoop ]) ) {
                                    strTemp3 = arrStringFromRangeFirstWord[ lngPara - intLoop ].Trim();
                                }
                                if ( !string.IsNullOrEmpty(strTemp3) ) {
                                    // When the first word is in the list, byte condition 5 must be
                                    // 0, byte condition 1 must not be 3, and the upper-cased last
                                    // word must not contain the string resolved from 1376172886.
                                    // Failing any of these ends the scan for this insert without
                                    // marking.
                                    if ( strListSeeInserts.IndexOf( ResourceLoader.ResolveString( 1376139890 ) + arrStringFromRangeFirstWord[ lngPara - intLoop ] + ResourceLoader.ResolveString( 1376139890 ) ) > -1 ) {
                                        // The first word is one of the listed insert types
                                        if ( arrByteConditions[ lngPara - intLoop, 5 ] == 0 ) {
                                            // Number section labels do not have an initial ^p. They don't count as paras
                                            if ( arrByteConditions[ lngPara - intLoop, 1 ] != 3 ) {
                                                // Check if SEE is in a Number Table Range
                                                strLastWordUpper = arrStringSplitLastWord[ lngPara - intLoop ].ToUpper();
                                                if ( strLastWordUpper.IndexOf( ResourceLoader.ResolveString( 1376172886 ) ) == -1 ) {
                                                    // When arrBlnIllustrates at intDocWithSee is true,
                                                    // nothing is marked and no break happens, so the
                                                    // scan moves on to the next offset.
                                                    if ( arrBlnIllustrates[ intDocWithSee ] == false ) {
                                                        // At offsets 0 and 1 a competing listed word nearby
                                                        // stops the scan without marking. For kinds 1 and 3,
                                                        // this happens when the word here is not in the list
                                                        // resolved from 1376172890 and the preceding
                                                        // non-blank paragraph of the top also starts with a
                                                        // listed word and is not type 10. For kind 2, only
                                                        // at offset 0, it happens when the paragraph just
                                                        // before the top starts with a listed word. At
                                                        // offset −1 the paragraph is marked at once.
                                                        if ( intLoop != -1 ) {
                                                            if ( intInsertKind != 2 ) {
                                                                intDocWithSee = arrPreviousNonBlanks[ lngPara, 1 ];
                                                                if ( ResourceLoader.ResolveString( 1376172890 ).IndexOf( ResourceLoader.ResolveString( 1376139890 ) + arrStringFromRangeFirstWord[ lngPara - intLoop ] + ResourceLoader.ResolveString( 1376139890 ) ) == -1 ) {
                                                                    // ***************************************************
                                                                    // If there are two/three arrStrSEEInserts on
                                                                    // neighbouring paras, one has to be right....?
                                                                    // ***************************************************
                                                                    if (
                                                                        strListSeeInserts.IndexOf( ResourceLoader.ResolveString( 1376139890 ) + arrStringFromRangeFirstWord[ intDocWithSee ] + ResourceLoader.ResolveString( 1376139890 ) ) > -1 &&
                                                                        arrExpectedType[ intDocWithSee ] != 10 // List para
                                                                    ) {
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                            else {
                                                                if ( intLoop == 0 ) {
                                                                    if ( strListSeeInserts.IndexOf( ResourceLoader.ResolveString( 1376139890 ) + arrStringFromRangeFirstWord[ lngPara - 1 ] + ResourceLoader.ResolveString( 1376139890 ) ) > -1 ) {
                                                                        if ( arrExpectedType[ intDocWithSee ] != 10 ) {
                                                                            break;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        // The accepted paragraph becomes type 8 in both
                                                        // arrays, and column 1 of arrInsertsFound records
                                                        // the insert. That also skips the upward search that
                                                        // follows.
                                                        arrExpectedType[ lngPara - intLoop ] = 8;
                                                        arrConfirmedType[ lngPara - intLoop ] = 8;
                                                        arrInsertsFound[ lngInsertNumber, 1 ] = true;
                                                        break;
                                                    }
                                                }
                                                else {
                                                    break;
                                                }
                                            }
                                            else {
                                                break;
                                            }
                                        }
                                        else {
                                            break;
                                        }
                                    }
                                    else {
                                        // A first word outside the list ends the scan only for
                                        // kind 2, only at offsets other than 0, and only when the
                                        // paragraph is not type 17. Kinds 1 and 3 go on to the
                                        // next offset, and kind 2 steps over type-17 paragraphs.
                                        if ( intInsertKind == 2 ) {
                                            if ( intLoop != 0 ) { // checks for interleaved identifiers;doesn't have to be on first line
                                                if ( arrExpectedType[ lngPara - intLoop ] != 17 ) { // Checks for footnote numbers
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Runs only when the three-paragraph scan marked nothing. It walks up at
                        // most two steps through arrPreviousNonBlanks, starting from lngPara. The
                        // second step happens only when the first one marked a paragraph without
                        // blnOK2; intParaLoop has then moved to that paragraph.
                        if ( arrInsertsFound[ lngInsertNumber, 1 ] == false ) {
                            // *******************************************************
                            // Check immediately below an insert
                            // *******************************************************
                            intParaLoop = lngPara;
                            blnContinue = true;
                            for ( intLoop = 1; intLoop <= 2; intLoop++ ) {
                                if ( blnContinue == true ) {
                                    blnContinue = false;
                                    if ( intLoop == 2 ) {
                                        // Here intParaLoop equals intDocWithSee, the paragraph
                                        // just marked. The walk stops when the next non-blank
                                        // paragraph up lies more than 2 paragraphs higher: from
                                        // 14, paragraph 12 is examined but 11 stops it. If byte
                                        // condition 10 differs between the two, it continues only
                                        // when the higher paragraph starts with a listed word and
                                        // has at most 12 words. If byte condition 10 is equal, it
                                        // continues regardless.
                                        if ( arrPreviousNonBlanks[ intParaLoop, 1 ] < intDocWithSee - 2 ) {
                                            break;
                                        }
                                        else {
                                            if ( arrByteConditions[ arrPreviousNonBlanks[ intParaLoop, 1 ], 10 ] != arrByteConditions[ intParaLoop, 10 ] ) {
                                                // If both are the same it's possible that there is a list that begins with a +ive number
                                                if ( strListSeeInserts.IndexOf( ResourceLoader.ResolveString( 1376139890 ) + arrStringFromRangeFirstWord[ arrPreviousNonBlanks[ intParaLoop, 1 ] ] + ResourceLoader.ResolveString( 1376139890 ) ) > -1 ) {
                                                    if ( arrCountWordsPerPara[ arrPreviousNonBlanks[ intParaLoop, 1 ] ] > 12 ) {
                                                        break;
                                                    }
                                                }
                                                else {
                                                    break;
                                                }
                                            }
                                            intDocWithSee = arrPreviousNonBlanks[ intParaLoop, 1 ];
                                        }
                                    }
                                    else {
                                        // First step: for kinds 1 and 3, a preceding non-blank
                                        // paragraph more than 5 above the top ends the search.
                                        // With the top at 20, paragraph 15 is examined and 14 is
                                        // not. Kind 2 has no distance limit.
                                        intDocWithSee = arrPreviousNonBlanks[ intParaLoop, 1 ];
                                        if ( intInsertKind != 2 ) {
                                            if ( intDocWithSee < intParaLoop - 5 ) {
                                                break;
                                            }
                                        }
                                    }
                                    // The flags for intDocWithSee are computed only when its byte
                                    // conditions 5 and 2 are both 0; otherwise all stay false.
                                    // blnOKIfZero is set when byte condition 14 is 0 or 11, and
                                    // blnOK2 when the first word is in the list. blnOK1 is set
                                    // when string condition 0 contains either resolved string or
                                    // the character with code 8211, or else when the paragraph has
                                    // fewer than 9 words and byte condition 14 is 5. That
                                    // word-count fallback applies also when string condition 0 is
                                    // empty.
                                    blnOK1 = false;
                                    blnOK2 = false;
                                    blnOKIfZero = false;
                                    if ( arrByteConditions[ intDocWithSee, 5 ] == 0 && arrByteConditions[ intDocWithSee, 2 ] == 0 ) {
                                        if ( arrByteConditions[ intDocWithSee, 14 ] == 0 || arrByteConditions[ intDocWithSee, 14 ] == 11 ) {
                                            // Check for other sections started with a title
                                            blnOKIfZero = true;
                                        }
                                        strWord1 = arrStringFromRangeFirstWord[ intDocWithSee ];
                                        if ( !string.IsNullOrEmpty(strWord1) ) {
                                            if ( strListSeeInserts.IndexOf( ResourceLoader.ResolveString( 1376139890 ) + strWord1 + ResourceLoader.ResolveString( 1376139890 ) ) > -1 ) {
                                                blnOK2 = true;
                                            }
                                        }
                                        if ( !string.IsNullOrEmpty(arrStringConditions[ intDocWithSee, 0 ]) ) {
                                            if ( arrStringConditions[ intDocWithSee, 0 ].IndexOf( ResourceLoader.ResolveString( 1376139971 ) ) > -1 ) {
                                                blnOK1 = true;
                                            }
                                            else {
                                                if ( arrStringConditions[ intDocWithSee, 0 ].IndexOf( ResourceLoader.ResolveString( 1376140004 ) ) > -1 ) {
                                                    blnOK1 = true;
                                                }
                                                else {
                                                    if ( arrStringConditions[ intDocWithSee, 0 ].IndexOf( System.Convert.ToString( System.Convert.ToChar( 8211 ))) > -1 ) {
                                                        blnOK1 = true;
                                                    }
                                                    else {
                                                        // Check for figure numbers, menu identifiers, etc.                                                        
                                                        if ( arrCountWordsPerPara[ intDocWithSee ] < 9 && arrByteConditions[ intDocWithSee, 14 ] == 5 ) {
                                                            blnOK1 = true;
                                                        }
                                                        else {
                                                            blnOK1 = false;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else {
                                            if ( arrCountWordsPerPara[ intDocWithSee ] < 9 && arrByteConditions[ intDocWithSee, 14 ] == 5 ) {
                                                blnOK1 = true;
                                            }
                                            else {
                                                blnOK1 = false;
                                            }
                                        }
                                    }
                                    // blnOK1 = could be SEE type; blnOK2 = section labels of a listed insert type; blnOKIfZero = "fake style titles"
                                    if ( intInsertKind != 1 ) { // Don't check if it is a FRAME Insert type
                                        // For kinds 2 and 3, when the preceding paragraph passes
                                        // no flag, the top paragraph itself is tested instead,
                                        // unless it is type 17 or has byte condition 5 set. Byte
                                        // condition 14 of 0 or 11 sets blnOKIfZero and skips the
                                        // other tests. Those tests run only with a non-empty first
                                        // word, and blnOK1 has no word-count fallback here. If any
                                        // flag passes, intDocWithSee becomes lngPara, so the top
                                        // itself can be marked below.
                                        if ( blnOK1 == false && blnOK2 == false && blnOKIfZero == false ) {
                                            // Check if the next line would have been TypeSee if the SEE was in the right place
                                            if ( arrExpectedType[ lngPara ] != 17 ) { // Checks for footnote numbers
                                                if ( arrByteConditions[ lngPara, 5 ] == 0 ) {
                                                    if ( arrByteConditions[ lngPara, 14 ] == 0 || arrByteConditions[ lngPara, 14 ] == 11 ) {
                                                        // Check for other sections started with a title
                                                        blnOKIfZero = true;
                                                    }
                                                    else {
                                                        strWord1 = arrStringFromRangeFirstWord[ lngPara ];
                                                        if ( !string.IsNullOrEmpty(strWord1) ) {
                                                            if ( strListSeeInserts.IndexOf( ResourceLoader.ResolveString( 1376139890 ) + strWord1 + ResourceLoader.ResolveString( 1376139890 ) ) > -1 ) {
                                                                blnOK2 = true;
                                                            }
                                                            if ( !string.IsNullOrEmpty(arrStringConditions[ lngPara, 0 ]) ) {
                                                                if ( arrStringConditions[ lngPara, 0 ].IndexOf( ResourceLoader.ResolveString( 1376139971 ) ) > -1 ) {
                                                                    blnOK1 = true;
                                                                }
                                                                else {
                                                                    if ( arrStringConditions[ lngPara, 0 ].IndexOf( ResourceLoader.ResolveString( 1376140004 ) ) > -1 ) {
                                                                        blnOK1 = true;
                                                                    }
                                                                    else {
                                                                        if ( arrStringConditions[ lngPara, 0 ].IndexOf( System.Convert.ToString( System.Convert.ToChar( 8211 ))) > -1 ) {
                                                                            blnOK1 = true;
                                                                        }
                                                                        else {
                                                                            blnOK1 = false;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            else {
                                                                blnOK1 = false;
                                                            }
                                                        }
                                                    }
                                                }
                                                // Check if this line would have been type SEE if this was in the right place
                                                if ( blnOK1 == true || blnOK2 == true || blnOKIfZero == true ) {
                                                    intDocWithSee = lngPara;
                                                }
                                            }
                                        }
                                    }
                                    // From here intDocWithSee is the candidate. A numbered section
                                    // (byte condition 5 not 0) rules it out. For a kind-1 insert,
                                    // nonzero byte condition 2 or any border on the candidate also
                                    // rules it out.
                                    if ( blnOK1 == true || blnOK2 == true || blnOKIfZero == true ) {
                                        blnCheckNextCondition = true;
                                        if ( arrByteConditions[ intDocWithSee, 5 ] == 0 ) {
                                            // Not a numbered section
                                            if ( intInsertKind == 1 ) {
                                                if ( arrByteConditions[ intDocWithSee, 2 ] != 0 ) {
                                                    blnCheckNextCondition = false;
                                                }
                                                if ( arrLngInABorder[ intDocWithSee ] != 0 ) {
                                                    blnCheckNextCondition = false;
                                                }
                                            }
                                        }
                                        else {
                                            blnCheckNextCondition = false;
                                        }
                                        if ( blnCheckNextCondition == true ) {
                                            // Type-16 candidates are never marked. A bordered
                                            // candidate is considered only when its border value
                                            // equals the top paragraph's; an unbordered candidate
                                            // always is.
                                            if ( arrExpectedType[ intDocWithSee ] != 16 ) { // Not a list intro
                                                bool blnCheckListPara;
                                                if ( arrLngInABorder[ intDocWithSee ] == arrLngInABorder[ lngPara ] ) {
                                                    blnCheckListPara = true;
                                                }
                                                else {
                                                    if ( arrLngInABorder[ intDocWithSee ] != 0 ) {
                                                        blnCheckListPara = false;
                                                    }
                                                    else {
                                                        blnCheckListPara = true;
                                                    }
                                                }
                                                if ( blnCheckListPara == true ) {
                                                    strTemp3 = arrStringFromRangeFirstWord[ intDocWithSee ];
                                                    if ( !string.IsNullOrEmpty(strTemp3) ) {
                                                        // Can't check for the last word as this will not be a number in a previous list
                                                        // If so then it would have been picked up above with decimal points
                                                        strLastWordUpper = arrStringSplitLastWord[ intDocWithSee ].ToUpper();
                                                        // Needs a non-empty first word and passes the same
                                                        // last-word test as above. The type must then be
                                                        // below intTypeThreshold. Failing that, blnOK2 lets
                                                        // the candidate through, as does blnOKIfZero with
                                                        // fewer than 12 words when the paragraph just before
                                                        // starts with a listed word. With threshold 100, a
                                                        // type-105 candidate passes only by those routes;
                                                        // with 200 it passes directly.
                                                        if ( strLastWordUpper.IndexOf( ResourceLoader.ResolveString( 1376172886 ) ) == -1 ) {
                                                            blnCheckNextCondition = false;
                                                            if ( arrExpectedType[ intDocWithSee ] < intTypeThreshold ) {
                                                                blnCheckNextCondition = true;
                                                            }
                                                            else {
                                                                if ( blnOK2 == true ) {
                                                                    // Can occur with a list before it
                                                                    blnCheckNextCondition = true;
                                                                }
                                                                else {
                                                                    if ( arrCountWordsPerPara[ intDocWithSee ] < 12 && blnOKIfZero == true ) {
                                                                        strTemp = arrStringFromRangeFirstWord[ intDocWithSee - 1 ];
                                                                        if ( !string.IsNullOrEmpty(strTemp) ) {
                                                                            if ( strListSeeInserts.IndexOf( ResourceLoader.ResolveString( 1376139890 ) + strTemp + ResourceLoader.ResolveString( 1376139890 ) ) > -1 ) {
                                                                                blnCheckNextCondition = true;
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            if ( blnCheckNextCondition == true ) {
                                                                // A candidate with byte condition 1 of 3 is dropped.
                                                                // Type 28 passes only with blnOK2, or with
                                                                // blnOKIfZero when the paragraph just before it
                                                                // starts with a listed word; every other type passes
                                                                // this step.
                                                                if ( arrByteConditions[ intDocWithSee, 1 ] != 3 ) {
                                                                    blnCheckNextCondition = false;
                                                                    if ( arrExpectedType[ intDocWithSee ] != 28 ) { // not a bullet
                                                                        blnCheckNextCondition = true;
                                                                    }
                                                                    else {
                                                                        if ( blnOK2 == true ) {
                                                                            blnCheckNextCondition = true;
                                                                        }
                                                                        else {
                                                                            if ( blnOKIfZero == true ) {
                                                                                // Changed so next two lines can have a fake style
                                                                                // title and list
                                                                                strTemp = arrStringFromRangeFirstWord[ intDocWithSee - 1 ];
                                                                                if ( !string.IsNullOrEmpty(strTemp) ) {
                                                                                    if ( strListSeeInserts.IndexOf( ResourceLoader.ResolveString( 1376139890 ) + strTemp + ResourceLoader.ResolveString( 1376139890 ) ) > -1 ) {
                                                                                        blnCheckNextCondition = true;
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                    if ( blnCheckNextCondition == true ) {
                                                                        // Final gates: the type is not 25, 26 or 27, and
                                                                        // TextAdjuster does not report the first split word
                                                                        // as a starter number. PageBreaksBetweenTwoParas
                                                                        // must report no page break between the candidate
                                                                        // and the top, and arrBlnIllustrates must be false.
                                                                        if ( arrExpectedType[ intDocWithSee ] != 25 && arrExpectedType[ intDocWithSee ] != 27 && arrExpectedType[ intDocWithSee ] != 26 ) { //Table or figure para or title
                                                                            TextAdjuster fixedText = new TextAdjuster( arrStringSplitFirstWord[ intDocWithSee ]);
                                                                            if ( !fixedText.IsStringStarterNumber() ) {
                                                                                GatherMethods gather = new GatherMethods();
                                                                                if ( !gather.PageBreaksBetweenTwoParas( arrBlnPageBreakInPara, intDocWithSee, lngPara ) ) {
                                                                                    if ( arrBlnIllustrates[ intDocWithSee ] == false ) {
                                                                                        // On the first step the candidate is always marked.
                                                                                        // The walk goes one paragraph further up only when
                                                                                        // blnOK2 was false. On the second step a candidate
                                                                                        // is marked only with blnOK2.
                                                                                        if ( intLoop == 1 ) {
                                                                                            arrExpectedType[ intDocWithSee ] = 8;
                                                                                            arrConfirmedType[ intDocWithSee ] = 8;
                                                                                            arrInsertsFound[ lngInsertNumber, 1 ] = true;
                                                                                            if ( blnOK2 == false ) {
                                                                                                // Look one paragraph further up
                                                                                                blnContinue = true;
                                                                                                intParaLoop = intDocWithSee;
                                                                                            }
                                                                                            else {
                                                                                                blnContinue = false;
                                                                                            }
                                                                                        }
                                                                                        else {
                                                                                            if ( blnOK2 == true ) {
                                                                                                arrExpectedType[ intDocWithSee ] = 8;
                                                                                                arrConfirmedType[ intDocWithSee ] = 8;
                                                                                                arrInsertsFound[ lngInsertNumber, 1 ] = true;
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
                                    }
                                }
                            }
                        }
                    }
                    // ************************
                    // Check above after being below
                    // ************************
                    if ( arrTopAndBottomOfInserts[ lngInsertNumber, 2 ] == lngPara ) {
                        // Reached when the insert's recorded bottom is its opening paragraph, as
                        // for kind 2, a one-paragraph border run, or a kind-1 insert closed on its
                        // own paragraph. Scans the next one or two paragraphs below. The second is
                        // examined only when the first is type 17 or 16. For kind 1, a paragraph
                        // with integer condition 2 above 1 is skipped. Because lngPara ≤
                        // intNumberofParagraphs − 2, both indices stay in range.
                        if ( arrInsertsFound[ lngInsertNumber, 2 ] == false ) {
                            for ( intLoop = 1; intLoop <= 2; intLoop++ ) {
                                blnCheckNextCondition = true;
                                if ( intLoop == 2 ) {
                                    blnCheckNextCondition = false;
                                    if ( arrExpectedType[ lngPara + 1 ] == 17 ||
                                        arrExpectedType[ lngPara + 1 ] == 16
                                        ) {
                                        blnCheckNextCondition = true;
                                    }
                                }
                                if ( blnCheckNextCondition == true ) {
                                    if ( intInsertKind == 1 ) {
                                        if ( arrIntegerConditions[ lngPara + intLoop, 2 ] > 1 ) {
                                            blnCheckNextCondition = false;
                                        }
                                    }
                                }
                                if ( lngPara + intLoop <= arrTopAndBottomOfInserts[ lngInsertNumber, 1 ] ) {
                                    blnCheckNextCondition = false;
                                }
                                // ensures we don't include the other end of the Frame, incase of a tightly packed insert
                                if ( blnCheckNextCondition == true ) {
                                    strTemp3 = string.Empty;
                                    if ( !string.IsNullOrEmpty(arrStringFromRangeFirstWord[ lngPara + intLoop ]) ) {
                                        strTemp3 = arrStringFromRangeFirstWord[ lngPara + intLoop ].Trim();
                                    }
                                    if ( !string.IsNullOrEmpty(strTemp3) ) {
                                        // A listed first word ends this scan whether or not the
                                        // paragraph gets marked. It is set to 8 only when it does
                                        // not illustrate, is not type 25–27, has byte conditions 5
                                        // of 0 and 1 not 3, and its last word lacks the string
                                        // resolved from 1376172211. A word outside the list ends
                                        // the scan only for kind 2 on a paragraph that is not type
                                        // 17.
                                        if ( strListSeeInserts.IndexOf( ResourceLoader.ResolveString( 1376139890 ) + arrStringFromRangeFirstWord[ lngPara + intLoop ] + ResourceLoader.ResolveString( 1376139890 ) ) > -1 ) {
                                            if ( arrBlnIllustrates[ lngPara + intLoop ] == false ) {
                                                if ( arrExpectedType[ lngPara + intLoop ] != 25 && arrExpectedType[ lngPara + intLoop ] != 27 && arrExpectedType[ lngPara + intLoop ] != 26 ) {
                                                    if ( arrByteConditions[ lngPara + intLoop, 5 ] == 0 ) { // Not a numbered section
                                                        if ( arrByteConditions[ lngPara + intLoop, 1 ] != 3 ) {
                                                            // Check if SEE is in a Number Table Range
                                                            strLastWordUpper = arrStringSplitLastWord[ lngPara + intLoop ].ToUpper();
                                                            if ( arrStringSplitLastWord[ lngPara + intLoop ].IndexOf( ResourceLoader.ResolveString( 1376172211 ) ) == -1 ) {
                                                                arrExpectedType[ lngPara + intLoop ] = 8;
                                                                arrConfirmedType[ lngPara + intLoop ] = 8;
                                                                arrInsertsFound[ lngInsertNumber, 2 ] = true;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            break;
                                        }
                                        else {
                                            if ( intInsertKind == 2 ) {
                                                if ( arrExpectedType[ lngPara + intLoop ] != 17 ) {
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // Searches downward from the top across all remaining paragraphs for
                            // the first one that can take type 8. Type-17 paragraphs are skipped,
                            // as are figure-point-30 paragraphs with no words, paragraphs with no
                            // first word, type-16 paragraphs and the top itself.
                            if ( arrInsertsFound[ lngInsertNumber, 2 ] == false ) {
                                //*******************************************************
                                // Check immediately above an insert
                                //*******************************************************
                                int intBelowStart;
                                int intNumberOfBlanks;
                                int lngInsertLinesBelow;
                                intBelowStart = 0;
                                lngInsertLinesBelow = 0;
                                if ( intInsertKind == 1 ) {
                                    intBelowStart = 0;
                                }
                                else {
                                    intBelowStart = 0;
                                }
                                intNumberOfBlanks = intBelowStart;
                                intLoopStop = intNumberofParagraphs - lngPara;
                                // need all paras for that increasingly rare occasion
                                // that three frames are one atop the other
                                for ( intLoop = intBelowStart; intLoop <= intLoopStop; intLoop++ ) {
                                    // The scan also stops at a bordered paragraph below the top.
                                    // It stops, too, where byte condition 2 turns nonzero after a
                                    // zero paragraph, unless either of the two is type 12. These
                                    // stops set intNumberOfBlanks but leave lngInsertLinesBelow
                                    // unchanged.
                                    if ( lngPara + intLoop < intNumberofParagraphs ) {
                                        if ( arrLngInABorder[ lngPara + intLoop ] > 0 ) {
                                            if ( intLoop > 0 ) {
                                                intNumberOfBlanks = intLoop;
                                                break;
                                            }
                                        }
                                        else {
                                            if ( arrByteConditions[ lngPara + intLoop, 2 ] > 0 ) {
                                                if ( intLoop > 0 ) {
                                                    if ( arrByteConditions[ lngPara + intLoop - 1, 2 ] == 0 ) {
                                                        if ( arrExpectedType[ lngPara + intLoop - 1 ] != 12 ) { // 2-cell table
                                                            if ( arrExpectedType[ lngPara + intLoop ] != 12 ) { //2-cell table
                                                                intNumberOfBlanks = intLoop;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else {
                                                if ( arrExpectedType[ lngPara + intLoop ] == 17 ) { // Footnote
                                                    continue;
                                                }
                                                if ( arrFigurePoints[ lngPara + intLoop ] == 30 && arrCountWordsPerPara[ lngPara + intLoop ] == 0 ) {
                                                    continue;
                                                }
                                                if ( string.IsNullOrEmpty(arrStringFromRangeFirstWord[ lngPara + intLoop ]) ) {
                                                    continue;
                                                }
                                                if ( arrExpectedType[ lngPara + intLoop ] == 16 ) { // List intro
                                                    continue;
                                                }
                                                if ( intLoop == 0 ) {
                                                    continue;
                                                }
                                                lngInsertLinesBelow = lngPara + intLoop;
                                                intNumberOfBlanks = intLoop;
                                                break;
                                            }
                                        }
                                    }
                                    else {
                                        // Once lngPara + intLoop reaches intNumberofParagraphs,
                                        // the last paragraph becomes the candidate. With 50
                                        // paragraphs and the top at 47, offset 3 lands here, so
                                        // the loop always ends in a break by this point.
                                        lngInsertLinesBelow = intNumberofParagraphs;
                                        intNumberOfBlanks = intLoop;
                                        break;
                                    }
                                    // Counts offsets from the top. Continue skips this line, but
                                    // every break sets intNumberOfBlanks first, so after the loop
                                    // it holds the offset where the scan ended; 1 means directly
                                    // below the top.
                                    intNumberOfBlanks = intLoop;
                                }
                                blnOK1 = false;
                                blnOK2 = false;
                                blnOKIfZero = false;
                                blnCheckNextCondition = true;
                                // For kinds 1 and 3, a candidate more than 4 paragraphs below the
                                // top is ignored: with the top at 30, 34 is checked and 35 is not.
                                // Kind 2 has no limit.
                                if ( lngInsertLinesBelow > lngPara + 4 ) {
                                    if ( intInsertKind != 2 ) {
                                        blnCheckNextCondition = false;
                                    }
                                }
                                if ( blnCheckNextCondition == true ) {
                                    // Same flag rules as for the paragraph above the insert,
                                    // except that blnOK1 comes only from string condition 0, with
                                    // no word-count fallback.
                                    if ( arrByteConditions[ lngInsertLinesBelow, 5 ] == 0 && arrByteConditions[ lngInsertLinesBelow, 2 ] == 0 ) {
                                        if ( arrByteConditions[ lngInsertLinesBelow, 14 ] == 0 || arrByteConditions[ lngInsertLinesBelow, 14 ] == 11 ) {
                                            // Check for other sections started with a title
                                            blnOKIfZero = true;
                                        }
                                        strWord1 = arrStringFromRangeFirstWord[ lngInsertLinesBelow ];
                                        if ( !string.IsNullOrEmpty(strWord1) ) {
                                            if ( strListSeeInserts.IndexOf( ResourceLoader.ResolveString( 1376139890 ) + strWord1 + ResourceLoader.ResolveString( 1376139890 ) ) > -1 ) {
                                                blnOK2 = true;
                                            }
                                        }
                                        if ( !string.IsNullOrEmpty(arrStringConditions[ lngInsertLinesBelow, 0 ]) ) {
                                            if ( arrStringConditions[ lngInsertLinesBelow, 0 ].IndexOf( ResourceLoader.ResolveString( 1376139971 ) ) > -1 ) {
                                                blnOK1 = true;
                                            }
                                            else {
                                                if ( arrStringConditions[ lngInsertLinesBelow, 0 ].IndexOf( ResourceLoader.ResolveString( 1376140004 ) ) > -1 ) {
                                                    blnOK1 = true;
                                                }
                                                else {
                                                    if ( arrStringConditions[ lngInsertLinesBelow, 0 ].IndexOf( System.Convert.ToString( System.Convert.ToChar( 8211 ))) > -1 ) {
                                                        blnOK1 = true;
                                                    }
                                                    else {
                                                        blnOK1 = false;
                                                    }
                                                }
                                            }
                                        }
                                        else {
                                            blnOK1 = false;
                                        }
                                    }
                                }
                                // Acceptance needs blnOK2, or blnOKIfZero together with blnOK1.
                                // For kinds 2 and 3 it also accepts blnOKIfZero on the paragraph
                                // directly below with fewer than 11 words. blnOK2 further waives
                                // the byte-condition-13 limit, the below-109 type limit, the
                                // byte-condition-1 test and the style test further on.
                                if ( blnOK2 == true ||
                                    ( blnOKIfZero == true && blnOK1 == true ) ||
                                    ( blnOKIfZero == true && intNumberOfBlanks == 1 && arrCountWordsPerPara[ lngInsertLinesBelow ] < 11 && intInsertKind != 1 )
                                    ) {
                                    if ( arrByteConditions[ lngInsertLinesBelow, 5 ] == 0 ) { // Not a numbered section
                                        if ( arrByteConditions[ lngInsertLinesBelow, 13 ] < 2 || blnOK2 == true ) {
                                            if ( arrExpectedType[ lngInsertLinesBelow ] < 109 || blnOK2 == true ) {
                                                strTemp = arrStringSplitFirstWord[ lngInsertLinesBelow ];
                                                bool blnOK = false;
                                                TextAdjuster fixedText = new TextAdjuster( strTemp );
                                                // The first split word must not look like a number.
                                                // An empty word passes. A word TextAdjuster calls
                                                // numeric, or one starting with the string resolved
                                                // from 1376139437, blocks the candidate.
                                                if ( string.IsNullOrEmpty(strTemp) ) {
                                                    blnOK = true;
                                                }
                                                else {
                                                    bool blnNumberStart;
                                                    if ( !fixedText.IsNumeric() ) {
                                                        blnNumberStart = arrStringSplitFirstWord[ lngInsertLinesBelow ].IndexOf( ResourceLoader.ResolveString( 1376139437 ) ) == 0;
                                                    }
                                                    else {
                                                        blnNumberStart = true;
                                                    }
                                                    if ( !blnNumberStart ) {
                                                        blnOK = true;
                                                    }
                                                }
                                                if ( blnOK == true ) {
                                                    GatherMethods gather = new GatherMethods();
                                                    // The remaining gates mirror those used above the
                                                    // insert: no page break between the top and the
                                                    // candidate, a first split word that TextAdjuster
                                                    // treats as neither a starter number nor numeric, no
                                                    // illustrates flag, and a type other than 25, 26 or
                                                    // 27.
                                                    if ( !gather.PageBreaksBetweenTwoParas( arrBlnPageBreakInPara, lngPara, lngInsertLinesBelow ) ) {
                                                        if ( !fixedText.IsStringStarterNumber() ) {
                                                            if ( !fixedText.IsNumeric() ) {
                                                                if ( arrBlnIllustrates[ lngInsertLinesBelow ] == false ) {
                                                                    if ( arrExpectedType[ lngInsertLinesBelow ] != 25 && arrExpectedType[ lngInsertLinesBelow ] != 27 && arrExpectedType[ lngInsertLinesBelow ] != 26 ) { //Table or figure para or title
                                                                        // Needs at least one of four signs: byte condition
                                                                        // 10 from 1 to 31, blnOK2, byte condition 16 of 1,
                                                                        // or 1 to 5 words. A 7-word paragraph with byte
                                                                        // conditions 10 and 16 both 0 passes only with
                                                                        // blnOK2.
                                                                        if ( ( arrByteConditions[ lngInsertLinesBelow, 10 ] > 0 && arrByteConditions[ lngInsertLinesBelow, 10 ] < 32 ) ||
                                                                            blnOK2 == true ||
                                                                            arrByteConditions[ lngInsertLinesBelow, 16 ] == 1 ||
                                                                            ( arrCountWordsPerPara[ lngInsertLinesBelow ] > 0 && arrCountWordsPerPara[ lngInsertLinesBelow ] < 6 )
                                                                            ) {
                                                                            if ( arrByteConditions[ lngInsertLinesBelow, 1 ] != 3 || blnOK2 == true ) {
                                                                                arrExpectedType[ lngInsertLinesBelow ] = 8;
                                                                                arrConfirmedType[ lngInsertLinesBelow ] = 8;
                                                                                arrInsertsFound[ lngInsertNumber, 2 ] = true;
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
                    }
                }
            }
        }
    }
}
