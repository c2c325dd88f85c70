/*
 * Runs the support-requirement check inside a ProgressForm. The worker first feeds every
 * specification paragraph into sp明細書辞書, then judges and marks each claims paragraph against it,
 * checking cancellation and reporting progress per claims paragraph. サポート要件 returns true only when
 * the worker ran to the end, and shows a message on cancel or error.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace AppLint01.SpLint
{
    /// <summary>
    /// サポート要件のチェック。SlDocument と同じく段落を読み込んで解析し（明細書は【符号の説明】を除く）、
    /// 明細書に記載された名称の辞書と請求項の名詞を照合して、記載のない名詞をマークする。
    /// </summary>
    internal class SpDocument : SlDocument
    {
        private bool disposedValue;
        /// <summary>
        /// 明細書に記載された要素名の辞書
        /// </summary>
        ReferenceNumbers sp明細書辞書 = new ReferenceNumbers();

        public SpDocument(Microsoft.Office.Interop.Word.Document aDocument) : base(aDocument)
        {
        }

        public void 請求の範囲表示()
        {
            // 最後の項目、最初の項目の順に選択して、請求の範囲の最初の項目を表示する
            for (int i = sp請求の範囲.Count - 1; i >= 0; i--)
            {
                // Paragraphs with a null 項目領域 are skipped; if none has one, nothing is selected.
                if (sp請求の範囲[i].項目領域 != null)
                {
                    sp請求の範囲[i].項目領域.Select();
                    break;
                }
            }
            for (int i = 0; i < sp請求の範囲.Count; i++)
            {
                if (sp請求の範囲[i].項目領域 != null)
                {
                    sp請求の範囲[i].項目領域.Select();
                    break;
                }
            }
        }

        /// <summary>
        /// 明細書の名称を辞書にして、請求の範囲の段落ごとに判定とマークをする。
        /// </summary>
        public bool サポート要件()
        {
            bool result = false;
            // 進捗状況ダイアログを作成
            ProgressForm dlg = new ProgressForm("サポート要件：マーク", ProgressDialog_Support_サポート要件, 16);
            // The 16 passed to ProgressForm reaches the worker as e.Argument and is unboxed as an
            // int.
            DialogResult ret = dlg.ShowDialog();
            if (ret == DialogResult.Cancel)
            {
                // キャンセルされた
                _ = MessageBox.Show("キャンセルされました");
                result = false;
            }
            else if (ret == DialogResult.Abort)
            {
                // エラー発生
                Exception ex = dlg.Error;
                // ProgressForm sets Error together with Abort, so ex is not null here.
                _ = MessageBox.Show(
                   "エラー: " + ex.Message);
                result = false;
            }
            else if (ret == DialogResult.OK)
            {
                // 正常終了
                _ = (int)dlg.Result;
                result = true;
            }
            dlg.Dispose();
            return result;
        }
        private void ProgressDialog_Support_サポート要件(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            int Threshold = (int)e.Argument;

            // The dictionary is filled without cancellation checks or progress reports, so the bar
            // stays at 0 during this phase. The field is not cleared here, so a second run adds to
            // the same dictionary.
            foreach (SpParagraph spParagraph in sp明細書)
            {
                spParagraph.符号辞書生成(sp明細書辞書);
            }
            //-------- main loop ------------------------------
            int totalCount = 0;
            long time1 = DateTime.Now.Ticks;
            foreach (SpParagraph spParagraph in sp請求の範囲)
            {
                spParagraph.サポート要件判定(sp明細書辞書);
                spParagraph.サポート要件マーク();
                totalCount++;
                //-------- キャンセルされたか？ -------------
                if (worker.CancellationPending)
                {
                    // Checked only after the current claims paragraph is judged and marked;
                    // e.Result stays unset on cancel.
                    e.Cancel = true; //e.Cancel をtrueにする
                    return;
                }
                // 一定時間置きに進捗報告をする
                long time2 = DateTime.Now.Ticks;
                if (time2 - time1 > 600000)
                {
                    // 0.06秒おきに進捗状況を報告する
                    int progressPercentage = totalCount * 100 / sp請求の範囲.Count;
                    // The percentage counts claims paragraphs only: 3 of 8 gives 300 / 8 = 37. The
                    // label shows only 項目名, without the paragraph number.
                    worker.ReportProgress(progressPercentage, spParagraph.項目名);
                    time1 = time2;
                }
            }
            // A boxed int, which サポート要件 unboxes on OK.
            e.Result = 0;
        }

        /// <summary>
        /// 請求の範囲か明細書がないときに知らせる（文章長さと同じ文言）。
        /// </summary>
        public void サポート要件警告()
        {
            明細書文章長さ警告();
        }

        protected override void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // The dictionary is disposed only once, before the base class cleans up.
                    sp明細書辞書.Dispose();
                }
                disposedValue = true;
            }
            base.Dispose(disposing);
        }
    }
}
