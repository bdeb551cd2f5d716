using System;
using System.Data;
using System.Windows.Forms;

namespace EvdaBex
{
    public partial class frmDep : Form
    {
        public frmDep()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the groups of dtDep (column Department) with check boxes. OK returns a table of
        /// the same column holding the ticked groups; cancel returns null.
        /// </summary>
        public static DataTable ShowDepDialog(DataTable dtDep)
        {
            using (frmDep frm = new frmDep())
            {
                foreach (DataRow dr in dtDep.Rows)
                {
                    frm.chkListDep.Items.Add(dr["Department"].ToString());
                }
                if (frm.ShowDialog() != DialogResult.OK)
                {
                    return null;
                }
                DataTable dtSelected = dtDep.Clone();
                foreach (object item in frm.chkListDep.CheckedItems)
                {
                    dtSelected.Rows.Add(item);
                }
                return dtSelected;
            }
        }
    }
}
