/*
 * Runs the formatting steps on a small marked document and checks the text, page setup and
 * paragraph formats they leave. The document has a vertical tab, a two-character first-line indent
 * on its third paragraph, a shaded heading and a comment. 書式設定 runs the steps in the order of the
 * two button handlers. The erase test checks that removing marks and comments leaves the text and
 * indents alone.
 */
using AppLint01.SpLint;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace AppLint01.Tests
{
    public class FormatTests
    {
        /// <summary>
        /// Four paragraphs as opened; the vertical tab splits 一行目 from 二行目 into a fifth once it
        /// becomes a paragraph mark.
        /// </summary>
        const string 文書 = "【書類名】明細書\n【０００１】\n段落の字下げ\n一行目\v二行目\n";

        /// <summary>
        /// A marked document with a first-line indent of two characters on its third paragraph.
        /// </summary>
        static Word.Document OpenMarked()
        {
            Word.Document doc = TestDocuments.Open(文書);
            // Both indent forms are set: 2 characters, and 21 points, which is two characters at
            // the stub's default size of 10.5.
            doc.Paragraphs[3].CharacterUnitFirstLineIndent = 2;
            doc.Paragraphs[3].FirstLineIndent = 21;
            // Range 0 to 6 covers 【書類名】 and 明, so ShadingOf on 【書類名】 sees the mark.
            doc.Range(0, 6).Shading.BackgroundPatternColor = Word.WdColor.wdColorLightTurquoise;
            doc.Comments.Add(doc.Range(0, 6), "コメント").Author = "AppLint";
            return doc;
        }

        /// <summary>
        /// The steps of buttonFmt40x50_Click and buttonFmt36x29_Click.
        /// </summary>
        static void 書式設定(Word.Document doc, bool f40x50)
        {
            using (var fmtDocument = new FmtDocument(doc))
            {
                if (!f40x50)
                {
                    // The 40x50 case relies on the default value of f40x50.
                    fmtDocument.f40x50 = false;
                }
                // The vertical tab is turned into a paragraph mark first, so the later steps
                // format five paragraphs.
                fmtDocument.垂直タブを改行に();
                fmtDocument.段組みと文字の向き();
                fmtDocument.eraseMarker();
                Assert.True(fmtDocument.DoPageSetup());
                fmtDocument.段落設定();
            }
        }

        [Fact]
        public void Format40x50()
        {
            Word.Document doc = OpenMarked();
            書式設定(doc, true);

            // The indent now appears as two full-width spaces, and FirstLineIndent reads 0.
            Assert.Equal("【書類名】明細書\r【０００１】\r　　段落の字下げ\r一行目\r二行目\r", TestDocuments.Text(doc));
            Assert.Equal(0, doc.Paragraphs[3].FirstLineIndent);
            Assert.Equal(Word.WdColor.wdColorAutomatic, TestDocuments.ShadingOf(doc, "【書類名】"));
            Word.PageSetup pageSetup = doc.Sections[1].PageSetup;
            Assert.Equal(Word.WdPaperSize.wdPaperA4, pageSetup.PaperSize);
            Assert.Equal(Word.WdOrientation.wdOrientPortrait, pageSetup.Orientation);
            Assert.Equal(Word.WdLayoutMode.wdLayoutModeGrid, pageSetup.LayoutMode);
            Assert.Equal(40, pageSetup.CharsLine);
            Assert.Equal(50, pageSetup.LinesPage);
            Assert.Equal(1, pageSetup.TextColumns.Count);
            // All five paragraphs carry the same font and spacing, because a split-off paragraph
            // copies its format in the stub.
            foreach (Word.Paragraph paragraph in doc.Paragraphs)
            {
                Assert.Equal("ＭＳ 明朝", paragraph.Range.Font.Name);
                Assert.Equal(12, paragraph.Range.Font.Size);
                Assert.Equal(Word.WdLineSpacing.wdLineSpaceExactly, paragraph.Range.ParagraphFormat.LineSpacingRule);
                Assert.Equal(14.8f, paragraph.Range.ParagraphFormat.LineSpacing);
            }
        }

        [Fact]
        public void Format36x29()
        {
            Word.Document doc = OpenMarked();
            書式設定(doc, false);

            Word.PageSetup pageSetup = doc.Sections[1].PageSetup;
            Assert.Equal(36, pageSetup.CharsLine);
            Assert.Equal(29, pageSetup.LinesPage);
            Assert.Equal(Word.WdLineSpacing.wdLineSpaceSingle, doc.Paragraphs[5].Range.ParagraphFormat.LineSpacingRule);
        }

        [Fact]
        public void DirectPageSetupTurnsIndentIntoSpaces()
        {
            Word.Document doc = OpenMarked();
            using (var fmtDocument = new FmtDocument(doc))
            {
                Assert.True(fmtDocument.DoPageSetupDirect());
            }

            Assert.Equal("　　段落の字下げ\r", doc.Paragraphs[3].Range.Text);
            Assert.Equal(0, doc.Paragraphs[3].FirstLineIndent);
            Assert.Equal(14.8f, doc.Paragraphs[3].Range.ParagraphFormat.LineSpacing);
        }

        [Fact]
        public void EraseRemovesMarksAndCommentsOnly()
        {
            Word.Document doc = OpenMarked();
            // The steps of buttonErase_Click.
            using (var fmtDocument = new FmtDocument(doc))
            {
                fmtDocument.eraseMarker();
                fmtDocument.deleteComment();
            }

            Assert.Equal(Word.WdColor.wdColorAutomatic, TestDocuments.ShadingOf(doc, "【書類名】"));
            Assert.Empty(TestDocuments.Comments(doc));
            // The text is unchanged, vertical tab included; only the stub's \n to \r conversion
            // differs from the constant.
            Assert.Equal(文書.Replace('\n', '\r'), TestDocuments.Text(doc));
            Assert.Equal(21, doc.Paragraphs[3].FirstLineIndent);
        }
    }
}
