namespace GUIModulKonfiguration
{
    partial class uc_ComputerInformationen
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
            this.gb_ComputerInformationen = new System.Windows.Forms.GroupBox();
            this.tlp_ComputerInformationen = new System.Windows.Forms.TableLayoutPanel();
            this.ls_IPAdresse = new System.Windows.Forms.Label();
            this.l_IPAdresse = new System.Windows.Forms.Label();
            this.ls_MACAdresse = new System.Windows.Forms.Label();
            this.l_MACAdresse = new System.Windows.Forms.Label();
            this.ls_Datenbank = new System.Windows.Forms.Label();
            this.l_Datenbank = new System.Windows.Forms.Label();
            this.btn_SchnittstellenNeuEinlesen = new System.Windows.Forms.Button();
            this.gb_ComputerInformationen.SuspendLayout();
            this.tlp_ComputerInformationen.SuspendLayout();
            this.SuspendLayout();
            // 
            // gb_ComputerInformationen
            // 
            this.gb_ComputerInformationen.Controls.Add(this.tlp_ComputerInformationen);
            this.gb_ComputerInformationen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb_ComputerInformationen.Location = new System.Drawing.Point(0, 0);
            this.gb_ComputerInformationen.Name = "gb_ComputerInformationen";
            this.gb_ComputerInformationen.Size = new System.Drawing.Size(318, 116);
            this.gb_ComputerInformationen.TabIndex = 0;
            this.gb_ComputerInformationen.TabStop = false;
            this.gb_ComputerInformationen.Text = "gb_ComputerInformationen";
            // 
            // tlp_ComputerInformationen
            // 
            this.tlp_ComputerInformationen.ColumnCount = 2;
            this.tlp_ComputerInformationen.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tlp_ComputerInformationen.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tlp_ComputerInformationen.Controls.Add(this.ls_IPAdresse, 0, 0);
            this.tlp_ComputerInformationen.Controls.Add(this.l_IPAdresse, 1, 0);
            this.tlp_ComputerInformationen.Controls.Add(this.ls_MACAdresse, 0, 1);
            this.tlp_ComputerInformationen.Controls.Add(this.l_MACAdresse, 1, 1);
            this.tlp_ComputerInformationen.Controls.Add(this.ls_Datenbank, 0, 2);
            this.tlp_ComputerInformationen.Controls.Add(this.l_Datenbank, 1, 2);
            this.tlp_ComputerInformationen.Controls.Add(this.btn_SchnittstellenNeuEinlesen, 1, 3);
            this.tlp_ComputerInformationen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlp_ComputerInformationen.Location = new System.Drawing.Point(3, 16);
            this.tlp_ComputerInformationen.Name = "tlp_ComputerInformationen";
            this.tlp_ComputerInformationen.RowCount = 4;
            this.tlp_ComputerInformationen.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_ComputerInformationen.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_ComputerInformationen.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_ComputerInformationen.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_ComputerInformationen.Size = new System.Drawing.Size(312, 97);
            this.tlp_ComputerInformationen.TabIndex = 0;
            // 
            // ls_IPAdresse
            // 
            this.ls_IPAdresse.AutoSize = true;
            this.ls_IPAdresse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_IPAdresse.Location = new System.Drawing.Point(3, 0);
            this.ls_IPAdresse.Name = "ls_IPAdresse";
            this.ls_IPAdresse.Size = new System.Drawing.Size(118, 24);
            this.ls_IPAdresse.TabIndex = 0;
            this.ls_IPAdresse.Text = "ls_IPAdresse";
            this.ls_IPAdresse.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // l_IPAdresse
            // 
            this.l_IPAdresse.AutoSize = true;
            this.l_IPAdresse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_IPAdresse.Location = new System.Drawing.Point(127, 0);
            this.l_IPAdresse.Name = "l_IPAdresse";
            this.l_IPAdresse.Size = new System.Drawing.Size(182, 24);
            this.l_IPAdresse.TabIndex = 1;
            this.l_IPAdresse.Text = "";
            this.l_IPAdresse.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ls_MACAdresse
            // 
            this.ls_MACAdresse.AutoSize = true;
            this.ls_MACAdresse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_MACAdresse.Location = new System.Drawing.Point(3, 24);
            this.ls_MACAdresse.Name = "ls_MACAdresse";
            this.ls_MACAdresse.Size = new System.Drawing.Size(118, 24);
            this.ls_MACAdresse.TabIndex = 2;
            this.ls_MACAdresse.Text = "ls_MACAdresse";
            this.ls_MACAdresse.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // l_MACAdresse
            // 
            this.l_MACAdresse.AutoSize = true;
            this.l_MACAdresse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_MACAdresse.Location = new System.Drawing.Point(127, 24);
            this.l_MACAdresse.Name = "l_MACAdresse";
            this.l_MACAdresse.Size = new System.Drawing.Size(182, 24);
            this.l_MACAdresse.TabIndex = 3;
            this.l_MACAdresse.Text = "";
            this.l_MACAdresse.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ls_Datenbank
            // 
            this.ls_Datenbank.AutoSize = true;
            this.ls_Datenbank.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_Datenbank.Location = new System.Drawing.Point(3, 48);
            this.ls_Datenbank.Name = "ls_Datenbank";
            this.ls_Datenbank.Size = new System.Drawing.Size(118, 24);
            this.ls_Datenbank.TabIndex = 4;
            this.ls_Datenbank.Text = "ls_Datenbank";
            this.ls_Datenbank.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // l_Datenbank
            // 
            this.l_Datenbank.AutoSize = true;
            this.l_Datenbank.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_Datenbank.Location = new System.Drawing.Point(127, 48);
            this.l_Datenbank.Name = "l_Datenbank";
            this.l_Datenbank.Size = new System.Drawing.Size(182, 24);
            this.l_Datenbank.TabIndex = 5;
            this.l_Datenbank.Text = "";
            this.l_Datenbank.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btn_SchnittstellenNeuEinlesen
            // 
            this.btn_SchnittstellenNeuEinlesen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btn_SchnittstellenNeuEinlesen.Location = new System.Drawing.Point(127, 75);
            this.btn_SchnittstellenNeuEinlesen.Name = "btn_SchnittstellenNeuEinlesen";
            this.btn_SchnittstellenNeuEinlesen.Size = new System.Drawing.Size(182, 19);
            this.btn_SchnittstellenNeuEinlesen.TabIndex = 6;
            this.btn_SchnittstellenNeuEinlesen.Text = "btn_SchnittstellenNeuEinlesen";
            this.btn_SchnittstellenNeuEinlesen.UseVisualStyleBackColor = true;
            this.btn_SchnittstellenNeuEinlesen.Click += new System.EventHandler(this.btn_SchnittstellenNeuEinlesen_Click);
            // 
            // uc_ComputerInformationen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gb_ComputerInformationen);
            this.Name = "uc_ComputerInformationen";
            this.Size = new System.Drawing.Size(318, 116);
            this.gb_ComputerInformationen.ResumeLayout(false);
            this.tlp_ComputerInformationen.ResumeLayout(false);
            this.tlp_ComputerInformationen.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox gb_ComputerInformationen;
        private System.Windows.Forms.TableLayoutPanel tlp_ComputerInformationen;
        private System.Windows.Forms.Label ls_IPAdresse;
        private System.Windows.Forms.Label l_IPAdresse;
        private System.Windows.Forms.Label ls_MACAdresse;
        private System.Windows.Forms.Label l_MACAdresse;
        private System.Windows.Forms.Label ls_Datenbank;
        private System.Windows.Forms.Label l_Datenbank;
        private System.Windows.Forms.Button btn_SchnittstellenNeuEinlesen;
    }
}
