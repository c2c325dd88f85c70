/*
 * SpChunk holds one unit of the lint analysis. It is built either from a MeCab IPA dictionary node
 * or as a deep-form child cut from another chunk, and each construction derives a full-width
 * surface, a character-type bitmask, the parsed feature fields and a corrected unknown-word
 * status, in that order. Each node-built chunk owns a list of deep-form children whose Parent
 * points back to it, and the 品詞Lint and score setters keep those values in step between a chunk,
 * its children and its parent. add and addPrev merge a neighbour into this chunk and rebuild the
 * deep forms from every pairing of the two sides' forms. The remaining methods test the parsed
 * fields and the surface to classify a chunk as an element, terminator, connector or range word.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.VisualBasic;
using NMeCab;
using NMeCab.Specialized;
using Word = Microsoft.Office.Interop.Word;
using System.Text.RegularExpressions;

namespace AppLint01.SpLint
{
    /// <summary>
    /// Disposing a chunk also disposes every chunk in its deep-form list and its Kansuji instance.
    /// The CNext/CPrevious neighbours and the chunks held in the 符号 and 要素 lists are only dropped
    /// from the lists, not disposed.
    /// </summary>
    class SpChunk :IDisposable
    {
        /// <summary>
        /// 解析ノードインデックス MeCabのノードから生成した場合はMeCabのノードのインデックスそのままを保持する
        /// </summary>
        public int index { get; set; }

        /// <summary>
        /// 漢数字クラスのインスタンスを保持する、クラス外部が内容を直接変更することは禁じる。
        /// </summary>
        public Kansuji m_kansuji { get; set; }

        /// <summary>
        /// Deep-form chunks copy this reference from their source, and add/addPrev leave it
        /// unchanged, so a merged chunk keeps the range of the chunk that absorbed the other one.
        /// </summary>
        public Word.Range rng { get; set; }

        /// <summary>
        /// 表層形 表示上文章に現れる文字列
        /// </summary>
        public string 表層形 { get; set; }
        /// <summary>
        /// Surface widened by Strings.StrConv with the Japanese locale ID 1041. The character scan,
        /// the Kansuji instance, the deep forms and the surface tests in isPartOfSpeech, 表層形判定,
        /// 要素判定 and 終端判定 all use this form rather than 表層形.
        /// </summary>
        public string 全角表層形 { get; set; }

        /// <summary>
        /// 引用文献数リスト
        /// </summary>
        public List<int> m_CitationList = new List<int>();

        /// <summary>
        /// 深層形リスト 深層形の表示上の文字列をセットする。表記ゆれ処理時に作成
        /// chunk深層形リスト.Count==0 原則として表記ゆれを確認していない
        /// chunk深層形リスト.Count==1 表層形==深層形　表記ゆれ確認済、表記ゆれだとしても表層形をそのまま利用　
        /// chunk深層形リスト.Count==2 指定された２つの表記ゆれがある map.Count==3 指定された３つの表記ゆれがある
        /// 
        /// </summary>
        public List<SpChunk> chunk深層形リスト { get; set; }

        /// <summary>
        /// Null for node-built chunks; the substring constructor points it at the source chunk. The
        /// 品詞Lint and score setters write through it to that source.
        /// </summary>
        public SpChunk Parent { get; set; }

        /// <summary>
        /// 品詞 MeCabの提供するものそのまま、例：名詞
        /// </summary>
        public string 品詞 { get; set; }
        /// <summary>
        /// 品詞細分類1 to 3 take the second to fourth comma-separated feature fields. 品詞細分類3 is also
        /// tested for 非要素/単体非要素, and add/addPrev may clear it to an empty string.
        /// </summary>
        public string 品詞細分類1 { get; set; }
        public string 品詞細分類2 { get; set; }
        public string 品詞細分類3 { get; set; }

        /// <summary>
        /// 活用形 and 活用型 take zero-based feature positions 4 and 5 as written. They stay empty when
        /// the feature is shorter, and the unknown-word correction sets them to "*".
        /// </summary>
        public string 活用形 { get; set; }
        public string 活用型 { get; set; }
        /// <summary>
        /// 原形, 読み and 発音 are concatenated in text order by add and addPrev, so a merged chunk's
        /// reading spans all of its parts.
        /// </summary>
        public string 原形 { get; set; }
        public string 読み { get; set; }
        public string 発音 { get; set; }
        /// <summary>
        /// A non-empty value makes 終端判定 return true. add inserts the next chunk's padding between
        /// the two surfaces, and addPrev replaces this value with the earlier chunk's padding.
        /// </summary>
        public string padding { get; set; }
        /// <summary>
        /// Parsed by 品詞設定(). add and addPrev set it to an empty string, so after a merge it no
        /// longer matches the part-of-speech fields, which keep their earlier values.
        /// </summary>
        public string feature { get; set; }


        /// <summary>
        /// 品詞Lint 分類定義テーブルで使用する汎用品詞
        /// </summary>
        public string _品詞Lint;
        /// <summary>
        /// The setter copies the value into the backing field of every deep form and then
        /// recomputes the parent's value. The parent keeps the new value only when all of its deep
        /// forms agree; otherwise it gets an empty string. Example: the parent has forms A and B;
        /// setting A to "符号" while B still holds "数式" leaves the parent with "". The children are
        /// written through their fields, not the property, so the copy does not cascade further
        /// down.
        /// </summary>
        public string 品詞Lint {
            get { return _品詞Lint; }
            set {
                _品詞Lint = value;
                if ( this.chunk深層形リスト != null)
                {
                    foreach (SpChunk c in this.chunk深層形リスト)
                    {
                        c._品詞Lint = value;
                    }
                }
                if ( this.Parent != null)
                {
                    if ( this.Parent.chunk深層形リスト != null)
                    {
                        // The result starts as this chunk's value and is set to "" by any sibling
                        // that differs. Because the only reassignment is to "", an emptied result
                        // never recovers.
                        string s = this._品詞Lint;
                        foreach (SpChunk c in this.Parent.chunk深層形リスト)
                        {
                            if (s != c._品詞Lint)
                            {
                                s = "";
                            }
                        }
                        Parent._品詞Lint = s;
                    }
                }
            }
        }

        /// <summary>
        /// 品詞Lint１ 分類定義テーブルで使用する汎用品詞が品詞Lintの時のみ使用する詳細分類、検索される
        /// </summary>
        public string _品詞Lint1;
        /// <summary>
        /// Propagates like 品詞Lint, except that the parent first receives this value
        /// unconditionally. When the parent has a deep-form list, the agreement check then
        /// overwrites that write, so it stands only for a parent whose list is null.
        /// </summary>
        public string 品詞Lint1 {
            get { return _品詞Lint1; }
            set
            {
                _品詞Lint1 = value;
                if (this.chunk深層形リスト != null)
                {
                    foreach (SpChunk c in this.chunk深層形リスト)
                    {
                        c._品詞Lint1 = value;
                    }
                }
                if (this.Parent != null)
                {
                    Parent._品詞Lint1 = value;
                    if (this.Parent.chunk深層形リスト != null)
                    {
                        string s = this._品詞Lint1;
                        foreach (SpChunk c in this.Parent.chunk深層形リスト)
                        {
                            if (s != c._品詞Lint1)
                            {
                                s = "";
                            }
                        }
                        Parent._品詞Lint1 = s;
                    }
                }
            }
        }

        /// <summary>
        /// 品詞Lint２ 分類定義テーブルで使用する汎用品詞が品詞Lintの時のみ使用する詳細分類、文書の先行詞処理のみで使われる
        /// </summary>
        public string _品詞Lint2;
        /// <summary>
        /// Propagates like 品詞Lint: the value is copied into the deep forms' fields and collapsed to
        /// "" on the parent when the parent's deep forms disagree.
        /// </summary>
        public string 品詞Lint2 {
            get { return _品詞Lint2; }
            set
            {
                _品詞Lint2 = value;
                if (this.chunk深層形リスト != null)
                {
                    foreach (SpChunk c in this.chunk深層形リスト)
                    {
                        c._品詞Lint2 = value;
                    }
                }
                if ( this.Parent != null)
                {
                    if ( this.Parent.chunk深層形リスト != null)
                    {
                        string s = this._品詞Lint2;
                        foreach (SpChunk c in this.Parent.chunk深層形リスト)
                        {
                            if (s != c._品詞Lint2)
                            {
                                s = "";
                            }
                        }
                        Parent._品詞Lint2 = s;
                    }
                }

            }
        }

        /// <summary>
        /// 番号句リスト　品詞細分類３が単体非要素（例：第Ⅷ章の「第」）以外でChunk分割される場合は文法ミスの可能性があるので通知する。特に文法的に問題が無いため、大文字Ⅷなどの文字は読めなくても文章理解には影響しないため。　
        /// </summary>
        public List<string> 番号句リスト { get; set; }

        /// <summary>
        /// 前番号句 品詞細分類３が番号句に前置されているが、必ずマルでくくられていることを前提で処理する
        /// </summary>
        public string 前番号句 { get; set; }

        /// <summary>
        /// 助詞　名詞や動詞の後の　は、は、を、に、も　などに使われる
        /// </summary>
        public string 助詞 { get; set; }

        /// <summary>
        /// 要素本体 　助詞が存在する場合は助詞を除外した要素の本体
        /// </summary>
        public string 要素本体 { get; set; }

        /// <summary>
        /// 先行詞状態 0=未設定 先行詞未検索状態、 -1＜0 を歯抜けの穴とし、穴と接触を持つもの、   1＜0 次ChunkへSandboxのコピーが必要な状態
        /// </summary>
        public int 先行詞状態 { get; set; }

        /// <summary>
        /// Chunkの次のつながりを保持するリスト
        /// </summary>
        public SpChunk CNext { get; set; }
        /// <summary>
        /// Both links are set to null by the constructors. add and addPrev fill a link only while
        /// it is still null.
        /// </summary>
        public SpChunk CPrevious { get; set; }

        /// <summary>
        /// 番号句の前方最終文字へのインデックス
        /// </summary>
        public int 番号句idx { get; set; }
        /// <summary>
        /// 品詞設定() resets this to 0 together with 番号句idx.
        /// </summary>
        public int 符号idx { get; set; }

        /// <summary>
        /// 「」、＜＞、（）などの囲み（前/後）を示す文字
        /// </summary>
        public string brackets { get; set; }

        /// <summary>
        /// 文字タイプ 文字列を構成する文字の集合の表示　bit0:漢字 bit1:カタカナ bit2:英字 bit3:ギリシャ文字 bit4:キリル文字 bit5:記号 bit8:ひらがな bit9:数字
        /// </summary>
        public int typeOfStr { get; set; }
        /// <summary>
        /// 文字コード設定 ORs these flags into typeOfStr. 未知語設定 compares typeOfStr for equality with a
        /// single flag, so only a surface made entirely of one type matches. Example: "Ｈ２Ｏ" yields
        /// tosAlphabet|tosNumber = 0x204, which matches none of those branches.
        /// </summary>
        public const int tosKanji = 0x01;
        public const int tosKatakana = 0x02;
        public const int tosAlphabet = 0x04;
        public const int tosGreek = 0x08;
        public const int tosCyrillic = 0x10;
        public const int tosSymbol = 0x20;
        public const int tosHiragana = 0x0100;
        public const int tosNumber = 0x200;

        /// <summary>
        /// 品詞をLint品詞に登録する際の非符号部分(古典を含まない）の判定スコア
        /// </summary>
        private int _score非符号;
        /// <summary>
        /// Each score setter stores the score, re-derives this chunk's 品詞Lint through score2品詞, and
        /// then copies the score and the new 品詞Lint into every deep form and into the parent. It
        /// writes their fields directly, so the agreement check of the 品詞Lint setter is bypassed.
        /// </summary>
        public int score非符号
        {
            get { return _score非符号; }
            set
            {
                _score非符号 = value;
                this._品詞Lint = this.score2品詞();
                if (this.chunk深層形リスト != null)
                {
                    foreach (SpChunk c in chunk深層形リスト)
                    {
                        c._score非符号 = value;
                        c._品詞Lint = this._品詞Lint;
                    }
                }
                if ( this.Parent != null)
                {
                    this.Parent._score非符号 = value;
                    this.Parent._品詞Lint = this._品詞Lint;
                }
            }
        }

        /// <summary>
        /// 品詞をLint品詞に登録する際の化学式の判定スコア
        /// </summary>
        private int _score化学式;
        public int score化学式
        {
            get { return _score化学式; }
            set
            {
                _score化学式 = value;
                this._品詞Lint = this.score2品詞();
                if (this.chunk深層形リスト != null)
                {
                    foreach (SpChunk c in chunk深層形リスト)
                    {
                        c._score化学式 = value;
                        c._品詞Lint = this._品詞Lint;
                    }
                }
                if ( this.Parent != null)
                {
                    // Unlike the other score setters, this one goes through the parent's property.
                    // The parent therefore recomputes 品詞Lint from its own scores, copies the score
                    // to all its deep forms and continues to its own Parent if it has one. The
                    // next assignment then replaces the parent's 品詞Lint with this chunk's value.
                    this.Parent.score化学式 = value;
                    this.Parent._品詞Lint = this._品詞Lint;
                }
            }
        }

        /// <summary>
        /// 品詞をLint品詞に登録する際の符号の判定スコア
        /// </summary>
        private int _score符号;
        /// <summary>
        /// Same pattern as score非符号: the parent is written through its fields.
        /// </summary>
        public int score符号
        {
            get { return _score符号; }
            set
            {
                _score符号 = value;
                this._品詞Lint = this.score2品詞();
                if (this.chunk深層形リスト != null)
                {
                    foreach (SpChunk c in chunk深層形リスト)
                    {
                        c._score符号 = value;
                        c._品詞Lint = this._品詞Lint;
                    }
                }
                if (this.Parent != null)
                {
                    this.Parent._score符号 = value;
                    this.Parent._品詞Lint = this._品詞Lint;
                }
            }
        }

        /// <summary>
        /// 品詞をLint品詞に登録する際の数式の判定スコア
        /// </summary>
        private int _score数式;
        /// <summary>
        /// Same pattern as score非符号. Note that score2品詞 reads this score from the field and the
        /// others through their getters, which return the same fields.
        /// </summary>
        public int score数式
        {
            get { return _score数式; }
            set
            {
                _score数式 = value;
                this._品詞Lint = this.score2品詞();
                if (this.chunk深層形リスト != null)
                {
                    foreach (SpChunk c in chunk深層形リスト)
                    {
                        c._score数式 = value;
                        c._品詞Lint = this._品詞Lint;
                    }
                }
                if ( this.Parent != null)
                {
                    this.Parent._score数式 = value;
                    this.Parent._品詞Lint = this._品詞Lint;
                }
            }
        }

        /// <summary>
        /// 品詞Lintの判定スコアが決まるプロパティが変更された場合、スコアの値により品詞Lintを決定する　自動
        /// </summary>
        /// <returns></returns>
        private string score2品詞()
        {
            // The method starts from the current 品詞Lint, so that value is kept when every score is
            // zero or when no single score is strictly the greatest. Example: 数式 2, 化学式 5, 符号 1
            // and 非符号 0 give "化学式". With 数式 3, 符号 3 and the others 0 there is a tie, so 品詞Lint is
            // unchanged.
            string s = this._品詞Lint;

            if (this._score数式 != 0 || this.score化学式 != 0 || this.score符号 != 0 || this.score非符号 != 0)
            {
                // Each branch needs its score to beat the other three strictly, so at most one
                // branch can match, and their order does not change the result.
                if (this._score数式 < this.score非符号 && this.score符号 < this.score非符号 && this.score化学式 < this.score非符号)
                {
                    s = "非符号";
                }
                else if (this._score数式 < this.score化学式 && this.score符号 < this.score化学式 && this.score非符号 < this.score化学式)
                {
                    s = "化学式";
                }
                else if (this._score数式 < this.score符号 && this.score化学式 < this.score符号 && this.score非符号 < this.score符号)
                {
                    s = "符号";
                }
                else if (this.score化学式 < this._score数式 && this.score符号 < this._score数式 && this.score非符号 < this._score数式)
                {
                    s = "数式";
                }
            }
            return s;
        }

        /// <summary>
        /// 品詞判定後の品詞処理で、誤りを感じた場合にエラーメッセージをセットする
        /// </summary>
        public string エラーメッセージ { get; set; }

        /// <summary>
        /// MeCabのNodeの状態を保持する
        /// MeCabNodeStat.Nor 　　通常
        /// MeCabNodeStat.Unk 　　未知語
        /// MeCabNodeStat.Bos 　　文頭記号
        /// MeCabNodeStat.Eos 　　文末記号
        /// MeCabNodeStat.Eon 　　最終ノード
        /// Unkがあれば未知語である
        /// </summary>
        public MeCabNodeStat stat { get; set; }

        /// <summary>
        /// 符号のChunkリスト
        /// </summary>
        public List<SpChunk> 符号チャンクリスト = new List<SpChunk>();

        /// <summary>
        /// 要素のChunkリスト
        /// </summary>
        public List<SpChunk> 要素チャンクリスト = new List<SpChunk>();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="node">MeCabのNode</param>
        /// <param name="aPadding">文字列の前方のMeCabが削除する半角スペースなどの文字を復元する</param>
        /// <param name="aIndex">解析ノードインデックス</param>
        /// <param name="aRange">対応する文書の範囲</param>
        public SpChunk(MeCabIpaDicNode node, string aPadding,int aIndex=0 ,Word.Range aRange =null )
        {
            // The steps depend on their order. The full-width surface must exist before the
            // Kansuji instance and the character scan, feature must be set before 品詞設定() parses
            // it, and stat and typeOfStr must be set before 未知語設定() reads them.
            this.index = aIndex;
            this.表層形 = node.Surface;
            this.全角表層形 = Strings.StrConv(this.表層形, VbStrConv.Wide, 1041);
            this.m_kansuji = new Kansuji(全角表層形);
            文字コード設定();
            this.feature = node.Feature;
            // chunk深層形リスト and Parent are still null at this point, so the 品詞Lint resets inside
            // 品詞設定() touch only this chunk's own fields.
            品詞設定();

            this.stat = node.Stat;


            padding = aPadding;
            // This must run after stat is copied from the node, because it both reads stat and may
            // overwrite it.
            未知語設定();
            this.エラーメッセージ = "";

            // The field initializers have already created empty lists, so these Clear calls leave
            // them empty.
            this.m_CitationList.Clear();
            this.CNext = null;
            this.CPrevious = null;
            this.前番号句 = "";
            this.助詞 = "";
            this.要素本体 = "";
            this.符号チャンクリスト.Clear();
            this.要素チャンクリスト.Clear();
            this.rng = aRange;
            this.chunk深層形リスト = new List<SpChunk>();
            this.chunk深層形リスト.Clear();

            // A node-built chunk starts with exactly one deep form: a child cut from the
            // full-width surface, with its Parent set to this chunk. The child is created after
            // the list exists but before it is added, so the child's setters find an empty sibling
            // list here and leave this chunk's Lint values unchanged.
            SpChunk chunk深層形 = new SpChunk(this.全角表層形, this);
            this.chunk深層形リスト.Add(chunk深層形);
            this.Parent = null;
            this.先行詞状態 = 0;
        }

        /// <summary>
        /// 先行詞処理や深層形処理で使用する、一部の文字列で文字列本体を切り出してChunkを作成するコンストラクタ
        /// </summary>
        /// <param name="surface">文字列本体の部分文字列</param>
        /// <param name="src">切り出し元のChunk</param>
        public SpChunk(string surface,SpChunk src )
        {
            // The index is offset by where the substring sits in the source's original surface.
            // Example: source index 10, surface "特許請求" and substring "請求" give 12. For a
            // half-width source such as "ABC" the full-width "ＡＢＣ" is not found, so the index
            // stays 10.
            int i = src.表層形.IndexOf(surface);
            if ( i < 0)
            {
                this.index = src.index;
            }
            else
            {
                this.index = src.index + i;
            }

            this.表層形 = surface;
            this.全角表層形 = Strings.StrConv(表層形, VbStrConv.Wide, 1041);
            this.m_kansuji = new Kansuji(全角表層形);
            文字コード設定();
            // The part-of-speech fields are parsed again from the source's feature. After add or
            // addPrev has emptied feature, splitting "" gives 品詞 "" and empty subclasses for the
            // new forms, unless 未知語設定 rewrites them.
            this.feature = src.feature;
            品詞設定();

            this.stat = src.stat;

            this.brackets = src.brackets;
            this.padding = src.padding;
            未知語設定();
            this.エラーメッセージ = "";

            // This list object is the source's own list, so a citation added to either chunk
            // appears in both.
            this.m_CitationList = src.m_CitationList;

            this.前番号句 = "";
            this.助詞 = "";
            this.要素本体 = "";
            this.CNext = null;
            this.CPrevious = null;
            this.符号チャンクリスト.Clear();
            this.要素チャンクリスト.Clear();
            this.rng = src.rng;
            this.chunk深層形リスト = new List<SpChunk>();
            this.chunk深層形リスト.Clear();
            // Parent is assigned before the Lint and score values are copied, so the setters below
            // also write back into src.
            this.Parent = src;
            this.先行詞状態 = 0;

            // These setters compare against src's current deep forms. During add/addPrev those are
            // the old forms, because the list is replaced only after all new forms exist.
            this.品詞Lint = src.品詞Lint;
            this.品詞Lint1 = src.品詞Lint1;
            this.品詞Lint2 = src.品詞Lint2;

            // The scores are copied one at a time. Each setter re-derives 品詞Lint from the scores
            // copied so far and writes it into src, so src's 品詞Lint after construction is whatever
            // the last of these derivations produced.
            this.score数式 = src.score数式;
            this.score符号 = src.score符号;
            this.score化学式 = src.score化学式;
            this.score非符号 = src.score非符号;
        }

        /// <summary>
        /// 文字コード設定
        /// </summary>
        private void 文字コード設定()
        {
            // 文字タイプ初期化
            typeOfStr = 0;

            // Each character sets exactly one flag, checked in the order written. U+30FC and
            // U+3099–U+309C, which IsKatakana also accepts, are therefore counted as hiragana.
            // Full-width digits pass char.IsDigit, so "１２" gives tosNumber. Anything left
            // unmatched, such as the ideographic space or surrogate halves, becomes tosSymbol.
            char[] chars = 全角表層形.ToCharArray();
            // 文字列すべての文字に対して文字コード範囲チェックで登録
            foreach (char c in chars)
            {
                // ひらがな
                if (IsHiragana(c))
                {
                    typeOfStr |= tosHiragana;
                }
                // カタカナ
                else if (IsKatakana(c))
                {
                    typeOfStr |= tosKatakana;
                }
                // 漢字
                else if (IsKanji(c))
                {
                    typeOfStr |= tosKanji;
                }
                // アルファベット
                else if (IsAlphabet(c))
                {
                    typeOfStr |= tosAlphabet;
                }
                // ギリシャ文字
                else if (IsGreek(c))
                {
                    typeOfStr |= tosGreek;
                }
                // 0,1,2,...9の数字
                else if (char.IsDigit(c))
                {
                    typeOfStr |= tosNumber;
                }
                // キリル文字
                else if (IsCyrillic(c))
                {
                    typeOfStr |= tosCyrillic;
                }
                // その他の文字はシンボル扱い
                else
                {
                    typeOfStr |= tosSymbol;
                }
            }
        }

        /// <summary>
        /// featureをパースし、品詞の比較使われる品詞、品詞細分類1〜3、活用形、活用型、原形、よみ、発音の値にする。
        /// 登録されていないものは空文字とする。
        /// </summary>
        private void 品詞設定()
        {
            /* 以下の型式(品詞, 品詞細分類1, 品詞細分類2, 品詞細分類3, 活用形, 活用型, 原形, よみ, 発音）
             * 
            名詞, 固有名詞, 一般, *, *, *, *
            */

            string[] featureParse = this.feature.Split(new char[] { ',' });
            // Every field is reset before parsing, so a re-parse never keeps values from an
            // earlier feature string, and positions missing from the split stay empty. Example:
            // "名詞,固有名詞,一般,*,*,*,*" has seven fields, so 品詞 through 原形 are set while 読み and 発音 stay
            // "".
            this.品詞 = "未定義";
            this.品詞細分類1 = "";
            this.品詞細分類2 = "";
            this.品詞細分類3 = "";
            this.活用形 = "";
            this.活用型 = "";
            this.原形 = "";
            this.読み = "";
            this.発音 = "";
            this.番号句リスト = new List<string>();
            this.助詞 = "";
            this.要素本体 = "";
            // These resets go through the propagating setters, so on a chunk that already has deep
            // forms or a parent they reach those chunks too.
            this.品詞Lint = "";
            this.品詞Lint1 = "";
            this.品詞Lint2 = "";
            this.番号句idx = 0;
            this.符号idx = 0;

            if (1 <= featureParse.Length) { this.品詞 = featureParse[0]; }
            if (2 <= featureParse.Length) { this.品詞細分類1 = featureParse[1]; }
            if (3 <= featureParse.Length) { this.品詞細分類2 = featureParse[2]; }
            if (4 <= featureParse.Length) { this.品詞細分類3 = featureParse[3]; }
            if (5 <= featureParse.Length) { this.活用形 = featureParse[4]; }
            if (6 <= featureParse.Length) { this.活用型 = featureParse[5]; }
            if (7 <= featureParse.Length) { this.原形 = featureParse[6]; }
            if (8 <= featureParse.Length) { this.読み = featureParse[7]; }
            if (9 <= featureParse.Length) { this.発音 = featureParse[8]; }

        }

        /// <summary>
        /// 未知語の場合、文字タイプに従い品詞を設定しなおす。
        /// 未知語でない１文字のアルファベットとアラビア数字は未知語扱いにする。
        /// </summary>
        private void 未知語設定()
        {

            // 未知語なら文字タイプに応じて品詞を更新する
            if (this.stat == MeCabNodeStat.Unk)
            {
                // アルファベットがあったら品詞を更新する
                if (this.typeOfStr == SpChunk.tosAlphabet)
                {
                    // Only an unknown word written wholly in one of these four types is
                    // reclassified as a symbol, with its surface as the base form. Mixed surfaces,
                    // and those of kana, kanji or digits alone, keep MeCab's fields, and 読み is
                    // never changed here.
                    this.品詞 = "記号";
                    this.品詞細分類1 = @"アルファベット";
                    this.品詞細分類2 = @"ラテン";
                    this.品詞細分類3 = @"*";
                    this.活用形 = @"*";
                    this.活用型 = @"*";
                    this.原形 = this.表層形;
                    // 発音を空にする
                    this.発音 = "";
                }
                // ギリシャ文字があったら品詞を更新する
                else if (this.typeOfStr == SpChunk.tosGreek)
                {
                    this.品詞 = "記号";
                    this.品詞細分類1 = @"アルファベット";
                    this.品詞細分類2 = @"ギリシャ";
                    this.品詞細分類3 = @"*";
                    this.活用形 = @"*";
                    this.活用型 = @"*";
                    this.原形 = this.表層形;
                    // 発音を空にする
                    this.発音 = "";
                }
                // キリル文字があったら品詞を更新する
                else if (this.typeOfStr == SpChunk.tosCyrillic)
                {
                    this.品詞 = "記号";
                    this.品詞細分類1 = @"アルファベット";
                    this.品詞細分類2 = @"キリル";
                    this.品詞細分類3 = @"*";
                    this.活用形 = @"*";
                    this.活用型 = @"*";
                    this.原形 = this.表層形;
                    // 発音を空にする
                    this.発音 = "";
                }
                // その他
                else if (this.typeOfStr == SpChunk.tosSymbol)
                {
                    this.品詞 = "記号";
                    this.品詞細分類1 = @"一般";
                    this.品詞細分類2 = @"*";
                    this.品詞細分類3 = @"*";
                    this.活用形 = @"*";
                    this.活用型 = @"*";
                    this.原形 = this.表層形;
                    // 発音を空にする
                    this.発音 = "";
                }
            }
            else
            {
                // １文字のアルファベット記号とアラビア数字は未知語扱いにする

                if (this.品詞 == "記号" && this.品詞細分類1 == "アルファベット" && this.全角表層形.Length == 1)
                {
                    // A known single full-width alphabet symbol, or a single arabic digit noun, is
                    // marked Unk. add and addPrev then carry that status into any chunk it is
                    // merged with.
                    this.stat = MeCabNodeStat.Unk;
                }
                if (this.品詞 == "名詞" && this.品詞細分類1 == "数" && this.品詞細分類2 == "アラビア" && this.全角表層形.Length == 1)
                {
                    this.stat = MeCabNodeStat.Unk;
                }

            }


        }

        /// <summary>
        /// 現在のオブジェクトが引数と同じ品詞情報を有しているかを示す値を返す。
        /// 引数がnullの場合もしくは空文字の場合はその部分をチェックしない
        /// 
        /// 引数で指定している品詞情報の冒頭に ^を付加すると、その品詞情報の否定を判定する。
        /// </summary>
        /// <param name="sz品詞">判定を行う品詞の文字列表現</param>
        /// <param name="sz品詞細分類1">判定を行う品詞細分類1の文字列表現</param>
        /// <param name="sz品詞細分類2">判定を行う品詞細分類2の文字列表現</param>
        /// <param name="sz品詞細分類3">判定を行う品詞細分類3の文字列表現</param>
        /// <param name="sz正規表現">判定を行う表層形の文字列もしくは正規表現</param>
        /// <returns>指定した条件の品詞だった場合はtrue</returns>
        public bool isPartOfSpeech(string sz品詞, string sz品詞細分類1 = null, string sz品詞細分類2 = null, string sz品詞細分類3 = null
            , string sz正規表現 = null)
        {
            if (sz品詞 != null && sz品詞.Length > 0)
            {
                if (this.品詞 != sz品詞)
                {
                    if (sz品詞.Substring(0, 1) == "^")
                    {
                        // A leading "^" negates the condition: "^名詞" fails only when 品詞 is exactly
                        // 名詞. The literal comparison runs first, so a 品詞 equal to the whole
                        // argument also passes.
                        if (this.品詞 == sz品詞.Substring(1)) { return false; }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            if (sz品詞細分類1 != null)
            {
                if (sz品詞細分類1.Length > 0)
                {
                    // Here the "^" test comes before any comparison, so a value such as "^一般" is
                    // always read as a negation.
                    if (sz品詞細分類1.Substring(0, 1) == "^")
                    {
                        if (this.品詞細分類1 == sz品詞細分類1.Substring(1)) { return false; }
                    }
                    else if (this.品詞細分類1 != sz品詞細分類1)
                    {
                        return false;
                    }
                }
            }
            if (sz品詞細分類2 != null)
            {
                if (sz品詞細分類2.Length > 0)
                {
                    if (sz品詞細分類2.Substring(0, 1) == "^")
                    {
                        if (this.品詞細分類2 == sz品詞細分類2.Substring(1)) { return false; }
                    }
                    else if (this.品詞細分類2 != sz品詞細分類2)
                    {
                        return false;
                    }
                }
            }
            if (sz品詞細分類3 != null)
            {
                if (sz品詞細分類3.Length > 0)
                {
                    if (sz品詞細分類3.Substring(0, 1) == "^")
                    {
                        if (this.品詞細分類3 == sz品詞細分類3.Substring(1)) { return false; }
                    }
                    else if (this.品詞細分類3 != sz品詞細分類3)
                    {
                        return false;
                    }
                }
            }
            // Surface rule: a null or empty pattern matches anything, and a one-character pattern
            // is compared literally. A longer pattern runs as an unanchored regular expression
            // only when its first character is single-byte in Shift_JIS; otherwise it must equal
            // the full-width surface. Example: "[０-９]+" starts with "[" and so matches any surface
            // containing a full-width digit, while "から" is compared as text.
            if (sz正規表現 != null)
            {
                if (sz正規表現.Length == 0)
                {
                    return true;
                }
                if (sz正規表現.Length == 1)
                {
                    if (this.全角表層形 == sz正規表現)
                    {
                        return true;
                    }
                }
                else
                {
                    string r = sz正規表現.Substring(0, 1);
                    if (SpChunk.isHankaku(r))
                    {
                        if (Regex.IsMatch(this.全角表層形, sz正規表現))
                        {
                            return true;
                        }
                    }
                    else
                    {
                        if (this.全角表層形 == sz正規表現)
                        {
                            return true;
                        }
                    }
                }
            }
            else
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// Applies the same surface rule as the last step of isPartOfSpeech, on its own.
        /// </summary>
        public bool 表層形判定(string sz正規表現)
        {
            if (sz正規表現 == null || sz正規表現.Length == 0)
            {
                return true;
            }

            if (sz正規表現.Length == 1)
            {
                if (this.全角表層形 == sz正規表現)
                {
                    return true;
                }
            }
            else
            {
                string r = sz正規表現.Substring(0, 1);
                if (SpChunk.isHankaku(r))
                {
                    if (Regex.IsMatch(this.全角表層形, sz正規表現))
                    {
                        return true;
                    }
                }
                else
                {
                    if (this.全角表層形 == sz正規表現)
                    {
                        return true;
                    }
                }
            }

            return false;

        }

        /// <summary>
        /// A single shared encoder, used only to count bytes.
        /// </summary>
        static System.Text.Encoding sjisEnc = Encoding.GetEncoding("Shift_JIS");

        /// <summary>
        /// True when the Shift_JIS byte count equals the character count, that is, when each
        /// character takes one byte, as ASCII and half-width katakana do. Example: "[a" gives 2
        /// bytes for 2 characters.
        /// </summary>
        public static bool isHankaku(string str)
        {
            return (SpChunk.sjisEnc.GetByteCount(str) == str.Length);
        }

        /// <summary>
        /// 品詞設定
        /// </summary>
        /// <param name="sz品詞">対象品詞</param>
        /// <param name="sz品詞細分類1">対象品詞細分類1</param>
        /// <param name="sz品詞細分類2">対象品詞細分類2</param>
        /// <param name="sz品詞細分類3">対象品詞細分類3</param>
        public void 品詞設定(string sz品詞, string sz品詞細分類1 = null, string sz品詞細分類2 = null, string sz品詞細分類3 = null)
        {
            // Unlike the parsing overload, an omitted subclass becomes "*" rather than empty.
            // feature, the conjugation fields and the Lint values are left as they were.
            this.品詞 = sz品詞;
            if (sz品詞細分類1 != null)
            {
                this.品詞細分類1 = sz品詞細分類1;
            }
            else
            {
                this.品詞細分類1 = "*";
            }
            if (sz品詞細分類2 != null)
            {
                this.品詞細分類2 = sz品詞細分類2;
            }
            else
            {
                this.品詞細分類2 = "*";
            }
            if (sz品詞細分類3 != null)
            {
                this.品詞細分類3 = sz品詞細分類3;
            }
            else
            {
                this.品詞細分類3 = "*";
            }
        }

        /// <summary>
        /// 品詞Lint判定　品詞Lint、品詞Lint1、品詞Lint2が指定した値と一致するかを判定する。
        /// 品詞Lint1、品詞Lint2はnullの場合は以降を判定せず、"*"の場合は任意とする。
        /// </summary>
        /// <param name="sz品詞Lint"></param>
        /// <param name="sz品詞Lint1"></param>
        /// <param name="sz品詞Lint2"></param>
        /// <returns></returns>
        public bool 品詞Lint判定(string sz品詞Lint, string sz品詞Lint1 = null, string sz品詞Lint2 = null)
        {
            // 品詞Lint must match exactly and has no wildcard. 品詞Lint2 is examined only when 品詞Lint1
            // is given, so the call ("符号", null, "X") ignores "X".
            if (this.品詞Lint != sz品詞Lint)
            {
                return false;
            }
            if (sz品詞Lint1 != null)
            {
                if (sz品詞Lint1 != "*" && this.品詞Lint1 != sz品詞Lint1)
                {
                    return false;
                }
                if (sz品詞Lint2 != null)
                {
                    if (sz品詞Lint2 != "*" && this.品詞Lint2 != sz品詞Lint2)
                    {
                        return false;
                    }
                }

            }
            return true;
        }

        /// <summary>
        /// 品詞Lint情報を登録する
        /// </summary>
        /// <param name="sz品詞Lint"></param>
        /// <param name="sz品詞Lint1"></param>
        /// <param name="sz品詞Lint2"></param>
        public void 品詞Lint設定(string sz品詞Lint, string sz品詞Lint1 = null, string sz品詞Lint2 = null)
        {
            // A null 品詞Lint1 or 品詞Lint2 argument keeps the current value. Each assignment goes
            // through the propagating setters.
            this.品詞Lint = sz品詞Lint;
            if (sz品詞Lint1 != null)
            { this.品詞Lint1 = sz品詞Lint1; }
            if (sz品詞Lint2 != null)
            { this.品詞Lint2 = sz品詞Lint2; }
        }

        /// <summary>
        /// ひらがな判定
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        static public bool IsHiragana(char c)
        {
            // Accepts the hiragana block U+3041–U+309F plus U+30FC and U+30A0, which lie in the
            // katakana block.
            if (c < '\u3041' || '\u309F' < c)
            {
                if (c != '\u30FC')
                {
                    return c == '\u30A0';
                }
            }
            return true;
        }

        /// <summary>
        /// カタカナ判定
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static bool IsKatakana(char c)
        {
            // Accepts the katakana block except U+30FB, along with the phonetic extensions
            // U+31F0–U+31FF, the combining sound marks U+3099–U+309C and the half-width katakana
            // U+FF65–U+FF9F.
            if (c < '\u30A0' || '\u30FA' < c)
            {
                if (c < '\u30FC' || '\u30FF' < c)
                {
                    if (c < '\u31F0' || '\u31FF' < c)
                    {
                        if (c < '\u3099' || '\u309C' < c)
                        {
                            if (c < '\uFF65' || '\uFF9F' < c)
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// アルファベット判定
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static bool IsAlphabet(char c)
        {
            // Only full-width Latin letters pass. 文字コード設定 calls this on 全角表層形, where half-width
            // letters have already been widened.
            return ('Ａ' <= c && c <= 'Ｚ') || ('ａ' <= c && c <= 'ｚ');
        }

        /// <summary>
        /// キリル文字判定
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static bool IsCyrillic(char c)
        {
            // The Cyrillic block U+0400–U+04FF.
            return 'Ѐ' <= c && c <= 'ӿ';
        }

        /// <summary>
        /// 漢字判定
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static bool IsKanji(char c)
        {
            // CJK Unified Ideographs up to U+9FCF, CJK Compatibility Ideographs U+F900–U+FAFF and
            // Extension A U+3400–U+4DBF. Ideographs outside the BMP arrive as surrogate pairs, and
            // each half returns false.
            if (c < '一' || '\u9FCF' < c)
            {
                if (c < '\uF900' || '\uFAFF' < c)
                {
                    if (c < '㐀' || '䶿' < c)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// ギリシャ文字判定
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static bool IsGreek(char c)
        {
            // The Greek and Coptic block U+0370–U+03FF.
            return 'Ͱ' <= c && c <= 'Ͽ';
        }

        /// <summary>
        /// 記号判定
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static bool isMySymbol(char c)
        {
            // 一般句読点、通貨記号、文字様記号、矢印、中黒を記号とする
            if (c < '\u2000' || '\u206F' < c)
            {
                // Reached only outside General Punctuation. The method still returns true for
                // Currency Symbols, Letterlike Symbols, Arrows U+2190–U+21FF and U+30FB, and false
                // for anything else.
                if (c < '\u20A0' || '\u20CF' < c)
                {
                    if (c < '\u2100' || '\u214F' < c)
                    {
                        if (c < '←' || '⇿' < c)
                        {
                            if (c < '←' || '⇿' < c)
                            {
                                if (c != '\u30FB')
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
            }

            return true;
        }

        #region 単独判定
        /// <summary>
        /// 非要素判定 品詞細分類3が非要素もしくは単体非要素の場合にtrue
        /// </summary>
        /// <returns></returns>
        public bool 非要素判定()
        {
            if (this.品詞細分類3 == "非要素" || this.品詞細分類3 == "単体非要素") { return true; }

            return false;
        }

        /// <summary>
        /// 要素判定
        /// </summary>
        /// <returns></returns>
        public bool 要素判定()
        {
            /*
             * 以下の型式(品詞, 品詞細分類1, 品詞細分類2, 品詞細分類3, 活用形, 活用型, 原形, よみ, 発音）
             */

            if (this.品詞 == "名詞")
            {
                // Only nouns can be elements. The accepted subclasses are サ変接続, 一般, 固有名詞, 特殊,
                // 形容動詞語幹 and the 接尾 forms below; every other subclass returns false.
                switch (this.品詞細分類1)
                {
                    case "サ変接続":
                        return true;

                    // A 一般 noun made only of digits or kanji numerals followed by つ, such as "３つ"
                    // or "十二つ", is not an element. The pattern is anchored at both ends, so "三つ巴"
                    // still counts as one.
                    case "一般":
                        // 「３つ」などの数詞は要素にしない
                        if (Regex.IsMatch(this.全角表層形, "^([１２３４５６７８９０〇一二三四五六七八九十百千万億兆]+つ)$"))
                        {
                            return false;
                        }

                        return true;

                    case "固有名詞":
                    case "特殊":
                    case "形容動詞語幹":
                        return true;

                    case "接尾":
                        // A suffix counts only when 品詞細分類3 is "*" and 品詞細分類2 is 一般 or 助数詞. The
                        // same suffix with any other 品詞細分類3 is rejected.
                        if (this.品詞細分類2 == "一般" && this.品詞細分類3 == "*")
                        {
                            return true;
                        }
                        else if (this.品詞細分類2 == "助数詞" && this.品詞細分類3 =="*")
                        {

                            return true;
                        }
                        else
                        {
                            return false;
                        }

                    default:
                        return false;

                }
            }

            return false;
        }

        #endregion

        #region 範囲判定
        /// <summary>
        /// 範囲句判定 「ないし」「乃至」「から」「～」など範囲を表す語の場合にtrue
        /// </summary>
        public bool 範囲句判定()
        {
            // The 接続詞 and 助詞 cases compare the original surface, while "～" is compared against the
            // full-width surface. Every other part of speech returns false.
            switch (this.品詞)
            {
                case "接続詞":
                    switch ( this.表層形 )
                    {
                        case "ないし":
                        case "乃至":
                            return true;
                        default :
                            break;
                    }
                    break;
                case "助詞":
                    if ( this.品詞細分類1 == "格助詞" &&
                         this.品詞細分類2 == "一般" && this.表層形 == "から")
                    {
                        return true;
                    }
                    break;
                case "記号":
                    if ( "～" == this.全角表層形)
                    {
                        return true;
                    }
                    break;
            }
            return false;
        }

        #endregion

        #region 終端判定
        /// <summary>
        /// 終端判定
        /// </summary>
        public bool 終端判定()
        {

            // A non-empty padding makes the result true before the part of speech is examined at
            // all.
            if (this.padding.Length > 0)
            {
                return true;
            }

            switch (this.品詞)
            {
                case "助詞":
                    return true;

                case "助動詞":
                    return true;

                case "動詞":
                    return true;

                case "副詞":
                    return true;

                case "記号":
                    switch (this.品詞細分類1)
                    {
                        case "括弧開":
                        case "括弧閉":
                            return true;

                        case "句点":
                            // Contains tests whether the surface occurs inside the given string,
                            // so only "．" (or an empty surface) is excluded; any other 句点 returns
                            // true.
                            if ( "．".Contains(this.全角表層形))
                            {
                                return false;
                            }
                            return true;

                        case "読点":
                            return false;

                        case "一般":
                            // ～→⇔←；，／．の記号は終端にしない
                            if ("～→⇔←；，／．".Contains(this.全角表層形))
                            {
                                return false;
                            }

                            return true;

                        case "空白":
                            return true;

                        default:
                            return false;
                    }

                // Noun subclasses not listed, and 接尾 or 非自立 nouns with other 品詞細分類2 values such as
                // 助数詞, fall through to false.
                case "名詞":
                    switch (this.品詞細分類1)
                    {
                        case "一般":
                            return true;

                        case "特殊":
                            return true;

                        case "サ変接続":
                            return true;

                        case "固有名詞":
                            return true;

                        case "形容動詞語幹":
                            return true;



                        case "接尾":
                            switch (this.品詞細分類2)
                            {
                                case "一般":
                                    return true;

                                case "特殊":
                                    return true;

                                case "副詞可能":
                                    return true;

                                default:
                                    break;
                            }
                            break;

                        case "副詞可能":
                            return true;


                        case "非自立":
                            switch (this.品詞細分類2)
                            {
                                case "一般":
                                case "副詞可能":
                                case "形容動詞語幹":
                                case "助動詞語幹":
                                    return true;

                                default:
                                   break;
                            }
                            break;
                    }
                    break;

                case "接頭詞":
                    return true;
            }

            return false;
        }

        #endregion

        #region 接続判定

        /// <summary>
        /// True for conjunctions, 接続助詞, 並立助詞, the 格助詞 "と" (引用) and "から" (一般), 読点, and the symbols
        /// ～→⇔←；，. Any other 格助詞 returns false at once, and other particle subclasses break out to
        /// false.
        /// </summary>
        public bool 接続判定()
        {
            switch (this.品詞)
            {
                case "接続詞":
                    return true;

                case "助詞":
                    switch (this.品詞細分類1)
                    {
                        case "格助詞":
                            switch (this.品詞細分類2)
                            {
                                case "引用":
                                    if (this.表層形 == "と")
                                    {
                                        return true;
                                    }
                                    break;

                                case "一般":
                                    if (this.表層形 == "から")
                                    {
                                        return true;
                                    }
                                    break;
                            }
                            return false;

                        case "接続助詞":
                            return true;

                        case "並立助詞":
                            return true;

                    }
                    break;

                case "記号":
                    if (this.品詞細分類1 == "読点")
                    {
                        return true;
                    }

                    // "．" and "／", which 終端判定 also excludes, are not in this list, so they are
                    // neither terminators nor connectors.
                    if ("～→⇔←；，".Contains(this.全角表層形))
                    {
                        return true;
                    }

                    break;
            }

            return false;
        }


        #endregion


        /// <summary>
        /// this(後チャンク)の前にprevChunk情報を結合し、prevChunkの連鎖構造を引き継ぎます
        /// </summary>
        /// <param name="prevChunk"></param>
        public void addPrev(SpChunk prevChunk)
        {
            // The merged chunk starts where the earlier chunk started, so its index is taken from
            // prevChunk.
            this.index = prevChunk.index;
            // No padding goes between the two surfaces. Instead, the earlier chunk's padding
            // becomes the merged chunk's leading padding further down.
            this.表層形 = prevChunk.表層形 + this.表層形;
            this.全角表層形 = prevChunk.全角表層形 + this.全角表層形;
            // The Kansuji instance is disposed and rebuilt, because it was built from the surface
            // before the merge.
            this.m_kansuji.Dispose();
            this.m_kansuji = new Kansuji(this.全角表層形);

            List<SpChunk> chunkList = new List<SpChunk>();

            // The deep forms become every pairing of an earlier form with a later form, in that
            // order. Example: 2 forms on prevChunk and 3 on this chunk give 6 children, each
            // created with Parent set to this chunk, so repeated merges multiply the count.
            foreach ( SpChunk c1 in prevChunk.chunk深層形リスト )
            {
                foreach ( SpChunk c2 in this.chunk深層形リスト )
                {
                    string st = c1.全角表層形 + c2.全角表層形;
                    SpChunk c = new SpChunk(st, this);
                    chunkList.Add(c);
                }
            }
            // The list is replaced only after all new children exist, so each child's setters
            // compared it against the old forms while it was built.
            this.chunk深層形リスト.Clear();
            this.chunk深層形リスト.AddRange(chunkList);

            // This chunk's citation numbers stay first, and the earlier chunk's numbers are
            // appended only if not already present.
            foreach (int i in prevChunk.m_CitationList)
            {
                if (!this.m_CitationList.Contains(i))
                    this.m_CitationList.Add(i);
            }
            this.padding = prevChunk.padding;
            this.原形 = prevChunk.原形 + this.原形;
            this.読み = prevChunk.読み + this.読み;
            this.発音 = prevChunk.発音 + this.発音;
            // 番号句リスト is replaced outright by the earlier chunk's list, and this chunk's own
            // entries are discarded.
            this.番号句リスト.Clear();
            this.番号句リスト.AddRange(prevChunk.番号句リスト);
            if (prevChunk.stat == MeCabNodeStat.Unk)
            {
                this.stat = MeCabNodeStat.Unk;
            }

            // 前Chunkの参照先を参考に、チャンクの連鎖構造を維持する。
            if (this.CNext == null)
            {
                // A link already set on this chunk is kept. Only a null link is filled from
                // prevChunk, and the neighbour found there is pointed back at this chunk only if
                // its own back link is already non-null.
                this.CNext = prevChunk.CNext;
                if (this.CNext != null)
                {
                    if (this.CNext.CPrevious != null)
                    {
                        this.CNext.CPrevious = this;
                    }
                }
            }
            if (this.CPrevious == null)
            {
                // The backward link follows the same rule, taking prevChunk's CPrevious.
                this.CPrevious = prevChunk.CPrevious;
                if (this.CPrevious != null)
                {
                    if (this.CPrevious.CNext != null)
                    {
                        this.CPrevious.CNext = this;
                    }
                }
            }

            this.助詞 = prevChunk.助詞 + this.助詞;
            this.要素本体 = prevChunk.要素本体 + this.要素本体;
            // feature is emptied, while 品詞 and its subclasses keep this later chunk's values, so
            // the merged chunk is classified by its last part.
            this.feature = "";
            // A 単体非要素 marker is dropped only when the earlier part is a noun or a verb.
            if (prevChunk.品詞 == "名詞" || prevChunk.品詞 == "動詞")
            {
                if (this.品詞細分類3 == "単体非要素" )
                {
                    this.品詞細分類3 = "";
                }
            }
            // Character types accumulate. Example: a kanji chunk merged before a digit chunk
            // reports tosKanji|tosNumber = 0x201.
            this.typeOfStr |= prevChunk.typeOfStr;
        }

        /// <summary>
        /// this(前チャンク)にnextChunk情報を結合し、nextChunkの連鎖構造を引き継ぎます
        /// </summary>
        /// <param name="nextChunk"></param>
        public void add(SpChunk nextChunk)
        {
            // The next chunk's padding stays between the surfaces and is widened in 全角表層形.
            // Example: "ABC" with padding " " and "DEF" gives 表層形 "ABC DEF". index, padding and
            // 番号句リスト stay as they were on this earlier chunk.
            this.表層形 = this.表層形 + nextChunk.padding + nextChunk.表層形;
            this.全角表層形 = this.全角表層形 + Strings.StrConv(nextChunk.padding, VbStrConv.Wide, 1041) + nextChunk.全角表層形;
            this.m_kansuji.Dispose();
            this.m_kansuji = new Kansuji(this.全角表層形);

            List<SpChunk> chunkList = new List<SpChunk>();

            // Same pairing as in addPrev, with this chunk's forms first. The forms are joined
            // without the padding, so they can differ from the merged surface.
            foreach (SpChunk c1 in this.chunk深層形リスト)
            {
                foreach (SpChunk c2 in nextChunk.chunk深層形リスト)
                {
                    string st = c1.全角表層形 + c2.全角表層形;
                    SpChunk c = new SpChunk(st, this);
                    chunkList.Add(c);
                }
            }
            this.chunk深層形リスト.Clear();
            this.chunk深層形リスト.AddRange(chunkList);

            foreach (int i in nextChunk.m_CitationList)
            {
                if (!this.m_CitationList.Contains(i))
                    this.m_CitationList.Add(i);
            }

            this.原形 = this.原形 + nextChunk.原形;
            this.読み = this.読み + nextChunk.読み;
            this.発音 = this.発音 + nextChunk.発音;
            if (nextChunk.stat == MeCabNodeStat.Unk)
            {
                this.stat = MeCabNodeStat.Unk;
            }

            // 次Chunkの参照先を参考に、チャンクの連鎖構造を維持する。
            if (this.CNext == null)
            {
                this.CNext = nextChunk.CNext;
                if (this.CNext != null)
                {
                    if (this.CNext.CPrevious != null)
                    {
                        this.CNext.CPrevious = this;
                    }
                }
            }
            if (this.CPrevious == null)
            {
                this.CPrevious = nextChunk.CPrevious;
                if (this.CPrevious != null)
                {
                    if (this.CPrevious.CNext != null)
                    {
                        this.CPrevious.CNext = this;
                    }
                }
            }

            this.助詞 = this.助詞 + nextChunk.助詞;
            this.要素本体 = this.要素本体 + nextChunk.要素本体;
            // Unlike addPrev, both 非要素 and 単体非要素 markers are cleared whatever the other chunk's
            // part of speech is.
            this.feature = "";
            if (this.品詞細分類3 == "単体非要素" || this.品詞細分類3 == "非要素")
            {
                this.品詞細分類3 = "";
            }
            this.typeOfStr |= nextChunk.typeOfStr;
        }


        /// <summary>
        /// Resets the text and classification fields to empty strings, so 品詞 becomes "" rather than
        /// "未定義". Links, the deep-form list, scores, stat and citations are left untouched, and the
        /// Lint resets still propagate through the setters.
        /// </summary>
        public void Clear()
        {
            this.index = 0;
            this.表層形 = "";
            this.全角表層形 = "";
            this.m_kansuji.Dispose();
            this.m_kansuji = new Kansuji(this.全角表層形);
            this.padding = "";
            this.原形 = "";
            this.読み = "";
            this.発音 = "";
            this.feature = "";

            this.品詞 = "";
            this.品詞細分類1 = "";
            this.品詞細分類2 = "";
            this.品詞細分類3 = "";
            this.品詞Lint = "";
            this.品詞Lint1 = "";
            this.品詞Lint2 = "";
            this.活用形 = "";
            this.活用型 = "";

            this.番号句リスト.Clear();

            this.助詞 = "";
            this.要素本体 = "";
            this.typeOfStr = 0;
        }

        /// <summary>
        /// デバッグ用コードを出力する。最終判定においてチェックしたい項目以外は出力しない。
        /// </summary>
        /// <returns></returns>
        public string debugOut()
        {
            // Fields equal to "*" are left out but empty ones are not. Example: a noun with 一般,
            // "*", "*" and empty Lint values prints "<名詞,一般,,,>" followed by the surface.
            string ss = "<" + this.品詞;
            if (this.品詞細分類1 != "*")
            {
                ss += "," + this.品詞細分類1;
            }
            if (this.品詞細分類2 != "*")
            {
                ss += "," + this.品詞細分類2;
            }
            if (this.品詞細分類3 != "*")
            {
                ss += "," + this.品詞細分類3;
            }
            if (this.品詞Lint != "*")
            {
                ss += "," + this.品詞Lint;
            }
            if (this.品詞Lint1 != "*")
            {
                ss += "," + this.品詞Lint1;
            }
            if (this.品詞Lint2 != "*")
            {
                ss += "," + this.品詞Lint2;
            }

            ss += ">" + this.表層形;

            return ss;
        }

        #region IDisposable Support
        /// <summary>
        /// Set on the first call, so any repeated Dispose call is a no-op.
        /// </summary>
        private bool disposedValue = false; // 重複する呼び出しを検出するには

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // The deep forms are disposed before the list is cleared. Each child runs the
                    // same cleanup on its own deep forms and Kansuji instance.
                    foreach ( SpChunk c in this.chunk深層形リスト)
                    {
                        c.Dispose();
                    }
                    this.m_kansuji.Dispose();
                    this.chunk深層形リスト.Clear();
                    this.番号句リスト.Clear();
                    this.符号チャンクリスト.Clear();
                    this.要素チャンクリスト.Clear();
                }
                disposedValue = true;
            }
        }


        // このコードは、破棄可能なパターンを正しく実装できるように追加されました。
        public void Dispose()
        {
            // このコードを変更しないでください。クリーンアップ コードを上の Dispose(bool disposing) に記述します。
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
