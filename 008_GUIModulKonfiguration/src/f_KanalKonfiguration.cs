using System;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Kanal = KanalBeschreibung.KanalBeschreibung.Kanal;

namespace GUIModulKonfiguration
{
  /// <summary>
  /// Konfigurationsfenster eines Kanals: Beschreibung ("Modul") und Kanaleinstellungen ("Kanal"),
  /// Benutzername und Übernehmen
  /// </summary>
  public partial class f_KanalKonfiguration : Form
  {
    #region Konstruktion

    public f_KanalKonfiguration()
    {
      InitializeComponent();

      // Der Benutzername kommt nur über LoginDatenZuweisen; das Passwort bleibt verborgen.
      tb_UserName.ReadOnly = true;
      tb_Passwort.Visible = false;
      ls_Passwort.Visible = false;

      tableLayoutPanel1.SizeChanged += new EventHandler(DynamicTableLayoutPanel.DynamicTableLayoutPanel.LabelSchriftgrösseSkalieren_NurVerkleinern);
      UpdateUI();
      DynamicTableLayoutPanel.DynamicTableLayoutPanel.LabelSchriftgrösseSkalieren_NurVerkleinern(tableLayoutPanel1, EventArgs.Empty);
    }

    #endregion

    #region Public Functions

    /// <summary>
    /// An diesem Formular die Sprache einstellen
    /// </summary>
    public CultureInfo Sprache
    {
      get
      {
        return Thread.CurrentThread.CurrentUICulture;
      }
      set
      {
        Thread.CurrentThread.CurrentUICulture = value;
        Thread.CurrentThread.CurrentCulture = value;
        UpdateUI();
      }
    }

    /// <summary>
    /// Das Form in den Vordergrund holen, falls es sichtbar ist
    /// </summary>
    public void FensterInDenVordergrundHolen()
    {
      if (this.Visible == true)
      {
        MethodInvoker myMethod = delegate
        {
          this.Activate();
          this.Focus();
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
    /// Wird ausgelöst, wenn das Fenster geschlossen wird
    /// </summary>
    public event FensterWirdGeschlossenEventHandler evh_FensterWirdGeschlossen;

    /// <summary>
    /// Wird ausgelöst, wenn die Änderungen am Kanal übernommen werden
    /// </summary>
    public event ÄnderungenAmKanalVorgenommenEventHandler evh_ÄnderungenAmKanalVorgenommen;

    /// <summary>
    /// Login Daten zuweisen; sie werden erst angenommen, wenn ein Kanal zugewiesen ist.
    /// </summary>
    public void LoginDatenZuweisen(string in_str_BenutzerName, string in_str_Passwort)
    {
      try
      {
        MethodInvoker myMethod = delegate
        {
          if (tc_KanalKonfiguration.TabPages["Modul"] != null)
          {
            tb_UserName.Text = in_str_BenutzerName;
            tb_Passwort.Text = in_str_Passwort;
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
      catch (Exception myException)
      {
        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodInfo.GetCurrentMethod(), myException);
      }
    }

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
          this.Text = (priv_Kanal.BeschreibungName != null) ? priv_Kanal.BeschreibungName : priv_Kanal.SerienNummer.ToString();

          foreach (TabPage in_TabPageDerTabMethode in tc_KanalKonfiguration.TabPages)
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
    /// Texte aktualisieren
    /// </summary>
    private void UpdateUI()
    {
      try
      {
        MethodInvoker myMethod = delegate
        {
          ls_UserName.Text = Lokalisierung.Properties.Resources.Labels_BenutzerName;
          b_Übernehmen.Text = Lokalisierung.Properties.Resources.Labels_Uebernehmen;

          foreach (TabPage in_TabPageDerTabMethode in tc_KanalKonfiguration.TabPages)
          {
            if (in_TabPageDerTabMethode.Controls[0].GetType() == typeof(uc_KanalEinstellungsPanel))
            {
              (in_TabPageDerTabMethode.Controls[0] as uc_KanalEinstellungsPanel).Sprache = Sprache;
            }
            else if (in_TabPageDerTabMethode.Controls[0].GetType() == typeof(uc_ModulPanel))
            {
              (in_TabPageDerTabMethode.Controls[0] as uc_ModulPanel).Sprache = Sprache;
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
      catch (Exception myException)
      {
        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodInfo.GetCurrentMethod(), myException);
      }
    }

    /// <summary>
    /// Den Kanal zuweisen und die Tabs "Modul" und "Kanal" neu aufbauen
    /// </summary>
    private void KanalZuweisen(Kanal in_Kanal)
    {
      try
      {
        this.Text = (in_Kanal.BeschreibungName != null) ? in_Kanal.BeschreibungName : in_Kanal.SerienNummer.ToString();
        tc_KanalKonfiguration.TabPages.Clear();
        priv_Kanal = in_Kanal;

        // TabPage ModulPanel; LoginDatenZuweisen sucht den Schlüssel "Modul"
        uc_ModulPanel myModulPanel = new uc_ModulPanel();
        myModulPanel.AllesErneuern(in_Kanal);
        tc_KanalKonfiguration.TabPages.Add("Modul", "Modul");
        tc_KanalKonfiguration.TabPages["Modul"].Controls.Add(myModulPanel);
        myModulPanel.Dock = DockStyle.Fill;

        // TabPage KanalPanel: Aufzeichnung, Anzeige und Alarme sind einstellbar, der Messbereich
        // ist der des Moduls. Den Anzeigebereich gibt es nur, wenn der Kanal beide Grenzen hat.
        uc_KanalEinstellungsPanel myKanalEinstellungen = new uc_KanalEinstellungsPanel();
        myKanalEinstellungen.Kanal = in_Kanal;
        tc_KanalKonfiguration.TabPages.Add("Kanal", "Kanal");
        tc_KanalKonfiguration.TabPages["Kanal"].Controls.Add(myKanalEinstellungen);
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

    private void f_KanalKonfiguration_FormClosing(object sender, FormClosingEventArgs e)
    {
      if (evh_FensterWirdGeschlossen != null) evh_FensterWirdGeschlossen(e, new FensterWirdGeschlossenEventArgs(this.Handle, e));
    }

    private void f_KanalKonfiguration_VisibleChanged(object sender, EventArgs e)
    {
      if (this.Visible == true)
      {
        UpdateUI();
      }
    }

    /// <summary>
    /// Übernehmen: die Eingaben der Tabs in den Kanal schreiben und ihn weitergeben
    /// </summary>
    private void b_Übernehmen_Click(object sender, EventArgs e)
    {
      try
      {
        if ((evh_ÄnderungenAmKanalVorgenommen != null) && (priv_Kanal != null))
        {
          string myÄnderungsGrund = "";

          foreach (TabPage in_TabPageDerTabMethode in tc_KanalKonfiguration.TabPages)
          {
            if (in_TabPageDerTabMethode.Controls[0].GetType() == typeof(uc_KanalEinstellungsPanel))
            {
              // Der Getter schreibt Aufzeichnung, Zykluszeit, Alarme und Anzeigebereich in den Kanal.
              priv_Kanal = (in_TabPageDerTabMethode.Controls[0] as uc_KanalEinstellungsPanel).Kanal;
            }
            else if (in_TabPageDerTabMethode.Controls[0].GetType() == typeof(uc_ModulPanel))
            {
              uc_ModulPanel myModulPanel = in_TabPageDerTabMethode.Controls[0] as uc_ModulPanel;
              string myKanalBeschreibungsName;
              string myKanalBeschreibungsText;
              myModulPanel.KanalBeschreibungsName(out myKanalBeschreibungsName);
              myModulPanel.KanalBeschreibungsText(out myKanalBeschreibungsText);
              priv_Kanal.BeschreibungName = myKanalBeschreibungsName;
              priv_Kanal.BeschreibungText = myKanalBeschreibungsText;
              myÄnderungsGrund = myModulPanel.Änderungsgrund;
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
    /// Eventhandler wird beim Schließen vom Formular aufgerufen
    /// </summary>
    public delegate void FensterWirdGeschlossenEventHandler(object sender, FensterWirdGeschlossenEventArgs e);

    /// <summary>
    /// Argumente beim Schließen: die Argumente des Formulars und sein Handle
    /// </summary>
    public sealed class FensterWirdGeschlossenEventArgs : FormClosingEventArgs
    {
      private IntPtr priv_WindowHandle = new IntPtr();
      public IntPtr WindowHandle { get { return priv_WindowHandle; } }

      public FensterWirdGeschlossenEventArgs(IntPtr in_Handle, FormClosingEventArgs in_FormClosingEventArgs)
        : base(in_FormClosingEventArgs.CloseReason, in_FormClosingEventArgs.Cancel)
      {
        priv_WindowHandle = in_Handle;
      }
    }

    /// <summary>
    /// Eventhandler für übernommene Änderungen am Kanal
    /// </summary>
    public delegate void ÄnderungenAmKanalVorgenommenEventHandler(object sender, ÄnderungenAmKanalVorgenommenEventArgs e);

    /// <summary>
    /// Argumente der Änderung: der Kanal, Benutzername, Passwort und Grund der Änderung
    /// </summary>
    public sealed class ÄnderungenAmKanalVorgenommenEventArgs : EventArgs
    {
      private Kanal priv_Kanal;
      private string priv_str_BenutzerName;
      private string priv_str_Passwort;
      private string priv_str_GrundDerÄnderung;

      public Kanal Kanal { get { return priv_Kanal; } }
      public string BenutzerName { get { return priv_str_BenutzerName; } }
      public string Passwort { get { return priv_str_Passwort; } }
      public string GrundDerÄnderung { get { return priv_str_GrundDerÄnderung; } }

      public ÄnderungenAmKanalVorgenommenEventArgs(Kanal in_Kanal, string in_str_BenutzerName, string in_str_Passwort, string in_str_GrundDerÄnderung)
      {
        priv_Kanal = in_Kanal;
        priv_str_Passwort = in_str_Passwort;
        priv_str_BenutzerName = in_str_BenutzerName;
        priv_str_GrundDerÄnderung = in_str_GrundDerÄnderung;
      }
    }

    #endregion
  }
}
