/*
 * Dialog that shows a card ID in a monospaced label.
 */
using System;
using System.Windows.Forms;

namespace EvdaBex
{
    public partial class frmMessageCardId : Form
    {
        public frmMessageCardId()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores nothing itself; it reads and writes the label text.
        /// </summary>
        public string CardID
        {
            get
            {
                return lblCardId.Text;
            }
            set
            {
                lblCardId.Text = value;
            }
        }

        /// <summary>
        /// OK only closes the dialog.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
