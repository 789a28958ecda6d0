// Stand-in for the host program Microsoft Word, part 2 (see Word.cs): Range, Selection and Find,
// not a rebuild of Word. A Range is a pair of character offsets into its document's text; edits
// made through any range move the offsets of every other live range and of the selection. Find
// searches the text forward with .NET regular expressions, translating Word's wildcards.
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Word
{
    public class Range
    {
        internal readonly _Document doc;
        internal int start, end;
        Find find;

        internal Range(_Document doc, int start, int end)
        {
            this.doc = doc;
            SetRange(start, end);
            doc.Track(this);
        }

        int Clamp(int p) => Math.Max(0, Math.Min(p, doc.text.Length));

        public int Start { get => start; set { start = Clamp(value); if (end < start) end = start; } }
        public int End { get => end; set { end = Clamp(value); if (start > end) start = end; } }

        /// <summary>Setting the text replaces the range's characters; the range then holds the new text.</summary>
        public string Text
        {
            get => doc.text.Substring(start, end - start);
            set { string s = value ?? ""; int a = doc.Edit(start, end, s); start = a; end = a + s.Length; }
        }

        public Find Find => find ?? (find = new Find(this));
        public Font Font => new Font();
        public object Style => new Style();
        public ListFormat ListFormat => new ListFormat();
        public Borders Borders => new Borders();
        public Shading Shading => new Shading();
        public bool IsEndOfRowMark => false;
        public Items<Range> Characters => Units(WdUnits.wdCharacter, (s, e) => new Range(doc, s, e));
        public Items<Range> Words => Units(WdUnits.wdWord, (s, e) => new Range(doc, s, e));
        public Items<Paragraph> Paragraphs => Units(WdUnits.wdParagraph, (s, e) => new Paragraph(new Range(doc, s, e)));
        public Cells Cells => new Cells();
        public Items<Table> Tables => new Items<Table>();
        public Items<Revision> Revisions => new Items<Revision>();
        public Items<Field> Fields => new Items<Field>();
        public Items<object> Footnotes => new Items<object>();
        public Items<object> Endnotes => new Items<object>();
        public Items<InlineShape> InlineShapes => new Items<InlineShape>();

        // The units the range touches, whole (a collapsed range touches the unit it stands in).
        Items<T> Units<T>(WdUnits unit, Func<int, int, T> make)
        {
            int len = doc.text.Length;
            var pts = new System.Collections.Generic.List<int> { doc.Snap(unit, Math.Min(start, len - 1), -1) };
            do pts.Add(doc.Step(unit, pts[pts.Count - 1], 1)); while (pts[pts.Count - 1] < end);
            return new Items<T>(pts.Count - 1, i => make(pts[i - 1], pts[i]));
        }

        public void SetRange(int Start, int End)
        {
            start = Clamp(Math.Min(Start, End));
            end = Clamp(Math.Max(Start, End));
        }

        static WdUnits UnitOf(object unit, WdUnits missing) => _Document.Given(unit) ? (WdUnits)Convert.ToInt32(unit) : missing;
        static int CountOf(object count) => _Document.Given(count) ? Convert.ToInt32(count) : 1;

        // Moves position p by count units; returns the new position and the units moved.
        int Walk(WdUnits unit, ref int p, int count)
        {
            int dir = Math.Sign(count), moved = 0;
            for (int q; moved < Math.Abs(count) && (q = doc.Step(unit, p, dir)) >= 0; moved++) p = q;
            return dir * moved;
        }

        public int MoveStart(ref object Unit, ref object Count)
        {
            int p = start, moved = Walk(UnitOf(Unit, WdUnits.wdCharacter), ref p, CountOf(Count));
            Start = p;
            return moved;
        }

        public int MoveEnd(ref object Unit, ref object Count)
        {
            int p = end, moved = Walk(UnitOf(Unit, WdUnits.wdCharacter), ref p, CountOf(Count));
            End = p;
            return moved;
        }

        /// <summary>Collapses the range towards the move and moves it; collapsing a range that is
        /// not collapsed counts as one unit, as in Word.</summary>
        public int Move(ref object Unit, ref object Count)
        {
            WdUnits unit = UnitOf(Unit, WdUnits.wdCharacter);
            int count = CountOf(Count), dir = Math.Sign(count);
            if (count == 0 || unit == WdUnits.wdCell) return 0;
            int p = dir > 0 ? end : start, moved = 0;
            if (start != end) { moved = dir; count -= dir; }
            moved += Walk(unit, ref p, count);
            start = end = p;
            return moved;
        }

        /// <summary>Widens the range to whole units; returns the number of characters added.</summary>
        public int Expand(ref object Unit)
        {
            WdUnits unit = UnitOf(Unit, WdUnits.wdWord);
            if (unit == WdUnits.wdCell) return 0;
            int len = doc.text.Length, oldLength = end - start;
            int s = doc.Snap(unit, Math.Min(start, len - 1), -1);
            int e = end > start ? doc.Snap(unit, end, 1) : doc.Step(unit, s, 1);
            start = s;
            end = e;
            return end - start - oldLength;
        }

        public void Collapse(ref object Direction)
        {
            if (_Document.Given(Direction) && Convert.ToInt32(Direction) == (int)WdCollapseDirection.wdCollapseEnd) start = end;
            else end = start;
        }

        /// <summary>Deletes the range, or, when it is collapsed, Count units after it (before it
        /// when negative). Returns the units deleted.</summary>
        public int Delete(ref object Unit, ref object Count)
        {
            int count = 1;
            if (start == end)
            {
                int p = start;
                count = Walk(UnitOf(Unit, WdUnits.wdCharacter), ref p, CountOf(Count));
                SetRange(start, p);
            }
            Text = "";
            return Math.Abs(count);
        }

        public void Select() => doc.selection.SetRange(start, end);

        public void InsertBefore(string Text) => Insert(start, Text);
        public void InsertAfter(string Text) => Insert(end, Text);

        // The range grows to hold the inserted text.
        void Insert(int at, string s)
        {
            int a = start, e = end;
            doc.Edit(at, at, s);
            start = a;
            end = e + s.Length;
        }
    }

    public class Selection : Range
    {
        internal Selection(_Document doc) : base(doc, 0, 0) { }

        public WdStoryType StoryType => WdStoryType.wdMainTextStory;

        /// <summary>Moves to the start of the unit; Extend = wdExtend (1) keeps the end.</summary>
        public int HomeKey(ref object Unit, ref object Extend)
        {
            int old = Start, p = doc.Snap(UnitOf(Unit), Math.Min(Start, doc.text.Length - 1), -1);
            if (_Document.Given(Extend) && Convert.ToInt32(Extend) == 1) Start = p;
            else SetRange(p, p);
            return p - old;
        }

        static WdUnits UnitOf(object unit) => _Document.Given(unit) ? (WdUnits)Convert.ToInt32(unit) : WdUnits.wdStory;
    }

    public class Replacement
    {
        public string Text { get; set; } = "";
    }

    /// <summary>Searches forward from the start of its range: within the range, or to the end of
    /// the document when the range is collapsed; it stops there (wdFindStop). On success the range
    /// (or the selection) becomes the match. A search for formatting finds nothing in plain text.</summary>
    public class Find
    {
        readonly Range range;
        internal Find(Range range) { this.range = range; }

        public bool MatchCase { get; set; }
        public bool MatchWholeWord { get; set; }
        public bool MatchWildcards { get; set; }
        public bool MatchSoundsLike { get; set; }
        public bool MatchAllWordForms { get; set; }
        public bool MatchKashida { get; set; }
        public bool MatchDiacritics { get; set; }
        public bool MatchAlefHamza { get; set; }
        public bool MatchControl { get; set; }
        public bool Format { get; set; }
        public bool Forward { get; set; } = true;
        public WdFindWrap Wrap { get; set; }
        public Font Font { get; private set; } = new Font();
        public Replacement Replacement { get; } = new Replacement();

        public void ClearFormatting() => Font = new Font();

        public bool Execute(string FindText) => Run(FindText, null, null, null, null, null);

        public bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord, ref object MatchWildcards,
            ref object MatchSoundsLike, ref object MatchAllWordForms, ref object Forward, ref object Wrap, ref object Format,
            ref object ReplaceWith, ref object Replace, ref object MatchKashida, ref object MatchDiacritics,
            ref object MatchAlefHamza, ref object MatchControl)
            => Run(FindText, MatchCase, MatchWholeWord, MatchWildcards, ReplaceWith, Replace);

        public bool Execute(object FindText, object MatchCase, object MatchWholeWord, object MatchWildcards,
            object MatchSoundsLike, object MatchAllWordForms, object Forward, object Wrap, object Format,
            object ReplaceWith, object Replace, object MatchKashida, object MatchDiacritics,
            object MatchAlefHamza, object MatchControl)
            => Run(FindText, MatchCase, MatchWholeWord, MatchWildcards, ReplaceWith, Replace);

        bool Run(object findText, object matchCase, object wholeWord, object wildcards, object replaceWith, object replace)
        {
            string text = _Document.Given(findText) ? Convert.ToString(findText) : "";
            bool wild = _Document.Given(wildcards) ? Convert.ToBoolean(wildcards) : MatchWildcards;
            bool exact = _Document.Given(matchCase) ? Convert.ToBoolean(matchCase) : MatchCase;
            bool whole = _Document.Given(wholeWord) ? Convert.ToBoolean(wholeWord) : MatchWholeWord;
            string with = _Document.Given(replaceWith) ? Convert.ToString(replaceWith) : Replacement.Text;
            var mode = _Document.Given(replace) ? (WdReplace)Convert.ToInt32(replace) : WdReplace.wdReplaceNone;
            if (text.Length == 0 || Font.asked) return false;

            Regex rx;
            try
            {
                string pattern = wild ? Wildcards(text) : Literal(text);
                if (whole && !wild) pattern = @"(?<![\w])(?:" + pattern + @")(?![\w])";
                // Word's wildcard searches always match case.
                rx = new Regex(pattern, exact || wild ? RegexOptions.CultureInvariant : RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
            }
            catch (ArgumentException)
            {
                throw new COMException("The Find What text contains a Pattern Match expression which is not valid.");
            }

            int to = range.start == range.end ? range.doc.text.Length : range.end;
            Match m = Search(rx, to, range.start);
            if (!m.Success) return false;
            while (m.Success)
            {
                range.SetRange(m.Index, m.Index + m.Length);
                if (mode == WdReplace.wdReplaceNone) break;
                int oldEnd = range.end;
                range.Text = Substitute(m, with, wild);
                if (mode != WdReplace.wdReplaceAll || m.Length == 0) break;
                to += range.end - oldEnd;
                m = Search(rx, to, range.end);
            }
            return true;
        }

        // The first match from position 'from' that ends by 'to'.
        Match Search(Regex rx, int to, int from)
        {
            string text = range.doc.text;
            return rx.Match(to == text.Length ? text : text.Substring(0, to), from);
        }

        // Word's special characters: ^p paragraph mark, ^t tab, ^^ caret, ^n character number n.
        static string Caret(string s, ref int i)
        {
            if (i + 1 >= s.Length) return null;
            char c = s[i + 1];
            if (c == 'p') { i++; return "\r"; }
            if (c == 't') { i++; return "\t"; }
            if (c == '^') { i++; return "^"; }
            int j = i + 1;
            while (j < s.Length && char.IsDigit(s[j])) j++;
            if (j == i + 1) return null;
            string code = s.Substring(i + 1, j - i - 1);
            i = j - 1;
            return ((char)int.Parse(code)).ToString();
        }

        static string Literal(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
                sb.Append(Regex.Escape(s[i] == '^' ? Caret(s, ref i) ?? "^" : s[i].ToString()));
            return sb.ToString();
        }

        // Word wildcards to .NET: ? any character, * any run (shortest), @ one or more of the
        // previous item, {n,m} counts, < > word start and end, [...] and [!...] sets, ( ) groups,
        // \ escapes the next character; anything else is literal.
        static string Wildcards(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                switch (c)
                {
                    case '?': sb.Append('.'); break;
                    case '*': sb.Append(".*?"); break;
                    case '@': sb.Append('+'); break;
                    case '<': sb.Append(@"\b(?=\w)"); break;
                    case '>': sb.Append(@"\b(?<=\w)"); break;
                    case '(': case ')': sb.Append(c); break;
                    case '\\':
                        if (++i >= s.Length) throw new ArgumentException();
                        sb.Append(Regex.Escape(s[i].ToString()));
                        break;
                    case '{':
                        int close = s.IndexOf('}', i);
                        if (close < 0) throw new ArgumentException();
                        sb.Append('{').Append(s.Substring(i + 1, close - i - 1).Replace(';', ',')).Append('}');
                        i = close;
                        break;
                    case '[':
                        int stop = s.IndexOf(']', i + 2);
                        if (stop < 0) throw new ArgumentException();
                        string set = s.Substring(i + 1, stop - i - 1);
                        sb.Append('[');
                        for (int k = 0; k < set.Length; k++)
                        {
                            if (k == 0 && set[k] == '!' && set.Length > 1) { sb.Append('^'); continue; }
                            bool escaped = set[k] == '\\' && k + 1 < set.Length;
                            if (escaped) k++;
                            else if (set[k] == '-' && k > 0 && k + 1 < set.Length) { sb.Append('-'); continue; }
                            if (@"\[]^-".IndexOf(set[k]) >= 0) sb.Append('\\');
                            sb.Append(set[k]);
                        }
                        sb.Append(']');
                        i = stop;
                        break;
                    case '^':
                        sb.Append(Regex.Escape(Caret(s, ref i) ?? "^"));
                        break;
                    default: sb.Append(Regex.Escape(c.ToString())); break;
                }
            }
            return sb.ToString();
        }

        // The replacement text: ^& is the match, \n (wildcards) the n-th group, and ^p ^t ^^ ^n as in Find.
        static string Substitute(Match m, string with, bool wild)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < with.Length; i++)
            {
                char c = with[i];
                if (c == '^' && i + 1 < with.Length && with[i + 1] == '&') { sb.Append(m.Value); i++; }
                else if (c == '^') sb.Append(Caret(with, ref i) ?? "^");
                else if (c == '\\' && wild && i + 1 < with.Length && char.IsDigit(with[i + 1])) sb.Append(m.Groups[with[++i] - '0'].Value);
                else sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
