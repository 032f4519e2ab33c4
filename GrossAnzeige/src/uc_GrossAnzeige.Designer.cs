using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GrossAnzeige
{
    public partial class uc_GrossAnzeige : UserControl
    {

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Every label starts hidden and stays so until Erneuern shows a successfully read row; the
        /// value label spans rows 2 and 3 of the six-row table.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.l_FormatierterAnzeigeWertUndEinheit = new System.Windows.Forms.Label();
            this.l_AktuelleMessart = new System.Windows.Forms.Label();
            this.l_AnzeigeEinheit = new System.Windows.Forms.Label();
            this.l_Status = new System.Windows.Forms.Label();
            this.cb_GeräteAuswahl = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 80F));
            this.tableLayoutPanel1.Controls.Add(this.l_FormatierterAnzeigeWertUndEinheit, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.l_AktuelleMessart, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.l_AnzeigeEinheit, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.l_Status, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.cb_GeräteAuswahl, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 28F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 28F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(242, 276);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // l_FormatierterAnzeigeWertUndEinheit
            // 
            this.l_FormatierterAnzeigeWertUndEinheit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.SetColumnSpan(this.l_FormatierterAnzeigeWertUndEinheit, 2);
            this.l_FormatierterAnzeigeWertUndEinheit.Location = new System.Drawing.Point(1, 56);
            this.l_FormatierterAnzeigeWertUndEinheit.Margin = new System.Windows.Forms.Padding(1);
            this.l_FormatierterAnzeigeWertUndEinheit.Name = "l_FormatierterAnzeigeWertUndEinheit";
            this.tableLayoutPanel1.SetRowSpan(this.l_FormatierterAnzeigeWertUndEinheit, 2);
            this.l_FormatierterAnzeigeWertUndEinheit.Size = new System.Drawing.Size(240, 138);
            this.l_FormatierterAnzeigeWertUndEinheit.TabIndex = 2;
            this.l_FormatierterAnzeigeWertUndEinheit.Text = "l_FormatierterAnzeigeWertUndEinheit";
            this.l_FormatierterAnzeigeWertUndEinheit.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.l_FormatierterAnzeigeWertUndEinheit.Visible = false;
            // 
            // l_AktuelleMessart
            // 
            this.l_AktuelleMessart.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.l_AktuelleMessart.AutoEllipsis = true;
            this.tableLayoutPanel1.SetColumnSpan(this.l_AktuelleMessart, 2);
            this.l_AktuelleMessart.Location = new System.Drawing.Point(1, 26);
            this.l_AktuelleMessart.Margin = new System.Windows.Forms.Padding(1);
            this.l_AktuelleMessart.Name = "l_AktuelleMessart";
            this.l_AktuelleMessart.Size = new System.Drawing.Size(240, 28);
            this.l_AktuelleMessart.TabIndex = 7;
            this.l_AktuelleMessart.Text = "l_AktuelleMessart";
            this.l_AktuelleMessart.Visible = false;
            // 
            // l_AnzeigeEinheit
            // 
            this.l_AnzeigeEinheit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.l_AnzeigeEinheit.AutoEllipsis = true;
            this.tableLayoutPanel1.SetColumnSpan(this.l_AnzeigeEinheit, 2);
            this.l_AnzeigeEinheit.Location = new System.Drawing.Point(1, 196);
            this.l_AnzeigeEinheit.Margin = new System.Windows.Forms.Padding(1);
            this.l_AnzeigeEinheit.Name = "l_AnzeigeEinheit";
            this.l_AnzeigeEinheit.Size = new System.Drawing.Size(240, 48);
            this.l_AnzeigeEinheit.TabIndex = 8;
            this.l_AnzeigeEinheit.Text = "l_AnzeigeEinheit";
            this.l_AnzeigeEinheit.Visible = false;
            // 
            // l_Status
            // 
            this.l_Status.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.l_Status.AutoEllipsis = true;
            this.tableLayoutPanel1.SetColumnSpan(this.l_Status, 2);
            this.l_Status.Location = new System.Drawing.Point(1, 246);
            this.l_Status.Margin = new System.Windows.Forms.Padding(1);
            this.l_Status.Name = "l_Status";
            this.l_Status.Size = new System.Drawing.Size(240, 29);
            this.l_Status.TabIndex = 10;
            this.l_Status.Text = "l_Status";
            this.l_Status.Visible = false;
            // 
            // cb_GeräteAuswahl
            // 
            this.cb_GeräteAuswahl.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cb_GeräteAuswahl.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.tableLayoutPanel1.SetColumnSpan(this.cb_GeräteAuswahl, 2);
            this.cb_GeräteAuswahl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cb_GeräteAuswahl.FormattingEnabled = true;
            this.cb_GeräteAuswahl.Location = new System.Drawing.Point(3, 3);
            this.cb_GeräteAuswahl.Name = "cb_GeräteAuswahl";
            this.cb_GeräteAuswahl.Size = new System.Drawing.Size(236, 21);
            this.cb_GeräteAuswahl.TabIndex = 11;
            this.cb_GeräteAuswahl.SelectedIndexChanged += new System.EventHandler(this.cb_GeräteAuswahl_SelectedIndexChanged);
            // 
            // uc_GrossAnzeige
            // 
            this.AllowDrop = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tableLayoutPanel1);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "uc_GrossAnzeige";
            this.Size = new System.Drawing.Size(242, 276);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Label l_FormatierterAnzeigeWertUndEinheit;
        private Label l_AktuelleMessart;
        private Label l_AnzeigeEinheit;
        private Label l_Status;
        private ComboBox cb_GeräteAuswahl;
        
    }
}
