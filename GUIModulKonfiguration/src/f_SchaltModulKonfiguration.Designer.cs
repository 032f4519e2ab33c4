using System.Drawing;

namespace GUIModulKonfiguration
{
    partial class f_SchaltModulKonfiguration
    {
        #region Vom Windows Form-Designer generierter Code

        // Steuerelemente und Anordnung erbt das Fenster von f_BasisKonfiguration; es ist nur größer.
        private void InitializeComponent()
        {
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tc_Konfiguration
            // 
            this.tc_Konfiguration.Name = "tc_SchaltModulKonfiguration";
            this.tc_Konfiguration.Size = new Size(514, 542);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Size = new Size(520, 620);
            // 
            // f_SchaltModulKonfiguration
            // 
            this.ClientSize = new Size(520, 620);
            this.Name = "f_SchaltModulKonfiguration";
            this.Text = "f_SchaltModulKonfiguration";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
