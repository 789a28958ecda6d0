/*
 * Reclassifies paragraphs by type code, using parallel arrays with one slot per paragraph from
 * index 1 up to the paragraph count. NumberingCheck makes five passes: three find runs of list
 * markers that go up by one (whole numbers, single characters, Roman numerals) and set them to
 * type 7, and two turn some type 14 paragraphs into type 10 from their condition slots.
 * ReferenceCheck finds neighbouring same-type paragraphs that both show reference signs and sets
 * them, and later matching ones, to type 24. Each change is written to the expected and confirmed
 * arrays together. Both methods read and rewrite the same codes, so the order the caller runs them
 * in changes the outcome.
 */
using System;
using NetSpell.SpellChecker;
using NetSpell.SpellChecker.Dictionary;
namespace TorvoTor.PerfectIt.Tests {
    public partial class GatherMethods {
        /// <summary>
        /// Reads paragraphs 1 to intFnNumberOfParagraphs; the last pass also reads index 0 of the
        /// type arrays, so they need intFnNumberOfParagraphs + 1 elements. Slot 20 is read from
        /// arrFnByteConditions, while slots 2, 5, 6, 10 and 14 come from the separate
        /// arrByteConditions parameter. A run is marked only when a later paragraph breaks it, so a
        /// run still open after the last paragraph keeps its types.
        /// </summary>
        public void NumberingCheck(ref int[] arrFnExpectedType, ref int[] arrFnConfirmedType, int intFnNumberOfParagraphs, int[,] arrFnByteConditions, string[] arrFnStringSplitFirstWord, string[] arrFnStringFromRangeFirstWord, int[,] arrByteConditions, int[] arrCountWordsPerPara) {
			// Run state shared by the first three passes: whether a run is open, its length
			// counted back from the current paragraph, whether any follower matched
			// (blnIgnoreFalseAlpha), and whether the run began where slot 2 is above zero.
			bool blnAlphaRunning = false;
			int intStartingAlphaValue = 0;
			int intLengthAlphaRow = 0;
			bool blnIgnoreFalseAlpha = false;
			int intLastNumber = 0;
			bool blnRunInTable = false;
			// First pass: runs of whole numbers rising by one. Only paragraphs typed 17, 10, 14,
			// 23 or above 110 can open or extend a run; any other type closes it.
			for (int intCounterParaGen = 1; intCounterParaGen <= intFnNumberOfParagraphs; intCounterParaGen++) {
				if (arrFnExpectedType[intCounterParaGen] == 17 | arrFnExpectedType[intCounterParaGen] > 110 | arrFnExpectedType[intCounterParaGen] == 10 | arrFnExpectedType[intCounterParaGen] == 14 | arrFnExpectedType[intCounterParaGen] == 23) {
					// Only paragraphs with slot 20 equal to 1 are tested for a number; the rest
					// can only extend a run as a type 17 gap or close it.
					if (arrFnByteConditions[intCounterParaGen, 20] == 1) {
						//We have a bullet point, but not with super or subscript chars
						bool notNumbered = false;
						//(1) pattern
						if ((arrFnStringSplitFirstWord[intCounterParaGen].IndexOf("(1)") > -1)) {
							//we have the trigger text, now the final character must be a closing parenthesis
							if ((arrFnStringSplitFirstWord[intCounterParaGen].IndexOf("(1)") == arrFnStringSplitFirstWord[intCounterParaGen].Length - 1)) {
								notNumbered = true;
							} else if ((arrFnStringSplitFirstWord[intCounterParaGen].IndexOf(")") == arrFnStringSplitFirstWord[intCounterParaGen].Length - 1)) {
								notNumbered = true;
							}
						} else if ((arrFnStringSplitFirstWord[intCounterParaGen].IndexOf("1.a") == -1)) {
							notNumbered = true;
						}
						// notNumbered stays false when the word holds "(1)" but does not end at
						// its first ")" (so "(1)a" stays false while "(1)" sets it), or holds
						// "1.a" without "(1)". Such a paragraph closes any open run, marking it
						// first if it qualifies.
						if ((!notNumbered)) {
							if ((blnAlphaRunning)) {
								// A run is marked only when it spans more than two paragraphs and
								// at least one follower matched. Marking walks back over the run's
								// length from the paragraph before this one, setting type 7 and
								// leaving type 17 gaps alone. Example: 1, 2, 3 in paragraphs 4 to
								// 6, broken at 7, give length 3, so paragraphs 6, 5 and 4 become
								// type 7.
								if ((intLengthAlphaRow > 2)) {
									if ((blnIgnoreFalseAlpha)) {
										for (int intColCounter = 1; intColCounter <= intLengthAlphaRow; intColCounter++) {
											if (arrFnExpectedType[intCounterParaGen - intColCounter] != 17) {
												arrFnExpectedType[intCounterParaGen - intColCounter] = 7;
												arrFnConfirmedType[intCounterParaGen - intColCounter] = 7;
											}
										}
									}
								}
							}
							// The reset happens whether or not a run was open, and this paragraph
							// does not open a new one.
							intLengthAlphaRow = 0;
							blnAlphaRunning = false;
						} else if ((!blnAlphaRunning)) {
							// A word starting with the digit 0, such as "07" or "0", never opens a
							// run. A word Convert.ToInt32 cannot parse lands in the catch and
							// leaves no run open.
							try {
                                //the first control is to check for a failure to recognise the start of a run of, in this case, alpha characters, and to not throw a "false cannot convert..." error
                                //when the controlling run, once identified, is broken by a space, period, or some other control character.
								if (arrFnStringFromRangeFirstWord[intCounterParaGen].IndexOf("0") != 0) {
									// If the first word is not a whole number, Convert throws
									// FormatException, and the run is reset in the catch. The
									// continuation branch treats a non-numeric word met
									// mid-run as a gap, which closes the run.
									intLastNumber = Convert.ToInt32(arrFnStringFromRangeFirstWord[intCounterParaGen]);
									// A new run has length 1 and blnIgnoreFalseAlpha false, so a
									// lone number is never marked; it needs a matching follower
									// and a third paragraph.
									blnAlphaRunning = true;
									intStartingAlphaValue++;
									// Recorded so that type 17 gaps below extend the run only
									// while their slot 2 state matches the one seen at the run's
									// start.
									if ((arrByteConditions[intCounterParaGen, 2] > 0)) {
										blnRunInTable = true;
									} else {
										blnRunInTable = false;
									}
									intLengthAlphaRow = 1;
									blnIgnoreFalseAlpha = false;
								} else {
									intLengthAlphaRow = 0;
									blnAlphaRunning = false;
								}
							} catch (FormatException) {
                                intLengthAlphaRow = 0;
                                blnAlphaRunning = false;
							}
						} else {
							if ((arrFnStringFromRangeFirstWord[intCounterParaGen].IndexOf("0") != 0)) {
								int intNextAlphaValue;
								// Continues only when TryParse succeeds with exactly the last
								// number plus one: 3 after 2 extends the run, while 2 after 2, 4
								// after 2 or a non-numeric word closes it.
								if ((int.TryParse(arrFnStringFromRangeFirstWord[intCounterParaGen], out intNextAlphaValue) && intNextAlphaValue == (intLastNumber + 1))) {
									intLengthAlphaRow++;
									blnIgnoreFalseAlpha = true;
									intLastNumber = intNextAlphaValue;
								} else {
									if ((intLengthAlphaRow > 2)) {
										if ((blnIgnoreFalseAlpha)) {
                                            for (int intColCounter = 1; intColCounter <= intLengthAlphaRow; intColCounter++) {
												if (arrFnExpectedType[intCounterParaGen - intColCounter] != 17) {
													arrFnExpectedType[intCounterParaGen - intColCounter] = 7;
													arrFnConfirmedType[intCounterParaGen - intColCounter] = 7;
												}
											}
										}
									}
									intLengthAlphaRow = 0;
									blnAlphaRunning = false;
								}
							} else {
                                // A word starting with 0 closes the run without marking it, even
                                // when the run already qualifies.
                                intLengthAlphaRow = 0;
                                blnAlphaRunning = false;
							}
						}
					} else {
						// A type 17 paragraph stays inside a run only while its in-table
						// flag (slot 2) matches the one recorded when the run
						// started. Otherwise it closes the run.
						if ((arrFnExpectedType[intCounterParaGen] == 17 & (arrByteConditions[intCounterParaGen, 2] > 0 & blnRunInTable | arrByteConditions[intCounterParaGen, 2] == 0 & !blnRunInTable))) {
							// The gap counts toward the length, so marking later reaches back over
							// it and only skips it when setting type 7. This also runs with no run
							// open, but opening a run resets the length to 1.
							intLengthAlphaRow++;
						} else {
							if ((blnAlphaRunning)) {
								if ((intLengthAlphaRow > 2)) {
									if ((blnIgnoreFalseAlpha)) {
                                        for (int intColCounter = 1; intColCounter <= intLengthAlphaRow ; intColCounter++)
                                        {
											if (arrFnExpectedType[intCounterParaGen - intColCounter] != 17) {
												arrFnExpectedType[intCounterParaGen - intColCounter] = 7;
												arrFnConfirmedType[intCounterParaGen - intColCounter] = 7;
											}
										}
									}
								}
							}
							intLengthAlphaRow = 0;
							blnAlphaRunning = false;
						}
					}
				} else {
					// Any other paragraph type closes the run, marking it first if it qualifies.
					if ((blnAlphaRunning)) {
						if ((intLengthAlphaRow > 2)) {
							if ((blnIgnoreFalseAlpha)) {
                                for (int intColCounter = 1; intColCounter <= intLengthAlphaRow ; intColCounter++)
                                {
									if (arrFnExpectedType[intCounterParaGen - intColCounter] != 17) {
										arrFnExpectedType[intCounterParaGen - intColCounter] = 7;
										arrFnConfirmedType[intCounterParaGen - intColCounter] = 7;
									}
								}
							}
						}
					}
					intLengthAlphaRow = 0;
					blnAlphaRunning = false;
				}
			}
			// Second pass: single-character markers, taken from the first word with parentheses
			// removed, so "(a)", "a)" and "a" all give "a".
			int intCounterAlphaRun = 0;
			int intAlphaRunValue = 0;
			blnAlphaRunning = false;
			// The second pass reuses the row length, ignore flag and in-table flag
			// left over from the numeric pass. Only the running flag is reset before this pass
			// starts.
			for (int intCounterParaGen = 1; intCounterParaGen <= intFnNumberOfParagraphs; intCounterParaGen++) {
				if (arrFnExpectedType[intCounterParaGen] == 17 | arrFnExpectedType[intCounterParaGen] > 110 | arrFnExpectedType[intCounterParaGen] == 10 | arrFnExpectedType[intCounterParaGen] == 14 | arrFnExpectedType[intCounterParaGen] == 23) {
					bool blnItsAP = false;
					string strDot;
					strDot = string.Empty;
					if (!string.IsNullOrEmpty((arrFnStringFromRangeFirstWord[intCounterParaGen]))) {
						strDot = string.Copy(arrFnStringFromRangeFirstWord[intCounterParaGen]);
						strDot = strDot.Replace("(", string.Empty);
						strDot = strDot.Replace(")", string.Empty);
						// Only a one-character remainder counts; "ab" or "10" go to the gap or
						// close branch below.
						if (strDot.Length == 1) {
							blnItsAP = true;
						}
					}
					if ((blnItsAP)) {
						bool blnRunMarker = false;
						// The character code drives the sequence test: a (97) followed by b (98)
						// extends the run, while a followed by c closes it.
						int intRangeFrom = Convert.ToInt32(Convert.ToChar(strDot.Substring(0, 1)));
						var workString = new TextAdjuster(strDot.Substring(0, 1));
						// Characters TextAdjuster reports as upper or lower case and the listed
						// codes count as markers; any other single character closes an open run.
						if (workString.IsCharacterUppercase(0)) {
							blnRunMarker = true;
						} else if (workString.IsCharacterLowercase(0)) {
							blnRunMarker = true;
						}
						else if ((intRangeFrom == 21 || intRangeFrom == 45 || intRangeFrom == 8226 || intRangeFrom == 9632 || intRangeFrom == 61623)) {
							//bullets and dashes also count as the start of a run
							blnRunMarker = true;
						} else {
							blnRunMarker = false;
						}
						if ((blnRunMarker)) {
							if ((blnAlphaRunning)) {
								// For the listed codes the run value is set one below the current
								// code before the test, so the test passes: the same code twice
								// extends the run, and so does a listed code following a letter.
								if ((intRangeFrom == 8226)) {
									intAlphaRunValue = 8225;
								} else if ((intRangeFrom == 9632)) {
									intAlphaRunValue = 9631;
								} else if ((intRangeFrom == 45)) {
									intAlphaRunValue = 44;
								} else if ((intRangeFrom == 21)) {
									intAlphaRunValue = 20;
								} else if ((intRangeFrom == 61623)) {
									intAlphaRunValue = 61622;
								}
								if ((Convert.ToInt32(Convert.ToChar(strDot.Substring(0, 1))) == intAlphaRunValue + 1)) {
									intLengthAlphaRow++;
									blnIgnoreFalseAlpha = true;
									intAlphaRunValue = Convert.ToInt32(Convert.ToChar(strDot.Substring(0, 1)));
								} else {
									if ((intLengthAlphaRow > 2)) {
										if ((blnIgnoreFalseAlpha)) {
                                            for (int intColCounter = 1; intColCounter <= intLengthAlphaRow ; intColCounter++)
                                            {
												if (arrFnExpectedType[intCounterParaGen - intColCounter] != 17) {
													arrFnExpectedType[intCounterParaGen - intColCounter] = 7;
													arrFnConfirmedType[intCounterParaGen - intColCounter] = 7;
												}
											}
										}
									}
									intLengthAlphaRow = 0;
									blnAlphaRunning = false;
								}
							} else {
								//initial value
								blnAlphaRunning = true;
								intCounterAlphaRun++;
								// blnRunInTable is only set true here; otherwise it keeps whatever
								// value the first pass left.
								if ((arrByteConditions[intCounterParaGen, 2] > 0)) {
									blnRunInTable = true;
								}
								intAlphaRunValue = intRangeFrom;
								intLengthAlphaRow = 1;
								blnIgnoreFalseAlpha = false;
							}
						} else {
							// Unlike the first pass, closing here and below resets state only
							// while a run is open.
							if ((blnAlphaRunning)) {
								if ((intLengthAlphaRow > 2)) {
									if ((blnIgnoreFalseAlpha)) {
                                        for (int intColCounter = 1; intColCounter <= intLengthAlphaRow ; intColCounter++)
                                        {
											if (arrFnExpectedType[intCounterParaGen - intColCounter] != 17) {
												arrFnExpectedType[intCounterParaGen - intColCounter] = 7;
												arrFnConfirmedType[intCounterParaGen - intColCounter] = 7;
											}
										}
									}
								}
								intLengthAlphaRow = 0;
								blnAlphaRunning = false;
							}
						}
					} else {
						// Type 17 gaps extend the length here without the slot 2 match the first
						// pass requires.
						if (arrFnExpectedType[intCounterParaGen] == 17) {
							intLengthAlphaRow++;
						} else {
							if ((blnAlphaRunning)) {
								if ((intLengthAlphaRow > 2)) {
									if ((blnIgnoreFalseAlpha)) {
                                        for (int intColCounter = 1; intColCounter <= intLengthAlphaRow ; intColCounter++)
                                        {
											if (arrFnExpectedType[intCounterParaGen - intColCounter] != 17) {
												arrFnExpectedType[intCounterParaGen - intColCounter] = 7;
												arrFnConfirmedType[intCounterParaGen - intColCounter] = 7;
											}
										}
									}
								}
								intLengthAlphaRow = 0;
								blnAlphaRunning = false;
							}
						}
					}
				} else {
					if ((blnAlphaRunning)) {
						if ((intLengthAlphaRow > 2)) {
							if ((blnIgnoreFalseAlpha)) {
                                for (int intColCounter = 1; intColCounter <= intLengthAlphaRow ; intColCounter++)
                                {
									if (arrFnExpectedType[intCounterParaGen - intColCounter] != 17) {
										arrFnExpectedType[intCounterParaGen - intColCounter] = 7;
										arrFnConfirmedType[intCounterParaGen - intColCounter] = 7;
									}
								}
							}
						}
						intLengthAlphaRow = 0;
						blnAlphaRunning = false;
					}
				}
			}
			// Third pass: Roman numeral runs, with the same open, extend and close rules as the
			// second pass, where TextAdjuster both accepts the stripped word and gives its value.
			int intCounterRomanCount = 0;
			blnAlphaRunning = false;
			int intRomanRunValue = 0;
			for (int intCounterParaGen = 1; intCounterParaGen <= intFnNumberOfParagraphs; intCounterParaGen++) {
				if (arrFnExpectedType[intCounterParaGen] == 17 | arrFnExpectedType[intCounterParaGen] > 110 | arrFnExpectedType[intCounterParaGen] == 10 | arrFnExpectedType[intCounterParaGen] == 14 | arrFnExpectedType[intCounterParaGen] == 23) {
					bool blnItsAP = false;
					string strDot;
					strDot = string.Empty;
					if (!string.IsNullOrEmpty((arrFnStringFromRangeFirstWord[intCounterParaGen]))) {
						strDot = string.Copy(arrFnStringFromRangeFirstWord[intCounterParaGen]);
						strDot = strDot.Replace("(", string.Empty);
						strDot = strDot.Replace(")", string.Empty);
						var workString = new TextAdjuster(strDot);
						// LettersAllRoman(false) decides whether the stripped word counts; a word
						// it rejects is handled as a gap or a break.
						if (workString.LettersAllRoman(false)) {
							blnItsAP = true;
						}
					}
					if ((blnItsAP)) {
						var workString = new TextAdjuster(strDot);
						int intRomanArabTemp = workString.RomanToArabic();
						if ((!blnAlphaRunning)) {
							blnAlphaRunning = true;
							intCounterRomanCount++;
							if ((arrByteConditions[intCounterParaGen, 2] > 0)) {
								blnRunInTable = true;
							}
							intRomanRunValue = intRomanArabTemp;
							blnIgnoreFalseAlpha = false;
							intLengthAlphaRow = 1;
						} else {
							// Extends the run only when RomanToArabic returns one more than the
							// last value, so a value of 3 after 2 continues and 5 after 3 closes
							// it.
							if (workString.RomanToArabic() == intRomanRunValue + 1) {
								intLengthAlphaRow++;
								blnIgnoreFalseAlpha = true;
								intRomanRunValue = workString.RomanToArabic();
							} else {
								if ((intLengthAlphaRow > 2)) {
									if ((blnIgnoreFalseAlpha)) {
                                        for (int intColCounter = 1; intColCounter <= intLengthAlphaRow ; intColCounter++)
                                        {
											if (arrFnExpectedType[intCounterParaGen - intColCounter] != 17) {
												arrFnExpectedType[intCounterParaGen - intColCounter] = 7;
												arrFnConfirmedType[intCounterParaGen - intColCounter] = 7;
											}
										}
									}
								}
								intLengthAlphaRow = 0;
								blnAlphaRunning = false;
							}
						}
					} else {
						if (arrFnExpectedType[intCounterParaGen] == 17) {
							intLengthAlphaRow++;
						} else {
							if ((blnAlphaRunning)) {
								if ((intLengthAlphaRow > 2)) {
									if ((blnIgnoreFalseAlpha)) {
                                        for (int intColCounter = 1; intColCounter <= intLengthAlphaRow ; intColCounter++)
                                        {
											if (arrFnExpectedType[intCounterParaGen - intColCounter] != 17) {
												arrFnExpectedType[intCounterParaGen - intColCounter] = 7;
												arrFnConfirmedType[intCounterParaGen - intColCounter] = 7;
											}
										}
									}
								}
								intLengthAlphaRow = 0;
								blnAlphaRunning = false;
							}
						}
					}
				} else {
					if ((blnAlphaRunning)) {
						if ((intLengthAlphaRow > 2)) {
							if ((blnIgnoreFalseAlpha)) {
                                for (int intColCounter = 1; intColCounter <= intLengthAlphaRow ; intColCounter++)
                                {
									if (arrFnExpectedType[intCounterParaGen - intColCounter] != 17) {
										arrFnExpectedType[intCounterParaGen - intColCounter] = 7;
										arrFnConfirmedType[intCounterParaGen - intColCounter] = 7;
									}
								}
							}
						}
						intLengthAlphaRow = 0;
						blnAlphaRunning = false;
					}
				}
			}
			// Fourth pass starts at paragraph 3 because it reads two paragraphs back. A type 14
			// paragraph becomes 10 when it and the previous paragraph have slot 5 equal to 2 (or
			// the previous one is a type 17 gap and the one before has slot 5 equal to 2), its
			// slot 10 is 0 or 32 and its slot 14 is 2. Only the current paragraph is retyped.
			for (int intCounterParaGen = 3; intCounterParaGen <= intFnNumberOfParagraphs; intCounterParaGen++) {
				if (arrFnExpectedType[intCounterParaGen] == 14) {
					bool blnConvertPreceding;
					blnConvertPreceding = false;
					if ((arrByteConditions[intCounterParaGen, 5] == 2)) {
						if ((arrByteConditions[intCounterParaGen - 1, 5] == 2)) {
							blnConvertPreceding = true;
						} else if ((arrFnExpectedType[intCounterParaGen - 1] == 17)) {
							if ((arrByteConditions[intCounterParaGen - 2, 5] == 2)) {
								blnConvertPreceding = true;
							}
						}
					}
					if ((blnConvertPreceding)) {
						if ((arrByteConditions[intCounterParaGen, 10] == 0 || arrByteConditions[intCounterParaGen, 10] == 32)) {
							if ((arrByteConditions[intCounterParaGen, 14] == 2)) {
								arrFnExpectedType[intCounterParaGen] = 10;
								arrFnConfirmedType[intCounterParaGen] = 10;
							}
						}
					}
				}
			}
			//go the other way around for numbered lists
            for (int intCounterParaGen = 1; intCounterParaGen <= intFnNumberOfParagraphs - 1; intCounterParaGen++) {
				// Fifth pass stops one short of the last paragraph because it reads the next one,
				// and at paragraph 1 it reads index 0 as the previous one. Type 14 with slot 10 of
				// 0 or 32 and slot 6 of 2 becomes type 10 at once when slot 14 is 5 or it has more
				// than 20 words.
				if (arrFnExpectedType[intCounterParaGen] == 14) {
					if ((arrByteConditions[intCounterParaGen, 10] == 0 || arrByteConditions[intCounterParaGen, 10] == 32)) {
						if ((arrByteConditions[intCounterParaGen, 6] == 2)) {
							if ((arrByteConditions[intCounterParaGen, 14] == 5)) {
								arrFnConfirmedType[intCounterParaGen] = 10;
								arrFnExpectedType[intCounterParaGen] = 10;
							} else if ((arrCountWordsPerPara[intCounterParaGen] > 20)) {
								arrFnConfirmedType[intCounterParaGen] = 10;
								arrFnExpectedType[intCounterParaGen] = 10;
							} else {
								// Between two type 6 or two type 7 paragraphs it also needs more
								// than 5 words, a lower-case first character and a previous
								// paragraph with slot 14 of 0 or 11. Substring(0, 1) throws on an
								// empty word, so this branch expects a non-empty first word. A
								// previous paragraph already turned into 10 in this pass no longer
								// matches 6 or 7.
								if ((arrFnExpectedType[intCounterParaGen - 1] == 6 & arrFnExpectedType[intCounterParaGen + 1] == 6) || (arrFnExpectedType[intCounterParaGen - 1] == 7 & arrFnExpectedType[intCounterParaGen + 1] == 7)) {
									if ((arrCountWordsPerPara[intCounterParaGen] > 5)) {
										var workString = new TextAdjuster(arrFnStringSplitFirstWord[intCounterParaGen].Substring(0, 1));
										if ((workString.IsCharacterLowercase(0))) {
											if ((arrByteConditions[intCounterParaGen - 1, 14] == 0 || arrByteConditions[intCounterParaGen - 1, 14] == 11)) {
												arrFnConfirmedType[intCounterParaGen] = 10;
												arrFnExpectedType[intCounterParaGen] = 10;
											}
										}
									}
								} else {
									// Otherwise a following type 6 or 7 paragraph is enough,
									// provided this paragraph's own slot 14 is 0 or 11.
									if ((arrFnExpectedType[intCounterParaGen + 1] == 6 || arrFnExpectedType[intCounterParaGen + 1] == 7)) {
										if ((arrByteConditions[intCounterParaGen, 14] == 0 || arrByteConditions[intCounterParaGen, 14] == 11)) {
											arrFnConfirmedType[intCounterParaGen] = 10;
											arrFnExpectedType[intCounterParaGen] = 10;
										}
									}
								}
							}
						}
					}
				}
			}
		}
        /// <summary>
        /// Reads the one or two paragraphs before each candidate, and during look-ahead reads up to
        /// the array's upper bound rather than the paragraph count.
        /// </summary>
        public void ReferenceCheck(ref int[] arrFnExpectedType, ref int[] arrFnConfirmedType, int intFnNumberOfParagraphs, int[,] arrFnByteConditions, int[] arrfnIntSignsOfReference) {
            // intGroupType keeps the type of the latest matched pair that was not 14, and
            // intRewindPoint the first paragraph marked; both drive the closing sweep.
            int intGroupType = 0;
            int intRewindPoint = 0;
            for (int intCounterParaGen = 1; intCounterParaGen <= intFnNumberOfParagraphs; intCounterParaGen++)
            {
                // Only types above 110, 14, 4 and 6 are candidates; a paragraph already set to 24
                // is not, so look-ahead hits are skipped by the main loop.
                bool blnCandidate = false;
                int intOffset;
                //start a test to find any cross ref value
                if (arrFnExpectedType[intCounterParaGen] > 110)
                {
                    blnCandidate = true;
                }
                else if (arrFnExpectedType[intCounterParaGen] == 14)
                {
                    blnCandidate = true;
                }
                else if (arrFnExpectedType[intCounterParaGen] == 4)
                {
                    blnCandidate = true;
                }
                else if (arrFnExpectedType[intCounterParaGen] == 6)
                {
                    blnCandidate = true;
                }
                intOffset = 0;
                if (blnCandidate)
                {
                    // The partner is the previous paragraph when it has the same type or is
                    // already 24, so a chain grows one paragraph at a time; a single type 17 gap
                    // may sit between, giving offset 2.
                    if (arrFnExpectedType[intCounterParaGen - 1] == arrFnExpectedType[intCounterParaGen] || arrFnExpectedType[intCounterParaGen - 1] == 24)
                    {
                        intOffset = 1;
                    }
                    else if (arrFnExpectedType[intCounterParaGen - 1] == 17)
                    {
                        if (arrFnExpectedType[intCounterParaGen - 2] == arrFnExpectedType[intCounterParaGen] || arrFnExpectedType[intCounterParaGen - 2] == 24)
                        {
                            intOffset = 2;
                        }
                    }
                }
                if (intOffset > 0)
                {
                    if (arrfnIntSignsOfReference[intCounterParaGen] > 0)
                    {
                        if (arrfnIntSignsOfReference[intCounterParaGen - intOffset] > 0)
                        {
                            // Both paragraphs need a reference sign above zero, and the current
                            // one slot 10 of 0, 32 or 27.
                            if (arrFnByteConditions[intCounterParaGen, 10] == 0 || arrFnByteConditions[intCounterParaGen, 10] == 32 || arrFnByteConditions[intCounterParaGen, 10] == 27)
                            {
                                int intCheck;
                                intCheck = arrFnExpectedType[intCounterParaGen];
                                if (intCheck != 14)
                                {
                                    intGroupType = intCheck;
                                }
                                // Only the first match sets the rewind point, so the sweep covers
                                // everything from the earliest marked paragraph.
                                if (intRewindPoint == 0)
                                {
                                    intRewindPoint = intCounterParaGen;
                                }
                                // Both the current paragraph and its partner are retyped, so the
                                // next same-type paragraph finds a 24 before it and can pair with
                                // it.
                                arrFnExpectedType[intCounterParaGen] = 24;
                                arrFnExpectedType[intCounterParaGen - intOffset] = 24;
                                arrFnConfirmedType[intCounterParaGen] = 24;
                                arrFnConfirmedType[intCounterParaGen - intOffset] = 24;
                                int intLookAhead;
                                //look ahead at most 20 paragraphs, but never past the paragraphs remaining
                                if (intCounterParaGen + 20 < arrFnExpectedType.GetUpperBound(0))
                                {
                                    intLookAhead = 20;
                                }
                                else
                                {
                                    intLookAhead = arrFnExpectedType.GetUpperBound(0) - intCounterParaGen;
                                }
                                for (int intForward = 1; intForward <= intLookAhead; intForward++)
                                {
                                    // Same-type paragraphs without a reference sign are passed
                                    // over unmarked but do not stop the look-ahead; only a type
                                    // other than intCheck or 17 ends it.
                                    if (arrFnExpectedType[intCounterParaGen + intForward] == intCheck)
                                    {
                                        if (arrfnIntSignsOfReference[intCounterParaGen + intForward] > 0)
                                        {
                                            arrFnConfirmedType[intCounterParaGen + intForward] = 24;
                                            arrFnExpectedType[intCounterParaGen + intForward] = 24;
                                        }
                                    }
                                    else if (arrFnExpectedType[intCounterParaGen + intForward] == 17)
                                    {
                                        //we can have a blank in the list, and we don't kill the group length
                                    }
                                    else
                                    {
                                        //we can no longer grow the list
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Closing sweep from the first marked paragraph to the end: any paragraph typed 14, 4,
            // 6 or intGroupType with a reference sign and slot 10 of 0, 32 or 27 becomes 24, with
            // no partner needed. If every pair found was type 14, intGroupType stays 0 and type 0
            // paragraphs are tested as well.
            if (intRewindPoint > 0)
            {
                for (int intCounterParaGen = intRewindPoint; intCounterParaGen <= intFnNumberOfParagraphs; intCounterParaGen++)
                {
                    if (arrFnExpectedType[intCounterParaGen] == 14 || arrFnExpectedType[intCounterParaGen] == intGroupType || arrFnExpectedType[intCounterParaGen] == 4 || arrFnExpectedType[intCounterParaGen] == 6)
                    {
                        if (arrfnIntSignsOfReference[intCounterParaGen] > 0)
                        {
                            if (arrFnByteConditions[intCounterParaGen, 10] == 0 || arrFnByteConditions[intCounterParaGen, 10] == 32 || arrFnByteConditions[intCounterParaGen, 10] == 27)
                            {
                                arrFnConfirmedType[intCounterParaGen] = 24;
                                arrFnExpectedType[intCounterParaGen] = 24;
                            }
                        }
                    }
                }
            }
        }
	}
}
