using System;
using System.Windows.Forms;
using System.Globalization;

namespace GUIModulKonfiguration
{
    /// <summary>
    /// Diese Komponente dient zum Anzeigen allgemeiner Aufzeichnungsinformationen auf dem Lokalen Windows-Computer.
    /// </summary>
    public partial class uc_ComputerAufzeichnungsInformationen : UserControl
    {
        #region Properties

        #region Sprache

        /// <summary>
        /// Setzt oder liefert den im Formular verwendeten Sprach- und CultureInfo-Schlüssel.
        /// </summary>
        public CultureInfo Sprache
        {
            get
            {
                // The value comes from the shared Lokalisierung setting, not from this control.
                return Lokalisierung.Lokalisierung.Sprache;
			}
            // The assigned value is not stored. Setting it only redraws the texts from the shared
            // language setting.
            set
            {
                try
                {
                    UpdateUI();
                }
                catch (Exception ex)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
                }
            }
        }//Sprache

        /// <summary>
        /// Aktualisiert die Texte im UI in der eingestellten Sprache.
        /// </summary>
        private void UpdateUI()
        {
            try
            {
                MethodInvoker mi = () =>
                {
                    btn_AufzeichnungStarten.Text = Lokalisierung.Properties.Resources.Labels_AufzeichnungStarten;
                    btn_AufzeichnungStoppen.Text = Lokalisierung.Properties.Resources.Labels_AufzeichnungStoppen;
                    gb_AufzeichnungsInformationen.Text = Lokalisierung.Properties.Resources.Labels_AufzeichnungsInformationen;
                };

                // From a non-UI thread the update is queued with BeginInvoke and runs later.
                // Exceptions raised then are not caught by this try.
                if (InvokeRequired)
                    BeginInvoke(mi);
                else
                    mi();
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }//UpdateUI

        #endregion

        #endregion

        #region Konstruktor

        /// <summary>
        /// Erstellt eine neue Instanz der Klasse.
        /// </summary>
        public uc_ComputerAufzeichnungsInformationen()
        {
            try
            {
                // A failure here is reported and swallowed, so the control can exist only partly
                // built.
                InitializeComponent();
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }
        }//Konstruktor()

        #endregion

        #region AufzeichnungsStatus

        /// <summary>
        /// Setzt den angezeigten Aufzeichnungsstatus.
        /// </summary>
        public string AufzeichnungsStatus
        {
            set
            {
                MethodInvoker mi = () =>
                {
                    l_AufzeichnungsStatus.Text = value;
                };

                // May be set from any thread. Off the UI thread the label changes asynchronously,
                // and the last queued value is what stays shown.
                if (InvokeRequired)
                    BeginInvoke(mi);
                else
                    mi();
            }//set
        }//AufzeichnungsStatus

        #endregion

        #region Event - f_ComputerEinstellungenKontextMenü.AufzeichnungStoppen

        /// <summary>
        /// Tritt ein, wenn die Aufzeichnung gestartet oder gestoppt werden soll.
        /// </summary>
        public event f_ComputerEinstellungenKontextMenü.AufzeichnungStartenOderStoppenEventHandler evh_AufzeichnungStartenOderStoppen;

        /// <summary>
        /// Button: Aufzeichnung starten ausgelöst
        /// </summary>
        private void btn_AufzeichnungStarten_Click(object sender, EventArgs e)
        {
            // The third argument true requests a start. Delegate BeginInvoke runs the handler on a
            // thread-pool thread, so the click returns at once and handlers must marshal any UI
            // access themselves.
            if (evh_AufzeichnungStartenOderStoppen != null) evh_AufzeichnungStartenOderStoppen.BeginInvoke(this, new f_ComputerEinstellungenKontextMenü.AufzeichnungStartenOderStoppenAngeklicktEventArgs(null, null, true), null, IntPtr.Zero);
        }//btn_AufzeichnungStarten_Click

        /// <summary>
        /// Button: Aufzeichnung stoppen ausgelöst
        /// </summary>
        private void btn_AufzeichnungStoppen_Click(object sender, EventArgs e)
        {
            // Same as starting, with false requesting a stop.
            if (evh_AufzeichnungStartenOderStoppen != null) evh_AufzeichnungStartenOderStoppen.BeginInvoke(this, new f_ComputerEinstellungenKontextMenü.AufzeichnungStartenOderStoppenAngeklicktEventArgs(null, null, false), null, IntPtr.Zero);
        }//btn_AufzeichnungStoppen_Click

        #endregion
    }//Klasse
}//Namespace
