/*
 * A WinForms window shows and edits one virtual channel across three tabs: module data, channel
 * settings, and a code fragment with its compilation result. Assigning the VirtuellerKanal
 * property rebuilds the tabs, while VirtuellerKanalDatenÄndern refreshes the existing ones in
 * place. Every UI change goes through a MethodInvoker that runs directly on the form's thread or
 * is queued there with BeginInvoke. A channel dropped onto the window is added to the watched
 * channels and to the code text. The Übernehmen button assembles a new channel from the panels and
 * raises evh_ÄnderungenAmKanalVorgenommen, while a compile click is forwarded asynchronously
 * through evh_CodeNeuKompilieren.
 */
using FehlerBerichtErstattung;
using DatenbankVerbindungShared;
using SchaltFunktionShared;
using KanalBeschreibung;
using Lokalisierung;
using System;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using WerteTypen;
using DynamicTableLayoutPanel;

namespace GUIModulKonfiguration
{
  /// <summary>
  /// The form holds one channel in priv_VirtuellerKanal. Its tab pages are found either by key
  /// ("Modul", "Kanal", "Funktion") or by the type of their first control, so every page is
  /// expected to carry its panel as Controls[0].
  /// </summary>
  public class f_VirtuellerKanalKonfiguration : Form
  {

    #region Controls

    private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// Its pages are created anew on every channel assignment. Until then it has none, so loops
    /// over TabPages do nothing.
    /// </summary>
    private TabControl tc_VirtuellerKanalKonfiguration;
    private TableLayoutPanel tableLayoutPanel1;
    private Label ls_UserName;
    private Label ls_Passwort;
    /// <summary>
    /// Read-only and filled only by LoginDatenZuweisen; its text goes into the change event as the
    /// user name.
    /// </summary>
    private TextBox tb_UserName;
    /// <summary>
    /// Hidden from the user, but still read when Übernehmen raises the change event; input is
    /// masked with '*'.
    /// </summary>
    private TextBox tb_Passwort;
    private Button b_Übernehmen;

    #endregion

    #region Konstruktion, Dispose

    public f_VirtuellerKanalKonfiguration()
    {
      InitializeComponent();

      // The login fields are not for typing. The user name is shown read-only and the password row
      // is hidden, because both are supplied by LoginDatenZuweisen.
      tb_UserName.ReadOnly = true;
      tb_Passwort.Visible = false;
      ls_Passwort.Visible = false;

      // The font scaling runs on each resize of the layout panel. It is also called once directly
      // below, after UpdateUI has set the label texts, so the labels are scaled for the initial
      // size before any resize occurs.
      tableLayoutPanel1.SizeChanged += new EventHandler(DynamicTableLayoutPanel.DynamicTableLayoutPanel.LabelSchriftgrösseSkalieren_NurVerkleinern);
      UpdateUI();
      DynamicTableLayoutPanel.DynamicTableLayoutPanel.LabelSchriftgrösseSkalieren_NurVerkleinern(tableLayoutPanel1, EventArgs.Empty);
    }

    /// <summary>
    /// Verwendete Ressourcen freigeben
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Aufbau der Controls am Formular
    /// </summary>
    private void InitializeComponent()
    {
      this.tc_VirtuellerKanalKonfiguration = new TabControl();
      this.tableLayoutPanel1 = new TableLayoutPanel();
      this.b_Übernehmen = new Button();
      this.tb_Passwort = new TextBox();
      this.tb_UserName = new TextBox();
      this.ls_UserName = new Label();
      this.ls_Passwort = new Label();
      this.tableLayoutPanel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // tc_VirtuellerKanalKonfiguration
      // 
      this.tableLayoutPanel1.SetColumnSpan(this.tc_VirtuellerKanalKonfiguration, 2);
      this.tc_VirtuellerKanalKonfiguration.Dock = DockStyle.Fill;
      this.tc_VirtuellerKanalKonfiguration.Location = new Point(3, 3);
      this.tc_VirtuellerKanalKonfiguration.Name = "tc_VirtuellerKanalKonfiguration";
      this.tc_VirtuellerKanalKonfiguration.SelectedIndex = 0;
      this.tc_VirtuellerKanalKonfiguration.Size = new Size(289, 421);
      this.tc_VirtuellerKanalKonfiguration.TabIndex = 0;
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.ColumnCount = 2;
      this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40F));
      this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60F));
      this.tableLayoutPanel1.Controls.Add(this.b_Übernehmen, 1, 3);
      this.tableLayoutPanel1.Controls.Add(this.tb_Passwort, 1, 2);
      this.tableLayoutPanel1.Controls.Add(this.tb_UserName, 1, 1);
      this.tableLayoutPanel1.Controls.Add(this.ls_UserName, 0, 1);
      this.tableLayoutPanel1.Controls.Add(this.tc_VirtuellerKanalKonfiguration, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.ls_Passwort, 0, 2);
      this.tableLayoutPanel1.Dock = DockStyle.Fill;
      this.tableLayoutPanel1.Location = new Point(0, 0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 4;
      this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
      this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 22F));
      this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 22F));
      this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
      this.tableLayoutPanel1.Size = new Size(295, 499);
      this.tableLayoutPanel1.TabIndex = 1;
      // 
      // b_Übernehmen
      // 
      this.b_Übernehmen.Dock = DockStyle.Fill;
      this.b_Übernehmen.ImeMode = ImeMode.NoControl;
      this.b_Übernehmen.Location = new Point(121, 474);
      this.b_Übernehmen.Name = "b_Übernehmen";
      this.b_Übernehmen.Size = new Size(171, 22);
      this.b_Übernehmen.TabIndex = 30;
      this.b_Übernehmen.Text = "b_Übernehmen";
      this.b_Übernehmen.UseVisualStyleBackColor = true;
      this.b_Übernehmen.Click += new EventHandler(this.b_Übernehmen_Click);
      // 
      // tb_Passwort
      // 
      this.tb_Passwort.Dock = DockStyle.Fill;
      this.tb_Passwort.Location = new Point(121, 452);
      this.tb_Passwort.Name = "tb_Passwort";
      this.tb_Passwort.PasswordChar = '*';
      this.tb_Passwort.Size = new Size(171, 20);
      this.tb_Passwort.TabIndex = 29;
      // 
      // tb_UserName
      // 
      this.tb_UserName.Dock = DockStyle.Fill;
      this.tb_UserName.Location = new Point(121, 430);
      this.tb_UserName.Name = "tb_UserName";
      this.tb_UserName.Size = new Size(171, 20);
      this.tb_UserName.TabIndex = 28;
      // 
      // ls_UserName
      // 
      this.ls_UserName.AutoSize = true;
      this.ls_UserName.Dock = DockStyle.Fill;
      this.ls_UserName.ImeMode = ImeMode.NoControl;
      this.ls_UserName.Location = new Point(3, 427);
      this.ls_UserName.Name = "ls_UserName";
      this.ls_UserName.Size = new Size(112, 22);
      this.ls_UserName.TabIndex = 22;
      this.ls_UserName.Text = "ls_UserName";
      // 
      // ls_Passwort
      // 
      this.ls_Passwort.AutoSize = true;
      this.ls_Passwort.Dock = DockStyle.Fill;
      this.ls_Passwort.ImeMode = ImeMode.NoControl;
      this.ls_Passwort.Location = new Point(3, 449);
      this.ls_Passwort.Name = "ls_Passwort";
      this.ls_Passwort.Size = new Size(112, 22);
      this.ls_Passwort.TabIndex = 23;
      this.ls_Passwort.Text = "ls_Passwort";
      // 
      // f_VirtuellerKanalKonfiguration
      // 
      this.AllowDrop = true;
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(295, 499);
      this.Controls.Add(this.tableLayoutPanel1);
      this.Name = "f_VirtuellerKanalKonfiguration";
      this.Text = "f_VirtuellerKanalKonfiguration";
      this.FormClosing += new FormClosingEventHandler(this.f_VirtuellerKanalKonfiguration_FormClosing);
      this.VisibleChanged += new EventHandler(this.f_VirtuellerKanalKonfiguration_VisibleChanged);
      this.DragDrop += new DragEventHandler(this.GraphDragDrop);
      this.DragEnter += new DragEventHandler(this.GraphDragEnter);
      this.DragOver += new DragEventHandler(this.GraphDragOver);
      this.DragLeave += new EventHandler(this.GraphDragLeave);
      this.GiveFeedback += new GiveFeedbackEventHandler(this.GraphGiveFeedback);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this.ResumeLayout(false);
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
        // Returns the culture of whichever thread calls the getter; inside the UI delegates, that
        // is the form's thread.
        return Thread.CurrentThread.CurrentUICulture;
      }
      // Both cultures are changed on the calling thread only. UpdateUI then passes Sprache to the
      // panels from the thread that runs its delegate.
      set
      {
        // Thread das die Sprache ändert
        Thread.CurrentThread.CurrentUICulture = value;
        // Thread das die Sprache ändert (für Controls die Culture verwenden)
        Thread.CurrentThread.CurrentCulture = value;

        // Texte updaten
        UpdateUI();
      }
    }

    /// <summary>
    /// Das Form in den Vordergrund bzw. am Bildschirm sichtbar machen
    /// 1) falls es gerade nicht sichtbar ist: Am Bildschirm sichtbar machen
    /// 2) Falls es gerade am Bildschirm ist: Nach vorne bringen (in den Vordergrund)
    /// </summary>
    public void FensterInDenVordergrundHolen()
    {
      // Nothing happens while the form is hidden. A visible form is activated and focused, and the
      // call is queued onto the form's thread when it comes from another thread.
      if (this.Visible == true)
      {
        MethodInvoker myMethod = delegate
        {
          this.Activate();
          this.Focus();
        };

        // InvokeRequired is true when the caller is not the thread that created the handle;
        // BeginInvoke then returns at once without waiting for the delegate.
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
    /// An das Fenster einen Handler anhängen, der ausgelöst
    /// wird, wenn das Fenster geschlossen wird
    /// </summary>
    public event f_KanalKonfiguration.FensterWirdGeschlossenEventHandler evh_FensterWirdGeschlossen;

    /// <summary>
    /// An das Objekt einena Handler anhängen, der ausgelöt wird,
    /// wenn etwas geändert wird
    /// </summary>
    public event f_KanalKonfiguration.ÄnderungenAmKanalVorgenommenEventHandler evh_ÄnderungenAmKanalVorgenommen;

    /// <summary>
    /// Raised off the UI thread when compile is clicked, carrying the edited code fragment and the
    /// current channel.
    /// </summary>
    public event CodeNeuKompilierenEventHandler evh_CodeNeuKompilieren;
    #endregion

    #region private constants and variables

    /// <summary>
    /// Set to true each time the form becomes visible.
    /// </summary>
    private bool priv_b_Initialized = false;

    /// <summary>
    /// The channel currently shown. VirtuellerKanalZuweisen and VirtuellerKanalDatenÄndern replace
    /// it, and Übernehmen overwrites its name and text.
    /// </summary>
    private KanalBeschreibung.KanalBeschreibung.VirtuellerKanal priv_VirtuellerKanal;
    #endregion

    #region private Functions

    /// <summary>
    /// Bidirektionale Texte updaten
    /// </summary>
    private void UpdateUI()
    {
      // Exceptions are caught here only when the delegate runs synchronously. A delegate queued
      // with BeginInvoke raises its errors later on the UI thread, outside this catch.
      try
      {
        MethodInvoker myMethod = delegate
        {
          // Labels
          ls_UserName.Text = Lokalisierung.Properties.Resources.Labels_BenutzerName;
          ls_Passwort.Text = Lokalisierung.Properties.Resources.Labels_BenutzerName;
          b_Übernehmen.Text = Lokalisierung.Properties.Resources.Labels_Uebernehmen;

          // The first control of each tab decides what it receives. The settings panel and the
          // module panel get the current culture; the function tab matches neither type and is
          // left unchanged.
          foreach (TabPage in_TabPageDerTabMethode in tc_VirtuellerKanalKonfiguration.TabPages)
          {
            if (in_TabPageDerTabMethode.Controls[0].GetType() == typeof(uc_KanalEinstellungsPanel))
            {
              uc_KanalEinstellungsPanel myKanalPanel = in_TabPageDerTabMethode.Controls[0] as uc_KanalEinstellungsPanel;
              if (myKanalPanel != null)
              {
                myKanalPanel.Sprache = Sprache;
              }
            }
            else if (in_TabPageDerTabMethode.Controls[0].GetType() == typeof(uc_ModulPanel))
            {
              uc_ModulPanel myPanel = in_TabPageDerTabMethode.Controls[0] as uc_ModulPanel;
              if (myPanel != null)
              {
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
      catch (Exception myException)
      {
        // Errors are reported with the form type and this method instead of being rethrown.
        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodInfo.GetCurrentMethod(), myException);
      }
    }


    /// <summary>
    /// Login Daten zum einlesen geben
    /// </summary>
    /// <param name="in_str_BenutzerName"></param>
    /// <param name="in_str_Passwort"></param>
    public void LoginDatenZuweisen(string in_str_BenutzerName, string in_str_Passwort)
    {
      try
      {
        MethodInvoker myMethod = delegate
        {
          // The login texts are written only after a channel has been assigned, because the
          // "Modul" page exists only once VirtuellerKanalZuweisen has built it.
          if ((tc_VirtuellerKanalKonfiguration != null)
          && (tc_VirtuellerKanalKonfiguration.TabPages != null)
          && (tc_VirtuellerKanalKonfiguration.TabPages["Modul"] != null)
          && (tc_VirtuellerKanalKonfiguration.TabPages["Modul"].Controls[0] != null))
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

    #region Get/Set Property

    /// <summary>
    /// Zugriff auf den Kanal
    /// </summary>
    public KanalBeschreibung.KanalBeschreibung.VirtuellerKanal VirtuellerKanal
    {
      get
      {
        return priv_VirtuellerKanal;
      }
      set
      {
        // The assignment is deferred to the UI thread when the property is set from another
        // thread, so the getter may still return the previous channel right after setting.
        MethodInvoker myMethod = delegate
        {
          VirtuellerKanalZuweisen(value);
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
    /// Funktion zum eigentlichen Zuweisen des Kanals
    /// </summary>
    /// <param name="in_VirtuellerKanal"></param>
    private void VirtuellerKanalZuweisen(KanalBeschreibung.KanalBeschreibung.VirtuellerKanal in_VirtuellerKanal)
    {
      try
      {
        MethodInvoker myMethod = delegate
        {
          /// Beschriftung vom Fenster setzen
          if (in_VirtuellerKanal.BeschreibungName != null)
          {
            this.Text = in_VirtuellerKanal.BeschreibungName;
          }
          else
          {
            this.Text = in_VirtuellerKanal.SerienNummer.ToString();
          }

          /// Tab-Pages leeren
          tc_VirtuellerKanalKonfiguration.SelectedIndex = -1;
          tc_VirtuellerKanalKonfiguration.TabPages.Clear();

          /// VirtuellerKanal übernehmen
          priv_VirtuellerKanal = in_VirtuellerKanal;

          /// TabPage ModulPanel
          uc_ModulPanel myModulPanel = new uc_ModulPanel();
          // The module panel is filled before it is added. Its page key "Modul" is the one
          // LoginDatenZuweisen checks for.
          myModulPanel.AllesErneuern(in_VirtuellerKanal);

          tc_VirtuellerKanalKonfiguration.TabPages.Add("Modul", "Modul");
          tc_VirtuellerKanalKonfiguration.TabPages["Modul"].Controls.Add(myModulPanel);
          myModulPanel.Dock = DockStyle.Fill;
          tc_VirtuellerKanalKonfiguration.TabPages["Modul"].Name = "Modul";
          tc_VirtuellerKanalKonfiguration.TabPages["Modul"].TabIndex = 0;
          tc_VirtuellerKanalKonfiguration.TabPages["Modul"].Text = "Modul";
          tc_VirtuellerKanalKonfiguration.TabPages["Modul"].UseVisualStyleBackColor = true;

          /// TabPage KanalPanel    
          uc_KanalEinstellungsPanel myKanalEinstellungen = new uc_KanalEinstellungsPanel();
          myKanalEinstellungen.Kanal = in_VirtuellerKanal;

          tc_VirtuellerKanalKonfiguration.TabPages.Add("Kanal", "Kanal");
          tc_VirtuellerKanalKonfiguration.TabPages["Kanal"].Controls.Add(myKanalEinstellungen);
          myKanalEinstellungen.Dock = DockStyle.Fill;
          // On this tab, alarm and display settings are editable while measurement settings are
          // locked.
          myKanalEinstellungen.AlarmEinstellungenErlauben = true;
          myKanalEinstellungen.AnzeigeEinstellungenErlauben = true;
          myKanalEinstellungen.MessEinstellungenErlauben = false;

          /// TabPage Kanal virtuell    
          uc_VirtuelleKanalFunktionsEingabe myKanalFunktionsEingabe = new uc_VirtuelleKanalFunktionsEingabe();
          myKanalFunktionsEingabe.UserCodeFragment = VirtuellerKanal.UserCodeFragment;
          // The function tab starts with the stored code fragment and the last compilation output
          // and errors, so a previous result is shown again.
          myKanalFunktionsEingabe.CompilationsErgebnis(VirtuellerKanal.KompilationsCode, VirtuellerKanal.KompilationsFehler);

          tc_VirtuellerKanalKonfiguration.TabPages.Add("Funktion", "Funktion");
          tc_VirtuellerKanalKonfiguration.TabPages["Funktion"].Controls.Add(myKanalFunktionsEingabe);
          myKanalFunktionsEingabe.Dock = DockStyle.Fill;
          // Only this new panel is wired up; compile clicks on it reach the handler below.
          myKanalFunktionsEingabe.evh_KompilierenAngeklickt += new uc_VirtuelleKanalFunktionsEingabe.KompilierenAngeklicktEventHandler(_uc_VirtuelleKanalFunktionsEingabePanel_evh_KompilierenAngeklickt);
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
    /// Im Kanal-Tab wurde "kompilieren" angeklickt
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void _uc_VirtuelleKanalFunktionsEingabePanel_evh_KompilierenAngeklickt(object sender, uc_VirtuelleKanalFunktionsEingabe.KompilierenAngeklicktEventArgs e)
    {
      // BeginInvoke on the event delegate runs the subscribers on a thread-pool thread with no
      // completion callback. This handler therefore returns at once, and subscribers must marshal
      // back to the UI themselves. The channel passed is the one held at click time.
      if (evh_CodeNeuKompilieren != null) evh_CodeNeuKompilieren.BeginInvoke(this, new CodeNeuKompilierenEventArgs(e.UserCodeFragment, priv_VirtuellerKanal), null, null);
    }


    /// <summary>
    /// Die Datenbank-Daten eines angezeigten VirtuellerKanal ändern
    /// </summary>
    /// <param name="in_VirtuellerKanal"></param>
    /// <param name="in_dt_ZeitpunktDerÄnderung"></param>
    public void VirtuellerKanalDatenÄndern(KanalBeschreibung.KanalBeschreibung.VirtuellerKanal in_VirtuellerKanal, DateTime in_dt_ZeitpunktDerÄnderung)
    {
      // A null channel is ignored. Unlike VirtuellerKanalZuweisen, the existing pages are kept and
      // only refreshed: the settings panel gets the new channel, the module panel is refilled, and
      // the function tab keeps its code text.
      MethodInvoker myMethod = delegate
      {
        if (in_VirtuellerKanal != null)
        {
          priv_VirtuellerKanal = in_VirtuellerKanal;

          if (priv_VirtuellerKanal.BeschreibungName != null)
          {
            this.Text = priv_VirtuellerKanal.BeschreibungName;
          }
          else
          {
            this.Text = priv_VirtuellerKanal.SerienNummer.ToString();
          }

          foreach (TabPage in_TabPageDerTabMethode in tc_VirtuellerKanalKonfiguration.TabPages)
          {
            if (in_TabPageDerTabMethode.Controls[0].GetType() == typeof(uc_KanalEinstellungsPanel))
            {
              uc_KanalEinstellungsPanel myKanalEinstellungsPanel = in_TabPageDerTabMethode.Controls[0] as uc_KanalEinstellungsPanel;
              myKanalEinstellungsPanel.Kanal = priv_VirtuellerKanal;
              myKanalEinstellungsPanel.Sprache = Sprache;
            }
            else if (in_TabPageDerTabMethode.Controls[0].GetType() == typeof(uc_ModulPanel))
            {
              uc_ModulPanel myPanel = in_TabPageDerTabMethode.Controls[0] as uc_ModulPanel;
              if (myPanel != null)
              {
                myPanel.AllesErneuern(priv_VirtuellerKanal);
              }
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

    private void _uc_Modul_evh_ÄnderungenAmKanalVorgenommen(object sender, uc_ModulPanel.ÄnderungenAmKanalVorgenommenEventArgs e)
    {   
    }
    #endregion

    #region Events
    /// <summary>
    /// Eventhandler wird bei Schließen vom Formular aufgerufen
    /// </summary >
    public delegate void FensterWirdGeschlossenEventHandler(object sender, f_KanalKonfiguration.FensterWirdGeschlossenEventArgs e);

    /// <summary>
    /// Parameter die beim Eventhandler des Fensters übergeben werden
    /// </summary>
    public sealed class FensterWirdGeschlossenEventArgs : FormClosingEventArgs
    {
      /// <summary>
      /// Holds a zero handle until the constructor stores the form's handle.
      /// </summary>
      private IntPtr priv_WindowHandle = new IntPtr();
      public IntPtr WindowHandle { get { return priv_WindowHandle; } }

      /// <summary>
      /// Takes the close reason and the current Cancel flag from the given closing arguments and
      /// adds the window handle.
      /// </summary>
      public FensterWirdGeschlossenEventArgs(IntPtr in_Handle, FormClosingEventArgs in_FormClosingEventArgs)
        : base(in_FormClosingEventArgs.CloseReason, in_FormClosingEventArgs.Cancel)
      {
        priv_WindowHandle = in_Handle;
      }
    }

    public delegate void ÄnderungenAmKanalVorgenommenEventHandler(object sender, f_KanalKonfiguration.ÄnderungenAmKanalVorgenommenEventArgs e);

    /// <summary>
    /// Read-only carrier for the changed channel, login name, password and reason, exactly as given
    /// to the constructor.
    /// </summary>
    public sealed class ÄnderungenAmKanalVorgenommenEventArgs : EventArgs
    {
      private KanalBeschreibung.KanalBeschreibung.Kanal priv_VirtuellerKanal;
      private string priv_str_BenutzerName;
      private string priv_str_Passwort;
      private string priv_str_GrundDerÄnderung;

      public KanalBeschreibung.KanalBeschreibung.Kanal Kanal { get { return priv_VirtuellerKanal; } }
      public string BenutzerName { get { return priv_str_BenutzerName; } }
      public string Passwort { get { return priv_str_Passwort; } }
      public string GrundDerÄnderung { get { return priv_str_GrundDerÄnderung; } }

      public ÄnderungenAmKanalVorgenommenEventArgs(KanalBeschreibung.KanalBeschreibung.Kanal in_VirtuellerKanal, string in_str_BenutzerName, string in_str_Passwort, string in_str_GrundDerÄnderung)
      {
        priv_VirtuellerKanal = in_VirtuellerKanal;
        priv_str_Passwort = in_str_Passwort;
        priv_str_BenutzerName = in_str_BenutzerName;
        priv_str_GrundDerÄnderung = in_str_GrundDerÄnderung;
      }
    }

    public delegate void CodeNeuKompilierenEventHandler(object sender, CodeNeuKompilierenEventArgs e);

    /// <summary>
    /// Carries the code fragment from the function tab together with the channel it belongs to.
    /// </summary>
    public sealed class CodeNeuKompilierenEventArgs : EventArgs
    {
      private string priv_str_UserCodeFragment;
      private KanalBeschreibung.KanalBeschreibung.VirtuellerKanal priv_VirtuellerKanal;

      public string UserCodeFragment { get { return priv_str_UserCodeFragment; } }
      public KanalBeschreibung.KanalBeschreibung.VirtuellerKanal VirtuellerKanal { get { return priv_VirtuellerKanal; } }

      public CodeNeuKompilierenEventArgs(string in_str_UserCodeFragment, KanalBeschreibung.KanalBeschreibung.VirtuellerKanal in_VirtuellerKanal)
      {
        priv_str_UserCodeFragment = in_str_UserCodeFragment;
        priv_VirtuellerKanal = in_VirtuellerKanal;
      }
    }
    #endregion

    private void f_VirtuellerKanalKonfiguration_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Raised every time the form closes, with the form's handle so receivers can tell which
      // window is closing; the closing arguments themselves are passed as the sender.
      if (evh_FensterWirdGeschlossen != null) evh_FensterWirdGeschlossen(e, new f_KanalKonfiguration.FensterWirdGeschlossenEventArgs(this.Handle, e));
    }

    private void f_VirtuellerKanalKonfiguration_VisibleChanged(object sender, EventArgs e)
    {
      // The labels are refreshed each time the form is shown, so a culture change made while it
      // was hidden appears once it is shown.
      if (this.Visible == true)
      {
        priv_b_Initialized = true;
        UpdateUI();
      }
    }

    /// <summary>
    /// Ein auf das Fenster gezogener Kanal wird zum Überwachen übernommen
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void GraphDragDrop(object sender, DragEventArgs e)
    {
      // The effect is reset first, so a drop of data that is not a channel reports no effect.
      e.Effect = DragDropEffects.None;
      try
      {
        // Only data stored as a Kanal object is accepted. Anything else yields null, and the drop
        // is ignored.
        object myKanalBeschreibung = e.Data.GetData(typeof(KanalBeschreibung.KanalBeschreibung.Kanal));
        if (myKanalBeschreibung != null)
        {
          KanalBeschreibung.KanalBeschreibung.Kanal myKanal = myKanalBeschreibung as KanalBeschreibung.KanalBeschreibung.Kanal;
          // The channel is first added to the watched channels, then its text is inserted into the
          // first function-input panel found; the loop stops after that one page.
          priv_VirtuellerKanal.ZuÜberwachendenKanalHinzufügen(myKanal);

          foreach (TabPage in_TabPageDerTabMethode in tc_VirtuellerKanalKonfiguration.TabPages)
          {
            if (in_TabPageDerTabMethode.Controls[0].GetType() == typeof(uc_VirtuelleKanalFunktionsEingabe))
            {
              uc_VirtuelleKanalFunktionsEingabe myKanalFunktionsEingabe = in_TabPageDerTabMethode.Controls[0] as uc_VirtuelleKanalFunktionsEingabe;
              myKanalFunktionsEingabe.KanalTextHinzufügen(myKanal);
              break;
            }
          }
        }
      }
      catch (Exception myException)
      {
        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodInfo.GetCurrentMethod(), myException);
      }
    }

    private void GraphDragEnter(object sender, DragEventArgs e)
    {
      // Every drag is shown as a move regardless of its data; filtering happens only on drop.
      e.Effect = DragDropEffects.Move;
    }

    private void GraphDragLeave(object sender, EventArgs e)
    {
    }


    private void GraphDragOver(object sender, DragEventArgs e)
    {
      e.Effect = DragDropEffects.Move;
    }

    private void GraphGiveFeedback(object sender, GiveFeedbackEventArgs e)
    {
    }

    /// <summary>
    /// Übernehmen wurde angeklickt
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void b_Übernehmen_Click(object sender, EventArgs e)
    {
      // Without a subscriber, nothing is built or sent.
      if (evh_ÄnderungenAmKanalVorgenommen != null)
      {
        // A new channel with the same identification, GUID, serial number and channel number
        // receives the edited values. SerienNummer must have a value here, since .Value throws
        // otherwise.
        KanalBeschreibung.KanalBeschreibung.VirtuellerKanal myVirtuellerKanal = new KanalBeschreibung.KanalBeschreibung.VirtuellerKanal(priv_VirtuellerKanal.Identifikation, priv_VirtuellerKanal.GUID, priv_VirtuellerKanal.SerienNummer.Value, priv_VirtuellerKanal.KanalNummer);
        // Stays empty when no module page exists.
        string myÄnderungsGrund = "";

        // Pages are handled in tab order. After VirtuellerKanalZuweisen, Modul comes before Kanal,
        // so the module data is applied before the settings panel's values.
        foreach (TabPage in_TabPageDerTabMethode in tc_VirtuellerKanalKonfiguration.TabPages)
        {
          if (in_TabPageDerTabMethode.Controls[0].GetType() == typeof(uc_KanalEinstellungsPanel))
          {
            uc_KanalEinstellungsPanel myKanalEinstellungsPanel = in_TabPageDerTabMethode.Controls[0] as uc_KanalEinstellungsPanel;
            // Recording flag and cycle time, then the alarm and display values that the panel's
            // getter has just written into the shown channel.
            myVirtuellerKanal.VerwendeKanalInAufzeichnung = myKanalEinstellungsPanel.Kanal.VerwendeKanalInAufzeichnung;
            myVirtuellerKanal.ZyklusZeit = myKanalEinstellungsPanel.Kanal.ZyklusZeit;
            myVirtuellerKanal.KanalDatenÄndern(priv_VirtuellerKanal);
            myKanalEinstellungsPanel.Sprache = Sprache;
          }
          else if (in_TabPageDerTabMethode.Controls[0].GetType() == typeof(uc_ModulPanel))
          {
            uc_ModulPanel myModulPanel = in_TabPageDerTabMethode.Controls[0] as uc_ModulPanel;
            if (myModulPanel != null)
            {
              string myKanalBeschreibungsText = "";
              string myKanalBeschreibungsName = "";
              myÄnderungsGrund = myModulPanel.Änderungsgrund;
              myModulPanel.KanalBeschreibungsName(out myKanalBeschreibungsName);
              myModulPanel.KanalBeschreibungsText(out myKanalBeschreibungsText);

              myVirtuellerKanal.BeschreibungName = myKanalBeschreibungsName;
              myVirtuellerKanal.BeschreibungText = myKanalBeschreibungsText;

              // The name and text are also written into the shown channel, which is then passed to
              // KanalDatenÄndern and KanalEinstellungenÄndern on the copy.
              priv_VirtuellerKanal.BeschreibungName = myKanalBeschreibungsName;
              priv_VirtuellerKanal.BeschreibungText = myKanalBeschreibungsText;

              myVirtuellerKanal.KanalDatenÄndern(priv_VirtuellerKanal);
              myVirtuellerKanal.KanalEinstellungenÄndern(priv_VirtuellerKanal);
              myModulPanel.Sprache = Sprache;
            }
          }
        }

        // The copy is sent with the read-only user name, the hidden password field's text and the
        // module panel's reason. The shown channel keeps its new name and text whatever the
        // receiver does.
        evh_ÄnderungenAmKanalVorgenommen(sender, new f_KanalKonfiguration.ÄnderungenAmKanalVorgenommenEventArgs(myVirtuellerKanal, tb_UserName.Text, tb_Passwort.Text, myÄnderungsGrund));
      }
    }


  }
}
