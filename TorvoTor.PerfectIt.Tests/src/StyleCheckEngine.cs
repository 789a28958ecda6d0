using System;
using System.IO;
using System.Reflection;
using System.Threading;
using TorvoTor.PerfectIt.Tests;
using NetSpell.SpellChecker.Dictionary;

/// <summary>
/// Checks one paragraph type at a time for consistent ending punctuation (tests 21 and 22) or
/// first-word capitalisation (tests 23 and 24). All per-paragraph arrays are indexed from 1, and
/// slot 0 is never a paragraph.
/// </summary>
internal sealed class StyleCheckEngine
{
	/// <summary>
	/// Must be set before CheckText runs: BespokeExists is read at the start, and arrSettings is
	/// read whenever bespoke settings exist.
	/// </summary>
	public StyleResults Results;

	/// <summary>
	/// Holds every callback added through AddProgress as one multicast delegate. It is null when
	/// none are registered, which is why CheckText tests it before each call.
	/// </summary>
	private ProgressCallback progress;

	private string documentText = string.Empty;

	/// <summary>
	/// CheckText first calls this with mode 0, the number of paragraphs it will scan as total and
	/// 100 as scale. It then calls it with mode 1 and all other arguments zero, once per scanned
	/// paragraph.
	/// </summary>
	public delegate void ProgressCallback(int mode = 0, int total = 0, int scale = 0, int extra = 0);

	public StyleCheckEngine(string documentText)
	{
		this.documentText = documentText;
	}

	/// <summary>
	/// Adds the callback without a lock. It combines the last value read with the new callback and
	/// stores the result only if the field still holds that value. If another thread changed the
	/// field in between, CompareExchange returns the newer value and the loop retries with it, so
	/// concurrent adds are not lost.
	/// </summary>
	public void AddProgress(ProgressCallback callback)
	{
		ProgressCallback current = progress;
		ProgressCallback original;
		do
		{
			original = current;
			ProgressCallback combined = (ProgressCallback)Delegate.Combine(original, callback);
			current = Interlocked.CompareExchange(ref progress, combined, original);
		}
		while (current != original);
	}

	/// <summary>
	/// Works like AddProgress, with Delegate.Remove inside the same retry loop. Removing a callback
	/// that is not registered leaves the delegate unchanged, and removing the last one sets the
	/// field to null.
	/// </summary>
	public void RemoveProgress(ProgressCallback callback)
	{
		ProgressCallback current = progress;
		ProgressCallback original;
		do
		{
			original = current;
			ProgressCallback reduced = (ProgressCallback)Delegate.Remove(original, callback);
			current = Interlocked.CompareExchange(ref progress, reduced, original);
		}
		while (current != original);
	}

	/// <summary>
	/// Runs in fixed stages that build on each other: per-paragraph sizes and capitalisation codes,
	/// a counting pass that sizes the group table, a filling pass that records each group's bounds,
	/// the choice of each group's expected value from settings or majority, and a per-paragraph
	/// comparison. Results go out through textResults and codeResults, one row per paragraph index,
	/// and the return value is always an empty string. In codes, column 0 is the group number, 1
	/// the found value, 2 the expected value, 3 the group's summary value and 4 the setting value.
	/// </summary>
	public string CheckText(ref string[,] textResults, ref int[,] codeResults, int[] paraTypes, int testId, int targetParaType, string phraseList, string[] paragraphTexts, int[] indents, int[] tableCells, bool[] boldBullets, int[] endPunctuation, int[] listTypes, string[] firstWords)
	{
		bool bespokeExists = Results.BespokeExists;
		// These are column indices into the groups table. Its other columns are 1 for start, 2 for
		// end, 3 and 4 for the previousNonBlank entries at the start, 5 for a flag marking an
		// unchecked majority, and 6 for the size flag.
		int punctuationColumn = 7;
		int caseColumn = 8;
		PunctuationSigns punctuationSigns = new PunctuationSigns();
		string[] punctuationSymbols = punctuationSigns.PunctuationSymbols(false);
		string[] punctuationNames = punctuationSigns.PresentPunctuationNames();
		// The last element of paraTypes is left out here. The grouping passes below stop at the
		// same index.
		int lastIndex = paraTypes.GetUpperBound(0) - 1;
		// Sized lastIndex + 1 so that indices 1 to lastIndex are valid. Paragraphs of other types
		// keep 0 in both arrays.
		int[] paraSizes = new int[lastIndex + 1];
		int[] caseTypes = new int[lastIndex + 1];
		WordDictionary dictionary = new WordDictionary();
		// The dictionary file sits beside the executing assembly: its code base URI is unescaped
		// to a local path and two resource strings are appended. Initialize must run before
		// IsItAName uses the dictionary.
		string dictionaryPath = Path.GetDirectoryName(Uri.UnescapeDataString(new UriBuilder(Assembly.GetExecutingAssembly().CodeBase).Path)) + ResourceLoader.ResolveString(1376139287);
		dictionaryPath += ResourceLoader.ResolveString(1376134096);
		dictionary.DictionaryFile = dictionaryPath;
		dictionary.Initialize();
		if (progress != null)
		{
			progress(0, lastIndex, 100);
		}
		for (int i = 1; i <= lastIndex; i++)
		{
			if (progress != null)
			{
				progress(1, 0, 0, 0);
			}
			if (paraTypes[i] == targetParaType)
			{
				TextAdjuster adjuster = new TextAdjuster(paragraphTexts[i]);
				if (!string.IsNullOrEmpty(paragraphTexts[i]))
				{
					paraSizes[i] = adjuster.GetParaSize(0);
				}
				else
				{
					paraSizes[i] = 0;
				}
				// Capitalisation codes are only needed for tests 23 and 24. A first word the
				// dictionary treats as a name, or a paragraph that starts with a listed phrase,
				// gets 0, and a 0 is never compared later.
				if (testId == 23 | testId == 24)
				{
					adjuster = new TextAdjuster(firstWords[i]);
					if (!adjuster.IsItAName(dictionary, documentText))
					{
						if (!ContainsPhrase(paragraphTexts[i], phraseList))
						{
							caseTypes[i] = ClassifyCapitalization(firstWords[i]);
						}
						else
						{
							caseTypes[i] = 0;
						}
					}
					else
					{
						caseTypes[i] = 0;
					}
				}
			}
		}
		// This counting pass applies the same grouping rules as the next pass, only so that the
		// group table can be sized exactly. A target-type paragraph starts a new group when none
		// is open, when its indent differs from the group's first indent by more than 3, or when
		// its list type, bold bullet or table cell differ. For example, with a group indent of 10,
		// a paragraph at 14 differs by 4 and starts a group, while one at 13 does not. Any other
		// type except 17 closes the group, and type 17 leaves it open. Both passes must keep
		// identical rules, or groupIndex can run past the table.
		bool inGroup = false;
		int groupIndent = 0;
		int groupListType = 0;
		bool groupBoldBullet = false;
		int groupTableCell = 0;
		int groupCount = 0;
		for (int i = 1; i <= lastIndex; i++)
		{
			if (paraTypes[i] == targetParaType)
			{
				bool startsGroup = false;
				if (!inGroup)
				{
					startsGroup = true;
				}
				else if (indents[i] - groupIndent > 3 | indents[i] - groupIndent < -3)
				{
					startsGroup = true;
				}
				else if (listTypes[i] != groupListType)
				{
					startsGroup = true;
				}
				else if (boldBullets[i] != groupBoldBullet)
				{
					startsGroup = true;
				}
				else if (tableCells[i] != groupTableCell)
				{
					startsGroup = true;
				}
				if (startsGroup)
				{
					inGroup = true;
					groupIndent = indents[i];
					groupListType = listTypes[i];
					groupTableCell = tableCells[i];
					groupBoldBullet = boldBullets[i];
					groupCount++;
				}
			}
			else if (paraTypes[i] != 17 && inGroup)
			{
				inGroup = false;
			}
		}
		// Row 0 is never a group and stays zero. Groups are numbered from 1, matching the count
		// above.
		int[,] groups = new int[groupCount + 1, 9];
		bool[] groupChecked = new bool[groupCount + 1];
		int[] groupSetting = new int[groupCount + 1];
		string[] groupSettingText = new string[groupCount + 1];
		bool newGroup = false;
		int groupIndex = 0;
		inGroup = false;
		GatherMethods gatherer = new GatherMethods();
		int[,] previousNonBlank = gatherer.intPreviousNonBlank(paraTypes, lastIndex);
		for (int i = 1; i <= lastIndex; i++)
		{
			if (paraTypes[i] == targetParaType)
			{
				newGroup = false;
				if (!inGroup)
				{
					newGroup = true;
				}
				else if (indents[i] - groupIndent > 3 | indents[i] - groupIndent < -3)
				{
					newGroup = true;
				}
				else if (listTypes[i] != groupListType)
				{
					newGroup = true;
				}
				else if (boldBullets[i] != groupBoldBullet)
				{
					newGroup = true;
				}
				else if (tableCells[i] != groupTableCell)
				{
					newGroup = true;
				}
				if (newGroup)
				{
					inGroup = true;
					groupIndent = indents[i];
					groupListType = listTypes[i];
					groupBoldBullet = boldBullets[i];
					groupTableCell = tableCells[i];
					groupIndex++;
					// Column 1 holds the group's first paragraph. Columns 3 and 4 copy that
					// paragraph's previousNonBlank row.
					groups[groupIndex, 1] = i;
					groups[groupIndex, 3] = previousNonBlank[i, 0];
					groups[groupIndex, 4] = previousNonBlank[i, 1];
				}
				// A group still open at the last paragraph, new or continued, has nothing to close
				// it, so its end is set here.
				if (i == lastIndex)
				{
					groups[groupIndex, 2] = i;
				}
				// Column 6 becomes 2 once any member has paraSize 3, and is 1 otherwise. It
				// decides which settings key is searched for the group later.
				if (paraSizes[i] == 3)
				{
					groups[groupIndex, 6] = 2;
				}
				else if (groups[groupIndex, 6] == 0)
				{
					groups[groupIndex, 6] = 1;
				}
			}
			else if (paraTypes[i] != 17)
			{
				// A non-target paragraph other than type 17 ends the group. The end is taken from
				// column 1 of that paragraph's previousNonBlank row, not simply from the index
				// before it.
				if (inGroup)
				{
					groups[groupIndex, 2] = previousNonBlank[i, 1];
					inGroup = false;
				}
			}
			// When a new group starts straight after another target-type group, the previous
			// group was never closed. Its end is filled from the current paragraph's previous
			// non-blank entry.
			if (inGroup)
			{
				if (groupIndex > 1)
				{
					if (groups[groupIndex - 1, 2] == 0)
					{
						groups[groupIndex - 1, 2] = previousNonBlank[i, 1];
					}
				}
			}
		}
		// One row per paragraph index. In texts, column 0 is a copy of the paragraph, 1 the
		// reported marker, 2 the marker written when a paragraph is excluded, and 3 the setting's
		// text.
		int[,] codes = new int[lastIndex + 1, 5];
		string[,] texts = new string[lastIndex + 1, 4];
		bool useMajority = false;
		int firstPara = 0;
		int lastPara = 0;
		// Picks each group's expected ending. The loop also visits row 0, whose start and end are
		// both 0.
		for (int groupNo = 0; groupNo <= groups.GetUpperBound(0); groupNo++)
		{
			if (testId == 21 | testId == 22)
			{
				useMajority = false;
				// Without bespoke settings, the majority is always used. With them, the key
				// searched depends on column 6. The first settings row whose column 0 contains
				// that key supplies the value from column 1 and optional text from column 2. A
				// missing row or a value of 0 falls back to the majority, and Convert.ToInt32
				// throws if column 1 holds text that is not a number.
				if (!bespokeExists)
				{
					useMajority = true;
				}
				else
				{
					if (groups[groupNo, 6] != 2)
					{
						int settingValue = 0;
						int settingRow = 0;
						for (int row = 0; row <= Results.arrSettings.GetUpperBound(0); row++)
						{
							if (string.IsNullOrEmpty(Results.arrSettings[row, 0]) == false)
							{
								if (Results.arrSettings[row, 0].IndexOf(ResourceLoader.ResolveString(1376133937)) > -1)
								{
									settingValue = Convert.ToInt32(Results.arrSettings[row, 1]);
									settingRow = row;
									break;
								}
							}
						}
						if (settingValue != 0)
						{
							groups[groupNo, punctuationColumn] = settingValue;
							groupChecked[groupNo] = true;
							groupSetting[groupNo] = settingValue;
							if (!string.IsNullOrEmpty(Results.arrSettings[settingRow, 2]))
							{
								groupSettingText[groupNo] = string.Copy(Results.arrSettings[settingRow, 2]);
							}
						}
						else
						{
							useMajority = true;
						}
					}
					else
					{
						int settingValue = 0;
						int settingRow = 0;
						for (int row = 0; row <= Results.arrSettings.GetUpperBound(0); row++)
						{
							if (string.IsNullOrEmpty(Results.arrSettings[row, 0]) == false)
							{
								if (Results.arrSettings[row, 0].IndexOf(ResourceLoader.ResolveString(1376133893)) > -1)
								{
									settingValue = Convert.ToInt32(Results.arrSettings[row, 1]);
									settingRow = row;
									break;
								}
							}
						}
						if (settingValue != 0)
						{
							groups[groupNo, punctuationColumn] = settingValue;
							groupChecked[groupNo] = true;
							groupSetting[groupNo] = settingValue;
							if (!string.IsNullOrEmpty(Results.arrSettings[settingRow, 2]))
							{
								groupSettingText[groupNo] = string.Copy(Results.arrSettings[settingRow, 2]);
							}
						}
						else
						{
							useMajority = true;
						}
					}
				}
				if (useMajority)
				{
					groups[groupNo, punctuationColumn] = PickBestCase(endPunctuation, paraTypes, groups, groupNo, true);
					// Only a majority of 11, 2, or 7 and above marks the group as checked. Any
					// other majority sets column 5, and every paragraph of that group is later
					// given the exclusion marker instead of being compared.
					if (groups[groupNo, punctuationColumn] == 11 | groups[groupNo, punctuationColumn] == 2 | groups[groupNo, punctuationColumn] >= 7)
					{
						groupChecked[groupNo] = true;
					}
					else
					{
						groups[groupNo, 5] = 1;
					}
				}
			}
			// firstPara is the first group's start and lastPara is the last group's end. The scan
			// below therefore covers everything between them, including paragraphs outside any
			// group, which the group search then skips.
			if (groupNo == 1)
			{
				firstPara = groups[groupNo, 1];
			}
			lastPara = groups[groupNo, 2];
		}
		bool inconsistencyFound = false;
		if (testId == 21 | testId == 22)
		{
			// For each paragraph, the containing group is found by a linear search over the table.
			// inconsistencyFound is reset at each group's first paragraph, so it tells whether a
			// mismatch was already reported earlier in the same group.
			for (int para = firstPara; para <= lastPara; para++)
			{
				bool found = false;
				int groupStart = 0;
				int groupEnd = 0;
				int groupNo = 0;
				for (int candidate = 0; candidate <= groups.GetUpperBound(0); candidate++)
				{
					groupStart = groups[candidate, 1];
					groupEnd = groups[candidate, 2];
					if (para >= groupStart)
					{
						if (para <= groupEnd)
						{
							found = true;
							groupNo = candidate;
							if (para == groupStart)
							{
								inconsistencyFound = false;
							}
							break;
						}
					}
				}
				if (found)
				{
					if (groupChecked[groupNo])
					{
						// Only endings of 2 or of 7 and above are compared. A paragraph with any
						// other ending in a checked group is excluded with the marker and group 0.
						if (endPunctuation[para] == 2 | endPunctuation[para] >= 7)
						{
							if (paraTypes[para] != 17)
							{
								bool mismatch = false;
								// Endings whose codes add up to 18 count as equal unless one of
								// them is 11. Expected 8 and found 10 sum to 18 and do not
								// mismatch. Expected 7 and found 11 also sum to 18 but mismatch
								// because of the 11. Expected 2 and found 8 sum to 10 and
								// mismatch.
								if (endPunctuation[para] != groups[groupNo, punctuationColumn])
								{
									if (groups[groupNo, punctuationColumn] + endPunctuation[para] != 18)
									{
										mismatch = true;
									}
									else if (groups[groupNo, punctuationColumn] == 11)
									{
										mismatch = true;
									}
									else if (endPunctuation[para] == 11)
									{
										mismatch = true;
									}
								}
								codes[para, 0] = groupNo;
								codes[para, 1] = endPunctuation[para];
								codes[para, 2] = groups[groupNo, punctuationColumn];
								codes[para, 4] = groupSetting[groupNo];
								texts[para, 0] = string.Copy(paragraphTexts[para]);
								if (!string.IsNullOrEmpty(groupSettingText[groupNo]))
								{
									texts[para, 3] = string.Copy(groupSettingText[groupNo]);
								}
								if (mismatch)
								{
									// Whether a mismatch is reported depends on position. A
									// paragraph before the one previousNonBlank gives for the
									// group's end is always reported, while the group's end and
									// that paragraph follow their own rules below.
									bool report = false;
									if (para < previousNonBlank[groupEnd, 1])
									{
										report = true;
									}
									else if (para == groupEnd)
									{
										// At the group's last paragraph, with an ending other than
										// 2, an expected 2 or 11 is reported. For the other listed
										// expected values, an earlier reported mismatch excludes
										// this paragraph. Otherwise the group's expected value
										// becomes 2 and this paragraph is reported; if it ends in
										// 10 or 8, the earlier members ending in 8 or 10 are
										// excluded.
										if (endPunctuation[para] != 2)
										{
											if (groups[groupNo, punctuationColumn] == 2 | groups[groupNo, punctuationColumn] == 11)
											{
												report = true;
											}
											else if (groups[groupNo, punctuationColumn] == 10 | groups[groupNo, punctuationColumn] == 8 | groups[groupNo, punctuationColumn] == 5 | groups[groupNo, punctuationColumn] == 9 | groups[groupNo, punctuationColumn] == 7)
											{
												if (inconsistencyFound)
												{
													report = false;
													texts[para, 2] = ResourceLoader.ResolveString(1376133896);
													codes[para, 0] = 0;
												}
												else
												{
													groups[groupNo, punctuationColumn] = 2;
													codes[para, 2] = groups[groupNo, punctuationColumn];
													report = true;
													if (endPunctuation[para] == 10 | endPunctuation[para] == 8)
													{
														for (int k = groupStart; k < groupEnd; k++)
														{
															if (endPunctuation[k] == 8)
															{
																texts[k, 2] = ResourceLoader.ResolveString(1376133896);
																codes[k, 0] = 0;
															}
															else if (endPunctuation[k] == 10)
															{
																texts[k, 2] = ResourceLoader.ResolveString(1376133896);
																codes[k, 0] = 0;
															}
														}
													}
												}
											}
										}
										else if (groups[groupNo, punctuationColumn] != 11)
										{
											// A last paragraph ending in 2 is excluded unless the
											// group expects 11. With 11, it is reported only if an
											// earlier mismatch was reported in the group.
											report = false;
											texts[para, 2] = ResourceLoader.ResolveString(1376133896);
											codes[para, 0] = 0;
										}
										else if (inconsistencyFound)
										{
											report = true;
										}
										else
										{
											report = false;
											texts[para, 2] = ResourceLoader.ResolveString(1376133896);
											codes[para, 0] = 0;
										}
									}
									else if (para == previousNonBlank[groupEnd, 1])
									{
										// At the paragraph previousNonBlank gives for the group's
										// end, an ending other than 8 or 10 is reported. With 8 or
										// 10 and an expected value other than 2, there are three
										// outcomes. Without an earlier mismatch it is not
										// reported, and it is also excluded when it is not the
										// group's first paragraph and the last paragraph does not
										// end in 11. After an earlier mismatch, an expected 9 or 7
										// leaves it unreported, and any other value reports it.
										if (endPunctuation[para] != 8 & endPunctuation[para] != 10)
										{
											report = true;
										}
										else if (groups[groupNo, punctuationColumn] != 2)
										{
											if (!inconsistencyFound)
											{
												report = false;
												if (para != groupStart)
												{
													if (endPunctuation[groupEnd] != 11)
													{
														texts[para, 2] = ResourceLoader.ResolveString(1376133896);
														codes[para, 0] = 0;
													}
												}
											}
											else if (groups[groupNo, punctuationColumn] == 9 | groups[groupNo, punctuationColumn] == 7)
											{
												report = false;
											}
											else
											{
												report = true;
											}
										}
										else if (inconsistencyFound)
										{
											report = true;
										}
										else
										{
											report = false;
											texts[para, 2] = ResourceLoader.ResolveString(1376133896);
											codes[para, 0] = 0;
										}
									}
									else
									{
										report = true;
									}
									// A reported mismatch sets the flag that later paragraphs of
									// the group consult. An unreported one has its found value
									// overwritten with the expected value, so the summary below
									// does not count it as differing.
									if (report)
									{
										inconsistencyFound = true;
										texts[para, 1] = ResourceLoader.ResolveString(1376133988);
									}
									else
									{
										codes[para, 1] = codes[para, 2];
									}
								}
								else if (para == groupEnd)
								{
									// A matching last paragraph in a group that already had a
									// reported mismatch is excluded when any earlier member
									// recorded a found value of 7, 9, 8 or 10.
									if (inconsistencyFound)
									{
										for (int k = groupStart; k < groupEnd; k++)
										{
											if (codes[k, 1] != 0)
											{
												if (codes[k, 1] == 7)
												{
													texts[para, 2] = ResourceLoader.ResolveString(1376133896);
												}
												else if (codes[k, 1] == 9)
												{
													texts[para, 2] = ResourceLoader.ResolveString(1376133896);
												}
												else if (codes[k, 1] == 8)
												{
													texts[para, 2] = ResourceLoader.ResolveString(1376133896);
												}
												else if (codes[k, 1] == 10)
												{
													texts[para, 2] = ResourceLoader.ResolveString(1376133896);
												}
												if (texts[para, 2] == ResourceLoader.ResolveString(1376133896))
												{
													codes[para, 0] = 0;
												}
											}
										}
									}
								}
								else if (groups[groupNo, punctuationColumn] + endPunctuation[para] == 18)
								{
									if (groups[groupNo, punctuationColumn] != 11)
									{
										if (endPunctuation[para] != 11)
										{
											if (inconsistencyFound)
											{
												if (groups[groupNo, punctuationColumn] == 10 | groups[groupNo, punctuationColumn] == 8)
												{
													codes[para, 0] = 0;
													texts[para, 2] = ResourceLoader.ResolveString(1376133896);
												}
											}
										}
									}
								}
							}
						}
						else
						{
							codes[para, 0] = 0;
							texts[para, 2] = ResourceLoader.ResolveString(1376133896);
						}
					}
					else
					{
						codes[para, 0] = 0;
						texts[para, 2] = ResourceLoader.ResolveString(1376133896);
					}
				}
			}
			// Column 0 marks each group that still has at least one paragraph row. Column 1
			// receives the found value of the lowest-numbered paragraph in that group whose found
			// and expected values differ, or stays 0 if none differ.
			int[,] groupSummary = new int[groups.GetUpperBound(0) + 1, 2];
			for (int index = 0; index <= codes.GetUpperBound(0); index++)
			{
				if (codes[index, 0] > 0)
				{
					groupSummary[codes[index, 0], 0] = 1;
				}
			}
			for (int groupKey = 0; groupSummary.GetUpperBound(0) >= groupKey; groupKey++)
			{
				if (groupSummary[groupKey, 0] > 0)
				{
					for (int index = 0; codes.GetUpperBound(0) >= index; index++)
					{
						if (groupKey == codes[index, 0])
						{
							if (codes[index, 1] != codes[index, 2])
							{
								groupSummary[groupKey, 1] = codes[index, 1];
								break;
							}
						}
					}
				}
			}
			// Every row of a group then carries that summary in codes column 3.
			for (int index = 0; index <= codes.GetUpperBound(0); index++)
			{
				if (codes[index, 0] > 0)
				{
					int groupKey = codes[index, 0];
					codes[index, 3] = groupSummary[groupKey, 1];
				}
			}
		}
		// Case checking starts at group 1, so row 0 gets no expected value. Settings are looked up
		// as for punctuation, but a stored 1 becomes 3 and a stored 2 becomes 4. These are the
		// codes ClassifyCapitalization gives to all-lowercase words and to a capital followed by a
		// lowercase letter.
		if (testId == 23 | testId == 24)
		{
			for (int groupNo = 1; groupNo <= groups.GetUpperBound(0); groupNo++)
			{
				if (!bespokeExists)
				{
					groups[groupNo, caseColumn] = PickBestCase(caseTypes, paraTypes, groups, groupNo, false);
				}
				else if (groups[groupNo, 6] != 2)
				{
					int settingValue = 0;
					int settingRow = 0;
					for (int row = 0; row <= Results.arrSettings.GetUpperBound(0); row++)
					{
						if (string.IsNullOrEmpty(Results.arrSettings[row, 0]) == false)
						{
							if (Results.arrSettings[row, 0].IndexOf(ResourceLoader.ResolveString(1376133937)) > -1)
							{
								settingValue = Convert.ToInt32(Results.arrSettings[row, 1]);
								settingRow = row;
								if (settingValue == 1)
								{
									settingValue = 3;
								}
								else if (settingValue == 2)
								{
									settingValue = 4;
								}
								break;
							}
						}
					}
					if (settingValue != 0)
					{
						groups[groupNo, caseColumn] = settingValue;
						groupSetting[groupNo] = settingValue;
						if (!string.IsNullOrEmpty(Results.arrSettings[settingRow, 2]))
						{
							groupSettingText[groupNo] = string.Copy(Results.arrSettings[settingRow, 2]);
						}
					}
					else
					{
						groups[groupNo, caseColumn] = PickBestCase(caseTypes, paraTypes, groups, groupNo, false);
					}
				}
				else
				{
					int settingValue = 0;
					int settingRow = 0;
					for (int row = 0; row <= Results.arrSettings.GetUpperBound(0); row++)
					{
						if (string.IsNullOrEmpty(Results.arrSettings[row, 0]) == false)
						{
							if (Results.arrSettings[row, 0].IndexOf(ResourceLoader.ResolveString(1376133893)) > -1)
							{
								settingValue = Convert.ToInt32(Results.arrSettings[row, 1]);
								settingRow = row;
								if (settingValue == 1)
								{
									settingValue = 3;
								}
								else if (settingValue == 2)
								{
									settingValue = 4;
								}
								break;
							}
						}
					}
					if (settingValue != 0)
					{
						groups[groupNo, caseColumn] = settingValue;
						groupSetting[groupNo] = settingValue;
						if (!string.IsNullOrEmpty(Results.arrSettings[settingRow, 2]))
						{
							groupSettingText[groupNo] = string.Copy(Results.arrSettings[settingRow, 2]);
						}
					}
					else
					{
						groups[groupNo, caseColumn] = PickBestCase(caseTypes, paraTypes, groups, groupNo, false);
					}
				}
			}
			// firstPara stays 0 when the table has no group after row 0, and the scan is then
			// skipped.
			if (firstPara > 0)
			{
				for (int para = firstPara; para <= lastPara; para++)
				{
					bool found = false;
					int groupStart = 0;
					int groupEnd = 0;
					int groupNo = 0;
					for (int candidate = 0; candidate <= groups.GetUpperBound(0); candidate++)
					{
						groupStart = groups[candidate, 1];
						groupEnd = groups[candidate, 2];
						if (para >= groupStart)
						{
							if (para <= groupEnd)
							{
								found = true;
								groupNo = candidate;
								break;
							}
						}
					}
					if (found)
					{
						if (paraTypes[para] != 17)
						{
							// Only codes above 2 other than 5, that is 3 and 4, are compared.
							// Numeric first words (1) and all-uppercase first words (2) are never
							// reported.
							if (caseTypes[para] != 0)
							{
								if (caseTypes[para] != 5)
								{
									if (caseTypes[para] > 2)
									{
										codes[para, 0] = groupNo;
										codes[para, 1] = caseTypes[para];
										codes[para, 2] = groups[groupNo, caseColumn];
										codes[para, 4] = groupSetting[groupNo];
										texts[para, 0] = string.Copy(paragraphTexts[para]);
										if (!string.IsNullOrEmpty(groupSettingText[groupNo]))
										{
											texts[para, 3] = string.Copy(groupSettingText[groupNo]);
										}
										if (caseTypes[para] != groups[groupNo, caseColumn])
										{
											// The mismatch is dropped when the same first word,
											// spelled exactly alike, occurs elsewhere in the group
											// before the scan meets either of two things: a
											// differently cased copy of the word, or a non-17
											// paragraph whose code is 3 or 4 and differs from the
											// expected one. Either of those ends the scan and
											// keeps the mismatch. The exact-duplicate test also
											// looks at paragraphs of type 17.
											bool skip = false;
											string firstWord = string.Copy(firstWords[para]);
											for (int other = groupStart; other <= groupEnd; other++)
											{
												if (other != para)
												{
													if (firstWord == firstWords[other])
													{
														skip = true;
													}
													else if (paraTypes[other] != 17)
													{
														if (firstWord.ToUpper() == firstWords[other].ToUpper())
														{
															skip = false;
															break;
														}
														else if (caseTypes[other] == groups[groupNo, caseColumn])
														{
														}
														else if (caseTypes[other] != 0)
														{
															if (caseTypes[other] > 2)
															{
																if (caseTypes[other] != 5)
																{
																	skip = false;
																	break;
																}
															}
														}
													}
												}
											}
											if (!skip)
											{
												// A first word coded 4 is a candidate for exclusion
												// when the paragraph's first two words both start
												// with a character code from 65 to 90. Split with a
												// null separator array splits on white space, and an
												// upper bound above 0 means there are at least two
												// pieces.
												if (caseTypes[para] == 4)
												{
													string[] words = paragraphTexts[para].Split((char[])null);
													if (words.GetUpperBound(0) > 0)
													{
														if (!string.IsNullOrEmpty(words[0]))
														{
															int charCode = Convert.ToInt32(Convert.ToChar(words[0].Substring(0, 1)));
															if (charCode > 64)
															{
																if (charCode < 91)
																{
																	if (!string.IsNullOrEmpty(words[1]))
																	{
																		charCode = Convert.ToInt32(Convert.ToChar(words[1].Substring(0, 1)));
																		if (charCode > 64)
																		{
																			if (charCode < 91)
																			{
																				skip = true;
																			}
																		}
																	}
																}
															}
														}
													}
												}
												if (skip)
												{
													// The candidate stands only if no other non-17
													// paragraph in the group has a code of 3 or 4 that
													// differs from the expected one.
													for (int other = groupStart; other <= groupEnd; other++)
													{
														if (other != para)
														{
															if (paraTypes[other] != 17)
															{
																if (caseTypes[other] == groups[groupNo, caseColumn])
																{
																}
																else if (caseTypes[other] == 0)
																{
																}
																else if (caseTypes[other] > 2)
																{
																	if (caseTypes[other] != 5)
																	{
																		skip = false;
																		break;
																	}
																}
															}
														}
													}
												}
												if (!skip)
												{
													texts[para, 1] = ResourceLoader.ResolveString(1376133988);
												}
											}
											// A suppressed mismatch clears the row's group, found,
											// expected and setting codes and its copied text, so
											// nothing is returned for it.
											if (skip)
											{
												codes[para, 0] = 0;
												codes[para, 1] = 0;
												codes[para, 2] = 0;
												codes[para, 4] = 0;
												texts[para, 0] = string.Empty;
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
		// Rows compared against a settings value are cleared when the found value equals the
		// expected one, so paragraphs that already follow the setting produce no entry. Rows
		// compared against a majority stay, with equal found and expected values.
		for (int index = 0; index <= codes.GetUpperBound(0); index++)
		{
			if (codes[index, 4] > 0)
			{
				if (codes[index, 1] == codes[index, 2])
				{
					codes[index, 0] = 0;
					codes[index, 1] = 0;
					codes[index, 2] = 0;
					codes[index, 4] = 0;
					texts[index, 0] = string.Empty;
				}
			}
		}
		// The caller's arrays are replaced by the newly built ones.
		textResults = texts;
		codeResults = codes;
		return string.Empty;
	}

	/// <summary>
	/// Returns true when the paragraph begins with an entry of phrases, which is one string
	/// searched with IndexOf. The first word, stripped of leading punctuation, is prefixed with
	/// resource string 1376140962. A reduced form of it, with two further strings removed, must
	/// occur somewhere before any fuller test is made. A single-word paragraph then matches on that
	/// alone. Otherwise the unreduced word is tried with 1376140962 after it. Then words are
	/// appended one by one with 1376139296 between them, with trailing punctuation removed at the
	/// last word, until the growing phrase followed by 1376140962 occurs. Null or empty text or
	/// phrases give false.
	/// </summary>
	public bool ContainsPhrase(string text, string phrases)
	{
		bool found = false;
		if (!string.IsNullOrEmpty(phrases))
		{
			if (!string.IsNullOrEmpty(text))
			{
				string[] words = text.Split((char[])null);
				TextAdjuster adjuster = new TextAdjuster(words[0]);
				string phrase = ResourceLoader.ResolveString(1376140962) + adjuster.CleanStartStringOfAllPunc();
				phrase = phrase.Replace(ResourceLoader.ResolveString(1376139963), string.Empty);
				phrase = phrase.Replace(Convert.ToString(Convert.ToChar(8217)) + ResourceLoader.ResolveString(1376139938), string.Empty);
				if (phrases.IndexOf(phrase) > -1)
				{
					phrase = ResourceLoader.ResolveString(1376140962) + adjuster.CleanStartStringOfAllPunc();
					if (phrases.IndexOf(phrase + ResourceLoader.ResolveString(1376140962)) > -1)
					{
						found = true;
					}
					else if (words.GetUpperBound(0) > 0)
					{
						for (int i = 1; i <= words.GetUpperBound(0); i++)
						{
							phrase = phrase + ResourceLoader.ResolveString(1376139296) + words[i];
							if (i == words.GetUpperBound(0))
							{
								adjuster = new TextAdjuster(phrase);
								phrase = adjuster.CleanEndStringOfAllPunc();
							}
							if (phrases.IndexOf(phrase) > -1)
							{
								if (phrases.IndexOf(phrase + ResourceLoader.ResolveString(1376140962)) > -1)
								{
									found = true;
									break;
								}
							}
							else
							{
								found = false;
							}
						}
					}
					else
					{
						found = true;
					}
				}
			}
		}
		return found;
	}

	/// <summary>
	/// Returns 0 for a null, empty or white-space word, and 1 when the whole word or its first
	/// character is numeric. Otherwise it returns 2 when upper-casing leaves the word unchanged, 3
	/// when lower-casing does, 4 for a capital followed by a lowercase letter, and 5 for anything
	/// else. A word with no cased letters is unchanged by ToUpper, so it gets 2 unless a later rule
	/// changes it.
	/// </summary>
	public int ClassifyCapitalization(string word)
	{
		int result = 5;
		if (!string.IsNullOrEmpty(word))
		{
			string trimmed = word.Trim();
			if (string.IsNullOrEmpty(trimmed))
			{
				result = 0;
			}
			else
			{
				TextAdjuster adjuster = new TextAdjuster(trimmed);
				if (adjuster.IsNumeric())
				{
					result = 1;
				}
				else
				{
					// From here on, the adjuster wraps only the first character. The later
					// IsCharacterUppercase and IsCharacterLowercase calls test that character.
					adjuster = new TextAdjuster(trimmed.Substring(0, 1));
					if (adjuster.IsNumeric())
					{
						result = 1;
					}
				}
				if (result != 1)
				{
					// This check comes before the lowercase one, so a word with no cased letters
					// lands here. A one-character word equal to resource string 1376137180 becomes
					// 4. A longer word whose first character is not uppercase becomes 5 when that
					// character's code is one of the four listed.
					if (trimmed.ToUpper() == trimmed)
					{
						result = 2;
						if (trimmed.Length == 1)
						{
							if (trimmed == ResourceLoader.ResolveString(1376137180))
							{
								result = 4;
							}
						}
						else if (trimmed.Length > 1)
						{
							if (!adjuster.IsCharacterUppercase(0))
							{
								int charCode = Convert.ToInt32(Convert.ToChar(trimmed.Substring(0, 1)));
								if (charCode == 35 | charCode == 36 | charCode == 163 | charCode == 8364)
								{
									result = 5;
								}
							}
						}
					}
					else if (trimmed.ToLower() == trimmed)
					{
						result = 3;
						if (trimmed.Length > 1)
						{
							if (!adjuster.IsCharacterLowercase(0))
							{
								int charCode = Convert.ToInt32(Convert.ToChar(trimmed.Substring(0, 1)));
								if (charCode == 35 | charCode == 36 | charCode == 163 | charCode == 8364)
								{
									result = 5;
								}
							}
							// A lowercase word of two or more characters first loses its last
							// character if that character equals resource string 1376140629. It
							// then becomes 5 when the remainder, wrapped in 1376140962 on both
							// sides, occurs in the list from resource string 1376134005. A
							// one-letter lowercase word stays 3.
							if (result == 3)
							{
								if (trimmed.Substring(trimmed.Length - 1, 1) == ResourceLoader.ResolveString(1376140629))
								{
									trimmed = trimmed.Substring(0, trimmed.Length - 1);
								}
								if (ResourceLoader.ResolveString(1376134005).IndexOf(ResourceLoader.ResolveString(1376140962) + trimmed + ResourceLoader.ResolveString(1376140962)) > -1)
								{
									result = 5;
								}
							}
						}
					}
					else
					{
						// Mixed case is decided by the first two characters. "Hello" gives 4 and
						// "HEllo" gives 2. "abC" gives 3 because its second character is
						// lowercase, and "aBc" gives 5.
						string first = trimmed.Substring(0, 1);
						string second = string.Empty;
						if (trimmed.Length > 1)
						{
							second = trimmed.Substring(1, 1);
						}
						else
						{
							second = string.Copy(first);
						}
						if (adjuster.IsNumeric())
						{
							result = 5;
						}
						else if (first.ToUpper() == first)
						{
							if (second.ToLower() == second)
							{
								result = 4;
							}
							else if (second.ToUpper() == second)
							{
								result = 2;
							}
							else
							{
								result = 5;
							}
						}
						else if (first.ToLower() == first)
						{
							if (second.ToUpper() != second)
							{
								result = 3;
							}
							else
							{
								result = 5;
							}
						}
						else
						{
							result = 5;
						}
					}
				}
			}
		}
		else
		{
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Returns the most common value in the group, counting only paragraphs not of type 17. In
	/// punctuation mode 2 and 7 or above are preferred; in case mode 3 and 4 are. Any other value
	/// wins only at the group's last item, and only if nothing has been chosen. The count is
	/// quadratic in group size.
	/// </summary>
	public int PickBestCase(int[] codes, int[] paraTypes, int[,] groups, int groupNo, bool punctuationMode)
	{
		int value = 0;
		int count = 0;
		int best = 0;
		int bestCount = 0;
		int start = groups[groupNo, 1];
		int end = groups[groupNo, 2];
		// Each non-17 member's value is counted across the whole group, so a value that occurs n
		// times is counted n separate times. Only a strictly higher count replaces the best,
		// unless the tie rules below apply.
		for (int i = start; i <= end; i++)
		{
			if (paraTypes[i] != 17)
			{
				// Reads are kept within the bounds of codes.
				if (i <= codes.GetUpperBound(0))
				{
					value = codes[i];
					count = 0;
					for (int j = start; j <= end; j++)
					{
						if (paraTypes[j] != 17)
						{
							if (codes[j] == value)
							{
								count++;
							}
						}
					}
					if (count > bestCount)
					{
						if (punctuationMode)
						{
							if (value == 2 | value >= 7)
							{
								best = value;
								bestCount = count;
							}
							else if (i == end)
							{
								if (bestCount == 0)
								{
									best = value;
									bestCount = count;
								}
							}
						}
						else if (value == 3 | value == 4)
						{
							best = value;
							bestCount = count;
						}
						else if (i == end)
						{
							if (bestCount == 0)
							{
								best = value;
								bestCount = count;
							}
						}
					}
					else if (count == bestCount)
					{
						if (count > 0)
						{
							// Ties only matter in punctuation mode; in case mode the first value
							// to reach a count is kept. A tied 11, 2, 7 or 9 replaces a best of 8
							// or 10, and a tied 2 replaces 7, 9 or 11 except at the last item. A
							// best of 2 is kept, and a tied 11 replaces 7 or 9 except at the last
							// item. For the values 8, 8, 2, 2, the first 8 sets best 8 with count
							// 2; the first 2 ties and replaces it, giving 2.
							if (punctuationMode)
							{
								if (value == 11 | value == 2 | value == 7 | value == 9)
								{
									if (best == 8 | best == 10)
									{
										best = value;
										bestCount = count;
									}
									else if (value == 2)
									{
										if (i != end)
										{
											best = value;
											bestCount = count;
										}
									}
									else if (best == 2)
									{
									}
									else if (best == 7 | best == 9)
									{
										if (i != end)
										{
											if (value == 11)
											{
												best = value;
												bestCount = count;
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
		// A group with no non-17 members returns 0.
		return best;
	}
}
