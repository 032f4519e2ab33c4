namespace f_PasswortEingabeFeld
{
    partial class Form1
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
            this.lbl_Beschreibung = new System.Windows.Forms.Label();
            this.lbl_BenutzerName = new System.Windows.Forms.Label();
            this.tb_BenutzerName = new System.Windows.Forms.TextBox();
            this.lbl_Passwort = new System.Windows.Forms.Label();
            this.tb_Passwort = new System.Windows.Forms.TextBox();
            this.btn_OK = new System.Windows.Forms.Button();
            this.btn_Abbrechen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_Beschreibung
            // 
            this.lbl_Beschreibung.Location = new System.Drawing.Point(12, 9);
            this.lbl_Beschreibung.Name = "lbl_Beschreibung";
            this.lbl_Beschreibung.Size = new System.Drawing.Size(290, 32);
            this.lbl_Beschreibung.TabIndex = 0;
            // 
            // lbl_BenutzerName
            // 
            this.lbl_BenutzerName.AutoSize = true;
            this.lbl_BenutzerName.Location = new System.Drawing.Point(12, 51);
            this.lbl_BenutzerName.Name = "lbl_BenutzerName";
            this.lbl_BenutzerName.Size = new System.Drawing.Size(75, 13);
            this.lbl_BenutzerName.TabIndex = 1;
            // 
            // tb_BenutzerName
            // 
            this.tb_BenutzerName.Location = new System.Drawing.Point(112, 48);
            this.tb_BenutzerName.Name = "tb_BenutzerName";
            this.tb_BenutzerName.Size = new System.Drawing.Size(190, 20);
            this.tb_BenutzerName.TabIndex = 2;
            // 
            // lbl_Passwort
            // 
            this.lbl_Passwort.AutoSize = true;
            this.lbl_Passwort.Location = new System.Drawing.Point(12, 77);
            this.lbl_Passwort.Name = "lbl_Passwort";
            this.lbl_Passwort.Size = new System.Drawing.Size(50, 13);
            this.lbl_Passwort.TabIndex = 3;
            // 
            // tb_Passwort
            // 
            this.tb_Passwort.Location = new System.Drawing.Point(112, 74);
            this.tb_Passwort.Name = "tb_Passwort";
            this.tb_Passwort.PasswordChar = '*';
            this.tb_Passwort.Size = new System.Drawing.Size(190, 20);
            this.tb_Passwort.TabIndex = 4;
            // 
            // btn_OK
            // 
            this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_OK.Location = new System.Drawing.Point(146, 108);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 5;
            // 
            // btn_Abbrechen
            // 
            this.btn_Abbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Abbrechen.Location = new System.Drawing.Point(227, 108);
            this.btn_Abbrechen.Name = "btn_Abbrechen";
            this.btn_Abbrechen.Size = new System.Drawing.Size(75, 23);
            this.btn_Abbrechen.TabIndex = 6;
            // 
            // Form1
            // 
            this.AcceptButton = this.btn_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Abbrechen;
            this.ClientSize = new System.Drawing.Size(314, 143);
            this.Controls.Add(this.btn_Abbrechen);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.tb_Passwort);
            this.Controls.Add(this.lbl_Passwort);
            this.Controls.Add(this.tb_BenutzerName);
            this.Controls.Add(this.lbl_BenutzerName);
            this.Controls.Add(this.lbl_Beschreibung);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form1";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbl_Beschreibung;
        private System.Windows.Forms.Label lbl_BenutzerName;
        private System.Windows.Forms.TextBox tb_BenutzerName;
        private System.Windows.Forms.Label lbl_Passwort;
        private System.Windows.Forms.TextBox tb_Passwort;
        private System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.Button btn_Abbrechen;
    }
}
