namespace GUIModulKonfiguration
{
    partial class uc_ModulPanel
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.ls_ModulBeschreibungsText = new System.Windows.Forms.Label();
            this.ls_ModulBeschreibungsName = new System.Windows.Forms.Label();
            this.tb_ModulBeschreibungsName = new System.Windows.Forms.TextBox();
            this.rtb_ÄnderungsGrund = new System.Windows.Forms.RichTextBox();
            this.ls_ÄnderungsGrund = new System.Windows.Forms.Label();
            this.rtb_ModulBeschreibungsText = new System.Windows.Forms.RichTextBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ls_ModulBeschreibungsText
            // 
            this.ls_ModulBeschreibungsText.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.ls_ModulBeschreibungsText, 2);
            this.ls_ModulBeschreibungsText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_ModulBeschreibungsText.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ls_ModulBeschreibungsText.Location = new System.Drawing.Point(3, 44);
            this.ls_ModulBeschreibungsText.Name = "ls_ModulBeschreibungsText";
            this.ls_ModulBeschreibungsText.Size = new System.Drawing.Size(328, 18);
            this.ls_ModulBeschreibungsText.TabIndex = 18;
            this.ls_ModulBeschreibungsText.Text = "ls_ModulBeschreibungsText";
            // 
            // ls_ModulBeschreibungsName
            // 
            this.ls_ModulBeschreibungsName.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.ls_ModulBeschreibungsName, 2);
            this.ls_ModulBeschreibungsName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_ModulBeschreibungsName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ls_ModulBeschreibungsName.Location = new System.Drawing.Point(3, 0);
            this.ls_ModulBeschreibungsName.Name = "ls_ModulBeschreibungsName";
            this.ls_ModulBeschreibungsName.Size = new System.Drawing.Size(328, 18);
            this.ls_ModulBeschreibungsName.TabIndex = 19;
            this.ls_ModulBeschreibungsName.Text = "ls_ModulBeschreibungsName";
            // 
            // tb_ModulBeschreibungsName
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.tb_ModulBeschreibungsName, 2);
            this.tb_ModulBeschreibungsName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_ModulBeschreibungsName.Location = new System.Drawing.Point(3, 21);
            this.tb_ModulBeschreibungsName.Name = "tb_ModulBeschreibungsName";
            this.tb_ModulBeschreibungsName.Size = new System.Drawing.Size(328, 20);
            this.tb_ModulBeschreibungsName.TabIndex = 26;
            // 
            // rtb_ÄnderungsGrund
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.rtb_ÄnderungsGrund, 2);
            this.rtb_ÄnderungsGrund.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtb_ÄnderungsGrund.Location = new System.Drawing.Point(3, 323);
            this.rtb_ÄnderungsGrund.Name = "rtb_ÄnderungsGrund";
            this.rtb_ÄnderungsGrund.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;
            this.rtb_ÄnderungsGrund.Size = new System.Drawing.Size(328, 209);
            this.rtb_ÄnderungsGrund.TabIndex = 24;
            this.rtb_ÄnderungsGrund.Text = "";
            this.rtb_ÄnderungsGrund.Visible = false;
            // 
            // ls_ÄnderungsGrund
            // 
            this.ls_ÄnderungsGrund.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.ls_ÄnderungsGrund, 2);
            this.ls_ÄnderungsGrund.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ls_ÄnderungsGrund.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ls_ÄnderungsGrund.Location = new System.Drawing.Point(3, 276);
            this.ls_ÄnderungsGrund.Name = "ls_ÄnderungsGrund";
            this.ls_ÄnderungsGrund.Size = new System.Drawing.Size(328, 18);
            this.ls_ÄnderungsGrund.TabIndex = 22;
            this.ls_ÄnderungsGrund.Text = "ls_ÄnderungsGrund";
            this.ls_ÄnderungsGrund.Visible = false;
            // 
            // rtb_ModulBeschreibungsText
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.rtb_ModulBeschreibungsText, 2);
            this.rtb_ModulBeschreibungsText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtb_ModulBeschreibungsText.Location = new System.Drawing.Point(3, 65);
            this.rtb_ModulBeschreibungsText.Name = "rtb_ModulBeschreibungsText";
            this.rtb_ModulBeschreibungsText.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;
            this.rtb_ModulBeschreibungsText.Size = new System.Drawing.Size(328, 208);
            this.rtb_ModulBeschreibungsText.TabIndex = 23;
            this.rtb_ModulBeschreibungsText.Text = "";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.rtb_ÄnderungsGrund, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.rtb_ModulBeschreibungsText, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.ls_ÄnderungsGrund, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.ls_ModulBeschreibungsName, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.ls_ModulBeschreibungsText, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.tb_ModulBeschreibungsName, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 7;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 18F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(334, 535);
            this.tableLayoutPanel1.TabIndex = 31;
            this.tableLayoutPanel1.VisibleChanged += new System.EventHandler(this.tableLayoutPanel1_VisibleChanged);
            // 
            // uc_ModulPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "uc_ModulPanel";
            this.Size = new System.Drawing.Size(334, 535);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label ls_ModulBeschreibungsText;
        private System.Windows.Forms.Label ls_ModulBeschreibungsName;
        private System.Windows.Forms.TextBox tb_ModulBeschreibungsName;
        private System.Windows.Forms.RichTextBox rtb_ÄnderungsGrund;
        private System.Windows.Forms.Label ls_ÄnderungsGrund;
        private System.Windows.Forms.RichTextBox rtb_ModulBeschreibungsText;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}
