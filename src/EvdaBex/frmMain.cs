/*
 * Loads a user list into a grid, attaches a FeliCa card ID to each row, and saves the rows as an
 * encrypted list. A Shift-JIS CSV file goes into the LoadFile table and is filtered by department
 * into UserData, while an encrypted list goes straight into UserData. UserData is bound to
 * gridUserList, so card IDs written into grid cells end up in the table that outputFile turns into
 * UserTable entries for WriteUserTable. The form's handlers share dsUserData, the shared
 * felicaPort (opened and closed around each poll), mccaCryptIF for both reading and writing, and
 * the serialBeforeCard and isSerialProcessing guards used by the 300 ms timer. Load must build the
 * grid columns and the DataSet before initForm, because initForm clears both tables.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.DirectoryServices;
using System.Text.RegularExpressions;
using System.Linq;
using EvdaBex.Misc;

using Felica;

namespace EvdaBex
{
    public partial class frmMain : Form
    {

        /// <summary>
        /// Cell indexes into gridUserList rows. The values must follow the order in which
        /// CreateDataGridDld adds the columns (Department=0 through CardIdFmt=6), not the DataTable
        /// column order, although the two orders match today.
        /// </summary>
        enum GridColumn
        {
            Department,
            UserId,
            Password,
            PasswordMask,
            Domain,
            CardId,
            CardIdFmt
        }
        /// <summary>
        /// Field positions in one CSV line. With five names, a line needs at least four fields; a
        /// four-field line is read with an empty card ID.
        /// </summary>
        enum CsvColomn
        {
            Department,
            UserId,
            Password,
            Domain,
            CardId
        }

        /// <summary>
        /// Card ID last handled by timer1_Tick, so a card left on the reader is not processed again
        /// on every 300 ms tick. initForm resets it.
        /// </summary>
        string serialBeforeCard = string.Empty;

        /// <summary>
        /// Shared with Program; every read opens the port, polls and closes it again in a finally
        /// block.
        /// </summary>
        Felica.Port felicaPort;
        /// <summary>
        /// Public so that frmEditUser can be handed this same instance and edit its UserData rows
        /// in place.
        /// </summary>
        public DataSet dsUserData;
        /// <summary>
        /// Given its key in the constructor and used by both ReadSeqFile and outputFile; it is
        /// disposed and nulled in frmMain_FormClosing.
        /// </summary>
        EvdaBex.Misc.ccaCryptIF mccaCryptIF;
        /// <summary>
        /// Scratch table that outputFile empties and refills on each save.
        /// </summary>
        DataTable userTable;
        /// <summary>
        /// Guards timer1_Tick against re-entry: the modal dialogs inside a tick pump messages, so
        /// another Tick can arrive while a tick is still running.
        /// </summary>
        bool isSerialProcessing;

        public frmMain()
        {
            InitializeComponent();

            // FeliCa関連の初期化
            felicaPort = Program.felica_port;

            this.mccaCryptIF = new EvdaBex.Misc.ccaCryptIF();
            // The key must be set before any encrypted list is read or written.
            this.mccaCryptIF.ccaLib_setKey(Program.cryptKey);
            this.userTable = EvdaBex.Misc.UserTable.CreateDataTable();
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            // Columns must exist before binding, and CreateDataSet must run before initForm, which
            // clears the DataSet's tables.
            CreateDataGridDld();
            CreateDataSet();

            initForm();
        }

        private void btnReadFile_Click(object sender, EventArgs e)
        {
            // Clears both tables and disables the read, auto-read, new and delete buttons. If the
            // dialog is cancelled, the form stays in this empty state.
            initForm();

            OpenFileDialog ofd = new OpenFileDialog();

            btnRead.Enabled = false;
            chkAutoRead.Enabled = false;

            ofd.FileName = "";
            ofd.InitialDirectory = "C:\\";
            // The radio buttons choose both the file filter and which reader runs below.
            if (rbCsv.Checked == true)
            {
                ofd.Filter = "CSVファイル(*.csv;*.txt)|*.csv;*.txt|すべてのファイル(*.*)|*.*";
            }
            else
            {
                ofd.Filter = "セキュアファイル(*.enc)|*.enc";
            }
            ofd.FilterIndex = 2;
            ofd.Title = "読込むファイルを選択してください";
            ofd.RestoreDirectory = true;
            ofd.CheckFileExists = true;
            ofd.CheckPathExists = true;
            if (ofd.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            txtInFile.Text = ofd.FileName;

            try
            {
                // Only the save scratch table is cleared here; ReadFile and ReadSeqFile clear the
                // UserData and LoadFile tables themselves.
                userTable.Rows.Clear();
                if (rbCsv.Checked == true)
                {
                    if (ReadFile(txtInFile.Text) != true)
                    {
                        return;
                    }
                }
                else
                {
                    if (ReadSeqFile(txtInFile.Text) != true)
                    {
                        return;
                    }
                }
            }
            catch (IOException)
            {
                // IOException is caught before the general handler, so a locked file gets its own
                // message. In either case the grid is left unbound.
                MessageBox.Show("選択されたファイルが他のプログラムで使用中です", "エラー");
                return;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "エラー");
                return;
            }
            // The grid is bound only after a successful read. When ReadFile returns false, the
            // grid and buttons stay as initForm left them.
            gridUserList.DataSource = dsUserData;
            gridUserList.DataMember = "UserData";

            // Finds the first row whose formatted card ID is blank and puts the cursor in its
            // CardId cell. For example, if rows 0 and 1 already have cards, row 2 is chosen. Using
            // the table index as the grid index works because the columns are NotSortable.
            int i = 0;
            bool flgInput = false;
            foreach (DataRow dr in dsUserData.Tables["UserData"].Rows)
            {
                if (dr["CardIdFmt"].ToString().Trim().Equals(""))
                {
                    flgInput = true;
                    // GridColumn follows the column order built in CreateDataGridDld.
                    gridUserList.CurrentCell = gridUserList.Rows[i].Cells[(int)GridColumn.CardId];
                    break;
                }
                i++;
            }
            if (flgInput)
            {
                chkAutoRead.Enabled = true;
                btnNew.Enabled = true;
                // A CSV list starts automatic reading at once by checking chkAutoRead, whose
                // handler starts timer1. An encrypted list leaves reading manual.
                if (rbCsv.Checked == true)
                {
                    MessageBox.Show(this, "カードID未入力の１件目から順次カードを読み込みます。", "確認");
                    chkAutoRead.Checked = true;
                    btnRead.Enabled = false;
                }
                else
                {
                    btnRead.Enabled = true;
                    chkAutoRead.Checked = false;
                }
            }
            else
            {
                // Every row already has a card, so only New is offered and the read controls stay
                // disabled.
                btnNew.Enabled = true;
            }
        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The timer is stopped before the crypt interface is disposed, so no tick can run on a
            // half-torn-down form.
            timer1.Enabled = false;
            timer1.Dispose();
            this.mccaCryptIF.Dispose();
            this.mccaCryptIF = null;
            this.userTable = null;
        }

        private void btnRead_Click(object sender, EventArgs e)
        {
            // Reads one card manually into the current row.
            int row = gridUserList.CurrentRow.Index;

            // The port is open only for the poll; the finally block closes it even if Polling
            // throws. A null result means no card was found and nothing changes.
            felicaPort.Open();
            byte[] cardData;
            try
            {
                // カードの読取
                cardData = felicaPort.Polling();
            }
            finally
            {
                felicaPort.Close();
            }
            if (cardData == null)
            {
                return;
            }
            try
            {
                // Two forms of the same card: CardId is shown in the grid, and CardIdFmt is what
                // gets saved and what chkInput checks.
                string cardId = Util.ByteToStringCardId(cardData);
                string strCardData = Util.ByteToString(cardData);

                // The check covers every grid row, including the current one, so reading the same
                // card into the row again is refused.
                if (chkDupId(cardId) == true)
                {
                    MessageBox.Show(this, "既に読込まれているカードです", "エラー");
                    return;
                }

                ShowCardIDWindows(cardId);

                // GridColumn follows the order the columns are added in CreateDataGridDld.
                gridUserList.CurrentRow.Cells[(int)GridColumn.CardId].Value = cardId;
                gridUserList.CurrentRow.Cells[(int)GridColumn.CardIdFmt].Value = strCardData;
            }
            finally
            {
                cardData = null;
            }
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            // chkInput returns true when some row still lacks a formatted card ID; in that case
            // nothing is saved.
            if (chkInput() == true)
            {
                return;
            }

            SaveFileDialog sfd = new SaveFileDialog();

            sfd.FileName = "User_table.txt.enc";
            sfd.InitialDirectory = "C:\\";
            sfd.Filter = "セキュアリスト(*.enc)|*.enc";
            sfd.FilterIndex = 2;
            sfd.Title = "保存先のファイルを選択してください";
            sfd.RestoreDirectory = true;
            sfd.OverwritePrompt = true;
            sfd.CheckPathExists = true;

            if (sfd.ShowDialog() == DialogResult.OK) {
                outputFile(sfd.FileName);
            }
        }

        private void chkAutoRead_CheckedChanged(object sender, EventArgs e)
        {
            // The timer and the manual read button are mutually exclusive: auto-read disables
            // manual reading, and unchecking it enables manual reading again.
            if (chkAutoRead.Checked == true)
            {
                timer1.Enabled = true;
                btnRead.Enabled = false;
            }
            else
            {
                timer1.Enabled = false;
                btnRead.Enabled = true;
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, "終了しますよろしいですか？", "確認", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return;
            }
            this.Close();
        }

        private void gridUserList_SelectionChanged(object sender, EventArgs e)
        {
            // This only enables Delete; the button is disabled again only by initForm.
            if (gridUserList.Rows.Count > 0)
            {
                btnDelete.Enabled = true;
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // The grid row index is used directly on the UserData rows. Delete marks the row as
            // deleted, which removes it from the bound view.
            int row = gridUserList.CurrentRow.Index;
            string sMsg = "";

            sMsg = "ユーザーID:" + dsUserData.Tables["UserData"].Rows[row]["UserId"].ToString();
            sMsg += "\n\r削除してもよろしいですか？";
            if (MessageBox.Show(this, sMsg, "確認", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return;
            }

            dsUserData.Tables["UserData"].Rows[row].Delete();
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            // Opens the editor in its default mode on the shared DataSet. Rebinding afterwards
            // makes the grid pick up rows the editor added.
            frmEditUser frmEdit = new frmEditUser();

            frmEdit.dsUserData = dsUserData;
            frmEdit.ShowDialog();

            gridUserList.DataSource = dsUserData;
            gridUserList.DataMember = "UserData";
            gridUserList.Refresh();
        }

        private void gridUserList_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            frmEditUser frmEdit = new frmEditUser();

            // Opens the editor in Edit mode for the double-clicked row.
            frmEdit.mode = "Edit";
            frmEdit.RowID = gridUserList.CurrentRow.Index;
            frmEdit.dsUserData = dsUserData;
            // The timer is stopped while the editor is open, so no card can be written into a row
            // that is being edited.
            timer1.Stop();
            frmEdit.ShowDialog();

            // Auto-reading resumes only when it is both checked and enabled, and first moves the
            // cursor to the next row without a card.
            if ((chkAutoRead.Checked == true) && (chkAutoRead.Enabled == true))
            {
                NextLine();
                timer1.Start();
            }
        }

        private void initForm()
        {
            // Resets the form to its "nothing loaded" state: all read and edit buttons disabled
            // and both tables emptied. It then calls felicaPort.ReadNext, as timer1_Tick does
            // after each poll.
            btnRead.Enabled = false;
            chkAutoRead.Enabled = false;
            btnNew.Enabled = false;
            btnDelete.Enabled = false;
            serialBeforeCard = "";

            dsUserData.Tables["LoadFile"].Rows.Clear();
            dsUserData.Tables["UserData"].Rows.Clear();

            felicaPort.ReadNext();
        }
        // ユーザーデータ格納用データセット作成
        private void CreateDataSet()
        {
            // Builds a DataSet with two tables of the same schema. UserData is what the grid shows
            // and what gets saved; LoadFile holds every CSV row before filtering by department.
            dsUserData = new DataSet();

            DataTable dt;
            // ユーザーデータ格納用データテーブル作成
            dt = new DataTable("UserData");
            dt.Columns.Add("Department", typeof(string));
            dt.Columns.Add("UserId", typeof(string));
            dt.Columns.Add("Password", typeof(string));
            dt.Columns.Add("PasswordMask", typeof(string));
            dt.Columns.Add("Domain", typeof(string));
            dt.Columns.Add("CardId", typeof(string));
            dt.Columns.Add("CardIdFmt", typeof(string));
            dsUserData.Tables.Add(dt);

            // 読込ファイルデータ格納用データテーブル作成
            // Copy takes the schema of UserData, which has no rows yet, so both tables share
            // identical columns.
            DataTable dt2 = dt.Copy();
            dt2.TableName = "LoadFile";
            dsUserData.Tables.Add(dt2);
        }

        // DataGridの初期化
        private void CreateDataGridDld()
        {
            // AutoGenerateColumns is off, so only the seven columns added below appear. All of
            // them are read-only, so edits go through frmEditUser. NotSortable keeps grid row
            // order equal to table row order, which the index-based code in this form relies on.
            gridUserList.MultiSelect = false;
            gridUserList.AutoGenerateColumns = false;
            gridUserList.EnableHeadersVisualStyles = false;
            gridUserList.AllowUserToAddRows = false;
            gridUserList.RowHeadersVisible = false;
            gridUserList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            DataGridViewTextBoxColumn newColumn;
            // 部署コード
            newColumn = new DataGridViewTextBoxColumn();
            newColumn.DataPropertyName = "Department";
            newColumn.Name = "グループ";
            newColumn.ReadOnly = true;
            newColumn.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            newColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            newColumn.Width = 120;
            newColumn.DefaultCellStyle.BackColor = Color.Azure;
            newColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            gridUserList.Columns.Add(newColumn);
            // ユーザーID
            newColumn = new DataGridViewTextBoxColumn();
            newColumn.DataPropertyName = "UserId";
            newColumn.Name = "ユーザーID";
            newColumn.ReadOnly = true;
            newColumn.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            newColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            newColumn.Width = 150;
            newColumn.DefaultCellStyle.BackColor = Color.Azure;
            newColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            gridUserList.Columns.Add(newColumn);
            // パスワード (not mask)
            newColumn = new DataGridViewTextBoxColumn();
            // The plain password is kept as a hidden column; the PasswordMask column is the one
            // displayed.
            newColumn.DataPropertyName = "Password";
            newColumn.Name = "パスワード";
            newColumn.ReadOnly = true;
            newColumn.Visible = false;
            newColumn.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            newColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            newColumn.DefaultCellStyle.BackColor = Color.Azure;
            newColumn.Width = 30;
            newColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            gridUserList.Columns.Add(newColumn);
            // パスワード (mask)
            newColumn = new DataGridViewTextBoxColumn();
            newColumn.DataPropertyName = "PasswordMask";
            newColumn.Name = "パスワード";
            newColumn.ReadOnly = true;
            newColumn.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            newColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            newColumn.DefaultCellStyle.BackColor = Color.Azure;
            newColumn.Width = 120;
            newColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            gridUserList.Columns.Add(newColumn);

            // ドメイン名 / PC名
            newColumn = new DataGridViewTextBoxColumn();
            newColumn.DataPropertyName = "Domain";
            newColumn.Name = "ドメイン/PC名";
            newColumn.ReadOnly = true;
            newColumn.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            newColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            newColumn.Width = 120;
            newColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            newColumn.DefaultCellStyle.BackColor = Color.Azure;
            gridUserList.Columns.Add(newColumn);
            // カードID
            newColumn = new DataGridViewTextBoxColumn();
            newColumn.DataPropertyName = "CardId";
            newColumn.Name = "カードID";
            newColumn.ReadOnly = true;
            newColumn.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            newColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            newColumn.Width = 180;
            newColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            gridUserList.Columns.Add(newColumn);
            // カードIDFMT
            newColumn = new DataGridViewTextBoxColumn();
            // Hidden, but it must exist so that the card reads can set its value through the grid
            // cell.
            newColumn.DataPropertyName = "CardIdFmt";
            newColumn.Name = "カードIDFMT";
            newColumn.ReadOnly = true;
            newColumn.Visible = false;
            newColumn.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            newColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            newColumn.Width = 200;
            newColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            gridUserList.Columns.Add(newColumn);
        }

        // ユーザーファイルの読込み
        private bool ReadFile(String sFilePath)
        {
            // 入力ファイルの行数取得
            string[] lines = System.IO.File.ReadAllLines(sFilePath);

            // 入力ファイルの読込み
            StreamReader file = new StreamReader(sFilePath, Encoding.GetEncoding("shift_jis"));
            // Reads the Shift-JIS file line by line into LoadFile. Each line is split on every
            // comma, with no handling of quotes. If the rows span more than one department, the
            // user picks departments in frmDep, and the matching rows are copied into UserData.
            // Returns false on a malformed line or an empty file.
            String buff;
            String[] spword;
            Char[] delimiter = ",".ToCharArray();
            // デ一タの検索・置換
            dsUserData.Tables["LoadFile"].Rows.Clear();
            dsUserData.Tables["UserData"].Rows.Clear();
            string sCardId;
            while ((buff = file.ReadLine()) != null)
            {
                spword = buff.Split(delimiter);
                // The limit is one less than the five CSV fields, so four fields is the minimum.
                // For example, "dep,user,pw" has three fields and stops the whole read with an
                // error.
                if (Enum.GetNames(typeof(CsvColomn)).Length - 1 > spword.Count())
                {
                    MessageBox.Show(this, "入力ファイルが正しくありません", "エラー");
                    file.Close();
                    return false;
                }

                DataRow dr = dsUserData.Tables["LoadFile"].NewRow();

                // Department is not trimmed while the other fields are, so " A" and "A" count as
                // two different departments.
                dr.SetField<string>("Department", spword[(int)CsvColomn.Department].ToString());
                dr.SetField<string>("UserId", spword[(int)CsvColomn.UserId].ToString().Trim());
                dr.SetField<string>("Password", spword[(int)CsvColomn.Password].ToString().Trim());
                // The mask has one asterisk per password character; for example, "abc1" becomes
                // "****".
                String sMaskPsw = new string('*', spword[(int)CsvColomn.Password].ToString().Trim().Length);
                dr.SetField<string>("PasswordMask", sMaskPsw);
                dr.SetField<string>("Domain", spword[(int)CsvColomn.Domain].ToString().Trim());

                // A card ID is taken only when the line has exactly five fields. Lines with four
                // fields, or six or more, get an empty card ID.
                if (Enum.GetNames(typeof(CsvColomn)).Length == spword.Count())
                {
                    sCardId = spword[(int)CsvColomn.CardId].ToString().Trim();
                }
                else
                {
                    sCardId = "";
                }

                dr.SetField<string>("CardId", sCardId);
                // The formatted value is built only from a 16-character ID. For example, a
                // 15-character ID keeps its CardId text but gets an empty CardIdFmt, so the row
                // counts as unread for auto-read and for chkInput.
                if (sCardId.Equals("") || sCardId.Length != 16)
                {
                    dr.SetField<string>("CardIdFmt", "");
                }
                else
                {
                    dr.SetField<string>("CardIdFmt", Util.StringToString(sCardId));
                }

                dsUserData.Tables["LoadFile"].Rows.Add(dr);
            }
            file.Close();

            DataView dv = dsUserData.Tables["LoadFile"].DefaultView;
            // Keeps the distinct Department values, one row per department, in order of first
            // appearance.
            DataTable dtDep = dv.ToTable("Dep", true, "Department");

            // With a single department, the selection dialog is skipped and all rows are taken.
            if (dtDep.Rows.Count > 1)
            {
                dtDep = frmDep.ShowDepDialog(dtDep);
                if (dtDep == null)
                {
                    // A null result from the dialog returns true with UserData empty, so the
                    // caller binds an empty grid and only enables New.
                    return true;
                }
            }

            // Zero distinct departments means the file had no lines, so the read fails.
            if (dtDep.Rows.Count == 0)
            {
                return false;
            }
            // Rows are copied grouped by the order of the selected departments, and in file order
            // within each department. ImportRow copies the values into UserData.
            foreach (DataRow dr2 in dtDep.Rows)
            {
                foreach (DataRow dr3 in dsUserData.Tables["LoadFile"].Rows)
                {
                    if (dr2["Department"].ToString() == dr3["Department"].ToString())
                    {
                        dsUserData.Tables["UserData"].ImportRow(dr3);
                    }
                }
            }

            return true;
        }

        // セキュアユーザーファイルの読込み
        private bool ReadSeqFile(String sFilePath)
        {
            // 入力ファイルの読込み
            // デ一タの検索・置換
            dsUserData.Tables["UserData"].Rows.Clear();
            // Reads the encrypted list through UserTable.ReadUserTable, using the crypt interface
            // that outputFile also uses. Rows go straight into UserData with an empty Department
            // and no filtering by department. The method always returns true; failures surface as
            // exceptions that btnReadFile_Click catches.
            dsUserData.Tables["LoadFile"].Rows.Clear();

            // Matches every character except '-', '+', '*', ASCII letters and digits. CardId is
            // the stored ID with those characters removed (for example "AB:CD" becomes "ABCD"),
            // while CardIdFmt keeps the stored text unchanged.
            Regex regIgnoreCard = new Regex("[^-+*a-zA-Z0-9]");

            EvdaBex.Misc.UserTable.Entry[] users = UserTable.ReadUserTable(sFilePath, this.mccaCryptIF);
            foreach (EvdaBex.Misc.UserTable.Entry user in users)
            {
                DataRow dr = dsUserData.Tables["UserData"].NewRow();

                dr.SetField<string>("Department", "");
                dr.SetField<string>("UserId", user.UserName.ToString().Trim());
                dr.SetField<string>("Password", user.Password.ToString().Trim());
                String sMaskPsw = new string('*', user.Password.ToString().Trim().Length);
                dr.SetField<string>("PasswordMask", sMaskPsw);
                dr.SetField<string>("Domain", user.Domain.ToString().Trim());
                dr.SetField<string>("CardId", regIgnoreCard.Replace(user.CardID.ToString().Trim(), ""));
                dr.SetField<string>("CardIdFmt", user.CardID.ToString().Trim());

                dsUserData.Tables["UserData"].Rows.Add(dr);
            }
            return true;
        }

        /// <summary>
        /// Runs every 300 ms while auto-read is on. It fills only the current row, and only if that
        /// row has no card yet.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if ( isSerialProcessing ) {
                return;
            }
            // Set before the port is opened and cleared in the finally block, so every exit path,
            // including the early returns, releases the guard.
            isSerialProcessing = true;

            felicaPort.Open();
            try
            {
                {
                    if (gridUserList.CurrentRow.Index >= gridUserList.Rows.Count)
                    {
                        return;
                    }
                    // A current row that already has a card is skipped, and the cursor is not
                    // moved.
                    if (gridUserList.CurrentRow.Cells[(int)GridColumn.CardId].Value != "")
                    {
                        return;
                    }

                    // カードの読取
                    byte[] cardData = felicaPort.Polling();
                    felicaPort.ReadNext();
                    if (cardData != null)
                    {
                        string cardId = Util.ByteToStringCardId(cardData);
                        string strCardData = Util.ByteToString(cardData);

                        // The same card still lying on the reader is ignored until a different
                        // card is presented.
                        if (serialBeforeCard != cardId)
                        {

                            if (chkDupId(cardId) == true)
                            {
                                MessageBox.Show(this, "既に読込まれているカードです", "エラー");
                                // Remembering the duplicate card stops the error message from
                                // reappearing on every tick while that card stays on the reader.
                                serialBeforeCard = cardId;
                                return;
                            }

                            ShowCardIDWindows(cardId);
                            gridUserList.CurrentRow.Cells[(int)GridColumn.CardId].Value = cardId;
                            gridUserList.CurrentRow.Cells[(int)GridColumn.CardIdFmt].Value = strCardData;
                            serialBeforeCard = cardId;

                            // After a successful read, the cursor moves to the next row without a
                            // card.
                            NextLine();
                        }
                        cardData = null;
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Any exception from the poll or the grid is swallowed by the empty catch, and the
                // port is still closed here.
                felicaPort.Close();
                isSerialProcessing = false;
            }
        }

        // 次のカード登録行へ移動
        private void NextLine()
        {
            // Searches forward from the current row (including it) for an empty CardId cell and
            // moves the cursor there, then calls felicaPort.Init. Rows above the current one are
            // never revisited, and if none is found the cursor stays put.
            int rowNo = gridUserList.CurrentRow.Index;
            for (int i = rowNo; i < gridUserList.Rows.Count; i++)
            {
                if (gridUserList.Rows[i].Cells[(int)GridColumn.CardId].Value.ToString() == "")
                {
                    gridUserList.CurrentCell = gridUserList.Rows[i].Cells[(int)GridColumn.CardId];
                    felicaPort.Init();
                    break;
                }

            }
            return;
        }

        // カードID表示
        private void ShowCardIDWindows(string cardId)
        {
            // Shown modally, so the caller blocks until the operator closes it. This is why timer
            // ticks can queue up and why isSerialProcessing exists.
            frmMessageCardId wOpen = new frmMessageCardId();
            wOpen.StartPosition = FormStartPosition.CenterParent;
            wOpen.CardID = cardId;
            wOpen.ShowDialog();
        }

        // 重複ID確認
        private bool chkDupId(string id)
        {
            // The comparison uses the displayed CardId (the CardId cell), not the formatted value.
            for (int i = 0; i < gridUserList.Rows.Count; i++)
            {
                // Compares against the displayed CardId column, including hidden or not-yet-saved
                // rows. An ID already in the grid gives true.
                if (gridUserList.Rows[i].Cells[(int)GridColumn.CardId].Value.ToString() == id)
                {
                    return true;
                }
            }
            return false;
        }

        // 入力確認
        private bool chkInput()
        {
            // Returns true when a problem is found. The test is on CardIdFmt, so a row with a
            // CardId but no formatted value (for example a 15-character CSV ID) still blocks
            // saving.
            foreach (DataRow dr in dsUserData.Tables["UserData"].Rows)
            {
                if (dr["CardIdFmt"].ToString().Trim().Equals(""))
                {
                    MessageBox.Show(this, "カードIDが入力されていないレコードがあります", "エラー");
                    return true;
                }
            }
            return false;
        }

        // ファイル出力
        private void outputFile(string sFileName)
        {
            // The extension test is case-sensitive. For example, "list" becomes "list.enc" and
            // "User_table.txt.enc" is kept, but "x.ENC" becomes "x.ENC.enc".
            if (Path.GetExtension(sFileName) != ".enc")
            {
                sFileName += ".enc";
            }

            // Any existing file is deleted before writing, after the dialog has already asked
            // about overwriting.
            if (File.Exists(sFileName))
            {
                File.Delete(sFileName);
            }

            int resultCount = 0;
            // The scratch table is emptied first, so the saved list holds exactly the UserData
            // rows added in the loop below.
            this.userTable.Rows.Clear();
            foreach (DataRow dr in dsUserData.Tables["UserData"].Rows)
            {
                UserTable.Entry entry = new UserTable.Entry();
                entry.UserName = dr["UserId"].ToString();
                entry.Password = dr["Password"].ToString();
                entry.Domain = dr["Domain"].ToString();
                // The formatted ID is written, which is the value ReadSeqFile later reads back
                // into CardIdFmt.
                entry.CardID = dr["CardIdFmt"].ToString();
                UserTable.AddRow(this.userTable, entry);
                resultCount++;
            }

            // The written list is exactly the rows added here, since this.userTable was emptied first.
            UserTable.Entry[] users = UserTable.GetUsers(this.userTable);
            UserTable.WriteUserTable(sFileName, users, this.mccaCryptIF);

            // The count reported is the number of UserData rows written.
            MessageBox.Show(resultCount.ToString() + "件を以下のファイルに保存しました \r\n" + "保存ファイル:" + sFileName + "\r\n", "確認");
        }

        private void btnEditPassword_Click(object sender, EventArgs e)
        {
            // Opens a separate modal dialog; nothing on this form depends on its result.
            frmEditSelf self = new frmEditSelf();
            self.StartPosition = FormStartPosition.CenterParent;
            self.ShowDialog();
        }

        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing this form ends the whole application, including any other forms still open.
            Application.Exit();
        }
    }
}
