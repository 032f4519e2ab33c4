    /*
     * Builds the main window's start-up and language handling. The constructor shows a splash
     * screen, lists the languages found as satellite resource folders, restores the data-collector
     * address, language and saved login from the registry, and loads plugins from the Plugins
     * folder in one pass per interface name. Setting Sprache stores the culture, relabels the
     * window through UpdateUI and pushes the culture into the open configuration windows, context
     * menus and curve displays it can reach by handle or as MDI children. A 35-second timer queues
     * a thread-pool pass that copies each channel's latest database row into the tree. The Tick
     * handler detaches itself before queuing and the pass reattaches it when done, so ticks during
     * a pass start no second one.
     */
    using System;
    using System.IO;
    using Microsoft.Win32;
    using System.Windows.Forms;
    using System.Reflection;
    using System.Diagnostics;
    using Lokalisierung;
    using System.Net;
    using System.Threading;
    using System.Collections.Generic;
    using DatenbankVerbindungShared;
    using System.Data;
    using System.Drawing;
    using System.Globalization;
    using KanalBeschreibung;
    using WerteTypen;
    using uiModulBaumStruktur;
    using System.Net.Sockets;
    using Serialisierung;

namespace DrareRel
{
    public partial class f_netIllustrator : Form
    {
        /// <summary>
        /// Gets the culture held in priv_CultureInfo. The setter first makes the application and
        /// the Lokalisierung library use the new culture. Only when it differs from the stored one
        /// does it relabel this window and every open child window it knows of.
        /// </summary>
        public CultureInfo Sprache
        {
            get
            {
                return priv_CultureInfo;
            }
            set
            {
                try
                {
                    // CultureInfo defines no == operator, so these != tests compare references. A
                    // fresh CultureInfo with the same name, such as the one
                    // tscb_Sprache_SelectedIndexChanged creates, still counts as a change and
                    // reruns everything below.
                    if (System.Windows.Forms.Application.CurrentCulture != value)
                    {
                        System.Windows.Forms.Application.CurrentCulture = value;
                    }
                    if (Lokalisierung.Lokalisierung.Sprache != value)
                    {
                        Lokalisierung.Lokalisierung.Sprache = value;
                    }
                    // Only this third test gates the refresh. The two tests above keep the global
                    // cultures in step even when the stored value already matches.
                    if (this.priv_CultureInfo != value)
                    {
                        priv_CultureInfo = value;
                        // UpdateUI reads the culture back through Sprache, so the field has to be
                        // assigned before this call.
                        UpdateUI();

                        try
                        {
                            // Text der MessageBox Anzeige aktualisieren
                            MethodInvoker m = delegate
                            {
                                // Text der MessageBox Anzeige aktualisieren
                                if (richTextBox1 != null)
                                {
                                    // The lock is taken on the text box object itself, so other
                                    // code that locks richTextBox1 waits while it is cleared.
                                    lock (richTextBox1)
                                    {
                                        richTextBox1.Clear();
                                    }
                                }
                            };
                            // BeginInvoke needs a created window handle. The message text is
                            // therefore cleared only while the form is visible and not being
                            // disposed; otherwise the clear is skipped and the rest of the refresh
                            // still runs.
                            if (this != null && this.Visible == true && this.IsDisposed == false && this.Disposing == false)
                            {
                                // The clear is queued to the UI thread and runs after this setter
                                // returns, not before the loops below.
                                this.BeginInvoke(m);
                            }

                            #region GUI aller geöffneter Fenster mit allen Dialog-Fenstern aktualisieren

                            // Each list holds window handles. Control.FromHandle turns a handle
                            // back into its form, and the as-cast selects the expected type. A
                            // failure for one window is reported and the loop moves on to the next
                            // handle, so one closed window does not stop the others from being
                            // relabelled.
                            foreach (IntPtr intKonfiguration in priv_IntPtrList_GeöffneteSchnittstellenKonfigurationen)
                            {
                                try
                                {
                                    KommunikationShared.f_SchnittstellenKonfiguration Konfiguration = System.Windows.Forms.Control.FromHandle(intKonfiguration) as KommunikationShared.f_SchnittstellenKonfiguration;
                                    Konfiguration.Sprache = this.Sprache;
                                }
                                catch (Exception Fehler)
                                {
                                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), Fehler);
                                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), Fehler);
                                }
                            }

                            // Channel, switch-module and virtual-channel configuration windows
                            // follow the same handle pattern. The knot, module and
                            // computer-settings handle lists are not visited by this setter.
                            foreach (IntPtr intKonfiguration in priv_IntPtrList_GeöffneteKanalKonfigurationen)
                            {
                                try
                                {
                                    GUIModulKonfiguration.f_KanalKonfiguration Konfiguration = System.Windows.Forms.Control.FromHandle(intKonfiguration) as GUIModulKonfiguration.f_KanalKonfiguration;
                                    Konfiguration.Sprache = this.Sprache;
                                }
                                catch (Exception Fehler)
                                {
                                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), Fehler);
                                }
                            }

                            foreach (IntPtr intKonfiguration in priv_IntPtrList_GeöffneteSchaltModulKonfigurationen)
                            {
                                try
                                {
                                    GUIModulKonfiguration.f_SchaltModulKonfiguration Konfiguration = System.Windows.Forms.Control.FromHandle(intKonfiguration) as GUIModulKonfiguration.f_SchaltModulKonfiguration;
                                    Konfiguration.Sprache = this.Sprache;
                                }
                                catch (Exception Fehler)
                                {
                                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), Fehler);
                                }
                            }

                            foreach (IntPtr intKonfiguration in priv_IntPtrList_GeöffneteVirtuelleKanalKonfigurationen)
                            {
                                try
                                {
                                    GUIModulKonfiguration.f_VirtuellerKanalKonfiguration Konfiguration = System.Windows.Forms.Control.FromHandle(intKonfiguration) as GUIModulKonfiguration.f_VirtuellerKanalKonfiguration;
                                    Konfiguration.Sprache = this.Sprache;
                                }
                                catch (Exception Fehler)
                                {
            
                                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), Fehler);
                                }
                            }

                            // MDI children are matched by exact type through GetType(), so only
                            // forms whose runtime type is exactly f_GUIDarstellungShared get the
                            // new culture here.
                            foreach (System.Windows.Forms.Form form in this.MdiChildren)
                            {
                                try
                                {
                                    if (form.GetType() == typeof(GUIKurvenDarstellungShared.f_GUIDarstellungShared))
                                    {
                                        GUIKurvenDarstellungShared.f_GUIDarstellungShared kurvenDarstellung = form as GUIKurvenDarstellungShared.f_GUIDarstellungShared;
                                        kurvenDarstellung.Sprache = this.Sprache;
                                    }
                                }
                                catch (Exception Fehler)
                                {
                   
                                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), Fehler);
                                }
                            }

                            #endregion

                            // Unlike the loops above, the context-menu list is walked under a lock
                            // on the list itself, and the try sits outside the loop. The first
                            // menu that fails therefore ends the walk for the menus after it.
                            lock (priv_IntPtrList_GeöffneteKanalSchnellMenüs)
                            {
                                try
                                {
                                    foreach (IntPtr intKonfiguration in priv_IntPtrList_GeöffneteKanalSchnellMenüs)
                                    {
                                        GUIModulKonfiguration.f_KontextMenü Konfiguration = System.Windows.Forms.Control.FromHandle(intKonfiguration) as GUIModulKonfiguration.f_KontextMenü;
                                        Konfiguration.Sprache = this.Sprache;
                                    }
                                }
                                catch (Exception Fehler)
                                {
                                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), Fehler);
                                }
                            }
                        }
                        catch (Exception Fehler)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), Fehler);
                        }
                    }
                }
                catch (Exception Fehler)
                {
                    // Errors anywhere in the setter are reported, not thrown. The caller keeps
                    // running with whatever steps had completed before the failure.
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), Fehler);
                }
            }
        }
        #region UI anhängig von der eingestellten Sprache aktualisieren

        /// <summary>
        /// Rewrites the window title, menu captions and tooltips from the resource strings. The
        /// work is wrapped in a delegate that is sent to the UI thread with BeginInvoke when called
        /// from another thread and run at once otherwise, so UpdateUI may be called from any
        /// thread.
        /// </summary>
        private void UpdateUI()
        {
            try
            {
                MethodInvoker m = delegate
                {
                    // Sets the library culture from Sprache at the moment the delegate actually
                    // runs, before any resource string below is read. This matters when the
                    // delegate runs later through BeginInvoke.
                    Lokalisierung.Lokalisierung.Sprache = this.Sprache;
                    this.Text = Lokalisierung.Properties.Resources.Labels_AnzeigeClient;
                    #region Labels

                    tsmi_Zeit.Text = Lokalisierung.Properties.Resources.Labels_Uhrzeit;
                    tsmi_ClientZeit.Text = Lokalisierung.Properties.Resources.Labels_Lokal;
                    tsmi_ServerZeit.Text = Lokalisierung.Properties.Resources.Labels_Entfernt;

                    // The chained assignment gives the collector menu and the network-connection
                    // item the same caption.
                    tsmi_Datensammler.Text = tsmi_NetzwerkVerbindung.Text = Lokalisierung.Properties.Resources.Labels_Datensammler;
                    // Tooltips are two resource strings joined by one space, for example the
                    // network label followed by the IP-address label.
                    this.tstb_DatensammlerIPAdresse.ToolTipText = Lokalisierung.Properties.Resources.Labels_Netzwerk + " " + Lokalisierung.Properties.Resources.Labels_IPAdresse;
                    this.tstb_DatensammlerPortNummer.ToolTipText = Lokalisierung.Properties.Resources.Labels_Netzwerk + " " + Lokalisierung.Properties.Resources.Labels_Port;
                    this.tssl_VerbindungZumDatensammlerHerstellen.Text = Lokalisierung.Properties.Resources.Labels_VerbindungHerstellen;

                    tsmi_DatenbankArt.Text = Lokalisierung.Properties.Resources.Labels_Datenbank;
                    this.tstb_DatenbankIPAdresse.ToolTipText = Lokalisierung.Properties.Resources.Labels_Datenbank + " " + Lokalisierung.Properties.Resources.Labels_IPAdresse;
                    this.tstb_DatenbankPortNummer.ToolTipText = Lokalisierung.Properties.Resources.Labels_Datenbank + " " + Lokalisierung.Properties.Resources.Labels_Port;
                    this.tssl_VerbindungZurDatenbankHerstellen.Text = Lokalisierung.Properties.Resources.Labels_VerbindungHerstellen;

                    this.tsmi_Sprache.Text = Lokalisierung.Properties.Resources.Labels_Sprache;
                    this.tscb_Sprache.ToolTipText = Lokalisierung.Properties.Resources.Labels_Sprache;
                    this.tsmi_Ansicht.Text = Lokalisierung.Properties.Resources.Labels_Ansicht;
                    this.tsmi_BaumStrukturAnzeigen.Text = Lokalisierung.Properties.Resources.Labels_ModulÜbersicht;
                    this.tsmi_Fenster.Text = Lokalisierung.Properties.Resources.Labels_NeuesFenster;
                    this.tsmi_Hilfe.Text = Lokalisierung.Properties.Resources.Labels_Hilfe;
                    
                    this.tsmi_Über.Text = Lokalisierung.Properties.Resources.Labels_Über;
                    tsmi_StatusAnzeigen.Text = Lokalisierung.Properties.Resources.Labels_Status;
                    #endregion
                    #region Menüpunkte und ToolTips

                    // Each of these items shows the same string as both its text and its tooltip.
                    this.tsmi_AufzeichnungStarten.ToolTipText = this.tsmi_AufzeichnungStarten.Text = Lokalisierung.Properties.Resources.Labels_AufzeichnungStarten;
                    this.tsmi_AufzeichnungStoppen.ToolTipText = this.tsmi_AufzeichnungStoppen.Text = Lokalisierung.Properties.Resources.Labels_AufzeichnungStoppen;
                    this.tsmi_SystemEinlesen.ToolTipText = this.tsmi_SystemEinlesen.Text = Lokalisierung.Properties.Resources.Labels_Einlesen;
                    this.tsmi_VirtuellenKanalErstellen.ToolTipText = this.tsmi_VirtuellenKanalErstellen.Text = Lokalisierung.Properties.Resources.Labels_NeuerVirtuellerKanal;
                    this.tsmi_Anordnung.ToolTipText = this.tsmi_Anordnung.Text = Lokalisierung.Properties.Resources.Labels_Anordnung;
                    this.tsmi_Anordnung_Vertikal.ToolTipText = this.tsmi_Anordnung_Vertikal.Text = Lokalisierung.Properties.Resources.Labels_Nebeneinander;
                    this.tsmi_Anordnung_Horizontal.ToolTipText = this.tsmi_Anordnung_Horizontal.Text = Lokalisierung.Properties.Resources.Labels_Untereinander;
                    this.tsmi_Anordnung_Kaskadiert.ToolTipText = this.tsmi_Anordnung_Kaskadiert.Text = Lokalisierung.Properties.Resources.Labels_Überlappend;
                    this.tsmiLetzteAuthentifizierungSpeichern.Text = this.tsmiLetzteAuthentifizierungSpeichern.Text = Lokalisierung.Properties.Resources.Labels_LetzteAuthentifizierungSpeichern;

                    #endregion
                };
                if (InvokeRequired)
                    this.BeginInvoke(m);
                else m();
            }
            catch (Exception Fehler)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), Fehler);
            }
        }

        #endregion

        /// <summary>
        /// Starts as an empty array rather than null.
        /// </summary>
        private string[] Assemblies = new string[0];

        /// <summary>
        /// Field initialisers run before the constructor body. Until a language is chosen, Sprache
        /// therefore returns the application culture that was current when the form was created.
        /// </summary>
        private CultureInfo priv_CultureInfo = Application.CurrentCulture;

        #region Plugin Listen

        /// <summary>
        /// Database plugin instances in load order. ThreadPoolCallbackBaumStrukturUpdaten queries
        /// only the element at index 0.
        /// </summary>
        List<DatenbankVerbindungShared.iDatenbankVerbindung> DatenbankPlugins = new List<DatenbankVerbindungShared.iDatenbankVerbindung>();
        /// <summary>
        /// Communication plugins are kept as types and are not instantiated in this constructor.
        /// </summary>
        List<Type> KommunikationsPlugins = new List<Type>();

        #endregion

        #region IntPtrListen von Geöffneten Modul Konfigurationen

        /// <summary>
        /// Liste von Handles geöffneter Schnittstellen Konfigurationen
        /// </summary>
        private List<IntPtr> priv_IntPtrList_GeöffneteSchnittstellenKonfigurationen =
            new List<IntPtr>();

        /// <summary>
        /// Liste von Handles geöffneter Knoten Konfigurationen
        /// </summary>
        private List<IntPtr> priv_IntPtrList_GeöffneteKnotenKonfigurationen =
            new List<IntPtr>();

        /// <summary>
        /// Liste von Handles geöffneter Modul Konfigurationen
        /// </summary>
        private List<IntPtr> priv_IntPtrList_GeöffneteModulKonfigurationen =
            new List<IntPtr>();

        /// <summary>
        /// Liste von Handles geöffneter Kanal Konfigurationen
        /// </summary>
        private List<IntPtr> priv_IntPtrList_GeöffneteKanalKonfigurationen =
            new List<IntPtr>();

        /// <summary>
        /// Liste von Handles geöffneter Kanal schnell Menüs
        /// </summary>
        private List<IntPtr> priv_IntPtrList_GeöffneteKanalSchnellMenüs =
            new List<IntPtr>();

        /// <summary>
        /// Liste von Handles geöffneter Schaltmodul Konfigurationen
        /// </summary>
        private List<IntPtr> priv_IntPtrList_GeöffneteSchaltModulKonfigurationen =
            new List<IntPtr>();

        /// <summary>
        /// Liste von Handles geöffneter Virtueller Kanal Konfigurationen
        /// </summary>
        private List<IntPtr> priv_IntPtrList_GeöffneteVirtuelleKanalKonfigurationen =
            new List<IntPtr>();

        /// <summary>
        /// Liste von Handles geöffneter Computer Einstellungen
        /// </summary>
        private List<IntPtr> priv_IntPtrList_GeöffneteComputerEinstellungen =
            new List<IntPtr>();

        #endregion

        #region Konstruktor

        /// <summary>
        /// Order matters here. The splash screen and the AssemblyLoad handler are set up before
        /// InitializeComponent and plugin loading, so assemblies loaded afterwards are shown and
        /// logged. The language list is filled before the stored culture is selected from it. An
        /// exception that reaches the outer catch is reported and rethrown wrapped as Form1(), so a
        /// missing Plugins folder or a faulty plugin aborts construction of the form.
        /// </summary>
        public f_netIllustrator()
        {
            // The licence flag starts false. It is set only in the plugin loop, when a plugin file
            // path contains one particular library name.
            privbLGPLLizenzAnzeigen = false;
            try
            {
                #region Setzen des Anwendungs Icons

                try
                {
                    // The embedded image is redrawn into a 300×300 bitmap with bicubic
                    // interpolation and turned into an icon handle. A failure here only loses the
                    // custom icon; construction goes on.
                    Bitmap displayIcon = new Bitmap(300, 300);
                    var g = Graphics.FromImage(displayIcon);
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    g.DrawImage(Lokalisierung.Lokalisierung.Images.netIllustrator, 0, 0, 300, 300);
                    g.Flush();
                    // GetHicon creates an unmanaged icon handle from the bitmap, and
                    // Icon.FromHandle wraps that handle for the form.
                    this.Icon = Icon.FromHandle(displayIcon.GetHicon());
                }
                catch (Exception Fehler)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), Fehler);
                }

                #endregion

                // All permission and connection flags start false, and nothing in this constructor
                // sets any of them to true.
                priv_b_BereitsZuEinemServerVerbunden = false;
                priv_b_SystemInitialisierungIstErlaubt = false;
                priv_b_AufzeichnungsÄnderungIstErlaubt = false;
                priv_b_EinstellungsÄnderungIstErlaubt = false;

                priv_b_ZurDatenbankVerbunden = false;
                this.Hide();
                MethodInvoker m;
                m = delegate
                {
                    priv_SplashScreen = new SplashScreen.f_SplashScreen();
                    priv_SplashScreen.Text = Lokalisierung.Properties.Resources.Labels_AnzeigeClient;
                    priv_SplashScreen.StartPosition = FormStartPosition.Manual;
                    priv_SplashScreen.Location = new System.Drawing.Point(400, 400);
                    priv_SplashScreen.HintergrundFarbe = System.Drawing.KnownColor.BurlyWood.ToString();
                    priv_SplashScreen.Logo = Lokalisierung.Lokalisierung.Images.netIllustrator;
                    priv_SplashScreen.Show();
                    priv_SplashScreen.TopMost = true;
                    priv_SplashScreen.Update();
                };
                // InvokeRequired is false before the form's handle exists, so during construction
                // the splash screen is created and shown directly on the constructing thread.
                if (this.InvokeRequired)
                    this.BeginInvoke(m);
                else m();

                // Subscribed before InitializeComponent and before any plugin is loaded, so each
                // assembly loaded from here on reaches the splash screen and the log.
                AppDomain.CurrentDomain.AssemblyLoad += CurrentDomain_AssemblyLoad;

                this.priv_evh_InitializingFinished += f_DrareRel_priv_evh_InitializingFinished;

                // The order of these names fixes the order of the plugin passes below. Pass 0
                // looks for network plugins, pass 1 for database plugins and pass 2 for
                // communication plugins. PluginCount is this array's length, 3.
                InterfaceNames = new string[] { typeof(NetzwerkVerbindungShared.iNetzwerkVerbindung).Name, typeof(DatenbankVerbindungShared.iDatenbankVerbindung).Name, typeof(KommunikationShared.iKommunikation).Name };

                // Read before InitializeComponent. Directory.GetFiles throws when the Plugins
                // folder is absent; that exception ends in the outer catch and fails construction.
                string[] Plugins = Directory.GetFiles(Application.StartupPath + @"\Plugins");

                InitializeComponent();

                // Clears any designer items so the list shows only cultures found on disk.
                tscb_Sprache.Items.Clear();

                string[] Verzeichnisse =
                    Directory.GetDirectories(Application.StartupPath);

                // A subdirectory counts as a language only when it holds
                // Lokalisierung.resources.dll, which is the satellite-assembly layout. Its folder
                // name must be a valid culture name; otherwise the CultureInfo constructor throws,
                // and that folder is reported and skipped.
                foreach (string d in Verzeichnisse)
                {
                    try
                    {
                        #region Nach bekannten Lokalisierungs-Assemblies suchen

                        if (File.Exists(d + @"\" + "Lokalisierung.resources.dll") == true)
                        {
                            string verzeichnis = Path.GetFileName(d);
                            CultureInfo ci = new CultureInfo(verzeichnis);

                            // The list shows the parent culture's native name. Folders de-DE and
                            // de-AT both map to the native name of de, Deutsch, and Contains keeps
                            // it to one entry.
                            if (tscb_Sprache.Items.Contains(ci.Parent.NativeName) == false)
                            {
                                tscb_Sprache.Items.Add(ci.Parent.NativeName);
                            }

                        }

                        #endregion
                    }
                    catch (Exception Fehler)
                    {
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), Fehler);
                    }
                }

                try
                {
                    #region Letzte Konfiguration aus der Registriertdatenbank laden

                    // These are the defaults for building the registry key. When the assembly
                    // carries a GuidAttribute, its value replaces the literal GUID.
                    priv_str_GUID = "8f19d479-2974-4d06-8171-0ea302c7def0";
                    priv_str_Hersteller = "Sample Devices Inc";

                    object[] guids = GetType().Assembly.GetCustomAttributes(
                        typeof(System.Runtime.InteropServices.GuidAttribute), false);

                    // Only the first GuidAttribute is used. Guid.ToString() gives the 36-character
                    // hyphenated form without braces, so the key format below can add them.
                    if (guids != null &&
                        guids.Length >= 1 &&
                        guids[0].GetType() == typeof(System.Runtime.InteropServices.GuidAttribute))
                    {
                        System.Runtime.InteropServices.GuidAttribute
                                    guid = guids[0] as System.Runtime.InteropServices.GuidAttribute;
                        Guid id = new Guid(guid.Value);
                        priv_str_GUID = id.ToString();
                    }

                    // The doubled braces produce literal braces around the GUID. The result is
                    // HKEY_LOCAL_MACHINE\Software\Sample Devices
                    // Inc\{8f19d479-2974-4d06-8171-0ea302c7def0}\BelreDor netIllustrator.
                    priv_str_RegistryKey = string.Format(
                        @"HKEY_LOCAL_MACHINE\Software\{0}\{{{1}}}\BelreDor netIllustrator",
                        priv_str_Hersteller,
                        priv_str_GUID);

                    // Registry.GetValue returns the given default when the value is missing under
                    // an existing key.
                    string logIP = Microsoft.Win32.Registry.GetValue(
                        priv_str_RegistryKey,
                        "NetLogIP", "127.0.0.1").ToString();
                    try
                    {
                        // IPAddress.Parse serves only as a check. If the stored text is not an
                        // address it throws, the error is logged through the overload that takes
                        // false, and the text box keeps its designer value. The registry is read a
                        // second time for the value that is shown.
                        IPAddress.Parse(logIP);
                        this.tstb_DatensammlerIPAdresse.Text = Microsoft.Win32.Registry.GetValue(priv_str_RegistryKey, "NetLogIP", "127.0.0.1").ToString();
                    }
                    catch (Exception Fehler)
                    {
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), Fehler, false);
                    }

                    try
                    {
                        // Defaults to en-GB when no language is stored.
                        string cultureString = Microsoft.Win32.Registry.GetValue(
                            priv_str_RegistryKey,
                            "Sprache", "en-GB").ToString();

                        CultureInfo ci = new CultureInfo(cultureString);
                        // Selects the native name of the stored culture's parent, which matches
                        // how the entries were added above. If the stored name is not a culture,
                        // the catch falls back to the parent of en-GB.
                        tscb_Sprache.SelectedItem = ci.Parent.NativeName;
                    }
                    catch (Exception Fehler)
                    {
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), Fehler, false);
                        tscb_Sprache.SelectedItem = new CultureInfo("en-GB").Parent.NativeName;
                    }

                    try
                    {
                        // The flag is stored as a string. The cast fails on a value of another
                        // type, and bool.Parse accepts only true or false in any casing. Either
                        // failure skips the saved login.
                        bool BenutzerKennungSpeichern = bool.Parse((string)Microsoft.Win32.Registry.GetValue(
                            priv_str_RegistryKey,
                            "BenutzerKennungSpeichern", "false"));

                        this.tsmiLetzteAuthentifizierungSpeichern.Checked = BenutzerKennungSpeichern;

                        if (BenutzerKennungSpeichern == true)
                        {
                            // The saved login is read as raw bytes. It is turned back into an
                            // Authentifizierung object only when the option is ticked and the
                            // value exists; otherwise priv_Authentifizierung keeps its previous
                            // value.
                            byte[] authentifizierung = (byte[])Microsoft.Win32.Registry.GetValue(
                                priv_str_RegistryKey,
                                "Auth", null);

                            if (authentifizierung != null)
                            {
                                // ByteArray.ObjektErzeugen rebuilds an object from the bytes, and
                                // the cast requires that object to be an Authentifizierung. Any
                                // other type throws into the catch below.
                                priv_Authentifizierung = (NetzwerkVerbindungShared.Authentifizierung)ByteArray.ObjektErzeugen(authentifizierung);
                            }
                        }
                    }
                    catch (Exception Fehler)
                    {
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(@"Microsoft.Win32.Registry.GetValue(this.priv_str_RegistryKey, ""Auth"", null);", this.GetType(), MethodBase.GetCurrentMethod(), Fehler, false);
                    }
                    #endregion
                }
                catch (Exception Fehler)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), Fehler, false);
                }

                priv_b_BereitsZuEinemServerVerbunden = false;


                // The outer loop runs once per interface name. Each pass walks every plugin file
                // and calls Assembly.LoadFile on each eligible DLL, but it matches only classes
                // that implement InterfaceNames[i]. Network plugins are therefore collected first,
                // then database plugins, then communication plugins.
                for (int i = 0; i < this.PluginCount; i++)
                {
                    foreach (string plugin in Plugins)
                    {
                        // Checked on every file, before the DLL filter and in all three passes. It
                        // only ever sets the flag to true.
                        if (plugin.Contains("ZedGraph.dll") == true)
                        {
                            privbLGPLLizenzAnzeigen = true;
                        }

                        #region ausschließen von Assemblies die nicht geladen werden können

                        // Only files whose path ends in ".dll" are loaded, so an assembly's
                        // ".dll.config" beside it is skipped. The three named libraries are
                        // excluded from loading.
                        if (
                            plugin.EndsWith(".dll") &&
                        !plugin.Contains("C1.Win.C1Chart.2.dll") &&
                        !plugin.Contains("policy.2.0.Npgsql.dll") &&
                        !plugin.Contains("Mono.Security.dll")
                        )

                        #endregion
                        {
                            // LoadFile sits outside the try. A file that is not a loadable
                            // assembly therefore throws straight to the constructor's outer catch.
                            Assembly assembly = Assembly.LoadFile(plugin);
                            try
                            {
                                // GetTypes throws when some types of the assembly cannot be
                                // loaded. That error, like any plugin error below, is reported and
                                // rethrown wrapped as Interface Init fehlgeschlagen.
                                foreach (Type type in assembly.GetTypes())
                                {
                                    #region In der Assembly gefundenen Klassen nach Plugins durchsuchen

                                    if (type.IsClass)
                                    {
                                        // GetInterface matches by simple name, so a class can
                                        // match a same-named interface from another assembly. In
                                        // that case none of the three Equals tests below matches
                                        // and the class is skipped.
                                        Type iFace = type.GetInterface(
                                            InterfaceNames[i]);

                                        if (iFace != null)
                                        {
                                            #region iKommunikation
                                            if (iFace.Equals(typeof(KommunikationShared.iKommunikation)))
                                            {
                                                try
                                                {
                                                    // Only the type is recorded here; no instance is
                                                    // created in this pass.
                                                    KommunikationsPlugins.Add(type);
                                                }
                                                catch (Exception Fehler)
                                                {
                                                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), Fehler);
                                                    throw Fehler;
                                                }
                                            }

                                            #endregion
                                            #region iNetzwerkVerbindung
                                            else if (iFace.Equals(typeof(NetzwerkVerbindungShared.iNetzwerkVerbindung)))
                                            {
                                                try
                                                {
                                                    // Network and database plugins are created at once
                                                    // with Activator.CreateInstance, which needs a
                                                    // public parameterless constructor. A constructor
                                                    // that throws ends plugin loading and with it
                                                    // construction of the form.
                                                    NetzwerkVerbindungShared.iNetzwerkVerbindung iNetzwerkVerbindung = Activator.CreateInstance(type) as NetzwerkVerbindungShared.iNetzwerkVerbindung;
                                                    NetzwerkPlugins.Add(iNetzwerkVerbindung);
                                                }
                                                catch (Exception Fehler)
                                                {
                                                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), Fehler);
                                                    throw Fehler;
                                                }
                                            }

                                            #endregion
                                            #region iDatenbankVerbindung
                                            
                                            else if (iFace.Equals(typeof(DatenbankVerbindungShared.iDatenbankVerbindung)))
                                            {
                                                try
                                                {
                                                    DatenbankVerbindungShared.iDatenbankVerbindung iDatenBankVerbindung = Activator.CreateInstance(type) as DatenbankVerbindungShared.iDatenbankVerbindung;
                                                    this.DatenbankPlugins.Add(iDatenBankVerbindung);
                                                }
                                                catch (Exception Fehler)
                                                {
                                                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), Fehler);
                                                    throw Fehler;
                                                }
                                            }

                                            #endregion
                                        }
                                    }
                                }
                            }
                            catch (Exception Fehler)
                            {
                                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), Fehler);
                                // The wrapper keeps the original error as its inner exception. The
                                // outer catch wraps it once more, as Form1().
                                Exception e = new Exception("Interface Init fehlgeschlagen", Fehler);
                                throw e;
                            }

                            #endregion
                        }
                    }
                }

                // Tree events are wired after InitializeComponent has created uc_BaumStruktur1.
                // They cover clicks, double-clicks and drag and drop on computers, interfaces,
                // modules, switch modules, channels and virtual channels.
                this.uc_BaumStruktur1.evh_KanalAngeklickt += new uiModulBaumStruktur.KanalAngeklicktEventHandler(uc_BaumStruktur1_evh_KanalAngeklickt);
                this.uc_BaumStruktur1.evh_KnotenAngeklickt += new uiModulBaumStruktur.KnotenAngeklicktEventHandler(uc_BaumStruktur1_evh_KnotenAngeklickt);
                this.uc_BaumStruktur1.evh_ModulAngeklickt += new uiModulBaumStruktur.ModulAngeklicktEventHandler(uc_BaumStruktur1_evh_ModulAngeklickt);
                this.uc_BaumStruktur1.evh_SchaltModulAngeklickt += new uiModulBaumStruktur.SchaltModulAngeklicktEventHandler(uc_BaumStruktur1_evh_SchaltModulAngeklickt);
                this.uc_BaumStruktur1.evh_KanalDoppelGeklickt += new KanalDoppelKlickEventHandler(uc_BaumStruktur1_evh_KanalDoppelGeklickt);
                uc_BaumStruktur1.evh_ModulDoppelGeklickt += new ModulDoppelKlickEventHandler(uc_BaumStruktur1_evh_ModulDoppelGeklickt);
                this.uc_BaumStruktur1.evh_ObjektPerDragAndDropBewegtEventHandler += new ObjektPerDragAndDropBewegtEventHandler(uc_BaumStruktur1_evh_ObjektPerDragAndDropBewegtEventHandler);
                this.uc_BaumStruktur1.evh_SchnittstelleAngeklickt += new SchnittstelleAngeklicktEventHandler(uc_BaumStruktur1_evh_SchnittstelleAngeklickt);
                this.uc_BaumStruktur1.evh_ComputerAngeklickt += new ComputerAngeklicktEventHandler(uc_BaumStruktur1_evh_ComputerAngeklickt);
                this.uc_BaumStruktur1.evh_VirtuellenKanalAngeklickt += new VirtuellenKanalAngeklicktEventHandler(uc_BaumStruktur1_evh_VirtuellenKanalAngeklickt);

                priv_tmr_StatusCodeUpdateTimer = new System.Windows.Forms.Timer();
                // The interval is in milliseconds, so 35000 gives one tick every 35 seconds. The
                // first tree refresh happens about 35 seconds after construction, not at once.
                priv_tmr_StatusCodeUpdateTimer.Interval = 35000;
                priv_tmr_StatusCodeUpdateTimer.Tick += new EventHandler(priv_tmr_StatusCodeUpdateTimer_Tick);
                priv_tmr_StatusCodeUpdateTimer.Start();
            }
            catch(Exception Fehler)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), Fehler);
                Exception e = new Exception("Form1()", Fehler);
                throw e;
            }
            // Raised only after construction has succeeded. The delegate's BeginInvoke runs
            // subscribers asynchronously on a thread-pool thread, with this form as the first
            // argument.
            if (EndeInitialisierung != null)
                EndeInitialisierung.BeginInvoke(this, null, null, null);
        }

        /// <summary>
        /// Opens one configuration window per channel of the double-clicked module, in the module's
        /// channel order. A null module does nothing.
        /// </summary>
        void uc_BaumStruktur1_evh_ModulDoppelGeklickt(object sender, ModulAngeklicktEventArgs e)
        {
            if (e.Modul != null)
            {
                foreach (KanalBeschreibung.KanalBeschreibung.Kanal kanal in e.Modul.Kanäle)
                {
                    KanalKonfigurationsFensterAnzeigen(kanal);
                }
            }
        }

        /// <summary>
        /// Opens the configuration window for the one channel that was double-clicked.
        /// </summary>
        private void uc_BaumStruktur1_evh_KanalDoppelGeklickt(object sender, KanalAngeklicktEventArgs e)
        {
            KanalKonfigurationsFensterAnzeigen(e.Kanal);
        }

        /// <summary>
        /// Runs on a thread-pool thread, queued by the timer tick. It walks computers, interfaces,
        /// modules and channels. For every channel with a serial number it reads the newest
        /// measurement row from the first database plugin, keyed by the computer's MAC address, the
        /// serial number and the channel number, then writes that row into the channel and the
        /// tree.
        /// </summary>
        public void ThreadPoolCallbackBaumStrukturUpdaten(Object oThreadContext)
        {
            try
            {
                // Skips the whole pass when the tree is hidden or has no computer list. The
                // finally block still reattaches the tick handler.
                if (uc_BaumStruktur1 != null &&
                    uc_BaumStruktur1.Visible == true &&
                    uc_BaumStruktur1.ComputerListe != null)
                {
                    // Locking the tree control holds off other code that locks it while the nested
                    // lists are walked.
                    lock (uc_BaumStruktur1)
                    {
                        foreach (KanalBeschreibung.KanalBeschreibung.Computer c in uc_BaumStruktur1.ComputerListe)
                        {
                            foreach (KanalBeschreibung.KanalBeschreibung.Schnittstelle s in c.Schnittstellen)
                            {
                                foreach (KanalBeschreibung.KanalBeschreibung.Modul m in s.Module)
                                {
                                    foreach (KanalBeschreibung.KanalBeschreibung.Kanal k in m.Kanäle)
                                    {
                                        if (k != null)
                                        {
                                            #region Werte anfordern

                                            // Channels without a serial number cannot be keyed in
                                            // the table and are left unchanged.
                                            if (k.SerienNummer != null)
                                            {
                                                DateTime ErfassungsZeit;
                                                Double Messwert;
                                                Int64 StatusCode;
                                                Int64 FehlerCode;

                                                // Both table-name arguments are the same literal.
                                                // All four out values come from one row.
                                                this.DatenbankPlugins[0].LetzteMesswertTabellenZeileLesen("ECtrl_GUI", "ECtrl_GUI", c.MACAdresse, k.SerienNummer.Value, k.KanalNummer, out ErfassungsZeit, out Messwert, out StatusCode, out FehlerCode);
                                                // Both values share one capture time and the error
                                                // code of the row. The status code is stored first,
                                                // then the measured value.
                                                k.WertSetzen(WerteTyp.StatusCode, ErfassungsZeit, StatusCode, FehlerCode, true);
                                                k.WertSetzen(WerteTyp.Messwert, ErfassungsZeit, Messwert, FehlerCode, true);

                                                // KanalDatenÄndern receives the same capture time
                                                // that was stored with both values.
                                                uc_BaumStruktur1.KanalDatenÄndern(k, ErfassungsZeit);
                                            }
                                            #endregion
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception Fehler)
            {
                // Any exception ends this pass, so later channels stay unrefreshed until the next
                // tick. It is logged rather than rethrown, because an exception leaving a
                // thread-pool callback would end the process.
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), Fehler, false);
            }
            finally
            {
                // Reattaching in finally restores the handler that
                // priv_tmr_StatusCodeUpdateTimer_Tick removed, whether the pass ended normally or
                // through an exception.
                priv_tmr_StatusCodeUpdateTimer.Tick += new EventHandler(priv_tmr_StatusCodeUpdateTimer_Tick);

            }
        }

        void priv_tmr_StatusCodeUpdateTimer_Tick(object sender, EventArgs e)
        {
            // Detaching the handler before queuing means ticks that arrive while a pass runs start
            // no new pass; the timer itself keeps running. Removing through a new delegate works
            // because delegates to the same method on the same target compare equal.
            priv_tmr_StatusCodeUpdateTimer.Tick -= new EventHandler(priv_tmr_StatusCodeUpdateTimer_Tick);
            System.Threading.ThreadPool.QueueUserWorkItem(ThreadPoolCallbackBaumStrukturUpdaten);
        }

        #endregion

        #region EventHandler



        /// <summary>
        /// Raised for every assembly loaded into the domain after the constructor subscribed. The
        /// splash screen is told first, on the loading thread. The log entry is then written on the
        /// UI thread when a handle requires it, and directly otherwise.
        /// </summary>
        private void CurrentDomain_AssemblyLoad(object sender, AssemblyLoadEventArgs args)
        {
            try
            {
                if (this.priv_SplashScreen != null)
                {
                    this.priv_SplashScreen.NeueAssemblyGeladen = args.LoadedAssembly;
                }

                // Protokoll
                MethodInvoker mI = delegate
                {
                    try
                    {
                        Assembly a = args.LoadedAssembly;
                        AssemblyName an = a.GetName();
                        // Placeholders: {0} is the file location, {1} the assembly name, {2} its
                        // version and {3} a line break, so the version appears on a second line.
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(string.Format
                             (
                             "Assembly {1} erfolgreich aus {0} geladen.{3}{1} Version: {2}",
                             a.Location,
                             an,
                             an.Version,
                             Environment.NewLine),
                             this.GetType(),
                             MethodBase.GetCurrentMethod(),
                             EventLogEntryType.SuccessAudit);
                    }
                    catch (System.Security.SecurityException Fehler)
                    {
                        // Wenn die Sicherheitsregeln die Lokalisierung eines Assemblies nicht erlauben,
                        // folgt hier die Ausnahme.
                        // Protokoll
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), Fehler, false);
                    }
                    catch (Exception Fehler)
                    {
                        // Other failures, such as reading Location of an assembly that has no
                        // backing file, are reported here.
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), Fehler);
                    }
                };
                if (this.InvokeRequired)
                    this.BeginInvoke(mI);
                else mI();
            }
            catch (Exception Fehler)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), Fehler);
            }
        }


        /// <summary>
        /// Maps the chosen native name back to a culture by rescanning the language folders.
        /// Sprache is set from the first folder whose parent's native name matches, and the scan
        /// then stops. The culture applied is the folder's own, such as de-DE, not the parent shown
        /// in the list; if no folder matches, Sprache is left unchanged.
        /// </summary>
        private void tscb_Sprache_SelectedIndexChanged(object sender, EventArgs e)
        {
            ToolStripComboBox tscb = sender as ToolStripComboBox;
            // SelectedItem has to be non-null here. The items are the native-name strings added in
            // the constructor.
            string wert = tscb.SelectedItem.ToString();
            string[] Verzeichnisse =
                Directory.GetDirectories(Application.StartupPath);

            foreach (string d in Verzeichnisse)
            {
                try
                {
                    #region Nach bekannten Lokalisierungs-Assemblies suchen

                    if (File.Exists(d + @"\" + "Lokalisierung.resources.dll") == true)
                    {
                        string verzeichnis = Path.GetFileName(d);
                        CultureInfo ci = new CultureInfo(verzeichnis);

                        if (tscb_Sprache.Items.Contains(ci.Parent.NativeName) == true)
                        {
                            if (ci.Parent.NativeName == wert)
                            {
                                if (this.Sprache != ci)
                                {
                                    this.Sprache = ci;
                                }
                                break;
                            }
                        }

                    }

                    #endregion
                }
                catch (Exception Fehler)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), Fehler);
                    // A folder whose name is not a culture makes the CultureInfo constructor
                    // throw. The error is reported, Sprache is set to de-DE and the scan continues
                    // with the next folder.
                    this.Sprache = new CultureInfo("de-DE");
                }
            }
        }




        #endregion

        /// <summary>
        /// Number of plugin passes in the constructor, one per interface name. Reading it before
        /// InterfaceNames is assigned fails.
        /// </summary>
        public int PluginCount
        {
            get
            {
                return this.InterfaceNames.Length;
            }
        }
    }
}
