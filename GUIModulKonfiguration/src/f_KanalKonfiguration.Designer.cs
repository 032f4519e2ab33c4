namespace GUIModulKonfiguration
{
    partial class f_KanalKonfiguration
    {
        #region Vom Windows Form-Designer generierter Code

        // Steuerelemente und Anordnung erbt das Fenster von f_BasisKonfiguration.
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // tc_Konfiguration
            // 
            this.tc_Konfiguration.Name = "tc_KanalKonfiguration";
            // 
            // f_KanalKonfiguration
            // 
            this.Name = "f_KanalKonfiguration";
            this.Text = "f_KanalKonfiguration";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
