namespace Kurve
{
	partial class uc_AchsenSkalierung
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code

		private void InitializeComponent()
		{
			this.gb_YAchse = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.tb_Maximum = new System.Windows.Forms.TextBox();
			this.l_Einheit = new System.Windows.Forms.Label();
			this.ls_PunktPunktPunkt = new System.Windows.Forms.Label();
			this.tb_Minimum = new System.Windows.Forms.TextBox();
			this.cb_GrenzBereich = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.ls_von = new System.Windows.Forms.Label();
			this.tb_GrenzBereichMax = new System.Windows.Forms.TextBox();
			this.tb_GrenzBereichMin = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.l_GrenzBereichEinheit = new System.Windows.Forms.Label();
			this.gb_YAchse.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// gb_YAchse
			// 
			this.gb_YAchse.Controls.Add(this.tableLayoutPanel1);
			this.gb_YAchse.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gb_YAchse.Location = new System.Drawing.Point(0, 0);
			this.gb_YAchse.Name = "gb_YAchse";
			this.gb_YAchse.Size = new System.Drawing.Size(340, 98);
			this.gb_YAchse.TabIndex = 0;
			this.gb_YAchse.TabStop = false;
			this.gb_YAchse.Text = "Y-Achse";
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
			this.tableLayoutPanel1.Controls.Add(this.tb_Maximum, 3, 0);
			this.tableLayoutPanel1.Controls.Add(this.l_Einheit, 4, 0);
			this.tableLayoutPanel1.Controls.Add(this.ls_PunktPunktPunkt, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this.tb_Minimum, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.cb_GrenzBereich, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.ls_von, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.tb_GrenzBereichMax, 3, 2);
			this.tableLayoutPanel1.Controls.Add(this.tb_GrenzBereichMin, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.label3, 2, 2);
			this.tableLayoutPanel1.Controls.Add(this.l_GrenzBereichEinheit, 4, 2);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 4;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(334, 79);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// tb_Maximum
			// 
			this.tb_Maximum.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tb_Maximum.Location = new System.Drawing.Point(236, 3);
			this.tb_Maximum.Name = "tb_Maximum";
			this.tb_Maximum.Size = new System.Drawing.Size(44, 20);
			this.tb_Maximum.TabIndex = 0;
			this.tb_Maximum.Validated += new System.EventHandler(this.tb_Validated);
			// 
			// l_Einheit
			// 
			this.l_Einheit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.l_Einheit.Location = new System.Drawing.Point(286, 0);
			this.l_Einheit.Name = "l_Einheit";
			this.l_Einheit.Size = new System.Drawing.Size(45, 26);
			this.l_Einheit.TabIndex = 2;
			this.l_Einheit.Text = "[?]";
			// 
			// ls_PunktPunktPunkt
			// 
			this.ls_PunktPunktPunkt.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ls_PunktPunktPunkt.Location = new System.Drawing.Point(186, 0);
			this.ls_PunktPunktPunkt.Name = "ls_PunktPunktPunkt";
			this.ls_PunktPunktPunkt.Size = new System.Drawing.Size(44, 26);
			this.ls_PunktPunktPunkt.TabIndex = 3;
			this.ls_PunktPunktPunkt.Text = "...";
			// 
			// tb_Minimum
			// 
			this.tb_Minimum.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tb_Minimum.Location = new System.Drawing.Point(136, 3);
			this.tb_Minimum.Name = "tb_Minimum";
			this.tb_Minimum.Size = new System.Drawing.Size(44, 20);
			this.tb_Minimum.TabIndex = 4;
			this.tb_Minimum.Validated += new System.EventHandler(this.tb_Validated);
			// 
			// cb_GrenzBereich
			// 
			this.cb_GrenzBereich.AutoSize = true;
			this.tableLayoutPanel1.SetColumnSpan(this.cb_GrenzBereich, 5);
			this.cb_GrenzBereich.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cb_GrenzBereich.Location = new System.Drawing.Point(3, 29);
			this.cb_GrenzBereich.Name = "cb_GrenzBereich";
			this.cb_GrenzBereich.Size = new System.Drawing.Size(328, 20);
			this.cb_GrenzBereich.TabIndex = 5;
			this.cb_GrenzBereich.Text = "cb_GrenzBereich";
			this.cb_GrenzBereich.UseVisualStyleBackColor = true;
			this.cb_GrenzBereich.Visible = false;
			this.cb_GrenzBereich.CheckedChanged += new System.EventHandler(this.cb_GrenzBereich_CheckedChanged);
			// 
			// label1
			// 
			this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label1.Location = new System.Drawing.Point(3, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(127, 26);
			this.label1.TabIndex = 7;
			this.label1.Text = "von";
			// 
			// ls_von
			// 
			this.ls_von.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ls_von.Location = new System.Drawing.Point(3, 52);
			this.ls_von.Name = "ls_von";
			this.ls_von.Size = new System.Drawing.Size(127, 26);
			this.ls_von.TabIndex = 1;
			this.ls_von.Text = "von";
			this.ls_von.Visible = false;
			// 
			// tb_GrenzBereichMax
			// 
			this.tb_GrenzBereichMax.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tb_GrenzBereichMax.Location = new System.Drawing.Point(236, 55);
			this.tb_GrenzBereichMax.Name = "tb_GrenzBereichMax";
			this.tb_GrenzBereichMax.Size = new System.Drawing.Size(44, 20);
			this.tb_GrenzBereichMax.TabIndex = 10;
			this.tb_GrenzBereichMax.Visible = false;
			this.tb_GrenzBereichMax.Validated += new System.EventHandler(this.tb_Validated);
			// 
			// tb_GrenzBereichMin
			// 
			this.tb_GrenzBereichMin.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tb_GrenzBereichMin.Location = new System.Drawing.Point(136, 55);
			this.tb_GrenzBereichMin.Name = "tb_GrenzBereichMin";
			this.tb_GrenzBereichMin.Size = new System.Drawing.Size(44, 20);
			this.tb_GrenzBereichMin.TabIndex = 6;
			this.tb_GrenzBereichMin.Visible = false;
			this.tb_GrenzBereichMin.Validated += new System.EventHandler(this.tb_Validated);
			// 
			// label3
			// 
			this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label3.Location = new System.Drawing.Point(186, 52);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(44, 26);
			this.label3.TabIndex = 9;
			this.label3.Text = "...";
			this.label3.Visible = false;
			// 
			// l_GrenzBereichEinheit
			// 
			this.l_GrenzBereichEinheit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.l_GrenzBereichEinheit.Location = new System.Drawing.Point(286, 52);
			this.l_GrenzBereichEinheit.Name = "l_GrenzBereichEinheit";
			this.l_GrenzBereichEinheit.Size = new System.Drawing.Size(45, 26);
			this.l_GrenzBereichEinheit.TabIndex = 8;
			this.l_GrenzBereichEinheit.Text = "[?]";
			this.l_GrenzBereichEinheit.Visible = false;
			// 
			// uc_AchsenSkalierung
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.gb_YAchse);
			this.DoubleBuffered = true;
			this.Name = "uc_AchsenSkalierung";
			this.Size = new System.Drawing.Size(340, 98);
			this.gb_YAchse.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.GroupBox gb_YAchse;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Label ls_von;
		private System.Windows.Forms.Label l_Einheit;
		private System.Windows.Forms.Label ls_PunktPunktPunkt;
		private System.Windows.Forms.TextBox tb_Maximum;
		private System.Windows.Forms.TextBox tb_Minimum;
		private System.Windows.Forms.TextBox tb_GrenzBereichMin;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label l_GrenzBereichEinheit;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox tb_GrenzBereichMax;
		private System.Windows.Forms.CheckBox cb_GrenzBereich;
	}
}
