// Small working replacement for the BitFactory.Logging library: a bounded in-memory log whose
// entries can be read as text or moved to a file; and the text constants the add-in keeps here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace BitFactory.Logging
{
    public enum LogSeverity { Debug, Info, Status, UserMessage, Warning, Error, Critical, Fatal, FatalError }

    public class MemoryLogger
    {
        private readonly int capacity;
        private readonly Queue<string> entries = new Queue<string>();

        public MemoryLogger() : this(int.MaxValue) { }

        public MemoryLogger(int capacity)
        {
            this.capacity = capacity;
        }

        public void Log(LogSeverity severity, object message, object detail = null)
        {
            lock (entries)
            {
                if (entries.Count >= capacity) entries.Dequeue();
                entries.Enqueue(DateTime.Now.ToString("s") + " " + severity + ": " + message + (detail == null ? "" : " " + detail));
            }
        }

        //! Moves every entry to the file logger, leaving this log empty.
        public void TransferTo(FileLogger target)
        {
            lock (entries)
            {
                while (entries.Count > 0) target.Write(entries.Dequeue());
            }
        }

        public override string ToString()
        {
            lock (entries)
            {
                StringBuilder text = new StringBuilder();
                foreach (string entry in entries) text.AppendLine(entry);
                return text.ToString();
            }
        }
    }

    public class FileLogger
    {
        private readonly string path;

        public FileLogger(string path)
        {
            this.path = path;
        }

        internal void Write(string line)
        {
            File.AppendAllText(path, line + Environment.NewLine);
        }
    }

    //! Text constants the add-in keeps in this library: list results (switch labels, so
    //! distinct), the dash and the spaces around it that a punctuation fix may take in, the help
    //! file's name, and the messages of the end-screen tasks.
    public static class Strings
    {
        public const string ResultShowAll = "Shown in full";
        public const string ResultQuoting = "Quotation left as it is";
        public const string ResultApostrophe = "Apostrophe left as it is";
        public const string fzIssueTitleDashesEM = "\u2014";
        public const string fzIssueTitleDashesEN = "\u2013";
        public const string gsApostropheConfirm = " ";
        public const string gsCharQuote = "\u2009";
        public const string gsQuoteLowerStart = "\u00A0";
        public const string cHelpName = "IxvoTro.chm";
        public const string msgPointErrorCommentsRemove = "Not every comment could be deleted.";
        public const string msgPointCommentsRemoved = "The comments have been deleted.";
        public const string msgPointAllChangesAccepted = "All tracked changes have been accepted.";
        public const string msgPointAllTOCUpdated = "All tables of contents have been updated.";
        public const string msgPointNoTOC = "The document has no table of contents.";
    }
}
