/*
 * Runs the reference-numeral check over the specification paragraphs in sp明細書. Each public step is
 * a worker inside a ProgressForm that applies one per-paragraph action through 明細書段落処理 and reports
 * progress. The steps share sp符号辞書: 明細書符号検査_辞書作成 fills it and then calls 正符号表作成, and 明細書符号検査_マーク
 * judges and marks each paragraph against it, so marking must follow a completed dictionary pass.
 * Each step returns true only when the worker finished without cancellation or error.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;

namespace AppLint01.SpLint
{
    /// <summary>
    /// 明細書の符号チェック。AbDocument と同じく段落を読み込み（明細書は【符号の説明】を含む）、
    /// 明細書の段落から要素名と符号の辞書を作って、符号の誤りをマークする。
    /// </summary>
    class RNDocument : AbDocument
    {
        private bool disposedValue;
        /// <summary>
        /// 明細書全体の要素名と符号の辞書。位置には段落の項目名が入る。
        /// </summary>
        ReferenceNumbers sp符号辞書 = new ReferenceNumbers();

        public RNDocument(Word.Document aDocument) : base(aDocument)
        {
        }

        public void 明細書表示()
        {
            // 最後の項目、最初の項目の順に選択して、明細書の最初の項目を表示する
            for (int i = sp明細書.Count - 1; i >= 0; i--)
            {
                // Paragraphs whose 項目領域 is null are skipped; with none at all, or an empty list,
                // nothing is selected.
                if (sp明細書[i].項目領域 != null)
                {
                    sp明細書[i].項目領域.Select();
                    break;
                }
            }
            for (int i = 0; i < sp明細書.Count; i++)
            {
                if (sp明細書[i].項目領域 != null)
                {
                    sp明細書[i].項目領域.Select();
                    break;
                }
            }
        }

        /// <summary>
        /// 明細書の段落を形態素解析し、深層チャンクを作る。
        /// </summary>
        public override bool DoMorphologicalAnalysis(string 機能名)
        {
            return 明細書ダイアログ(機能名 + "：形態素解析", ProgressDialog_Support_DoMorphologicalAnalysisDescription);
        }
        private void ProgressDialog_Support_DoMorphologicalAnalysisDescription(object sender, DoWorkEventArgs e)
        {
            明細書段落処理((BackgroundWorker)sender, e, sp =>
            {
                sp.形態素解析(sw);
                sp.深層チャンク生成();
            });
        }

        /// <summary>
        /// 明細書のすべての段落から符号辞書を作り、符号ごとの正しい要素名の表を作る。
        /// </summary>
        public bool 明細書符号検査_辞書作成()
        {
            return 明細書ダイアログ("明細書：符号辞書", ProgressDialog_Support_符号辞書作成);
        }
        private void ProgressDialog_Support_符号辞書作成(object sender, DoWorkEventArgs e)
        {
            // 位置は項目名（【符号の説明】にしかない符号は未使用になる）
            明細書段落処理((BackgroundWorker)sender, e, sp => sp.符号辞書生成(sp符号辞書, sp.項目名));
            // After a cancellation the dictionary keeps the entries added so far, but 正符号表作成 is
            // not called.
            if (!e.Cancel)
            {
                sp符号辞書.正符号表作成();
            }
        }

        /// <summary>
        /// 明細書の段落ごとに符号の誤りを判定し、要素と符号をマークする。
        /// </summary>
        public bool 明細書符号検査_マーク()
        {
            return 明細書ダイアログ("明細書：マーク", ProgressDialog_Support_明細書マーク);
        }
        private void ProgressDialog_Support_明細書マーク(object sender, DoWorkEventArgs e)
        {
            明細書段落処理((BackgroundWorker)sender, e, sp =>
            {
                sp.符号エラー判定(sp符号辞書);
                sp.符号要素マーク(sw);
            });
        }

        /// <summary>
        /// 進捗状況ダイアログで処理を実行する。キャンセル、エラーはメッセージを出して false を返す。
        /// </summary>
        private bool 明細書ダイアログ(string 機能名, DoWorkEventHandler doWork)
        {
            bool statusOk = false;
            // The 16 becomes e.Argument of the worker, which 明細書段落処理 unboxes as an int.
            ProgressForm prog = new ProgressForm(機能名, doWork, 16);
            DialogResult dr = prog.ShowDialog();
            if (dr == DialogResult.Cancel)
            {
                MessageBox.Show("キャンセルされました");
                statusOk = false;
            }
            else if (dr == DialogResult.Abort)
            {
                // ProgressForm stores Error whenever it closes with Abort, so ex is not null here.
                System.Exception ex = prog.Error;
                MessageBox.Show("エラー: " + ex.Message);
                statusOk = false;
            }
            else if (dr == DialogResult.OK)
            {
                // The unboxing cast needs a boxed int in Result, which 明細書段落処理 sets to 0 on
                // completion.
                int result = (int)prog.Result;
                statusOk = true;
            }
            prog.Dispose();
            return statusOk;
        }

        /// <summary>
        /// 明細書の段落を順に処理する（ワーカー側）。段落ごとにキャンセルを確かめ、進捗を報告する。
        /// </summary>
        private void 明細書段落処理(BackgroundWorker worker, DoWorkEventArgs e, Action<SpParagraph> 処理)
        {
            int Threshold = (int)e.Argument;

            int progress;
            DateTime dt = DateTime.Now;
            long sTicks = dt.Ticks;
            int totalCount = 0;
            foreach (SpParagraph sp in sp明細書)
            {
                処理(sp);
                totalCount++;
                // Cancellation is checked only after a paragraph is processed, so the current
                // paragraph is always finished, and e.Result stays unset on cancel.
                if (worker.CancellationPending == true)
                {
                    e.Cancel = true;
                    return;
                }
                dt = DateTime.Now;
                long dTicks = dt.Ticks;
                // 600,000 ticks of 100 ns is 60 ms, so progress is reported at most about every 60
                // ms, not once per paragraph.
                if ((dTicks - sTicks) > 600 * 1000)
                {   //単位は100ns
                    System.Threading.Thread.Sleep(5);
                    // Integer percentage: after 37 of 120 paragraphs, 3700 / 120 gives 30. The
                    // loop never runs on an empty list, so the division never sees zero.
                    progress = totalCount * 100 / sp明細書.Count;
                    // The dialog label shows the heading name followed by the paragraph number.
                    worker.ReportProgress(progress, sp.項目名 + sp.段落番号);
                    sTicks = dTicks;
                }
            }
            e.Result = 0;
        }

        public void 明細書符号検査警告()
        {
            if (sp明細書.Count == 0)
                MessageBox.Show("明細書が記載されていません。");
        }

        #region IDisposable Support
        protected override void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // The shared dictionary is disposed only once; base cleanup always runs.
                    sp符号辞書.Dispose();
                }
                disposedValue = true;
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
