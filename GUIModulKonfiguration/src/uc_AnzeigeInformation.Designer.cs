namespace GUIModulKonfiguration
{
    partial class uc_AnzeigeInformation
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

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.gb_AnzeigeInformation = new System.Windows.Forms.GroupBox();
            this.tlp_AnzeigeInformation = new System.Windows.Forms.TableLayoutPanel();
            this.l_AnzeigeMessart = new System.Windows.Forms.Label();
            this.tb_AnzeigeBereichMax = new System.Windows.Forms.TextBox();
            this.ls_AnzeigeBereichBis = new System.Windows.Forms.Label();
            this.ls_AnzeigeBereichVon = new System.Windows.Forms.Label();
            this.tb_AnzeigeBereichMin = new System.Windows.Forms.TextBox();
            this.l_AnzeigeEinheit = new System.Windows.Forms.Label();
            this.gb_AnzeigeInformation.SuspendLayout();
            this.tlp_AnzeigeInformation.SuspendLayout();
            this.SuspendLayout();
            // 
            // gb_AnzeigeInformation
            // 
            this.gb_AnzeigeInformation.Controls.Add(this.tlp_AnzeigeInformation);
            this.gb_AnzeigeInformation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb_AnzeigeInformation.Location = new System.Drawing.Point(0, 0);
            this.gb_AnzeigeInformation.Name = "gb_AnzeigeInformation";
            this.gb_AnzeigeInformation.Size = new System.Drawing.Size(300, 70);
            this.gb_AnzeigeInformation.TabIndex = 3;
            this.gb_AnzeigeInformation.TabStop = false;
            this.gb_AnzeigeInformation.Text = "gb_AnzeigeInformation";
            // 
            // tlp_AnzeigeInformation
            // 
            this.tlp_AnzeigeInformation.ColumnCount = 5;
            this.tlp_AnzeigeInformation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlp_AnzeigeInformation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 27.5F));
            this.tlp_AnzeigeInformation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlp_AnzeigeInformation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 27.5F));
            this.tlp_AnzeigeInformation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlp_AnzeigeInformation.Controls.Add(this.l_AnzeigeMessart, 0, 0);
            this.tlp_AnzeigeInformation.Controls.Add(this.tb_AnzeigeBereichMax, 3, 1);
            this.tlp_AnzeigeInformation.Controls.Add(this.ls_AnzeigeBereichBis, 2, 1);
            this.tlp_AnzeigeInformation.Controls.Add(this.ls_AnzeigeBereichVon, 0, 1);
            this.tlp_AnzeigeInformation.Controls.Add(this.tb_AnzeigeBereichMin, 1, 1);
            this.tlp_AnzeigeInformation.Controls.Add(this.l_AnzeigeEinheit, 4, 1);
            this.tlp_AnzeigeInformation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlp_AnzeigeInformation.Location = new System.Drawing.Point(3, 16);
            this.tlp_AnzeigeInformation.Name = "tlp_AnzeigeInformation";
            this.tlp_AnzeigeInformation.RowCount = 3;
            this.tlp_AnzeigeInformation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tlp_AnzeigeInformation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tlp_AnzeigeInformation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlp_AnzeigeInformation.Size = new System.Drawing.Size(294, 51);
            this.tlp_AnzeigeInformation.TabIndex = 0;
            // 
            // l_AnzeigeMessart
            // 
            this.l_AnzeigeMessart.AutoSize = true;
            this.tlp_AnzeigeInformation.SetColumnSpan(this.l_AnzeigeMessart, 5);
            this.l_AnzeigeMessart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_AnzeigeMessart.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.l_AnzeigeMessart.Location = new System.Drawing.Point(3, 0);
            this.l_AnzeigeMessart.Name = "l_AnzeigeMessart";
            this.l_AnzeigeMessart.Size = new System.Drawing.Size(288, 22);
            this.l_AnzeigeMessart.TabIndex = 8;
            this.l_AnzeigeMessart.Text = "l_AnzeigeMessart";
            // 
            // tb_AnzeigeBereichMax
            // 
            this.tb_AnzeigeBereichMax.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_AnzeigeBereichMax.Enabled = false;
            this.tb_AnzeigeBereichMax.Location = new System.Drawing.Point(154, 25);
            this.tb_AnzeigeBereichMax.Name = "tb_AnzeigeBereichMax";
            this.tb_AnzeigeBereichMax.Size = new System.Drawing.Size(67, 20);
            this.tb_AnzeigeBereichMax.TabIndex = 11;
            // 
            // ls_AnzeigeBereichBis
            // 
            this.ls_AnzeigeBereichBis.AutoSize = true;
            this.ls_AnzeigeBereichBis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_AnzeigeBereichBis.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ls_AnzeigeBereichBis.Location = new System.Drawing.Point(129, 22);
            this.ls_AnzeigeBereichBis.Name = "ls_AnzeigeBereichBis";
            this.ls_AnzeigeBereichBis.Size = new System.Drawing.Size(19, 28);
            this.ls_AnzeigeBereichBis.TabIndex = 12;
            this.ls_AnzeigeBereichBis.Text = "...";
            this.ls_AnzeigeBereichBis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ls_AnzeigeBereichVon
            // 
            this.ls_AnzeigeBereichVon.AutoSize = true;
            this.ls_AnzeigeBereichVon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_AnzeigeBereichVon.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ls_AnzeigeBereichVon.Location = new System.Drawing.Point(3, 22);
            this.ls_AnzeigeBereichVon.Name = "ls_AnzeigeBereichVon";
            this.ls_AnzeigeBereichVon.Size = new System.Drawing.Size(47, 28);
            this.ls_AnzeigeBereichVon.TabIndex = 10;
            this.ls_AnzeigeBereichVon.Text = "ls_Von";
            this.ls_AnzeigeBereichVon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tb_AnzeigeBereichMin
            // 
            this.tb_AnzeigeBereichMin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_AnzeigeBereichMin.Enabled = false;
            this.tb_AnzeigeBereichMin.Location = new System.Drawing.Point(56, 25);
            this.tb_AnzeigeBereichMin.Name = "tb_AnzeigeBereichMin";
            this.tb_AnzeigeBereichMin.Size = new System.Drawing.Size(67, 20);
            this.tb_AnzeigeBereichMin.TabIndex = 9;
            // 
            // l_AnzeigeEinheit
            // 
            this.l_AnzeigeEinheit.AutoSize = true;
            this.l_AnzeigeEinheit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l_AnzeigeEinheit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.l_AnzeigeEinheit.Location = new System.Drawing.Point(227, 22);
            this.l_AnzeigeEinheit.Name = "l_AnzeigeEinheit";
            this.l_AnzeigeEinheit.Size = new System.Drawing.Size(64, 28);
            this.l_AnzeigeEinheit.TabIndex = 13;
            this.l_AnzeigeEinheit.Text = "[l_Einheit]";
            this.l_AnzeigeEinheit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // uc_AnzeigeInformation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gb_AnzeigeInformation);
            this.Name = "uc_AnzeigeInformation";
            this.Size = new System.Drawing.Size(300, 70);
            this.VisibleChanged += new System.EventHandler(this.uc_AnzeigeInformation_VisibleChanged);
            this.gb_AnzeigeInformation.ResumeLayout(false);
            this.tlp_AnzeigeInformation.ResumeLayout(false);
            this.tlp_AnzeigeInformation.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox gb_AnzeigeInformation;
        private System.Windows.Forms.TableLayoutPanel tlp_AnzeigeInformation;
        private System.Windows.Forms.Label l_AnzeigeMessart;
        private System.Windows.Forms.TextBox tb_AnzeigeBereichMax;
        private System.Windows.Forms.Label ls_AnzeigeBereichBis;
        private System.Windows.Forms.Label ls_AnzeigeBereichVon;
        private System.Windows.Forms.TextBox tb_AnzeigeBereichMin;
        private System.Windows.Forms.Label l_AnzeigeEinheit;
    }
}
