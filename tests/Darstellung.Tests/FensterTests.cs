/*
 * Drives the display window as a user would, over channels whose tables Datenbank has just
 * rebuilt, and checks which display plug-ins are offered and that each one shows the newest stored
 * row. Each test hands itself to EigenerProzess first and returns at once in the test host, so its
 * body runs in a separate process where the Plugins folder is found. The views fill in from timers
 * and events, so the body waits with Fenster.Warten before reading them.
 */
using System;
using System.Linq;
using Gemeinsam;
using Xunit;
using static KanalBeschreibung.KanalBeschreibung;
using static Lokalisierung.Lokalisierung;

namespace Darstellung.Tests
{
    /// <summary>
    /// Das Darstellungsfenster auf mehreren Kanälen mit dem PostgreSQL-Plugin: es bietet die
    /// Darstellungs-Plug-ins aus Plugins/ an, und jede zeigt die neuesten Zeilen der Datenbank.
    /// </summary>
    public class FensterTests
    {
        [Fact]
        public void Fenster_BietetDieDreiDarstellungenAn_UndJedeZeigtDieNeuestenWerte()
        {
            if (EigenerProzess.ImEigenenProzess(this)) return;
            var db = Datenbank.Verbinden();
            // Both channels use series 91000001, which no other test here uses, so KanalAnlegen
            // drops and recreates only their tables. The values written below all lie inside the
            // alarm limits 0 to 60.
            Kanal a = Datenbank.KanalAnlegen(db, 91000001, 1, "Vorlauf", 0, 60);
            Kanal b = Datenbank.KanalAnlegen(db, 91000001, 2, "Rücklauf", 0, 60);
            // Channel a gets an older row (20.0, a minute ago) and a newer one (21.5), so a
            // display that shows 20.0 is reading the wrong row.
            Datenbank.MesswertSchreiben(db, a, DateTime.UtcNow.AddMinutes(-1), 20.0);
            Datenbank.MesswertSchreiben(db, a, DateTime.UtcNow, 21.5);
            Datenbank.MesswertSchreiben(db, b, DateTime.UtcNow, 35.0);

            using (var f = new Fenster(db, a, b))
            {
                Assert.Equal(new[] { "GrossAnzeige", "TabellenAnsicht", "TachoAnzeige" }, f.Darstellungen.OrderBy(n => n));

                f.Wählen("GrossAnzeige");
                // KanalAnlegen sets one decimal place, so 21.5 is compared in the current
                // culture's format, for example "21,5" under German settings.
                Fenster.Warten(() => f.Text("l_FormatierterAnzeigeWertUndEinheit") == 21.5.ToString("#0.0"));

                f.Wählen("TabellenAnsicht");
                Fenster.Warten(() => f.Zelle(0, "Messwert") == 21.5.ToString("#0.0") && f.Zelle(1, "Messwert") == 35.0.ToString("#0.0"));

                f.Wählen("TachoAnzeige");
                Fenster.Warten(() => f.Tacho.Value == 21.5f);
                // Index 1 is b, the second channel handed to the window, so the needle has to move
                // from 21.5 to 35.
                f.KanalWählen(1);
                Fenster.Warten(() => f.Tacho.Value == 35f);
                Assert.Equal(1, f.Finden<System.Windows.Forms.ComboBox>("cb_GeräteAuswahl").SelectedIndex);
            }
        }

        [Fact]
        public void Fenster_ZeigtNeuereZeilenBeimNächstenAuffrischen_UndNimmtKanäleHinzu()
        {
            if (EigenerProzess.ImEigenenProzess(this)) return;
            var db = Datenbank.Verbinden();
            Kanal a = Datenbank.KanalAnlegen(db, 91000002, 1, "Vorlauf", 0, 60);
            Kanal c = Datenbank.KanalAnlegen(db, 91000002, 3, "Außen", 0, 60);
            Datenbank.MesswertSchreiben(db, a, DateTime.UtcNow, 21.5);
            Datenbank.MesswertSchreiben(db, c, DateTime.UtcNow, 4.0);

            using (var f = new Fenster(db, a))
            {
                f.Wählen("TabellenAnsicht");
                Fenster.Warten(() => f.Zelle(0, "Messwert") == 21.5.ToString("#0.0"));

                // das Auffrischen, das 018 bei neuen Daten auslöst
                Datenbank.MesswertSchreiben(db, a, DateTime.UtcNow, 22.5);
                // The result is asserted without waiting, so the refresh has to have updated the
                // table by the time it returns.
                f.Form.AnsichtAktualisieren();
                Assert.Equal(22.5.ToString("#0.0"), f.Zelle(0, "Messwert"));

                // danach der Zeitgeber des Fensters (Zykluszeit des Kanals, 5 s)
                Datenbank.MesswertSchreiben(db, a, DateTime.UtcNow, 23.5);
                // There is no explicit refresh here. The window's own timer runs on the channel's
                // 5 s cycle time, well inside Warten's 15 s limit.
                Fenster.Warten(() => f.Zelle(0, "Messwert") == 23.5.ToString("#0.0"));

                // c was written before the window opened, and adding it has to bring its row in as
                // row 1.
                f.Form.KanalHinzufügen(c);
                Fenster.Warten(() => f.Tabelle.Rows.Count == 2 && f.Zelle(1, "Messwert") == 4.0.ToString("#0.0"));
            }
        }

        [Fact]
        public void Fenster_ZeigtFürKanalOhneZeilenOderMitFehlercodeDenFehlertext()
        {
            if (EigenerProzess.ImEigenenProzess(this)) return;
            var db = Datenbank.Verbinden();
            Kanal leer = Datenbank.KanalAnlegen(db, 91000003, 1, "Leer", 0, 60);
            Kanal fehler = Datenbank.KanalAnlegen(db, 91000003, 2, "Fühlerbruch", 0, 60);
            Datenbank.MesswertSchreiben(db, fehler, DateTime.UtcNow, 12.0, 1200);

            using (var f = new Fenster(db, leer, fehler))
            {
                f.Wählen("TabellenAnsicht");
                // The channel without rows shows the text for code 23, and the other shows the
                // text for its own code. Both leave Messwert empty.
                Fenster.Warten(() => f.Zelle(0, "Status") == FehlerMeldungen.GetText(23) && f.Zelle(1, "Status") == FehlerMeldungen.GetText(1200));
                Assert.Equal("", f.Zelle(0, "Messwert"));
                Assert.Equal("", f.Zelle(1, "Messwert"));

                f.Wählen("GrossAnzeige");
                Fenster.Warten(() => f.Text("l_Status") == FehlerMeldungen.GetText(23));
                Assert.Equal("---", f.Text("l_FormatierterAnzeigeWertUndEinheit"));
                f.KanalWählen(1);
                Fenster.Warten(() => f.Text("l_Status") == FehlerMeldungen.GetText(1200));
                Assert.Equal("---", f.Text("l_FormatierterAnzeigeWertUndEinheit"));

                f.Wählen("TachoAnzeige");
                Fenster.Warten(() => f.Tacho.FehlerAktiv && f.Tacho.FehlerSymbolEinschalten);
            }
        }
    }
}
