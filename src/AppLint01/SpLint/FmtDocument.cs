/*
 * Normalises a Word document through COM interop for fixed-format output. It strips endnotes,
 * footnotes, tables of contents, comments, hyperlinks, fields and content controls, and turns
 * manual line breaks into paragraph marks. It also forces one column of horizontal text, clears
 * shading, and applies one font and one set of paragraph settings. Most methods return at once
 * when the document is recording revisions, which the constructor reports in a message box.
 * eraseMarker and DoPageSetupDirect fill m_rangeAll with the whole main text. DoPageSetupDirect
 * then formats that range in one go, or hands it to a per-paragraph background pass behind a
 * progress dialog.
 */
using System;
using Microsoft.Office.Interop.Word;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;

namespace AppLint01.SpLint
{
    internal partial class FmtDocument : IDisposable
    {
        /// <summary>
        /// Revision-tracking state captured at construction; the methods re-read
        /// wDocument.TrackRevisions rather than this value.
        /// </summary>
        public bool TrackRevisions { get; set; }
        /// <summary>
        /// Whole main-text range, or null for an empty document; the background pass formats
        /// nothing while it is null.
        /// </summary>
        public Range m_rangeAll { get; set; }
        /// <summary>
        /// When true, 行設定 uses exact 14.8-point line spacing; when false, single spacing.
        /// </summary>
        public bool f40x50 { get; set; }
        private Document wDocument;

        /// <summary>
        /// When tracking is on, the constructor returns after the message, leaving m_rangeAll null
        /// and f40x50 at its default of false.
        /// </summary>
        public FmtDocument(Document aDocument)
        {
            wDocument = aDocument;
            TrackRevisions = wDocument.TrackRevisions;
            if (wDocument.TrackRevisions == true)
            {
                MessageBox.Show("変更履歴の記録をオフしてくたさい");
                return;
            }
            m_rangeAll = null;
            f40x50 = true;
        }

        public void 垂直タブを改行に()
        {
            if (wDocument.TrackRevisions == true)
            {
                return;
            }
            object missingValue = null;
            // The user's selection is saved because WholeStory and the replacement move it, and it
            // is restored at the end.
            int selectStart = wDocument.Application.Selection.Start;
            int selectEnd = wDocument.Application.Selection.End;
            wDocument.Application.Selection.WholeStory();
            Find find = wDocument.Application.Selection.Find;
            find.ClearFormatting();
            // ^l is Word's code for a manual line break and ^p for a paragraph mark, so every
            // manual line break in the main story becomes a paragraph break.
            find.Text = "^l";
            find.Replacement.ClearFormatting();
            find.Replacement.Text = "^p";
            find.MatchFuzzy = false;
            find.Forward = true;
            object findText = "^l";
            object replaceText = "^p";
            object replaceAll = WdReplace.wdReplaceAll;
            find.Execute(ref findText, ref missingValue,
                         ref missingValue, ref missingValue, ref missingValue,
                         ref missingValue, ref missingValue, ref missingValue, ref missingValue,
                         ref replaceText, ref replaceAll,
                         ref missingValue, ref missingValue, ref missingValue, ref missingValue);
            // Each replacement swaps one character for one, so the saved offsets still cover the
            // same text.
            wDocument.Application.Selection.End = selectEnd;
            wDocument.Application.Selection.Start = selectStart;
        }

        public void 段組みと文字の向き()
        {
            if (wDocument.TrackRevisions == true)
            {
                return;
            }
            // Every section is flattened to a single evenly spaced column with no separator line
            // and horizontal text.
            foreach (Section pSection in wDocument.Sections)
            {
                pSection.PageSetup.TextColumns.SetCount(1);
                pSection.PageSetup.TextColumns.EvenlySpaced = (int)Microsoft.Office.Interop.Word.WdTriState.wdTrue;
                pSection.PageSetup.TextColumns.LineBetween = (int)Microsoft.Office.Interop.Word.WdTriState.wdFalse;
                pSection.Range.Orientation = WdTextOrientation.wdTextOrientationHorizontal;

            }
        }
        public void eraseMarker()
        {
            if (wDocument.TrackRevisions == true)
            {
                return;
            }
            if (wDocument.Characters.Count > 0)
            {
                // Characters is 1-based, so Characters[Count] is the last character and the range
                // spans the whole main text from offset 0.
                m_rangeAll = wDocument.Range(0, wDocument.Characters[wDocument.Characters.Count].End);
                // Character shading and paragraph shading are separate in Word, so both the font
                // shading and the range shading are reset to automatic.
                m_rangeAll.Font.Shading.BackgroundPatternColor = Microsoft.Office.Interop.Word.WdColor.wdColorAutomatic;
                m_rangeAll.Shading.ForegroundPatternColor = Microsoft.Office.Interop.Word.WdColor.wdColorAutomatic;
                m_rangeAll.Shading.BackgroundPatternColor = Microsoft.Office.Interop.Word.WdColor.wdColorAutomatic;
            }
            else
            {
                m_rangeAll = null;
            }
        }

        public void 巻末注削除()
        {
            if (wDocument.TrackRevisions == true)
            {
                return;
            }
            // Word collections are 1-based and renumber after a deletion, so counting down from
            // Count keeps each index valid; an empty collection skips the loop.
            for (int n = wDocument.Endnotes.Count; n >= 1; n--)
            {
                wDocument.Endnotes[n].Delete();
            }
        }
        public void 脚注削除()
        {
            if (wDocument.TrackRevisions == true)
            {
                return;
            }
            for (int n = wDocument.Footnotes.Count; n >= 1; n--)
            {
                wDocument.Footnotes[n].Delete();
            }
        }
        public void 目次削除()
        {
            if (wDocument.TrackRevisions == true)
            {
                return;
            }
            for (int n = wDocument.TablesOfContents.Count; n >= 1; n--)
            {
                wDocument.TablesOfContents[n].Delete();
            }
        }

        /// <summary>
        /// Unlike the other removal methods, this one also runs while revisions are being tracked.
        /// </summary>
        public void deleteComment()
        {
            if (wDocument.Comments.Count > 0)
            {
                wDocument.DeleteAllComments();
            }
        }
        public void ハイパーリンク削除()
        {
            if (wDocument.TrackRevisions == true)
            {
                return;
            }

            // Hyperlinks are removed from every story (headers, footnotes, text boxes), not only
            // from the main text. Each collection shrinks as items are deleted, so the removal steps
            // go from the last item back to the first.
            foreach (Range sr in wDocument.StoryRanges)
            {
                for (int n = sr.Hyperlinks.Count; n >= 1; n--)
                {
                    sr.Hyperlinks[n].Delete();
                }
            }
        }

        public void フィールド削除()
        {
            if (wDocument.TrackRevisions == true)
            {
                return;
            }
            for (int n = wDocument.Fields.Count; n >= 1; n--)
            {
                wDocument.Fields[n].Delete();
            }
        }
        public void コントロール削除()
        {
            if (wDocument.TrackRevisions == true)
            {
                return;
            }
            for (int n = wDocument.ContentControls.Count; n >= 1; n--)
            {
                // Delete(false) removes the control but keeps the text inside it.
                wDocument.ContentControls[n].Delete(false);
            }
        }
        /// <summary>
        /// Returns true when the text was formatted directly or the progress pass ended with OK. It
        /// returns false for an empty document and for a cancelled or aborted pass.
        /// </summary>
        public bool  DoPageSetupDirect()
        {
            if (wDocument.Characters.Count > 0)
            {
                m_rangeAll = wDocument.Range(0, wDocument.Characters[wDocument.Characters.Count].End);
                // Without equations, tables or inline pictures, the whole range is set at once and
                // ページ設定 is not called. Only the per-paragraph pass runs it.
                if (m_rangeAll.OMaths.Count == 0 && m_rangeAll.Tables.Count == 0 && m_rangeAll.InlineShapes.Count == 0)
                {
                    フォント設定(m_rangeAll.Font);
                    // Indents come first because 行設定 zeroes the first-line indent it reads.
                    foreach (Paragraph pParagraph in m_rangeAll.Paragraphs)
                    {
                        インデント設定(pParagraph);
                    }
                    行設定(m_rangeAll.ParagraphFormat);
                    return true;
                }
                else
                {
                    return DoPageSetup();
                }
            }
            else
            {
                // An empty document has no last character to build a range from, so the selection
                // over the whole story is formatted instead and the method reports false.
                Selection sel = wDocument.Application.Selection;
                sel.WholeStory();
                フォント設定(sel.Font);
                行設定(sel.ParagraphFormat);
                return false;
            }
        }
        /// <summary>
        /// Runs ProgressDialog_Support_DoPageSetup behind a modal progress dialog and maps its
        /// result. Cancel and Abort show a message and give false; OK or any other result gives
        /// true. The dialog is disposed in every case.
        /// </summary>
        public bool  DoPageSetup()
        {
            bool status = true;
            object argument = 0;
            ProgressForm progressDialog = new ProgressForm("ページ設定", this.ProgressDialog_Support_DoPageSetup, argument);
            DialogResult result = progressDialog.ShowDialog();
            if (result == DialogResult.Cancel)
            {
                MessageBox.Show("キャンセルされました");
                status = false;
            }
            else if (result == DialogResult.Abort)
            {
                Exception exception = progressDialog.Error;
                MessageBox.Show("エラー: " + exception.Message);
                status = false;
            }
            else if (result == DialogResult.OK)
            {
                int resultValue = (int)progressDialog.Result;
                status = true;
            }
            progressDialog.Dispose();
            return status;
        }


        /// <summary>
        /// BackgroundWorker handler that calls ページ設定, then resets indents and applies font and
        /// paragraph settings paragraph by paragraph. It checks for cancellation and reports
        /// progress as it goes.
        /// </summary>
        private void ProgressDialog_Support_DoPageSetup(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            int param = (int)e.Argument;

            int i = 0;  //段落処理を行った数をカウンタ
            long tTime = DateTime.Now.Ticks;
            // An empty document leaves nothing to format; the result is 0 and screen updating is
            // never switched off.
            if (m_rangeAll == null)
            {
                e.Result = 0;
                return;
            }
            // Screen updating is turned off for speed and must be turned back on at every exit,
            // including the cancel path and a failure.
            wDocument.Application.ScreenUpdating = false;
            try
            {
                ページ設定();

                foreach (Paragraph pParagraph in m_rangeAll.Paragraphs)
                {
                    // Indents are reset even in paragraphs whose font and spacing were skipped. This
                    // comes first because 行設定 zeroes the first-line indent it reads.
                    インデント設定(pParagraph);
                    if (pParagraph.Range.OMaths.Count == 0 && pParagraph.Range.Tables.Count == 0 && pParagraph.Range.InlineShapes.Count == 0)
                    {
                        try
                        {
                            // The range runs from the first character to the last, paragraph mark
                            // included. A failure on one paragraph is ignored so the rest are
                            // still formatted.
                            Range wr = wDocument.Range(pParagraph.Range.Characters[1].Start, pParagraph.Range.Characters[pParagraph.Range.Characters.Count].End);
                            フォント設定(wr.Font);
                            行設定(wr.ParagraphFormat);
                        }
                        catch (Exception)
                        {
                        }
                    }
                    i++;

                    // Checked once per paragraph, so a cancel takes effect only after the current
                    // paragraph is done.
                    if (worker.CancellationPending) // abort button has been pressed
                    {
                        e.Cancel = true;
                        wDocument.Application.ScreenUpdating = true;
                        return;
                    }
                    long wkTime = DateTime.Now.Ticks;
                    // Ticks are 100-nanosecond units, so 6,000,000 means progress is reported at
                    // most every 0.6 seconds. The percent uses the document's paragraph count; for
                    // example, 250 done of 1,000 reports 25.
                    if (wkTime - tTime > 6000000)
                    {
                        Thread.Sleep(16);
                        int percent = (i * 100) / wDocument.Paragraphs.Count;
                        worker.ReportProgress(percent, i.ToString());
                        tTime = wkTime;
                    }
                }
            }
            catch
            {
                wDocument.Application.ScreenUpdating = true;
                throw;
            }
            wDocument.Application.ScreenUpdating = true;
            e.Result = 0;
        }


        /// <summary>
        /// A positive first-line indent becomes leading full-width spaces, one per whole character
        /// unit, and the indent is then cleared. For example, a 2-unit indent inserts two U+3000
        /// spaces and 1.5 inserts one. An indent with zero character units inserts nothing but is
        /// still cleared.
        /// </summary>
        public void インデント設定(Paragraph paragraph)
        {
            if (wDocument.TrackRevisions == true)
            {
                return;
            }
            if (paragraph.FirstLineIndent > 0)
            {
                string tabstr = new string('\u3000', (int)paragraph.CharacterUnitFirstLineIndent);
                paragraph.Range.InsertBefore(tabstr);
                paragraph.CharacterUnitFirstLineIndent = 0;
                paragraph.FirstLineIndent = 0;
            }
        }

        /// <summary>
        /// Uses the same Mincho face for East Asian, ASCII and other scripts at 12 points. It turns
        /// off bold, italic, strike-through and the other listed effects, with automatic colour,
        /// normal spacing, 100 percent width and no raise or lower.
        /// </summary>
        public void フォント設定(Font font)
        {
            if (wDocument.TrackRevisions == true)
            {
                return;
            }
            font.NameFarEast = "ＭＳ 明朝";
            font.NameAscii = "ＭＳ 明朝";
            font.NameOther = "ＭＳ 明朝";
            font.Name = "ＭＳ 明朝";
            font.Size = 12;
            font.Bold = 0;
            font.Italic = 0;
            font.StrikeThrough = 0;
            font.DoubleStrikeThrough = 0;
            font.Outline = 0;
            font.Emboss = 0;
            font.Shadow = 0;
            font.Hidden = 0;
            font.SmallCaps = 0;
            font.AllCaps = 0;
            font.Color = Microsoft.Office.Interop.Word.WdColor.wdColorAutomatic;
            font.Engrave = 0;
            font.Spacing = 0;
            font.Scaling = 100;
            font.Position = 0;
        }
        /// <summary>
        /// Removes space before and after, left-aligns, clears indents and keep or page-break
        /// options, and marks the text as body level. Line spacing depends on f40x50.
        /// </summary>
        public void 行設定(ParagraphFormat paragraphFormat)
        {
            if (wDocument.TrackRevisions == true)
            {
                return;
            }
            paragraphFormat.SpaceBefore = 0;
            paragraphFormat.SpaceBeforeAuto = 0;
            paragraphFormat.SpaceAfter = 0;
            paragraphFormat.SpaceAfterAuto = 0;
            if (f40x50)
            {
                paragraphFormat.LineSpacingRule = Microsoft.Office.Interop.Word.WdLineSpacing.wdLineSpaceExactly;
                paragraphFormat.LineSpacing = 14.80f;
            }
            else
            {
                paragraphFormat.LineSpacingRule = Microsoft.Office.Interop.Word.WdLineSpacing.wdLineSpaceSingle;
            }
            paragraphFormat.WordWrap = 0;
            paragraphFormat.Alignment = Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphLeft;
            paragraphFormat.WidowControl = 0;
            paragraphFormat.KeepWithNext = 0;
            paragraphFormat.KeepTogether = 0;
            paragraphFormat.PageBreakBefore = 0;
            paragraphFormat.NoLineNumber = 0;
            paragraphFormat.Hyphenation = (int)Microsoft.Office.Interop.Word.WdTriState.wdTrue;
            paragraphFormat.FirstLineIndent = wDocument.Application.MillimetersToPoints(0);
            paragraphFormat.OutlineLevel = Microsoft.Office.Interop.Word.WdOutlineLevel.wdOutlineLevelBodyText;
            paragraphFormat.CharacterUnitLeftIndent = 0;
            paragraphFormat.CharacterUnitRightIndent = 0;
            paragraphFormat.CharacterUnitFirstLineIndent = 0;
            paragraphFormat.LineUnitBefore = 0;
            paragraphFormat.LineUnitAfter = 0;
            paragraphFormat.AutoAdjustRightIndent = 0;
            paragraphFormat.DisableLineHeightGrid = 0;
            paragraphFormat.FarEastLineBreakControl = 0;
            paragraphFormat.HangingPunctuation = 0;
            paragraphFormat.HalfWidthPunctuationOnTopOfLine = 0;
            paragraphFormat.AddSpaceBetweenFarEastAndAlpha = (int)Microsoft.Office.Interop.Word.WdTriState.wdTrue;
            paragraphFormat.AddSpaceBetweenFarEastAndDigit = (int)Microsoft.Office.Interop.Word.WdTriState.wdTrue;
            paragraphFormat.BaseLineAlignment = Microsoft.Office.Interop.Word.WdBaselineAlignment.wdBaselineAlignBaseline;
        }
        /// <summary>
        /// Sets only the automatic spacing, word wrap and East Asian line-break options, on the
        /// whole text or, for an empty document, on the whole-story selection.
        /// </summary>
        public void 段落設定()
        {
            if (wDocument.TrackRevisions == true)
            {
                return;
            }
            if (wDocument.Characters.Count > 0)
            {
                var r = wDocument.Range(0, wDocument.Characters[wDocument.Characters.Count].End);
                r.ParagraphFormat.SpaceBeforeAuto = 0;
                r.ParagraphFormat.SpaceAfterAuto = 0;
                r.ParagraphFormat.FarEastLineBreakControl = 0;
                r.ParagraphFormat.WordWrap = 0;
                r.ParagraphFormat.HangingPunctuation = 0;
            }
            else
            {
                Selection sel = wDocument.Application.Selection;
                sel.WholeStory();
                sel.ParagraphFormat.SpaceBeforeAuto = 0;
                sel.ParagraphFormat.SpaceAfterAuto = 0;
                sel.ParagraphFormat.FarEastLineBreakControl = 0;
                sel.ParagraphFormat.WordWrap = 0;
                sel.ParagraphFormat.HangingPunctuation = 0;
            }

        }
        #region IDisposable Support
        private bool disposedValue = false; // 重複する呼び出しを検出するには

        /// <summary>
        /// Only records the call; the Word document is not closed or released here.
        /// </summary>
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
