/*
 * Shows one channel's display settings: a label for the measurement type, two text boxes for the
 * range minimum and maximum, and a label for the unit. Assigning `Kanal` stores the unit and
 * measurement-type codes and fills or hides the range boxes. It then calls `UpdateUI`, which sets
 * the localized captions and hands off to `UpdateEinheitenTexte` for the unit and measurement-type
 * texts. Text updates happen only while the control is visible, and the unit texts also wait until
 * it has been shown once. Calls from other threads are moved onto the UI thread with
 * `BeginInvoke`, and exceptions are passed to `FehlerBerichtErstattung.Erzeugen`.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Globalization;
using Lokalisierung;
using KanalBeschreibung;
using FehlerBerichtErstattung;

using WerteTypen;

namespace GUIModulKonfiguration
{
    public partial class uc_AnzeigeInformation : UserControl
    {
        #region private variable

        /// <summary>
        /// Set only when a non-null channel is assigned, so assigning null keeps the previous
        /// channel and its displayed values.
        /// </summary>
        private KanalBeschreibung.KanalBeschreibung.Kanal priv_Kanal;
        /// <summary>
        /// Raw code copied from the channel; it keeps its previous value (0 at first) when the
        /// channel's unit is null, and is cast to the localized unit enum when texts are built.
        /// </summary>
        private Int64 priv_i64_AnzeigeEinheit;
        private Int64 priv_i64_AnzeigeMessart;
        /// <summary>
        /// Becomes true the first time the control turns visible and is never reset, so hiding the
        /// control later does not block unit-text updates.
        /// </summary>
        private Boolean priv_b_Initialized;

        #endregion private variable

        #region Konstruktoren

        public uc_AnzeigeInformation()
        {
          priv_b_Initialized = false;
          InitializeComponent();
          // The range boxes start read-only; only `AnzeigeÄnderungenErlaubt` enables them.
          tb_AnzeigeBereichMin.Enabled = false;
          tb_AnzeigeBereichMax.Enabled = false;
        }

        #endregion

        #region Eigenschaften

        public KanalBeschreibung.KanalBeschreibung.Kanal Kanal
        {
            get { return priv_Kanal; }
            set
            {
                // All reads of the channel and writes to controls sit in this delegate so they run
                // on the UI thread; after a cross-thread assignment the getter may still return
                // the old channel until the queued delegate has run.
                MethodInvoker InvokeAnzeigeKonfig = delegate
                {
                    if (value != null)
                    {
                        priv_Kanal = value;
                        if (priv_Kanal.AnzeigeEinheit != null)
                        {
                            priv_i64_AnzeigeEinheit = (Int64)priv_Kanal.AnzeigeEinheit;
                        }
                        if ( priv_Kanal.AnzeigeMessart != null)
                        {
                            priv_i64_AnzeigeMessart = (Int64)priv_Kanal.AnzeigeMessart;
                        }
                        // A missing minimum hides the box only when the channel reports an error
                        // code for it; with a null value and error code 0 the box keeps its
                        // earlier text and visibility.
                        if ( priv_Kanal.AnzeigeBereichMinWert != null)
                        {
                            tb_AnzeigeBereichMin.Text = priv_Kanal.AnzeigeBereichMinWert.Value.ToString(priv_Kanal.ZahlenFormat);
                            tb_AnzeigeBereichMin.Visible = true;
                        }
                        else if (priv_Kanal.FehlerCode(WerteTyp.eAnzeigeMin) != 0)
                        {
                            tb_AnzeigeBereichMin.Visible = false;
                        }
                        if (priv_Kanal.AnzeigeBereichMaxWert != null)
                        {
                            tb_AnzeigeBereichMax.Text = priv_Kanal.AnzeigeBereichMaxWert.Value.ToString(priv_Kanal.ZahlenFormat);
                            tb_AnzeigeBereichMax.Visible = true;
                        }
                        else if (priv_Kanal.FehlerCode(WerteTyp.eAnzeigeMax) != 0)
                        {
                            tb_AnzeigeBereichMax.Visible = false;
                        }
                        UpdateUI();
                    }
                };
                // Only exceptions raised while calling or queueing the delegate reach this catch;
                // a delegate queued with `BeginInvoke` throws later on the UI thread.
                try
                {
                    if (this.InvokeRequired)
                    {
                        this.BeginInvoke(InvokeAnzeigeKonfig);
                    }
                    else
                    {
                        InvokeAnzeigeKonfig();
                    }
                }
                catch (Exception ex)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(),
                                              System.Reflection.MethodInfo.GetCurrentMethod(), ex);
                }
            }
        }

        public System.Globalization.CultureInfo Sprache
        {
            get { return Lokalisierung.Lokalisierung.Sprache; }
            // The assigned culture is not stored; the setter only re-reads the resource texts, and
            // the getter always reports the global `Lokalisierung.Sprache`.
            set { UpdateUI(); }
        }

        private void UpdateUI()
        {
            MethodInvoker UpdaterInvokeUI = delegate
            {
                gb_AnzeigeInformation.Text = Lokalisierung.Properties.Resources.Labels_AnzeigeInformationen;
                ls_AnzeigeBereichVon.Text = Lokalisierung.Properties.Resources.Labels_Von;
                ls_AnzeigeBereichBis.Text = "...";
                UpdateEinheitenTexte();
            };
            try
            {
                // While hidden, nothing is refreshed; the `VisibleChanged` handler calls
                // `UpdateUI` again once the control is shown.
                if (Visible)
                {
                    if (InvokeRequired)
                    {
                        BeginInvoke(UpdaterInvokeUI);
                    }
                    else
                    {
                        UpdaterInvokeUI();
                    }
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(),
                                          System.Reflection.MethodInfo.GetCurrentMethod(), ex);
            }
        }

        private void UpdateEinheitenTexte()
        {
            if (priv_b_Initialized && Visible)
            {
                MethodInvoker UpdateEinheitenTexteInvoke = delegate
                {
                    Int64 i64_FehlerCode = 0;
                    try
                    {
                        // If no channel has been assigned yet, `Kanal` is null, this call throws,
                        // and the catch shows "?".
                        i64_FehlerCode = Kanal.FehlerCode(WerteTyp.eAnzeigeEinheit);
                        if (i64_FehlerCode == 0)
                        {
                            // The stored code is cast directly, so for example code 3 selects the
                            // enum member whose value is 3.
                            Lokalisierung.Lokalisierung.Einheiten._enum eEinheit = (Lokalisierung.Lokalisierung.Einheiten._enum)priv_i64_AnzeigeEinheit;
                            l_AnzeigeEinheit.Text = Lokalisierung.Lokalisierung.Einheiten.GetString(eEinheit);
                            l_AnzeigeEinheit.Visible = true;
                        }
                        else
                        {
                            // An error on the unit hides its label, while an error on the
                            // measurement type, below, shows the localized error text instead.
                            l_AnzeigeEinheit.Visible = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(),
                                                  System.Reflection.MethodInfo.GetCurrentMethod(), ex, false);
                        l_AnzeigeEinheit.Text = "?";
                        l_AnzeigeEinheit.Visible = true;
                    }
                    // Messart
                    try
                    {
                        i64_FehlerCode = Kanal.FehlerCode(WerteTyp.eAnzeigeMessart);
                        if (i64_FehlerCode == 0)
                        {
                            Lokalisierung.Lokalisierung.Messarten._enum eMessart = (Lokalisierung.Lokalisierung.Messarten._enum) 
                                priv_i64_AnzeigeMessart;
                            l_AnzeigeMessart.Text = Lokalisierung.Lokalisierung.Messarten.GetString(eMessart);
                        }
                        else
                        {
                            // The error code itself selects the message, so each nonzero code
                            // gives its own text in place of the measurement type.
                            l_AnzeigeMessart.Text = Lokalisierung.Lokalisierung.FehlerMeldungen.GetText(i64_FehlerCode);
                        }
                    }
                    catch (Exception ex)
                    {
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(),
                                                  System.Reflection.MethodInfo.GetCurrentMethod(), ex, false);
                        l_AnzeigeMessart.Text = "?";
                    }
                };
                // Queued even on the UI thread, so these labels change after the current message
                // has been handled, later than the captions set in `UpdateUI`.
                this.BeginInvoke(UpdateEinheitenTexteInvoke);
            }
        }

        #endregion

        #region Eigenschaften
        
        public Boolean AnzeigeÄnderungenErlaubt 
        {
            // Reports true only when both range boxes are enabled; the setter always changes them
            // together.
            get { return tb_AnzeigeBereichMin.Enabled && tb_AnzeigeBereichMax.Enabled; }
            set 
            {
              MethodInvoker InvokeAnzeigeÄnderung = delegate
              {
                  tb_AnzeigeBereichMin.Enabled = value;
                  tb_AnzeigeBereichMax.Enabled = value;
              };
              if (this.InvokeRequired)
              {
                  this.BeginInvoke(InvokeAnzeigeÄnderung);
              }
              else
              {
                  InvokeAnzeigeÄnderung();
              }
            }
        }

        public Double AnzeigeBereichMin 
        {
            // Parses with the current culture, as `ToString(ZahlenFormat)` did when writing. For
            // example, "12,5" under German culture gives 12.5. Empty or non-numeric text throws
            // `FormatException`.
            get { return Convert.ToDouble(tb_AnzeigeBereichMin.Text); } 
        }

        public Double AnzeigeBereichMax 
        {
            get { return Convert.ToDouble(tb_AnzeigeBereichMax.Text); } 
        }

        /// <summary>
        /// Last code taken from a channel, or 0 if no channel with a unit has been assigned.
        /// </summary>
        public Int64 AnzeigeEinheit 
        {
            get { return priv_i64_AnzeigeEinheit; }
        }

        public Int64 AnzeigeMessart 
        {
            get { return priv_i64_AnzeigeMessart; }
        }
        
        #endregion

        #region Methoden

        /// <summary>
        /// User Control evt. initialisieren der Einheiten
        /// </summary>
        private void uc_AnzeigeInformation_VisibleChanged(object sender, EventArgs e)
        {
            // Only becoming visible matters; this is the point where pending texts from earlier
            // hidden updates get applied.
            if (this.Visible)
            {
                priv_b_Initialized = true;
                UpdateUI();
            }
        }

        #endregion
    }
}
