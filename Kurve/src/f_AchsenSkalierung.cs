/*
 * A dialog for diagram settings that shows two axis-scaling controls and a changing list of
 * per-curve line-settings controls, and lets callers read and write them through pass-through
 * properties and index-based get/set methods. Setting AnzahlDerKurven rebuilds the curve controls
 * and their table rows, and setting AnzahlDerYAchsen switches which axes are visible. Setting
 * Sprache changes the calling thread's cultures, after which UpdateUI writes localized texts and
 * the culture into the tabs, the OK button, both axes and every curve control. The index-based
 * methods only act on curves once AnzahlDerKurven has created them; before that, the getters
 * return fixed defaults.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using WerteTypen;
using System.Threading;
using System.Globalization;
using System.Reflection;

using FehlerBerichtErstattung;

namespace Kurve
{
    public partial class f_AchsenSkalierung : Form
    {
        /// <summary>
        /// Starts at 0 while the constructor hides both axes, so no axis shows until a different
        /// count is set.
        /// </summary>
        private short priv_i16_AnzahlDerYAchsen;
        /// <summary>
        /// Curve controls in curve order; list index i is also row i of tlp_LinienEinstellungen,
        /// and its Count bounds every index-based method below.
        /// </summary>
        private ArrayList priv_arr_KurvenEinstellungen;
        private short priv_i16_AnzahlDerKurven;

        public short AnzahlDerYAchsen
        {
            get
            {
                return this.priv_i16_AnzahlDerYAchsen;
            }
            set
            {
                // Setting the current value again does nothing, so assigning 0 right after
                // construction leaves both axes hidden.
                if (value != priv_i16_AnzahlDerYAchsen)
                {
                    priv_i16_AnzahlDerYAchsen = value;

                    // Only exactly 1 hides the secondary axis; any other changed value, such as 2
                    // or also 0 after a 1, shows both axes.
                    if (priv_i16_AnzahlDerYAchsen == 1)
                    {
                        PrimäreAchse.Visible = true;
                        SekundäreAchse.Visible = false;
                    }
                    else
                    {
                        PrimäreAchse.Visible = true;
                        SekundäreAchse.Visible = true;
                    }
                }
                                                        
            }
        }

        public short AnzahlDerKurven
        {
            get
            {
                return this.priv_i16_AnzahlDerKurven;
            }
            set
            {
                // Only a changed count rebuilds; any change discards all existing curve controls
                // together with their colours, styles and labels.
                if (value != priv_i16_AnzahlDerKurven)
                {
                    try
                    {
                        // List, table controls and row styles are emptied together, so rows from
                        // an earlier, larger count cannot stay behind.
                        this.priv_arr_KurvenEinstellungen.Clear();
                        this.tlp_LinienEinstellungen.Controls.Clear();
                        this.tlp_LinienEinstellungen.RowStyles.Clear();

                        this.priv_i16_AnzahlDerKurven = value;

                        // One 70-pixel row per curve plus one filler row; for example 3 curves
                        // give RowCount 4, with rows 0 to 2 fixed and row 3 taking the remaining
                        // height.
                        this.tlp_LinienEinstellungen.RowCount = value + 1;

                        for (short i = 0; i < value; i++)
                        {
                            this.tlp_LinienEinstellungen.RowStyles.Add(new RowStyle(SizeType.Absolute, 70));

                            // Each new control takes the current culture and is named "Kurve" for
                            // index 0 and "Kurve" plus the index after that, e.g. "Kurve2" for i =
                            // 2; there is no "Kurve0".
                            this.priv_arr_KurvenEinstellungen.Add(new uc_LinienEinstellungen());

                            ((uc_LinienEinstellungen)this.priv_arr_KurvenEinstellungen[i]).Sprache = this.Sprache;

                            //Name der Kurve
                            if (i == 0)
                            {
                                ((uc_LinienEinstellungen)this.priv_arr_KurvenEinstellungen[i]).Name = "Kurve";   
                            }
                            else
                            {
                                ((uc_LinienEinstellungen)this.priv_arr_KurvenEinstellungen[i]).Name = "Kurve" + i.ToString();
                            }
                           

                            ((uc_LinienEinstellungen)this.priv_arr_KurvenEinstellungen[i]).Dock = DockStyle.Fill;
                            // Column 0, row i, so table row and list index stay the same for each
                            // curve.
                            this.tlp_LinienEinstellungen.Controls.Add((uc_LinienEinstellungen)this.priv_arr_KurvenEinstellungen[i], 0, i);
                        }

                        // Added after the loop so the Percent row is the last one and takes up the
                        // space left below the curve rows.
                        this.tlp_LinienEinstellungen.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
                    }
                    catch (Exception e)
                    {
                        // The error is reported and not thrown again, so the setter returns
                        // normally even if the rebuild stopped partway.
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), e);
                    }
                }

            }
        }

        /// <summary>
        /// Sets the label of one curve; an index at or above the number of curves is ignored.
        /// </summary>
        public void KurvenBenennung(short in_i16_Index, string in_str_LinienBezeichnung)
        {
            if (in_i16_Index < this.priv_arr_KurvenEinstellungen.Count)
            {
                ((uc_LinienEinstellungen)this.priv_arr_KurvenEinstellungen[in_i16_Index]).LinienBezeichnung = in_str_LinienBezeichnung;   
            }
            
        }

        /// <summary>
        /// Returns blue when no curve control exists at the index, for example before
        /// AnzahlDerKurven was set.
        /// </summary>
        public Color LinienFarbe(short in_i16_Index)
        {
            if (in_i16_Index < this.priv_arr_KurvenEinstellungen.Count)
            {
                return ((uc_LinienEinstellungen)this.priv_arr_KurvenEinstellungen[in_i16_Index]).LinienFarbe; 
            }
            else
            {
                return Color.Blue;
            }
        }

        /// <summary>
        /// Index at or above the curve count is ignored without notice, as in every setter of this
        /// group.
        /// </summary>
        public void LinienFarbe(short in_i16_Index, Color in_LinienFarbe)
        {
            if (in_i16_Index < this.priv_arr_KurvenEinstellungen.Count)
            {
                ((uc_LinienEinstellungen)this.priv_arr_KurvenEinstellungen[in_i16_Index]).LinienFarbe = in_LinienFarbe;
            }
        }

        /// <summary>
        /// Returns red when no curve control exists at the index.
        /// </summary>
        public Color SymbolFarbe(short in_i16_Index)
        {
            if (in_i16_Index < this.priv_arr_KurvenEinstellungen.Count)
            {
                return ((uc_LinienEinstellungen)this.priv_arr_KurvenEinstellungen[in_i16_Index]).SymbolFarbe;
            }
            else
            {
                return Color.Red;   
            }
        }

        public void SymbolFarbe(short in_i16_Index, Color in_SymbolFarbe)
        {
            if (in_i16_Index < this.priv_arr_KurvenEinstellungen.Count)
            {
                ((uc_LinienEinstellungen)this.priv_arr_KurvenEinstellungen[in_i16_Index]).SymbolFarbe = in_SymbolFarbe;   
            }
        }

        /// <summary>
        /// Falls back to a solid line when the index has no curve control.
        /// </summary>
        public e_LinienStil LinienStil(short in_i16_Index)
        {
            if (in_i16_Index < this.priv_arr_KurvenEinstellungen.Count)
            {
                return ((uc_LinienEinstellungen)this.priv_arr_KurvenEinstellungen[in_i16_Index]).LinienStil;
            }
            else
            {
                return e_LinienStil.Durchgezogen;   
            }
        }

        public void LinienStil(short in_i16_Index, e_LinienStil in_LinienStil)
        {
            if (in_i16_Index < this.priv_arr_KurvenEinstellungen.Count)
            {
                ((uc_LinienEinstellungen)this.priv_arr_KurvenEinstellungen[in_i16_Index]).LinienStil = in_LinienStil;   
            }
        }

        /// <summary>
        /// Falls back to the cross symbol when the index has no curve control.
        /// </summary>
        public e_SymbolStil SymbolStil(short in_i16_Index)
        {
            if (in_i16_Index < this.priv_arr_KurvenEinstellungen.Count)
            {
                return ((uc_LinienEinstellungen)this.priv_arr_KurvenEinstellungen[in_i16_Index]).SymbolStil;
            }
            else
            {
                return e_SymbolStil.Kreuz;   
            }
        }

        public void SymbolStil(short in_i16_Index, e_SymbolStil in_SymbolStil)
        {
            if (in_i16_Index < this.priv_arr_KurvenEinstellungen.Count)
            {
                ((uc_LinienEinstellungen)this.priv_arr_KurvenEinstellungen[in_i16_Index]).SymbolStil = in_SymbolStil;   
            }
        }

        /// <summary>
        /// This property and the ones after it pass straight through to the primary axis control,
        /// with no checks of their own.
        /// </summary>
        public string PrimäreAchsenBenennung
        {
            get
            {
                return this.PrimäreAchse.AchsenBezeichnung;
            }
            set
            {
                this.PrimäreAchse.AchsenBezeichnung = value;
            }
        }

        public int PrimäreAchsenEinheit
        {
            get
            {
                return this.PrimäreAchse.EinheitenCode;
            }
            set
            {
                this.PrimäreAchse.EinheitenCode = value;
            }

        }

        public double PrimäreAchsenMaximum
        {
            get
            {
                return this.PrimäreAchse.AnzeigeBereichMaximum;
            }
            set
            {
                this.PrimäreAchse.AnzeigeBereichMaximum = value;
            }
        }

        public double PrimäreAchsenMinumum
        {
            get
            {
                return this.PrimäreAchse.AnzeigeBereichMinimum;
            }
            set
            {
                this.PrimäreAchse.AnzeigeBereichMinimum = value;
            }
        }

        public double PrimäreAchsenGrenzwertMaximum
        {
            get
            {
                return this.PrimäreAchse.GrenzBereichMaximum;
            }
            set
            {
                this.PrimäreAchse.GrenzBereichMaximum = value;
            }
        }

        public double PrimäreAchsenGrenzwertMinumum
        {
            get
            {
                return this.PrimäreAchse.GrenzBereichMinimum;
            }
            set
            {
                this.PrimäreAchse.GrenzBereichMinimum = value;
            }
        }


        /// <summary>
        /// Read-only; any exception from the axis control is reported to the caller as false.
        /// </summary>
        public bool PrimäreAchseGrenzwertAktiv
        {
            get
            {
                try
                {
                    return this.PrimäreAchse.GrenzbereichAktiv;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Passes through to the secondary axis control and works whether or not that axis is
        /// currently visible.
        /// </summary>
        public string SekundäreAchsenBenennung
        {
            get
            {
                return this.SekundäreAchse.AchsenBezeichnung;
            }
            set
            {
                this.SekundäreAchse.AchsenBezeichnung = value;
            }
        }

        public int SekundäreAchsenEinheit
        {
            get
            {
                return this.SekundäreAchse.EinheitenCode;
            }
            set
            {
                this.SekundäreAchse.EinheitenCode = value;
            }

        }

        public double SekundäreAchsenMaximum
        {
            get
            {
                return this.SekundäreAchse.AnzeigeBereichMaximum;
            }
            set
            {
                this.SekundäreAchse.AnzeigeBereichMaximum = value;
            }
        }

        public double SekundäreAchsenMinumum
        {
            get
            {
                return this.SekundäreAchse.AnzeigeBereichMinimum;
            }
            set
            {
                this.SekundäreAchse.AnzeigeBereichMinimum = value;
            }
        }


        public bool SekundäreAchseGrenzwertAktiv
        {
            get
            {
                try
                {
                    return this.SekundäreAchse.GrenzbereichAktiv;
                }
                catch
                {
                    return false;
                }
            }
        }

        public double SekundäreAchsenGrenzwertMaximum
        {
            get
            {
                return this.SekundäreAchse.GrenzBereichMaximum;
            }
            set
            {
                this.SekundäreAchse.GrenzBereichMaximum = value;
            }
        }

        public double SekundäreAchsenGrenzwertMinumum
        {
            get
            {
                return this.SekundäreAchse.GrenzBereichMinimum;
            }
            set
            {
                this.SekundäreAchse.GrenzBereichMinimum = value;
            }
        }

        /// <summary>
        /// InitializeComponent must come first, because it creates the axis controls that the next
        /// lines hide.
        /// </summary>
        public f_AchsenSkalierung()
        {
            InitializeComponent();
            // Created here so the curve count setter and the index-based methods have a list to
            // use.
            this.priv_arr_KurvenEinstellungen = new ArrayList();
            this.PrimäreAchse.Visible = false;
            this.SekundäreAchse.Visible = false;
        }

        /// <summary>
        /// Not stored in the form; the getter reads the UI culture of whichever thread reads it.
        /// </summary>
        public CultureInfo Sprache
        {
            get
            {
                return Thread.CurrentThread.CurrentUICulture;
            }
            set
            {
                try
                {
                    // Both the UI culture and the formatting culture are set on the calling thread
                    // before the texts are refreshed.
                    Thread.CurrentThread.CurrentUICulture = value;
                    Thread.CurrentThread.CurrentCulture = value;

                    this.UpdateUI();
                }
                catch (Exception e)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), e);
                }

            }
        }

        /// <summary>
        /// Refreshes every visible text and passes the culture on to the child controls, running on
        /// the form's UI thread.
        /// </summary>
        private void UpdateUI()
        {
            try
            {
                // Holds all updates in one delegate so the same code can run right away or be
                // queued to the UI thread.
                MethodInvoker di_ErzeugeFormular = delegate()
                {
                    this.Text = Lokalisierung.Properties.Resources.Labels_DiagrammEinstellungen;

                    this.tp_AchsenEinstellungen.Text = Lokalisierung.Properties.Resources.Labels_AchsenEinstellungen;
                    this.tp_KurvenEinstellungen.Text = Lokalisierung.Properties.Resources.Labels_KurvenEinstellungen;

                    this.btn_OK.Text = Lokalisierung.Properties.Resources.Labels_OK;

                    // The axes get the culture that Sprache reads on the thread running this
                    // delegate.
                    this.PrimäreAchse.Sprache = this.Sprache;
                    this.SekundäreAchse.Sprache = this.Sprache;

                    // Passes the culture to each existing curve control; curve controls created
                    // later take it in the AnzahlDerKurven setter.
                    if (this.priv_arr_KurvenEinstellungen != null)
                    {
                        if (this.priv_arr_KurvenEinstellungen.Count > 0)
                        {
                            foreach (object o in this.priv_arr_KurvenEinstellungen)
                            {
                                ((uc_LinienEinstellungen)o).Sprache = this.Sprache;
                            }
                        }
                    }
                };

                // From another thread the update is queued with BeginInvoke and runs later on the
                // UI thread, where this.Sprache returns that thread's culture.
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(di_ErzeugeFormular);
                }
                else
                {
                    di_ErzeugeFormular();
                }
            }
            catch (Exception e)
            {
                // Exceptions thrown while running or queuing the update are reported and not
                // thrown again.
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), e);
            }

        }

    }
}
