using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;
using FehlerBerichtErstattung;
using static KanalBeschreibung.KanalBeschreibung;

namespace GUIKurvenDarstellungShared
{
    public class f_GUIDarstellungShared : Form
    {


        #region 'private' Felder

        private System.ComponentModel.IContainer components;
        private StatusStrip statusStrip1;
        private TableLayoutPanel tableLayoutPanel1;
        private ComboBox cb_GUIPlugin;
        private ToolStripStatusLabel tssl_Info;
        private NetzwerkVerbindungShared.Authentifizierung priv_AktuelleAuthentifizierung;
        private Random priv_Random = new Random();


        private ArrayList priv_ArrayFürPluginComboBox;
#if !WindowsCE


        private List<Type> priv_GUIDarstellungsPluginTypen = new List<Type>();
#endif
        private string priv_str_DateTimeFormatString;

        private event EventHandler evh_WindowStateChanged;
        private FormWindowState priv_LastWindowState;

        private iGUIDarstellung priv_Selected_Plugin = null;

        private System.Windows.Forms.Timer UpdateTimer = null;
        private ToolStripStatusLabel tssl_AktuelleKorrigierteZeit;

        private DatenbankVerbindungShared.iDatenbankVerbindung priv_DatenbankVerbindug = null;

        private int priv_i32_AnzahlDerWackler = 0;
        private Point priv_AnfangsPosition;
        private System.Threading.Timer priv_ShakeWindowTimer = null;
        private System.Threading.TimerCallback priv_ShakeWindowTickDelegate = null;

        private bool priv_b_Initialized = false;

        private bool priv_b_TimerDeaktivieren = false;

        private ArrayList priv_KanalListe = null;

        #endregion 'private' Felder

        #region Konstruktor
        /// <summary>
        /// Lädt die Darstellungs-Plugins aus dem Plugin-Verzeichnis und wählt die Standardanzeige aus.
        /// </summary>
        /// <param name="in_KanalListe">Liste der anzuzeigenden Kanäle</param>
        /// <param name="in_DatenBankVerbindung">zu verwendende Datenbankverbindung</param>
        public f_GUIDarstellungShared(ArrayList in_KanalListe, DatenbankVerbindungShared.iDatenbankVerbindung in_DatenBankVerbindung)
        {
            MethodInvoker selectAction = null;
            InitializeComponent();
            DatenBankVerbindung = in_DatenBankVerbindung;
            this.AllowDrop = true;
            priv_KanalListe = in_KanalListe;
            priv_ArrayFürPluginComboBox = new ArrayList();

            string[] str_Dateien = System.IO.Directory.GetFiles(System.IO.Path.Combine(Application.StartupPath, "Plugins"));
            foreach (string str_Datei in str_Dateien)
            {
                if (str_Datei.EndsWith(".dll") && System.IO.Path.GetFileName(str_Datei) != "C1.Win.C1Chart.2.dll")
                {
                    Assembly PluginAssembly = Assembly.LoadFile(str_Datei);
                    foreach (Type PluginTyp in PluginAssembly.GetTypes())
                    {
                        if (PluginTyp.IsClass)
                        {
                            Type SchnittstellenTyp = PluginTyp.GetInterface(typeof(iGUIDarstellung).Name);
                            if (SchnittstellenTyp != null && SchnittstellenTyp.Equals(typeof(iGUIDarstellung)))
                            {
                                try
                                {
                                    priv_GUIDarstellungsPluginTypen.Add(PluginTyp);
                                }
                                catch (Exception ex)
                                {
                                    throw ex;
                                }
                            }
                        }
                    }
                }
            }

            evh_WindowStateChanged += new EventHandler(f_GUIDarstellungShared_evh_WindowStateChanged);
            this.cb_GUIPlugin.SelectedIndexChanged += new System.EventHandler(this.cb_GUIPlugin_SelectedIndexChanged);
            UpdatePluginComboBox();
            System.Threading.Thread.Sleep(0);

            if (selectAction == null)
            {
                selectAction = delegate
                {
                    if (this.cb_GUIPlugin.SelectedIndex < 0)
                    {
                        foreach (DictionaryEntry Eintrag in priv_ArrayFürPluginComboBox)
                        {
                            if (Eintrag.Key.ToString() == "ecfce3fd-184c-31d5-85fc-948f735bf249")
                            {
                                this.cb_GUIPlugin.SelectedItem = Eintrag;
                                System.Threading.Thread.Sleep(0);
                                break;
                            }
                        }
                    }
                };
            }
            MethodInvoker action = selectAction;
            if (this.InvokeRequired) this.BeginInvoke(action);
            else action();

            priv_AnfangsPosition = this.Location;
            priv_ShakeWindowTickDelegate = new System.Threading.TimerCallback(ShakeWindowTick);
            priv_ShakeWindowTimer = new System.Threading.Timer(new System.Threading.TimerCallback(ShakeWindowTick));
            priv_i32_AnzahlDerWackler = 0;
        }
        #endregion Konstruktor

        #region 'protected' Funktionen
        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">gibt an, ob die verwalteten Ressourcen freigegeben werden müssen; andernfalls falsch.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion 'protected' Funktionen

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tssl_Info = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssl_AktuelleKorrigierteZeit = new System.Windows.Forms.ToolStripStatusLabel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.cb_GUIPlugin = new System.Windows.Forms.ComboBox();
            this.statusStrip1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tssl_Info,
            this.tssl_AktuelleKorrigierteZeit});
            this.statusStrip1.Location = new System.Drawing.Point(0, 430);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1002, 22);
            this.statusStrip1.TabIndex = 0;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tssl_Info
            // 
            this.tssl_Info.Name = "tssl_Info";
            this.tssl_Info.Size = new System.Drawing.Size(109, 17);
            this.tssl_Info.Text = "toolStripStatusLabel1";
            this.tssl_Info.Visible = false;
            // 
            // tssl_AktuelleKorrigierteZeit
            // 
            this.tssl_AktuelleKorrigierteZeit.Name = "tssl_AktuelleKorrigierteZeit";
            this.tssl_AktuelleKorrigierteZeit.Size = new System.Drawing.Size(135, 17);
            this.tssl_AktuelleKorrigierteZeit.Text = "tssl_AktuelleKorrigierteZeit";
            this.tssl_AktuelleKorrigierteZeit.Visible = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AllowDrop = true;
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.cb_GUIPlugin, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1002, 430);
            this.tableLayoutPanel1.TabIndex = 1;
            this.tableLayoutPanel1.DragDrop += new System.Windows.Forms.DragEventHandler(this._DragDrop);
            this.tableLayoutPanel1.DragEnter += new System.Windows.Forms.DragEventHandler(this._DragEnter);
            this.tableLayoutPanel1.DragOver += new System.Windows.Forms.DragEventHandler(this._DragOver);
            this.tableLayoutPanel1.DragLeave += new System.EventHandler(this._DragLeave);
            // 
            // cb_GUIPlugin
            // 
            this.cb_GUIPlugin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cb_GUIPlugin.FormatString = "\"\"";
            this.cb_GUIPlugin.FormattingEnabled = true;
            this.cb_GUIPlugin.Location = new System.Drawing.Point(3, 3);
            this.cb_GUIPlugin.Name = "cb_GUIPlugin";
            this.cb_GUIPlugin.Size = new System.Drawing.Size(996, 21);
            this.cb_GUIPlugin.TabIndex = 0;
            // 
            // f_GUIDarstellungShared
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1002, 452);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.statusStrip1);
            this.Name = "f_GUIDarstellungShared";
            this.Text = "Form1";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.f_GUIDarstellungShared_FormClosing);
            this.SizeChanged += new System.EventHandler(this.f_GUIDarstellungShared_SizeChanged);
            this.VisibleChanged += new System.EventHandler(this.f_GUIDarstellung_VisibleChanged);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this._DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this._DragEnter);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this._DragOver);
            this.DragLeave += new System.EventHandler(this._DragLeave);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Eigenschaften
        public System.Globalization.CultureInfo Sprache
        {
            get
            {
                return System.Threading.Thread.CurrentThread.CurrentUICulture;
            }
            set
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = value;
                System.Threading.Thread.CurrentThread.CurrentCulture = value;
                Lokalisierung.Lokalisierung.Sprache = value;

                // Format für Datum bzw. Zeit herausfinden
                string str_DateFormatString = Microsoft.Win32.Registry.GetValue(
                    string.Format("{0}\\{1}\\{2}", "HKEY_CURRENT_USER", "Control Panel", "International"),
                    "sShortDate", "yyyy-MM-dd").ToString();

                priv_str_DateTimeFormatString = str_DateFormatString + " HH:mm:ss.F";
                UpdateUI();
            }
        }
        public NetzwerkVerbindungShared.Authentifizierung AktuelleAuthentifizierung
        {
            get
            {
                if (priv_AktuelleAuthentifizierung != null)
                {
                    return priv_AktuelleAuthentifizierung;
                }
                return null;
            }
            set
            {
                if (AktuelleAuthentifizierung != null)
                {
                    if (value == null || priv_AktuelleAuthentifizierung.BenutzerName != value.BenutzerName)
                    {
                        priv_AktuelleAuthentifizierung = value;
                    }
                }
                else
                {
                    priv_AktuelleAuthentifizierung = value;
                }
            }
        }

#if !WindowsCE
        public List<Type> GUIDarstellungsPluginsTypen
        {
            get
            {
                return priv_GUIDarstellungsPluginTypen;
            }
        }
#endif
        #endregion Eigenschaften

        #region Funktionen
        /// <summary>
        /// Aktualisert die Comboboxen mit den aktuell übersetzen Strings.
        /// </summary>
        private void UpdatePluginComboBox()
        {
            MethodInvoker updateAction = null;
            Lokalisierung.Lokalisierung.Sprache = System.Threading.Thread.CurrentThread.CurrentUICulture;
            if (priv_GUIDarstellungsPluginTypen != null)
            {
                if (updateAction == null)
                {
                    updateAction = delegate
                    {
                        this.cb_GUIPlugin.SelectedIndexChanged -= new System.EventHandler(this.cb_GUIPlugin_SelectedIndexChanged);

                        int i32_SelectedIndex = -1;
                        this.priv_ArrayFürPluginComboBox = new ArrayList();
                        if (this.cb_GUIPlugin.SelectedItem != null)
                        {
                            i32_SelectedIndex = this.cb_GUIPlugin.SelectedIndex;
                        }

                        foreach (Type COP_Type in priv_GUIDarstellungsPluginTypen)
                        {
                            object[] Attribute = COP_Type.Assembly.GetCustomAttributes(typeof(GuidAttribute), false);
                            if (Attribute != null && Attribute.Length >= 1 && Attribute[0].GetType() == typeof(GuidAttribute))
                            {
                                GuidAttribute Attribut = Attribute[0] as GuidAttribute;
                                Guid my_Guid = new Guid(Attribut.Value);
                                priv_ArrayFürPluginComboBox.Add(
                                    Allgemein.ComboBoxEintragGenerieren(COP_Type, Sprache));
                            }
                        }

                        if (priv_ArrayFürPluginComboBox != null)
                        {
                            this.cb_GUIPlugin.DisplayMember = "Value";
                            this.cb_GUIPlugin.ValueMember = "Key";
                            this.cb_GUIPlugin.DataSource = priv_ArrayFürPluginComboBox;
                        }
                        this.cb_GUIPlugin.SelectedIndex = i32_SelectedIndex;
                        if (i32_SelectedIndex < 0)
                        {
                            this.cb_GUIPlugin.Text = Lokalisierung.Properties.Resources.Labels_AnzeigeArtAuswählen;
                            this.Text = Lokalisierung.Properties.Resources.Labels_AnzeigeArtAuswählen;
                        }
                        this.cb_GUIPlugin.SelectedIndexChanged += new System.EventHandler(this.cb_GUIPlugin_SelectedIndexChanged);
                    }; // updateAction = delegate ...
                }
                MethodInvoker action = updateAction;
                if (this.InvokeRequired) this.BeginInvoke(action);
                else action();
            }
        }
        private void UpdateUI()
        {
            MethodInvoker updateAction = null;
            if (this.Visible)
            {
                if (updateAction == null)
                {
                    updateAction = delegate
                    {
                        this.tssl_Info.Text = "";

                        if (priv_Selected_Plugin != null)
                        {
                            priv_Selected_Plugin.Sprache(Lokalisierung.Lokalisierung.Sprache);
                            this.Text = priv_Selected_Plugin.EmpfohleneFensterÜberschrift();
                        }
                        else
                        {
                            if (this.cb_GUIPlugin.SelectedIndex < 0)
                            {
                                this.Text = Lokalisierung.Properties.Resources.Labels_AnzeigeArtAuswählen;
                                this.cb_GUIPlugin.Text = Lokalisierung.Properties.Resources.Labels_AnzeigeArtAuswählen;
                            }
                        }
                    };
                }
                MethodInvoker action = updateAction;
                if (this.InvokeRequired) this.BeginInvoke(action);
                else action();
            }
            UpdatePluginComboBox();
        }

        /// <summary>
        /// Lässt das Fenster kurz um seine Anfangsposition wackeln.
        /// </summary>
        /// <param name="in_o_StateInfo">Statusinformation des Timers</param>
        private void ShakeWindowTick(object in_o_StateInfo)
        {
            MethodInvoker resetAction = null;

            priv_ShakeWindowTimer.Change(-1, -1);
            priv_i32_AnzahlDerWackler++;
            int x = priv_AnfangsPosition.X;
            int y = priv_AnfangsPosition.Y;
            x += priv_Random.Next(-7, 7);
            y += priv_Random.Next(-7, 7);
            MethodInvoker moveAction = delegate
            {
                this.Location = new Point(x, y);
            };
            if (this.InvokeRequired) this.BeginInvoke(moveAction);
            else moveAction();
            x = priv_AnfangsPosition.X;
            y = priv_AnfangsPosition.Y;

            if (priv_i32_AnzahlDerWackler <= 125)
            {
                priv_ShakeWindowTimer.Change(10, -1);
                return;
            }

            priv_ShakeWindowTimer.Change(-1, -1);
            if (resetAction == null)
            {
                resetAction = delegate
                {
                    this.Location = priv_AnfangsPosition;
                };
            }
            MethodInvoker action = resetAction;
            if (this.InvokeRequired) this.BeginInvoke(action);
            else action();
            priv_i32_AnzahlDerWackler = 0;
        }

        public void FensterSchütteln(Kanal in_Kanal)
        {
        }

        public void AnsichtAktualisieren()
        {
            if (priv_Selected_Plugin != null && this.Visible && !this.IsDisposed && !this.Disposing && priv_b_Initialized)
            {
                System.Threading.Thread.Sleep(0);
                System.Threading.Thread.Sleep(150);
                UpdateTimer_Tick(null, null);
            }
        }

        private void TimerDeaktivieren()
        {
            priv_b_TimerDeaktivieren = true;
        }

        private void TimerAktivieren()
        {
            if (priv_b_TimerDeaktivieren)
            {
                priv_b_TimerDeaktivieren = false;
                if (UpdateTimer != null)
                {
                    if (this.Disposing || this.IsDisposed)
                    {
                        UpdateTimer.Tick -= new EventHandler(UpdateTimer_Tick);
                        return;
                    }
                    UpdateTimer.Tick += new EventHandler(UpdateTimer_Tick);
                }
            }
        }

        public void KanalHinzufügen(Kanal in_Kanal)
        {
            try
            {
                if (in_Kanal != null && priv_KanalListe != null)
                {
                    bool b_Vorhanden = false;
                    lock (priv_KanalListe)
                    {
                        foreach (object o_Eintrag in priv_KanalListe)
                        {
                            if (o_Eintrag != null && o_Eintrag.GetType() == typeof(Kanal))
                            {
                                Kanal VorhandenerKanal = o_Eintrag as Kanal;
                                if (((BasisKanalBeschreibung)VorhandenerKanal).SerienNummer == ((BasisKanalBeschreibung)in_Kanal).SerienNummer
                                    && VorhandenerKanal.KanalNummer == in_Kanal.KanalNummer)
                                {
                                    b_Vorhanden = true;
                                    break;
                                }
                            }
                        }
                    }
                    if (!b_Vorhanden)
                    {
                        lock (priv_KanalListe)
                        {
                            priv_KanalListe.Add(in_Kanal);
                        }
                    }
                    if (priv_Selected_Plugin != null)
                    {
                        priv_Selected_Plugin.KanalHinzufügen(in_Kanal);
                    }
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((string)null, this.GetType(), MethodBase.GetCurrentMethod(), ex);
            }
        }

        public void KanalEntfernen(Kanal in_Kanal)
        {
        }
        #endregion Funktionen

        #region EventHandler
        public DatenbankVerbindungShared.iDatenbankVerbindung DatenBankVerbindung
        {
            set
            {
                priv_DatenbankVerbindug = value;
                if (priv_b_Initialized)
                {
                    priv_Selected_Plugin.DatenbankVerbindung(priv_DatenbankVerbindug);
                }
            }
        }

        private void cb_GUIPlugin_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                foreach (Control Steuerelement in tableLayoutPanel1.Controls)
                {
                    if (Steuerelement.GetType() != typeof(ComboBox) && Steuerelement.GetType() != typeof(Button) && Steuerelement.GetType() != typeof(TableLayoutPanel))
                    {
                        tableLayoutPanel1.Controls.Remove(Steuerelement);
                        Steuerelement.Dispose();
                        break;
                    }
                }
                System.Threading.Thread.Sleep(0);

                if (this.cb_GUIPlugin.SelectedItem != null && this.cb_GUIPlugin.SelectedIndex >= 0)
                {
                    Kanal AktiverKanal = null;
                    if (priv_Selected_Plugin != null && priv_Selected_Plugin.AktiveKanäle != null)
                    {
                        AktiverKanal = priv_Selected_Plugin.AktiveKanäle[0];
                    }

                    DictionaryEntry AusgewählterEintrag = (DictionaryEntry)this.cb_GUIPlugin.SelectedItem;
                    Guid AusgewählteGuid = (Guid)AusgewählterEintrag.Key;

                    foreach (Type PluginTyp in priv_GUIDarstellungsPluginTypen)
                    {
                        Guid PluginGuid = default(Guid);
                        object[] Attribute = PluginTyp.Assembly.GetCustomAttributes(typeof(GuidAttribute), false);
                        if (Attribute != null && Attribute.Length >= 1 && Attribute[0].GetType() == typeof(GuidAttribute))
                        {
                            GuidAttribute Attribut = Attribute[0] as GuidAttribute;
                            PluginGuid = new Guid(Attribut.Value);
                        }

                        if (PluginGuid == AusgewählteGuid)
                        {
                            try
                            {
                                priv_Selected_Plugin = Activator.CreateInstance(PluginTyp) as iGUIDarstellung;
                                this.Disposed += new EventHandler(f_GUIDarstellungShared_Disposed);
                                priv_Selected_Plugin.DatenbankVerbindung(priv_DatenbankVerbindug);
                                priv_b_Initialized |= this.Visible;

                                tableLayoutPanel1.Controls.Add(priv_Selected_Plugin.GUIAnzeigeGenerieren(), 0, 1);
                                Control Anzeige = tableLayoutPanel1.Controls[tableLayoutPanel1.Controls.Count - 1];
                                Anzeige.DragDrop += new DragEventHandler(_DragDrop);
                                Anzeige.DragEnter += new DragEventHandler(_DragEnter);
                                Anzeige.DragLeave += new EventHandler(_DragLeave);
                                Anzeige.DragOver += new DragEventHandler(_DragOver);
                                Anzeige.GiveFeedback += new GiveFeedbackEventHandler(_GiveFeedback);
                                Anzeige.AllowDrop = true;

                                if (UpdateTimer != null)
                                {
                                    UpdateTimer.Tick -= new EventHandler(UpdateTimer_Tick);
                                    UpdateTimer.Stop();
                                    UpdateTimer.Dispose();
                                }
                                UpdateTimer = new System.Windows.Forms.Timer();
                                int i32_Interval = Convert.ToInt32(priv_Selected_Plugin.IntervalZeit());
                                while (i32_Interval < 5000)
                                {
                                    i32_Interval *= 10;
                                }
                                UpdateTimer.Interval = i32_Interval;

                                priv_Selected_Plugin.AktuelleAuthentifizierung = priv_AktuelleAuthentifizierung;

                                lock (priv_KanalListe)
                                {
                                    foreach (object o_Eintrag in priv_KanalListe)
                                    {
                                        if (o_Eintrag != null && o_Eintrag.GetType() == typeof(Kanal))
                                        {
                                            Kanal NeuerKanal = o_Eintrag as Kanal;
                                            priv_Selected_Plugin.KanalHinzufügen(NeuerKanal);
                                            System.Threading.Thread.Sleep(0);
                                        }
                                    }
                                }
                                System.Threading.Thread.Sleep(0);

                                if (AktiverKanal != null)
                                {
                                    Kanal[] AktiveKanäle = new Kanal[1];
                                    AktiveKanäle[0] = AktiverKanal;
                                    priv_Selected_Plugin.AktiveKanäle = AktiveKanäle;
                                    System.Threading.Thread.Sleep(0);
                                }

                                UpdateTimer.Tick += new EventHandler(UpdateTimer_Tick);
                                if (priv_Selected_Plugin != null)
                                {
                                    i32_Interval = Convert.ToInt32(priv_Selected_Plugin.IntervalZeit() * 10d);
                                    while (i32_Interval < 10000)
                                    {
                                        i32_Interval *= 10;
                                    }
                                    UpdateTimer.Interval = i32_Interval;
                                    priv_Selected_Plugin.AnsichtNeuZeichnen();
                                }
                                UpdateTimer.Start();
                                System.Threading.Thread.Sleep(0);
                                break;
                            }
                            catch (Exception ex)
                            {
                                throw ex;
                            }
                        }
                    }
                    UpdateUI();
                }
            }
            catch (Exception)
            {
            }
        }

        private void f_GUIDarstellungShared_Disposed(object sender, EventArgs e)
        {
            if (UpdateTimer != null)
            {
                UpdateTimer.Tick -= new EventHandler(UpdateTimer_Tick);
                UpdateTimer.Enabled = false;
                UpdateTimer.Stop();
                UpdateTimer.Dispose();
                UpdateTimer = null;
            }
            priv_Selected_Plugin = null;
        }

        private void UpdateTimer_Tick(object sender, EventArgs e)
        {
            MethodInvoker updateAction = null;
            if (priv_b_Initialized)
            {
                try
                {
                    try
                    {
                        if (UpdateTimer != null)
                        {
                            UpdateTimer.Tick -= new EventHandler(UpdateTimer_Tick);
                            if (priv_Selected_Plugin != null)
                            {
                                UpdateTimer.Stop();
                                int i32_Interval = Convert.ToInt32(priv_Selected_Plugin.IntervalZeit());
                                while (i32_Interval < 5000)
                                {
                                    i32_Interval *= 10;
                                }
                                UpdateTimer.Interval = i32_Interval;
                                priv_Selected_Plugin.AnsichtNeuZeichnen();
                                UpdateTimer.Start();
                            }
                        }

                        if (!this.IsDisposed && !this.Disposing)
                        {
                            if (priv_DatenbankVerbindug != null)
                            {
                                if (updateAction == null)
                                {
                                    updateAction = delegate
                                    {
                                        Lokalisierung.Lokalisierung.Sprache = System.Threading.Thread.CurrentThread.CurrentUICulture;
                                        this.tssl_Info.Text = priv_DatenbankVerbindug.DatenbankVerbindungsName();
                                        if (priv_Selected_Plugin != null)
                                        {
                                            if (this.Text != priv_Selected_Plugin.EmpfohleneFensterÜberschrift())
                                            {
                                                this.Text = priv_Selected_Plugin.EmpfohleneFensterÜberschrift();
                                            }
                                            if (priv_Selected_Plugin.LiveAnzeige())
                                            {
                                                this.tssl_Info.Text = Lokalisierung.Properties.Resources.Labels_LiveAnsicht;
                                            }
                                            DateTime? dt_LetztesUpdate = priv_Selected_Plugin.LetztesUpdate();
                                            if (dt_LetztesUpdate.HasValue)
                                            {
                                                this.tssl_Info.Text += " " + Lokalisierung.Properties.Resources.Labels_LetztesUpdate + " "
                                                    + priv_Selected_Plugin.LetztesUpdate().Value.ToLocalTime().ToString(priv_str_DateTimeFormatString);
                                                if (!this.tssl_Info.Visible)
                                                {
                                                    this.tssl_Info.Visible = true;
                                                }
                                            }
                                            else if (this.tssl_Info.Visible)
                                            {
                                                this.tssl_Info.Visible = false;
                                            }
                                        }
                                    };
                                }
                                MethodInvoker action = updateAction;
                                if (!this.IsDisposed)
                                {
                                    if (this.InvokeRequired) this.BeginInvoke(action);
                                    else action();
                                }
                                else if (UpdateTimer != null)
                                {
                                    UpdateTimer.Tick -= new EventHandler(UpdateTimer_Tick);
                                    UpdateTimer.Enabled = false;
                                    UpdateTimer.Stop();
                                    UpdateTimer.Dispose();
                                    UpdateTimer = null;
                                }
                            }
                        }
                        else if (UpdateTimer != null)
                        {
                            UpdateTimer.Enabled = false;
                            UpdateTimer.Stop();
                            UpdateTimer.Dispose();
                            UpdateTimer = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((string)null, this.GetType(), MethodBase.GetCurrentMethod(), ex);
                    }
                }
                finally
                {
                    if (!this.IsDisposed && !this.Disposing)
                    {
                        if (!priv_b_TimerDeaktivieren)
                        {
                            UpdateTimer.Tick += new EventHandler(UpdateTimer_Tick);
                        }
                    }
                    else if (UpdateTimer != null)
                    {
                        UpdateTimer.Enabled = false;
                        UpdateTimer.Stop();
                        UpdateTimer.Dispose();
                        UpdateTimer = null;
                    }
                }
            }
        }

        private void f_GUIDarstellung_VisibleChanged(object sender, EventArgs e)
        {
            if (!priv_b_Initialized)
            {
                if (this.Visible && priv_Selected_Plugin != null)
                {
                    priv_Selected_Plugin.DatenbankVerbindung(priv_DatenbankVerbindug);
                    priv_b_Initialized = true;
                    UpdateUI();
                }
            }
            else
            {
                if (this.Visible)
                {
                    TimerAktivieren();
                    return;
                }
                TimerDeaktivieren();
            }
        }

        private void f_GUIDarstellungShared_evh_WindowStateChanged(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Minimized)
            {
                TimerDeaktivieren();
                return;
            }
            TimerAktivieren();
        }

        private void f_GUIDarstellungShared_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (UpdateTimer != null)
            {
                UpdateTimer.Tick -= new EventHandler(UpdateTimer_Tick);
                UpdateTimer.Enabled = false;
                UpdateTimer.Stop();
                UpdateTimer.Dispose();
                UpdateTimer = null;
            }
            foreach (Control Steuerelement in tableLayoutPanel1.Controls)
            {
                if (Steuerelement.GetType() != typeof(ComboBox) && Steuerelement.GetType() != typeof(Button) && Steuerelement.GetType() != typeof(TableLayoutPanel))
                {
                    tableLayoutPanel1.Controls.Remove(Steuerelement);
                    Steuerelement.Dispose();
                }
            }
        }

        private void f_GUIDarstellungShared_SizeChanged(object sender, EventArgs e)
        {
            if (priv_LastWindowState != this.WindowState)
            {
                evh_WindowStateChanged(this, e);
                priv_LastWindowState = this.WindowState;
            }
        }

        private void _DragDrop(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
            try
            {
                Kanal GezogenerKanal = e.Data.GetData(typeof(Kanal)) as Kanal;
                if (GezogenerKanal != null)
                {
                    e.Effect = DragDropEffects.Move;
                    KanalHinzufügen(GezogenerKanal);
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((string)null, this.GetType(), MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void _DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
            try
            {
                Kanal GezogenerKanal = e.Data.GetData(typeof(Kanal)) as Kanal;
                if (GezogenerKanal != null)
                {
                    e.Effect = DragDropEffects.Move;
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((string)null, this.GetType(), MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void _DragLeave(object sender, EventArgs e)
        {
        }

        private void _DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
            try
            {
                Kanal GezogenerKanal = e.Data.GetData(typeof(Kanal)) as Kanal;
                if (GezogenerKanal != null)
                {
                    e.Effect = DragDropEffects.Move;
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((string)null, this.GetType(), MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void _GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
        }
        #endregion EventHandler
    }
}
