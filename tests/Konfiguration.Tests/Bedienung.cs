using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Gemeinsam;
using WerteTypen;
using static KanalBeschreibung.KanalBeschreibung;

namespace Konfiguration.Tests
{
    /// <summary>
    /// Bedient die Fenster wie ein Benutzer: Elemente finden, warten, Meldungen mit OK schließen,
    /// Kanäle ablegen.
    /// </summary>
    public static class Bedienung
    {
        /// <summary>Deutsche Texte und Zahlen, wie die Fenster sie im Betrieb zeigen.</summary>
        public static void Deutsch()
        {
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
            Lokalisierung.Lokalisierung.Sprache = new CultureInfo("de-DE");
        }

        public static T Finden<T>(Control in_Fenster, string in_str_Name) where T : Control
        {
            return (T)in_Fenster.Controls.Find(in_str_Name, true).First();
        }

        /// <summary>Lässt die Fenster arbeiten, bis die Bedingung gilt, höchstens in_i32_ms.</summary>
        public static void Warten(Func<bool> in_Bedingung, int in_i32_ms = 10000)
        {
            Oberfläche.Warten(in_Bedingung, in_i32_ms);
        }

        /// <summary>
        /// Führt in_Aktion aus und schließt jedes Meldungsfenster, das dabei erscheint, mit OK.
        /// Liefert "Titel: Text" jeder Meldung.
        /// </summary>
        public static List<string> Meldungen(Action in_Aktion)
        {
            List<string> Texte = new List<string>();
            using (System.Windows.Forms.Timer Zeitgeber = new System.Windows.Forms.Timer { Interval = 100 })
            {
                Zeitgeber.Tick += (s, e) =>
                {
                    foreach (Form Meldung in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToArray())
                    {
                        FieldInfo Text = Meldung.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                        Texte.Add(Meldung.Text + ": " + (Text != null ? Text.GetValue(Meldung) : ""));
                        Meldung.Close();
                    }
                };
                Zeitgeber.Start();
                in_Aktion();
            }
            return Texte;
        }

        /// <summary>Legt einen aus dem Baum gezogenen Kanal auf dem Element ab.</summary>
        public static void Ablegen(Control in_Ziel, Kanal in_Kanal)
        {
            DragEventArgs e = new DragEventArgs(new DataObject(in_Kanal), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move);
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(in_Ziel, new object[] { e });
        }

        /// <summary>
        /// Ein Temperaturkanal, wie ihn der Datensammler meldet: Anzeigebereich -20 bis 80 °C,
        /// Alarme -5 und 40, kleinste Zykluszeit 1 s, Zykluszeit 15 min, in der Aufzeichnung.
        /// </summary>
        public static Kanal Temperaturkanal(decimal in_dec_Serie, short in_i16_Kanal, double in_dbl_Messwert = 21.5)
        {
            Kanal k = new Kanal(in_dec_Serie, in_i16_Kanal, "EBT-IF3");
            k.BeschreibungName = "Halle " + in_i16_Kanal;
            k.KleinsteZyklusZeit = TimeSpan.FromSeconds(1);
            k.WertSetzen(WerteTyp.eAnzeigeMesswert, DateTime.UtcNow, in_dbl_Messwert, 0, true);
            k.WertSetzen(WerteTyp.eAnzeigeEinheit, DateTime.UtcNow, (int)Lokalisierung.Lokalisierung.Einheiten._enum.GradCelsius, 0, true);
            k.WertSetzen(WerteTyp.eAnzeigeMessart, DateTime.UtcNow, (int)Lokalisierung.Lokalisierung.Messarten._enum.Temperatur, 0, true);
            k.WertSetzen(WerteTyp.eAnzeigeBereichMinWert, DateTime.UtcNow, -20.0, 0, true);
            k.WertSetzen(WerteTyp.eAnzeigeBereichMaxWert, DateTime.UtcNow, 80.0, 0, true);
            k.WertSetzen(WerteTyp.eAlarmMinWert, DateTime.UtcNow, -5.0, 0, true);
            k.WertSetzen(WerteTyp.eAlarmMaxWert, DateTime.UtcNow, 40.0, 0, true);
            k.WertSetzen(WerteTyp.eAlarmverzögerungszeit, DateTime.UtcNow, 2.0, 0, true);
            return k;
        }
    }
}
