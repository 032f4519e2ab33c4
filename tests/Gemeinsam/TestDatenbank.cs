using System;
using System.Linq;
using System.Net;
using DatenbankVerbindungShared;
using Xunit;

namespace Gemeinsam
{
    /// <summary>
    /// BelreDorDB für die Tests, angelegt und beschrieben mit den Methoden des PostgreSQL-Plugins (019)
    /// wie vom Administrator und vom Datensammler; der Server ist DATENBANK_ADRESSE (Vorgabe
    /// 127.0.0.1), Port DATENBANK_PORT (5432), siehe PostgreSQL/schema/datenbank-starten.sh.
    /// </summary>
    internal static class TestDatenbank
    {
        #region Zugang

        public const string Admin = "ECtrl_Admin", AdminPasswort = "TheAdminPassword";
        public const string Sammler = "ECtrl_DaSaDi", SammlerPasswort = "TheServicePassword";

        public static readonly string Adresse = Environment.GetEnvironmentVariable("DATENBANK_ADRESSE") ?? "127.0.0.1";
        public static readonly int Port = int.Parse(Environment.GetEnvironmentVariable("DATENBANK_PORT") ?? "5432");

        /// <summary>Verbindet mit BelreDorDB, als Administrator, wenn kein Benutzer genannt ist.</summary>
        public static PostgreSQL.PostgreSQL Verbinden(string in_str_Benutzer = Admin, string in_str_Passwort = AdminPasswort)
        {
            PostgreSQL.PostgreSQL db = new PostgreSQL.PostgreSQL();
            Assert.Equal(DatenBankStatus.Verbunden, db.DatenbankVerbindung(IPAddress.Parse(Adresse), Port, "BelreDorDB", in_str_Benutzer, in_str_Passwort));
            return db;
        }

        #endregion

        #region Tabellen

        /// <summary>Die Spalten einer Messdaten-Tabelle, wie der Datensammler sie schreibt.</summary>
        public static readonly string[] MessdatenSpalten = { "Zeit", "Messwert", "FehlerCode", "StatusCode", "MAC-Adresse", "Kommentar" };
        public static readonly Type[] MessdatenTypen = { typeof(double), typeof(double), typeof(long), typeof(long), typeof(string), typeof(string) };

        /// <summary>Der Name der Tabelle eines Kanals, z. B. "ID: 00000042 CH: 0001 Messdaten".</summary>
        public static string Tabelle(decimal in_dec_Serie, short in_i16_Kanal, string in_str_Art)
        {
            return string.Format("ID: {0:00000000} CH: {1:0000} {2}", in_dec_Serie, in_i16_Kanal, in_str_Art);
        }

        /// <summary>Löscht die Tabelle, falls es sie gibt.</summary>
        public static void Löschen(iDatenbankVerbindung db, string in_str_Tabelle)
        {
            db.DatenbankAllgemeinenBefehlAusführen(Admin, AdminPasswort, "DROP TABLE IF EXISTS \"" + in_str_Tabelle + "\"");
        }

        /// <summary>Legt die Tabelle leer an.</summary>
        public static void Anlegen(iDatenbankVerbindung db, string in_str_Tabelle, string[] in_Spalten, Type[] in_Typen)
        {
            Assert.Equal(0, db.NeueTabelleAnlegen(in_str_Tabelle, in_Spalten, in_Typen, null, false));
        }

        /// <summary>Schreibt eine Zeile als Datensammler.</summary>
        public static void Schreiben(iDatenbankVerbindung db, string in_str_Tabelle, params object[] in_Werte)
        {
            string str_Parameter = string.Join(", ", in_Werte.Select((o, i) => "@p" + i));
            Assert.Equal(0, db.DatenbankDataWriterBefehlAusführen(Sammler, SammlerPasswort, in_Werte,
                "INSERT INTO \"" + in_str_Tabelle + "\" VALUES (" + str_Parameter + ")"));
        }

        #endregion
    }
}
