namespace GUIModulKonfiguration
{
    partial class uc_AlarmEinstellungen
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

        #region Vom Komponenten-Designer generierter Code

        private void InitializeComponent()
        {
            this.gb_AlarmEinstellungen = new System.Windows.Forms.GroupBox();
            this.tlp_AlarmEinstellungen = new System.Windows.Forms.TableLayoutPanel();
            this.ls_AlarmVerzögerungEInheit = new System.Windows.Forms.Label();
            this.tb_AlarmVerzögerung = new System.Windows.Forms.TextBox();
            this.ls_AlarmVerzögerung = new System.Windows.Forms.Label();
            this.ls_MinAlarm = new System.Windows.Forms.Label();
            this.l_AnzeigeEinheit1 = new System.Windows.Forms.Label();
            this.ls_MaxAlarm = new System.Windows.Forms.Label();
            this.tb_MinAlarm = new System.Windows.Forms.TextBox();
            this.l_AnzeigeEinheit2 = new System.Windows.Forms.Label();
            this.tb_MaxAlarm = new System.Windows.Forms.TextBox();
            this.gb_AlarmEinstellungen.SuspendLayout();
            this.tlp_AlarmEinstellungen.SuspendLayout();
            this.SuspendLayout();
            // 
            // gb_AlarmEinstellungen
            // 
            this.gb_AlarmEinstellungen.Controls.Add(this.tlp_AlarmEinstellungen);
            this.gb_AlarmEinstellungen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb_AlarmEinstellungen.Location = new System.Drawing.Point(0, 0);
            this.gb_AlarmEinstellungen.Name = "gb_AlarmEinstellungen";
            this.gb_AlarmEinstellungen.Size = new System.Drawing.Size(300, 102);
            this.gb_AlarmEinstellungen.TabIndex = 23;
            this.gb_AlarmEinstellungen.TabStop = false;
            this.gb_AlarmEinstellungen.Text = "gb_AlarmEinstellungen";
            // 
            // tlp_AlarmEinstellungen
            // 
            this.tlp_AlarmEinstellungen.ColumnCount = 3;
            this.tlp_AlarmEinstellungen.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp_AlarmEinstellungen.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_AlarmEinstellungen.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_AlarmEinstellungen.Controls.Add(this.ls_AlarmVerzögerungEInheit, 2, 2);
            this.tlp_AlarmEinstellungen.Controls.Add(this.tb_AlarmVerzögerung, 1, 2);
            this.tlp_AlarmEinstellungen.Controls.Add(this.ls_AlarmVerzögerung, 0, 2);
            this.tlp_AlarmEinstellungen.Controls.Add(this.ls_MinAlarm, 0, 0);
            this.tlp_AlarmEinstellungen.Controls.Add(this.l_AnzeigeEinheit1, 2, 1);
            this.tlp_AlarmEinstellungen.Controls.Add(this.ls_MaxAlarm, 0, 1);
            this.tlp_AlarmEinstellungen.Controls.Add(this.tb_MinAlarm, 1, 0);
            this.tlp_AlarmEinstellungen.Controls.Add(this.l_AnzeigeEinheit2, 2, 0);
            this.tlp_AlarmEinstellungen.Controls.Add(this.tb_MaxAlarm, 1, 1);
            this.tlp_AlarmEinstellungen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlp_AlarmEinstellungen.Location = new System.Drawing.Point(3, 16);
            this.tlp_AlarmEinstellungen.Name = "tlp_AlarmEinstellungen";
            this.tlp_AlarmEinstellungen.RowCount = 4;
            this.tlp_AlarmEinstellungen.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.tlp_AlarmEinstellungen.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.tlp_AlarmEinstellungen.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.tlp_AlarmEinstellungen.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 1F));
            this.tlp_AlarmEinstellungen.Size = new System.Drawing.Size(294, 83);
            this.tlp_AlarmEinstellungen.TabIndex = 0;
            // 
            // ls_AlarmVerzögerungEInheit
            // 
            this.ls_AlarmVerzögerungEInheit.AutoSize = true;
            this.ls_AlarmVerzögerungEInheit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_AlarmVerzögerungEInheit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ls_AlarmVerzögerungEInheit.Location = new System.Drawing.Point(223, 54);
            this.ls_AlarmVerzögerungEInheit.Name = "ls_AlarmVerzögerungEInheit";
            this.ls_AlarmVerzögerungEInheit.Size = new System.Drawing.Size(68, 27);
            this.ls_AlarmVerzögerungEInheit.TabIndex = 24;
            this.ls_AlarmVerzögerungEInheit.Text = "[l_ZeitEinheit]";
            this.ls_AlarmVerzögerungEInheit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tb_AlarmVerzögerung
            // 
            this.tb_AlarmVerzögerung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_AlarmVerzögerung.Enabled = false;
            this.tb_AlarmVerzögerung.Location = new System.Drawing.Point(150, 57);
            this.tb_AlarmVerzögerung.Name = "tb_AlarmVerzögerung";
            this.tb_AlarmVerzögerung.Size = new System.Drawing.Size(67, 20);
            this.tb_AlarmVerzögerung.TabIndex = 23;
            this.tb_AlarmVerzögerung.WordWrap = false;
            this.tb_AlarmVerzögerung.Validating += new System.ComponentModel.CancelEventHandler(this.tb_AlarmVerzögerung_Validating);
            // 
            // ls_AlarmVerzögerung
            // 
            this.ls_AlarmVerzögerung.AutoSize = true;
            this.ls_AlarmVerzögerung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_AlarmVerzögerung.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ls_AlarmVerzögerung.Location = new System.Drawing.Point(3, 54);
            this.ls_AlarmVerzögerung.Name = "ls_AlarmVerzögerung";
            this.ls_AlarmVerzögerung.Size = new System.Drawing.Size(141, 27);
            this.ls_AlarmVerzögerung.TabIndex = 22;
            this.ls_AlarmVerzögerung.Text = "ls_AlarmVerzögerung";
            this.ls_AlarmVerzögerung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ls_MinAlarm
            // 
            this.ls_MinAlarm.AutoSize = true;
            this.ls_MinAlarm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_MinAlarm.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ls_MinAlarm.Location = new System.Drawing.Point(3, 0);
            this.ls_MinAlarm.Name = "ls_MinAlarm";
            this.ls_MinAlarm.Size = new System.Drawing.Size(141, 27);
            this.ls_MinAlarm.TabIndex = 18;
            this.ls_MinAlarm.Text = "ls_MinAlarm bei";
            this.ls_MinAlarm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // l_AnzeigeEinheit1
            // 
            this.l_AnzeigeEinheit1.AutoSize = true;
            this.l_AnzeigeEinheit1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_AnzeigeEinheit1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.l_AnzeigeEinheit1.Location = new System.Drawing.Point(223, 27);
            this.l_AnzeigeEinheit1.Name = "l_AnzeigeEinheit1";
            this.l_AnzeigeEinheit1.Size = new System.Drawing.Size(68, 27);
            this.l_AnzeigeEinheit1.TabIndex = 21;
            this.l_AnzeigeEinheit1.Text = "[l_Einheit]";
            this.l_AnzeigeEinheit1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ls_MaxAlarm
            // 
            this.ls_MaxAlarm.AutoSize = true;
            this.ls_MaxAlarm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_MaxAlarm.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ls_MaxAlarm.Location = new System.Drawing.Point(3, 27);
            this.ls_MaxAlarm.Name = "ls_MaxAlarm";
            this.ls_MaxAlarm.Size = new System.Drawing.Size(141, 27);
            this.ls_MaxAlarm.TabIndex = 16;
            this.ls_MaxAlarm.Text = "ls_MaxAlarm bei";
            this.ls_MaxAlarm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tb_MinAlarm
            // 
            this.tb_MinAlarm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_MinAlarm.Enabled = false;
            this.tb_MinAlarm.Location = new System.Drawing.Point(150, 3);
            this.tb_MinAlarm.Name = "tb_MinAlarm";
            this.tb_MinAlarm.Size = new System.Drawing.Size(67, 20);
            this.tb_MinAlarm.TabIndex = 15;
            this.tb_MinAlarm.WordWrap = false;
            this.tb_MinAlarm.Validating += new System.ComponentModel.CancelEventHandler(this.tb_Alarm_Validating);
            // 
            // l_AnzeigeEinheit2
            // 
            this.l_AnzeigeEinheit2.AutoSize = true;
            this.l_AnzeigeEinheit2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_AnzeigeEinheit2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.l_AnzeigeEinheit2.Location = new System.Drawing.Point(223, 0);
            this.l_AnzeigeEinheit2.Name = "l_AnzeigeEinheit2";
            this.l_AnzeigeEinheit2.Size = new System.Drawing.Size(68, 27);
            this.l_AnzeigeEinheit2.TabIndex = 19;
            this.l_AnzeigeEinheit2.Text = "[l_Einheit]";
            this.l_AnzeigeEinheit2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tb_MaxAlarm
            // 
            this.tb_MaxAlarm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_MaxAlarm.Enabled = false;
            this.tb_MaxAlarm.Location = new System.Drawing.Point(150, 30);
            this.tb_MaxAlarm.Name = "tb_MaxAlarm";
            this.tb_MaxAlarm.Size = new System.Drawing.Size(67, 20);
            this.tb_MaxAlarm.TabIndex = 17;
            this.tb_MaxAlarm.WordWrap = false;
            this.tb_MaxAlarm.Validating += new System.ComponentModel.CancelEventHandler(this.tb_Alarm_Validating);
            // 
            // uc_AlarmEinstellungen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gb_AlarmEinstellungen);
            this.Name = "uc_AlarmEinstellungen";
            this.Size = new System.Drawing.Size(300, 102);
            this.VisibleChanged += new System.EventHandler(this.uc_AlarmEinstellungen_VisibleChanged);
            this.gb_AlarmEinstellungen.ResumeLayout(false);
            this.tlp_AlarmEinstellungen.ResumeLayout(false);
            this.tlp_AlarmEinstellungen.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gb_AlarmEinstellungen;
        private System.Windows.Forms.TableLayoutPanel tlp_AlarmEinstellungen;
        private System.Windows.Forms.Label ls_MinAlarm;
        private System.Windows.Forms.Label l_AnzeigeEinheit1;
        private System.Windows.Forms.Label ls_MaxAlarm;
        private System.Windows.Forms.TextBox tb_MinAlarm;
        private System.Windows.Forms.Label l_AnzeigeEinheit2;
        private System.Windows.Forms.TextBox tb_MaxAlarm;
        private System.Windows.Forms.Label ls_AlarmVerzögerungEInheit;
        private System.Windows.Forms.TextBox tb_AlarmVerzögerung;
        private System.Windows.Forms.Label ls_AlarmVerzögerung;
    }
}
