using System;
using System.Threading;

namespace TorvoTor.PerfectIt.Tests
{
    /// <summary>
    /// Check 32: finds headings typed in all capitals. All per-paragraph arrays are indexed from 1,
    /// and slot 0 is never a paragraph.
    /// </summary>
    public sealed class TermScanner
    {
        public StyleResults Results;

        private ProgressCallback progress;

        private string documentText = string.Empty;

        public delegate void ProgressCallback(int mode = 0, int total = 0, int scale = 0, int extra = 0);

        public TermScanner(string documentText)
        {
            this.documentText = documentText;
        }

        /// <summary>
        /// Lock-free subscribe: if another thread changes the delegate between the read and the
        /// CompareExchange, the loop retries with the newer value, so no concurrent add is lost.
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
        /// A paragraph is a heading in all capitals when its text has letters and no lower-case
        /// letter, and its first word (given upper-cased in upperFirstWords) is not a title word
        /// such as NOTE: or ABSTRACT. Headings the house style excludes are left out. The result
        /// arrays are replaced, one row per distinct heading in order of first appearance: texts
        /// column 0 the heading, column 1 the house style's "find|explanation|" pairs for it;
        /// codes column 0 the number of paragraphs with that heading, column 1 (the reverse
        /// direction) 0. The return value is always empty.
        /// </summary>
        public string CheckText(ref string[,] textResults, ref int[,] codeResults, string[] upperFirstWords, string[] paragraphTexts)
        {
            bool bespokeExists = Results != null && Results.BespokeExists;
            int lastIndex = Math.Min(upperFirstWords.GetUpperBound(0), paragraphTexts.GetUpperBound(0));
            string[] headings = new string[lastIndex + 1];
            int[] counts = new int[lastIndex + 1];
            int headingCount = 0;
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
                if (string.IsNullOrEmpty(upperFirstWords[i]))
                {
                    continue;
                }
                string text = new TextAdjuster(paragraphTexts[i]).CleanUpParaText();
                if (string.IsNullOrEmpty(text) || text != text.ToUpper() || text == text.ToLower())
                {
                    continue;
                }
                if (Phrases.strTitleWords.IndexOf(";" + upperFirstWords[i] + ";") > -1)
                {
                    continue;
                }
                // strExclude is '¬'-separated; the entry must match the whole heading.
                if (bespokeExists && !string.IsNullOrEmpty(Results.strExclude))
                {
                    if (("¬" + Results.strExclude.ToUpper() + "¬").IndexOf("¬" + text + "¬") > -1)
                    {
                        continue;
                    }
                }
                int row = Array.IndexOf(headings, text, 0, headingCount);
                if (row == -1)
                {
                    row = headingCount;
                    headings[row] = text;
                    headingCount++;
                }
                counts[row]++;
            }
            string[,] texts = new string[headingCount, 2];
            int[,] codes = new int[headingCount, 2];
            for (int row = 0; row < headingCount; row++)
            {
                texts[row, 0] = headings[row];
                codes[row, 0] = counts[row];
                // The task pane shows the explanation whose key matches the found text, ignoring
                // case.
                if (bespokeExists && Results.arrFindReplace != null)
                {
                    for (int k = 0; k <= Results.arrFindReplace.GetUpperBound(0); k++)
                    {
                        if (!string.IsNullOrEmpty(Results.arrFindReplace[k, 0]) && Results.arrFindReplace[k, 0].ToUpper() == headings[row])
                        {
                            texts[row, 1] += Results.arrFindReplace[k, 0] + "|" + Results.arrFindReplace[k, 1] + "|";
                        }
                    }
                }
            }
            textResults = texts;
            codeResults = codes;
            return string.Empty;
        }
    }
}
