/*
 * Shows the description name and description text of either a SchaltModul or a Kanal in editable
 * boxes, and lets callers read the edited values back. AllesErneuern assigns one target and clears
 * the other, then copies its description into the boxes on the UI thread and refreshes the
 * localized labels. The LetzterZugriff fields remember the object last written to the boxes, so a
 * later channel assignment rewrites only the boxes whose stored value differs.
 * KanalBeschreibungsText, KanalBeschreibungsName and Änderungsgrund return the box contents, the
 * first two also telling whether the box differs from the stored value. The two nested EventArgs
 * types bundle a changed object with user name, password and reason for subscribers of the two
 * public events.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using KanalBeschreibung;
using WerteTypen;
using Lokalisierung;
using FehlerBerichtErstattung;
using static KanalBeschreibung.KanalBeschreibung;
using DatenbankVerbindungShared;

namespace GUIModulKonfiguration
{
    public partial class uc_ModulPanel : UserControl
    {
       //--> SchaltModul
        public sealed class ÄnderungenAmSchaltModulVorgenommenEventArgs : EventArgs
        {
            /// <summary>
            /// Set only by the constructor and exposed through get-only properties, so an args
            /// instance cannot change once created.
            /// </summary>
            private SchaltModul priv_SchaltModul;
            private string priv_str_BenutzerName;
            private string priv_str_Passwort;
            private string priv_str_GrundDerÄnderung;

            public SchaltModul SchaltModul
            {
                get { return priv_SchaltModul; }
            }
            public string BenutzerName
            {
                get { return priv_str_BenutzerName; }
            }
            public string Passwort
            {
                get { return priv_str_Passwort; }
            }
            public string GrundDerÄnderung
            {
                get { return priv_str_GrundDerÄnderung; }
            }
            /// <summary>
            /// The arguments are stored as given with no null checks, so any property may return
            /// null.
            /// </summary>
            public ÄnderungenAmSchaltModulVorgenommenEventArgs(SchaltModul in_SchaltModul, string in_str_BenutzerName, string in_str_Passwort,
                string in_str_GrundDerÄnderung)
            {
                priv_SchaltModul = in_SchaltModul;
                priv_str_Passwort = in_str_Passwort;
                priv_str_BenutzerName = in_str_BenutzerName;
                priv_str_GrundDerÄnderung = in_str_GrundDerÄnderung;
            }
        }
        /// <summary>
        /// Handlers of evh_ÄnderungenAmSchaltModulVorgenommen must have this signature.
        /// </summary>
        public delegate void ÄnderungenAmSchaltModulVorgenommenEventHandler(object sender, ÄnderungenAmSchaltModulVorgenommenEventArgs e);
        //--> Kanal
        public sealed class ÄnderungenAmKanalVorgenommenEventArgs : EventArgs
        {
            /// <summary>
            /// Same layout as the module args, but carrying a Kanal.
            /// </summary>
            private Kanal priv_Kanal;
            private string priv_str_BenutzerName;
            private string priv_str_Passwort;
            private string priv_str_GrundDerÄnderung;

            public Kanal Kanal
            {
                get { return priv_Kanal; }
            }
            public string BenutzerName
            {
                get { return priv_str_BenutzerName; }
            }
            public string Passwort
            {
                get { return priv_str_Passwort; }
            }
            public string GrundDerÄnderung
            {
                get { return priv_str_GrundDerÄnderung; }
            }
            public ÄnderungenAmKanalVorgenommenEventArgs(Kanal in_Kanal, string in_str_BenutzerName, string in_str_Passwort,
                string in_str_GrundDerÄnderung)
            {
                priv_Kanal = in_Kanal;
                priv_str_Passwort = in_str_Passwort;
                priv_str_BenutzerName = in_str_BenutzerName;
                priv_str_GrundDerÄnderung = in_str_GrundDerÄnderung;
            }
        }

        /// <summary>
        /// Handlers of evh_ÄnderungenAmKanalVorgenommen must have this signature.
        /// </summary>
        public delegate void ÄnderungenAmKanalVorgenommenEventHandler(object sender, ÄnderungenAmKanalVorgenommenEventArgs e);

        #region privateMembers

        /// <summary>
        /// After AllesErneuern with a non-null argument, at most one of this field and
        /// priv_ZugewiesenerKanal is non-null; the read methods choose their branch by testing this
        /// field for null.
        /// </summary>
        SchaltModul priv_ZugewiesenesSchaltModul = null;
        /// <summary>
        /// Module last written into the boxes; null means none yet, so the next module assignment
        /// takes the first-access branch. AllesErneuern(Kanal) does not reset it.
        /// </summary>
        SchaltModul priv_ZugewiesenesSchaltModulLetzterZugriff = null;
        Kanal priv_ZugewiesenerKanal = null;
        /// <summary>
        /// Channel last written into the boxes; null makes KanalDatenZuweisen write both boxes
        /// unconditionally.
        /// </summary>
        Kanal priv_ZugewiesenerKanalLetzterZugriff = null;
        /// <summary>
        /// Becomes true the first time the layout panel is shown; RegisterEvents tests it.
        /// </summary>
        bool priv_b_Initialized = false;

        #endregion

        public uc_ModulPanel()
        {
            // Labels receive their localized texts right after the designer has created them.
            priv_b_Initialized = false;
            InitializeComponent();
            UpdateUI();
        }

        #region publicMembers

        /// <summary>
        /// The getter returns the culture held by Lokalisierung.Lokalisierung; setting it re-reads
        /// the label texts from the resources through UpdateUI.
        /// </summary>
        [Category("Globalisation"), Description("Globalisation")]
        public System.Globalization.CultureInfo Sprache
        {
            get { return Lokalisierung.Lokalisierung.Sprache; }
            set
            {
                UpdateUI();
            }
        }
       
        #endregion

        #region privateMethodMembers

        private void RegisterEvents(bool in_b_RegisterEvents) 
        {
            if (priv_b_Initialized)
            {
            }
        }

        /// <summary>
        /// Fills the three labels from resource strings. Called from a non-UI thread, the work is
        /// queued with BeginInvoke and the method returns before the labels change. Exceptions from
        /// the direct call or from BeginInvoke are reported through
        /// FehlerBerichtErstattung.Erzeugen instead of being rethrown. Exceptions raised later
        /// inside the queued delegate are not caught here.
        /// </summary>
        private void UpdateUI()
        {
            MethodInvoker mI = (() =>
            {
                ls_ModulBeschreibungsName.Text = Lokalisierung.Properties.Resources.Labels_KanalBeschreibungsName;
                ls_ModulBeschreibungsText.Text = Lokalisierung.Properties.Resources.Labels_KanalbeschreibungsText;
                ls_ÄnderungsGrund.Text = Lokalisierung.Properties.Resources.Labels_Aenderungsgrund;
            });

            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(mI);
                }
                else
                {
                    mI();
                }
            }
            catch (Exception gex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null,
                    this.GetType(), MethodBase.GetCurrentMethod(), gex);
            }
        }

        /// <summary>
        /// A null argument keeps the current assignment and box contents and only refreshes the
        /// labels.
        /// </summary>
        public void AllesErneuern(SchaltModul in_ZugewiesenesSchaltModul)
        {
            if (in_ZugewiesenesSchaltModul != null)
            {
                // Instanz ändern
                priv_ZugewiesenesSchaltModul = in_ZugewiesenesSchaltModul;
                // The fields must be set before the Zuweisen calls, because their delegates read
                // the fields, possibly later on the UI thread.
                priv_ZugewiesenerKanal = null;
                SchaltModulDatenZuweisen();
                SchaltModulEinstellungenZuweisen();
            }
            UpdateUI();
        }

        /// <summary>
        /// A null argument keeps the current assignment and box contents and only refreshes the
        /// labels.
        /// </summary>
        public void AllesErneuern(Kanal in_ZugewiesenerKanal)
        {
            if (in_ZugewiesenerKanal != null)
            {
                // Instanz ändern
                priv_ZugewiesenesSchaltModul = null;
                priv_ZugewiesenerKanal = in_ZugewiesenerKanal;
                // Data is written before settings, matching the module overload.
                KanalDatenZuweisen();
                KanalEinstellungenZuweisen();
            }
            UpdateUI();
        }

        /// <summary>
        /// Requires priv_ZugewiesenerKanal to be non-null. Example: the last shown channel had name
        /// "A" and text "x", and the new one has name "B" and text "x". Only the name box is
        /// rewritten, so anything typed into the text box is kept.
        /// </summary>
        private void KanalDatenZuweisen()
        {
            MethodInvoker mI = (() =>
            {
                if (priv_ZugewiesenerKanalLetzterZugriff == null)
                {                   
                    tb_ModulBeschreibungsName.Text = priv_ZugewiesenerKanal.BeschreibungName;
                    rtb_ModulBeschreibungsText.Text = priv_ZugewiesenerKanal.BeschreibungText;
                }
                else
                {                   
                    if (priv_ZugewiesenerKanal.BeschreibungName != priv_ZugewiesenerKanalLetzterZugriff.BeschreibungName)
                        tb_ModulBeschreibungsName.Text = priv_ZugewiesenerKanal.BeschreibungName;
                    if (priv_ZugewiesenerKanal.BeschreibungText != priv_ZugewiesenerKanalLetzterZugriff.BeschreibungText)
                        rtb_ModulBeschreibungsText.Text = priv_ZugewiesenerKanal.BeschreibungText;
                    if (priv_ZugewiesenerKanal.BeschreibungName != priv_ZugewiesenerKanalLetzterZugriff.BeschreibungName)
                        tb_ModulBeschreibungsName.Text = priv_ZugewiesenerKanal.BeschreibungName;
                }
                // Recorded after the writes so the next assignment compares against this channel.
                priv_ZugewiesenerKanalLetzterZugriff = priv_ZugewiesenerKanal;
            });
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(mI);
                }
                else
                {
                    mI();
                }
            }
            catch (Exception gex)
            {
                // Failures are wrapped with the method name and not caught by AllesErneuern, so
                // they reach its caller.
                throw new Exception("KanalDatenZuweisen", gex);
            }
        }

        private void KanalEinstellungenZuweisen()
        {
            try
            {
                MethodInvoker mI = (() =>
                {
                });

                if (this.InvokeRequired)
                {
                    this.BeginInvoke(mI);
                }
                else
                {
                    mI();
                }
            }
            catch (Exception gex)
            {
                throw new Exception("KanalEinstellungenZuweisen", gex);
            }
        }

        /// <summary>
        /// Requires priv_ZugewiesenesSchaltModul to be non-null. Both boxes get the module's values
        /// and the reason box is emptied whichever branch runs below.
        /// </summary>
        private void SchaltModulDatenZuweisen()
        {
            MethodInvoker mI = (() =>
            {
                tb_ModulBeschreibungsName.Text = priv_ZugewiesenesSchaltModul.BeschreibungName;
                rtb_ModulBeschreibungsText.Text = priv_ZugewiesenesSchaltModul.BeschreibungText;

                // Because of this, Änderungsgrund returns an empty string after each module
                // assignment until the user types a new reason.
                rtb_ÄnderungsGrund.Text = "";

                // Wenn Zugriff das erste Mal --> alle Parameter aktuell stellen
                if (priv_ZugewiesenesSchaltModulLetzterZugriff == null)
                {
                    tb_ModulBeschreibungsName.Text = priv_ZugewiesenesSchaltModul.BeschreibungName;
                    rtb_ModulBeschreibungsText.Text = priv_ZugewiesenesSchaltModul.BeschreibungText;
                }
                else
                {
                    // ansonsten → nur wenn Unterschied nun vorhanden ist
                    if (priv_ZugewiesenesSchaltModul.BeschreibungName != priv_ZugewiesenesSchaltModulLetzterZugriff.BeschreibungName)
                        tb_ModulBeschreibungsName.Text = priv_ZugewiesenesSchaltModul.BeschreibungName;
                    if (priv_ZugewiesenesSchaltModul.BeschreibungText != priv_ZugewiesenesSchaltModulLetzterZugriff.BeschreibungText)
                        rtb_ModulBeschreibungsText.Text = priv_ZugewiesenesSchaltModul.BeschreibungText;
                    if (priv_ZugewiesenesSchaltModul.BeschreibungName != priv_ZugewiesenesSchaltModulLetzterZugriff.BeschreibungName)
                        tb_ModulBeschreibungsName.Text = priv_ZugewiesenesSchaltModul.BeschreibungName;
                }

                // Recorded so the next module assignment compares against this module.
                priv_ZugewiesenesSchaltModulLetzterZugriff = priv_ZugewiesenesSchaltModul;
            });

            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(mI);
                }
                else
                {
                    mI();
                }
            }
            catch (Exception gex)
            {
                // Failures are wrapped and rethrown to the caller of AllesErneuern.
                throw new Exception("KanalDatenZuweisen", gex);
            }
        }

        private void SchaltModulEinstellungenZuweisen()
        {
            try
            {
                MethodInvoker mI = (() =>
                {
                });

                if (this.InvokeRequired)
                {
                    this.BeginInvoke(mI);
                }
                else
                {
                    mI();
                }
            }
            catch (Exception gex)
            {
                throw new Exception("SchaltModulEinstellungenZuweisen", gex);
            }
        }

        #endregion

        #region publicEvents

        /// <summary>
        /// Handlers receive the changed object together with user name, password and reason in a
        /// single args instance.
        /// </summary>
        public event ÄnderungenAmKanalVorgenommenEventHandler evh_ÄnderungenAmKanalVorgenommen;
        public event ÄnderungenAmSchaltModulVorgenommenEventHandler evh_ÄnderungenAmSchaltModulVorgenommen;

        #endregion

        #region publicMethodMembers
        /// <summary>
        /// Puts the current box text into the out parameter. Returns false when the box holds the
        /// stored text, or when the stored text is null and the box is empty, since a box cannot
        /// hold null. Example: stored null, box "" gives false. Precondition: a module or channel must have been assigned with
        /// AllesErneuern, otherwise the channel branch dereferences null.
        /// </summary>
        public bool KanalBeschreibungsText(out string out_str_KanalBeschreibungsText)
        {
            bool b_bHatsichgeändert = true;
            // The out value is always the current box text, whatever the return value is.
            out_str_KanalBeschreibungsText = rtb_ModulBeschreibungsText.Text;
            // An assigned module takes precedence; otherwise the channel branch is used. Example:
            // stored "abc" with box "abc" gives false, and box "abd" gives true.
            if (priv_ZugewiesenesSchaltModul != null)
            {
                if (priv_ZugewiesenesSchaltModul.BeschreibungText == rtb_ModulBeschreibungsText.Text
                    || (priv_ZugewiesenesSchaltModul.BeschreibungText == null
                    && rtb_ModulBeschreibungsText.Text == ""))
                {
                    b_bHatsichgeändert = false;
                }
            }
            else
            {
                if (priv_ZugewiesenerKanal.BeschreibungText == rtb_ModulBeschreibungsText.Text
                    || (priv_ZugewiesenerKanal.BeschreibungText == null
                    && rtb_ModulBeschreibungsText.Text == ""))
                {
                    b_bHatsichgeändert = false;
                }
            }

            return b_bHatsichgeändert;
        }

        /// <summary>
        /// Same rule as KanalBeschreibungsText, applied to the name box. Example: stored null with
        /// box "" gives false, and box "N1" gives true. Requires a prior AllesErneuern call,
        /// otherwise the channel branch dereferences null.
        /// </summary>
        public bool KanalBeschreibungsName(out string out_str_KanalBeschreibungsName)
        {
            bool b_bHatsichgeändert = true;
            out_str_KanalBeschreibungsName = tb_ModulBeschreibungsName.Text;

            if (priv_ZugewiesenesSchaltModul != null)
            {
                if (priv_ZugewiesenesSchaltModul.BeschreibungName == tb_ModulBeschreibungsName.Text
                || (priv_ZugewiesenesSchaltModul.BeschreibungName == null
                && tb_ModulBeschreibungsName.Text == ""))
                {
                    b_bHatsichgeändert = false;
                }
            }
            else
            { 
                if (priv_ZugewiesenerKanal.BeschreibungName == tb_ModulBeschreibungsName.Text
                || (priv_ZugewiesenerKanal.BeschreibungName == null
                && tb_ModulBeschreibungsName.Text == ""))
                {
                    b_bHatsichgeändert = false;
                }
            }

            return b_bHatsichgeändert;
        }

        /// <summary>
        /// Raw text of the reason box, which the designer creates hidden.
        /// </summary>
        public string Änderungsgrund
        {
            get { return rtb_ÄnderungsGrund.Text; }
        }
        #endregion

        /// <summary>
        /// Runs each time the panel's visibility changes, but acts only while the control itself is
        /// visible. It marks the control initialized and refreshes the labels, so a culture change
        /// made while the control was hidden appears once it is shown.
        /// </summary>
        private void tableLayoutPanel1_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                priv_b_Initialized = true;
                UpdateUI();
            }
        }
    }
}
