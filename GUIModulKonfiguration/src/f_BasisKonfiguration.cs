using System;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using static KanalBeschreibung.KanalBeschreibung;

namespace GUIModulKonfiguration
{
  /// <summary>
  /// Gemeinsamer Teil der Konfigurationsfenster von Kanal und Schaltmodul: Tabs, Benutzername und
  /// Übernehmen, Sprache, Login Daten und das Ereignis beim Schließen. Die abgeleiteten Fenster
  /// füllen die Tabs; der Tab "Modul" zeigt die Beschreibung.
  /// </summary>
  public partial class f_BasisKonfiguration : Form
  {
    #region Konstruktion

    public f_BasisKonfiguration()
    {
      // Die Anordnung bleibt ausgesetzt, bis FensterEinrichten sie fortsetzt: dann hat das abgeleitete
      // Fenster seine Größe gesetzt, und die automatische Skalierung schließt sie ein.
      this.SuspendLayout();
      InitializeComponent();
    }

    /// <summary>
    /// Vom Konstruktor des abgeleiteten Fensters nach seinem InitializeComponent aufzurufen: setzt die
    /// Anordnung fort (Skalierung) und richtet Login-Felder und die Schriftgröße der Labels ein
    /// </summary>
    protected void FensterEinrichten()
    {
      this.ResumeLayout(false);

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
    /// Login Daten zuweisen, sofern das Fenster sie annimmt (LoginDatenWerdenAngenommen)
    /// </summary>
    public void LoginDatenZuweisen(string in_str_BenutzerName, string in_str_Passwort)
    {
      try
      {
        MethodInvoker myMethod = delegate
        {
          if (LoginDatenWerdenAngenommen)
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

    #endregion

    #region protected Functions

    /// <summary>
    /// Ob LoginDatenZuweisen die Daten jetzt annimmt; hier immer
    /// </summary>
    protected virtual bool LoginDatenWerdenAngenommen
    {
      get { return true; }
    }

    /// <summary>
    /// Texte aktualisieren: Labels, Button und die Sprache der Panels in den Tabs
    /// </summary>
    protected void UpdateUI()
    {
      try
      {
        MethodInvoker myMethod = delegate
        {
          ls_UserName.Text = Lokalisierung.Properties.Resources.Labels_BenutzerName;
          b_Übernehmen.Text = Lokalisierung.Properties.Resources.Labels_Uebernehmen;

          foreach (TabPage in_TabPageDerTabMethode in tc_Konfiguration.TabPages)
          {
            PanelSpracheEinstellen(in_TabPageDerTabMethode.Controls[0]);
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
    /// Die Sprache am Panel eines Tabs einstellen; die abgeleiteten Fenster ergänzen ihre Panels
    /// </summary>
    protected virtual void PanelSpracheEinstellen(Control in_Panel)
    {
      if (in_Panel.GetType() == typeof(uc_ModulPanel))
      {
        (in_Panel as uc_ModulPanel).Sprache = Sprache;
      }
    }

    /// <summary>
    /// Der Fenstertitel: Beschreibungsname, sonst die Seriennummer
    /// </summary>
    protected void TitelSetzen(BasisKanalBeschreibung in_Beschreibung)
    {
      this.Text = (in_Beschreibung.BeschreibungName != null) ? in_Beschreibung.BeschreibungName : in_Beschreibung.SerienNummer.ToString();
    }

    /// <summary>
    /// Das Panel der Beschreibung als Tab "Modul" anfügen; LoginDatenZuweisen sucht diesen Schlüssel
    /// </summary>
    protected void ModulTabHinzufügen(uc_ModulPanel in_ModulPanel)
    {
      tc_Konfiguration.TabPages.Add("Modul", "Modul");
      tc_Konfiguration.TabPages["Modul"].Controls.Add(in_ModulPanel);
      in_ModulPanel.Dock = DockStyle.Fill;
    }

    /// <summary>
    /// Name und Text aus dem Tab "Modul" in die Beschreibung schreiben; gibt den Grund der Änderung zurück
    /// </summary>
    protected static string ModulPanelÜbernehmen(uc_ModulPanel in_ModulPanel, BasisKanalBeschreibung in_Beschreibung)
    {
      string myBeschreibungsName;
      string myBeschreibungsText;
      in_ModulPanel.KanalBeschreibungsName(out myBeschreibungsName);
      in_ModulPanel.KanalBeschreibungsText(out myBeschreibungsText);
      in_Beschreibung.BeschreibungName = myBeschreibungsName;
      in_Beschreibung.BeschreibungText = myBeschreibungsText;
      return in_ModulPanel.Änderungsgrund;
    }

    /// <summary>
    /// Übernehmen: die abgeleiteten Fenster schreiben die Eingaben der Tabs und geben sie weiter
    /// </summary>
    protected virtual void b_Übernehmen_Click(object sender, EventArgs e)
    {
    }

    #endregion

    #region private Functions

    private void f_BasisKonfiguration_FormClosing(object sender, FormClosingEventArgs e)
    {
      if (evh_FensterWirdGeschlossen != null)
      {
        FensterWirdGeschlossenEventArgs args = new FensterWirdGeschlossenEventArgs(this.Handle, e);
        evh_FensterWirdGeschlossen(e, args);
        e.Cancel = args.Cancel;
      }
    }

    private void f_BasisKonfiguration_VisibleChanged(object sender, EventArgs e)
    {
      if (this.Visible == true)
      {
        UpdateUI();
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
    /// Argumente einer übernommenen Änderung: Benutzername, Passwort und Grund der Änderung
    /// </summary>
    public class ÄnderungenVorgenommenEventArgs : EventArgs
    {
      private string priv_str_BenutzerName;
      private string priv_str_Passwort;
      private string priv_str_GrundDerÄnderung;

      public string BenutzerName { get { return priv_str_BenutzerName; } }
      public string Passwort { get { return priv_str_Passwort; } }
      public string GrundDerÄnderung { get { return priv_str_GrundDerÄnderung; } }

      public ÄnderungenVorgenommenEventArgs(string in_str_BenutzerName, string in_str_Passwort, string in_str_GrundDerÄnderung)
      {
        priv_str_Passwort = in_str_Passwort;
        priv_str_BenutzerName = in_str_BenutzerName;
        priv_str_GrundDerÄnderung = in_str_GrundDerÄnderung;
      }
    }

    #endregion
  }
}
