using System;
using System.IO;
using System.Linq;
using Word = Microsoft.Office.Interop.Word;

namespace AppLint01.Tests
{
    /// <summary>
    /// Opens test text in the Word stand-in, as the example host does.
    /// </summary>
    static class TestDocuments
    {
        public static readonly string Sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "spec1.txt");

        public static Word.Document Open(string text)
        {
            string path = Path.Combine(Path.GetTempPath(), "applint-test-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(path, text);
            return new Word.Application().Documents.Open(path);
        }

        public static Word.Document OpenSample()
        {
            return Open(File.ReadAllText(Sample));
        }

        public static string Text(Word.Document doc)
        {
            return doc.Range(0, doc.Characters.Count).Text;
        }

        /// <summary>
        /// The shading of the first place where text stands in the document.
        /// </summary>
        public static Word.WdColor ShadingOf(Word.Document doc, string text)
        {
            int start = Text(doc).IndexOf(text, StringComparison.Ordinal);
            return doc.Range(start, start + text.Length).Font.Shading.BackgroundPatternColor;
        }

        /// <summary>
        /// Each comment as "text it sits on:its text".
        /// </summary>
        public static string[] Comments(Word.Document doc)
        {
            return doc.Comments.Cast<Word.Comment>().Select(c => c.Scope.Text + ":" + c.Range.Text).ToArray();
        }
    }
}
