using System.Collections.Generic;
using AppLint01.SpLint;
using MeCabWrapper;
using NMeCab.Specialized;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace AppLint01.Tests
{
    public class ClaimTests
    {
        /// <summary>
        /// The steps claimLintButton_Click runs after the licence check.
        /// </summary>
        static void 請求項チェック(Word.Document doc)
        {
            using (var abDocument = new AbDocument(doc))
            {
                Assert.False(abDocument.TrackRevisions);
                Assert.True(abDocument.DoReadParagraphs());
                abDocument.請求の範囲表示();
                // Clearing comes before marking, so the comments asserted later are only those
                // added by this run.
                abDocument.eraseMarker();
                abDocument.deleteComment();
                Assert.True(abDocument.DoMorphologicalAnalysis("前記検査"));
                Assert.True(abDocument.前記検査マーク());
                abDocument.前記チェック警告();
            }
        }

        [Fact]
        public void SampleClaimsComeBackMarkedAndCommented()
        {
            Word.Document doc = TestDocuments.OpenSample();
            請求項チェック(doc);

            // The check ends by selecting the claims heading, so the selection starts at the
            // heading's offset in the text.
            Assert.Equal(TestDocuments.Text(doc).IndexOf("【書類名】特許請求の範囲"), doc.Application.Selection.Start);
            Assert.Equal(new[] { "接続装置::前記されていない", "接続装置::前記されていない", "再接続装置::前記されていない" },
                         TestDocuments.Comments(doc));
            // The expected shade is given as a raw value because it is none of the stub's named
            // colours.
            Assert.Equal((Word.WdColor)0xffdfff, TestDocuments.ShadingOf(doc, "再接続装置"));
        }

        [Fact]
        public void CitationOfOtherNounSetsNoMessage()
        {
            using (GenUserDic genUserDic = new GenUserDic())
            using (MeCabIpaDicTagger mecab = MeCabIpaDicTagger.Create(genUserDic.applintPath, null))
            {
                var chunks = new LinkedList<SpChunk>();
                LinkedListNode<SpChunk> node = chunks.AddFirst(new SpChunk(mecab.Parse("本体")[0], ""));
                using (var citation = new Citation(ref node))
                {
                    citation.エラーメッセージ設定();
                    Assert.Null(citation.node請求項);
                    Assert.Equal("", citation.m_エラーメッセージ);
                }
            }
        }

        [Fact]
        public void ClaimsOutOfSequenceAreReported()
        {
            // Claim 2 is missing, so claim 3 is out of sequence; its body is shaded light yellow
            // while claim 1's stays automatic.
            Word.Document doc = TestDocuments.Open("【書類名】特許請求の範囲\n【請求項１】\n　本体を備える装置。\n"
                                                  + "【請求項３】\n　前記本体を備える、請求項１に記載の装置。\n");
            請求項チェック(doc);

            Assert.Contains("【請求項３】:請求項が昇順に連続していません。【請求項３】", TestDocuments.Comments(doc));
            Assert.Equal(Word.WdColor.wdColorLightYellow, TestDocuments.ShadingOf(doc, "　前記本体を備える、"));
            Assert.Equal(Word.WdColor.wdColorAutomatic, TestDocuments.ShadingOf(doc, "　本体を備える"));
        }
    }
}
