/*
 * Marks paragraphs near each insert as type 8 (its caption or content) by running three passes
 * over shared per-paragraph arrays indexed from 1, then a fourth that relabels some paragraphs as
 * type 10. The first pass looks for a caption paragraph in a five-paragraph window around each
 * insert's top that has not been found yet. The second pass only looks at type 1 inserts already
 * found in column 1, tests their first two paragraphs for content, and may turn a label paragraph
 * above them into type 14. Expected types are then copied into any unset confirmed types, and the
 * last pass marks paragraphs that open with a quotation mark as type 10.
 */
using System;
using System.Data.SqlClient;

namespace TorvoTor.PerfectIt.Tests
{
  /*
   * Methods to check the current paragraph within the context of the previous and following paragraphs.
   * 
   */
  public partial class GatherMethods
  {

    //are inserts allowed between the paras selected?

    #region "  Inserts "

    public void Inserts2(ref int[] arrConfirmedType, ref int[] arrExpectedType, int intNumberofParagraphs, 
                         int[,] arrIntegerConditions, int[,] arrByteConditions, string[,] arrStringConditions, ref Boolean[,] arrInsertsFound, int lngTotalInserts, int[,] arrTopAndBottomOfInserts,
                         int[] arrBoxTableOrFigureNumber, int[] arrLngInABorder, int[] arrCountWordsPerPara, int[,] arrPreviousNonBlanks, int[] arrBlnPageBreakInPara,
                         string[] arrStringSplitFirstWord, Boolean[] arrBlnIllustrates, string[] arrStringFromRangeFirstWord, string[] arrStringSplitLastWord, int[] arrLngHighestColumnPerTable,
                         int[] arrLngHighestRowPerTable, int[] arrIntSignsOfReference, bool blnCheckNextCondition)
    {
      
      // Find illustrated tables/figures where the title has been identified.  If the expected type
      // indicates possible applicabilty then mark this as a caption.

      TextAdjuster clsTextAdjuster;
      GatherMethods clsGather;

      // Set only on the caption path in the first pass, and always written just before it is read,
      // so a value left from an earlier candidate is never used.
      bool blnBorderFits = false;
      string strCaptionLabelLocal = "Table";
      // This always evaluates to "TABLETABLETABLE", so a lookup of "TABLE" + word + "TABLE"
      // succeeds for the word "TABLE" but fails for a word such as "Figure".
      string strCaptionLabel = "TABLE" + strCaptionLabelLocal.ToUpper() + "TABLE";

      int lngBoxTableCounter = 1;
      // Kept so that each candidate paragraph starts from the value the caller passed in.
      bool blnCheckNextConditionStart = blnCheckNextCondition;

      // Inserts are numbered from 1 to lngTotalInserts, and their kind, top and found flags sit in
      // arrays of that range.
      while (lngBoxTableCounter <= lngTotalInserts) {
        // Column 1 records a match from this method and column 2 a match found elsewhere; an
        // insert with either flag set is skipped.
        if (!arrInsertsFound[lngBoxTableCounter, 1] && !arrInsertsFound[lngBoxTableCounter, 2]) {
          int lngInsertKind = arrBoxTableOrFigureNumber[lngBoxTableCounter];
          int lngTopOfTable = arrTopAndBottomOfInserts[lngBoxTableCounter, 1];

          // The window runs from two paragraphs above the insert top to two below it, but starts
          // no lower than paragraph 1. An insert near the last paragraph reads past
          // intNumberofParagraphs, so the arrays need that margin.
          int lngTablePara = Math.Max(lngTopOfTable - 2, 1);

          while (lngTablePara <= lngTopOfTable + 2) {

            // Only paragraphs whose expected type is above 100 may become a caption.
            if (arrExpectedType[lngTablePara] > 100) {

              bool blnContinue = false;

              // Two above the top counts only when the paragraph between it and the top is type
              // 17.
              if (lngTablePara == lngTopOfTable - 2)
                if (arrExpectedType[lngTopOfTable - 1] == 17)
                  blnContinue = true;

              if (lngTablePara == lngTopOfTable - 1)
                blnContinue = true;

              if (lngTablePara == lngTopOfTable)
                blnContinue = true;

              // For kinds 1 and 3, the paragraph just below the top counts only when the top
              // itself is type 17; other kinds accept it without that check.
              if (lngTablePara == lngTopOfTable + 1) {
                if ((lngInsertKind == 3) | (lngInsertKind == 1)) {
                  if (arrExpectedType[lngTopOfTable] == 17)
                    blnContinue = true;
                } else {
                  blnContinue = true;
                }
              }

              // Two below the top needs type 17 just below the top, and for kinds 1 and 3 the top
              // must also be type 17.
              if (lngTablePara == lngTopOfTable + 2)
                if (arrExpectedType[lngTopOfTable + 1] == 17) {
                  blnContinue = true;

                  if ((lngInsertKind == 3) | (lngInsertKind == 1)) {
                    if (arrExpectedType[lngTopOfTable] == 17)
                      blnContinue = true;
                    else
                      blnContinue = false;
                  }
                }

              if (blnContinue) {
                blnCheckNextCondition = blnCheckNextConditionStart;

                //no tables before figures
                if (arrByteConditions[lngTablePara, 5] == 0) {

                  // A type 1 insert also rejects a candidate that has byte condition 2 set or lies
                  // inside a border.
                  if (lngInsertKind == 1) {
                    if (arrByteConditions[lngTablePara, 2] != 0)
                      blnCheckNextCondition = false;
                    if (arrLngInABorder[lngTablePara] != 0)
                      blnCheckNextCondition = false;
                  }
                } else {
                  blnCheckNextCondition = false;
                }

                // blnCheckNextCondition is a by-value parameter that is reset to its passed value
                // for each candidate, so clearing it skips only the current candidate.
                if (blnCheckNextCondition) {
                  // Type 16 paragraphs are excluded, and the border test accepts a candidate
                  // outside any border or in the same border as the top, e.g. border 3 against top
                  // border 3 fits while border 4 against 3 does not.
                  if (arrExpectedType[lngTablePara] != 16) {
                    if (arrLngInABorder[lngTablePara] != arrLngInABorder[lngTopOfTable]) {
                      if (arrLngInABorder[lngTablePara] == 0) {
                        blnBorderFits = true;
                      } else {
                        blnBorderFits = false;
                      }
                    } else {
                      blnBorderFits = true;
                    }

                    if (blnBorderFits) {

                      // Each later test reads the candidate's first or last word, so a paragraph
                      // with no first word is never marked.
                      if (!string.IsNullOrEmpty(arrStringFromRangeFirstWord[lngTablePara])) {

                        //ignore figure sources
                        string strLastWordTemp = arrStringSplitLastWord[lngTablePara].ToUpper();
                        // The match is on the upper-cased last word, so a last word such as
                        // "images." is rejected along with "IMAGES".
                        if (strLastWordTemp.IndexOf("IMAGES") == -1) {

                          // ignore images
                          if (arrByteConditions[lngTablePara, 1] != 3) {

                            //ignore contents
                            if (arrExpectedType[lngTablePara] != 25 & arrExpectedType[lngTablePara] != 27 & arrExpectedType[lngTablePara] != 26) {

                              //ignore page breaks
                              clsGather = new GatherMethods();

                              // A page break between the candidate and the top ends the test,
                              // since a caption must sit on the same page as its insert.
                              if (!clsGather.PageBreaksBetweenTwoParas(arrBlnPageBreakInPara, lngTablePara, lngTopOfTable)) {

                                clsTextAdjuster = new TextAdjuster(arrStringSplitFirstWord[lngTablePara]);

                                // A first word that IsStringStarterNumber accepts stops the
                                // marking.
                                if (!clsTextAdjuster.IsStringStarterNumber()) {
                                  if (!arrBlnIllustrates[lngTablePara]) {
                                    arrExpectedType[lngTablePara] = 8;
                                    arrConfirmedType[lngTablePara] = 8;
                                    arrInsertsFound[lngBoxTableCounter, 1] = true;

                                    //look for overall heading
                                    if (strCaptionLabel.IndexOf("TABLE" + arrStringFromRangeFirstWord[arrPreviousNonBlanks[lngTablePara, 1]] + "TABLE") > -1) {
                                      // The loop variable is moved to the previous non-blank
                                      // paragraph, but this is harmless because the break below
                                      // always leaves the window right after.
                                      lngTablePara = arrPreviousNonBlanks[lngTablePara, 1];

                                      if (!clsGather.PageBreaksBetweenTwoParas(arrBlnPageBreakInPara, lngTablePara, lngTopOfTable)) {

                                        // A label paragraph is only considered when it has fewer
                                        // than 18 words.
                                        if (arrCountWordsPerPara[lngTablePara] < 18) {

                                          blnCheckNextCondition = false;
                                          // Byte condition 10 set to a value other than 0 or 32
                                          // passes; otherwise byte condition 14 must be 0 or 11.
                                          if (arrByteConditions[lngTablePara, 10] != 0 & arrByteConditions[lngTablePara, 10] != 32) {
                                            blnCheckNextCondition = true;
                                          } else {
                                            if ((arrByteConditions[lngTablePara, 14] == 0) | (arrByteConditions[lngTablePara, 14] == 11)) {
                                              blnCheckNextCondition = true;
                                            }
                                          }

                                          if (blnCheckNextCondition) {
                                            // The label paragraph gets the same final tests as the
                                            // first candidate: an expected type above 100, no byte
                                            // condition 5 and no starter number.
                                            if (arrExpectedType[lngTablePara] > 100) {
                                              if (arrByteConditions[lngTablePara, 5] == 0) {
                                                clsTextAdjuster = new TextAdjuster(arrStringSplitFirstWord[lngTablePara]);
                                                if (!clsTextAdjuster.IsStringStarterNumber()) {
                                                  arrExpectedType[lngTablePara] = 8;
                                                  arrConfirmedType[lngTablePara] = 8;
                                                  arrInsertsFound[lngBoxTableCounter, 1] = true;
                                                }
                                              }
                                            }
                                          }
                                        }
                                      }
                                    }
                                    // One caption per insert is enough, so the window scan stops
                                    // as soon as a candidate has been marked.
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
            lngTablePara += 1;
          }
        }
        lngBoxTableCounter += 1;
      }


      // Find the illustrated concepts and change print screens to table
      // reason being that print screens without titles can get mismarked in a certain context

      lngBoxTableCounter = 1;
      // The second pass goes back over the inserts and uses the column 1 flags set by the first
      // pass.
      while (lngBoxTableCounter <= lngTotalInserts) {

        // blnVanish marks a type 1 insert that already has a caption and whose top is preceded by
        // a label word. It is only read inside the content branch, which still runs for such an
        // insert, so the type 14 step below can be reached.
        Boolean blnStop = false;
        Boolean blnVanish = false;

        int intBoxTableorFigure = 0;
        int intRangeStart = 0;

        // Taken together, the stop and vanish flags let the content check run for every insert
        // found in column 1 and for no other.
        if (!arrInsertsFound[lngBoxTableCounter, 1]) {
          blnStop = true;
        } else {
          intBoxTableorFigure = arrBoxTableOrFigureNumber[lngBoxTableCounter];
          if (intBoxTableorFigure == 1) {
            intRangeStart = arrTopAndBottomOfInserts[lngBoxTableCounter, 1];

            int lngPreviousNonBlank = arrPreviousNonBlanks[intRangeStart, 1];
            if (strCaptionLabel.IndexOf("TABLE" + arrStringFromRangeFirstWord[lngPreviousNonBlank] + "TABLE") > -1) {
              blnVanish = true;
              blnStop = true;
            }
          }
        }

        if (!blnStop || blnVanish) {

          // An insert that is also flagged in column 2 keeps its content as it is.
          if (arrInsertsFound[lngBoxTableCounter, 2]) {
            //this is a table and has been identified as a table no need to check content
          } else {

            intBoxTableorFigure = arrBoxTableOrFigureNumber[lngBoxTableCounter];
            if (intBoxTableorFigure == 1) {
              intRangeStart = arrTopAndBottomOfInserts[lngBoxTableCounter, 1];

              int lngPara1 = intRangeStart;

              // Only the top paragraph and the one below it are tested as content.
              while (lngPara1 <= intRangeStart + 1) {
                Boolean blnFigureContent = false;

                if (arrExpectedType[lngPara1] == 9) {
                  blnFigureContent = true;
                } else {
                  if (arrExpectedType[lngPara1] == 12) {
                    // A type 12 paragraph qualifies when byte condition 10 is below 18 but not 0,
                    // or above 26 but not 32; for example 5 and 30 qualify, while 20 and 32 do
                    // not.
                    if ((arrByteConditions[lngPara1, 10] < 18 & arrByteConditions[lngPara1, 10] != 0) | (arrByteConditions[lngPara1, 10] > 26 & arrByteConditions[lngPara1, 10] != 32)) {
                      blnFigureContent = true;
                    }
                  }
                }

                if (blnFigureContent) {
                  blnFigureContent = true;

                  // The second paragraph is kept only when the paragraph above the top or the top
                  // itself is type 17.
                  if (lngPara1 == intRangeStart + 1)
                    if (arrExpectedType[intRangeStart - 1] != 17) {
                      if (arrExpectedType[lngPara1 - 1] != 17) {
                        blnFigureContent = false;
                      }
                    }

                  if (blnFigureContent) {
                    blnFigureContent = false;
                    // Integer condition 9 selects a table, and a one-cell table or a single column
                    // of at most two rows counts as content at once.
                    if (arrLngHighestRowPerTable[arrIntegerConditions[lngPara1, 9]] == 1)
                      if (arrLngHighestColumnPerTable[arrIntegerConditions[lngPara1, 9]] == 1) {
                        blnFigureContent = true;
                      }
                    if (!blnFigureContent) {
                      if (arrLngHighestColumnPerTable[arrIntegerConditions[lngPara1, 9]] == 1)
                        if (arrLngHighestRowPerTable[arrIntegerConditions[lngPara1, 9]] <= 2) {
                          blnFigureContent = true;
                        }
                    }
                    if (!blnFigureContent) {
                      // Otherwise, for a paragraph whose integer conditions 1 and 2 are both 1 in
                      // a table with more than one column, up to three following paragraphs are
                      // read.
                      if (arrIntegerConditions[lngPara1, 1] == 1)
                        if (arrIntegerConditions[lngPara1, 2] == 1)
                          if (arrLngHighestColumnPerTable[arrIntegerConditions[lngPara1, 9]] > 1)
                            for (int i = 1; i <= 3; i++) {
                              // A type 16 paragraph ahead confirms the content, and another
                              // paragraph with conditions 1 and 2 both 1 is passed over.
                              if (arrExpectedType[lngPara1 + i] == 16) {
                                blnFigureContent = true;
                                break;
                              } else {
                                if (arrIntegerConditions[lngPara1 + i, 1] == 1)
                                  if (arrIntegerConditions[lngPara1 + i, 2] == 1) {
                                    continue;
                                  } else {
                                    break;
                                  }

                                // Condition 1 equal to 2 with condition 2 equal to 1 confirms;
                                // condition 1 equal to 2 with another condition 2 goes on to the
                                // next paragraph; any other condition 1 ends the look-ahead. For
                                // example, paragraphs with (1,1) then (2,1) confirm on the second
                                // one.
                                if (arrIntegerConditions[lngPara1 + i, 1] == 2) {
                                  if (arrIntegerConditions[lngPara1 + i, 2] == 1) {
                                    blnFigureContent = true;
                                    break;
                                  }
                                } else {
                                  break;
                                }
                              }
                            }
                    }

                    // Confirmed content still has to pass the first word, image, contents-type,
                    // starter-number and illustrates tests used in the first pass.
                    if (blnFigureContent) {
                      if (!string.IsNullOrEmpty(arrStringFromRangeFirstWord[lngPara1])) {
                        if (arrByteConditions[lngPara1, 1] != 3) {
                          if (arrExpectedType[lngPara1] != 25 & arrExpectedType[lngPara1] != 27 & arrExpectedType[lngPara1] != 26) {
                            clsTextAdjuster = new TextAdjuster(arrStringSplitFirstWord[lngPara1]);

                            if (!clsTextAdjuster.IsStringStarterNumber()) {
                              if (!arrBlnIllustrates[lngPara1]) {
                                arrExpectedType[lngPara1] = 8; //table content
                                arrConfirmedType[lngPara1] = 8;
                                arrInsertsFound[lngBoxTableCounter, 1] = true;

                                // For an insert whose top follows a "TABLE" label, that label
                                // paragraph becomes type 14, and the last pass may relabel it.
                                if (blnVanish) { //table overall vanish
                                  intRangeStart = arrTopAndBottomOfInserts[lngBoxTableCounter, 1];
                                  lngPara1 = arrPreviousNonBlanks[intRangeStart, 1];
                                  arrExpectedType[lngPara1] = 14;
                                  arrConfirmedType[lngPara1] = 14;
                                }
                                // Reassigning lngPara1 above is harmless because the loop always
                                // ends here.
                                break;
                              }
                            }
                          }
                        }
                      }
                    }
                  }
                }
                lngPara1 += 1;
              }
            }
          }

        }

        lngBoxTableCounter += 1;
      }
      

      // inherit if required
      int i2 = 1;
      // Confirmed types left at 0 take any positive expected type, so later passes see a value for
      // each paragraph that has one.
      while (i2 <= intNumberofParagraphs) {
        if (arrConfirmedType[i2] == 0) {
          if (arrExpectedType[i2] > 0) {
            arrConfirmedType[i2] = arrExpectedType[i2];
          }
        }
        i2 += 1;
      }

      int intPara2 = 1;
      while (intPara2 <= intNumberofParagraphs) {

        // Type 14 labels from the second pass are checked here together with every expected type
        // above 110.
        if ((arrExpectedType[intPara2] > 110) | (arrExpectedType[intPara2] == 14)) {

          bool blnContinue2 = false;

          // Byte condition 10 must be 0, 32 or 27 for the quote test to run.
          if (arrByteConditions[intPara2, 10] == 0) {
            blnContinue2 = true;
          } else {
            if (arrByteConditions[intPara2, 10] == 32) {
              blnContinue2 = true;
            } else {
              if (arrByteConditions[intPara2, 10] == 27) {
                blnContinue2 = true;
              }
            }
          }

          if (blnContinue2) {
            if (arrIntSignsOfReference[intPara2] == 0) {
              if (!string.IsNullOrEmpty(arrStringFromRangeFirstWord[intPara2])) {
                // The code of the first character of the first word; a character outside the Basic
                // Multilingual Plane gives only its first UTF-16 unit.
                int intChar = Convert.ToInt32(Convert.ToChar(arrStringFromRangeFirstWord[intPara2].Substring(0, 1)));
                // The first word must be a single character or begin with an apostrophe (39), so
                // "'Tis" passes while "\"Hello" fails here.
                if ((arrStringFromRangeFirstWord[intPara2].Length == 1 | intChar == 39)) {
                  if (arrByteConditions[intPara2, 6] != 4) {

                    Boolean blnContinue = false;
                    // Codes 8216 to 8221 are the typographic single and double quotation marks
                    // U+2018 to U+201D, 34 is the straight double quote and 39 the apostrophe; for
                    // example, a first word of just “ (8220) makes the paragraph type 10.
                    if (intChar > 8215) {
                      if (intChar < 8222) {
                        blnContinue = true;
                      }
                    } else {
                      if (intChar == 34) {
                        blnContinue = true;
                      } else {
                        if (intChar == 39) {
                          blnContinue = true;
                        }
                      }
                    }

                    if (blnContinue) {
                      arrExpectedType[intPara2] = 10;
                      arrConfirmedType[intPara2] = 10;
                    }
                  }
                }
              }
            }
          }
        }
        intPara2 += 1;
      }
    }

    #endregion

  }

  // end of gather methods
}
