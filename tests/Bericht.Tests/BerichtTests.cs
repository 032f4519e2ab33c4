/*
 * Checks the report window end to end. Each test starts Programm in its own process, either
 * through the start window against a PostgreSQL test server or directly from a table file. It then
 * parses the tab-separated T, P, S and Z lines that Programm prints into an Anzeige. Expected
 * cells use German formatting because the child process runs under de-DE. The database tests
 * create two fresh channel tables and write rows as the collector account; the display tests build
 * a table in memory and pass it on as an XML file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using DatenbankVerbindungShared;
using Gemeinsam;
using Xunit;

namespace Bericht.Tests
{
    // Der Server wird über DATENBANK_ADRESSE und DATENBANK_PORT erreicht (TestDatenbank).
    public class BerichtTests
    {
        /// <summary>
        /// Every test time is a minute offset from this instant; both the written rows and the
        /// expected Zeit cells are derived from it.
        /// </summary>
        private static readonly DateTime Beginn = new DateTime(2026, 3, 2, 8, 0, 0);   // UTC, wie in der Datenbank

        private class Anzeige
        {
            public string Titel;
            public Dictionary<string, string> Parameter = new Dictionary<string, string>();
            public string[] Spalten;
            public List<string[]> Zeilen = new List<string[]>();
        }

        // Startet Programm.Main als eigenen Prozess im Ausgabeordner (EigenerProzess) und liest, was es ausgibt.
        private static Anzeige Ausführen(params object[] in_Argumente)
        {
            Anzeige a = new Anzeige();
            // Lines without a known tag are ignored, such as the empty piece after the final
            // newline. A field is only read once its tag has matched.
            foreach (string[] t in EigenerProzess.Ausführen(in_Argumente).Ausgabe.Split('\n').Select(z => z.Split('\t')))
            {
                if (t[0] == "T") a.Titel = t[1];
                if (t[0] == "P") a.Parameter[t[1]] = t[2];
                // Empty header texts are dropped. A report without columns still prints an S line
                // with one empty field, and this must become an empty array, not one blank column.
                if (t[0] == "S") a.Spalten = t.Skip(1).Where(s => s != "").ToArray();
                // Cells keep their empty strings, since an empty value or status cell is part of
                // the expected row.
                if (t[0] == "Z") a.Zeilen.Add(t.Skip(1).ToArray());
            }
            return a;
        }

        private static string Z(int in_i32_Minuten)
        {
            // Goes through an OLE Automation date, as the stored rows do, and then to local time.
            // FromOADate returns an unspecified kind, which ToLocalTime treats as UTC. The result
            // is the expected text of the Zeit column.
            return DateTime.FromOADate(Beginn.AddMinutes(in_i32_Minuten).ToOADate()).ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss.ff", new CultureInfo("de-DE"));
        }

        private static void TexteGezeigt(Anzeige a)
        {
            // The window title is built from the report name entered by Programm, e.g. Bericht
            // "Wochenbericht".
            Assert.Equal("Bericht \"" + Programm.Name + "\"", a.Titel);
            Assert.Equal(Programm.Kopfzeile, a.Parameter["str_Kopfzeile"]);
            Assert.Equal(Programm.Fusszeile, a.Parameter["str_Fusszeile"]);
            Assert.Equal(Programm.Text, a.Parameter["str_BeschreibungsText"]);
        }

        #region Aus PostgreSQL über das Startfenster

        private static object[] Zeile(int in_i32_Minuten, double in_dbl_Wert, long in_i64_FehlerCode, long in_i64_StatusCode)
        {
            // Six values for the insert parameters @p0 to @p5: OA time, measured value, error
            // code, status code, a fixed text and null.
            return new object[] { Beginn.AddMinutes(in_i32_Minuten).ToOADate(), in_dbl_Wert, in_i64_FehlerCode, in_i64_StatusCode, "0A0B0C0D0E0F", null };
        }

        // Der Administrator legt zwei Kanäle an, der Datensammler schreibt ihre Zeilen.
        private static string[] ZweiKanäleSchreiben()
        {
            // A random module number gives each run its own pair of tables, so rows from other
            // runs cannot reach the report.
            int modul = new Random().Next(1, 99999999);
            string einfügen = "INSERT INTO \"{0}\" VALUES(@p0, @p1, @p2, @p3, @p4, @p5)";
            string[] t = { TestDatenbank.Tabelle(modul, 1, "Messdaten"), TestDatenbank.Tabelle(modul, 2, "Messdaten") };
            // Tables are created over the admin connection, while rows go in through the collector
            // account.
            iDatenbankVerbindung admin = TestDatenbank.Verbinden(), sammler = TestDatenbank.Verbinden(TestDatenbank.Sammler, TestDatenbank.SammlerPasswort);
            foreach (string tabelle in t)
                TestDatenbank.Anlegen(admin, tabelle, TestDatenbank.MessdatenSpalten, TestDatenbank.MessdatenTypen);
            // Channel 1 has a row at minute -60, which lies outside the requested window. Its row
            // at minute 10 carries status 1.
            Assert.Equal(0, sammler.DatenbankDataWriterParameterBefehlAusführen(TestDatenbank.Sammler, TestDatenbank.SammlerPasswort,
                new[] { Zeile(-60, 19.0, 0, 0), Zeile(0, 20.5, 0, 0), Zeile(10, 21.0, 0, 1), Zeile(20, 22.5, 0, 0) }, String.Format(einfügen, t[0])));
            // Channel 2 has no row at minute 10. Its row at minute 20 has error code 1000, so the
            // expected cells there are an empty value and an error text.
            Assert.Equal(0, sammler.DatenbankDataWriterParameterBefehlAusführen(TestDatenbank.Sammler, TestDatenbank.SammlerPasswort,
                new[] { Zeile(0, 30.25, 0, 0), Zeile(20, 0.0, 1000, 0) }, String.Format(einfügen, t[1])));
            return t;
        }

        [Fact]
        public void ZweiKanäleAusPostgreSQL_ZeigtDieTexteUndJeZeitEineZeileMitWertUndStatus()
        {
            string[] t = ZweiKanäleSchreiben();
            // Arguments follow Programm.Main: mode, address, port, a window from minute -1 to 30,
            // the table checkbox, then one table name per channel. The channels are labelled Kanal
            // 0 and Kanal 1 in that order.
            Anzeige a = Ausführen("Fenster", TestDatenbank.Adresse, TestDatenbank.Port, Beginn.AddMinutes(-1).ToOADate(), Beginn.AddMinutes(30).ToOADate(), true, t[0], t[1]);
            TexteGezeigt(a);
            Assert.Contains("BelreDorDB", a.Parameter["str_DatenbankInfos"]);
            Assert.Equal("Kanal 1", a.Parameter["str_Modul1Beschreibung"]);
            Assert.Equal(new[] { "Zeit", "Modul0Messwerte", "Modul0Statuswerte", "Modul1Messwerte", "Modul1Statuswerte" }, a.Spalten);
            // There is one row per time found in either channel within the window: minutes 0, 10
            // and 20. A channel without a row at that time gets two empty cells, as channel 2 does
            // at minute 10.
            Assert.Equal(new[] {
                new[] { Z(0), "20,5", "", "30,25", "" },
                new[] { Z(10), "21", "Max.-Alarm überschritten", "", "" },
                new[] { Z(20), "22,5", "", "", "Messbereich überschritten" } }, a.Zeilen);
        }

        [Fact]
        public void ZweiKanäleOhneTabelle_ZeigtNurDieTexte()
        {
            string[] t = ZweiKanäleSchreiben();
            Anzeige a = Ausführen("Fenster", TestDatenbank.Adresse, TestDatenbank.Port, Beginn.AddMinutes(-1).ToOADate(), Beginn.AddMinutes(30).ToOADate(), false, t[0], t[1]);
            TexteGezeigt(a);
            Assert.Contains("BelreDorDB", a.Parameter["str_DatenbankInfos"]);
            // With the table unchecked, no per-channel parameters reach the report, and it has
            // neither columns nor rows.
            Assert.DoesNotContain(a.Parameter.Keys, k => k.StartsWith("str_Modul"));
            Assert.Empty(a.Spalten);
            Assert.Empty(a.Zeilen);
        }

        #endregion

        #region Regeln der Anzeige: die Spalten von TabellenAnsichtGenerieren werden zu Zeit, Wert und Status je Kanal

        private static Anzeige Direkt(bool in_b_Tabelle, int in_i32_Kanäle, params object[][] in_Zeilen)
        {
            // The layout matches what Programm.Direkt reads: Zeit first, then three columns per
            // channel. The child derives the channel count as (columns - 1) / 3.
            DataTable tabelle = new DataTable("Messwerte");
            tabelle.Columns.Add("Zeit", typeof(double));
            for (int c = 0; c < in_i32_Kanäle; c++)
            {
                tabelle.Columns.Add("K" + c + " Messwert", typeof(double));
                tabelle.Columns.Add("K" + c + " FehlerCode", typeof(long));
                tabelle.Columns.Add("K" + c + " StatusCode", typeof(long));
            }
            foreach (object[] z in in_Zeilen)
                tabelle.Rows.Add(new object[] { Beginn.AddMinutes((int)z[0]).ToOADate() }.Concat(z.Skip(1)).ToArray());
            string datei = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            // The schema is written along with the data, so the child's ReadXml restores the
            // double and long column types.
            tabelle.WriteXml(datei, XmlWriteMode.WriteSchema);
            // The temporary file is deleted even when the child or the parsing throws.
            try { return Ausführen("Anzeige", datei, in_b_Tabelle); }
            finally { File.Delete(datei); }
        }

        [Fact]
        public void EinKanal_WertOderFehlertextOderStatustext()
        {
            // Three cases for one channel: a value alone, error code 1001 without a value, and a
            // value with status 2. The expected status cells are empty, the error text and the
            // status text.
            Anzeige a = Direkt(true, 1, new object[] { 0, 20.5, null, null }, new object[] { 10, null, 1001L, null }, new object[] { 20, 21.0, null, 2L });
            Assert.Equal(new[] { "Zeit", "Modul0Messwerte", "Modul0Statuswerte" }, a.Spalten);
            Assert.Equal(new[] {
                new[] { Z(0), "20,5", "" },
                new[] { Z(10), "", "Messbereich unterschritten" },
                new[] { Z(20), "21", "Min.-Alarm unterschritten" } }, a.Zeilen);
            // The child escapes CR and LF, so the break between measurement type and unit appears
            // as a literal \r\n.
            Assert.Equal("Temperatur\\r\\n[°C]", a.Parameter["str_Modul0MesswertUndEinheit"]);
        }

        [Fact]
        public void MehrereKanäle_InIhrerReihenfolge_FehlercodeVorStatus()
        {
            // Channel 1 has both error code 1000 and status 4, and only the error text is expected
            // in its status cell. Channels 0 and 2 have values without codes.
            Anzeige a = Direkt(true, 3, new object[] { 0, 1.5, null, null, null, 1000L, 4L, 3.25, null, null });
            Assert.Equal(new[] { "Zeit", "Modul0Messwerte", "Modul0Statuswerte", "Modul1Messwerte", "Modul1Statuswerte", "Modul2Messwerte", "Modul2Statuswerte" }, a.Spalten);
            Assert.Equal(new[] { new[] { Z(0), "1,5", "", "", "Messbereich überschritten", "3,25", "" } }, a.Zeilen);
            // Programm.Direkt labels channels Kanal 0, Kanal 1 and Kanal 2, so the third channel's
            // description is Kanal 2.
            Assert.Equal("Kanal 2", a.Parameter["str_Modul2Beschreibung"]);
        }

        #endregion
    }
}
