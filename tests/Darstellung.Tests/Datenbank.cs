using System;
using System.Linq;
using Gemeinsam;
using WerteTypen;
using static KanalBeschreibung.KanalBeschreibung;
using static Lokalisierung.Lokalisierung;

namespace Darstellung.Tests
{
    /// <summary>
    /// Legt Kanaltabellen in BelreDorDB an und schreibt ihre Zeilen (TestDatenbank).
    /// </summary>
    public static class Datenbank
    {
        /// <summary>Die Zykluszeit der Testkanäle in Ticks zu 100 ns: das Fenster frischt alle 5 s auf.</summary>
        public static readonly long ZyklusZeit = TimeSpan.FromSeconds(5).Ticks;

        public static PostgreSQL.PostgreSQL Verbinden()
        {
            return TestDatenbank.Verbinden();
        }

        private static string Tabelle(decimal in_dec_Serie, short in_i16_Kanal, string in_str_Art)
        {
            return TestDatenbank.Tabelle(in_dec_Serie, in_i16_Kanal, in_str_Art);
        }

        /// <summary>
        /// Legt Messdaten, ModulBeschreibung und Eigenschaften des Kanals neu an (leer), schreibt seine
        /// Beschreibung und Eigenschaften, wie der Datensammler es tut, und gibt den Kanal zurück, wie das
        /// Datenmodell ihn kennt:
        /// Temperatur in °C, Anzeigebereich -20 bis 80 mit einer Nachkommastelle.
        /// </summary>
        public static Kanal KanalAnlegen(PostgreSQL.PostgreSQL db, decimal in_dec_Serie, short in_i16_Kanal, string in_str_Name, double in_dbl_AlarmMin, double in_dbl_AlarmMax)
        {
            foreach (string Art in new[] { "Messdaten", "ModulBeschreibung", "Eigenschaften" })
            {
                TestDatenbank.Löschen(db, Tabelle(in_dec_Serie, in_i16_Kanal, Art));
            }
            TestDatenbank.Anlegen(db, Tabelle(in_dec_Serie, in_i16_Kanal, "Messdaten"), TestDatenbank.MessdatenSpalten, TestDatenbank.MessdatenTypen);
            Anlegen(db, Tabelle(in_dec_Serie, in_i16_Kanal, "ModulBeschreibung"), "Zeit", 0.0, "Name", "", "Text", "", "VerwendeKanalInAufzeichnung", true, "ZyklusZeit", 0L);
            Anlegen(db, Tabelle(in_dec_Serie, in_i16_Kanal, "Eigenschaften"), "Zeit", 0.0, "Name", "", "AlarmMin", 0.0, "AlarmMax", 0.0,
                "AlarmVerzögerung", 0L, "Überwachung", 0L, "AnzeigeMin", 0.0, "AnzeigeMax", 0.0, "ZahlenFormat", "",
                "Einheit", 0L, "Messart", 0L, "MessbereichMin", 0.0, "MessbereichMax", 0.0, "ZyklusZeit", 0L, "Kommentar", "");

            double dbl_Jetzt = DateTime.UtcNow.ToOADate();
            TestDatenbank.Schreiben(db, Tabelle(in_dec_Serie, in_i16_Kanal, "ModulBeschreibung"), dbl_Jetzt, in_str_Name, "", true, ZyklusZeit);
            TestDatenbank.Schreiben(db, Tabelle(in_dec_Serie, in_i16_Kanal, "Eigenschaften"), dbl_Jetzt, in_str_Name, in_dbl_AlarmMin, in_dbl_AlarmMax, 0L, 0L,
                -20.0, 80.0, "", (long)Einheiten._enum.GradCelsius, (long)Messarten._enum.Temperatur, -40.0, 120.0, ZyklusZeit, "");

            Kanal k = new Kanal(in_dec_Serie, in_i16_Kanal, "EBT-IF3");
            k.AnzeigeDezimalPunktPosition = 1;
            k.WertSetzen(WerteTyp.eAnzeigeEinheit, DateTime.UtcNow, (int)Einheiten._enum.GradCelsius, 0, true);
            k.WertSetzen(WerteTyp.eAnzeigeMessart, DateTime.UtcNow, (int)Messarten._enum.Temperatur, 0, true);
            k.WertSetzen(WerteTyp.eAnzeigeBereichMinWert, DateTime.UtcNow, -20.0, 0, true);
            k.WertSetzen(WerteTyp.eAnzeigeBereichMaxWert, DateTime.UtcNow, 80.0, 0, true);
            k.WertSetzen(WerteTyp.eAlarmMinWert, DateTime.UtcNow, in_dbl_AlarmMin, 0, true);
            k.WertSetzen(WerteTyp.eAlarmMaxWert, DateTime.UtcNow, in_dbl_AlarmMax, 0, true);
            return k;
        }

        /// <summary>Schreibt eine Messwertzeile des Kanals, wie der Datensammler es tut.</summary>
        public static void MesswertSchreiben(PostgreSQL.PostgreSQL db, Kanal in_Kanal, DateTime in_dt_Zeit, double in_dbl_Wert, long in_i64_FehlerCode = 0, long in_i64_StatusCode = 0)
        {
            TestDatenbank.Schreiben(db, Tabelle(in_Kanal.SerienNummer.Value, in_Kanal.KanalNummer, "Messdaten"), in_dt_Zeit.ToOADate(), in_dbl_Wert, in_i64_FehlerCode, in_i64_StatusCode, "", "");
        }

        /// <summary>Legt die Tabelle an; die Spalten kommen als Paare aus Name und Beispielwert (für den Typ).</summary>
        private static void Anlegen(PostgreSQL.PostgreSQL db, string in_str_Tabelle, params object[] in_Spalten)
        {
            string[] Namen = in_Spalten.Where((o, i) => i % 2 == 0).Cast<string>().ToArray();
            Type[] Typen = in_Spalten.Where((o, i) => i % 2 == 1).Select(o => o.GetType()).ToArray();
            TestDatenbank.Anlegen(db, in_str_Tabelle, Namen, Typen);
        }
    }
}
