using System;

namespace TorvoTor.PerfectIt.Tests
{
	public class ArrayAdjuster
	{
		// Private variables
		private string[] arrDiffImport;

		public ArrayAdjuster(string[] arrStringArray)
			: base()
		{
			arrDiffImport = arrStringArray;
		}

		public string[] SortItRevOneD()
		{
			// Takes a one-dimensional array of strings, and orders them by simple bubble sort
			int count = arrDiffImport.Length + 1;
			bool[] arrItemHasText = new bool[count];
			for (int i = 0; i <= (count - 2); i ++)
			{
				if (!string.IsNullOrEmpty(arrDiffImport[i]))
				{
					arrItemHasText[i] = true;
				}
			}

			// Shrinks count to the last non-empty index plus two, so trailing empty slots are
			// skipped; for example, if the last filled index is 3, count becomes 5 and the loops
			// run to index 3.
			for (int intCountA = (count - 1); intCountA >= 1; intCountA += -1)
			{
				if (arrItemHasText[intCountA])
				{
					count = intCountA + 2;
					break;
				}
			}

			string strDummy = string.Empty;
			int intCompare = 0;
			string strSort1 = string.Empty;
			string strSort2 = string.Empty;

			for (int intCountA = 0; intCountA <= count - 3; intCountA ++)
			{
				// if an already sorted (string is empty), then put the highest string in that alphabetical space
				// if a non-empty string, and the highest remaining string is already sorted, then it will still come later -- so can stop this iteration
				// else (a non-empty string and the highest remaining string is unsorted) then do an alphabetical comparison of the last (highest) two items
				for (int intCountB = intCountA + 1; intCountB <= count - 2; intCountB ++)
				{
					strSort1 = arrDiffImport[intCountB];
					strSort2 = arrDiffImport[intCountA];
					// Test the possibilities
					if (!arrItemHasText[intCountB]) // if already sorted, then do nothing
					{
						if (!arrItemHasText[intCountA])
						{
							intCompare = 0;
						}
						else
						{
							intCompare = - 1;
						}
					}
					else
					{
						if (!arrItemHasText[intCountA])
						{
							intCompare = 1;
						}
						else
						{
							strSort1 = strSort1.ToUpper();
							strSort2 = strSort2.ToUpper();
							intCompare = strSort1.CompareTo(strSort2);
						}
					}

					// A positive intCompare means the later item belongs earlier.
					if (intCompare > 0) // then need to change these strings around
					{
						if (arrItemHasText[intCountA])
						{
							strDummy = string.Copy(arrDiffImport[intCountA]);
							arrDiffImport[intCountA] = string.Copy(arrDiffImport[intCountB]);
							arrDiffImport[intCountB] = string.Copy(strDummy);
						}
						else
						{
							arrDiffImport[intCountA] = string.Copy(arrDiffImport[intCountB]);
							arrDiffImport[intCountB] = string.Empty;
							arrItemHasText[intCountA] = true;
							arrItemHasText[intCountB] = false;
						}
					} // if need to switch them around
				} // For intCountB
			} // For intCountA

			return arrDiffImport;
		}

		/// <summary>
		/// From a list of alternate capitalization
		/// </summary>
		public string fnBigPattern()
		{
			char chrCurrentLetter = 'A';
			string strToReturn = string.Empty;

			// Rows are filled from index 0 for each letter and never cleared, so stale entries
			// past intItemsThisLetter from an earlier letter stay in the array and also pass
			// through the sort.
			string[] arrLetterItems = new string[arrDiffImport.Length];
			bool[] arrItemWasChecked = new bool[arrDiffImport.Length];
			int iUsefulItems = arrDiffImport.Length;
			bool[] arrItemHasText = new bool[iUsefulItems];
			for (int iItemCounter = 0; iItemCounter < iUsefulItems; iItemCounter++)
			{
				if (!string.IsNullOrEmpty(arrDiffImport[iItemCounter]))
				{
					arrItemHasText[iItemCounter] = true;
				}
			}

			// Trims iUsefulItems to the last filled index plus one; index 0 is never tested, so at
			// least one item is always scanned.
			for (int iItemCounter = iUsefulItems - 1; iItemCounter > 0; iItemCounter += -1)
			{
				if (arrItemHasText[iItemCounter])
				{
					iUsefulItems = iItemCounter + 1;
					break;
				}
			}

			for (int intOuter = 'A'; intOuter <= 'Z'; intOuter++)
			{
				chrCurrentLetter = (char)intOuter;
				int intItemsThisLetter = 0;
				// pull out all (test) items beginning with this letter
				for (int iItemCounter = 0; iItemCounter < iUsefulItems; iItemCounter++)
				{
					if (arrItemHasText[iItemCounter])
					{
						// Only the first character is upper-cased and matched, so items are
						// grouped case-insensitively by A to Z.
						string strFirstLetter = arrDiffImport[iItemCounter].Substring(0, 1);
						strFirstLetter = strFirstLetter.ToUpper();
						char chrFirstLetter = Convert.ToChar(strFirstLetter.Substring(0, 1));
						if (chrCurrentLetter == chrFirstLetter)
						{
							// Put all of these items into arrLetterItems
							arrLetterItems[intItemsThisLetter] = string.Copy(arrDiffImport[iItemCounter]);
							arrItemWasChecked[iItemCounter] = true;
							intItemsThisLetter ++;
						}
					}
				}
				// Then sort that array, and pull-out the standard capitalization, then the alternates
				if (intItemsThisLetter > 0)
				{
					ArrayAdjuster pSortThisLetter = new ArrayAdjuster(arrLetterItems);
					arrLetterItems = pSortThisLetter.SortItRevOneD();
					if (intItemsThisLetter > 1)
					{
						// reorder lowercase alternate stuff to the top
						for (int intCount = 0; intCount <= intItemsThisLetter - 2; intCount ++)
						{
							if (!(string.IsNullOrEmpty(arrLetterItems[intCount])))
							{
								string strSearchFor = string.Copy(arrLetterItems[intCount]);
								for (int inSearchFrom = intCount + 1; inSearchFrom <= intItemsThisLetter - 1; inSearchFrom ++)
								{
									if (!(string.IsNullOrEmpty(arrLetterItems[inSearchFrom])))
									{
										if (arrLetterItems[inSearchFrom].IndexOf(strSearchFor) > - 1)
										{
											if (arrLetterItems[inSearchFrom] != arrLetterItems[intCount])
											{
												arrLetterItems[intCount] = string.Copy(arrLetterItems[inSearchFrom]);
												arrLetterItems[inSearchFrom] = string.Copy(strSearchFor);
												break;
											}
										}
									}
								}
							} // if arrLetterItems is not null string
						}
					}

					// The first character is dropped from every variant because the letter heading
					// already stands for it; for example, "Bat" under "B" prints "B: at".
					strToReturn += chrCurrentLetter + ": " + arrLetterItems[0].Substring(1, arrLetterItems[0].Length - 1);
					if (intItemsThisLetter > 1)
					{
						for (int intCount = 1; intCount <= intItemsThisLetter - 1; intCount ++)
						{
							// Only adjacent duplicates are skipped, which relies on the sort
							// having put equal strings next to each other.
							if (arrLetterItems[intCount] != arrLetterItems[intCount - 1])
							{
								strToReturn += " / " + arrLetterItems[intCount].Substring(1, arrLetterItems[intCount].Length - 1);
							}
						} // For intCount = 1 To ...
					} // if intItemsThisLetter > 1
					strToReturn += "\r\n";
				} // if only something to show
			} // For intOuter = 65 To 90

			// Now ... are there any left, non-Roman capitalized items?
			for (int iCounter = 0; iCounter < arrItemWasChecked.Length; iCounter++)
			{
				if (!arrItemWasChecked[iCounter])
				{
					if (!string.IsNullOrEmpty(arrDiffImport[iCounter]))
					{
						// Is this an upper case but "not Roman" bit of work?
						bool btIsAnomaly = false;
						TextAdjuster xAnomalySearch = new TextAdjuster(arrDiffImport[iCounter].Substring(0, 1));
						if (xAnomalySearch.IsCharacterForeignLetter())
						{
							btIsAnomaly = true;
						}
						else
						{
							if (xAnomalySearch.IsCharacterNumeric())
							{
								btIsAnomaly = true;
							}
						}
						if (btIsAnomaly)
						{
							strToReturn += ": " + arrDiffImport[iCounter] + "\r\n";
						}
					} // if any real string
				} // if this item wasn't checked yet
			}

			return strToReturn;
			// This will output a series of "A: Also", "B: Bat", "B: Bits" etc
		}
		// fnBigPattern
	}
}
