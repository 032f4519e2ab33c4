namespace TachoAnzeige
{
    partial class uc_TachoAnzeige
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.aquaGauge1 = new AquaControls.AquaGauge();
            this.ls_MinWert = new System.Windows.Forms.Label();
            this.l_MinWert = new System.Windows.Forms.Label();
            this.ls_MaxWert = new System.Windows.Forms.Label();
            this.l_MaxWert = new System.Windows.Forms.Label();
            this.ls_AvgWert = new System.Windows.Forms.Label();
            this.l_AvgWert = new System.Windows.Forms.Label();
            this.cb_GeräteAuswahl = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 22.13542F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 41.92708F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35.67708F));
            this.tableLayoutPanel1.Controls.Add(this.aquaGauge1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.ls_MinWert, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.l_MinWert, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.ls_MaxWert, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.l_MaxWert, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.ls_AvgWert, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.l_AvgWert, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.cb_GeräteAuswahl, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(376, 502);
            this.tableLayoutPanel1.TabIndex = 1;
            this.tableLayoutPanel1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.uc_TachoAnzeige_MouseClick);
            // 
            // aquaGauge1
            // 
            this.aquaGauge1.AlarmGrenzenAnzeigen = true;
            this.aquaGauge1.AlarmMax = 100F;
            this.aquaGauge1.AlarmMaxAktiv = false;
            this.aquaGauge1.AlarmMin = 0F;
            this.aquaGauge1.AlarmMinAktiv = false;
            this.aquaGauge1.AlphaHintergrund = ((byte)(255));
            this.aquaGauge1.AutoSize = true;
            this.aquaGauge1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.aquaGauge1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.SetColumnSpan(this.aquaGauge1, 3);
            this.aquaGauge1.DialColor = System.Drawing.Color.Black;
            this.aquaGauge1.DialText = null;
            this.aquaGauge1.DigitalWertAnzeigen = true;
            this.aquaGauge1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.aquaGauge1.EinheitAnzeigen = true;
            this.aquaGauge1.FarbeDerSkalenTeilung = System.Drawing.Color.White;
            this.aquaGauge1.FarbeDerSkalenTexte = System.Drawing.Color.White;
            this.aquaGauge1.FarbeDerZeigerAchse = System.Drawing.Color.White;
            this.aquaGauge1.FarbeDesZeigers = System.Drawing.Color.DarkRed;
            this.aquaGauge1.FehlerAktiv = true;
            this.aquaGauge1.FehlerSymbolEinschalten = false;
            this.aquaGauge1.Glossiness = 25F;
            this.aquaGauge1.HalteSymbolEinschalten = false;
            this.aquaGauge1.KritischSymbolEinschalten = false;
            this.aquaGauge1.Location = new System.Drawing.Point(3, 25);
            this.aquaGauge1.MaxValue = 100F;
            this.aquaGauge1.MinimumSize = new System.Drawing.Size(150, 150);
            this.aquaGauge1.MinValue = 0F;
            this.aquaGauge1.Name = "aquaGauge1";
            this.aquaGauge1.NoOfSubDivisions = 4;
            this.aquaGauge1.OptimalenBereichAnzeigen = true;
            this.aquaGauge1.OptischeAlarmMeldung = true;
            this.aquaGauge1.Size = new System.Drawing.Size(370, 370);
            this.aquaGauge1.TabIndex = 0;
            this.aquaGauge1.Value = 0F;
            this.aquaGauge1.WarndreieckEinschalten = false;
            this.aquaGauge1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.uc_TachoAnzeige_MouseClick);
            // 
            // ls_MinWert
            // 
            this.ls_MinWert.AutoSize = true;
            this.ls_MinWert.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_MinWert.Location = new System.Drawing.Point(3, 436);
            this.ls_MinWert.Name = "ls_MinWert";
            this.ls_MinWert.Size = new System.Drawing.Size(77, 22);
            this.ls_MinWert.TabIndex = 1;
            this.ls_MinWert.Text = "ls_MinWert";
            // 
            // l_MinWert
            // 
            this.l_MinWert.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.l_MinWert, 2);
            this.l_MinWert.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_MinWert.Location = new System.Drawing.Point(86, 436);
            this.l_MinWert.Name = "l_MinWert";
            this.l_MinWert.Size = new System.Drawing.Size(287, 22);
            this.l_MinWert.TabIndex = 3;
            this.l_MinWert.Text = "l_MinWert";
            this.l_MinWert.Visible = false;
            // 
            // ls_MaxWert
            // 
            this.ls_MaxWert.AutoSize = true;
            this.ls_MaxWert.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_MaxWert.Location = new System.Drawing.Point(3, 458);
            this.ls_MaxWert.Name = "ls_MaxWert";
            this.ls_MaxWert.Size = new System.Drawing.Size(77, 22);
            this.ls_MaxWert.TabIndex = 4;
            this.ls_MaxWert.Text = "ls_MaxWert";
            // 
            // l_MaxWert
            // 
            this.l_MaxWert.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.l_MaxWert, 2);
            this.l_MaxWert.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_MaxWert.Location = new System.Drawing.Point(86, 458);
            this.l_MaxWert.Name = "l_MaxWert";
            this.l_MaxWert.Size = new System.Drawing.Size(287, 22);
            this.l_MaxWert.TabIndex = 6;
            this.l_MaxWert.Text = "l_MaxWert";
            this.l_MaxWert.Visible = false;
            // 
            // ls_AvgWert
            // 
            this.ls_AvgWert.AutoSize = true;
            this.ls_AvgWert.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_AvgWert.Location = new System.Drawing.Point(3, 480);
            this.ls_AvgWert.Name = "ls_AvgWert";
            this.ls_AvgWert.Size = new System.Drawing.Size(77, 22);
            this.ls_AvgWert.TabIndex = 7;
            this.ls_AvgWert.Text = "ls_AvgWert";
            this.ls_AvgWert.Visible = false;
            // 
            // l_AvgWert
            // 
            this.l_AvgWert.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.l_AvgWert, 2);
            this.l_AvgWert.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_AvgWert.Location = new System.Drawing.Point(86, 480);
            this.l_AvgWert.Name = "l_AvgWert";
            this.l_AvgWert.Size = new System.Drawing.Size(287, 22);
            this.l_AvgWert.TabIndex = 9;
            this.l_AvgWert.Text = "l_AvgWert";
            this.l_AvgWert.Visible = false;
            // 
            // cb_GeräteAuswahl
            // 
            this.cb_GeräteAuswahl.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cb_GeräteAuswahl.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.tableLayoutPanel1.SetColumnSpan(this.cb_GeräteAuswahl, 3);
            this.cb_GeräteAuswahl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cb_GeräteAuswahl.FormattingEnabled = true;
            this.cb_GeräteAuswahl.Location = new System.Drawing.Point(3, 3);
            this.cb_GeräteAuswahl.Name = "cb_GeräteAuswahl";
            this.cb_GeräteAuswahl.Size = new System.Drawing.Size(370, 21);
            this.cb_GeräteAuswahl.TabIndex = 10;
            this.cb_GeräteAuswahl.Text = "ts_ModuleAuswählen";
            this.cb_GeräteAuswahl.SelectedIndexChanged += new System.EventHandler(this.cb_GeräteAuswahl_SelectedIndexChanged);
            // 
            // uc_TachoAnzeige
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel1);
            this.DoubleBuffered = true;
            this.Name = "uc_TachoAnzeige";
            this.Size = new System.Drawing.Size(376, 502);
            this.SizeChanged += new System.EventHandler(this.uc_TachoAnzeige_SizeChanged);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.uc_TachoAnzeige_MouseClick);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private AquaControls.AquaGauge aquaGauge1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label ls_MinWert;
        private System.Windows.Forms.Label l_MinWert;
        private System.Windows.Forms.Label ls_MaxWert;
        private System.Windows.Forms.Label l_MaxWert;
        private System.Windows.Forms.Label ls_AvgWert;
        private System.Windows.Forms.Label l_AvgWert;
        private System.Windows.Forms.ComboBox cb_GeräteAuswahl;
    }
}
