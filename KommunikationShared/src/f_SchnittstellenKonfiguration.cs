/*
 * Shows one interface's settings and lets the user pick which of its valid plug-ins serves it.
 * Each button raises its own event with a snapshot of the interface, the computer's IP and MAC
 * address and the selected plug-in type. Callers on other threads update the title, the status
 * bar, the interface and the language through Ausführen, which moves the work onto the window's
 * thread. The Sprache setter relabels every control and rebuilds the plug-in list without losing
 * the selection. Closing is reported with the window handle, and a handler may cancel it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using FehlerBerichtErstattung;
using Lokalisierung.Properties;
using static KanalBeschreibung.KanalBeschreibung;

namespace KommunikationShared
{
    /// <summary>
    /// Fenster einer Schnittstelle eines Datensammlers: ihre Einstellungen und ihr
    /// Kommunikations-Plug-in, Modulsuche starten und abbrechen (mit Fortschritt und Statustext),
    /// Änderungen übernehmen und die angeschlossenen Module freigeben. Das Fenster meldet jede Aktion
    /// über ein Ereignis; ausgeführt wird sie vom Datensammler.
    /// </summary>
    public partial class f_SchnittstellenKonfiguration : Form
    {
        #region Ereignisse

        public delegate void FensterWirdGeschlossenEventHandler(object sender, FensterWirdGeschlossenEventArgs e);
        public delegate void ModuleSuchenAngeklicktEventHandler(object sender, ModuleSuchenAngeklicktEventArgs e);

        /// <summary>
        /// Das Fenster wird geschlossen; WindowHandle ist sein Handle
        /// </summary>
        public event FensterWirdGeschlossenEventHandler evh_FensterWirdGeschlossen;
        /// <summary>
        /// All four button events share one argument type built by Argumente at click time, so a
        /// handler sees the plug-in selected at that moment, or null when none is selected.
        /// </summary>
        public event ModuleSuchenAngeklicktEventHandler evh_ModulSucheStartenAngeklickt;
        public event ModuleSuchenAngeklicktEventHandler evh_ModulSucheAbbrechenAngeklickt;
        public event ModuleSuchenAngeklicktEventHandler evh_SchnittstelleÄnderungenVorgenommen;
        public event ModuleSuchenAngeklicktEventHandler evh_SchnittstelleFreigeben;

        /// <summary>
        /// Derives from FormClosingEventArgs so a handler can set Cancel; the FormClosing handler
        /// copies that flag back to the original arguments.
        /// </summary>
        public sealed class FensterWirdGeschlossenEventArgs : FormClosingEventArgs
        {
            private IntPtr priv_WindowHandle;

            public IntPtr WindowHandle
            {
                get { return priv_WindowHandle; }
            }

            /// <summary>
            /// Takes over the close reason and the current Cancel state, so a cancel set by an
            /// earlier FormClosing handler is kept.
            /// </summary>
            public FensterWirdGeschlossenEventArgs(IntPtr in_WindowHandle, FormClosingEventArgs in_e)
                : base(in_e.CloseReason, in_e.Cancel)
            {
                priv_WindowHandle = in_WindowHandle;
            }
        }

        /// <summary>
        /// Die Schnittstelle mit dem im Fenster gewählten Plug-in und der Rechner, zu dem sie gehört
        /// </summary>
        public sealed class ModuleSuchenAngeklicktEventArgs : EventArgs
        {
            private Schnittstelle priv_Schnittstelle;
            private IPAddress priv_IPAdresse;
            private string priv_str_MACAdresse;
            private Type priv_PluginType;

            public Schnittstelle Schnittstelle { get { return priv_Schnittstelle; } }
            public IPAddress IPAdresse { get { return priv_IPAdresse; } }
            public string MACAdresse { get { return priv_str_MACAdresse; } }
            public Type PluginType { get { return priv_PluginType; } }

            public ModuleSuchenAngeklicktEventArgs(Schnittstelle in_Schnittstelle, IPAddress in_IPAdresse, string in_str_MACAdresse, Type in_PluginType)
            {
                priv_Schnittstelle = in_Schnittstelle;
                priv_IPAdresse = in_IPAdresse;
                priv_str_MACAdresse = in_str_MACAdresse;
                priv_PluginType = in_PluginType;
            }
        }

        #endregion

        #region private Elemente

        private Schnittstelle priv_Schnittstelle;
        /// <summary>
        /// Same order as the entries of cb_Plugin: entry i of the combo box is element i of this
        /// list, which the constructor and Argumente rely on.
        /// </summary>
        private List<Type> priv_GültigePlugins;
        private IPAddress priv_IPAdresse;
        private string priv_str_MACAdresse;
        private CultureInfo priv_CultureInfo;

        #endregion

        /// <summary>
        /// Fenster für eine Schnittstelle des Rechners mit IP- und MAC-Adresse
        /// </summary>
        /// <param name="in_Schnittstelle">die Schnittstelle</param>
        /// <param name="in_GültigePlugins">die Plug-ins, die die Schnittstelle bedienen können</param>
        /// <param name="in_PluginType">das Plug-in, das sie gerade bedient</param>
        public f_SchnittstellenKonfiguration(Schnittstelle in_Schnittstelle, List<Type> in_GültigePlugins, Type in_PluginType,
            IPAddress in_IPAdresse, string in_str_MACAdresse)
        {
            InitializeComponent();

            priv_IPAdresse = in_IPAdresse;
            priv_str_MACAdresse = in_str_MACAdresse;
            // A null list becomes empty, so IndexOf and the rebuild loop still run; the combo box
            // then has no entries and every event carries a null plug-in.
            priv_GültigePlugins = in_GültigePlugins ?? new List<Type>();
            priv_Schnittstelle = in_Schnittstelle;
            // Setting Sprache fills cb_Plugin. It must come before the next line, because setting
            // a SelectedIndex of 0 or more on an empty combo box throws.
            Sprache = Lokalisierung.Lokalisierung.Sprache;
            // IndexOf gives -1 when the current plug-in is null or not in the list, which leaves
            // nothing selected. For a list [A, B] and current plug-in B the index is 1.
            cb_Plugin.SelectedIndex = priv_GültigePlugins.IndexOf(in_PluginType);
        }

        #region Properties

        public CultureInfo Sprache
        {
            get
            {
                return priv_CultureInfo;
            }
            set
            {
                // Stored at once, so the getter returns the new culture even while the relabelling
                // is still queued for the window thread.
                priv_CultureInfo = value;
                MethodInvoker mi = delegate
                {
                    // Also sets the library-wide language and thus Resources.Culture, so the
                    // Resources texts read below come out in the new language, for every other
                    // user of the library as well.
                    Lokalisierung.Lokalisierung.Sprache = value;
                    lbl_Plugin.Text = Resources.Labels_Plugin;
                    lbl_Einstellungen.Text = Resources.Labels_Einstellungen;
                    btn_ModulSucheStarten.Text = Resources.Labels_ModuleSuchen;
                    btn_ModulSucheAbbrechen.Text = Resources.Labels_Abbrechen;
                    btn_Übernehmen.Text = Resources.Labels_Uebernehmen;
                    btn_Freigeben.Text = Resources.Labels_Freigeben;

                    // die Namen der Plug-ins in der Sprache, die ihre Beschreibung kennt
                    int i32_Gewählt = cb_Plugin.SelectedIndex;
                    // Items.Clear drops the selection, so the index saved just before is restored
                    // afterwards. It stays valid because the rebuilt list has the same count and
                    // order as priv_GültigePlugins.
                    cb_Plugin.Items.Clear();
                    foreach (Type plugin in priv_GültigePlugins)
                    {
                        cb_Plugin.Items.Add(Allgemein.ComboBoxEintragGenerieren(plugin, plugin.GUID, value).Value);
                    }
                    cb_Plugin.SelectedIndex = i32_Gewählt;
                    // The interface label starts with a resource text, so it is rebuilt in the new
                    // language too.
                    SchnittstelleAnzeigen();
                };
                Ausführen(mi);
            }
        }

        /// <summary>
        /// MAC-Adresse des Rechners, zu dem die Schnittstelle gehört
        /// </summary>
        public string MACAdresse
        {
            get { return priv_str_MACAdresse; }
        }

        public Schnittstelle Schnittstelle
        {
            get
            {
                return priv_Schnittstelle;
            }
            set
            {
                priv_Schnittstelle = value;
                // Setting null keeps the old label and settings text on screen, because
                // SchnittstelleAnzeigen returns early for null.
                Ausführen(SchnittstelleAnzeigen);
            }
        }

        /// <summary>
        /// Fenstertitel
        /// </summary>
        public string FensterBezeichnung
        {
            set { Ausführen(delegate { this.Text = value; }); }
        }

        #endregion

        #region Statusleiste

        public void StatusLeistenTextÄndern(string in_str_Text, bool in_b_Sichtbar)
        {
            Ausführen(delegate
            {
                tssl_Status.Text = in_str_Text;
                tssl_Status.Visible = in_b_Sichtbar;
            });
        }

        /// <summary>
        /// Fortschritt der Modulsuche in Prozent (0 bis 100)
        /// </summary>
        public void StatusLeistenFortschrittÄndern(double in_dbl_Fortschritt, bool in_b_Sichtbar)
        {
            Ausführen(delegate
            {
                // Clamped to 0..100 and then truncated: 123.7 becomes 100, -5 becomes 0 and 42.9
                // becomes 42.
                tspb_Fortschritt.Value = (int)Math.Max(0, Math.Min(100, in_dbl_Fortschritt));
                tspb_Fortschritt.Visible = in_b_Sichtbar;
            });
        }

        #endregion

        #region private Methoden

        /// <summary>
        /// Führt eine Änderung der Anzeige auf dem Thread des Fensters aus; die Meldungen des
        /// Datensammlers kommen auf anderen Threads an.
        /// </summary>
        private void Ausführen(MethodInvoker in_Methode)
        {
            try
            {
                // BeginInvoke queues the delegate without waiting, so this call returns before the
                // display changes.
                if (this.InvokeRequired)
                    this.BeginInvoke(in_Methode);
                else
                    in_Methode();
            }
            catch (Exception Fehler)
            {
                // An exception thrown by a direct call, or by BeginInvoke itself, is reported here
                // instead of reaching the calling thread. An exception from a queued delegate is
                // raised later on the window thread and does not come here.
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), Fehler);
            }
        }

        private void SchnittstelleAnzeigen()
        {
            if (priv_Schnittstelle == null)
                return;
            // Gives, for example, "<label>: <SchnittstellenName> <SystemName>", with a space
            // between the two names.
            lbl_Schnittstelle.Text = string.Format("{0}: {1} {2}", Resources.Labels_Schnittstelle, priv_Schnittstelle.SchnittstellenName, priv_Schnittstelle.SystemName);
            tb_Einstellungen.Text = priv_Schnittstelle.ErweiterteSchnittstellenKonfiguration;
        }

        private ModuleSuchenAngeklicktEventArgs Argumente()
        {
            // With no selection (-1) the arguments carry a null plug-in type instead of throwing
            // on the list index.
            Type plugin = cb_Plugin.SelectedIndex >= 0 ? priv_GültigePlugins[cb_Plugin.SelectedIndex] : null;
            return new ModuleSuchenAngeklicktEventArgs(priv_Schnittstelle, priv_IPAdresse, priv_str_MACAdresse, plugin);
        }

        #endregion

        #region Event-Handler

        private void btn_ModulSucheStarten_Click(object sender, EventArgs e)
        {
            if (evh_ModulSucheStartenAngeklickt != null)
                evh_ModulSucheStartenAngeklickt(this, Argumente());
        }

        private void btn_ModulSucheAbbrechen_Click(object sender, EventArgs e)
        {
            if (evh_ModulSucheAbbrechenAngeklickt != null)
                evh_ModulSucheAbbrechenAngeklickt(this, Argumente());
        }

        private void btn_Übernehmen_Click(object sender, EventArgs e)
        {
            // Die Einstellungen gehen mit der Schnittstelle an den Datensammler
            priv_Schnittstelle.ErweiterteSchnittstellenKonfiguration = tb_Einstellungen.Text;
            if (evh_SchnittstelleÄnderungenVorgenommen != null)
                evh_SchnittstelleÄnderungenVorgenommen(this, Argumente());
        }

        private void btn_Freigeben_Click(object sender, EventArgs e)
        {
            if (evh_SchnittstelleFreigeben != null)
                evh_SchnittstelleFreigeben(this, Argumente());
        }

        private void f_SchnittstellenKonfiguration_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (evh_FensterWirdGeschlossen != null)
            {
                // Reading Handle here is valid because the window still exists while FormClosing
                // runs.
                FensterWirdGeschlossenEventArgs args = new FensterWirdGeschlossenEventArgs(this.Handle, e);
                evh_FensterWirdGeschlossen(this, args);
                // A handler that sets Cancel keeps the window open. Without a subscriber the
                // original arguments are left unchanged.
                e.Cancel = args.Cancel;
            }
        }

        #endregion
    }
}
