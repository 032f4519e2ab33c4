namespace GUIModulKonfiguration
{
    partial class f_KontextMenü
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
        /// </summary>
        private void InitializeComponent()
        {
            this.uc_KontextMenü_KanalEinstellungen1 = new GUIModulKonfiguration.uc_KontextMenü_KanalEinstellungen();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.b_Einstellungen = new System.Windows.Forms.Button();
            this.b_Übernehmen = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // uc_KontextMenü_KanalEinstellungen1
            // 
            this.uc_KontextMenü_KanalEinstellungen1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.SetColumnSpan(this.uc_KontextMenü_KanalEinstellungen1, 2);
            this.uc_KontextMenü_KanalEinstellungen1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uc_KontextMenü_KanalEinstellungen1.Kanal = null;
            this.uc_KontextMenü_KanalEinstellungen1.Location = new System.Drawing.Point(3, 3);
            this.uc_KontextMenü_KanalEinstellungen1.Name = "uc_KontextMenü_KanalEinstellungen1";
            this.uc_KontextMenü_KanalEinstellungen1.Size = new System.Drawing.Size(268, 191);
            this.uc_KontextMenü_KanalEinstellungen1.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.uc_KontextMenü_KanalEinstellungen1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.b_Einstellungen, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.b_Übernehmen, 1, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(274, 225);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // b_Einstellungen
            // 
            this.b_Einstellungen.Dock = System.Windows.Forms.DockStyle.Left;
            this.b_Einstellungen.Location = new System.Drawing.Point(3, 200);
            this.b_Einstellungen.Name = "b_Einstellungen";
            this.b_Einstellungen.Size = new System.Drawing.Size(113, 22);
            this.b_Einstellungen.TabIndex = 1;
            this.b_Einstellungen.Text = "b_Einstellungen";
            this.b_Einstellungen.UseVisualStyleBackColor = true;
            this.b_Einstellungen.Click += new System.EventHandler(this.b_Einstellungen_Click);
            // 
            // b_Übernehmen
            // 
            this.b_Übernehmen.Dock = System.Windows.Forms.DockStyle.Right;
            this.b_Übernehmen.Location = new System.Drawing.Point(159, 200);
            this.b_Übernehmen.Name = "b_Übernehmen";
            this.b_Übernehmen.Size = new System.Drawing.Size(112, 22);
            this.b_Übernehmen.TabIndex = 2;
            this.b_Übernehmen.Text = "b_Übernehmen";
            this.b_Übernehmen.UseVisualStyleBackColor = true;
            this.b_Übernehmen.Click += new System.EventHandler(this.b_Übernehmen_Click);
            // 
            // f_KontextMenü
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LemonChiffon;
            this.ClientSize = new System.Drawing.Size(274, 225);
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "f_KontextMenü";
            this.Opacity = 0.9D;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "f_KontextMenü";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.f_KontextMenü_FormClosing);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private uc_KontextMenü_KanalEinstellungen uc_KontextMenü_KanalEinstellungen1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button b_Einstellungen;
        private System.Windows.Forms.Button b_Übernehmen;
    }
}
