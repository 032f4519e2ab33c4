using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GUIModulKonfiguration
{
    partial class uc_KanalEinstellungsPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tableLayoutPanel1;
        private uc_AufzeichnungsEinstellungen uc_AufzeichnungsEinstellungen;
        private uc_AnzeigeInformation uc_AnzeigeInformation;
        private uc_AlarmEinstellungen uc_AlarmEinstellungen;
        private uc_MessInformation uc_MessInformation;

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

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.uc_AufzeichnungsEinstellungen = new global::GUIModulKonfiguration.uc_AufzeichnungsEinstellungen();
            this.uc_AnzeigeInformation = new global::GUIModulKonfiguration.uc_AnzeigeInformation();
            this.uc_AlarmEinstellungen = new global::GUIModulKonfiguration.uc_AlarmEinstellungen();
            this.uc_MessInformation = new global::GUIModulKonfiguration.uc_MessInformation();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();


            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.uc_AufzeichnungsEinstellungen, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.uc_AnzeigeInformation, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.uc_AlarmEinstellungen, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.uc_MessInformation, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 23F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 31F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(249, 328);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // uc_AufzeichnungsEinstellungen
            // 
            this.uc_AufzeichnungsEinstellungen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uc_AufzeichnungsEinstellungen.Kanal = null;
            this.uc_AufzeichnungsEinstellungen.Location = new System.Drawing.Point(3, 3);
            this.uc_AufzeichnungsEinstellungen.Name = "uc_AufzeichnungsEinstellungen";
            this.uc_AufzeichnungsEinstellungen.Size = new System.Drawing.Size(243, 69);
            this.uc_AufzeichnungsEinstellungen.TabIndex = 0;
            this.uc_AufzeichnungsEinstellungen.Load += new System.EventHandler(this.uc_AufzeichnungsEinstellungen_Load);
            // 
            // uc_AnzeigeInformation
            // 
            this.uc_AnzeigeInformation.AnzeigeÄnderungenErlaubt = false;
            this.uc_AnzeigeInformation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uc_AnzeigeInformation.Location = new System.Drawing.Point(3, 153);
            this.uc_AnzeigeInformation.Name = "uc_AnzeigeInformation";
            this.uc_AnzeigeInformation.Size = new System.Drawing.Size(243, 69);
            this.uc_AnzeigeInformation.TabIndex = 1;
            // 
            // uc_AlarmEinstellungen
            // 
            this.uc_AlarmEinstellungen.AlarmÄnderungenErlaubt = false;
            this.uc_AlarmEinstellungen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uc_AlarmEinstellungen.Location = new System.Drawing.Point(3, 228);
            this.uc_AlarmEinstellungen.Name = "uc_AlarmEinstellungen";
            this.uc_AlarmEinstellungen.Size = new System.Drawing.Size(243, 97);
            this.uc_AlarmEinstellungen.TabIndex = 2;
            // 
            // uc_MessInformation
            // 
            this.uc_MessInformation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uc_MessInformation.Location = new System.Drawing.Point(3, 78);
            this.uc_MessInformation.MessÄnderungenErlaubt = false;
            this.uc_MessInformation.Name = "uc_MessInformation";
            this.uc_MessInformation.Size = new System.Drawing.Size(243, 69);
            this.uc_MessInformation.TabIndex = 3;
            // 
            // uc_KanalEinstellungsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "uc_KanalEinstellungsPanel";
            this.Size = new System.Drawing.Size(249, 328);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
