/*
 * Opens a small specification whose description writes reference signs in parentheses after the
 * names, runs the reference-sign check and inspects the marks it leaves. The sign （２） must be
 * shaded light green, the name 筐体 must keep automatic shading, and no comment may be added. The
 * assertions read the document only after RNDocument has been disposed.
 */
using AppLint01.SpLint;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace AppLint01.Tests
{
    public class ReferenceSignTests
    {
        [Fact]
        public void SignsOfTheDescriptionComeBackMarked()
        {
            Word.Document doc = TestDocuments.Open("【書類名】明細書\n【発明を実施するための形態】\n【０００１】\n"
                                                  + "　測定装置（１）は、筐体（２）とセンサ（３）とを備える。\n"
                                                  + "【符号の説明】\n【０００２】\n　１　測定装置\n");
            // The steps applicationButton_Click runs after the licence check.
            using (var rnDocument = new RNDocument(doc))
            {
                Assert.True(rnDocument.DoReadParagraphs());
                rnDocument.明細書表示();
                // Existing markers and comments are cleared before the analysis, so the assertions
                // below see only what this run added.
                rnDocument.eraseMarker();
                rnDocument.deleteComment();
                Assert.True(rnDocument.DoMorphologicalAnalysis("符号検査"));
                Assert.True(rnDocument.明細書符号検査_辞書作成());
                Assert.True(rnDocument.明細書符号検査_マーク());
                rnDocument.明細書符号検査警告();
            }

            Assert.Equal(Word.WdColor.wdColorLightGreen, TestDocuments.ShadingOf(doc, "（２）"));
            Assert.Equal(Word.WdColor.wdColorAutomatic, TestDocuments.ShadingOf(doc, "筐体"));
            Assert.Empty(TestDocuments.Comments(doc));
        }
    }
}
