namespace KommunikationShared
{
    partial class f_SchnittstellenKonfiguration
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
            this.lbl_Schnittstelle = new System.Windows.Forms.Label();
            this.lbl_Plugin = new System.Windows.Forms.Label();
            this.cb_Plugin = new System.Windows.Forms.ComboBox();
            this.lbl_Einstellungen = new System.Windows.Forms.Label();
            this.tb_Einstellungen = new System.Windows.Forms.TextBox();
            this.btn_ModulSucheStarten = new System.Windows.Forms.Button();
            this.btn_ModulSucheAbbrechen = new System.Windows.Forms.Button();
            this.btn_Übernehmen = new System.Windows.Forms.Button();
            this.btn_Freigeben = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tssl_Status = new System.Windows.Forms.ToolStripStatusLabel();
            this.tspb_Fortschritt = new System.Windows.Forms.ToolStripProgressBar();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbl_Schnittstelle
            // 
            this.lbl_Schnittstelle.AutoSize = true;
            this.lbl_Schnittstelle.Location = new System.Drawing.Point(12, 12);
            this.lbl_Schnittstelle.Name = "lbl_Schnittstelle";
            this.lbl_Schnittstelle.Size = new System.Drawing.Size(0, 13);
            this.lbl_Schnittstelle.TabIndex = 0;
            // 
            // lbl_Plugin
            // 
            this.lbl_Plugin.AutoSize = true;
            this.lbl_Plugin.Location = new System.Drawing.Point(12, 40);
            this.lbl_Plugin.Name = "lbl_Plugin";
            this.lbl_Plugin.Size = new System.Drawing.Size(0, 13);
            this.lbl_Plugin.TabIndex = 2;
            // 
            // cb_Plugin
            // 
            this.cb_Plugin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Plugin.Location = new System.Drawing.Point(120, 37);
            this.cb_Plugin.Name = "cb_Plugin";
            this.cb_Plugin.Size = new System.Drawing.Size(350, 21);
            this.cb_Plugin.TabIndex = 3;
            // 
            // lbl_Einstellungen
            // 
            this.lbl_Einstellungen.AutoSize = true;
            this.lbl_Einstellungen.Location = new System.Drawing.Point(12, 67);
            this.lbl_Einstellungen.Name = "lbl_Einstellungen";
            this.lbl_Einstellungen.Size = new System.Drawing.Size(0, 13);
            this.lbl_Einstellungen.TabIndex = 4;
            // 
            // tb_Einstellungen
            // 
            this.tb_Einstellungen.Location = new System.Drawing.Point(120, 64);
            this.tb_Einstellungen.Name = "tb_Einstellungen";
            this.tb_Einstellungen.Size = new System.Drawing.Size(350, 20);
            this.tb_Einstellungen.TabIndex = 5;
            // 
            // btn_ModulSucheStarten
            // 
            this.btn_ModulSucheStarten.Location = new System.Drawing.Point(12, 98);
            this.btn_ModulSucheStarten.Name = "btn_ModulSucheStarten";
            this.btn_ModulSucheStarten.Size = new System.Drawing.Size(110, 23);
            this.btn_ModulSucheStarten.TabIndex = 6;
            this.btn_ModulSucheStarten.Click += new System.EventHandler(this.btn_ModulSucheStarten_Click);
            // 
            // btn_ModulSucheAbbrechen
            // 
            this.btn_ModulSucheAbbrechen.Location = new System.Drawing.Point(128, 98);
            this.btn_ModulSucheAbbrechen.Name = "btn_ModulSucheAbbrechen";
            this.btn_ModulSucheAbbrechen.Size = new System.Drawing.Size(110, 23);
            this.btn_ModulSucheAbbrechen.TabIndex = 7;
            this.btn_ModulSucheAbbrechen.Click += new System.EventHandler(this.btn_ModulSucheAbbrechen_Click);
            // 
            // btn_Übernehmen
            // 
            this.btn_Übernehmen.Location = new System.Drawing.Point(244, 98);
            this.btn_Übernehmen.Name = "btn_Übernehmen";
            this.btn_Übernehmen.Size = new System.Drawing.Size(110, 23);
            this.btn_Übernehmen.TabIndex = 8;
            this.btn_Übernehmen.Click += new System.EventHandler(this.btn_Übernehmen_Click);
            // 
            // btn_Freigeben
            // 
            this.btn_Freigeben.Location = new System.Drawing.Point(360, 98);
            this.btn_Freigeben.Name = "btn_Freigeben";
            this.btn_Freigeben.Size = new System.Drawing.Size(110, 23);
            this.btn_Freigeben.TabIndex = 9;
            this.btn_Freigeben.Click += new System.EventHandler(this.btn_Freigeben_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tssl_Status,
            this.tspb_Fortschritt});
            this.statusStrip1.Location = new System.Drawing.Point(0, 134);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(482, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 10;
            // 
            // tssl_Status
            // 
            this.tssl_Status.Name = "tssl_Status";
            this.tssl_Status.Size = new System.Drawing.Size(0, 17);
            // 
            // tspb_Fortschritt
            // 
            this.tspb_Fortschritt.Name = "tspb_Fortschritt";
            this.tspb_Fortschritt.Size = new System.Drawing.Size(100, 16);
            this.tspb_Fortschritt.Visible = false;
            // 
            // f_SchnittstellenKonfiguration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(482, 156);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.btn_Freigeben);
            this.Controls.Add(this.btn_Übernehmen);
            this.Controls.Add(this.btn_ModulSucheAbbrechen);
            this.Controls.Add(this.btn_ModulSucheStarten);
            this.Controls.Add(this.tb_Einstellungen);
            this.Controls.Add(this.lbl_Einstellungen);
            this.Controls.Add(this.cb_Plugin);
            this.Controls.Add(this.lbl_Plugin);
            this.Controls.Add(this.lbl_Schnittstelle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "f_SchnittstellenKonfiguration";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.f_SchnittstellenKonfiguration_FormClosing);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbl_Schnittstelle;
        private System.Windows.Forms.Label lbl_Plugin;
        private System.Windows.Forms.ComboBox cb_Plugin;
        private System.Windows.Forms.Label lbl_Einstellungen;
        private System.Windows.Forms.TextBox tb_Einstellungen;
        private System.Windows.Forms.Button btn_ModulSucheStarten;
        private System.Windows.Forms.Button btn_ModulSucheAbbrechen;
        private System.Windows.Forms.Button btn_Übernehmen;
        private System.Windows.Forms.Button btn_Freigeben;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel tssl_Status;
        private System.Windows.Forms.ToolStripProgressBar tspb_Fortschritt;
    }
}
