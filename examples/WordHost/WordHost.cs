// The example host: plays the part of Word for the add-in, no more. It opens a plain UTF-8 text file
// as the active document (one line, one paragraph), loads AppLint as VSTO would, raises the
// ribbon's Load, clicks the buttons named on the command line, waits until the windows they opened
// are closed, then prints the document.
//   WordHost <document.txt> [button label]...
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Word = Microsoft.Office.Interop.Word;

static class WordHost
{
    [STAThread]
    static int Main(string[] args)
    {
        if (args.Length < 1)
        {
            Console.Error.WriteLine("usage: WordHost <document.txt> [button label]...");
            return 2;
        }
        Console.OutputEncoding = new UTF8Encoding(false);
        var app = new Word.Application();
        Word.Document doc = app.Documents.Open(args[0]);
        var addIn = new AppLint01.ThisAddIn(new Microsoft.Office.Tools.Word.ApplicationFactory(), app);
        RibbonBase ribbon = addIn.CreateRibbonObjects()[0];
        ribbon.PerformLoad();
        foreach (string label in args.Skip(1))
        {
            RibbonButton button = ribbon.Tabs.SelectMany(t => t.Groups).SelectMany(g => g.Items)
                                        .OfType<RibbonButton>().FirstOrDefault(b => b.Label == label);
            if (button == null)
            {
                Console.Error.WriteLine("no button: " + label);
                return 2;
            }
            button.PerformClick();
        }
        // Windows the buttons opened (バージョン, 認証) stay until the user closes them.
        while (Application.OpenForms.Count > 0)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
        Print(doc);
        return 0;
    }

    /// <summary>
    /// Each paragraph with its shaded runs as [text|colour], the comments, then the page setup and
    /// the formats of the first paragraph.
    /// </summary>
    static void Print(Word.Document doc)
    {
        foreach (Word.Paragraph p in doc.Paragraphs)
        {
            var line = new StringBuilder();
            Word.WdColor run = Word.WdColor.wdColorAutomatic;
            foreach (Word.Range c in p.Range.Characters)
            {
                Word.WdColor color = c.Font.Shading.BackgroundPatternColor;
                if (color != run)
                {
                    if (run != Word.WdColor.wdColorAutomatic) line.Append("|" + ColorName(run) + "]");
                    if (color != Word.WdColor.wdColorAutomatic) line.Append("[");
                    run = color;
                }
                if (c.Text != "\r") line.Append(c.Text);
            }
            if (run != Word.WdColor.wdColorAutomatic) line.Append("|" + ColorName(run) + "]");
            Console.WriteLine(line);
        }
        Console.WriteLine("---- comments: " + doc.Comments.Count);
        foreach (Word.Comment comment in doc.Comments)
        {
            Console.WriteLine("「" + comment.Scope.Text + "」 " + comment.Range.Text + " (" + comment.Author + ")");
        }
        Console.WriteLine("---- format");
        foreach (Word.Section section in doc.Sections)
        {
            Word.PageSetup ps = section.PageSetup;
            Console.WriteLine("page: " + ps.PaperSize + " " + ps.Orientation + " " + ps.LayoutMode
                              + " " + ps.CharsLine + " chars x " + ps.LinesPage + " lines, columns " + ps.TextColumns.Count);
        }
        Word.Paragraph first = doc.Paragraphs[1];
        Console.WriteLine("font: " + first.Range.Font.Name + " " + first.Range.Font.Size + " pt");
        Console.WriteLine("paragraph: " + first.Range.ParagraphFormat.LineSpacingRule + " " + first.Range.ParagraphFormat.LineSpacing
                          + " pt, first-line indent " + first.FirstLineIndent + " pt");
    }

    static string ColorName(Word.WdColor color)
    {
        return Enum.IsDefined(typeof(Word.WdColor), color) ? color.ToString() : "0x" + ((int)color).ToString("X6");
    }
}
