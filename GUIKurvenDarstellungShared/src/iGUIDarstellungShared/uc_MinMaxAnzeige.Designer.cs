namespace iGUIDarstellungShared
{
    partial class uc_MinMaxAnzeige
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
            this.gb_MinMaxAnzeigeEinstellungen = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.cb_GrenzenAusDatenbank = new System.Windows.Forms.CheckBox();
            this.ls_MinWert = new System.Windows.Forms.Label();
            this.ls_MaxWert = new System.Windows.Forms.Label();
            this.ls_Einheit1 = new System.Windows.Forms.Label();
            this.tb_MinWert = new System.Windows.Forms.TextBox();
            this.ls_Einheit2 = new System.Windows.Forms.Label();
            this.tb_MaxWert = new System.Windows.Forms.TextBox();
            this.gb_MinMaxAnzeigeEinstellungen.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gb_MinMaxAnzeigeEinstellungen
            // 
            this.gb_MinMaxAnzeigeEinstellungen.Controls.Add(this.tableLayoutPanel1);
            this.gb_MinMaxAnzeigeEinstellungen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb_MinMaxAnzeigeEinstellungen.Location = new System.Drawing.Point(0, 0);
            this.gb_MinMaxAnzeigeEinstellungen.Name = "gb_MinMaxAnzeigeEinstellungen";
            this.gb_MinMaxAnzeigeEinstellungen.Size = new System.Drawing.Size(497, 102);
            this.gb_MinMaxAnzeigeEinstellungen.TabIndex = 1;
            this.gb_MinMaxAnzeigeEinstellungen.TabStop = false;
            this.gb_MinMaxAnzeigeEinstellungen.Text = "gb_MinMaxAnzeigeEinstellungen";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 291F));
            this.tableLayoutPanel1.Controls.Add(this.cb_GrenzenAusDatenbank, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.ls_MinWert, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.ls_MaxWert, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.ls_Einheit1, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.tb_MinWert, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.ls_Einheit2, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.tb_MaxWert, 1, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(491, 83);
            this.tableLayoutPanel1.TabIndex = 11;
            // 
            // cb_GrenzenAusDatenbank
            // 
            this.cb_GrenzenAusDatenbank.AutoSize = true;
            this.cb_GrenzenAusDatenbank.Checked = true;
            this.cb_GrenzenAusDatenbank.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tableLayoutPanel1.SetColumnSpan(this.cb_GrenzenAusDatenbank, 3);
            this.cb_GrenzenAusDatenbank.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cb_GrenzenAusDatenbank.Location = new System.Drawing.Point(3, 3);
            this.cb_GrenzenAusDatenbank.Name = "cb_GrenzenAusDatenbank";
            this.cb_GrenzenAusDatenbank.Size = new System.Drawing.Size(485, 22);
            this.cb_GrenzenAusDatenbank.TabIndex = 1;
            this.cb_GrenzenAusDatenbank.Text = "cb_GrenzenAusDatenbank";
            this.cb_GrenzenAusDatenbank.UseVisualStyleBackColor = true;
            // 
            // ls_MinWert
            // 
            this.ls_MinWert.AutoSize = true;
            this.ls_MinWert.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_MinWert.Location = new System.Drawing.Point(3, 28);
            this.ls_MinWert.Name = "ls_MinWert";
            this.ls_MinWert.Size = new System.Drawing.Size(144, 28);
            this.ls_MinWert.TabIndex = 5;
            this.ls_MinWert.Text = "ls_MinWert";
            // 
            // ls_MaxWert
            // 
            this.ls_MaxWert.AutoSize = true;
            this.ls_MaxWert.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_MaxWert.Location = new System.Drawing.Point(3, 56);
            this.ls_MaxWert.Name = "ls_MaxWert";
            this.ls_MaxWert.Size = new System.Drawing.Size(144, 28);
            this.ls_MaxWert.TabIndex = 6;
            this.ls_MaxWert.Text = "ls_MaxWert";
            // 
            // ls_Einheit1
            // 
            this.ls_Einheit1.AutoSize = true;
            this.ls_Einheit1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_Einheit1.Location = new System.Drawing.Point(203, 28);
            this.ls_Einheit1.Name = "ls_Einheit1";
            this.ls_Einheit1.Size = new System.Drawing.Size(285, 28);
            this.ls_Einheit1.TabIndex = 7;
            this.ls_Einheit1.Text = "[Einheit]";
            // 
            // tb_MinWert
            // 
            this.tb_MinWert.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_MinWert.Enabled = false;
            this.tb_MinWert.Location = new System.Drawing.Point(153, 31);
            this.tb_MinWert.Name = "tb_MinWert";
            this.tb_MinWert.Size = new System.Drawing.Size(44, 20);
            this.tb_MinWert.TabIndex = 9;
            this.tb_MinWert.Text = "-1999";
            // 
            // ls_Einheit2
            // 
            this.ls_Einheit2.AutoSize = true;
            this.ls_Einheit2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_Einheit2.Location = new System.Drawing.Point(203, 56);
            this.ls_Einheit2.Name = "ls_Einheit2";
            this.ls_Einheit2.Size = new System.Drawing.Size(285, 28);
            this.ls_Einheit2.TabIndex = 8;
            this.ls_Einheit2.Text = "[Einheit]";
            // 
            // tb_MaxWert
            // 
            this.tb_MaxWert.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_MaxWert.Enabled = false;
            this.tb_MaxWert.Location = new System.Drawing.Point(153, 59);
            this.tb_MaxWert.Name = "tb_MaxWert";
            this.tb_MaxWert.Size = new System.Drawing.Size(44, 20);
            this.tb_MaxWert.TabIndex = 10;
            this.tb_MaxWert.Text = "9999";
            // 
            // uc_MinMaxAnzeige
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gb_MinMaxAnzeigeEinstellungen);
            this.Name = "uc_MinMaxAnzeige";
            this.Size = new System.Drawing.Size(497, 102);
            this.gb_MinMaxAnzeigeEinstellungen.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gb_MinMaxAnzeigeEinstellungen;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.CheckBox cb_GrenzenAusDatenbank;
        private System.Windows.Forms.Label ls_MinWert;
        private System.Windows.Forms.Label ls_MaxWert;
        private System.Windows.Forms.Label ls_Einheit1;
        private System.Windows.Forms.TextBox tb_MinWert;
        private System.Windows.Forms.Label ls_Einheit2;
        private System.Windows.Forms.TextBox tb_MaxWert;
        
    }
}
