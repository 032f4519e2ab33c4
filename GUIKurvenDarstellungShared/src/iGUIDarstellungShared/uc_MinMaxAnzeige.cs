/*
 * A Windows Forms user control for choosing a display range, either from an assigned channel's
 * stored bounds or from values the user types. A checkbox selects the source. While it is checked,
 * the two text boxes are disabled and, once a channel is set, are filled from its display-range
 * bounds. While it is unchecked, the boxes are editable. The unit labels show text looked up from
 * a numeric unit code, which is set directly or taken from the channel. UpdateUI refreshes all
 * captions and switches to the UI thread when needed. MaxWert and MinWert parse the text boxes
 * back to numbers.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using KanalBeschreibung;


namespace iGUIDarstellungShared
{
    public partial class uc_MinMaxAnzeige : UserControl
    {
        //######################################################################################################
        #region Deklarationen
        //######################################################################################################

        // ##################################
        #region Variablen

        // ################
        #region Private

        long priv_i64_MinMaxEinheit = 0;

        /// <summary>
        /// Stays null until the ZugewiesenerKanal setter runs; the checkbox handler copies no
        /// bounds while it is null.
        /// </summary>
        KanalBeschreibung.KanalBeschreibung.Kanal priv_ZugewiesenerKanal = null;

        #endregion

        // ##################################
        #endregion

        #region Mehrsprachigkeit

        /// <summary>
        /// Sprache des Controls; beim Setzen werden alle Texte aktualisiert.
        /// </summary>
        /// <remarks>
        /// Thread- und UI-Kultur wird auf diese Sprache gesetzt
        /// </remarks>
        public System.Globalization.CultureInfo Sprache
        {
            // Returns the calling thread's current UI culture rather than a stored value, so
            // reading it from another thread can give a different result.
            get { return System.Threading.Thread.CurrentThread.CurrentUICulture; }
            set
            {
                try
                {
                    // Both cultures change for the whole calling thread, not just this control;
                    // CurrentCulture also decides how MinWert and MaxWert parse and format
                    // numbers, for example the decimal separator.
                    System.Threading.Thread.CurrentThread.CurrentUICulture = value;
                    System.Threading.Thread.CurrentThread.CurrentCulture = value;

                    // Assigning a null culture throws before this point; that exception lands in
                    // the catch below, and the captions keep their old texts.
                    UpdateUI();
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
        }

        /// <summary>
        /// Aktualisiert alle lesbaren Texte
        /// </summary>
        private void UpdateUI()
        {
            try
            {
                // The delegate reads priv_i64_MinMaxEinheit when it runs, not when it is created,
                // so a queued BeginInvoke uses whatever unit is current at that moment.
                MethodInvoker mi = delegate
                {
                    this.gb_MinMaxAnzeigeEinstellungen.Text = Lokalisierung.Properties.Resources.Labels_Einstellungen;
                    this.ls_MaxWert.Text = Lokalisierung.Properties.Resources.Labels_MaxWert;
                    this.ls_MinWert.Text = Lokalisierung.Properties.Resources.Labels_MinWert;
                    this.ls_Einheit1.Text = Lokalisierung.Lokalisierung.Einheiten.GetString(priv_i64_MinMaxEinheit);
                    this.ls_Einheit2.Text = Lokalisierung.Lokalisierung.Einheiten.GetString(priv_i64_MinMaxEinheit);
                    this.cb_GrenzenAusDatenbank.Text = Lokalisierung.Properties.Resources.Labels_AnzeigeBereichAusDatenbankVerwenden;
                };

                // InvokeRequired is true when called from a thread other than the one that created
                // the control's handle. BeginInvoke only queues the delegate and returns, so the
                // texts may not be updated yet when UpdateUI returns.
                if (this.InvokeRequired)
                {
                    // We're not in the UI thread, so we need to call BeginInvoke
                    this.BeginInvoke(mi);
                }
                else
                {
                    // We're in the UI thread, so no need to invoke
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
        /// Gibt die Einheit für die Min-/Max-Werte an
        /// </summary>
        public long MinMaxEinheit
        {
            get { return priv_i64_MinMaxEinheit; }
            set
            {
                // Unlike UpdateUI, this setter writes the labels directly without checking
                // InvokeRequired, so it should be called on the UI thread.
                priv_i64_MinMaxEinheit = value;
                this.ls_Einheit1.Text = Lokalisierung.Lokalisierung.Einheiten.GetString(priv_i64_MinMaxEinheit);
                this.ls_Einheit2.Text = Lokalisierung.Lokalisierung.Einheiten.GetString(priv_i64_MinMaxEinheit);
            }
        }

        /// <summary>
        /// Setzt den Zugeordneten Kanal
        /// </summary>
        public KanalBeschreibung.KanalBeschreibung.Kanal ZugewiesenerKanal
        {
            set
            {
                // value is dereferenced on the next line, so it must not be null. If the channel
                // has no AnzeigeEinheit, the previous unit code stays.
                priv_ZugewiesenerKanal = value;

                if (value.AnzeigeEinheit != null)
                    priv_i64_MinMaxEinheit = (long)priv_ZugewiesenerKanal.AnzeigeEinheit;

                // Only the captions are refreshed here; the min/max boxes are filled from this
                // channel only when the checkbox next changes to checked.
                UpdateUI();
            }
        }

        //######################################################################################################
        #endregion
        //######################################################################################################

        //######################################################################################################
        #region Methoden
        //######################################################################################################

        /// <summary>
        /// Erzeugt ein neues MinMaxAnzeige-Control
        /// </summary>
        public uc_MinMaxAnzeige()
        {
            // Must come first, because the control fields below are created here.
            InitializeComponent();

            priv_i64_MinMaxEinheit = 0;

            // Repeats the designer's defaults: the checkbox starts checked, and both boxes are
            // disabled with their fallback values.
            this.cb_GrenzenAusDatenbank.Enabled = true;
            this.tb_MaxWert.Text = "9999";
            this.tb_MaxWert.Enabled = false;
            this.tb_MinWert.Text = "-1999";
            this.tb_MinWert.Enabled = false;
            
            // Subscribed after the defaults are set, so the designer's Checked = true assignment
            // does not raise this handler during construction.
            cb_GrenzenAusDatenbank.CheckedChanged += new EventHandler(cb_GrenzenAusDatenbank_CheckedChanged);

            UpdateUI();
        }

        void cb_GrenzenAusDatenbank_CheckedChanged(object sender, EventArgs e)
        {
            // Manual entry is allowed only while stored bounds are not used.
            this.tb_MaxWert.Enabled = !this.cb_GrenzenAusDatenbank.Checked;
            this.tb_MinWert.Enabled = !this.cb_GrenzenAusDatenbank.Checked;

            // Unchecking leaves the current texts in place, so manual editing starts from the last
            // shown values. Each bound is copied only if the channel has one; a missing bound
            // keeps the previous text.
            if (this.cb_GrenzenAusDatenbank.Checked && priv_ZugewiesenerKanal != null)
            {
                if (priv_ZugewiesenerKanal.AnzeigeBereichMaxWert != null)
                    this.tb_MaxWert.Text = priv_ZugewiesenerKanal.AnzeigeBereichMaxWert.Value.ToString();
                if (priv_ZugewiesenerKanal.AnzeigeBereichMinWert != null)
                    this.tb_MinWert.Text = priv_ZugewiesenerKanal.AnzeigeBereichMinWert.Value.ToString();
            }
        }

        public bool GrenzenAusDatenbank
        {
            get
            {
                // If reading the checkbox fails, the error is reported and false is returned.
                bool b = false;
                try
                {
                    b = this.cb_GrenzenAusDatenbank.Checked;
                }
                catch (Exception ex)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(
                        null,
                        this.GetType(),
                        System.Reflection.MethodInfo.GetCurrentMethod(),
                        ex, false);
                }
                return b;
            }
            set
            {
                // CheckBox raises CheckedChanged only when the state actually changes, so setting
                // the same value again does not reload the bounds.
                this.cb_GrenzenAusDatenbank.Checked = value;
            }
        }

        public double MaxWert
        {
            get
            {
                double d = 9999;
                try
                {
                    // Parses with the thread's current culture, as set through Sprache. Empty or
                    // non-numeric text, such as "abc", throws; the error is reported and the
                    // getter returns 9999.
                    d = Double.Parse(this.tb_MaxWert.Text);
                }
                catch (Exception ex)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(
                        null,
                        this.GetType(),
                        System.Reflection.MethodInfo.GetCurrentMethod(),
                        ex, false);
                    d = 9999;
                }
                return d;
            }
            set
            {
                try
                {
                    // Formats with the current culture, so the getter reads the text back
                    // correctly only under the same culture.
                    this.tb_MaxWert.Text = Convert.ToString(value);
                }
                catch (Exception ex)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(
                        null,
                        this.GetType(),
                        System.Reflection.MethodInfo.GetCurrentMethod(),
                        ex, false);
                }
            }
        }

        public double MinWert
        {
            get
            {
                double d = -1999;
                try
                {
                    // Same handling as MaxWert: text that cannot be parsed is reported, and the
                    // getter returns -1999.
                    d = Double.Parse(this.tb_MinWert.Text);
                }
                catch (Exception ex)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(
                        null,
                        this.GetType(),
                        System.Reflection.MethodInfo.GetCurrentMethod(),
                        ex, false);
                    d = -1999;
                }
                return d;
            }
            set
            {
                try
                {
                    // Writes the text even while the box is disabled; a later change of the
                    // checkbox to checked overwrites it with the channel's minimum, if the channel
                    // has one.
                    this.tb_MinWert.Text = Convert.ToString(value);
                }
                catch (Exception ex)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(
                        null,
                        this.GetType(),
                        System.Reflection.MethodInfo.GetCurrentMethod(),
                        ex, false);
                }
            }
        }


        //######################################################################################################
        #endregion
        //######################################################################################################
    }
}
