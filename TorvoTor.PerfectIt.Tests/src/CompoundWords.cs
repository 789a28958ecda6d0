using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace TorvoTor.PerfectIt.Tests
{
	public class CompoundWords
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
		/// <summary>
		/// oStyle is public and never set here, so a caller must assign it before any code relies
		/// on it.
		/// </summary>
		public StyleResults oStyle;

		private string strToCheck = string.Empty;
		#endregion

		/// <summary>
		/// Initializes a new instance of the CompoundWords class.
		/// </summary>
		public CompoundWords(string strToSearch)
		{
			strToCheck = strToSearch;
		}

		/// <summary>
		/// Check 9: compounds written in more than one way (hyphenated, open, closed) in one group:
		/// the compass points (kind Compounds.lngCompass), each compound word of CompoundsArray
		/// (lngCompoundWord), numbers from twenty-one to ninety-nine in words (lngNumber) and
		/// fractions in words (lngFraction). In a group the way the text uses most is kept (on a
		/// tie hyphenated before open before closed) and every other is to change. A row of the
		/// bespoke settings (arrSettings: entry, option, option text) whose entry names the group
		/// chooses the way kept instead (option 1 hyphenated, 2 open); the group is then reported
		/// even when the text writes it one way only. Grids, one row a group, sorted by column 0:
		/// text [first form to change, first form kept, forms to change ("|" between), forms kept,
		/// group name, option text, comment]; counts [times of the forms to change, times of the
		/// forms kept, kind, option (0 when none)]. Returns the forms, each after "|" (empty when
		/// there are none).
		/// </summary>
		public string GetInitialList(ref string[,] arrString, ref int[,] arrInt)
		{
			string strUnits = "one|two|three|four|five|six|seven|eight|nine";
			List<string> lstName = new List<string> { "compass points", "numbers", "fractions" };
			List<int> lstKind = new List<int> { Compounds.lngCompass, Compounds.lngNumber, Compounds.lngFraction };
			List<string> lstPattern = new List<string> { "(north|south)[- ]?(east|west)",
				"(twenty|thirty|forty|fifty|sixty|seventy|eighty|ninety)[- ](" + strUnits + ")",
				"(" + strUnits + ")[- ](halves|half|thirds?|quarters?|fifths?|sixths?|sevenths?|eighths?|ninths?|tenths?)" };
			CompoundsArray oCompounds = new CompoundsArray();
			foreach (string strWord in oCompounds.arrCompoundsChecked())
			{
				if (string.IsNullOrEmpty(strWord))
				{
					continue;
				}
				// The word closed, or split in two parts of two letters or more by a hyphen or a space
				string strWordPattern = Regex.Escape(strWord);
				for (int i = 2; i <= strWord.Length - 2; i++)
				{
					strWordPattern = strWordPattern + "|" + Regex.Escape(strWord.Substring(0, i)) + "[- ]" + Regex.Escape(strWord.Substring(i));
				}
				lstName.Add(strWord);
				lstKind.Add(Compounds.lngCompoundWord);
				lstPattern.Add(strWordPattern);
			}

			List<string[]> lstText = new List<string[]>();
			List<int[]> lstCount = new List<int[]>();
			if (OnProgressUpdated != null)
			{
				OnProgressUpdated(0, lstName.Count, 25, 0);
			}
			for (int g = 0; g < lstName.Count; g++)
			{
				if (OnProgressUpdated != null)
				{
					OnProgressUpdated(1, 0, 0, 0);
				}
				// Index 0 hyphenated, 1 open, 2 closed
				int[] arrWayCount = new int[3];
				string[] arrWayForms = new string[] { string.Empty, string.Empty, string.Empty };
				foreach (Match mForm in Regex.Matches(strToCheck, @"(?<![\w-])(?:" + lstPattern[g] + @")(?![\w-])", RegexOptions.IgnoreCase))
				{
					int intWay = (mForm.Value.IndexOf('-') > -1) ? 0 : ((mForm.Value.IndexOf(' ') > -1) ? 1 : 2);
					arrWayCount[intWay]++;
					if (("|" + arrWayForms[intWay] + "|").ToLower().IndexOf("|" + mForm.Value.ToLower() + "|") == -1)
					{
						arrWayForms[intWay] = (arrWayForms[intWay].Length == 0) ? mForm.Value : arrWayForms[intWay] + "|" + mForm.Value;
					}
				}
				string strOptionText = null;
				int intOption = OptionForGroup(lstName[g], ref strOptionText);
				int intKept = intOption - 1;
				if (intOption == 0)
				{
					intKept = 0;
					for (int w = 1; w < 3; w++)
					{
						if (arrWayCount[w] > arrWayCount[intKept])
						{
							intKept = w;
						}
					}
				}
				string strChange = string.Empty;
				int intChange = 0;
				for (int w = 0; w < 3; w++)
				{
					if (w != intKept && arrWayCount[w] > 0)
					{
						strChange = (strChange.Length == 0) ? arrWayForms[w] : strChange + "|" + arrWayForms[w];
						intChange = intChange + arrWayCount[w];
					}
				}
				if (intChange == 0)
				{
					continue;
				}
				string strKept = arrWayForms[intKept];
				string strComment = (strKept.Length > 0)
					? "Compound written in more than one way: " + strChange.Replace("|", ", ") + " / " + strKept.Replace("|", ", ")
					: "Compound not written as the house style asks (" + strOptionText + "): " + strChange.Replace("|", ", ");
				lstText.Add(new string[] { strChange.Split('|')[0], strKept.Split('|')[0], strChange, strKept, lstName[g], strOptionText, strComment });
				lstCount.Add(new int[] { intChange, arrWayCount[intKept], lstKind[g], intOption });
			}

			arrString = MultiArrayAdjuster.ToGrid(lstText, 7);
			arrInt = MultiArrayAdjuster.ToGrid(lstCount, 4);
			MultiArrayAdjuster oMultiArray = new MultiArrayAdjuster(arrString);
			oMultiArray.SortItTwoArrays(ref arrString, ref arrInt);
			string strRegexMatch = string.Empty;
			for (int i = 0; i < lstText.Count; i++)
			{
				strRegexMatch = strRegexMatch + "|" + arrString[i, 2];
				if (!string.IsNullOrEmpty(arrString[i, 3]))
				{
					strRegexMatch = strRegexMatch + "|" + arrString[i, 3];
				}
			}
			return strRegexMatch;
		}

		/// <summary>
		/// The option (1 or 2) of the bespoke settings row whose entry names the group, with its
		/// option text; 0 when there is none.
		/// </summary>
		private int OptionForGroup(string strGroup, ref string strOptionText)
		{
			if (oStyle != null && oStyle.BespokeExists && oStyle.arrSettings != null)
			{
				for (int i = 0; i < oStyle.arrSettings.GetLength(0); i++)
				{
					if (string.Equals(oStyle.arrSettings[i, 0], strGroup, StringComparison.OrdinalIgnoreCase)
						&& (oStyle.arrSettings[i, 1] == "1" || oStyle.arrSettings[i, 1] == "2"))
					{
						strOptionText = oStyle.arrSettings[i, 2];
						return Convert.ToInt32(oStyle.arrSettings[i, 1]);
					}
				}
			}
			return 0;
		}
	}
}
