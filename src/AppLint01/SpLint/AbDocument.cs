/*
 * Wraps an open Word document so its paragraphs can be sorted into description (明細書), abstract
 * (要約書) and claims (請求の範囲) lists, and the claims can be analysed and marked. The constructor
 * prepares the document and builds the shared MeCab tagger that every SpParagraph receives. A
 * caller then reads paragraphs with DoReadParagraphs or DoReadParagraphsDirect, runs
 * DoMorphologicalAnalysis on the claims, and may call 前記検査マーク to mark them, since the later steps
 * only work on lists filled by the read. The long steps run as BackgroundWorker handlers behind a
 * modal ProgressForm, and Dispose releases the paragraphs, the claim list and the tagger.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using NMeCab;
using NMeCab.Specialized;
using Word = Microsoft.Office.Interop.Word;

namespace AppLint01.SpLint
{
    class AbDocument : IDisposable
    {
        /// <summary>
        /// Set once by Dispose(bool) so that a second Dispose call does nothing.
        /// </summary>
        private bool disposedValue;
        Word.Document wDocument;
        /// <summary>
        /// Protected so that derived classes can work on the 明細書 paragraphs; filled only by the
        /// read methods.
        /// </summary>
        protected List<SpParagraph> sp明細書 = new List<SpParagraph>();
        List<SpParagraph> sp要約書 = new List<SpParagraph>();
        /// <summary>
        /// Holds the same claim paragraphs as sp請求の範囲2, but as a flat list used for selection and
        /// for the empty-claims warning.
        /// </summary>
        List<SpParagraph> sp請求の範囲 = new List<SpParagraph>();
        /// <summary>
        /// Groups claim paragraphs into SpClaim objects; the analysis and marking handlers walk its
        /// m_請求項.
        /// </summary>
        SpClaimList sp請求の範囲2;
        /// <summary>
        /// Timers shared with SpClaim.形態素解析 and written out by debugSW; they stay null if the
        /// constructor returns early.
        /// </summary>
        public Stopwatch[] sw = new Stopwatch[24];
        /// <summary>
        /// A single tagger shared by every SpParagraph built from this document.
        /// </summary>
        public MeCabIpaDicTagger mecab = null;
        public bool TrackRevisions { get; set; }

        /// <summary>
        /// The claim list is created before the revision-tracking check, so it exists even when
        /// construction stops early.
        /// </summary>
        public AbDocument(Word.Document aDocument)
        {
            wDocument = aDocument;
            sp請求の範囲2 = new SpClaimList(wDocument);
            // Keeps the document's tracking state from construction time so callers can check it
            // before going on.
            TrackRevisions = wDocument.TrackRevisions;
            // With tracking on, the constructor shows a message and returns before creating the
            // stopwatches and the tagger, so mecab stays null.
            if (wDocument.TrackRevisions == true)
            {
                MessageBox.Show("変更履歴の記録をオフしてくたさい");
                return;
            }
            for (int i = 0; i < 24; i++)
            {
                sw[i] = new Stopwatch();
            }
            // Line breaks are turned into paragraph marks before any reading, so each line becomes
            // its own Word paragraph.
            垂直タブを改行に();
            RnTable dicsetting = new RnTable(wDocument);
            dicsetting.makeUserDic();
            // An empty first entry in userDics means there are no user dictionaries, so the tagger
            // is created from the system dictionary alone.
            if(dicsetting.userDics[0].Length!=0)
                mecab = MeCabIpaDicTagger.Create(dicsetting.applintPath, dicsetting.userDics);
            else
                mecab = MeCabIpaDicTagger.Create(dicsetting.applintPath,null);

            // The settings object is only needed to build the tagger, so it is released straight
            // away.
            dicsetting.Dispose();
        }
        /// <summary>
        /// Replaces every manual line break (^l) in the document with a paragraph mark (^p), and
        /// afterwards restores the user's selection.
        /// </summary>
        public void 垂直タブを改行に()
        {
            object missing = null;
            // The selection is saved because WholeStory and the replace both move it.
            int start = wDocument.Application.Selection.Start;
            int end = wDocument.Application.Selection.End;
            wDocument.Application.Selection.WholeStory();
            Word.Find find = wDocument.Application.Selection.Find;
            find.ClearFormatting();
            find.Text = "^l";
            find.Replacement.ClearFormatting();
            find.Replacement.Text = "^p";
            find.MatchFuzzy = false;
            find.Forward = true;

            object findText = "^l";
            object replaceWith = "^p";
            object replace = Word.WdReplace.wdReplaceAll;

            // Word ignores the Text and Replacement settings made above and uses these arguments,
            // with wdReplaceAll making one call cover the whole story.
            find.Execute(ref findText, ref missing, ref missing
                    , ref missing, ref missing, ref missing
                    , ref missing, ref missing, ref missing, ref replaceWith, ref replace
                    , ref missing, ref missing, ref missing, ref missing);

            // Each replacement swaps one character for one character, so the saved offsets still
            // point to the same text. End is set first so Start never goes past End.
            wDocument.Application.Selection.End = end;
            wDocument.Application.Selection.Start = start;

            return;
        }
        /// <summary>
        /// Resets the highlight shading over the whole document to automatic, removing marks from
        /// an earlier run.
        /// </summary>
        public void eraseMarker()
        {

            int total_chars = wDocument.Characters.Count;

            if (total_chars > 0)
            {
                // Characters is 1-based, so Characters[total_chars] is the last character and the
                // range spans the whole text.
                Word.Range range1 = wDocument.Range(0, wDocument.Characters[total_chars].End);
                range1.Font.Shading.BackgroundPatternColor = Word.WdColor.wdColorAutomatic;
                range1.Shading.ForegroundPatternColor = Word.WdColor.wdColorAutomatic;
                range1.Shading.BackgroundPatternColor = Word.WdColor.wdColorAutomatic;
            }
            return;
        }
        /// <summary>
        /// Deletes every comment in the document when there is at least one.
        /// </summary>
        public void deleteComment()
        {

            if (wDocument.Comments.Count > 0)
            {
                wDocument.DeleteAllComments();
            }

            return;
        }
        /// <summary>
        /// Reads the document on the calling thread, with no progress dialog. Paragraphs whose 書類名
        /// fits no case are built but kept in no list.
        /// </summary>
        public bool DoReadParagraphsDirect()
        {
            SpParagraph spPara = null;
            spPara = null;
            foreach (Word.Paragraph para in wDocument.Paragraphs)
            {
                // Each SpParagraph gets the one before it, so its classification can follow on
                // from the earlier paragraphs; the first gets null.
                spPara = new SpParagraph(wDocument, para, spPara, mecab);
                switch (spPara.書類名)
                {
                    case "明細書":
                        sp明細書.Add(spPara);
                        break;
                    case "要約書":
                        sp要約書.Add(spPara);
                        break;
                    case "特許請求の範囲":
                    case "実用新案登録請求の範囲":
                    case "請求の範囲":
                        // Only this direct variant selects the 【書類名】 heading of the claims
                        // section, which moves Word's selection there.
                        if (spPara.項目名 == "【書類名】")
                        {
                            spPara.項目領域.Select();
                        }
                        sp請求の範囲.Add(spPara);
                        sp請求の範囲2.addParagraph(spPara);
                        break;
                    default:
                        {
                        }
                        break;
                }
            }//読み込み終了
            return true;
        }
        /// <summary>
        /// Runs the same read as the direct variant in a progress dialog and returns false on
        /// Cancel or Abort. Any DialogResult other than those two leaves the result true.
        /// </summary>
        public bool DoReadParagraphs()
        {
            bool statusOk = true;
            ProgressForm prog = new ProgressForm("バラグラフの読み込み"
                                                , ProgressDialog_Support_DoReadParagraphs, 16);
            DialogResult dr = prog.ShowDialog();
            if (dr == DialogResult.Cancel)
            {
                MessageBox.Show("キャンセルされました");
                statusOk = false;
            }
            else if (dr == DialogResult.Abort)
            {
                // On Abort the dialog holds the worker's exception, whose message is shown.
                System.Exception ex = prog.Error;
                MessageBox.Show("エラー: " + ex.Message);
                statusOk = false;
            }
            else if (dr == DialogResult.OK)
            {
                int result = (int)prog.Result;

                statusOk = true;
            }
            prog.Dispose();
            return statusOk;
        }
        /// <summary>
        /// Worker body for DoReadParagraphs. Unlike the direct variant, it does not select the
        /// claims heading.
        /// </summary>
        private void ProgressDialog_Support_DoReadParagraphs(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            int Threshold = (int)e.Argument;
            int progress;
            int totalCount = 0;
            SpParagraph spPara = null;

            DateTime dt;
            dt = DateTime.Now;
            long sTicks = dt.Ticks;
            spPara = null;
            foreach (Word.Paragraph para in wDocument.Paragraphs)
            {
                spPara = new SpParagraph(wDocument, para, spPara, mecab);
                switch (spPara.書類名)
                {
                    case "明細書":
                        sp明細書.Add(spPara);
                        break;
                    case "要約書":
                        sp要約書.Add(spPara);
                        break;
                    case "特許請求の範囲":
                    case "実用新案登録請求の範囲":
                    case "請求の範囲":
                        sp請求の範囲.Add(spPara);
                        sp請求の範囲2.addParagraph(spPara);
                        break;
                    default:
                        {
                        }
                        break;
                }
                totalCount++;
                // Cancellation is checked only after the current paragraph has been stored, so a
                // cancelled read leaves the lists partly filled.
                if (worker.CancellationPending == true)
                {
                    e.Cancel = true;
                    return;
                }
                long dTicks = DateTime.Now.Ticks;
                // Ticks are 100 ns each, so 6000 * 1000 ticks means progress is reported at most
                // about every 0.6 s.
                if ((dTicks - sTicks) > 6000 * 1000)
                {   //単位は100ns
                    System.Threading.Thread.Sleep(5);
                    // Percentage of Word paragraphs read so far; for example, 50 of 200 paragraphs
                    // gives 25.
                    progress = totalCount * 100 / wDocument.Paragraphs.Count;
                    worker.ReportProgress(progress, spPara.項目名 + spPara.段落番号);
                    sTicks = dTicks;
                }
            }//読み込み終了
            e.Result = 0;
        }
        /// <summary>
        /// Selects the heading region of the last claim paragraph that has one, then the first. The
        /// selection therefore ends on the first such region, and nothing happens when the list is
        /// empty.
        /// </summary>
        public void 請求の範囲表示()
        {
            if (sp請求の範囲.Count > 0)
            {
                for (int i = sp請求の範囲.Count - 1; i >= 0; i--)
                {
                    if (sp請求の範囲[i] != null)
                        if (sp請求の範囲[i].項目領域 != null)
                        {
                            sp請求の範囲[i].項目領域.Select();
                            break;
                        }
                }
                for (int i = 0; i < sp請求の範囲.Count; i++)
                {
                    if (sp請求の範囲[i] != null)
                        if (sp請求の範囲[i].項目領域 != null)
                        {
                            sp請求の範囲[i].項目領域.Select();
                            break;
                        }
                }
            }
        }
        /// <summary>
        /// Virtual so that a derived document can replace the analysis step; the return follows the
        /// same dialog-result rules as DoReadParagraphs.
        /// </summary>
        public virtual bool DoMorphologicalAnalysis(string 機能名)
        {
            bool statusOk = true;
            ProgressForm prog = new ProgressForm(機能名 + "：形態素解析"
                                                , ProgressDialog_Support_DoMorphologicalAnalysisAntecedent, 16);
            DialogResult dr = prog.ShowDialog();
            if (dr == DialogResult.Cancel)
            {
                MessageBox.Show("キャンセルされました");
                statusOk = false;
            }
            else if (dr == DialogResult.Abort)
            {
                System.Exception ex = prog.Error;
                MessageBox.Show("エラー: " + ex.Message);
                statusOk = false;
            }
            else if (dr == DialogResult.OK)
            {
                int result = (int)prog.Result;
                statusOk = true;
            }
            prog.Dispose();
            return statusOk;
        }
        /// <summary>
        /// Worker body for the analysis. Each claim goes through the SpClaim steps in a fixed
        /// order, from tagging to chunking, citation and 前記 checks, then deep-to-surface mapping.
        /// The title check runs after that.
        /// </summary>
        private void ProgressDialog_Support_DoMorphologicalAnalysisAntecedent(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            int Threshold = (int)e.Argument;

            int progress;
            DateTime dt = DateTime.Now;
            long sTicks = dt.Ticks;
            int totalCount = 0;
            foreach (SpClaim sp in sp請求の範囲2.m_請求項)
            {
                sp.形態素解析(sw);
                sp.連番チェック();
                sp.表層チャンク生成();
                sp.引用部分解析();
                sp.深層チャンク生成();
                sp.引用要素チェック();
                sp.前記チェック();
                sp.深層から表層へ();
                string citeTitle = "";
                // Lists the earlier claims cited for their title whose 発明の名称 differs. The bounds
                // exclude self and forward citations and, because of the no - 1 index, assume
                // m_請求項 holds claim n at position n - 1.
                foreach (int no in sp.m_titleCitationList)
                {
                    if (no >= 1 && no < sp.m_請求項番号 && sp.m_発明の名称 != sp請求の範囲2.m_請求項[no - 1].m_発明の名称)
                    {
                        // For example, claim 3 citing claims 1 and 2 whose titles A and B both
                        // differ from its own builds "請求項1のA，請求項2のB，".
                        citeTitle += "請求項" + no + "の"
                                + sp請求の範囲2.m_請求項[no - 1].m_発明の名称 + "，";
                    }
                }
                if (citeTitle != "")
                {
                    // Drops the trailing full-width comma, so the example becomes "請求項1のA，請求項2のB".
                    citeTitle = citeTitle.Substring(0, citeTitle.Length - 1);
                    sp.m_エラーメッセージ += ":引用先の" + citeTitle + "と不整合";
                }
                // Also called when no mismatch was found, with an empty string.
                sp.発明の名称チェック(citeTitle);
                totalCount++;
                if (worker.CancellationPending == true)
                {
                    e.Cancel = true;
                    return;
                }
                long dTicks = DateTime.Now.Ticks;
                // A threshold of 600 * 1000 ticks is about 0.06 s, ten times as often as the
                // paragraph read.
                if ((dTicks - sTicks) > 600 * 1000)
                {   //単位は100ns
                    System.Threading.Thread.Sleep(5);
                    progress = totalCount * 100 / sp請求の範囲2.m_請求項.Count;
                    worker.ReportProgress(progress, "【請求項" + sp.m_請求項番号.ToString() + "】");
                    sTicks = dTicks;
                }
            }
            e.Result = 0;
            // Debug dumps of the claims are written only when the Windows user name equals this
            // fixed value.
            if (System.Environment.UserName == "devuser")
            {

                debugClaim("_clmvsto", sp請求の範囲2.m_請求項);
            }
        }
        /// <summary>
        /// Writes three UTF-8 text files into a folder next to the document, named after the
        /// document without its extension. Each file holds one debug chunk line per paragraph of
        /// every claim, and any exception shows a message and skips the remaining files.
        /// </summary>
        public void debugClaim(string filename_ex, List<SpClaim> sp書類)
        {
            try
            {
                string outputPath = wDocument.Path + @"\" + System.IO.Path.GetFileNameWithoutExtension(wDocument.Name);
                if (System.IO.Directory.Exists(outputPath) == false)
                {
                    System.IO.Directory.CreateDirectory(outputPath);
                }

                // The 02 file is written first, then 00 and 01; each is overwritten because append
                // is false.
                using (StreamWriter writer = new StreamWriter(outputPath + @"\" + filename_ex + "02.txt", false, System.Text.Encoding.GetEncoding("utf-8")))
                {
                    foreach (SpClaim sp in sp書類)
                    {
                        foreach (SpParagraph sp段落 in sp.m_paraList)
                        {
                            writer.WriteLine(sp段落.dbgChunk02);
                        }
                    }
                    writer.Close();
                }
                using (StreamWriter writer = new StreamWriter(outputPath + @"\" + filename_ex + "00.txt", false, System.Text.Encoding.GetEncoding("utf-8")))
                {
                    foreach (SpClaim sp in sp書類)
                    {
                        foreach (SpParagraph sp段落 in sp.m_paraList)
                        {
                            writer.WriteLine(sp段落.dbgChunk00);
                        }
                    }
                    writer.Close();
                }
                using (StreamWriter writer = new StreamWriter(outputPath + @"\" + filename_ex + "01.txt", false, System.Text.Encoding.GetEncoding("utf-8")))
                {
                    foreach (SpClaim sp in sp書類)
                    {
                        foreach (SpParagraph sp段落 in sp.m_paraList)
                        {
                            writer.WriteLine(sp段落.dbgChunk01);
                        }
                    }
                    writer.Close();
                }
            }
            catch (Exception error)
            {
                MessageBox.Show("書き込みエラーです");
            }
        }
        /// <summary>
        /// Writes one "index:elapsed ms" line per stopwatch to the 03 file in the same debug
        /// folder. A null entry ends in the message box.
        /// </summary>
        public void debugSW(string filename_ex, System.Diagnostics.Stopwatch[] stopws)
        {
            try
            {
                string outputPath = wDocument.Path + @"\" + System.IO.Path.GetFileNameWithoutExtension(wDocument.Name);

                if (System.IO.Directory.Exists(outputPath) == false)
                {
                    System.IO.Directory.CreateDirectory(outputPath);
                }
                using (StreamWriter writer = new StreamWriter(outputPath + @"\" + filename_ex + "03.txt", false, System.Text.Encoding.GetEncoding("utf-8")))
                {
                    int i = 0;
                    foreach (System.Diagnostics.Stopwatch stopwatch in stopws)
                    {
                        writer.WriteLine(i.ToString() + ":" + stopwatch.ElapsedMilliseconds.ToString());
                        i++;
                    }
                    writer.Close();
                }
            }
            catch (Exception error)
            {
                MessageBox.Show("書き込みエラーです");
            }
        }

        /// <summary>
        /// Unlike the other dialog wrappers this starts as false, so any DialogResult other than OK
        /// returns false.
        /// </summary>
        public bool 前記検査マーク()
        {
            bool statusOk = false;
            ProgressForm prog = new ProgressForm("請求項：マーク", ProgressDialog_Support_請求項マーク, 16);

            DialogResult dr = prog.ShowDialog();
            if (dr == DialogResult.Cancel)
            {
                MessageBox.Show("キャンセルされました");
                statusOk = false;
            }
            else if (dr == DialogResult.Abort)
            {
                System.Exception ex = prog.Error;
                MessageBox.Show("エラー: " + ex.Message);
                statusOk = false;
            }
            else if (dr == DialogResult.OK)
            {
                int result = (int)prog.Result;
                statusOk = true;
            }

            // The timer dump happens whatever the dialog outcome, even after a cancel or error.
            if (System.Environment.UserName == "devuser")
            {
                debugSW("_sw", sw);
            }
            prog.Dispose();
            return statusOk;
        }
        /// <summary>
        /// Only warns when the read found no claims paragraphs; it does not return a result.
        /// </summary>
        public void 前記チェック警告()
        {
            if (sp請求の範囲.Count == 0)
                MessageBox.Show("請求の範囲が記載されていません。");
        }
        /// <summary>
        /// Worker body for the marking, calling 先行詞マーク on every paragraph of every claim. Progress
        /// counts claims, not paragraphs, and unlike the other workers it does not sleep before
        /// reporting.
        /// </summary>
        private void ProgressDialog_Support_請求項マーク(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;

            int Threshold = (int)e.Argument;
            DateTime dt = DateTime.Now;
            long sTicks = dt.Ticks;
            int progress;
            int totalCount;
            totalCount = 0;
            foreach (SpClaim sp in sp請求の範囲2.m_請求項)
            {
                foreach (SpParagraph para in sp.m_paraList)
                {
                    para.先行詞マーク();
                }
                totalCount++;
                if (worker.CancellationPending == true)
                {
                    e.Cancel = true;
                    return;
                }

                dt = DateTime.Now;
                if (((dt.Ticks) - sTicks) > 600 * 1000)
                {   //単位は100ns
                    progress = totalCount * 100 / sp請求の範囲2.m_請求項.Count;
                    worker.ReportProgress(progress, "【請求項" + sp.m_請求項番号.ToString() + "】");
                    sTicks = dt.Ticks;
                }
            }
            e.Result = 0;
        }
        #region IDisposable Support
        /// <summary>
        /// With disposing true it releases the claim list, every paragraph in the three lists and
        /// the tagger, then clears the lists. Later calls are ignored because of disposedValue.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    sp請求の範囲2.Dispose();
                    foreach (SpParagraph sp in sp明細書)
                    {
                        sp.Dispose();
                    }
                    sp明細書.Clear();
                    foreach (SpParagraph sp in sp要約書)
                    {
                        sp.Dispose();
                    }
                    sp要約書.Clear();
                    foreach (SpParagraph sp in sp請求の範囲)
                    {
                        sp.Dispose();
                    }
                    sp請求の範囲.Clear();
                    // The tagger can be null when the constructor stopped early because revision
                    // tracking was on.
                    if (mecab != null)
                    {
                        mecab.Dispose();
                    }
                }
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
