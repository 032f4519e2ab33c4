namespace f_BerichtErzeugen
{
  partial class f_BerichtAnzeige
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

    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung.
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      this.reportViewer1 = new Microsoft.Reporting.WinForms.ReportViewer();
      this.SuspendLayout();
      // 
      // reportViewer1
      // 
      this.reportViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.reportViewer1.LocalReport.EnableExternalImages = true;
      this.reportViewer1.Location = new System.Drawing.Point(0, 0);
      this.reportViewer1.Name = "reportViewer1";
      this.reportViewer1.ShowBackButton = false;
      this.reportViewer1.ShowCredentialPrompts = false;
      this.reportViewer1.ShowDocumentMapButton = false;
      this.reportViewer1.ShowParameterPrompts = false;
      this.reportViewer1.ShowPromptAreaButton = false;
      this.reportViewer1.ShowRefreshButton = false;
      this.reportViewer1.ShowStopButton = false;
      this.reportViewer1.ShowZoomControl = false;
      this.reportViewer1.Size = new System.Drawing.Size(878, 576);
      this.reportViewer1.TabIndex = 0;
      // 
      // f_BerichtAnzeige
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(878, 576);
      this.Controls.Add(this.reportViewer1);
      this.Name = "f_BerichtAnzeige";
      this.Text = "f_BerichtAnzeige";
      this.Load += new System.EventHandler(this.f_BerichtAnzeige_Load);
      this.ResumeLayout(false);
    }

    #endregion

    private Microsoft.Reporting.WinForms.ReportViewer reportViewer1;
  }
}
