/*
 * Runs a lint pass over an open Word document. It turns manual line breaks into paragraph marks
 * and builds a MeCab tagger from the user dictionaries. It then reads every Word paragraph into
 * SpParagraph objects sorted into three section lists, splits their chunks into SlSentence objects
 * per section, and has each sentence check itself and write Word comments. Each long step runs in
 * a worker behind a ProgressForm and returns false when cancelled or failed. The steps must run in
 * order: DoReadParagraphs fills the sp lists, DoMorphologicalAnalysis turns them into the sl
 * lists, and 明細書文章長さ_マーク only visits sentences already in those lists.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

namespace AppLint01.SpLint
{
    /// <summary>
    /// Holds the state for one run over a document: the section lists, the sentence lists, the
    /// tagger and the timing stopwatches. Dispose releases the sentences, paragraphs and tagger it
    /// created.
    /// </summary>
    internal class SlDocument : IDisposable
    {
        /// <summary>
        /// Set on the first Dispose so later calls do nothing.
        /// </summary>
        private bool disposedValue;
        Microsoft.Office.Interop.Word.Document wDocument;
        /// <summary>
        /// Copied from the Word document in the constructor; when it is true the constructor stops
        /// before creating the stopwatches or the tagger.
        /// </summary>
        public bool TrackRevisions
        {
            get;
            set;
        }
        /// <summary>
        /// Section lists are filled only by the paragraph-reading worker. sp明細書 gets 明細書 paragraphs
        /// except 【符号の説明】 items, sp要約書 gets 要約書 paragraphs, and sp請求の範囲 pools the three claim
        /// headings.
        /// </summary>
        protected List<SpParagraph> sp明細書 = new List<SpParagraph>();
        List<SpParagraph> sp要約書 = new List<SpParagraph>();
        protected List<SpParagraph> sp請求の範囲 = new List<SpParagraph>();
        /// <summary>
        /// Sentence lists built from the matching sp lists during morphological analysis; they stay
        /// empty until DoMorphologicalAnalysis has run.
        /// </summary>
        List<SlSentence> sl明細書文章 = new List<SlSentence>();
        List<SlSentence> sl要約書文章 = new List<SlSentence>();
        List<SlSentence> sl請求の範囲文章 = new List<SlSentence>();
        /// <summary>
        /// Timing slots handed to each paragraph's 形態素解析; slot 20 times 深層チャンク生成 here, and debugSW
        /// writes all 24 as elapsed milliseconds.
        /// </summary>
        public System.Diagnostics.Stopwatch[] sw = new System.Diagnostics.Stopwatch[24];
        /// <summary>
        /// Stays null until the constructor reaches the end; each SpParagraph receives it at
        /// construction, and Dispose releases it only when set.
        /// </summary>
        public NMeCab.Specialized.MeCabIpaDicTagger mecab=null;

        public SlDocument(Microsoft.Office.Interop.Word.Document aDocument)
        {
            wDocument = aDocument;
            sl明細書文章.Clear();
            sl要約書文章.Clear();

            TrackRevisions = wDocument.TrackRevisions;
            // When tracking is on, the user is told to switch it off and construction ends here,
            // leaving every sw entry and mecab null.
            if (wDocument.TrackRevisions == true)
            {
                _ = MessageBox.Show("変更履歴の記録をオフしてくたさい");
                return;
            }
            // All 24 stopwatches must exist before the analysis worker starts sw[20] or debugSW
            // reads them.
            for (int i = 0; i < 24; i++) sw[i] = new System.Diagnostics.Stopwatch();

            // 垂直タブ→^pに変換
            垂直タブを改行に();

            // RnTable supplies the user dictionary list and the path the tagger is created from;
            // it is disposed as soon as the tagger exists.
            RnTable rnTable = new RnTable(wDocument);
            rnTable.makeUserDic();

            // An empty first dictionary entry means no user dictionary, so the tagger is created
            // with null instead of the list.
            if (rnTable.userDics[0].Length != 0)
                mecab = NMeCab.Specialized.MeCabIpaDicTagger.Create(rnTable.applintPath, rnTable.userDics);
            else
                mecab = NMeCab.Specialized.MeCabIpaDicTagger.Create(rnTable.applintPath, null);
            rnTable.Dispose();
        }

        /// <summary>
        /// Replaces every manual line break (^l) in the whole document with a paragraph mark (^p),
        /// so each such line becomes its own Word paragraph, then puts the user's selection back.
        /// </summary>
        public void 垂直タブを改行に()
        {
            object missing = null;
            // Offsets are saved before WholeStory moves the selection. Each replacement swaps one
            // character for one, so the saved offsets still point at the same text afterwards.
            int start = wDocument.Application.Selection.Start;
            int end = wDocument.Application.Selection.End;

            wDocument.Application.Selection.WholeStory();
            Microsoft.Office.Interop.Word.Find fnd = wDocument.Application.Selection.Find;
            fnd.ClearFormatting();
            fnd.Text = "^l";
            fnd.Replacement.ClearFormatting();
            fnd.Replacement.Text = "^p";
            fnd.MatchFuzzy = false;
            fnd.Forward = true;
            object findText = "^l";
            object replaceText = "^p";
            // wdReplaceAll makes this single Execute call replace every match in the selected
            // story.
            object replaceAll = Microsoft.Office.Interop.Word.WdReplace.wdReplaceAll;
            fnd.Execute(
                ref findText,
                ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
                ref missing, ref missing, ref replaceText, ref replaceAll,
                ref missing, ref missing, ref missing, ref missing);

            wDocument.Application.Selection.End = end;
            wDocument.Application.Selection.Start = start;
        }

        /// <summary>
        /// Resets character shading and paragraph shading across the whole document to automatic,
        /// removing the highlights AddComment applies. A document with no characters is left
        /// untouched.
        /// </summary>
        public void eraseMarker()
        {
            int count = wDocument.Characters.Count;

            if (count > 0)
            {
                object _start = 0;
                // Word's Characters collection is 1-based, so Characters[count] is the last
                // character and the range covers the entire text.
                object _end = wDocument.Characters[count].End;

                Microsoft.Office.Interop.Word.Range aRange = wDocument.Range(ref _start, ref _end);
                aRange.Font.Shading.BackgroundPatternColor = Microsoft.Office.Interop.Word.WdColor.wdColorAutomatic;
                aRange.Shading.ForegroundPatternColor = Microsoft.Office.Interop.Word.WdColor.wdColorAutomatic;
                aRange.Shading.BackgroundPatternColor = Microsoft.Office.Interop.Word.WdColor.wdColorAutomatic;
            }
        }

        /// <summary>
        /// Deletes every comment in the document, including ones this code did not write; the count
        /// check skips the call when there are none.
        /// </summary>
        public void deleteComment()
        {
            if (wDocument.Comments.Count > 0)
            {
                wDocument.DeleteAllComments();
            }
        }

        /// <summary>
        /// Runs the paragraph-reading worker behind a progress dialog. Returns false on Cancel or
        /// Abort after telling the user; any other dialog result, including OK, returns true.
        /// </summary>
        public bool DoReadParagraphs()
        {
            bool result = true;
            // 進捗状況ダイアログを作成
            ProgressForm dlg = new ProgressForm("バラグラフの読み込み", ProgressDialog_Support_DoReadParagraphs, 16);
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
                _ = MessageBox.Show(
                   "エラー: " + ex.Message);
                result = false;
            }
            else if (ret == DialogResult.OK)
            {
                // 正常終了
                int rec_num = (int)dlg.Result;
                result = true;
            }
            dlg.Dispose();
            return result;
        }

        /// <summary>
        /// Walks every Word paragraph in order, wraps it in an SpParagraph that also receives the
        /// previous one, and files it by 書類名. Paragraphs outside the three sections, and 【符号の説明】
        /// items, are created but kept in no list.
        /// </summary>
        private void ProgressDialog_Support_DoReadParagraphs(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            int Threshold = (int)e.Argument;
            //-------- main loop ------------------------------
            DateTime dt;
            SpParagraph spParagraph = null;
            int totalCount = 0;
            dt = DateTime.Now;
            long time1 = dt.Ticks;
            spParagraph = null;
            foreach (Microsoft.Office.Interop.Word.Paragraph paragraph in wDocument.Paragraphs)
            {
                // Passing the previous SpParagraph chains construction, so the loop must keep
                // document order; the first paragraph gets null.
                spParagraph = new SpParagraph(wDocument, paragraph, spParagraph,mecab);

                //add them to the paragraph lists
                switch (spParagraph.書類名)
                {
                    case "明細書":
                        if (spParagraph.項目名 == "【符号の説明】") break;
                        sp明細書.Add(spParagraph);
                        break;
                    case "要約書":
                        sp要約書.Add(spParagraph);
                        break;
                    case "特許請求の範囲":
                    case "実用新案登録請求の範囲":
                    case "請求の範囲":
                        sp請求の範囲.Add(spParagraph);
                        break;
                    default:
                        break; // 図面の説明：処理無し
                }

                // Counted even when the paragraph is filed nowhere, so the percentage is measured
                // against all Word paragraphs.
                totalCount++;
                //-------- キャンセルされたか？ -------------
                if (worker.CancellationPending)
                {
                    // Cancellation is checked after each paragraph, so paragraphs already filed
                    // stay in the lists when the dialog reports Cancel.
                    e.Cancel = true; //e.Cancel をtrueにする
                    return;
                }

                // 一定時間置きに進捗報告をする
                dt = DateTime.Now;
                long time2 = dt.Ticks;
                // 600000 ticks of 100 ns is 60 ms, so progress is reported at most about every
                // 0.06 s instead of for each paragraph.
                if (time2 - time1 > 600000)
                {
                    // 0.06秒おきに進捗状況を報告する
                    System.Threading.Thread.Sleep(5);
                    // Example: 50 of 200 paragraphs gives 25. Count cannot be zero inside this
                    // loop.
                    int progressPercentage = totalCount * 100 / wDocument.Paragraphs.Count;
                    // The status text is the item name followed by the paragraph number of the
                    // paragraph just read.
                    worker.ReportProgress(progressPercentage, spParagraph.項目名 + spParagraph.段落番号);
                    time1 = time2;
                }
            }
            e.Result = 0;
        }

        /// <summary>
        /// Same dialog handling as DoReadParagraphs, with the caller's feature name in the title;
        /// only this step fills the sentence lists.
        /// </summary>
        public bool DoMorphologicalAnalysis(string 機能名)
        {
            bool result = true;
            // 進捗状況ダイアログを作成
            ProgressForm dlg = new ProgressForm(機能名+"：形態素解析", ProgressDialog_Support_DoMorphologicalAnalysis, 16);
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
                _ = MessageBox.Show(
                   "エラー: " + ex.Message);
                result = false;
            }
            else if (ret == DialogResult.OK)
            {
                // 正常終了
                int rec_num = (int)dlg.Result;
                result = true;
            }
            dlg.Dispose();
            return result;

        }

        /// <summary>
        /// Analyses each paragraph of 明細書, then 要約書, then 請求の範囲. For paragraphs with no 項目領域 it
        /// feeds their chunks through SlSentence.addChunk and starts a new sentence each time a
        /// chunk is rejected.
        /// </summary>
        private void ProgressDialog_Support_DoMorphologicalAnalysis(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            int Threshold = (int)e.Argument;

            DateTime dt;
            int totalCount = 0;
            dt = DateTime.Now;
            long time1 = dt.Ticks;

            //-------- main loop ------------------------------
            foreach (SpParagraph spParagraph in sp明細書)
            {
                // Analysis and deep chunk generation both run before the paragraph's チャンク are read
                // below.
                spParagraph.形態素解析(sw);

                //パラグラフの文章情報Listの作成
                sw[20].Start();
                spParagraph.深層チャンク生成();
                sw[20].Stop();
                //-------------------------------------------------
                if (spParagraph.項目領域 == null)
                {
                    // Only 明細書 sentences get is句読点 from isSentence. The other two loops leave it
                    // false, so 文法検査 and 文章検査 return at once for their sentences.
                    bool is句読点 = isSentence(spParagraph);
                    SlSentence sentence = new SlSentence(wDocument);
                    sentence.is句読点 = is句読点;
                    foreach (SpChunk spChunk in spParagraph.チャンク)
                    {

                        if (!sentence.addChunk(spChunk))
                        {
                            // A rejected chunk closes the current sentence, whose range addChunk
                            // has already set, and opens the next one, so no chunk is dropped.
                            sl明細書文章.Add(sentence);
                            sentence = new SlSentence(wDocument);
                            sentence.is句読点 = is句読点;
                            // Starting the new sentence with the rejected chunk always succeeds,
                            // because addChunk accepts any first chunk.
                            sentence.addChunk(spChunk);
                        }
                    }
                    // The last sentence was never rejected, so its range is set here; only a
                    // sentence with a nonzero Length is kept.
                    if (sentence.Length > 0)
                    {
                        sentence.SetRange();
                        sl明細書文章.Add(sentence);
                    }
                }

                totalCount++;
                //-------- キャンセルされたか？ -------------
                if (worker.CancellationPending)
                {
                    e.Cancel = true; //e.Cancel をtrueにする
                    return;
                }
                // 一定時間置きに進捗報告をする
                dt = DateTime.Now;
                long time2 = dt.Ticks;
                if (time2 - time1 > 600000)
                {
                    // 0.06秒おきに進捗状況を報告する
                    System.Threading.Thread.Sleep(5);
                    // The denominator is all three paragraph lists, so the bar runs once across
                    // the three loops. For example, 30 done of 10+5+45 gives 50.
                    int progressPercentage = totalCount * 100 / (sp明細書.Count + sp要約書.Count + sp請求の範囲.Count);
                    worker.ReportProgress(progressPercentage, spParagraph.項目名 + spParagraph.段落番号);
                    time1 = time2;
                }
            }
            foreach (SpParagraph spParagraph in sp要約書)
            {
                spParagraph.形態素解析(sw);
                sw[20].Start();
                spParagraph.深層チャンク生成();
                sw[20].Stop();
                totalCount++;
                if (spParagraph.項目領域 == null)
                {
                    // No is句読点 is set, so these sentences keep the constructor default of false.
                    SlSentence sentence = new SlSentence(wDocument);
                    foreach (SpChunk spChunk in spParagraph.チャンク)
                    {
                        if (!sentence.addChunk(spChunk))
                        {
                            sl要約書文章.Add(sentence);
                            sentence = new SlSentence(wDocument);
                            sentence.addChunk(spChunk);
                        }
                    }
                    if (sentence.Length > 0)
                    {
                        sentence.SetRange();
                        sl要約書文章.Add(sentence);
                    }
                }
                //-------- キャンセルされたか？ -------------
                if (worker.CancellationPending)
                {
                    e.Cancel = true; //e.Cancel をtrueにする
                    return;
                }
                // 一定時間置きに進捗報告をする
                dt = DateTime.Now;
                long time2 = dt.Ticks;
                if (time2 - time1 > 600000)
                {
                    // 0.06秒おきに進捗状況を報告する
                    System.Threading.Thread.Sleep(5);
                    int progressPercentage = totalCount * 100 / (sp明細書.Count + sp要約書.Count + sp請求の範囲.Count);
                    worker.ReportProgress(progressPercentage, spParagraph.項目名);
                    time1 = time2;
                }
            }
            foreach (SpParagraph spParagraph in sp請求の範囲)
            {
                spParagraph.形態素解析(sw);
                sw[20].Start();
                spParagraph.深層チャンク生成();
                sw[20].Stop();
                totalCount++;
                if (spParagraph.項目領域 == null)
                {
                    SlSentence sentence = new SlSentence(wDocument);
                    foreach (SpChunk spChunk in spParagraph.チャンク)
                    {
                        if (!sentence.addChunk(spChunk))
                        {
                            sl請求の範囲文章.Add(sentence);
                            sentence = new SlSentence(wDocument);
                            sentence.addChunk(spChunk);
                        }
                    }
                    if (sentence.Length > 0)
                    {
                        sentence.SetRange();
                        sl請求の範囲文章.Add(sentence);
                    }
                }
                //-------- キャンセルされたか？ -------------
                if (worker.CancellationPending)
                {
                    e.Cancel = true; //e.Cancel をtrueにする
                    return;
                }
                // 一定時間置きに進捗報告をする
                dt = DateTime.Now;
                long time2 = dt.Ticks;
                if (time2 - time1 > 600000)
                {
                    // 0.06秒おきに進捗状況を報告する
                    System.Threading.Thread.Sleep(5);
                    int progressPercentage = totalCount * 100 / (sp明細書.Count + sp要約書.Count + sp請求の範囲.Count);
                    worker.ReportProgress(progressPercentage, spParagraph.項目名);
                    time1 = time2;
                }
            }

            e.Result = 0;
            // Debug dumps are written only when the Windows user name equals one fixed name.
            if (Environment.UserName == "lannovik")
            {
                debugMA("_avsto", sp明細書);
                debugMA("_cvsto", sp請求の範囲);
                debugMA("_bvsto", sp要約書);
            }
        }

        /// <summary>
        /// Returns true as soon as any chunk is a 句点, a 読点, or a symbol whose full-width surface is
        /// "，". A paragraph without such punctuation, including one with no chunks, gives false.
        /// </summary>
        public bool isSentence(SpParagraph paragraph)
        {
            foreach (SpChunk spChunk in paragraph.チャンク)
            {
                if (spChunk.isPartOfSpeech("記号", "句点"))
                {
                    return true;
                }
                if (spChunk.isPartOfSpeech("記号", "読点"))
                {
                    return true;
                }
                if (spChunk.isPartOfSpeech("記号") && spChunk.全角表層形 == "，")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes four UTF-8 text files into a folder named after the document, inside the
        /// document's own folder; each line holds one paragraph's debug string. Any exception is
        /// reported with a single message box, and the remaining files are skipped.
        /// </summary>
        public void debugMA(String filename_ex, List<SpParagraph> sp書類)
        {
            try
            {
                string path = this.wDocument.Path;
                // Example: a document a.docx in folder X with suffix _avsto yields folder X\a
                // holding _avsto02.txt, _avsto00.txt, _avsto01.txt and _avstoD02.txt.
                path += "\\" + Path.GetFileNameWithoutExtension(this.wDocument.Name);
                if (!Directory.Exists(path))
                {
                    _ = Directory.CreateDirectory(path);
                }

                // The false argument means an existing file is overwritten, not appended to.
                using (StreamWriter writer = new StreamWriter(
                        path + "\\" + filename_ex + "02.txt", false, Encoding.GetEncoding("utf-8")))
                {
                    foreach (SpParagraph paragraph in sp書類)
                    {
                        writer.WriteLine(paragraph.dbgChunk02);
                    }
                    writer.Close();
                }
                using (StreamWriter writer = new StreamWriter(
                        path + "\\" + filename_ex + "00.txt", false, Encoding.GetEncoding("utf-8")))
                {
                    foreach (SpParagraph paragraph in sp書類)
                    {
                        writer.WriteLine(paragraph.dbgChunk00);
                    }
                    writer.Close();
                }
                using (StreamWriter writer = new StreamWriter(
                        path + "\\" + filename_ex + "01.txt", false, Encoding.GetEncoding("utf-8")))
                {
                    foreach (SpParagraph paragraph in sp書類)
                    {
                        writer.WriteLine(paragraph.dbgChunk01);
                    }
                    writer.Close();
                }
                using (StreamWriter writer = new StreamWriter(
                        path + "\\" + filename_ex + "D02.txt", false, Encoding.GetEncoding("utf-8")))
                {
                    foreach (SpParagraph paragraph in sp書類)
                    {
                        writer.WriteLine(paragraph.dbgDeepChunk02);
                    }
                    writer.Close();
                }
            }
            catch (Exception)
            {
                _ = MessageBox.Show("書き込みエラーです");
                return;
            }
        }
        /// <summary>
        /// Writes one line per stopwatch as index:elapsed milliseconds, for example "20:1534", into
        /// the suffix plus 03.txt, in the same folder debugMA uses.
        /// </summary>
        public void debugSW(String filename_ex, System.Diagnostics.Stopwatch[] stopws)
        {

            try
            {
                string path = this.wDocument.Path;
                path += "\\" + Path.GetFileNameWithoutExtension(this.wDocument.Name);
                if (!Directory.Exists(path))
                {
                    _ = Directory.CreateDirectory(path);
                }

                using (StreamWriter writer = new StreamWriter(
                        path + "\\" + filename_ex + "03.txt", false, Encoding.GetEncoding("utf-8")))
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
            catch (Exception)
            {
                _ = MessageBox.Show("書き込みエラーです");
                return;
            }
        }
        /// <summary>
        /// Runs the checking and marking worker. Unlike the other wrappers, result starts false, so
        /// only an OK dialog result returns true.
        /// </summary>
        public bool 明細書文章長さ_マーク()
        {
            bool result = false;
            // 進捗状況ダイアログを作成
            ProgressForm dlg = new ProgressForm("明細書文章長さ：マーク", ProgressDialog_Support_明細書文章長さ_マーク, 16);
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
        /// <summary>
        /// Checks and marks every sentence of all three lists. 明細書 sentences get grammar, space and
        /// text checks, 要約書 sentences get grammar and text checks, and 請求の範囲 sentences get space
        /// and text checks. Each マーク call then writes that sentence's collected messages as Word
        /// comments.
        /// </summary>
        private void ProgressDialog_Support_明細書文章長さ_マーク(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            int Threshold = (int)e.Argument;
            //-------- main loop ------------------------------
            int totalCount = 0;
            DateTime dt;
            dt = DateTime.Now;
            long time1 = dt.Ticks;
            foreach (SlSentence sentence in sl明細書文章)
            {
                // マーク comes last because it only writes messages the checks before it have stored
                // on the sentence and its chunks.
                sentence.文法検査("明細書");
                sentence.スペース検査("明細書");
                sentence.文章検査("明細書");
                sentence.マーク("明細書");
                if (worker.CancellationPending)
                {
                    e.Cancel = true; //e.Cancel をtrueにする
                    return;
                }
                totalCount++;
                dt = DateTime.Now;
                long time2 = dt.Ticks;
                // 6000000 ticks is 0.6 s, ten times the interval of the other workers, and no
                // sleep precedes the report.
                if (time2 - time1 > 6000000)
                {
                    // Counts sentences across all three lists; for example, 120 of 400 gives 30,
                    // shown as the status text "30".
                    int progressPercentage = totalCount * 100 / (sl明細書文章.Count + sl要約書文章.Count + sl請求の範囲文章.Count);
                    worker.ReportProgress(progressPercentage, progressPercentage.ToString());
                    time1 = time2;
                }
            }
            foreach (SlSentence sentence in sl要約書文章)
            {
                // The "明細書" argument has no effect here, because 文法検査 does not read its 書類名
                // parameter.
                sentence.文法検査("明細書");
                sentence.文章検査("要約書");
                sentence.マーク("要約書");
                //-------- キャンセルされたか？ -------------
                if (worker.CancellationPending)
                {
                    e.Cancel = true; //e.Cancel をtrueにする
                    return;
                }
                totalCount++;
                dt = DateTime.Now;
                long time2 = dt.Ticks;
                if (time2 - time1 > 6000000)
                {
                    // 0.6秒おきに進捗状況を報告する
                    int progressPercentage = totalCount * 100 / (sl明細書文章.Count + sl要約書文章.Count + sl請求の範囲文章.Count);
                    worker.ReportProgress(progressPercentage, progressPercentage.ToString());
                    time1 = time2;
                }

            }
            foreach (SlSentence sentence in sl請求の範囲文章)
            {
                // スペース検査 does not read its argument either, so the name passed here has no effect.
                sentence.スペース検査("明細書");
                sentence.文章検査("請求の範囲");
                sentence.マーク("請求の範囲");
                //-------- キャンセルされたか？ -------------
                if (worker.CancellationPending)
                {
                    e.Cancel = true; //e.Cancel をtrueにする
                    return;
                }
                totalCount++;
                dt = DateTime.Now;
                long time2 = dt.Ticks;
                if (time2 - time1 > 6000000)
                {
                    // 0.6秒おきに進捗状況を報告する
                    int progressPercentage = totalCount * 100 / (sl明細書文章.Count + sl要約書文章.Count + sl請求の範囲文章.Count);
                    worker.ReportProgress(progressPercentage, progressPercentage.ToString());
                    time1 = time2;
                }

            }
            // Stopwatch times are dumped under the same user-name condition as the analysis dumps.
            if (Environment.UserName == "lannovik")
                debugSW("_sw", sw);
            e.Result = 0;
        }
        /// <summary>
        /// Shows a warning naming whichever of 請求の範囲 and 明細書 has no paragraphs; with both empty the
        /// message is "請求の範囲、明細書が記載されていません。". Nothing is shown when both have content.
        /// </summary>
        public void 明細書文章長さ警告()
        {
            if (sp請求の範囲.Count == 0 || sp明細書.Count == 0)
            {
                String msg = "";
                if (sp請求の範囲.Count == 0) msg = "請求の範囲";
                if (sp明細書.Count == 0)
                {
                    if (msg.Length != 0) msg += "、";
                    msg += "明細書";
                }
                _ = MessageBox.Show(msg + "が記載されていません。");
            }
        }
        /// <summary>
        /// Disposes the sentences first, then the paragraphs their chunks came from, then the
        /// tagger. disposedValue makes repeated calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    foreach (SlSentence sentence in sl明細書文章)
                    {
                        sentence.Dispose();
                    }
                    sl明細書文章.Clear();
                    foreach (SlSentence sentence in sl要約書文章)
                    {
                        sentence.Dispose();
                    }
                    sl要約書文章.Clear();
                    foreach (SlSentence sentence in sl請求の範囲文章)
                    {
                        sentence.Dispose();
                    }
                    sl請求の範囲文章.Clear();
                    foreach (SpParagraph paragraph in sp明細書)
                    {
                        paragraph.Dispose();
                    }
                    sp明細書.Clear();
                    foreach (SpParagraph paragraph in sp要約書)
                    {
                        paragraph.Dispose();
                    }
                    sp要約書.Clear();
                    foreach (SpParagraph paragraph in sp請求の範囲)
                    {
                        paragraph.Dispose();
                    }
                    sp請求の範囲.Clear();
                    if (mecab != null) mecab.Dispose();
                }
                disposedValue = true;
            }
        }

        // 'Dispose' を実行するコードを変更しないでください
        public void Dispose()
        {
            // このコードを変更しないでください。クリーンアップ コードを 'Dispose(bool disposing)' メソッドに記述します
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }
}
