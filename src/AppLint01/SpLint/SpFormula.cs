/*
 * Decides whether a run of chunks forms a formula. Each add appends the next chunk's full-width
 * text to m_Formula and re-splits the whole string with 項分解. Any character outside letters,
 * digits, operators and brackets resets the state. Otherwise node反映 scores the terms with 判定スコア
 * and, from 10000 up, raises score数式 of every collected chunk.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace AppLint01.SpLint
{
    /// <summary>
    /// 数式判定クラス
    /// 英字、数字、括弧、演算子の並びで、項と項の間に演算子があるもの（例：ｙ＝ａｘ＋ｂ）を数式とし、
    /// チャンクの score数式 を上げる。10000 以上が数式。
    /// </summary>
    class SpFormula : IDisposable
    {
        public List<SpChunk> m_ChunkList = new List<SpChunk>();
        public List<string> m_termList = new List<string>();
        public string m_Formula { get; set; }
        public int score { get; set; }

        public SpFormula(SpChunk achunk)
        {
            m_ChunkList.Add(achunk);
            m_termList.Clear();
            m_Formula = achunk.全角表層形;
            // On failure here m_ChunkList keeps the chunk, whereas add also empties the chunk
            // list.
            if (項分解(m_Formula, m_termList) == false)
            {
                m_termList.Clear();
                m_Formula = "";
            }
            else
            {
                node反映();
            }
        }

        /// <summary>
        /// 次のチャンクを数式に連結し、数式ならチャンクに反映する。
        /// </summary>
        public void add(SpChunk achunk)
        {
            m_ChunkList.Add(achunk);
            m_Formula += achunk.全角表層形;
            if (項分解(m_Formula, m_termList) == false)
            {
                m_termList.Clear();
                m_Formula = "";
                // After a reset m_Formula is empty, so the next add starts a new formula from that
                // chunk's text alone.
                m_ChunkList.Clear();
            }
            else
            {
                node反映();
            }
        }

        public void node反映()
        {
            score = 判定スコア();
            if (score >= 10000)
            {
                // score数式は上げるだけ（複数の数式の候補に含まれるチャンクは最大のスコアを保つ）
                foreach (SpChunk chunk in m_ChunkList)
                {
                    if (score > chunk.score数式)
                    {
                        chunk.score数式 = score;
                    }
                }
            }
        }

        /// <summary>
        /// このチャンクが数式の続きになれるか（英字、数字、括弧、演算子だけでできているか）
        /// </summary>
        public bool addEval(SpChunk achunk)
        {
            // A null list makes 項分解 use a scratch list, so a chunk that passes leaves the current
            // terms as they are.
            if (項分解(achunk.全角表層形, null) == false)
            {
                m_termList.Clear();
                m_Formula = "";
                return false;
            }
            return true;
        }

        /// <summary>
        /// 数式の項（英字の並び、数値）、演算子、括弧へ正規表現を使って切り分ける
        /// </summary>
        private Regex re数式 = new Regex(@"^(?:[Ａ-Ｚａ-ｚΑ-Ωα-ω]+|[０-９]+(?:．[０-９]+)?|[＝＋－−×÷／＜＞≦≧≠±・＊＾]|[（）［］｛｝])", RegexOptions.Compiled);

        private const string 演算子 = "＝＋－−×÷／＜＞≦≧≠±・＊＾";
        private const string 括弧開 = "（［｛";
        private const string 括弧閉 = "）］｝";

        /// <summary>
        /// 数式分解
        /// </summary>
        public bool 項分解(string a_Formula, List<string> aTermList = null)
        {
            bool ret = true;
            if (aTermList == null)
            {
                aTermList = new List<string>();
            }
            aTermList.Clear();
            Match m;
            while (a_Formula.Length > 0)
            {
                // The pattern is anchored, so each match consumes a prefix: a run of letters, a
                // number with an optional full-width decimal point, one operator or one bracket.
                // ｙ＝ａｘ＋ｂ splits into ｙ, ＝, ａｘ, ＋, ｂ. An empty string gives an empty list and true,
                // which scores -1.
                m = re数式.Match(a_Formula);
                if (m.Success)
                {
                    aTermList.Add(m.Value);
                    a_Formula = a_Formula.Substring(m.Length);
                    continue;
                }
                // Any other character, such as a kanji or a half-width letter, fails the whole
                // string and leaves the list empty.
                ret = false;
                aTermList.Clear();
                break;
            }
            return ret;
        }

        /// <summary>
        /// 項分解の結果を採点する。
        /// -1 ... 数式を始められない（項がない、演算子（＋－以外）や閉じ括弧で始まる）
        ///  0 ... まだ数式になっていない（演算子がない、演算子で終わる、括弧が閉じていない）
        /// 10000以上 ... 数式。例：「ｙ＝ａｘ＋ｂ」は項３つ、演算子２つで 10000 + 5 * 1000 = 15000
        /// </summary>
        public int 判定スコア()
        {
            if (m_termList.Count == 0)
                return -1;
            string 先頭項 = m_termList[0];
            if (括弧閉.Contains(先頭項) || (演算子.Contains(先頭項) && 先頭項 != "＋" && 先頭項 != "－" && 先頭項 != "−"))
                return -1;

            int score = 0;
            int n演算子 = 0;
            bool 項の後 = false;      // 直前が項か閉じ括弧
            string 括弧列 = "";        // 開いている括弧の並び
            foreach (string 項 in m_termList)
            {
                if (括弧開.Contains(項))
                {
                    括弧列 += 項;
                    項の後 = false;
                }
                else if (括弧閉.Contains(項))
                {
                    // 対応する括弧開がないか、括弧の中が空か演算子で終わる
                    if (括弧列.Length == 0 || 括弧開.IndexOf(括弧列[括弧列.Length - 1]) != 括弧閉.IndexOf(項) || !項の後)
                        return 0;
                    // The bracket just closed must pair with the last open one by position in 括弧開
                    // and 括弧閉, so （ａ］ and （） both give 0. A closing bracket leaves 項の後 true, so an
                    // operator may follow it.
                    括弧列 = 括弧列.Substring(0, 括弧列.Length - 1);
                }
                else if (演算子.Contains(項))
                {
                    // An operator counts only after a term or a closing bracket. A sign after
                    // another operator or an opening bracket, as in ａ＝－ｂ, is allowed but not
                    // counted.
                    if (項の後)
                    {
                        n演算子++;
                    }
                    else if (項 != "＋" && 項 != "－" && 項 != "−")
                    {
                        // 演算子が続く
                        return 0;
                    }
                    項の後 = false;
                }
                else
                {
                    項の後 = true;
                }
                // Every token adds 1000, brackets included, so （ａ＋ｂ） scores 10000 + 5000 = 15000.
                score += 1000;
            }
            // A run that is still growing, such as ａ＋, scores 0, so its chunks are raised only
            // once a later chunk completes it.
            if (n演算子 == 0 || !項の後 || 括弧列.Length != 0)
                return 0;
            return 10000 + score;
        }

        #region IDisposableインターフェイスの実装

        bool disposedValue;
        //マネージ、アンマネージ両方のリソースを解放
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                disposedValue = true;
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
