// Stand-in for Microsoft Word's object model (Microsoft.Office.Interop.Word), written for this
// project: only the members AppLint and its host call. Not Microsoft's code.
// 文書は文字列 1 本 (各段落は "\r" で終わる)、文字ごとの網掛け、段落ごとの書式で持つ。
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace Microsoft.Office.Interop.Word
{
    public class Application
    {
        public Application()
        {
            Documents = new Documents(this);
        }
        public Documents Documents { get; }
        public Document ActiveDocument { get; internal set; }
        public Selection Selection => ActiveDocument.m_selection;
        public bool ScreenUpdating { get; set; } = true;
        public float MillimetersToPoints(float Millimeters) => Millimeters * 72f / 25.4f;
    }

    public class Documents
    {
        private readonly Application m_app;
        internal Documents(Application app) { m_app = app; }

        /// <summary>UTF-8 のテキストファイルを 1 行 1 段落で開き、作業中の文書にする。</summary>
        public Document Open(string FileName)
        {
            // Any file is read as plain text, one paragraph per line, unlike Word, which opens the
            // file in its own format with its formatting.
            var doc = new Document(m_app, System.IO.File.ReadAllText(FileName), System.IO.Path.GetFullPath(FileName));
            m_app.ActiveDocument = doc;
            return doc;
        }
    }

    public class Document
    {
        internal class Para
        {
            internal int m_start;
            internal int m_length;   // 段落記号 "\r" を含む
            internal Dictionary<string, object> m_format;
        }
        internal readonly StringBuilder m_text = new StringBuilder();
        internal readonly List<int> m_shading = new List<int>();          // 文字ごとの背景色
        internal List<Para> m_paras = new List<Para>();
        internal readonly List<KeyValuePair<int, int>> m_edits = new List<KeyValuePair<int, int>>(); // 挿入 (位置, 長さ)
        internal readonly Selection m_selection;
        private readonly Section m_section;

        internal Document(Application app, string text, string fullName)
        {
            Application = app;
            if (fullName != null)
            {
                Path = System.IO.Path.GetDirectoryName(fullName);
                Name = System.IO.Path.GetFileName(fullName);
            }
            text = text.Replace("\r\n", "\n").Replace('\r', '\n');
            if (text.EndsWith("\n")) text = text.Substring(0, text.Length - 1);
            m_text.Append(text.Replace('\n', '\r')).Append('\r');
            m_shading.AddRange(Enumerable.Repeat((int)WdColor.wdColorAutomatic, m_text.Length));
            m_paras.Add(new Para { m_start = 0, m_length = m_text.Length, m_format = new Dictionary<string, object>() });
            段落分け();
            m_selection = new Selection(this);
            m_section = new Section(this);
        }

        public Application Application { get; }
        public string Path { get; }
        public string Name { get; }
        /// <summary>
        /// This is only stored: edits are never recorded as revisions even when it is true, unlike
        /// in Word.
        /// </summary>
        public bool TrackRevisions { get; set; }
        public Characters Characters => Content.Characters;
        public Paragraphs Paragraphs => Content.Paragraphs;
        public Comments Comments { get; } = new Comments();
        /// <summary>
        /// There is always a single section spanning the whole text, whereas Word gives one section
        /// per section break.
        /// </summary>
        public Sections Sections => new Sections { m_items = { m_section } };
        public Endnotes Endnotes { get; } = new Endnotes();
        public Footnotes Footnotes { get; } = new Footnotes();
        public TablesOfContents TablesOfContents { get; } = new TablesOfContents();
        /// <summary>
        /// Only the main text story is listed; Word also lists comment and footnote stories when
        /// the document has them.
        /// </summary>
        public StoryRanges StoryRanges => new StoryRanges { m_items = { Content } };
        public Fields Fields { get; } = new Fields();
        public ContentControls ContentControls { get; } = new ContentControls();
        internal Range Content => new Range(this, 0, m_text.Length);

        public Range Range(int Start, int End) => new Range(this, Start, End);
        public Range Range(ref object Start, ref object End)
        {
            return new Range(this, Start == null ? 0 : Convert.ToInt32(Start), End == null ? m_text.Length : Convert.ToInt32(End));
        }
        public void DeleteAllComments() => Comments.m_items.Clear();

        /// <summary>pos を含む段落の番号 (0 始まり)。</summary>
        internal int IndexAt(int pos)
        {
            int lo = 0, hi = m_paras.Count - 1;
            while (lo < hi)
            {
                int mid = (lo + hi + 1) / 2;
                if (m_paras[mid].m_start <= pos) lo = mid; else hi = mid - 1;
            }
            return lo;
        }

        /// <summary>段落の途中の "\r" で段落を分ける。後ろの段落は元の段落の書式を引き継ぐ。</summary>
        internal void 段落分け()
        {
            var paras = new List<Para>();
            foreach (Para p in m_paras)
            {
                int end = p.m_start + p.m_length;
                Para piece = p;
                for (int i = p.m_start; i < end - 1; i++)
                {
                    if (m_text[i] != '\r') continue;
                    piece.m_length = i + 1 - piece.m_start;
                    paras.Add(piece);
                    piece = new Para { m_start = i + 1, m_format = new Dictionary<string, object>(p.m_format) };
                }
                piece.m_length = end - piece.m_start;
                paras.Add(piece);
            }
            m_paras = paras;
        }

        /// <summary>pos に文字列を入れる。入った文字はその段落のものになり、網掛けは pos の文字に倣う。</summary>
        internal void Insert(int pos, string text)
        {
            int i = IndexAt(pos);
            m_shading.InsertRange(pos, Enumerable.Repeat(m_shading[Math.Min(pos, m_text.Length - 1)], text.Length));
            m_text.Insert(pos, text);
            m_paras[i].m_length += text.Length;
            for (int j = i + 1; j < m_paras.Count; j++) m_paras[j].m_start += text.Length;
            m_edits.Add(new KeyValuePair<int, int>(pos, text.Length));
        }

        // 書式の既定値 (名前はプロパティ名)
        internal static readonly Dictionary<string, object> s_既定値 = new Dictionary<string, object>
        {
            { "Name", "游明朝" }, { "NameFarEast", "游明朝" }, { "NameAscii", "游明朝" }, { "NameOther", "游明朝" },
            { "Size", 10.5f }, { "Scaling", 100 }, { "Color", WdColor.wdColorAutomatic },
            { "ForegroundPatternColor", WdColor.wdColorAutomatic },
            { "LineSpacingRule", WdLineSpacing.wdLineSpaceSingle }, { "LineSpacing", 12f },
            { "Alignment", WdParagraphAlignment.wdAlignParagraphJustify }, { "OutlineLevel", WdOutlineLevel.wdOutlineLevelBodyText },
            { "BaseLineAlignment", WdBaselineAlignment.wdBaselineAlignAuto },
            { "WidowControl", -1 }, { "WordWrap", -1 }, { "Hyphenation", -1 }, { "AutoAdjustRightIndent", -1 },
            { "FarEastLineBreakControl", -1 }, { "HangingPunctuation", -1 },
            { "AddSpaceBetweenFarEastAndAlpha", -1 }, { "AddSpaceBetweenFarEastAndDigit", -1 },
        };
    }

    /// <summary>文書の [Start, End) の範囲。後から入った文字に合わせて位置が動く。</summary>
    public class Range
    {
        internal readonly Document m_doc;
        private int m_start;
        private int m_end;
        private int m_seen;   // 反映済みの挿入の数

        internal Range(Document doc, int start, int end)
        {
            m_doc = doc;
            m_seen = doc.m_edits.Count;
            m_start = Math.Max(0, Math.Min(start, doc.m_text.Length));
            m_end = Math.Max(m_start, Math.Min(end, doc.m_text.Length));
        }

        // 始まりより後ろへの挿入はずらし、始まりちょうどへの挿入は範囲に含める
        private void Follow()
        {
            for (; m_seen < m_doc.m_edits.Count; m_seen++)
            {
                var e = m_doc.m_edits[m_seen];
                if (m_start > e.Key) m_start += e.Value;
                if (m_end > e.Key) m_end += e.Value;
            }
        }

        public int Start { get { Follow(); return m_start; } set { Follow(); m_start = value; } }
        public int End { get { Follow(); return m_end; } set { Follow(); m_end = value; } }
        public string Text => m_doc.m_text.ToString(Start, End - Start);
        public Characters Characters => new Characters(this);
        public Paragraphs Paragraphs => new Paragraphs(this);
        public Font Font => new Font(this);
        public ParagraphFormat ParagraphFormat => new ParagraphFormat(this);
        public Shading Shading => new Shading(this);
        public WdTextOrientation Orientation { get => GetFormat<WdTextOrientation>(); set => SetFormat(value); }
        public OMaths OMaths => new OMaths();
        public Tables Tables => new Tables();
        public InlineShapes InlineShapes => new InlineShapes();
        public Hyperlinks Hyperlinks => new Hyperlinks();

        public void Select()
        {
            m_doc.m_selection.Start = Start;
            m_doc.m_selection.End = End;
        }

        /// <summary>範囲の先頭に文字列を入れ、範囲はそれを含むように広がる。</summary>
        public void InsertBefore(string Text)
        {
            int start = Start, end = End;
            m_doc.Insert(start, Text);
            Follow();
            m_start = start;
            m_end = end + Text.Length;
        }

        internal int FirstPara => m_doc.IndexAt(Start);
        internal int LastPara => m_doc.IndexAt(Math.Max(Start, End - 1));

        // 段落の書式: 読むのは最初の段落から、書くのは範囲が掛かる段落すべてへ
        internal T GetFormat<T>([CallerMemberName] string name = null)
        {
            var format = m_doc.m_paras[FirstPara].m_format;
            return format.TryGetValue(name, out object v) || Document.s_既定値.TryGetValue(name, out v) ? (T)v : default(T);
        }
        internal void SetFormat(object value, [CallerMemberName] string name = null)
        {
            for (int i = FirstPara, last = LastPara; i <= last; i++) m_doc.m_paras[i].m_format[name] = value;
        }
    }

    public sealed class Selection : Range
    {
        internal Selection(Document doc) : base(doc, 0, 0)
        {
            Find = new Find(this);
        }
        public Find Find { get; }
        public void WholeStory()
        {
            Start = 0;
            End = m_doc.m_text.Length;
        }
    }

    public class Characters : IEnumerable
    {
        private readonly Range m_range;
        internal Characters(Range range) { m_range = range; }
        public int Count => m_range.End - m_range.Start;
        public Range this[int Index]
        {
            get
            {
                // An index outside 1..Count throws ArgumentOutOfRangeException here, while Word
                // raises a COMException.
                if (Index < 1 || Index > Count) throw new ArgumentOutOfRangeException(nameof(Index));
                int pos = m_range.Start + Index - 1;
                return new Range(m_range.m_doc, pos, pos + 1);
            }
        }
        public IEnumerator GetEnumerator()
        {
            for (int i = 1; i <= Count; i++) yield return this[i];
        }
    }

    public class Paragraphs : IEnumerable
    {
        private readonly Range m_range;
        internal Paragraphs(Range range) { m_range = range; }
        public int Count => m_range.LastPara - m_range.FirstPara + 1;
        public Paragraph this[int Index]
        {
            get
            {
                if (Index < 1 || Index > Count) throw new ArgumentOutOfRangeException(nameof(Index));
                return new Paragraph(m_range.m_doc, m_range.m_doc.m_paras[m_range.FirstPara + Index - 1]);
            }
        }
        // 列挙を始めた時点の段落を一度ずつたどる (途中の挿入で段落が動いても同じ)
        public IEnumerator GetEnumerator()
        {
            var paras = m_range.m_doc.m_paras.GetRange(m_range.FirstPara, Count);
            foreach (var p in paras) yield return new Paragraph(m_range.m_doc, p);
        }
    }

    public class Paragraph
    {
        private readonly Document m_doc;
        private readonly Document.Para m_para;
        internal Paragraph(Document doc, Document.Para para) { m_doc = doc; m_para = para; }
        public Range Range => new Range(m_doc, m_para.m_start, m_para.m_start + m_para.m_length);
        public float FirstLineIndent { get => Range.ParagraphFormat.FirstLineIndent; set => Range.ParagraphFormat.FirstLineIndent = value; }
        public float CharacterUnitFirstLineIndent { get => Range.ParagraphFormat.CharacterUnitFirstLineIndent; set => Range.ParagraphFormat.CharacterUnitFirstLineIndent = value; }
    }

    /// <summary>文字の書式。ここでは網掛け以外は段落ごとに持つ。</summary>
    public class Font
    {
        private readonly Range m_range;
        internal Font(Range range) { m_range = range; }
        /// <summary>
        /// Values are read from the first paragraph and written to every paragraph the range
        /// touches. Word formats only the characters in the range and reports mixed values as
        /// undefined.
        /// </summary>
        private T Get<T>([CallerMemberName] string name = null) => m_range.GetFormat<T>(name);
        private void Set(object value, [CallerMemberName] string name = null) => m_range.SetFormat(value, name);

        public Shading Shading => new Shading(m_range);
        public string Name { get => Get<string>(); set => Set(value); }
        public string NameFarEast { get => Get<string>(); set => Set(value); }
        public string NameAscii { get => Get<string>(); set => Set(value); }
        public string NameOther { get => Get<string>(); set => Set(value); }
        public float Size { get => Get<float>(); set => Set(value); }
        public int Bold { get => Get<int>(); set => Set(value); }
        public int Italic { get => Get<int>(); set => Set(value); }
        public int StrikeThrough { get => Get<int>(); set => Set(value); }
        public int DoubleStrikeThrough { get => Get<int>(); set => Set(value); }
        public int Outline { get => Get<int>(); set => Set(value); }
        public int Emboss { get => Get<int>(); set => Set(value); }
        public int Shadow { get => Get<int>(); set => Set(value); }
        public int Hidden { get => Get<int>(); set => Set(value); }
        public int SmallCaps { get => Get<int>(); set => Set(value); }
        public int AllCaps { get => Get<int>(); set => Set(value); }
        public WdColor Color { get => Get<WdColor>(); set => Set(value); }
        public int Engrave { get => Get<int>(); set => Set(value); }
        public float Spacing { get => Get<float>(); set => Set(value); }
        public int Scaling { get => Get<int>(); set => Set(value); }
        public int Position { get => Get<int>(); set => Set(value); }
    }

    public class ParagraphFormat
    {
        private readonly Range m_range;
        internal ParagraphFormat(Range range) { m_range = range; }
        private T Get<T>([CallerMemberName] string name = null) => m_range.GetFormat<T>(name);
        private void Set(object value, [CallerMemberName] string name = null) => m_range.SetFormat(value, name);

        public float SpaceBefore { get => Get<float>(); set => Set(value); }
        public int SpaceBeforeAuto { get => Get<int>(); set => Set(value); }
        public float SpaceAfter { get => Get<float>(); set => Set(value); }
        public int SpaceAfterAuto { get => Get<int>(); set => Set(value); }
        public WdLineSpacing LineSpacingRule { get => Get<WdLineSpacing>(); set => Set(value); }
        public float LineSpacing { get => Get<float>(); set => Set(value); }
        public int WordWrap { get => Get<int>(); set => Set(value); }
        public WdParagraphAlignment Alignment { get => Get<WdParagraphAlignment>(); set => Set(value); }
        public int WidowControl { get => Get<int>(); set => Set(value); }
        public int KeepWithNext { get => Get<int>(); set => Set(value); }
        public int KeepTogether { get => Get<int>(); set => Set(value); }
        public int PageBreakBefore { get => Get<int>(); set => Set(value); }
        public int NoLineNumber { get => Get<int>(); set => Set(value); }
        public int Hyphenation { get => Get<int>(); set => Set(value); }
        public float FirstLineIndent { get => Get<float>(); set => Set(value); }
        public WdOutlineLevel OutlineLevel { get => Get<WdOutlineLevel>(); set => Set(value); }
        public float CharacterUnitLeftIndent { get => Get<float>(); set => Set(value); }
        public float CharacterUnitRightIndent { get => Get<float>(); set => Set(value); }
        public float CharacterUnitFirstLineIndent { get => Get<float>(); set => Set(value); }
        public float LineUnitBefore { get => Get<float>(); set => Set(value); }
        public float LineUnitAfter { get => Get<float>(); set => Set(value); }
        public int AutoAdjustRightIndent { get => Get<int>(); set => Set(value); }
        public int DisableLineHeightGrid { get => Get<int>(); set => Set(value); }
        public int FarEastLineBreakControl { get => Get<int>(); set => Set(value); }
        public int HangingPunctuation { get => Get<int>(); set => Set(value); }
        public int HalfWidthPunctuationOnTopOfLine { get => Get<int>(); set => Set(value); }
        public int AddSpaceBetweenFarEastAndAlpha { get => Get<int>(); set => Set(value); }
        public int AddSpaceBetweenFarEastAndDigit { get => Get<int>(); set => Set(value); }
        public WdBaselineAlignment BaseLineAlignment { get => Get<WdBaselineAlignment>(); set => Set(value); }
    }

    /// <summary>網掛け。背景色は文字ごとに持ち、範囲内で揃っていなければ wdUndefined を返す。</summary>
    public class Shading
    {
        private const int wdUndefined = 9999999;
        private readonly Range m_range;
        internal Shading(Range range) { m_range = range; }

        public WdColor BackgroundPatternColor
        {
            get
            {
                int start = m_range.Start, end = Math.Max(m_range.End, start + 1);
                int color = m_range.m_doc.m_shading[Math.Min(start, m_range.m_doc.m_shading.Count - 1)];
                for (int i = start + 1; i < end; i++)
                {
                    if (m_range.m_doc.m_shading[i] != color) return (WdColor)wdUndefined;
                }
                return (WdColor)color;
            }
            set
            {
                for (int i = m_range.Start, end = m_range.End; i < end; i++) m_range.m_doc.m_shading[i] = (int)value;
            }
        }
        /// <summary>
        /// These two are kept per paragraph as well, while Word keeps them per character.
        /// </summary>
        public WdColor ForegroundPatternColor { get => m_range.GetFormat<WdColor>(); set => m_range.SetFormat(value); }
        public WdTextureIndex Texture { get => m_range.GetFormat<WdTextureIndex>(); set => m_range.SetFormat(value); }
    }

    public class Find
    {
        private readonly Range m_range;
        internal Find(Range range) { m_range = range; }
        public string Text { get; set; }
        public Replacement Replacement { get; } = new Replacement();
        public bool MatchFuzzy { get; set; }
        public bool Forward { get; set; } = true;
        public void ClearFormatting() { }

        /// <summary>手動改行 (^l) を段落記号 (^p) に換える全置換だけができる。</summary>
        public bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord, ref object MatchWildcards,
                            ref object MatchSoundsLike, ref object MatchAllWordForms, ref object Forward, ref object Wrap,
                            ref object Format, ref object ReplaceWith, ref object Replace, ref object MatchKashida,
                            ref object MatchDiacritics, ref object MatchAlefHamza, ref object MatchControl)
        {
            // Any other call throws NotSupportedException, where Word would run the search;
            // MatchCase, Wrap, Forward and the other flags are never read.
            if ((string)(FindText ?? Text) != "^l" || (string)(ReplaceWith ?? Replacement.Text) != "^p"
                || !WdReplace.wdReplaceAll.Equals(Replace))
            {
                throw new NotSupportedException("Word stand-in: only the replace-all of ^l by ^p");
            }
            Document doc = m_range.m_doc;
            bool found = false;
            for (int i = m_range.Start, end = m_range.End; i < end; i++)
            {
                if (doc.m_text[i] != '\v') continue;
                doc.m_text[i] = '\r';
                found = true;
            }
            doc.段落分け();
            return found;
        }
    }

    public class Replacement
    {
        public string Text { get; set; }
        public void ClearFormatting() { }
    }

    public class Comment
    {
        internal Comment(Range scope, string text)
        {
            Scope = scope;
            var story = new Document(scope.m_doc.Application, text, null);
            Range = story.Range(0, story.m_text.Length - 1);
        }
        /// <summary>コメントが付いた本文の範囲</summary>
        public Range Scope { get; }
        /// <summary>コメントの本文</summary>
        public Range Range { get; }
        /// <summary>
        /// New comments get an empty author, where Word uses the user name set in its options.
        /// </summary>
        public string Author { get; set; } = "";
    }

    /// <summary>1 始まりの番号と foreach で読める一覧。</summary>
    public class WordList<T> : IEnumerable<T>
    {
        internal readonly List<T> m_items = new List<T>();
        public int Count => m_items.Count;
        public T this[int Index] => m_items[Index - 1];
        public IEnumerator<T> GetEnumerator() => m_items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>コメントは本文の位置の順に並ぶ。</summary>
    public class Comments : WordList<Comment>
    {
        public Comment Add(Range Range, string Text)
        {
            var comment = new Comment(new Range(Range.m_doc, Range.Start, Range.End), Text);
            int i = m_items.FindIndex(c => c.Scope.Start > Range.Start);
            m_items.Insert(i < 0 ? m_items.Count : i, comment);
            return comment;
        }
    }

    public class Sections : WordList<Section> { }
    public class Section
    {
        private readonly Document m_doc;
        internal Section(Document doc) { m_doc = doc; }
        public PageSetup PageSetup { get; } = new PageSetup();
        public Range Range => m_doc.Content;
    }

    public class PageSetup
    {
        public TextColumns TextColumns { get; } = new TextColumns();
        public WdOrientation Orientation { get; set; } = WdOrientation.wdOrientPortrait;
        public WdPaperSize PaperSize { get; set; } = WdPaperSize.wdPaperLetter;
        public WdLayoutMode LayoutMode { get; set; } = WdLayoutMode.wdLayoutModeDefault;
        public float CharsLine { get; set; }
        public float LinesPage { get; set; }
    }

    public class TextColumns
    {
        public int Count { get; private set; } = 1;
        public int EvenlySpaced { get; set; } = (int)WdTriState.wdTrue;
        public int LineBetween { get; set; } = (int)WdTriState.wdFalse;
        public void SetCount(int NumColumns) { Count = NumColumns; }
    }

    public class StoryRanges : WordList<Range> { }

    // 文書に現れないもの (いつも空)
    public class Endnotes : WordList<Endnote> { }
    public class Footnotes : WordList<Footnote> { }
    public class TablesOfContents : WordList<TableOfContents> { }
    public class Hyperlinks : WordList<Hyperlink> { }
    public class Fields : WordList<Field> { }
    public class ContentControls : WordList<ContentControl> { }
    public class OMaths : WordList<object> { }
    public class Tables : WordList<object> { }
    public class InlineShapes : WordList<object> { }
    /// <summary>
    /// Delete has an empty body in these classes, and ContentControl ignores DeleteContents; Word
    /// removes the item.
    /// </summary>
    public class Endnote { public void Delete() { } }
    public class Footnote { public void Delete() { } }
    public class TableOfContents { public void Delete() { } }
    public class Hyperlink { public void Delete() { } }
    public class Field { public void Delete() { } }
    public class ContentControl { public void Delete(bool DeleteContents) { } }
}
