namespace GUIModulKonfiguration
{
    partial class uc_ComputerAufzeichnungsInformationen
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
            this.gb_AufzeichnungsInformationen = new System.Windows.Forms.GroupBox();
            this.tlp_AufzeichnungsInformationen = new System.Windows.Forms.TableLayoutPanel();
            this.btn_AufzeichnungStoppen = new System.Windows.Forms.Button();
            this.btn_AufzeichnungStarten = new System.Windows.Forms.Button();
            this.l_AufzeichnungsStatus = new System.Windows.Forms.Label();
            this.gb_AufzeichnungsInformationen.SuspendLayout();
            this.tlp_AufzeichnungsInformationen.SuspendLayout();
            this.SuspendLayout();
            // 
            // gb_AufzeichnungsInformationen
            // 
            this.gb_AufzeichnungsInformationen.Controls.Add(this.tlp_AufzeichnungsInformationen);
            this.gb_AufzeichnungsInformationen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb_AufzeichnungsInformationen.Location = new System.Drawing.Point(0, 0);
            this.gb_AufzeichnungsInformationen.Name = "gb_AufzeichnungsInformationen";
            this.gb_AufzeichnungsInformationen.Size = new System.Drawing.Size(333, 77);
            this.gb_AufzeichnungsInformationen.TabIndex = 0;
            this.gb_AufzeichnungsInformationen.TabStop = false;
            this.gb_AufzeichnungsInformationen.Text = "gb_AufzeichnungsInformationen";
            // 
            // tlp_AufzeichnungsInformationen
            // 
            this.tlp_AufzeichnungsInformationen.ColumnCount = 2;
            this.tlp_AufzeichnungsInformationen.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp_AufzeichnungsInformationen.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp_AufzeichnungsInformationen.Controls.Add(this.btn_AufzeichnungStoppen, 1, 1);
            this.tlp_AufzeichnungsInformationen.Controls.Add(this.btn_AufzeichnungStarten, 0, 1);
            this.tlp_AufzeichnungsInformationen.Controls.Add(this.l_AufzeichnungsStatus, 0, 0);
            this.tlp_AufzeichnungsInformationen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlp_AufzeichnungsInformationen.Location = new System.Drawing.Point(3, 16);
            this.tlp_AufzeichnungsInformationen.Name = "tlp_AufzeichnungsInformationen";
            this.tlp_AufzeichnungsInformationen.RowCount = 2;
            this.tlp_AufzeichnungsInformationen.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp_AufzeichnungsInformationen.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlp_AufzeichnungsInformationen.Size = new System.Drawing.Size(327, 58);
            this.tlp_AufzeichnungsInformationen.TabIndex = 0;
            // 
            // btn_AufzeichnungStoppen
            // 
            this.btn_AufzeichnungStoppen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btn_AufzeichnungStoppen.Location = new System.Drawing.Point(166, 32);
            this.btn_AufzeichnungStoppen.Name = "btn_AufzeichnungStoppen";
            this.btn_AufzeichnungStoppen.Size = new System.Drawing.Size(158, 23);
            this.btn_AufzeichnungStoppen.TabIndex = 1;
            this.btn_AufzeichnungStoppen.Text = "btn_AufzeichnungStoppen";
            this.btn_AufzeichnungStoppen.UseVisualStyleBackColor = true;
            this.btn_AufzeichnungStoppen.Click += new System.EventHandler(this.btn_AufzeichnungStoppen_Click);
            // 
            // btn_AufzeichnungStarten
            // 
            this.btn_AufzeichnungStarten.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btn_AufzeichnungStarten.Location = new System.Drawing.Point(3, 32);
            this.btn_AufzeichnungStarten.Name = "btn_AufzeichnungStarten";
            this.btn_AufzeichnungStarten.Size = new System.Drawing.Size(157, 23);
            this.btn_AufzeichnungStarten.TabIndex = 2;
            this.btn_AufzeichnungStarten.Text = "btn_AufzeichnungStarten";
            this.btn_AufzeichnungStarten.UseVisualStyleBackColor = true;
            this.btn_AufzeichnungStarten.Click += new System.EventHandler(this.btn_AufzeichnungStarten_Click);
            // 
            // l_AufzeichnungsStatus
            // 
            this.l_AufzeichnungsStatus.AutoSize = true;
            this.tlp_AufzeichnungsInformationen.SetColumnSpan(this.l_AufzeichnungsStatus, 2);
            this.l_AufzeichnungsStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_AufzeichnungsStatus.Location = new System.Drawing.Point(3, 0);
            this.l_AufzeichnungsStatus.Name = "l_AufzeichnungsStatus";
            this.l_AufzeichnungsStatus.Size = new System.Drawing.Size(321, 29);
            this.l_AufzeichnungsStatus.TabIndex = 1;
            this.l_AufzeichnungsStatus.Text = "l_AufzeichnungsStatus";
            this.l_AufzeichnungsStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // uc_ComputerAufzeichnungsInformationen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gb_AufzeichnungsInformationen);
            this.Name = "uc_ComputerAufzeichnungsInformationen";
            this.Size = new System.Drawing.Size(333, 77);
            this.gb_AufzeichnungsInformationen.ResumeLayout(false);
            this.tlp_AufzeichnungsInformationen.ResumeLayout(false);
            this.tlp_AufzeichnungsInformationen.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox gb_AufzeichnungsInformationen;
        private System.Windows.Forms.TableLayoutPanel tlp_AufzeichnungsInformationen;
        private System.Windows.Forms.Button btn_AufzeichnungStoppen;
        private System.Windows.Forms.Button btn_AufzeichnungStarten;
        private System.Windows.Forms.Label l_AufzeichnungsStatus;
    }
}
