// Which checks the add-in offers, and the extra tasks of the end screen.
namespace IxvoTro
{
    public class TestsAvailable
    {
        /// <summary>
        /// Indexed by check number 0 to 33, like Preferences.arrTestsSelected. Checks 13, 15, 17,
        /// 28 and 31 do nothing and are not offered; 33, the end screen, is offered (the Tests
        /// menu runs it) but not counted as a check by the summary, which stops at 32.
        /// </summary>
        public bool[] arrTestsAvailable()
        {
            bool[] arrAvailable = new bool[34];
            for (int i = 1; i <= 33; i++)
            {
                arrAvailable[i] = true;
            }
            arrAvailable[13] = false;
            arrAvailable[15] = false;
            arrAvailable[17] = false;
            arrAvailable[28] = false;
            arrAvailable[31] = false;
            return arrAvailable;
        }

        /// <summary>
        /// One row per end-screen task, in the order RunSelectedTask numbers them; column 0 is the
        /// caption shown in the list, column 1 the description shown when the row is selected.
        /// </summary>
        public string[,] AdditionalTaskList()
        {
            return new string[9, 2]
            {
                { "Table of abbreviations", "Makes a table of the abbreviations in the document and their definitions." },
                { "Accept all tracked changes", "Accepts every tracked change in the document." },
                { "Delete all comments", "Deletes every comment in the document." },
                { "Update tables of contents", "Updates every table of contents in the document." },
                { "Update cross-references", "Updates the cross-reference (REF) and numbering (SEQ) fields." },
                { "Two spaces to one", "Removes double spaces after sentence punctuation." },
                { "Log report", "Shows what each check found and fixed in this session." },
                { "Comments report", "Lists every comment with its author and the text it refers to." },
                { "Remove space runs", "Removes the spaces left after sentence punctuation by the pass above." }
            };
        }
    }
}
