namespace Kurve
{
    partial class f_AchsenSkalierung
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
            this.btn_OK = new System.Windows.Forms.Button();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tc_Einstellungen = new System.Windows.Forms.TabControl();
            this.tp_AchsenEinstellungen = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.SekundäreAchse = new Kurve.uc_AchsenSkalierung();
            this.PrimäreAchse = new Kurve.uc_AchsenSkalierung();
            this.tp_KurvenEinstellungen = new System.Windows.Forms.TabPage();
            this.tlp_LinienEinstellungen = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2.SuspendLayout();
            this.tc_Einstellungen.SuspendLayout();
            this.tp_AchsenEinstellungen.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tp_KurvenEinstellungen.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_OK
            // 
            this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_OK.Dock = System.Windows.Forms.DockStyle.Right;
            this.btn_OK.Location = new System.Drawing.Point(560, 464);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 20);
            this.btn_OK.TabIndex = 2;
            this.btn_OK.Text = "OK";
            this.btn_OK.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Controls.Add(this.tc_Einstellungen, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.btn_OK, 0, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(638, 487);
            this.tableLayoutPanel2.TabIndex = 4;
            // 
            // tc_Einstellungen
            // 
            this.tc_Einstellungen.Controls.Add(this.tp_AchsenEinstellungen);
            this.tc_Einstellungen.Controls.Add(this.tp_KurvenEinstellungen);
            this.tc_Einstellungen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tc_Einstellungen.Location = new System.Drawing.Point(3, 3);
            this.tc_Einstellungen.Name = "tc_Einstellungen";
            this.tc_Einstellungen.SelectedIndex = 0;
            this.tc_Einstellungen.Size = new System.Drawing.Size(632, 455);
            this.tc_Einstellungen.TabIndex = 5;
            // 
            // tp_AchsenEinstellungen
            // 
            this.tp_AchsenEinstellungen.Controls.Add(this.tableLayoutPanel3);
            this.tp_AchsenEinstellungen.Location = new System.Drawing.Point(4, 22);
            this.tp_AchsenEinstellungen.Name = "tp_AchsenEinstellungen";
            this.tp_AchsenEinstellungen.Padding = new System.Windows.Forms.Padding(3);
            this.tp_AchsenEinstellungen.Size = new System.Drawing.Size(624, 429);
            this.tp_AchsenEinstellungen.TabIndex = 0;
            this.tp_AchsenEinstellungen.Text = "tp_AchsenEinstellungen";
            this.tp_AchsenEinstellungen.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this.SekundäreAchse, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.PrimäreAchse, 0, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 3;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(618, 423);
            this.tableLayoutPanel3.TabIndex = 5;
            // 
            // SekundäreAchse
            // 
            this.SekundäreAchse.AchsenBezeichnung = "";
            this.SekundäreAchse.AnzeigeBereichMaximum = 100D;
            this.SekundäreAchse.AnzeigeBereichMinimum = 0D;
            this.SekundäreAchse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SekundäreAchse.EinheitenCode = 0;
            this.SekundäreAchse.GrenzBereichMaximum = 100D;
            this.SekundäreAchse.GrenzBereichMinimum = 0D;
            this.SekundäreAchse.Location = new System.Drawing.Point(3, 53);
            this.SekundäreAchse.Name = "SekundäreAchse";
            this.SekundäreAchse.Size = new System.Drawing.Size(612, 44);
            this.SekundäreAchse.TabIndex = 1;
            // 
            // PrimäreAchse
            // 
            this.PrimäreAchse.AchsenBezeichnung = "";
            this.PrimäreAchse.AnzeigeBereichMaximum = 100D;
            this.PrimäreAchse.AnzeigeBereichMinimum = 0D;
            this.PrimäreAchse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PrimäreAchse.EinheitenCode = 0;
            this.PrimäreAchse.GrenzBereichMaximum = 100D;
            this.PrimäreAchse.GrenzBereichMinimum = 0D;
            this.PrimäreAchse.Location = new System.Drawing.Point(3, 3);
            this.PrimäreAchse.Name = "PrimäreAchse";
            this.PrimäreAchse.Size = new System.Drawing.Size(612, 44);
            this.PrimäreAchse.TabIndex = 0;
            // 
            // tp_KurvenEinstellungen
            // 
            this.tp_KurvenEinstellungen.AutoScroll = true;
            this.tp_KurvenEinstellungen.Controls.Add(this.tlp_LinienEinstellungen);
            this.tp_KurvenEinstellungen.Location = new System.Drawing.Point(4, 22);
            this.tp_KurvenEinstellungen.Name = "tp_KurvenEinstellungen";
            this.tp_KurvenEinstellungen.Padding = new System.Windows.Forms.Padding(3);
            this.tp_KurvenEinstellungen.Size = new System.Drawing.Size(624, 429);
            this.tp_KurvenEinstellungen.TabIndex = 1;
            this.tp_KurvenEinstellungen.Text = "tp_KurvenEinstellungen";
            this.tp_KurvenEinstellungen.UseVisualStyleBackColor = true;
            // 
            // tlp_LinienEinstellungen
            // 
            this.tlp_LinienEinstellungen.AutoScroll = true;
            this.tlp_LinienEinstellungen.ColumnCount = 1;
            this.tlp_LinienEinstellungen.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlp_LinienEinstellungen.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlp_LinienEinstellungen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlp_LinienEinstellungen.Location = new System.Drawing.Point(3, 3);
            this.tlp_LinienEinstellungen.Name = "tlp_LinienEinstellungen";
            this.tlp_LinienEinstellungen.RowCount = 1;
            this.tlp_LinienEinstellungen.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlp_LinienEinstellungen.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 423F));
            this.tlp_LinienEinstellungen.Size = new System.Drawing.Size(618, 423);
            this.tlp_LinienEinstellungen.TabIndex = 5;
            // 
            // f_AchsenSkalierung
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(638, 487);
            this.Controls.Add(this.tableLayoutPanel2);
            this.Name = "f_AchsenSkalierung";
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tc_Einstellungen.ResumeLayout(false);
            this.tp_AchsenEinstellungen.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tp_KurvenEinstellungen.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private uc_AchsenSkalierung PrimäreAchse;
        private uc_AchsenSkalierung SekundäreAchse;
        private System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TabControl tc_Einstellungen;
        private System.Windows.Forms.TabPage tp_AchsenEinstellungen;
        private System.Windows.Forms.TabPage tp_KurvenEinstellungen;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tlp_LinienEinstellungen;
    }
}
