/*
 * Models one Word paragraph of a patent-style document for a lint that pairs components with their
 * reference numerals. The constructor splits a leading 【…】 heading from the body and inherits
 * document, section and paragraph-number state from the previous paragraph. 形態素解析 runs MeCab into
 * the チャンク list and then a fixed order of passes that tag formulas, units and numbered phrases and
 * merge neighbouring chunks. 深層チャンク生成 flattens deep forms into 深層チャンク, which the dictionary and
 * error checks read against a shared ReferenceNumbers object before copying results back. The
 * marking methods then shade Word ranges and add comments.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;
using System.Linq;
using System.Text.RegularExpressions;
using NMeCab;
using NMeCab.Specialized;
using System.Diagnostics;
using static System.String;
using Microsoft.Office.Interop.Word;

namespace AppLint01.SpLint
{
    /// <summary>
    /// Owns the SpChunk objects in チャンク: every chunk removed by the merge helpers is disposed at
    /// once, and Dispose disposes whatever is still in the list.
    /// </summary>
    class SpParagraph : IDisposable
    {
        #region メンバ変数
        /// <summary>
        /// Lets Dispose(bool) run its clean-up once; later calls find it true and do nothing.
        /// </summary>
        private bool disposedValue = false;        // 重複する呼び出しを検出するには
        /// <summary>
        /// Document used by SetText2Rng to build ranges from character positions and by AddComment
        /// to attach comments; set only by the constructor.
        /// </summary>
        private Document wDocument = null;          
        #endregion

        #region メンバ変数(プロパティ)

        public Paragraph para { get; set; }        // 段落(元オブジェクト)
        public String 項目 { get; set; }            // 項目名
        public Range 項目領域 { get; set; }        // 項目の領域
        public String 記載 { get; set; }           // 記載内容
        /// <summary>
        /// Null when the body is empty or its range could not be built; MorphologicalAnalysis and
        /// the marking methods return early in that case.
        /// </summary>
        public Range 記載領域 { get; set; }        // 記載の領域
        /// <summary>
        /// 書類名 through 数化表名 are running state: the constructor copies them from the previous
        /// paragraph and then updates them from this paragraph's heading.
        /// </summary>
        public String 書類名 { get; set; }         // 書類名
        public String 項目名 { get; set; }         // 項目名
        public String 段落番号 { get; set; }       // 段落番号
        public String 数化表名 { get; set; }       // 数化表名

        /// <summary>
        /// Snapshots from debugOut2: dbgChunk00 after morphological analysis, dbgChunk01 after the
        /// suffix and numbered-phrase passes, dbgChunk02 after final pairing, dbgDeepChunk02 after
        /// the deep list is built.
        /// </summary>
        public String dbgChunk00 { get; set; } = ""; // チャンクのデバッグ用変数
        public String dbgChunk01 { get; set; } = ""; // チャンクのデバッグ用変数
        public String dbgChunk02 { get; set; } = ""; // チャンクのデバッグ用変数
        public String dbgDeepChunk02 { get; set; } = "";// チャンクのデバッグ用変数

        public Boolean m_マルチクレーム { get; set; } = false; // マルチクレームフラグ
        public Boolean m_マルチマルチクレーム { get; set; } = false; // マルチマルチクレームフラグ

        /// <summary>
        /// Surface chunks in text order; the merge passes shrink this list by folding neighbours
        /// together, so its length falls as the pipeline runs.
        /// </summary>
        public LinkedList<SpChunk> チャンク = new LinkedList<SpChunk>();               //「チャンク」(形態素の用途)「以下の全候補」のチャンクリスト
        /// <summary>
        /// Rebuilt from scratch by 深層チャンク生成 out of each surface chunk's chunk深層形リスト; the dictionary
        /// and error methods read only this list.
        /// </summary>
        public LinkedList<SpChunk> 深層チャンク = new LinkedList<SpChunk>();           //「深層チャンク」「以下の明細」のチャンクリスト

        /// <summary>
        /// Supplied by the caller and possibly null; MorphologicalAnalysis calls Parse on it
        /// without a null check.
        /// </summary>
        public MeCabIpaDicTagger mecab;                //形態素解析器

        /// <summary>
        /// Cleared in the constructor and in Dispose; nothing in this class adds to them.
        /// </summary>
        public List<int> m_CitationList = new List<int>();
        public List<int> m_titleCitationList = new List<int>();
        #endregion

        #region コンストラクタ

        /// <summary>
        /// Builds the paragraph model. aMecab may be omitted, but any text paragraph that later
        /// goes through 形態素解析 needs a tagger. With no previous paragraph the running heading state
        /// starts as empty strings.
        /// </summary>
        public SpParagraph(Document aDocument, Paragraph paragraph, SpParagraph paraPrev = null, MeCabIpaDicTagger aMecab = null)
        {
            wDocument = aDocument;
            mecab = aMecab;
            para = paragraph;
            m_マルチクレーム = false;
            m_マルチマルチクレーム = false;

            チャンク.Clear();
            深層チャンク.Clear();
            m_CitationList.Clear();
            m_titleCitationList.Clear();


            // Running document, section, paragraph-number and 数化表名 state is copied from the
            // previous paragraph, so a body paragraph inherits the headings above it.
            if (paraPrev != null)
            {
                書類名 = paraPrev.書類名;
                項目名 = paraPrev.項目名;
                段落番号 = paraPrev.段落番号;
                数化表名 = paraPrev.数化表名;
            }
            else
            {
                書類名 = "";
                項目名 = "";
                段落番号 = "";
                数化表名 = "";
            }


            // Paragraphs holding equations, tables or inline shapes get no heading/body split: 項目,
            // 記載 and both ranges stay unset, and isText makes the later passes return early for
            // them.
            if (para.Range.OMaths.Count > 0 || para.Range.Tables.Count > 0 || para.Range.InlineShapes.Count > 0)
            {
            }
            else
            {
                // Without any 【 the paragraph has no heading: 項目 is empty and the body is the
                // whole text minus trailing \r and \b characters; 記載 becomes empty when no range
                // can be built for it.
                if (para.Range.Text.IndexOf("【", 0, para.Range.Text.Length, StringComparison.Ordinal) == -1)
                {
                    int idx = 0;
                    char[] 末尾制御文字 = { '\r', '\b' };

                    項目 = "";
                    項目領域 = null;
                    記載 = para.Range.Text.TrimEnd(末尾制御文字);
                    記載領域 = SetText2Rng(para.Range, idx, 記載);
                    if (記載領域 == null)
                    {
                        記載 = "";
                    }
                }
                else
                {
                    // Skips leading form feeds, spaces, full-width spaces and tabs, then captures
                    // an optional 【…】 heading with no whitespace inside and the rest as contents.
                    // For 【０００５】本発明は the item is 【０００５】 and the contents 本発明は. Because the item
                    // alternative may match empty, a line that does not begin with a bracket still
                    // matches, with an empty item and everything in contents.
                    Regex reg = new Regex(@"(?:[\f　 \t]*)(?<item>【\S+】|)(?<contents>[\S 　\t]*)", RegexOptions.Compiled);
                    Match match = reg.Match(para.Range.Text.TrimEnd());

                    if (match.Success)
                    {
                        // Group indexes are offsets into the text with only its end trimmed, so
                        // they equal character offsets in para.Range, which SetText2Rng turns into
                        // 1-based positions; an empty item gives a null 項目領域.
                        int idx = match.Groups["item"].Index;
                        項目 = match.Groups["item"].Value;
                        項目領域 = SetText2Rng(para.Range, idx, 項目);

                        idx = match.Groups["contents"].Index;
                        記載 = match.Groups["contents"].Value;
                        記載領域 = SetText2Rng(para.Range, idx, 記載);
                        if (記載領域 == null)
                        {
                            記載 = "";
                        }
                        // Only a real heading is classified; its shading is first reset to
                        // automatic.
                        if (項目領域 != null)
                        {
                            項目領域.Font.Shading.BackgroundPatternColor = WdColor.wdColorAutomatic;
                            項目領域.Shading.ForegroundPatternColor = WdColor.wdColorAutomatic;

                            // A 【書類名】 heading starts a new document: the name is the trimmed
                            // contents, paragraph number and 数化表名 are reset, and the section name
                            // becomes the heading itself.
                            if (項目 == "【書類名】")
                            {
                                char[] 空白文字 = { ' ', '　', '\t', '\r', '\b' };
                                書類名 = 記載.Trim(空白文字);
                                段落番号 = "";
                                数化表名 = "";
                                項目名 = 項目;
                            }
                            else
                            {
                                // Four full-width digits, as in 【０００５】, mark a paragraph number;
                                // the second pattern takes full-width digits optionally led by 数,
                                // 化 or 表, as in 【化１】.
                                Regex reg1 = new Regex("【[０-９]{4,4}】"); // 4けた数字
                                Regex reg2 = new Regex("【(?:数|化|表)?[０-９]+】"); // 数、化、表値はなしの数字

                                // The four-digit test comes first because the second pattern also
                                // matches 【０００５】. A paragraph number leaves 項目名 unchanged, so the
                                // paragraph stays in the current section.
                                if (reg1.Match(項目).Success)
                                {
                                    段落番号 = 項目;
                                    数化表名 = "";
                                }
                                else
                                {
                                    if (reg2.Match(項目).Success)
                                    {
                                        // 段落番号 and 項目名 keep their previous values here.
                                        数化表名 = 項目;
                                    }
                                    else
                                    {
                                        // Any other heading becomes the new section name, while
                                        // 段落番号 is kept from the previous paragraph.
                                        項目名 = 項目;
                                        数化表名 = "";
                                    }
                                }
                            }
                        }
                        
                    }
                    else
                    {
                        int idx = 0;
                        char[] 末尾制御文字 = { '\r', '\b' };

                        項目 = "";
                        項目領域 = null;
                        記載 = para.Range.Text.TrimEnd(末尾制御文字);
                        記載領域 = SetText2Rng(para.Range, idx, 記載);
                        if (記載領域 == null)
                        {
                            記載 = "";
                        }
                    }
                }
            }

            dbgChunk00 = "";
            dbgChunk01 = "";
            dbgChunk02 = "";
            dbgDeepChunk02 = "";
        }
        #endregion

        #region メンバメソッド

        #region 項目判定
        /// <summary>
        /// Matches the caller's pattern against 項目名, the running section name, not against this
        /// line's heading 項目; the pattern is compiled anew on each call.
        /// </summary>
        public bool 項目判定(String 項目正規表現)
        {
            Regex reg = new Regex(項目正規表現);
            return reg.Match(項目名).Success;
        }
        #endregion

        #region 領域を決める前処理
        /// <summary>
        /// Maps a 0-based offset and a string length onto a Word range. Word's Characters
        /// collection is 1-based, so the first character is idx + 1 and the last idx + str.Length,
        /// both clamped to the character count. Example: idx 2 and a three-character string give
        /// characters 3 to 5, from the start of character 3 to the end of character 5. An empty
        /// string or any exception from the Word calls yields null.
        /// </summary>
        private Range SetText2Rng(Range rng, Int32 idx, String str)
        {
            try
            {
                if (str.Length == 0)
                {
                    return null;
                }

                Int32 idxStart = Math.Min(rng.Characters.Count, idx + 1);
                Object objStart = rng.Characters[idxStart].Start;
                Int32 idxEnd = Math.Min(rng.Characters.Count, idx + str.Length);
                Object objEnd = rng.Characters[idxEnd].End;

                return wDocument.Range(ref objStart, ref objEnd);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Chunk form of the offset overload: offset and length come from the chunk's index and
        /// 表層形, and positions are resolved within the chunk's own rng. The marking methods treat
        /// null as nothing to shade.
        /// </summary>
        private Range SetText2Rng(SpChunk spChunk)
        {
            try
            {

                if (spChunk.表層形.Length == 0)
                {
                    return null;
                }

                Int32 idxStart = Math.Min(spChunk.rng.Characters.Count, spChunk.index + 1);
                Object objStart = spChunk.rng.Characters[idxStart].Start;
                Int32 idxEnd = Math.Min(spChunk.rng.Characters.Count, spChunk.index + spChunk.表層形.Length);
                Object objEnd = spChunk.rng.Characters[idxEnd].End;

                return wDocument.Range(ref objStart, ref objEnd);
            }

            catch (Exception)
            {
                return null;
            }
        }
        #endregion

        #region テキストの判定
        /// <summary>
        /// True when the paragraph has no tables, equation objects or inline shapes, the same test
        /// the constructor applies before splitting heading and body.
        /// </summary>
        private Boolean isText()
        {
            if (para.Range.Tables.Count == 0 && para.Range.OMaths.Count == 0 && para.Range.InlineShapes.Count == 0)
            {
                return true;
            }
            else
            {
                return false;
            }

        }
        #endregion

        #region 形態素別処理(メインから、この形態素で一括処理する)

        /// <summary>
        /// Runs the whole chunking pipeline on a text paragraph. The Stopwatch array is indexed
        /// directly up to 17, so it needs at least 18 entries. Order matters: unit detection sets
        /// score非符号 that the provisional numeral pass reads, and the merging passes must finish
        /// before 番号句処理 and 符号本判定 pair components with numerals.
        /// </summary>
        public void 形態素解析(Stopwatch[] sw)
        {
            if (!isText())
            {
                return;
            }

            sw[0].Start();
            this.MorphologicalAnalysis();         // 形態素解析 : （処理時間計測用）
            sw[0].Stop();
            sw[1].Start();
            this.前記設定();                      // 前記を接頭詞にする。 : （処理時間計測用）
            sw[1].Stop();
            sw[2].Start();
            this.JoinChunk_ank2();                // 英数接続 : 接頭句の英数部（数字始まり） （処理時間計測用）
            sw[2].Stop();

            // 引用部分をマーク
            this.引用部分マーク();

            sw[6].Start();
            // In a 【符号の説明】 section formula, unit and chemistry detection are skipped, and
            // 符号の説明の符号仮判定 replaces 符号要素仮判定 below.
            if (項目名 != "【符号の説明】")
            {
                this.数式判定();
            }
            sw[6].Stop();
            sw[8].Start();

            if (項目名 != "【符号の説明】")
            {
                this.単位系判定();
            }
            sw[8].Stop();
            sw[7].Start();
            if (項目名 == "【符号の説明】")
            {
                this.符号の説明の符号仮判定();              // ここで要素が仮確定
            }
            else
            {
                this.符号要素仮判定();              // ここで要素が仮確定
            }
            sw[7].Stop();
            sw[9].Start();

            if (項目名 != "【符号の説明】")
            {
                this.化学式判定();                 // 化学構造式を判定する
            }
            sw[9].Stop();
            sw[10].Start();

            this.番号句判定();                    // 第1に 検出から　(処理時間測定用）

            sw[10].Stop();

            sw[15].Start();
            this.括弧接続();                // 括弧内ノード接続 : 接頭句の括弧部(処理時間計測用）
            sw[15].Stop();

            sw[11].Start();
            this.JoinChunkVerb2();                // 動詞を中心にノードを接続する
            this.名詞逆順接続();                  // 名詞について、逆順でマージを図る
            sw[11].Stop();

            sw[12].Start();
            this.名詞逆順接続2();                // 特定の品詞のみ許可する。許可されない品詞は削除
            sw[12].Stop();


            sw[13].Start();
            this.JoinChunkNoun3();                // 名詞を繋げて一つのノードにする
            this.接尾辞処理();                    // 接尾辞をまとめる処理 : 接頭句の接尾辞部 (処理時間計測用）
            dbgChunk01 = this.debugOut2(チャンク);
            sw[13].Stop();

            sw[14].Start();
            this.番号句処理();                    // 第1に 確定と番号句のマージ　(処理時間測定用）
            dbgChunk01 = this.debugOut2(チャンク);
            sw[14].Stop();

            sw[16].Start();
            this.ClearBracketAtRefNum();          // 符号候補となるノードの(括弧内)をブランクに書き換える　(処理時間測定用）
            sw[16].Stop();

            sw[17].Start();
            // Passing 項目名 lets 符号本判定 look for the numeral before the component in 【符号の説明】 and
            // after it elsewhere.
            this.符号本判定(項目名);                         // 要素の確定、符号の存在をつかみ、深層ノードを作る。無理なら、品詞Lintをクリアする。
            dbgChunk02 = this.debugOut2(チャンク);
            sw[17].Stop();


        }
        #endregion

        #region 形態素解析

        /// <summary>
        /// Splits the body into SpChunk objects, one per MeCab node, appended to チャンク in text
        /// order. It does nothing for non-text paragraphs or a null body range, and expects mecab
        /// to be set. Besides the morpheme each chunk records the text skipped before it as
        /// padding, its offset in the body, and the stack of open brackets around it.
        /// </summary>
        public void MorphologicalAnalysis()         // 形態素解析の実施
        {

            if (!isText())
            {
                return;
            }
            if (記載領域 == null)
            {
                return;
            }


            String strBracketBegin = "";        // 括弧開の記録
            int pos = 0;

            int idx = 0;
            string 領域テキスト = 記載領域.Text.TrimEnd();
            // Offsets below refer to this trimmed body text, matching the body range from its
            // first character.
            MeCabIpaDicNode[] pNodes = mecab.Parse(領域テキスト);   // 形態素解析の実施

            foreach (MeCabIpaDicNode node in pNodes)     // チャンク生成
            {
                // Finds the node's surface from the end of the previous one; any text in between
                // becomes the new chunk's padding. Example: in ＡＢ ＣＤ, if MeCab returns ＡＢ and ＣＤ,
                // ＣＤ is found at 3 with pos at 2, so its padding is the single space. Later passes
                // refuse merges across padding.
                idx = 領域テキスト.IndexOf(node.Surface, pos, StringComparison.Ordinal);
                // A surface that cannot be found ends chunking; the rest of the body gets no
                // chunks.
                if (idx < 0)        // アサート : 形態素解析失敗
                {
                    break;
                }
                String strPadding = 領域テキスト.Substring(pos, idx - pos);

                SpChunk spChunk = new SpChunk(node, strPadding, idx, this.記載領域);
                pos = idx + node.Surface.Length;

                // strBracketBegin is a stack held as a string with the innermost open bracket
                // first; an opening bracket is pushed, and its chunk records the stack including
                // itself.
                if ("（《〈［「｛〔『".Contains(spChunk.全角表層形))
                {
                    strBracketBegin = spChunk.全角表層形 + strBracketBegin;
                    spChunk.brackets = strBracketBegin;
                    spChunk.品詞設定("記号", "括弧開");
                }
                else if ("）》〉］」｝〕』".Contains(spChunk.全角表層形))
                {
                    // A closing bracket records the stack before popping, so it carries the same
                    // brackets value as its opener; 括弧接続 and SkipBracket compare these values.
                    // Example for Ａ（Ｂ）Ｃ: Ａ and Ｃ get an empty stack, while （, Ｂ and ） all get （.
                    spChunk.brackets = strBracketBegin;
                    spChunk.品詞設定("記号", "括弧閉");
                    // Pops only when the closer matches the innermost opener; a mismatched closer
                    // leaves the stack as is, so text after it still counts as inside the open
                    // bracket.
                    if ((strBracketBegin.Length > 0) &&
                        ((strBracketBegin.Substring(0, 1) == "（" && spChunk.全角表層形 == "）") ||
                         (strBracketBegin.Substring(0, 1) == "《" && spChunk.全角表層形 == "》") ||
                         (strBracketBegin.Substring(0, 1) == "〈" && spChunk.全角表層形 == "〉") ||
                         (strBracketBegin.Substring(0, 1) == "［" && spChunk.全角表層形 == "］") ||
                         (strBracketBegin.Substring(0, 1) == "「" && spChunk.全角表層形 == "」") ||
                         (strBracketBegin.Substring(0, 1) == "｛" && spChunk.全角表層形 == "｝") ||
                         (strBracketBegin.Substring(0, 1) == "〔" && spChunk.全角表層形 == "〕") ||
                         (strBracketBegin.Substring(0, 1) == "『" && spChunk.全角表層形 == "』")))
                    {
                        strBracketBegin = strBracketBegin.Substring(1);
                    }
                }
                else
                {
                    spChunk.brackets = strBracketBegin;
                }

                チャンク.AddLast(spChunk);
            }

            dbgChunk00 = this.debugOut2(チャンク);
        }
        #endregion

        #region 接頭詞への変換

        /// <summary>
        /// Tags 前記, 上記, 当該 and 該 with 前記 through 品詞Lint設定. When MeCab reads one of them as a noun
        /// it is also retagged as a noun-attaching prefix, matching the prefix reading.
        /// </summary>
        private void 前記設定()
        {
            if (チャンク.Count == 0)
            {
                return;
            }

            for (LinkedListNode<SpChunk> node = チャンク.First; node != null; node = node.Next)
            {
                if (node.Value.isPartOfSpeech("接頭詞", "名詞接続", null, null, "^(前記|上記|当該|該)$"))
                {
                    node.Value.品詞Lint設定("前記");
                }
                else if (node.Value.isPartOfSpeech("名詞", "サ変接続", null, null, "^(前記|上記|当該|該)$") ||
                         node.Value.isPartOfSpeech("名詞", "一般", null, null, "^(前記|上記|当該|該)$"))
                {
                    node.Value.品詞Lint設定("前記");
                    node.Value.品詞設定("接頭詞", "名詞接続", "独立");
                }
            }
        }
        #endregion

        #region 英数情報の接続
        /// <summary>
        /// Joins runs of Latin letters and digits that MeCab split, working forwards. Merges use
        /// 次ノード追加, which folds the next chunk into the current one and disposes it; after most
        /// merges the loop stays on the same chunk, so long runs collapse one step at a time.
        /// </summary>
        public void JoinChunk_ank2()
        {
            if (チャンク.Count == 0)
            {
                return;
            }
            LinkedListNode<SpChunk> node = チャンク.First;
            while (node != null && node.Next != null)
            {
                // Nothing merges across padding before the next chunk, and a chunk passing the
                // 品詞Lint判定 check with an empty argument is stepped over.
                if ((node.Next != null && node.Next.Value.padding.Length > 0) || node.Value.品詞Lint判定(""))
                {
                    node = node.Next;
                    continue;
                }

                // An Arabic numeral absorbs a following numeral, alphabet symbol, prime or quote
                // mark, or single full-width letter tagged as a noun. Example: １, ２, ａ becomes １２
                // and then １２ａ.
                if (node.Value.isPartOfSpeech("名詞", "数", "アラビア"))
                {
                    if (node.Next.Value.isPartOfSpeech("名詞", "数", "アラビア"))
                    {
                        次ノード追加(node);
                        continue;
                    }
                    else if (node.Next.Value.isPartOfSpeech("記号", "アルファベット"))
                    {
                        次ノード追加(node);
                        continue;
                    }
                    else if (node.Next.Value.isPartOfSpeech("記号", null, null, null, @"^[´′’″”]$"))
                    {
                        次ノード追加(node);
                        continue;
                    }
                    else if (node.Next.Value.isPartOfSpeech("名詞", null, null, null, @"^[Ａ-Ｚａ-ｚ]$"))
                    {
                        次ノード追加(node);
                        continue;
                    }
                }
                else if (node.Value.isPartOfSpeech("名詞", "数", "漢"))
                {
                    if (node.Next.Value.isPartOfSpeech("名詞", "数", "漢"))
                    {
                        次ノード追加(node);
                        continue;
                    }
                }
                else if (node.Value.isPartOfSpeech("記号", "アルファベット"))
                {
                    if (node.Next.Value.isPartOfSpeech("記号", "アルファベット"))
                    {
                        次ノード追加(node);
                        continue;
                    }
                    else if (node.Value.全角表層形.Length >= 3 && node.Next.Value.isPartOfSpeech("名詞", "数", "アラビア"))
                    {
                        // APLをAPL１になるように修正（要素は　名　詞にする）
                        node.Value.品詞設定("名詞", "一般");
                        continue;
                    }
                }
                else if (node.Value.isPartOfSpeech("名詞") && node.Value.typeOfStr == SpChunk.tosAlphabet)
                {
                    if (node.Next.Value.typeOfStr == SpChunk.tosAlphabet && node.Next.Value.padding.Length == 0)
                    {
                        次ノード追加(node);
                        node.Value.品詞設定("記号", "アルファベット", "ラテン");
                        continue;
                    }
                    else if (node.Next.Value.isPartOfSpeech("名詞", "接尾", "一般", "^接尾辞"))
                    {
                        次ノード追加(node);
                        node.Value.品詞設定("名詞", "一般", "");
                    }
                }
                node = node.Next;
            }
        }

        #endregion

        #region 引用部分

        /// <summary>
        /// Tags claim-citation wording in one forward sweep. Fixed phrases are matched across chunk
        /// boundaries by 文字列判定, which passes 引用部 to 品詞Lint設定 and moves node past them; ことを特徴とする is
        /// tried before 特徴とする so the longer phrase is tagged whole.
        /// </summary>
        public void 引用部分マーク()
        {

            LinkedListNode<SpChunk> node = チャンク.First;
            while (node != null)
            {
                // 【請求項1】〜特徴とする請求項2のx又はy　で区切り
                // 【請求項10】[請求項2〜9]のいずれか別の項
                // 【請求項11】[請求項1][請求項10]に記載　で区切り

                if (文字列判定(ref node, "ことを特徴とする", "引用部"))
                {
                    continue;
                }

                if (文字列判定(ref node, "特徴とする", "引用部"))
                {
                    continue;
                }

                if (文字列判定(ref node, "実行させるための", "引用部"))
                {
                    continue;
                }

                if (文字列判定(ref node, "機能させるための", "引用部"))
                {
                    continue;
                }

                // A 請求項 or 請求の範囲 noun starts a Citation that receives node by reference; the loop
                // continues from wherever the constructor leaves node, without stepping on itself.
                if (node.Value.isPartOfSpeech("名詞", null, null, null, "^(請求項|請求の範囲)$"))
                {
                    using (Citation c1 = new Citation(ref node))
                    {


                    }
                    continue;
                }
                if (node == null)
                {
                    break;
                }
                node = node.Next;
            }
        }
        #endregion

        #region 数式判定

        /// <summary>
        /// Tries every chunk as the start of a formula. When SpFormula scores the start at zero or
        /// more, following chunks are offered while addEval accepts them. No chunks are merged or
        /// removed here, and the outer loop still visits chunks already offered to an earlier
        /// formula, each starting a trial of its own.
        /// </summary>
        public void 数式判定()    
        {
            for(LinkedListNode<SpChunk> nodeEnd = チャンク.First; nodeEnd != null; nodeEnd = nodeEnd.Next )
            {
                using (SpFormula formula = new SpFormula(nodeEnd.Value))
                    {
                    if (formula.判定スコア() >= 0)
                    {
                        for (LinkedListNode<SpChunk> node = nodeEnd.Next; node != null;
                            node = node.Next)        // 次のチャンクにノードが進むまで数式と解釈されるなら連結
                        {
                            if (!formula.addEval(node.Value))
                            {
                                break;
                            }
                            formula.add(node.Value);             // 次の形態素は、前提になるような文字は含まないので、次のwhile文を実行させてもかまわない。
                        }
                    }
                }
            }
        }
        #endregion

        #region 単位系判定

        /// <summary>
        /// Walks backwards for a unit counter right after an Arabic numeral. Following units, or a
        /// ・／－ separator plus another unit, are merged into it, so ｍ, ／, ｓ becomes one unit. When
        /// the unit has the tosSymbol bit or two or more characters, the numbers before it are
        /// tagged 数値 and the unit 単位, each with score非符号 15000.
        /// </summary>
        public void 単位系判定()
        {
            for (LinkedListNode<SpChunk> node数値 = チャンク.Last; node数値 != null; node数値 = node数値.Previous)
            {
                if (node数値.Value.isPartOfSpeech("名詞", "接尾", "助数詞", "単位") && node数値.Previous != null &&
                    node数値.Previous.Value.isPartOfSpeech("名詞", "数", "アラビア"))
                {
                    // 単位はスキップする　（時速20キロメートル の [キロメートル]の対応）
                    // 記載内容の中には、ｍ＋２の規格、・、−　など存在しいるので対応
                    LinkedListNode<SpChunk> node = node数値;
                    while (node != null)
                    {
                        if (node.Next != null && node.Next.Value.isPartOfSpeech("名詞", "接尾", "助数詞", "単位"))
                        {
                            次ノード追加(node);
                            continue;
                        }
                        else if (node.Next != null && node.Next.Value.isPartOfSpeech("記号", null, null, null, @"^[・／－]$") &&
                            node.Next.Next != null && node.Next.Next.Value.isPartOfSpeech("名詞", "接尾", "助数詞", "単位"))
                        {
                            次ノード追加(node);
                            次ノード追加(node);
                            continue;
                        }
                        break;
                    }

                    if ((node数値.Value.typeOfStr & SpChunk.tosSymbol) != 0 || node数値.Value.全角表層形.Length >= 2)
                    {
                        node = node数値.Previous;
                        // Each step tags a numeral and looks one chunk further back; if that chunk
                        // passes 接続判定, the for-step moves past it to test the chunk before as
                        // another numeral. Example: １０, 、, ２０, ｍｍ with 、 passing 接続判定 tags both ２０
                        // and １０.
                        for (; node != null; node = node.Previous)
                        {
                            if (!node.Value.isPartOfSpeech("名詞", "数", "アラビア"))
                            {
                                break;
                            }
                            // 数字要求あり（単位と離れない範囲で、数値部を前に伸ばす　制御フラグ）
                            node.Value.品詞Lint設定("数値");
                            node.Value.score非符号 = 15000;
                            node数値.Value.品詞Lint設定("単位");
                            node数値.Value.score非符号 = 15000;

                            node = node.Previous;
                            if (node == null || !node.Value.接続判定())
                            {
                                break;
                            }

                        }
                    }
                }
            }
        }
        #endregion

        #region 文字列判定  
        /// <summary>
        /// Checks whether the full-width surfaces from a_node onward concatenate to exactly str0,
        /// adding one chunk at a time and giving up once the text is no longer a prefix or grows
        /// past it, so a match must end on a chunk boundary. On success every matched chunk is
        /// passed a_品詞Lint, a_node moves to the chunk after the match (null at the end) and true is
        /// returned; otherwise a_node is untouched.
        /// </summary>
        private Boolean 文字列判定(ref LinkedListNode<SpChunk> a_node, String str0, String a_品詞Lint = "")
        {
            // マッチングが見つかったら、見つかった段落までを、a_品詞Lint にセットする
            String strWk = "";
            LinkedListNode<SpChunk> nodeWk = a_node;

            for (; nodeWk != null; nodeWk = nodeWk.Next)
            {
                strWk += nodeWk.Value.全角表層形;
                if (strWk.Length > str0.Length)
                {
                    break;
                }
                if (strWk.Length < str0.Length)
                {
                    if (str0.Substring(0, strWk.Length) != strWk)
                    {
                        break;
                    }
                }
                else
                {
                    // Example: 特徴, と, する against 特徴とする give 特徴, 特徴と and then an exact match, so
                    // all three chunks are tagged.
                    if (strWk == str0)
                    {
                        while (true)
                        {
                            a_node.Value.品詞Lint設定(a_品詞Lint);
                            if (a_node == nodeWk)
                            {
                                break;
                            }
                            a_node = a_node.Next;
                        }
                        a_node = nodeWk.Next;
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion

        #region  化学構造式判定

        /// <summary>
        /// Same pattern as 数式判定 with SpChemical: a chunk yielding at least one entry in
        /// m_elementList starts a trial, later chunks are offered while addEval accepts them, and
        /// nothing is merged or removed.
        /// </summary>
        public void 化学式判定()
        {
            for (LinkedListNode<SpChunk> nodeEnd = チャンク.First; nodeEnd != null; nodeEnd = nodeEnd.Next)
            {
                using (SpChemical chemical = new SpChemical(nodeEnd.Value))
                {
                    if (chemical.m_elementList.Count > 0)
                    {
                        for (LinkedListNode<SpChunk> node = nodeEnd.Next; node != null;
                            node = node.Next)        // 次のチャンクにノードが進むまで数式と解釈されるなら連結
                        {
                            if (!chemical.addEval(node.Value))
                            {
                                break;
                            }
                            chemical.add(node.Value);             // 次の形態素は、前提になるような文字は含まないので、次のwhile文を実行させてもかまわない。
                        }
                    }
                }
            }

        }


        #endregion

        #region 保護要素仮判定

        /// <summary>
        /// Provisionally finds reference numerals after components in ordinary sections. A
        /// candidate is a chunk passing 要素判定, certain suffix or conjunctive nouns, or an
        /// independent verb of two or more characters in 連用形 or 体言接続特殊２. The numeral must touch it
        /// without padding and not score 10000 or more as formula or chemistry; 英数仮判定 registers
        /// what it finds and may merge chunks.
        /// </summary>
        public void 符号要素仮判定()
        {

            for (LinkedListNode<SpChunk> nodeChunk = チャンク.First; nodeChunk != null; nodeChunk = nodeChunk.Next)
            {
                if (nodeChunk.Value.品詞Lint判定(""))
                {
                    continue;
                }

                if (nodeChunk.Value.要素判定() || nodeChunk.Value.isPartOfSpeech("名詞", "接尾", "特殊") || nodeChunk.Value.isPartOfSpeech("名詞", "接尾", "副詞可能") || nodeChunk.Value.isPartOfSpeech("名詞", "接続詞的")
                    || (nodeChunk.Value.isPartOfSpeech("動詞", "自立") && (nodeChunk.Value.活用型 == "連用形" || nodeChunk.Value.活用型 == "体言接続特殊２") && (nodeChunk.Value.全角表層形.Length >= 2)))
                {
                    LinkedListNode<SpChunk> nodeWork = nodeChunk.Next;
                    if (nodeWork == null)
                    {
                        break;
                    }

                    if (nodeWork.Value.padding.Length > 0)
                    {
                        continue;
                    }

                    if (nodeWork.Value.score数式 >= 10000 || nodeWork.Value.score化学式 >= 10000)
                    {
                        continue;
                    }

                    // A （ right after the component is first tried as a bracketed numeral such as
                    // 装置（１０）; the opener is passed along so 英数仮判定 insists on a closing ）.
                    if (nodeWork.Value.isPartOfSpeech("記号", "括弧開", null, null,"（"))
                    {
                        LinkedListNode<SpChunk> node括弧開 = nodeWork;

                        nodeWork = 英数仮判定(nodeWork.Next, nodeChunk, node括弧開);
                        if (nodeWork != null)
                        {
                            // The returned chunk is where scanning stopped; stepping back one lets
                            // the for-step land on it next.
                            nodeChunk = nodeWork.Previous;
                            continue;
                        }
                        else
                        {
                            // When the bracket held no numeral, scanning resumes after the whole
                            // bracket, at the first chunk back on the component's nesting level.
                            nodeWork = SkipBracket(nodeChunk); // ネストしている括弧を過ぎる
                            if (nodeWork == null)
                            {
                                break;
                            }
                        }
                    }

                    // Numerals written straight after the component, or after the skipped bracket,
                    // are tried here; null means nothing was registered and the loop just moves
                    // on.
                    nodeWork = 英数仮判定(nodeWork, nodeChunk);

                    if (nodeWork != null)
                    {
                        nodeChunk = nodeWork.Previous;  // nodeWorkは英数の終端を示す。ループを進ませるためにnodeWork.Previousを入れる
                    }

                }
            }
        }
        #endregion

        #region 保護要素仮判定  「符号の説明」用

        /// <summary>
        /// Provisional numeral pass for 【符号の説明】 lines, where numerals stand without a following
        /// component. Each numeral is registered with no component, giving score符号 10000 and
        /// score非符号 0. A run joined by chunks passing 接続判定 is registered numeral by numeral until a
        /// chunk fails that test or 終端判定 ends it.
        /// </summary>
        public void 符号の説明の符号仮判定()
        {

            // Kept across outer iterations: 英数ノード仮判定 accepts a new numeral only if its 符号パターン
            // equals this previous one, and a null result resets it.
            LinkedListNode<SpChunk> nodePrev英数 = null;
            for (LinkedListNode<SpChunk> nodeChunk = チャンク.First; nodeChunk != null && nodeChunk.Next != null; nodeChunk = nodeChunk.Next)
            {
                while (nodeChunk != null)
                {
                    // nodeChunk is passed by reference and left on the first chunk after the
                    // accepted numeral.
                    nodePrev英数 = 英数ノード仮判定(ref nodeChunk, nodePrev英数);
                    if (nodePrev英数 == null)
                    {
                        break;
                    }
                    if (nodeChunk == null || nodeChunk.Value.終端判定())   // 任意のものを加える
                    {
                        英数ノードadd2(nodePrev英数, nodeChunk);
                        break;
                    }
                    if (nodeChunk.Value.接続判定())       // OKならば任意のものを加える
                    {
                        英数ノードadd2(nodePrev英数, nodeChunk);
                        nodeChunk = nodeChunk.Next;
                        continue;
                    }
                    nodeChunk = nodeChunk.Next;      // 接続判定OKでないチャンクが来たら、次のチャンクに進む
                    break;
                }
                if (nodeChunk == null)
                {
                    break;
                }
            }
        }
        #endregion

        #region 英数仮判定

        /// <summary>
        /// Scans from node符号 for the numerals belonging to node要素, collecting them in list英数 and
        /// registering them with 英数ノードadd2 only when the scan ends in an accepted way; paths that
        /// clear the list or return null register nothing. With node括弧開 set the run must close with
        /// ）. Returns the chunk where scanning stopped, or null when it ran off the end or stopped
        /// early.
        /// </summary>
        private LinkedListNode<SpChunk> 英数仮判定(LinkedListNode<SpChunk> node符号, LinkedListNode<SpChunk> node要素, LinkedListNode<SpChunk> node括弧開 = null)
        {
            LinkedListNode<SpChunk> node英数 = null;
            List<LinkedListNode<SpChunk>> list英数 = new List<LinkedListNode<SpChunk>>();
            list英数.Clear();


            while (node符号 != null)
            {
                // A formula or chemistry chunk stops the scan; numerals already collected are
                // still registered and null is returned.
                if (node符号.Value.score数式 >= 10000 || node符号.Value.score化学式 >= 10000)              // (符号)数式は通過しない
                {
                    node符号 = null;
                    break;
                }

                // A chunk tagged by unit detection (score非符号 15000 or more) marks the component
                // 非要素 in 品詞細分類3 and through 品詞Lint設定; scanning goes on.
                if (node符号.Value.score非符号 >= 15000)                    // (符号)前後がマークなし　
                {
                    node要素.Value.品詞細分類3 = "非要素";
                    node要素.Value.品詞Lint設定("非要素");
                }

                // 英数ノード仮判定 advances node符号 past the numeral it accepts. If nothing is accepted,
                // numerals collected outside a bracket are kept, while inside a bracket the
                // collection is dropped.
                node英数 = 英数ノード仮判定(ref node符号, node英数);
                if (node英数 == null)                                        // 符号として登録できないので要素として扱う
                {
                    node符号 = null;
                    if (node括弧開 == null)
                    {
                        break;                                          // [a+b Kd]のデータ  b*Kd 符合は登録できる
                    }
                    else
                    {
                        list英数.Clear();
                        break;                                          // [a+（　にえらせ]->[a+] nが特殊品詞ではない場合
                    }
                }
                // The numeral ran to the end of the paragraph.
                if (node符号 == null)                                        // 符号は配置済み
                {
                    list英数.Add(node英数);
                    break;
                }
                // After a connecting chunk the numeral is kept and scanning moves past the
                // connector; two connectors in a row are first merged into one so both are stepped
                // over together.
                if (node符号.Value.接続判定())                             // ノードチャンクを進められるかどうか判断する。
                {
                    list英数.Add(node英数);
                    if ((node符号.Next != null) && (node符号.Next.Value.接続判定()))
                    {
                        次ノード追加(node符号);
                    }
                    node符号 = node符号.Next;
                    continue;
                }

                // Inside a bracket only an immediate ） is accepted, as in （１０）; anything else
                // rejects the bracketed text and registers nothing.
                if (node括弧開 != null)     // (/40)と（　にえらせ　(/40)にえらせ　なら (/40) nが ) だったら符号
                {
                    if (node符号.Value.isPartOfSpeech("記号", "括弧閉", null, null, "）"))             // これくらいであれば物にするがそれ以上はNG)
                    {
                        list英数.Add(node英数);  //54){（にえら　< (/54)> n が）
                        break;
                    }
                    list英数.Clear();              // >45).
                    return null;
                }

                // Outside a bracket the run ends successfully at a terminator, or when the numeral
                // is not a noun and the next chunk is itself a component.
                if (node符号.Value.終端判定() || (!node英数.Value.isPartOfSpeech("名詞") && node符号.Value.要素判定()))     // 終端ならあとは任せた a+b/20　もってことは　要素側は符号な必要あり(2)
                {
                    list英数.Add(node英数);
                    break;
                }

                // A single 内, 等, 間 or 中 after the numeral is retagged as a 接尾辞 suffix and closes
                // the run with the numeral accepted.
                if (node符号.Value.isPartOfSpeech("名詞", null, null, null, "^[内等間中]$"))
                {
                    node符号.Value.品詞設定("名詞", "接尾", "一般", "接尾辞");          // 泡等(名詞 [等]) 口間(名詞 [間]) 繊維中(名詞　[中])

                    list英数.Add(node英数);
                    break;
                }

                // ノードを登録する必要なない
                list英数.Clear();
                return null;
            }

            // Registration happens only here, after the whole run was judged, so a late rejection
            // leaves every collected numeral unregistered.
            foreach (LinkedListNode<SpChunk> node in list英数)
            {
                英数ノードadd2(node, node要素);
            }
            return node符号;
        }
        #endregion

        #region 参照符号仮判定
        /// <summary>
        /// Tests whether a reference numeral starts at node, letting SpReferenceNumber grow it over
        /// following chunks one at a time, or two when only the pair is accepted. Except when the
        /// start scores 0, node ends on the first chunk not taken, even if null is returned.
        /// Returns the numeral's first chunk, or null when it looks like an ordinary word or its
        /// pattern differs from node前英数.
        /// </summary>
        private LinkedListNode<SpChunk> 英数ノード仮判定(ref LinkedListNode<SpChunk> node, LinkedListNode<SpChunk> node前英数 = null)
        {
            LinkedListNode<SpChunk> node先頭 = null;

            if (node == null)
            {
                return null;
            }

            using (SpReferenceNumber sp符号 = new SpReferenceNumber(node.Value))
            {
                if (sp符号.判定スコア() == 0)           // 先頭に来る文字が正しいかどうか判定
                {
                    return null;
                }
                node先頭 = node;        // （ｃと言うの場合は「とｃ」と「及びｃ」の間にあり。）
                node = node.Next;
                while (node != null)
                {
                    if (sp符号.addEval(node.Value))
                    {
                        sp符号.add(node.Value);             // 次の形態素は、前提になるような文字は含まないので、次のwhile文を実行させてもかまわない。
                    }
                    else
                    {
                        if (node.Next != null)
                        {
                            if (sp符号.addEval(node.Value, node.Next.Value))
                            {
                                sp符号.add(node.Value, node.Next.Value);             // 次の形態素は、前提になるような文字は含まないので、次のwhile文を実行させてもかまわない。
                                node = node.Next;
                            }
                            else
                            {
                                break;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                    node = node.Next;
                }

                if (sp符号.判定スコア() > 0)            // 符号は要素より先にあり。
                {
                    // A single-piece numeral that is a normal dictionary node in Latin letters and
                    // is a noun of three or more characters, or an ordinary noun of two or more,
                    // is taken as a word, not a numeral.
                    if (sp符号.Count == 1)              // 符号（記号）と符号（数）が分離していない
                    {
                        if (node先頭.Value.typeOfStr == SpChunk.tosAlphabet && node先頭.Value.stat == MeCabNodeStat.Nor)
                        {
                            if ((node先頭.Value.isPartOfSpeech("名詞", null, null, null, null) && node先頭.Value.全角表層形.Length >= 3) ||
                                (node先頭.Value.isPartOfSpeech("名詞", "一般") && node先頭.Value.全角表層形.Length >= 2))
                            {
                                return null;
                            }

                        }
                    }

                    // With a previous numeral given, the new one must share its 符号パターン, so a list
                    // such as １０、１２ keeps to one notation and a leftover of another form is
                    // rejected.
                    if (node前英数 != null)              // 符号と要素の中間に、残骸符号が存在するならば排除
                    {

                        using (SpReferenceNumber sp残り = new SpReferenceNumber(node前英数.Value))
                        {
                            if (sp符号.符号パターン() == sp残り.符号パターン())
                            {
                                return node先頭;
                            }
                            else
                            {
                                return null;
                            }
                        }

                    }
                    else
                    {
                        return node先頭;
                    }
                }
            }

            return null;
        }
        #endregion

        #region 英数(符号・要素)ノードのaddと項目の紐付け
        /// <summary>
        /// Finalises a numeral chunk: merges the following chunks that SpReferenceNumber accepts
        /// into node英数, sets scores from the component and fixes the part of speech; … and ～ are
        /// left unmerged. No component gives score符号 10000 and score非符号 0, a 非要素 component 0 and
        /// 15000, any other 10000 for both. node英数 survives because merging only removes chunks
        /// after it.
        /// </summary>
        private LinkedListNode<SpChunk> 英数ノードadd2(LinkedListNode<SpChunk> node英数, LinkedListNode<SpChunk> node要素)
        {
            if (!node英数.Value.isPartOfSpeech("記号", null, null, null, @"^[…～]$"))             // データから中間ポインタ（…～）は残しておく
            {
                using (SpReferenceNumber sp符号 = new SpReferenceNumber(node英数.Value))
                {
                    // Each accepted chunk or pair is folded in with 次ノード追加, so node英数.Next moves
                    // forward each turn; the loop stops when neither a single chunk nor a pair is
                    // accepted or the list ends.
                    while (sp符号.判定スコア() > 0)
                    {
                        if (node英数.Next == null)                     
                        {
                            break;
                        }

                        if (sp符号.addEval(node英数.Next.Value))
                        {
                            sp符号.add(node英数.Next.Value);             // 次の形態素は、前提になるような文字は含まないので、次のwhile文を実行させてもかまわない。
                            次ノード追加(node英数);
                        }
                        else
                        {
                            if (node英数.Next.Next == null)
                            {
                                break;
                            }

                            if (sp符号.addEval(node英数.Next.Value, node英数.Next.Next.Value))
                            {
                                sp符号.add(node英数.Next.Value, node英数.Next.Next.Value);   // 次の形態素は、前提になるような文字は含まないので、次のwhile文を実行させてもかまわない。
                                次ノード追加(node英数);
                                次ノード追加(node英数);
                            }
                            else
                            {
                                break;
                            }

                        }
                    }
                }
            }

            if (node要素 == null)
            {
                node英数.Value.score非符号 = 0;
                node英数.Value.score符号 = 10000;
            }
            else
            {
                if (node要素.Value.非要素判定())
                {
                    node英数.Value.score非符号 = 15000;
                    node英数.Value.score符号 = 0;
                }
                else
                {
                    node英数.Value.score非符号 = 10000;
                    node英数.Value.score符号 = 10000;
                }
            }
            英数ノード品詞修正(node英数);
            return node英数;
        }


        /// <summary>
        /// For a chunk whose 品詞Lint is 符号 or 非符号: a leading full-width digit makes it an Arabic
        /// numeral noun, anything else an alphabet symbol unless already tagged Arabic. Example:
        /// １２ａ becomes a number, ａ１２ an alphabet symbol. The first character is read, so the
        /// surface must not be empty.
        /// </summary>
        private void 英数ノード品詞修正(LinkedListNode<SpChunk> node)
        {
            if (node.Value.品詞Lint == "符号" || node.Value.品詞Lint == "非符号")
            {
                if ("０１２３４５６７８９".Contains(node.Value.全角表層形.Substring(0, 1)))
                {
                    if (!node.Value.isPartOfSpeech("名詞", "数", "アラビア"))
                    {
                        node.Value.品詞設定("名詞", "数", "アラビア");
                    }

                }
                else        // 数字以外は、アルファベット系の記号と判断して良い。「２」は含まない。
                {
                    if (!node.Value.isPartOfSpeech("名詞", "数", "アラビア"))        // フランス->フランﾋﾞスといった修正を止める
                    {
                        node.Value.品詞設定("記号", "アルファベット", "ラテン");
                    }
                }
            }
        }
        #endregion

        #region ネストしている、の）を飛ばす
        /// <summary>
        /// Returns the chunk after a bracketed part starting right after node. If node and its next
        /// chunk carry different bracket stacks, the first later chunk with node's stack is
        /// returned; if none exists, or the stacks are equal, node.Next is. Example: from Ａ in
        /// Ａ（Ｂ）Ｃ, （, Ｂ and ） carry （ and Ｃ carries Ａ's empty stack, so Ｃ is returned. Null when
        /// node has no next chunk.
        /// </summary>
        private LinkedListNode<SpChunk> SkipBracket(LinkedListNode<SpChunk> node)
        {
            LinkedListNode<SpChunk> node比較 = null;
            if (node == null)
            {
                return node;
            }

            if (node.Next == null)
            {
                return null;
            }

            // ネストしている括弧を解析（括弧によるネストがある場合の次候補を返す。）
            if (node.Value.brackets != node.Next.Value.brackets)
            {
                for (node比較 = node.Next; node比較 != null; node比較 = node比較.Next)
                {
                    if (node比較.Value.brackets == node.Value.brackets)
                    {
                        return node比較;
                    }
                }
            }

            // ネストしてない(node).Value.brackets == (node.Next).Value.brackets
            // ネストしている → [e=（式a）（式b）]   <<node：[e=(式a） ---node.Value.brackets = [，node.NextValue.bracket = 式a],node.Next.Next = （式b）>> 
            // ネストしない　→ [e＝(（式aofwow）＋（式bofwow))]　<<node：[e=(式aofwow） ---node.Value.brackets = (，node.NextValue.bracket = (>> 
            return node.Next;
        }
        #endregion
        #region 接頭句最初のJoin
        /// <summary>
        /// Joins a 接頭句 chunk, a following の and a following 要素 chunk into the 要素 chunk, so the
        /// component absorbs the phrase in front of it; the scan resumes after the merged chunk.
        /// </summary>
        public void 接頭句Join()
        {
            for (LinkedListNode<SpChunk> node = チャンク.First; node != null; node = node.Next)
            {
                if(node.Value.品詞Lint判定("") == true)
                {
                    continue;
                }

                if(node.Value.品詞Lint == "接頭句" &&
                   node.Next != null && node.Next.Value.isPartOfSpeech("助詞", null, null, null, "の") && 
                   node.Next.Next != null && node.Next.Next.Value.品詞Lint == "要素")
                {
                    node = node.Next.Next;

                    前ノード追加(node);
                    前ノード追加(node);

                }
            }
        }
        #endregion

        #region 発明の名称Join
        /// <summary>
        /// Finds the invention title among the chunks and tags it 要素/発明の名称. A trailing 。 or closing
        /// phrase such as において、 is first matched backwards; with an empty title the search proceeds
        /// even when none matched. The last noun or alphabet chunk then grows backwards over verbs,
        /// particle-linked nouns and prefixes. Returns that chunk's surface, or an empty string
        /// when nothing qualifies.
        /// </summary>
        public String 発明の名称Join(String title)
        {
            LinkedListNode<SpChunk> node要素 = null;
            LinkedListNode<SpChunk> node = null;
            LinkedListNode<SpChunk> node_w = null;

            node = チャンク.Last;
            
            // The || chain stops at the first suffix that matches, and only that call moves node
            // to the chunk before it; calls that do not match leave node where it was.
            if (文字列逆順判定(ref node, "。") ||
                文字列逆順判定(ref node, "において、") ||
                文字列逆順判定(ref node, "に於いて、") ||
                文字列逆順判定(ref node, "で有って、") ||
                文字列逆順判定(ref node, "であって、") ||
                title.Length == 0)
            {
                if (node == null)
                {
                    return "";
                }
                // One trailing symbol, such as a comma left before the matched phrase, is skipped.
                if (node.Value.isPartOfSpeech("記号"))
                {
                    node = node.Previous;
                    if (node == null)
                    {
                        return "";
                    }
                }

                // An already tagged title chunk is returned as it is, so repeated calls do not
                // grow it again.
                if (node != null && node.Value.品詞Lint判定("要素","発明の名称"))
                {
                    return node.Value.全角表層形;
                }

                if (node != null && (node.Value.isPartOfSpeech("名詞")||
                                     node.Value.isPartOfSpeech("記号", "アルファベット")))
                {
                    node.Value.品詞Lint設定("要素", "発明の名称", null);
                    node要素 = node;


                    while (node.Previous != null)
                    {
                        // With a title given, growth stops once the chunk is at least as long as
                        // title; title is otherwise used only for the empty test above.
                        if (title.Length > 0 && node要素.Value.全角表層形.Length >= title.Length)
                        {
                            break;
                        }

                        // A compound case particle ends the title.
                        if ((node.Previous.Value.isPartOfSpeech("助詞", "格助詞", "連語")))
                        {
                            break;
                        }

                        if (node.Previous.Value.isPartOfSpeech("動詞", "自立"))
                        {
                            if (node.Previous.Value.活用型 == "連用形" || node.Previous.Value.活用型 == "体言接続特殊２")
                            {
                                if (node.Previous.Value.全角表層形.Length >= 2)
                                {
                                    前ノード追加(node);
                                    continue;
                                }
                            }
                        }

                        // Across one particle, the word before it joins only if it is a noun,
                        // alphabet symbol or continuative verb and is neither 記載 nor ため; with two
                        // particles in a row the word before both is tested the same way. Example:
                        // 画像, の, 処理装置 is joined when 画像 is a noun.
                        if (node.Previous.Value.isPartOfSpeech("助詞") && !node.Previous.Value.品詞Lint判定(""))
                        {
                            node_w = node.Previous.Previous;
                            if (node_w != null)
                            {
                                if ((node_w.Value.isPartOfSpeech("名詞") || node_w.Value.isPartOfSpeech("記号", "アルファベット")
                                    || (node_w.Value.isPartOfSpeech("動詞", "自立") && (node_w.Value.活用型 == "連用形" || node_w.Value.活用型 == "体言接続特殊２"))
                                    ) && (!node_w.Value.品詞Lint判定("") && node_w.Value.全角表層形 != "記載" && node_w.Value.全角表層形 != "ため"))
                                {
                                    前ノード追加(node);
                                    前ノード追加(node);
                                    continue;
                                }
                            }

                            if (node_w != null && node_w.Value.isPartOfSpeech("助詞") && !node.Previous.Value.品詞Lint判定(""))
                            {
                                node_w = node_w.Previous;
                                if (node_w != null && (node_w.Value.isPartOfSpeech("名詞") || node_w.Value.isPartOfSpeech("記号", "アルファベット")
                                    || (node_w.Value.isPartOfSpeech("動詞", "自立") && (node_w.Value.活用型 == "連用形" || node_w.Value.活用型 == "体言接続特殊２")))
                                    && (!node_w.Value.品詞Lint判定("") && node_w.Value.全角表層形 != "記載" && node_w.Value.全角表層形 != "ため")
                                   )
                                {
                                    前ノード追加(node);
                                    前ノード追加(node);
                                    前ノード追加(node);
                                    continue;
                                }
                            }


                            break;
                        }

                        // A prefix is always absorbed; anything else ends the growth.
                        if (node.Previous.Value.isPartOfSpeech("接頭詞"))
                        {
                            前ノード追加(node);
                            continue;
                        }

                        break;
                    }
                }

            }

            if (node要素 == null)
            {
                return "";
            }
            else
            {
                return node要素.Value.全角表層形;
            }
            

        }
        #endregion

        #region 句点後の記載
        /// <summary>
        /// Trims chunks after the first sentence end across a run of paragraphs, with fRet as the
        /// shared flag. Once fRet is true every later paragraph loses all its chunks. Otherwise the
        /// first 。 sets fRet and every chunk after it is disposed and removed, keeping the 。
        /// itself; a paragraph without 。 is left whole.
        /// </summary>
        public void 句点後の記載(ref Boolean fRet)
        {
            if (fRet)                       // 読み取り中のチャンクがすでに読み込まれている時
            {
                while (チャンク.Count > 0)
                {
                    チャンク.Last.Value.Dispose();
                    チャンク.RemoveLast();
                }
                return;
            }
            for(LinkedListNode<SpChunk> node = チャンク.First;node != null;node = node.Next)
            {
                if(node.Value.全角表層形 == "。")
                {
                    fRet = true;

                    while (チャンク.Count > 0 && node != チャンク.Last)
                    {
                        チャンク.Last.Value.Dispose();
                        チャンク.RemoveLast();
                    }
                    return;
                }
            }
        }
        #endregion

        #region 文字列逆順判定  
        /// <summary>
        /// Backward twin of 文字列判定: surfaces are prepended from a_node towards the start and must
        /// stay a suffix of str0 until equal to it. On a match a_node moves to the chunk just
        /// before the match, possibly null, and true is returned; no tags are set. Example: ある, 。
        /// against 。 matches at once and leaves a_node on ある.
        /// </summary>
        private Boolean 文字列逆順判定(ref LinkedListNode<SpChunk> a_node, String str0)
        {
            String strWk = "";
            LinkedListNode<SpChunk> nodeWk = a_node;

            for (; nodeWk != null; nodeWk = nodeWk.Previous)
            {
                strWk = nodeWk.Value.全角表層形 + strWk;
                if (strWk.Length > str0.Length)
                {
                    break;
                }
                if (strWk.Length < str0.Length)
                {
                    if (str0.Substring(str0.Length - strWk.Length) != strWk)
                    {
                        break;
                    }
                }
                else
                {
                    if (strWk == str0)
                    {
                        a_node = nodeWk.Previous;
                        return true;
                    }
                }

            }
            return false;
        }
        #endregion

        #region 括弧接続（符号として認識した最初の括弧書き）

        /// <summary>
        /// Folds a parenthetical note directly after a component into it, so 装置（ＡＢ） becomes one
        /// chunk. Its deep forms are replaced by one new chunk built from the surface before the
        /// note. When a component-like chunk follows the closer, that chunk absorbs the joined one
        /// too. Returns the number of notes folded.
        /// </summary>
        public int 括弧接続()
        {
            int ret = 0;
            for (LinkedListNode<SpChunk> node = チャンク.First; node != null && node.Next != null; node = node.Next)
            {
                if(node.Value.品詞Lint判定(""))
                {
                    continue;
                }

                if (node.Value.要素判定() || node.Value.isPartOfSpeech("名詞", "接尾", "一般") ||
                    node.Value.isPartOfSpeech("名詞", "接尾", "特殊") || node.Value.isPartOfSpeech("名詞", "接尾", "副詞可能")||
                    (node.Value.isPartOfSpeech("記号", "アルファベット") && node.Value.品詞Lint == ""))
                {

                    // Only a （ below 5000 as formula and not scored as chemistry or numeral starts
                    // a fold.
                    if (node.Next != null && node.Next.Value.isPartOfSpeech("記号", "括弧開", null, null, "（") &&
                        node.Next.Value.score数式 < 5000  && node.Next.Value.score化学式 == 0 && node.Next.Value.score符号 == 0)
                    {
                        String strOrig = node.Value.全角表層形;
                        LinkedListNode<SpChunk> node2 = node.Next;

                        // Searches for the ） whose bracket stack equals the opener's, which is its
                        // own closer; closers of nested pairs carry a longer stack and are passed
                        // over.
                        while (node2 != null)
                        {
                            if (node2.Value.isPartOfSpeech("記号", "括弧閉", null, null, "）"))  // (先端漁法)　必要な括弧が来るまで進める。
                            {
                                if (node.Next != null && node.Next.Value.brackets == node2.Value.brackets)
                                {
                                    break;
                                }
                            }

                            // A numeral scored 10000 or more inside cancels the fold, so 装置（１０） is
                            // left for the numeral passes.
                            if (node2.Value.score符号 >= 10000)
                            {
                                node2 = null;
                                break;
                            }
                            node2 = node2.Next;
                        }


                        if (node2 != null)
                        {
                            while (node.Next != null && node.Next != node2)
                            {
                                次ノード追加(node);
                            }
                            次ノード追加(node);       // 括弧閉まで統合　  源(（）化学
                            // The single deep form is built from strOrig, the component's surface
                            // before the note was added.
                            node.Value.chunk深層形リスト.Clear();

                            SpChunk c = new SpChunk(strOrig, node.Value);
                            node.Value.chunk深層形リスト.Add(c);

                            ret++;

                            // Joining on the right keeps text like 源（…）化学 together as one chunk.
                            if (node.Next != null)
                            {
                                if (node.Next.Value.要素判定() || node.Next.Value.isPartOfSpeech("名詞", "接尾", "一般", "^接尾辞") ||
                                    node.Next.Value.isPartOfSpeech("名詞", "接尾", "特殊", "^接尾辞") || node.Next.Value.isPartOfSpeech("名詞", "接尾", "副詞可能", "^接尾辞") || 
                                    (node.Next.Value.isPartOfSpeech("記号", "アルファベット") && node.Next.Value.品詞Lint == ""))
                                {
                                    node = node.Next;
                                    前ノード追加(node);      // 括弧閉まで統合　  源（）化学
                                }
                            }
                        }
                    }
                }
            }
            return ret;
        }



        #endregion

        #region 番号句をくっ付ける
        /// <summary>
        /// Builds numbered phrases led by the prefix 第. With a numeral after it, 第 absorbs the
        /// numeral, stores its text in 番号句リスト and is tagged 番号句; it then takes in adjacent nouns in
        /// front as 前番号句 and a directly following の as its particle. When a noun such as 三者 follows
        /// instead, its first character moves into 第 if Kansuji accepts it as a kanji numeral.
        /// </summary>
        public void 番号句判定()              // 「第」の検出
        {
            if (チャンク.Count == 0)
            {
                return;
            }
            LinkedListNode<SpChunk> node = チャンク.First;
            while (node != null)
            {
                if (node.Value.品詞Lint判定(""))
                {
                    node = node.Next;
                    continue;
                }

                if (node.Value.isPartOfSpeech("接頭詞", "数接続", null, null, "第"))
                {
                    if (node.Next != null && node.Next.Value.isPartOfSpeech("名詞", "数", null, null, null))
                    {
                        // The number text is stored before the merge, because 次ノード追加 disposes the
                        // numeral chunk.
                        node.Value.番号句リスト.Add(node.Next.Value.全角表層形);          // 実際の値を保持する
                        次ノード追加(node);
                        node.Value.品詞Lint設定("番号句");

                        // 番号句の直前の名詞を前番号句として取り込む
                        while (node.Value.padding.Length == 0 && node.Previous != null &&
                               (node.Previous.Value.isPartOfSpeech("名詞", "一般") || node.Previous.Value.isPartOfSpeech("名詞", "固有名詞") ||
                                node.Previous.Value.isPartOfSpeech("名詞", "サ変接続") || node.Previous.Value.isPartOfSpeech("名詞", "形容動詞語幹")))
                        {
                            // Nouns are prepended as they are absorbed, so 実施, 例, 第１ leaves 前番号句
                            // as 実施例.
                            node.Value.前番号句 = node.Previous.Value.全角表層形 + node.Value.前番号句;
                            前ノード追加(node);
                        }

                        if (node.Next != null)
                        {
                            // The の becomes 助詞 on this chunk and on every chunk reachable through
                            // CPrevious; 番号句処理 later places it between number and component.
                            if (node.Next.Value.isPartOfSpeech("助詞", null, null, null, "の") && node.Next.Value.padding.Length == 0) // 第1aの
                            {
                                次ノード追加(node);
                                node.Value.助詞 = "の";

                                for (SpChunk chunk = node.Value.CPrevious; chunk != null; chunk = chunk.CPrevious)
                                {
                                    chunk.助詞 = "の";
                                }
                            }
                            else
                            {
                                // Without の the loop steps past the next chunk as well, because
                                // the bottom of the loop advances once more.
                                node = node.Next;
                            }
                        }
                    }
                    else        // 「第３の実施」の形態など。最初のケースと挙動がことなる点に注意
                    {
                        // Here the chunk after 第 is not a numeral noun; only its first character
                        // moves, changing both surface forms of both chunks, as in 第, 三者 becoming
                        // 第三, 者.
                        var kansuji = new Kansuji(node.Next.Value.全角表層形.Substring(0, 1));
                        if (kansuji.漢数字判定())
                        {
                            string str漢数字 = node.Next.Value.全角表層形.Substring(0, 1);
                            node.Value.表層形 += node.Next.Value.表層形.Substring(0, 1);
                            node.Value.全角表層形 += node.Next.Value.全角表層形.Substring(0, 1);
                            node.Value.番号句リスト.Add(str漢数字);          // 実際の値を保持する
                            node.Value.品詞Lint設定("番号句");

                            node.Next.Value.表層形 = node.Next.Value.表層形.Substring(1);
                            node.Next.Value.全角表層形 = node.Next.Value.全角表層形.Substring(1);
                        }
                    }
                }
                if (node == null)
                {
                    break;
                }
                node = node.Next;
            }
        }
        #region 番号句前チェック

        /// <summary>
        /// Returns the number text that would follow 第 at node without changing any chunk: the
        /// whole following numeral, or the first character of a following noun when Kansuji accepts
        /// it. Padding after 第, a missing next chunk or any other case gives an empty string.
        /// </summary>
        private String 番号句仮判定(LinkedListNode<SpChunk> node)
        {
            if (node != null && node.Value.isPartOfSpeech("接頭詞", "数接続", null, null, "第"))
            {
                if (node.Next == null)
                {
                    return "";
                }
                if (node.Next.Value.padding.Length > 0)
                {
                    return "";
                }
                if (node.Next.Value.isPartOfSpeech("名詞", "数"))
                {
                    return node.Next.Value.全角表層形;
                }
                if (node.Next.Value.isPartOfSpeech("名詞"))
                {
                    Kansuji kansuji = new Kansuji(node.Next.Value.全角表層形.Substring(0,1));
                    if(kansuji.漢数字判定())
                    { 
                        return node.Next.Value.全角表層形.Substring(0, 1);
                    }
                }

            }
            return "";
        }
        #endregion

        #endregion

        #region 動詞に対する名詞連結（逆順）

        /// <summary>
        /// Merges verbs with the nouns and prefixes in front of them, walking backwards. Each pass
        /// either folds a chunk into the current one, shortening the list, or steps one chunk back,
        /// so the loop ends. Chunks with padding before them or passing the 品詞Lint判定 check are
        /// stepped over.
        /// </summary>
        public void JoinChunkVerb2()
        {
            if (チャンク.Count == 0)
            {
                return;
            }
            LinkedListNode<SpChunk> node = チャンク.Last;

            while (node != null && node.Previous != null)
            {
                if ((node.Value.padding.Length > 0) || node.Value.品詞Lint判定(""))
                {
                    node = node.Previous;
                    continue;
                }

                // An auxiliary after an adjectival-noun stem becomes an adjectival verb: the stem
                // is merged in, the chunk is retagged 形容動詞, and ordinary or サ変 nouns in front are
                // taken in as well.
                if (node.Value.isPartOfSpeech("助動詞") && node.Previous != null)
                {
                    if (node.Previous.Value.isPartOfSpeech("名詞", "形容動詞語幹") || node.Previous.Value.isPartOfSpeech("名詞", "接尾", "形容動詞語幹"))
                    {
                        前ノード追加(node);
                        node.Value.品詞設定("形容動詞");

                        while (node.Previous != null)
                        {
                            if (node.Previous.Value.isPartOfSpeech("名詞", "一般") || node.Previous.Value.isPartOfSpeech("名詞", "サ変接続"))
                            {
                                前ノード追加(node);
                                continue;
                            }
                            break;
                        }
                        continue;
                    }
                }

                // A verb whose 活用形 is サ変・スル absorbs the whole run of nouns in front of it.
                if (node.Value.isPartOfSpeech("動詞","自立") && node.Value.活用形 == "サ変・スル" )
                {
                    while (node.Previous != null && (node.Previous.Value.isPartOfSpeech("名詞", "一般") || node.Previous.Value.isPartOfSpeech("名詞", "サ変接続") ||
                                                     node.Previous.Value.isPartOfSpeech("名詞", "固有名詞") || node.Previous.Value.isPartOfSpeech("名詞", "形容動詞語幹")))
                    {
                        前ノード追加(node);
                    }
                }

                // A verb whose 活用型 is 連用形 or 体言接続特殊２ absorbs one preceding independent noun and is
                // examined again, so a chain of nouns joins piece by piece.
                if (node.Value.isPartOfSpeech("動詞", "自立"))
                {
                    if (node.Value.活用型 == "連用形" || node.Value.活用型 == "体言接続特殊２")
                    {
                        if (node.Previous != null &&
                           (node.Previous.Value.isPartOfSpeech("名詞", "一般", "^独立") || node.Previous.Value.isPartOfSpeech("名詞", "サ変接続", "^独立") ||
                             node.Previous.Value.isPartOfSpeech("名詞", "固有名詞") || node.Previous.Value.isPartOfSpeech("名詞", "形容動詞語幹")))
                        {
                            前ノード追加(node);
                            continue;
                        }
                    }
                }

                // A verb takes in a preceding verb-attaching prefix, or a preceding サ変 noun plus
                // one more noun before that.
                if (node.Value.isPartOfSpeech("動詞") && node.Previous != null && node.Previous.Value.isPartOfSpeech("接頭詞", "動詞接続"))
                {
                    前ノード追加(node);
                }
                else if (node.Value.isPartOfSpeech("動詞") && node.Previous != null && node.Previous.Value.isPartOfSpeech("名詞", "サ変接続"))
                {
                    前ノード追加(node);
                    if (node.Previous != null && (node.Previous.Value.isPartOfSpeech("名詞", "一般") || node.Previous.Value.isPartOfSpeech("名詞", "固有名詞")
                        || node.Previous.Value.isPartOfSpeech("名詞", "サ変接続") || node.Previous.Value.isPartOfSpeech("名詞", "形容動詞語幹")))
                    {
                        前ノード追加(node);
                    }
                }
                else
                {
                    if (node.Value.isPartOfSpeech("助動詞") && node.Previous != null)
                    {
                        if (node.Previous.Value.isPartOfSpeech("名詞", "形容動詞語幹") || node.Previous.Value.isPartOfSpeech("名詞", "接尾", "形容動詞語幹"))
                        {
                            前ノード追加(node);
                            node.Value.品詞設定("形容動詞");

                            while (node.Previous != null)
                            {
                                if (node.Previous.Value.isPartOfSpeech("名詞", "一般") || node.Previous.Value.isPartOfSpeech("名詞", "サ変接続"))
                                {
                                    前ノード追加(node);
                                    continue;
                                }
                                break;
                            }
                            continue;
                        }
                    }

                    // A 特殊 suffix after an adjective written in kanji is merged and the chunk
                    // becomes an ordinary noun; only when nothing merges does the loop step back.
                    if (node.Value.isPartOfSpeech("名詞", "接尾", "特殊") && node.Previous != null && node.Previous.Value.isPartOfSpeech("形容詞", "自立") && node.Previous.Value.typeOfStr == SpChunk.tosKanji)
                    {
                        前ノード追加(node);
                        node.Value.品詞設定("名詞", "一般");
                    }
                    else
                    {
                        node = node.Previous;
                    }
                }
            }
        }
        #endregion

        #region 名詞に対する名詞連結（逆順）

        /// <summary>
        /// Walks backwards joining a noun with what directly precedes it: an alphabet symbol, or an
        /// unpadded ・／－ separator together with the noun or alphabet symbol before it. Example: 入力,
        /// ／, 出力 becomes 入力／出力 in one step. After a merge the same chunk is examined again, so
        /// several pieces can join.
        /// </summary>
        public void 名詞逆順接続()
        {
            if (チャンク.Count == 0)
            {
                return;
            }
            LinkedListNode<SpChunk> node = チャンク.Last;

            while (node != null && node.Previous != null)
            {
                if ((node.Value.padding.Length > 0) || node.Value.品詞Lint判定(""))
                {
                    node = node.Previous;
                    continue;
                }

                if ((node.Value.isPartOfSpeech("名詞", "一般")) || (node.Value.isPartOfSpeech("名詞", "固有名詞"))
                    || (node.Value.isPartOfSpeech("名詞", "サ変接続")) || node.Value.isPartOfSpeech("名詞", "形容動詞語幹"))
                {
                    if (node.Previous != null && node.Previous.Value.isPartOfSpeech("記号", "アルファベット"))
                    {
                        前ノード追加(node);
                        continue;
                    }
                    else if (node.Previous != null && node.Previous.Value.isPartOfSpeech("記号", null, null, null, @"^[・／－]$") && node.Previous.Previous != null &&
                        node.Previous.Value.padding.Length == 0 && (node.Previous.Previous.Value.isPartOfSpeech("名詞", "一般") ||
                         node.Previous.Previous.Value.isPartOfSpeech("名詞", "固有名詞") || node.Previous.Previous.Value.isPartOfSpeech("名詞", "サ変接続") ||
                         node.Previous.Previous.Value.isPartOfSpeech("名詞", "形容動詞語幹") || node.Previous.Previous.Value.isPartOfSpeech("記号", "アルファベット")))
                    {
                        前ノード追加(node);
                        前ノード追加(node);
                        continue;
                    }
                }
                node = node.Previous;
            }
        }
        #endregion

        #region 名詞に対する名詞連結 -- フィルタリング　（逆順）
        /// <summary>
        /// Second backward noun pass that also folds suffixes, prefixes, continuative verbs and
        /// separators into nouns. Chunks passing the 品詞Lint判定 check are stepped over, as are chunks
        /// whose predecessor has padding before it.
        /// </summary>
        public void 名詞逆順接続2()
        {
            if (チャンク.Count == 0)
            {
                return;
            }
            LinkedListNode<SpChunk> node = チャンク.Last;

            while (node != null && node.Previous != null)
            {
                if ((node.Previous != null && node.Previous.Value.padding.Length > 0) || node.Value.品詞Lint判定(""))
                {
                    node = node.Previous;
                    continue;
                }


                if (node != null)
                {
                    // A suffix-like chunk after an independent noun, a kanji numeral or an
                    // adjectival stem is joined with it. 品詞細分類3 decides the survivor: with * the
                    // suffix is folded into the preceding noun, otherwise the noun is folded into
                    // the suffix chunk.
                    if (node.Value.isPartOfSpeech("名詞", "接尾", "地域") ||
                        node.Value.isPartOfSpeech("名詞", "接尾", "形容動詞語幹") ||
                        node.Value.isPartOfSpeech("名詞", "接尾", "助数詞") && (node.Value.typeOfStr & SpChunk.tosKanji) != 0 ||
                        node.Value.isPartOfSpeech("名詞", "接続詞的") ||
                        node.Value.isPartOfSpeech("名詞", "接尾", "一般", "^接尾辞") ||
                        node.Value.isPartOfSpeech("名詞", "副詞可能", "*", "^接尾辞") ||   
                        node.Value.isPartOfSpeech("名詞", "特殊"))
                    {
                        if (node.Previous != null && (
                            node.Previous.Value.isPartOfSpeech("名詞", "一般", "^独立") || node.Previous.Value.isPartOfSpeech("名詞", "サ変接続", "^独立") ||
                            node.Previous.Value.isPartOfSpeech("名詞", "固有名詞") || node.Previous.Value.isPartOfSpeech("名詞", "数", "漢") ||
                            node.Previous.Value.isPartOfSpeech("名詞", "形容動詞語幹")))
                        {
                            if (node.Value.品詞細分類3 == "*")
                            {
                                node = node.Previous;
                                次ノード追加(node);

                            // The surviving noun loses a 接頭句 subclass, and a kanji numeral is
                            // retagged as an ordinary noun once a suffix is attached.
                            if (node.Value.品詞細分類3 == "接頭句")
                            {
                                node.Value.品詞細分類3 = "*";
                            }
                            if(node.Value.isPartOfSpeech("名詞", "数", "漢"))
                            {
                                node.Value.品詞設定("名詞", "一般", "*", "*");
                            }
                                continue;
                            }
                            else
                            {
                                前ノード追加(node);
                                continue;
                            }
                        }
                    }
                }

                if (node != null && (
                    node.Value.isPartOfSpeech("名詞", "一般") || node.Value.isPartOfSpeech("名詞", "固有名詞") ||
                    node.Value.isPartOfSpeech("名詞", "サ変接続") || node.Value.isPartOfSpeech("名詞", "形容動詞語幹") ||
                    node.Value.isPartOfSpeech("名詞", "接尾", "一般", "^接尾辞")))
                {
                    if (node.Previous != null)
                    {
                        if (node.Previous.Value.isPartOfSpeech("記号", null, null, null, @"^[・／－]$") ||
                            node.Previous.Value.isPartOfSpeech("記号", "アルファベット"))
                        {
                            // A separator or alphabet symbol at the very start ends the whole
                            // pass.
                            if (node.Previous.Previous == null)
                            {
                                break;
                            }

                            // Padding before the word in front of the separator blocks the join,
                            // and the scan steps back one chunk.
                            if (node.Previous.Previous.Value.padding.Length > 0)
                            {
                                node = node.Previous;
                                continue;
                            }

                            if (node.Previous.Previous != null)
                            {
                                if ((node.Previous.Previous.Value.isPartOfSpeech("名詞", "一般") ||
                                    node.Previous.Previous.Value.isPartOfSpeech("名詞", "サ変接続") ||
                                    node.Previous.Previous.Value.isPartOfSpeech("名詞", "固有名詞") ||
                                    node.Previous.Previous.Value.isPartOfSpeech("名詞", "形容動詞語幹")))
                                {
                                    前ノード追加(node);
                                    前ノード追加(node);
                                    continue;
                                }
                            }
                        }
                    }

                    // An alphabet symbol already tagged 化学式, 符号 or 非符号 is not swallowed into the
                    // noun.
                    if (node.Previous.Value.isPartOfSpeech("記号", "アルファベット")
                        && node.Previous.Value.品詞Lint != "化学式"
                        && node.Previous.Value.品詞Lint != "符号"
                        && node.Previous.Value.品詞Lint != "非符号")
                    {
                        前ノード追加(node);
                        continue;
                    }

                    if (node.Previous.Value.isPartOfSpeech("名詞", "接尾", "サ変接続") || node.Previous.Value.isPartOfSpeech("名詞", "接尾", "一般")
                        || node.Previous.Value.isPartOfSpeech("名詞", "接尾", "特殊") || node.Previous.Value.isPartOfSpeech("名詞", "接尾", "副詞可能"))
                    {
                        前ノード追加(node);
                        continue;
                    }

                    if (node.Previous.Value.isPartOfSpeech("接頭詞", "名詞接続", "*"))
                    {
                        前ノード追加(node);
                        continue;
                    }

                    if (node.Previous.Value.isPartOfSpeech("形容詞") && node.Previous.Value.活用型 == "ガル接続" && node.Previous.Value.typeOfStr == SpChunk.tosKanji)
                    {
                        前ノード追加(node);
                        continue;
                    }

                    // A continuative verb joins only when at least as long as the noun, for
                    // example a two-character verb before a two-character noun; a 体言接続特殊２ verb
                    // joins regardless of length in the next test.
                    if (node.Previous != null && node.Previous.Value.isPartOfSpeech("動詞", "自立"))
                    {
                        if (node.Previous.Value.活用型 == "連用形" || node.Previous.Value.活用型 == "体言接続特殊２")
                        {
                            if (node.Previous.Value.全角表層形.Length >= node.Value.全角表層形.Length)
                            {
                                前ノード追加(node);
                                continue;
                            }
                        }
                    }

                    if (node.Previous != null && node.Previous.Value.isPartOfSpeech("動詞", "自立") && node.Previous.Value.活用型 == "体言接続特殊２")
                    {
                        前ノード追加(node);
                        continue;
                    }

                    if (node.Previous != null && (node.Previous.Value.isPartOfSpeech("名詞", "一般") ||
                        node.Previous.Value.isPartOfSpeech("名詞", "固有名詞") ||
                        node.Previous.Value.isPartOfSpeech("名詞", "サ変接続") ||
                        node.Previous.Value.isPartOfSpeech("名詞", "形容動詞語幹")))
                    {
                        前ノード追加(node);
                        continue;
                    }
                }

                // A サ変 suffix is folded into the preceding noun, which is retagged サ変接続; the scan
                // resumes at the chunk that followed the suffix, so the merged noun is checked
                // again as that chunk's predecessor.
                if (node.Value.isPartOfSpeech("名詞", "接尾", "サ変接続"))
                {
                    if (node.Previous.Value.isPartOfSpeech("名詞", "一般", "^独立") || node.Previous.Value.isPartOfSpeech("名詞", "サ変接続", "^独立") ||
                        node.Previous.Value.isPartOfSpeech("名詞", "固有名詞") || node.Previous.Value.isPartOfSpeech("名詞", "形容動詞語幹"))
                    {
                        node = node.Previous;
                        次ノード追加(node);
                        node.Value.品詞設定("名詞", "サ変接続");

                        if (node.Next == null)
                        {
                            continue;
                        }
                        node = node.Next;
                        continue;
                    }
                }

                // Conjunctive, 特殊 and 接尾辞 chunks after another suffix are folded into that suffix,
                // resuming as above.
                if (node.Value.isPartOfSpeech("名詞", "接続詞的") ||
                    node.Value.isPartOfSpeech("名詞", "特殊")||
                    node.Value.isPartOfSpeech("名詞", "接尾", "一般", "^接尾辞"))
                {
                    if (node.Previous.Value.isPartOfSpeech("名詞", "接尾", "一般") || node.Previous.Value.isPartOfSpeech("名詞", "接尾", "特殊") ||
                        node.Previous.Value.isPartOfSpeech("名詞", "接尾", "副詞可能"))
                    {
                        node = node.Previous;
                        次ノード追加(node);

                        if (node.Next == null)
                        {
                            continue;
                        }
                        node = node.Next;
                        continue;
                    }
                }

                if (node.Value.isPartOfSpeech("名詞", "接尾", "一般", "^接尾辞") ||
                    node.Value.isPartOfSpeech("名詞", "接尾", "特殊", "^接尾辞"))
                {
                    if (node.Previous.Value.isPartOfSpeech("名詞", "接尾", "特殊"))
                    {
                        前ノード追加(node);
                        continue;
                    }
                }

                // A counter after a noun whose third subclass is 化学式 is folded into that noun.
                if (node.Value.isPartOfSpeech("名詞", "接尾", "助数詞") && node.Previous.Value.isPartOfSpeech("名詞","一般", "化学式"))
                {
                    node = node.Previous;
                    次ノード追加(node);
                    if (node.Next == null)
                    {
                        continue;
                    }
                    node = node.Next;
                    continue;
                }

                // A noun after a kanji 非自立 副詞可能 noun absorbs it.
                if((node.Value.isPartOfSpeech("名詞", "一般") || node.Value.isPartOfSpeech("名詞", "サ変接続") ||
                    node.Value.isPartOfSpeech("名詞", "固有名詞") || node.Value.isPartOfSpeech("名詞", "形容動詞語幹")))
                {
                    if (node.Previous != null && node.Previous.Value.isPartOfSpeech("名詞", "非自立", "副詞可能") && node.Previous.Value.typeOfStr == SpChunk.tosKanji)
                    {
                        前ノード追加(node);
                        continue;
                    }
                }
                node = node.Previous;
            }

        }
        #endregion

        #region 名詞に対するフィルタリング
        /// <summary>
        /// Forward noun pass joining noun, alphabet and number pieces that MeCab left apart. Merges
        /// fold a chunk into the one after it with 前ノード追加 and then step back one chunk, so the
        /// chunk before the merge point gets another look. Nothing merges across padding before the
        /// next chunk or from a chunk passing the 品詞Lint判定 check.
        /// </summary>
        public void JoinChunkNoun3()
        {
            if (チャンク.Count == 0)
            {
                return;
            }
            LinkedListNode<SpChunk> node = チャンク.First;

            while (node != null && node.Next != null)
            {
                if ((node.Next != null && node.Next.Value.padding.Length > 0) || node.Value.品詞Lint判定(""))
                {
                    node = node.Next;
                    continue;
                }


                if ((node.Value.isPartOfSpeech("名詞", "サ変接続")) ||
                    (node.Value.isPartOfSpeech("名詞", "一般")) || 
                    (node.Value.isPartOfSpeech("名詞", "固有名詞")) ||
                    node.Value.isPartOfSpeech("名詞","形容動詞語幹") || 
                    node.Value.isPartOfSpeech("名詞","接続詞的") || 
                    node.Value.isPartOfSpeech("名詞", "特殊") || 
                    node.Value.isPartOfSpeech("名詞", "接尾", "助数詞", "*", null))
                {
                    if (node.Next == null)
                    {
                        break;
                    }

                    // Noun, then an alphabet symbol or kanji numeral, then an adjacent noun become
                    // one chunk, as 装置, Ａ, 本体 gives 装置Ａ本体. If the third piece has padding or is
                    // missing, the scan moves on to the middle piece.
                    if (node.Next != null && (node.Next.Value.isPartOfSpeech("記号", "アルファベット") || node.Next.Value.isPartOfSpeech("名詞", "数", "漢")))
                    {
                        if (node.Next.Next != null && node.Next.Next.Value.padding.Length == 0)
                        {
                            if (node.Next.Next != null)
                            {
                                if (node.Next.Next.Value.isPartOfSpeech("名詞", "サ変接続") || 
                                    node.Next.Next.Value.isPartOfSpeech("名詞", "一般", "*", "*", null) || 
                                    node.Next.Next.Value.isPartOfSpeech("名詞", "固有名詞")||
                                    node.Next.Next.Value.isPartOfSpeech("名詞", "形容動詞語幹") ||
                                    node.Next.Next.Value.isPartOfSpeech("名詞", "接続詞的") ||
                                    node.Next.Next.Value.isPartOfSpeech("名詞", "特殊"))
                                {
                                    // The middle piece is folded into the noun, then the noun into
                                    // the following word, so the surviving chunk is the last;
                                    // stepping back lets the preceding chunk be rechecked against
                                    // it.
                                    次ノード追加(node);
                                    node = node.Next;
                                    前ノード追加(node);
                                    if (node.Previous == null)
                                    {
                                        continue;
                                    }
                                    node = node.Previous;
                                    continue;
                                }
                            }
                        }
                        else
                        {
                            node = node.Next;
                            continue;
                        }
                    }
                }

                // A counter followed by a noun or 接尾辞 suffix is folded into that following chunk.
                if (node.Value.isPartOfSpeech("名詞", "接尾", "助数詞", "*", null) && node.Next != null)
                {
                    if (node.Next.Value.isPartOfSpeech("名詞", "サ変接続") || 
                        node.Next.Value.isPartOfSpeech("名詞", "接尾", "一般", "^接尾辞") ||
                        node.Next.Value.isPartOfSpeech("名詞", "一般") || 
                        node.Next.Value.isPartOfSpeech("名詞", "固有名詞")||
                        node.Next.Value.isPartOfSpeech("名詞", "形容動詞語幹") ||
                        node.Next.Value.isPartOfSpeech("名詞", "接続詞的") ||
                        node.Next.Value.isPartOfSpeech("名詞", "特殊"))
                    {
                        node = node.Next;
                        前ノード追加(node);
                        if (node.Previous == null)
                        {
                            continue;
                        }
                        node = node.Previous;
                        continue;
                    }
                }

                // A free alphabet symbol at the start of a phrase, with no predecessor, a
                // terminator, or a chunk passing the 品詞Lint判定 check before it, joins the noun
                // after it; symbols tagged 化学式, 符号 or 非符号 are left alone.
                if (node.Value.isPartOfSpeech("記号", "アルファベット") && (node.Value.品詞Lint != "化学式") && (node.Value.品詞Lint != "非符号") && (node.Value.品詞Lint != "符号"))
                {
                    if (node.Next != null)
                    {
                        if ((node.Next.Value.isPartOfSpeech("名詞", "一般", "*", "*", null)) || (node.Next.Value.isPartOfSpeech("名詞", "固有名詞")) ||
                            (node.Next.Value.isPartOfSpeech("名詞", "サ変接続")) ||
                            (node.Next.Value.isPartOfSpeech("名詞", "形容動詞語幹")))
                        {
                            if (node.Previous == null || node.Previous.Value.終端判定() || node.Previous.Value.品詞Lint判定(""))          // 28 arg(L~'C')$は持たない。
                            {
                                node = node.Next;
                                前ノード追加(node);
                                if (node.Previous == null)
                                {
                                    continue;
                                }
                                node = node.Previous;
                                continue;
                            }
                        }
                    }
                }

                // A kanji numeral, or an Arabic numeral with score符号 0 and below 5000 as formula,
                // joins a following counter or noun when it starts a phrase; before a counter
                // elsewhere the scan just moves on to the counter.
                if ((node.Value.isPartOfSpeech("名詞", "数", "漢") || (node.Value.isPartOfSpeech("名詞", "数", "アラビア") && node.Value.score符号 == 0 && node.Value.score数式 < 5000)))
                {
                    if (node.Next != null && node.Next.Value.isPartOfSpeech("名詞", "接尾", "助数詞", "*", null))
                    {
                        if (node.Previous == null || (node.Previous.Value.終端判定() || node.Previous.Value.品詞Lint判定("")))          // 28 arg(L~'C')$バージョン最後の　C 、％を含む.
                        {
                            node = node.Next;
                            前ノード追加(node);
                            if (node.Previous == null)
                            {
                                continue;
                            }
                            node = node.Previous;
                            continue;
                        }
                        node = node.Next;
                        continue;
                    }
                    if (node.Next != null)
                    {
                        if ((node.Next.Value.isPartOfSpeech("名詞", "一般", "*", "*", null)) || (node.Next.Value.isPartOfSpeech("名詞", "固有名詞")) ||
                            (node.Next.Value.isPartOfSpeech("名詞", "サ変接続")) || 
                            (node.Next.Value.isPartOfSpeech("名詞", "形容動詞語幹")))
                        {
                            if (node.Previous == null || (node.Previous.Value.終端判定() || node.Previous.Value.品詞Lint判定("")))         // バージョンとか、表記の為符号が使えないので
                            {
                                node = node.Next;
                                前ノード追加(node);
                                if (node.Previous == null)
                                {
                                    continue;
                                }
                                node = node.Previous;
                                continue;
                            }
                        }
                    }
                }
                node = node.Next;
            }

        }
        #endregion

        #region 接尾辞処理

        /// <summary>
        /// Backward pass gathering the pieces in front of a component or 特殊/副詞可能 接尾辞 suffix into
        /// it: other components and such suffixes, alphabet symbols below 10000 on both numeral
        /// scores, and ・／－ separators with the piece before them. Chunks with 「 or 『 anywhere in
        /// their bracket stack, or scoring 10000 or more as chemistry or formula, are left as they
        /// are.
        /// </summary>
        public void 接尾辞処理()
        {
            LinkedListNode<SpChunk> node = チャンク.Last;

            while (node != null && node.Previous != null)
            {
                if (node.Value.品詞Lint判定(""))
                {
                    node = node.Previous;
                    continue;
                }


                if (node.Value.要素判定() || node.Value.isPartOfSpeech("名詞", "接尾", "特殊", "^接尾辞") ||
                    node.Value.isPartOfSpeech("名詞", "接尾", "副詞可能", "^接尾辞"))
                {
                    if (node.Value.brackets.Contains("「") || node.Value.brackets.Contains("『") ||
                        node.Value.score化学式 >= 10000 || node.Value.score数式 >= 10000)
                    {
                    }
                    else
                    {
                        // Growth stops at padding before the current chunk or at the first piece
                        // that fits none of the cases.
                        while (node != null && node.Previous != null)
                        {
                            if (node.Value.padding.Length > 0)
                            {
                                break;
                            }

                            if (node.Previous != null && (node.Previous.Value.要素判定() ||
                                 node.Previous.Value.isPartOfSpeech("名詞", "接尾", "特殊") ||
                                 node.Previous.Value.isPartOfSpeech("名詞", "接尾", "副詞可能")))
                            {
                                前ノード追加(node);
                            }
                            else if (node.Previous != null && node.Previous.Value.score符号 < 10000 &&
                                       node.Previous.Value.score非符号 < 10000 && node.Previous.Value.isPartOfSpeech("記号", "アルファベット"))
                            {
                                前ノード追加(node);
                            }
                            else if (node.Previous != null && node.Previous.Value.isPartOfSpeech("記号", null, null, null, @"^[・／－]$") &&
                                     node.Previous.Value.padding.Length == 0 && node.Previous.Previous != null)
                            {
                                if (node.Previous.Previous != null && (node.Previous.Previous.Value.要素判定() || node.Previous.Previous.Value.isPartOfSpeech("名詞", "接尾", "特殊") ||
                                     node.Previous.Previous.Value.isPartOfSpeech("名詞", "接尾", "副詞可能") || node.Previous.Previous.Value.isPartOfSpeech("名詞", "接尾", "助数詞")))
                                {
                                    前ノード追加(node);
                                    前ノード追加(node);
                                    continue;
                                }
                                else if (node.Previous.Previous != null && node.Previous.Previous.Value.score符号 < 10000 &&
                                         node.Previous.Previous.Value.score非符号 < 10000 && node.Previous.Previous.Value.isPartOfSpeech("記号", "アルファベット"))
                                {
                                    前ノード追加(node);
                                    前ノード追加(node);
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
                node = node.Previous;
            }
        }
        #endregion
        #region リンクで接続オブジェクトを置き換える
        /// <summary>
        /// Attaches numbered phrases to the component after them. A noun whose predecessor has a
        /// 番号句リスト absorbs it and is tagged 要素/単独, or receives an empty tag when 非要素判定 holds.
        /// Earlier phrases linked by commas, conjunctions or range phrases each get deep forms 前番号句
        /// + 第 + number + 助詞 + component. Example: 第１, 及び, 第２の, 部材 gives 第１ the deep form 第１の部材
        /// when the merged chunk carries 助詞 の.
        /// </summary>
        public void 番号句処理()
        {
            LinkedListNode<SpChunk> node = チャンク.Last;

            while (node != null && node.Previous != null)
            {
                if (node.Value.isPartOfSpeech("名詞") && node.Previous.Value.番号句リスト.Count > 0)
                {
                    // The component text is taken before the merge, so deep forms use 部材 rather
                    // than the merged 第２の部材.
                    String str要素本体 = node.Value.全角表層形;
                    前ノード追加(node);
                    String str助詞 = node.Value.助詞;

                    if (node.Value.非要素判定())
                    {
                        node.Value.品詞Lint設定("", null, null);
                    }
                    else
                    {
                        node.Value.品詞Lint設定("要素", "単独", null);
                    }
                    LinkedListNode<SpChunk> node要素 = node;

                    node = node.Previous;

                    while (node != null && (node.Value.番号句リスト.Count > 0 || node.Value.範囲句判定() ||
                                        node.Value.isPartOfSpeech("接続詞") || node.Value.isPartOfSpeech("記号", null, null, null, "^[、，]$")))
                    {
                        // A comma or conjunction between phrases is passed over unless a noun or
                        // the list start lies before it, which ends the chain.
                        if (node.Value.isPartOfSpeech("記号", null, null, null, "^[、，]$"))
                        {
                            if (node.Previous == null || node.Previous.Value.isPartOfSpeech("名詞"))
                            {
                                break;
                            }
                            node = node.Previous;
                            continue;
                        }

                        if (node.Value.isPartOfSpeech("接続詞") && node.Value.番号句リスト.Count == 0)
                        {
                            if (node.Previous == null || node.Previous.Value.isPartOfSpeech("名詞"))
                            {
                                break;
                            }
                            node = node.Previous;
                            continue;
                        }

                        node.Value.助詞 = str助詞;

                        node.Value.要素本体 = str要素本体;
                        node.Value.chunk深層形リスト.Clear();

                        if (node要素.Value.非要素判定())
                        {
                            node.Value.品詞Lint設定("", null, null);
                        }
                        else
                        {
                            node.Value.品詞Lint設定("要素", "単独", null);
                        }

                        // One deep form per stored number, each created against the component
                        // chunk.
                        foreach (String str in node.Value.番号句リスト)
                        {
                            SpChunk c = new SpChunk(node.Value.前番号句 + "第" + str + str助詞 + str要素本体, node要素.Value);
                            node.Value.chunk深層形リスト.Add(c);     
                        }
                        node = node.Previous;  
                    }

                    if (node == null)
                    {
                        return;
                    }
                    // node already sits on the chunk that ended the chain, so the loop carries on
                    // from it without stepping back.
                    continue;
                }
                if (node == null)
                {
                    break;
                }
                node = node.Previous;  
            }
        }

        /// <summary>
        /// Links two chunks as neighbours in a CPrevious/CNext chain and tags each non-null one
        /// 要素/単独.
        /// </summary>
        private void 番号句チャンク接続(SpChunk chunk, SpChunk next)
        {
            if (next != null)
            {
                next.品詞Lint設定("要素", "単独", null);
                next.CPrevious = chunk;
            }

            if (chunk != null)
            {
                chunk.品詞Lint設定("要素", "単独", null);
                chunk.CNext = next;
            }
        }

        #endregion

        #region 住所中の括弧排除
        /// <summary>
        /// For a （ carrying a nonzero score符号, looks for its ） across numerals joined by connecting
        /// chunks, as in （１０、１２）. When found, every chunk from opener to closer gets the bracket
        /// stack of the chunk before the opener, or an empty stack at the paragraph start, so the
        /// numerals no longer count as bracketed.
        /// </summary>
        public void ClearBracketAtRefNum()
        {
            LinkedListNode<SpChunk> node = チャンク.First;
            while (node != null)
            {
                if (node.Value.isPartOfSpeech("記号", "括弧開",null, null, @"（"))
                {
                    LinkedListNode<SpChunk> node2 = node.Next;
                    while (node2 != null)
                    {
                        if(node.Value.score符号 == 0)
                        {
                            break;
                        }

                        node2 = node2.Next;
                        if (node2.Value.isPartOfSpeech("記号", "括弧閉", null, null, @"）"))
                        {
                            for (LinkedListNode<SpChunk> node3 = node; node3 != null; node3 = node3.Next)
                            {
                                if (node.Previous == null)
                                {
                                    node3.Value.brackets = "";
                                }
                                else
                                {
                                    node3.Value.brackets = node.Previous.Value.brackets;
                                }

                                if (node3.Value.isPartOfSpeech("記号", "括弧閉", null, null, @"）"))
                                {
                                    break;
                                }
                            }
                            break;
                        }

                        if (!node2.Value.接続判定())
                        {
                            break;
                        }

                        while (node2.Value.接続判定())
                        {
                            node2 = node2.Next;
                            continue;
                        }
                    }
                }
                node = node.Next;
            }
        }
        #endregion

        #region 符号の単語判定
        /// <summary>
        /// Final pairing of components with numerals, done forwards. Each component start, or long
        /// continuative verb not scored as formula or chemistry, pulls a preceding 「…」 quote into
        /// itself, receives its final tag, locates its numeral run and cross-links the deep forms
        /// through 符号チャンクリスト and 要素チャンクリスト. 項目 decides direction: in 【符号の説明】 the numeral precedes
        /// the component.
        /// </summary>
        public void 符号本判定(String 項目)
        {
            LinkedListNode<SpChunk> node符号開始 = null;

            for (LinkedListNode<SpChunk> node = チャンク.First; node != null; node = node.Next)
            {
                if (node.Value.品詞Lint判定(""))                               // 品詞Lintの「要素の単独」や「符号」をクリアする
                {
                    // A 特殊 or 副詞可能 suffix right after such a chunk is also passed an empty tag
                    // through 品詞Lint設定.
                    if (node.Next != null && (node.Next.Value.isPartOfSpeech("名詞", "接尾", "特殊") || node.Next.Value.isPartOfSpeech("名詞", "接尾", "副詞可能")))
                    {
                        node.Next.Value.品詞Lint設定("", null, null);
                    }
                    continue;
                }

                // ここからは動詞などにまで領域を広げている。
                if (node.Value.要素判定() || (node.Value.isPartOfSpeech("動詞", "自立") && (node.Value.活用型 == "連用形" || node.Value.活用型 == "体言接続特殊２") && (node.Value.全角表層形.Length >= 2) && node.Value.score化学式 < 10000 && node.Value.score数式 < 10000))  // 要素の始まりが来た時
                {
                    RevJoinBracket(node);   // 要素の前にある括弧を要素の方に持っていきます

                    if (node.Value.要素判定())
                    {
                        // A 接頭句 noun followed by の is tagged 接頭句, a 非要素 one 非要素, and any other
                        // component 要素/単独, which the dictionary pass later registers with Add要素.
                        if (node.Value.isPartOfSpeech("名詞",null, null,"接頭句",null) && node.Next != null && node.Next.Value.全角表層形 == "の")
                        {
                            node.Value.品詞Lint設定("接頭句", "", null);
                        }
                        else if (node.Value.非要素判定())
                        {
                            node.Value.品詞Lint設定("非要素", "", null);
                        }
                        else
                        {
                            node.Value.品詞Lint設定("要素", "単独", null);
                        }
                    }


                    if (項目 == "【符号の説明】")   // 符号の説明は合間に符号があるので、まずはすべて見ることとします。
                    {
                        node符号開始 = 符号逆探索(node);
                    }
                    else
                    {
                        node符号開始 = node.Next;
                    }

                    if (node符号開始 != null)    // 符号チャンクの始まりが来た時
                    {
                        // Returns the last chunk of the numeral run; range connectors inside it
                        // have their deep lists filled on the way.
                        LinkedListNode<SpChunk> node符号 = GetReferenceNumber(node符号開始, node);    // 括弧開を調査　<< 深層チャンクが作られる

                        if (node符号 != null)
                        {
                            LinkedListNode<SpChunk> nodeChunk要素 = node;
                            if (nodeChunk要素.Value.chunk深層形リスト.Count > 0 && node符号.Value.chunk深層形リスト.Count > 0)
                            {
                                SpChunk chunk要素 = nodeChunk要素.Value.chunk深層形リスト[0];
                                SpChunk chunk符号 = node符号.Value.chunk深層形リスト[0];
                                // Pairs deep forms from the latest backwards along CPrevious in
                                // step. A chain that runs out first stays on its earliest form,
                                // which is paired with every remaining form of the other. Example:
                                // a component with one deep form and numeral １２ linked back to １０
                                // gets both numerals, and each numeral lists the component.
                                while (true)
                                {
                                    chunk要素.符号チャンクリスト.Add(chunk符号);
                                    chunk符号.要素チャンクリスト.Add(chunk要素);
                                    if (node.Value.非要素判定())
                                    {
                                        chunk要素.品詞Lint設定("非要素", "", null);
                                    }
                                    else
                                    {
                                        chunk要素.品詞Lint設定("要素", "", null);
                                    }

                                    if (chunk要素.CPrevious == null && chunk符号.CPrevious == null)
                                    {
                                        break;
                                    }

                                    if (chunk要素.CPrevious != null)
                                    {
                                        chunk要素 = chunk要素.CPrevious;
                                    }
                                    if (chunk符号.CPrevious != null)
                                    {
                                        chunk符号 = chunk符号.CPrevious;
                                    }
                                }

                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Searches backwards from a component for the numeral before it, for 【符号の説明】 lines; a
        /// component inside brackets gets none. The nearest chunk with score符号 10000 or more
        /// qualifies when it is the first chunk, follows a terminator, or follows a connector not
        /// itself preceded by another numeral. Returns the first qualifying chunk, else null.
        /// </summary>
        private LinkedListNode<SpChunk> 符号逆探索(LinkedListNode<SpChunk> node)
        {
            if (node == null)
            {
                return null;
            }

            if (node.Value.brackets.Length > 0)     // 先ず　括弧([）があるなら符号を探さない。
            {
                return null;
            }

            for (LinkedListNode<SpChunk> node_w = node.Previous; node_w != null; node_w = node_w.Previous)
            {
                if (node_w.Previous == null)
                {
                    if (node_w.Value.score符号 >= 10000)              // nodeが符号かを判定
                    {
                        return node_w;
                    }
                }
                else
                {
                    if (node_w.Value.score符号 >= 10000)              // nodeが符号かを判定
                    {
                        if (node_w.Previous.Value.終端判定())                  // nodeの前が終端かを判定
                        {
                            return node_w;
                        }
                        else if (node_w.Previous.Value.接続判定())                  // nodeの前が接続かを判定
                        {
                            if (node_w.Previous.Previous != null && node_w.Previous.Previous.Value.score符号 < 10000)
                            {
                                return node_w;        // [①]8　と　[1]22の間にある符号は候補外にしたい。
                            }
                        }
                    }
                }
            }

            return null;

        }

        /// <summary>
        /// When a 」 ends right before node, folds the quotation from the nearest 「 through the 」
        /// into node, so the chunks 「, Ａ, 」 and 装置 become one chunk.
        /// </summary>
        private void RevJoinBracket(LinkedListNode<SpChunk> node)
        {
            if (node == null)
            {
                return;
            }

            if (node.Previous != null && node.Previous.Value.isPartOfSpeech("記号", "括弧閉", null, null, @"」"))
            {
                for (LinkedListNode<SpChunk> node_w = node.Previous; node_w != null; node_w = node_w.Previous)
                {
                    if (node_w != null && node_w.Value.isPartOfSpeech("記号", "括弧開",null, null, @"「"))
                    {
                        while (node.Previous != null)
                        {
                            if (node.Previous == node_w)
                            {
                                前ノード追加(node);     // 括弧閉まで統合
                                break;
                            }
                            前ノード追加(node);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts the numeral scan at node, skipping a leading （ and passing it on, so the run must
        /// then close with ）.
        /// </summary>
        private LinkedListNode<SpChunk> GetReferenceNumber(LinkedListNode<SpChunk> node, LinkedListNode<SpChunk> node要素)
        {
            if (node == null)
            {
                return null;
            }

            LinkedListNode<SpChunk> node_w = null;

            if (node.Value.isPartOfSpeech("記号","括弧開",null, null, @"（"))
            {
                node_w = GetReferenceNumber2(node.Next, node要素, node);         // （3... の場合　< （>飛ばして判断する
            }
            else
            {
                node_w = GetReferenceNumber2(node, node要素);
            }

            return node_w;
        }

        /// <summary>
        /// Walks a run laid out as numeral, connector, numeral, stepping two chunks at a time, and
        /// scores the numerals and their first deep forms through 符号判定. Consecutive deep forms are
        /// chained with CPrevious/CNext, and a range connector gets deep forms for the numbers
        /// between its ends. Returns the last numeral reached, or null when the first chunk is not
        /// one.
        /// </summary>
        private LinkedListNode<SpChunk> GetReferenceNumber2(LinkedListNode<SpChunk> node, LinkedListNode<SpChunk> node要素, LinkedListNode<SpChunk> node括弧開 = null)
        {
            if (node == null)
            {
                return null;
            }

            LinkedListNode<SpChunk> node符号候補 = null;               // 現在、チェック中の最終ノードを保持する
            LinkedListNode<SpChunk> node前符号候補 = null;               // 前のチェック中の最終ノードを保持する
            SpChunk chunkPrev符号 = null;   // 範囲符号の中間に入る符号
            LinkedListNode<SpChunk> node接続 = null;   // 範囲符号を作るときの接続情報

            for (; node != null; node = node.Next.Next)
            {

                // まずは、要素を探索する。
                //（例）s1,s2,ｓ3,･･･
                //   [12 とU.L]　24を使う
                //  ↑                  ←このポインタから順々に解析していく
                //     ↑               ←スコア判定はここで行う
                //  移動  ↑            ←ここまで、ポインタを移動
                // ということで、なつう　要素部分　⇒　符号部分　の順に並んでいて、ループはs1から判定

                if (node.Value.score数式 >= 10000 || node.Value.score化学式 >= 10000 || (node.Value.score符号 == 0 && node.Value.score非符号 == 0))
                {
                    // The run ends at a formula or chemistry chunk, or at one with both numeral
                    // scores at 0.
                    break;
                }

                node符号候補 = node;     // ここは必ず通るので。 その間の符号を待避させ置く　S1

                if(node前符号候補 != null && node接続 != null)
                {
                    // For a range connector, ReferenceNumberRange lists the numbers between the
                    // previous and current numeral; each becomes a scored deep form of the
                    // connector chained after the previous one, and the current numeral's first
                    // deep form is chained after the last of them.
                    if (node接続.Value.範囲句判定())
                    {
                        using (ReferenceNumberRange rr = new ReferenceNumberRange(node前符号候補.Value.全角表層形, node符号候補.Value.全角表層形))
                        {
                            node接続.Value.chunk深層形リスト.Clear();
                            foreach (String str in rr.符号範囲リスト)
                            {
                                SpChunk c = new SpChunk(str, node接続.Value);
                                符号判定(c, node要素.Value);        // score要素を流用し、score符号・score非符号を判定、物本の要素と比較する
                                英数チャンク接続(c, chunkPrev符号);
                                node接続.Value.chunk深層形リスト.Add(c);
                                chunkPrev符号 = c;
                            }
                        }
                    }

                    if (node符号候補.Value.chunk深層形リスト.Count > 0)
                    {
                        英数チャンク接続(node符号候補.Value.chunk深層形リスト[0], chunkPrev符号);
                    }
                }

                if (node.Next == null)
                {
                    break;
                }

                // A connector after the numeral continues the run: the numeral is scored and
                // remembered, and the loop steps over the connector.
                if (node.Next.Value.接続判定())               // 連続したものは、符号として割り当てる
                {
                    符号判定(node符号候補.Value, node要素.Value);

                    if (node符号候補.Value.chunk深層形リスト.Count > 0)
                    {
                        符号判定(node符号候補.Value.chunk深層形リスト[0], node要素.Value);
                        chunkPrev符号 = node符号候補.Value.chunk深層形リスト[0];
                    }

                    node接続 = node.Next;
                    node前符号候補 = node符号候補;               // 現在、チェック中の最終ノードを保持する
                    continue;
                }

                // ループを抜ける条件

                if (node括弧開 == null)
                {
                    // Outside brackets the run closes, with final scoring, at a terminator or the
                    // next component.
                    if (node.Next.Value.終端判定() || node.Next.Value.要素判定())              // 例　U,L,F,H　要素か終端が来た時点で判定終了
                    {
                        符号判定(node符号候補.Value, node要素.Value);
                        if (node符号候補.Value.chunk深層形リスト.Count > 0)
                        {
                            符号判定(node符号候補.Value.chunk深層形リスト[0], node要素.Value);
                        }
                        break;
                    }
                }

                if (node括弧開 == null || !node.Next.Value.isPartOfSpeech("記号", "括弧閉", null, null, "）"))
                {
                    break;
                }

                // 中間に入る基地注釈に対する余計な括弧閉を回避する
                if (node.Next.Next != null && !node.Next.Next.Value.終端判定() && !node.Next.Next.Value.接続判定() &&
                    (!node.Next.Next.Value.要素判定() || (node符号候補.Value.score符号 <= 5000 && node符号候補.Value.score非符号 <= 5000)))
                {
                    // After ）, the next chunk must be a terminator, connector or component, else
                    // the scan stops without final scoring; a component still stops it when both
                    // scores of the numeral are 5000 or less.
                    break;
                }

                符号判定(node符号候補.Value, node要素.Value);
                if(node符号候補.Value.chunk深層形リスト.Count > 0)
                {
                    符号判定(node符号候補.Value.chunk深層形リスト[0], node要素.Value);
                }
                return node符号候補;
            }
            return node符号候補;            // 符号付勢値か非符号付勢値かを判定する

        }

        /// <summary>
        /// Scores a numeral chunk by its component: a 非要素 component gives score符号 0 and score非符号
        /// 15000, any other 10000 and 0; a null chunk is ignored.
        /// </summary>
        private void 符号判定(SpChunk chunk, SpChunk 要素)
        {
            if (chunk != null)
            {
                if (要素.非要素判定())
                {
                    chunk.score符号 = 0;
                    chunk.score非符号 = 15000;
                }
                else
                {
                    chunk.score符号 = 10000;
                    chunk.score非符号 = 0;
                }

            }
        }
        #endregion

        #region 英数チャンクの接続
        /// <summary>
        /// Links chunk after Prev in a CPrevious/CNext chain; either may be null, and only the
        /// non-null side is updated.
        /// </summary>
        private void 英数チャンク接続(SpChunk chunk, SpChunk Prev)
        {
            if (Prev != null)
            {
                Prev.CNext = chunk;
            }

            if (chunk != null)
            {
                chunk.CPrevious = Prev;
            }

        }
        #endregion


        #region 深層チャンクの生成
        /// <summary>
        /// Rebuilds 深層チャンク from every chunk's deep forms in text order. A chunk with exactly one
        /// deep form passes its three tags and m_CitationList down to it; with several forms each
        /// keeps its own tags.
        /// </summary>
        public void 深層チャンク生成()
        {
            深層チャンク.Clear();
            for (LinkedListNode<SpChunk> node = チャンク.First; node != null; node = node.Next)
            {
                foreach (SpChunk c in node.Value.chunk深層形リスト)
                {
                    if (node.Value.chunk深層形リスト.Count == 1)
                    {
                        c.品詞Lint = node.Value.品詞Lint;
                        c.品詞Lint1 = node.Value.品詞Lint1;
                        c.品詞Lint2 = node.Value.品詞Lint2;
                        c.m_CitationList = node.Value.m_CitationList;
                    }
                    深層チャンク.AddLast(c);
                }
            }

            dbgDeepChunk02 = this.debugOut2(深層チャンク);

        }
        #endregion

        #region 符号要素辞書に登録する
        
        /// <summary>
        /// Feeds the shared ReferenceNumbers object from this paragraph's deep chunks, tagging
        /// entries with 位置; it reads 深層チャンク, so 深層チャンク生成 must run first. 要素 chunks register each
        /// linked numeral with Add要素符号, 要素/単独 chunks go to Add要素, and other chunks passing the
        /// 品詞Lint判定 check register each linked component with Add符号要素.
        /// </summary>
        public void 符号辞書生成(ReferenceNumbers sp符号辞書, String 位置 = "")
        {
            for (LinkedListNode<SpChunk> node = 深層チャンク.First; node != null; node = node.Next)
            {
                if (node.Value.品詞Lint判定("要素", ""))
                {
                    foreach (SpChunk c in node.Value.符号チャンクリスト)
                    {
                        sp符号辞書.Add要素符号(node.Value.全角表層形, c.全角表層形, 位置);
                    }
                }

                if (node.Value.品詞Lint判定("要素", "単独"))
                {
                    sp符号辞書.Add要素(node.Value.全角表層形);
                }
                else
                {
                    if (node.Value.品詞Lint判定(""))
                    {
                        foreach (SpChunk c in node.Value.要素チャンクリスト)
                        {
                            sp符号辞書.Add符号要素(node.Value.全角表層形, c.全角表層形, 位置);
                        }
                    }
                }
            }
        }

        #endregion

        #region 符号エラー判定

        /// <summary>
        /// Compares deep chunks with the dictionary, appends messages, then copies results to
        /// parent chunks. A numeral that dic正符号表 maps to another component yields :エラー with that
        /// component and numeral; if １０ maps to 装置 and the chunk is 本体, it reads :エラー「装置１０」. A
        /// 要素/単独 chunk found in dic正要素表 gets :符号 with its numeral. A chunk occurring once, only in
        /// 【符号の説明】, gets :未使用 per linked component.
        /// </summary>
        public void 符号エラー判定(ReferenceNumbers sp符号辞書)
        {
            for (LinkedListNode<SpChunk> node = 深層チャンク.First; node != null; node = node.Next)
            {
                if (node.Value.品詞Lint判定("要素", ""))
                {
                    foreach (SpChunk c in node.Value.符号チャンクリスト)
                    {
                        String str符号 = c.全角表層形;
                        if (sp符号辞書.dic正符号表.ContainsKey(str符号))
                        {
                            String str要素2 = node.Value.全角表層形;
                            if (sp符号辞書.dic正符号表.ContainsKey(str符号) && sp符号辞書.dic正符号表[str符号] != str要素2)
                            {
                                String str要素1 = sp符号辞書.dic正符号表[str符号];
                                node.Value.エラーメッセージ += ":エラー「" + str要素1 + str符号 + "」";

                            }

                        }
                    }
                }

                if (node.Value.品詞Lint判定("要素", "単独"))
                {
                    String str要素 = node.Value.全角表層形;
                    if (sp符号辞書.dic正要素表.ContainsKey(str要素))
                    {
                        String str符号 = sp符号辞書.dic正要素表[str要素];
                        node.Value.エラーメッセージ += ":符号「" + str符号 + "」";
                    }
                }

                if (node.Value.品詞Lint判定(""))
                {
                    foreach (SpChunk c in node.Value.要素チャンクリスト)
                    {
                        String str符号 = c.全角表層形;
                        String str要素 = node.Value.全角表層形;
                        if (sp符号辞書.dic出現位置.ContainsKey(str要素) && sp符号辞書.dic出現回数.ContainsKey(str要素))
                        {
                            if (sp符号辞書.dic出現回数[str要素] == 1 && sp符号辞書.dic出現位置[str要素] == "【符号の説明】")
                            {
                                node.Value.エラーメッセージ += ":未使用「" + str符号 + str要素 + "」";
                            }
                        }
                    }
                }
            }

            深層チャンク反映();
            return;
        }

        /// <summary>
        /// Copies each deep chunk's error text and tags to its Parent; error text is appended while
        /// tags are overwritten, so with several deep forms the last one's tags remain.
        /// </summary>
        private void 深層チャンク反映()
        {
            for (LinkedListNode<SpChunk> node = 深層チャンク.First; node != null; node = node.Next)
            {
                SpChunk chunk = node.Value.Parent;
                chunk.エラーメッセージ += node.Value.エラーメッセージ;
                chunk.品詞Lint = node.Value.品詞Lint;
                chunk.品詞Lint1 = node.Value.品詞Lint1;
                chunk.品詞Lint2 = node.Value.品詞Lint2;
            }
        }


        #endregion

        #region サポート要件判定

        /// <summary>
        /// Appends :未サポート plus 表層形 to deep chunks passing the 品詞Lint判定 check whose full-width
        /// surface is in neither dic単独要素表 nor dic要素表, then copies the results to the parent chunks.
        /// </summary>
        public void サポート要件判定(ReferenceNumbers sp符号辞書)
        {

            for (LinkedListNode<SpChunk> node = 深層チャンク.First; node != null; node = node.Next)
            {
                if (node.Value.品詞Lint判定("") &&
                    !sp符号辞書.dic単独要素表.ContainsKey(node.Value.全角表層形) &&
                    !sp符号辞書.dic要素表.ContainsKey(node.Value.全角表層形))
                {
                    node.Value.エラーメッセージ += ":未サポート" + node.Value.表層形;
                }
            }
            深層チャンク反映();
        }

        #endregion

        #region 符号と要素を別々に色付けする

        /// <summary>
        /// Shades each chunk's text in Word by its final tag and adds a Word comment where a chunk
        /// carries an error message. It reads surface chunks, so results must already have been
        /// copied up from the deep chunks. Stopwatch slots 19 and 22 are used, so the array needs
        /// at least 23 entries.
        /// </summary>
        public void 符号要素マーク(Stopwatch[] sw)
        {
            if (!isText())
            {
                return;
            }

            if (記載領域 == null)
            {
                return;
            }

            if (チャンク.Count == 0)
            {
                return;
            }

            for (LinkedListNode<SpChunk> node = チャンク.First; node != null; node = node.Next)
            {

                // && binds tighter than ||: a chunk is handled when outside brackets with a
                // non-empty tag, or whenever it is inside brackets.
                if (node.Value.brackets.Length == 0 && node.Value.品詞Lint.Length > 0 || node.Value.brackets.Length > 0)
                {
                    sw[19].Start();
                    // A chunk whose range cannot be built is left unmarked.
                    Range rng = SetText2Rng(node.Value);    // 処理サボり
                    sw[19].Stop();
                    sw[22].Start();

                    if (rng != null)
                    {
                        if (node.Value.品詞Lint判定("要素", ""))
                        {
                            rng.Shading.BackgroundPatternColor = WdColor.wdColorLightTurquoise;
                            if (node.Value.エラーメッセージ.Length > 0)
                            {
                                AddComment(rng, node.Value.エラーメッセージ, (WdColor)0xffdfff);
                            }
                        }
                        else if (node.Value.品詞Lint判定(""))
                        {
                            rng.Shading.BackgroundPatternColor = WdColor.wdColorLightGreen;
                            if (node.Value.エラーメッセージ.Length > 0)
                            {
                                AddComment(rng, node.Value.エラーメッセージ, (WdColor)0xffdfff);
                            }
                        }
                        else if (node.Value.品詞Lint判定("要素", "単独"))
                        {
                            if (node.Value.エラーメッセージ.Length > 0)
                            {
                                rng.Shading.BackgroundPatternColor = WdColor.wdColorGray10;
                            }
                        }
                        else if (node.Value.品詞Lint判定(""))
                        {
                            rng.Shading.BackgroundPatternColor = (WdColor)0xdfffff;
                        }
                        else if (node.Value.品詞Lint判定(""))
                        {
                            rng.Shading.BackgroundPatternColor = (WdColor)0xdfdfff;
                        }
                    }

                    sw[22].Stop();
                }
            }
        }
        #endregion

        #region サポート要件のマーク

        /// <summary>
        /// Support-check counterpart of 符号要素マーク with the same chunk selection: components, bare
        /// components and the invention title are shaded, and any error message is added as a
        /// comment.
        /// </summary>
        public void サポート要件マーク()
        {
            if (!isText())
            {
                return;
            }

            if (記載領域 == null)
            {
                return;
            }

            if (チャンク.Count == 0)
            {
                return;
            }

            foreach (SpChunk node in チャンク)
            {

                if (node.brackets.Length == 0 && node.品詞Lint.Length > 0 || node.brackets.Length > 0)
                {
                    Range rng = SetText2Rng(node);    // 処理サボり

                    if (rng != null)
                    {
                        if (node.品詞Lint判定("要素", ""))
                        {
                            rng.Shading.BackgroundPatternColor = WdColor.wdColorLightTurquoise;
                            if (node.エラーメッセージ.Length > 0)
                            {
                                AddComment(rng, node.エラーメッセージ, (WdColor)0xffdfff);
                            }
                        }
                        else if (node.品詞Lint判定(""))
                        {
                            rng.Shading.BackgroundPatternColor = WdColor.wdColorLightGreen;
                            if (node.エラーメッセージ.Length > 0)
                            {
                                AddComment(rng, node.エラーメッセージ, (WdColor)0xffdfff);
                            }
                        }
                        else if (node.品詞Lint判定("要素", "単独") || node.品詞Lint判定("要素", "発明の名称"))
                        {
                            rng.Shading.BackgroundPatternColor = WdColor.wdColorLightTurquoise;
                            if (node.エラーメッセージ.Length > 0)
                            {
                                AddComment(rng, node.エラーメッセージ, (WdColor)0xffdfff);
                            }
                        }
                        else if (node.品詞Lint判定(""))
                        {
                            rng.Shading.BackgroundPatternColor = WdColor.wdColorLightYellow;
                            if (node.エラーメッセージ.Length > 0)
                            {
                                AddComment(rng, node.エラーメッセージ, (WdColor)0xffdfff);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region 先行詞のマーク

        /// <summary>
        /// Shades chunks for the antecedent check and adds comments for error messages. Components
        /// whose third tag is 先行詞 are coloured by their 先行詞状態; 被前記 components, the invention title
        /// and components with citations get their own shades.
        /// </summary>
        public void 先行詞マーク()
        {
            if (!isText())
            {
                return;
            }

            if (記載領域 == null)
            {
                return;
            }

            if (チャンク.Count == 0)
            {
                return;
            }

            foreach (SpChunk node in チャンク)
            {

                if (node.brackets.Length == 0 && node.品詞Lint.Length > 0 || node.brackets.Length > 0)
                {
                    Range rng = SetText2Rng(node);    // 処理サボり

                    if (rng != null)
                    {
                        if (node.品詞Lint判定("要素", "*", "先行詞"))
                        {
                            // The SpClaim.clWarning bit in 先行詞状態 selects grey instead of
                            // turquoise.
                            if ((node.先行詞状態 & SpClaim.clWarning) != 0)
                            {
                                rng.Shading.BackgroundPatternColor = WdColor.wdColorGray10;

                            }
                            else
                            {
                                rng.Shading.BackgroundPatternColor = WdColor.wdColorLightTurquoise;
                            }

                            if (node.エラーメッセージ.Length > 0)
                            {
                                AddComment(rng, node.エラーメッセージ, (WdColor)0xffdfff);
                            }
                        }
                        else if (node.品詞Lint判定("") || node.品詞Lint判定("要素", "*", "被前記"))
                        {
                            rng.Shading.BackgroundPatternColor = WdColor.wdColorLightGreen;
                            if (node.エラーメッセージ.Length > 0)
                            {
                                AddComment(rng, node.エラーメッセージ, (WdColor)0xffdfff);
                            }
                        }
                        else if (node.品詞Lint判定(""))
                        {
                            rng.Shading.BackgroundPatternColor = WdColor.wdColorLightYellow;
                            if (node.エラーメッセージ.Length > 0)
                            {
                                AddComment(rng, node.エラーメッセージ, (WdColor)0xffdfff);
                            }
                        }
                        else if (node.品詞Lint判定("要素", "発明の名称"))
                        {
                            rng.Shading.BackgroundPatternColor = WdColor.wdColorGray15;
                            if (node.エラーメッセージ.Length > 0)
                            {
                                AddComment(rng, node.エラーメッセージ, (WdColor)0xffdfff);
                            }
                        }
                        else if (node.品詞Lint判定("要素", "*", null) && node.m_CitationList.Count > 0)
                        {
                            rng.Shading.BackgroundPatternColor = WdColor.wdColorGray15;
                            if (node.エラーメッセージ.Length > 0)
                            {
                                AddComment(rng, node.エラーメッセージ, (WdColor)0xffdfff);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region コメントを追加する
        /// <summary>
        /// Sets the range's shading to the given background with no texture and an automatic
        /// foreground, then adds a Word comment holding msg with AppLint as author; a null range
        /// does nothing.
        /// </summary>
        public void AddComment(Range range, String msg, WdColor wdColor)
        {
            if (range != null)
            {
                range.Shading.Texture = WdTextureIndex.wdTextureNone;
                range.Shading.ForegroundPatternColor = WdColor.wdColorAutomatic;
                range.Shading.BackgroundPatternColor = wdColor;
                Comment cmt = wDocument.Comments.Add(range, msg);
                cmt.Author = "AppLint";
            }
        }
        #endregion

        #region デバッグ用 チャンクを結合して表示する

        /// <summary>
        /// Builds a one-line dump: the running document, section and paragraph number, then each
        /// chunk's debugOut preceded by a space.
        /// </summary>
        public String debugOut2(LinkedList<SpChunk> a_ChunkList)
        {
            String debugChunk = "";

            debugChunk += 書類名 + 項目名 + 段落番号;
            foreach (SpChunk chunk in a_ChunkList)
            {
                debugChunk += (" " + chunk.debugOut());
            }

            return debugChunk;
        }
        #endregion

        #region チャンクを次に追加
        /// <summary>
        /// Folds the next chunk into node's chunk with add, then removes and disposes it; node
        /// stays valid, but the LinkedListNode that held the next chunk must not be used
        /// afterwards.
        /// </summary>
        private void 次ノード追加(LinkedListNode<SpChunk> node)
        {
            if (node != null && node.Next != null)
            {
                node.Value.add(node.Next.Value);
                ノード削除(node.Next);
            }
        }
        #endregion

        #region チャンクを前に追加
        /// <summary>
        /// Folds the previous chunk into node's chunk with addPrev, then removes and disposes it;
        /// node keeps its place while its predecessor changes.
        /// </summary>
        private void 前ノード追加(LinkedListNode<SpChunk> node)
        {
            if (node != null && node.Previous != null)
            {
                node.Value.addPrev(node.Previous.Value);
                ノード削除(node.Previous);
            }
        }
        #endregion

        #region チャンク削除を実行
        /// <summary>
        /// Removes the node from チャンク before disposing its chunk; the node must belong to チャンク,
        /// since LinkedList.Remove throws otherwise.
        /// </summary>
        private void ノード削除(LinkedListNode<SpChunk> node)
        {
            if (node != null)
            {
                チャンク.Remove(node);
                node.Value.Dispose();
            }
        }
        #endregion

        #endregion

        #region IDisposable

        /// <summary>
        /// On the first call with disposing true, disposes every chunk in チャンク from last to first,
        /// then empties チャンク and both citation lists; disposedValue makes later calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // Dispose() を呼び出して、このオブジェクトのマネージド リソースを解放します。
                    for (LinkedListNode<SpChunk> node = チャンク.Last; node != null; node = node.Previous)
                    {
                        node.Value.Dispose();
                    }

                    for (LinkedListNode<SpChunk> node = チャンク.Last; node != null; node = node.Previous)
                    {
                        チャンク.Remove(node);
                    }
                    チャンク.Clear();

                    m_CitationList.Clear();
                    m_titleCitationList.Clear();

                }
                disposedValue = true;
            }
        }

        // このコードは、破棄可能なパターンを正しく実装できるように追加されました。
        public void Dispose()
        {
            // このコードを変更しないでください。クリーンアップ コードを Dispose(bool disposing) に記述します。
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }

}
