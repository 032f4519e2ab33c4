namespace GUIModulKonfiguration
{
    partial class uc_SchaltAusgangsPanel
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

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlp_SchaltAusgang = new System.Windows.Forms.TableLayoutPanel();
            this.cb_GewählteAusgangsFunktion = new System.Windows.Forms.ComboBox();
            this.tlp_SchaltAusgang.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlp_SchaltAusgang
            // 
            this.tlp_SchaltAusgang.ColumnCount = 1;
            this.tlp_SchaltAusgang.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlp_SchaltAusgang.Controls.Add(this.cb_GewählteAusgangsFunktion, 0, 0);
            this.tlp_SchaltAusgang.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlp_SchaltAusgang.Location = new System.Drawing.Point(0, 0);
            this.tlp_SchaltAusgang.Name = "tlp_SchaltAusgang";
            this.tlp_SchaltAusgang.RowCount = 3;
            this.tlp_SchaltAusgang.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tlp_SchaltAusgang.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlp_SchaltAusgang.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tlp_SchaltAusgang.Size = new System.Drawing.Size(289, 371);
            this.tlp_SchaltAusgang.TabIndex = 0;
            // 
            // cb_GewählteAusgangsFunktion
            // 
            this.cb_GewählteAusgangsFunktion.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cb_GewählteAusgangsFunktion.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cb_GewählteAusgangsFunktion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cb_GewählteAusgangsFunktion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_GewählteAusgangsFunktion.FormattingEnabled = true;
            this.cb_GewählteAusgangsFunktion.Location = new System.Drawing.Point(3, 3);
            this.cb_GewählteAusgangsFunktion.Name = "cb_GewählteAusgangsFunktion";
            this.cb_GewählteAusgangsFunktion.Size = new System.Drawing.Size(283, 21);
            this.cb_GewählteAusgangsFunktion.TabIndex = 0;
            // 
            // uc_SchaltAusgangsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlp_SchaltAusgang);
            this.Name = "uc_SchaltAusgangsPanel";
            this.Size = new System.Drawing.Size(289, 371);
            this.tlp_SchaltAusgang.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlp_SchaltAusgang;
        private System.Windows.Forms.ComboBox cb_GewählteAusgangsFunktion;
    }
}
