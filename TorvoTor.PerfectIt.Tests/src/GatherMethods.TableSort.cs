/*
 * Reclassifies paragraphs in and around tables by rewriting their rule types in place, in five
 * passes over paragraph indices 1 to intNumberofParagraphs. The first pass retypes figures by
 * whether they sit in a table block. The second turns bordered paragraphs into blocks. The third
 * promotes paragraphs near table TOC entries, and the fourth checks first and last words against
 * resource word lists. The last settles inline paragraphs by their esboEqTextPresent code. Later
 * passes read the types earlier ones wrote, so reordering the passes changes results, and
 * arrExpectedType is written only in the second and last passes.
 */
namespace TorvoTor.PerfectIt.Tests
{
    public partial class GatherMethods
    {
        /// <summary>
        /// Every array is indexed by paragraph number from 1, and this method reads index 0 only
        /// inside the third pass's window. arrByteConditions takes ESByteOptions values, or the
        /// literal 2, as its second index. Only arrConfirmedType and arrExpectedType are written;
        /// the other arrays are only read.
        /// </summary>
        public void TableSort(ref int[] arrConfirmedType, ref int[] arrExpectedType, int intNumberofParagraphs,
		                           int[,] arrByteConditions, string[] arrStringSplitLastWord,
		                           string[] arrUcaseFirstWordFromSplit, bool[] arrBlnMiddlePageBreakInPara,
		                           int[,] arrPreviousNonBlanks, bool[] arrBlnNumbersInTable, int[] arrLngInABorder)
        {
            // Table figures
            for (int iCounter = 1; iCounter <= intNumberofParagraphs; iCounter++)
            {
                // In a table block three cases are handled: a plain figure becomes a table figure,
                // an empty table paragraph keeps its type, and a table/box or inline paragraph
                // becomes a Roman-start table figure only when esboNumberedItem is 3. All other
                // types pass unchanged.
                if (arrByteConditions[iCounter, 2] > 0) // IF paragraph is in a table block of some kind
                {
                    if (arrConfirmedType[iCounter] == (int)ESRuleType.esrtFigure) // IF figure PROVIDED no space between claus number and A,B,C
                    {
                        arrConfirmedType[iCounter] = (int)ESRuleType.esrtTableFigureNoSpace; // THEN change to table figure
                    }
                    else if (arrConfirmedType[iCounter] == (int)ESRuleType.esrtEmptyTableParagraph) // IF an empty table paragraph INSTEAD
                    {
                        arrConfirmedType[iCounter] = (int)ESRuleType.esrtEmptyTableParagraph; // THEN LEAVE empty table paragraph as type
                    }
                    else if (arrConfirmedType[iCounter] == (int)ESRuleType.esrtTableOrBoxParagraph ||
                             arrConfirmedType[iCounter] == (int)ESRuleType.esrtInlineParagraph) // IF empty or inline
                    {
                        if (arrByteConditions[iCounter, (int)ESByteOptions.esboNumberedItem] == 3)
                            // THEN IF full para numbering (probably roman) but text on this line
                        {
                            arrConfirmedType[iCounter] = (int)ESRuleType.esrtTableFigureRomanStart; // THEN Table figure with Roman
                        }
                    }
                }
                else
                {
                    // Outside a table only esrtFigure and esrtFigureSpace can change, and only
                    // when esboNumberedItem is 3 and esboEqTextPresent is 0 or 32. Example: a
                    // figure with numbered item 3 and code 32 becomes esrtTableUndocNumbers, while
                    // the same figure with code 5 stays esrtFigure.
                    if (arrConfirmedType[iCounter] == (int)ESRuleType.esrtFigure)
                        // IF a figure outside a table
                    {
                        if (arrByteConditions[iCounter, (int)ESByteOptions.esboNumberedItem] == 3)
                            // THEN IF it's numbered item but no text on this line
                        {
                            if (arrByteConditions[iCounter, (int)ESByteOptions.esboEqTextPresent] == 0 ||
                                arrByteConditions[iCounter, (int)ESByteOptions.esboEqTextPresent] == 32)
                            {
                                arrConfirmedType[iCounter] = (int)ESRuleType.esrtTableUndocNumbers;
                                // THEN Table undoc - empty paragraph with no text but list numbering
                            }
                        }
                    }
                    else if (arrConfirmedType[iCounter] == (int)ESRuleType.esrtFigureSpace)
                        // IF a figure with a space outside a table
                    {
                        if (arrByteConditions[iCounter, (int)ESByteOptions.esboNumberedItem] == 3)
                            // THEN IF it's numbered item but no text on this line
                        {
                            if (arrByteConditions[iCounter, (int)ESByteOptions.esboEqTextPresent] == 0 ||
                                arrByteConditions[iCounter, (int)ESByteOptions.esboEqTextPresent] == 32)
                            {
                                arrConfirmedType[iCounter] = (int)ESRuleType.esrtTableUndocNumbersSpace;
                            }
                        }
                    }
                }
            }

            for (int iCounter = 1; iCounter <= intNumberofParagraphs; iCounter++)
            {
                // A bordered paragraph whose expected type is above 110 gets esrtBlock in both
                // arrays, whatever its confirmed type was; an expected type of 110 or less leaves
                // both alone. Since this runs before the third pass, these blocks count in its
                // neighbourhood test.
                if (arrLngInABorder[iCounter] > 0)
                {
                    if (arrExpectedType[iCounter] > 110)
                    {
                        if (arrExpectedType[iCounter] > 110)
                        {
                            arrConfirmedType[iCounter] = (int)ESRuleType.esrtBlock;
                            arrExpectedType[iCounter] = (int)ESRuleType.esrtBlock;
                        }
                    }
                }
            } // For iCounter = 1 to intNumberofParagraphs

            // The range is 2 to intNumberofParagraphs - 2 because the window reads two paragraphs
            // on each side: iCounter 2 reads indices 0 to 4, and the last iCounter reads up to
            // intNumberofParagraphs, so the arrays need at least intNumberofParagraphs + 1
            // entries. With fewer than four paragraphs the loop does not run.
            for (int iCounter = 2; iCounter <= intNumberofParagraphs - 2; iCounter++)
            {
                if (arrConfirmedType[iCounter] > 110) // If it's defined AND NOT a misc para
                {
                    if (arrByteConditions[iCounter, (int)ESByteOptions.esboEqTextPresent] == 32)
                        // If '(' char there in eq but rest of para NOT a heading or TOC entry
                    {
                        bool blnPreviousShowsHeadingOrTOC;
                        blnPreviousShowsHeadingOrTOC = false;

                        // First test: at least one of the five paragraphs in the window, the
                        // current one included, must already be a table TOC entry.
                        for (int jCounter = iCounter - 2; jCounter <= iCounter + 2; jCounter++)
                        {
                            if (arrConfirmedType[jCounter] == (int)ESRuleType.esrtTableTOC)
                            {
                                blnPreviousShowsHeadingOrTOC = true;
                                break;
                            }
                        } // For each of (iCounter - 2) to (iCounter + 2)

                        if (blnPreviousShowsHeadingOrTOC)
                        {
                            blnPreviousShowsHeadingOrTOC = false;
                            // Second test: every paragraph in the window must be a block, a misc
                            // heading, a table TOC entry, or share the current type; the first
                            // that is none of these clears the flag and ends the loop. The current
                            // paragraph always matches itself. Example: [TOC, Block, X, X,
                            // HeadingMisc] around a current X passes, but one Figure in the window
                            // stops it.
                            for (int jCounter = iCounter - 2; jCounter <= iCounter + 2; jCounter++)
                            {
                                if (arrConfirmedType[jCounter] == arrConfirmedType[iCounter])
                                {
                                    blnPreviousShowsHeadingOrTOC = true;
                                }
                                else if (arrConfirmedType[jCounter] == (int)ESRuleType.esrtBlock)
                                {
                                    blnPreviousShowsHeadingOrTOC = true;
                                }
                                else if (arrConfirmedType[jCounter] == (int)ESRuleType.esrtHeadingMisc)
                                {
                                    blnPreviousShowsHeadingOrTOC = true;
                                }
                                else if (arrConfirmedType[jCounter] == (int)ESRuleType.esrtTableTOC)
                                {
                                    blnPreviousShowsHeadingOrTOC = true;
                                }
                                else
                                {
                                    blnPreviousShowsHeadingOrTOC = false;
                                    break;
                                }
                            } // For each of (iCounter - 2) to (iCounter + 2)

                            if (blnPreviousShowsHeadingOrTOC)
                            {
                                // The change is made in place while the loop runs forward, so this
                                // new TOC entry can satisfy the first test for the next two
                                // paragraphs.
                                arrConfirmedType[iCounter] = (int)ESRuleType.esrtTableTOC;
                                // THEN set to table TOC entry: Likely TOC entry in table
                            }
                        }
                    }
                }
            } // For iCounter = 2 To intNumberofParagraphs - 2

            // Find UCase in table heading
            string strUCaseCapsRangeVar;
            string strLCaseCapsRangeVar;
            string strLastWordCapsRangeVar;
            // Each list is searched for a whole entry by wrapping the candidate in
            // GlobalChanges.vbNL on both sides. The lower-case list is the upper-case list
            // followed by a further resource string, so any word found by the upper-case lookup is
            // also found by the lower-case one.
            strUCaseCapsRangeVar = ResourceLoader.ResolveString(1376172262);
            strLCaseCapsRangeVar = strUCaseCapsRangeVar + ResourceLoader.ResolveString(1376172080);
            strLastWordCapsRangeVar = ResourceLoader.ResolveString(1376172037);

            for (int iCounter = 1; iCounter <= intNumberofParagraphs; iCounter++)
            {
                // An inline paragraph at a line start (esboIsStart 4) becomes a figure. Otherwise
                // its first word, with every hyphen removed, is looked up in the upper-case list,
                // and a hit makes it a table or box paragraph. A first word made only of hyphens
                // becomes empty and skips the lookup.
                if (arrConfirmedType[iCounter] == (int)ESRuleType.esrtInlineParagraph)
                {
                    if (arrByteConditions[iCounter, (int)ESByteOptions.esboIsStart] == 4)
                        // IF on line start
                    {
                        arrConfirmedType[iCounter] = (int)ESRuleType.esrtFigure;
                    }
                    else
                    {
                        string strCaseBeingAssessed;
                        strCaseBeingAssessed = arrUcaseFirstWordFromSplit[iCounter];
                        strCaseBeingAssessed = strCaseBeingAssessed.Replace("-", string.Empty);
                        if (!string.IsNullOrEmpty(strCaseBeingAssessed))
                        {
                            if (strUCaseCapsRangeVar.IndexOf(GlobalChanges.vbNL +
                                                             strCaseBeingAssessed + GlobalChanges.vbNL) > -1)
                            {
                                arrConfirmedType[iCounter] = (int)ESRuleType.esrtTableOrBoxParagraph;
                            }
                        }
                    }
                } // If arrConfirmedType(iCounter) = esrtInlineParagraph Then
                else
                {
                    // Types above 100 face three independent checks, each setting esrtBlock: the
                    // hyphen-stripped first word is in the upper-case list, the upper-cased last
                    // word is in the last-word list, or the paragraph holds a page break. Example:
                    // a type-115 paragraph with an unlisted first word but a mid-paragraph page
                    // break still becomes a block.
                    if (arrConfirmedType[iCounter] > 100)
                    {
                        string strCaseBeingAssessed;
                        strCaseBeingAssessed = arrUcaseFirstWordFromSplit[iCounter]; // Start UCase check
                        strCaseBeingAssessed = strCaseBeingAssessed.Replace("-", string.Empty);
                        if (!string.IsNullOrEmpty(strCaseBeingAssessed))
                        {
                            if (strUCaseCapsRangeVar.IndexOf(GlobalChanges.vbNL + strCaseBeingAssessed +
                                                             GlobalChanges.vbNL) > -1)
                            {
                                arrConfirmedType[iCounter] = (int)ESRuleType.esrtBlock;
                            }
                        } // End UCase check
                        if (strLastWordCapsRangeVar.IndexOf(GlobalChanges.vbNL +
                                                         arrStringSplitLastWord[iCounter].ToUpper() +
                                                         GlobalChanges.vbNL) > -1)
                        {
                            arrConfirmedType[iCounter] = (int)ESRuleType.esrtBlock;
                        }
                        if (arrBlnMiddlePageBreakInPara[iCounter])
                        {
                            arrConfirmedType[iCounter] = (int)ESRuleType.esrtBlock;
                            // No UCase checking as already split by page break
                        }
                    }
                    else
                    {
                        // Among types of 100 or less, only esrtTableFigureSpace is examined. Its
                        // first word either goes through the lower-case list or, when not listed,
                        // through the leading-character test.
                        if (arrConfirmedType[iCounter] == (int)ESRuleType.esrtTableFigureSpace)
                        {
                            string strCaseBeingAssessed;
                            strCaseBeingAssessed = arrUcaseFirstWordFromSplit[iCounter]; // Start UCase check
                            strCaseBeingAssessed = strCaseBeingAssessed.Replace("-", string.Empty);
                            if (!string.IsNullOrEmpty(strCaseBeingAssessed))
                            {
                                if (strLCaseCapsRangeVar.IndexOf(GlobalChanges.vbNL +
                                                                 strCaseBeingAssessed + GlobalChanges.vbNL) > -1)
                                {
                                    // "AND" counts only when the unstripped first word ended in a
                                    // hyphen. Example: "AND-" strips to "AND", is found, and ends
                                    // in "-", so the paragraph becomes a block; a plain "AND"
                                    // leaves the type unchanged.
                                    if (strCaseBeingAssessed != "AND")
                                    {
                                        arrConfirmedType[iCounter] = (int)ESRuleType.esrtBlock;
                                    }
                                    else
                                    {
                                        if (arrUcaseFirstWordFromSplit[iCounter]
                                                .Substring(arrUcaseFirstWordFromSplit[iCounter].Length - 1, 1)
                                            == "-")
                                        {
                                            arrConfirmedType[iCounter] = (int)ESRuleType.esrtBlock;
                                        }
                                    }
                                }
                                else // Not in lcase caps list but have one of the following chars at start
                                {
                                    // An unlisted first word still gives a block when all three
                                    // hold: its first character equals a resource string,
                                    // arrPreviousNonBlanks[iCounter, 0] is not 8, and the last
                                    // word ends in a full stop.
                                    if (strCaseBeingAssessed.Substring(0, 1) == ResourceLoader.ResolveString(1376139437))
                                    {
                                        if (arrPreviousNonBlanks[iCounter, 0] != 8)
                                        {
                                            if (arrStringSplitLastWord[iCounter].Substring(arrStringSplitLastWord[iCounter].Length - 1, 1) == ".")
                                            {
                                                arrConfirmedType[iCounter] = (int)ESRuleType.esrtBlock;
                                                // IF last word in paragraph ends with a fullstop
                                                // Then FORCE it to table figure/heading status
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            for (int iCounter = 1; iCounter <= intNumberofParagraphs; iCounter++)
            {
                // A paragraph still inline is typed by its esboEqTextPresent code. Codes 1 to 24
                // give an undoc table heading, 25 or 32 an indented para-like heading, 27 or 28
                // the asterisk variant, 29 or 30 inset caps, and 26 or 31 a heading in a table.
                // Any other code, 0 included, leaves it inline; for example, code 12 gives
                // esrtUndocTableHeading.
                if (arrConfirmedType[iCounter] == (int)ESRuleType.esrtInlineParagraph)
                    // if not otherwise confirmed as figure heading or non-figure
                {
                    if (arrByteConditions[iCounter, (int)ESByteOptions.esboEqTextPresent] > 0 &
                        arrByteConditions[iCounter, (int)ESByteOptions.esboEqTextPresent] <=
                        24) // And para num - doesn't matter how many others
                    {
                        arrConfirmedType[iCounter] = (int)ESRuleType.esrtUndocTableHeading;
                        // THEN define as undoc table heading. More likely as have numbering.
                    }
                    else if (arrByteConditions[iCounter, (int)ESByteOptions.esboEqTextPresent] == 32 ||
                             arrByteConditions[iCounter, (int)ESByteOptions.esboEqTextPresent] == 25)
                        // Also may be an undoc heading but with space instead.
                    {
                        arrConfirmedType[iCounter] = (int)ESRuleType.esrtTableIndentedParaLikeHeading;
                    }
                    else if (arrByteConditions[iCounter, (int)ESByteOptions.esboEqTextPresent] == 27 ||
                             arrByteConditions[iCounter, (int)ESByteOptions.esboEqTextPresent] == 28)
                        // Also may be an undoc heading but with space instead.
                    {
                        arrConfirmedType[iCounter] = (int)ESRuleType.esrtTableIndentedParaLikeAsteriskHeading;
                    }
                    else if (arrByteConditions[iCounter, (int)ESByteOptions.esboEqTextPresent] == 29 ||
                             arrByteConditions[iCounter, (int)ESByteOptions.esboEqTextPresent] == 30)
                        // Also may be an undoc heading but with space instead.
                    {
                        arrConfirmedType[iCounter] = (int)ESRuleType.esrtIndentedTableHeadingInsetCaps;
                    }
                    else if (arrByteConditions[iCounter, (int)ESByteOptions.esboEqTextPresent] == 26 ||
                             arrByteConditions[iCounter, (int)ESByteOptions.esboEqTextPresent] == 31)
                        // Also may be an undoc heading but with space instead.
                    {
                        arrConfirmedType[iCounter] = (int)ESRuleType.esrtHeadingInTable;
                    }
                    // This runs for every inline paragraph, including one that no branch retyped,
                    // so its expected type becomes the inline type too.
                    arrExpectedType[iCounter] = arrConfirmedType[iCounter];
                }
                else
                {
                    // Any other paragraph flagged with numbers in a table becomes a block heading
                    // in both arrays, overriding whatever the earlier passes assigned.
                    if (arrBlnNumbersInTable[iCounter])
                    {
                        arrConfirmedType[iCounter] = (int)ESRuleType.esrtBlockHeading;
                        arrExpectedType[iCounter] = (int)ESRuleType.esrtBlockHeading;
                    }
                }
            }
        }
    }
}
