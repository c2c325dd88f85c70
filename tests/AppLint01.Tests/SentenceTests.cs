/*
 * Covers the sentence-length check and the classing of formulas. The first test runs SlDocument
 * over the sample document and expects comments made of the sentence text, a double colon, an
 * optional length in characters, a colon and a message. The theory parses one paragraph placed
 * after a 【０００１】 heading and joins, in order, the full-width surface forms of the chunks whose
 * 品詞Lint is 数式.
 */
using System.Diagnostics;
using System.Linq;
using AppLint01.SpLint;
using MeCabWrapper;
using NMeCab.Specialized;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace AppLint01.Tests
{
    public class SentenceTests
    {
        [Fact]
        public void SampleSentencesAreCommented()
        {
            Word.Document doc = TestDocuments.OpenSample();
            // The steps buttonSentenceLength_Click runs after the licence check.
            using (var slDocument = new SlDocument(doc))
            {
                Assert.True(slDocument.DoReadParagraphs());
                slDocument.eraseMarker();
                slDocument.deleteComment();
                Assert.True(slDocument.DoMorphologicalAnalysis("文章長さ"));
                Assert.True(slDocument.明細書文章長さ_マーク());
            }

            string[] comments = TestDocuments.Comments(doc);
            // This sentence is long enough for its comment to carry the count 101文字 between the
            // colons, while the sentence checked next leaves that part empty.
            Assert.Contains(comments, c => c.StartsWith("従来の装置では、") && c.EndsWith("求められていた::101文字:文末に句点が記載されていません。"));
            // The sentence ends in a full-width comma instead of a full stop, which is what draws
            // the missing-full-stop message.
            Assert.Contains("端子１３は、ケーブル２０の導体に接触する，::文末に句点が記載されていません。", comments);
        }

        /// <summary>
        /// The formula is what the paragraph analysis classes 数式, chunk by chunk.
        /// </summary>
        [Theory]
        [InlineData("距離ｙは、ｙ＝ａｘ＋ｂの式で求められる。", "ｙ＝ａｘ＋ｂ")]
        [InlineData("面積は、（ａ＋ｂ）×ｃで求められる。", "（ａ＋ｂ）×ｃ")]
        [InlineData("値ａ＝と書く。", "")]
        public void FormulaChunksAreClassed数式(string text, string formula)
        {
            Word.Document doc = TestDocuments.Open("【０００１】\n" + text + "\n");
            // The Stopwatch array is only supplied to 形態素解析; its timings are never checked.
            Stopwatch[] sw = Enumerable.Range(0, 24).Select(i => new Stopwatch()).ToArray();
            using (GenUserDic genUserDic = new GenUserDic())
            using (MeCabIpaDicTagger mecab = MeCabIpaDicTagger.Create(genUserDic.applintPath, null))
            using (SpParagraph paragraph = new SpParagraph(doc, doc.Paragraphs[2], new SpParagraph(doc, doc.Paragraphs[1]), mecab))
            {
                paragraph.形態素解析(sw);
                Assert.Equal(formula, string.Concat(paragraph.チャンク.Where(c => c.品詞Lint == "数式").Select(c => c.全角表層形)));
            }
        }
    }
}
