/*
 * Shows a channel's minimum alarm, maximum alarm and alarm delay in three text boxes, with
 * localized captions and unit labels. Setting Kanal copies the channel's values into the boxes on
 * the UI thread. It also shows one message box for each value whose write error code is nonzero,
 * unless that value's flag is set, and then calls UpdateUI, which sets the captions and then calls
 * UpdateEinheitenTexte for the unit labels and the group box title. The three message flags are
 * shared state: the constructor sets them all, and a box that passes validation clears its own
 * flag. The boxes start disabled until AlarmÄnderungenErlaubt enables them. The Validating
 * handlers keep entries within the channel's display range, or within 0 to 500 for the delay, and
 * MinAlarm, MaxAlarm and AlarmVerzögerung read the box texts back as numbers.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using System.Reflection;
using static KanalBeschreibung.KanalBeschreibung;
using WerteTypen;


namespace GUIModulKonfiguration
{
    public partial class uc_AlarmEinstellungen : UserControl
    {
        /// <summary>
        /// Set to true in the VisibleChanged handler each time the control becomes visible.
        /// </summary>
        private bool priv_b_Initialized = false;

        private KanalBeschreibung.KanalBeschreibung.Kanal priv_Kanal = null;

        /// <summary>
        /// Unit code of the channel's display value, copied from Kanal.AnzeigeEinheit when the
        /// channel has one. It stays 0 until then and is cast to the Einheiten enum in
        /// UpdateEinheitenTexte.
        /// </summary>
        private long priv_i64_AnzeigeEinheit = 0u;

        /// <summary>
        /// One flag per alarm value; while a flag is set, the Kanal setter shows no write-error
        /// message for that value. The constructor sets all three, and only a box that passes
        /// validation clears its own flag, so a message can appear only after the user has entered
        /// a valid value.
        /// </summary>
        private bool priv_b_MinAlarmFehlerMeldungBereitsAngezeigt = false;
        private bool priv_b_MaxAlarmFehlerMeldungBereitsAngezeigt = false;
        private bool priv_b_AlarmVerzögerungFehlerMeldungBereitsAngezeigt = false;

        #region Eigenschaften

        public KanalBeschreibung.KanalBeschreibung.Kanal Kanal
        {
            get { return priv_Kanal; }
            // The work is wrapped in a delegate so it runs on the UI thread. From another thread,
            // BeginInvoke queues it and the setter returns before anything changes, so reading
            // Kanal right afterwards can still return the previous channel.
            set
            {
                try
                {
                    MethodInvoker mi_KanalSetzen = new MethodInvoker(
                        delegate()
                        {
                            // Stores the first non-null channel before the checks below; the later
                            // assignment stores value in every non-null case, whether or not a
                            // channel was set before.
                            if (priv_Kanal == null)
                            {
                                if (value != null)
                                {
                                    priv_Kanal = value;
                                }
                            }

                            // A null value changes nothing: the current channel, the boxes and the
                            // texts stay as they are.
                            if (value != null)
                            {
                                // Messages are built and shown only when the control sits on a
                                // form, because ParentForm.TopMost is set before each message box.
                                if (this.ParentForm != null)
                                {
                                    // The identification text appended to every message has this
                                    // shape: the description name, then a new line with the
                                    // localized measurement kind and the unit in brackets (each
                                    // only when present), then a new line with the serial number
                                    // label, the identification, the channel label and the channel
                                    // number.
                                    string KanalIdentifikationsText = string.Format("{0}", value.BeschreibungName);
                                    KanalIdentifikationsText += "\r\n";

                                    if (value.AnzeigeMessart != null)
                                    {
                                        KanalIdentifikationsText += string.Format("{0}", Lokalisierung.Lokalisierung.Messarten.GetString(value.AnzeigeMessart.Value));
                                    }
                                    if (value.AnzeigeEinheit != null)
                                    {
                                        KanalIdentifikationsText += string.Format(" [{0}]", Lokalisierung.Lokalisierung.Einheiten.GetString(value.AnzeigeEinheit.Value));
                                    }

                                    KanalIdentifikationsText += string.Format("\r\n{0}: {1} {2} {3}",
                                        Lokalisierung.Properties.Resources.Labels_SerienNummer,
                                        value.Identifikation,
                                        Lokalisierung.Properties.Resources.Labels_Kanal,
                                        value.KanalNummer);

                                    // Sets the shared localization language to the calling
                                    // thread's UI culture before the error texts are looked up.
                                    // Sprache returns this same value, so the number formatting
                                    // below also uses it.
                                    Lokalisierung.Lokalisierung.Sprache = System.Threading.Thread.CurrentThread.CurrentUICulture;

                                    long i64_FehlerCode;

                                    // Each of the three values is checked in turn. A nonzero write
                                    // error code shows its localized text plus the identification,
                                    // titled with that value's caption, and sets the value's flag
                                    // so it is not reported again until its box validates
                                    // successfully.
                                    i64_FehlerCode = value.SchreibFehlerCode(WerteTyp.i32_AlarmMin);
                                    if ((i64_FehlerCode != 0) && (!priv_b_MinAlarmFehlerMeldungBereitsAngezeigt))
                                    {
                                        priv_b_MinAlarmFehlerMeldungBereitsAngezeigt = true;
                                        string strMeldung = Lokalisierung.Lokalisierung.FehlerMeldungen.GetText(i64_FehlerCode);
                                        ParentForm.TopMost = true;
                                        string meldungsText = "";
                                        string titelText = string.Format("{0}", Lokalisierung.Properties.Resources.Labels_MinAlarm);
                                        meldungsText += strMeldung + "\r\n" + KanalIdentifikationsText;
                                        MessageBox.Show(meldungsText, titelText);
                                    }
                                    i64_FehlerCode = value.SchreibFehlerCode(WerteTyp.i32_AlarmMax);
                                    if ((i64_FehlerCode != 0) && (!priv_b_MaxAlarmFehlerMeldungBereitsAngezeigt))
                                    {
                                        priv_b_MaxAlarmFehlerMeldungBereitsAngezeigt = true;
                                        string strMeldung = Lokalisierung.Lokalisierung.FehlerMeldungen.GetText(i64_FehlerCode);
                                        ParentForm.TopMost = true;
                                        string meldungsText = "";
                                        string titelText = string.Format("{0}", Lokalisierung.Properties.Resources.Labels_MaxAlarm);
                                        meldungsText += strMeldung + "\r\n" + KanalIdentifikationsText;
                                        MessageBox.Show(meldungsText, titelText);
                                    }
                                    i64_FehlerCode = value.SchreibFehlerCode(WerteTyp.i32_AlarmVerzögerung);
                                    if ((i64_FehlerCode != 0) && (!priv_b_AlarmVerzögerungFehlerMeldungBereitsAngezeigt))
                                    {
                                        priv_b_AlarmVerzögerungFehlerMeldungBereitsAngezeigt = true;
                                        string strMeldung = Lokalisierung.Lokalisierung.FehlerMeldungen.GetText(i64_FehlerCode);
                                        ParentForm.TopMost = true;
                                        string meldungsText = "";
                                        string titelText = string.Format("{0}", Lokalisierung.Properties.Resources.Labels_AlarmVerzögerung);
                                        meldungsText += strMeldung + "\r\n" + KanalIdentifikationsText;
                                        MessageBox.Show(meldungsText, titelText);
                                    }
                                }

                                priv_Kanal = value;

                                // Only a channel that has a unit replaces the stored code; a
                                // channel without one keeps the previous channel's unit code.
                                if (priv_Kanal.AnzeigeEinheit != null)
                                {
                                    priv_i64_AnzeigeEinheit = priv_Kanal.AnzeigeEinheit.Value;
                                }

                                // A present limit is written with the channel's number format in
                                // Sprache and makes the box visible. When the limit is missing,
                                // the box is hidden only if the channel reports an error code for
                                // that value; otherwise the box keeps its previous text and
                                // visibility.
                                if (priv_Kanal.AlarmMinWert != null)
                                {
                                    tb_MinAlarm.Text = priv_Kanal.AlarmMinWert.Value.ToString(priv_Kanal.ZahlenFormat, Sprache);
                                    tb_MinAlarm.Visible = true;
                                }
                                else
                                {
                                    if (priv_Kanal.FehlerCode(WerteTyp.i32_AlarmMin) != 0)
                                    {
                                        tb_MinAlarm.Visible = false;
                                    }
                                }
                                if (priv_Kanal.AlarmMaxWert != null)
                                {
                                    tb_MaxAlarm.Text = priv_Kanal.AlarmMaxWert.Value.ToString(priv_Kanal.ZahlenFormat, Sprache);
                                    tb_MaxAlarm.Visible = true;
                                }
                                else
                                {
                                    if (priv_Kanal.FehlerCode(WerteTyp.i32_AlarmMax) != 0)
                                    {
                                        tb_MaxAlarm.Visible = false;
                                    }
                                }
                                if (priv_Kanal.AlarmVerzögerung != null)
                                {
                                    // The delay is written with the plain ToString of its value,
                                    // with no number format or culture, which matches the
                                    // current-culture parse in AlarmVerzögerung and in the delay
                                    // validator.
                                    tb_AlarmVerzögerung.Text = priv_Kanal.AlarmVerzögerung.Value.ToString();
                                    tb_AlarmVerzögerung.Visible = true;
                                }
                                else
                                {
                                    if (priv_Kanal.FehlerCode(WerteTyp.i32_AlarmVerzögerung) != 0)
                                    {
                                        tb_AlarmVerzögerung.Visible = false;
                                    }
                                }
                                // Refreshes the captions and unit labels for the new channel.
                                UpdateUI();
                            }
                        });
                    if (this.InvokeRequired)
                    {
                        this.BeginInvoke(mi_KanalSetzen);
                    }
                    else
                    {
                        mi_KanalSetzen.Invoke();
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are passed to the report helper and not rethrown, so a failing
                    // assignment ends the setter without an error reaching the caller.
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodInfo.GetCurrentMethod(), ex);
                }
            }
        }
        
        /// <summary>
        /// Returns the shared language of the localization class, so every user of that class sees
        /// the same culture. The setter ignores the assigned value and only refreshes the texts;
        /// the culture itself changes only through Lokalisierung.Lokalisierung.Sprache, which the
        /// Kanal setter overwrites with the current UI culture.
        /// </summary>
        public CultureInfo Sprache
        {
            get
            {
                return Lokalisierung.Lokalisierung.Sprache;
            }
            set
            {
                UpdateUI();
            }
        }

        #endregion



        /// <summary>
        /// Sets the three captions and the delay unit label from localized resources on the UI
        /// thread. UpdateEinheitenTexte is called after that delegate has run or been queued, and
        /// it marshals its own work. From a worker thread, both pieces are queued in this order and
        /// run one after the other on the UI thread.
        /// </summary>
        private void UpdateUI()
        {
            try
            {
                MethodInvoker mi_TexteSetzen = new MethodInvoker(
                    delegate()
                    {
                        ls_MaxAlarm.Text = Lokalisierung.Properties.Resources.Labels_MaxAlarm;
                        ls_MinAlarm.Text = Lokalisierung.Properties.Resources.Labels_MinAlarm;
                        ls_AlarmVerzögerung.Text = Lokalisierung.Properties.Resources.Labels_AlarmVerzögerung;
                        // The delay unit is always minutes, matching the 0 to 500 range checked in
                        // tb_AlarmVerzögerung_Validating.
                        ls_AlarmVerzögerungEInheit.Text = string.Format("[{0}]", Lokalisierung.Lokalisierung.Einheiten.Minute);
                    });
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(mi_TexteSetzen);
                }
                else
                {
                    mi_TexteSetzen.Invoke();
                }
                UpdateEinheitenTexte();
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodInfo.GetCurrentMethod(), ex);
            }
        }



        /// <summary>
        /// Shows the display unit in both unit labels when the channel's raw value has no error
        /// code and hides both labels when it has one. Both labels show "?" when the lookup throws,
        /// and with no channel they are left unchanged. The group box title is set in every case.
        /// Both branches do the same work; the first one queues it to the UI thread.
        /// </summary>
        private void UpdateEinheitenTexte()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(
                    new MethodInvoker(
                    delegate()
                    {
                        long i64_FehlerCode = 0;
                        try
                        {
                            if (Kanal != null)
                            {
                                // Visibility depends on the raw value's error code, not on the
                                // error codes of the alarm values.
                                i64_FehlerCode = Kanal.FehlerCode(WerteTyp.i32_RohWert);
                                if (i64_FehlerCode == 0)
                                {
                                    // The stored long code is cast straight to the enum. Before
                                    // any channel with a unit has been set, the code is 0, so the
                                    // enum value 0 is looked up.
                                    Lokalisierung.Lokalisierung.Einheiten._enum einheit_enum = (Lokalisierung.Lokalisierung.Einheiten._enum)priv_i64_AnzeigeEinheit;
                                    l_AnzeigeEinheit1.Text = Lokalisierung.Lokalisierung.Einheiten.GetString(einheit_enum);
                                    l_AnzeigeEinheit1.Visible = true;
                                    l_AnzeigeEinheit2.Text = Lokalisierung.Lokalisierung.Einheiten.GetString(einheit_enum);
                                    l_AnzeigeEinheit2.Visible = true;
                                }
                                else
                                {
                                    l_AnzeigeEinheit1.Visible = false;
                                    l_AnzeigeEinheit2.Visible = false;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // After reporting the error, "?" marks the unit as unknown instead of
                            // leaving stale unit text in the labels.
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodInfo.GetCurrentMethod(), ex, false);
                            l_AnzeigeEinheit1.Text = "?";
                            l_AnzeigeEinheit1.Visible = true;
                            l_AnzeigeEinheit2.Text = "?";
                            l_AnzeigeEinheit2.Visible = true;
                        }
                        // Set outside the try block so the group box still gets its caption when
                        // the unit lookup fails.
                        gb_AlarmEinstellungen.Text = Lokalisierung.Properties.Resources.Labels_AlarmEinstellugen;
                    }));
            }
            else
            {
                long i64_FehlerCode = 0;
                try
                {
                    if (Kanal != null)
                    {
                        // Same check as in the queued branch above: the raw value's error code
                        // decides whether the unit labels are shown.
                        i64_FehlerCode = Kanal.FehlerCode(WerteTyp.i32_RohWert);
                        if (i64_FehlerCode == 0)
                        {
                            Lokalisierung.Lokalisierung.Einheiten._enum einheit_enum = (Lokalisierung.Lokalisierung.Einheiten._enum)priv_i64_AnzeigeEinheit;
                            l_AnzeigeEinheit1.Text = Lokalisierung.Lokalisierung.Einheiten.GetString(einheit_enum);
                            l_AnzeigeEinheit1.Visible = true;
                            l_AnzeigeEinheit2.Text = Lokalisierung.Lokalisierung.Einheiten.GetString(einheit_enum);
                            l_AnzeigeEinheit2.Visible = true;
                        }
                        else
                        {
                            l_AnzeigeEinheit1.Visible = false;
                            l_AnzeigeEinheit2.Visible = false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodInfo.GetCurrentMethod(), ex, false);
                    l_AnzeigeEinheit1.Text = "?";
                    l_AnzeigeEinheit1.Visible = true;
                    l_AnzeigeEinheit2.Text = "?";
                    l_AnzeigeEinheit2.Visible = true;
                }
                // Outside the try block, as in the queued branch, so the caption is set even after
                // a failure.
                gb_AlarmEinstellungen.Text = Lokalisierung.Properties.Resources.Labels_AlarmEinstellugen;
            }
        }

        /// <summary>
        /// Unit code from the last channel that had one, or 0 if no such channel has been set.
        /// </summary>
        public long AnzeigeEinheit 
        { 
            get 
            { 
                return priv_i64_AnzeigeEinheit; 
            } 
        }

        /// <summary>
        /// Reads true only when both limit boxes are enabled; the delay box is not part of this
        /// check. The setter enables or disables all three boxes together and is queued to the UI
        /// thread when needed, so a read right after a cross-thread set can still return the old
        /// state.
        /// </summary>
        public bool AlarmÄnderungenErlaubt
        {
            get
            {
                return (tb_MinAlarm.Enabled && tb_MaxAlarm.Enabled);
            }
            set
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(
                        new MethodInvoker(
                        delegate()
                        {
                            tb_MinAlarm.Enabled = value;
                            tb_MaxAlarm.Enabled = value;
                            tb_AlarmVerzögerung.Enabled = value;
                        }));
                }
                else
                {
                    tb_MinAlarm.Enabled = value;
                    tb_MaxAlarm.Enabled = value;
                    tb_AlarmVerzögerung.Enabled = value;
                }
            }
        }

        /// <summary>
        /// Parsed with Sprache, as the box shows it. Empty or unparsable text returns 0, which cannot be
        /// told apart from a real 0.
        /// </summary>
        public double MinAlarm
        {
            get
            {
                double temp = 0;
                try
                {
                    temp = Convert.ToDouble(tb_MinAlarm.Text, Sprache);
                }
                catch (Exception)
                {

                }
                return temp;
            }
        }

        /// <summary>
        /// Reads tb_MaxAlarm the same way MinAlarm reads its box, returning 0 when the text does
        /// not parse.
        /// </summary>
        public double MaxAlarm
        {
            get
            {
                double temp = 0;
                try
                {
                    temp = Convert.ToDouble(tb_MaxAlarm.Text, Sprache);
                }
                catch (Exception)
                {

                }
                return temp;
            }
        }

        /// <summary>
        /// Parsed with the current thread culture, not Sprache, because the delay box is written
        /// with a culture-free ToString. The value is returned as a double, although the validator
        /// accepts only whole numbers from 0 to 500. Empty or unparsable text returns 0.
        /// </summary>
        public double AlarmVerzögerung
        {
            get
            {
                double temp = 0;
                try
                {
                    temp = Convert.ToDouble(tb_AlarmVerzögerung.Text);
                }
                catch (Exception)
                {

                }
                return temp;
            }
        }

        /// <summary>
        /// Both limit boxes start disabled; the designer already disables all three. All message
        /// flags start set, so the first Kanal assignment reports no write errors.
        /// </summary>
        public uc_AlarmEinstellungen()
        {
            InitializeComponent();

            tb_MinAlarm.Enabled = false;
            tb_MaxAlarm.Enabled = false;

            priv_b_MinAlarmFehlerMeldungBereitsAngezeigt = true;
            priv_b_MaxAlarmFehlerMeldungBereitsAngezeigt = true;
            priv_b_AlarmVerzögerungFehlerMeldungBereitsAngezeigt = true;
        }

        /// <summary>
        /// Refreshes the captions and unit labels each time the control becomes visible; becoming
        /// hidden does nothing.
        /// </summary>
        private void uc_AlarmEinstellungen_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                priv_b_Initialized = true;
                UpdateUI();
            }
        }

        /// <summary>
        /// Shared by both limit boxes, which are told apart by their Name. If no channel is set,
        /// the text is left unchanged and the focus is held.
        /// </summary>
        private void tb_Alarm_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool b_Cancel = true;
            if (priv_Kanal != null)
            {
                // If either range bound is missing, the value cannot be checked, so the entry is
                // refused without a message and the text is left unchanged.
                if ((priv_Kanal.AnzeigeBereichMaxWert != null) && (priv_Kanal.AnzeigeBereichMinWert != null))
                {
                    bool b_Zahl = false;
                    double d_Wert = 0;
                    try
                    {
                        TextBox tb = sender as TextBox;
                        // The text is parsed with Sprache, rewritten in the channel's number
                        // format and parsed again, so the range check uses the rounded value the
                        // box now shows. For example, with a format of "F1" and a range of 0 to
                        // 100, an entry of 100.04 becomes "100.0" and passes, while 100.06 becomes
                        // "100.1" and is rejected.
                        d_Wert = Convert.ToDouble(tb.Text, Sprache);
                        tb.Text = d_Wert.ToString(priv_Kanal.ZahlenFormat, Sprache);

                        d_Wert = Convert.ToDouble(tb.Text, Sprache);

                        b_Zahl = true;

                        if (b_Zahl)
                        {
                            if (d_Wert <= priv_Kanal.AnzeigeBereichMaxWert.Value)
                            {
                                if (d_Wert >= priv_Kanal.AnzeigeBereichMinWert.Value)
                                {
                                    // A value inside the inclusive range is accepted and clears
                                    // that box's message flag, so a write error for this value is
                                    // reported again the next time Kanal is set.
                                    b_Cancel = false;
                                    if (tb.Name == tb_MaxAlarm.Name)
                                    {
                                        priv_b_MaxAlarmFehlerMeldungBereitsAngezeigt = false;
                                    }
                                    else if (tb.Name == tb_MinAlarm.Name)
                                    {
                                        priv_b_MinAlarmFehlerMeldungBereitsAngezeigt = false;
                                    }
                                }
                                else
                                {
                                    b_Cancel = true;
                                }
                            }
                            else
                            {
                                b_Cancel = true;
                            }
                        }
                        else
                        {
                            b_Cancel = true;
                        }

                        // On rejection, the box is reset to the channel's stored limit, and a
                        // message shows the allowed range in the same format as the box; e.Cancel
                        // keeps the focus in the box.
                        if (b_Cancel)
                        {
                            if (tb.Name == tb_MaxAlarm.Name)
                            {
                                tb.Text = priv_Kanal.AlarmMaxWert.Value.ToString(priv_Kanal.ZahlenFormat, Sprache);
                                MessageBox.Show(string.Format(Lokalisierung.Properties.Resources.MeldungsTexte_WertAusserhalbDesGültigenBereichs, priv_Kanal.AnzeigeBereichMinWert.Value.ToString(priv_Kanal.ZahlenFormat, Sprache), priv_Kanal.AnzeigeBereichMaxWert.Value.ToString(priv_Kanal.ZahlenFormat, Sprache)), string.Format("{0}", Lokalisierung.Properties.Resources.Labels_MaxAlarm));
                            }
                            else if (tb.Name == tb_MinAlarm.Name)
                            {
                                tb.Text = priv_Kanal.AlarmMinWert.Value.ToString(priv_Kanal.ZahlenFormat, Sprache);
                                MessageBox.Show(string.Format(Lokalisierung.Properties.Resources.MeldungsTexte_WertAusserhalbDesGültigenBereichs, priv_Kanal.AnzeigeBereichMinWert.Value.ToString(priv_Kanal.ZahlenFormat, Sprache), priv_Kanal.AnzeigeBereichMaxWert.Value.ToString(priv_Kanal.ZahlenFormat, Sprache)), string.Format("{0}", Lokalisierung.Properties.Resources.Labels_MinAlarm));
                            }
                            
                        }
                    }
                    catch (Exception ex)
                    {
                        // A parse failure ends up here: the entered text stays in the box, no
                        // range message is shown, and the focus is held.
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodInfo.GetCurrentMethod(), ex, false);
                        b_Cancel = true;
                    }
                }
            }
            e.Cancel = b_Cancel;
        }

        /// <summary>
        /// Accepts whole numbers from 0 to 500 inclusive, parsed with the current thread culture.
        /// An accepted value is written back in plain form, for example " 007" becomes "7".
        /// Out-of-range numbers reset the box to the channel's stored delay, or to "0" if it has
        /// none, and show the 0 to 500 minute range. Text that does not parse leaves the box
        /// unchanged, shows no message and holds the focus, as it also does when no channel is set.
        /// </summary>
        private void tb_AlarmVerzögerung_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool b_Cancel = true;
            if (priv_Kanal != null)
            {
                try
                {
                    TextBox tb = sender as TextBox;
                    if (tb != null)
                    {
                        int i_Wert = Convert.ToInt32(tb.Text);
                        if ((i_Wert >= 0) && (i_Wert <= 500))
                        {
                            tb.Text = i_Wert.ToString();
                            // A valid delay clears the delay message flag, so the next Kanal
                            // assignment can report a write error for the delay again.
                            priv_b_AlarmVerzögerungFehlerMeldungBereitsAngezeigt = false;
                            b_Cancel = false;
                        }
                        else
                        {
                            b_Cancel = true;
                            if (priv_Kanal.AlarmVerzögerung != null)
                            {
                                tb.Text = priv_Kanal.AlarmVerzögerung.Value.ToString();
                            }
                            else
                            {
                                tb_AlarmVerzögerung.Text = "0";
                            }
                            ParentForm.TopMost = true;
                            MessageBox.Show(string.Format(Lokalisierung.Properties.Resources.MeldungsTexte_WertAusserhalbDesGültigenBereichs, "0 " + Lokalisierung.Lokalisierung.Einheiten.Minute, "500 " + Lokalisierung.Lokalisierung.Einheiten.Minute), string.Format("{0}", Lokalisierung.Properties.Resources.Labels_AlarmVerzögerung));
                        }
                    }
                }
                catch (Exception ex)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodInfo.GetCurrentMethod(), ex, false);
                    b_Cancel = true;
                }
            }
            e.Cancel = b_Cancel;
        }
    }
}
