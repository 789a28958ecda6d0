using System;
using BitFactory.Logging;

namespace TorvoTor.PerfectIt.Tests
{
    /// <summary>
    /// Decides whether a check's result message should use the singular form.
    /// </summary>
    public class Results
    {

        /// <summary>
        /// Row 0 column 0 holds a count. For some checks a single result row is enough, while 20,
        /// 26 and 32 also need that count to be 1. Checks not listed are always plural.
        /// </summary>
        public bool IsItSingular(int FunctionChooser, int[,] arrCountResults)
        {
            bool blnSingularNow = false;

            switch (FunctionChooser)
            {

                case 16:
                    if (arrCountResults[0, 0] == 1)
                    { blnSingularNow = true; }
                    break;


                case 1:
                case 2:
                case 3:
                case 4:
                case 6:
                case 7:
                case 8:
                case 10:
                case 11:
                case 12:
                case 14:
                case 18:
                case 19:
                    if (arrCountResults.GetUpperBound(0) == 0)
                    { blnSingularNow = true; }
                    break;


                case 20:
                case 26:
                case 32:
                    if (arrCountResults.GetUpperBound(0) == 0)
                    {
                        if (arrCountResults[0, 0] == 1)
                        { blnSingularNow = true; }
                    }
                    break;

            }

            return blnSingularNow;
        }

        /// <summary>
        /// The text report of one check's results that Test.PresentResults returns. "~~" ends each
        /// line; the add-in turns it into a line break. The check's name comes first, then the
        /// document when docPath is given, the number of result rows (worded by IsItSingular) and
        /// one line per row with a found count: column 0's text and count, then column 1's where
        /// the row has a second form, with its CONFIDENCE RATING, the commoner form's share of the
        /// two in per cent. A grid without found counts gives an empty string. An error is logged
        /// on oTest and sets its blnHitError.
        /// </summary>
        public string DisplayResults(Test oTest, int intTypeOfTest, string docPath)
        {
            string strReport = string.Empty;
            try
            {
                int[,] arrCount = oTest.arrResultsCount;
                string[,] arrText = oTest.arrResultsString;
                string strRows = string.Empty;
                int intRows = 0;
                for (int i = 0; arrCount != null && i <= arrCount.GetUpperBound(0); i++)
                {
                    if (arrCount[i, 0] <= 0) continue;
                    intRows++;
                    string strFirst = arrText != null && i <= arrText.GetUpperBound(0) && arrText.GetUpperBound(1) >= 0 ? arrText[i, 0] : null;
                    string strSecond = arrText != null && i <= arrText.GetUpperBound(0) && arrText.GetUpperBound(1) >= 1 ? arrText[i, 1] : null;
                    strRows += "- " + strFirst + " (" + arrCount[i, 0] + ")";
                    if (!string.IsNullOrEmpty(strSecond) && arrCount.GetUpperBound(1) >= 1)
                    {
                        int intSecond = arrCount[i, 1];
                        strRows += " / " + strSecond + " (" + intSecond + ")";
                        if (intSecond > 0)
                        {
                            strRows += "   CONFIDENCE RATING: " + 100 * Math.Max(arrCount[i, 0], intSecond) / (arrCount[i, 0] + intSecond) + "%";
                        }
                    }
                    strRows += "~~";
                }
                if (intRows > 0)
                {
                    strReport = oTest.TestName() + "~~";
                    if (!string.IsNullOrEmpty(docPath))
                    {
                        strReport += "FILE NAME: " + docPath + "~~";
                    }
                    strReport += intRows + (IsItSingular(oTest.TestNumber, arrCount) ? " result" : " results") + "~~" + strRows + "~~";
                }
            }
            catch (Exception e)
            {
                oTest.logger.Log(LogSeverity.Info, "DisplayResults failed for check " + oTest.TestNumber, e);
                oTest.blnHitError = true;
            }
            return strReport;
        }
	}
}
