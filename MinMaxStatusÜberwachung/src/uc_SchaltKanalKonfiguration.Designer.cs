namespace MinMaxStatusÜberwachung
{
    partial class uc_SchaltKanalKonfiguration
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.ls_KanalListe = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.ls_SerienNummer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ls_BeschreibungsName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ls_MinAlarm = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ls_MaxAlarm = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cb_ImFehlerFall = new System.Windows.Forms.ComboBox();
            this.ls_SchaltzustandImFehlerFall = new System.Windows.Forms.Label();
            this.cb_Schaltzustand = new System.Windows.Forms.ComboBox();
            this.cb_Überwachung = new System.Windows.Forms.ComboBox();
            this.ls_Überwachung = new System.Windows.Forms.Label();
            this.ls_Schaltzustand_bei = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tableLayoutPanel1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(492, 495);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.Controls.Add(this.ls_KanalListe, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.dataGridView1, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.cb_ImFehlerFall, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.ls_SchaltzustandImFehlerFall, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.cb_Schaltzustand, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.cb_Überwachung, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.ls_Überwachung, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.ls_Schaltzustand_bei, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(486, 476);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // ls_KanalListe
            // 
            this.ls_KanalListe.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.ls_KanalListe, 3);
            this.ls_KanalListe.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_KanalListe.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.ls_KanalListe.Location = new System.Drawing.Point(3, 84);
            this.ls_KanalListe.Name = "ls_KanalListe";
            this.ls_KanalListe.Size = new System.Drawing.Size(480, 18);
            this.ls_KanalListe.TabIndex = 6;
            this.ls_KanalListe.Text = "ls_KanalListe";
            this.ls_KanalListe.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowDrop = true;
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ls_SerienNummer,
            this.ls_BeschreibungsName,
            this.ls_MinAlarm,
            this.ls_MaxAlarm});
            this.tableLayoutPanel1.SetColumnSpan(this.dataGridView1, 3);
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(3, 105);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(480, 368);
            this.dataGridView1.TabIndex = 7;
            this.dataGridView1.ColumnRemoved += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dataGridView1_ColumnRemoved);
            this.dataGridView1.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.dataGridView1_UserDeletingRow);
            this.dataGridView1.DragDrop += new System.Windows.Forms.DragEventHandler(this.groupBox1_DragDrop);
            this.dataGridView1.DragEnter += new System.Windows.Forms.DragEventHandler(this.groupBox1_DragEnter);
            this.dataGridView1.DragOver += new System.Windows.Forms.DragEventHandler(this.groupBox1_DragOver);
            this.dataGridView1.DragLeave += new System.EventHandler(this.groupBox1_DragLeave);
            this.dataGridView1.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.groupBox1_GiveFeedback);
            // 
            // ls_SerienNummer
            // 
            this.ls_SerienNummer.HeaderText = "ls_SerienNummer";
            this.ls_SerienNummer.Name = "ls_SerienNummer";
            this.ls_SerienNummer.ReadOnly = true;
            this.ls_SerienNummer.Width = 114;
            // 
            // ls_BeschreibungsName
            // 
            this.ls_BeschreibungsName.HeaderText = "ls_BeschreibungsName";
            this.ls_BeschreibungsName.Name = "ls_BeschreibungsName";
            this.ls_BeschreibungsName.ReadOnly = true;
            this.ls_BeschreibungsName.Width = 143;
            // 
            // ls_MinAlarm
            // 
            this.ls_MinAlarm.HeaderText = "ls_MinAlarm";
            this.ls_MinAlarm.Name = "ls_MinAlarm";
            this.ls_MinAlarm.ReadOnly = true;
            this.ls_MinAlarm.Width = 88;
            // 
            // ls_MaxAlarm
            // 
            this.ls_MaxAlarm.HeaderText = "ls_MaxAlarm";
            this.ls_MaxAlarm.Name = "ls_MaxAlarm";
            this.ls_MaxAlarm.ReadOnly = true;
            this.ls_MaxAlarm.Width = 91;
            // 
            // cb_ImFehlerFall
            // 
            this.cb_ImFehlerFall.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cb_ImFehlerFall.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cb_ImFehlerFall.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cb_ImFehlerFall.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_ImFehlerFall.FormattingEnabled = true;
            this.cb_ImFehlerFall.Items.AddRange(new object[] {
            "An",
            "Aus"});
            this.cb_ImFehlerFall.Location = new System.Drawing.Point(327, 59);
            this.cb_ImFehlerFall.Name = "cb_ImFehlerFall";
            this.cb_ImFehlerFall.Size = new System.Drawing.Size(156, 21);
            this.cb_ImFehlerFall.TabIndex = 2;
            // 
            // ls_SchaltzustandImFehlerFall
            // 
            this.ls_SchaltzustandImFehlerFall.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.ls_SchaltzustandImFehlerFall, 2);
            this.ls_SchaltzustandImFehlerFall.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_SchaltzustandImFehlerFall.Location = new System.Drawing.Point(3, 56);
            this.ls_SchaltzustandImFehlerFall.Name = "ls_SchaltzustandImFehlerFall";
            this.ls_SchaltzustandImFehlerFall.Size = new System.Drawing.Size(318, 28);
            this.ls_SchaltzustandImFehlerFall.TabIndex = 5;
            this.ls_SchaltzustandImFehlerFall.Text = "ls_SchaltzustandImFehlerFall";
            this.ls_SchaltzustandImFehlerFall.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cb_Schaltzustand
            // 
            this.cb_Schaltzustand.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cb_Schaltzustand.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cb_Schaltzustand.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cb_Schaltzustand.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Schaltzustand.FormattingEnabled = true;
            this.cb_Schaltzustand.Items.AddRange(new object[] {
            "An",
            "Aus"});
            this.cb_Schaltzustand.Location = new System.Drawing.Point(327, 31);
            this.cb_Schaltzustand.Name = "cb_Schaltzustand";
            this.cb_Schaltzustand.Size = new System.Drawing.Size(156, 21);
            this.cb_Schaltzustand.TabIndex = 1;
            // 
            // cb_Überwachung
            // 
            this.cb_Überwachung.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cb_Überwachung.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cb_Überwachung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cb_Überwachung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Überwachung.FormattingEnabled = true;
            this.cb_Überwachung.Items.AddRange(new object[] {
            "Min.-Alarm",
            "Max.-Alarm",
            "Min.-/Max.-Alarm"});
            this.cb_Überwachung.Location = new System.Drawing.Point(165, 31);
            this.cb_Überwachung.Name = "cb_Überwachung";
            this.cb_Überwachung.Size = new System.Drawing.Size(156, 21);
            this.cb_Überwachung.TabIndex = 0;
            this.cb_Überwachung.VisibleChanged += new System.EventHandler(this.cb_Überwachung_VisibleChanged);
            // 
            // ls_Überwachung
            // 
            this.ls_Überwachung.AutoSize = true;
            this.ls_Überwachung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_Überwachung.Location = new System.Drawing.Point(165, 0);
            this.ls_Überwachung.Name = "ls_Überwachung";
            this.ls_Überwachung.Size = new System.Drawing.Size(156, 28);
            this.ls_Überwachung.TabIndex = 3;
            this.ls_Überwachung.Text = "ls_Überwachung";
            this.ls_Überwachung.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ls_Schaltzustand_bei
            // 
            this.ls_Schaltzustand_bei.AutoSize = true;
            this.ls_Schaltzustand_bei.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_Schaltzustand_bei.Location = new System.Drawing.Point(3, 28);
            this.ls_Schaltzustand_bei.Name = "ls_Schaltzustand_bei";
            this.ls_Schaltzustand_bei.Size = new System.Drawing.Size(156, 28);
            this.ls_Schaltzustand_bei.TabIndex = 4;
            this.ls_Schaltzustand_bei.Text = "ls_Schaltzustand_bei";
            this.ls_Schaltzustand_bei.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // uc_SchaltKanalKonfiguration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "uc_SchaltKanalKonfiguration";
            this.Size = new System.Drawing.Size(492, 495);
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label ls_KanalListe;
        private System.Windows.Forms.Label ls_SchaltzustandImFehlerFall;
        private System.Windows.Forms.Label ls_Schaltzustand_bei;
        private System.Windows.Forms.ComboBox cb_Überwachung;
        private System.Windows.Forms.ComboBox cb_Schaltzustand;
        private System.Windows.Forms.ComboBox cb_ImFehlerFall;
        private System.Windows.Forms.Label ls_Überwachung;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridViewTextBoxColumn ls_SerienNummer;
        private System.Windows.Forms.DataGridViewTextBoxColumn ls_BeschreibungsName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ls_MinAlarm;
        private System.Windows.Forms.DataGridViewTextBoxColumn ls_MaxAlarm;
    }
}
