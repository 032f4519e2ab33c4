/*
 * Checks what the large display, the table view and the gauge show for channels created in the
 * test database. Each test writes measurements, opens a Fenster on the channels and selects a view
 * by name. It then polls with Fenster.Warten until the expected text or value appears before
 * asserting further. Each test uses its own module number. The gauge test also changes display and
 * alarm properties and calls AnsichtAktualisieren after each batch of new readings.
 */
using System;
using Gemeinsam;
using Xunit;
using static KanalBeschreibung.KanalBeschreibung;
using static Lokalisierung.Lokalisierung;

namespace Darstellung.Tests
{
    /// <summary>
    /// Was jede Darstellung aus der Datenbank zeigt: GrossAnzeige, TabellenAnsicht, Tacho.
    /// </summary>
    public class DarstellungenTests
    {
        [Fact]
        public void GrossAnzeige_ZeigtDenNeuestenWertGroß_MitMessartEinheitUndStatus()
        {
            // When ImEigenenProzess returns true, this instance stops here; the assertions run
            // only where it returns false.
            if (EigenerProzess.ImEigenenProzess(this)) return;
            var db = Datenbank.Verbinden();
            Kanal k = Datenbank.KanalAnlegen(db, 91000011, 1, "Kessel", 0, 25);
            Datenbank.MesswertSchreiben(db, k, DateTime.UtcNow.AddSeconds(-10), 19.0);
            // The newer value carries the over-max alarm status, so the view must show it rather
            // than the 19.0 written ten seconds earlier.
            Datenbank.MesswertSchreiben(db, k, DateTime.UtcNow, 25.5, 0, SystemStatus.SystemStatusÜberMaxAlarm);

            using (var f = new Fenster(db, k))
            {
                f.Wählen("GrossAnzeige");
                // The expected text uses the same "#0.0" pattern and culture as the test process,
                // so 25.5 keeps one decimal place.
                Fenster.Warten(() => f.Text("l_FormatierterAnzeigeWertUndEinheit") == 25.5.ToString("#0.0"));
                Assert.Equal(Messarten.GetString(Messarten._enum.Temperatur), f.Text("l_AktuelleMessart"));
                Assert.Equal(Einheiten.GetString(Einheiten._enum.GradCelsius), f.Text("l_AnzeigeEinheit"));
                Assert.Equal(SystemStatus.GetText(SystemStatus.SystemStatusÜberMaxAlarm), f.Text("l_Status"));
                // The value label must use a larger font than the measurement type label.
                Assert.True(f.Finden<System.Windows.Forms.Label>("l_FormatierterAnzeigeWertUndEinheit").Font.Size
                          > f.Finden<System.Windows.Forms.Label>("l_AktuelleMessart").Font.Size);
            }
        }

        [Fact]
        public void GrossAnzeige_OhneZahlenformat_ZeigtAuchDieNull()
        {
            if (EigenerProzess.ImEigenenProzess(this)) return;
            var db = Datenbank.Verbinden();
            Kanal k = Datenbank.KanalAnlegen(db, 91000014, 1, "Kessel", 0, 25);
            // Clearing the decimal point position leaves the channel without a number format.
            k.AnzeigeDezimalPunktPosition = null;
            Datenbank.MesswertSchreiben(db, k, DateTime.UtcNow, 0.0);

            using (var f = new Fenster(db, k))
            {
                f.Wählen("GrossAnzeige");
                // The wait is on the measurement type because the value text is what is under
                // test. The value 0.0 must then still appear as 0 and not as an empty text.
                Fenster.Warten(() => f.Text("l_AktuelleMessart") == Messarten.GetString(Messarten._enum.Temperatur));
                Assert.Equal("0", f.Text("l_FormatierterAnzeigeWertUndEinheit"));
            }
        }

        [Fact]
        public void TabellenAnsicht_ZeigtJeKanalEineZeile_RotBeiFehlerOderWarnung()
        {
            if (EigenerProzess.ImEigenenProzess(this)) return;
            var db = Datenbank.Verbinden();
            // Three channels of one module: a plain value, a value with over-max alarm status, and
            // error code 1200.
            Kanal gut = Datenbank.KanalAnlegen(db, 91000012, 1, "Gut", 0, 60);
            Kanal warnung = Datenbank.KanalAnlegen(db, 91000012, 2, "Warnung", 0, 60);
            Kanal fehler = Datenbank.KanalAnlegen(db, 91000012, 3, "Fehler", 0, 60);
            Datenbank.MesswertSchreiben(db, gut, DateTime.UtcNow, 21.0);
            Datenbank.MesswertSchreiben(db, warnung, DateTime.UtcNow, 61.0, 0, SystemStatus.SystemStatusÜberMaxAlarm);
            Datenbank.MesswertSchreiben(db, fehler, DateTime.UtcNow, 0.0, 1200);

            using (var f = new Fenster(db, gut, warnung, fehler))
            {
                f.Wählen("TabellenAnsicht");
                // The wait lasts until the third row's status shows the error text for 1200, so
                // all rows are filled before the counts and colours are checked.
                Fenster.Warten(() => f.Zelle(2, "Status") == FehlerMeldungen.GetText(1200));
                Assert.Equal(3, f.Tabelle.Rows.Count);
                Assert.Equal(new[] { "Gut", "Warnung", "Fehler" }, new[] { f.Zelle(0, "ModulBeschreibungsName"), f.Zelle(1, "ModulBeschreibungsName"), f.Zelle(2, "ModulBeschreibungsName") });
                // Rows with an alarm status or an error code are red; the plain channel is not.
                Assert.False(f.IstRot(0));
                Assert.True(f.IstRot(1));
                Assert.True(f.IstRot(2));
            }
        }

        [Fact]
        public void Tacho_ZeigtMinMaxUndMittelSeitStart_UndDieEigenschaftenÄndernBereichUndAlarm()
        {
            if (EigenerProzess.ImEigenenProzess(this)) return;
            var db = Datenbank.Verbinden();
            Kanal k = Datenbank.KanalAnlegen(db, 91000013, 1, "Kessel", 0, 60);
            Datenbank.MesswertSchreiben(db, k, DateTime.UtcNow.AddSeconds(-2), 20.0);

            using (var f = new Fenster(db, k))
            {
                f.Wählen("TachoAnzeige");
                // The first reading of 20 must be shown before more readings are written.
                Fenster.Warten(() => f.Tacho.Value == 20f);
                Datenbank.MesswertSchreiben(db, k, DateTime.UtcNow.AddSeconds(-1), 30.0);
                Datenbank.MesswertSchreiben(db, k, DateTime.UtcNow, 25.0);
                f.Form.AnsichtAktualisieren();
                // Min, max and mean cover all three readings since the view started. For 20, 30
                // and 25 that gives min 20, max 30 and mean (20 + 30 + 25) / 3 = 25.
                Fenster.Warten(() => f.Tacho.Value == 25f && f.Text("l_AvgWert").EndsWith(": " + 25.0.ToString("#0.0")));
                Assert.EndsWith(": " + 20.0.ToString("#0.0"), f.Text("l_MinWert"));
                Assert.EndsWith(": " + 30.0.ToString("#0.0"), f.Text("l_MaxWert"));

                f.EigenschaftenÄndern((anzeige, alarm) =>
                {
                    anzeige.GrenzenAusDatenbank = false;
                    anzeige.MinWert = 0;
                    anzeige.MaxWert = 50;
                    alarm.AlarmgrenzenAusDatenbank = false;
                    alarm.MinAlarmWert = 10;
                    alarm.MaxAlarmWert = 22;
                });
                // The property changes reach the gauge without a refresh. Limits from the database
                // are switched off first so that the given values apply.
                Assert.Equal(new[] { 0f, 50f, 10f, 22f }, new[] { f.Tacho.MinValue, f.Tacho.MaxValue, f.Tacho.AlarmMin, f.Tacho.AlarmMax });
                f.Form.AnsichtAktualisieren();
                // After the refresh, the newest reading of 25 exceeds the new maximum alarm of 22,
                // which must turn on the max alarm and the warning triangle.
                Fenster.Warten(() => f.Tacho.AlarmMaxAktiv && f.Tacho.WarndreieckEinschalten);

                // Ohne Alarmmeldungen zeigt der Tacho weiter den neuesten Wert, nur ohne Alarm.
                f.EigenschaftenÄndern((anzeige, alarm) => alarm.AlarmMeldungAktiv = false);
                // The value 40 is above the alarm limit of 22 and carries the over-max status.
                // Only the switched-off alarm messages can keep the max alarm off.
                Datenbank.MesswertSchreiben(db, k, DateTime.UtcNow, 40.0, 0, SystemStatus.SystemStatusÜberMaxAlarm);
                f.Form.AnsichtAktualisieren();
                Fenster.Warten(() => f.Tacho.Value == 40f && !f.Tacho.AlarmMaxAktiv);
            }
        }
    }
}
