using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace TorvoTor.PerfectIt.Tests
{
	public class ContractionsAndReplacements
	{
		/// <summary>
		/// An event delegate this class will use when reporting on the progress of
		/// an individual test suite.
		/// </summary>
		public delegate void ProgressUpdateHandler(int count = 0,
			int topValue = 0, int proportionOfBar = 0, int countDirect = 0);

		public event ProgressUpdateHandler OnProgressUpdated;

		#region Private Variables

		/// <summary>
		/// The string to check for the presence of contractions
		/// </summary>
		private string strToCheck = string.Empty;

		/// <summary>
		/// The number of the check being run (3, 6, 7 or 8)
		/// </summary>
		private int intCheckNumber = 0;

		#endregion

		#region Public Data
		public StyleResults oStyle;
		#endregion
	
		/// <summary>
		/// Initializes a new instance of the ContractionsAndReplacements class.
		/// </summary>
		public ContractionsAndReplacements(string strToSearch, int intTestNumber)
		{
			strToCheck = strToSearch;
			intCheckNumber = intTestNumber;
		}

		/// <summary>
		/// Checks 3, 6, 7 and 8 look for the find words of the bespoke style's rows for the check
		/// (arrFindReplace: find, replace, note) as whole words. A find word holding a capital is
		/// matched with its case (group 1: its replacement keeps its own capitals); any other in
		/// any case (group 0). Check 6 also counts words that begin with the find word, as its fix
		/// keeps the rest of the word ("recieved" for "recieve"). Words of the style's exclusion
		/// list are not counted. Grids, one row a find word found, sorted by column 0: text [find
		/// word, replacement, note]; counts [times found, 0 (these checks have no reverse form),
		/// group]. Returns the find words of the rows, each after "|" (empty when there are none).
		/// Test.StartTest always passes 1 (an ordinary run) as intTypeOfRun.
		/// </summary>
		public string GetInitialList(ref string[,] arrString, ref int[,] arrInt, int intTypeOfRun)
		{
			List<string[]> lstText = new List<string[]>();
			List<int[]> lstCount = new List<int[]>();
			if (oStyle != null && oStyle.BespokeExists && oStyle.arrFindReplace != null)
			{
				string strExcluded = "¬" + (oStyle.strExclude ?? string.Empty).ToLower() + "¬";
				int intRows = oStyle.arrFindReplace.GetLength(0);
				if (OnProgressUpdated != null)
				{
					OnProgressUpdated(0, intRows, 25, 0);
				}
				for (int i = 0; i < intRows; i++)
				{
					if (OnProgressUpdated != null)
					{
						OnProgressUpdated(1, 0, 0, 0);
					}
					string strFind = oStyle.arrFindReplace[i, 0];
					string strReplace = oStyle.arrFindReplace[i, 1] ?? string.Empty;
					if (string.IsNullOrEmpty(strFind) || (strReplace.Length > 0 && strExcluded.IndexOf("¬" + strReplace.ToLower() + "¬") > -1))
					{
						continue;
					}
					int intGroup = (strFind.ToLower() == strFind) ? 0 : 1;
					string strPattern = @"(?<![\w'’-])" + Regex.Escape(strFind) + ((intCheckNumber == 6) ? @"\w*" : string.Empty) + @"(?![\w'’-])";
					int intFound = 0;
					foreach (Match mFind in Regex.Matches(strToCheck, strPattern, (intGroup == 1) ? RegexOptions.None : RegexOptions.IgnoreCase))
					{
						if (strExcluded.IndexOf("¬" + mFind.Value.ToLower() + "¬") == -1)
						{
							intFound++;
						}
					}
					if (intFound > 0)
					{
						lstText.Add(new string[] { strFind, strReplace, oStyle.arrFindReplace.GetLength(1) > 2 ? oStyle.arrFindReplace[i, 2] : null });
						lstCount.Add(new int[] { intFound, 0, intGroup });
					}
				}
			}
			arrString = MultiArrayAdjuster.ToGrid(lstText, 3);
			arrInt = MultiArrayAdjuster.ToGrid(lstCount, 3);
			MultiArrayAdjuster oMultiArray = new MultiArrayAdjuster(arrString);
			oMultiArray.SortItTwoArrays(ref arrString, ref arrInt);
			string strRegexMatch = string.Empty;
			for (int i = 0; i < lstText.Count; i++)
			{
				strRegexMatch = strRegexMatch + "|" + arrString[i, 0];
			}
			return strRegexMatch;
		}
	}
}
