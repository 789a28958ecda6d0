/*
 * Regroups paragraph types in arrExpectedType by running a fixed series of passes over arrays
 * indexed from 1 to intNumberofParagraphs. Types above 100 are treated as format groups. Each
 * paragraph gets a numeric signature, the first paragraph of a type stores its signature as that
 * type's reference in arrLongParFormatCount, and paragraphs with a different signature are moved
 * to new type numbers above 110 + lngCountHeader. Between the two signature rounds, header
 * paragraphs are renumbered, and single paragraphs or runs of paragraphs are changed to types 7,
 * 10 or 14 based on byte conditions, word counts and first-word text. Every pass reads the types
 * left by the passes before it, so their order matters; one pass also writes arrConfirmedType.
 */
using System;
namespace TorvoTor.PerfectIt.Tests
{
    using System.Linq;

	public partial class GatherMethods	
	{

       /// <summary>
       /// Changes arrExpectedType in place, and arrConfirmedType in one pass.
       /// arrIntegerHeaderDescriptions is passed by ref but is only read here. Rows of
       /// arrByteConditions and arrIntegerHeaderDescriptions are paragraph numbers and their
       /// columns are fixed indexes. On entry, intNumberOfParagraphFormats bounds the scan of
       /// bytNumberingCheck; later it is overwritten with the first free format slot.
       /// </summary>
       public void Headers2(
            ref int[] arrConfirmedType,
            ref int[] arrExpectedType,
            int intNumberofParagraphs,
            int[,] arrIntegerConditions,
            int[,] arrByteConditions,
            string[,] arrStringConditions,
            int[] arrCountWordsPerPara,
            int[] arrHeaderPerPara,
            ref int[,] arrIntegerHeaderDescriptions,
            int lngCountHeader,
            string[] arrStringFromRangeFirstWord,
            string[] arrStringSplitFirstWord,
            int[] bytNumberingCheck,
            bool[] arrBooleanFormattedLikeParagraph,
            int[] intParagraphFontSize,
            int intNumberOfParagraphFormats)
        {
            // Size is the larger of intNumberofParagraphs + 1 and 110 + lngCountHeader + 23, so
            // slot indexes from 110 + lngCountHeader + 2 onward exist. With 50 paragraphs and
            // lngCountHeader = 3, the threshold 135 exceeds 50 and Size is 136. With 200
            // paragraphs, 135 <= 200 and Size is 201.
            int Size;
            if (110 + lngCountHeader + 22 <= intNumberofParagraphs)
            {
                Size = intNumberofParagraphs + 1;
            }
            else
            {
                Size = 110 + lngCountHeader + 22 + 1;
            }
            
            // Indexed by type number rather than by paragraph. Each entry holds the reference
            // signature for that type, or for a newly taken slot, and 0 means no reference yet.
            int[] arrLongParFormatCount = new int[Size];
            
            // Holds one signature per paragraph. Index 0 is left unused, like the other paragraph
            // arrays.
            int[] arrLongParType = new int[intNumberofParagraphs + 1];
            int intSlotsTaken = 0;
            int lngApp;
            string strParagraph;
            int lngHeaderNumber;
            int lngFormatNumber;
            bool[] boolHeaderFormat;
            int intLoc;
            int intLoc2;
            int intHighestType;
            int intFormatIndex;
            TextAdjuster objStringAdjust;
            bool bolWrappedLabel;
            string strString;

            int intRunOffset;
            int intMinFontSize;
            // First round: builds a signature for each paragraph whose type is above 100 and
            // records the first signature seen for each type as its reference.
            for (lngApp = 1; lngApp <= intNumberofParagraphs; lngApp++)
            {
                if (arrExpectedType[lngApp] > 100)
                {
                    // The signature is the decimal text of the type followed by byte conditions
                    // 16, 11, 10 and 13, with no separators. For example, type 112 with values 0,
                    // 12, 0 and 1 gives "11201201", which is 11,201,201. A concatenation above
                    // Int32.MaxValue makes Convert.ToInt32 throw OverflowException.
                    strParagraph = System.Convert.ToString(arrExpectedType[lngApp]) +
                    System.Convert.ToString(arrByteConditions[lngApp, 16]) +
                    System.Convert.ToString(arrByteConditions[lngApp, 11]) +
                    System.Convert.ToString(arrByteConditions[lngApp, 10]) +
                    System.Convert.ToString(arrByteConditions[lngApp, 13]);
                    arrLongParType[lngApp] =
                    System.Convert.ToInt32(strParagraph);
                    // Only the first paragraph of each type sets the reference, because later ones
                    // find the entry non-zero. Any signature that parses starts with the digits of
                    // a type above 100, so it is positive and can't be mistaken for the empty
                    // marker.
                    if (arrLongParFormatCount[
                        arrExpectedType[lngApp]] == 0)
                    {
                        arrLongParFormatCount[
                            arrExpectedType[lngApp]] =
                            arrLongParType[lngApp];
                    }
                }
            }

            for (lngApp = 1; lngApp <= intNumberofParagraphs; lngApp++)
            {
                if (arrExpectedType[lngApp] > 100)
                {
                    // A paragraph whose signature differs from its type's reference is moved to a
                    // separate slot. It reuses a slot that already holds the same signature, or
                    // takes the first empty one. intSlotsTaken counts the slots taken, and the loop bound
                    // always allows one more slot than intSlotsTaken.
                    if (arrLongParType[lngApp] != arrLongParFormatCount[arrExpectedType[lngApp]])
                    {
                        // Slots start at 110 + lngCountHeader + 2, for example 115 when
                        // lngCountHeader is 3. With no slots taken, only 115 is examined. If no
                        // slot in the window matches the signature or is empty, the loop ends and
                        // the paragraph keeps its type.
                        lngHeaderNumber = 110 + lngCountHeader + 2;
                        while (lngHeaderNumber <= 110 + lngCountHeader + 2 + intSlotsTaken)
                        {
                            if (arrLongParFormatCount[lngHeaderNumber] == arrLongParType[lngApp])
                            {
                                arrExpectedType[lngApp] = lngHeaderNumber;
                                arrLongParFormatCount[lngHeaderNumber] = arrLongParType[lngApp];
                                break;
                            }
                            if (arrLongParFormatCount[lngHeaderNumber] == 0)
                            {
                                arrExpectedType[lngApp] = lngHeaderNumber;
                                arrLongParFormatCount[lngHeaderNumber] = arrLongParType[lngApp];
                                intSlotsTaken += 1;
                                break;
                            }
                            lngHeaderNumber += 1;
                        }
                    }
                }
            }

            // boolHeaderFormat marks paragraphs renumbered into the header format range below.
            // lngHeaderNumber tracks the highest type given in the first header branch, and header
            // slots are placed after it later.
            boolHeaderFormat = new bool[intNumberofParagraphs + 1];
            lngHeaderNumber = 0;
            // Min throws InvalidOperationException on an empty array.
            intMinFontSize = intParagraphFontSize.Min();
            // Header pass: rows whose header description column 0 equals 1 and whose byte
            // condition 19 is 0 get header type numbers. Type 14 and other types above 100 are
            // handled by their own rules.
            for (lngApp = 1; lngApp <= intNumberofParagraphs; lngApp++)            
            {
                if (arrIntegerHeaderDescriptions[lngApp, 0] == 1)
                {
                    if (arrByteConditions[lngApp, 19] == 0)
                    {
                        // When byte condition 10 is above 24, the type is 110 plus the
                        // header-per-paragraph value, for example 111 for value 1. Otherwise the
                        // type sits beyond the first round's slots: with lngCountHeader 3, two
                        // slots taken and value 1, it is 110 + 3 + 2 + 22 + 1 = 138.
                        if (arrByteConditions[lngApp, 10] > 24)
                        {
                            arrExpectedType[lngApp] = 110 + arrHeaderPerPara[lngApp];
                        }
                        else
                        {
                            arrExpectedType[lngApp] = 110 +
                            lngCountHeader + intSlotsTaken + 22 + arrHeaderPerPara[lngApp];
                            boolHeaderFormat[lngApp] = true;
                            // lngHeaderNumber is updated only in this branch. Types set by the
                            // non-header branch further down never raise it.
                            if (arrExpectedType[lngApp] > lngHeaderNumber)
                            {
                                lngHeaderNumber = arrExpectedType[lngApp];
                            }
                        }
                    }
                }
                else
                {
                    // A type-14 paragraph becomes 110 + lngCountHeader + 1, for example 114, when
                    // all of these hold: byte condition 10 is 0 or 32, byte condition 1 is 0 or 2,
                    // header description column 20 is 1, and byte condition 11 is at least the
                    // smallest value in intParagraphFontSize. That minimum is taken over the whole
                    // array, index 0 included.
                    if (arrExpectedType[lngApp] == 14)
                    {
                        if (arrByteConditions[lngApp, 10] == 0
                            | arrByteConditions[lngApp, 10] == 32)
                        {
                            if (arrByteConditions[lngApp, 1] == 0
                                | arrByteConditions[lngApp, 1] == 2)
                            {
                                if (arrIntegerHeaderDescriptions[lngApp, 20] == 1)
                                {
                                    if (arrByteConditions[lngApp, 11] >= intMinFontSize)
                                    {
                                        arrExpectedType[lngApp] = 110 +
                                        lngCountHeader + 1;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // The old type is added on top of the header base. For example, with
                        // lngCountHeader 3, two slots taken, header value 0 and type 115, the
                        // result is 110 + 3 + 2 + 22 + 0 + 3 + 115 - 100 = 155. The paragraph is
                        // then marked as header format.
                        if (arrExpectedType[lngApp] > 100)
                        {
                            if (arrByteConditions[lngApp, 10] <= 24)
                            {
                                arrExpectedType[lngApp] =
                                110 + lngCountHeader
                                + intSlotsTaken
                                + 22
                                + arrHeaderPerPara[lngApp]
                                + lngCountHeader
                                + arrExpectedType[lngApp]
                                - 100;
                                boolHeaderFormat[lngApp] = true;
                            }
                        }
                    }
                }
            }           
         
            // Returns paragraphs to plain types. The test on column 0 uses >= 1 here, so values
            // above 1 count as well, unlike the == 1 test in the header pass.
            for (lngApp = 1;
                lngApp <= intNumberofParagraphs; lngApp += 1)
            {
                if (arrIntegerHeaderDescriptions[lngApp, 0] >= 1)
                {
                    if (arrByteConditions[lngApp, 10] == 0 |
                        arrByteConditions[lngApp, 10] == 32)
                    {
                        if (arrByteConditions[lngApp, 1] >= 1)
                        {
                            if (arrBooleanFormattedLikeParagraph[lngApp])
                            {
                                // Only types above 110 are changed here. The result is 10 when
                                // byte conditions 6 and 1 are both 2, and 14 otherwise.
                                if (arrExpectedType[lngApp] > 110)
                                {
                                    if (arrByteConditions[lngApp, 6] == 2)
                                    {
                                        if (arrByteConditions[lngApp, 1] == 2)
                                        {
                                            arrExpectedType[lngApp] = 10;
                                        }
                                        else
                                        {
                                            arrExpectedType[lngApp] = 14;
                                        }
                                    }
                                    else
                                    {
                                        arrExpectedType[lngApp] = 14;
                                    }
                                    
                                }
                            }
                        }
                    }
                }
                else
                {
                    // For rows that are not headers, only type 14 is considered. It becomes 10
                    // under the same conditions as above: byte condition 10 is 0 or 32, and byte
                    // conditions 6 and 1 are both 2.
                    if (arrExpectedType[lngApp] == 14)
                    {
                        if (arrByteConditions[lngApp, 10] == 0 |
                            arrByteConditions[lngApp, 10] == 32)
                        {
                            if (arrByteConditions[lngApp, 6] == 2)
                            {
                                if (arrByteConditions[lngApp, 1] == 2)
                                {
                                    arrExpectedType[lngApp] = 10;
                                }
                            }
                        }
                    }
                }
            }

            // Sets type 10 for paragraphs of type above 110, or of type 14, that have more than 7
            // words, byte condition 10 of 0 or 32, byte condition 14 equal to 5 and byte condition
            // 6 below 4. Types 101 to 110 fall into the else branch and are never changed there.
            for (lngApp = 1;
                lngApp <= intNumberofParagraphs; lngApp += 1)
            {
                if (arrExpectedType[lngApp] > 110)
                {
                    if (arrByteConditions[lngApp, 10] == 0 |
                        arrByteConditions[lngApp, 10] == 32)
                    {
                        if (arrByteConditions[lngApp, 14] == 5)
                        {
                            if (arrByteConditions[lngApp, 6] < 4)
                            {
                                if (arrCountWordsPerPara[lngApp] > 7)
                                {
                                    arrExpectedType[lngApp] = 10;
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (arrExpectedType[lngApp] == 14)
                    {
                        if (arrByteConditions[lngApp, 10] == 0 |
                            arrByteConditions[lngApp, 10] == 32)
                        {
                            if (arrByteConditions[lngApp, 14] == 5)
                            {
                                if (arrByteConditions[lngApp, 6] < 4)
                                {
                                    if (arrCountWordsPerPara[lngApp] > 7)
                                    {
                                        arrExpectedType[lngApp] = 10;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Run pass: when a paragraph with a type from 101 to 999 is followed by two more of
            // the same type, the run is relabelled 7. Relabelled paragraphs fail the > 100 test on
            // later iterations, so a run is handled only from its first paragraph.
            intLoc = 0;
            for (lngApp = 1;
                lngApp <= intNumberofParagraphs - 2; lngApp += 1)
            {
                if (arrExpectedType[lngApp] > 100)
                {
                    if (arrExpectedType[lngApp] < 1000)
                    {
                        if (arrExpectedType[lngApp + 1] ==
                            arrExpectedType[lngApp])
                        {
                            if (arrExpectedType[lngApp + 2] ==
                                arrExpectedType[lngApp])
                            {
                                if (arrByteConditions[lngApp, 5] > 0)
                                {
                                    if (arrByteConditions[lngApp, 13] < 2)
                                    {
                                        // intLoc keeps the run's type before any change, so the
                                        // walk still compares against it after the first paragraph
                                        // becomes 7. At most 26 paragraphs, offsets 0 to 25, are
                                        // relabelled, and the walk stops at the first other type.
                                        intLoc = arrExpectedType[lngApp];
                                        for (intLoc2 = 0; intLoc2 <= 25; intLoc2 += 1)
                                        {
                                            if (arrExpectedType[lngApp + intLoc2] == intLoc)
                                            {
                                                arrExpectedType[lngApp + intLoc2] = 7;
                                            }
                                            else
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Second pattern: the next paragraph is type 17, and the paragraphs
                            // two and four ahead share this paragraph's type; the one three ahead
                            // is not checked. The walk then covers up to 51 positions, relabels
                            // matching types to 7, steps over type-17 paragraphs unchanged, and
                            // stops at any other type.
                            if (lngApp + 4 <= arrExpectedType.GetUpperBound(0))
                            {
                                if (arrExpectedType[lngApp + 1] == 17)
                                {
                                    if (arrExpectedType[lngApp + 2] ==
                                        arrExpectedType[lngApp])
                                    {
                                        if (arrExpectedType[lngApp + 4] ==
                                            arrExpectedType[lngApp])
                                        {
                                            if (arrByteConditions[lngApp, 5] > 0)
                                            {
                                                intLoc = arrExpectedType[lngApp];
                                                for (intLoc2 = 0; intLoc2 <= 50; intLoc2 += 1)
                                                {
                                                    if (arrExpectedType[lngApp + intLoc2] == intLoc |
                                                        arrExpectedType[lngApp + intLoc2] == 17)
                                                    {
                                                        if (arrExpectedType[lngApp + intLoc2] == intLoc)
                                                        {
                                                            arrExpectedType[lngApp + intLoc2
                                                            ]
                                                            = 7;
                                                        }     
                                                        else                                       
                                                        {
                                                            if (arrExpectedType[lngApp + intLoc2] == 17)
                                                            {
                                                                continue;
                                                            }
                                                            else
                                                            {
                                                                break;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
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
         
            // Because & binds tighter than |, the test is: byte condition 5 differs from the next
            // paragraph's, or it equals the value two ahead while the next paragraph's expected
            // type is 17. Both operands of | and & are always evaluated.
            for (lngApp = 1;
                lngApp <= intNumberofParagraphs - 2; lngApp += 1)
            {
                if (arrByteConditions[lngApp, 5] != arrByteConditions[lngApp + 1, 5] |
                    arrByteConditions[lngApp, 5] == arrByteConditions[lngApp + 2, 5] &
                    arrExpectedType[lngApp + 1] == 17)
                {
                    // Goes on only when this paragraph is confirmed type 10 and the next is
                    // confirmed 10, or the next is 17 and the one after is confirmed 10.
                    if (arrConfirmedType[lngApp] == 10)
                    {
                        if (arrConfirmedType[lngApp + 1] == 10 |
                            arrConfirmedType[lngApp + 1] == 17 &
                            arrConfirmedType[lngApp + 2] == 10)
                        {
                            // Scans bytNumberingCheck in order. A walk runs at each entry equal to
                            // this paragraph's byte condition 5, and the scan stops at the first
                            // entry equal to the next paragraph's value. A next value of 0 or less
                            // also stops it. So no walk happens when the next paragraph's value
                            // appears in the list first.
                            for (intFormatIndex = 0; intFormatIndex < intNumberOfParagraphFormats; intFormatIndex++)
                            {
                                if (bytNumberingCheck[intFormatIndex] == arrByteConditions[lngApp, 5])
                                {
                                    if (arrByteConditions[lngApp + 1, 5] > 0)
                                    {
                                        for (intRunOffset = 1; intRunOffset <= 25; intRunOffset += 1)
                                        {
                                            // Paragraphs that share the next paragraph's type, or
                                            // have type 14 or 7, and share its byte condition 5
                                            // are set to 7 in both arrays. Such a paragraph with a
                                            // different byte condition 5 ends the walk.
                                            if (arrExpectedType[lngApp + intRunOffset] == arrExpectedType[lngApp + 1] |
                                                arrExpectedType[lngApp + intRunOffset] == 14 |
                                                arrExpectedType[lngApp + intRunOffset] == 7)
                                            {
                                                if (arrByteConditions[lngApp + intRunOffset, 5] == arrByteConditions[lngApp + 1, 5])
                                                {
                                                    arrExpectedType[lngApp + intRunOffset] = 7;
                                                    arrConfirmedType[lngApp + intRunOffset] = 7;
                                                }
                                                else
                                                {
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                // Any other type ends the walk unless it equals the
                                                // type stored at index 17 of arrExpectedType. When
                                                // that index does not exist, the walk goes on
                                                // without this check.
                                                if (arrExpectedType.GetUpperBound(0) >= 17)
                                                {
                                                    if (arrExpectedType[lngApp + intRunOffset] != arrExpectedType[17])
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                if (bytNumberingCheck[intFormatIndex] == arrByteConditions[lngApp + 1, 5])
                                {
                                    break;
                                }
                            }                            
                        }
                    }
                }
            }
                
            // For runs of three or more with a type from 101 to 999, each paragraph in the run
            // becomes 14 when the text resolved from 1376140629 appears in the first word before
            // its last character. The walk stops otherwise.
            for (lngApp = 1;
                lngApp <= intNumberofParagraphs - 2; lngApp += 1)
            {
                if (arrExpectedType[lngApp] > 100)
                {
                    if (arrExpectedType[lngApp] < 1000)
                    {
                        if (arrExpectedType[lngApp + 1] == arrExpectedType[lngApp])
                        {
                            if (arrExpectedType[lngApp + 2] == arrExpectedType[lngApp])
                            {
                                intLoc = arrExpectedType[lngApp];
                                for (intLoc2 = 0; intLoc2 <= 25; intLoc2 += 1)
                                {
                                    if (arrExpectedType[lngApp + intLoc2] == intLoc)
                                    {
                                        // The first-word test always reads
                                        // arrStringSplitFirstWord[lngApp], the run's first
                                        // paragraph, so one test decides the whole run. A run of
                                        // more than 26 paragraphs is cut at offset 25.
                                        if (arrStringSplitFirstWord[lngApp].IndexOf(ResourceLoader.ResolveString(1376140629)) > -1)
                                        {
                                            if (arrStringSplitFirstWord[lngApp].IndexOf(ResourceLoader.ResolveString(1376140629)) < (arrStringSplitFirstWord[lngApp].Length - 1))
                                            {
                                                arrExpectedType[lngApp + intLoc2] = 14;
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
                                    else
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            // Runs of three or more with a type from 101 to 109: members with byte condition 14
            // equal to 2 become 10 when byte condition 10 is 0 or 32, and otherwise stay
            // unchanged. A member with another byte condition 14 ends the walk.
            for (lngApp = 1;
                lngApp <= intNumberofParagraphs - 2; lngApp += 1)
            {
                if (arrExpectedType[lngApp] > 100)
                {
                    if (arrExpectedType[lngApp] < 110)
                    {
                        if (arrExpectedType[lngApp + 1] == arrExpectedType[lngApp])
                        {
                            if (arrExpectedType[lngApp + 2] == arrExpectedType[lngApp])
                            {
                                intLoc = arrExpectedType[lngApp];
                                // intLoc holds the original type, so changing the first paragraph
                                // to 10 does not end the walk over the rest of the run.
                                for (intLoc2 = 0; intLoc2 <= 25; intLoc2 += 1)
                                {
                                    if (arrExpectedType[lngApp + intLoc2] == intLoc)
                                    {
                                        if (arrByteConditions[lngApp + intLoc2, 14] == 2)
                                        {
                                            if (arrByteConditions[lngApp + intLoc2, 10] == 0 |
                                                arrByteConditions[lngApp + intLoc2, 10] == 32)
                                            {
                                                arrExpectedType[lngApp + intLoc2] = 10;
                                            }
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        if (arrExpectedType[lngApp] == 17)
                                        {
                                            continue;
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The second slot array has at least 200 entries. It grows to lngHeaderNumber + 20
            // when the highest header type is above the paragraph count, for example 190 gives
            // 210. Otherwise it grows to intNumberofParagraphs + 20 when that exceeds 200, for
            // example 250 paragraphs give 270.
            Size = 200;
            if (lngHeaderNumber > intNumberofParagraphs)
            {
                if ((((lngHeaderNumber + 20) <= 200) == false))
                {
                    Size = (lngHeaderNumber + 20);
                }
            }
            else
            {
                if ((intNumberofParagraphs > 100))
                {
                    if ((((intNumberofParagraphs + 20) <= 200) == false))
                    {
                        Size = (intNumberofParagraphs + 20);
                    }
                }
            }
            arrLongParFormatCount = new int[Size];
            
            // Second signature round: the signature now encodes the numbering style of the first
            // word as a leading number followed by the type's digits. As before, the first
            // paragraph of each type sets that type's reference.
            arrLongParType = new int[intNumberofParagraphs + 1];
            for (lngApp = 1;
                lngApp <= intNumberofParagraphs; lngApp += 1)
            {
                if (arrExpectedType[lngApp] > 100)
                {
                    if (arrByteConditions[lngApp, 20] == 1)
                    {
                        if (arrStringSplitFirstWord[lngApp].IndexOf(ResourceLoader.ResolveString(1376140004)) ==  - 1)
                        {
                            if (arrStringSplitFirstWord[lngApp].IndexOf(ResourceLoader.ResolveString(1376140629)) > -1)
                            {
                                strParagraph =
                                arrStringSplitFirstWord[lngApp];
                                strString = strParagraph;

                                // The level is the number of dot-separated parts, not counting an
                                // empty last part, plus one. "1.2" splits into two parts and
                                // "1.2." into three with an empty last one; both give 1 - 0 + 2 =
                                // 3 and 2 - 1 + 2 = 3, so both yield 3.
                                string[] arrString = strString.Split('.');
                                intLoc = 0;
                                if (String.IsNullOrEmpty(arrString[arrString.GetUpperBound(0)]))
                                {
                                    intLoc = 1;
                                }

                                arrLongParType[lngApp] =
                                arrString.GetUpperBound(0) - intLoc + 2;

                                // The level, the text resolved from 1376129623 and the type's
                                // digits are joined and parsed. Convert.ToInt32 throws
                                // FormatException unless the whole result is an integer, and
                                // OverflowException when it exceeds Int32.MaxValue.
                                arrLongParType[lngApp] =
                                System.Convert.ToInt32(arrLongParType[lngApp] +
                                ResourceLoader.ResolveString(1376129623) + System.Convert.ToString(arrExpectedType[lngApp]));

                                if (arrLongParFormatCount[arrExpectedType[lngApp]]
                                    == 0)
                                {
                                    arrLongParFormatCount[arrExpectedType[lngApp]] =
                                    arrLongParType[lngApp];
                                }
                            }
                            else
                            {
                                arrLongParType[lngApp] =
                                1;
                                arrLongParType[lngApp] =
                                    System.Convert.ToInt32(arrLongParType[lngApp] + ResourceLoader.ResolveString(1376129623) +
                                System.Convert.ToString(
                                arrExpectedType[lngApp]));

                                if (arrLongParFormatCount[arrExpectedType[lngApp]]
                                    == 0)
                                {
                                    arrLongParFormatCount[arrExpectedType[lngApp]] =
                                    arrLongParType[lngApp];
                                }
                            }
                        }
                        else
                        {
                            arrLongParType[lngApp] =
                            1;
                            arrLongParType[lngApp] =
                                System.Convert.ToInt32(arrLongParType[lngApp] + ResourceLoader.ResolveString(1376129623) +
                            System.Convert.ToString(
                            arrExpectedType[lngApp]));
                            if (arrLongParFormatCount[arrExpectedType[lngApp]] ==
                                0)
                            {
                                arrLongParFormatCount[arrExpectedType[lngApp]] =
                                arrLongParType[lngApp];
                            }
                        }
                    }
                    else
                    {
                        // This branch applies when byte condition 20 is not 1. A paragraph with a
                        // null or empty range first word is skipped, so its signature stays 0 and
                        // no reference is set from it.
                        if (!String.IsNullOrEmpty(
                            arrStringFromRangeFirstWord[lngApp]))
                        {
                            objStringAdjust =
                            new TextAdjuster(
                               arrStringFromRangeFirstWord[lngApp]);
                            if ((arrStringFromRangeFirstWord[lngApp].Length
                                == 1 | objStringAdjust.LettersAllRoman(
                                false)))
                            {
                                if ((arrStringSplitFirstWord[lngApp].IndexOf(ResourceLoader.ResolveString(1376140629)) >  - 1))
                                {
                                    strParagraph =
                                    arrStringSplitFirstWord[lngApp];
                                    strString = strParagraph;

                                    string[] arrString = strString.Split('.');
                                    intLoc = 0;
                                    if (String.IsNullOrEmpty(arrString[arrString.GetUpperBound(0)]))
                                    {
                                        intLoc = 1;
                                    }

                                    arrLongParType[lngApp] =
                                    arrString.GetUpperBound(0) - intLoc + 2;
                                    // The level is joined directly to the type, with nothing in
                                    // between. For example, level 3 and type 120 give "3120",
                                    // which is 3120.
                                    arrLongParType[lngApp] =
                                    System.Convert.ToInt32(arrLongParType[lngApp] +
                                    System.Convert.ToString(
                                    arrExpectedType[lngApp]));
                                    if (arrLongParFormatCount[arrExpectedType[lngApp]]
                                        == 0)
                                    {
                                        arrLongParFormatCount[arrExpectedType[lngApp]]
                                        =
                                        arrLongParType[lngApp];
                                    }
                                }
                                else
                                {
                                    // A first word containing either resolved text gets leading
                                    // 10, for example "10120" for type 120.
                                    if (arrStringSplitFirstWord[lngApp].IndexOf(ResourceLoader.ResolveString(1376139445))
                                        > -1 |
                                        arrStringSplitFirstWord[lngApp].IndexOf(ResourceLoader.ResolveString(1376140004)) >  - 1)
                                    {
                                        arrLongParType[lngApp] =
                                        10;

                                            arrLongParType[lngApp] =
                                                System.Convert.ToInt32(arrLongParType[lngApp] +
                                            System.Convert.ToString(
                                            arrExpectedType[lngApp]));

                                        if (arrLongParFormatCount[arrExpectedType[lngApp]]
                                            == 0)
                                        {
                                            arrLongParFormatCount[arrExpectedType[lngApp]]
                                            =
                                            arrLongParType[lngApp];
                                        }
                                    }
                                    else
                                    {
                                        // Substring(0, 1) throws ArgumentOutOfRangeException on an
                                        // empty first word. A single uppercase character gets
                                        // leading 1; anything else gets leading 0.
                                        objStringAdjust =
                                        new TextAdjuster(arrStringSplitFirstWord[lngApp].Substring(0, 1));
                                        if ((arrStringSplitFirstWord[lngApp].
                                            Length == 1 & objStringAdjust.IsCharacterUppercase(0)))
                                        {
                                            arrLongParType[lngApp] =
                                            1;

                                            arrLongParType[lngApp] =
                                                System.Convert.ToInt32(arrLongParType[lngApp] +
                                            System.Convert.ToString(
                                            arrExpectedType[lngApp]));
                                            if (arrLongParFormatCount[
                                                arrExpectedType[lngApp]] == 0)
                                            {
                                                arrLongParFormatCount[
                                                    arrExpectedType[lngApp]] =
                                                    arrLongParType[lngApp];
                                            }
                                        }
                                        else
                                        {
                                            arrLongParType[lngApp] =
                                            0;

                                            // A leading 0 vanishes in parsing: "0" + "120" parses
                                            // to 120, so the signature equals the type number.
                                            arrLongParType[lngApp] =
                                                System.Convert.ToInt32(arrLongParType[lngApp] +
                                            System.Convert.ToString(
                                            arrExpectedType[lngApp]));

                                            if (arrLongParFormatCount[
                                                arrExpectedType[lngApp]] == 0)
                                            {
                                                arrLongParFormatCount[
                                                    arrExpectedType[lngApp]] =
                                                    arrLongParType[lngApp];
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // The first word counts as a wrapped label when it is shorter than
                                // 7 characters, starts with the text resolved from 1376139437 and
                                // ends with the one from 1376139445. After every occurrence of
                                // both texts is removed, the rest must be numeric or one character
                                // long. An empty first word makes Substring(0, 1) throw.
                                bolWrappedLabel = false;
                                if ((arrStringSplitFirstWord[lngApp].Length < 7))
                                {
                                    if ((arrStringSplitFirstWord[lngApp].Substring(0, 1) == ResourceLoader.ResolveString(1376139437)))
                                    {
                                        if ((arrStringSplitFirstWord[lngApp].Substring((arrStringSplitFirstWord[lngApp].Length - 1), 1) == ResourceLoader.ResolveString(1376139445)))
                                        {
                                            strString =
                                            arrStringSplitFirstWord[lngApp].Replace(ResourceLoader.ResolveString(1376139437), String.Empty);
                                            strString =
                                            strString.Replace(ResourceLoader.ResolveString(1376139445), String.Empty);
                                            objStringAdjust =
                                            new TextAdjuster(
                                              strString);
                                            if (objStringAdjust.IsNumeric())
                                            {
                                                bolWrappedLabel = true;
                                            }
                                            else
                                            {
                                                if (strString.Length == 1)
                                                {
                                                    bolWrappedLabel = true;
                                                }
                                            }
                                        }
                                    }
                                }

                                if (!bolWrappedLabel)
                                {
                                    arrLongParType[lngApp] =
                                    0;

                                    arrLongParType[lngApp] =
                                        System.Convert.ToInt32(arrLongParType[lngApp] +
                                    System.Convert.ToString(
                                    arrExpectedType[lngApp]));

                                    if (arrLongParFormatCount[arrExpectedType[lngApp]]
                                        == 0)
                                    {
                                        arrLongParFormatCount[
                                            arrExpectedType[lngApp]] =
                                            arrLongParType[lngApp];
                                    }
                                }
                                else
                                {
                                    // Wrapped labels get leading 20, for example "20120" for type
                                    // 120. Other words get leading 0, which parses to the type
                                    // itself.
                                    arrLongParType[lngApp] =
                                    20;
                                    arrLongParType[lngApp] =
                                        System.Convert.ToInt32(arrLongParType[lngApp] +
                                    System.Convert.ToString(
                                    arrExpectedType[lngApp]));

                                    if (arrLongParFormatCount[arrExpectedType[lngApp]]
                                        == 0)
                                    {
                                        arrLongParFormatCount[
                                            arrExpectedType[lngApp]] =
                                            arrLongParType[lngApp];
                                    }
                                }
                            }
                        }
                    }
                }
            }

            intLoc = 0;
            // New format slots start just past the slots used by the first pass, at 110 +
            // lngCountHeader + intSlotsTaken + 2. intLoc counts the new slots for both headers and other
            // paragraphs, and the cap of 20 stops further slots from being taken.
            intNumberOfParagraphFormats = 110 + lngCountHeader + intSlotsTaken + 2;
            // Header slots start one past the highest header type found in the header pass. When
            // no paragraph reached that branch, lngHeaderNumber becomes 1 and the header search
            // below is skipped.
            lngHeaderNumber = lngHeaderNumber + 1;
            for (lngApp = 1;
                lngApp <= intNumberofParagraphs; lngApp += 1)
            {
                if (arrExpectedType[lngApp] > 100)
                {
                    if (arrLongParType[lngApp] != arrLongParFormatCount[
                        arrExpectedType[lngApp]])
                    {
                        // Paragraphs not in header format search for a slot from
                        // intNumberOfParagraphFormats upward. With lngCountHeader 3 and two
                        // first-round slots, the search starts at 117 and spans intLoc + 1
                        // candidates. A matching slot is reused, an empty one is taken.
                        if (!boolHeaderFormat[lngApp])
                        {
                            lngFormatNumber = intNumberOfParagraphFormats;
                            while ((lngFormatNumber <= intNumberOfParagraphFormats + intLoc))
                            {
                                // A slot index above the last index of the slot array is skipped
                                // without being filled.
                                if (lngFormatNumber <= arrLongParFormatCount.GetUpperBound(0))
                                {
                                    if (arrLongParFormatCount[lngFormatNumber] ==
                                        arrLongParType[lngApp])
                                    { 
                                        arrExpectedType[lngApp] = lngFormatNumber;
                                        arrLongParFormatCount[lngFormatNumber] = arrLongParType[lngApp];
                                        break;
                                    }
                                    else
                                    {
                                        if (arrLongParFormatCount[lngFormatNumber] ==
                                            0)
                                        {
                                            if (intLoc < 20)
                                            {                                            
                                                arrLongParFormatCount[lngFormatNumber] = arrLongParType[lngApp];
                                                arrExpectedType[lngApp] = lngFormatNumber;
                                                intLoc += 1;
                                            }                                        
                                            break;
                                        }
                                    }
                                }
                                lngFormatNumber += 1;
                            }
                        }
                        else
                        {
                            // Header-format paragraphs search from lngHeaderNumber over intLoc + 1
                            // candidates. intLoc is shared with the search above, so slots taken
                            // by either kind widen both windows.
                            if (lngHeaderNumber > 1)
                            {
                                lngFormatNumber = lngHeaderNumber;
                                while (lngFormatNumber <= lngHeaderNumber + intLoc)
                                {
                                    if (arrLongParFormatCount[lngFormatNumber] ==
                                        arrLongParType[lngApp])
                                    { 
                                        arrExpectedType[lngApp] = lngFormatNumber;
                                        arrLongParFormatCount[lngFormatNumber] = arrLongParType[lngApp];
                                        break;
                                    }
                                    else
                                    {
                                        if (arrLongParFormatCount[lngFormatNumber] ==
                                            0)
                                        {
                                            if (intLoc < 20)
                                            {
                                                arrLongParFormatCount[lngFormatNumber] = arrLongParType[lngApp];
                                                arrExpectedType[lngApp] = lngFormatNumber;
                                                intLoc += 1;
                                            }
                                            break;
                                        }
                                    }
                                    lngFormatNumber += 1;
                                }
                            }
                        }
                    }
                }
            }
            
            // Every header-format paragraph moves up by intLoc, the number of slots taken in the
            // last pass. For example, type 138 becomes 141 after three slots, including paragraphs
            // just placed in header slots.
            for (lngApp = 1;
                lngApp <= intNumberofParagraphs; lngApp += 1)
            {
                if (boolHeaderFormat[lngApp])
                {
                    arrExpectedType[lngApp] = arrExpectedType[lngApp] + intLoc;
                }
            }

            // Finds the highest type from 100 to 999. The scan starts at index 0 and stops before
            // the last index of arrExpectedType, and the result is 0 when no type is in range.
            intHighestType = 0;
            for (intLoc2 = 0;
                intLoc2 < arrExpectedType.GetUpperBound(0);
                intLoc2 += 1)
            {
                if (arrExpectedType[intLoc2] > 99)
                {
                    if (arrExpectedType[intLoc2] < 1000)
                    {
                        if (arrExpectedType[intLoc2] > intHighestType)
                        {
                            intHighestType = arrExpectedType[intLoc2];
                        }
                    }
                }
            }

            // Type-14 paragraphs with byte condition 1 equal to 0 and byte condition 6 equal to
            // 10, 6 or 7 get a type one above the highest. For example, a highest type of 141
            // gives 142, and a result of 0 gives 1.
            for (lngApp = 1;
                lngApp <= intNumberofParagraphs; lngApp += 1)
            {
                if (arrExpectedType[lngApp] == 14)
                {
                    if (arrByteConditions[lngApp, 1] == 0)
                    {
                        if (arrByteConditions[lngApp, 6] == 10 | arrByteConditions[lngApp, 6] == 6 |  arrByteConditions[lngApp, 6] == 7)
                        {
                            // This test always reads the last paragraph's byte condition 14, not
                            // the current paragraph's, so it turns the whole pass on or off.
                            if (arrByteConditions[intNumberofParagraphs, 14] == 0 | arrByteConditions[intNumberofParagraphs, 14] == 5 | arrByteConditions[intNumberofParagraphs, 14] == 11)
                            {
                                arrExpectedType[lngApp] = intHighestType + 1;
                            }
                        }
                    }
                }
            }

        }
        //End of function Headers2
		}
}
