using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace TorvoTor.PerfectIt.Tests
{
	public class Capitals
	{
		#region Events

		/// <summary>
		/// An event delegate this class will use when reporting on the progress of
		/// an individual test suite.
		/// </summary>
		public delegate void ProgressUpdateHandler(int count =0,
			int topValue =0, int proportionOfBar = 0, int countDirect = 0);

		/// <summary>
		/// The event that the host application should bind to. This will fire when
		/// the test suite is reporting on its progress. At this time the individual
		/// test suites do not report any output, so it is not art all bad practice
		/// to completely ignore this event, which means that there is no reference
		/// to the ProgressUpdateHandler in the example code.
		/// </summary>
		public event ProgressUpdateHandler OnProgressUpdated;

		#endregion

		#region Private Variables
		public StyleResults oStyle;

		private string strToCheck = string.Empty;
		#endregion

		#region Public Data
		public string strThingsInCaps;
		public string[,] arrCapsWithinCappedPhrases;
		#endregion

		/// <summary>
		/// Initializes a new instance of the Capitals class.
		/// </summary>
		public Capitals(string strToSearch)
		{
			strToCheck = strToSearch;
		}

		/// <summary>
		/// Check 19, capitalised phrases. A phrase is a run of capitalised words (a capital then a
		/// small letter, so acronyms and single letters are left out) in a body paragraph; a word at
		/// a sentence start says nothing about capitals, so it is dropped from the front of its run.
		/// The phrases, apart from entries of listOfAllAcronyms, and the capitalised definitions in
		/// definedPhrases go into strThingsInCaps, separator-delimited with a separator at each end
		/// (empty when there are none), and that list is returned. Unless blnNamesOnly is set, each
		/// phrase is then counted in every capitalisation it has in the body paragraphs, skipping
		/// sentence starts and all-capital forms, and each rarer form becomes a row against the
		/// commonest form (the first found on a tie), as in Abbreviations.GetInitialList: strings
		/// [rare form, common form, -, style-sheet note], counts [rare count, common count, -, 1 for
		/// a style-sheet row]. A style-sheet replacement is the common form of its phrase whatever
		/// the counts; style-sheet exclusions and one-word names that are also ordinary words
		/// (SmartCase.NamesThatAreNames) get no row. With blnNamesOnly the grids are left as given.
		/// </summary>
		public string GetInitialList(ref string[,] arrString, ref int[,] arrInt, int[] arrExpectedParas, string strListOfAllAcronyms, string strDefinedPhrases, string[] arrParagraphStrings, bool blnNamesOnly)
		{
			string strSep = ResourceLoader.ResolveString(1376140962);
			string strCapWord = @"\p{Lu}\p{Ll}\p{L}*(?:-\p{L}+)*";
			Regex rxCapRun = new Regex(@"(?<![\p{L}\p{N}])" + strCapWord + "(?: " + strCapWord + ")*");
			int intParas = Math.Min(arrParagraphStrings.Length, arrExpectedParas.Length);
			List<string> lstPhrases = new List<string>();

			if (OnProgressUpdated != null)
			{
				OnProgressUpdated(0, intParas, 25, 0);
			}
			for (int i = 1; i < intParas; i++)
			{
				if (OnProgressUpdated != null)
				{
					OnProgressUpdated(1, 0, 0, 0);
				}
				string strPara = BodyParagraph(arrExpectedParas[i], arrParagraphStrings[i]);
				if (strPara == null) continue;
				foreach (Match mRun in rxCapRun.Matches(strPara))
				{
					string strPhrase = mRun.Value;
					if (!BlnTestNoFullStop(strPara, mRun.Index))
					{
						int intSpace = strPhrase.IndexOf(' ');
						if (intSpace == -1) continue;
						strPhrase = strPhrase.Substring(intSpace + 1);
					}
					if (!string.IsNullOrEmpty(strListOfAllAcronyms) && strListOfAllAcronyms.IndexOf(strSep + strPhrase + strSep) > -1) continue;
					if (!lstPhrases.Contains(strPhrase)) lstPhrases.Add(strPhrase);
				}
			}
			if (!string.IsNullOrEmpty(strDefinedPhrases))
			{
				foreach (string strDefined in strDefinedPhrases.Split(new string[] { strSep }, StringSplitOptions.RemoveEmptyEntries))
				{
					string strPhrase = strDefined.Trim();
					if (strPhrase != strPhrase.ToLower() && !lstPhrases.Contains(strPhrase)) lstPhrases.Add(strPhrase);
				}
			}
			strThingsInCaps = lstPhrases.Count == 0 ? string.Empty : strSep + string.Join(strSep, lstPhrases) + strSep;
			if (blnNamesOnly)
			{
				return strThingsInCaps;
			}

			// Style-sheet exclusions are '¬'-separated; replacements (column 1 of arrFindReplace)
			// are the preferred capitalisations, keyed here by their upper-case form.
			string strExcluded = "¬";
			Dictionary<string, int> dicStyleRow = new Dictionary<string, int>();
			if (oStyle != null && oStyle.BespokeExists)
			{
				if (!string.IsNullOrEmpty(oStyle.strExclude)) strExcluded += oStyle.strExclude.ToUpper() + "¬";
				if (oStyle.arrFindReplace != null)
				{
					for (int j = 0; j <= oStyle.arrFindReplace.GetUpperBound(0); j++)
					{
						if (!string.IsNullOrEmpty(oStyle.arrFindReplace[j, 1]) && !dicStyleRow.ContainsKey(oStyle.arrFindReplace[j, 1].ToUpper()))
						{
							dicStyleRow.Add(oStyle.arrFindReplace[j, 1].ToUpper(), j);
						}
					}
				}
			}
			string strNames = ";" + SmartCase.NamesThatAreNames.ToUpper();
			List<string> lstSearch = new List<string>();
			foreach (string strPhrase in lstPhrases)
			{
				string strKey = strPhrase.ToUpper();
				if (strNames.IndexOf(";" + strKey + ";") == -1 && !lstSearch.Contains(strKey)) lstSearch.Add(strKey);
			}
			foreach (string strKey in dicStyleRow.Keys)
			{
				if (!lstSearch.Contains(strKey)) lstSearch.Add(strKey);
			}
			lstSearch.RemoveAll(strKey => strExcluded.IndexOf("¬" + strKey + "¬") > -1);

			// Every form met, in the order found, with its count, under the upper-case phrase.
			Dictionary<string, List<string>> dicForms = new Dictionary<string, List<string>>();
			Dictionary<string, int> dicCounts = new Dictionary<string, int>();
			if (lstSearch.Count > 0)
			{
				// Longest first, so that a phrase inside a longer one does not take its place.
				lstSearch.Sort((a, b) => b.Length.CompareTo(a.Length));
				List<string> lstEscaped = lstSearch.ConvertAll(strKey => Regex.Escape(strKey));
				Regex rxForms = new Regex(@"(?<![\p{L}\p{N}])(?:" + string.Join("|", lstEscaped) + @")(?![\p{L}\p{N}])", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
				if (OnProgressUpdated != null)
				{
					OnProgressUpdated(0, intParas, 25, 0);
				}
				for (int i = 1; i < intParas; i++)
				{
					if (OnProgressUpdated != null)
					{
						OnProgressUpdated(1, 0, 0, 0);
					}
					string strPara = BodyParagraph(arrExpectedParas[i], arrParagraphStrings[i]);
					if (strPara == null) continue;
					foreach (Match mForm in rxForms.Matches(strPara))
					{
						if (mForm.Value == mForm.Value.ToUpper() || !BlnTestNoFullStop(strPara, mForm.Index)) continue;
						string strKey = mForm.Value.ToUpper();
						if (!dicForms.ContainsKey(strKey)) dicForms.Add(strKey, new List<string>());
						if (!dicCounts.ContainsKey(mForm.Value))
						{
							dicForms[strKey].Add(mForm.Value);
							dicCounts.Add(mForm.Value, 0);
						}
						dicCounts[mForm.Value]++;
					}
				}
			}

			List<string[]> lstRowStrings = new List<string[]>();
			List<int[]> lstRowCounts = new List<int[]>();
			foreach (KeyValuePair<string, List<string>> kvForms in dicForms)
			{
				string strCommon = kvForms.Value[0];
				int intStyle = 0;
				string strNote = null;
				if (dicStyleRow.ContainsKey(kvForms.Key))
				{
					int j = dicStyleRow[kvForms.Key];
					strCommon = oStyle.arrFindReplace[j, 1];
					intStyle = 1;
					if (oStyle.arrFindReplace.GetUpperBound(1) >= 2) strNote = oStyle.arrFindReplace[j, 2];
				}
				else
				{
					foreach (string strForm in kvForms.Value)
					{
						if (dicCounts[strForm] > dicCounts[strCommon]) strCommon = strForm;
					}
				}
				int intCommon = dicCounts.ContainsKey(strCommon) ? dicCounts[strCommon] : 0;
				foreach (string strForm in kvForms.Value)
				{
					if (strForm == strCommon) continue;
					lstRowStrings.Add(new string[] { strForm, strCommon, null, strNote });
					lstRowCounts.Add(new int[] { dicCounts[strForm], intCommon, 0, intStyle });
				}
			}
			arrString = MultiArrayAdjuster.ToGrid(lstRowStrings, 4);
			arrInt = MultiArrayAdjuster.ToGrid(lstRowCounts, 4);
			return strThingsInCaps;
		}

		/// <summary>
		/// The paragraph text with a paragraph mark in front, so that its first word counts as a
		/// sentence start, when the paragraph is body text (a paragraph, bullet or list item);
		/// otherwise null.
		/// </summary>
		private string BodyParagraph(int intType, string strParagraph)
		{
			if (string.IsNullOrEmpty(strParagraph)) return null;
			switch (intType)
			{
				case ParagraphTypes.intExpectedParagraph:
				case ParagraphTypes.intConfirmedParagraph:
				case ParagraphTypes.intExpectedBullet:
				case ParagraphTypes.intExpectedNumberedList:
					return "\r" + strParagraph;
			}
			return null;
		}

		/// <summary>
		/// Checks whether a full stop has recently been seen.
		/// </summary>
		public bool BlnTestNoFullStop(string strToCheck, int iPointWhereStart)
		{
			// Returns true when no sentence break is found within the four characters before
			// iPointWhereStart, or when a letter or comma comes first.
			bool fnOutValue = true;
			// Looks back at most four characters, stopping at the first letter, foreign letter or
			// control character.
			int intThisPoint = 1; // just checks back 4 characters
			while (intThisPoint <= 4)
			{
				if ((iPointWhereStart - intThisPoint) >= 0)
				{
					string strCheckCharacter = strToCheck.Substring(iPointWhereStart - intThisPoint, 1);
					strCheckCharacter = strCheckCharacter.ToUpper();
					TextAdjuster xCheckCharacter = new TextAdjuster(strCheckCharacter);

					if (xCheckCharacter.IsCharacterLowercase())
					{
						break;
					}
					if (xCheckCharacter.IsCharacterUppercase())
					{
						break;
					}
					if (xCheckCharacter.IsCharacterForeignLetter())
					{
						break;
					}
					int iThisCharNumeral = System.Convert.ToInt32(System.Convert.ToChar(strCheckCharacter));
					// A control character such as a line or paragraph break counts as a sentence
					// break.
					if (iThisCharNumeral < 32)
					{
						fnOutValue = false;
						break;
					}
					else
					{
						switch (iThisCharNumeral)
						{
							case 32:
								break;
							case 33: // "!"
								return false;
							// A closing bracket counts as a break after a digit or a single
							// letter. After two letters it counts as a break only if the pair are
							// Roman letters; otherwise a capital is treated as unexpected.
							case 41:
								// Needs at least one character before the bracket; with three or
								// fewer characters before the start, the bracket is treated as a
								// break.
								if (iPointWhereStart > 3 && iPointWhereStart - intThisPoint - 1 >= 0)
								{
									strCheckCharacter = strToCheck.Substring(iPointWhereStart - intThisPoint - 1, 1);
									strCheckCharacter = strCheckCharacter.ToUpper();
									xCheckCharacter = new TextAdjuster(strCheckCharacter);
									if (xCheckCharacter.IsCharacterNumeric())
									{
										return false;
									}
									else
									{
										if (xCheckCharacter.IsCharacterLowercase() | xCheckCharacter.IsCharacterUppercase())
										{
											if (iPointWhereStart - intThisPoint - 2 >= 0)
											{
												string strNext = strToCheck.Substring(iPointWhereStart - intThisPoint - 2, 1).ToUpper();
												xCheckCharacter = new TextAdjuster(strNext);
												if (xCheckCharacter.IsCharacterLowercase() | xCheckCharacter.IsCharacterUppercase())
												{

													strNext += strCheckCharacter;

													xCheckCharacter = new TextAdjuster(strNext);
													if (xCheckCharacter.LettersAllRoman())
													{
														return false;
													}
													else
													{
														return true;
													}
												}
												else
												{
													return false;
												}
											} // If PointWhereStart - intThisPoint - 2 >= 0 Then ... Else it's too soon, and is probably fine
										} // If xChecker.IsCharacterLowercase | xChecker.IsCharacterUppercase Then
									}
								} // iPointWhereStart > 3
								else
								{
									return false;
								}
								break;
							case 44:
								return true;
							case 45:
								break;
							case 46:
								return false;
							case 58:
								return false;
							case 63:
								return false;
							// 8230 is the single-character ellipsis, which counts as a sentence
							// end like the full stop, colon and question mark.
							case 8230:
								return false;
						}
					}

				} // If PointWhereStart - intThisPoint >= 0 Then
				intThisPoint += 1;
			}

			return fnOutValue;
		}
	}
}
