/*
 * Click handlers for the Word ribbon's Lint group. Most buttons first call SpAuth.DoAuth with
 * "jAppLint" and szVersion, and only on success wrap the active document and run its steps in a
 * fixed order. The erase, both layout buttons and the version button skip that call. Every
 * document handler skips its steps when TrackRevisions is true and disposes its wrapper in either
 * case. szVersion is shared state: Load overwrites it, and the auth calls and version dialog read
 * it.
 */
using System.Diagnostics;
using System.Reflection;

using Word = Microsoft.Office.Interop.Word;
using Office = Microsoft.Office.Core;
using Microsoft.Office.Tools.Ribbon;

using System.Windows.Forms;
using AppLint01.SpLint;

namespace AppLint01
{
    public partial class spRibbon
    {
        /// <summary>
        /// Default used until spRibbon_Load replaces it.
        /// </summary>
        private string szVersion = "1.3.0.9";
        private void spRibbon_Load(object sender, RibbonUIEventArgs e)
        {
            // バーションの取得
            FileVersionInfo objFileVersion = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            // Takes the FileVersion of the assembly file this code runs from, replacing the
            // literal above.
            szVersion = objFileVersion.FileVersion;
        }
        // サポート要件
        private void supportButton1_Click(object sender, RibbonControlEventArgs e)
        {
            SpAuth auth = new SpAuth();
            // The steps run only when DoAuth returns true; otherwise the message joins
            // auth.m_errorMessage with a fixed failure text, and auth is disposed after either
            // branch.
            if(auth.DoAuth("jAppLint", szVersion) == true)
            { 
                var doc = new SpDocument(Globals.ThisAddIn.Application.ActiveDocument);
                // Short-circuit order: DoReadParagraphs is not called when TrackRevisions is on,
                // and all steps are skipped if it returns false.
                if (doc.TrackRevisions == false && doc.DoReadParagraphs() == true) {
                    doc.請求の範囲表示();
                    doc.eraseMarker();
                    doc.deleteComment();
                    // サポート要件 runs only if the analysis returns true, while サポート要件警告 runs either
                    // way once paragraphs were read.
                    if(doc.DoMorphologicalAnalysis("サポート要件") == true) {
                        doc.サポート要件();
                    }
                    doc.サポート要件警告();
                }
                // Disposed whether or not the steps ran.
                doc.Dispose();
            }
            else
            {
                MessageBox.Show(auth.m_errorMessage + "AppLintのユーザ認証に失敗しました");
            }
            auth.Dispose();
        }
        // ネットワーク接続ボタン
        private void NetworkButton_Click(object sender, RibbonControlEventArgs e)
        {
            SpAuth auth = new SpAuth();
            if (auth.DoAuth("jAppLint", szVersion) == true)
            {
                // m_EffectiveDate goes through ToString because the dialog takes only strings.
                var authorizeForm = new AuthorizeForm(auth.m_id, auth.m_name, auth.m_EffectiveDate.ToString(), auth.m_cnt);
                authorizeForm.StartPosition = FormStartPosition.CenterScreen;
                // Show is modeless, so the handler returns and disposes auth while the dialog
                // stays open with the strings it was given.
                authorizeForm.Show();
            }
            else
            {
                MessageBox.Show(auth.m_errorMessage + "AppLintのユーザ認証に失敗しました");
            }
            auth.Dispose();
        }
        // 請求項
        private void claimLintButton_Click(object sender, RibbonControlEventArgs e)
        {
            SpAuth auth = new SpAuth();
            if(auth.DoAuth("jAppLint", szVersion) == true)
            { 
                var doc = new AbDocument(Globals.ThisAddIn.Application.ActiveDocument);
                if (doc.TrackRevisions == false && doc.DoReadParagraphs() == true) {
                    doc.請求の範囲表示();
                    doc.eraseMarker();
                    doc.deleteComment();
                    // Same pattern as the support check: 前記検査マーク depends on the analysis result,
                    // 前記チェック警告 does not.
                    if(doc.DoMorphologicalAnalysis("前記検査") == true) { 
                        doc.前記検査マーク();
                    }
                    doc.前記チェック警告();
                }
                doc.Dispose();
            }
            else
            {
                MessageBox.Show(auth.m_errorMessage + "AppLintのユーザ認証に失敗しました");
            }
            auth.Dispose();
        }
        // 明細書
        private void applicationButton_Click(object sender, RibbonControlEventArgs e)
        {
            SpAuth auth = new SpAuth();
            if(auth.DoAuth("jAppLint", szVersion) == true)
            { 
                var doc = new RNDocument(Globals.ThisAddIn.Application.ActiveDocument);
                if (doc.TrackRevisions == false && doc.DoReadParagraphs() == true) {
                    doc.明細書表示();
                    doc.eraseMarker();
                    doc.deleteComment();
                    if(doc.DoMorphologicalAnalysis("符号検査") == true){
                        // Called in this order, and both only when the analysis returns true.
                        doc.明細書符号検査_辞書作成();
                        doc.明細書符号検査_マーク();
                    }
                    doc.明細書符号検査警告();
                }
                doc.Dispose();
            }
            else
            {
                MessageBox.Show(auth.m_errorMessage + "AppLintのユーザ認証に失敗しました");
            }
            auth.Dispose();

        }
        // 消去ボタン
        private void buttonErase_Click(object sender, RibbonControlEventArgs e)
        {
            // No DoAuth call here; only TrackRevisions gates the two steps.
            var doc = new FmtDocument(Globals.ThisAddIn.Application.ActiveDocument);
            if (doc.TrackRevisions == false)
            {
                doc.eraseMarker();
                doc.deleteComment();
           }
            doc.Dispose();
        }

        // 文章長さ
        private void buttonSentenceLength_Click(object sender, RibbonControlEventArgs e)
        {
            SpAuth auth = new SpAuth();
            if (auth.DoAuth("jAppLint", szVersion) == true)
            {
                // Unlike the other checks, there is no display step and no warning call; marking
                // is the last step.
                var doc = new SlDocument(Globals.ThisAddIn.Application.ActiveDocument);
                if (doc.TrackRevisions == false && doc.DoReadParagraphs() == true)
                {
                    doc.eraseMarker();
                    doc.deleteComment();
                    if (doc.DoMorphologicalAnalysis("文章長さ") == true)
                    {
                        doc.明細書文章長さ_マーク();
                    }
                }
                doc.Dispose();
            }
            else
            {
                MessageBox.Show(auth.m_errorMessage + "AppLintのユーザ認証に失敗しました");
            }
            auth.Dispose();
        }

        /// <summary>
        /// f40x50 is left at its initial value; the 36x29 handler differs only by setting it false
        /// first.
        /// </summary>
        private void buttonFmt40x50_Click(object sender, RibbonControlEventArgs e)
        {
            var doc = new FmtDocument(Globals.ThisAddIn.Application.ActiveDocument);
            if (doc.TrackRevisions == false)
            {
                doc.垂直タブを改行に();
                doc.段組みと文字の向き();
                doc.eraseMarker();
                doc.DoPageSetup();
                doc.段落設定();
            }
            doc.Dispose();
        }

        private void buttonFmt36x29_Click(object sender, RibbonControlEventArgs e)
        {
            var doc = new FmtDocument(Globals.ThisAddIn.Application.ActiveDocument);
            if (doc.TrackRevisions == false) {
                // Set before the steps below, which otherwise match the 40x50 handler.
                doc.f40x50 = false;
                doc.垂直タブを改行に();
                doc.段組みと文字の向き();
                doc.eraseMarker();
                doc.DoPageSetup();
                doc.段落設定();
            }
            doc.Dispose();
        }

        private void buttonVersion_Click(object sender, RibbonControlEventArgs e)
        {
            // Passes szVersion, which holds the file version once Load has run.
            var version = new VersionForm(szVersion);
            version.StartPosition = FormStartPosition.CenterScreen;
            version.Show();
        }
    }
}
