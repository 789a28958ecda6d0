/*
 * Keeps the add-in's user settings in memory and saves them to, and loads them from, a plain text
 * file in the local application data folder. Each line of that file is a key padded with dots, a ¥
 * sign and a value. The line that starts with ¥ holds the per-check selection as a |-separated
 * list of true and false. The selection lives both in a bool array and in that string;
 * WriteTestPrefFromArrayToString and FillTestPrefsArrayFromString copy between the two, and
 * WriteToFile saves only the string, so the array must be turned into the string before saving.
 */
using System;
using System.IO;


namespace TorvoTor.PerfectIt.Tests
{
	public class Preferences
	{
        //Name of the preferences file is given by strFullFilePath() and it is stored in the user's local
        //application data folder.

        public enum RevisionsMode { Never, Sometimes, Always, Automatic }
 
        /// <summary>
        /// Indexed by check number; the methods that copy to and from the string start at slot 1
        /// and never touch slot 0.
        /// </summary>
        public bool[] arrTestsSelected;
        /// <summary>
        /// Text form of arrTestsSelected, such as ¥true|false|true. ReadFromFile stores it without
        /// the leading ¥, and WriteToFile adds the ¥ back.
        /// </summary>
        public string strStoreTestPreferences;
        public bool blnBubbleHelp;
        public bool blnIgnoreReferences;
        public bool blnCheckSectionsWithDoNotCheckSpelling;
        public bool blnRevisionsModeWarning;
        public RevisionsMode revMode;
        public string strListOfStyles;
        public string strDefaultStyle;

        public bool blnStartedWithRulers;
        public bool blnStartedWithRevisions;
        public bool blnStartedSearchMatchCase;
        public bool blnStartedSearchMatchWild;



        public Preferences()
        {
            //Constructor
        }
    

        public void ReadFromFile()
        {

            string strPrefsFileName = strFullFilePath();

            //First set to stable default values

            blnBubbleHelp = true;
            blnRevisionsModeWarning = true;
            revMode = RevisionsMode.Sometimes;

            strListOfStyles = "~DoNotCheckSpelling";
            strDefaultStyle = "~DoNotCheckSpelling";
            blnIgnoreReferences = true;
            blnCheckSectionsWithDoNotCheckSpelling = true;


            // When the file is absent, the defaults above stand and the selection string keeps
            // whatever value it already had.
            if (File.Exists(strPrefsFileName))
			{
                using (StreamReader sr = new StreamReader(strPrefsFileName))
                {
                    string strLine = String.Empty;
                    while ((strLine = sr.ReadLine()) != null)
                    {
                        // The value is everything after the last ¥, so a value that itself
                        // contains ¥ is cut to its final piece. Lines with no ¥ are skipped.
                        int secondHalfStarts = strLine.LastIndexOf("¥");
                        if (secondHalfStarts > -1)
                        {
                            string strVal = strLine.Substring(secondHalfStarts + 1, strLine.Length - secondHalfStarts - 1).Trim();

                            // Each key must match WriteToFile's text character for character, dots
                            // included, and must start the line. Convert.ToBoolean accepts True or
                            // False in any case and throws FormatException for anything else,
                            // which ends the read.
                            if (strLine.IndexOf("BubbleHelpOn:...................¥") == 0)
                            {
                                blnBubbleHelp = Convert.ToBoolean(strVal);
                                continue;
                            }
                            if (strLine.IndexOf("IgnoreRefs:....................¥") == 0)
                            {
                                blnIgnoreReferences = Convert.ToBoolean(strVal);
                                continue;
                            }
                            if (strLine.IndexOf("CheckDontCheckSpelling:........¥") == 0)
                            {
                                blnCheckSectionsWithDoNotCheckSpelling = Convert.ToBoolean(strVal);
                                continue;
                            }
                            if (strLine.IndexOf("RevisionsModeWarning:..........¥") == 0)
                            {
                                blnRevisionsModeWarning = Convert.ToBoolean(strVal);
                                continue;
                            }
                            if (strLine.IndexOf("ListOfStyles:.................¥") == 0)
                            {
                                strListOfStyles = strVal;
                                continue;
                            }
                            if (strLine.IndexOf("DefaultStyle:.................¥") == 0)
                            {
                                // An empty DefaultStyle value keeps the default. ListOfStyles, by
                                // contrast, takes an empty value as given.
                                if(!String.IsNullOrEmpty(strVal))
                                    strDefaultStyle = strVal;
                                continue;
                            }

                            if (strLine.IndexOf("RevisionsMode:.................¥") == 0)
                            {
                                // A value that names no mode leaves revMode at Sometimes, set
                                // above.
                                if (strVal == "Never") revMode = RevisionsMode.Never;
                                else if (strVal == "Sometimes") revMode = RevisionsMode.Sometimes;
                                else if (strVal == "Always") revMode = RevisionsMode.Always;
                                else if (strVal == "Automatic") revMode = RevisionsMode.Automatic;
                                continue;
                            }
                            // Tested last: every key line starts with a letter, so only the
                            // selection line gets here, and strVal is the list after the ¥.
                            if (strLine.IndexOf("¥") == 0)
                            {
                                strStoreTestPreferences = string.Copy(strVal);
                                continue;
                            }
                        }
                    }
                    sr.Close();
                }
            }

            // strStoreTestPreferences is not cleared at the start, so a value from an earlier call
            // survives. When a stored string was read, the array is left as it was, and
            // FillTestPrefsArrayFromString must be called to rebuild it.
            if (String.IsNullOrEmpty(strStoreTestPreferences))
            {
                // Slots 7, 13, 15, 17, 28 and 31 stay false, as does slot 0.
                arrTestsSelected = new bool[34];
                
				arrTestsSelected[1] = true;
                arrTestsSelected[2] = true;
                arrTestsSelected[3] = true;
                arrTestsSelected[4] = true;
                arrTestsSelected[5] = true;

				arrTestsSelected[6] = true;
                arrTestsSelected[8] = true;
                arrTestsSelected[9] = true;
                arrTestsSelected[10] = true;
                arrTestsSelected[11] = true;

                arrTestsSelected[12] = true;
                arrTestsSelected[14] = true;
                arrTestsSelected[16] = true;
                arrTestsSelected[18] = true;
                arrTestsSelected[19] = true;
                
				arrTestsSelected[20] = true;
				arrTestsSelected[21] = true;
				arrTestsSelected[22] = true;
                arrTestsSelected[23] = true;
				arrTestsSelected[24] = true;
                
                arrTestsSelected[25] = true;
				arrTestsSelected[26] = true;
                arrTestsSelected[27] = true;
                arrTestsSelected[29] = true;
					
				arrTestsSelected[30] = true;
				arrTestsSelected[32] = true;
                arrTestsSelected[33] = true;


                // The defaults are saved at once, so the next ReadFromFile finds a selection line.
                WriteTestPrefFromArrayToString();
                WriteToFile();
            }
        }



		/// <summary>
		/// Writes ¥ and then one true or false for each slot from 1 to the upper bound, then
		/// removes the trailing |. Example: slots 1 to 3 holding true, false, true give
		/// ¥true|false|true. Throws if arrTestsSelected is null.
		/// </summary>
		public void WriteTestPrefFromArrayToString()
		{
            strStoreTestPreferences = "¥";

            for (int i = 1; i <= arrTestsSelected.GetUpperBound(0); i++)
                if (arrTestsSelected[i] == true)
                    strStoreTestPreferences += "true" + "|";
                else
                    strStoreTestPreferences += "false" + "|";


            // If the array has only slot 0, this removes the ¥ instead, leaving an empty string.
            strStoreTestPreferences = strStoreTestPreferences.Substring(0, strStoreTestPreferences.Length - 1);
		}


		/// <summary>
		/// Every ¥ is stripped first, so the string may come with or without one. Entry i of the
		/// split goes to slot i + 1, so at most 33 entries fit. Only the exact lowercase text true
		/// sets a slot. Example: true|x|true sets slots 1 and 3.
		/// </summary>
		public void FillTestPrefsArrayFromString()
		{
			arrTestsSelected = new bool[34];
			
			string strPreForIterate = strStoreTestPreferences.Replace("¥", string.Empty);

            string[] arrTestPreTemp;
            arrTestPreTemp = strPreForIterate.Split('|');

            
            for (int i = 0; i <= arrTestPreTemp.GetUpperBound(0); i++)
            {
                int iArrIndexNow = i + 1;
                if (arrTestPreTemp[i] == "true")
                    arrTestsSelected[iArrIndexNow] = true;

            }

		}



        /// <summary>
        /// Each call creates the PerfectIt folder if it does not exist, so callers need not check
        /// for it.
        /// </summary>
        public string strFullFilePath() 
        {
			string localf = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
			string path = Path.Combine(localf, "PerfectIt");

            if(! Directory.Exists(path))
               Directory.CreateDirectory(path);

            return Path.Combine(path, @"PerfectIt Preferences.txt");
        }



        /// <summary>
        /// Overwrites the whole file: the selection string first, then one key¥value line per
        /// setting. Booleans are written as True or False, which Convert.ToBoolean reads back.
        /// Throws if strStoreTestPreferences is null.
        /// </summary>
        public void WriteToFile()
		{

			string strPrefsFileName = strFullFilePath();

            // ReadFromFile finds the selection line only by its leading ¥, so the sign is added
            // when it was stripped on reading.
            if (strStoreTestPreferences.IndexOf("¥") == -1) strStoreTestPreferences = "¥" + strStoreTestPreferences;

			using (StreamWriter sw = new StreamWriter(strPrefsFileName))
				{

					sw.WriteLine(strStoreTestPreferences);

                    sw.WriteLine("BubbleHelpOn:...................¥" + Convert.ToString(blnBubbleHelp));
                    sw.WriteLine("RevisionsModeWarning:..........¥" + Convert.ToString(blnRevisionsModeWarning));
                    sw.WriteLine("RevisionsMode:.................¥" + Convert.ToString(revMode));
                    sw.WriteLine("IgnoreRefs:....................¥" + Convert.ToString(blnIgnoreReferences));
                    sw.WriteLine("CheckDontCheckSpelling:........¥" + Convert.ToString(blnCheckSectionsWithDoNotCheckSpelling));
                    sw.WriteLine("ListOfStyles:.................¥" + strListOfStyles);
                    sw.WriteLine("DefaultStyle:.................¥" + strDefaultStyle);
						
						sw.Close();
				}
		}



        /// <summary>
        /// Replaces arrTestsSelected with a 35-slot array in which slots 1, 2, 4, 5, 6, 8 to 12,
        /// 14, 16, 18 to 26, 29 and 32 are true and every other slot is false. Neither
        /// strStoreTestPreferences nor the file is updated; call WriteTestPrefFromArrayToString and
        /// then WriteToFile for that.
        /// </summary>
        public void DefaultOnlineTestSelection()
        {


            arrTestsSelected = new bool[35];
            for (int i = 1; i <= 34; i++)
            {
                switch (i)
                {
                    case 1:
                    case 2:
                    case 4:
                    case 5:
                    case 6:
                    case 8:
                    case 9:
                    case 10:
                    case 11:
                    case 12:
                    case 14:
                    case 16:
                    case 18:
                    case 19:
                    case 32:
                        arrTestsSelected[i] = true;
                        break;
                    case 20:
                    case 21:
                    case 22:
                    case 23:
                    case 24:
                    case 25:
                    case 26:
                    case 29:
                        arrTestsSelected[i] = true;
                        break;
                }
            }



        }


      

	}
}
