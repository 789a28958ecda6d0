namespace TorvoTor.PerfectIt.Tests
{
    /// <summary>
    /// Holds the search pattern for the number-word check and supplies the number-word lists it
    /// uses.
    /// </summary>
    public class NumbersInText
	{
		public delegate void ProgressUpdateHandler(int count = 0, int topValue = 0, int proportionOfBar = 0, int countDirect = 0);

		public StyleResults oStyle;
		private string _spattern = string.Empty;

        public NumbersInText(string strToSearch)
        {
            _spattern = strToSearch;
        }

        #region  OnProgresssUpdated 

        private ProgressUpdateHandler pUpdateHandler;

        public event ProgressUpdateHandler OnProgressUpdated
        {
            add
            {
                pUpdateHandler = (ProgressUpdateHandler)System.Delegate.Combine(pUpdateHandler, value);
            }
            remove
            {
                pUpdateHandler = (ProgressUpdateHandler)System.Delegate.Remove(pUpdateHandler, value);
            }
        }

        #endregion

        /// <summary>
        /// Builds the list fresh from resources on every call, so callers can change the returned
        /// array without affecting later calls.
        /// </summary>
        public string[] ListSpelledNumbers()
        {
            string[] functionReturnValue = null;

            string[] arrFullWordNumbers = new string[]
            {
                ResourceLoader.ResolveString(1376147091), ResourceLoader.ResolveString(1376129729),
                ResourceLoader.ResolveString(1376187352), ResourceLoader.ResolveString(1376187182),
                ResourceLoader.ResolveString(1376187186), ResourceLoader.ResolveString(1376187193),
                ResourceLoader.ResolveString(1376187148), ResourceLoader.ResolveString(1376187154),
                ResourceLoader.ResolveString(1376187238), ResourceLoader.ResolveString(1376187242),
                ResourceLoader.ResolveString(1376187249), ResourceLoader.ResolveString(1376187207),
                ResourceLoader.ResolveString(1376187208), ResourceLoader.ResolveString(1376187229),
                ResourceLoader.ResolveString(1376186540), ResourceLoader.ResolveString(1376186559),
                ResourceLoader.ResolveString(1376186497), ResourceLoader.ResolveString(1376186515),
                ResourceLoader.ResolveString(1376186595), ResourceLoader.ResolveString(1376186610),
                ResourceLoader.ResolveString(1376186565), ResourceLoader.ResolveString(1376186582),
                ResourceLoader.ResolveString(1376186407), ResourceLoader.ResolveString(1376186420),
                ResourceLoader.ResolveString(1376186371), ResourceLoader.ResolveString(1376186385),
                ResourceLoader.ResolveString(1376186479), ResourceLoader.ResolveString(1376186492),
                ResourceLoader.ResolveString(1376186443), ResourceLoader.ResolveString(1376186790),
                ResourceLoader.ResolveString(1376186804), ResourceLoader.ResolveString(1376186809),
                ResourceLoader.ResolveString(1376186774), ResourceLoader.ResolveString(1376186855),
                ResourceLoader.ResolveString(1376186866), ResourceLoader.ResolveString(1376186816),
                ResourceLoader.ResolveString(1376186846), ResourceLoader.ResolveString(1376186671),
                ResourceLoader.ResolveString(1376186682), ResourceLoader.ResolveString(1376186633),
                ResourceLoader.ResolveString(1376186727), ResourceLoader.ResolveString(1376186731),
                ResourceLoader.ResolveString(1376186747), ResourceLoader.ResolveString(1376186699),
                ResourceLoader.ResolveString(1376186713), ResourceLoader.ResolveString(1376186038),
                ResourceLoader.ResolveString(1376185991), ResourceLoader.ResolveString(1376186007),
                ResourceLoader.ResolveString(1376186085), ResourceLoader.ResolveString(1376186099),
                ResourceLoader.ResolveString(1376186048), ResourceLoader.ResolveString(1376186068),
                ResourceLoader.ResolveString(1376185892), ResourceLoader.ResolveString(1376185908),
                ResourceLoader.ResolveString(1376185858), ResourceLoader.ResolveString(1376185875),
                ResourceLoader.ResolveString(1376185952), ResourceLoader.ResolveString(1376185968),
                ResourceLoader.ResolveString(1376185934), ResourceLoader.ResolveString(1376185948),
                ResourceLoader.ResolveString(1376186285), ResourceLoader.ResolveString(1376186289),
                ResourceLoader.ResolveString(1376186241), ResourceLoader.ResolveString(1376186257),
                ResourceLoader.ResolveString(1376186351), ResourceLoader.ResolveString(1376186364),
                ResourceLoader.ResolveString(1376186317), ResourceLoader.ResolveString(1376186333),
                ResourceLoader.ResolveString(1376186155), ResourceLoader.ResolveString(1376186169),
                ResourceLoader.ResolveString(1376186134), ResourceLoader.ResolveString(1376186136),
                ResourceLoader.ResolveString(1376186230), ResourceLoader.ResolveString(1376186180),
                ResourceLoader.ResolveString(1376186192), ResourceLoader.ResolveString(1376185519),
                ResourceLoader.ResolveString(1376185530), ResourceLoader.ResolveString(1376185480),
                ResourceLoader.ResolveString(1376185572), ResourceLoader.ResolveString(1376185584),
                ResourceLoader.ResolveString(1376185551), ResourceLoader.ResolveString(1376185552),
                ResourceLoader.ResolveString(1376185377), ResourceLoader.ResolveString(1376185406),
                ResourceLoader.ResolveString(1376185357), ResourceLoader.ResolveString(1376185371),
                ResourceLoader.ResolveString(1376185449), ResourceLoader.ResolveString(1376185414),
                ResourceLoader.ResolveString(1376185429), ResourceLoader.ResolveString(1376185760),
                ResourceLoader.ResolveString(1376185790), ResourceLoader.ResolveString(1376185731),
                ResourceLoader.ResolveString(1376185744), ResourceLoader.ResolveString(1376185825),
                ResourceLoader.ResolveString(1376185852), ResourceLoader.ResolveString(1376185802),
                ResourceLoader.ResolveString(1376185816), ResourceLoader.ResolveString(1376185641),
                ResourceLoader.ResolveString(1376185604), ResourceLoader.ResolveString(1376185619)
            };

            functionReturnValue = arrFullWordNumbers;
            return functionReturnValue;
        }

        /// <summary>
        /// With ListForCaps true, returns only the first list, upper-cased; otherwise returns both
        /// lists joined unchanged.
        /// </summary>
        public string WordsWithNumbersAfter(bool ListForCaps)
        {
            string functionReturnValue = string.Empty;
            var valueLimit = string.Empty;
            var valueLimit2 = string.Empty;


            valueLimit = ResourceLoader.ResolveString(1376185697);
            valueLimit2 = ResourceLoader.ResolveString(1376183936);

            if ((ListForCaps))
            {
                functionReturnValue = valueLimit.ToUpper();
            }
            else
            {
                functionReturnValue = valueLimit + valueLimit2;
            }

            return functionReturnValue;
        }
    }
}
