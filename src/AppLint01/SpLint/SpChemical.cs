/*
 * Recognizes chemical formulas written in full-width letters and digits across a run of text
 * chunks. A first chunk builds the object, and each later chunk from add is appended to the
 * formula text. The joined text is split again by 元素分解 into element and bracket tokens in
 * m_elementList, and 判定スコア scores those tokens. At 10000 or more, node反映 raises each chunk's
 * score化学式 and re-tags noun chunks as Latin alphabet symbols. Chunks containing kanji, kana, Greek
 * or Cyrillic reject the formula. addEval tests a single chunk without changing the chunk list.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace AppLint01.SpLint
{
    class SpChemical : IDisposable
    {
        /// <summary>
        /// Chunks whose text forms m_ChemFormula, in the order they were added; node反映 updates each
        /// of them once the score passes.
        /// </summary>
        public List<SpChunk> m_ChunkList = new List<SpChunk>();
        /// <summary>
        /// Tokens from the last successful split of m_ChemFormula, emptied by any failed split;
        /// 判定スコア reads only this list.
        /// </summary>
        public List<string> m_elementList = new List<string>();
        /// <summary>
        /// Joined full-width surface text of the chunks, set to an empty string whenever a chunk is
        /// rejected.
        /// </summary>
        public string m_ChemFormula { get; set; }
        /// <summary>
        /// Bit flags of the character kinds seen; add ORs each chunk's flags in, so a kind never
        /// drops out once seen.
        /// </summary>
        public int typeOfStr { get; set; }
        /// <summary>
        /// Last value 判定スコア gave node反映, or -1 set by the constructor for a rejected first chunk;
        /// node反映 treats 10000 or more as a formula.
        /// </summary>
        public int score { get; set; }
        public int m_elementLength { get; set; }

        public SpChemical(SpChunk achunk)
        {
            // The chunk is kept in m_ChunkList even when it is rejected below.
            m_ChunkList.Add(achunk);
            m_elementList.Clear();
            m_ChemFormula = achunk.全角表層形;
            typeOfStr = achunk.typeOfStr;
            // A chunk with kanji, kana, Greek or Cyrillic cannot start a formula. Its score is set to
            // -1, which is below any value node反映 can produce.
            if ((typeOfStr & (SpChunk.tosKanji | SpChunk.tosKatakana | SpChunk.tosGreek | SpChunk.tosCyrillic | SpChunk.tosHiragana)) != 0)
            {
                m_elementList.Clear();
                m_ChemFormula = "";
                score = -1;
            }
            else if (元素分解(m_ChemFormula, m_elementList) == false)
            {
                // A failed split leaves score at its default of 0.
                m_elementList.Clear();
                m_ChemFormula = "";
            }
            else
            {
                // 元素分解 has just filled m_elementList, which node反映 scores; a chunk reading Ｈ２Ｏ
                // splits into Ｈ２ and Ｏ and scores 6000 + 5000 = 11000.
                node反映();
            }
        }

        /// <summary>
        /// typeOfStr is combined with OR, so once a chunk carries one of those kinds, every later add
        /// returns here. That chunk is not appended. The formula text grows across chunks and is
        /// split again from scratch each time.
        /// </summary>
        public void add(SpChunk achunk)
        {
            typeOfStr |= achunk.typeOfStr;
            if ((typeOfStr & (SpChunk.tosKanji | SpChunk.tosKatakana | SpChunk.tosGreek | SpChunk.tosCyrillic | SpChunk.tosHiragana)) != 0)
            {
                m_elementList.Clear();
                m_ChemFormula = "";
                return;
            }
            m_ChunkList.Add(achunk);
            // If the joined text fails to split, the text and its chunks are reset. The next add
            // then starts again from that chunk alone.
            m_ChemFormula += achunk.全角表層形;
            // The whole joined text is split again, replacing m_elementList; Ｎａ followed by Ｃｌ
            // gives the tokens Ｎａ and Ｃｌ, 7000 + 7000 = 14000.
            if (元素分解(m_ChemFormula, m_elementList) == false)
            {
                m_elementList.Clear();
                m_ChemFormula = "";
                m_ChunkList.Clear();
            }
            else
            {
                node反映();
            }
        }

        /// <summary>
        /// A lone element token with no count scores only 5000 or 7000, so passing needs a count,
        /// as in Ｎａ２ (12000), or a second element.
        /// </summary>
        public void node反映()
        {
            score = 判定スコア();
            if (score >= 10000)
            {
                foreach (SpChunk chunk in m_ChunkList)
                {
                    // score化学式 only rises: a lower score leaves the chunk's earlier, higher value
                    // in place.
                    if (score > chunk.score化学式)
                    {
                        chunk.score化学式 = score;
                    }
                    // Only chunks tagged as nouns are re-tagged; other parts of speech keep their
                    // tags.
                    if (chunk.isPartOfSpeech("名詞"))
                    {
                        chunk.品詞設定("記号", "アルファベット", "ラテン");
                    }
                }
            }
        }

        /// <summary>
        /// Checks that achunk alone is of an allowed kind and splits into tokens, without adding
        /// it. The split goes to a throwaway list, so on success the formula text, element list and
        /// chunk list stay as they were; on failure the text and element list are cleared but the
        /// chunk list is not.
        /// </summary>
        public bool addEval(SpChunk achunk)
        {
            if ((achunk.typeOfStr & (SpChunk.tosKanji | SpChunk.tosKatakana | SpChunk.tosGreek | SpChunk.tosCyrillic | SpChunk.tosHiragana)) != 0)
            {
                m_elementList.Clear();
                m_ChemFormula = "";
                return false;
            }
            else if (元素分解(achunk.全角表層形, null) == false)
            {
                m_elementList.Clear();
                m_ChemFormula = "";
                return false;
            }

            return true;
        }

        /// <summary>
        /// 化学式の要素へ正規表現を使って切り分ける
        /// </summary>
        private Regex re化学式 = new Regex(@"^(?:[Ａ-Ｚ][ａ-ｚ]?[０-９]*|（|）|［|］|ｎ|[０-９]+)", RegexOptions.Compiled);

        /// <summary>
        /// 化学式分解
        /// </summary>
        public bool 元素分解(string a_Formula, List<string> aElementList = null)
        {
            // Returns true with the tokens in aElementList only when the whole string is consumed;
            // an empty string gives true and an empty list. With a null list the tokens go to a
            // local list and are discarded, which addEval relies on.
            bool ret = true;
            if (aElementList == null)
            {
                aElementList = new List<string>();
            }
            // The caller's list is cleared first, so on success it holds only tokens from this
            // string.
            aElementList.Clear();
            Match m;
            while (a_Formula.Length > 0) //メインロジック
            {
                // The pattern is anchored at the start and each alternative consumes at least one
                // character, so every pass shortens the string and the loop ends. An uppercase
                // letter takes one optional lowercase letter and all following digits: Ｃｏ２Ｈ splits
                // as Ｃｏ２ and Ｈ, while ＣＯ splits as Ｃ and Ｏ. A bare digit run becomes its own token
                // only where no letter precedes it, such as after a bracket.
                m = re化学式.Match(a_Formula);
                if (m.Success)
                {
                    aElementList.Add(m.Value);
                    a_Formula = a_Formula.Substring(m.Length);
                    continue;
                }
                // A character no alternative can start with, such as a lowercase letter other than
                // ｎ at a token start, fails the whole string and empties the list.
                ret = false;
                aElementList.Clear();
                break;
            }
            return ret;
        }

        /// <summary>
        /// Sums points per token and returns 0 as soon as a token is rejected. Opening brackets add
        /// 4000, a ２, ３ or ｎ after a closing bracket adds 4000, and element tokens add by symbol
        /// and count. Example: （ＣＨ３）２ gives 4000 + 5000 + 6000 + 0 + 4000 = 19000.
        /// </summary>
        public int 判定スコア()
        {
            int score = 0;
            // Works as a stack of unmatched brackets: an opener is appended, and a matching closer
            // removes the last character.
            string 括弧列 = "";
            for (int i = 0; i < m_elementList.Count; i++ )
            {
                string 要素 = m_elementList[i];
                switch (要素)
                {
                    case "（":
                        括弧列 += 要素;
                        score += 4000;
                        break;
                    case "［":
                        括弧列 += 要素;
                        score += 4000;
                        break;
                    case "）":
                        if (括弧列.Length == 0)
                        {
                            括弧列 += 要素;
                        }
                        else
                        {
                            // A closer that does not match the last opener is appended instead,
                            // and closers are never removed, so the string stays non-empty and the
                            // final check returns 0; （］ leaves （］.
                            if (括弧列.Substring(括弧列.Length - 1, 1) == "（")
                            {
                                括弧列 = 括弧列.Substring(0, 括弧列.Length - 1);
                            }
                            else
                            {
                                括弧列 += 要素;
                            }
                        }
                        break;
                    case "］":
                        if (括弧列.Length == 0)
                        {
                            括弧列 += 要素;
                        }
                        else
                        {
                            if (括弧列.Substring(括弧列.Length - 1, 1) == "［")
                            {
                                括弧列 = 括弧列.Substring(0, 括弧列.Length - 1);
                            }
                            else
                            {
                                括弧列 += 要素;
                            }
                        }
                        break;
                    // Only bare tokens reach these cases, since a digit right after a letter
                    // belongs to that element's token. Other bare digits such as ４ or １２ fall to
                    // the default case, find no symbol match and return 0.
                    case "２":
                    case "３":
                    case "ｎ":
                        // A multiplier at the start, or one not following a closing bracket,
                        // rejects the whole formula.
                        if (i == 0) return 0;
                        var 直前要素 = m_elementList[i - 1];
                        if(直前要素 == "）" || 直前要素 == "］")
                        {
                            score += 4000;
                        }
                        else
                        {
                            score = 0;
                            return score;
                        }
                        break;
                    default:
                        var 元素記号 = "";
                        var 原子数 = "";
                        // The symbol is the first two characters unless the second is a digit, and
                        // the rest is the count; char.IsDigit accepts full-width digits as Unicode
                        // decimal digits. Ｆｅ２ gives Ｆｅ and ２, Ｈ１２ gives Ｈ and １２, and Ｃ gives Ｃ
                        // with an empty count.
                        if (m_elementList[i].Length >= 2)
                        {
                            元素記号 = m_elementList[i].Substring(0, 2);
                            if (char.IsDigit(元素記号[1]))
                            {
                                元素記号 = 元素記号.Substring(0, 1);
                            }
                        }
                        else
                        {
                            元素記号 = m_elementList[i];
                        }
                        原子数 = m_elementList[i].Substring(元素記号.Length);
                        switch (元素記号)
                        {
                            // For single-letter symbols, no count adds 5000, a count of ０ or １
                            // rejects the formula, the listed counts add 6000 and any other count
                            // adds 5000.
                            case "Ｃ":
                                switch (原子数)
                                {
                                    case "": score += 5000; break;
                                    case "０": case "１": score = 0; return score;
                                    case "１０": case "２７": case "２": case "３": case "６": score += 6000; break;
                                    default: score += 5000; break;
                                }
                                break;
                            case "Ｈ":
                            case "Ｄ":
                            case "Ｔ":
                                switch (原子数)
                                {
                                    case "": score += 5000; break;
                                    case "０": case "１": score = 0; return score;
                                    case "１２": case "４６": case "２": case "３": case "４": case "５": case "６": case "８": score += 6000; break;
                                    default: score += 5000; break;
                                }
                                break;
                            case "Ｆ":
                                switch (原子数)
                                {
                                    case "": score += 5000; break;
                                    case "０": case "１": score = 0; return score;
                                    case "２": case "３": case "４": case "５": case "６": score += 6000; break;
                                    default: score += 5000; break;
                                }
                                break;
                            case "Ｉ":
                                switch (原子数)
                                {
                                    case "": score += 5000; break;
                                    case "０": case "１": score = 0; return score;
                                    case "２": score += 6000; break;
                                    default: score += 5000; break;
                                }
                                break;
                            case "Ｋ":
                                switch (原子数)
                                {
                                    case "": score += 5000; break;
                                    case "０": case "１": score = 0; return score;
                                    case "２": case "３": case "４": score += 6000; break;
                                    default: score += 5000; break;
                                }
                                break;
                            case "Ｎ":
                                switch (原子数)
                                {
                                    case "": score += 5000; break;
                                    case "０": case "１": score = 0; return score;
                                    case "２": case "３": score += 6000; break;
                                    default: score += 5000; break;
                                }
                                break;
                            // Ｏ２ scores 8000, the highest value any single-letter token gets.
                            case "Ｏ":
                                switch (原子数)
                                {
                                    case "": score += 5000; break;
                                    case "０": case "１": score = 0; return score;
                                    case "２": score += 8000; break;
                                    case "３": case "４": case "５": case "７": score += 6000; break;
                                    default: score += 5000; break;
                                }
                                break;
                            case "Ｐ":
                                switch (原子数)
                                {
                                    case "": score += 5000; break;
                                    case "０": case "１": score = 0; return score;
                                    case "２": score += 6000; break;
                                    default: score += 5000; break;
                                }
                                break;
                            case "Ｓ": case "Ｕ": case "Ｖ": case "Ｗ": case "Ｙ":
                                switch (原子数)
                                {
                                    case "": score += 5000; break;
                                    case "０": case "１": score = 0; return score;
                                    case "２": score += 6000; break;
                                    default: score += 5000; break;
                                }
                                break;

                            // Two-letter symbols score higher: 7000 bare and 12000 with ２ or ３, so
                            // one token such as Ｎａ２ clears 10000 by itself.
                            case "Ａｌ": case "Ａｃ": case "Ａｇ": case "Ａｍ": case "Ａｒ": case "Ａｓ": case "Ａｔ": case "Ａｕ":
                            case "Ｂａ": case "Ｂｅ": case "Ｂｈ": case "Ｂｉ": case "Ｂｋ": case "Ｂｒ": 
                            case "Ｃａ": case "Ｃｄ": case "Ｃｅ": case "Ｃｆ": case "Ｃｌ": case "Ｃｍ": case "Ｃｎ": case "Ｃｏ": case "Ｃｒ": case "Ｃｓ": case "Ｃｕ":
                            case "Ｄｂ": case "Ｄｓ": case "Ｄｙ":

                            case "Ｅｒ": case "Ｅｓ": case "Ｅｕ":
                            case "Ｆｅ": case "Ｆｌ": case "Ｆｍ": case "Ｆｒ":
                            case "Ｇａ": case "Ｇｄ": case "Ｇｅ":
                            case "Ｈｅ": case "Ｈｆ": case "Ｈｇ": case "Ｈｏ": case "Ｈｓ":
                            case "Ｉｎ": case "Ｉｒ":
                            case "Ｋｒ":
                            case "Ｌａ": case "Ｌｉ": case "Ｌｒ": case "Ｌｕ": case "Ｌｖ":
                            case "Ｍｃ": case "Ｍｄ": case "Ｍｇ": case "Ｍｎ": case "Ｍｏ": case "Ｍｔ":
                            case "Ｎａ": case "Ｎｂ": case "Ｎｄ": case "Ｎｅ": case "Ｎｈ": case "Ｎｉ": case "Ｎｏ": case "Ｎｐ":
                            case "Ｏｓ": case "Ｏｇ":
                            case "Ｐａ": case "Ｐｂ": case "Ｐｄ": case "Ｐｍ": case "Ｐｏ": case "Ｐｒ": case "Ｐｔ": case "Ｐｕ":
                            case "Ｒａ": case "Ｒｂ": case "Ｒｄ": case "Ｒｅ": case "Ｒｆ": case "Ｒｇ": case "Ｒｈ": case "Ｒｎ": case "Ｒｕ":
                            case "Ｓｂ": case "Ｓｃ": case "Ｓｅ": case "Ｓｇ": case "Ｓｉ": case "Ｓｍ": case "Ｓｎ": case "Ｓｒ":
                            case "Ｔａ": case "Ｔｂ": case "Ｔｃ": case "Ｔｅ": case "Ｔｈ": case "Ｔｉ": case "Ｔｌ": case "Ｔｍ": case "Ｔｓ":
                            case "Ｘｅ":
                            case "Ｙｂ":
                            case "Ｚｎ": case "Ｚｒ":
                                switch (原子数)
                                {
                                    case "": score += 7000; break;
                                    case "０": case "１": score = 0; return score;
                                    case "２": case "３": score += 12000; break;
                                    default: score += 5000; break;
                                }
                                break;
                            // Any symbol not listed, including single letters such as Ｂ or Ｅ,
                            // rejects the formula.
                            default: score = 0; return score;
                        }
                        break;
                }
            }
            // Unclosed openers or unmatched closers zero the score after the loop, so （ＮａＣｌ,
            // summed as 4000 + 7000 + 7000, still returns 0.
            if (括弧列.Length != 0)
            {
                score = 0;
            }
            return score;
        }

        #region IDisposableインターフェイスの実装

        /// <summary>
        /// Set on the first Dispose, so later calls find it true and do nothing more.
        /// </summary>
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
