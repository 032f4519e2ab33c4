/*
 * Shows one grid row per registered measurement channel and fills it with the latest values read
 * through a database connection. KanalHinzufügen appends a channel to a shared list and adds a row
 * holding only its identity to a DataTable that is bound to the grid. Erneuern then walks that
 * list. For each channel it reads the channel's properties table and its latest measurement and
 * module-description rows, and writes texts, status and an icon into the matching grid row.
 * UpdateUI sets the time format and the localized column headers, and the Sprache setter changes
 * the thread culture and then calls UpdateUI and Erneuern. The CellPainting handler paints every
 * row whose Icon cell holds a value with a red background. DatenbankVerbindung must be set before
 * Erneuern runs with channels registered, since each of its reads goes through it.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Globalization;
using System.Reflection;

using FehlerBerichtErstattung;
using Lokalisierung;
using DatenbankVerbindungShared;
using KanalBeschreibung;
namespace TabellenAnsicht
{
    public partial class uc_TabellenAnsicht : UserControl
    {
        private bool priv_b_LadeDatenAusDatenbank = false;
        private Int16 priv_i16_Ladevorgänge = 0;
        /// <summary>
        /// Set by UpdateUI and applied by Erneuern as the display format of the Uhrzeit column.
        /// </summary>
        private string priv_str_DateTimeFormatString;
        private iDatenbankVerbindung priv_DatenBankVerbindung;
        /// <summary>
        /// The bound DataTable. The grid's columns take their names from it, and UpdateUI, Erneuern
        /// and the paint handler look those columns up by these names.
        /// </summary>
        private DataTable priv_dt_MesswertTabelle;
        /// <summary>
        /// Holds Kanal objects. KanalHinzufügen locks on it while it searches for duplicates and
        /// while it appends.
        /// </summary>
        private ArrayList priv_KanalListe;
        /// <summary>
        /// Set to true in the constructor and exposed read-only, with no setter.
        /// </summary>
        private bool priv_b_LiveAnzeige;
        /// <summary>
        /// Stays null until Erneuern reads a channel successfully. It then holds the raw time from
        /// that read, before the local-time conversion used for display.
        /// </summary>
        private DateTime? priv_dt_LetztesZeitUpdate = null;
        /// <summary>
        /// Starts at five seconds. Erneuern only lowers it, to the smallest ZyklusZeit of any
        /// channel it visits. For example, channels with 2 s and 10 s leave it at 2 s, and it is
        /// never raised again.
        /// </summary>
        public TimeSpan KleinsteZyklusZeit = new TimeSpan(0, 0, 0, 5);

        /// <summary>
        /// Ansichtsoptionen
        /// </summary>
        public bool LiveAnzeige
        {
            get { return priv_b_LiveAnzeige; }            
        }

        /// <summary>
        /// The channel list is created in the constructor, so this normally returns the stored
        /// time, which is null until a read has succeeded.
        /// </summary>
        public DateTime? LetztesZeitUpdate
        {
            get
            {
                if (priv_KanalListe != null)
                    return priv_dt_LetztesZeitUpdate;
                else
                    return default(DateTime?);
            }
        }

        /// <summary>
        /// When false, the paint handler draws the red background of an Icon cell that holds an
        /// image, but not the image itself.
        /// </summary>
        private bool priv_b_IconZeigen = true;

        /// <summary>
        /// Errors during setup are reported and not rethrown, so a failure here leaves the control
        /// partly initialized without the caller noticing.
        /// </summary>
        public uc_TabellenAnsicht()
        {
            try
            {
                InitializeComponent();

                this.AllowDrop = false;
                priv_KanalListe = new ArrayList();
                // Neue Datentabelle zum zwischenspeichern der Messwerte erstellen.
                priv_dt_MesswertTabelle = new DataTable(Lokalisierung.Properties.Resources.Labels_AnzeigeInformationen);

                // Spalten in Datentabelle definieren.
                priv_dt_MesswertTabelle.Columns.Add(new DataColumn("Icon", typeof(Image)));
                // KanalHinzufügen fills rows by position. Its seven values go to Icon,
                // Identifikation, KanalNummer, ModulBeschreibungsName, Uhrzeit, Messart and
                // MinAlarm in this order, and the remaining columns start as DBNull, so this
                // column order must not change.
                priv_dt_MesswertTabelle.Columns.Add(new DataColumn("Identifikation", typeof(String)));
                // Stored as text. Erneuern finds a channel's row by comparing this cell's text
                // with KanalNummer.ToString().
                priv_dt_MesswertTabelle.Columns.Add(new DataColumn("KanalNummer", typeof(String)));
                priv_dt_MesswertTabelle.Columns.Add(new DataColumn("ModulBeschreibungsName", typeof(String)));
                // Typed as DateTime so that the grid's Format string on this column takes effect.
                priv_dt_MesswertTabelle.Columns.Add(new DataColumn("Uhrzeit", typeof(DateTime)));
                priv_dt_MesswertTabelle.Columns.Add(new DataColumn("Messart", typeof(String)));
                priv_dt_MesswertTabelle.Columns.Add(new DataColumn("MinAlarm", typeof(String)));
                priv_dt_MesswertTabelle.Columns.Add(new DataColumn("Messwert", typeof(String)));
                priv_dt_MesswertTabelle.Columns.Add(new DataColumn("MaxAlarm", typeof(String)));
                priv_dt_MesswertTabelle.Columns.Add(new DataColumn("Einheit", typeof(String)));
                priv_dt_MesswertTabelle.Columns.Add(new DataColumn("Status", typeof(String)));
                
                // At this point the grid has no columns, because DataSource is assigned only in
                // KanalHinzufügen. The header lookups therefore find nothing, and this call mainly
                // sets the time format.
                UpdateUI();
                dgv_WerteTabelle.AlternatingRowsDefaultCellStyle.BackColor = Color.Aqua;                
                // Ist Wahr wenn Ansicht nur Live anzeigen darf.
                // Ist Falsch wenn Ansicht auch Stillgelegte Systeme anzeigen darf.
                priv_b_LiveAnzeige = true;

                priv_b_LadeDatenAusDatenbank = false;
                priv_i16_Ladevorgänge = 0;

                priv_b_IconZeigen = true;
            }
            catch (Exception exc)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), exc);
            }
        }


        /// <summary>
        /// The setter changes both the UI culture and the formatting culture of the calling thread,
        /// which affects all other code on that thread. It then reapplies the headers and re-reads
        /// the values, so that resource texts and numbers appear in the new language. The getter
        /// returns the calling thread's UI culture.
        /// </summary>
        public CultureInfo Sprache
        {
            set
            {                
                Thread.CurrentThread.CurrentUICulture = value;
                Thread.CurrentThread.CurrentCulture = value;
                UpdateUI();
                Erneuern();
            }
            get
            {
                return Thread.CurrentThread.CurrentUICulture;
            }
        }

        /// <summary>
        /// Builds the time format and then renames each existing column from the localized
        /// resources. The header work runs on the control's thread, queued there if the caller is
        /// on another thread.
        /// </summary>
        private void UpdateUI()
        {
            try
            {

                priv_str_DateTimeFormatString = String.Format("{0} {1}",
                                                               Thread.CurrentThread.CurrentUICulture.DateTimeFormat.ShortDatePattern,
                                                               Thread.CurrentThread.CurrentUICulture.DateTimeFormat.LongTimePattern);
                // A fixed, culture-independent pattern with tenths of a second. This is the value
                // Erneuern applies to the Uhrzeit column.
                priv_str_DateTimeFormatString = "yyyy-MM-dd HH:mm:ss.f";

                // Headers are only renamed while the grid is visible. A hidden grid keeps its old
                // headers until UpdateUI runs again.
                if (dgv_WerteTabelle != null && dgv_WerteTabelle.Visible == true )
                {
                    // Each column is looked up by name and skipped when it is absent, so this does
                    // nothing for columns the grid does not have yet.
                    MethodInvoker InvokeUpdateUI = delegate
                        {
                            if (dgv_WerteTabelle.Columns["Icon"] != null)
                                dgv_WerteTabelle.Columns["Icon"].HeaderText = "";
                            if (dgv_WerteTabelle.Columns["Identifikation"] != null)
                                dgv_WerteTabelle.Columns["Identifikation"].HeaderText = Lokalisierung.Properties.Resources.Labels_SerienNummer;
                            if (dgv_WerteTabelle.Columns["ModulBeschreibungsName"] != null)
                                dgv_WerteTabelle.Columns["ModulBeschreibungsName"].HeaderText = Lokalisierung.Properties.Resources.Labels_KanalBeschreibungsName;
                            if (dgv_WerteTabelle.Columns["Uhrzeit"] != null)
                                dgv_WerteTabelle.Columns["Uhrzeit"].HeaderText = Lokalisierung.Properties.Resources.Labels_Uhrzeit;
                            if (dgv_WerteTabelle.Columns["Messart"] != null)
                                dgv_WerteTabelle.Columns["Messart"].HeaderText = Lokalisierung.Properties.Resources.Labels_Messart;
                            if (dgv_WerteTabelle.Columns["MinAlarm"] != null)
                                dgv_WerteTabelle.Columns["MinAlarm"].HeaderText = Lokalisierung.Properties.Resources.Labels_MinAlarm;
                            if (dgv_WerteTabelle.Columns["Messwert"] != null)
                                dgv_WerteTabelle.Columns["Messwert"].HeaderText = Lokalisierung.Properties.Resources.Labels_Messwert;
                            if (dgv_WerteTabelle.Columns["MaxAlarm"] != null)
                                dgv_WerteTabelle.Columns["MaxAlarm"].HeaderText = Lokalisierung.Properties.Resources.Labels_MaxAlarm;
                            if (dgv_WerteTabelle.Columns["Einheit"] != null)
                                dgv_WerteTabelle.Columns["Einheit"].HeaderText = Lokalisierung.Properties.Resources.Labels_Einheit;
                            if (dgv_WerteTabelle.Columns["Status"] != null)
                                dgv_WerteTabelle.Columns["Status"].HeaderText = Lokalisierung.Properties.Resources.Labels_Status;
                            // KanalNummer stays in the grid only as a lookup key for Erneuern, so
                            // it is hidden rather than labelled.
                            if (dgv_WerteTabelle.Columns["KanalNummer"] != null)
                                dgv_WerteTabelle.Columns["KanalNummer"].Visible = false;

                        };

                    // BeginInvoke only queues the delegate. When UpdateUI is called from another
                    // thread, it returns before the headers have changed.
                    if ( this.InvokeRequired == true )
                        this.BeginInvoke(InvokeUpdateUI);
                    else
                        InvokeUpdateUI();

                }
            }
            catch (Exception exc)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), exc);                
            }
        }        

        /// <summary>
        /// Every database read in LetzteZeileAusTabelleAbholen and Erneuern goes through this
        /// object, and none of them checks it for null.
        /// </summary>
        public iDatenbankVerbindung DatenbankVerbindung
        {
            set
            {
                priv_DatenBankVerbindung = value;
            }
            get
            {
                return priv_DatenBankVerbindung; 
            }
        }

        /// <summary>
        /// Makes two reads for one serial number and channel pair: the latest measurement row, then
        /// the latest module-description row. The second read happens even if the first fails. The
        /// result is 0 only when both reads return 0.
        /// </summary>
        private int LetzteZeileAusTabelleAbholen(decimal in_dec_SerienNummer, Int16 in_i16_KanalNummer, out DateTime out_dt_Uhrzeit, out double out_dbl_Messwert, out Int64 out_i64_StatusCode, out Int64 out_i64_FehlerCode, out string out_str_ModulBeschreibungName, out string _str_ModulBeschreibungsText, out bool out_b_VerwendeKanalInAufzeichnung, out long out_i64_ZyklusZeitTicks)
        {
            int iStatus = -1;
            // Lese aktuelle Zeile aus Messwert Tabelle.
            int iMesswertStatus = DatenbankVerbindung.LetzteMesswertTabellenZeileLesen("ECtrl_GUI", "ECtrl_GUI", null, in_dec_SerienNummer, in_i16_KanalNummer, out out_dt_Uhrzeit, out out_dbl_Messwert, out out_i64_StatusCode, out out_i64_FehlerCode);

            // The time returned by the module-description read is discarded; only the measurement
            // time is passed back.
            DateTime dt_Dummy;
            // Lese aktuelle Zeile aus Modulbeschreibungs Tabelle.
            iStatus = DatenbankVerbindung.LetzteModulBeschreibungTabellenZeileLesen("ECtrl_GUI", "ECtrl_GUI", in_dec_SerienNummer, in_i16_KanalNummer, out dt_Dummy, out out_str_ModulBeschreibungName, out _str_ModulBeschreibungsText, out out_b_VerwendeKanalInAufzeichnung, out out_i64_ZyklusZeitTicks);

            // A failed measurement read is returned first. Otherwise the status of the module
            // description read is returned.
            if (iMesswertStatus != 0)
                iStatus = iMesswertStatus;
            return iStatus;
        }

        /// <summary>
        /// Returns 0 if a channel with the same SerienNummer and KanalNummer is already listed.
        /// Otherwise it returns the list count after adding, for example 3 for the third distinct
        /// channel. It returns -1 after a reported exception and -2 for a null channel.
        /// </summary>
        public long KanalHinzufügen(KanalBeschreibung.KanalBeschreibung.Kanal in_Kanal)
        {
            try
            {
                if (in_Kanal != null)
                {
                    bool b_KanalIstSchonInDieListe = false;

                    lock (priv_KanalListe)
                    {
                        foreach (Object o in priv_KanalListe)
                        {
                            KanalBeschreibung.KanalBeschreibung.Kanal KanalAusListe;
                            KanalAusListe = o as KanalBeschreibung.KanalBeschreibung.Kanal;
                            if ((KanalAusListe.SerienNummer == in_Kanal.SerienNummer) &&
                                (KanalAusListe.KanalNummer == in_Kanal.KanalNummer))
                            {
                                // Returning from inside the lock releases it, so a duplicate
                                // leaves both the list and the table unchanged.
                                return 0;
                            }
                        }
                    }
                    // The loop above returns on a match, so this point is reached only for a new
                    // channel.
                    if (b_KanalIstSchonInDieListe == false)
                    {                        
                        // Neuen Kanal an Liste anhängen.
                        lock (priv_KanalListe)
                        {                            
                            priv_KanalListe.Add(in_Kanal);
                            // The new row holds only the channel's identity. Erneuern fills the
                            // measurement, alarm, unit and status cells later.
                            priv_dt_MesswertTabelle.Rows.Add(
                                DBNull.Value,
                                in_Kanal.Identifikation,
                                in_Kanal.KanalNummer,
                                in_Kanal.BeschreibungName,
                                DBNull.Value,
                                DBNull.Value,
                                DBNull.Value);
                            // The same table is bound again after every add. Until the first add
                            // the grid has no columns at all.
                            dgv_WerteTabelle.DataSource = priv_dt_MesswertTabelle;
                        }

                        // The count is read after the lock has been released.
                        return priv_KanalListe.Count;
                    }
                }
            }
            catch (Exception exc)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), exc);

                return -1;
            }

            return -2;
        }

        /// <summary>
        /// Erneuern fragt die letzten Messwerte aus der Datenbank ab
        /// und trägt sie in die Tabelle ein.
        /// </summary>
        public void Erneuern()
        {
            try
            {
                // Does nothing while the list or the grid is missing.
                if (priv_KanalListe != null && dgv_WerteTabelle != null)
                {
                    // DataGrid Spalte Formatieren.
                    DataGridViewCellStyle myDataGridViewCellStyle_Zeit = new DataGridViewCellStyle();
                    // The Uhrzeit column exists only after KanalHinzufügen has bound the table.
                    myDataGridViewCellStyle_Zeit.Format = priv_str_DateTimeFormatString;
                    dgv_WerteTabelle.Columns["Uhrzeit"].DefaultCellStyle = myDataGridViewCellStyle_Zeit;
                    
                    // Loop über alle im Benutzerelement registrierte Kanäle
                    foreach (KanalBeschreibung.KanalBeschreibung.Kanal Kanal in priv_KanalListe)
                    {                  
                        // Channels without a SerienNummer are skipped entirely and keep their row
                        // unchanged.
                        if (Kanal != null &&
                            Kanal.SerienNummer != null)
                        {
                            #region Ermittle Aktualisierungszeit
                            if (KleinsteZyklusZeit > Kanal.ZyklusZeit)
                                KleinsteZyklusZeit = Kanal.ZyklusZeit;
                            #endregion

                            /**************** <Kanal Anzeige Aktualisieren> ****************/
                            #region <Kanal Anzeige Aktualisieren>
                            int iStatus = -1;
                            DateTime dt_Zeit = DateTime.UtcNow;
                            double dbl_Messwert = 0;
                            Int64 i64_StatusCode = 0;
                            Int64 i64_FehlerCode = 0;
                            string str_ModulBeschreibungName = null;
                            string str_ModulBeschreibungsText = null;
                            bool b_VerwendeKanalInAufzeichnung = false;
                            long i64_ZyklusZeitTicks = 0;


                            // get Kanaleigenschaften
                            string str_MinAlarmGrenze = "";
                            string str_MaxAlarmGrenze = "";
                            Int64 i64_EinheitenCode = 0;
                            Int64 i64_MesswertartCode = 0;
                            // The expected types of the 15 columns of a properties row. Only index
                            // 2 and 3 (the alarm limits) and index 9 and 10 (the unit and
                            // measurement-type codes) are used below.
                            Type[] KanalTypen = {
                                                    typeof(System.Double),
                                                    typeof(System.String),
                                                    typeof(System.Double),
                                                    typeof(System.Double),
                                                    typeof(Int64),
                                                    typeof(Int64),
                                                    typeof(System.Double),
                                                    typeof(System.Double),
                                                    typeof(System.String),
                                                    typeof(Int64),
                                                    typeof(Int64),
                                                    typeof(System.Double),
                                                    typeof(System.Double),
                                                    typeof(Int64),
                                                    typeof(System.String)
                                                };

                            object[] i_KanalEigenschaften;

                            // The table name is built from the serial number padded to eight
                            // digits and the channel padded to four. For example, serial 1234 and
                            // channel 5 give "ID: 00001234 CH: 0005 Eigenschaften". Only the
                            // newest row by OID is read. Invariant culture keeps this name
                            // independent of the culture set through Sprache.
                            iStatus = DatenbankVerbindung.DatenbankDataReaderBefehlAusführen(
                                "ECtrl_GUI",
                                "ECtrl_GUI",
                                KanalTypen,
                                out i_KanalEigenschaften,
                                string.Format(System.Globalization.CultureInfo.InvariantCulture,
                                                "SELECT * FROM \"ID: {0:00000000} CH: {1:0000} Eigenschaften\" ORDER BY OID DESC LIMIT 1",
                                                Kanal.SerienNummer,
                                                Kanal.KanalNummer));
                            // If the query fails, the defaults stay in place: empty alarm limits
                            // and codes 0.
                            if (iStatus == 0)
                            {
                                // Alarmgrenzen update.
                                if (i_KanalEigenschaften[2] != null)
                                {
                                    // ToString uses the thread's current culture, so the decimal
                                    // separator follows the language set through Sprache.
                                    str_MinAlarmGrenze = i_KanalEigenschaften[2].ToString();
                                }
                                if (i_KanalEigenschaften[3] != null)
                                {
                                    str_MaxAlarmGrenze = i_KanalEigenschaften[3].ToString();
                                }
                                // Einheiten update.
                                if (i_KanalEigenschaften[9] != null)
                                {
                                    i64_EinheitenCode = Convert.ToInt64(i_KanalEigenschaften[9]);
                                }
                                // Messarten update.
                                if (i_KanalEigenschaften[10] != null)
                                {
                                    i64_MesswertartCode = Convert.ToInt64(i_KanalEigenschaften[10]);
                                }
                            }

                            // Einheiten update.
                            string str_Einheit = Lokalisierung.Lokalisierung.Einheiten.GetString(i64_EinheitenCode);
                            // Messarten update
                            string str_Messart = Lokalisierung.Lokalisierung.Messarten.GetString(i64_MesswertartCode);
                            // Modulname update
                            if (Kanal.BeschreibungName != null)
                                str_ModulBeschreibungName = Kanal.BeschreibungName;
                            if (Kanal.VerwendeKanalInAufzeichnung != null)
                                b_VerwendeKanalInAufzeichnung = (bool)Kanal.VerwendeKanalInAufzeichnung;

                            // get Kanalwerte
                            iStatus = LetzteZeileAusTabelleAbholen(
                                    (decimal)Kanal.SerienNummer,
                                    Kanal.KanalNummer,
                                    out dt_Zeit,
                                    out dbl_Messwert,
                                    out i64_StatusCode,
                                    out i64_FehlerCode,
                                    out str_ModulBeschreibungName,
                                    out str_ModulBeschreibungsText,
                                    out b_VerwendeKanalInAufzeichnung,
                                    out i64_ZyklusZeitTicks);
                            // The row changes only when both reads succeed. Otherwise it keeps the
                            // values from the previous refresh.
                            if (iStatus == 0)
                            {
                                // insert values in table

                                priv_dt_LetztesZeitUpdate =  (DateTime)dt_Zeit;
                                // Searches the grid rows linearly for the row whose Identifikation
                                // and KanalNummer texts match this channel, and stops at the first
                                // match.
                                foreach (DataGridViewRow myDataGridViewRow in dgv_WerteTabelle.Rows)
                                {
                                    if (myDataGridViewRow.Cells != null &&
                                        myDataGridViewRow.Cells.Count >= 4)
                                    {
                                        // A DBNull cell gives an empty string here, so rows with
                                        // no Identifikation value never match a channel that has
                                        // one.
                                        if (myDataGridViewRow.Cells["Identifikation"].Value.ToString() == Kanal.Identifikation)
                                        {
                                            // wenn kanalnummer übereinstimmt
                                            if (myDataGridViewRow.Cells["KanalNummer"].Value.ToString() == Kanal.KanalNummer.ToString())
                                            {
                                                // update static fields
                                                myDataGridViewRow.Cells["ModulBeschreibungsName"].Value = str_ModulBeschreibungName;                                                
                                                myDataGridViewRow.Cells["Messart"].Value = str_Messart;
                                                myDataGridViewRow.Cells["Einheit"].Value = str_Einheit;
                                                myDataGridViewRow.Cells["MinAlarm"].Value = str_MinAlarmGrenze;
                                                myDataGridViewRow.Cells["MaxAlarm"].Value = str_MaxAlarmGrenze;

                                                // Channels in recording get an icon, time, status
                                                // and value. Other channels get cleared cells and
                                                // the "not in recording" labels.
                                                if (b_VerwendeKanalInAufzeichnung == true)
                                                {                                                    
                                                    // beziehe icon
                                                    Image im = null;
                                                    // Icon choice works as follows. A non-zero error
                                                    // code gives the critical icon, except for the five
                                                    // codes listed, which give no icon. If the error
                                                    // code is 0, a non-zero status gives the warning
                                                    // icon. When both are 0 there is no icon. For
                                                    // example, FehlerCode 1000 gives no icon, while
                                                    // FehlerCode 5 gives the critical one.
                                                    if (i64_FehlerCode != 0)
                                                    {
                                                        if (i64_FehlerCode != 1000 &&
                                                            i64_FehlerCode != 1001 &&
                                                            i64_FehlerCode != 2001 &&
                                                            i64_FehlerCode != 1100 &&
                                                            i64_FehlerCode != 1101)
                                                        {
                                                            im = Lokalisierung.Lokalisierung.Images.Meldung.Kritisch;
                                                        }
                                                    }
                                                    else if (i64_StatusCode != 0)
                                                    {
                                                        im = Lokalisierung.Lokalisierung.Images.Meldung.Warnung;
                                                    }

                                                    

                                                    // setze icon
                                                    if (im != null)
                                                    {

                                                        // A square thumbnail matching the row height, for
                                                        // example 22 by 22 pixels for a 22-pixel row. It is
                                                        // created anew on each refresh.
                                                        myDataGridViewRow.Cells["Icon"].Value = im.GetThumbnailImage(myDataGridViewRow.Height, myDataGridViewRow.Height, null, IntPtr.Zero);
                                                    }
                                                    else
                                                    {
                                                        // DBNull in the Icon cell is what the paint handler
                                                        // checks to leave the row without red.
                                                        myDataGridViewRow.Cells["Icon"].Value = DBNull.Value;
                                                    }

                                                    // update varying fields
                                                    myDataGridViewRow.Cells["Uhrzeit"].Value = ((DateTime)dt_Zeit).ToLocalTime();

                                                    // The error code takes precedence over the status:
                                                    // its text is shown, and the measurement value is
                                                    // left blank.
                                                    if (i64_FehlerCode != 0)
                                                    {
                                                        myDataGridViewRow.Cells["Status"].Value = Lokalisierung.Lokalisierung.FehlerMeldungen.GetText(i64_FehlerCode);
                                                        myDataGridViewRow.Cells["Messwert"].Value = "";
                                                    }
                                                    else
                                                    {
                                                        myDataGridViewRow.Cells["Status"].Value = Lokalisierung.Lokalisierung.SystemStatus.GetText(i64_StatusCode);
                                                        // Formatted with the channel's own number format
                                                        // under the thread's current culture.
                                                        myDataGridViewRow.Cells["Messwert"].Value = dbl_Messwert.ToString(Kanal.ZahlenFormat);
                                                    }

                                                    // A failure while showing the row is reported
                                                    // without stopping the refresh of the remaining
                                                    // channels.
                                                    try
                                                    {
                                                        myDataGridViewRow.Visible = true;
                                                    }
                                                    catch (Exception exc)
                                                    {
                                                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), exc);
                                                    }
                                                }
                                                else
                                                {
                                                    // Without recording there is no time and no icon, so
                                                    // the row is also painted without red.
                                                    myDataGridViewRow.Cells["Uhrzeit"].Value = DBNull.Value;
                                                    myDataGridViewRow.Cells["Icon"].Value = DBNull.Value;
                                                    myDataGridViewRow.Cells["Status"].Value = Lokalisierung.Properties.Resources.Labels_NichtInAufzeichnung;
                                                    myDataGridViewRow.Cells["Messwert"].Value = Lokalisierung.Properties.Resources.Labels_Aus;
                                                }
                                                // Each channel has one row, so the search ends at
                                                // the first match.
                                                break;
                                            }
                                        }
                                    }

                                }
                                // Forces the invalidated parts of the grid to repaint at once,
                                // rather than waiting for the message loop.
                                dgv_WerteTabelle.Update();
                            }
                            #endregion /**************** </Kanal Anzeige Aktualisieren> ****************/
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), exc);
            }
        }

        /// <summary>
        /// Rows whose Icon cell holds an image are painted with a red background in every cell. In
        /// the Icon column, a DBNull value, or a hidden icon, is painted without content. All other
        /// cells fall through to the grid's default painting.
        /// </summary>
        private void dgv_WerteTabelle_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Only an object whose exact type is DataGridView is handled; derived grid types are
            // left to default painting.
            if (sender != null && sender.GetType() == typeof(DataGridView))
            {
                DataGridView dgv = sender as DataGridView;
                // RowIndex >= 0 excludes the column header row, which is always painted the
                // default way.
                if (dgv != null &&
                    dgv.ColumnCount >= e.ColumnIndex &&
                    dgv.RowCount >= e.RowIndex &&
                    e.RowIndex >= 0)
                {
                    // These parts leave out ContentForeground, so any cell painted with them shows
                    // no image or text.
                    DataGridViewPaintParts ControlsToPaint = DataGridViewPaintParts.None;
                    ControlsToPaint = DataGridViewPaintParts.Background |
                                      DataGridViewPaintParts.Border |
                                      DataGridViewPaintParts.Focus |
                                      DataGridViewPaintParts.SelectionBackground;

                    // wenn Icon-Spalte und icon anzeigen
                    if (e.ColumnIndex == dgv.Columns["Icon"].Index &&
                        dgv.Rows[e.RowIndex] != null &&
                        dgv.Rows[e.RowIndex].Cells["Icon"] != null)
                    {

                        // wenn Icon in dieser Zelle Dbnull
                        if (dgv.Rows[e.RowIndex].Cells["Icon"].Value == (object)DBNull.Value)
                        {
                            // An Icon cell holding DBNull is drawn without content, so no image
                            // appears in it.
                            e.Paint(e.ClipBounds, ControlsToPaint);
                            e.Handled = true;
                            return;
                        }
                        // Cell Hintergrund rot
                        e.CellStyle.BackColor = Color.Red;

                        // With icons hidden, the Icon cell keeps the red background but is painted
                        // without its image.
                        if (!priv_b_IconZeigen)
                        {
                            e.Paint(e.ClipBounds, ControlsToPaint);
                            e.Handled = true;
                            return;
                        }
                    }

                    // Applies to every cell of a row whose Icon cell holds an image, including the
                    // Icon cell itself when icons are shown.
                    if (dgv.Rows[e.RowIndex].Cells["Icon"].Value != DBNull.Value)
                    {
                        e.CellStyle.BackColor = Color.Red;
                        e.Handled = true; // Let the DataGridView know that this cell have been painted already

                        // Unlike the parts above, these include ContentForeground and ErrorIcon,
                        // so text and images are drawn over the red background.
                        ControlsToPaint = DataGridViewPaintParts.Background | DataGridViewPaintParts.Border | DataGridViewPaintParts.ContentForeground | DataGridViewPaintParts.ErrorIcon | DataGridViewPaintParts.Focus | DataGridViewPaintParts.SelectionBackground;
                        e.Paint(e.ClipBounds, ControlsToPaint);
                    }

                }
            }
        }


    }
}
