/*
 * Shows, in large labels, the latest measured value of one channel picked from a list of added
 * channels. KanalHinzufügen stores each channel in priv_KanalListe and adds a matching combo box
 * entry. The combo box items are kept in the same order as the list. tableLayoutPanel1.Tag holds
 * the active channel, and both the selection handler and the AktiverKanal setter change it.
 * Erneuern reads the newest row for that channel through DatenbankVerbindung and updates the
 * value, unit, measurement type and status labels, so the connection has to be set before any
 * channel is shown.
 */
using System;
using System.Reflection;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using System.Collections;
using WerteTypen;
using KanalBeschreibung;

namespace GrossAnzeige
{
    public partial class uc_GrossAnzeige : UserControl
    {
        /// <summary>
        /// Builds a title for the active channel. It starts with the quoted module description name
        /// if there is one, then the serial number label, Identifikation, the channel label and the
        /// channel number, then the measurement type and the unit in brackets. Example: name Ofen,
        /// Identifikation 1234 and channel 3 give "\"Ofen\" &lt;serial label&gt;: 1234 &lt;channel
        /// label&gt; 3 &lt;type&gt; [&lt;unit&gt;]".
        /// </summary>
        public string EmpfohleneFensterÜberschrift
        {
            get
            {
                try
                {
                    // The check compares exact types, so a Tag of any other type, a subclass
                    // included, falls through to the generic window label.
                    if (tableLayoutPanel1 != null && tableLayoutPanel1.Tag != null && tableLayoutPanel1.Tag.GetType() == typeof(KanalBeschreibung.KanalBeschreibung.Kanal))
                    {
                        KanalBeschreibung.KanalBeschreibung.Kanal Kanal = (tableLayoutPanel1.Tag as KanalBeschreibung.KanalBeschreibung.Kanal);
                        string Name = "";
                        long ZyklusZeit = 0;
                        // If the lookup fails, the helper returns an empty name, so only the
                        // identification part of the title remains.
                        Datenbank_BeschreibungsNameAusDatenbankAbholen(Kanal.SerienNummer.Value, Kanal.KanalNummer, out Name, out ZyklusZeit);

                        string Ergebnis = "";
                        // In the title the name comes first, while the combo box entries append it
                        // after the channel number.
                        if (Name != null && Name != "")
                        {
                            Ergebnis += string.Format("\"{0}\" ", Name);
                        }

                        Ergebnis += string.Format("{0}: {1} {2} {3}",
                                                 Lokalisierung.Properties.Resources.Labels_SerienNummer,
                                                 Kanal.Identifikation,
                                                 Lokalisierung.Properties.Resources.Labels_Kanal,
                                                 Kanal.KanalNummer);


                        Ergebnis += string.Format(" {0} [{1}]",
                                                   Lokalisierung.Lokalisierung.Messarten.GetString(Kanal.AnzeigeMessart),
                                                   Lokalisierung.Lokalisierung.Einheiten.GetString(Kanal.AnzeigeEinheit));
                        return Ergebnis;                        
                    }
                }
                catch (Exception ex)
                {
                    // Any error is reported without an owner window, and the getter then returns
                    // the generic label below.
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodBase.GetCurrentMethod(), ex);
                }
                return Lokalisierung.Properties.Resources.Labels_DarstellungsFenster;
            }
        }

        /// <summary>
        /// Starts at 5 seconds. Each Erneuern of a Kanal overwrites it with the module
        /// description's cycle time, or with 15 seconds when that lookup fails.
        /// </summary>
        public TimeSpan ZyklusZeit = new TimeSpan(0, 0, 0, 5,0);
        /// <summary>
        /// Both times start as the UTC time at construction. This start time is only replaced when
        /// it is null.
        /// </summary>
        private DateTime? priv_dt_StartZeit = DateTime.Now.ToUniversalTime();
        /// <summary>
        /// Replaced by the timestamp of each row that is read successfully. Until then,
        /// LetztesZeitUpdate reports the construction time.
        /// </summary>
        private DateTime? priv_dt_LetztesZeitUpdate = DateTime.Now.ToUniversalTime();
        /// <summary>
        /// The constructor creates the channel list before UpdateUI, because UpdateUI iterates it.
        /// At this point no channel is tagged, so the Erneuern call inside UpdateUI changes no
        /// labels.
        /// </summary>
        public uc_GrossAnzeige()
        {
            InitializeComponent();
            AllowDrop = true;

            priv_KanalListe = new ArrayList();

            // Rescales the label fonts whenever the panel is resized.
            tableLayoutPanel1.SizeChanged += new EventHandler(DynamicTableLayoutPanel.DynamicTableLayoutPanel.LabelSchriftgrösseSkalieren);

            // sicherstellen, dass die aktuelle Sprache angezeigt wird.
            UpdateUI();
        }
        /// <summary>
        /// ändert die Sprache für die laufende Anwendung
        /// </summary>
        public System.Globalization.CultureInfo Sprache
        {
            // Culture is per thread, so the getter and setter only read and change the thread that
            // calls them.
            get
            {
                return System.Threading.Thread.CurrentThread.CurrentUICulture;
            }
            set
            {
                // um auf alles zugreifen zu können, lade alle Überschriften nochmals

                System.Threading.Thread.CurrentThread.CurrentUICulture = value;
                // The formatting culture is set as well, so Wert.ToString in Erneuern uses the new
                // language's number separators.
                System.Threading.Thread.CurrentThread.CurrentCulture = value;

                UpdateUI();
            }
        }
        /// <summary>
        /// aktualisiert die Benutzeroberfläche
        /// </summary>
        private void UpdateUI()
        {
            // Runs the rebuild on the control's own thread. When called from another thread,
            // BeginInvoke queues the delegate and returns before the rebuild has run.
            try
            {
                MethodInvoker mi_UpdateUI = new MethodInvoker(delegate
               {
                   priv_str_DateTimeFormatString = string.Format("{0} {1}", System.Threading.Thread.CurrentThread.CurrentUICulture.DateTimeFormat.ShortDatePattern, System.Threading.Thread.CurrentThread.CurrentUICulture.DateTimeFormat.LongTimePattern);
                   // Replaces the culture-based pattern from the line above with a fixed pattern
                   // that has tenths of a second, so the result is the same in every language.
                   priv_str_DateTimeFormatString = "yyyy-MM-dd HH:mm:ss.f";
                    // schriftgrösse anpassen
                    DynamicTableLayoutPanel.DynamicTableLayoutPanel.LabelSchriftgrösseSkalieren(tableLayoutPanel1, EventArgs.Empty);

                   // The handler is detached while the items are cleared and refilled, so this
                   // does not switch channels or refresh once for every step.
                   cb_GeräteAuswahl.SelectedIndexChanged -= cb_GeräteAuswahl_SelectedIndexChanged;
                    // The old position can be restored because the entries are re-added in
                    // priv_KanalListe order.
                    int alterIndex = cb_GeräteAuswahl.SelectedIndex;
                   cb_GeräteAuswahl.Items.Clear();
                   foreach (object li in priv_KanalListe)
                   {
                       // Only items of exactly type Kanal get an entry. Any other item would shift
                       // the combo box positions against the list positions.
                       if (li != null && li.GetType() == typeof(KanalBeschreibung.KanalBeschreibung.Kanal))
                       {
                           KanalBeschreibung.KanalBeschreibung.Kanal Kanal = (li as KanalBeschreibung.KanalBeschreibung.Kanal);
                           if (Kanal != null)
                           {
                               string Name = "";
                               long ZyklusZeit = 0;
                               Datenbank_BeschreibungsNameAusDatenbankAbholen(Kanal.SerienNummer.Value, Kanal.KanalNummer, out Name, out ZyklusZeit);

                               // Entry text is the serial label, Identifikation, the channel label
                               // and the number, then the quoted name if not empty, then the type
                               // and the unit. KanalHinzufügen builds the same text, so the two
                               // must stay alike.
                               string Anzeigetext = string.Format("{0}: {1} {2} {3}",
                                                         Lokalisierung.Properties.Resources.Labels_SerienNummer,
                                                         Kanal.Identifikation,
                                                         Lokalisierung.Properties.Resources.Labels_Kanal,
                                                         Kanal.KanalNummer);
                               if (Name != null && Name != "")
                               {
                                   Anzeigetext += string.Format(" \"{0}\"", Name);
                               }

                               Anzeigetext += string.Format(" {0} [{1}]",
                                                           Lokalisierung.Lokalisierung.Messarten.GetString(Kanal.AnzeigeMessart),
                                                           Lokalisierung.Lokalisierung.Einheiten.GetString(Kanal.AnzeigeEinheit));

                               // The Kanal travels as the entry's Tag, which the selection handler
                               // and KanalHinzufügen read back.
                               cb_GeräteAuswahl.Items.Add(new WerteTypen.ComboBoxEintrag(Kanal.Identifikation, Anzeigetext, Kanal));
                           }
                       }
                   }

                   if (alterIndex >= 0)
                   {
                       // Any exception from setting the index is swallowed and leaves nothing
                       // selected. The step further down covers that case.
                       try
                       {
                           if (cb_GeräteAuswahl.Items.Count >= alterIndex)
                           {
                               cb_GeräteAuswahl.SelectedIndex = alterIndex;
                           }
                       }
                       catch{}
                   }
                   // The handler is reattached before the fallback below, so choosing the first
                   // item there does fire it, sets the Tag and refreshes.
                   cb_GeräteAuswahl.SelectedIndexChanged += cb_GeräteAuswahl_SelectedIndexChanged;

                    // sicherstellen, dass die Anzeige noch angezeigt ist
                   if (cb_GeräteAuswahl.SelectedItem == null && cb_GeräteAuswahl.Items.Count > 0)
                   {
                       // When nothing is selected and entries exist, the first one is picked so
                       // that a channel stays shown.
                       cb_GeräteAuswahl.SelectedItem = cb_GeräteAuswahl.Items[0];
                   }
                   // Refreshes the labels in the new language, even when the selection did not
                   // change.
                   Erneuern();
               });

               if (InvokeRequired)
                    BeginInvoke(mi_UpdateUI);
                else
                    mi_UpdateUI();                
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodBase.GetCurrentMethod(), ex);
            }
        }
        /// <summary>
        /// Reads the newest row for the active channel and writes each label only when its text or
        /// visibility differs. Any text change sets a flag, so the fonts are rescaled once at the
        /// end rather than for every label.
        /// </summary>
        public void Erneuern()
        {
            try
            {
                bool ZeilenUmbruchTrigger = false;
                if (tableLayoutPanel1.Tag != null)
                {
                    // -1 means nothing was read. Only a result of 0 leads to any label change, so
                    // any other result leaves the display as it was.
                    int Resultat = -1;
                    DateTime Zeit = DateTime.UtcNow;
                    double Wert = 0;
                    long StatusCode = 0;
                    // These start values only matter when no Kanal is read, because the out
                    // parameters overwrite them otherwise.
                    long FehlerCode = 23;
                    string Zahlenformat = "";
                    string Einheit = Lokalisierung.Lokalisierung.Einheiten.Unbekannt;
                    string Messart = Lokalisierung.Lokalisierung.Messarten.Unbekannt;
                    if (tableLayoutPanel1.Tag.GetType() == typeof(KanalBeschreibung.KanalBeschreibung.Kanal))
                    {
                        KanalBeschreibung.KanalBeschreibung.Kanal Kanal = (tableLayoutPanel1.Tag as KanalBeschreibung.KanalBeschreibung.Kanal);
                        if (Kanal != null)
                        {
                            Zahlenformat = Kanal.ZahlenFormat;
                            if (Kanal.AnzeigeEinheit != null)
                            {
                                Einheit = Lokalisierung.Lokalisierung.Einheiten.GetString(Kanal.AnzeigeEinheit);
                            }
                            if (Kanal.AnzeigeMessart != null)
                            {
                                Messart = Lokalisierung.Lokalisierung.Messarten.GetString(Kanal.AnzeigeMessart);
                            }
                            // Any exception here, for example from a missing connection, goes to
                            // the outer catch and is reported, and the labels stay unchanged.
                            Resultat = LetzteZeileAusTabelleAbholen(Kanal.SerienNummer.Value, Kanal.KanalNummer, out Zeit, out Wert, out StatusCode, out FehlerCode);

                            string Name = "";
                            long ZyklusZeitTicks;
                            Datenbank_BeschreibungsNameAusDatenbankAbholen(Kanal.SerienNummer.Value, Kanal.KanalNummer, out Name, out ZyklusZeitTicks);
                            // The description stores the cycle time in ticks. Example: the
                            // 15-second fallback is 150,000,000 ticks, which gives 00:00:15.
                            TimeSpan ts = new TimeSpan(ZyklusZeitTicks);
                            if (ZyklusZeit != ts)
                            {
                                ZyklusZeit = ts;
                            }
                        }
                    }
                    else if (tableLayoutPanel1.Tag.GetType() == typeof(KanalBeschreibung.KanalBeschreibung.VirtuellerKanal))
                    {
                        // A VirtuellerKanal Tag raises this exception, which the outer catch
                        // reports, and the display is left unchanged.
                        throw new Exception("Virtuelle Kanäle werden noch nicht unterstützt!");
                    }
                    if (Resultat == 0)
                    {
                        try
                        {
                            string Anzeigetext;
                            // Without a number format, "###0" is used. That pattern also sets the
                            // width of the dash placeholder.
                            if (Zahlenformat == null)
                            {
                                Zahlenformat = "###0";
                            }
                            // The placeholder has one dash per format character left after
                            // removing separators. Example: "#,##0.00" becomes "###000", which
                            // gives six dashes.
                            Anzeigetext = Zahlenformat.Replace(",", "").Replace(".", "");
                            Anzeigetext = new String('-', Anzeigetext.Length);
                            // With an error code, the status label shows the error text, the unit
                            // and measurement type are hidden, and the value label keeps the
                            // dashes.
                            if (FehlerCode != 0)
                            {
                                if (l_Status.Text != Lokalisierung.Lokalisierung.FehlerMeldungen.GetText(FehlerCode))
                                {
                                    l_Status.Text = Lokalisierung.Lokalisierung.FehlerMeldungen.GetText(FehlerCode);
                                    ZeilenUmbruchTrigger = true;
                                }
                                if (l_Status.Visible == false)
                                {
                                    l_Status.Visible = true;
                                }
                                if (l_AnzeigeEinheit.Visible == true)
                                {
                                    l_AnzeigeEinheit.Visible = false;
                                    l_AktuelleMessart.Visible = false;
                                }
                            }
                            else
                            {
                                // Without an error, a nonzero status code still shows its status
                                // text, and a zero status code hides the status label.
                                if (StatusCode != 0)
                                {
                                    if (l_Status.Text != Lokalisierung.Lokalisierung.SystemStatus.GetText(StatusCode))
                                    {
                                        l_Status.Text = Lokalisierung.Lokalisierung.SystemStatus.GetText(StatusCode);
                                        ZeilenUmbruchTrigger = true;
                                    }
                                    if (l_Status.Visible == false)
                                    {
                                        l_Status.Visible = true;
                                    }
                                }
                                else if (l_Status.Visible != false)
                                {
                                    l_Status.Visible = false;
                                }
                                // Formats with the calling thread's culture. Example: 1234.56 with
                                // "###0" gives "1235".
                                Anzeigetext = Wert.ToString(Zahlenformat);
                                if (l_AnzeigeEinheit.Visible == false)
                                {
                                    l_AnzeigeEinheit.Visible = true;
                                    l_AktuelleMessart.Visible = true;
                                }
                            }
                            // Type and unit texts are updated even while hidden, so they are
                            // correct once an error clears.
                            if (l_AktuelleMessart.Text != Messart)
                            {
                                l_AktuelleMessart.Text = Messart;
                                ZeilenUmbruchTrigger = true;
                            }
                            if (l_AnzeigeEinheit.Text != Einheit)
                            {
                                l_AnzeigeEinheit.Text = Einheit;
                                ZeilenUmbruchTrigger = true;
                            }

                            if (l_FormatierterAnzeigeWertUndEinheit.Visible == false)
                            {
                                l_FormatierterAnzeigeWertUndEinheit.Visible = true;
                            }
                            if (l_FormatierterAnzeigeWertUndEinheit.Text != Anzeigetext)
                            {
                                l_FormatierterAnzeigeWertUndEinheit.Text = Anzeigetext;
                                ZeilenUmbruchTrigger = true;
                            }

                            // Only rows read with result 0 move the update time, so failed reads
                            // leave the last good timestamp in place.
                            priv_dt_LetztesZeitUpdate = Zeit;
                            if (priv_dt_StartZeit == null)
                            {
                                priv_dt_StartZeit = priv_dt_LetztesZeitUpdate;
                            }
                        }
                        catch (Exception ex)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodBase.GetCurrentMethod(), ex);
                        }
                    }
                }

                // The fonts are rescaled only when some text changed, because new text can change
                // the wrapping and the size that fits.
                if (ZeilenUmbruchTrigger)
                {
                    DynamicTableLayoutPanel.DynamicTableLayoutPanel.LabelSchriftgrösseSkalieren(tableLayoutPanel1, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodBase.GetCurrentMethod(), ex);
            }
        }

        private string priv_str_DateTimeFormatString;
        private DatenbankVerbindungShared.iDatenbankVerbindung priv_DatenbankVerbindung;
        /// <summary>
        /// The connection used by both database helpers. It is stored as given, without any check.
        /// </summary>
        public DatenbankVerbindungShared.iDatenbankVerbindung DatenbankVerbindung
        {
            get
            {
                return priv_DatenbankVerbindung;
            }
            set
            {
                priv_DatenbankVerbindung = value;
            }
        }
        /// <summary>
        /// Forwards to the connection with two fixed strings and a null third argument, and passes
        /// the outputs straight through. Its return value decides in Erneuern whether the labels
        /// update. Exceptions are not caught here.
        /// </summary>
        private int LetzteZeileAusTabelleAbholen(decimal in_dec_SerienNummer, Int16 in_i16_KanalNummer, out DateTime out_dt_Uhrzeit,out double out_dbl_Messwert, out long out_i64_StatusCode ,out long out_i64_FehlerCode)
        {
            return DatenbankVerbindung.LetzteMesswertTabellenZeileLesen("ECtrl_GUI", "ECtrl_GUI", null, in_dec_SerienNummer, in_i16_KanalNummer, out out_dt_Uhrzeit, out out_dbl_Messwert,out out_i64_StatusCode,out out_i64_FehlerCode);
        }
        /// <summary>
        /// Returns the "description is faulty" flag from the newest module description row, along
        /// with its name and cycle time.
        /// </summary>
        private bool Datenbank_BeschreibungsNameAusDatenbankAbholen(decimal in_dec_SerienNummer, Int16 in_i16_KanalNummer, out string out_str_ModulBeschreibungName, out long out_i64_ZyklusZeit)
        {
            try
            {
                // Upload time and description text are required out arguments of the call, but
                // this method discards them.
                DateTime dt_ModulBeschreibungUploadZeit;
                string str_ModulBeschreibungText;
                bool b_BeschreibungIstFehlerhaft;
                priv_DatenbankVerbindung.LetzteModulBeschreibungTabellenZeileLesen("ECtrl_GUI", "ECtrl_GUI", in_dec_SerienNummer, in_i16_KanalNummer, out dt_ModulBeschreibungUploadZeit, out out_str_ModulBeschreibungName, out str_ModulBeschreibungText, out b_BeschreibungIstFehlerhaft, out out_i64_ZyklusZeit);

                return b_BeschreibungIstFehlerhaft;
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodBase.GetCurrentMethod(), ex);
            }
            // Only reached after an exception. C# requires the out values to be set, so the method
            // gives an empty name, a 15-second cycle and false.
            out_str_ModulBeschreibungName = "";
            out_i64_ZyklusZeit = new TimeSpan(0, 0, 15).Ticks;
            return false;
        }
        /// <summary>
        /// Returns null while no channel is tagged. Otherwise it returns the last row timestamp, or
        /// the construction time if no row has been read yet.
        /// </summary>
        public DateTime? LetztesZeitUpdate
        {
            get
            {
                if (tableLayoutPanel1.Tag != null)
                {
                    return priv_dt_LetztesZeitUpdate;
                }
                return null;
            }
        }

        /// <summary>
        /// Holds every added channel in combo box order and also serves as the lock object for the
        /// methods that use it.
        /// </summary>
        private System.Collections.ArrayList priv_KanalListe;

        /// <summary>
        /// Returns 0 when the channel is already listed, either after switching to it or because it
        /// is already shown. A new channel returns the list count after adding it, an exception
        /// returns -1, and a null argument returns -2. A channel matches on SerienNummer and
        /// KanalNummer.
        /// </summary>
        public long KanalHinzufügen(KanalBeschreibung.KanalBeschreibung.Kanal in_Kanal)
        {
            try
            {
                if (in_Kanal != null)
                {
                    // bestehende suchen
                    bool passenden_Kanal_gefunden = false;
                    lock (priv_KanalListe)
                    {
                        foreach (object li in priv_KanalListe)
                        {
                            // Every list item is taken as a Kanal.
                            KanalBeschreibung.KanalBeschreibung.Kanal li_Kanal = (li as KanalBeschreibung.KanalBeschreibung.Kanal);
                            if (li_Kanal.SerienNummer == in_Kanal.SerienNummer && li_Kanal.KanalNummer == in_Kanal.KanalNummer)
                            {
                                // Kanal bereits gefunden
                                if (tableLayoutPanel1.Tag != null)
                                {
                                    KanalBeschreibung.KanalBeschreibung.Kanal tag_Kanal = (tableLayoutPanel1.Tag as KanalBeschreibung.KanalBeschreibung.Kanal);
                                    if (tag_Kanal.SerienNummer == in_Kanal.SerienNummer && tag_Kanal.KanalNummer == in_Kanal.KanalNummer)
                                    {
                                        // dieser Kanal wird bereits angezeigt
                                        return 0;
                                    }
                                }
                                // The stored list instance, not the argument, becomes the active
                                // channel before the labels are refreshed.
                                tableLayoutPanel1.Tag = li_Kanal;
                                Erneuern();

                                // neuen Kanal aktiv auswählen
                                foreach (object li_in_auswahl in cb_GeräteAuswahl.Items)
                                {
                                    if (li_in_auswahl != null && li_in_auswahl.GetType() == typeof(ComboBoxEintrag))
                                    {
                                        ComboBoxEintrag auswahlsobjekt = li_in_auswahl as ComboBoxEintrag;
                                        if (auswahlsobjekt != null && auswahlsobjekt.Tag != null && auswahlsobjekt.Tag.GetType() == typeof(KanalBeschreibung.KanalBeschreibung.Kanal))
                                        {
                                            KanalBeschreibung.KanalBeschreibung.Kanal auswahl_Kanal = auswahlsobjekt.Tag as KanalBeschreibung.KanalBeschreibung.Kanal;
                                            if (auswahl_Kanal != null && auswahl_Kanal.Identifikation == in_Kanal.Identifikation && auswahl_Kanal.KanalNummer == in_Kanal.KanalNummer)
                                            {
                                                if (cb_GeräteAuswahl.SelectedItem != li_in_auswahl)
                                                {
                                                    cb_GeräteAuswahl.SelectedIndexChanged -= cb_GeräteAuswahl_SelectedIndexChanged;
                                                    cb_GeräteAuswahl.SelectedItem = li_in_auswahl;
                                                    cb_GeräteAuswahl.SelectedIndexChanged += cb_GeräteAuswahl_SelectedIndexChanged;
                                                }
                                                break;
                                            }
                                        }
                                    }
                                }
                                return 0;
                            }
                        }
                    }
                    if (passenden_Kanal_gefunden == false)
                    {
                        // The lock is held across the database lookup and the combo box insert, so
                        // the list and the items grow together.
                        lock (priv_KanalListe)
                        {
                            priv_KanalListe.Add(in_Kanal);

                            string Name = "";
                            long ZyklusZeit = 0;
                            Datenbank_BeschreibungsNameAusDatenbankAbholen(in_Kanal.SerienNummer.Value, in_Kanal.KanalNummer, out Name, out ZyklusZeit);

                            string Anzeigetext = string.Format("{0}: {1} {2} {3}",
                                                     Lokalisierung.Properties.Resources.Labels_SerienNummer,
                                                     in_Kanal.Identifikation,
                                                     Lokalisierung.Properties.Resources.Labels_Kanal,
                                                     in_Kanal.KanalNummer);
                            if (Name != null && Name != "")
                            {
                                Anzeigetext += string.Format(" \"{0}\"", Name);
                            }

                            Anzeigetext += string.Format(" {0} [{1}]",
                                                       Lokalisierung.Lokalisierung.Messarten.GetString(in_Kanal.AnzeigeMessart),
                                                       Lokalisierung.Lokalisierung.Einheiten.GetString(in_Kanal.AnzeigeEinheit));
                            // Adding the entry does not make it active. The Tag keeps the current
                            // channel, and the Erneuern below refreshes that channel.
                            cb_GeräteAuswahl.Items.Add(new WerteTypen.ComboBoxEintrag(in_Kanal.Identifikation, Anzeigetext, in_Kanal));
                        }

                        Erneuern();
                        // Example: adding a third distinct channel returns 3.
                        return priv_KanalListe.Count;
                    }
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodBase.GetCurrentMethod(), ex);
                return -1;
            }
            return -2;
        }
        public KanalBeschreibung.KanalBeschreibung.Kanal AktiverKanal
        {
            get
            {
                // Returns null when the Tag is not exactly a Kanal.
                if (tableLayoutPanel1.Tag != null && tableLayoutPanel1.Tag.GetType() == typeof(KanalBeschreibung.KanalBeschreibung.Kanal))
                {
                    return tableLayoutPanel1.Tag as KanalBeschreibung.KanalBeschreibung.Kanal;
                }
                return null;
            }
            // Sets the active channel only if a listed channel has the same SerienNummer and
            // KanalNummer. The combo box is moved to that list position with its handler detached.
            // Erneuern is not called, so the labels keep their old values until the next refresh.
            set
            {
                lock (priv_KanalListe)
                {
                    bool KanalNichtGefunden = true;
                    // Starts at -1 so the first item counts as 0. Example: a match on the third
                    // item gives 2, which is used as the combo box index.
                    short Zähler = -1;
                    foreach (KanalBeschreibung.KanalBeschreibung.Kanal knl in priv_KanalListe)
                    {
                        Zähler++;
                        if (knl.SerienNummer == value.SerienNummer && knl.KanalNummer == value.KanalNummer)
                        {
                            KanalNichtGefunden = false;
                            break;
                        }
                    }
                    if (KanalNichtGefunden == false)
                    {
                        // The passed instance, not the listed one, becomes the Tag.
                        tableLayoutPanel1.Tag = value;
                        cb_GeräteAuswahl.SelectedIndexChanged -= cb_GeräteAuswahl_SelectedIndexChanged;
                        cb_GeräteAuswahl.SelectedIndex = Zähler;
                        cb_GeräteAuswahl.SelectedIndexChanged += cb_GeräteAuswahl_SelectedIndexChanged;
                    }
                }
            }
        }

        /// <summary>
        /// When the user picks an entry, this finds the listed channel with the same Identifikation
        /// and KanalNummer, makes it the Tag and refreshes. Any exception is reported, and the
        /// previous channel stays shown.
        /// </summary>
        private void cb_GeräteAuswahl_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (cb_GeräteAuswahl.SelectedItem != null && cb_GeräteAuswahl.SelectedItem.GetType() == typeof(ComboBoxEintrag))
                {
                    ComboBoxEintrag auswahlsobjekt = cb_GeräteAuswahl.SelectedItem as ComboBoxEintrag;
                    if (auswahlsobjekt.Tag.GetType() == typeof(KanalBeschreibung.KanalBeschreibung.Kanal))
                    {
                        KanalBeschreibung.KanalBeschreibung.Kanal auswahl_Kanal = auswahlsobjekt.Tag as KanalBeschreibung.KanalBeschreibung.Kanal;
                        // neuen Kanal aktiv auswählen
                        lock (priv_KanalListe)
                        {
                            foreach (object ki in priv_KanalListe)
                            {
                                KanalBeschreibung.KanalBeschreibung.Kanal knl = ki as KanalBeschreibung.KanalBeschreibung.Kanal;
                                if (knl.Identifikation == auswahl_Kanal.Identifikation && knl.KanalNummer == auswahl_Kanal.KanalNummer)
                                {
                                    tableLayoutPanel1.Tag = knl;
                                    Erneuern();
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodBase.GetCurrentMethod(), ex);
            }
        }
    }
}
