using System;
using System.Windows.Forms;

namespace GUIModulKonfiguration
{
    /// <summary>
    /// Fenster welches die computereinstellungen beherbergt
    /// </summary>
    public partial class f_ComputerEinstellungenKontextMenü : Form
    {
        #region Methoden

        /// <summary>
        /// holt das Fenster in den Vordergrund
        /// </summary>
        public void FensterInDenVordergrundHolen()
        {
            MethodInvoker del;
            // Only a visible window is brought forward. For a hidden window the call does nothing
            // and the window stays hidden.
            if (this.Visible)
            {
                del = () =>
                    {
                        this.Activate();
                        this.Focus();
                    };

                // Activate and Focus must run on the UI thread. From another thread the call is
                // queued with BeginInvoke and returns before the window is activated.
                if (InvokeRequired)
                    this.BeginInvoke(del);
                else
                    del();
            }
        }

        #endregion Methoden

        #region Ereignisse

        #region evh_FensterWirdGeschlossen

        /// <summary>
        /// EventArgs für das Ereignis 'FensterWirdGeschlossen'
        /// </summary>
        public sealed class FensterWirdGeschlossenEventArgs : FormClosingEventArgs
        {
            #region Felder

            /// <summary>
            /// Handle auf das Fenster
            /// </summary>
            private IntPtr priv_WindowHandle;

            #endregion Felder

            #region Properties

            /// <summary>
            /// Handle auf das Fenster
            /// </summary>
            public IntPtr WindowHandle
            {
                get
                {
                    // Gets the event argument
                    return this.priv_WindowHandle;
                }

            }
            #endregion Properties

            #region Methoden

            /// <summary>
            /// konstruiert neue Eventargs mit angegeben Handle
            /// </summary>
            /// <param name="in_Handle">Handle des Fensters</param>
            /// <param name="in_FormClosingEventArgs">ursprüngliche Eventdaten des Schließens</param>
            public FensterWirdGeschlossenEventArgs(IntPtr in_Handle, FormClosingEventArgs in_FormClosingEventArgs)
                : base(in_FormClosingEventArgs.CloseReason, in_FormClosingEventArgs.Cancel)
            {
                // Only the handle is added here. CloseReason and Cancel were copied from the
                // original closing arguments by the base constructor when this object was created.
                this.priv_WindowHandle = in_Handle;
            }

            #endregion Methoden
        }

        /// <summary>
        /// Handler für das Ereignis 'FensterWirdGeschlossen'
        /// </summary>
        /// <param name="sender">the sender of the event</param>
        /// <param name="e">the event args of the event</param>
        public delegate void FensterWirdGeschlossenEventHandler(object sender, FensterWirdGeschlossenEventArgs e);

        /// <summary>
        /// wird geworfen wenn das Fenster wissen will, ob es geschlossen werden darf
        /// </summary>
        public event FensterWirdGeschlossenEventHandler evh_FensterWirdGeschlossen;

        /// <summary>
        /// feuert die wird geschlossen events
        /// </summary>
        /// <param name="sender">Sender des Events</param>
        /// <param name="e">Eventdaten</param>
        private void f_KanalKonfiguration_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Überprüfe auf null, um unnötige Ausführung von Methoden einer nicht existierenden Klasse zu verhindern
            if (evh_FensterWirdGeschlossen != null)
            {
                // Wirft das Ereignis
                FensterWirdGeschlossenEventArgs args = new FensterWirdGeschlossenEventArgs(this.Handle, e);
                evh_FensterWirdGeschlossen(e, args);
                e.Cancel = args.Cancel;
            }
        }

        #endregion evh_FensterWirdGeschlossen

        #region evh_AufzeichnungStartenOderStoppen

        /// <summary>
        /// EventArgs für das Ereignis 'AufzeichnungStartenOderStoppenAngeklicktEvent'
        /// </summary>
        public sealed class AufzeichnungStartenOderStoppenAngeklicktEventArgs : EventArgs
        {
            #region Felder

            /// <summary>
            /// Ip der zu bearbeitenden Maschine
            /// </summary>
            private System.Net.IPAddress priv_IPAdresse;

            /// <summary>
            /// MAC der zu bearbeitenden Maschine
            /// </summary>
            private string priv_str_MACAdresse;

            /// <summary>
            /// gibt an, ob eine aufzeichnung gestartet oder gestoppt werden soll
            /// </summary>
            private bool priv_b_AufzeichnungStarten;

            #endregion Felder

            #region Properties

            /// <summary>
            /// Ip der zu bearbeitenden Maschine
            /// </summary>
            public System.Net.IPAddress IPAdresse
            {
                get
                {
                    // Gets the event argument
                    return this.priv_IPAdresse;
                }
            }

            /// <summary>
            /// Mac der zu bearbeitenden Maschine
            /// </summary>
            public string MACAdresse
            {
                get
                {
                    // Gets the event argument
                    return this.priv_str_MACAdresse;
                }
            }

            /// <summary>
            /// gibt an, ob eine aufzeichnung gestartet oder gestoppt werden soll
            /// </summary>
            public bool AufzeichnungStarten
            {
                // True requests a start and false a stop.
                get
                {
                    // Gets the event argument
                    return this.priv_b_AufzeichnungStarten;
                }
            }

            #endregion Properties

            #region Methoden

            /// <summary>
            /// konstruiert neue Eventargs mit angegeben IPAdressen
            /// </summary>
            /// <param name="in_str_MACAdresse">MAC Addresse des zu bearbeitenden Computers</param>
            /// <param name="in_IPAdresse">IP Addresse des zu bearbeitenden Computers</param>
            /// <param name="in_b_AufzeichnungStarten">gibt an, ob eine aufzeichnung gestartet oder gestoppt werden soll</param>
            public AufzeichnungStartenOderStoppenAngeklicktEventArgs(string in_str_MACAdresse, System.Net.IPAddress in_IPAdresse, bool in_b_AufzeichnungStarten)
            {
                // The values are stored as passed; a null IP or MAC is not rejected here.
                this.priv_str_MACAdresse = in_str_MACAdresse;
                this.priv_IPAdresse = in_IPAdresse;
                this.priv_b_AufzeichnungStarten = in_b_AufzeichnungStarten;
            }

            #endregion Methoden
        }

        /// <summary>
        /// Handler für das Ereignis 'evh_AufzeichnungStartenOderStoppen'
        /// </summary>
        /// <param name="sender">the sender of the event</param>
        /// <param name="e">the event args of the event</param>
        public delegate void AufzeichnungStartenOderStoppenEventHandler(object sender, AufzeichnungStartenOderStoppenAngeklicktEventArgs e);

        /// <summary>
        /// wird geworfen wenn eine Aufzeichnung gestartet oder gestoppt werden soll
        /// </summary>
        public event AufzeichnungStartenOderStoppenEventHandler evh_AufzeichnungStartenOderStoppen;

        /// <summary>
        /// wird ausgelöst wenn in den Computerinformationen das Signal ausgelöst wurde, den aktuellen
        /// Aufzeichnungsstatus umzukehren (Aufzeichnung starten<->stoppen)
        /// </summary>
        /// <param name="sender">sender des events</param>
        /// <param name="e">eventargs des events</param>
        private void uc_ComputerAufzeichnungsInformationen_evh_AufzeichnungStartenOderStoppen(object sender, AufzeichnungStartenOderStoppenAngeklicktEventArgs e)
        {
            // Überprüfe auf null, um unnötige ausführung von Methoden einer nicht existierenden Klasse zu verhindern
            if (this.evh_AufzeichnungStartenOderStoppen != null)
            {
                // Wirft das Ereignis
                this.evh_AufzeichnungStartenOderStoppen.BeginInvoke(this, new AufzeichnungStartenOderStoppenAngeklicktEventArgs(this.MACAdresse, this.IPAdresse, e.AufzeichnungStarten), null, IntPtr.Zero);
            }
        }

        #endregion evh_AufzeichnungStartenOderStoppen

        #region evh_SchnittstellenNeuEinlesen

        /// <summary>
        /// EventArgs für das Ereignis 'evh_SchnittstellenNeuEinlesenAngeklicktEvent'
        /// </summary>
        public sealed class SchnittstellenNeuEinlesenAngeklicktEventArgs : EventArgs
        {
            #region Felder

            /// <summary>
            /// Ip der zu bearbeitenden Maschine
            /// </summary>
            private System.Net.IPAddress priv_IPAdresse;

            /// <summary>
            /// MAC der zu bearbeitenden Maschine
            /// </summary>
            private string priv_str_MACAdresse;

            #endregion Felder

            #region Properties

            /// <summary>
            /// Ip der zu bearbeitenden Maschine
            /// </summary>
            public System.Net.IPAddress IPAdresse
            {
                get
                {
                    // Gets the event argument
                    return this.priv_IPAdresse;
                }
            }

            /// <summary>
            /// Mac der zu bearbeitenden Maschine
            /// </summary>
            public string MACAdresse
            {
                get
                {
                    // Gets the event argument
                    return this.priv_str_MACAdresse;
                }
            }

            #endregion Properties

            #region Methoden

            /// <summary>
            /// konstruiert neue Eventargs mit angegeben IPAdressen
            /// </summary>
            /// <param name="in_str_MACAdresse">MAC Addresse des zu bearbeitenden Computers</param>
            /// <param name="in_IPAdresse">IP Addresse des zu bearbeitenden Computers</param>
            public SchnittstellenNeuEinlesenAngeklicktEventArgs(string in_str_MACAdresse, System.Net.IPAddress in_IPAdresse)
            {
                this.priv_str_MACAdresse = in_str_MACAdresse;
                this.priv_IPAdresse = in_IPAdresse;
            }

            #endregion Methoden
        }

        /// <summary>
        /// Handler für das Ereignis 'evh_SchnittstellenNeuEinlesenAngeklicktEvent'
        /// </summary>
        /// <param name="sender">the sender of the event</param>
        /// <param name="e">the event args of the event</param>
        public delegate void SchnittstellenNeuEinlesenEventHandler(object sender, SchnittstellenNeuEinlesenAngeklicktEventArgs e);

        /// <summary>
        /// wird geworfen wenn die Schnittstellen neu eingelesen werden sollen
        /// </summary>
        public event SchnittstellenNeuEinlesenEventHandler evh_SchnittstellenNeuEinlesen;

        /// <summary>
        /// tritt auf wenn angefordert wird, die Schnittstellen neu einzulesen
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">E</param>
        private void uc_ComputerInformationen_evh_SchnittstellenNeuEinlesen(object sender, SchnittstellenNeuEinlesenAngeklicktEventArgs e)
        {
            // Überprüfe auf null, um unnötige ausführung von Methoden einer nicht existierenden Klasse zu verhindern
            if (this.evh_SchnittstellenNeuEinlesen != null)
            {
                // Wirft das Ereignis
                this.evh_SchnittstellenNeuEinlesen.BeginInvoke(this, new SchnittstellenNeuEinlesenAngeklicktEventArgs(this.MACAdresse, this.IPAdresse), null, IntPtr.Zero);
            }
        }

        #endregion

        #endregion Ereignisse

        #region Properties

        /// <summary>
        /// gibt die eingestellte Sprache an
        /// </summary>
        public System.Globalization.CultureInfo Sprache
        {
            get
            {
                // No language is stored per window; this always returns the global Lokalisierung
                // setting.
                return Lokalisierung.Lokalisierung.Sprache;
            }
            set
            {
                try
                {
                    this.uc_ComputerInformationen.Sprache = Sprache;
                    this.uc_ComputerAufzeichnungsInformationen.Sprache = Sprache;
                    // UpdateUI itself touches only the window title.
                    UpdateUI();
                }
                catch (Exception e)
                {
                    // The exception is reported and not rethrown, so a caller setting the language
                    // sees no failure.
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), e);
                }
            }
        }

        #endregion Properties

        #region Methoden

        /// <summary>
        /// sorgt für die Aktualisierung der Labels
        /// </summary>
        private void UpdateUI()
        {
            MethodInvoker del;

            try
            {
                del = () =>
                {
                    // The title is taken from the resources at the moment this delegate runs, so
                    // it follows the language that is global at that time.
                    this.Text = Lokalisierung.Properties.Resources.Labels_Einstellungen;
                };
                // Form.Text must be set on the UI thread. From another thread the update is
                // queued, so the title changes after this method has returned.
                if (InvokeRequired)
                    BeginInvoke(del);
                else
                    del();
            }
            catch (Exception e)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), e);
            }
        }

        #endregion Methoden

        public f_ComputerEinstellungenKontextMenü()
        {
            try
            {
                InitializeComponent();
                // The child events are wired up only after InitializeComponent, because the child
                // fields exist only from then on. If InitializeComponent throws, neither
                // subscription is made and this form never raises the start/stop or re-read
                // events.
                this.uc_ComputerAufzeichnungsInformationen.evh_AufzeichnungStartenOderStoppen += this.uc_ComputerAufzeichnungsInformationen_evh_AufzeichnungStartenOderStoppen;
                // Both handlers pass requests on through delegate BeginInvoke. Subscribers of this
                // form's events therefore run on a thread-pool thread, not the UI thread, and this
                // form does not wait for them to finish.
                this.uc_ComputerInformationen.evh_SchnittstellenNeuEinlesen += uc_ComputerInformationen_evh_SchnittstellenNeuEinlesen;
            }
            catch (Exception e)
            {
                // The error is reported and the form is still created, although without the event
                // wiring if the failure came before it.
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), e);
            }
        }
        
        #region Eigenschaften

        /// <summary>
        /// Der Computername des aktuell dargestellten Computers
        /// </summary>
        public string ComputerName
        {
            get
            {
                // This passes through to uc_ComputerInformationen; the form keeps no copy of its
                // own, and the same holds for IPAdresse, MACAdresse and DatenbankVerbindung.
                return uc_ComputerInformationen.ComputerName;
            }
            set
            {
                uc_ComputerInformationen.ComputerName = value;
            }
        }

        /// <summary>
        /// Die IP Adresse des aktuell dargestellten Computers
        /// </summary>
        public System.Net.IPAddress IPAdresse
        {
            get
            {
                // When the form passes on a start/stop or re-read request, it takes the IP and MAC
                // from these properties at that moment, not from the child's event arguments.
                // Changing them while the window is open therefore redirects the next request.
                return uc_ComputerInformationen.IPAdresse;
            }
            set
            {
                uc_ComputerInformationen.IPAdresse = value;
            }
        }

        /// <summary>
        /// Die MAC Adresse des aktuell dargestellten Computers
        /// </summary>
        public string MACAdresse
        {
            get
            {
                return uc_ComputerInformationen.MACAdresse;
            }
            set
            {
                uc_ComputerInformationen.MACAdresse = value;
            }
        }

        /// <summary>
        /// setzt den angezeigten Status der Aufzeichnung
        /// </summary>
        public string AufzeichnungsStatus
        {
            // This property is write-only: the status text goes straight to the child control and
            // cannot be read back from the form.
            set
            {
                uc_ComputerAufzeichnungsInformationen.AufzeichnungsStatus = value;
            }
        }

        /// <summary>
        /// Die verwendete DatenbankVerbindung
        /// </summary>
        public DatenbankVerbindungShared.iDatenbankVerbindung DatenbankVerbindung
        {
            get
            {
                return uc_ComputerInformationen.DatenbankVerbindung;
            }
            set
            {
                uc_ComputerInformationen.DatenbankVerbindung = value;
            }
        }

        #endregion Eigenschaften
    }
}
