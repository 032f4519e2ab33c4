using System;
namespace TachoAnzeige {
    partial class f_Eigenschaften {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.uc_MinMaxAnzeige = new iGUIDarstellungShared.uc_MinMaxAnzeige();
            this.uc_MinMaxAlarm = new iGUIDarstellungShared.uc_MinMaxAlarm();
            this.button1 = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.uc_MinMaxAnzeige, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.uc_MinMaxAlarm, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.button1, 1, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 105F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 215F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(290, 451);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // uc_MinMaxAnzeige
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.uc_MinMaxAnzeige, 2);
            this.uc_MinMaxAnzeige.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uc_MinMaxAnzeige.Location = new System.Drawing.Point(3, 3);
            this.uc_MinMaxAnzeige.Name = "uc_MinMaxAnzeige";
            this.uc_MinMaxAnzeige.Size = new System.Drawing.Size(284, 99);
            this.uc_MinMaxAnzeige.TabIndex = 0;
            // 
            // uc_MinMaxAlarm
            // 
            this.uc_MinMaxAlarm.AkustischeAlarmMeldung = false;
            this.uc_MinMaxAlarm.AlarmgrenzenAusDatenbank = true;
            this.uc_MinMaxAlarm.AlarmgrenzenEinblenden = true;
            this.uc_MinMaxAlarm.AlarmMeldungAktiv = false;
            this.tableLayoutPanel1.SetColumnSpan(this.uc_MinMaxAlarm, 2);
            this.uc_MinMaxAlarm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uc_MinMaxAlarm.Location = new System.Drawing.Point(3, 108);
            this.uc_MinMaxAlarm.MaxAlarmWert = 9999D;
            this.uc_MinMaxAlarm.MinAlarmWert = -1999D;
            this.uc_MinMaxAlarm.MinMaxAlarmEinheit = ((long)(0));
            this.uc_MinMaxAlarm.Name = "uc_MinMaxAlarm";
            this.uc_MinMaxAlarm.OptischeAlarmMeldung = false;
            this.uc_MinMaxAlarm.Size = new System.Drawing.Size(284, 209);
            this.uc_MinMaxAlarm.TabIndex = 1;
            // 
            // button1
            // 
            this.button1.Dock = System.Windows.Forms.DockStyle.Right;
            this.button1.Location = new System.Drawing.Point(183, 423);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(104, 22);
            this.button1.TabIndex = 2;
            this.button1.Text = "btn_Übernehmen";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // f_Eigenschaften
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(290, 451);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "f_Eigenschaften";
            this.Text = "f_Eigenschaften";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private iGUIDarstellungShared.uc_MinMaxAnzeige uc_MinMaxAnzeige;
        private iGUIDarstellungShared.uc_MinMaxAlarm uc_MinMaxAlarm;
        private System.Windows.Forms.Button button1;
    }
}
