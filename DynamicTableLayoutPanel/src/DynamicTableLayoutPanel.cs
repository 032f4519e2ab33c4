using System;
using System.Reflection;
using System.Windows.Forms;

using FehlerBerichtErstattung;

namespace DynamicTableLayoutPanel
{
	/// <summary>
	/// MaximaleSchriftgrösse is static, so one value applies to every panel that uses these
	/// handlers.
	/// </summary>
	public static class DynamicTableLayoutPanel
	{
        //Die zustässliche maximale Schriftgrösse; dieser Wert wird verwendet, wenn die Schrift vergrössert werden soll.
        //Falls die Schrift verkleinert werden soll, wird nach Möglichkeit diese Schriftgrösse verwendet. Ist ein kleinerer Wert, um den die Schrift noch eingepasst werden kann, ist das natürlcih das Mass der Dinge.
        public static double MaximaleSchriftgrösse = 8.25;

        #region Event-Funktionen
        //
        // List all the Event-Functions, that you need to initially set in the designer and cann't be changed after created:
        //
        // ACHTUNG: wichtig hier die Typen im Objekt sender in den Funktionen richtig zu setzen, ansonsten funktionieren diese Event-Funktionen NICHT:
        //

        /// <summary>
        /// Diese Funktion dient dazu die LabelSchriftgrösse an geänderte Panel-Grösse anzupassen.
        /// Für dynamische Funktionen, einfach: LabelSchriftgrösseSkalieren, bei der nur das Panel übergeben werden darf!!
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void LabelSchriftgrösseSkalieren(object sender, EventArgs e)
        {
            //nur die TableLayoutPanel, nicht die Datagridviews, dürfen durch diese Funktion behandelt werden!
            if (sender.GetType() == typeof(TableLayoutPanel))
            {
                // This is an exact type match as well, so classes derived from TableLayoutPanel
                // are ignored here.
                TableLayoutPanel pnl = sender as TableLayoutPanel;
                // With true, the size follows the label in both directions without a cap.
                LabelSchriftgrösseSkalieren(pnl, true);
            }
        }
        /// <summary>
        /// Diese Funktion dient dazu die LabelSchriftgrösse an geänderte Panel-Grösse anzupassen.
        /// Die Schriftgrösse darf dabei aber nur maximal bis zur vorgesehenen Maximalgrösse (MaximaleSchriftgrösse) vergrössert werden. Eine verkleinerung ist ohnehin möglich, wobei sie die MaximaleSchriftgrösse nicht berücksichtigt.
        /// Diese Funktion dient für Panels in denen mehrere Panels enthalten sind, bei denen die Grösse der Schriften einheitlich bleiben soll.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void LabelSchriftgrösseSkalieren_NurVerkleinern(object sender, EventArgs e)
        {
            //nur die TableLayoutPanel, nicht die Datagridviews, dürfen durch diese Funktion behandelt werden!
            if (sender.GetType() == typeof(TableLayoutPanel))
            {
                TableLayoutPanel pnl = sender as TableLayoutPanel;
                // With false, any computed size is capped at MaximaleSchriftgrösse, while
                // shrinking below it is still allowed.
                LabelSchriftgrösseSkalieren(pnl, false);
            }
        }
        #endregion

        #region Allgemeine Funktionen

        //------------------------------------------------------------

        /// <summary>
        /// Die Schrift in den Labels passt sich derart an, dass sie genau in denen Label platzt.
        /// 
        /// Die Schrift ist aber höchstens MaximaleSchriftgrösse gross
        /// </summary>
        /// <param name="in_TableLayoutPanel"></param>
        /// <param name="in_b_Vergrössern"></param>
        private static void LabelSchriftgrösseSkalieren(TableLayoutPanel in_TableLayoutPanel, Boolean in_b_Vergrössern)
        {
            // Hidden or null panels are not rescaled.
            if (in_TableLayoutPanel != null && in_TableLayoutPanel.Visible)
            {
                MethodInvoker action = delegate
                {
                    foreach (Control contr in in_TableLayoutPanel.Controls)
                    {
                        // This is an exact type match, so classes derived from Label are left
                        // unchanged.
                        if (contr.GetType() == typeof(Label))
                        {
                            Label lbl = contr as Label;
                            // Labels without text are skipped, because text measured as zero would
                            // make the ratios infinite.
                            if (lbl.Text != null && lbl.Text.Length > 0)
                            {
                                try
                                {
                                    lbl.SuspendLayout();
                                    // The text is measured with the current font, and the new size
                                    // assumes it grows in proportion to the measured size.
                                    System.Drawing.Font f = lbl.Font;
                                    System.Drawing.Size size = TextRenderer.MeasureText(lbl.Text, f);

                                    // These factors keep 5% of the width and 1% of the height
                                    // free, so the rescaled text does not touch the label edges.
                                    double dX = 0.95;
                                    double dY = 0.99;

                                    double height = dY * lbl.ClientSize.Height;
                                    double width = dX * lbl.ClientSize.Width;
                                    double heightRatio = height / size.Height;
                                    double widthRatio = width / size.Width;

                                    // The current size is scaled by the tighter of the two ratios,
                                    // so the text fits both ways. Example: a 200x20 client area
                                    // with text measured at 100x15 gives width 190/100 = 1.9 and
                                    // height 19.8/15 = 1.32. At 8.25 that yields 8.25 * 1.32 =
                                    // 10.89, which is then rounded to two decimals and kept at 2
                                    // or more.
                                    double dNeueSchriftgrösse = f.Size * Math.Min(widthRatio, heightRatio);
                                    //falls in_b_verkleinern true ist, darf die Schriftgrösse maximal MaximaleSchriftgrösse gross werden:
                                    if (!in_b_Vergrössern) dNeueSchriftgrösse = Math.Min(dNeueSchriftgrösse, MaximaleSchriftgrösse);
                                    //Math.Round(dNeueSchriftgrösse, 2) "hackt" ziemlich:
                                    dNeueSchriftgrösse = Math.Max(2, Math.Round(dNeueSchriftgrösse, 2));
                                    f = new System.Drawing.Font(f.FontFamily, (float)dNeueSchriftgrösse, f.Style);
                                    lbl.Font = f;
                                    lbl.ResumeLayout();
                                }
                                catch (Exception ex)
                                {
                                    // An error only stops the current label, and the loop goes on
                                    // with the next control.
                                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((string)null, typeof(DynamicTableLayoutPanel), MethodInfo.GetCurrentMethod(), ex);
                                }
                            }
                        }
                    }
                };
                // From another thread the work is posted to the UI thread, and this call returns
                // before the fonts have changed.
                if (in_TableLayoutPanel.InvokeRequired)
                    in_TableLayoutPanel.BeginInvoke(action);
                else
                    action();


            }
        }
        #endregion
    }
}
