/*
 * Builds small string arrays whose text is resolved at run time by ResourceLoader.ResolveString.
 * Each call makes a new array, so changes a caller makes to one result do not reach the next call.
 * Only some slots are filled, and the rest stay null.
 */
namespace TorvoTor.PerfectIt.Tests
{
    public class WordsForCase
    {
        public WordsForCase()
        { }

        #region Method "arrWordsForCase"
        /// <summary>
        /// Returns 11 slots. Only indexes 2, 6 and 7 are set, so indexes 0, 1, 3 to 5 and 8 to 10
        /// are null, and a loop over the whole array must handle null.
        /// </summary>
        public string[] arrWordsForCase()
        {
            string[] arrWordsForCaseReturn = new string[11];
            arrWordsForCaseReturn[2]	= ResourceLoader.ResolveString(1376172418);
            arrWordsForCaseReturn[6]	= ResourceLoader.ResolveString(1376172446);
            arrWordsForCaseReturn[7]	= ResourceLoader.ResolveString(1376172530);
  
            return arrWordsForCaseReturn;
        }
        #endregion

        #region Method "arrNameCaps"
        /// <summary>
        /// Returns 5 slots. Only indexes 3 and 4 are set, and indexes 0 to 2 stay null.
        /// </summary>
        public string[] arrNameCaps()
        {
            string[] arrNameCapsReturn = new string[5];
            arrNameCapsReturn[3]	= ResourceLoader.ResolveString(1376183657);
            arrNameCapsReturn[4]	= ResourceLoader.ResolveString(1376183673);
  

            return arrNameCapsReturn;
        }
    }
    #endregion
}
