namespace TorvoTor.PerfectIt.Tests
{
    /// <summary>
    /// Decides whether a check's result message should use the singular form.
    /// </summary>
    public partial class Results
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
	}
}
