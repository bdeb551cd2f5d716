/*
 * Changes the login password held in Settings.Default.Password, which frmLogin compares against.
 */
using System;
using System.Windows.Forms;
using EvdaBex.Properties;

namespace EvdaBex
{
    public partial class frmEditSelf : Form
    {
        public frmEditSelf()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The checks run in order: the current password, then the new and confirmation fields. Any
        /// failure shows an error and keeps the dialog open. An empty new password is accepted if
        /// the confirmation is also empty.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (txtCurrent.Text != Settings.Default.Password)
            {
                MessageBox.Show(this, "現在のパスワードが違います", "エラー");
                return;
            }
            if (txtNew.Text != txtConfirm.Text)
            {
                MessageBox.Show(this, "新しいパスワードと確認用パスワードが一致しません", "エラー");
                return;
            }
            Settings.Default.Password = txtNew.Text;
            // Save persists the user-scoped setting, so later runs use the new password too.
            Settings.Default.Save();
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
