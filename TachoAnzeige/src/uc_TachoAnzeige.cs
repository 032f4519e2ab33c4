/*
 * Shows one measurement channel at a time on a round gauge, with minimum, maximum and average
 * labels below it, and reads every value through the iDatenbankVerbindung given in
 * DatenbankVerbindung. KanalHinzufügen keeps channels in a locked list and adds a matching combo
 * box entry. Choosing an entry, setting AktiverKanal, or re-adding a known channel all end in
 * KanalDerAnzeigeHinzufügen. That method stores the channel in the gauge's Tag, which nearly every
 * other member checks first. The public TachoAnzeigeErneuern reads the newest row and the
 * statistics each time it is called, and it copies the channel's cycle time from the database into
 * ZyklusZeit. A right-click opens a properties dialog, and confirming it replaces the alarm and
 * range settings.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Threading;
using System.Globalization;
using System.Reflection;

using KanalBeschreibung;
using static KanalBeschreibung.KanalBeschreibung;
using DatenbankVerbindungShared;
using AquaControls;
using WerteTypen;

namespace TachoAnzeige
{
    public partial class uc_TachoAnzeige : UserControl
    {
        #region Felder
        /// <summary>
        /// The date-time pattern used for the min, max and average label texts; UpdateUI sets it.
        /// </summary>
        string priv_str_DateTimeFormatString;
        /// <summary>
        /// The text the tooltip shows in the constructor's setup and on hover.
        /// </summary>
        string priv_str_ToolTipText;
        ToolTip priv_ToolTip;

        #region Daten von der Datenbank Abholen

        /// <summary>
        /// The UTC start of the statistics window: the min, max and average queries only count rows
        /// whose time is at or after it. KanalDerAnzeigeHinzufügen sets it to null, and the first
        /// row read afterwards fills it in again.
        /// </summary>
        private DateTime? priv_dt_StartZeit = DateTime.Now.ToUniversalTime();

        /// <summary>
        /// The connection that every database read in this control goes through. It must be set
        /// before a channel is added or refreshed.
        /// </summary>
        DatenbankVerbindungShared.iDatenbankVerbindung priv_DatenbankVerbindung;

        /// <summary>
        /// The registered channels in the order they were added. KanalHinzufügen appends to this
        /// list and to the combo box in the same locked step, so a list position equals a combo
        /// index. AktiverKanal relies on that.
        /// </summary>
        ArrayList priv_KanalListe;
        /// <summary>
        /// The UTC time of the last row shown on the gauge. The constructor moves it 50 seconds
        /// into the past.
        /// </summary>
        private DateTime? priv_dt_LetztesZeitUpdate = DateTime.Now.ToUniversalTime();
        /// <summary>
        /// The cycle time of the shown channel. Each refresh of a Kanal replaces it with the value
        /// read from the database, which is 15 seconds when that read fails. It is 5 seconds until
        /// the first refresh.
        /// </summary>
        public TimeSpan ZyklusZeit = new TimeSpan(0, 0, 0, 5, 0);
        #endregion

        /// <summary>
        /// When false, the refresh clears the gauge's min and max alarm flags whatever the status
        /// code says.
        /// </summary>
        bool priv_b_AlarmMeldungAktiv;
        bool priv_b_AkustischeAlarmMeldung;
        bool priv_b_OptischeAlarmMeldung;

        bool priv_b_ZeigeAlarmBereich;

        /// <summary>
        /// When false, the refresh works out the status code from priv_dbl_MinAlarm and
        /// priv_dbl_MaxAlarm itself. Only the properties dialog can set it to false; selecting a
        /// channel sets it back to true.
        /// </summary>
        bool priv_b_AlarmGrenzenAusDatenbank;
        /// <summary>
        /// The alarm thresholds in measurement units, copied to the gauge as floats.
        /// </summary>
        double priv_dbl_MinAlarm;
        double priv_dbl_MaxAlarm;

        /// <summary>
        /// The gauge's display range. Selecting a channel fills it from the channel, and the dialog
        /// can change it.
        /// </summary>
        bool priv_b_AnzeigeGrenzenAusDatenbank;
        double priv_dbl_MinAnzeigeBereich;
        double priv_dbl_MaxAnzeigeBereich;
        #endregion

        #region EmpfeholeneFensterÜberschrift
        /// <summary>
        /// Die von der Anzeige empfohlene Überschrift für ein sie enthaltendes Fenster.
        /// </summary>
        public string EmpfohleneFensterÜberschrift
        {
            // Builds the title as an optional quoted module name, then the serial label and
            // Identifikation, the channel label and number, and the measurement type with its unit
            // in brackets. Each call does a database read. It returns the generic label when no
            // Kanal is shown or something throws.
            get
            {
                try
                {
                    if (this.aquaGauge1 != null && aquaGauge1.Tag != null && aquaGauge1.Tag.GetType() == typeof(Kanal))
                    {
                        Kanal _Kanal = aquaGauge1.Tag as Kanal;
                        string str_Name = "";
                        long i64_ZyklusZeitTicks;
                        // Only the name is used here; the cycle time read alongside it is not
                        // used.
                        Datenbank_BeschreibungsNameAusDatenbankAbholen(_Kanal.SerienNummer.Value, _Kanal.KanalNummer, out str_Name, out i64_ZyklusZeitTicks);

                        string str_FensterÜberschrift = "";
                        // The module name goes in front, quoted and followed by a space, only when
                        // it is not null and not empty.
                        if (str_Name != null && str_Name != "")
                            str_FensterÜberschrift += String.Format("\"{0}\" ", str_Name);

                        str_FensterÜberschrift +=
                            String.Format("{0}: {1} {2} {3}",
                                Lokalisierung.Properties.Resources.Labels_SerienNummer,
                                _Kanal.Identifikation,
                                Lokalisierung.Properties.Resources.Labels_Kanal,
                                _Kanal.KanalNummer);

                        str_FensterÜberschrift += String.Format(" {0} [{1}]",
                            Lokalisierung.Lokalisierung.Messarten.GetString(_Kanal.AnzeigeMessart),
                            Lokalisierung.Lokalisierung.Einheiten.GetString(_Kanal.AnzeigeEinheit));

                        return str_FensterÜberschrift;
                    }
                }
                catch (Exception exc)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((string)null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), exc);
                }
                return Lokalisierung.Properties.Resources.Labels_TachOMeterDarstellung;
            }
        }
        #endregion

        #region Sprachumstellung


        #region Sprache
        public CultureInfo Sprache
        {
            // Returns the calling thread's UI culture; the control keeps no culture of its own.
            get
            {
                return Thread.CurrentThread.CurrentUICulture;
            }
            set
            {
                try
                {
                    // This changes the culture of the whole calling thread, not only this control.
                    // Copying it to CurrentCulture also changes number and date formatting on that
                    // thread. This is why the SQL text formats its numbers with the invariant
                    // culture.
                    Thread.CurrentThread.CurrentUICulture = value;
                    Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture;
                    UpdateUI();
                }
                catch (Exception exc)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((string)null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), exc);
                }
            }
        }
        #endregion

        /// <summary>
        /// Brings the localized captions and the gauge's dial text up to date for the current
        /// culture and the shown channel. The work runs on the UI thread. Fonts are rescaled only
        /// when at least one text actually changed.
        /// </summary>
        private void UpdateUI()
        {
            try
            {
                priv_str_DateTimeFormatString = string.Format("{0} {1}", Thread.CurrentThread.CurrentUICulture.DateTimeFormat.ShortDatePattern, Thread.CurrentThread.CurrentUICulture.DateTimeFormat.LongTimePattern);
                // This fixed pattern, with tenths of a second, is the one the label texts end up
                // using.
                priv_str_DateTimeFormatString = "yyyy-MM-dd HH:mm:ss.f";

                MethodInvoker invoke = delegate
                {
                    // Set whenever a caption or the dial text changes, so the rescale at the end
                    // runs only when it is needed.
                    bool bo_NeuLayoutIstNötig = false;
                    if (ls_AvgWert.Text != Lokalisierung.Properties.Resources.Labels_Mittelwert)
                    {
                        ls_AvgWert.Text = Lokalisierung.Properties.Resources.Labels_Mittelwert;
                        bo_NeuLayoutIstNötig = true;
                    }
                    if (ls_MaxWert.Text != Lokalisierung.Properties.Resources.Labels_MaxWert)
                    {
                        ls_MaxWert.Text = Lokalisierung.Properties.Resources.Labels_MaxWert;
                        bo_NeuLayoutIstNötig = true;
                    }
                    if (ls_MinWert.Text != Lokalisierung.Properties.Resources.Labels_MinWert)
                    {
                        ls_MinWert.Text = Lokalisierung.Properties.Resources.Labels_MinWert;
                        bo_NeuLayoutIstNötig = true;
                    }


                    // Without a channel, the dial text keeps whatever it had before.
                    if ((aquaGauge1).Tag != null)
                    {
                        this.SuspendLayout();
                        aquaGauge1.SuspendLayout();
                        tableLayoutPanel1.SuspendLayout();


                        string str_CurrentUnitString = "";
                        string str_CurrentMessArtString = "";
                        Lokalisierung.Lokalisierung.Messarten._enum MessArt = Lokalisierung.Lokalisierung.Messarten._enum.Unbekannt;
                        Lokalisierung.Lokalisierung.Einheiten._enum Einheit = Lokalisierung.Lokalisierung.Einheiten._enum.Unbekannt;

                        try
                        {
                            if (aquaGauge1.Tag.GetType() == typeof(Kanal))
                            {
                                Kanal aktuellerKanal = aquaGauge1.Tag as Kanal;
                                if (aktuellerKanal != null)
                                {
                                    if (cb_GeräteAuswahl != null)
                                    {
                                        // Keeps the combo selection in step with the shown
                                        // channel. The handler is detached while SelectedItem is
                                        // set. Otherwise the change would run
                                        // cb_GeräteAuswahl_SelectedIndexChanged again, which would
                                        // re-select the channel and reset the statistics start
                                        // time.
                                        if (cb_GeräteAuswahl.SelectedItem == null || (cb_GeräteAuswahl.SelectedItem as ComboBoxEintrag).Tag != aktuellerKanal)
                                        {
                                            cb_GeräteAuswahl.SelectedIndexChanged -= new EventHandler(cb_GeräteAuswahl_SelectedIndexChanged);
                                            // Entries are compared by reference. If no entry holds
                                            // this exact Kanal object, the selection stays as it
                                            // was.
                                            foreach (ComboBoxEintrag Eintrag in cb_GeräteAuswahl.Items) if (Eintrag.Tag == aktuellerKanal) cb_GeräteAuswahl.SelectedItem = Eintrag;
                                            cb_GeräteAuswahl.SelectedIndexChanged += new EventHandler(cb_GeräteAuswahl_SelectedIndexChanged);
                                        }
                                    }
                                    MessArt = (Lokalisierung.Lokalisierung.Messarten._enum)aktuellerKanal.AnzeigeMessart;
                                    Einheit = (Lokalisierung.Lokalisierung.Einheiten._enum)aktuellerKanal.AnzeigeEinheit;
                                }
                            }
                            else if (aquaGauge1.Tag.GetType() == typeof(VirtuellerKanal))
                            {
                                // A virtual channel only supplies its measurement type and unit
                                // for the dial; there is no combo entry to sync.
                                VirtuellerKanal aktuellerKanal = aquaGauge1.Tag as VirtuellerKanal;

                                if (aktuellerKanal != null)
                                {
                                    MessArt = (Lokalisierung.Lokalisierung.Messarten._enum)aktuellerKanal.AnzeigeMessart;
                                    Einheit = (Lokalisierung.Lokalisierung.Einheiten._enum)aktuellerKanal.AnzeigeEinheit;
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // Any failure while reading the channel falls back to Unbekannt for
                            // both the measurement type and the unit.
                            MessArt = Lokalisierung.Lokalisierung.Messarten._enum.Unbekannt;
                            Einheit = Lokalisierung.Lokalisierung.Einheiten._enum.Unbekannt;
                        }
                        finally
                        {
                            // Running in finally means the dial text is always rebuilt, even after
                            // the fallback above.
                            str_CurrentMessArtString = Lokalisierung.Lokalisierung.Messarten.GetString(MessArt);
                            str_CurrentUnitString = Lokalisierung.Lokalisierung.Einheiten.GetString(Einheit);
                            // The dial shows the measurement type on one line and the unit in
                            // brackets on the next.
                            string str_DialText = string.Format("{0}\r\n[{1}]", str_CurrentMessArtString, str_CurrentUnitString);
                            if (aquaGauge1.DialText != str_DialText)
                            {
                                aquaGauge1.DialText = str_DialText;
                                bo_NeuLayoutIstNötig = true;
                            }
                        }
                        // Layout resumes in the reverse order from which it was suspended.
                        tableLayoutPanel1.ResumeLayout();
                        aquaGauge1.ResumeLayout();
                        this.ResumeLayout();
                    }
                    if (bo_NeuLayoutIstNötig)
                        DynamicTableLayoutPanel.DynamicTableLayoutPanel.LabelSchriftgrösseSkalieren_NurVerkleinern(tableLayoutPanel1, EventArgs.Empty);
                };

                // BeginInvoke only queues the work. When this is called from another thread,
                // UpdateUI returns before the texts change.
                if (InvokeRequired)
                {
                    BeginInvoke(invoke);
                }
                else
                    invoke();
            }
            catch (Exception exc)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((string)null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), exc);
            }
        }
        #endregion
        #region ToolTip
        private string ToolTipText
        {
            set
            {
            }
        }
        #endregion
        #region LetztesZeitUpdate
        public DateTime? LetztesZeitUpdate
        {
            // Returns null while no channel is shown, otherwise the time of the last row put on
            // the gauge.
            get
            {
                if ((aquaGauge1).Tag != null)
                {
                    return priv_dt_LetztesZeitUpdate;
                }
                else
                    return null;
            }
        }
        #endregion


        #region public DatenbankVerbindung

        /// <summary>
        /// Diese Eigenschaft wird verwendet, die Datenbankkommunikation-Komponente den das UserControl verwenden soll.
        /// </summary>
        public iDatenbankVerbindung DatenbankVerbindung
        {
            get
            {
                // The control does not check or own the connection; it only stores the reference
                // it is given.
                return priv_DatenbankVerbindung;
            }

            set
            {
                priv_DatenbankVerbindung = value;
            }
        } 
        #endregion

        #region Datenbank_BeschreibungsNameAusDatenbankAbholen
        /// <summary>
        /// Reads the newest module description row for one serial number and channel and returns
        /// the success flag the connection reports. If the call throws, it reports the error and
        /// returns false with an empty name and a 15-second cycle time. When the call returns
        /// normally, the out values are whatever the connection set, even when the flag is false.
        /// </summary>
        private bool Datenbank_BeschreibungsNameAusDatenbankAbholen(decimal in_dec_SerienNummer, Int16 in_i16_KanalNummer,
            out string out_str_ModulBeschreibungName, out long out_i64_ZyklusZeitTicks)
        {
            bool bo_RückgabeWert = false;
            try
            {
                priv_DatenbankVerbindung.LetzteModulBeschreibungTabellenZeileLesen("ECtrl_GUI", "ECtrl_GUI", in_dec_SerienNummer, in_i16_KanalNummer,
                    out DateTime dt_Uhrzeit, out out_str_ModulBeschreibungName, 
                    out string out_str_SensorBeschreibung, out bo_RückgabeWert, out out_i64_ZyklusZeitTicks);

                return bo_RückgabeWert;
            }
            catch (Exception exc)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((string)null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), exc);
            }
            out_str_ModulBeschreibungName = "";
            out_i64_ZyklusZeitTicks = new TimeSpan(0, 0, 15).Ticks;
            return false;
        } 
        #endregion

        #region LetzteZeileAusTabelleAbholen
        /// <summary>
        /// Passes the connection's result straight through; the refresh treats 0 as "a row was
        /// read". Exceptions are not caught here and reach the caller's handler.
        /// </summary>
        private int LetzteZeileAusTabelleAbholen(decimal in_dec_SerienNummer, Int16 in_i16_KanalNummer, out DateTime out_dt_Uhrzeit, out double out_dbl_Messwert, out long out_i64_StatusCode, out long out_i64_FehlerCode)
        {
            int i32_RückgabeWert = -1;
            i32_RückgabeWert = DatenbankVerbindung.LetzteMesswertTabellenZeileLesen("ECtrl_GUI", "ECtrl_GUI", null, in_dec_SerienNummer, in_i16_KanalNummer, out out_dt_Uhrzeit, out out_dbl_Messwert, out out_i64_StatusCode, out out_i64_FehlerCode);
            return i32_RückgabeWert;
        }
        #endregion
        #region Konstruktor
        /// <summary>
        /// The order matters: InitializeComponent creates the controls that UpdateUI,
        /// ToolTipInitialisieren and TachoAnzeigeInitialisieren use.
        /// </summary>
        public uc_TachoAnzeige()
        {
            try
            {
                priv_KanalListe = new ArrayList();

                // Starts 50 seconds in the past, so before any row arrives the last update already
                // looks old.
                priv_dt_LetztesZeitUpdate = DateTime.Now.ToUniversalTime().AddSeconds(-50);

                InitializeComponent();

                this.AllowDrop = true;
                // Adds the font scaler to the panel's size changes, alongside the designer's own
                // SizeChanged handler on the control.
                tableLayoutPanel1.SizeChanged += DynamicTableLayoutPanel.DynamicTableLayoutPanel.LabelSchriftgrösseSkalieren_NurVerkleinern;

                UpdateUI();
                ToolTipInitialisieren();

                TachoAnzeigeInitialisieren();


                this.MouseHover += uc_TachoAnzeige_MouseHover;
            }
            catch (Exception exc)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((string)null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), exc);
            }
        }

        void uc_TachoAnzeige_MouseHover(object sender, EventArgs e)
        {
            // Shows the tooltip text for the whole control whenever the mouse rests on it.
            priv_ToolTip.Show(priv_str_ToolTipText, this);
        }
        private void ToolTipInitialisieren()
        {
            // Appears after 200 ms and hides itself after 2 seconds, even when the control's form
            // is not active.
            priv_ToolTip = new ToolTip();
            priv_ToolTip.AutoPopDelay = 2000;
            priv_ToolTip.InitialDelay = 200;
            priv_ToolTip.ReshowDelay = 200;
            priv_ToolTip.ShowAlways = true;
            priv_ToolTip.UseAnimation = true;
            priv_ToolTip.UseFading = true;
            priv_ToolTip.SetToolTip(this, priv_str_ToolTipText);
        }

        private void TachoAnzeigeInitialisieren()
        {
            try
            {
                // These settings override the designer's 4 subdivisions with 9 and turn the
                // critical symbol on. KanalDerAnzeigeHinzufügen turns that symbol off once a
                // channel is assigned.
                aquaGauge1.NoOfDivisions = 10;
                aquaGauge1.NoOfSubDivisions = 9;
                aquaGauge1.EnableTransparentBackground = false;
                aquaGauge1.AllowDrop = true;
                aquaGauge1.KritischSymbolEinschalten = true;
            }
            catch (Exception exc)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((string)null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), exc);
            }
        }


        #endregion

        /// <summary>
        /// Public entry point for one refresh of the shown channel. Each call reads the database
        /// again, so calling it regularly keeps the gauge current.
        /// </summary>
        public void TachoAnzeigeErneuern()
        {
            try
            {
                TachoAnzeigeErneuern(aquaGauge1);
            }
            catch (Exception exc)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((string)null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), exc);
            }
        }
        /// <summary>
        /// Packs the whole read-and-display step into one delegate. The delegate only runs when the
        /// control is visible and not being disposed. It runs directly on the UI thread and is
        /// queued with BeginInvoke from any other thread.
        /// </summary>
        private void TachoAnzeigeErneuern(AquaGauge in_Anzeige)
        {
            try
            {
                if (in_Anzeige.Tag != null)
                {
                    MethodInvoker invoke = delegate
                    {
                        // Stays at -1 unless the newest row is read. Any value other than 0 leaves
                        // the gauge untouched.
                        int LetzteZeilenNummer = -1;

                        DateTime dt_Zeit = DateTime.UtcNow;
                        double dbl_Messwert = 0;
                        Int64 i64_StatusCode = 0;
                        Int64 i64_FehlerCode = 23;
                        String fehlerText = "";
                        object[] ao_Ergebnis;
                        #region Durch den Tag den Kanal abfragen

                        if (in_Anzeige.Tag.GetType() == typeof(Kanal))
                        {
                            Kanal aktuellesModul = in_Anzeige.Tag as Kanal;

                            // The channel's number format string is used for the min, max and
                            // average texts.
                            fehlerText = aktuellesModul.ZahlenFormat;
                            if (aktuellesModul.AnzeigeEinheit != null)
                                Lokalisierung.Lokalisierung.Einheiten.GetString(aktuellesModul.AnzeigeEinheit);
                            if (aktuellesModul.AnzeigeMessart != null)
                                Lokalisierung.Lokalisierung.Messarten.GetString(aktuellesModul.AnzeigeMessart);

                            #region Zeitbasierte Abfragen
                            // Right after a channel is selected, priv_dt_StartZeit is null, so
                            // .Value throws and the empty catch skips all three labels. They fill
                            // in on a later refresh, once a row has set the start time. A failure
                            // in one query also skips the ones after it.
                            try
                            {
                                {
                                    // Table names embed the serial number padded to 8 digits and
                                    // the channel to 4, so serial 1234 on channel 2 reads from
                                    // "ID: 00001234 CH: 0002 Messdaten". Only rows with FehlerCode
                                    // 0 since the start time count. Zeit is compared as an OLE
                                    // Automation date, a double where one day is 1.0 and 6 hours
                                    // is 0.25. The invariant culture keeps the decimal point a '.'
                                    // even after Sprache has set the thread culture to one that
                                    // writes a comma; "R" keeps every digit, so the row at the
                                    // start time itself counts.
                                    DatenbankVerbindung.DatenbankDataReaderBefehlAusführen(
                                    "ECtrl_GUI", "ECtrl_GUI", new Type[] { typeof(double), typeof(double) }, out ao_Ergebnis,
                                    string.Format
                                    (
                    "SELECT \"Zeit\", \"Messwert\" " +
                    "FROM \"ID: {0:00000000} CH: {1:0000} Messdaten\" " +
                    "WHERE \"FehlerCode\" = 0 AND \"Zeit\" >= {2} " +
                    "AND \"Messwert\" = (SELECT MIN(\"Messwert\") FROM \"ID: {0:00000000} CH: {1:0000} Messdaten\" " +
                    "WHERE \"FehlerCode\" = 0 AND \"Zeit\" >= {2})",
                                    aktuellesModul.SerienNummer,
                                    aktuellesModul.KanalNummer,
                                    priv_dt_StartZeit.Value.ToOADate().ToString("R", CultureInfo.InvariantCulture)
                                    ));
                                    // The result columns follow the Type array: [0] is Zeit as an
                                    // OLE date and [1] is Messwert.
                                    double dbl_MinWert = Convert.ToDouble(ao_Ergebnis[1]);
                                    double dt_ZeitForUI = Convert.ToDouble(ao_Ergebnis[0]);
                                    // FromOADate gives an unspecified-kind DateTime, and
                                    // ToLocalTime treats that as UTC, which matches how the start
                                    // time was stored.
                                    string str_MinWert =
                                        DateTime.FromOADate(dt_ZeitForUI).ToLocalTime().ToString(priv_str_DateTimeFormatString) +
                                        ": " + dbl_MinWert.ToString(fehlerText);
                                    // The label is written only when its text changes. It becomes
                                    // visible the first time, because the designer starts it
                                    // hidden.
                                    if (l_MinWert.Text != str_MinWert)
                                    {
                                        l_MinWert.Text = str_MinWert;
                                        if (!l_MinWert.Visible) l_MinWert.Visible = true;
                                    }
                                }
                                {
                                    DatenbankVerbindung.DatenbankDataReaderBefehlAusführen(
                                    "ECtrl_GUI", "ECtrl_GUI", new Type[] { typeof(double), typeof(double) }, out ao_Ergebnis,
                                    string.Format
                                    (
                    "SELECT \"Zeit\", \"Messwert\" " +
                    "FROM \"ID: {0:00000000} CH: {1:0000} Messdaten\" " +
                    "WHERE \"FehlerCode\" = 0 AND \"Zeit\" >= {2} " +
                    "AND \"Messwert\" = (SELECT MAX(\"Messwert\") FROM \"ID: {0:00000000} CH: {1:0000} Messdaten\" " +
                    "WHERE \"FehlerCode\" = 0 AND \"Zeit\" >= {2})",
                                    aktuellesModul.SerienNummer,
                                    aktuellesModul.KanalNummer,
                                    priv_dt_StartZeit.Value.ToOADate().ToString("R", CultureInfo.InvariantCulture)
                                    ));
                                    double dbl_MaxWert = Convert.ToDouble(ao_Ergebnis[1]);
                                    double dt_ZeitForUI = Convert.ToDouble(ao_Ergebnis[0]);
                                    string str_MaxWert =
                                        DateTime.FromOADate(dt_ZeitForUI).ToLocalTime().ToString(priv_str_DateTimeFormatString) +
                                        ": " + dbl_MaxWert.ToString(fehlerText);
                                    if (l_MaxWert.Text != str_MaxWert)
                                    {
                                        l_MaxWert.Text = str_MaxWert;
                                        if (!l_MaxWert.Visible) l_MaxWert.Visible = true;
                                    }
                                }
                                {
                                    // The average query returns a single column, so only [0] is
                                    // read.
                                    DatenbankVerbindung.DatenbankDataReaderBefehlAusführen(
                                    "ECtrl_GUI", "ECtrl_GUI", new Type[] { typeof(double) }, out ao_Ergebnis,
                                    string.Format
                                    (
                    "SELECT AVG(\"Messwert\") AS \"AVG\" FROM \"ID: {0:00000000} CH: {1:0000} Messdaten\" " +
                    "WHERE \"ID: {0:00000000} CH: {1:0000} Messdaten\".\"FehlerCode\" = 0 AND \"ID: {0:00000000} CH: {1:0000} Messdaten\".\"Zeit\" >= {2}",
                                    aktuellesModul.SerienNummer,
                                    aktuellesModul.KanalNummer,
                                    priv_dt_StartZeit.Value.ToOADate().ToString("R", CultureInfo.InvariantCulture)
                                    ));
                                    double dbl_AvgWert = Convert.ToDouble(ao_Ergebnis[0]);
                                    // The average text states the window's start in local time, in
                                    // front of the value.
                                    string str_AvgWert = "Seit " + priv_dt_StartZeit.Value.ToLocalTime().ToString(priv_str_DateTimeFormatString) + ": " + dbl_AvgWert.ToString(fehlerText);
                                    if (l_AvgWert.Text != str_AvgWert)
                                    {
                                        l_AvgWert.Text = str_AvgWert;
                                        if (!l_AvgWert.Visible) l_AvgWert.Visible = true;
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                            #endregion
                            // Reads the newest row whatever its error code. The statistics above
                            // only use rows with FehlerCode 0.
                            LetzteZeilenNummer = LetzteZeileAusTabelleAbholen(
                                aktuellesModul.SerienNummer.Value, aktuellesModul.KanalNummer,
                                out dt_Zeit, out dbl_Messwert, out i64_StatusCode, out i64_FehlerCode);

                            // With local limits, a row read while alarms are on overrides the
                            // database status: for example, MaxAlarm 80 and Messwert 85 gives
                            // status 1. The values 1 and 2 are then tested against the
                            // SystemStatus masks below.
                            if (LetzteZeilenNummer == 0 && priv_b_AlarmMeldungAktiv && priv_b_AlarmGrenzenAusDatenbank == false)
                            {
                                if (priv_dbl_MaxAlarm < dbl_Messwert) i64_StatusCode = 1;
                                else if (priv_dbl_MinAlarm > dbl_Messwert) i64_StatusCode = 2;
                            }

                            String ModulName;
                            long _ZyklusZeitTicks;
                            // The module description is read on every refresh so that a cycle time
                            // changed in the database is picked up.
                            Datenbank_BeschreibungsNameAusDatenbankAbholen(aktuellesModul.SerienNummer.Value, aktuellesModul.KanalNummer, out ModulName, out _ZyklusZeitTicks);
                            TimeSpan ts_ZyklusZeitDatenbank = new TimeSpan(_ZyklusZeitTicks);

                            // After a failed lookup this becomes 15 seconds.
                            if (ZyklusZeit != ts_ZyklusZeitDatenbank)
                                ZyklusZeit = ts_ZyklusZeitDatenbank;
                        }
                        #endregion
                        #region Durch den Tag den virtuellen Kanal abfragen
                        else if (in_Anzeige.Tag.GetType() == typeof(VirtuellerKanal))
                        {
                            // There is no refresh for virtual channels; when run directly, the
                            // outer catch reports this exception.
                            throw new Exception("Virtuelle Kanäle werden noch nicht unterstützt!");
                        }
                        #endregion

                        #region Anzeige auf die neuen Werte aktualisieren
                        // The gauge changes only when the last row was read (result 0). With alarm
                        // messages off, the min and max alarm flags stay cleared.
                        if (LetzteZeilenNummer == 0)
                        {
                            try
                            {
                                // The row's own time becomes the last update time, not the time of
                                // the read.
                                priv_dt_LetztesZeitUpdate = dt_Zeit;

                                // The first row read after a channel was chosen opens the
                                // statistics window at that row's time.
                                if (priv_dt_StartZeit == null)
                                    priv_dt_StartZeit = priv_dt_LetztesZeitUpdate;

                                bool b_FehlerAktiv = false;
                                bool b_AlarmMin = false;
                                bool b_AlarmMax = false;

                                // Any nonzero FehlerCode turns on the error state and the error
                                // symbol. Any nonzero status code shows the warning triangle, even
                                // while alarm messages are off.
                                if (i64_FehlerCode != 0) b_FehlerAktiv = true;
                                if (priv_b_AlarmMeldungAktiv && (i64_StatusCode & Lokalisierung.Lokalisierung.SystemStatus.SystemStatusÜberMaxAlarm) > 0) b_AlarmMax = true;
                                if (priv_b_AlarmMeldungAktiv && (i64_StatusCode & Lokalisierung.Lokalisierung.SystemStatus.SystemStatusUnterMinAlarm) > 0) b_AlarmMin = true;
                                if (priv_dt_StartZeit == null)
                                    priv_dt_StartZeit = dt_Zeit;
                                if (in_Anzeige != null)
                                {
                                    // Each gauge property is set only when it differs, so
                                    // unchanged refreshes do not trigger repaints.
                                    if (in_Anzeige.FehlerAktiv != b_FehlerAktiv) in_Anzeige.FehlerAktiv = b_FehlerAktiv;
                                    if (in_Anzeige.AlarmMaxAktiv != b_AlarmMax) in_Anzeige.AlarmMaxAktiv = b_AlarmMax;
                                    if (in_Anzeige.AlarmMinAktiv != b_AlarmMin) in_Anzeige.AlarmMinAktiv = b_AlarmMin;
                                    if (in_Anzeige.WarndreieckEinschalten != (i64_StatusCode != 0)) in_Anzeige.WarndreieckEinschalten = (i64_StatusCode != 0);
                                    if (in_Anzeige.FehlerSymbolEinschalten != (0 != i64_FehlerCode)) in_Anzeige.FehlerSymbolEinschalten = (0 != i64_FehlerCode);
                                    // The value is compared as a float, so the fonts are rescaled
                                    // only when the shown value changes.
                                    if (in_Anzeige.Value != (float)dbl_Messwert)
                                    {
                                        in_Anzeige.Value = (float)dbl_Messwert;
                                        DynamicTableLayoutPanel.DynamicTableLayoutPanel.LabelSchriftgrösseSkalieren_NurVerkleinern(tableLayoutPanel1, EventArgs.Empty);
                                    }
                                }
                            }
                            catch (Exception exc)
                            {
                                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((string)null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), exc);
                            }
                        }
                        #endregion
                    };

                    // A hidden or disposing control reads nothing at all, so no database traffic
                    // happens while it is hidden.
                    if (Visible && !IsDisposed && !Disposing)
                    {
                        if (InvokeRequired)
                        {
                            BeginInvoke(invoke);
                        }
                        else
                        {
                            invoke();
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((string)null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), exc);
            }
        }

        private void uc_TachoAnzeige_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                // A resize redraws the gauge background and then forces an immediate repaint of
                // the whole control.
                aquaGauge1.ImHintergrundNeuZeichnen();
                this.Refresh();
            }
            catch (Exception exc)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((string)null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), exc);
            }
        }

        /// <summary>
        /// Makes the given channel the shown one. It resets the statistics window and loads the
        /// display range and alarm limits from the channel. It also sets the alarm-message options
        /// back to their defaults, which drops anything chosen earlier in the properties dialog.
        /// </summary>
        private void KanalDerAnzeigeHinzufügen(Kanal in_Kanal)
        {
            (aquaGauge1).Tag = in_Kanal;

            // The channel's number format is passed on to the gauge.
            aquaGauge1.ZahlenFormat = in_Kanal.ZahlenFormat;
            // Null makes the next row read restart the min, max and average window.
            priv_dt_StartZeit = null;

            // If the channel's limit cannot be read or converted, the display range falls back to
            // -1999 to 9999, MaxAlarm to the display maximum and MinAlarm to the gauge minimum.
            try { priv_dbl_MaxAnzeigeBereich = (double)in_Kanal.AnzeigeBereichMaxWert; }
            catch { priv_dbl_MaxAnzeigeBereich = 9999; }

            try { priv_dbl_MinAnzeigeBereich = (double)in_Kanal.AnzeigeBereichMinWert; }
            catch { priv_dbl_MinAnzeigeBereich = -1999; }

            try { priv_dbl_MaxAlarm = (double)in_Kanal.AlarmMaxWert; }
            catch { priv_dbl_MaxAlarm = priv_dbl_MaxAnzeigeBereich; }

            try { priv_dbl_MinAlarm = (double)in_Kanal.AlarmMinWert; }
            catch { priv_dbl_MinAlarm = aquaGauge1.MinValue; }

            priv_b_ZeigeAlarmBereich = true;
            // Alarm limits count as coming from the database again, so the refresh uses the status
            // code the database supplies.
            priv_b_AlarmGrenzenAusDatenbank = true;

            priv_b_AnzeigeGrenzenAusDatenbank = true;

            priv_b_AlarmMeldungAktiv = true;
            priv_b_AkustischeAlarmMeldung = false;
            priv_b_OptischeAlarmMeldung = true;

            // The range and the limits are narrowed to float for the gauge; the double fields keep
            // full precision for the dialog.
            aquaGauge1.MinValue = (float)priv_dbl_MinAnzeigeBereich;
            aquaGauge1.MaxValue = (float)priv_dbl_MaxAnzeigeBereich;

            aquaGauge1.AlarmMax = (float)priv_dbl_MaxAlarm;
            aquaGauge1.AlarmMin = (float)priv_dbl_MinAlarm;
            aquaGauge1.AlarmGrenzenAnzeigen = priv_b_ZeigeAlarmBereich;
            aquaGauge1.OptischeAlarmMeldung = priv_b_OptischeAlarmMeldung;

            // This immediate refresh runs with the start time still null. Only the gauge value and
            // the flags can update now; the statistics labels wait for a later call.
            TachoAnzeigeErneuern(aquaGauge1);

            // UpdateUI then sets the dial text and the combo selection to match the new Tag.
            UpdateUI();

            // Clears the critical symbol that TachoAnzeigeInitialisieren turned on.
            aquaGauge1.KritischSymbolEinschalten = false;
        }

        /// <summary>
        /// Registers a channel and returns the list count after adding it. It returns 0 when a
        /// channel with the same serial and channel number is already registered; that channel is
        /// then shown unless it already is. It returns -1 after an exception and -2 for null.
        /// </summary>
        public long KanalHinzufügen(Kanal in_Kanal)
        {
            try
            {
                if (in_Kanal != null)
                {
                    lock (priv_KanalListe)
                    {
                        foreach (object o_KanaBeschreibung in priv_KanalListe)
                        {
                            Kanal k = o_KanaBeschreibung as Kanal;
                            if (k.SerienNummer == in_Kanal.SerienNummer && k.KanalNummer == in_Kanal.KanalNummer)
                            {
                                // When the duplicate is the one already shown, nothing changes.
                                if (aquaGauge1.Tag != null)
                                {
                                    Kanal kak = aquaGauge1.Tag as Kanal;
                                    if (kak.SerienNummer == in_Kanal.SerienNummer && kak.KanalNummer == in_Kanal.KanalNummer)
                                        return 0;
                                }
                                // The combo entry is matched by Identifikation only. The handler
                                // is detached so selecting it does not show the channel a second
                                // time.
                                foreach (object o in cb_GeräteAuswahl.Items)
                                {
                                    if (o != null && o.GetType() == typeof(ComboBoxEintrag))
                                    {
                                        ComboBoxEintrag e = o as ComboBoxEintrag;
                                        if (e != null && e.Tag != null && e.Tag.GetType() == typeof(Kanal))
                                        {
                                            Kanal k1 = e.Tag as Kanal;
                                            if (k1 != null && k1.Identifikation == in_Kanal.Identifikation)
                                            {
                                                if (cb_GeräteAuswahl.SelectedItem != o)
                                                {
                                                    cb_GeräteAuswahl.SelectedIndexChanged -= new EventHandler(cb_GeräteAuswahl_SelectedIndexChanged);
                                                    cb_GeräteAuswahl.SelectedItem = o;
                                                    cb_GeräteAuswahl.SelectedIndexChanged += new EventHandler(cb_GeräteAuswahl_SelectedIndexChanged);
                                                }
                                                break;
                                            }
                                        }
                                    }
                                }
                                // The new argument object, not the one stored in the list, becomes
                                // the gauge's Tag.
                                KanalDerAnzeigeHinzufügen(in_Kanal);
                                return 0;
                            }
                        }

                    }
                    // Appending to the list and to the combo box under one lock keeps their
                    // positions aligned.
                    lock (priv_KanalListe)
                    {
                        priv_KanalListe.Add(in_Kanal);
                        string str_ModulName;
                        long i64_ZyklusZeitTicks;
                        Datenbank_BeschreibungsNameAusDatenbankAbholen(in_Kanal.SerienNummer.Value, in_Kanal.KanalNummer, out str_ModulName, out i64_ZyklusZeitTicks);
                        // The combo text is the serial label, Identifikation, channel label and
                        // number, then an optional quoted module name, then the measurement type
                        // and unit.
                        string str_AnzeigeName = String.Format("{0}: {1} {2} {3}",
                                Lokalisierung.Properties.Resources.Labels_SerienNummer,
                                in_Kanal.Identifikation,
                                Lokalisierung.Properties.Resources.Labels_Kanal,
                                in_Kanal.KanalNummer);
                        if (str_ModulName != null && str_ModulName != "")
                            str_AnzeigeName += String.Format(" \"{0}\"",
                                str_ModulName);
                        str_AnzeigeName += String.Format(" {0} [{1}]",
                            Lokalisierung.Lokalisierung.Messarten.GetString(in_Kanal.AnzeigeMessart),
                            Lokalisierung.Lokalisierung.Einheiten.GetString(in_Kanal.AnzeigeEinheit));
                        cb_GeräteAuswahl.Items.Add(
                            new ComboBoxEintrag(
                                in_Kanal.Identifikation,
                                str_AnzeigeName,
                            in_Kanal));
                    }

                    MethodInvoker invoke = delegate
                    {
                        // Only when nothing is selected yet does this select entry 0, and the
                        // change handler then shows that channel. So the first channel added
                        // appears automatically, and later ones do not replace it.
                        if (cb_GeräteAuswahl.SelectedIndex == -1) cb_GeräteAuswahl.SelectedIndex = 0;
                    };

                    if (!IsDisposed && !Disposing && Visible)
                    {
                        if (InvokeRequired)
                        {
                            BeginInvoke(invoke);
                        }
                        else
                        {
                            invoke();
                        }
                    }

                    // The count is read after the lock is released.
                    return priv_KanalListe.Count;
                }
            }
            catch (Exception exc)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((string)null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), exc);
                return -1;
            }
            return -2;
        }

        public Kanal AktiverKanal
        {
            // Returns the shown channel, or null when nothing or a VirtuellerKanal is shown.
            get
            {
                if (aquaGauge1.Tag != null && aquaGauge1.Tag.GetType() == typeof(Kanal))
                {
                    return aquaGauge1.Tag as Kanal;
                }
                return null;
            }
            // Looks up a registered channel by serial and channel number and shows the list's own
            // object. A value that is not in the list is ignored, so this setter never registers a
            // channel.
            set
            {
                lock (priv_KanalListe)
                {
                    bool neuHinzufügen = true;
                    // Counts up from -1 to the matching position: for example, the third list
                    // entry gives 2, which is also its combo index.
                    short KanalNummer = -1;
                    foreach (Kanal k in priv_KanalListe)
                    {
                        KanalNummer++;
                        if (k.SerienNummer == value.SerienNummer && k.KanalNummer == value.KanalNummer)
                        {
                            neuHinzufügen = false;
                            break;
                        }
                    }
                    if (neuHinzufügen == false)
                    {
                        KanalDerAnzeigeHinzufügen(priv_KanalListe[KanalNummer] as Kanal);
                        cb_GeräteAuswahl.SelectedIndexChanged -= new EventHandler(cb_GeräteAuswahl_SelectedIndexChanged);
                        // The handler is detached because KanalDerAnzeigeHinzufügen has already
                        // shown the channel.
                        cb_GeräteAuswahl.SelectedIndex = KanalNummer;
                        cb_GeräteAuswahl.SelectedIndexChanged += new EventHandler(cb_GeräteAuswahl_SelectedIndexChanged);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the channel behind a newly selected combo entry. The list is searched by
        /// Identifikation and channel number, not by serial number as KanalHinzufügen does, and the
        /// list's object becomes the Tag.
        /// </summary>
        private void cb_GeräteAuswahl_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (cb_GeräteAuswahl.SelectedItem != null && cb_GeräteAuswahl.SelectedItem.GetType() == typeof(ComboBoxEintrag))
                {
                    ComboBoxEintrag comboBoxHinzufügen = cb_GeräteAuswahl.SelectedItem as ComboBoxEintrag;
                    if (comboBoxHinzufügen.Tag.GetType() == typeof(Kanal))
                    {
                        Kanal objektHinzufügen = comboBoxHinzufügen.Tag as Kanal;
                        lock (priv_KanalListe)
                        {
                            foreach (object o_KanaBeschreibung in priv_KanalListe)
                            {
                                Kanal k = o_KanaBeschreibung as Kanal;
                                if (k.Identifikation == objektHinzufügen.Identifikation && k.KanalNummer == objektHinzufügen.KanalNummer)
                                {
                                    (aquaGauge1).Tag = k;
                                    KanalDerAnzeigeHinzufügen(k);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((string)null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), exc);
            }
        }

        /// <summary>
        /// A right-click on the control, the panel or the gauge opens the properties dialog for a
        /// Kanal. The dialog is modal and starts from the current settings. Any result other than
        /// OK leaves everything as it was.
        /// </summary>
        private void uc_TachoAnzeige_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right && (aquaGauge1).Tag != null && ((aquaGauge1).Tag).GetType() == typeof(Kanal))
            {
                f_Eigenschaften f_Eigenschaften_Formular = new f_Eigenschaften();

                f_Eigenschaften_Formular.ZugewiesenerKanal = ((aquaGauge1).Tag) as Kanal;



                f_Eigenschaften_Formular.AlarmGrenzenEinblenden = priv_b_ZeigeAlarmBereich;

                f_Eigenschaften_Formular.AlarmGrenzenAusDatenbank = priv_b_AlarmGrenzenAusDatenbank;
                f_Eigenschaften_Formular.MinAlarm = priv_dbl_MinAlarm;
                f_Eigenschaften_Formular.MaxAlarm = priv_dbl_MaxAlarm;

                f_Eigenschaften_Formular.AkustischeAlarmMeldung = priv_b_AkustischeAlarmMeldung;
                f_Eigenschaften_Formular.OptischeAlarmMeldung = priv_b_OptischeAlarmMeldung;
                f_Eigenschaften_Formular.AlarmMeldungAktiv = priv_b_AlarmMeldungAktiv;

                f_Eigenschaften_Formular.AnzeigeGrenzenAusDatenbank = priv_b_AnzeigeGrenzenAusDatenbank;
                f_Eigenschaften_Formular.MinAnzeigeBereich = priv_dbl_MinAnzeigeBereich;
                f_Eigenschaften_Formular.MaxAnzeigeBereich = priv_dbl_MaxAnzeigeBereich;



                // The dialog gets the calling thread's current UI culture.
                f_Eigenschaften_Formular.Sprache = Sprache;

                if (f_Eigenschaften_Formular.ShowDialog() == DialogResult.OK)
                {

                    // On OK, every setting is copied back. The alarm-message options take effect
                    // at the next refresh, and the range and limits are applied to the gauge at
                    // once below. Selecting a channel later resets them.
                    priv_b_ZeigeAlarmBereich = f_Eigenschaften_Formular.AlarmGrenzenEinblenden;

                    priv_b_AlarmGrenzenAusDatenbank = f_Eigenschaften_Formular.AlarmGrenzenAusDatenbank;
                    priv_dbl_MinAlarm = f_Eigenschaften_Formular.MinAlarm;
                    priv_dbl_MaxAlarm = f_Eigenschaften_Formular.MaxAlarm;

                    priv_b_AlarmMeldungAktiv = f_Eigenschaften_Formular.AlarmMeldungAktiv;
                    priv_b_AkustischeAlarmMeldung = f_Eigenschaften_Formular.AkustischeAlarmMeldung;
                    priv_b_OptischeAlarmMeldung = f_Eigenschaften_Formular.OptischeAlarmMeldung;

                    priv_b_AnzeigeGrenzenAusDatenbank = f_Eigenschaften_Formular.AnzeigeGrenzenAusDatenbank;
                    priv_dbl_MinAnzeigeBereich = f_Eigenschaften_Formular.MinAnzeigeBereich;
                    priv_dbl_MaxAnzeigeBereich = f_Eigenschaften_Formular.MaxAnzeigeBereich;

                    if (aquaGauge1 != null && (aquaGauge1).Tag != null && (aquaGauge1).Tag.GetType() == typeof(Kanal))
                    {
                        aquaGauge1.MinValue = (float)priv_dbl_MinAnzeigeBereich;
                        aquaGauge1.MaxValue = (float)priv_dbl_MaxAnzeigeBereich;

                        aquaGauge1.AlarmMax = (float)priv_dbl_MaxAlarm;
                        aquaGauge1.AlarmMin = (float)priv_dbl_MinAlarm;
                        aquaGauge1.AlarmGrenzenAnzeigen = priv_b_ZeigeAlarmBereich;
                        aquaGauge1.OptischeAlarmMeldung = priv_b_OptischeAlarmMeldung;
                    }
                }
            }
        }
    }
}
