/*
 * Edits the recording settings of one channel: whether the channel is recorded and its cycle time,
 * entered as a number plus a unit. The Kanal setter copies a channel's values into the controls,
 * and the VerwendeKanalInAufzeichnug and ZyklusZeit getters read the user's input back out. Both
 * Validating events and the Return key in the text box go through one check that rejects any time
 * that is not positive or is below the channel's KleinsteZyklusZeit. Work that touches controls is
 * passed to the UI thread with BeginInvoke when the caller is on another thread.
 */
using System;
using System.Windows.Forms;
using Lokalisierung;
using System.Globalization;

namespace GUIModulKonfiguration
{
    /// <summary>
    /// Konfigurationsdialog eines lokalen Kanals
    /// </summary>
    public partial class uc_AufzeichnungsEinstellungen : UserControl
    {
        #region private Felder

        /// <summary>
        /// Becomes true the first time the control is shown.
        /// </summary>
        bool priv_b_Initialized = false;

        /// <summary>
        /// The channel last assigned; its KleinsteZyklusZeit is the lower limit the validation
        /// checks against.
        /// </summary>
        KanalBeschreibung.KanalBeschreibung.Kanal priv_Kanal;
        /// <summary>
        /// The channel from the previous assignment; the setter compares against it so it only
        /// overwrites controls whose value has actually changed.
        /// </summary>
        KanalBeschreibung.KanalBeschreibung.Kanal priv_ZugewiesenerKanalLetzterZugriff;
        #endregion

        #region Properties
        #region Kanal

        /// <summary>
        /// Setzt bzw. liefert den aktuellen Kanal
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
                    // Runs on the UI thread; a null value is ignored, so the controls and both
                    // channel fields keep their current state.
                    MethodInvoker mi = () =>
                    {
                        if (value != null)
                        {
                            priv_Kanal = value;

                            TimeSpan ts = new TimeSpan(0, 0, 15, 0);
                            string sZeitEingabe;
                            int iZeitEinheit;

                            // VeweideKanalInAufzeichnung.
                            if (priv_Kanal.VerwendeKanalInAufzeichnung.HasValue)
                            {
                                // If the recording flag equals the one from the previous
                                // assignment, the checkbox is left alone, so reassigning an
                                // unchanged channel keeps whatever the user has ticked since. A
                                // channel with no flag always clears the checkbox.
                                if ((priv_ZugewiesenerKanalLetzterZugriff == null) || (priv_ZugewiesenerKanalLetzterZugriff.VerwendeKanalInAufzeichnung == null) || (priv_Kanal.VerwendeKanalInAufzeichnung.Value != priv_ZugewiesenerKanalLetzterZugriff.VerwendeKanalInAufzeichnung.Value))
                                    cb_VerwendeKanalInAufzeichnung.Checked = priv_Kanal.VerwendeKanalInAufzeichnung.Value;
                            }
                            else
                                cb_VerwendeKanalInAufzeichnung.Checked = false;

                            // Zykluszeit.
                            if ((priv_ZugewiesenerKanalLetzterZugriff == null) || (priv_Kanal.ZyklusZeit != priv_ZugewiesenerKanalLetzterZugriff.ZyklusZeit))
                            {
                                // Only reached on the first assignment or when the cycle time
                                // differs from the previous channel's.
                                ts = priv_Kanal.ZyklusZeit;

                                KanalZyklusZeit.ZyklusZeitBerechnen(ts, out sZeitEingabe, out iZeitEinheit, Sprache);
                                // A negative unit index means the span could not be split into
                                // number and unit, and both controls keep their old contents.
                                if (iZeitEinheit >= 0)
                                {
                                    tb_ZyklusZeit.Text = sZeitEingabe;
                                    cb_ZeitEinheit.SelectedIndex = iZeitEinheit;
                                }
                            }

                            // Stored after the comparisons so the next assignment compares against
                            // this channel.
                            priv_ZugewiesenerKanalLetzterZugriff = value;

                            // Refills the captions and the unit list after the values have been
                            // written.
                            UpdateUI();
                        }
                    };

                    // BeginInvoke queues the update and returns immediately, so a caller on
                    // another thread may read Kanal before the new value is stored.
                    if (InvokeRequired)
                        BeginInvoke(mi);
                    else
                        mi();
                }
                catch (Exception ex)
                {
                    // Catches failures of the marshalling itself; an exception inside a queued
                    // delegate does not reach this handler.
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
                }
            }
        }//Kanal
        #endregion

        #region Sprache
        /// <summary>
        /// Setzt bzw. liest die aktuell eingestellte Sprache.
        /// </summary>
        public CultureInfo Sprache
        {
            get
            {
                // The value is not kept in this control; it always comes from the shared
                // Lokalisierung setting.
                return Lokalisierung.Lokalisierung.Sprache;
            }
		
            set
            {
                // The assigned value is discarded; setting it only refreshes the texts from the
                // current shared language.
                UpdateUI();
            }
        }//Sprache     
        #endregion
        #endregion

        #region private Funktionen
        /// <summary>
        /// Aktualisiert die Texte des Formulars mit Hilfe der Sprachdateien
        /// </summary>
        private void UpdateUI()
        {
            try
            {
                MethodInvoker mi = () =>
                {
                    gb_AufzeichnungsEinstellungen.Text = Lokalisierung.Properties.Resources.Labels_AufzeichnungsInformationen;
                    cb_VerwendeKanalInAufzeichnung.Text = Lokalisierung.Properties.Resources.Labels_VerwendeKanalInAufzeichnung;
                    ls_ZyklusZeit.Text = Lokalisierung.Properties.Resources.Labels_ZyklusZeit;

                    // Passed by ref because the unit list is filled by KanalZyklusZeit, which also
                    // converts between text and units.
                    KanalZyklusZeit.cb_ZeitEinheitFill(ref cb_ZeitEinheit);
                };

                // Same thread marshalling as in the Kanal setter.
                if (InvokeRequired)
                    BeginInvoke(mi);
                else
                    mi();
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex, false);
            }
        }
        #endregion

        #region Konstruktor

        /// <summary>
        /// Erstellt eine neue Instanz der Klasse.
        /// </summary>
        public uc_AufzeichnungsEinstellungen()
        {
            // Registers the handlers for VisibleChanged, both Validating events and the Return
            // key.
            InitializeComponent();
        }//Konstruktor()
        #endregion

        #region Properties

        #region VerwendeKanalInAufzeichnug
        /// <summary>
        /// Liefert einen boolean - Wert der anzeigt, ob der Kanal mit aufgezeichnet wird
        /// </summary>
        public bool VerwendeKanalInAufzeichnug
        {
            get
            {
                // Returns the checkbox state, not the channel's stored flag.
                return cb_VerwendeKanalInAufzeichnung.Checked;
            }//get
        }//VerwendeKanalInAufzeichnung
        #endregion

        #region ZykluszeitKanal
        /// <summary>
        /// Liefert einen Zeitspan-Eingabe der Zykluszeit
        /// </summary>
        public TimeSpan ZyklusZeit
        {
            get
            {
                // Parses the text with Sprache's number format and the selected unit.
                TimeSpan? ts = KanalZyklusZeit.ZyklusZeitBerechnen(tb_ZyklusZeit.Text, ref cb_ZeitEinheit, Sprache);
                if (ts.HasValue)
                    return ts.Value;

                // If the input cannot be converted, 15 minutes is returned instead of throwing.
                return new TimeSpan(0, 0, 15, 0);
            }//get
        }//ZykluszeitKanal
        #endregion

        #endregion

        #region Functions

        #region private Functions

        /// <summary>
        /// Aktualisiert die Texte, sobald das Control sichtbar wird.
        /// </summary>
        private void uc_AufzeichnungsEinstellungen_VisibleChanged(object sender, EventArgs e)
        {
            // Texts are refreshed on each becoming visible, not in the constructor.
            if (Visible == true)
            {
                priv_b_Initialized = true;
            
                UpdateUI();
            }
        }//uc_AufzeichnungsEinstellungen_VisibleChanged

        /// <summary>
        ///	Mit Hilfe dieser Funktion kann der eingegeben Zeitspan überprüft werden.
        /// <pp />
        /// 1. Ist der Zeitspan unzulässig, wird der Korrekte Anzeigewert gesetzt
        /// 2. Wenn mehrere Einheiten zulässig sind, wird ein Konvertierungsvorschlag errechnet und angezeigt
        ///	<seealso cref="System.Windows.Forms.ComboBox.Validating"/>
        /// </summary>
        private void ZyklusZeitOderEinheitPrüfen(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Starts as rejected; only the success branch clears it. For a Validating event, a
            // cancelled result keeps focus in the control.
            e.Cancel = true;
            try
            {
                if (sender != null)
                {
                    // TimeInput Zeitparameter
                    // Keine Konvertierung bei allen Eingaben, nur
                    // 1. Ist der Zeitspan unzulässig, wird der Korrekte Anzeigewert gesetzt
                    // 2. Wenn mehrere Einheiten zulässig sind, wird ein Konvertierungsvorschlag errechnet und angezeigt

                    try
                    {
                        // Used only to throw on text that is not a number in Sprache's format, so
                        // such input reaches the error message below.
                        double dZeitEingabe = Convert.ToDouble(tb_ZyklusZeit.Text, Sprache);
                        // Value throws if the conversion returns no span, which also lands in the
                        // error branch.
                        TimeSpan ts = KanalZyklusZeit.ZyklusZeitBerechnen(tb_ZyklusZeit.Text, ref cb_ZeitEinheit, Sprache).Value;
                        // Throws OverflowException for spans above int.MaxValue milliseconds
                        // (about 24.8 days), so those count as out of range too.
                        int iZeitEingabeM = Convert.ToInt32(ts.TotalMilliseconds);

                        // Rejects zero or negative spans and spans shorter than the channel's
                        // minimum, e.g. 500 ms when KleinsteZyklusZeit is 1 s.
                        if ((iZeitEingabeM <= 0) || (ts < priv_Kanal.KleinsteZyklusZeit))
                        {
                            // No message while hidden or disposed; the input is still rejected.
                            if (this.Visible && !this.IsDisposed)
                            {
                                IWin32Window Handle = this;
                                if (this.ParentForm != null)
                                {
                                    Handle = this.ParentForm;
                                    // Brings the parent form to the front so the message box owned
                                    // by it is not hidden behind other windows.
                                    this.ParentForm.TopMost = true;
                                    this.ParentForm.Focus();
                                }

                                MessageBox.Show(Handle,
                                    string.Format(Lokalisierung.Properties.Resources.MeldungsTexte_XUnterstütztMinimalDieZykluszeitY, priv_Kanal.KleinsteZyklusZeit),
                                    Lokalisierung.Properties.Resources.Labels_Einstellungen + " " + Lokalisierung.Properties.Resources.Labels_ZyklusZeit,
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                        else
                            e.Cancel = false;
                    }
                    catch (Exception ex)
                    {
                        if (this.Visible && !this.IsDisposed)
                        {
                            IWin32Window Handle = this;
                            if (this.ParentForm != null)
                            {
                                Handle = this.ParentForm;
                                this.ParentForm.TopMost = true;
                                this.ParentForm.Focus();
                            }

                            MessageBox.Show(Handle, Lokalisierung.Properties.Resources.Labels_ZyklusZeit + ":" + Lokalisierung.Lokalisierung.FehlerMeldungen.WertAusserhalbDesGueltigenBereichs,
                                Lokalisierung.Properties.Resources.Labels_Einstellungen + " " + Lokalisierung.Properties.Resources.Labels_ZyklusZeit,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), System.Reflection.MethodBase.GetCurrentMethod(), ex);
            }

            // Restores a usable input after a rejection.
            if (e.Cancel)
            {
                // A rejected unit change resets the text to 1 and the unit to index 2; a rejected
                // text edit is undone instead, which restores the text box's previous content.
                if (sender.GetType() == typeof(ComboBox))
                {
                    tb_ZyklusZeit.Text = "1";
                    cb_ZeitEinheit.SelectedIndex = 2;
                }
                else
                    tb_ZyklusZeit.Undo();
            }
        }//ZyklusZeitOderEinheitPrüfen

        #endregion

        #region Event

        /// <summary>
        /// Nach Return - Taste der Zykluszeit, validiere Eingaben
        /// </summary>
        private void tb_ZyklusZeit_KeyDown(object sender, KeyEventArgs e)
        {
            // Return runs the same check as Validating, including the message and the reset or
            // undo.
            if (e.KeyCode == Keys.Return)
            {
                System.ComponentModel.CancelEventArgs ea = new System.ComponentModel.CancelEventArgs();
                // The Cancel result is not used here, so unlike Validating, focus is not held
                // after a rejection.
                ZyklusZeitOderEinheitPrüfen(sender, ea);
            }
        }//tb_ZyklusZeit_KeyDown

        #endregion

        #endregion
    }//Klasse
}//Namespace
