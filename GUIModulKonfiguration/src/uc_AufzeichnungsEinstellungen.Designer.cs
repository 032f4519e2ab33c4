namespace GUIModulKonfiguration
{
    partial class uc_AufzeichnungsEinstellungen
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
            this.gb_AufzeichnungsEinstellungen = new System.Windows.Forms.GroupBox();
            this.tlp_AufzeichnungsEinstellungen = new System.Windows.Forms.TableLayoutPanel();
            this.cb_ZeitEinheit = new System.Windows.Forms.ComboBox();
            this.tb_ZyklusZeit = new System.Windows.Forms.TextBox();
            this.ls_ZyklusZeit = new System.Windows.Forms.Label();
            this.cb_VerwendeKanalInAufzeichnung = new System.Windows.Forms.CheckBox();
            this.gb_AufzeichnungsEinstellungen.SuspendLayout();
            this.tlp_AufzeichnungsEinstellungen.SuspendLayout();
            this.SuspendLayout();
            // 
            // gb_AufzeichnungsEinstellungen
            // 
            this.gb_AufzeichnungsEinstellungen.Controls.Add(this.tlp_AufzeichnungsEinstellungen);
            this.gb_AufzeichnungsEinstellungen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb_AufzeichnungsEinstellungen.Location = new System.Drawing.Point(0, 0);
            this.gb_AufzeichnungsEinstellungen.Name = "gb_AufzeichnungsEinstellungen";
            this.gb_AufzeichnungsEinstellungen.Size = new System.Drawing.Size(300, 70);
            this.gb_AufzeichnungsEinstellungen.TabIndex = 2;
            this.gb_AufzeichnungsEinstellungen.TabStop = false;
            this.gb_AufzeichnungsEinstellungen.Text = "gb_AufzeichnungsEinstellungen";
            // 
            // tlp_AufzeichnungsEinstellungen
            // 
            this.tlp_AufzeichnungsEinstellungen.ColumnCount = 3;
            this.tlp_AufzeichnungsEinstellungen.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp_AufzeichnungsEinstellungen.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlp_AufzeichnungsEinstellungen.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tlp_AufzeichnungsEinstellungen.Controls.Add(this.cb_ZeitEinheit, 2, 1);
            this.tlp_AufzeichnungsEinstellungen.Controls.Add(this.tb_ZyklusZeit, 1, 1);
            this.tlp_AufzeichnungsEinstellungen.Controls.Add(this.ls_ZyklusZeit, 0, 1);
            this.tlp_AufzeichnungsEinstellungen.Controls.Add(this.cb_VerwendeKanalInAufzeichnung, 0, 0);
            this.tlp_AufzeichnungsEinstellungen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlp_AufzeichnungsEinstellungen.Location = new System.Drawing.Point(3, 16);
            this.tlp_AufzeichnungsEinstellungen.Name = "tlp_AufzeichnungsEinstellungen";
            this.tlp_AufzeichnungsEinstellungen.RowCount = 3;
            this.tlp_AufzeichnungsEinstellungen.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlp_AufzeichnungsEinstellungen.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tlp_AufzeichnungsEinstellungen.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlp_AufzeichnungsEinstellungen.Size = new System.Drawing.Size(294, 51);
            this.tlp_AufzeichnungsEinstellungen.TabIndex = 0;
            // 
            // cb_ZeitEinheit
            // 
            this.cb_ZeitEinheit.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cb_ZeitEinheit.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cb_ZeitEinheit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cb_ZeitEinheit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_ZeitEinheit.FormattingEnabled = true;
            this.cb_ZeitEinheit.Items.AddRange(new object[] {
            "mSec",
            "Sec",
            "Min",
            "H",
            "Day"});
            this.cb_ZeitEinheit.Location = new System.Drawing.Point(208, 27);
            this.cb_ZeitEinheit.Name = "cb_ZeitEinheit";
            this.cb_ZeitEinheit.Size = new System.Drawing.Size(83, 21);
            this.cb_ZeitEinheit.TabIndex = 4;
            this.cb_ZeitEinheit.Validating += new System.ComponentModel.CancelEventHandler(this.ZyklusZeitOderEinheitPrüfen);
            // 
            // tb_ZyklusZeit
            // 
            this.tb_ZyklusZeit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_ZyklusZeit.Location = new System.Drawing.Point(150, 27);
            this.tb_ZyklusZeit.Name = "tb_ZyklusZeit";
            this.tb_ZyklusZeit.Size = new System.Drawing.Size(52, 20);
            this.tb_ZyklusZeit.TabIndex = 3;
            this.tb_ZyklusZeit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tb_ZyklusZeit_KeyDown);
            this.tb_ZyklusZeit.Validating += new System.ComponentModel.CancelEventHandler(this.ZyklusZeitOderEinheitPrüfen);
            // 
            // ls_ZyklusZeit
            // 
            this.ls_ZyklusZeit.AutoSize = true;
            this.ls_ZyklusZeit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_ZyklusZeit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ls_ZyklusZeit.Location = new System.Drawing.Point(3, 24);
            this.ls_ZyklusZeit.Name = "ls_ZyklusZeit";
            this.ls_ZyklusZeit.Size = new System.Drawing.Size(141, 28);
            this.ls_ZyklusZeit.TabIndex = 2;
            this.ls_ZyklusZeit.Text = "ls_ZyklusZeit";
            this.ls_ZyklusZeit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cb_VerwendeKanalInAufzeichnung
            // 
            this.cb_VerwendeKanalInAufzeichnung.AutoSize = true;
            this.tlp_AufzeichnungsEinstellungen.SetColumnSpan(this.cb_VerwendeKanalInAufzeichnung, 3);
            this.cb_VerwendeKanalInAufzeichnung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cb_VerwendeKanalInAufzeichnung.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cb_VerwendeKanalInAufzeichnung.Location = new System.Drawing.Point(3, 3);
            this.cb_VerwendeKanalInAufzeichnung.Name = "cb_VerwendeKanalInAufzeichnung";
            this.cb_VerwendeKanalInAufzeichnung.Size = new System.Drawing.Size(288, 18);
            this.cb_VerwendeKanalInAufzeichnung.TabIndex = 1;
            this.cb_VerwendeKanalInAufzeichnung.Text = "cb_VerwendeKanalInAufzeichnung";
            this.cb_VerwendeKanalInAufzeichnung.UseVisualStyleBackColor = true;
            // 
            // uc_AufzeichnungsEinstellungen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gb_AufzeichnungsEinstellungen);
            this.Name = "uc_AufzeichnungsEinstellungen";
            this.Size = new System.Drawing.Size(300, 70);
            this.VisibleChanged += new System.EventHandler(this.uc_AufzeichnungsEinstellungen_VisibleChanged);
            this.gb_AufzeichnungsEinstellungen.ResumeLayout(false);
            this.tlp_AufzeichnungsEinstellungen.ResumeLayout(false);
            this.tlp_AufzeichnungsEinstellungen.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox gb_AufzeichnungsEinstellungen;
        private System.Windows.Forms.TableLayoutPanel tlp_AufzeichnungsEinstellungen;
        private System.Windows.Forms.ComboBox cb_ZeitEinheit;
        private System.Windows.Forms.TextBox tb_ZyklusZeit;
        private System.Windows.Forms.Label ls_ZyklusZeit;
        private System.Windows.Forms.CheckBox cb_VerwendeKanalInAufzeichnung;
    }
}
