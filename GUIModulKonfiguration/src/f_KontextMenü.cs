using System;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using System.Globalization;
using Lokalisierung;

using FehlerBerichtErstattung;
using KanalBeschreibung;
using Kanal = KanalBeschreibung.KanalBeschreibung.Kanal;
using Modul = KanalBeschreibung.KanalBeschreibung.Modul;

namespace GUIModulKonfiguration
{
    /// <summary>
    /// Eventhandler für das Drücken der Kanal-Einstellungen
    /// </summary>
    public delegate void KontextMenüKanalEinstellungenGedrücktEventHandler(object sender, KontextMenüKanalEinstellungenGedrücktEventArgs e);
    /// <summary>
    /// Eventhandler für das Drücken der Modul-Einstellungen
    /// </summary>
    public delegate void KontextMenüModulEinstellungenGedrücktEventHandler(object sender, KontextMenüModulEinstellungenGedrücktEventArgs e);
    /// <summary>
    /// Eventhandler für das Übernehmen eines Kanals
    /// </summary>
    public delegate void KontextMenüKanalÜbernehmenGedrücktEventHandler(object sender, KontextMenüKanalÜbernehmenGedrücktEventArgs e);
    /// <summary>
    /// Eventhandler für das Übernehmen eines Moduls
    /// </summary>
    public delegate void KontextMenüModulÜbernehmenGedrücktEventHandler(object sender, KontextMenüModulÜbernehmenGedrücktEventArgs e);

    /// <summary>
    /// Kontextmenü zum Geben und Nehmend von Kanaleigenschaften
    /// </summary>
    public partial class f_KontextMenü : Form
    {
        /// <summary>
        /// IP Adresse des Moduls
        /// </summary>
        private IPAddress priv_IPAdresse = null;
        /// <summary>
        /// Der Kanal der Gerade bearbeitet wird
        /// </summary>
        private Kanal priv_Kanal = null;
        /// <summary>
        /// Das Modul der Gerade bearbeitet wird
        /// </summary>
        private Modul priv_Modul = null;

          /// <summary>
        /// Setzt oder liefert den Kanal
        /// </summary>
        public Kanal Kanal
        {
            get { return priv_Kanal; }
            set 
            {
                // A null channel is ignored, so the previously set channel stays in place and the
                // pop-up cannot be cleared this way.
                try
                {
                    if(value!=null)
                    {
                        priv_Kanal = value;
                        // The settings control is filled from this channel; the apply button later
                        // reads cycle time and recording flag back from it.
                        uc_KontextMenü_KanalEinstellungen1.Kanal = value;
                        
                    }
                }
                catch (Exception ex) { FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null,this.GetType(),MethodInfo.GetCurrentMethod(),ex); }
            }
        }

        /// <summary>
        /// Setzt oder liefert das Modul
        /// </summary>
        public Modul Modul
        {
            get { return priv_Modul; }
            set
            {
                try
                {
                    // A null module is ignored, so a module once set remains set and the apply and
                    // settings buttons keep reporting it.
                    if (value != null)
                    {
                        priv_Modul = value;
                    }
                }
                catch (Exception ex) { FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodInfo.GetCurrentMethod(), ex); }
            }
        }

        /// <summary>
        /// Übersetzung des Controls und der Elemente
        /// </summary>
        public CultureInfo Sprache
        {
            // The culture lives in Lokalisierung, not in this form, so the getter reflects the
            // shared setting.
            get { return Lokalisierung.Lokalisierung.Sprache; }
            set
            {
                try
                {
                    uc_KontextMenü_KanalEinstellungen1.Sprache = this.Sprache;
                    // Button texts are reloaded from the resources after the settings control has
                    // been updated.
                    UpdateUI();
                }
                catch (Exception ex) { FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodInfo.GetCurrentMethod(), ex); }
            }
        }

        /// <summary>
        /// Aktuelisert die Sprache
        /// </summary>
        private void UpdateUI()
        {
            MethodInvoker cInvoker = null;
            try
            {
                if (cInvoker == null)
                {
                    cInvoker = delegate()
                    {
                        b_Einstellungen.Text = Lokalisierung.Properties.Resources.Labels_Erweitert;
                        b_Übernehmen.Text = Lokalisierung.Properties.Resources.Labels_Uebernehmen;
                    };
                }

                // From a foreign thread the texts are queued with BeginInvoke and change later,
                // after this call has returned.
                if (this.InvokeRequired) this.BeginInvoke(cInvoker);
                else cInvoker();
            }
            catch (Exception ex) { FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodInfo.GetCurrentMethod(), ex); }
        }





        /// <summary>
        /// Konstruktor
        /// </summary>
        public f_KontextMenü()
        {
            InitializeComponent();
            // Any of these events closes the pop-up, so it disappears as soon as it loses focus or
            // the pointer leaves it.
            this.Deactivate += new EventHandler(f_KontextMenü_Deactivate);
            this.Leave += new EventHandler(f_KontextMenü_Leave);
            this.MouseLeave += new EventHandler(f_KontextMenü_MouseLeave);
        }

        /// <summary>
        /// Schließt das Fenster wenn sich die Maus entfernt
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void f_KontextMenü_MouseLeave(object sender, EventArgs e) { DiesesFensterSchliessen(); }

        /// <summary>
        /// Schließt das Fenster wenn es Verlassen wird
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void f_KontextMenü_Leave(object sender, EventArgs e) { DiesesFensterSchliessen(); }

        /// <summary>
        /// Schließt das Fenster wenn es deaktiviert wird
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void f_KontextMenü_Deactivate(object sender, EventArgs e) { DiesesFensterSchliessen(); }

        /// <summary>
        /// Schließt dieses Fenster
        /// </summary>
        private void DiesesFensterSchliessen()
        {
            if (this.Tag != null)
            {
                Close();
            }
            else
            {
                Close();
            }
        }

        


        /// <summary>
        /// Eventhandler beim Schließen des Menüs
        /// </summary>
        public delegate void MenüWirdGeschlossenEventHandler(object sender, MenüWirdGeschlossenEventArgs e);

        /// <summary>
        /// Argument beim schließen
        /// </summary>
        public sealed class MenüWirdGeschlossenEventArgs : FormClosingEventArgs
        {
            /// <summary>
            /// Windows Handle des Fensters
            /// </summary>
            private IntPtr priv_WindowHandle;

            /// <summary>
            /// Liefert das Windows Handle des Fensters
            /// </summary>
            public IntPtr WindowHandle { get { return priv_WindowHandle; } }

            /// <summary>
            /// Erzeugt aus einen FormClosingEventArgs ein MenüWirdGeschlossenEventArgs
            /// </summary>
            /// <param name="in_Handle">Windows Handle des Fensters</param>
            /// <param name="in_FormClosingEventArgs">Ursprüngliche Argumente beim Schließen</param>
            public MenüWirdGeschlossenEventArgs(IntPtr in_Handle,FormClosingEventArgs in_FormClosingEventArgs) : base(in_FormClosingEventArgs.CloseReason,in_FormClosingEventArgs.Cancel)
            {
                // CloseReason and Cancel are taken over from the original arguments at
                // construction and are not linked to them afterwards.
                this.priv_WindowHandle = in_Handle;
            }
        }
        
        /// <summary>
        /// Wird ausgelöst das Fenster schließt
        /// </summary>
        public event MenüWirdGeschlossenEventHandler evh_MenüWirdGeschlossen;


        /// <summary>
        /// Wird ausgelöst wenn der Kanal Einstellungen wird gedrückt
        /// </summary>
        public event KontextMenüKanalEinstellungenGedrücktEventHandler KanalEinstellugenGedrückt;
        
        
        /// <summary>
        /// Wird ausgelöst wenn der Modul Einstellungen wird gedrückt
        /// </summary>
        public event KontextMenüModulEinstellungenGedrücktEventHandler ModulEinstellugenGedrückt;
        
        
        /// <summary>
        /// Wenn der Button Einstellungen gedrückt wird
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void b_Einstellungen_Click(object sender, EventArgs e)
        {
            if(this.Kanal != null)
            {
                // With both a channel and a module set, both events fire, the channel event first.
                if (KanalEinstellugenGedrückt != null) KanalEinstellugenGedrückt(this, new KontextMenüKanalEinstellungenGedrücktEventArgs(this.Kanal, this.IPAdresse));
            }
            if(this.Modul != null)
            {
                if(ModulEinstellugenGedrückt != null) ModulEinstellugenGedrückt(this,new KontextMenüModulEinstellungenGedrücktEventArgs(this.Modul,this.IPAdresse));
            }
            
            
            
        }
        /// <summary>
        /// Wird ausgelöst wenn der Kanal Übernehmen wird gedrückt
        /// </summary>
        public event KontextMenüKanalÜbernehmenGedrücktEventHandler KanalÜbernehmenGedrückt;


        /// <summary>
        /// Wird ausgelöst wenn der Modul Übernehmen wird gedrückt
        /// </summary>
        public event KontextMenüModulÜbernehmenGedrücktEventHandler ModulÜbernehmenGedrückt;


        /// <summary>
        /// Behandelt das klicken des Schalters Übernehmen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void b_Übernehmen_Click(object sender, EventArgs e)
        {
            // The edited values are written into the channel only when a handler is subscribed;
            // otherwise the edits are not applied.
            if (this.Kanal != null && KanalÜbernehmenGedrückt != null)
            {
                // The values are copied before the event is raised so that handlers already see
                // the new cycle time and recording flag.
                Kanal.ZyklusZeit = uc_KontextMenü_KanalEinstellungen1.Zykluszeit;
                Kanal.VerwendeKanalInAufzeichnung = uc_KontextMenü_KanalEinstellungen1.VerwendeKanalInAufzeichnung;
                KanalÜbernehmenGedrückt(this, new KontextMenüKanalÜbernehmenGedrücktEventArgs(this.Kanal, this.IPAdresse));
            }
            if (this.Modul != null)
            {
                // The module event does not depend on the channel branch and also fires when a
                // channel was handled.
                if (ModulÜbernehmenGedrückt != null) ModulÜbernehmenGedrückt(this, new KontextMenüModulÜbernehmenGedrücktEventArgs(this.Modul, this.IPAdresse));
            }
        }

        /// <summary>
        /// Wird ausgeführt wenn das Fenster schließt
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void f_KontextMenü_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Handlers receive a new argument object, so setting Cancel there does not affect e
            // and does not stop the closing. The sender passed here is e, not the form.
            if (evh_MenüWirdGeschlossen != null) evh_MenüWirdGeschlossen(e,new MenüWirdGeschlossenEventArgs(this.Handle, e));
        }

      

        /// <summary>
        /// Setzt oder liefert die IP-Adresse
        /// </summary>
        public IPAddress IPAdresse
        {
            // May be null; the value is passed unchanged into every event's arguments.
            get { return priv_IPAdresse; }
            set { priv_IPAdresse=value; }
        }
     
    }
}
