/*
 * Applies the same page setup to each section of the Word document, choosing the grid from f40x50,
 * and leaves the document untouched while revision tracking is on.
 */
using Microsoft.Office.Interop.Word;

namespace AppLint01.SpLint
{
    internal partial class FmtDocument
    {
        /// <summary>
        /// 特許出願の用紙設定：A4縦、文字数と行数を指定（40x50 なら 40文字50行、36x29 なら 36文字29行）。
        /// 用紙と向きを決めてから文字数と行数を設定する（用紙を変えると文字数と行数が計算し直されるため）。
        /// </summary>
        public void ページ設定()
        {
            if (wDocument.TrackRevisions == true)
            {
                return;
            }
            foreach (Section pSection in wDocument.Sections)
            {
                PageSetup pageSetup = pSection.PageSetup;
                pageSetup.Orientation = WdOrientation.wdOrientPortrait;
                pageSetup.PaperSize = WdPaperSize.wdPaperA4;
                pageSetup.LayoutMode = WdLayoutMode.wdLayoutModeGrid;
                pageSetup.CharsLine = f40x50 ? 40 : 36;
                pageSetup.LinesPage = f40x50 ? 50 : 29;
            }
        }
    }
}
