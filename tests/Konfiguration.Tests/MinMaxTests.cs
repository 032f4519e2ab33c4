using System.Windows.Forms;
using MinMaxStatusÜberwachung;
using Xunit;
using static KanalBeschreibung.KanalBeschreibung;
using static Konfiguration.Tests.Bedienung;

namespace Konfiguration.Tests
{
    /// <summary>
    /// Die Schaltfunktion MinMaxStatusÜberwachung (017): ihre Konfiguration und ihre Auswertung der
    /// neuesten Messwertzeilen in PostgreSQL.
    /// </summary>
    public class MinMaxTests
    {
        /// <summary>
        /// Stellt die Schaltfunktion über ihr Konfigurationselement ein, wie ein Benutzer im
        /// Schaltmodulfenster: Art der Überwachung, Schaltzustand im Normal- und im Fehlerfall
        /// (Index 0 = An) und die abgelegten Kanäle.
        /// </summary>
        private static void Konfigurieren(MinMaxStatusÜberwachung.MinMaxStatusÜberwachung in_Funktion, int in_i32_Art, int in_i32_Normalfall, int in_i32_Fehlerfall, params Kanal[] in_Kanäle)
        {
            using (Form Fenster = new Form())
            {
                UserControl Element = in_Funktion.SchaltKanalKonfiguration(in_Funktion.KonfigurationsString);
                Fenster.Controls.Add(Element);
                Fenster.Show();
                Warten(() => Fenster.Visible);
                foreach (Kanal k in in_Kanäle)
                {
                    Ablegen(Finden<GroupBox>(Element, "groupBox1"), k);
                }
                Finden<ComboBox>(Element, "cb_Überwachung").SelectedIndex = in_i32_Art;
                Finden<ComboBox>(Element, "cb_Schaltzustand").SelectedIndex = in_i32_Normalfall;
                Finden<ComboBox>(Element, "cb_ImFehlerFall").SelectedIndex = in_i32_Fehlerfall;
                // Das Element meldet seine Werte asynchron an die Schaltfunktion.
                Warten(() => in_Funktion.KonfigurationsString == string.Format(MinMaxStatusÜberwachung.Konfiguration.FormatString, new[] { 2, 1, 3 }[in_i32_Art], in_i32_Normalfall == 0, in_i32_Fehlerfall == 0));
            }
        }

        private static double Auswerten(MinMaxStatusÜberwachung.MinMaxStatusÜberwachung in_Funktion)
        {
            double dbl_Wert;
            Assert.True(in_Funktion.FunktionAuswerten(out dbl_Wert));
            return dbl_Wert;
        }

        [Fact]
        public void MinMax_KonfiguriertArtUndKanäle_WertetDieNeuestenZeilenAus()
        {
            Deutsch();
            PostgreSQL.PostgreSQL db = Datenbank.Verbinden();
            Kanal a = Datenbank.KanalAnlegen(db, 17000011, 1), b = Datenbank.KanalAnlegen(db, 17000011, 2);
            Datenbank.MesswertSchreiben(db, a, 21.0, 0, 0);
            Datenbank.MesswertSchreiben(db, b, 12.0, 0, 2);
            Datenbank.MesswertSchreiben(db, b, 45.0, 0, 1);
            MinMaxStatusÜberwachung.MinMaxStatusÜberwachung Funktion = new MinMaxStatusÜberwachung.MinMaxStatusÜberwachung();

            // Max.-Alarm, im Normalfall An, im Fehlerfall Aus; Kanal a doppelt abgelegt zählt einmal
            Konfigurieren(Funktion, 1, 0, 1, a, b, a);
            Assert.Equal("ArtDerÜberwachung:1\r\nnSchaltZustand:True\r\nnImFehlerFall:False", Funktion.KonfigurationsString);
            Funktion.DatenbankVerbindung = db;

            // die neueste Zeile von b meldet den Max.-Alarm (Statusbit 1)
            Warten(() => Auswerten(Funktion) == 1.0);
            Datenbank.MesswertSchreiben(db, b, 30.0, 0, 0);
            Assert.Equal(0.0, Auswerten(Funktion));
        }

        [Fact]
        public void MinMax_Fehlercodes_MesswertfehlerZählenNicht_AndereFehlerGebenDenFehlerfall()
        {
            Deutsch();
            PostgreSQL.PostgreSQL db = Datenbank.Verbinden();
            Kanal a = Datenbank.KanalAnlegen(db, 17000012, 1);
            MinMaxStatusÜberwachung.MinMaxStatusÜberwachung Funktion = new MinMaxStatusÜberwachung.MinMaxStatusÜberwachung();
            // Min.-/Max.-Alarm (Bits 1 und 2), im Normalfall An, im Fehlerfall An
            Konfigurieren(Funktion, 2, 0, 0, a);
            Funktion.DatenbankVerbindung = db;

            // eine leere Tabelle liefert "kein Modul an dieser Adresse" (23): Fehlerfall
            Warten(() => Auswerten(Funktion) == 1.0);
            Datenbank.MesswertSchreiben(db, a, 20.0, 0, 8);
            Assert.Equal(0.0, Auswerten(Funktion));
            Assert.True(Funktion.KanalZustandHatSichGeändert());
            Datenbank.MesswertSchreiben(db, a, 20.0, 1001, 0);
            Assert.Equal(0.0, Auswerten(Funktion));
            Assert.False(Funktion.KanalZustandHatSichGeändert());
            Datenbank.MesswertSchreiben(db, a, -8.0, 0, 2);
            Assert.Equal(1.0, Auswerten(Funktion));
            Datenbank.MesswertSchreiben(db, a, 20.0, 38, 0);
            Assert.Equal(1.0, Auswerten(Funktion));
        }
    }
}
