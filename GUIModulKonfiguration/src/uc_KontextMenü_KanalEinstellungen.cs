/*
 * User control that stacks a channel-information panel above a recording-settings panel and hands
 * one channel object and the language on to both of them. The two read-only properties read the
 * recording choices back from the settings panel. Exceptions in the setters, the constructor and
 * UpdateUI are caught and passed to FehlerBerichtErstattung.Erzeugen.
 */
using System;
using System.Windows.Forms;

namespace GUIModulKonfiguration
{
    /// <summary>
    /// Benutzersteuerelement welches zur Anzeige der Kanalinformationen verwendet wird
    /// </summary>
    public partial class uc_KontextMenü_KanalEinstellungen : UserControl
    {
        #region Felder

        /// <summary>
        /// Kanalbeschreibung
        /// </summary>
        private KanalBeschreibung.KanalBeschreibung.Kanal priv_Kanal;

        #endregion Felder

        #region Properties

        /// <summary>
        /// gibt an, ob der Kanal in der Aufzeichnung berücksichtigt werden soll
        /// </summary>
        public bool VerwendeKanalInAufzeichnung
        {
            get
            {
                // Reads straight from the settings panel, so the result reflects what is currently
                // set there, not a value stored in this control.
                return uc_AufzeichnungsEinstellungen.VerwendeKanalInAufzeichnug;
            }
        }

        /// <summary>
        /// zugehörige Zykluszeit für die Aufzeichnung
        /// </summary>
        public TimeSpan Zykluszeit
        {
            get
            {
                return uc_AufzeichnungsEinstellungen.ZyklusZeit;
            }
        }

        /// <summary>
        /// enthält den zu betrachteten Kanal
        /// </summary>
        public KanalBeschreibung.KanalBeschreibung.Kanal Kanal
        {
            get
            {
                return priv_Kanal;
            }
            set
            {
                try
                {
                    // Null is ignored, so the field and both panels keep the previous channel, and
                    // setting null cannot clear them.
                    if (value != null)
                    {
                        // The field is assigned before the panels, so if a panel setter throws,
                        // priv_Kanal already holds the new channel while the second panel may
                        // still hold the old one.
                        priv_Kanal = value;
                        uc_AufzeichnungsEinstellungen.Kanal = value;
                        uc_KanalInformationen.Kanal = value;
                    }
                }
                catch (Exception e)
                {
                    // The last argument is true only while the control is visible and not
                    // disposed.
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), e, Visible && !IsDisposed);
                }
            }
        }

        /// <summary>
        /// gibt die eingestellte Sprache an
        /// </summary>
        public System.Globalization.CultureInfo Sprache
        {
            get
            {
                return Lokalisierung.Lokalisierung.Sprache;
            }
            set
            {
                try
                {
                    // Sprache here calls this property's getter, which returns
                    // Lokalisierung.Lokalisierung.Sprache, not value, so both panels receive the
                    // global language.
                    uc_AufzeichnungsEinstellungen.Sprache = Sprache;
                    uc_KanalInformationen.Sprache = Sprache;
                    UpdateUI();
                }
                catch (Exception e)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), e, Visible && !IsDisposed);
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
            try
            {
                MethodInvoker del = () =>
                {
                };
                // Off the UI thread, BeginInvoke queues the delegate on the control's thread and
                // returns without waiting for it to run.
                if (InvokeRequired)
                    BeginInvoke(del);
                else
                    del();
            }
            catch (Exception e)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), e, Visible && !IsDisposed);
            }
        }

        #endregion Methoden

        public uc_KontextMenü_KanalEinstellungen()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception e)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), e, Visible && !IsDisposed);
            }
        }
    }
}
