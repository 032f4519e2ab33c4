using System;
using System.Drawing;
using System.Windows.Forms;

namespace GUIModulKonfiguration
{
    partial class f_BasisKonfiguration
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

        private void InitializeComponent()
        {
            this.tc_Konfiguration = new TabControl();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.b_Übernehmen = new Button();
            this.tb_Passwort = new TextBox();
            this.tb_UserName = new TextBox();
            this.ls_UserName = new Label();
            this.ls_Passwort = new Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tc_Konfiguration
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.tc_Konfiguration, 2);
            this.tc_Konfiguration.Dock = DockStyle.Fill;
            this.tc_Konfiguration.Location = new Point(3, 3);
            this.tc_Konfiguration.Name = "tc_Konfiguration";
            this.tc_Konfiguration.SelectedIndex = 0;
            this.tc_Konfiguration.Size = new Size(289, 421);
            this.tc_Konfiguration.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60F));
            this.tableLayoutPanel1.Controls.Add(this.b_Übernehmen, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.tb_Passwort, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.tb_UserName, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.ls_UserName, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tc_Konfiguration, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.ls_Passwort, 0, 2);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 22F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 22F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            this.tableLayoutPanel1.Size = new Size(295, 499);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // b_Übernehmen
            // 
            this.b_Übernehmen.Dock = DockStyle.Fill;
            this.b_Übernehmen.ImeMode = ImeMode.NoControl;
            this.b_Übernehmen.Location = new Point(121, 474);
            this.b_Übernehmen.Name = "b_Übernehmen";
            this.b_Übernehmen.Size = new Size(171, 22);
            this.b_Übernehmen.TabIndex = 30;
            this.b_Übernehmen.Text = "b_Übernehmen";
            this.b_Übernehmen.UseVisualStyleBackColor = true;
            this.b_Übernehmen.Click += new EventHandler(this.b_Übernehmen_Click);
            // 
            // tb_Passwort
            // 
            this.tb_Passwort.Dock = DockStyle.Fill;
            this.tb_Passwort.Location = new Point(121, 452);
            this.tb_Passwort.Name = "tb_Passwort";
            this.tb_Passwort.PasswordChar = '*';
            this.tb_Passwort.Size = new Size(171, 20);
            this.tb_Passwort.TabIndex = 29;
            // 
            // tb_UserName
            // 
            this.tb_UserName.Dock = DockStyle.Fill;
            this.tb_UserName.Location = new Point(121, 430);
            this.tb_UserName.Name = "tb_UserName";
            this.tb_UserName.Size = new Size(171, 20);
            this.tb_UserName.TabIndex = 28;
            // 
            // ls_UserName
            // 
            this.ls_UserName.AutoSize = true;
            this.ls_UserName.Dock = DockStyle.Fill;
            this.ls_UserName.ImeMode = ImeMode.NoControl;
            this.ls_UserName.Location = new Point(3, 427);
            this.ls_UserName.Name = "ls_UserName";
            this.ls_UserName.Size = new Size(112, 22);
            this.ls_UserName.TabIndex = 22;
            this.ls_UserName.Text = "ls_UserName";
            // 
            // ls_Passwort
            // 
            this.ls_Passwort.AutoSize = true;
            this.ls_Passwort.Dock = DockStyle.Fill;
            this.ls_Passwort.ImeMode = ImeMode.NoControl;
            this.ls_Passwort.Location = new Point(3, 449);
            this.ls_Passwort.Name = "ls_Passwort";
            this.ls_Passwort.Size = new Size(112, 22);
            this.ls_Passwort.TabIndex = 23;
            this.ls_Passwort.Text = "ls_Passwort";
            // 
            // f_BasisKonfiguration
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(295, 499);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "f_BasisKonfiguration";
            this.Text = "f_BasisKonfiguration";
            this.FormClosing += new FormClosingEventHandler(this.f_BasisKonfiguration_FormClosing);
            this.VisibleChanged += new EventHandler(this.f_BasisKonfiguration_VisibleChanged);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        // Die abgeleiteten Fenster füllen die Tabs, geben ihrem TabControl seinen Namen und ihre Größe
        // und lesen Benutzername und Passwort beim Übernehmen.
        protected TabControl tc_Konfiguration;
        protected TableLayoutPanel tableLayoutPanel1;
        private Label ls_UserName;
        private Label ls_Passwort;
        protected TextBox tb_UserName;
        protected TextBox tb_Passwort;
        private Button b_Übernehmen;
    }
}
