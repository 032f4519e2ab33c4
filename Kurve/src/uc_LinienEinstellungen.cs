/*
 * Lets the user choose the line color, symbol color, line style and symbol style of one curve.
 * Colors live in private fields and are shown as the back color of two clickable panels, which
 * open color dialogs through a shared click handler. The style combo boxes stay empty until
 * Sprache is set, because UpdateUI fills them with localized texts and then reapplies the stored
 * style indices. Callers should set Sprache before expecting the combo boxes to show a selection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using System.Reflection;

using FehlerBerichtErstattung;
using WerteTypen;

namespace Kurve
{
    public partial class uc_LinienEinstellungen : UserControl
    {
        public uc_LinienEinstellungen()
        {
            // Fields are set before InitializeComponent so the panels can show the defaults right
            // after the controls exist.
            priv_i16_SymbolStilIndex = 0;
            priv_i16_LinienStilIndex = 0;
            priv_clr_LinienFarbe = Color.Blue;
            priv_clr_SymbolFarbe = Color.Red;

            InitializeComponent();

            p_LinienFarbe.BackColor = priv_clr_LinienFarbe;
            p_SymbolFarbe.BackColor = priv_clr_SymbolFarbe;

        }

        public Color LinienFarbe
        {
            get
            {
                return priv_clr_LinienFarbe;
            }
            set
            {
                // Only a changed color repaints the panel; setting the same color does nothing.
                if (priv_clr_LinienFarbe != value)
                {
                    priv_clr_LinienFarbe = value;
                    p_LinienFarbe.BackColor = priv_clr_LinienFarbe;
                }
            }
        }
        public Color SymbolFarbe
        {
            get
            {
                return priv_clr_SymbolFarbe;
            }
            set
            {
                if (priv_clr_SymbolFarbe != value)
                {
                    priv_clr_SymbolFarbe = value;
                    p_SymbolFarbe.BackColor = priv_clr_SymbolFarbe;
                }
            }
        }
        public CultureInfo Sprache
        {
            set
            {
                try
                {
                    // This changes the culture of the whole calling thread, including number and
                    // date formatting, not just this control.
                    Thread.CurrentThread.CurrentUICulture = value;
                    Thread.CurrentThread.CurrentCulture = value;
                    UpdateUI();
                }
                catch (Exception ex)
                {
                    // Failures are passed to the error reporter instead of being thrown to the
                    // caller.
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodInfo.GetCurrentMethod(), ex);
                }
            }
            get
            {
                return Thread.CurrentThread.CurrentUICulture;
            }
        }
        
        private void UpdateUI()
        {
            try
            {
                // The texts are added in the same order as the index mapping of the LinienStil and
                // SymbolStil properties, e.g. index 2 is Punkt for lines and Kreis for symbols.
                MethodInvoker invoker = new MethodInvoker(() =>
                {
                    //UI einstellen
                    ls_LinienFarbe.Text = Lokalisierung.Properties.Resources.Labels_LinienFarbe;
                    ls_SymbolStil.Text = Lokalisierung.Properties.Resources.Labels_SymbolStil;
                    ls_LinienStil.Text = Lokalisierung.Properties.Resources.Labels_LinienStil;
                    ls_SymbolFarbe.Text = Lokalisierung.Properties.Resources.Labels_SymbolFarbe;

                    // Clearing the items drops the selection, so the stored indices are reapplied
                    // after refilling.
                    cb_LinienStil.Items.Clear(); 
                    cb_LinienStil.Items.AddRange(new String[] { Lokalisierung.Properties.Resources.Labels_Fest, Lokalisierung.Properties.Resources.Labels_Strich, Lokalisierung.Properties.Resources.Labels_Punkt, Lokalisierung.Properties.Resources.Labels_StrichPunkt });
                    cb_SymbolStil.Items.Clear();
                    cb_SymbolStil.Items.AddRange(new String[] { Lokalisierung.Properties.Resources.Labels_Kreuz, Lokalisierung.Properties.Resources.Labels_Punkt, Lokalisierung.Properties.Resources.Labels_Kreis, Lokalisierung.Properties.Resources.Labels_Keines });

                    cb_SymbolStil.SelectedIndex = priv_i16_SymbolStilIndex;
                    cb_LinienStil.SelectedIndex = priv_i16_LinienStilIndex;
                });

                if (InvokeRequired)
                {
                    // BeginInvoke queues the update on the UI thread and returns at once, so the
                    // catch below only covers the direct call.
                    BeginInvoke(invoker);
                }
                else
                {
                    invoker();
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodInfo.GetCurrentMethod(), ex);
            }
        }


        private void p_Farbe_Click(object sender, EventArgs e)
        {
            // One handler serves both panels and tells them apart by control name.
            if (sender.GetType() == typeof(Panel))
            {
                var pan = sender as Panel;
                if (pan.Name == p_LinienFarbe.Name)
                {
                    // The dialog opens on the current color; only OK applies the new one through
                    // the property, which repaints the panel.
                    cd_LinienFarbe.Color = priv_clr_LinienFarbe;
                    if (cd_LinienFarbe.ShowDialog() == DialogResult.OK)
                    {
                        LinienFarbe = cd_LinienFarbe.Color;
                    }
                }
                else if (pan.Name == p_SymbolFarbe.Name)
                {
                    cd_SymbolFarbe.Color = priv_clr_SymbolFarbe;
                    if (cd_SymbolFarbe.ShowDialog() == DialogResult.OK)
                    {
                        SymbolFarbe = cd_SymbolFarbe.Color;
                    }
                }
            }
        }
    }
}
