/*
 * Checks the rules behind the displays on single rows: how error and status codes show in the
 * table's text and colour, where the tacho's alarm limits come from, and how unit and measurement
 * type turn into text in the table, the tacho and the window title.
 */
using System;
using Gemeinsam;
using Xunit;
using static KanalBeschreibung.KanalBeschreibung;
using static Lokalisierung.Lokalisierung;

namespace Darstellung.Tests
{
    /// <summary>
    /// Die Regeln, auf denen die Darstellungen beruhen: Fehler- und Warnzeilen, Alarmgrenzen,
    /// Einheiten- und Messartentexte.
    /// </summary>
    public class RegelnTests
    {
        [Fact]
        public void FehlerUndWarnzeilen_ZeigenIhrenText_MesswertfehlerSindNichtRot()
        {
            if (EigenerProzess.ImEigenenProzess(this)) return;
            var db = Datenbank.Verbinden();
            Kanal messfehler = Datenbank.KanalAnlegen(db, 91000021, 1, "Messfehler", 0, 60);
            // Warnung has a lower alarm limit of 10, and its value 8.5 lies below it, which
            // matches the status code written with it.
            Kanal warnung = Datenbank.KanalAnlegen(db, 91000021, 2, "Warnung", 10, 60);
            Datenbank.MesswertSchreiben(db, messfehler, DateTime.UtcNow, 5.0, 1001);
            Datenbank.MesswertSchreiben(db, warnung, DateTime.UtcNow, 8.5, 0, SystemStatus.SystemStatusUnterMinAlarm);

            using (var f = new Fenster(db, messfehler, warnung))
            {
                f.Wählen("TabellenAnsicht");
                // Row 0 holds the error-code channel and row 1 the status-code channel, in the
                // order the channels were handed to the window.
                Fenster.Warten(() => f.Zelle(1, "Status") == SystemStatus.GetText(SystemStatus.SystemStatusUnterMinAlarm));
                // ein Fehlercode verdeckt den Wert, ein Statuscode steht neben ihm
                Assert.Equal(FehlerMeldungen.GetText(1001), f.Zelle(0, "Status"));
                Assert.Equal("", f.Zelle(0, "Messwert"));
                Assert.Equal(8.5.ToString("#0.0"), f.Zelle(1, "Messwert"));
                // Messwertfehler 1000, 1001, 1100, 1101 und 2001 bekommen kein Symbol und bleiben ungefärbt
                Assert.False(f.IstRot(0));
                // IstRot samples a pixel at the left edge of the Einheit cell, so only the painted
                // row colour counts, not the text.
                Assert.True(f.IstRot(1));
            }
        }

        [Fact]
        public void Alarmgrenzen_KommenAusDerDatenbankUndDemKanal()
        {
            if (EigenerProzess.ImEigenenProzess(this)) return;
            var db = Datenbank.Verbinden();
            // The limits 5 and 30 go into both the Eigenschaften table and the Kanal object. The
            // value 31.0 lies above the upper limit.
            Kanal k = Datenbank.KanalAnlegen(db, 91000022, 1, "Kessel", 5, 30);
            Datenbank.MesswertSchreiben(db, k, DateTime.UtcNow, 31.0, 0, SystemStatus.SystemStatusÜberMaxAlarm);

            using (var f = new Fenster(db, k))
            {
                f.Wählen("TabellenAnsicht");
                // 30.0.ToString() gives "30", with no decimal places.
                Fenster.Warten(() => f.Zelle(0, "MaxAlarm") == 30.0.ToString());
                Assert.Equal(5.0.ToString(), f.Zelle(0, "MinAlarm"));

                f.Wählen("TachoAnzeige");
                Fenster.Warten(() => f.Tacho.Value == 31f);
                Assert.Equal(5f, f.Tacho.AlarmMin);
                Assert.Equal(30f, f.Tacho.AlarmMax);
                Assert.True(f.Tacho.AlarmGrenzenAnzeigen);
                Assert.True(f.Tacho.AlarmMaxAktiv);
                // Only the exceeded limit is active: 31 is above 30 but not below 5.
                Assert.False(f.Tacho.AlarmMinAktiv);
            }
        }

        [Fact]
        public void EinheitUndMessart_StehenAlsTextInDenDarstellungen()
        {
            if (EigenerProzess.ImEigenenProzess(this)) return;
            var db = Datenbank.Verbinden();
            Kanal k = Datenbank.KanalAnlegen(db, 91000023, 1, "Kessel", 0, 60);
            Datenbank.MesswertSchreiben(db, k, DateTime.UtcNow, 40.0);
            // The expected texts are taken from Messarten and Einheiten rather than written out,
            // so they follow the current language.
            string str_Messart = Messarten.GetString(Messarten._enum.Temperatur);
            string str_Einheit = Einheiten.GetString(Einheiten._enum.GradCelsius);

            using (var f = new Fenster(db, k))
            {
                f.Wählen("TabellenAnsicht");
                Fenster.Warten(() => f.Zelle(0, "Einheit") == str_Einheit);
                Assert.Equal(str_Messart, f.Zelle(0, "Messart"));

                f.Wählen("TachoAnzeige");
                // The tacho dial puts the measurement type on the first line and the unit in
                // brackets on a second line, split by CRLF.
                Fenster.Warten(() => f.Tacho.DialText == str_Messart + "\r\n[" + str_Einheit + "]");
                Assert.EndsWith(" " + str_Messart + " [" + str_Einheit + "]", f.Form.Text);
            }
        }
    }
}
