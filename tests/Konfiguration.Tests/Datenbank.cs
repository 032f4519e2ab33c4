using System;
using System.Linq;
using System.Net;
using DatenbankVerbindungShared;
using Xunit;
using static KanalBeschreibung.KanalBeschreibung;

namespace Konfiguration.Tests
{
    /// <summary>
    /// Messwerttabellen in BelreDorDB, angelegt und beschrieben mit den Methoden des
    /// PostgreSQL-Plugins (019) wie vom Datensammler; der Server ist DATENBANK_ADRESSE (Vorgabe
    /// 127.0.0.1), Port DATENBANK_PORT (5432).
    /// </summary>
    public static class Datenbank
    {
        private const string Admin = "ECtrl_Admin", AdminPasswort = "TheAdminPassword";
        private const string Sammler = "ECtrl_DaSaDi", SammlerPasswort = "TheServicePassword";

        public static PostgreSQL.PostgreSQL Verbinden()
        {
            PostgreSQL.PostgreSQL db = new PostgreSQL.PostgreSQL();
            Assert.Equal(DatenBankStatus.Verbunden, db.DatenbankVerbindung(IPAddress.Parse(Environment.GetEnvironmentVariable("DATENBANK_ADRESSE") ?? "127.0.0.1"),
                int.Parse(Environment.GetEnvironmentVariable("DATENBANK_PORT") ?? "5432"), "BelreDorDB", Admin, AdminPasswort));
            return db;
        }

        private static string Tabelle(Kanal in_Kanal)
        {
            return string.Format("ID: {0:00000000} CH: {1:0000} Messdaten", in_Kanal.SerienNummer, in_Kanal.KanalNummer);
        }

        /// <summary>Legt die Messwerttabelle des Kanals neu und leer an.</summary>
        public static Kanal KanalAnlegen(PostgreSQL.PostgreSQL db, decimal in_dec_Serie, short in_i16_Kanal)
        {
            Kanal k = Bedienung.Temperaturkanal(in_dec_Serie, in_i16_Kanal);
            db.DatenbankAllgemeinenBefehlAusführen(Admin, AdminPasswort, "DROP TABLE IF EXISTS \"" + Tabelle(k) + "\"");
            Assert.Equal(0, db.NeueTabelleAnlegen(Tabelle(k), new[] { "Zeit", "Messwert", "FehlerCode", "StatusCode", "MAC-Adresse", "Kommentar" },
                new[] { typeof(double), typeof(double), typeof(long), typeof(long), typeof(string), typeof(string) }, null, false));
            return k;
        }

        /// <summary>Schreibt eine Messwertzeile des Kanals, wie der Datensammler es tut.</summary>
        public static void MesswertSchreiben(PostgreSQL.PostgreSQL db, Kanal in_Kanal, double in_dbl_Wert, long in_i64_FehlerCode, long in_i64_StatusCode)
        {
            object[] Werte = { DateTime.UtcNow.ToOADate(), in_dbl_Wert, in_i64_FehlerCode, in_i64_StatusCode, "", "" };
            Assert.Equal(0, db.DatenbankDataWriterBefehlAusführen(Sammler, SammlerPasswort, Werte,
                "INSERT INTO \"" + Tabelle(in_Kanal) + "\" VALUES (" + string.Join(", ", Werte.Select((o, i) => "@p" + i)) + ")"));
        }
    }
}
