namespace TabellenAnsicht
{
    partial class uc_TabellenAnsicht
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
            if( disposing && ( components != null ) )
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
            this.dgv_WerteTabelle = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_WerteTabelle)).BeginInit();
            this.SuspendLayout();
            // 
            // dgv_WerteTabelle
            // 
            this.dgv_WerteTabelle.AllowDrop = true;
            this.dgv_WerteTabelle.AllowUserToAddRows = false;
            this.dgv_WerteTabelle.AllowUserToDeleteRows = false;
            this.dgv_WerteTabelle.AllowUserToOrderColumns = true;
            this.dgv_WerteTabelle.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_WerteTabelle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_WerteTabelle.Location = new System.Drawing.Point(0, 0);
            this.dgv_WerteTabelle.MultiSelect = false;
            this.dgv_WerteTabelle.Name = "dgv_WerteTabelle";
            this.dgv_WerteTabelle.ShowEditingIcon = false;
            this.dgv_WerteTabelle.ShowRowErrors = false;
            this.dgv_WerteTabelle.Size = new System.Drawing.Size(998, 301);
            this.dgv_WerteTabelle.TabIndex = 0;
            this.dgv_WerteTabelle.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgv_WerteTabelle_CellPainting);
            // 
            // uc_TabellenAnsicht
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dgv_WerteTabelle);
            this.Name = "uc_TabellenAnsicht";
            this.Size = new System.Drawing.Size(998, 301);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_WerteTabelle)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.DataGridView dgv_WerteTabelle;
    }
}
