using System;
using System.Reflection;
using System.Windows.Forms;
using static KanalBeschreibung.KanalBeschreibung;

namespace GUIModulKonfiguration
{
  /// <summary>
  /// Konfigurationsfenster eines Schaltmoduls: Beschreibung ("Modul") und je Schaltausgang die
  /// gewählte Schaltfunktion mit ihrer Konfiguration, Benutzername und Übernehmen (f_BasisKonfiguration)
  /// </summary>
  public partial class f_SchaltModulKonfiguration : f_BasisKonfiguration
  {
    #region Konstruktion

    public f_SchaltModulKonfiguration()
    {
      InitializeComponent();
      FensterEinrichten();

      // Allein gestartet (Program.Main) zeigt das Fenster ein Schaltmodul mit vier digitalen
      // Ausgängen, bis ihm ein Schaltmodul zugewiesen wird.
      SchaltModul mySchaltModul = new SchaltModul(0m, 4, null);
      for (short i = 0; i < 4; i++)
      {
        mySchaltModul.SchaltAusgangHinzufügen(new SchaltModul.SchaltAusgang(SchaltModul.SchaltAusgangsArt.Digital, i));
      }
      SchaltModulZuweisen(mySchaltModul);
    }

    #endregion

    #region Public Functions

    /// <summary>
    /// Wird ausgelöst, wenn die Änderungen am Schaltmodul übernommen werden
    /// </summary>
    public event ÄnderungenAmSchaltModulVorgenommenEventHandler evh_ÄnderungenAmSchaltModulVorgenommen;

    /// <summary>
    /// Zugriff auf das Schaltmodul; das Setzen baut die Tabs neu auf
    /// </summary>
    public SchaltModul SchaltModul
    {
      get
      {
        return priv_SchaltModul;
      }
      set
      {
        MethodInvoker myMethod = delegate
        {
          SchaltModulZuweisen(value);
        };

        if (this.InvokeRequired == true)
        {
          this.BeginInvoke(myMethod);
        }
        else
        {
          myMethod.Invoke();
        }
      }
    }

    /// <summary>
    /// Das vom Datensammler bestätigte Schaltmodul anzeigen. Die Ausgangs-Tabs gehören zu den
    /// Ausgängen des bisherigen Objekts und werden daher mit den neuen Ausgängen neu aufgebaut.
    /// </summary>
    public void SchaltModulÄndern(SchaltModul in_SchaltModul)
    {
      SchaltModul = in_SchaltModul;
    }

    #endregion

    #region private constants and variables

    private SchaltModul priv_SchaltModul;

    #endregion

    #region private Functions

    /// <summary>
    /// Die Sprache an den Panels der Ausgänge und des Tabs "Modul" einstellen
    /// </summary>
    protected override void PanelSpracheEinstellen(Control in_Panel)
    {
      if (in_Panel.GetType() == typeof(uc_SchaltAusgangsPanel))
      {
        (in_Panel as uc_SchaltAusgangsPanel).Sprache = Sprache;
      }
      else
      {
        base.PanelSpracheEinstellen(in_Panel);
      }
    }

    /// <summary>
    /// Das Schaltmodul zuweisen: Tab "Modul" und je Schaltausgang ein Tab neu aufbauen
    /// </summary>
    private void SchaltModulZuweisen(SchaltModul in_SchaltModul)
    {
      try
      {
        TitelSetzen(in_SchaltModul);
        tc_Konfiguration.TabPages.Clear();
        priv_SchaltModul = in_SchaltModul;

        uc_ModulPanel myModulPanel = new uc_ModulPanel();
        myModulPanel.AllesErneuern(in_SchaltModul);
        ModulTabHinzufügen(myModulPanel);

        // Jeder Ausgang zeigt die Schaltfunktionen aus Plugins und die Konfiguration der gewählten.
        foreach (SchaltModul.SchaltAusgang mySchaltAusgang in in_SchaltModul.SchaltAusgänge)
        {
          uc_SchaltAusgangsPanel mySchaltAusgangsPanel = new uc_SchaltAusgangsPanel(mySchaltAusgang);
          mySchaltAusgangsPanel.FensterBezeichnung = Lokalisierung.Properties.Resources.Labels_Kanal + " " + mySchaltAusgang.KanalNummer;
          TabPage myTabPage = new TabPage(mySchaltAusgangsPanel.FensterBezeichnung);
          myTabPage.Controls.Add(mySchaltAusgangsPanel);
          mySchaltAusgangsPanel.Dock = DockStyle.Fill;
          tc_Konfiguration.TabPages.Add(myTabPage);
        }

        UpdateUI();
      }
      catch (Exception myException)
      {
        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodInfo.GetCurrentMethod(), myException);
      }
    }

    /// <summary>
    /// Übernehmen: Beschreibung und die gewählte Schaltfunktion jedes Ausgangs in das Schaltmodul
    /// schreiben und es weitergeben
    /// </summary>
    protected override void b_Übernehmen_Click(object sender, EventArgs e)
    {
      try
      {
        string myÄnderungsGrund = "";

        foreach (TabPage in_TabPageDerTabMethode in tc_Konfiguration.TabPages)
        {
          if (in_TabPageDerTabMethode.Controls[0].GetType() == typeof(uc_SchaltAusgangsPanel))
          {
            uc_SchaltAusgangsPanel mySchaltAusgangsPanel = in_TabPageDerTabMethode.Controls[0] as uc_SchaltAusgangsPanel;
            mySchaltAusgangsPanel.SchaltAusgang.ZugewieseneSchaltFunktion = mySchaltAusgangsPanel.Selected_Plugin;
          }
          else if (in_TabPageDerTabMethode.Controls[0].GetType() == typeof(uc_ModulPanel))
          {
            myÄnderungsGrund = ModulPanelÜbernehmen(in_TabPageDerTabMethode.Controls[0] as uc_ModulPanel, priv_SchaltModul);
          }
        }

        if (evh_ÄnderungenAmSchaltModulVorgenommen != null) evh_ÄnderungenAmSchaltModulVorgenommen(sender, new ÄnderungenAmSchaltModulVorgenommenEventArgs(priv_SchaltModul, tb_UserName.Text, tb_Passwort.Text, myÄnderungsGrund));
      }
      catch (Exception myException)
      {
        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodInfo.GetCurrentMethod(), myException);
      }
    }

    #endregion

    #region Events

    /// <summary>
    /// Eventhandler für übernommene Änderungen am Schaltmodul
    /// </summary>
    public delegate void ÄnderungenAmSchaltModulVorgenommenEventHandler(object sender, ÄnderungenAmSchaltModulVorgenommenEventArgs e);

    /// <summary>
    /// Argumente der Änderung: das Schaltmodul, Benutzername, Passwort und Grund der Änderung
    /// </summary>
    public sealed class ÄnderungenAmSchaltModulVorgenommenEventArgs : ÄnderungenVorgenommenEventArgs
    {
      private SchaltModul priv_SchaltModul;

      public SchaltModul SchaltModul { get { return priv_SchaltModul; } }

      public ÄnderungenAmSchaltModulVorgenommenEventArgs(SchaltModul in_SchaltModul, string in_str_BenutzerName, string in_str_Passwort, string in_str_GrundDerÄnderung)
        : base(in_str_BenutzerName, in_str_Passwort, in_str_GrundDerÄnderung)
      {
        priv_SchaltModul = in_SchaltModul;
      }
    }

    #endregion
  }
}
