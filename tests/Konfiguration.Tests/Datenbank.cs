using System;
using Gemeinsam;
using static KanalBeschreibung.KanalBeschreibung;

namespace Konfiguration.Tests
{
    /// <summary>
    /// Messwerttabellen in BelreDorDB, angelegt und beschrieben wie vom Datensammler (TestDatenbank).
    /// </summary>
    public static class Datenbank
    {
        public static PostgreSQL.PostgreSQL Verbinden()
        {
            return TestDatenbank.Verbinden();
        }

        private static string Tabelle(Kanal in_Kanal)
        {
            return TestDatenbank.Tabelle(in_Kanal.SerienNummer.Value, in_Kanal.KanalNummer, "Messdaten");
        }

        /// <summary>Legt die Messwerttabelle des Kanals neu und leer an.</summary>
        public static Kanal KanalAnlegen(PostgreSQL.PostgreSQL db, decimal in_dec_Serie, short in_i16_Kanal)
        {
            Kanal k = Bedienung.Temperaturkanal(in_dec_Serie, in_i16_Kanal);
            TestDatenbank.Löschen(db, Tabelle(k));
            TestDatenbank.Anlegen(db, Tabelle(k), TestDatenbank.MessdatenSpalten, TestDatenbank.MessdatenTypen);
            return k;
        }

        /// <summary>Schreibt eine Messwertzeile des Kanals, wie der Datensammler es tut.</summary>
        public static void MesswertSchreiben(PostgreSQL.PostgreSQL db, Kanal in_Kanal, double in_dbl_Wert, long in_i64_FehlerCode, long in_i64_StatusCode)
        {
            TestDatenbank.Schreiben(db, Tabelle(in_Kanal), DateTime.UtcNow.ToOADate(), in_dbl_Wert, in_i64_FehlerCode, in_i64_StatusCode, "", "");
        }
    }
}
