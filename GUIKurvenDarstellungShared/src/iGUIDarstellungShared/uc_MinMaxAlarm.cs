/*
 * Holds the alarm settings of one display: alarm on or off, acoustic, optical, whether the alarm
 * range is shown, whether limits come from the database, and the two limits. Most properties pass
 * straight through to the checkboxes. The limits are read by parsing the text boxes, with a fixed
 * fallback when parsing fails. Assigning a channel copies its display unit and, while the database
 * option is ticked, its limits into the fields. The constructor wires the two CheckedChanged
 * handlers and runs them once, so the enabled state of the fields matches the designer defaults
 * from the start.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using KanalBeschreibung;


namespace iGUIDarstellungShared
{
    /// <summary>
    /// Einstellungen der Alarmüberwachung einer Anzeige: Alarm an/aus, akustisch, optisch,
    /// Alarmbereich einblenden und die Alarmgrenzen (aus der Datenbank oder von Hand).
    /// </summary>
    public partial class uc_MinMaxAlarm : UserControl
    {
        //######################################################################################################
        #region Deklarationen
        //######################################################################################################

        long priv_i64_MinMaxAlarmEinheit = 0;

        /// <summary>
        /// Null, bis ZugewiesenerKanal gesetzt ist; bis dahin lässt das Ankreuzen von
        /// "aus der Datenbank" die Grenzen unverändert.
        /// </summary>
        KanalBeschreibung.KanalBeschreibung.Kanal priv_ZugewiesenerKanal = null;

        #region Mehrsprachigkeit

        /// <summary>
        /// Sprache des Controls; beim Setzen werden alle Texte aktualisiert.
        /// </summary>
        /// <remarks>
        /// Thread- und UI-Kultur wird auf diese Sprache gesetzt
        /// </remarks>
        public System.Globalization.CultureInfo Sprache
        {
            // Returns the UI culture of the calling thread; the control stores no culture of its
            // own.
            get { return System.Threading.Thread.CurrentThread.CurrentUICulture; }
            set
            {
                try
                {
                    // Both cultures of the whole calling thread change. CurrentCulture also
                    // governs the number text written and parsed for the limit fields.
                    System.Threading.Thread.CurrentThread.CurrentUICulture = value;
                    System.Threading.Thread.CurrentThread.CurrentCulture = value;

                    UpdateUI();
                }
                catch (Exception ex)
                {
                    // Errors are logged through the four-argument overload and never shown.
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(
                        null,
                        this.GetType(),
                        System.Reflection.MethodInfo.GetCurrentMethod(),
                        ex);
                }
            }
        }

        /// <summary>
        /// Aktualisiert alle lesbaren Texte
        /// </summary>
        private void UpdateUI()
        {
            try
            {
                MethodInvoker mi = delegate
                {
                    // All texts come from the resources of the current UI culture, which is why
                    // setting Sprache refreshes them here.
                    this.gb_MinMaxAlarmEinstellungen.Text = Lokalisierung.Properties.Resources.Labels_MinMaxAlarm;
                    this.cb_AlarmMeldungAktiv.Text = Lokalisierung.Properties.Resources.Labels_AlarmÜberwachungAuswählen;
                    this.cb_AlarmgrenzenEinblenden.Text = Lokalisierung.Properties.Resources.Labels_AlarmBereichSichtbar;
                    this.cb_AlarmgrenzenAusDatenbank.Text = Lokalisierung.Properties.Resources.Labels_Datenbank;
                    this.ls_MaxAlarm.Text = Lokalisierung.Properties.Resources.Labels_MaxAlarm;
                    this.ls_MinAlarm.Text = Lokalisierung.Properties.Resources.Labels_MinAlarm;
                    // Both unit labels show the same unit, which stays 0 until MinMaxAlarmEinheit
                    // or a channel sets it.
                    this.ls_Einheit1.Text = Lokalisierung.Lokalisierung.Einheiten.GetString(priv_i64_MinMaxAlarmEinheit);
                    this.ls_Einheit2.Text = Lokalisierung.Lokalisierung.Einheiten.GetString(priv_i64_MinMaxAlarmEinheit);
                };

                // BeginInvoke posts the update when called off the control's thread; otherwise it
                // runs at once.
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(mi);
                }
                else
                {
                    mi();
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(
                    null,
                    this.GetType(),
                    System.Reflection.MethodInfo.GetCurrentMethod(),
                    ex);
            }
        }

        #endregion

        //######################################################################################################
        #endregion
        //######################################################################################################

        //######################################################################################################
        #region Eigenschaften
        //######################################################################################################

        /// <summary>
        /// Gibt die Einheit für die Alarmgrenzen an
        /// </summary>
        public long MinMaxAlarmEinheit
        {
            get { return priv_i64_MinMaxAlarmEinheit; }
            set
            {
                priv_i64_MinMaxAlarmEinheit = value;
                // Unlike UpdateUI, this writes the labels directly, so it must be set on the
                // control's thread.
                this.ls_Einheit1.Text = Lokalisierung.Lokalisierung.Einheiten.GetString(priv_i64_MinMaxAlarmEinheit);
                this.ls_Einheit2.Text = Lokalisierung.Lokalisierung.Einheiten.GetString(priv_i64_MinMaxAlarmEinheit);
            }
        }

        /// <summary>
        /// Setzt den Zugeordneten Kanal; seine Alarmgrenzen werden verwendet, solange
        /// "aus der Datenbank" angekreuzt ist.
        /// </summary>
        public KanalBeschreibung.KanalBeschreibung.Kanal ZugewiesenerKanal
        {
            set
            {
                priv_ZugewiesenerKanal = value;
                // A null channel, or one without AnzeigeEinheit, keeps the previous unit;
                // otherwise the nullable unit is cast to long.
                if (value != null && value.AnzeigeEinheit != null)
                    priv_i64_MinMaxAlarmEinheit = (long)value.AnzeigeEinheit;
                // Limits are taken before UpdateUI so the refresh shows the new unit next to them.
                GrenzenAusKanalÜbernehmen();
                UpdateUI();
            }
        }

        public bool AlarmMeldungAktiv
        {
            get { return this.cb_AlarmMeldungAktiv.Checked; }
            set { this.cb_AlarmMeldungAktiv.Checked = value; }
        }

        public bool AkustischeAlarmMeldung
        {
            get { return this.cb_AkustischeAlarmMeldung.Checked; }
            set { this.cb_AkustischeAlarmMeldung.Checked = value; }
        }

        public bool OptischeAlarmMeldung
        {
            get { return this.cb_OptischeAlarmMeldung.Checked; }
            set { this.cb_OptischeAlarmMeldung.Checked = value; }
        }

        public bool AlarmgrenzenEinblenden
        {
            get { return this.cb_AlarmgrenzenEinblenden.Checked; }
            set { this.cb_AlarmgrenzenEinblenden.Checked = value; }
        }

        /// <summary>
        /// Setting this raises the checkbox's CheckedChanged, which re-enables or disables the
        /// limit fields and may overwrite them from the channel.
        /// </summary>
        public bool AlarmgrenzenAusDatenbank
        {
            get { return this.cb_AlarmgrenzenAusDatenbank.Checked; }
            set { this.cb_AlarmgrenzenAusDatenbank.Checked = value; }
        }

        /// <summary>
        /// Leerer oder nicht lesbarer Text ergibt 9999, wie in uc_MinMaxAnzeige.
        /// </summary>
        public double MaxAlarmWert
        {
            // The text is parsed anew on every read.
            get { return WertLesen(this.tb_MaxAlarm, 9999); }
            // Written in the current culture, so Double.Parse in the same culture reads it back.
            set { this.tb_MaxAlarm.Text = Convert.ToString(value); }
        }

        /// <summary>
        /// Leerer oder nicht lesbarer Text ergibt -1999.
        /// </summary>
        public double MinAlarmWert
        {
            get { return WertLesen(this.tb_MinAlarm, -1999); }
            set { this.tb_MinAlarm.Text = Convert.ToString(value); }
        }

        //######################################################################################################
        #endregion
        //######################################################################################################

        //######################################################################################################
        #region Methoden
        //######################################################################################################

        /// <summary>
        /// Erzeugt ein neues MinMaxAlarm-Control
        /// </summary>
        public uc_MinMaxAlarm()
        {
            InitializeComponent();

            cb_AlarmMeldungAktiv.CheckedChanged += new EventHandler(cb_AlarmMeldungAktiv_CheckedChanged);
            cb_AlarmgrenzenAusDatenbank.CheckedChanged += new EventHandler(cb_AlarmgrenzenAusDatenbank_CheckedChanged);
            // Running both handlers once applies the designer defaults: with "from database"
            // ticked the limit fields start disabled, and with the alarm unticked acoustic and
            // optical start disabled. No channel is set yet, so no limits are copied.
            cb_AlarmMeldungAktiv_CheckedChanged(this, EventArgs.Empty);
            cb_AlarmgrenzenAusDatenbank_CheckedChanged(this, EventArgs.Empty);

            UpdateUI();
        }

        void cb_AlarmMeldungAktiv_CheckedChanged(object sender, EventArgs e)
        {
            // Die Art der Meldung ist nur wählbar, solange die Alarmüberwachung an ist.
            this.cb_AkustischeAlarmMeldung.Enabled = this.cb_AlarmMeldungAktiv.Checked;
            this.cb_OptischeAlarmMeldung.Enabled = this.cb_AlarmMeldungAktiv.Checked;
        }

        void cb_AlarmgrenzenAusDatenbank_CheckedChanged(object sender, EventArgs e)
        {
            // Die Felder sind nur editierbar, solange die gespeicherten Grenzen nicht gelten.
            this.tb_MaxAlarm.Enabled = !this.cb_AlarmgrenzenAusDatenbank.Checked;
            this.tb_MinAlarm.Enabled = !this.cb_AlarmgrenzenAusDatenbank.Checked;
            // When the box is unticked nothing is copied, and the fields keep their last values
            // for hand editing.
            GrenzenAusKanalÜbernehmen();
        }

        /// <summary>
        /// Schreibt die Alarmgrenzen des Kanals in die Felder, wenn "aus der Datenbank" gilt;
        /// eine im Kanal fehlende Grenze lässt ihr Feld unverändert.
        /// </summary>
        private void GrenzenAusKanalÜbernehmen()
        {
            // Both conditions are needed; without a channel or with the box unticked the fields
            // stay as they are.
            if (this.cb_AlarmgrenzenAusDatenbank.Checked && priv_ZugewiesenerKanal != null)
            {
                if (priv_ZugewiesenerKanal.AlarmMaxWert != null)
                    this.tb_MaxAlarm.Text = priv_ZugewiesenerKanal.AlarmMaxWert.Value.ToString();
                if (priv_ZugewiesenerKanal.AlarmMinWert != null)
                    this.tb_MinAlarm.Text = priv_ZugewiesenerKanal.AlarmMinWert.Value.ToString();
            }
        }

        private double WertLesen(TextBox in_TextBox, double in_dbl_Ersatzwert)
        {
            try
            {
                // Double.Parse uses the current culture and throws on empty or unreadable text.
                return Double.Parse(in_TextBox.Text);
            }
            catch (Exception ex)
            {
                // Every failed read is written to the event log, so repeated reads of a bad field
                // log repeatedly.
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(
                    null,
                    this.GetType(),
                    System.Reflection.MethodInfo.GetCurrentMethod(),
                    ex, false);
            }
            // Reached only after a failed parse; e.g. an empty maximum field yields 9999.
            return in_dbl_Ersatzwert;
        }

        //######################################################################################################
        #endregion
        //######################################################################################################
    }
}
