namespace iGUIDarstellungShared
{
    partial class uc_MinMaxAlarm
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

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.gb_MinMaxAlarmEinstellungen = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.cb_AlarmMeldungAktiv = new System.Windows.Forms.CheckBox();
            this.cb_AkustischeAlarmMeldung = new System.Windows.Forms.CheckBox();
            this.cb_OptischeAlarmMeldung = new System.Windows.Forms.CheckBox();
            this.cb_AlarmgrenzenEinblenden = new System.Windows.Forms.CheckBox();
            this.cb_AlarmgrenzenAusDatenbank = new System.Windows.Forms.CheckBox();
            this.ls_MinAlarm = new System.Windows.Forms.Label();
            this.ls_MaxAlarm = new System.Windows.Forms.Label();
            this.tb_MinAlarm = new System.Windows.Forms.TextBox();
            this.tb_MaxAlarm = new System.Windows.Forms.TextBox();
            this.ls_Einheit1 = new System.Windows.Forms.Label();
            this.ls_Einheit2 = new System.Windows.Forms.Label();
            this.gb_MinMaxAlarmEinstellungen.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gb_MinMaxAlarmEinstellungen
            // 
            this.gb_MinMaxAlarmEinstellungen.Controls.Add(this.tableLayoutPanel1);
            this.gb_MinMaxAlarmEinstellungen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb_MinMaxAlarmEinstellungen.Location = new System.Drawing.Point(0, 0);
            this.gb_MinMaxAlarmEinstellungen.Name = "gb_MinMaxAlarmEinstellungen";
            this.gb_MinMaxAlarmEinstellungen.Size = new System.Drawing.Size(284, 209);
            this.gb_MinMaxAlarmEinstellungen.TabIndex = 0;
            this.gb_MinMaxAlarmEinstellungen.TabStop = false;
            this.gb_MinMaxAlarmEinstellungen.Text = "gb_MinMaxAlarmEinstellungen";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.cb_AlarmMeldungAktiv, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.cb_AkustischeAlarmMeldung, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.cb_OptischeAlarmMeldung, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.cb_AlarmgrenzenEinblenden, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.cb_AlarmgrenzenAusDatenbank, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.ls_MinAlarm, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.tb_MinAlarm, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.ls_Einheit1, 2, 5);
            this.tableLayoutPanel1.Controls.Add(this.ls_MaxAlarm, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.tb_MaxAlarm, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.ls_Einheit2, 2, 6);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 8;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(278, 190);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // cb_AlarmMeldungAktiv
            // 
            this.cb_AlarmMeldungAktiv.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.cb_AlarmMeldungAktiv, 3);
            this.cb_AlarmMeldungAktiv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cb_AlarmMeldungAktiv.Location = new System.Drawing.Point(3, 3);
            this.cb_AlarmMeldungAktiv.Name = "cb_AlarmMeldungAktiv";
            this.cb_AlarmMeldungAktiv.Size = new System.Drawing.Size(272, 20);
            this.cb_AlarmMeldungAktiv.TabIndex = 0;
            this.cb_AlarmMeldungAktiv.Text = "cb_AlarmMeldungAktiv";
            this.cb_AlarmMeldungAktiv.UseVisualStyleBackColor = true;
            // 
            // cb_AkustischeAlarmMeldung
            // 
            this.cb_AkustischeAlarmMeldung.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.cb_AkustischeAlarmMeldung, 3);
            this.cb_AkustischeAlarmMeldung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cb_AkustischeAlarmMeldung.Location = new System.Drawing.Point(3, 29);
            this.cb_AkustischeAlarmMeldung.Name = "cb_AkustischeAlarmMeldung";
            this.cb_AkustischeAlarmMeldung.Size = new System.Drawing.Size(272, 20);
            this.cb_AkustischeAlarmMeldung.TabIndex = 1;
            this.cb_AkustischeAlarmMeldung.Text = "akustisch";
            this.cb_AkustischeAlarmMeldung.UseVisualStyleBackColor = true;
            // 
            // cb_OptischeAlarmMeldung
            // 
            this.cb_OptischeAlarmMeldung.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.cb_OptischeAlarmMeldung, 3);
            this.cb_OptischeAlarmMeldung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cb_OptischeAlarmMeldung.Location = new System.Drawing.Point(3, 55);
            this.cb_OptischeAlarmMeldung.Name = "cb_OptischeAlarmMeldung";
            this.cb_OptischeAlarmMeldung.Size = new System.Drawing.Size(272, 20);
            this.cb_OptischeAlarmMeldung.TabIndex = 2;
            this.cb_OptischeAlarmMeldung.Text = "optisch";
            this.cb_OptischeAlarmMeldung.UseVisualStyleBackColor = true;
            // 
            // cb_AlarmgrenzenEinblenden
            // 
            this.cb_AlarmgrenzenEinblenden.AutoSize = true;
            this.cb_AlarmgrenzenEinblenden.Checked = true;
            this.cb_AlarmgrenzenEinblenden.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tableLayoutPanel1.SetColumnSpan(this.cb_AlarmgrenzenEinblenden, 3);
            this.cb_AlarmgrenzenEinblenden.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cb_AlarmgrenzenEinblenden.Location = new System.Drawing.Point(3, 81);
            this.cb_AlarmgrenzenEinblenden.Name = "cb_AlarmgrenzenEinblenden";
            this.cb_AlarmgrenzenEinblenden.Size = new System.Drawing.Size(272, 20);
            this.cb_AlarmgrenzenEinblenden.TabIndex = 3;
            this.cb_AlarmgrenzenEinblenden.Text = "cb_AlarmgrenzenEinblenden";
            this.cb_AlarmgrenzenEinblenden.UseVisualStyleBackColor = true;
            // 
            // cb_AlarmgrenzenAusDatenbank
            // 
            this.cb_AlarmgrenzenAusDatenbank.AutoSize = true;
            this.cb_AlarmgrenzenAusDatenbank.Checked = true;
            this.cb_AlarmgrenzenAusDatenbank.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tableLayoutPanel1.SetColumnSpan(this.cb_AlarmgrenzenAusDatenbank, 3);
            this.cb_AlarmgrenzenAusDatenbank.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cb_AlarmgrenzenAusDatenbank.Location = new System.Drawing.Point(3, 107);
            this.cb_AlarmgrenzenAusDatenbank.Name = "cb_AlarmgrenzenAusDatenbank";
            this.cb_AlarmgrenzenAusDatenbank.Size = new System.Drawing.Size(272, 20);
            this.cb_AlarmgrenzenAusDatenbank.TabIndex = 4;
            this.cb_AlarmgrenzenAusDatenbank.Text = "cb_AlarmgrenzenAusDatenbank";
            this.cb_AlarmgrenzenAusDatenbank.UseVisualStyleBackColor = true;
            // 
            // ls_MinAlarm
            // 
            this.ls_MinAlarm.AutoSize = true;
            this.ls_MinAlarm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_MinAlarm.Location = new System.Drawing.Point(3, 130);
            this.ls_MinAlarm.Name = "ls_MinAlarm";
            this.ls_MinAlarm.Size = new System.Drawing.Size(94, 26);
            this.ls_MinAlarm.TabIndex = 5;
            this.ls_MinAlarm.Text = "ls_MinAlarm";
            // 
            // tb_MinAlarm
            // 
            this.tb_MinAlarm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_MinAlarm.Location = new System.Drawing.Point(103, 133);
            this.tb_MinAlarm.Name = "tb_MinAlarm";
            this.tb_MinAlarm.Size = new System.Drawing.Size(54, 20);
            this.tb_MinAlarm.TabIndex = 6;
            this.tb_MinAlarm.Text = "-1999";
            // 
            // ls_Einheit1
            // 
            this.ls_Einheit1.AutoSize = true;
            this.ls_Einheit1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_Einheit1.Location = new System.Drawing.Point(163, 130);
            this.ls_Einheit1.Name = "ls_Einheit1";
            this.ls_Einheit1.Size = new System.Drawing.Size(112, 26);
            this.ls_Einheit1.TabIndex = 7;
            this.ls_Einheit1.Text = "[Einheit]";
            // 
            // ls_MaxAlarm
            // 
            this.ls_MaxAlarm.AutoSize = true;
            this.ls_MaxAlarm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_MaxAlarm.Location = new System.Drawing.Point(3, 156);
            this.ls_MaxAlarm.Name = "ls_MaxAlarm";
            this.ls_MaxAlarm.Size = new System.Drawing.Size(94, 26);
            this.ls_MaxAlarm.TabIndex = 8;
            this.ls_MaxAlarm.Text = "ls_MaxAlarm";
            // 
            // tb_MaxAlarm
            // 
            this.tb_MaxAlarm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_MaxAlarm.Location = new System.Drawing.Point(103, 159);
            this.tb_MaxAlarm.Name = "tb_MaxAlarm";
            this.tb_MaxAlarm.Size = new System.Drawing.Size(54, 20);
            this.tb_MaxAlarm.TabIndex = 9;
            this.tb_MaxAlarm.Text = "9999";
            // 
            // ls_Einheit2
            // 
            this.ls_Einheit2.AutoSize = true;
            this.ls_Einheit2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_Einheit2.Location = new System.Drawing.Point(163, 156);
            this.ls_Einheit2.Name = "ls_Einheit2";
            this.ls_Einheit2.Size = new System.Drawing.Size(112, 26);
            this.ls_Einheit2.TabIndex = 10;
            this.ls_Einheit2.Text = "[Einheit]";
            // 
            // uc_MinMaxAlarm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gb_MinMaxAlarmEinstellungen);
            this.Name = "uc_MinMaxAlarm";
            this.Size = new System.Drawing.Size(284, 209);
            this.gb_MinMaxAlarmEinstellungen.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gb_MinMaxAlarmEinstellungen;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.CheckBox cb_AlarmMeldungAktiv;
        private System.Windows.Forms.CheckBox cb_AkustischeAlarmMeldung;
        private System.Windows.Forms.CheckBox cb_OptischeAlarmMeldung;
        private System.Windows.Forms.CheckBox cb_AlarmgrenzenEinblenden;
        private System.Windows.Forms.CheckBox cb_AlarmgrenzenAusDatenbank;
        private System.Windows.Forms.Label ls_MinAlarm;
        private System.Windows.Forms.Label ls_MaxAlarm;
        private System.Windows.Forms.TextBox tb_MinAlarm;
        private System.Windows.Forms.TextBox tb_MaxAlarm;
        private System.Windows.Forms.Label ls_Einheit1;
        private System.Windows.Forms.Label ls_Einheit2;
    }
}
