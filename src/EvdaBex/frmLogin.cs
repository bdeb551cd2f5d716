/*
 * Gates frmMain behind a password compared with Settings.Default.Password, which defaults to
 * "admin" until frmEditSelf changes it.
 */
using System;
using System.Windows.Forms;
using EvdaBex.Properties;

namespace EvdaBex
{
    public partial class frmLogin : Form
    {
        public frmLogin()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A wrong password clears the field and leaves the form open for another try.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (txtPassword.Text != Settings.Default.Password)
            {
                MessageBox.Show(this, "パスワードが違います", "エラー");
                txtPassword.Clear();
                return;
            }
            // The login form stays hidden behind frmMain, whose FormClosed ends the program.
            this.Hide();
            // frmMain is shown modeless, so this handler returns at once.
            new frmMain().Show();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
