/*
 * Adds or edits one row of the caller's UserData table; the caller sets dsUserData, mode and, for
 * editing, RowID before showing the form. OK writes the trimmed fields straight into that shared
 * DataSet, while Cancel closes without changing it.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace EvdaBex
{
    public partial class frmEditUser : Form
    {
        public DataSet dsUserData;
        // "Edit" edits the row RowID of UserData; otherwise OK adds a new user.
        public string mode;
        /// <summary>
        /// An index into Rows, not a key; an out-of-range value throws on load and on OK.
        /// </summary>
        public int RowID;

        public frmEditUser()
        {
            InitializeComponent();
        }

        private void frmEditUser_Load(object sender, EventArgs e)
        {
            if (mode == "Edit")
            {
                DataRow dr = dsUserData.Tables["UserData"].Rows[RowID];
                txtUserId.Text = dr["UserId"].ToString();
                txtPassword.Text = dr["Password"].ToString();
                txtDomain.Text = dr["Domain"].ToString();
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // An ID of only spaces counts as empty, and the form stays open so it can be
            // corrected.
            if (txtUserId.Text.Trim().Equals(""))
            {
                MessageBox.Show(this, "ユーザーIDを入力してください", "エラー");
                return;
            }

            DataRow dr;
            if (mode == "Edit")
            {
                dr = dsUserData.Tables["UserData"].Rows[RowID];
            }
            else
            {
                // A new user has no group and no card yet, so card reading sees it as a row to fill.
                dr = dsUserData.Tables["UserData"].NewRow();
                dr.SetField<string>("Department", "");
                dr.SetField<string>("CardId", "");
                dr.SetField<string>("CardIdFmt", "");
            }
            dr.SetField<string>("UserId", txtUserId.Text.Trim());
            dr.SetField<string>("Password", txtPassword.Text.Trim());
            // One asterisk per trimmed password character, so "ab1 " gives "***".
            dr.SetField<string>("PasswordMask", new string('*', txtPassword.Text.Trim().Length));
            dr.SetField<string>("Domain", txtDomain.Text.Trim());
            if (mode != "Edit")
            {
                // Edited rows already belong to the table, so only new rows are added.
                dsUserData.Tables["UserData"].Rows.Add(dr);
            }

            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
