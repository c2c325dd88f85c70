/*
 * Checks morphological analysis with a MeCab IPA-dictionary tagger built over the dictionary
 * folder that GenUserDic exposes as applintPath. Each test disposes both the GenUserDic and the
 * tagger through using blocks. The user-dictionary test deletes and regenerates user.dic, so it
 * depends on generateDictionary returning an empty string while no element names exist and the
 * file name once one is added. The last test wraps a parsed node in SpChunk to check how an empty
 * part-of-speech argument is treated.
 */
using System.Linq;
using AppLint01.SpLint;
using MeCabWrapper;
using NMeCab.Specialized;
using Xunit;

namespace AppLint01.Tests
{
    /// <summary>
    /// 形態素解析: 辞書フォルダは GenUserDic のもの (プログラムと同じ作り方)
    /// </summary>
    public class MeCabTests
    {
        [Fact]
        public void 文を形態素に分ける()
        {
            using (GenUserDic genUserDic = new GenUserDic())
            using (MeCabIpaDicTagger mecab = MeCabIpaDicTagger.Create(genUserDic.applintPath, null))
            {
                MeCabIpaDicNode[] nodes = mecab.Parse("本体に端子が設けられている。");
                // The expected surfaces fix the segmentation of the verb phrase into 設け, られ, て and
                // いる, so a dictionary change that splits it differently fails here.
                Assert.Equal(new[] { "本体", "に", "端子", "が", "設け", "られ", "て", "いる", "。" }, nodes.Select(n => n.Surface));
                Assert.StartsWith("名詞,", nodes[2].Feature);
            }
        }

        [Fact]
        public void ユーザー辞書の要素名は一つの名詞になる()
        {
            using (GenUserDic genUserDic = new GenUserDic())
            {
                genUserDic.deleteDictionary();
                // 要素名がなければ辞書はできないが、次に要素名を足せばできる
                Assert.Equal("", genUserDic.generateDictionary());
                genUserDic.addNounElement("接続腕", "");
                Assert.Equal("user.dic", genUserDic.generateDictionary());
                using (MeCabIpaDicTagger mecab = MeCabIpaDicTagger.Create(genUserDic.applintPath, new[] { "user.dic" }))
                {
                    MeCabIpaDicNode node = mecab.Parse("接続腕に端子が設けられている。")[0];
                    Assert.Equal("接続腕", node.Surface);
                    // Field index 3 of the comma-separated feature string is the fourth
                    // part-of-speech level, and the user entry must carry 要素 there.
                    Assert.Equal("要素", node.Feature.Split(',')[3]);
                }
            }
        }

        /// <summary>
        /// 品詞の引数が空文字ならその部分は判定しない
        /// </summary>
        [Fact]
        public void 空の品詞は判定しない()
        {
            using (GenUserDic genUserDic = new GenUserDic())
            using (MeCabIpaDicTagger mecab = MeCabIpaDicTagger.Create(genUserDic.applintPath, null))
            {
                var chunk = new SpChunk(mecab.Parse("本体")[0], "");
                // The empty first argument is skipped, so only the second level decides: 本体
                // matches 一般 but not 数.
                Assert.True(chunk.isPartOfSpeech("", "一般"));
                Assert.False(chunk.isPartOfSpeech("", "数"));
            }
        }
    }
}
