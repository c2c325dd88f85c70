/*
 * Runs a caller-supplied DoWork handler on a BackgroundWorker once the dialog is shown, and closes
 * itself when the worker ends. The constructor attaches the handler and keeps the argument, Shown
 * starts the worker, ProgressChanged updates the bar and label on the UI thread, and
 * RunWorkerCompleted fills Error or Result before setting DialogResult, so the caller can read
 * them after ShowDialog returns.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace AppLint01
{
    /// <summary>
    /// 進捗状況ダイアログ。表示されると doWork を BackgroundWorker で実行し、
    /// 終わると自分で閉じる（OK..正常終了 / Cancel..キャンセル / Abort..例外発生）。
    /// </summary>
    public partial class ProgressForm : Form
    {
        private object workArgument;

        /// <summary>
        /// 正常終了したときの e.Result
        /// </summary>
        public object Result { get; private set; }

        /// <summary>
        /// 処理中に発生した例外（DialogResult.Abort のとき）
        /// </summary>
        public Exception Error { get; private set; }

        public ProgressForm(string caption, DoWorkEventHandler doWork, object argument)
        {
            InitializeComponent();
            this.Text = caption;
            workArgument = argument;
            backgroundWorker1.DoWork += doWork;
        }

        private void ProgressForm_Shown(object sender, EventArgs e)
        {
            backgroundWorker1.RunWorkerAsync(workArgument);
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // ProgressBar.Value throws outside Minimum..Maximum, so the percentage is clamped
            // first; a report of 120 shows 100 and -5 shows 0.
            progressBar1.Value = Math.Max(progressBar1.Minimum, Math.Min(progressBar1.Maximum, e.ProgressPercentage));
            labelMessage.Text = e.UserState as string;
        }

        /// <summary>
        /// Error is tested first because RunWorkerCompletedEventArgs.Result throws when the work
        /// failed or was cancelled.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // DialogResult を設定するとダイアログが閉じる
            if (e.Error != null)
            {
                Error = e.Error;
                DialogResult = DialogResult.Abort;
            }
            else if (e.Cancelled)
            {
                DialogResult = DialogResult.Cancel;
            }
            else
            {
                Result = e.Result;
                DialogResult = DialogResult.OK;
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // 処理側が CancellationPending を見て止まるまで待つ
            buttonCancel.Enabled = false;
            // CancelAsync only raises CancellationPending; the dialog stays open until the handler
            // returns with e.Cancel set.
            backgroundWorker1.CancelAsync();
        }
    }
}
