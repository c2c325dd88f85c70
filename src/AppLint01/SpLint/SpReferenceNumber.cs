/*
 * Builds a reference-number candidate from consecutive text chunks and scores it with a
 * ReferenceNumber evaluator over the joined full-width text. addEval tries appending one or two
 * chunks and changes no state. add appends them, replaces the evaluator and updates score and
 * Count. Dispose releases the current evaluator.
 */
using System;

namespace AppLint01.SpLint
{
    internal class SpReferenceNumber : IDisposable
    {
        #region IDisposable Support
        private bool disposedValue = false;        // 重複する呼び出しを検出するには

        /// <summary>
        /// The evaluator for the current m_ReferenceNumber, owned by this object. add disposes it
        /// and creates a new one, and Dispose releases the last one.
        /// </summary>
        private ReferenceNumber eval符号;

        public string m_ReferenceNumber { get; set; }

        /// <summary>
        /// Holds SpChunk tos* bit flags, OR'd together from every chunk joined so far.
        /// </summary>
        public int typeOfStr { get; set; }

        public int score { get; set; }
        /// <summary>
        /// Starts at 1 for the constructor's chunk and rises by one per add call, so a pair passed
        /// to add counts once.
        /// </summary>
        public int Count { get; set; }

        public SpReferenceNumber(SpChunk achunk)
        {
            score = 0;
            Count = 1;
            typeOfStr = achunk.typeOfStr;
            m_ReferenceNumber = achunk.全角表層形;
            eval符号 = new ReferenceNumber(m_ReferenceNumber);
            score = eval符号.score;
                
        }
        public bool addEval(SpChunk achunk, SpChunk achunk2 = null)
        {
            // A token with padding, or with kanji, katakana, Cyrillic or hiragana, ends the candidate before
            // the text is evaluated.
            if (achunk.padding.Length > 0 || (achunk.typeOfStr & (SpChunk.tosKanji | SpChunk.tosKatakana | SpChunk.tosCyrillic | SpChunk.tosHiragana))!= 0)
            {
                return false;
            }
            if (achunk2 != null)
            {
                if (achunk2.padding.Length > 0 || (achunk2.typeOfStr & (SpChunk.tosKanji | SpChunk.tosKatakana | SpChunk.tosCyrillic | SpChunk.tosHiragana)) != 0)
                {
                    return false;
                }
            }
            // When the candidate so far is only digits, a counter-suffix noun of two or more
            // characters is not joined.
            if (typeOfStr == SpChunk.tosNumber &&
                    achunk.isPartOfSpeech("名詞", "接尾", "助数詞") &&
                    achunk.表層形.Length >= 2)
            {
                return false;
            }
            // 評価に追加して評価した結果をワークしておく
            string xs = m_ReferenceNumber + achunk.表層形;
            if (achunk2!=null)
            {
                xs += achunk2.表層形;
            }
            using (var xeval = new ReferenceNumber(xs))
            {
                // Only a score of exactly zero rejects the join. The trial evaluator is disposed
                // when the using block ends.
                if (xeval.score==0)
                {
                    return false;
                }
            }

            return true;

        }

        public void add(SpChunk achunk,SpChunk achunk2 = null)
        {
            // Once a non-numeric chunk joins, typeOfStr no longer equals tosNumber, and the
            // counter-suffix rule in addEval stops applying.
            typeOfStr |=  achunk.typeOfStr;
            m_ReferenceNumber += achunk.全角表層形;
            if (achunk2 != null)
            {
                m_ReferenceNumber += achunk2.全角表層形;
            }
            eval符号.Dispose();
            eval符号 = new ReferenceNumber(m_ReferenceNumber);
            score = eval符号.score;
            Count++;
        }

        public bool 判定詳細()
        {
            // A score of zero or below gives false.
            if (score > 0)
            {
                return true;
            }

            return false;

        }

        public int 判定スコア()
        {
            score = eval符号.score;
            return score;
        }

        // 符号パターンを求める
        public string 符号パターン()
        {
            return eval符号.符号パターン();
        }
        protected virtual void Dispose(bool disposing)
        {
            // This guard makes a second Dispose call do nothing, so eval符号 is released only once.
            if (!disposedValue)
            {
                if (disposing)
                {
                    eval符号.Dispose();
                }

               
                disposedValue = true;
            }
        }
       
        public void Dispose()
        {
            // このコードは、破棄可能なパターンを正しく実装できるように追加されました。
            Dispose(true);
            GC.SuppressFinalize(this);
        } 
        #endregion
    }
}
