using System;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using static KanalBeschreibung.KanalBeschreibung;

namespace GUIModulKonfiguration
{
  /// <summary>
  /// Konfigurationsfenster eines Schaltmoduls: Beschreibung ("Modul") und je Schaltausgang die
  /// gewählte Schaltfunktion mit ihrer Konfiguration, Benutzername und Übernehmen
  /// </summary>
  public partial class f_SchaltModulKonfiguration : Form
  {
    #region Konstruktion

    public f_SchaltModulKonfiguration()
    {
      InitializeComponent();

      // Der Benutzername kommt nur über LoginDatenZuweisen; das Passwort bleibt verborgen.
      tb_UserName.ReadOnly = true;
      tb_Passwort.Visible = false;
      ls_Passwort.Visible = false;

      tableLayoutPanel1.SizeChanged += new EventHandler(DynamicTableLayoutPanel.DynamicTableLayoutPanel.LabelSchriftgrösseSkalieren_NurVerkleinern);
      UpdateUI();
      DynamicTableLayoutPanel.DynamicTableLayoutPanel.LabelSchriftgrösseSkalieren_NurVerkleinern(tableLayoutPanel1, EventArgs.Empty);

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
    /// Wird ausgelöst, wenn die Änderungen am Schaltmodul übernommen werden
    /// </summary>
    public event ÄnderungenAmSchaltModulVorgenommenEventHandler evh_ÄnderungenAmSchaltModulVorgenommen;

    /// <summary>
    /// Login Daten zuweisen
    /// </summary>
    public void LoginDatenZuweisen(string in_str_BenutzerName, string in_str_Passwort)
    {
      try
      {
        MethodInvoker myMethod = delegate
        {
          tb_UserName.Text = in_str_BenutzerName;
          tb_Passwort.Text = in_str_Passwort;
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

          foreach (TabPage in_TabPageDerTabMethode in tc_SchaltModulKonfiguration.TabPages)
          {
            if (in_TabPageDerTabMethode.Controls[0].GetType() == typeof(uc_SchaltAusgangsPanel))
            {
              (in_TabPageDerTabMethode.Controls[0] as uc_SchaltAusgangsPanel).Sprache = Sprache;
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
    /// Das Schaltmodul zuweisen: Tab "Modul" und je Schaltausgang ein Tab neu aufbauen
    /// </summary>
    private void SchaltModulZuweisen(SchaltModul in_SchaltModul)
    {
      try
      {
        this.Text = (in_SchaltModul.BeschreibungName != null) ? in_SchaltModul.BeschreibungName : in_SchaltModul.SerienNummer.ToString();
        tc_SchaltModulKonfiguration.TabPages.Clear();
        priv_SchaltModul = in_SchaltModul;

        uc_ModulPanel myModulPanel = new uc_ModulPanel();
        myModulPanel.AllesErneuern(in_SchaltModul);
        tc_SchaltModulKonfiguration.TabPages.Add("Modul", "Modul");
        tc_SchaltModulKonfiguration.TabPages["Modul"].Controls.Add(myModulPanel);
        myModulPanel.Dock = DockStyle.Fill;

        // Jeder Ausgang zeigt die Schaltfunktionen aus Plugins und die Konfiguration der gewählten.
        foreach (SchaltModul.SchaltAusgang mySchaltAusgang in in_SchaltModul.SchaltAusgänge)
        {
          uc_SchaltAusgangsPanel mySchaltAusgangsPanel = new uc_SchaltAusgangsPanel(mySchaltAusgang);
          mySchaltAusgangsPanel.FensterBezeichnung = Lokalisierung.Properties.Resources.Labels_Kanal + " " + mySchaltAusgang.KanalNummer;
          TabPage myTabPage = new TabPage(mySchaltAusgangsPanel.FensterBezeichnung);
          myTabPage.Controls.Add(mySchaltAusgangsPanel);
          mySchaltAusgangsPanel.Dock = DockStyle.Fill;
          tc_SchaltModulKonfiguration.TabPages.Add(myTabPage);
        }

        UpdateUI();
      }
      catch (Exception myException)
      {
        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodInfo.GetCurrentMethod(), myException);
      }
    }

    private void f_SchaltModulKonfiguration_FormClosing(object sender, FormClosingEventArgs e)
    {
      if (evh_FensterWirdGeschlossen != null) evh_FensterWirdGeschlossen(e, new FensterWirdGeschlossenEventArgs(this.Handle, e));
    }

    private void f_SchaltModulKonfiguration_VisibleChanged(object sender, EventArgs e)
    {
      if (this.Visible == true)
      {
        UpdateUI();
      }
    }

    /// <summary>
    /// Übernehmen: Beschreibung und die gewählte Schaltfunktion jedes Ausgangs in das Schaltmodul
    /// schreiben und es weitergeben
    /// </summary>
    private void b_Übernehmen_Click(object sender, EventArgs e)
    {
      try
      {
        string myÄnderungsGrund = "";

        foreach (TabPage in_TabPageDerTabMethode in tc_SchaltModulKonfiguration.TabPages)
        {
          if (in_TabPageDerTabMethode.Controls[0].GetType() == typeof(uc_SchaltAusgangsPanel))
          {
            uc_SchaltAusgangsPanel mySchaltAusgangsPanel = in_TabPageDerTabMethode.Controls[0] as uc_SchaltAusgangsPanel;
            mySchaltAusgangsPanel.SchaltAusgang.ZugewieseneSchaltFunktion = mySchaltAusgangsPanel.Selected_Plugin;
          }
          else if (in_TabPageDerTabMethode.Controls[0].GetType() == typeof(uc_ModulPanel))
          {
            uc_ModulPanel myModulPanel = in_TabPageDerTabMethode.Controls[0] as uc_ModulPanel;
            string myBeschreibungsName;
            string myBeschreibungsText;
            myModulPanel.KanalBeschreibungsName(out myBeschreibungsName);
            myModulPanel.KanalBeschreibungsText(out myBeschreibungsText);
            priv_SchaltModul.BeschreibungName = myBeschreibungsName;
            priv_SchaltModul.BeschreibungText = myBeschreibungsText;
            myÄnderungsGrund = myModulPanel.Änderungsgrund;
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
    /// Eventhandler für übernommene Änderungen am Schaltmodul
    /// </summary>
    public delegate void ÄnderungenAmSchaltModulVorgenommenEventHandler(object sender, ÄnderungenAmSchaltModulVorgenommenEventArgs e);

    /// <summary>
    /// Argumente der Änderung: das Schaltmodul, Benutzername, Passwort und Grund der Änderung
    /// </summary>
    public sealed class ÄnderungenAmSchaltModulVorgenommenEventArgs : EventArgs
    {
      private SchaltModul priv_SchaltModul;
      private string priv_str_BenutzerName;
      private string priv_str_Passwort;
      private string priv_str_GrundDerÄnderung;

      public SchaltModul SchaltModul { get { return priv_SchaltModul; } }
      public string BenutzerName { get { return priv_str_BenutzerName; } }
      public string Passwort { get { return priv_str_Passwort; } }
      public string GrundDerÄnderung { get { return priv_str_GrundDerÄnderung; } }

      public ÄnderungenAmSchaltModulVorgenommenEventArgs(SchaltModul in_SchaltModul, string in_str_BenutzerName, string in_str_Passwort, string in_str_GrundDerÄnderung)
      {
        priv_SchaltModul = in_SchaltModul;
        priv_str_Passwort = in_str_Passwort;
        priv_str_BenutzerName = in_str_BenutzerName;
        priv_str_GrundDerÄnderung = in_str_GrundDerÄnderung;
      }
    }

    #endregion
  }
}
