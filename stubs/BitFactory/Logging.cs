// Small working replacement for the BitFactory.Logging library: a bounded in-memory log whose
// entries can be read as text or moved to a file.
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
}
