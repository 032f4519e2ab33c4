using System;
using System.Data;
using System.Linq;
using DatenbankVerbindungShared;
using Gemeinsam;
using Xunit;

namespace Datensammler.Tests
{
    /// <summary>
    /// Sieht nach, was der Datensammler in PostgreSQL geschrieben hat
    /// </summary>
    internal static class Datenbank
    {
        private static iDatenbankVerbindung priv_Verbindung;

        private static iDatenbankVerbindung Verbindung
        {
            get { return priv_Verbindung ?? (priv_Verbindung = TestDatenbank.Verbinden(TestDatenbank.Sammler, TestDatenbank.SammlerPasswort)); }
        }

        private static DataTable Lesen(string in_str_Befehl, decimal in_dec_Serie, short in_i16_Kanal, string in_str_Art = "Messdaten")
        {
            return Verbindung.GebundeneDatenTabelle("ECtrl_GUI", "ECtrl_GUI", string.Format(in_str_Befehl, "\"" + TestDatenbank.Tabelle(in_dec_Serie, in_i16_Kanal, in_str_Art) + "\""));
        }

        public static int Zeilen(decimal in_dec_Serie, short in_i16_Kanal)
        {
            DataTable t = Lesen("SELECT count(*) FROM {0}", in_dec_Serie, in_i16_Kanal);
            return t == null ? 0 : Convert.ToInt32(t.Rows[0][0]);
        }

        public static double LetzterWert(decimal in_dec_Serie, short in_i16_Kanal)
        {
            return Convert.ToDouble(Lesen("SELECT \"Messwert\" FROM {0} ORDER BY \"Index\" DESC LIMIT 1", in_dec_Serie, in_i16_Kanal).Rows[0][0]);
        }

        /// <summary>
        /// Zykluszeit in Sekunden und Aufzeichnung aus der neuesten Beschreibung des Kanals, z.B. "5 False"
        /// </summary>
        public static string Beschreibung(decimal in_dec_Serie, short in_i16_Kanal)
        {
            DataRow z = Lesen("SELECT \"ZyklusZeit\", \"VerwendeKanalInAufzeichnung\" FROM {0} ORDER BY \"Index\" DESC LIMIT 1", in_dec_Serie, in_i16_Kanal, "ModulBeschreibung").Rows[0];
            return TimeSpan.FromTicks(Convert.ToInt64(z[0])).TotalSeconds + " " + z[1];
        }

        /// <summary>
        /// Die zuletzt gespeicherten Schaltfunktionen eines Schaltmoduls, wenn sie nach in_dt_Seit gespeichert wurden
        /// </summary>
        public static string SchaltModulKonfiguration(decimal in_dec_Serie, DateTime in_dt_Seit)
        {
            DataTable t = Lesen("SELECT \"Zeit\", \"Kommentar\" FROM {0} WHERE \"Kommentar\" IS NOT NULL ORDER BY \"Index\" DESC LIMIT 1", in_dec_Serie, 1);
            return t != null && t.Rows.Count == 1 && DateTime.FromOADate(Convert.ToDouble(t.Rows[0][0])) >= in_dt_Seit ? Convert.ToString(t.Rows[0][1]) : null;
        }

        /// <summary>
        /// Legt einen Benutzer in der BenutzerListe an, wie das Datenbank-Plug-in es tut: ohne Rechte
        /// </summary>
        public static void BenutzerOhneRechteAnlegen(string in_str_Name, string in_str_Passwort)
        {
            Assert.Equal(DatenBankStatus.Befehl_Erfolgreich_Ausgeführt, Verbindung.NeuenBenutzerAnlegen(in_str_Name, MD5Kryptographie.MD5.HashErzeugen(in_str_Passwort),
                TestDatenbank.Sammler, TestDatenbank.SammlerPasswort));
        }
    }
}
