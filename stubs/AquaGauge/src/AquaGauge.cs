// Stellvertreter für das Zeigerinstrument AquaControls.AquaGauge (die angepasste Fassung mit den
// deutschen Eigenschaften), das die Tacho-Anzeige (TachoAnzeige) verwendet. Nur die Glieder,
// die 024 aufruft; das Steuerelement zeichnet Skala, Alarmbereich, Zeiger, Wert und Symbole selbst.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace AquaControls
{
    public class AquaGauge : UserControl
    {
        #region Felder

        private float priv_f_Wert, priv_f_MinWert, priv_f_MaxWert = 100, priv_f_AlarmMin, priv_f_AlarmMax = 100, priv_f_Glanz = 72;
        private int priv_i32_Teilungen = 10, priv_i32_Unterteilungen = 3;
        private byte priv_by_AlphaHintergrund = 255;
        private string priv_str_Text = "", priv_str_ZahlenFormat = "0.0";
        private Color priv_clr_Skala = Color.Black, priv_clr_Zifferblatt = Color.Gainsboro, priv_clr_SkalenTexte = Color.Black,
                      priv_clr_Zeiger = Color.Black, priv_clr_ZeigerAchse = Color.DimGray;
        private bool priv_b_AlarmGrenzen, priv_b_AlarmMax, priv_b_AlarmMin, priv_b_Digital = true, priv_b_Einheit = true,
                     priv_b_Transparent, priv_b_Fehler, priv_b_FehlerSymbol, priv_b_Halte, priv_b_Kritisch,
                     priv_b_Optimal, priv_b_Optisch, priv_b_Warndreieck;

        #endregion

        public AquaGauge()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        /// <summary>Setzt einen Wert und lässt das Instrument neu zeichnen.</summary>
        private T Setzen<T>(T in_Wert)
        {
            Invalidate();
            return in_Wert;
        }

        #region Eigenschaften

        public float Value { get { return priv_f_Wert; } set { priv_f_Wert = Setzen(value); } }
        public float MinValue { get { return priv_f_MinWert; } set { priv_f_MinWert = Setzen(value); } }
        public float MaxValue { get { return priv_f_MaxWert; } set { priv_f_MaxWert = Setzen(value); } }
        public float AlarmMin { get { return priv_f_AlarmMin; } set { priv_f_AlarmMin = Setzen(value); } }
        public float AlarmMax { get { return priv_f_AlarmMax; } set { priv_f_AlarmMax = Setzen(value); } }
        public float Glossiness { get { return priv_f_Glanz; } set { priv_f_Glanz = Setzen(value); } }
        public int NoOfDivisions { get { return priv_i32_Teilungen; } set { priv_i32_Teilungen = Setzen(Math.Max(1, value)); } }
        public int NoOfSubDivisions { get { return priv_i32_Unterteilungen; } set { priv_i32_Unterteilungen = Setzen(Math.Max(1, value)); } }
        public byte AlphaHintergrund { get { return priv_by_AlphaHintergrund; } set { priv_by_AlphaHintergrund = Setzen(value); } }
        public string DialText { get { return priv_str_Text; } set { priv_str_Text = Setzen(value ?? ""); } }
        public string ZahlenFormat { get { return priv_str_ZahlenFormat; } set { priv_str_ZahlenFormat = Setzen(value ?? "0.0"); } }
        public Color DialColor { get { return priv_clr_Zifferblatt; } set { priv_clr_Zifferblatt = Setzen(value); } }
        public Color FarbeDerSkalenTeilung { get { return priv_clr_Skala; } set { priv_clr_Skala = Setzen(value); } }
        public Color FarbeDerSkalenTexte { get { return priv_clr_SkalenTexte; } set { priv_clr_SkalenTexte = Setzen(value); } }
        public Color FarbeDesZeigers { get { return priv_clr_Zeiger; } set { priv_clr_Zeiger = Setzen(value); } }
        public Color FarbeDerZeigerAchse { get { return priv_clr_ZeigerAchse; } set { priv_clr_ZeigerAchse = Setzen(value); } }
        public bool AlarmGrenzenAnzeigen { get { return priv_b_AlarmGrenzen; } set { priv_b_AlarmGrenzen = Setzen(value); } }
        public bool AlarmMaxAktiv { get { return priv_b_AlarmMax; } set { priv_b_AlarmMax = Setzen(value); } }
        public bool AlarmMinAktiv { get { return priv_b_AlarmMin; } set { priv_b_AlarmMin = Setzen(value); } }
        public bool DigitalWertAnzeigen { get { return priv_b_Digital; } set { priv_b_Digital = Setzen(value); } }
        public bool EinheitAnzeigen { get { return priv_b_Einheit; } set { priv_b_Einheit = Setzen(value); } }
        public bool EnableTransparentBackground { get { return priv_b_Transparent; } set { priv_b_Transparent = Setzen(value); } }
        public bool FehlerAktiv { get { return priv_b_Fehler; } set { priv_b_Fehler = Setzen(value); } }
        public bool FehlerSymbolEinschalten { get { return priv_b_FehlerSymbol; } set { priv_b_FehlerSymbol = Setzen(value); } }
        public bool HalteSymbolEinschalten { get { return priv_b_Halte; } set { priv_b_Halte = Setzen(value); } }
        public bool KritischSymbolEinschalten { get { return priv_b_Kritisch; } set { priv_b_Kritisch = Setzen(value); } }
        public bool OptimalenBereichAnzeigen { get { return priv_b_Optimal; } set { priv_b_Optimal = Setzen(value); } }
        public bool OptischeAlarmMeldung { get { return priv_b_Optisch; } set { priv_b_Optisch = Setzen(value); } }
        public bool WarndreieckEinschalten { get { return priv_b_Warndreieck; } set { priv_b_Warndreieck = Setzen(value); } }

        /// <summary>Die digitale Anzeige: der Wert im Zahlenformat, bei einem Fehler Striche.</summary>
        private string AnzeigeText
        {
            get { return priv_b_Fehler ? new string('-', Math.Max(1, priv_str_ZahlenFormat.Replace(",", "").Replace(".", "").Length)) : priv_f_Wert.ToString(priv_str_ZahlenFormat); }
        }

        #endregion

        /// <summary>Zeichnet den Hintergrund (Zifferblatt und Skala) neu, etwa nach einer Größenänderung.</summary>
        public void ImHintergrundNeuZeichnen()
        {
            Invalidate();
        }

        #region Zeichnen

        /// <summary>Winkel in Grad zu einem Wert: die Skala läuft über 270° von links unten nach rechts unten.</summary>
        private float Winkel(float in_f_Wert)
        {
            float f_Spanne = (priv_f_MaxWert > priv_f_MinWert) ? priv_f_MaxWert - priv_f_MinWert : 1;
            float f_Anteil = Math.Max(0, Math.Min(1, (in_f_Wert - priv_f_MinWert) / f_Spanne));
            return 135 + 270 * f_Anteil;
        }

        private static PointF Punkt(PointF in_Mitte, float in_f_Radius, float in_f_Winkel)
        {
            double d_Bogen = in_f_Winkel * Math.PI / 180;
            return new PointF(in_Mitte.X + in_f_Radius * (float)Math.Cos(d_Bogen), in_Mitte.Y + in_f_Radius * (float)Math.Sin(d_Bogen));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            float f_Radius = Math.Min(ClientSize.Width, ClientSize.Height) / 2f - 4;
            if (f_Radius < 10) return;
            PointF Mitte = new PointF(ClientSize.Width / 2f, ClientSize.Height / 2f);
            RectangleF Kreis = new RectangleF(Mitte.X - f_Radius, Mitte.Y - f_Radius, 2 * f_Radius, 2 * f_Radius);
            bool b_Alarm = priv_b_AlarmMax || priv_b_AlarmMin;

            // Zifferblatt; bei optischer Alarmmeldung färbt ein Alarm es rot.
            if (!priv_b_Transparent)
            {
                Color clr_Blatt = (priv_b_Optisch && b_Alarm) ? Color.FromArgb(priv_by_AlphaHintergrund, Color.LightCoral) : Color.FromArgb(priv_by_AlphaHintergrund, priv_clr_Zifferblatt);
                using (Brush b = new SolidBrush(clr_Blatt)) g.FillEllipse(b, Kreis);
                using (Brush b = new SolidBrush(Color.FromArgb((int)Math.Max(0, Math.Min(255, priv_f_Glanz)), Color.White)))
                    g.FillEllipse(b, Kreis.X + f_Radius * 0.3f, Kreis.Y + f_Radius * 0.08f, f_Radius * 1.4f, f_Radius * 0.7f);
            }
            using (Pen p = new Pen(priv_clr_Skala, 2)) g.DrawEllipse(p, Kreis);

            // Bereiche: optimal (zwischen den Alarmgrenzen) grün, Alarm (außerhalb) rot.
            RectangleF Bogen = RectangleF.Inflate(Kreis, -f_Radius * 0.12f, -f_Radius * 0.12f);
            if (priv_b_Optimal)
                using (Pen p = new Pen(Color.LimeGreen, f_Radius * 0.06f)) g.DrawArc(p, Bogen, Winkel(priv_f_AlarmMin), Winkel(priv_f_AlarmMax) - Winkel(priv_f_AlarmMin));
            if (priv_b_AlarmGrenzen)
                using (Pen p = new Pen(Color.Red, f_Radius * 0.06f))
                {
                    if (priv_f_AlarmMin > priv_f_MinWert) g.DrawArc(p, Bogen, 135, Winkel(priv_f_AlarmMin) - 135);
                    if (priv_f_AlarmMax < priv_f_MaxWert) g.DrawArc(p, Bogen, Winkel(priv_f_AlarmMax), 405 - Winkel(priv_f_AlarmMax));
                }

            // Skala mit Teilungen, Unterteilungen und Zahlen.
            using (Pen p = new Pen(priv_clr_Skala, 2))
            using (Pen pDünn = new Pen(priv_clr_Skala, 1))
            using (Font f = new Font(Font.FontFamily, Math.Max(5, f_Radius * 0.09f)))
            using (Brush b = new SolidBrush(priv_clr_SkalenTexte))
            {
                for (int i = 0; i <= priv_i32_Teilungen; i++)
                {
                    float f_Wert = priv_f_MinWert + (priv_f_MaxWert - priv_f_MinWert) * i / priv_i32_Teilungen;
                    float f_Winkel = Winkel(f_Wert);
                    g.DrawLine(p, Punkt(Mitte, f_Radius * 0.78f, f_Winkel), Punkt(Mitte, f_Radius * 0.92f, f_Winkel));
                    string str_Zahl = f_Wert.ToString("0.##");
                    SizeF Größe = g.MeasureString(str_Zahl, f);
                    PointF Ort = Punkt(Mitte, f_Radius * 0.62f, f_Winkel);
                    g.DrawString(str_Zahl, f, b, Ort.X - Größe.Width / 2, Ort.Y - Größe.Height / 2);
                    for (int j = 1; i < priv_i32_Teilungen && j < priv_i32_Unterteilungen; j++)
                    {
                        float f_UnterWinkel = f_Winkel + 270f / priv_i32_Teilungen * j / priv_i32_Unterteilungen;
                        g.DrawLine(pDünn, Punkt(Mitte, f_Radius * 0.85f, f_UnterWinkel), Punkt(Mitte, f_Radius * 0.92f, f_UnterWinkel));
                    }
                }
            }

            // Messart und Einheit oben, digitaler Wert unten.
            using (StringFormat sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            using (Brush b = new SolidBrush(priv_clr_SkalenTexte))
            {
                if (priv_b_Einheit && priv_str_Text.Length > 0)
                    using (Font f = new Font(Font.FontFamily, Math.Max(5, f_Radius * 0.08f)))
                        g.DrawString(priv_str_Text, f, b, new RectangleF(Mitte.X - f_Radius * 0.6f, Mitte.Y - f_Radius * 0.5f, f_Radius * 1.2f, f_Radius * 0.35f), sf);
                if (priv_b_Digital)
                    using (Font f = new Font(Font.FontFamily, Math.Max(6, f_Radius * 0.13f), FontStyle.Bold))
                    using (Brush bWert = new SolidBrush(priv_b_Fehler ? Color.Red : priv_clr_SkalenTexte))
                        g.DrawString(AnzeigeText, f, bWert, new RectangleF(Mitte.X - f_Radius * 0.6f, Mitte.Y + f_Radius * 0.35f, f_Radius * 1.2f, f_Radius * 0.3f), sf);
            }

            // Zeiger (bei einem Fehler nicht) und Zeigerachse.
            if (!priv_b_Fehler)
                using (Pen p = new Pen(priv_clr_Zeiger, Math.Max(2, f_Radius * 0.03f)) { EndCap = LineCap.Triangle })
                    g.DrawLine(p, Mitte, Punkt(Mitte, f_Radius * 0.8f, Winkel(priv_f_Wert)));
            using (Brush b = new SolidBrush(priv_clr_ZeigerAchse))
                g.FillEllipse(b, Mitte.X - f_Radius * 0.07f, Mitte.Y - f_Radius * 0.07f, f_Radius * 0.14f, f_Radius * 0.14f);

            SymboleZeichnen(g, f_Radius * 0.16f);
        }

        /// <summary>Die Zustandssymbole in der linken oberen Ecke, nebeneinander.</summary>
        private void SymboleZeichnen(Graphics g, float in_f_Größe)
        {
            float x = 2, y = 2, s = Math.Max(8, in_f_Größe);
            if (priv_b_Warndreieck)
            {
                g.FillPolygon(Brushes.Gold, new[] { new PointF(x + s / 2, y), new PointF(x + s, y + s), new PointF(x, y + s) });
                g.DrawString("!", Font, Brushes.Black, x + s / 2 - 3, y + s / 3);
                x += s + 2;
            }
            if (priv_b_FehlerSymbol)
            {
                g.FillEllipse(Brushes.Red, x, y, s, s);
                using (Pen p = new Pen(Color.White, 2)) { g.DrawLine(p, x + s * 0.3f, y + s * 0.3f, x + s * 0.7f, y + s * 0.7f); g.DrawLine(p, x + s * 0.7f, y + s * 0.3f, x + s * 0.3f, y + s * 0.7f); }
                x += s + 2;
            }
            if (priv_b_Kritisch)
            {
                g.FillRectangle(Brushes.DarkRed, x, y, s, s);
                g.DrawString("!", Font, Brushes.White, x + s / 2 - 3, y + s / 4);
                x += s + 2;
            }
            if (priv_b_Halte)
            {
                g.FillRectangle(Brushes.SteelBlue, x + s * 0.15f, y, s * 0.25f, s);
                g.FillRectangle(Brushes.SteelBlue, x + s * 0.6f, y, s * 0.25f, s);
            }
        }

        #endregion
    }
}
