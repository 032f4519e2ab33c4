namespace GUIModulKonfiguration
{
    partial class f_ComputerEinstellungenKontextMenü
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(f_ComputerEinstellungenKontextMenü));
            this.tlp_ComputerEinstellungen = new System.Windows.Forms.TableLayoutPanel();
            this.uc_ComputerInformationen = new GUIModulKonfiguration.uc_ComputerInformationen();
            this.uc_ComputerAufzeichnungsInformationen = new GUIModulKonfiguration.uc_ComputerAufzeichnungsInformationen();
            this.tlp_ComputerEinstellungen.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlp_ComputerEinstellungen
            // 
            this.tlp_ComputerEinstellungen.ColumnCount = 1;
            this.tlp_ComputerEinstellungen.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlp_ComputerEinstellungen.Controls.Add(this.uc_ComputerInformationen, 0, 0);
            this.tlp_ComputerEinstellungen.Controls.Add(this.uc_ComputerAufzeichnungsInformationen, 0, 1);
            this.tlp_ComputerEinstellungen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlp_ComputerEinstellungen.Location = new System.Drawing.Point(0, 0);
            this.tlp_ComputerEinstellungen.Name = "tlp_ComputerEinstellungen";
            this.tlp_ComputerEinstellungen.RowCount = 2;
            this.tlp_ComputerEinstellungen.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 58F));
            this.tlp_ComputerEinstellungen.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 42F));
            this.tlp_ComputerEinstellungen.Size = new System.Drawing.Size(324, 212);
            this.tlp_ComputerEinstellungen.TabIndex = 2;
            // 
            // uc_ComputerInformationen
            // 
            this.uc_ComputerInformationen.ComputerName = "";
            this.uc_ComputerInformationen.DatenbankVerbindung = null;
            this.uc_ComputerInformationen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uc_ComputerInformationen.IPAdresse = ((System.Net.IPAddress)(resources.GetObject("uc_ComputerInformationen.IPAdresse")));
            this.uc_ComputerInformationen.Location = new System.Drawing.Point(3, 3);
            this.uc_ComputerInformationen.MACAdresse = null;
            this.uc_ComputerInformationen.Name = "uc_ComputerInformationen";
            this.uc_ComputerInformationen.Size = new System.Drawing.Size(318, 116);
            this.uc_ComputerInformationen.TabIndex = 0;
            // 
            // uc_ComputerAufzeichnungsInformationen
            // 
            this.uc_ComputerAufzeichnungsInformationen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uc_ComputerAufzeichnungsInformationen.Location = new System.Drawing.Point(3, 125);
            this.uc_ComputerAufzeichnungsInformationen.Name = "uc_ComputerAufzeichnungsInformationen";
            this.uc_ComputerAufzeichnungsInformationen.Size = new System.Drawing.Size(318, 84);
            this.uc_ComputerAufzeichnungsInformationen.TabIndex = 1;
            // 
            // f_ComputerEinstellungenKontextMenü
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(324, 212);
            this.Controls.Add(this.tlp_ComputerEinstellungen);
            this.DoubleBuffered = true;
            this.Name = "f_ComputerEinstellungenKontextMenü";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "uc_ComputerEinstellungenKontextMenü";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.f_KanalKonfiguration_FormClosing);
            this.tlp_ComputerEinstellungen.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private uc_ComputerInformationen uc_ComputerInformationen;
        private uc_ComputerAufzeichnungsInformationen uc_ComputerAufzeichnungsInformationen;
        private System.Windows.Forms.TableLayoutPanel tlp_ComputerEinstellungen;

    }
}
