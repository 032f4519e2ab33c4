namespace f_BerichtErzeugen
{
  partial class f_BerichtFormatierungen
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

    #region Vom Windows Form-Designer generierter Code

    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung.
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      this.l_ServerAdresse = new System.Windows.Forms.Label();
      this.tb_ServerAdresse = new System.Windows.Forms.TextBox();
      this.l_Port = new System.Windows.Forms.Label();
      this.nud_Port = new System.Windows.Forms.NumericUpDown();
      this.b_Verbinden = new System.Windows.Forms.Button();
      this.l_Status = new System.Windows.Forms.Label();
      this.dgv_Kanäle = new System.Windows.Forms.DataGridView();
      this.dgvc_Auswahl = new System.Windows.Forms.DataGridViewCheckBoxColumn();
      this.dgvc_Kanal = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.dgvc_Beschreibung = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.dgvc_Messart = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.dgvc_Einheit = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.l_Von = new System.Windows.Forms.Label();
      this.dtp_Von = new System.Windows.Forms.DateTimePicker();
      this.l_Bis = new System.Windows.Forms.Label();
      this.dtp_Bis = new System.Windows.Forms.DateTimePicker();
      this.l_Berichtsname = new System.Windows.Forms.Label();
      this.tb_Berichtsname = new System.Windows.Forms.TextBox();
      this.l_Kopfzeile = new System.Windows.Forms.Label();
      this.tb_Kopfzeile = new System.Windows.Forms.TextBox();
      this.l_Fusszeile = new System.Windows.Forms.Label();
      this.tb_Fusszeile = new System.Windows.Forms.TextBox();
      this.l_BeschreibungsText = new System.Windows.Forms.Label();
      this.tb_BeschreibungsText = new System.Windows.Forms.TextBox();
      this.l_Logo = new System.Windows.Forms.Label();
      this.tb_Logo = new System.Windows.Forms.TextBox();
      this.b_LogoWählen = new System.Windows.Forms.Button();
      this.cb_TabelleAnzeigen = new System.Windows.Forms.CheckBox();
      this.b_BerichtErzeugen = new System.Windows.Forms.Button();
      this.ofd_Logo = new System.Windows.Forms.OpenFileDialog();
      ((System.ComponentModel.ISupportInitialize)(this.nud_Port)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dgv_Kanäle)).BeginInit();
      this.SuspendLayout();
      // 
      // l_ServerAdresse
      // 
      this.l_ServerAdresse.AutoSize = true;
      this.l_ServerAdresse.Location = new System.Drawing.Point(12, 15);
      this.l_ServerAdresse.Name = "l_ServerAdresse";
      this.l_ServerAdresse.Text = "Datenbankserver:";
      // 
      // tb_ServerAdresse
      // 
      this.tb_ServerAdresse.Location = new System.Drawing.Point(120, 12);
      this.tb_ServerAdresse.Name = "tb_ServerAdresse";
      this.tb_ServerAdresse.Size = new System.Drawing.Size(150, 20);
      this.tb_ServerAdresse.TabIndex = 0;
      // 
      // l_Port
      // 
      this.l_Port.AutoSize = true;
      this.l_Port.Location = new System.Drawing.Point(285, 15);
      this.l_Port.Name = "l_Port";
      this.l_Port.Text = "Port:";
      // 
      // nud_Port
      // 
      this.nud_Port.Location = new System.Drawing.Point(325, 12);
      this.nud_Port.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
      this.nud_Port.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      this.nud_Port.Name = "nud_Port";
      this.nud_Port.Size = new System.Drawing.Size(70, 20);
      this.nud_Port.TabIndex = 1;
      this.nud_Port.Value = new decimal(new int[] { 5432, 0, 0, 0 });
      // 
      // b_Verbinden
      // 
      this.b_Verbinden.Location = new System.Drawing.Point(410, 10);
      this.b_Verbinden.Name = "b_Verbinden";
      this.b_Verbinden.Size = new System.Drawing.Size(110, 23);
      this.b_Verbinden.TabIndex = 2;
      this.b_Verbinden.Text = "Verbinden";
      this.b_Verbinden.UseVisualStyleBackColor = true;
      this.b_Verbinden.Click += new System.EventHandler(this.b_Verbinden_Click);
      // 
      // l_Status
      // 
      this.l_Status.Location = new System.Drawing.Point(12, 40);
      this.l_Status.Name = "l_Status";
      this.l_Status.Size = new System.Drawing.Size(616, 18);
      // 
      // dgv_Kanäle
      // 
      this.dgv_Kanäle.AllowUserToAddRows = false;
      this.dgv_Kanäle.AllowUserToDeleteRows = false;
      this.dgv_Kanäle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.dgv_Kanäle.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvc_Auswahl,
            this.dgvc_Kanal,
            this.dgvc_Beschreibung,
            this.dgvc_Messart,
            this.dgvc_Einheit});
      this.dgv_Kanäle.Location = new System.Drawing.Point(12, 64);
      this.dgv_Kanäle.Name = "dgv_Kanäle";
      this.dgv_Kanäle.RowHeadersVisible = false;
      this.dgv_Kanäle.Size = new System.Drawing.Size(616, 180);
      this.dgv_Kanäle.TabIndex = 3;
      // 
      // dgvc_Auswahl
      // 
      this.dgvc_Auswahl.HeaderText = "";
      this.dgvc_Auswahl.Name = "dgvc_Auswahl";
      this.dgvc_Auswahl.Width = 30;
      // 
      // dgvc_Kanal
      // 
      this.dgvc_Kanal.HeaderText = "Kanal";
      this.dgvc_Kanal.Name = "dgvc_Kanal";
      this.dgvc_Kanal.ReadOnly = true;
      this.dgvc_Kanal.Width = 220;
      // 
      // dgvc_Beschreibung
      // 
      this.dgvc_Beschreibung.HeaderText = "Beschreibung";
      this.dgvc_Beschreibung.Name = "dgvc_Beschreibung";
      this.dgvc_Beschreibung.Width = 160;
      // 
      // dgvc_Messart
      // 
      this.dgvc_Messart.HeaderText = "Messart";
      this.dgvc_Messart.Name = "dgvc_Messart";
      this.dgvc_Messart.Width = 110;
      // 
      // dgvc_Einheit
      // 
      this.dgvc_Einheit.HeaderText = "Einheit";
      this.dgvc_Einheit.Name = "dgvc_Einheit";
      this.dgvc_Einheit.Width = 70;
      // 
      // l_Von
      // 
      this.l_Von.AutoSize = true;
      this.l_Von.Location = new System.Drawing.Point(12, 259);
      this.l_Von.Name = "l_Von";
      this.l_Von.Text = "Von:";
      // 
      // dtp_Von
      // 
      this.dtp_Von.CustomFormat = "yyyy-MM-dd HH:mm:ss";
      this.dtp_Von.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
      this.dtp_Von.Location = new System.Drawing.Point(120, 256);
      this.dtp_Von.Name = "dtp_Von";
      this.dtp_Von.Size = new System.Drawing.Size(170, 20);
      this.dtp_Von.TabIndex = 4;
      // 
      // l_Bis
      // 
      this.l_Bis.AutoSize = true;
      this.l_Bis.Location = new System.Drawing.Point(310, 259);
      this.l_Bis.Name = "l_Bis";
      this.l_Bis.Text = "Bis:";
      // 
      // dtp_Bis
      // 
      this.dtp_Bis.CustomFormat = "yyyy-MM-dd HH:mm:ss";
      this.dtp_Bis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
      this.dtp_Bis.Location = new System.Drawing.Point(350, 256);
      this.dtp_Bis.Name = "dtp_Bis";
      this.dtp_Bis.Size = new System.Drawing.Size(170, 20);
      this.dtp_Bis.TabIndex = 5;
      // 
      // l_Berichtsname
      // 
      this.l_Berichtsname.AutoSize = true;
      this.l_Berichtsname.Location = new System.Drawing.Point(12, 289);
      this.l_Berichtsname.Name = "l_Berichtsname";
      this.l_Berichtsname.Text = "Berichtsname:";
      // 
      // tb_Berichtsname
      // 
      this.tb_Berichtsname.Location = new System.Drawing.Point(120, 286);
      this.tb_Berichtsname.Name = "tb_Berichtsname";
      this.tb_Berichtsname.Size = new System.Drawing.Size(508, 20);
      this.tb_Berichtsname.TabIndex = 6;
      // 
      // l_Kopfzeile
      // 
      this.l_Kopfzeile.AutoSize = true;
      this.l_Kopfzeile.Location = new System.Drawing.Point(12, 315);
      this.l_Kopfzeile.Name = "l_Kopfzeile";
      this.l_Kopfzeile.Text = "Kopfzeile:";
      // 
      // tb_Kopfzeile
      // 
      this.tb_Kopfzeile.Location = new System.Drawing.Point(120, 312);
      this.tb_Kopfzeile.Name = "tb_Kopfzeile";
      this.tb_Kopfzeile.Size = new System.Drawing.Size(508, 20);
      this.tb_Kopfzeile.TabIndex = 7;
      // 
      // l_Fusszeile
      // 
      this.l_Fusszeile.AutoSize = true;
      this.l_Fusszeile.Location = new System.Drawing.Point(12, 341);
      this.l_Fusszeile.Name = "l_Fusszeile";
      this.l_Fusszeile.Text = "Fußzeile:";
      // 
      // tb_Fusszeile
      // 
      this.tb_Fusszeile.Location = new System.Drawing.Point(120, 338);
      this.tb_Fusszeile.Name = "tb_Fusszeile";
      this.tb_Fusszeile.Size = new System.Drawing.Size(508, 20);
      this.tb_Fusszeile.TabIndex = 8;
      // 
      // l_BeschreibungsText
      // 
      this.l_BeschreibungsText.AutoSize = true;
      this.l_BeschreibungsText.Location = new System.Drawing.Point(12, 367);
      this.l_BeschreibungsText.Name = "l_BeschreibungsText";
      this.l_BeschreibungsText.Text = "Beschreibung:";
      // 
      // tb_BeschreibungsText
      // 
      this.tb_BeschreibungsText.Location = new System.Drawing.Point(120, 364);
      this.tb_BeschreibungsText.Multiline = true;
      this.tb_BeschreibungsText.Name = "tb_BeschreibungsText";
      this.tb_BeschreibungsText.Size = new System.Drawing.Size(508, 60);
      this.tb_BeschreibungsText.TabIndex = 9;
      // 
      // l_Logo
      // 
      this.l_Logo.AutoSize = true;
      this.l_Logo.Location = new System.Drawing.Point(12, 436);
      this.l_Logo.Name = "l_Logo";
      this.l_Logo.Text = "Logo:";
      // 
      // tb_Logo
      // 
      this.tb_Logo.Location = new System.Drawing.Point(120, 433);
      this.tb_Logo.Name = "tb_Logo";
      this.tb_Logo.Size = new System.Drawing.Size(470, 20);
      this.tb_Logo.TabIndex = 10;
      // 
      // b_LogoWählen
      // 
      this.b_LogoWählen.Location = new System.Drawing.Point(596, 432);
      this.b_LogoWählen.Name = "b_LogoWählen";
      this.b_LogoWählen.Size = new System.Drawing.Size(32, 23);
      this.b_LogoWählen.TabIndex = 11;
      this.b_LogoWählen.Text = "...";
      this.b_LogoWählen.UseVisualStyleBackColor = true;
      this.b_LogoWählen.Click += new System.EventHandler(this.b_LogoWählen_Click);
      // 
      // cb_TabelleAnzeigen
      // 
      this.cb_TabelleAnzeigen.AutoSize = true;
      this.cb_TabelleAnzeigen.Checked = true;
      this.cb_TabelleAnzeigen.CheckState = System.Windows.Forms.CheckState.Checked;
      this.cb_TabelleAnzeigen.Location = new System.Drawing.Point(120, 463);
      this.cb_TabelleAnzeigen.Name = "cb_TabelleAnzeigen";
      this.cb_TabelleAnzeigen.TabIndex = 12;
      this.cb_TabelleAnzeigen.Text = "Tabelle anzeigen";
      this.cb_TabelleAnzeigen.UseVisualStyleBackColor = true;
      // 
      // b_BerichtErzeugen
      // 
      this.b_BerichtErzeugen.Location = new System.Drawing.Point(478, 490);
      this.b_BerichtErzeugen.Name = "b_BerichtErzeugen";
      this.b_BerichtErzeugen.Size = new System.Drawing.Size(150, 27);
      this.b_BerichtErzeugen.TabIndex = 13;
      this.b_BerichtErzeugen.Text = "Bericht erzeugen";
      this.b_BerichtErzeugen.UseVisualStyleBackColor = true;
      this.b_BerichtErzeugen.Click += new System.EventHandler(this.b_BerichtErzeugen_Click);
      // 
      // ofd_Logo
      // 
      this.ofd_Logo.Filter = "Bilder|*.png;*.jpg;*.jpeg;*.bmp;*.gif";
      // 
      // f_BerichtFormatierungen
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(640, 529);
      this.Controls.Add(this.l_ServerAdresse);
      this.Controls.Add(this.tb_ServerAdresse);
      this.Controls.Add(this.l_Port);
      this.Controls.Add(this.nud_Port);
      this.Controls.Add(this.b_Verbinden);
      this.Controls.Add(this.l_Status);
      this.Controls.Add(this.dgv_Kanäle);
      this.Controls.Add(this.l_Von);
      this.Controls.Add(this.dtp_Von);
      this.Controls.Add(this.l_Bis);
      this.Controls.Add(this.dtp_Bis);
      this.Controls.Add(this.l_Berichtsname);
      this.Controls.Add(this.tb_Berichtsname);
      this.Controls.Add(this.l_Kopfzeile);
      this.Controls.Add(this.tb_Kopfzeile);
      this.Controls.Add(this.l_Fusszeile);
      this.Controls.Add(this.tb_Fusszeile);
      this.Controls.Add(this.l_BeschreibungsText);
      this.Controls.Add(this.tb_BeschreibungsText);
      this.Controls.Add(this.l_Logo);
      this.Controls.Add(this.tb_Logo);
      this.Controls.Add(this.b_LogoWählen);
      this.Controls.Add(this.cb_TabelleAnzeigen);
      this.Controls.Add(this.b_BerichtErzeugen);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.Name = "f_BerichtFormatierungen";
      this.Text = "Bericht erzeugen";
      ((System.ComponentModel.ISupportInitialize)(this.nud_Port)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dgv_Kanäle)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.Label l_ServerAdresse;
    private System.Windows.Forms.TextBox tb_ServerAdresse;
    private System.Windows.Forms.Label l_Port;
    private System.Windows.Forms.NumericUpDown nud_Port;
    private System.Windows.Forms.Button b_Verbinden;
    private System.Windows.Forms.Label l_Status;
    private System.Windows.Forms.DataGridView dgv_Kanäle;
    private System.Windows.Forms.DataGridViewCheckBoxColumn dgvc_Auswahl;
    private System.Windows.Forms.DataGridViewTextBoxColumn dgvc_Kanal;
    private System.Windows.Forms.DataGridViewTextBoxColumn dgvc_Beschreibung;
    private System.Windows.Forms.DataGridViewTextBoxColumn dgvc_Messart;
    private System.Windows.Forms.DataGridViewTextBoxColumn dgvc_Einheit;
    private System.Windows.Forms.Label l_Von;
    private System.Windows.Forms.DateTimePicker dtp_Von;
    private System.Windows.Forms.Label l_Bis;
    private System.Windows.Forms.DateTimePicker dtp_Bis;
    private System.Windows.Forms.Label l_Berichtsname;
    private System.Windows.Forms.TextBox tb_Berichtsname;
    private System.Windows.Forms.Label l_Kopfzeile;
    private System.Windows.Forms.TextBox tb_Kopfzeile;
    private System.Windows.Forms.Label l_Fusszeile;
    private System.Windows.Forms.TextBox tb_Fusszeile;
    private System.Windows.Forms.Label l_BeschreibungsText;
    private System.Windows.Forms.TextBox tb_BeschreibungsText;
    private System.Windows.Forms.Label l_Logo;
    private System.Windows.Forms.TextBox tb_Logo;
    private System.Windows.Forms.Button b_LogoWählen;
    private System.Windows.Forms.CheckBox cb_TabelleAnzeigen;
    private System.Windows.Forms.Button b_BerichtErzeugen;
    private System.Windows.Forms.OpenFileDialog ofd_Logo;
  }
}
