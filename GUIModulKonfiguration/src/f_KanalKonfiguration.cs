using System;
using System.Reflection;
using System.Windows.Forms;
using Kanal = KanalBeschreibung.KanalBeschreibung.Kanal;

namespace GUIModulKonfiguration
{
  /// <summary>
  /// Konfigurationsfenster eines Kanals: Beschreibung ("Modul") und Kanaleinstellungen ("Kanal"),
  /// Benutzername und Übernehmen (f_BasisKonfiguration)
  /// </summary>
  public partial class f_KanalKonfiguration : f_BasisKonfiguration
  {
    #region Konstruktion

    public f_KanalKonfiguration()
    {
      InitializeComponent();
      FensterEinrichten();
    }

    #endregion

    #region Public Functions

    /// <summary>
    /// Wird ausgelöst, wenn die Änderungen am Kanal übernommen werden
    /// </summary>
    public event ÄnderungenAmKanalVorgenommenEventHandler evh_ÄnderungenAmKanalVorgenommen;

    /// <summary>
    /// Zugriff auf den Kanal; das Setzen baut die Tabs neu auf
    /// </summary>
    public Kanal Kanal
    {
      get
      {
        return priv_Kanal;
      }
      set
      {
        MethodInvoker myMethod = delegate
        {
          KanalZuweisen(value);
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
    /// Neue Daten des angezeigten Kanals in die vorhandenen Tabs übernehmen
    /// </summary>
    public void KanalDatenÄndern(Kanal in_Kanal, DateTime in_dt_ZeitpunktDerÄnderung)
    {
      MethodInvoker myMethod = delegate
      {
        if (in_Kanal != null)
        {
          priv_Kanal = in_Kanal;
          TitelSetzen(priv_Kanal);

          foreach (TabPage in_TabPageDerTabMethode in tc_Konfiguration.TabPages)
          {
            if (in_TabPageDerTabMethode.Controls[0].GetType() == typeof(uc_KanalEinstellungsPanel))
            {
              uc_KanalEinstellungsPanel myKanalEinstellungsPanel = in_TabPageDerTabMethode.Controls[0] as uc_KanalEinstellungsPanel;
              myKanalEinstellungsPanel.Kanal = priv_Kanal;
              myKanalEinstellungsPanel.Sprache = Sprache;
            }
            else if (in_TabPageDerTabMethode.Controls[0].GetType() == typeof(uc_ModulPanel))
            {
              uc_ModulPanel myPanel = in_TabPageDerTabMethode.Controls[0] as uc_ModulPanel;
              myPanel.AllesErneuern(priv_Kanal);
              myPanel.Sprache = Sprache;
            }
          }
        }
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

    /// <summary>
    /// Die vom Datensammler bestätigten Einstellungen des Kanals anzeigen
    /// </summary>
    public void KanalbeschreibungÄnderungenBestätigt(Kanal in_Kanal)
    {
      KanalDatenÄndern(in_Kanal, DateTime.UtcNow);
    }

    #endregion

    #region private constants and variables

    private Kanal priv_Kanal;

    #endregion

    #region private Functions

    /// <summary>
    /// Login Daten werden erst angenommen, wenn ein Kanal zugewiesen ist (Tab "Modul").
    /// </summary>
    protected override bool LoginDatenWerdenAngenommen
    {
      get { return tc_Konfiguration.TabPages["Modul"] != null; }
    }

    /// <summary>
    /// Die Sprache an den Panels der Tabs "Kanal" und "Modul" einstellen
    /// </summary>
    protected override void PanelSpracheEinstellen(Control in_Panel)
    {
      if (in_Panel.GetType() == typeof(uc_KanalEinstellungsPanel))
      {
        (in_Panel as uc_KanalEinstellungsPanel).Sprache = Sprache;
      }
      else
      {
        base.PanelSpracheEinstellen(in_Panel);
      }
    }

    /// <summary>
    /// Den Kanal zuweisen und die Tabs "Modul" und "Kanal" neu aufbauen
    /// </summary>
    private void KanalZuweisen(Kanal in_Kanal)
    {
      try
      {
        TitelSetzen(in_Kanal);
        tc_Konfiguration.TabPages.Clear();
        priv_Kanal = in_Kanal;

        uc_ModulPanel myModulPanel = new uc_ModulPanel();
        myModulPanel.AllesErneuern(in_Kanal);
        ModulTabHinzufügen(myModulPanel);

        // TabPage KanalPanel: Aufzeichnung, Anzeige und Alarme sind einstellbar, der Messbereich
        // ist der des Moduls. Den Anzeigebereich gibt es nur, wenn der Kanal beide Grenzen hat.
        uc_KanalEinstellungsPanel myKanalEinstellungen = new uc_KanalEinstellungsPanel();
        myKanalEinstellungen.Kanal = in_Kanal;
        tc_Konfiguration.TabPages.Add("Kanal", "Kanal");
        tc_Konfiguration.TabPages["Kanal"].Controls.Add(myKanalEinstellungen);
        myKanalEinstellungen.Dock = DockStyle.Fill;
        myKanalEinstellungen.AnzeigeEinstellungenErlauben = in_Kanal.AnzeigeBereichMinWert.HasValue && in_Kanal.AnzeigeBereichMaxWert.HasValue;
        myKanalEinstellungen.MessEinstellungenErlauben = false;

        UpdateUI();
      }
      catch (Exception myException)
      {
        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodInfo.GetCurrentMethod(), myException);
      }
    }

    /// <summary>
    /// Übernehmen: die Eingaben der Tabs in den Kanal schreiben und ihn weitergeben
    /// </summary>
    protected override void b_Übernehmen_Click(object sender, EventArgs e)
    {
      try
      {
        if ((evh_ÄnderungenAmKanalVorgenommen != null) && (priv_Kanal != null))
        {
          string myÄnderungsGrund = "";

          foreach (TabPage in_TabPageDerTabMethode in tc_Konfiguration.TabPages)
          {
            if (in_TabPageDerTabMethode.Controls[0].GetType() == typeof(uc_KanalEinstellungsPanel))
            {
              // Der Getter schreibt Aufzeichnung, Zykluszeit, Alarme und Anzeigebereich in den Kanal.
              priv_Kanal = (in_TabPageDerTabMethode.Controls[0] as uc_KanalEinstellungsPanel).Kanal;
            }
            else if (in_TabPageDerTabMethode.Controls[0].GetType() == typeof(uc_ModulPanel))
            {
              myÄnderungsGrund = ModulPanelÜbernehmen(in_TabPageDerTabMethode.Controls[0] as uc_ModulPanel, priv_Kanal);
            }
          }

          evh_ÄnderungenAmKanalVorgenommen(sender, new ÄnderungenAmKanalVorgenommenEventArgs(priv_Kanal, tb_UserName.Text, tb_Passwort.Text, myÄnderungsGrund));
        }
      }
      catch (Exception myException)
      {
        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodInfo.GetCurrentMethod(), myException);
      }
    }

    #endregion

    #region Events

    /// <summary>
    /// Eventhandler für übernommene Änderungen am Kanal
    /// </summary>
    public delegate void ÄnderungenAmKanalVorgenommenEventHandler(object sender, ÄnderungenAmKanalVorgenommenEventArgs e);

    /// <summary>
    /// Argumente der Änderung: der Kanal, Benutzername, Passwort und Grund der Änderung
    /// </summary>
    public sealed class ÄnderungenAmKanalVorgenommenEventArgs : ÄnderungenVorgenommenEventArgs
    {
      private Kanal priv_Kanal;

      public Kanal Kanal { get { return priv_Kanal; } }

      public ÄnderungenAmKanalVorgenommenEventArgs(Kanal in_Kanal, string in_str_BenutzerName, string in_str_Passwort, string in_str_GrundDerÄnderung)
        : base(in_str_BenutzerName, in_str_Passwort, in_str_GrundDerÄnderung)
      {
        priv_Kanal = in_Kanal;
      }
    }

    #endregion
  }
}
