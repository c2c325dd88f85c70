/*
 * Represents one claim taken from a Word document. The constructor reads the claim number from the
 * full-width digits in 項目 (the text of 項目領域), and addParagraph collects the paragraphs that carry
 * the same heading. Those paragraphs are turned into a surface chunk list (チャンク) and a deep chunk
 * list (深層チャンク). 引用部分解析 walks the surface chunks for 請求項 references, records them in Citation
 * objects and m_CitationList, and sets the multi-claim flags by reading earlier claims through
 * m_spClaimList.m_請求項[number - 1]. 引用要素チェック, 発明の名称チェック and 前記チェック append error texts to deep
 * chunks, the 前記 check recursing into cited earlier claims to count antecedents, and 深層から表層へ
 * copies results back to surface chunks. 表層チャンク生成 must run before 引用部分解析, and most steps return at
 * once while m_連番エラー is set.
 */
using NMeCab;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AppLint01.SpLint
{
    /// <summary>
    /// 文書クラス
    /// </summary>
    class SpClaim : IDisposable
    {
        #region フィールド（メンバ変数）の定義

        /// <summary>
        /// Built in the constructor with the number group capturing only full-width digits; it is
        /// used only there to read the claim number out of 項目.
        /// </summary>
        private System.Text.RegularExpressions.Regex m_rx; ///<s> 正規表現</s>

        /// <summary>
        /// Keyed by the full-width surface of a 前記-marked noun; the value lists cited claim numbers
        /// where no antecedent was found, e.g. "1,2" or "(1)3". It is written by 先行詞状態探索 and read
        /// by 前記チェック to prefix the error message.
        /// </summary>
        public Dictionary<string, string> dic要素表 { get; set; }       //前記の主体となる要素を格納して置く辞書

        /// <summary>
        /// Only paragraphs accepted by addParagraph end up here, so every entry has a non-null 記載領域
        /// that 記載マーキング can shade.
        /// </summary>
        public List<SpParagraph> m_paraList = new List<SpParagraph>();  //SpParagraphクラスのリストを保持
        /// <summary>
        /// Stays 0 when 項目 does not match the pattern; every range test of the form 1 &lt;= i &lt;
        /// m_請求項番号 then fails, so no earlier claim is consulted.
        /// </summary>
        public int m_請求項番号 { get; set; }                           //【請求項0100】のは0100

        /// <summary>
        /// Holds each claim number at most once, merged from all Citation objects in 引用部分解析;
        /// 先行詞状態探索 recurses into every in-range entry.
        /// </summary>
        public List<int> m_CitationList = new List<int>();              //当該請求項が引用する請求項の要素一覧
        /// <summary>
        /// Filled in 引用要素チェック from the citation lists of chunks tagged 要素/発明の名称, without
        /// duplicates.
        /// </summary>
        public List<int> m_titleCitationList = new List<int>();
        /// <summary>
        /// These four flags are only ever OR-ed to true in 引用部分解析, and later claims read the first
        /// pair and second pair of an earlier claim to set their own reference flags.
        /// </summary>
        public bool m_マルチクレーム { get; set; }                      //引用している請求項が2つ以上あればTrue
        public bool m_マルチクレーム参照 { get; set; }                  //引用している請求項がマルチクラームならばTrue
        public bool m_マルチマルチクレーム { get; set; }                //引用している請求項がマルチクラームであればTrue
        public bool m_マルチマルチクレーム参照 { get; set; }            //引用している請求項がマルチクラームならばTrue
        /// <summary>
        /// While true, most processing steps return immediately, and 連番チェック instead marks the whole
        /// claim in the document.
        /// </summary>
        public bool m_連番エラー { get; set; }

        public string 項目 { get; set; }                                //【請求項xxxx】
        public Microsoft.Office.Interop.Word.Range 項目領域 { get; set; } //【請求項xxxx】の位置情報

        /// <summary>
        /// Holds the same chunk objects as the paragraphs' own lists, appended paragraph by
        /// paragraph in order.
        /// </summary>
        public LinkedList<SpChunk> チャンク = new LinkedList<SpChunk>();
        public LinkedList<SpChunk> 深層チャンク = new LinkedList<SpChunk>();

        /// <summary>
        /// Must be set before any step that resolves a citation number, because the earlier claim
        /// is fetched as m_請求項[i - 1].
        /// </summary>
        public SpClaimList m_spClaimList { get; set; }
        /// <summary>
        /// Filled by 形態素解析 from the paragraphs, or else by 引用要素チェック from the 要素/発明の名称 chunk nearest
        /// the end; later claims compare their chunks against it.
        /// </summary>
        public string m_発明の名称 { get; set; }
        public string m_エラーメッセージ { get; set; }

        /// <summary>
        /// Used only by AddComment to attach Word comments to ranges.
        /// </summary>
        private Microsoft.Office.Interop.Word.Document wDocument;      //Wordのドキュメントを管理するオブジェクトへの参照（ComObject）
        /// <summary>
        /// Only Citation objects that found a 請求項 node are kept; the others are disposed in 引用部分解析.
        /// </summary>
        public List<Citation> 引用部分リスト = new List<Citation>();

        #endregion

        #region 品詞Lint処理関連のつぶやきリスト

        /// <summary>
        /// Bit flags stored in SpChunk.先行詞状態; the low three bits (0x07) act as a saturating
        /// antecedent count kept by CountUp, while 0x08 and above are independent flags OR-ed on
        /// top.
        /// </summary>
        public const int clFirst = 0x01;
        public const int clSecond = 0x02;
        public const int clAfterSecond = 0x04;
        public const int clMultiNZ = 0x08;
        /// <summary>
        /// Set by 先行詞カウント on every chunk it marks as 先行詞.
        /// </summary>
        public const int clAntecedentBasis = 0x10;
        /// <summary>
        /// Set by 前記チェック on every 被前記 chunk whatever its count.
        /// </summary>
        public const int clZenki = 0x20;
        public const int clError = 0x40;
        public const int clWarning = 0x80;

        #endregion

        #region コンストラクタ、デストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SpClaim(Microsoft.Office.Interop.Word.Document aDocument,
                        Microsoft.Office.Interop.Word.Range a項目領域)
        {
            this.wDocument = aDocument;
            m_paraList.Clear();
            m_請求項番号 = 0;

            this.dic要素表 = new Dictionary<string, string>();
            m_発明の名称 = "";
            m_エラーメッセージ = "";
            m_CitationList.Clear();
            m_titleCitationList.Clear();

            // A null range gives an empty 項目, so the match below fails and m_請求項番号 stays 0.
            項目領域 = a項目領域;
            if (項目領域 == null)
                項目 = "";
            else
                項目 = 項目領域.Text;

            チャンク.Clear();
            深層チャンク.Clear();

            m_マルチクレーム = false;
            m_マルチクレーム参照 = false;
            m_マルチマルチクレーム = false;
            m_マルチマルチクレーム参照 = false;
            m_連番エラー = false;

            this.m_rx = new System.Text.RegularExpressions.Regex("【請求項(?<number>[０-９]+)】",
                                        System.Text.RegularExpressions.RegexOptions.IgnoreCase |
                                        System.Text.RegularExpressions.RegexOptions.Compiled);

            // Example: 項目 "【請求項１２】" captures "１２", StrConv with Narrow turns it into "12", and
            // int.Parse gives 12; a digit run too long for int makes int.Parse throw
            // OverflowException.
            System.Text.RegularExpressions.Match m = m_rx.Match(項目);
            if (m.Success)
            {
                string 全角数字 = m.Groups["number"].Value;
                if (全角数字.Length > 0)
                    this.m_請求項番号 = int.Parse(
                        Microsoft.VisualBasic.Strings.StrConv
                        (全角数字,Microsoft.VisualBasic.VbStrConv.Narrow, 0)		//Wide～Narrow、
                    );
            }

            引用部分リスト.Clear();
        }

        #endregion

        /// <summary>
        /// 項番が同じかどうかで、段落を追加する。
        /// </summary>
        /// <param name="spParagraph"></param>
        /// <returns></returns>
        public bool addParagraph(SpParagraph spParagraph)
        {
            // Acceptance needs an exact match of 項目名 with this claim's heading text; a false
            // return tells the caller the paragraph belongs to another claim.
            if (spParagraph.項目名 == this.項目 && spParagraph.記載領域 != null)
            {
                this.m_paraList.Add(spParagraph);
                return true;
            }
            return false;
        }

        #region 請求項、段落ごとの処理

        /// <summary>
        /// 段落の記載を形態素解析する（連番チェックのあと）
        /// </summary>
        public void 形態素解析(System.Diagnostics.Stopwatch[] sw)
        {
            if (m_連番エラー)
                return;
            // Passed by ref through every paragraph so the state produced by one paragraph's
            // 句点後の記載 carries into the next.
            bool 句点後の記載段落 = false;
            for (int i = 0; i < this.m_paraList.Count; i++)
            {
                SpParagraph p = this.m_paraList[i];
                p.形態素解析(sw);
                p.句点後の記載(ref 句点後の記載段落);
            }

            //段落を遡り、最初に見つかった発明の名称を請求項の文書に代入する。
            for (int i = this.m_paraList.Count - 1; i >= 0; i--)
            {
                string title = this.m_paraList[i].発明の名称Join(this.m_発明の名称);
                if (this.m_発明の名称.Length == 0)
                    this.m_発明の名称 = title;
            }

        }

        /// <summary>
        /// 表層チャンクを生成
        /// </summary>
        public void 表層チャンク生成()
        {
            // Cleared before the early return so a claim with a sequence error ends with an empty
            // chunk list, and repeated calls do not append twice.
            チャンク.Clear();
            if (m_連番エラー)
                return;
            foreach (SpParagraph p in m_paraList)
            {
                foreach (SpChunk chunk in p.チャンク)
                    チャンク.AddLast(chunk);
            }
        }

        /// <summary>
        /// 請求項の連番チェック
        /// </summary>
        public void 連番チェック()
        {
            // Only acts when the flag was set from outside; it comments on the heading range and
            // shades every paragraph light yellow.
            if (m_連番エラー)
            {
                AddComment項目("請求項が昇順に連続していません。" + 項目, Microsoft.Office.Interop.Word.WdColor.wdColorAutomatic);
                記載マーキング(Microsoft.Office.Interop.Word.WdColor.wdColorLightYellow);
                return;
            }
        }

        /// <summary>
        /// 深層チャンクを生成
        /// </summary>
        public void 深層チャンク生成()
        {
            // Each paragraph builds its own deep chunks first, then they are appended in paragraph
            // order.
            深層チャンク.Clear();
            if (m_連番エラー)
                return;
            foreach (SpParagraph p in m_paraList)
            {
                p.深層チャンク生成();
                foreach (SpChunk chunk in p.深層チャンク)
                    深層チャンク.AddLast(chunk);
            }
        }

        /// <summary>
        /// 深層チャンクをもとに、引用元の請求項に配置されている要素を発見し、
        /// そのチャンクのm_CitationListに引用する請求項番号を格納する。
        /// </summary>
        public void 引用部分解析()
        {
            LinkedListNode<SpChunk> lnode;
            //最初の処理は記号処理のために引用と判定したチャンクを初期化する。
            for (lnode = チャンク.First; lnode != null; lnode = lnode.Next)
            {
                if (lnode.Value.品詞Lint判定("", null, null))
                {
                    lnode.Value.品詞Lint設定("", "", "");
                    if (lnode.Value.m_CitationList.Count > 0)
                        lnode.Value.m_CitationList.Clear();
                }
            }

            //引用元の請求項を解析する/
            LinkedListNode<SpChunk> node = チャンク.First;
            // Each pass either consumes a fixed phrase, handles a 請求項 or 請求の範囲 noun, or steps to
            // the next chunk.
            while (node != null)
            {
                // The phrase branch hands this empty list to 引用先設定, so the noun after such a
                // phrase is tagged with no cited claims.
                List<int> cList = new List<int>();
                cList.Clear();
                //「ことを特徴とする適用除外ビーム総量。」のような前があっても引用にならない文言の時
                if (文字列判定(ref node, "ことを特徴とする", "引用部")
                    || 文字列判定(ref node, "特徴とする", "引用部")
                    || 文字列判定(ref node, "実行させるための", "引用部")
                    || 文字列判定(ref node, "機能させるための", "引用部"))
                {
                    //次に続く「前項記載の」を縮退処理したチャンク（全角表層形）に記号をつける。
                    if (node == null)
                        break;
                    // node is not advanced here; the next pass starts on the chunk just after the
                    // matched phrase.
                    引用先設定(ref node, cList);
                }
                else
                {
                    if (node.Value.isPartOfSpeech("名詞", null, null, null, @"^(請求項|請求の範囲)$"))
                    //引用している部分の検索
                    {
                        // node is passed by ref, so after construction it may point to a different
                        // chunk or null, which the null checks below guard.
                        Citation c = new Citation(ref node);
                        if (c.node請求項 != null)
                        {
                            this.引用部分リスト.Add(c);
                            c.エラーメッセージ設定();
                            foreach (int i in c.m_CitationList)
                            {
                                // i is a 1-based claim number; only claims before this one are
                                // read. Example: claim 5 citing 2 and 3 reads m_請求項[1] and
                                // m_請求項[2], while a citation of 7 is skipped here and reported
                                // later by 引用要素チェック.
                                if (1 <= i && i < this.m_請求項番号
                                    &&
                                    (
                                        this.m_spClaimList.m_請求項[i - 1].m_マルチクレーム
                                        || this.m_spClaimList.m_請求項[i - 1].m_マルチクレーム参照
                                    )
                                )
                                    c.m_マルチクレーム参照 = true;
                                if (1 <= i && i < this.m_請求項番号
                                    &&
                                    (
                                        this.m_spClaimList.m_請求項[i - 1].m_マルチマルチクレーム
                                        || this.m_spClaimList.m_請求項[i - 1].m_マルチマルチクレーム参照
                                    )
                                )
                                    c.m_マルチマルチクレーム参照 = true;
                            }
                            foreach (int i in c.m_CitationList)
                            {
                                //当該請求項がどの請求項を引用しているか
                                if (!this.m_CitationList.Contains(i))
                                    this.m_CitationList.Add(i);
                            }
                            // OR-ing means any single citation in the claim is enough to set each
                            // claim flag.
                            this.m_マルチクレーム |= c.m_マルチクレーム;
                            this.m_マルチクレーム参照 |= c.m_マルチクレーム参照;
                            this.m_マルチマルチクレーム参照 |= c.m_マルチマルチクレーム参照;
                            // A citation that cites several claims and also refers to a
                            // multi-claim becomes a multi-multi citation; this must run before the
                            // next line copies it to the claim.
                            c.m_マルチマルチクレーム |= c.m_マルチクレーム & c.m_マルチクレーム参照;
                            this.m_マルチマルチクレーム |= c.m_マルチマルチクレーム;
                            if (c.m_CitationList.Count > 0)
                            {
                                if (node == null)
                                    break;
                                // On success, continue skips node = node.Next, so the next pass
                                // examines the same node again.
                                if (引用先設定(ref node, c.m_CitationList))
                                    continue;
                            }
                        }
                        else
                        {
                            // A Citation without a 請求項 node is released instead of being stored in
                            // 引用部分リスト.
                            c.Dispose();
                        }
                    }
                    if (node == null)
                        break;
                    node = node.Next;
                }
            }
        }

        /// <summary>
        /// 文字列判定
        /// </summary>
        /// <param name="a_node">判定する文字列の初めのチャンクのノード</param>
        /// <param name="str0">判定する文字列</param>
        /// <param name="a_品詞Lint">品詞Lintの値</param>
        /// <returns>True..一致する / false...一致しない</returns>
        private bool 文字列判定(ref LinkedListNode<SpChunk> a_node, string str0, string a_品詞Lint = "")
        {
            // Concatenates chunk surfaces until the length reaches str0, so a match must end on a
            // chunk boundary. Example: "特徴","と","する" matches "特徴とする", while a chunk "特徴とするが"
            // overshoots the length and fails.
            string s = "";
            for (LinkedListNode<SpChunk> node = a_node; node != null; node = node.Next)
            {
                s += node.Value.全角表層形;
                if (s.Length > str0.Length)
                    return false;
                else if (s.Length < str0.Length)
                {
                    if (str0.Substring(0, s.Length) != s)
                        return false;
                }
                else if (s == str0)
                {
                    // Marks every chunk of the match from the first to the last with a_品詞Lint,
                    // then points a_node at the chunk after the match (possibly null); on any
                    // failure a_node is left unchanged.
                    while (true)
                    {
                        // 引用 or 縮退 表示
                        a_node.Value.品詞Lint設定(a_品詞Lint, "", "");

                        if (a_node == node)
                            break;
                        a_node = a_node.Next;
                    }

                    a_node = node.Next;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 既存の品詞Lintがある場合は、何もせず、名詞の場合のみ引用先と表記を設定する。
        /// </summary>
        /// <param name="a_node">引用先設定を開始するノード</param>
        /// <param name="a_CitationList">引用先候補の請求項番号</param>
        /// <returns>true . . . . . . . . 引用元と引用先の両方を特定できた / false. . . . . .. . 怪しい</returns>
        private bool 引用先設定(ref LinkedListNode<SpChunk> a_node, List<int> a_CitationList)
        {
            // Walks forward to the first noun or alphabet symbol chunk and gives it the caller's
            // list object itself, not a copy; a_node is never moved despite being ref.
            for (LinkedListNode<SpChunk> node = a_node; node != null; node = node.Next)
            {
                if (node != null)
                {
                    if (node.Value.isPartOfSpeech("名詞", null, null, null, null) ||
                        node.Value.isPartOfSpeech("記号", "アルファベット", null, null, null))
                    {
                        // 引用 or 縮退があるSpChunkに引用請求項候補(引用元の請求項を引用)
                        node.Value.m_CitationList = a_CitationList;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 引用要素のチェック
        /// </summary>
        public void 引用要素チェック()
        {
            if (m_連番エラー)
                return;
            // Walks from the end, so the 要素/発明の名称 chunk nearest the end sets m_発明の名称 when it is
            // still empty.
            for (LinkedListNode<SpChunk> node = 深層チャンク.Last; node != null; node = node.Previous)
            {
                //名詞が引用元と引用する請求項で一致しているか
                if (node.Value.品詞Lint判定("", null, null))
                {
                    string wrongItem = "";
                    // Example: a chunk citing 1 and 2 whose surface differs from both claims'
                    // names builds "1,2," and, after trimming, appends ":発明の名称または要素が請求項1,2と相違".
                    foreach (int i in node.Value.m_CitationList)
                    {
                        if (1 <= i && i < this.m_請求項番号 && m_spClaimList.m_請求項[i - 1].m_発明の名称 != node.Value.全角表層形)
                            wrongItem += i + ",";
                    }
                    if (wrongItem.Length > 0)
                    {
                        wrongItem = wrongItem.Substring(0, wrongItem.Length - 1);
                        node.Value.エラーメッセージ += ":発明の名称または要素が請求項" + wrongItem + "と相違";
                    }
                }
                //プリアンブルの発明の名称は１回に限り1つだけ記載がある。
                if (node.Value.品詞Lint判定("要素", "発明の名称", null))
                {
                    //発明の名称が引用している請求項
                    foreach (int i in node.Value.m_CitationList)
                        if (!this.m_titleCitationList.Contains(i))
                            this.m_titleCitationList.Add(i);
                    if (this.m_発明の名称.Length == 0)
                    {
                        this.m_発明の名称 = node.Value.全角表層形;
                    }
                    else
                    {
                        if (this.m_発明の名称 != node.Value.全角表層形)
                            node.Value.エラーメッセージ += ":プリアンブルには「" + this.m_発明の名称 + "」を記載";
                    }
                }

                //引用元の請求項が数値の範囲外を指していないか
                if (node.Value.品詞Lint判定("引用部", "請求項", null))
                {
                    if (node.Value.m_CitationList.Count > 0)
                    {
                        string wrongHead = "";
                        foreach (int i in node.Value.m_CitationList)
                        {
                            // Numbers below 1 or not below this claim's own number are invalid; in
                            // claim 3 a chunk citing 3 and 5 gets "引用する項番号3,5が不正".
                            if (i < 1 || this.m_請求項番号 <= i)
                                wrongHead = wrongHead + i + ",";
                        }

                        if (wrongHead != "")
                        {
                            wrongHead = wrongHead.Substring(0, wrongHead.Length - 1);
                            node.Value.エラーメッセージ += ":引用する項番号" + wrongHead + "が不正";
                        }

                        // マルチマルチクレームのエラーメッセージ設定
                        if (m_マルチマルチクレーム)
                            node.Value.エラーメッセージ += ":マルチマルチクレーム";
                        else 
                            if (m_マルチマルチクレーム参照)
                            node.Value.エラーメッセージ += ":マルチマルチクレーム参照";
                    }
                }
            }
        }

        /// <summary>
        /// 発明の名称チェック
        /// </summary>
        /// <param name="aエラーメッセージ"></param>
        public void 発明の名称チェック(string aエラーメッセージ)
        {
            if (m_連番エラー)
                return;
            // Appends the caller's message unchanged to every 要素/発明の名称 deep chunk.
            for (LinkedListNode<SpChunk> node = 深層チャンク.First; node != null; node = node.Next)
            {
                if (node.Value.品詞Lint判定("要素", "発明の名称", null))
                {
                    node.Value.エラーメッセージ += aエラーメッセージ;
                }
            }
        }

        /// <summary>
        /// 前記チェック
        /// </summary>
        public void 前記チェック()
        {
            if (m_連番エラー)
                return;
            string 前記状態 = "";
            // First pass turns every 非要素 chunk into a 要素/単独 element so the second pass checks it
            // like any other element.
            for (LinkedListNode<SpChunk> node = 深層チャンク.First; node != null; node = node.Next)
            {
                if (node.Value.品詞Lint == "非要素")
                    node.Value.品詞Lint設定("要素", "単独", null);
            }

            // 前記状態 is set by a 前記 chunk and stays set until an element chunk clears it, so one 前記
            // covers the element chunks that follow it.
            for (LinkedListNode<SpChunk> node = 深層チャンク.First; node != null;)
            {
                switch (node.Value.品詞Lint)
                {
                    case "前記":
                        前記状態 = "前記";
                        break;
                    case "要素":
                        {
                            string 前記付き名詞 = node.Value.全角表層形;
                            // An element also counts as 被前記 when the chunk before it (CPrevious)
                            // is 被前記, which carries the marking along a run of element chunks.
                            if (前記状態 == "前記" || (node.Value.CPrevious != null && node.Value.CPrevious.品詞Lint2 == "被前記"))
                            {
                                node.Value.品詞Lint2 = "被前記";
                                int iState = 先行詞状態探索(node, 前記付き名詞);

                                node.Value.先行詞状態 = iState;
                                // The low bits mean clFirst no antecedent, clSecond exactly one,
                                // and anything higher two or more, as produced by 先行詞カウント.
                                switch (iState & 0x07)
                                {
                                    case clFirst:
                                        //先行詞が１つもないとき
                                        node.Value.先行詞状態 |= SpClaim.clError | clZenki;
                                        // When the noun has an entry, the message is replaced
                                        // rather than appended, so it reads e.g. "(1,2):前記されていない".
                                        if (dic要素表.ContainsKey(前記付き名詞))
                                            node.Value.エラーメッセージ = "(" + dic要素表[前記付き名詞] + ")";
                                        node.Value.エラーメッセージ += ":前記されていない";
                                        break;
                                    case clSecond:
                                        //先行詞が１つ存在するとき
                                        node.Value.先行詞状態 |= SpClaim.clZenki;
                                        break;
                                    case clAfterSecond:
                                    default:
                                        //先行詞が複数存在するとき
                                        node.Value.先行詞状態 |= SpClaim.clZenki;
                                        node.Value.先行詞状態 |= SpClaim.clWarning;
                                        break;
                                }
                                // 前記状態 is cleared only when the chunk has no Parent or its surface
                                // equals the Parent's; otherwise the next element is still treated
                                // as 被前記.
                                if (node.Value.Parent == null || node.Value.全角表層形 == node.Value.Parent.全角表層形)
                                    前記状態 = "";
                            }
                            break;
                        }
                }
                node = node.Next;
            }
        }

        /// <summary>
        /// 引用元の引用先をたどり、前記付き名詞に対する先行詞の数を毎回カウントする。
        /// </summary>
        ///<param name="node">当該請求項の深層チャンクの最後尾。　これを使って前方探索していく。</param>
        ///<param name="前記付き名詞">前記付き名詞の全角表層形</param>
        /// <returns>先行詞を含む状態</returns>
        private int 先行詞状態探索(LinkedListNode<SpChunk> node, string 前記付き名詞)
        {
            // Starts at clFirst, so with no in-range cited claim the count within this claim
            // begins at zero antecedents.
            int iState = clFirst;
            int iStateMin = clAfterSecond;
            int iStateMask = 0;

            bool AfterRecursive = false;
            string stemList = "";

            // For each cited earlier claim, the search recurses on that claim's deep chunks from
            // their last node, and that call also marks and records in that claim's own chunks and
            // dic要素表.
            foreach (int i in this.m_CitationList)
            {
                if (1 <= i && i < this.m_請求項番号)
                {
                    SpClaim sc = this.m_spClaimList.m_請求項[i - 1];
                    AfterRecursive = true;
                    iState = sc.先行詞状態探索(sc.深層チャンク.Last, 前記付き名詞);
                    // Keeps the smallest count over all cited claims. Example: the noun once in
                    // claim 1 (clSecond) but absent in claim 2 (clFirst) gives clFirst, and "2,"
                    // goes into stemList.
                    if (iStateMin > (iState & 0x07))
                        iStateMin = iState & 0x07;
                    if ((iState & 0x07) == clFirst) //先行詞が１つもない時
                    {
                        if (sc.dic要素表.ContainsKey(前記付き名詞)
                            && sc.dic要素表[前記付き名詞].Length > 0)
                            stemList += "(" + sc.dic要素表[前記付き名詞] + ")";
                        stemList += i + ",";
                    }
                    // Only the 前記 and error bits are merged from the cited claims; their other
                    // bits are dropped.
                    iStateMask |= iState & (SpClaim.clZenki | SpClaim.clError);
                }
            }
                //前記処理（引用設定）が行われていない
                if (!AfterRecursive)
                    iState = 先行詞カウント(node, 前記付き名詞, iState);
                else
                {
                    // The merged flags and minimum count become the starting state before this
                    // claim's own chunks up to node are counted.
                    iState = iStateMask | iStateMin;
                    //つぶやきはsc.先行詞カウントを呼んだあとで
                    iState = 先行詞カウント(node, 前記付き名詞, iState);
                }
            
            // Example: absent in claims 1 and 2, neither of which has an entry, gives "1,2",
            // stored under the noun for 前記チェック.
            if (stemList.Length > 0)
            {
                stemList = stemList.Substring(0, stemList.Length - 1);
                if (dic要素表.ContainsKey(前記付き名詞))
                    dic要素表[前記付き名詞] = stemList;
                else
                    dic要素表.Add(前記付き名詞, stemList);
            }
            return iState;
        }

        /// <summary>
        /// 先行詞をカウントする。
        /// </summary>
        /// <param name="node"></param>
        /// <param name="前記付き名詞"></param>
        /// <param name="iState"></param>
        /// <returns></returns>
        private int 先行詞カウント(LinkedListNode<SpChunk> node, string 前記付き名詞, int iState)
        {
            // First walks back from node to the nearest chunk with the same surface tagged 先行詞 or
            // 被前記 and a non-zero 先行詞状態, taking its state plus one; without one, nodeSub stops on
            // the first chunk.
            LinkedListNode<SpChunk> nodeSub = node;
            for (; nodeSub != null; nodeSub = nodeSub.Previous)
            {
                if (前記付き名詞 == nodeSub.Value.全角表層形
                    && ((nodeSub.Value.品詞Lint判定("要素", "*", "先行詞")
                          || nodeSub.Value.品詞Lint判定("要素", "*", "被前記"))))
                {
                    if (nodeSub.Value.先行詞状態 != 0)
                    {
                        iState = nodeSub.Value.先行詞状態;
                        iState = CountUp(iState);
                        break;
                    }
                }
                if (nodeSub.Previous == null)
                    break;
            }
            // Then walks forward up to but not including node, marking each matching element as
            // 先行詞 with the current count and counting up. Example: from clFirst, two matches get
            // clFirst and clSecond (the second also clWarning) and clAfterSecond is returned.
            for (; nodeSub != node; nodeSub = nodeSub.Next)
            {
                if (前記付き名詞 == nodeSub.Value.全角表層形
                    && ((nodeSub.Value.品詞Lint判定("要素", "*", "")))
                   )
                {
                    // A zero state is first lifted to clFirst so the chunk is never marked with a
                    // count of zero.
                    if (iState == 0)
                        iState = CountUp(iState);
                    nodeSub.Value.品詞Lint2 = "先行詞";
                    nodeSub.Value.先行詞状態 &= ~0x07;
                    nodeSub.Value.先行詞状態 |= clAntecedentBasis;
                    nodeSub.Value.先行詞状態 |= iState & 0x07;
                    if ((iState & 0x06) != 0)
                        nodeSub.Value.先行詞状態 |= clWarning;
                    iState = CountUp(iState);
                }
            }
            return iState;
        }

        /// <summary>
        /// 先行詞の数カウントを1プラスして、7以上になってしまわないように制限する。
        /// </summary>
        /// <param name="iState"></param>
        /// <returns></returns>
        private int CountUp(int iState)
        {
            // Only the low three bits change and the other flags are kept: 0 goes to clFirst,
            // clFirst to clSecond, and clSecond or clAfterSecond to clAfterSecond.
            switch (iState & 0x07)
            {
                case 0x00:
                    iState &= ~0x07;
                    iState |= clFirst; //青色
                    break;
                case clFirst:
                    iState &= ~0x07;
                    iState |= clSecond; //緑色
                    break;
                case clAfterSecond:
                default:
                    iState &= ~0x07;
                    iState |= clAfterSecond;
                    break;
            }
            return iState;
        }

        /// <summary>
        /// 深層チャンクの判定結果を表層チャンクに反映する
        /// </summary>
        public void 深層から表層へ()
        {
            // Lint values are copied only when a surface chunk has exactly one deep form; error
            // messages from all deep forms are appended, and the citation list ends as the last
            // deep form's list object.
            for (LinkedListNode<SpChunk> node = チャンク.First; node != null; node = node.Next)
            {
                foreach (SpChunk c in node.Value.chunk深層形リスト)
                {
                    if (node.Value.chunk深層形リスト.Count == 1)
                    {
                        node.Value.品詞Lint = c.品詞Lint;
                        node.Value.品詞Lint1 = c.品詞Lint1;
                        node.Value.品詞Lint2 = c.品詞Lint2;
                        node.Value.先行詞状態 = c.先行詞状態;
                    }
                    node.Value.エラーメッセージ += c.エラーメッセージ;
                    node.Value.m_CitationList = c.m_CitationList;
                }
            }
        }

        #endregion

        /// <summary>
        /// Does nothing when 項目領域 is null, because AddComment skips null ranges.
        /// </summary>
        public void AddComment項目(string msg, Microsoft.Office.Interop.Word.WdColor wdColor)
        {
            AddComment(this.項目領域, msg, wdColor);
        }

        public void 記載マーキング(Microsoft.Office.Interop.Word.WdColor wdColor)
        {
            foreach (SpParagraph p in m_paraList)
            {
                // 無地
                p.記載領域.Shading.Texture = Microsoft.Office.Interop.Word.WdTextureIndex.wdTextureNone;
                // 文字の色
                p.記載領域.Shading.ForegroundPatternColor = Microsoft.Office.Interop.Word.WdColor.wdColorAutomatic;
                // 背景色設定
                p.記載領域.Shading.BackgroundPatternColor = wdColor;
            }
        }

        /// <summary>
        /// コメント付箋をつけ、背景色を設定する
        /// </summary>
        /// <param name="range"></param>
        /// <param name="msg"></param>
        /// <param name="wdColor"></param>
        public void AddComment(Microsoft.Office.Interop.Word.Range range, string msg, Microsoft.Office.Interop.Word.WdColor wdColor)
        {
            // Shades the range plainly in the given color and then adds a Word comment with the
            // author set to "AppLint".
            if (range != null)
            {
                // 無地
                range.Shading.Texture = Microsoft.Office.Interop.Word.WdTextureIndex.wdTextureNone;
                // 文字の色
                range.Shading.ForegroundPatternColor = Microsoft.Office.Interop.Word.WdColor.wdColorAutomatic;
                // 背景色設定
                range.Shading.BackgroundPatternColor = wdColor;
                Microsoft.Office.Interop.Word.Comment Comment = this.wDocument.Comments.Add(range, msg);
                Comment.Author = "AppLint";
            }
        }

        #region IDisposable Support
        /// <summary>
        /// Clears only the three lists; disposedValue makes every call after the first do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    this.m_paraList.Clear();
                    this.m_CitationList.Clear();
                    this.m_titleCitationList.Clear();
                }
                disposedValue = true;
            }
        }

        bool disposedValue = false;

        // このコードは、破棄可能なパターンを正しく実装できるように追加されました。
        public void Dispose()
        {
            // コードを変更しないでください。クリーンアップ コードを上の Dispose(bool disposing) に記述します。
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

    }
}
