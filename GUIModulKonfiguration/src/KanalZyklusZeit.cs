/*
 * Converts a cycle time between a TimeSpan and a number shown with a unit chosen in a ComboBox, in
 * both directions. Unit indices 0 to 4 stand for milliseconds, seconds, minutes, hours and days.
 * cb_ZeitEinheitFill adds the ComboBox entries in that order. The string overload of
 * ZyklusZeitBerechnen reads the selected index to split a decimal number into whole parts, while
 * the TimeSpan overload picks the index and text to show. Both use the given CultureInfo for the
 * decimal separator, and exceptions are reported through FehlerBerichtErstattung with 15 minutes
 * as the fallback.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

using static Lokalisierung.Lokalisierung;
using WerteTypen;

using FehlerBerichtErstattung;

namespace GUIModulKonfiguration
{
    public class KanalZyklusZeit
    {
        /// <summary>
        /// Rebuilds the unit list and restores the previous selection by index. The selected unit
        /// therefore stays the same only while the add order below matches the indices used by
        /// ZyklusZeitBerechnen. Nothing happens when the box is null, has no selected item, or
        /// Einheiten.MilliSekunde is null.
        /// </summary>
        public static void cb_ZeitEinheitFill(ref System.Windows.Forms.ComboBox cb_ref_ComboBoxMitZeitEinheiten)
        {
            if (cb_ref_ComboBoxMitZeitEinheiten != null &&
                cb_ref_ComboBoxMitZeitEinheiten.SelectedItem != null &&
                Einheiten.MilliSekunde != null)
            {
                // The index is saved first because clearing the items drops the selection.
                int SelectedIndex = cb_ref_ComboBoxMitZeitEinheiten.SelectedIndex;
                cb_ref_ComboBoxMitZeitEinheiten.Items.Clear();
                cb_ref_ComboBoxMitZeitEinheiten.Items.Add(Einheiten.MilliSekunde);
                cb_ref_ComboBoxMitZeitEinheiten.Items.Add(Einheiten.Sekunde);
                cb_ref_ComboBoxMitZeitEinheiten.Items.Add(Einheiten.Minute);
                cb_ref_ComboBoxMitZeitEinheiten.Items.Add(Einheiten.Stunde);
                cb_ref_ComboBoxMitZeitEinheiten.Items.Add(Einheiten.Tag);
                cb_ref_ComboBoxMitZeitEinheiten.SelectedIndex = SelectedIndex;
            }
        }
        /// <summary>
        /// Takes the whole part of the number at the selected unit, then scales the remainder by
        /// 24, 60 or 1000 into the next smaller unit, down to milliseconds. Anything below a
        /// millisecond is dropped. Returns 15 minutes if any step throws, for example when
        /// Convert.ToInt32 overflows or the TimeSpan constructor rejects the parts.
        /// </summary>
        public static TimeSpan? ZyklusZeitBerechnen(String in_str_ZyklusZeit, ref ComboBox cb_in_ComboBoxMitZeitEinheiten, CultureInfo in_Sprache)
        {
            int i32_Tage = 0;
            int i32_Stunden = 0;
            int i32_Minuten = 0;
            int i32_Sekunden = 0;
            int i32_MilliSekunden = 0;

            double d_ESpanTime = 0.0;
            double d_Stunden = 0.0;
            double d_Minuten = 0.0;
            double d_Sekunden = 0.0;
            double d_MillSekunden = 0.0;

            try
            {
                try
                {
                    // A string that does not parse is reported here and leaves d_ESpanTime at 0.0,
                    // so the switch still runs. With the millisecond unit that gives 1 minute;
                    // with any other unit it gives a zero TimeSpan.
                    d_ESpanTime = Convert.ToDouble(in_str_ZyklusZeit, in_Sprache);
                }
                catch (Exception Exception)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, typeof(KanalZyklusZeit), MethodInfo.GetCurrentMethod(), Exception);
                }

                // An index of -1 (nothing selected) or above 4 falls through to the millisecond
                // case.
                switch (cb_in_ComboBoxMitZeitEinheiten.SelectedIndex)
                {
                    case 4://!> Tage
                        i32_Tage = Convert.ToInt32(Math.Floor(d_ESpanTime));
                        if (i32_Tage > 0)
                        {
                            // For x of 1 or more, x % floor(x) is the fractional part, because the
                            // fraction is smaller than the divisor. Example: 1.25 days gives 1 day
                            // and 24 × 0.25 = 6 hours, so TimeSpan(1, 6, 0, 0, 0).
                            d_Stunden = Math.Round((24 * (d_ESpanTime % i32_Tage)), 2);
                        }
                        else
                        {
                            d_Stunden = Math.Round(24 * d_ESpanTime, 2);
                        }
                        // x % 0 gives NaN in double arithmetic, so where the whole-number part of
                        // the previous step is zero the value itself is carried on. A NaN is reset
                        // to zero here.
                        if (double.IsNaN(d_Stunden))
                            d_Stunden = 0;

                        i32_Stunden = Convert.ToInt32(Math.Floor(d_Stunden));
                        d_Minuten = Math.Round(60 * (i32_Stunden > 0 ? d_Stunden % i32_Stunden : d_Stunden), 2);
                        if (double.IsNaN(d_Minuten))
                            d_Minuten = 0;


                        i32_Minuten = Convert.ToInt32(Math.Floor(d_Minuten));
                        if (i32_Minuten > 0)
                        {
                            d_Sekunden = Math.Round(60 * (d_ESpanTime % i32_Minuten), 3);
                        }
                        else
                        {
                            d_Sekunden = Math.Round(60 * d_ESpanTime, 3);
                        }
                        d_Sekunden = Math.Round(60 * (i32_Minuten > 0 ? d_Minuten % i32_Minuten : d_Minuten), 2);
                        if (double.IsNaN(d_Sekunden))
                            d_Sekunden = 0;

                        i32_Sekunden = Convert.ToInt32(Math.Floor(d_Sekunden));
                        d_MillSekunden = Math.Round(1000 * (i32_Sekunden > 0 ? d_Sekunden % i32_Sekunden : d_Sekunden), 1);
                        if (double.IsNaN(d_MillSekunden))
                            d_MillSekunden = 0;
                        i32_MilliSekunden = Convert.ToInt32(Math.Floor(d_MillSekunden));

                        break;
                    case 3://!> Stunden
                        i32_Stunden = Convert.ToInt32(Math.Floor(d_ESpanTime));

                        if (i32_Stunden > 0)
                        {
                            // Rounding before the next Math.Floor keeps floating-point error from
                            // losing a whole unit. Example: for 2.3 hours, 2.3 % 2 is
                            // 0.2999999999999998, and times 60 that is 17.99999999999999. This
                            // rounds to 18.000, so the result is 2 hours 18 minutes, not 17.
                            d_Minuten = Math.Round(60 * (d_ESpanTime % i32_Stunden), 3);
                        }
                        else
                        {
                            d_Minuten = Math.Round(60 * d_ESpanTime, 3);
                        }
                        if (double.IsNaN(d_MillSekunden))
                            d_MillSekunden = 0;

                        i32_Minuten = Convert.ToInt32(Math.Floor(d_Minuten));
                        if (i32_Minuten > 0)
                        {
                            d_Sekunden = Math.Round(60 * (d_Minuten % i32_Minuten), 3);
                        }
                        else
                        {
                            d_Sekunden = Math.Round(60 * d_Minuten, 3);
                        }
                        if (double.IsNaN(d_Sekunden))
                            d_Sekunden = 0;

                        i32_Sekunden = Convert.ToInt32(Math.Floor(d_Sekunden));
                        // Milliseconds are rounded to one place and then floored, so the TimeSpan
                        // never holds a fraction of a millisecond.
                        d_MillSekunden = Math.Round(1000 * (i32_Sekunden > 0 ? d_Sekunden % i32_Sekunden : d_Sekunden), 1);
                        if (double.IsNaN(d_MillSekunden))
                            d_MillSekunden = 0;


                        i32_MilliSekunden = Convert.ToInt32(Math.Floor(d_MillSekunden));

                        break;
                    case 2://!> Minuten
                        i32_Minuten = Convert.ToInt32(Math.Floor(d_ESpanTime));

                        if (i32_Minuten > 0)
                        {
                            d_Sekunden = Math.Round(60 * (d_ESpanTime % i32_Minuten), 3);
                        }
                        else
                        {
                            d_Sekunden = Math.Round(60 * d_ESpanTime, 3);
                        }
                        if (double.IsNaN(d_Sekunden))
                            d_Sekunden = 0;


                        i32_Sekunden = Convert.ToInt32(Math.Floor(d_Sekunden));
                        d_MillSekunden = Math.Round(1000 * (i32_Sekunden > 0 ? d_Sekunden % i32_Sekunden : d_Sekunden), 1);
                        if (double.IsNaN(d_MillSekunden))
                            d_MillSekunden = 0;


                        i32_MilliSekunden = Convert.ToInt32(Math.Floor(d_MillSekunden));


                        break;
                    case 1://!> Sekunden
                        i32_Sekunden = Convert.ToInt32(Math.Floor(d_ESpanTime));

                        if (i32_Sekunden > 0)
                        {
                            // Example: 2.5 seconds gives 2 seconds and 1000 × (2.5 % 2) = 500
                            // milliseconds.
                            d_MillSekunden = Math.Round(1000 * (d_ESpanTime % i32_Sekunden), 1);
                        }
                        else
                        {
                            d_MillSekunden = Math.Round(1000 * d_ESpanTime, 1);
                        }

                        if (double.IsNaN(d_MillSekunden))
                            d_MillSekunden = 0;


                        i32_MilliSekunden = Convert.ToInt32(Math.Floor(d_MillSekunden));


                        break;
                    case 0://!> MilliSekunden
                    default:
                        // The value is taken directly as whole milliseconds. Any value below 1,
                        // including a failed parse, a negative number or 0.5, becomes 1 minute
                        // instead.
                        i32_MilliSekunden = Convert.ToInt32(Math.Floor(d_ESpanTime));
                        if (i32_MilliSekunden <= 0)
                        {
                            i32_MilliSekunden = 0;
                            i32_Minuten = 1;
                        }
                        break;
                }


                // The TimeSpan constructor accepts parts beyond their usual range and normalises
                // them. Example: 90 with the minute unit gives TimeSpan(0, 0, 90, 0, 0), which is
                // 1 hour 30 minutes.
                return new TimeSpan(i32_Tage, i32_Stunden, i32_Minuten, i32_Sekunden, i32_MilliSekunden);

            }
            catch (Exception Exception)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, typeof(KanalZyklusZeit), MethodInfo.GetCurrentMethod(), Exception);
            }


            // Reached only when an exception escaped the conversion. This is the same 15 minutes
            // the TimeSpan overload uses for a null input.
            return new TimeSpan(0, 0, 15, 0, 0);
        }
        /// <summary>
        /// Works in the reverse direction for display. It chooses the largest unit whose total
        /// reaches 1, rounds that total to three places and formats it with in_Sprache. The
        /// resulting string and index can be fed back to the string overload.
        /// </summary>
        public static void ZyklusZeitBerechnen(TimeSpan? in_ts_ZyklusZeit, out String out_str_ZyklusZeit, out Int32 out_i32_ZyklusZeitIndex, CultureInfo in_Sprache)
        {
            Double d_ZyklusZeit = 0.0;
            out_i32_ZyklusZeitIndex = -1;
            TimeSpan ts_ZyklusZeit = new TimeSpan(0, 0, 15, 0, 0);
            if (in_ts_ZyklusZeit.HasValue)
                ts_ZyklusZeit = in_ts_ZyklusZeit.Value;


            // Example: 90 minutes has TotalDays below 1 but TotalHours of 1.5. That gives index 3
            // and the text "1.5", or "1,5" in a culture with a decimal comma, which the string
            // overload turns back into 1 hour 30 minutes.
            if (ts_ZyklusZeit.TotalDays >= 1.0)//!> Zeiteinstellung in 'Tage' im GUI anzeigen
            {
                out_i32_ZyklusZeitIndex = 4;
                d_ZyklusZeit = Math.Round(ts_ZyklusZeit.TotalDays, 3);
            }
            else if (ts_ZyklusZeit.TotalHours >= 1.0)//!> Zeiteinstellung in 'Stunden' im GUI anzeigen
            {
                out_i32_ZyklusZeitIndex = 3;
                d_ZyklusZeit = Math.Round(ts_ZyklusZeit.TotalHours, 3);
            }
            else if (ts_ZyklusZeit.TotalMinutes >= 1.0)//!> Zeiteinstellung in 'Minuten' im GUI anzeigen
            {
                out_i32_ZyklusZeitIndex = 2;
                d_ZyklusZeit = Math.Round(ts_ZyklusZeit.TotalMinutes, 3);

            }
            else if (ts_ZyklusZeit.TotalSeconds >= 1.0)//!> Zeiteinstellung in 'Sekunden' im GUI anzeigen
            {
                out_i32_ZyklusZeitIndex = 1;
                d_ZyklusZeit = Math.Round(ts_ZyklusZeit.TotalSeconds, 3);

            }
            else//!> Zeiteinstellung in 'MilliSekunden' im GUI anzeigen
            {
                out_i32_ZyklusZeitIndex = 0;
                // A zero or sub-millisecond TimeSpan ends here, for example as index 0 with "0" or
                // "0.5". Read back through the string overload, either one becomes 1 minute, not
                // its original value.
                d_ZyklusZeit = Math.Round(ts_ZyklusZeit.TotalMilliseconds, 3);
            }
            out_str_ZyklusZeit = d_ZyklusZeit.ToString(in_Sprache);
        }
    }
}
