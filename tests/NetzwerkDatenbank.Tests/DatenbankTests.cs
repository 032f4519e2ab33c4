/*
 * Integration tests against a running PostgreSQL server reached through TestDatenbank. Each
 * connection logs in as one of three roles: the display client, the administrator or the
 * data-collector service. The tests check connection status codes, then create a user, change its
 * rights and password, lock it, and read its row back after each step. MessreiheSchreiben builds
 * tables for a randomly numbered module: the administrator creates them, the collector fills them,
 * and the display role reads the last rows, bound tables and time-filtered merged views. Times are
 * stored as OLE Automation date doubles and compared through DateTime.FromOADate.
 */
using System;
using System.Data;
using System.Linq;
using System.Net;
using DatenbankVerbindungShared;
using Xunit;
using Gemeinsam;
using static MD5Kryptographie.MD5;

namespace NetzwerkDatenbank.Tests
{
    // Der Server wird über DATENBANK_ADRESSE und DATENBANK_PORT erreicht (Gemeinsam/TestDatenbank.cs).
    public class DatenbankTests
    {
        /// <summary>
        /// Parsed once; IPAddress.Parse throws if the configured address is not an IP literal.
        /// </summary>
        private static readonly IPAddress Adresse = IPAddress.Parse(TestDatenbank.Adresse);
        private static readonly int Port = TestDatenbank.Port;
        /// <summary>
        /// The display role's password is the same as its user name.
        /// </summary>
        private const string Admin = TestDatenbank.Admin, AdminPw = TestDatenbank.AdminPasswort, Dienst = TestDatenbank.Sammler, DienstPw = TestDatenbank.SammlerPasswort, Gui = "ECtrl_GUI";

        private static iDatenbankVerbindung Verbinden(string benutzer, string passwort)
        {
            return TestDatenbank.Verbinden(benutzer, passwort);
        }

        [Fact]
        public void Verbinden_Anmelden_Prüfen_MitDerRolleDerAnzeigen()
        {
            iDatenbankVerbindung db = Verbinden(Gui, Gui);
            db.AnDatenbankAnmelden(Gui, Gui);
            // After logging in, the check with the same credentials must report Verbunden.
            Assert.Equal(DatenBankStatus.Verbunden, db.DatenbankVerbindungPrüfen(Gui, Gui));
        }

        [Fact]
        public void FalschesPasswort_UndFehlendeDatenbank_GebenIhrenEigenenStatus()
        {
            // A new, unconnected instance; each status shows which step failed.
            iDatenbankVerbindung db = new PostgreSQL.PostgreSQL();
            Assert.Equal(DatenBankStatus.AuthentifizierungFehlgeschlagen, db.DatenbankVerbindung(Adresse, Port, "BelreDorDB", Gui, "falsch"));
            Assert.Equal(DatenBankStatus.KeineNutzerdatenbank, db.DatenbankVerbindung(Adresse, Port, "GibtEsNicht", Gui, Gui));
            // After both failed attempts there is no connection, so the check reports
            // KeineDatenbankVerbindung.
            Assert.Equal(DatenBankStatus.KeineDatenbankVerbindung, db.DatenbankVerbindungPrüfen(Gui, Gui));
        }

        // Die Zeile, die 018 für die Rechte eines Benutzers liest
        private static object[] Benutzer(iDatenbankVerbindung db, string name)
        {
            // Reads every user row and picks the row with this name; Single throws if there is no
            // match or more than one.
            DataRow zeile = db.GebundeneDatenTabelle(Gui, Gui, "SELECT \"BenutzerName\", \"PasswortHash\", \"Gesperrt\", \"DarfInitialisieren\", \"DarfAufzeichnungVerändern\", \"DarfEinstellungenVerändern\" FROM \"BenutzerListe\"")
                .Rows.Cast<DataRow>().Single(z => Convert.ToString(z[0]) == name);
            // Skip(1) drops the name, so index 0 is the password hash, index 1 the locked flag,
            // and indexes 2 to 4 the three rights.
            return zeile.ItemArray.Skip(1).ToArray();
        }

        [Fact]
        public void Benutzer_Anlegen_RechteÄndern_PasswortÄndernUndNeuZuweisen_Sperren()
        {
            iDatenbankVerbindung db = Verbinden(Admin, AdminPw);
            // Eight hex digits from a new Guid make the user name differ on each run.
            string name = "Prüfer" + Guid.NewGuid().ToString("N").Substring(0, 8), neu;
            Assert.Equal(DatenBankStatus.Befehl_Erfolgreich_Ausgeführt, db.NeuenBenutzerAnlegen(name, HashErzeugen("alt"), Admin, AdminPw));
            Assert.Equal(HashErzeugen("alt"), Benutzer(db, name)[0]);
            Assert.Equal(DatenBankStatus.Befehl_Erfolgreich_Ausgeführt, db.BenutzerZugriffsrechteÄndern(name, Admin, AdminPw, "Test", false, true, false, true));
            // The expected row, not the order of the four bool arguments, shows where each flag
            // lands: not locked, then rights true, true, false.
            Assert.Equal(new object[] { HashErzeugen("alt"), false, true, true, false }, Benutzer(db, name));
            // Passing a wrong old hash leaves the stored hash at "alt"; the status of this call is
            // not checked.
            db.BenutzerPasswortÄndern(name, HashErzeugen("neu"), HashErzeugen("falsch"), Admin, AdminPw, "Test");
            Assert.Equal(HashErzeugen("alt"), Benutzer(db, name)[0]);
            Assert.Equal(DatenBankStatus.Befehl_Erfolgreich_Ausgeführt, db.BenutzerPasswortÄndern(name, HashErzeugen("neu"), HashErzeugen("alt"), Admin, AdminPw, "Test"));
            Assert.Equal(HashErzeugen("neu"), Benutzer(db, name)[0]);
            Assert.Equal(DatenBankStatus.Befehl_Erfolgreich_Ausgeführt, db.BenutzerNeuesPasswortZuweisen(name, Admin, AdminPw, "vergessen", out neu));
            // The generated password is returned in neu, and the stored hash equals HashErzeugen
            // of that password.
            Assert.Equal(HashErzeugen(neu), Benutzer(db, name)[0]);
            Assert.Equal(DatenBankStatus.Befehl_Erfolgreich_Ausgeführt, db.BenutzerSperren(name, Admin, AdminPw, "Test"));
            // Index 1 is the Gesperrt column.
            Assert.Equal(true, Benutzer(db, name)[1]);
        }

        // Der Administrator legt die Tabellen eines Moduls an, der Datensammler schreibt hinein
        private static string[] MessreiheSchreiben()
        {
            // Formats the random number to eight digits, for example 1234 gives "ID: 00001234 CH:
            // "; Next(1, 99999999) yields 1 to 99999998.
            string modul = String.Format("ID: {0:00000000} CH: ", new Random().Next(1, 99999999));
            // t[0] and t[1] hold the measurements of channels 1 and 2, and t[2] holds the
            // description of channel 1.
            string[] t = { modul + "0001 Messdaten", modul + "0002 Messdaten", modul + "0001 ModulBeschreibung" };
            iDatenbankVerbindung admin = Verbinden(Admin, AdminPw), sammler = Verbinden(Dienst, DienstPw);
            string[] spalten = { "Zeit", "Messwert", "FehlerCode", "StatusCode", "MAC-Adresse", "Kommentar" };
            Type[] typen = { typeof(double), typeof(double), typeof(long), typeof(long), typeof(string), typeof(string) };
            // For table creation and the write commands, 0 means success.
            Assert.Equal(0, admin.NeueTabelleAnlegen(t[0], spalten, typen, null, false));
            Assert.Equal(0, admin.NeueTabelleAnlegen(t[1], spalten, typen, null, false));
            Assert.Equal(0, admin.NeueTabelleAnlegen(t[2], new[] { "Zeit", "BeschreibungName", "BeschreibungText", "VerwendeKanalInAufzeichnung", "ZyklusZeit" },
                new[] { typeof(double), typeof(string), typeof(string), typeof(bool), typeof(long) }, null, false));

            string einfügen = "INSERT INTO \"{0}\" VALUES(@p0, @p1, @p2, @p3, @p4, @p5)";
            // Two single rows for channel 1; the second row, at 45000.5 with status 7 and comment
            // "zweiter", is the latest one.
            Assert.Equal(0, sammler.DatenbankDataWriterBefehlAusführen(Dienst, DienstPw, new object[] { 45000.25, 20.5, 0L, 0L, "0A0B0C0D0E0F", "erster" }, String.Format(einfügen, t[0])));
            Assert.Equal(0, sammler.DatenbankDataWriterBefehlAusführen(Dienst, DienstPw, new object[] { 45000.5, 21.5, 0L, 7L, "0A0B0C0D0E0F", "zweiter" }, String.Format(einfügen, t[0])));
            // The parameter variant writes several rows with one statement: channel 2 gets times
            // 45000.25 and 45000.75, the second row with error code 5.
            Assert.Equal(0, sammler.DatenbankDataWriterParameterBefehlAusführen(Dienst, DienstPw, new[] {
                new object[] { 45000.25, 1.0, 0L, 0L, "0A0B0C0D0E0F", null }, new object[] { 45000.75, 2.0, 5L, 0L, "0A0B0C0D0E0F", null } }, String.Format(einfügen, t[1])));
            // The description row at 45000.5, "Temperatur", is the later of the two.
            Assert.Equal(0, sammler.DatenbankDataWriterParameterBefehlAusführen(Dienst, DienstPw, new[] {
                new object[] { 45000.0, "Alt", "", false, 1L }, new object[] { 45000.5, "Temperatur", "Halle 2", true, 600000000L } },
                "INSERT INTO \"" + t[2] + "\" VALUES(@p0, @p1, @p2, @p3, @p4)"));
            return t;
        }

        [Fact]
        public void Datensammler_Schreibt_Anzeige_LiestDieLetzteZeileEinesKanals()
        {
            string[] t = MessreiheSchreiben();
            // Characters 4 to 11 of "ID: 00001234 CH: …" are the eight digits, which are parsed as
            // the serial number.
            decimal serie = decimal.Parse(t[0].Substring(4, 8));
            iDatenbankVerbindung db = Verbinden(Gui, Gui);
            DateTime zeit; double wert; long status, fehler, zyklus; string kommentar, name, text; bool aufzeichnen;
            // The latest row of channel 1 is the one at 45000.5, written second.
            Assert.Equal(0, db.LetzteMesswertTabellenZeileLesen(Gui, Gui, "0A0B0C0D0E0F", serie, 1, out zeit, out wert, out status, out fehler, out kommentar));
            Assert.Equal(Tuple.Create(DateTime.FromOADate(45000.5), 21.5, 7L, 0L, "zweiter"), Tuple.Create(zeit, wert, status, fehler, kommentar));
            // Called with null for the MAC and without the comment; channel 2's latest row is
            // 45000.75 with status 0 and error code 5.
            Assert.Equal(0, db.LetzteMesswertTabellenZeileLesen(Gui, Gui, null, serie, 2, out zeit, out wert, out status, out fehler));
            Assert.Equal(Tuple.Create(DateTime.FromOADate(45000.75), 2.0, 0L, 5L), Tuple.Create(zeit, wert, status, fehler));
            Assert.Equal(0, db.LetzteModulBeschreibungTabellenZeileLesen(Gui, Gui, serie, 1, out zeit, out name, out text, out aufzeichnen, out zyklus));
            Assert.Equal(Tuple.Create(DateTime.FromOADate(45000.5), "Temperatur", "Halle 2", true, 600000000L), Tuple.Create(zeit, name, text, aufzeichnen, zyklus));
        }

        private static double[] Zeiten(DataTable tabelle)
        {
            // Column 0 is Zeit in every table and view read here.
            return tabelle.Rows.Cast<DataRow>().Select(z => Convert.ToDouble(z[0])).ToArray();
        }

        [Fact]
        public void Anzeige_LiestZeilenTabellenUndAnsichtenMitUndOhneZeitraum()
        {
            string[] t = MessreiheSchreiben(), m = { t[0], t[1] };
            iDatenbankVerbindung db = Verbinden(Gui, Gui);
            object[] grenzen;
            // Reads the single result row, typed as two doubles, into grenzen.
            Assert.Equal(0, db.DatenbankDataReaderBefehlAusführen(Gui, Gui, new[] { typeof(double), typeof(double) }, out grenzen, "SELECT MIN(\"Zeit\"), MAX(\"Zeit\") FROM \"" + t[0] + "\""));
            Assert.Equal(new object[] { 45000.25, 45000.5 }, grenzen);
            DataTable tabelle = db.GebundeneDatenTabelle(Gui, Gui, "SELECT * FROM \"" + t[1] + "\" ORDER BY \"Zeit\"");
            // The returned DataTable is named after the queried table.
            Assert.Equal(t[1], tabelle.TableName);
            Assert.Equal(new[] { 45000.25, 45000.75 }, Zeiten(tabelle));

            DataTable alle = db.TabellenAnsichtGenerieren(Gui, Gui, m);
            // The view merges both channel tables by time, so the four rows give three times and
            // 45000.25, present in both tables, appears once.
            Assert.Equal(new[] { 45000.25, 45000.5, 45000.75 }, Zeiten(alle));
            // Only channel 2 has a row at 45000.75, so every column except the time and its error
            // code 5 is DBNull.
            Assert.Equal(new object[] { 45000.75, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, 5L, DBNull.Value }, alle.Rows[2].ItemArray);
            // With a start of 45000.3, the rows at 45000.25 drop out.
            Assert.Equal(new[] { 45000.5, 45000.75 }, Zeiten(db.TabellenAnsichtGenerieren(Gui, Gui, m, DateTime.FromOADate(45000.3))));
            // Between 45000.3 and 45000.6, only 45000.5 remains.
            Assert.Equal(new[] { 45000.5 }, Zeiten(db.TabellenAnsichtGenerieren(Gui, Gui, m, DateTime.FromOADate(45000.3), DateTime.FromOADate(45000.6))));
        }
    }
}
