/*
 * Shows four caller-supplied strings in read-only text boxes; OK closes the dialog.
 */
using System;
using System.Windows.Forms;

namespace AppLint01
{
    public partial class AuthorizeForm : Form
    {
        public AuthorizeForm(string a_id, string a_name, string a_date, string a_cnt)
        {
            // Runs first because it creates the text boxes filled below.
            InitializeComponent();
            textBoxID.Text = a_id;
            textBoxName.Text = a_name;
            textBoxDate.Text = a_date;
            textBoxClaim.Text = a_cnt;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
