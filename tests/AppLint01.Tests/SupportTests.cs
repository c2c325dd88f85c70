/*
 * Builds a document with a description and one claim, runs the support check and asserts its
 * effects. The selection must land on the claims heading, and each character of the claim's （２）,
 * which the description never writes, must get its own comment and shading, while the claim words
 * the description does name get none.
 */
using AppLint01.SpLint;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace AppLint01.Tests
{
    public class SupportTests
    {
        [Fact]
        public void ClaimWordsTheDescriptionDoesNotNameAreCommented()
        {
            Word.Document doc = TestDocuments.Open("【書類名】明細書\n【発明を実施するための形態】\n【０００１】\n"
                                                  + "　測定装置は、筐体とセンサとを備える。\n"
                                                  + "【書類名】特許請求の範囲\n【請求項１】\n　筐体（２）とセンサとを備える測定装置。\n");
            // The steps supportButton1_Click runs after the licence check.
            using (var spDocument = new SpDocument(doc))
            {
                Assert.True(spDocument.DoReadParagraphs());
                spDocument.請求の範囲表示();
                spDocument.eraseMarker();
                spDocument.deleteComment();
                Assert.True(spDocument.DoMorphologicalAnalysis("サポート要件"));
                Assert.True(spDocument.サポート要件());
                spDocument.サポート要件警告();
            }

            // Selection.Start is compared with an index into the document text, so the text helper
            // and Word positions must count characters the same way.
            Assert.Equal(TestDocuments.Text(doc).IndexOf("【書類名】特許請求の範囲"), doc.Application.Selection.Start);
            // Each comment pairs one marked character of （２） with 未サポート followed by that same
            // character, in document order.
            Assert.Equal(new[] { "（::未サポート（", "２::未サポート２", "）::未サポート）" }, TestDocuments.Comments(doc));
            Assert.Equal((Word.WdColor)0xffdfff, TestDocuments.ShadingOf(doc, "（２）"));
        }
    }
}
