// Stand-in for the host program Microsoft Word (Microsoft.Office.Interop.Word and
// Microsoft.Office.Core), not a rebuild of it: plain classes with only the members the add-in
// calls. A document is a UTF-8 text file, one paragraph a line, each paragraph ending in Word's
// paragraph mark "\r". What plain text cannot hold (tables, fields, comments, revisions, notes,
// shapes, bookmarks, indexes and tables of contents) reads as empty collections, the only template
// is Word's global Normal.dotm, and formatting reads as Word's defaults for Normal text. Enum
// members keep Word's numeric values.
// Ranges, the selection and Find are in Range.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace Microsoft.Office.Interop.Word
{
    public class _Application
    {
        internal readonly List<Document> open = new List<Document>();
        internal Document active;

        public _Application() { Documents = new Documents(this); }

        public Documents Documents { get; }
        public Document ActiveDocument => active ?? throw new COMException("This command is not available because no document is open.");
        public Window ActiveWindow => ActiveDocument.window;
        public Selection Selection => ActiveDocument.selection;
        public Items<Window> Windows => Items<Window>.Of(open.Select(d => d.window).ToList());
        // Word always has its global template loaded.
        public Items<Template> Templates => Items<Template>.Of(new List<Template> { new Template { Name = "Normal.dotm" } });
        public Microsoft.Office.Core.CommandBars CommandBars { get; } = new Microsoft.Office.Core.CommandBars();
        public bool ScreenUpdating { get; set; } = true;
        public string Version => "16.0";
        public void Activate() { }
    }

    public class Application : _Application { }

    public class Documents
    {
        readonly _Application app;
        internal Documents(_Application app) { this.app = app; }

        public int Count => app.open.Count;

        /// <summary>Opens a UTF-8 text file as a document and makes it the active one; a file
        /// already open is activated again. This is also the way a host or a test opens one.</summary>
        public Document Open(string FileName)
        {
            string path = System.IO.Path.GetFullPath(FileName);
            if (!File.Exists(path)) throw new COMException("Sorry, we couldn't find your file: " + FileName);
            Document doc = app.open.FirstOrDefault(d => System.IO.Path.Combine(d.Path, d.Name) == path);
            if (doc == null)
            {
                doc = new Document(app, path, File.ReadAllText(path, Encoding.UTF8));
                app.open.Add(doc);
            }
            app.active = doc;
            return doc;
        }

        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible)
            => Open(Convert.ToString(FileName));
    }

    public class _Document
    {
        internal readonly _Application app;
        internal string text;
        internal readonly Window window;
        internal readonly Selection selection;
        readonly List<WeakReference<Range>> live = new List<WeakReference<Range>>();
        int pruneAt = 1024;
        readonly Dictionary<WdUnits, int[]> bounds = new Dictionary<WdUnits, int[]>();
        readonly List<Comment> comments = new List<Comment>();

        internal _Document(_Application app, string path, string fileText)
        {
            this.app = app;
            Name = System.IO.Path.GetFileName(path);
            Path = System.IO.Path.GetDirectoryName(path);
            string t = fileText.Replace("\r\n", "\r").Replace('\n', '\r');
            if (t.EndsWith("\r")) t = t.Substring(0, t.Length - 1);
            text = t + "\r";
            window = new Window(this);
            selection = new Selection(this);
        }

        public string Name { get; }
        public string Path { get; }
        public Range Content => Range();
        public Items<Paragraph> Paragraphs => Range().Paragraphs;
        public Items<Table> Tables => Range().Tables;
        public Items<Field> Fields => Range().Fields;
        public Items<Revision> Revisions => Range().Revisions;
        public Items<InlineShape> InlineShapes => Range().InlineShapes;
        public Items<Comment> Comments => Items<Comment>.Of(comments.ToList());
        public Items<Bookmark> Bookmarks => new Items<Bookmark>();
        public Items<Index> Indexes => new Items<Index>();
        public Items<TableOfContents> TablesOfContents => new Items<TableOfContents>();
        public Items<TableOfAuthorities> TablesOfAuthorities => new Items<TableOfAuthorities>();
        public Items<TableOfFigures> TablesOfFigures => new Items<TableOfFigures>();
        public Items<Shape> Shapes => new Items<Shape>();
        public WdProtectionType ProtectionType => WdProtectionType.wdNoProtection;
        public bool TrackRevisions { get; set; }
        public bool ShowRevisions { get; set; } = true;

        public Range Range() => new Range(this, 0, text.Length);

        public Range Range(ref object Start, ref object End)
            => new Range(this, Given(Start) ? Convert.ToInt32(Start) : 0, Given(End) ? Convert.ToInt32(End) : text.Length);

        /// <summary>Closes the document; edits are not written back to the file.</summary>
        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            app.open.Remove((Document)this);
            if (app.active == this) app.active = app.open.LastOrDefault();
        }

        /// <summary>Word's word count: runs of characters between white space.</summary>
        public int ComputeStatistics(WdStatistic Statistic, ref object IncludeFootnotesAndEndnotes)
            => text.Split(new[] { ' ', '\t', '\r', '\n', '\v', '\f', '\u00A0' }, StringSplitOptions.RemoveEmptyEntries).Length;

        /// <summary>Plain text holds no revisions, so there is nothing to accept.</summary>
        public void AcceptAllRevisions() { }

        /// <summary>The stand-in keeps no undo list.</summary>
        public void UndoClear() { }

        internal void Remove(Comment comment) => comments.Remove(comment);

        internal static bool Given(object o) => o != null && !(o is Missing);

        internal void Track(Range r)
        {
            if (live.Count >= pruneAt)
            {
                live.RemoveAll(w => !w.TryGetTarget(out _));
                pruneAt = Math.Max(1024, live.Count * 2);
            }
            live.Add(new WeakReference<Range>(r));
        }

        /// <summary>Replaces the characters a..b with s and moves every live range as Word does:
        /// positions before the edit stay, positions after it shift by the change in length, and
        /// positions inside the replaced text go to the end of the new text (a range starting
        /// exactly at a replaced stretch keeps its start). The final paragraph mark is never
        /// removed. Returns the start actually used.</summary>
        internal int Edit(int a, int b, string s)
        {
            int len = text.Length;
            if (b >= len) { b = len - 1; if (a > b) a = b; }
            text = text.Substring(0, a) + s + text.Substring(b);
            bounds.Clear();
            int n = s.Length, delta = n - (b - a);
            foreach (WeakReference<Range> w in live)
            {
                if (!w.TryGetTarget(out Range r)) continue;
                int x = r.start, y = r.end;
                r.start = x < a || (x == a && a < b) ? x : x >= b ? x + delta : a + n;
                r.end = y <= a ? y : y >= b ? y + delta : a + n;
                if (r.end < r.start) r.end = r.start;
            }
            return a;
        }

        // Unit boundaries: sorted positions where a unit starts, from 0 to the text length.
        // Characters are handled directly; a text without tables has no cells (null).
        internal int[] Bounds(WdUnits unit)
        {
            if (unit == WdUnits.wdCell) return null;
            if (bounds.TryGetValue(unit, out int[] b)) return b;
            var list = new List<int> { 0 };
            int len = text.Length;
            switch (unit)
            {
                case WdUnits.wdStory:
                    break;
                case WdUnits.wdParagraph:
                    for (int i = 0; i < len - 1; i++) if (text[i] == '\r') list.Add(i + 1);
                    break;
                case WdUnits.wdWord:
                    // A word is a run of letters and digits (with inner apostrophes), a single other
                    // character, or a run of leading spaces; it takes its trailing spaces, and the
                    // paragraph mark is a word of its own.
                    for (int i = 0; i < len;)
                    {
                        if (i > 0) list.Add(i);
                        char c = text[i++];
                        if (c == '\r') continue;
                        if (IsWordChar(c))
                            while (i < len && (IsWordChar(text[i]) || (text[i] == '\'' || text[i] == '\u2019') && i + 1 < len && IsWordChar(text[i + 1]))) i++;
                        while (i < len && text[i] == ' ') i++;
                    }
                    break;
                case WdUnits.wdSentence:
                    // A sentence ends after . ! or ? (with closing quotes or brackets) and the spaces
                    // that follow, or with its paragraph mark.
                    for (int i = 0; i < len;)
                    {
                        char c = text[i++];
                        if (c == '\r') { if (i < len) list.Add(i); continue; }
                        if (".!?".IndexOf(c) < 0) continue;
                        while (i < len && ".!?\"')]\u201D\u2019".IndexOf(text[i]) >= 0) i++;
                        if (i < len && text[i] == ' ')
                        {
                            while (i < len && text[i] == ' ') i++;
                            if (i < len && text[i] != '\r') list.Add(i);
                        }
                    }
                    break;
                default:
                    throw new COMException("Bad parameter: the stand-in does not move by " + unit + ".");
            }
            list.Add(len);
            return bounds[unit] = list.Distinct().ToArray();
        }

        static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || c == '_';

        // Next (dir 1) or previous (dir -1) unit boundary from p, or -1 when there is none.
        internal int Step(WdUnits unit, int p, int dir)
        {
            if (unit == WdUnits.wdCharacter) { p += dir; return p < 0 || p > text.Length ? -1 : p; }
            int[] b = Bounds(unit);
            if (b == null) return -1;
            int i = Array.BinarySearch(b, p);
            if (i < 0) i = dir > 0 ? ~i : ~i - 1;
            else i += dir;
            return i < 0 || i >= b.Length ? -1 : b[i];
        }

        // The start of the unit holding p (dir -1) or the end of the unit ending at or after p (dir 1).
        internal int Snap(WdUnits unit, int p, int dir)
        {
            if (unit == WdUnits.wdCharacter) return p;
            int[] b = Bounds(unit);
            if (b == null) return p;
            int i = Array.BinarySearch(b, p);
            return i >= 0 ? p : b[dir > 0 ? ~i : ~i - 1];
        }
    }

    public class Document : _Document
    {
        internal Document(_Application app, string path, string fileText) : base(app, path, fileText) { }
    }

    public class Window
    {
        readonly _Document doc;
        internal Window(_Document doc) { this.doc = doc; }
        public string Caption => doc.Name;
        public bool DisplayRulers { get; set; }
        /// <summary>There is no window on screen: the usable height, in points, of a
        /// full-screen Word window on a 1080-pixel display.</summary>
        public int UsableHeight => 600;
    }

    /// <summary>A Word collection: 1-based Item, First, Last, Count and foreach.</summary>
    public class Items<T> : IEnumerable
    {
        readonly Func<int, T> item;
        internal Items() : this(0, i => default(T)) { }
        internal Items(int count, Func<int, T> item) { Count = count; this.item = item; }
        internal static Items<T> Of(List<T> list) => new Items<T>(list.Count, i => list[i - 1]);

        public int Count { get; }
        public T Item(int Index) => Index >= 1 && Index <= Count ? item(Index) : throw new COMException("The requested member of the collection does not exist.");
        public T First => Item(1);
        public T Last => Item(Count);
        public IEnumerator GetEnumerator() => Enumerable.Range(1, Count).Select(item).ToList().GetEnumerator();
    }

    public class Cells : Items<Cell>
    {
        internal Cells() { }
        public Shading Shading { get; } = new Shading();
    }

    public class Paragraph
    {
        readonly Range range;
        internal Paragraph(Range range) { this.range = range; }
        public Range Range => new Range(range.doc, range.start, range.end);
        public WdParagraphAlignment Alignment => WdParagraphAlignment.wdAlignParagraphLeft;
        public float LeftIndent => 0f;
        public float FirstLineIndent => 0f;
        public WdOutlineLevel OutlineLevel => WdOutlineLevel.wdOutlineLevelBodyText;
    }

    /// <summary>Normal text: Calibri 11, no emphasis. Find.Font records whether a format was asked
    /// for, which plain text never has.</summary>
    public class Font
    {
        internal bool asked;
        int allCaps, smallCaps;
        WdUnderline underline;
        public int AllCaps { get => allCaps; set { allCaps = value; asked = true; } }
        public int SmallCaps { get => smallCaps; set { smallCaps = value; asked = true; } }
        public WdUnderline Underline { get => underline; set { underline = value; asked = true; } }
        public int Bold => 0;
        public int Italic => 0;
        public int Superscript => 0;
        public float Size => 11f;
        public string Name => "Calibri";
        public WdColorIndex ColorIndex => WdColorIndex.wdAuto;
    }

    public class FontClass : Font { }

    public class Style
    {
        public string NameLocal => "Normal";
    }

    public class ListFormat
    {
        public WdListType ListType => WdListType.wdListNoNumbering;
        public string ListString => "";
        public int ListLevelNumber => 1;
    }

    public class Borders
    {
        public WdColorIndex OutsideColorIndex => WdColorIndex.wdAuto;
        public WdLineStyle OutsideLineStyle => WdLineStyle.wdLineStyleNone;
    }

    public class Shading
    {
        public WdColorIndex BackgroundPatternColorIndex => WdColorIndex.wdAuto;
        public WdColorIndex ForegroundPatternColorIndex => WdColorIndex.wdAuto;
        public WdTextureIndex Texture => WdTextureIndex.wdTextureNone;
    }

    // Items that plain text cannot hold: their collections stay empty.
    public class Table { public Range Range { get; } }
    public class Cell { public int ColumnIndex { get; } public int RowIndex { get; } public Range Range { get; } }
    public class Revision { public Range Range { get; } }
    public class Field
    {
        public WdFieldType Type { get; }
        public Range Code { get; }
        public Range Result { get; }
        public bool Update() => true;
    }
    public class Bookmark { public string Name { get; } public int Start { get; } public int End { get; } }
    public class InlineShape { public WdInlineShapeType Type { get; } public string AlternativeText { get; } public Range Range { get; } }
    public class Shape { public string AlternativeText { get; } public Range Anchor { get; } public TextFrame TextFrame { get; } }
    public class TextFrame { public int HasText { get; } public Range TextRange { get; } }
    public class Index { public Range Range { get; } }
    public class TableOfContents { public Range Range { get; } public void Update() { } }
    public class TableOfAuthorities { public Range Range { get; } }
    public class TableOfFigures { public Range Range { get; } }
    public class Template { public string Name { get; internal set; } }

    public class Comment
    {
        readonly _Document doc;
        internal Comment(_Document doc) { this.doc = doc; }
        public string Author { get; }
        public int Index { get; }
        public Range Range { get; }
        public Range Scope { get; }
        public void Delete() => doc.Remove(this);
    }

    public enum WdUnits { wdCharacter = 1, wdWord = 2, wdSentence = 3, wdParagraph = 4, wdStory = 6, wdCell = 12 }
    public enum WdCollapseDirection { wdCollapseEnd = 0, wdCollapseStart = 1 }
    public enum WdListType { wdListNoNumbering = 0, wdListBullet = 2, wdListSimpleNumbering = 3, wdListOutlineNumbering = 4, wdListMixedNumbering = 5, wdListPictureBullet = 6 }
    public enum WdFieldType { wdFieldRef = 3, wdFieldFootnoteRef = 5, wdFieldIndex = 8, wdFieldSequence = 12, wdFieldTOC = 13, wdFieldPageRef = 37, wdFieldNoteRef = 72, wdFieldTOA = 73, wdFieldAddin = 81 }
    public enum WdProtectionType { wdNoProtection = -1, wdAllowOnlyRevisions = 0 }
    public enum WdColorIndex { wdAuto = 0, wdGray50 = 15 }
    public enum WdLineStyle { wdLineStyleNone = 0, wdLineStyleSingle = 1 }
    public enum WdFindWrap { wdFindStop = 0 }
    public enum WdReplace { wdReplaceNone = 0, wdReplaceOne = 1, wdReplaceAll = 2 }
    public enum WdUnderline { wdUnderlineNone = 0 }
    public enum WdStoryType { wdMainTextStory = 1 }
    public enum WdStatistic { wdStatisticWords = 0 }
    public enum WdSaveOptions { wdDoNotSaveChanges = 0 }
    public enum WdParagraphAlignment { wdAlignParagraphLeft = 0 }
    public enum WdOutlineLevel { wdOutlineLevelBodyText = 10 }
    public enum WdInlineShapeType { }
    public enum WdTextureIndex { wdTextureNone = 0 }
}

namespace Microsoft.Office.Core
{
    /// <summary>Word's command bars by name; a bar not met before is made, shown, on first use.</summary>
    public class CommandBars
    {
        readonly Dictionary<string, CommandBar> bars = new Dictionary<string, CommandBar>();
        public CommandBar this[string Index] => bars.TryGetValue(Index, out CommandBar bar) ? bar : bars[Index] = new CommandBar();
    }

    public class CommandBar
    {
        public bool Visible { get; set; } = true;
    }

    public enum MsoShapeType { msoTextBox = 17 }
}
