/*
 * Starts the add-in against a Word instance with the sample document open, builds its ribbon and
 * checks that there is one tab with the expected button labels in order. Clicking the version
 * button must open exactly one VersionForm that shows the product name and the file version.
 */
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Xunit;

namespace AppLint01.Tests
{
    public class StartTests
    {
        [Fact]
        public void AddInStartsWithItsRibbonAndVersionShowsTheFileVersion()
        {
            var app = new Microsoft.Office.Interop.Word.Application();
            app.Documents.Open(TestDocuments.Sample);
            // ThisAddIn is built directly from a factory and the running application, so its
            // ribbon objects are created and loaded here explicitly before the tabs are read.
            var addIn = new ThisAddIn(new Microsoft.Office.Tools.Word.ApplicationFactory(), app);
            RibbonBase ribbon = addIn.CreateRibbonObjects()[0];
            ribbon.PerformLoad();

            RibbonTab tab = Assert.Single(ribbon.Tabs);
            Assert.Equal("AppLint", tab.Label);
            RibbonButton[] buttons = tab.Groups.SelectMany(g => g.Items).ToArray();
            // Because the groups are flattened in order, this list also fixes the order of the
            // groups and of the buttons within each group.
            Assert.Equal(new[] { "請求項", "明細書", "サポート要件", "文章長さ", "40x50", "36x29", "認証", "消去", "バージョン" },
                         buttons.Select(b => b.Label));

            buttons.Single(b => b.Label == "バージョン").PerformClick();
            // Single fails if the click opened no VersionForm or more than one; the form is closed
            // at the end so it does not remain in Application.OpenForms.
            VersionForm form = Application.OpenForms.OfType<VersionForm>().Single();
            Assert.Equal("AppLint", form.Controls.Find("labelProductName", false)[0].Text);
            Assert.Equal("Version 1.3.0.9", form.Controls.Find("labelProductVersion", false)[0].Text);
            form.Close();
        }
    }
}
