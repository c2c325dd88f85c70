/*
 * Runs ProgressForm modally with a work delegate and an argument of 16, and checks that the dialog
 * result follows how the work ended. Completion gives OK with Result set, an exception gives Abort
 * with Error set, and the cancel button gives Cancel. The delegate receives the BackgroundWorker
 * as its sender, so it can report progress and poll CancellationPending.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace AppLint01.Tests
{
    public class ProgressFormTests
    {
        [Fact]
        public void CompletedWorkGivesOkAndItsResult()
        {
            using (var dlg = new ProgressForm("完了", (s, e) =>
            {
                ((BackgroundWorker)s).ReportProgress(50, "半分");
                // With the argument 16 the work stores 17, which the assertion below reads back
                // through Result.
                e.Result = (int)e.Argument + 1;
            }, 16))
            {
                Assert.Equal(DialogResult.OK, dlg.ShowDialog());
                Assert.Equal(17, (int)dlg.Result);
            }
        }

        [Fact]
        public void ThrowingWorkGivesAbortAndTheException()
        {
            using (var dlg = new ProgressForm("例外", (s, e) => throw new InvalidOperationException("失敗"), 16))
            {
                Assert.Equal(DialogResult.Abort, dlg.ShowDialog());
                Assert.Equal("失敗", dlg.Error.Message);
            }
        }

        [Fact]
        public void CancelButtonStopsTheWork()
        {
            using (var dlg = new ProgressForm("キャンセル", (s, e) =>
            {
                var worker = (BackgroundWorker)s;
                // The loop ends only once cancellation is requested, so without the click wired to
                // Shown the dialog would never return.
                while (!worker.CancellationPending)
                {
                    Thread.Sleep(10);
                }
                e.Cancel = true;
            }, 16))
            {
                // The click is raised from Shown, after the form is displayed, and Find is told
                // not to search nested children, so buttonCancel must sit directly on the form.
                dlg.Shown += (s, e) => ((Button)dlg.Controls.Find("buttonCancel", false)[0]).PerformClick();
                Assert.Equal(DialogResult.Cancel, dlg.ShowDialog());
            }
        }
    }
}
