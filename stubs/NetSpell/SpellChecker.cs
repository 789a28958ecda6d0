// Small working replacement for the NetSpell spell checker: a word list read from the
// dictionary file (one word a line, anything after '/' ignored) and a look-up in it.
using System;
using System.Collections.Generic;
using System.IO;

namespace NetSpell.SpellChecker.Dictionary
{
    public class WordDictionary : IDisposable
    {
        internal readonly HashSet<string> Words = new HashSet<string>(StringComparer.Ordinal);

        public string DictionaryFile { get; set; }

        public void Initialize()
        {
            Words.Clear();
            if (string.IsNullOrEmpty(DictionaryFile) || !File.Exists(DictionaryFile)) return;
            foreach (string line in File.ReadAllLines(DictionaryFile))
            {
                string word = line.Split('/')[0].Trim();
                if (word.Length > 0) Words.Add(word);
            }
        }

        public void Dispose() => Words.Clear();
    }
}

namespace NetSpell.SpellChecker
{
    public class Spelling : IDisposable
    {
        public Dictionary.WordDictionary Dictionary { get; set; }

        //! True when the word, or its lower-case form, is in the dictionary.
        public bool TestWord(string word)
        {
            if (Dictionary == null || string.IsNullOrEmpty(word)) return false;
            return Dictionary.Words.Contains(word) || Dictionary.Words.Contains(word.ToLowerInvariant());
        }

        public void Dispose() { }
    }
}

// The pane names NetSpell's affix namespace in a using directive (PerfectItTaskPane_Event.cs) and
// takes nothing from it, so this one empty class is just enough for the namespace to exist.
namespace NetSpell.SpellChecker.Dictionary.Affix
{
    internal static class NamespaceMarker { }
}
