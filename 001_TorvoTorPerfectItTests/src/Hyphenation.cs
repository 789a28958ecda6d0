using System;
using System.Collections.Generic;

namespace TorvoTor.PerfectIt.Tests
{
    /// <summary>
    /// Holds the pattern to search and the chosen function number for the hyphenation check, and
    /// raises progress events through OnProgressUpdated.
    /// </summary>
    public class Hyphenation
    {
        public delegate void ProgressUpdateHandler(int count = 0, int topValue = 0,
            int proportionOfBar = 0, int countDirect = 0);

        public StyleResults oStyle;
		private string _spattern = String.Empty;
        private int _lChooseFunction;

        public string[,] arrHyphenMatches;

        public Hyphenation(string strToSearch, int ChooseFunction)
        {
            _spattern = strToSearch;
            _lChooseFunction = ChooseFunction;
        }

        #region OnProgressUpdated

        private ProgressUpdateHandler pUpdateHandler;
        private bool bAbortedDueToError = false;

        public event ProgressUpdateHandler OnProgressUpdated
        {
            // Uses compare-and-swap loops so that concurrent subscribe and unsubscribe calls are
            // not lost; the loop retries until no other thread has changed the handler in between.
            add
            {
                ProgressUpdateHandler pOriginalValue;
                ProgressUpdateHandler pNewValue;
                do
                {
                    pOriginalValue = pUpdateHandler;
                    pNewValue = (ProgressUpdateHandler) Delegate.Combine(pOriginalValue, value);
                } while (pOriginalValue != System.Threading.Interlocked.CompareExchange(ref pUpdateHandler, pNewValue,
                             pOriginalValue));
            }
            remove
            {
                ProgressUpdateHandler pOriginalValue;
                ProgressUpdateHandler pNewValue;
                do
                {
                    pOriginalValue = pUpdateHandler;
                    pNewValue = (ProgressUpdateHandler) Delegate.Remove(pOriginalValue, value);
                } while (pOriginalValue != System.Threading.Interlocked.CompareExchange(ref pUpdateHandler, pNewValue,
                             pOriginalValue));
            }
        }

        #endregion
    }
}
