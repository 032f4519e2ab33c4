/*
 * A settings dialog for one measurement channel, built from two embedded controls: one for alarm
 * limits and one for the display range. Assigning a channel copies its stored limits and display
 * range into those controls and retitles the form with the channel's identity, measurement type
 * and unit. Setting the language switches the thread's cultures and relabels the form. The public
 * properties read and write the controls directly, so callers see any edits made in the dialog.
 * The apply button ends the dialog with OK.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;
using Lokalisierung;
using FehlerBerichtErstattung;
using static KanalBeschreibung.KanalBeschreibung;

namespace TachoAnzeige
{
    public partial class f_Eigenschaften : Form
    {
        /// <summary>
        /// The getter returns the calling thread's UI culture rather than a stored value, so it
        /// reflects whichever thread reads it.
        /// </summary>
        public System.Globalization.CultureInfo Sprache
        {
            get { return Thread.CurrentThread.CurrentUICulture; }
            set
            {
                // Both the UI culture (resource lookup) and the formatting culture are switched
                // before relabelling; any exception goes to the error report instead of reaching
                // the caller.
                try
                {
                    Thread.CurrentThread.CurrentUICulture = value;
                    Thread.CurrentThread.CurrentCulture = value;
                    UpdateUI();
                }
                catch (Exception ex)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((string)null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), ex);
                }
            }
        }

        /// <summary>
        /// Builds the relabelling work as a closure. From a non-UI thread it is posted with
        /// BeginInvoke and runs later; on the UI thread it runs at once.
        /// </summary>
        private void UpdateUI()
        {
            try
            {
                MethodInvoker mi = new MethodInvoker(() =>
                {

                    uc_MinMaxAlarm.Sprache = Sprache;
                    uc_MinMaxAnzeige.Sprache = Sprache;

                    this.button1.Text = Lokalisierung.Properties.Resources.Labels_Uebernehmen;

                    // Until a channel is assigned, the form shows the generic settings title.
                    if (priv_ZugewiesenerKanal == null)
                    {
                        this.Text = Lokalisierung.Properties.Resources.Labels_Einstellungen;
                    }
                    else
                    {
                        // Example: with Identifikation "X1" and KanalNummer 3, the title becomes
                        // "<serial label>: X1 <channel label> 3". The block below then appends "
                        // <measurement type> [<unit>]".
                        this.Text = String.Format("{0}: {1} {2} {3}",
                            Lokalisierung.Properties.Resources.Labels_SerienNummer,
                            priv_ZugewiesenerKanal.Identifikation,
                            Lokalisierung.Properties.Resources.Labels_Kanal,
                            priv_ZugewiesenerKanal.KanalNummer);

                        f_Eigenschaften fE = this;
                        string basisText = fE.Text;
                        string zeile2 = " {0} [{1}]";
                        // The measurement type and unit codes are turned into localized text
                        // through the resource lookups, using the culture that is current when the
                        // closure runs.
                        string messart = Lokalisierung.Lokalisierung.Messarten.GetString(priv_ZugewiesenerKanal.AnzeigeMessart);
                        string einheit = Lokalisierung.Lokalisierung.Einheiten.GetString(priv_ZugewiesenerKanal.AnzeigeEinheit);
                        string text = String.Format(zeile2, messart, einheit);
                        fE.Text = basisText + text;
                    }

                });
                if (InvokeRequired)
                {
                    this.BeginInvoke(mi);
                }
                else
                {
                    mi();
                }
                // These assignments run on the calling thread right after the invoke step. When
                // BeginInvoke was used, they run before the posted closure does.
                if (uc_MinMaxAlarm != null)
                {
                    uc_MinMaxAlarm.Sprache = Sprache;
                }
                if (uc_MinMaxAnzeige != null)
                {
                    uc_MinMaxAnzeige.Sprache = Sprache;
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((string)null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Set only by the ZugewiesenerKanal setter with a non-null value. UpdateUI reads it to
        /// choose and build the title.
        /// </summary>
        private Kanal priv_ZugewiesenerKanal;

        /// <summary>
        /// The property can only be set. Null is ignored and keeps the previous channel. Each
        /// nullable value is copied only if present, so a missing limit leaves the control's
        /// current value in place, for example the designer's -1999 or 9999 on the first
        /// assignment.
        /// </summary>
        public KanalBeschreibung.KanalBeschreibung.Kanal ZugewiesenerKanal
        {
            set
            {
                if (value != null)
                {
                    priv_ZugewiesenerKanal = value;
                    uc_MinMaxAlarm.ZugewiesenerKanal = value;
                    uc_MinMaxAnzeige.ZugewiesenerKanal = value;
                    if (value.AnzeigeEinheit != null) uc_MinMaxAlarm.MinMaxAlarmEinheit = value.AnzeigeEinheit.Value;
                    if (value.AlarmMinWert != null) uc_MinMaxAlarm.MinAlarmWert = value.AlarmMinWert.Value;
                    if (value.AlarmMaxWert != null) uc_MinMaxAlarm.MaxAlarmWert = value.AlarmMaxWert.Value;
                    if (value.AnzeigeBereichMinWert != null) uc_MinMaxAnzeige.MinWert = value.AnzeigeBereichMinWert.Value;
                    if (value.AnzeigeBereichMaxWert != null) uc_MinMaxAnzeige.MaxWert = value.AnzeigeBereichMaxWert.Value;
                    UpdateUI();

                }
            }
        }


        /// <summary>
        /// After the designer setup, the alarm control is set to unit 0, with limits shown and
        /// taken from the database and every alarm message off. UpdateUI then gives the generic
        /// title, since no channel exists yet.
        /// </summary>
        public f_Eigenschaften()
        {
            InitializeComponent();

            uc_MinMaxAlarm.MinMaxAlarmEinheit = 0L;
            uc_MinMaxAlarm.AlarmgrenzenEinblenden = true;
            uc_MinMaxAlarm.AlarmgrenzenAusDatenbank = true;
            uc_MinMaxAlarm.AlarmMeldungAktiv = false;
            uc_MinMaxAlarm.AkustischeAlarmMeldung = false;
            uc_MinMaxAlarm.OptischeAlarmMeldung = false;
            uc_MinMaxAnzeige.GrenzenAusDatenbank = true;

            UpdateUI();
        }

        /// <summary>
        /// These properties have no storage of their own; each one reads or writes the matching
        /// control property.
        /// </summary>
        public Double MinAlarm
        {
            get { return uc_MinMaxAlarm.MinAlarmWert; }
            set { uc_MinMaxAlarm.MinAlarmWert = value; }
        }
        public Double MaxAlarm
        {
            get { return uc_MinMaxAlarm.MaxAlarmWert; }
            set { uc_MinMaxAlarm.MaxAlarmWert = value; }
        }
        public Boolean AlarmGrenzenEinblenden
        {
            get { return uc_MinMaxAlarm.AlarmgrenzenEinblenden; }
            set { uc_MinMaxAlarm.AlarmgrenzenEinblenden = value; }
        }
        public Boolean AlarmGrenzenAusDatenbank
        {
            get { return uc_MinMaxAlarm.AlarmgrenzenAusDatenbank; }
            set { uc_MinMaxAlarm.AlarmgrenzenAusDatenbank = value; }
        }
        public Boolean AlarmMeldungAktiv
        {
            get { return uc_MinMaxAlarm.AlarmMeldungAktiv; }
            set { uc_MinMaxAlarm.AlarmMeldungAktiv = value; }
        }
        public Boolean AkustischeAlarmMeldung
        {
            get
            {
                return uc_MinMaxAlarm.AkustischeAlarmMeldung;
            }
            set
            {
                uc_MinMaxAlarm.AkustischeAlarmMeldung = value;
            }
        }
        public Boolean OptischeAlarmMeldung
        {
            get { return uc_MinMaxAlarm.OptischeAlarmMeldung; }
            set { uc_MinMaxAlarm.OptischeAlarmMeldung = value; }
        }
        public Boolean AnzeigeGrenzenAusDatenbank
        {
            get { return uc_MinMaxAnzeige.GrenzenAusDatenbank; }
            set { uc_MinMaxAnzeige.GrenzenAusDatenbank = value; }
        }
        public double MinAnzeigeBereich
        {
            get { return uc_MinMaxAnzeige.MinWert; }
            set { uc_MinMaxAnzeige.MinWert = value; }
        }
        public double MaxAnzeigeBereich
        {
            get { return uc_MinMaxAnzeige.MaxWert; }
            set { uc_MinMaxAnzeige.MaxWert = value; }
        }
        /// <summary>
        /// Setting DialogResult closes a modally shown form with OK. If that throws, the error is
        /// reported and Cancel is set instead.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((string)null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), ex, false);
                this.DialogResult = DialogResult.Cancel;
            }
        }





    }
}
