/*
 * Groups the claims-section paragraphs into SpClaim objects. A paragraph whose heading matches the
 * claim pattern starts a new claim, and every paragraph from that heading on is handed to the
 * latest claim until the next heading. Disposal disposes each claim and empties the list.
 */
using System;
using System.Collections.Generic;

namespace AppLint01.SpLint
{
    /// <summary>
    /// 請求項リストクラス
    /// 特許請求の範囲の段落を【請求項ｎ】ごとの SpClaim にまとめる。
    /// 請求項ｎは m_請求項[ｎ-1] に置く。
    /// </summary>
    class SpClaimList : IDisposable
    {
        #region フィールド（メンバ変数）の定義

        public List<SpClaim> m_請求項 = new List<SpClaim>();          //請求項の並び（請求項１が先頭）

        private System.Text.RegularExpressions.Regex m_rx;            ///<s> 正規表現</s>

        private Microsoft.Office.Interop.Word.Document wDocument;      //Wordのドキュメントを管理するオブジェクトへの参照（ComObject）

        #endregion

        #region コンストラクタ

        public SpClaimList(Microsoft.Office.Interop.Word.Document aDocument)
        {
            this.wDocument = aDocument;
            m_請求項.Clear();
            // Only a whole heading with full-width digits matches, e.g. 【請求項１２】; half-width digits
            // or extra text do not.
            this.m_rx = new System.Text.RegularExpressions.Regex("^【請求項[０-９]+】$",
                                        System.Text.RegularExpressions.RegexOptions.Compiled);
        }

        #endregion

        /// <summary>
        /// 【請求項ｎ】の見出しで新しい請求項を作り、以降の段落をその請求項に追加する。
        /// </summary>
        /// <param name="spParagraph"></param>
        /// <returns>請求項に追加したらtrue</returns>
        public bool addParagraph(SpParagraph spParagraph)
        {
            if (spParagraph.項目領域 != null && m_rx.IsMatch(spParagraph.項目))
            {
                SpClaim claim = new SpClaim(wDocument, spParagraph.項目領域);
                claim.m_spClaimList = this;
                //請求項は１から順に連続していること
                if (claim.m_請求項番号 != m_請求項.Count + 1)
                    claim.m_連番エラー = true;
                m_請求項.Add(claim);
            }
            // Paragraphs before the first claim heading belong to no claim and give false.
            if (m_請求項.Count == 0)
                return false;
            return m_請求項[m_請求項.Count - 1].addParagraph(spParagraph);
        }

        #region IDisposable Support
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    foreach (SpClaim claim in m_請求項)
                    {
                        claim.Dispose();
                    }
                    m_請求項.Clear();
                }
                disposedValue = true;
            }
        }

        bool disposedValue = false;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
