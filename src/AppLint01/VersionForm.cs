/*
 * Dialog showing the product name from settings, the version string passed in and the add-in icon;
 * OK closes it.
 */
using System;
using System.Windows.Forms;

namespace AppLint01
{
    public partial class VersionForm : Form
    {
        public VersionForm(string szVersion)
        {
            InitializeComponent();
            labelProductName.Text = Properties.Settings.Default.ProductName;
            labelProductVersion.Text = "Version " + szVersion;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void VersionForm_Load(object sender, EventArgs e)
        {
            // Replaces the designer caption when the form loads.
            this.Text = "バージョン";
            pictureBoxProductIcon.Image = Properties.Resources.AppLint;
        }
    }
}
