/*
 * A WinForms user control that shows one channel's measurement info: the measurement kind on the
 * top row, and the range minimum, range maximum and unit on the second row. Assigning Kanal stores
 * the channel's unit and kind codes, fills the range boxes, then calls UpdateUI. UpdateUI sets the
 * localized captions and calls UpdateEinheitenTexte, which turns the stored codes into localized
 * texts. Each UI change goes through a MethodInvoker that is queued with BeginInvoke when called
 * off the UI thread. The unit and kind labels are only refreshed once the control has first become
 * visible, so a channel assigned earlier is rendered on first show.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Reflection;
using System.Windows.Forms;
using WerteTypen;
using FehlerBerichtErstattung;
using Lokalisierung;
using KanalBeschreibung;
using Fehler = FehlerBerichtErstattung.FehlerBerichtErstattung;

namespace GUIModulKonfiguration
{
    public class uc_MessInformation : UserControl
    {
        /// <summary>
        /// Stays null until a non-null channel is assigned, and is written inside the delegate, so
        /// only on the UI thread.
        /// </summary>
        private KanalBeschreibung.KanalBeschreibung.Kanal priv_Kanal = null;

        private IContainer components = null;

        public KanalBeschreibung.KanalBeschreibung.Kanal Kanal
        {
            get { return priv_Kanal; }
            set
            {
                try
                {
                    // Assigning null is ignored, so the previous channel and its texts stay on
                    // screen.
                    if (value != null)
                    {
                        // Field writes and control updates run together in one delegate on the UI
                        // thread.
                        MethodInvoker mi = delegate
                        {
                            priv_Kanal = value;
                            // Both codes are nullable; when one is null, the previously stored
                            // code is kept.
                            if (priv_Kanal.MessEinheit != null)
                                priv_i64_MessEinheit = (long)priv_Kanal.MessEinheit;
                            if (priv_Kanal.MessMessart != null)
                                priv_i64_MessMessart = (long)priv_Kanal.MessMessart;


                            // If the value is null but its error code is 0, neither branch runs
                            // and the box keeps its previous text and visibility.
                            if(priv_Kanal.MessBereichMinWert != null)
                            {
                                // Formatted with the channel's own format string in the current
                                // culture, e.g. "F2" turns 0.5 into "0.50" under an English
                                // culture.
                                tb_MessBereichMin.Text = priv_Kanal.MessBereichMinWert.Value.ToString(priv_Kanal.ZahlenFormat);
                                tb_MessBereichMin.Visible = true;
                            }
                            else if (priv_Kanal.FehlerCode(WerteTyp.MessbereichMinimum) != 0)
                            {
                                tb_MessBereichMin.Visible = false;
                            }
                            if (priv_Kanal.MessBereichMaxWert != null)
                            {
                                tb_MessBereichMax.Text = priv_Kanal.MessBereichMaxWert.Value.ToString(priv_Kanal.ZahlenFormat);
                                tb_MessBereichMax.Visible = true;
                            }
                            else if (priv_Kanal.FehlerCode(WerteTyp.MessbereichMaximum) != 0)
                            {
                                tb_MessBereichMax.Visible = false;
                            }
                            UpdateUI();
                        };
                        // When queued with BeginInvoke, the setter returns at once, so reading
                        // Kanal right afterwards can still give the old channel.
                        if (this.InvokeRequired)
                            this.BeginInvoke(mi);
                        else
                            mi();
                    }
                }
                catch (Exception ex)
                {
                    Fehler.Erzeugen(null, GetType(), MethodBase.GetCurrentMethod(), ex);
                }
            }
        }
        /// <summary>
        /// The getter reads the global localization language; the setter ignores the value and only
        /// re-renders the texts.
        /// </summary>
        public CultureInfo Sprache
        {
            get { return Lokalisierung.Lokalisierung.Sprache; }
            set { UpdateUI(); }
        }

        private void UpdateUI()
        {
            try
            {
                // While hidden nothing is updated; the VisibleChanged handler calls this again
                // when the control is shown.
                if (this.Visible)
                {
                    MethodInvoker mi = delegate
                    {
                        ls_MessBereichBis.Text = "...";
                        ls_MessBereichVon.Text = Lokalisierung.Properties.Resources.Labels_Von;

                        gb_MessInformation.Text = Lokalisierung.Properties.Resources.Labels_MessInformationen;

                        UpdateEinheitenTexte();
                    };
                    if (this.InvokeRequired)
                        this.BeginInvoke(mi);
                    else
                        mi();
                }
            }
            catch (Exception ex)
            {
                Fehler.Erzeugen(null, GetType(), MethodBase.GetCurrentMethod(), ex);
            }
        }
        private void UpdateEinheitenTexte()
        {
            try
            {
                // Before the first show, the labels keep their designer texts.
                if (priv_b_Initialized && this.Visible)
                {
                    MethodInvoker mi = delegate
                    {
                        long l_fehlerCode = 0;
                        try
                        {                            
                            // If no channel was assigned yet, this throws, and the catch below
                            // shows "?" as the unit.
                            l_fehlerCode = Kanal.FehlerCode(WerteTyp.MessEinheit);
                            if(l_fehlerCode == 0)
                            {
                                // The stored code is cast straight to the localization enum and
                                // shown only when the channel reports error code 0 for the unit.
                                Lokalisierung.Lokalisierung.Einheiten._enum idx = (Lokalisierung.Lokalisierung.Einheiten._enum)priv_i64_MessEinheit;
                                l_MessEinheit.Text = Lokalisierung.Lokalisierung.Einheiten.GetString(idx);
                                l_MessEinheit.Visible = true;
                            }
                            else
                            {
                                l_MessEinheit.Visible = false;
                            }
                        }
                        catch (Exception ex)
                        {
                            Fehler.Erzeugen(null, GetType(), MethodBase.GetCurrentMethod(), ex, false);
                            l_MessEinheit.Text = "?";
                            l_MessEinheit.Visible = true;
                        }

                        try
                        {
                            // Unlike the unit label, the kind label stays visible and shows the
                            // localized message for the error code instead.
                            l_fehlerCode = Kanal.FehlerCode(WerteTyp.MessMessart);
                            if(l_fehlerCode == 0)
                            {
                                Lokalisierung.Lokalisierung.Messarten._enum idx = (Lokalisierung.Lokalisierung.Messarten._enum)priv_i64_MessMessart;
                                l_MessMessart.Text = Lokalisierung.Lokalisierung.Messarten.GetString(idx);
                            }
                            else
                            {
                                l_MessMessart.Text = Lokalisierung.Lokalisierung.FehlerMeldungen.GetText(l_fehlerCode);
                            }
                        }
                        catch (Exception ex)
                        {
                            Fehler.Erzeugen(null, GetType(), MethodBase.GetCurrentMethod(), ex, false);
                            l_MessMessart.Text = "?";
                        }
                    };
                    if (this.InvokeRequired)
                        this.BeginInvoke(mi);
                    else
                        mi();
                }
            }
            catch (Exception ex)
            {
                Fehler.Erzeugen(null, GetType(), MethodBase.GetCurrentMethod(), ex, false);
            }
        }


        /// <summary>
        /// Reads true only when both range boxes are enabled; the setter switches them together.
        /// </summary>
        public bool MessÄnderungenErlaubt
        {
            get
            {
                return (tb_MessBereichMin.Enabled && tb_MessBereichMax.Enabled);
            }
            set
            {
                MethodInvoker mi = delegate
                {
                    tb_MessBereichMin.Enabled = value;
                    tb_MessBereichMax.Enabled = value;
                };
                if (this.InvokeRequired)
                    this.BeginInvoke(mi);
                else
                    mi();
            }
        }

        /// <summary>
        /// Parses in the current culture; an empty or non-numeric text throws FormatException to
        /// the caller, since nothing catches it here.
        /// </summary>
        public double MessBereichMin 
        { 
            get { return Convert.ToDouble(tb_MessBereichMin.Text); }
        }
        public double MessBereichMax
        {
            get { return Convert.ToDouble(tb_MessBereichMax.Text); }
        }
        /// <summary>
        /// Holds the last code set by a channel; it is 0 if no channel has supplied one.
        /// </summary>
        public long MessEinheit
        {
            get { return priv_i64_MessEinheit; }
        }
        
        public long MessMessart
        {
            get { return priv_i64_MessMessart; }
        }
        
        /// <summary>
        /// The range boxes start disabled and stay so until MessÄnderungenErlaubt is set to true.
        /// </summary>
        public uc_MessInformation()
        {
            priv_b_Initialized = false;
            InitializeComponent();
            tb_MessBereichMin.Enabled = false;
            tb_MessBereichMax.Enabled = false;
        }

        private long priv_i64_MessEinheit;
        private long priv_i64_MessMessart;
        /// <summary>
        /// Set once on the first show and never reset.
        /// </summary>
        private bool priv_b_Initialized;

        /// <summary>
        /// The first show unlocks UpdateEinheitenTexte; every later show refreshes all texts.
        /// </summary>
        private void uc_MessInformation_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                priv_b_Initialized = true;
                UpdateUI();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Designer generiert

        private GroupBox gb_MessInformation;
        private TableLayoutPanel tlp_MessInformation;
        private Label l_MessMessart;
        private TextBox tb_MessBereichMax;
        private Label ls_MessBereichBis;
        private Label ls_MessBereichVon;
        private TextBox tb_MessBereichMin;
        private Label l_MessEinheit;

        /// <summary>
        /// Five columns (20%, 27.5%, 25 px, 27.5%, 25%): row 0 holds the kind label across all
        /// columns; row 1 holds the "from" label, minimum box, "..." label, maximum box and unit
        /// label.
        /// </summary>
        private void InitializeComponent()
        {
            gb_MessInformation = new GroupBox();
            tlp_MessInformation = new TableLayoutPanel();
            l_MessMessart = new Label();
            tb_MessBereichMax = new TextBox();
            ls_MessBereichBis = new Label();
            ls_MessBereichVon = new Label();
            tb_MessBereichMin = new TextBox();
            l_MessEinheit = new Label();
            gb_MessInformation.SuspendLayout();
            tlp_MessInformation.SuspendLayout();
            SuspendLayout();
            // 
            // gb_MessInformation
            // 
            gb_MessInformation.Controls.Add(tlp_MessInformation);
            gb_MessInformation.Dock = DockStyle.Fill;
            gb_MessInformation.Location = new Point(0, 0);
            gb_MessInformation.Name = "gb_MessInformation";
            gb_MessInformation.Size = new Size(300, 70);
            gb_MessInformation.TabIndex = 3;
            gb_MessInformation.TabStop = false;
            gb_MessInformation.Text = "gb_MessInformation";
            // 
            // tlp_MessInformation
            // 
            tlp_MessInformation.ColumnCount = 5;
            tlp_MessInformation.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            tlp_MessInformation.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 27.5F));
            tlp_MessInformation.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 25F));
            tlp_MessInformation.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 27.5F));
            tlp_MessInformation.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            tlp_MessInformation.Controls.Add(l_MessMessart, 0, 0);
            tlp_MessInformation.Controls.Add(tb_MessBereichMax, 3, 1);
            tlp_MessInformation.Controls.Add(ls_MessBereichBis, 2, 1);
            tlp_MessInformation.Controls.Add(ls_MessBereichVon, 0, 1);
            tlp_MessInformation.Controls.Add(tb_MessBereichMin, 1, 1);
            tlp_MessInformation.Controls.Add(l_MessEinheit, 4, 1);
            tlp_MessInformation.Dock = DockStyle.Fill;
            tlp_MessInformation.Location = new Point(3, 16);
            tlp_MessInformation.Name = "tlp_MessInformation";
            tlp_MessInformation.RowCount = 3;
            tlp_MessInformation.RowStyles.Add(new RowStyle(SizeType.Absolute, 22F));
            tlp_MessInformation.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            tlp_MessInformation.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlp_MessInformation.Size = new Size(294, 51);
            tlp_MessInformation.TabIndex = 0;
            // 
            // l_MessMessart
            // 
            l_MessMessart.AutoSize = true;
            tlp_MessInformation.SetColumnSpan(l_MessMessart, 5);
            l_MessMessart.Dock = DockStyle.Fill;
            l_MessMessart.ImeMode = ImeMode.NoControl;
            l_MessMessart.Location = new Point(3, 0);
            l_MessMessart.Name = "l_MessMessart";
            l_MessMessart.Size = new Size(288, 22);
            l_MessMessart.TabIndex = 8;
            l_MessMessart.Text = "l_MessMessart";
            // 
            // tb_MessBereichMax
            // 
            tb_MessBereichMax.Dock = DockStyle.Fill;
            tb_MessBereichMax.Enabled = false;
            tb_MessBereichMax.Location = new Point(154, 25);
            tb_MessBereichMax.Name = "tb_MessBereichMax";
            tb_MessBereichMax.Size = new Size(67, 20);
            tb_MessBereichMax.TabIndex = 11;
            // 
            // ls_MessBereichBis
            // 
            ls_MessBereichBis.AutoSize = true;
            ls_MessBereichBis.Dock = DockStyle.Fill;
            ls_MessBereichBis.ImeMode = ImeMode.NoControl;
            ls_MessBereichBis.Location = new Point(129, 22);
            ls_MessBereichBis.Name = "ls_MessBereichBis";
            ls_MessBereichBis.Size = new Size(19, 28);
            ls_MessBereichBis.TabIndex = 12;
            ls_MessBereichBis.Text = "...";
            ls_MessBereichBis.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ls_MessBereichVon
            // 
            ls_MessBereichVon.AutoSize = true;
            ls_MessBereichVon.Dock = DockStyle.Fill;
            ls_MessBereichVon.ImeMode = ImeMode.NoControl;
            ls_MessBereichVon.Location = new Point(3, 22);
            ls_MessBereichVon.Name = "ls_MessBereichVon";
            ls_MessBereichVon.Size = new Size(47, 28);
            ls_MessBereichVon.TabIndex = 10;
            ls_MessBereichVon.Text = "ls_Von";
            ls_MessBereichVon.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tb_MessBereichMin
            // 
            tb_MessBereichMin.Dock = DockStyle.Fill;
            tb_MessBereichMin.Enabled = false;
            tb_MessBereichMin.Location = new Point(56, 25);
            tb_MessBereichMin.Name = "tb_MessBereichMin";
            tb_MessBereichMin.Size = new Size(67, 20);
            tb_MessBereichMin.TabIndex = 9;
            // 
            // l_MessEinheit
            // 
            l_MessEinheit.AutoSize = true;
            l_MessEinheit.Dock = DockStyle.Fill;
            l_MessEinheit.ImeMode = ImeMode.NoControl;
            l_MessEinheit.Location = new Point(227, 22);
            l_MessEinheit.Name = "l_MessEinheit";
            l_MessEinheit.Size = new Size(64, 28);
            l_MessEinheit.TabIndex = 13;
            l_MessEinheit.Text = "[l_Einheit]";
            l_MessEinheit.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // uc_MessInformation
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(gb_MessInformation);
            Name = "uc_MessInformation";
            Size = new Size(300, 70);
            VisibleChanged += new EventHandler(uc_MessInformation_VisibleChanged);
            gb_MessInformation.ResumeLayout(false);
            tlp_MessInformation.ResumeLayout(false);
            tlp_MessInformation.PerformLayout();
            ResumeLayout(false);

        }

        #endregion
    }
}
