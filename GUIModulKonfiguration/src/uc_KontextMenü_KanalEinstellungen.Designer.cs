namespace GUIModulKonfiguration
{
    partial class uc_KontextMenü_KanalEinstellungen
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.uc_AufzeichnungsEinstellungen = new GUIModulKonfiguration.uc_AufzeichnungsEinstellungen();
            this.uc_KanalInformationen = new GUIModulKonfiguration.uc_KanalInformationen();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // uc_AufzeichnungsEinstellungen
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.uc_AufzeichnungsEinstellungen, 2);
            this.uc_AufzeichnungsEinstellungen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uc_AufzeichnungsEinstellungen.Kanal = null;
            this.uc_AufzeichnungsEinstellungen.Location = new System.Drawing.Point(3, 120);
            this.uc_AufzeichnungsEinstellungen.Name = "uc_AufzeichnungsEinstellungen";
            this.uc_AufzeichnungsEinstellungen.Size = new System.Drawing.Size(230, 72);
            this.uc_AufzeichnungsEinstellungen.TabIndex = 0;
            // 
            // uc_KanalInformationen
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.uc_KanalInformationen, 2);
            this.uc_KanalInformationen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uc_KanalInformationen.Kanal = null;
            this.uc_KanalInformationen.Location = new System.Drawing.Point(3, 3);
            this.uc_KanalInformationen.Name = "uc_KanalInformationen";
            this.uc_KanalInformationen.Size = new System.Drawing.Size(230, 111);
            this.uc_KanalInformationen.TabIndex = 2;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.uc_KanalInformationen, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.uc_AufzeichnungsEinstellungen, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(236, 195);
            this.tableLayoutPanel1.TabIndex = 5;
            // 
            // uc_KontextMenü_KanalEinstellungen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "uc_KontextMenü_KanalEinstellungen";
            this.Size = new System.Drawing.Size(236, 195);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private uc_AufzeichnungsEinstellungen uc_AufzeichnungsEinstellungen;
        private uc_KanalInformationen uc_KanalInformationen;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}
