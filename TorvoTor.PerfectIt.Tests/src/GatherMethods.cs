using System;
using System.Collections.Generic;
using System.Linq;

namespace TorvoTor.PerfectIt.Tests
{
	public partial class GatherMethods
	{
		public GatherMethods()
		{
		}

		/// <summary>
		/// When the range end passes the current graphics boundary, the paragraph is marked FIGURE
		/// and lngGraphicsIndex moves past every boundary that the end also reaches. The method
		/// returns true whenever a paragraph was marked.
		/// </summary>
		public bool addToGraphicsArray(int[] arrGraphicsRanges, int[] arrParaFigures, int lngEndOfRange, ref int lngGraphicsIndex, int lngParaIndex)
		{
			const int FIGURE = 30;
			bool fnAddToGraphicsArray = false;
			int lngSkipCount = 0;
			if (lngEndOfRange <= arrGraphicsRanges[lngGraphicsIndex])
			{
			}
			else
			{
				arrParaFigures[lngParaIndex] = FIGURE;
				lngGraphicsIndex = lngGraphicsIndex + 1;
				fnAddToGraphicsArray = true;
				// Up to 41 further boundaries are skipped. For example, with boundaries {5, 10,
				// 12, 20}, level 0 and end 12, the level becomes 1, the loop skips 10 and 12 and
				// stops at 20, and the final level is 1 + 2 = 3.
				for (int lngLocalUP = 0; lngLocalUP <= 40; lngLocalUP++)
				{
					// Reaching the end of arrGraphicsRanges stops the skip, so lngGraphicsIndex can
					// end equal to the array length.
					if (lngGraphicsIndex + lngLocalUP >= arrGraphicsRanges.GetLength(0))
					{
						lngSkipCount = lngLocalUP;
						break;
					}
					else if (lngEndOfRange >= arrGraphicsRanges[lngGraphicsIndex + lngLocalUP])
					{
						lngSkipCount = lngLocalUP;
					}
					else
					{
						lngSkipCount = lngLocalUP;
						break;
					}
				}
				lngGraphicsIndex = lngGraphicsIndex + lngSkipCount;
				return fnAddToGraphicsArray;
			}
			// An end exactly on the boundary marks the following paragraph instead, and only if
			// that index fits inside arrParaFigures.
			if (lngEndOfRange == arrGraphicsRanges[lngGraphicsIndex])
			{
				if (lngParaIndex + 1 < arrParaFigures.GetLength(0))
				{
					arrParaFigures[lngParaIndex + 1] = FIGURE;
					lngGraphicsIndex = lngGraphicsIndex + 1;
					fnAddToGraphicsArray = true;
					// lngSkipCount is always 0 on this path, so only the earlier increment
					// changes the level.
					lngGraphicsIndex = lngGraphicsIndex + lngSkipCount;
				}
			}
			return fnAddToGraphicsArray;
		}

		/// <summary>
		/// Returns 97 for any lower-case ASCII first letter, 65 for upper case, 48 for a digit, and
		/// otherwise the character code itself. A label that is empty after stripping returns 1.
		/// </summary>
		public int fnClassifyListType(string strListString)
		{
			const char NON_BREAKING_SPACE = (char) 160;

			string strLocalListLabel = string.Copy(strListString);

			strLocalListLabel = strLocalListLabel.Replace(ResourceLoader.ResolveString(1376139437), string.Empty);
			strLocalListLabel = strLocalListLabel.Replace(ResourceLoader.ResolveString(1376139445), string.Empty);
			strLocalListLabel = strLocalListLabel.Replace(ResourceLoader.ResolveString(1376140629), string.Empty);
			// Character 160 is the non-breaking space, which is removed together with the other
			// label strings before the label is trimmed.
			strLocalListLabel = strLocalListLabel.Replace(Convert.ToString(NON_BREAKING_SPACE), string.Empty);

			strLocalListLabel = strLocalListLabel.Trim();

			int intAsciiCode = 1;
			if (!string.IsNullOrEmpty(strLocalListLabel))
			{
				intAsciiCode = Convert.ToInt32(Convert.ToChar(strLocalListLabel.Substring(0, 1)));

				if (intAsciiCode >= 97 & intAsciiCode <= 122)
				{
					intAsciiCode = 97;
				}
				else if (intAsciiCode >= 65 & intAsciiCode <= 90)
				{
					intAsciiCode = 65;
				}
				else if (intAsciiCode >= 48 & intAsciiCode <= 57)
				{
					intAsciiCode = 48;
				}
			}

			return intAsciiCode;
		}

		/// <summary>
		/// Returns the index in the whitespace split of the word where the scan stopped. When the
		/// first word is a single character, a number or letters that all test as Roman,
		/// strFirstWord is set to the next word that is not excluded.
		/// </summary>
		public int FindArraySplitNumberOfFirstWordInList(ref string strFirstWord, string strParagraphText)
		{
			// Purpose:  Take a paragraph and split according to a default of spaces, and then whittle away with strings that I think are not
			//   the content of the first word in the sentence so that I can arrive at the content of the first word in the sentence or the punctuation mark
			//   that terminates the 1st sentence.
			// Note:  It's set up to work with the strParagraphText were the first listed word is capitalised since we're testing for the start of a new sentence.
			string strlocalExclusionWords = ResourceLoader.ResolveString(1376142537) + Convert.ToString(Convert.ToChar(0x2013)) + Convert.ToString(Convert.ToChar(0x2014)) + Convert.ToString(Convert.ToChar(0x2015)) + Convert.ToString(Convert.ToChar(9)) + Convert.ToString(Convert.ToChar(8230)) + Convert.ToString(Convert.ToChar(8226)) + Convert.ToString(Convert.ToChar(8220)) + Convert.ToString(Convert.ToChar(9632)) + Convert.ToString(Convert.ToChar(34)) + Convert.ToString(Convert.ToChar(45)) + Convert.ToString(Convert.ToChar(21)) + Convert.ToString(Convert.ToChar(8216)) + Convert.ToString(Convert.ToChar(12));

			string strWord = string.Empty;
			int bytCounterWordInParagraph = 0;
			int lngLocalEndPosition = 0;
			// Split() with no arguments splits on every whitespace character, so runs of spaces
			// produce empty entries. These are skipped below.
			string[] arrSplitandReduce = strParagraphText.Split();

			for (int bytCounterWordInParagraph1 = 0; bytCounterWordInParagraph1 <= arrSplitandReduce.GetUpperBound(0); bytCounterWordInParagraph1++)
			{
				strWord = arrSplitandReduce[bytCounterWordInParagraph1];
				if (!string.IsNullOrEmpty(strWord))
				{
					strWord = strWord.Trim();
					strWord = strWord.Replace(Convert.ToString(Convert.ToChar(160)), string.Empty);
					strWord = strWord.Replace(ResourceLoader.ResolveString(1376140629), string.Empty);
					strWord = strWord.Replace(ResourceLoader.ResolveString(1376139445), string.Empty);
					strWord = strWord.Replace(ResourceLoader.ResolveString(1376139437), string.Empty);
					// A word of two or more characters counts as the first word only if it does
					// not occur anywhere inside the exclusion string. A single character must also
					// not be in that string.
					if (strWord.Length > 1)
					{
						if (strlocalExclusionWords.IndexOf(strWord) == -1)
						{
							bytCounterWordInParagraph = bytCounterWordInParagraph1;
							lngLocalEndPosition = bytCounterWordInParagraph1;
							break;
						}
					}
					else
					{
						if (string.IsNullOrEmpty(strWord))
						{
						}
						else if (strlocalExclusionWords.IndexOf(strWord) > -1)
						{
						}
						else if (Convert.ToInt32(Convert.ToChar(strWord)) < 0)
						{
						}
						else if (string.IsNullOrEmpty(strWord))
						{
						}
						else
						{
							bytCounterWordInParagraph = bytCounterWordInParagraph1;
							lngLocalEndPosition = bytCounterWordInParagraph1;
							break;
						}
					}
				}
				lngLocalEndPosition = bytCounterWordInParagraph1;
			}
			bool blnFirstWordIsLabel = false;

			// The second pass runs only when at least two more words follow the first word.
			if (bytCounterWordInParagraph + 1 <= arrSplitandReduce.GetUpperBound(0) - 1)
			{
				if (strWord.Length == 1)
				{
					// The 'first word' is one letter long and could be a number or a text symbol
					blnFirstWordIsLabel = true;
				}
				else if (!string.IsNullOrEmpty(strWord))
				{
					TextAdjuster objClassifyingNumberOrWord = new TextAdjuster(strWord.Substring(0, 1));
					if (objClassifyingNumberOrWord.IsNumeric())
					{
						// The first word in the sentence is a number or starts with a number and doesn't need further logic
						blnFirstWordIsLabel = true;
					}
					else
					{
						// -----------------------------------------
						// Primary reduction:  Remove the periods
						// -----------------------------------------
						strWord = strWord.Replace(ResourceLoader.ResolveString(1376140629), string.Empty);
						strWord = strWord.Replace(ResourceLoader.ResolveString(1376139445), string.Empty);
						strWord = strWord.Replace(ResourceLoader.ResolveString(1376139437), string.Empty);
						// -----------------------------------------
						// Secondary reduction :  Is the first word
						// alone  possibly with ordered options (e.g.,
						//   I.   j)?
						// ------------------------------------------
						objClassifyingNumberOrWord = new TextAdjuster(strWord);
						if (objClassifyingNumberOrWord.LettersAllRoman(false))
						{
							blnFirstWordIsLabel = true;
						}
					}
				}
			}

			if (blnFirstWordIsLabel)
			{
				// NOTE:  I'm only going to accept a single punctuation mark after the first word listed as an instance of a <termterm><punctuation>
				//   description list and not :<space>; this is because, if the <term> term is preceded at all by any text, the punctuation mark will be a colon
				//   and therefore the colon means it is a <term>:<space><description> list
				//
				for (int bytCounterWordInParagraph1 = bytCounterWordInParagraph + 1; bytCounterWordInParagraph1 <= arrSplitandReduce.GetUpperBound(0); bytCounterWordInParagraph1++)
				{
					strWord = arrSplitandReduce[bytCounterWordInParagraph1];
					if (!string.IsNullOrEmpty(strWord))
					{
						// Besides the exclusion characters, a word equal to resource string
						// 1376131009 is also passed over.
						if (!(strlocalExclusionWords.IndexOf(strWord.Trim()) > -1 | strWord == ResourceLoader.ResolveString(1376131009)))
						{
							// The next string at this place in IndexOf the splitandreduce array should be the start of the sentence
							//  with an uppercased letter at the start as the first letter.
							// If the new string is indexof in the mutual exclusion list of strings (i.e., no correlation with table lists) or is equal to
							//   a point (which could be written with a following space), I'll move moved to the next string in IndexOf the loop;
							//   otherwise, I'll stop the loop and return the position of where the loop stopped
							strFirstWord = strWord.Trim();
							lngLocalEndPosition = bytCounterWordInParagraph1;
							break;
						}
					}
					lngLocalEndPosition = bytCounterWordInParagraph1;
				}
			}

			return lngLocalEndPosition;
		}

		/// <summary>
		/// For level 1, each separator string that occurs inside the number past position 0 and
		/// before the end adds one level. For other levels, a number of up to two characters, or
		/// one whose separator is first, missing or last, is reset to level 1.
		/// </summary>
		public int GetListLevel(int bytListLevel, string strListNumber)
		{
			// Purpose:  Determine a List's level relative to <w:ilvl></w:ilvl>
			if (bytListLevel == 1)
			{
				if (strListNumber.Length > 2)
				{
					if (strListNumber.IndexOf(ResourceLoader.ResolveString(1376140629)) > 0 & strListNumber.IndexOf(ResourceLoader.ResolveString(1376140629)) < strListNumber.Length - 1)
					{
						if (strListNumber.IndexOf(ResourceLoader.ResolveString(1376139445)) == -1)
						{
							int intSeparatorCount = 0;
							int lngLocalLoop = 0;
							while (lngLocalLoop < strListNumber.Length)
							{
								if (strListNumber.Substring(lngLocalLoop, 1) == ResourceLoader.ResolveString(1376140629))
								{
									intSeparatorCount++;
								}
								lngLocalLoop++;
							}

							bytListLevel = 1 + intSeparatorCount;
						}
					}
				}
			}
			else
			{
				if (strListNumber.Length > 2)
				{
					if (strListNumber.IndexOf(ResourceLoader.ResolveString(1376140629)) <= 0 | strListNumber.IndexOf(ResourceLoader.ResolveString(1376140629)) == strListNumber.Length - 1)
					{
						bytListLevel = 1;
					}
				}
				else
				{
					bytListLevel = 1;
				}
			}

			return bytListLevel;
		}

		/// <summary>
		/// Returns a 1-based character position in fnOrigStringText where the font test should
		/// start. Text of 15 characters or fewer, and any exception, give 1.
		/// </summary>
		public int GetFirstCharacterForFontTest(string fnOrigStringText, string[] fnArrSplitEachPara, ref bool blnCertainlyNotSplit, string fnStrExclusionList)
		{
			int fnGetFirstCharacterForFontTest = 0;
			int lngFirstWordPosition = 0;
			try
			{
				if (fnOrigStringText.Length > 15)
				{
					if (fnArrSplitEachPara.GetLength(0) > 1)
					{
						int intCounterPoint = 1;
						string strfirstword = string.Empty;
						// Element 0 is the list label or first word. An empty element 1 from a
						// double space moves the look-up to element 2.
						if (string.IsNullOrEmpty(fnArrSplitEachPara[intCounterPoint]))
						{
							intCounterPoint = 2;
						}
						if (!string.IsNullOrEmpty(fnArrSplitEachPara[intCounterPoint]))
						{
							int lngJumpFromStart = 0;
							// A leading quote or opening bracket is skipped, but only when the
							// word has more characters after it.
							switch (Convert.ToInt32(Convert.ToChar(fnArrSplitEachPara[intCounterPoint].Substring(0, 1))))
							{
								case '"':
								case '\'':
								case '(':
								case '\u2018':
								case '\u201C':
									if (fnArrSplitEachPara[intCounterPoint].Length > 1)
									{
										lngJumpFromStart = 1;
									}
									break;
							}

							int lngAsciiCode = Convert.ToInt32(Convert.ToChar(fnArrSplitEachPara[intCounterPoint].Substring(lngJumpFromStart, 1)));
							if (lngAsciiCode >= 65 & lngAsciiCode <= 90)
							{
								// check that  the paragraph doesn't start with a number and ends with punctuation
								//   - e.g. "1.  "People process emails actively and experience a sense of urgency.""
								TextAdjuster objTesterStringStartingWithNumber = new TextAdjuster(fnArrSplitEachPara[0]);
								if (objTesterStringStartingWithNumber.IsStringStarterNumber() == false)
								{
									// - and
									//   paragraph does NOT end with a punctuation mark; e.g. "th" in the following string:
									// Driven by their desire to overcome their fear of missing out or let others down, people in Relentless
									//   mode respond quickly to interruptions. th
									string strLocalLastCharacter = fnArrSplitEachPara[0].Substring(fnArrSplitEachPara[0].Length - 1, 1);
									if (strLocalLastCharacter != ResourceLoader.ResolveString(1376140004) & strLocalLastCharacter != ResourceLoader.ResolveString(1376140629))
									{
										// A word whose letters are not all upper case means the
										// capital is an ordinary sentence start, so the position
										// of element 0 is used.
										if (fnArrSplitEachPara[intCounterPoint].ToUpper() != fnArrSplitEachPara[intCounterPoint])
										{
											strfirstword = fnArrSplitEachPara[0];
										}
										else
										{
											if (fnArrSplitEachPara.GetUpperBound(0) > intCounterPoint  +  1)
											{
												if (!string.IsNullOrEmpty(fnArrSplitEachPara[intCounterPoint  +  1]))
												{
													strfirstword = fnArrSplitEachPara[intCounterPoint + 1];
													lngAsciiCode = Convert.ToInt32(Convert.ToChar(fnArrSplitEachPara[intCounterPoint + 1].Substring(0, 1)));
													if (lngAsciiCode >= 97 & lngAsciiCode <= 122)
													{
														// A lower-case word that is not listed in
														// fnStrExclusionList, wrapped in delimiters, sets
														// blnCertainlyNotSplit. The flag is only ever set to
														// true here and never cleared.
														if (fnStrExclusionList.IndexOf(ResourceLoader.ResolveString(1376137167) + fnArrSplitEachPara[intCounterPoint + 1] + ResourceLoader.ResolveString(1376137167)) == -1)
														{
															blnCertainlyNotSplit = true;
														}
													}
													else if (!string.IsNullOrEmpty(fnArrSplitEachPara[intCounterPoint  +  1]))
													{
														strfirstword = fnArrSplitEachPara[intCounterPoint + 1];
													}
													else if (fnArrSplitEachPara.GetLength(0) > intCounterPoint  +  1)
													{
														strfirstword = fnArrSplitEachPara[intCounterPoint + 2];
													}
												}
											}
											else
											{
												strfirstword = fnArrSplitEachPara[0];
											}
										}
									}
									else
									{
										strfirstword = fnArrSplitEachPara[intCounterPoint];
									}
								}
								else
								{
									if (fnArrSplitEachPara.GetLength(0) > intCounterPoint + 1)
									{
										strfirstword = fnArrSplitEachPara[intCounterPoint + 1];
									}
									else
									{
										strfirstword = fnArrSplitEachPara[intCounterPoint];
									}
								}
							}
							else if (lngAsciiCode >= 97 & lngAsciiCode <= 122)
							{
								strfirstword = fnArrSplitEachPara[intCounterPoint];
								if (fnStrExclusionList.IndexOf(ResourceLoader.ResolveString(1376137167) + fnArrSplitEachPara[intCounterPoint] + ResourceLoader.ResolveString(1376137167)) == -1)
								{
									blnCertainlyNotSplit = true;
								}
								else
								{
									if (fnArrSplitEachPara.GetUpperBound(0) > intCounterPoint  +  1)
									{
										if (!string.IsNullOrEmpty(fnArrSplitEachPara[intCounterPoint  +  1]))
										{
											lngAsciiCode = Convert.ToInt32(Convert.ToChar(fnArrSplitEachPara[intCounterPoint + 1].Substring(0, 1)));
											if (lngAsciiCode >= 97 & lngAsciiCode <= 122)
											{
												if (fnStrExclusionList.IndexOf(ResourceLoader.ResolveString(1376137167) + fnArrSplitEachPara[intCounterPoint + 1] + ResourceLoader.ResolveString(1376137167)) == -1)
												{
													blnCertainlyNotSplit = true;
												}
											}
										}
									}
								}
							}
							else if (lngAsciiCode == '-' | lngAsciiCode == '\u2013')
							{
								// the dash in middle of the paragraph ( e.g. digital space - the new globalization, because there no
								//   capital start after it and it would be considered as the first
								//   letter after split (using a blank space). This is an attempt to try that scenario
								if (fnArrSplitEachPara.GetUpperBound(0) > 2)
								{
									strfirstword = fnArrSplitEachPara[intCounterPoint + 1];
								}
								else
								{
									strfirstword = fnArrSplitEachPara[intCounterPoint];
								}
							}
							else
							{
								strfirstword = fnArrSplitEachPara[0];
							}
						}
						else
						{
							strfirstword = fnArrSplitEachPara[0];
						}

						// As it is, the test only relies on location of first paragraph.
						lngFirstWordPosition = fnOrigStringText.IndexOf(strfirstword + ResourceLoader.ResolveString(1376139296)) + 1;
						// IndexOf returns -1 when the word is not found, so adding 1 gives 0. In
						// that case the search is repeated without the trailing string.
						if (lngFirstWordPosition == 0)
						{
							lngFirstWordPosition = fnOrigStringText.IndexOf(strfirstword) + 1;
						}
					}
					else
					{
						// A single-element split gives position 2.
						lngFirstWordPosition = 2;
					}

					if (lngFirstWordPosition > 0)
					{
						fnGetFirstCharacterForFontTest = lngFirstWordPosition;
					}
					else
					{
						// A default, therefore, of 1.
						fnGetFirstCharacterForFontTest = 1;
					}
				}
				else
				{
					fnGetFirstCharacterForFontTest = 1;
				}
			} catch  {
				fnGetFirstCharacterForFontTest = 1;
			}

			return fnGetFirstCharacterForFontTest;
		}

		/// <summary>
		/// The input is a string of 0/1 flags that is read as a decimal number, not as binary. For
		/// example, "101" becomes the integer 101 and maps to 20. Any string that is not a listed
		/// flag pattern returns 0, and non-numeric input throws from Convert.ToInt32.
		/// </summary>
		public int fnFormattingToByte(string strInput)
		{
			// Used to reduce ByteCondition_00 complexity by creating a byte between 1 and 32 for testing bold, italics, underline
			//  CAUTION:  fnLowerBound(:) for second dimension is set to zero, so
			//  That includes Underlines as 0: 000, 1: 001, 10: 010, 11: 011, 100: 100, 101: 101, 110: 110 and 111: 111, with
			//  Bold and Italics as referring to the first 3 bits and Bold + Italics + Underline as referring to the second 3 (i.e., 32-count).

			int fnFormattingToByte = 0;
			int intStringConvert = Convert.ToInt32(strInput);

			// The nested range tests only split the search; each leaf switch matches exact flag
			// patterns. Two-flag "11" gives 22 and five-flag "11111" gives 1.
			if (intStringConvert <= 1111)
			{
				if (intStringConvert <= 111)
				{
					if (intStringConvert <= 11)
					{
						switch (intStringConvert)
						{
							case 0:
								fnFormattingToByte = 32;
								break;
							case 1:
								fnFormattingToByte = 23;
								break;
							case 10:
								fnFormattingToByte = 24;
								break;
							case 11:
								fnFormattingToByte = 22;
								break;
						}
					}
					else
					{
						switch (intStringConvert)
						{
							case 100:
								fnFormattingToByte = 25;
								break;
							case 101:
								fnFormattingToByte = 20;
								break;
							case 110:
								fnFormattingToByte = 21;
								break;
							case 111:
								fnFormattingToByte = 19;
								break;
						}
					}
				}
				else if (intStringConvert <= 1011)
				{
					switch (intStringConvert)
					{
						case 1000:
							fnFormattingToByte = 27;
							break;
						case 1001:
							fnFormattingToByte = 15;
							break;
						case 1010:
							fnFormattingToByte = 16;
							break;
						case 1011:
							fnFormattingToByte = 13;
							break;
					}
				}
				else
				{
					switch (intStringConvert)
					{
						case 1100:
							fnFormattingToByte = 28;
							break;
						case 1101:
							fnFormattingToByte = 9;
							break;
						case 1110:
							fnFormattingToByte = 10;
							break;
						case 1111:
							fnFormattingToByte = 7;
							break;
					}
				}
			}
			else if (intStringConvert <= 10111)
			{
				if (intStringConvert <= 10011)
				{
					switch (intStringConvert)
					{
						case 10000:
							fnFormattingToByte = 29;
							break;
						case 10001:
							fnFormattingToByte = 17;
							break;
						case 10010:
							fnFormattingToByte = 18;
							break;
						case 10011:
							fnFormattingToByte = 14;
							break;
					}
				}
				else
				{
					switch (intStringConvert)
					{
						case 10100:
							fnFormattingToByte = 30;
							break;
						case 10101:
							fnFormattingToByte = 11;
							break;
						case 10110:
							fnFormattingToByte = 12;
							break;
						case 10111:
							fnFormattingToByte = 8;
							break;
					}
				}
			}
			else if (intStringConvert <= 11011)
			{
				switch (intStringConvert)
				{
					case 11000:
						fnFormattingToByte = 31;
						break;
					case 11001:
						fnFormattingToByte = 5;
						break;
					case 11010:
						fnFormattingToByte = 6;
						break;
					case 11011:
						fnFormattingToByte = 4;
						break;
				}
			}
			else
			{
				switch (intStringConvert)
				{
					case 11100:
						fnFormattingToByte = 26;
						break;
					case 11101:
						fnFormattingToByte = 2;
						break;
					case 11110:
						fnFormattingToByte = 3;
						break;
					case 11111:
						fnFormattingToByte = 1;
						break;
				}
			}

			return fnFormattingToByte;
		}

		/// <summary>
		/// Returns 25 for an opening glossary heading, 26 for a reference or abbreviation heading,
		/// 27 for an abbreviation-list heading and 0 otherwise. A result of 26 stores
		/// FnLngParaNumber in FnlngReferenceHeaderParagraphNumber, and 25 stores it in
		/// FnlngLocateAbbrevHeader.
		/// </summary>
		public int CheckKeyWords(string strWordIn, string strUpperCaseFirstWord, int lngParaSize, string strTheParaText, ref int FnlngLocateAbbrevHeader, ref int FnlngLocateGlossary, ref int FnlngReferenceHeaderParagraphNumber, int FnLngParaNumber, int lngTopExpected)
		{
			const int FNCONSTNONE = 0;
			const int FNCONSTGLOSSARY_OPEN = 25;
			const int FNCONSTREFERENCE = 26;
			const int FNCONSTABBREVIATION_LIST = 27;

			int lngLocalTest = FNCONSTNONE;
			string strNoteWordIn = strWordIn.ToUpper();

			switch (strNoteWordIn)
			{
				case More.WORDOPTION_GLOSSARY.TERM:
				case More.WORDOPTION_GLOSSARY.TERMS:
					// The first word, wrapped in delimiter strings, must appear in a resource word
					// list so that partial words do not match. The paragraph must also be shorter
					// than 70.
					if (ResourceLoader.ResolveString(1376142607).IndexOf(ResourceLoader.ResolveString(1376140962) + strUpperCaseFirstWord + ResourceLoader.ResolveString(1376140962)) > -1)
					{
						if (lngParaSize < 70)
						{
							lngLocalTest = FNCONSTGLOSSARY_OPEN;
						}
					}
					break;
				case More.WORDOPTION_GLOSSARY.ENTRY:
				case More.WORDOPTION_GLOSSARY.ENTRIES:
					if (ResourceLoader.ResolveString(1376142715).IndexOf(ResourceLoader.ResolveString(1376140962) + strUpperCaseFirstWord + ResourceLoader.ResolveString(1376140962)) > -1)
					{
						if (lngParaSize < 70)
						{
							lngLocalTest = FNCONSTGLOSSARY_OPEN;
						}
					}
					else if (lngParaSize < 20)
					{
						FnlngLocateGlossary = FnLngParaNumber;
					}
					break;
				case More.WORDOPTION_GLOSSARY.ABREVIATION:
				case More.WORDOPTION_GLOSSARY.ABREVIATIONS:
				case More.WORDOPTION_GLOSSARY.ACRONYM:
				case More.WORDOPTION_GLOSSARY.ACRONYMS:
				case More.WORDOPTION_GLOSSARY.UPPERCASED_ACRONYM:
					if (ResourceLoader.ResolveString(1376141999).IndexOf(ResourceLoader.ResolveString(1376140962) + strUpperCaseFirstWord + ResourceLoader.ResolveString(1376140962)) > -1)
					{
						if (lngParaSize < 70)
						{
							lngLocalTest = FNCONSTREFERENCE;
						}
					}
					else if (lngParaSize < 20)
					{
						FnlngLocateGlossary = FnLngParaNumber;
					}
					break;

				// Open reference for first paragraphs in doc only
				case More.WORDOPTION_REFERENCES.REFERENCELIST:
					if (lngParaSize < 70)
					{
						lngLocalTest = FNCONSTREFERENCE;
					}
					break;
				case More.WORDOPTION_GLOSSARY.GLOSSARY:
					if (lngParaSize < 30)
					{
						if (ResourceLoader.ResolveString(1376142034).IndexOf(ResourceLoader.ResolveString(1376140962) + strUpperCaseFirstWord + ResourceLoader.ResolveString(1376140962)) > -1)
						{
							// A glossary heading counts only when lngTopExpected is below 3 and
							// the paragraph contains the resource marker string.
							if (lngTopExpected < 3)
							{
								if (strTheParaText.IndexOf(ResourceLoader.ResolveString(1376141852)) != -1)
								{
									lngLocalTest = FNCONSTREFERENCE;
								}
							}
						}
					}
					break;
				case More.WORDOPTION_GLOSSARY.ABBREVIATIONS:
					if (lngParaSize < 40)
					{
						if (strTheParaText.IndexOf(ResourceLoader.ResolveString(1376142403)) > -1)
						{
							lngLocalTest = FNCONSTREFERENCE;
						}
						else if (strTheParaText.IndexOf(ResourceLoader.ResolveString(1376141920)) > -1)
						{
							lngLocalTest = FNCONSTREFERENCE;
						}
						else if (strTheParaText.IndexOf(ResourceLoader.ResolveString(1376141938)) > -1)
						{
							lngLocalTest = FNCONSTREFERENCE;
						}
					}
					break;
				case More.WORDOPTION_ABBREVIATIONS.ABBREVIATIONLIST:
				case More.WORDOPTION_ABBREVIATIONS.ABBREVIATIONLISTS:
				case More.WORDOPTION_ABBREVIATIONS.ABBRVLIST:
				case More.WORDOPTION_ABBREVIATIONS.ABBRVLISTS:
					if (lngParaSize < 30)
					{
						lngLocalTest = FNCONSTABBREVIATION_LIST;
					}
					break;
				default:
					if (lngParaSize < 30)
					{
						lngLocalTest = FNCONSTNONE;
					}
					break;
			}

			if (lngLocalTest == FNCONSTREFERENCE)
			{
				FnlngReferenceHeaderParagraphNumber = FnLngParaNumber;
			}
			else if (lngLocalTest == FNCONSTGLOSSARY_OPEN)
			{
				FnlngLocateAbbrevHeader = FnLngParaNumber;
			}

			return lngLocalTest;
		}

		// MAIN LOGIC
		public void ApplyParagraphLogic(int intNumberofParagraphs, int[] arrConfirmedType, ref int[,] arrLowerAndUpperTableBounds, ref int[,] arrByteConditions, ref int[,] arrIntegerConditions, ref int[] arrExpectedType, ref bool[] arrBooleanFormattedLikeParagraph)
		{
			// arrConfirmedType() (i.e., Word done) and arrExpectedType() start at position 0 and end at UBound
			// arrByteConditions() & arrIntegerConditions() start at position 1 and end at UBound
			// Remember, arrConfirmedType() is a function that pulls from two diverse functions and each must have a saftey check on upperbound, so that if one fails, the other will process.)
			const int NONE = 0;
			const int LIST_3P = 10;
			const int LI = 12;
			// ROW and ORIGINAL_P share the value 14, so downstream code cannot tell a demoted
			// table row from a plain paragraph.
			const int ROW = 14;
			const int ORIGINAL_P = 14;
			const int CAPTION = 16;
			const int ENCAPSULATING = 17;
			// FORMATTEDLIST is 0, so the LI test below needs column 0 of arrByteConditions to be
			// 0.
			const int FORMATTEDLIST = 0;

			int intLoopingCounter;

			// The paragraph arrays are read from index 1 up to intNumberofParagraphs, so every
			// array must hold at least intNumberofParagraphs + 1 rows.
			intLoopingCounter = 1;
			while (intLoopingCounter <= intNumberofParagraphs)
			{
				if (arrByteConditions[intLoopingCounter, 3] == 1)
				{
					if (arrByteConditions[intLoopingCounter, 2] == 0)
					{
						// The search starts two paragraphs ahead. Column 13 receives the distance
						// to the first later paragraph whose column 0 is not 1. If no such
						// paragraph exists before the end, column 13 keeps whatever value it
						// already had.
						int intNextStart = 2;
						while (intNextStart <= intNumberofParagraphs - intLoopingCounter)
						{
							if (arrByteConditions[intLoopingCounter + intNextStart, 0] != 1)
							{
								arrIntegerConditions[intLoopingCounter, 13] = intNextStart;
								break;
							}
							intNextStart++;
						}
					}
					else
					{
						arrIntegerConditions[intLoopingCounter, 13] = 1;
					}
				}
				else
				{
					arrIntegerConditions[intLoopingCounter, 13] = 1;
				}

				// Logic to add the encapsulating codes to table outside of table definition be before the encapsulating codes or after the encapsulating codes
				if (arrByteConditions[intLoopingCounter, 2] >= 1)
				{
					// The upper bound of arrIntegerConditions is checked before looking two
					// paragraphs ahead, so the last two paragraphs never read past the arrays.
					if (intLoopingCounter + 2 <= arrIntegerConditions.GetUpperBound(0))
					{
						// The paragraph two places on must either be outside a table or belong to
						// the next table number in column 9, and it must not be a caption. Only
						// then is this paragraph treated as the last row that closes its table.
						if ((arrByteConditions[intLoopingCounter + 2, 2] == 0 | arrIntegerConditions[intLoopingCounter + 2, 9] == arrIntegerConditions[intLoopingCounter, 9] + 1) & arrExpectedType[intLoopingCounter + 2] != CAPTION)
						{
							if (arrByteConditions[intLoopingCounter, 2] != 2)
							{
								// Values other than 2 are raised by 2, so 1 becomes 3; a value
								// already at 2 is left as it is. This keeps the encapsulating mark
								// distinct from the plain table mark that later passes test with
								// ">= 1".
								arrByteConditions[intLoopingCounter, 2] = arrByteConditions[intLoopingCounter, 2] + 2;
							}

							// This records the current paragraph as the upper bound of the table
							// numbered in column 9. That table number must be a valid row index of
							// arrLowerAndUpperTableBounds.
							arrLowerAndUpperTableBounds[(arrIntegerConditions[intLoopingCounter, 9]), 1] = intLoopingCounter;
							if (arrIntegerConditions[intLoopingCounter, 10] > 0)
							{
								int intShading = arrIntegerConditions[intLoopingCounter, 10];
								// The scan looks back at most 6 paragraphs. It passes over
								// captions, and over encapsulating rows that carry the same shading
								// in column 10. It stops at the first paragraph outside a
								// table, or at paragraph 0.
								for (int intCounterAlign = 1; intCounterAlign <= 6; intCounterAlign++)
								{
									// Check back looking for caption
									if (intLoopingCounter - intCounterAlign > 0)
									{
										if (arrExpectedType[intLoopingCounter - intCounterAlign] == CAPTION)
										{
											continue;
										}
										else if (arrExpectedType[intLoopingCounter - intCounterAlign] == ENCAPSULATING &&
											arrByteConditions[(intLoopingCounter - intCounterAlign), 2] >= 1 && intShading == arrIntegerConditions[(intLoopingCounter - intCounterAlign), 10])
										{
											continue;
										}
										else if (arrByteConditions[intLoopingCounter - intCounterAlign, 2] == 0)
										{
											// Every table-marked paragraph from just after the
											// non-table paragraph up to the current one is reset
											// to a plain ROW. This means a short run that has no
											// proper opening is not kept as encapsulated.
											for (int intReverseLooping = intLoopingCounter - intCounterAlign + 1; intReverseLooping <= intLoopingCounter; intReverseLooping++)
											{
												if (arrByteConditions[intReverseLooping, 2] >= 1)
												{
													arrByteConditions[intReverseLooping, 2] = 0;
													arrExpectedType[intReverseLooping] = ROW;
												}
											}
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
				intLoopingCounter++;
			}

			int lngLocalCounter2 = 1;
			while (lngLocalCounter2 <= intNumberofParagraphs)
			{
				if (arrExpectedType[lngLocalCounter2] == NONE)
				{
					// Checking that list increments; start with autonum or autosymbols
					if (arrByteConditions[lngLocalCounter2, 2] >= 1)
					{
						if (arrConfirmedType[lngLocalCounter2] == NONE)
						{
							// A list item needs both integer conditions 1 and 2 to be above 1.
							// Otherwise the table-marked paragraph falls back to ORIGINAL_P.
							if (arrIntegerConditions[lngLocalCounter2, 1] > 1 & arrIntegerConditions[lngLocalCounter2, 2] > 1 & arrByteConditions[lngLocalCounter2, 0] == FORMATTEDLIST)
							{
								arrExpectedType[lngLocalCounter2] = LI;
							}
							else
							{
								arrExpectedType[lngLocalCounter2] = ORIGINAL_P;
							}
						}
					}
					else
					{
						if (arrByteConditions[lngLocalCounter2, 1] == 3)
						{
							if (arrByteConditions[lngLocalCounter2, 4] == 1)
							{
								// Only column 14 values from 1 to 7 give LIST_3P. Values 8 to 10
								// leave the type at NONE until the check after this block, and
								// anything else becomes ORIGINAL_P.
								if (arrByteConditions[lngLocalCounter2, 14] >= 1 & arrByteConditions[lngLocalCounter2, 14] < 11)
								{
									if (arrByteConditions[lngLocalCounter2, 14] <= 7)
									{
										arrExpectedType[lngLocalCounter2] = LIST_3P;
									}
								}
								else
								{
									arrExpectedType[lngLocalCounter2] = ORIGINAL_P;
								}
							}
							else
							{
								arrExpectedType[lngLocalCounter2] = ORIGINAL_P;
							}
						}
						else
						{
							arrExpectedType[lngLocalCounter2] = ORIGINAL_P;
						}
					}
				}
				// After this check no paragraph from 1 to intNumberofParagraphs is left at NONE.
				if (arrExpectedType[lngLocalCounter2] == NONE)
				{
					arrExpectedType[lngLocalCounter2] = ORIGINAL_P;
				}

				lngLocalCounter2++;
			}
		}
	}
}
