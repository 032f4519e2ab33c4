namespace GUIModulKonfiguration
{
    partial class uc_KanalInformationen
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
            this.gb_KanalInformationen = new System.Windows.Forms.GroupBox();
            this.tlp_KanalInformationen = new System.Windows.Forms.TableLayoutPanel();
            this.ls_SerienNummer = new System.Windows.Forms.Label();
            this.l_SerienNummer = new System.Windows.Forms.Label();
            this.ls_KanalNummer = new System.Windows.Forms.Label();
            this.l_KanalNummer = new System.Windows.Forms.Label();
            this.ls_BeschreibungsName = new System.Windows.Forms.Label();
            this.l_BeschreibungsName = new System.Windows.Forms.Label();
            this.ls_Messwert = new System.Windows.Forms.Label();
            this.l_Messwert = new System.Windows.Forms.Label();
            this.gb_KanalInformationen.SuspendLayout();
            this.tlp_KanalInformationen.SuspendLayout();
            this.SuspendLayout();
            // 
            // gb_KanalInformationen
            // 
            this.gb_KanalInformationen.Controls.Add(this.tlp_KanalInformationen);
            this.gb_KanalInformationen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb_KanalInformationen.Location = new System.Drawing.Point(0, 0);
            this.gb_KanalInformationen.Name = "gb_KanalInformationen";
            this.gb_KanalInformationen.Size = new System.Drawing.Size(230, 111);
            this.gb_KanalInformationen.TabIndex = 0;
            this.gb_KanalInformationen.TabStop = false;
            this.gb_KanalInformationen.Text = "gb_KanalInformationen";
            // 
            // tlp_KanalInformationen
            // 
            this.tlp_KanalInformationen.ColumnCount = 2;
            this.tlp_KanalInformationen.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tlp_KanalInformationen.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tlp_KanalInformationen.Controls.Add(this.ls_SerienNummer, 0, 0);
            this.tlp_KanalInformationen.Controls.Add(this.l_SerienNummer, 1, 0);
            this.tlp_KanalInformationen.Controls.Add(this.ls_KanalNummer, 0, 1);
            this.tlp_KanalInformationen.Controls.Add(this.l_KanalNummer, 1, 1);
            this.tlp_KanalInformationen.Controls.Add(this.ls_BeschreibungsName, 0, 2);
            this.tlp_KanalInformationen.Controls.Add(this.l_BeschreibungsName, 1, 2);
            this.tlp_KanalInformationen.Controls.Add(this.ls_Messwert, 0, 3);
            this.tlp_KanalInformationen.Controls.Add(this.l_Messwert, 1, 3);
            this.tlp_KanalInformationen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlp_KanalInformationen.Location = new System.Drawing.Point(3, 16);
            this.tlp_KanalInformationen.Name = "tlp_KanalInformationen";
            this.tlp_KanalInformationen.RowCount = 4;
            this.tlp_KanalInformationen.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_KanalInformationen.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_KanalInformationen.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_KanalInformationen.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_KanalInformationen.Size = new System.Drawing.Size(224, 92);
            this.tlp_KanalInformationen.TabIndex = 0;
            // 
            // ls_SerienNummer
            // 
            this.ls_SerienNummer.AutoSize = true;
            this.ls_SerienNummer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_SerienNummer.Location = new System.Drawing.Point(3, 0);
            this.ls_SerienNummer.Name = "ls_SerienNummer";
            this.ls_SerienNummer.Size = new System.Drawing.Size(80, 23);
            this.ls_SerienNummer.TabIndex = 0;
            this.ls_SerienNummer.Text = "ls_SerienNummer";
            this.ls_SerienNummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // l_SerienNummer
            // 
            this.l_SerienNummer.AutoSize = true;
            this.l_SerienNummer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_SerienNummer.Location = new System.Drawing.Point(89, 0);
            this.l_SerienNummer.Name = "l_SerienNummer";
            this.l_SerienNummer.Size = new System.Drawing.Size(132, 23);
            this.l_SerienNummer.TabIndex = 1;
            this.l_SerienNummer.Text = "";
            this.l_SerienNummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ls_KanalNummer
            // 
            this.ls_KanalNummer.AutoSize = true;
            this.ls_KanalNummer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_KanalNummer.Location = new System.Drawing.Point(3, 23);
            this.ls_KanalNummer.Name = "ls_KanalNummer";
            this.ls_KanalNummer.Size = new System.Drawing.Size(80, 23);
            this.ls_KanalNummer.TabIndex = 2;
            this.ls_KanalNummer.Text = "ls_KanalNummer";
            this.ls_KanalNummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // l_KanalNummer
            // 
            this.l_KanalNummer.AutoSize = true;
            this.l_KanalNummer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_KanalNummer.Location = new System.Drawing.Point(89, 23);
            this.l_KanalNummer.Name = "l_KanalNummer";
            this.l_KanalNummer.Size = new System.Drawing.Size(132, 23);
            this.l_KanalNummer.TabIndex = 3;
            this.l_KanalNummer.Text = "";
            this.l_KanalNummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ls_BeschreibungsName
            // 
            this.ls_BeschreibungsName.AutoSize = true;
            this.ls_BeschreibungsName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_BeschreibungsName.Location = new System.Drawing.Point(3, 46);
            this.ls_BeschreibungsName.Name = "ls_BeschreibungsName";
            this.ls_BeschreibungsName.Size = new System.Drawing.Size(80, 23);
            this.ls_BeschreibungsName.TabIndex = 4;
            this.ls_BeschreibungsName.Text = "ls_BeschreibungsName";
            this.ls_BeschreibungsName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // l_BeschreibungsName
            // 
            this.l_BeschreibungsName.AutoSize = true;
            this.l_BeschreibungsName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_BeschreibungsName.Location = new System.Drawing.Point(89, 46);
            this.l_BeschreibungsName.Name = "l_BeschreibungsName";
            this.l_BeschreibungsName.Size = new System.Drawing.Size(132, 23);
            this.l_BeschreibungsName.TabIndex = 5;
            this.l_BeschreibungsName.Text = "";
            this.l_BeschreibungsName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ls_Messwert
            // 
            this.ls_Messwert.AutoSize = true;
            this.ls_Messwert.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_Messwert.Location = new System.Drawing.Point(3, 69);
            this.ls_Messwert.Name = "ls_Messwert";
            this.ls_Messwert.Size = new System.Drawing.Size(80, 23);
            this.ls_Messwert.TabIndex = 6;
            this.ls_Messwert.Text = "ls_Messwert";
            this.ls_Messwert.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // l_Messwert
            // 
            this.l_Messwert.AutoSize = true;
            this.l_Messwert.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_Messwert.Location = new System.Drawing.Point(89, 69);
            this.l_Messwert.Name = "l_Messwert";
            this.l_Messwert.Size = new System.Drawing.Size(132, 23);
            this.l_Messwert.TabIndex = 7;
            this.l_Messwert.Text = "";
            this.l_Messwert.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // uc_KanalInformationen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.gb_KanalInformationen);
            this.Name = "uc_KanalInformationen";
            this.Size = new System.Drawing.Size(230, 111);
            this.gb_KanalInformationen.ResumeLayout(false);
            this.tlp_KanalInformationen.ResumeLayout(false);
            this.tlp_KanalInformationen.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox gb_KanalInformationen;
        private System.Windows.Forms.TableLayoutPanel tlp_KanalInformationen;
        private System.Windows.Forms.Label ls_SerienNummer;
        private System.Windows.Forms.Label l_SerienNummer;
        private System.Windows.Forms.Label ls_KanalNummer;
        private System.Windows.Forms.Label l_KanalNummer;
        private System.Windows.Forms.Label ls_BeschreibungsName;
        private System.Windows.Forms.Label l_BeschreibungsName;
        private System.Windows.Forms.Label ls_Messwert;
        private System.Windows.Forms.Label l_Messwert;
    }
}
