namespace EvdaBex
{
    partial class frmMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.gridUserList = new System.Windows.Forms.DataGridView();
            this.btnReadFile = new System.Windows.Forms.Button();
            this.btnRead = new System.Windows.Forms.Button();
            this.txtInFile = new System.Windows.Forms.TextBox();
            this.chkAutoRead = new System.Windows.Forms.CheckBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbSeq = new System.Windows.Forms.RadioButton();
            this.rbCsv = new System.Windows.Forms.RadioButton();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnCreate = new System.Windows.Forms.Button();
            this.btnNew = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnEditPassword = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridUserList)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridUserList
            // 
            this.gridUserList.AllowUserToAddRows = false;
            this.gridUserList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridUserList.Location = new System.Drawing.Point(18, 99);
            this.gridUserList.Name = "gridUserList";
            this.gridUserList.RowTemplate.Height = 21;
            this.gridUserList.Size = new System.Drawing.Size(760, 269);
            this.gridUserList.TabIndex = 0;
            this.gridUserList.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridUserList_CellDoubleClick);
            this.gridUserList.SelectionChanged += new System.EventHandler(this.gridUserList_SelectionChanged);
            // 
            // btnReadFile
            // 
            this.btnReadFile.Location = new System.Drawing.Point(657, 40);
            this.btnReadFile.Name = "btnReadFile";
            this.btnReadFile.Size = new System.Drawing.Size(120, 53);
            this.btnReadFile.TabIndex = 1;
            this.btnReadFile.Text = "読込";
            this.btnReadFile.UseVisualStyleBackColor = true;
            this.btnReadFile.Click += new System.EventHandler(this.btnReadFile_Click);
            // 
            // btnRead
            // 
            this.btnRead.Location = new System.Drawing.Point(172, 374);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new System.Drawing.Size(153, 39);
            this.btnRead.TabIndex = 2;
            this.btnRead.Text = "選択行にカード読込";
            this.btnRead.UseVisualStyleBackColor = true;
            this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
            // 
            // txtInFile
            // 
            this.txtInFile.BackColor = System.Drawing.Color.SeaShell;
            this.txtInFile.Location = new System.Drawing.Point(33, 50);
            this.txtInFile.Name = "txtInFile";
            this.txtInFile.ReadOnly = true;
            this.txtInFile.Size = new System.Drawing.Size(578, 19);
            this.txtInFile.TabIndex = 4;
            // 
            // chkAutoRead
            // 
            this.chkAutoRead.AutoSize = true;
            this.chkAutoRead.Location = new System.Drawing.Point(331, 386);
            this.chkAutoRead.Name = "chkAutoRead";
            this.chkAutoRead.Size = new System.Drawing.Size(72, 16);
            this.chkAutoRead.TabIndex = 6;
            this.chkAutoRead.Text = "自動読込";
            this.chkAutoRead.UseVisualStyleBackColor = true;
            this.chkAutoRead.CheckedChanged += new System.EventHandler(this.chkAutoRead_CheckedChanged);
            // 
            // timer1
            // 
            this.timer1.Interval = 300;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbSeq);
            this.groupBox1.Controls.Add(this.rbCsv);
            this.groupBox1.Controls.Add(this.txtInFile);
            this.groupBox1.Location = new System.Drawing.Point(18, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(633, 81);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            // 
            // rbSeq
            // 
            this.rbSeq.AutoSize = true;
            this.rbSeq.Location = new System.Drawing.Point(138, 18);
            this.rbSeq.Name = "rbSeq";
            this.rbSeq.Size = new System.Drawing.Size(84, 16);
            this.rbSeq.TabIndex = 7;
            this.rbSeq.Text = "セキュアリスト";
            this.rbSeq.UseVisualStyleBackColor = true;
            // 
            // rbCsv
            // 
            this.rbCsv.AutoSize = true;
            this.rbCsv.Checked = true;
            this.rbCsv.Location = new System.Drawing.Point(33, 18);
            this.rbCsv.Name = "rbCsv";
            this.rbCsv.Size = new System.Drawing.Size(70, 16);
            this.rbCsv.TabIndex = 6;
            this.rbCsv.TabStop = true;
            this.rbCsv.Text = "CSVリスト";
            this.rbCsv.UseVisualStyleBackColor = true;
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(673, 374);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(105, 39);
            this.btnExit.TabIndex = 8;
            this.btnExit.Text = "終了";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnCreate
            // 
            this.btnCreate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.btnCreate.Location = new System.Drawing.Point(533, 374);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(134, 39);
            this.btnCreate.TabIndex = 9;
            this.btnCreate.Text = "セキュアリスト保存";
            this.btnCreate.UseVisualStyleBackColor = false;
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // btnNew
            // 
            this.btnNew.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btnNew.Location = new System.Drawing.Point(12, 374);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(63, 39);
            this.btnNew.TabIndex = 10;
            this.btnNew.Text = "新規";
            this.btnNew.UseVisualStyleBackColor = false;
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.BackColor = System.Drawing.Color.SandyBrown;
            this.btnDelete.Location = new System.Drawing.Point(90, 374);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(63, 39);
            this.btnDelete.TabIndex = 11;
            this.btnDelete.Text = "削除";
            this.btnDelete.UseVisualStyleBackColor = false;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnEditPassword
            // 
            this.btnEditPassword.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.btnEditPassword.Location = new System.Drawing.Point(657, 2);
            this.btnEditPassword.Name = "btnEditPassword";
            this.btnEditPassword.Size = new System.Drawing.Size(120, 32);
            this.btnEditPassword.TabIndex = 12;
            this.btnEditPassword.Text = "Password変更";
            this.btnEditPassword.UseVisualStyleBackColor = false;
            this.btnEditPassword.Click += new System.EventHandler(this.btnEditPassword_Click);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(789, 425);
            this.Controls.Add(this.btnEditPassword);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnNew);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.chkAutoRead);
            this.Controls.Add(this.btnRead);
            this.Controls.Add(this.btnReadFile);
            this.Controls.Add(this.gridUserList);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "おくとパスユーザー作成ツール２";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMain_FormClosed);
            this.Load += new System.EventHandler(this.frmMain_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridUserList)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.DataGridView gridUserList;
        private System.Windows.Forms.Button btnReadFile;
        private System.Windows.Forms.Button btnRead;
        private System.Windows.Forms.TextBox txtInFile;
        private System.Windows.Forms.CheckBox chkAutoRead;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnCreate;
        private System.Windows.Forms.Button btnNew;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.RadioButton rbSeq;
        private System.Windows.Forms.RadioButton rbCsv;
        private System.Windows.Forms.Button btnEditPassword;
    }
}
