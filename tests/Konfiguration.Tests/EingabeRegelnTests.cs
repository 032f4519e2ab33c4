/*
 * Shows the settings controls for alarms, channel panel and recording cycle in a form under German
 * culture, then types text into their boxes and checks validation results, the messages raised and
 * the resulting values. Message text is collected through Meldungen while a validation or
 * assignment runs. The final check calls the cycle-time conversion directly, without a form.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using GUIModulKonfiguration;
using WerteTypen;
using Xunit;
using static KanalBeschreibung.KanalBeschreibung;
using static Konfiguration.Tests.Bedienung;

namespace Konfiguration.Tests
{
    /// <summary>
    /// Die Eingabeprüfungen und Grenzen der Einstellungselemente.
    /// </summary>
    public class EingabeRegelnTests
    {
        /// <summary>
        /// Sets German culture first so that inputs such as "1,5" parse with a comma. Waits until
        /// the form is visible before returning. The caller disposes the form with a using block,
        /// which also ends the shown control.
        /// </summary>
        private static Form Zeigen(Control in_Element)
        {
            Deutsch();
            Form Fenster = new Form();
            Fenster.Controls.Add(in_Element);
            Fenster.Show();
            Warten(() => Fenster.Visible);
            return Fenster;
        }

        [Fact]
        public void Alarme_NurImAnzeigebereich_VerzögerungGanzeMinutenBis500()
        {
            uc_AlarmEinstellungen Alarme = new uc_AlarmEinstellungen();
            using (Zeigen(Alarme))
            {
                Alarme.Kanal = Temperaturkanal(1700021, 1);
                Alarme.AlarmÄnderungenErlaubt = true;
                TextBox Max = Finden<TextBox>(Alarme, "tb_MaxAlarm"), Verzögerung = Finden<TextBox>(Alarme, "tb_AlarmVerzögerung");

                Max.Text = "90";
                // 90 exceeds the shown range of -20 to 80, so validation fails with exactly this
                // one message.
                Assert.Equal(new[] { "Max.-Alarm: Der Wert liegt außerhalb des gültigen Bereichs (-20 bis 80)." }, Meldungen(() => Assert.False(Alarme.ValidateChildren())));
                // The rejected text is not kept; the box shows 40 again.
                Assert.Equal("40", Max.Text);
                Max.Text = "80";
                Verzögerung.Text = "500";
                Assert.Empty(Meldungen(() => Assert.True(Alarme.ValidateChildren())));
                Assert.Equal(80.0, Alarme.MaxAlarm);

                // Meldet der Datensammler, dass das Modul den angenommenen Wert nicht schreiben konnte,
                // nennt die Meldung den Fehler.
                Kanal Antwort = Temperaturkanal(1700021, 1);
                // Error code 38 on the max alarm value is enough for assigning this answer channel
                // to produce a message.
                Antwort.WertSetzen(WerteTyp.eAlarmMaxWert, DateTime.UtcNow, 80.0, 38, false);
                Assert.StartsWith("Max.-Alarm: Funktion wird nicht unterstützt\r\nHalle 1\r\n", Assert.Single(Meldungen(() => Alarme.Kanal = Antwort)));

                Verzögerung.Text = "501";
                Assert.Equal(new[] { "Alarmverzögerung: Der Wert liegt außerhalb des gültigen Bereichs (0 Minuten bis 500 Minuten)." }, Meldungen(() => Assert.False(Alarme.ValidateChildren())));
                // After the rejected 501 the delay box shows 2 again.
                Assert.Equal("2", Verzögerung.Text);
                // 1,5 minutes is not a whole minute count: validation fails, yet no message is
                // raised.
                Verzögerung.Text = "1,5";
                Assert.Empty(Meldungen(() => Assert.False(Alarme.ValidateChildren())));
            }
        }

        [Fact]
        public void Alarme_SindNurEinstellbar_WennAnzeigebereichUndAlarmeBekanntSind()
        {
            uc_KanalEinstellungsPanel Panel = new uc_KanalEinstellungsPanel();
            using (Zeigen(Panel))
            {
                Panel.Kanal = Temperaturkanal(1700021, 1);
                Assert.True(Panel.AlarmEinstellungenErlauben);
                // A channel built only from number, slot and type name lacks the display range and
                // alarm data, so alarm settings are switched off.
                Panel.Kanal = new Kanal(1700021, 2, "EBT-IF3");
                Assert.False(Panel.AlarmEinstellungenErlauben);
            }
        }

        [Fact]
        public void Zykluszeit_KeineZahlWirdAbgelehnt_EinheitenWerdenUmgerechnet()
        {
            uc_AufzeichnungsEinstellungen Aufzeichnung = new uc_AufzeichnungsEinstellungen();
            using (Zeigen(Aufzeichnung))
            {
                Aufzeichnung.Kanal = Temperaturkanal(1700021, 1);
                TextBox Zeit = Finden<TextBox>(Aufzeichnung, "tb_ZyklusZeit");
                ComboBox Einheit = Finden<ComboBox>(Aufzeichnung, "cb_ZeitEinheit");
                Zeit.Text = "1,5";
                Einheit.SelectedIndex = 3;
                Assert.Empty(Meldungen(() => Assert.True(Aufzeichnung.ValidateChildren())));
                // Unit index 3 multiplies by 60 minutes: 1,5 × 60 = 90 minutes.
                Assert.Equal(TimeSpan.FromMinutes(90), Aufzeichnung.ZyklusZeit);
                Zeit.Text = "1,021";
                Einheit.SelectedIndex = 4;
                // With index 4, 1,021 days would be 1 day, 30 minutes and 14,4 seconds; the
                // expected value has whole minutes only.
                Assert.Equal(new TimeSpan(1, 0, 30, 0), Aufzeichnung.ZyklusZeit);

                Zeit.Text = "kurz";
                Assert.Contains("Einstellungen Zykluszeit: Zykluszeit:Der Wert liegt außerhalb des gültigen Bereichs.", Meldungen(() => Assert.False(Aufzeichnung.ValidateChildren())));
            }

            string str_Zeit;
            int i32_Einheit;
            // The culture is passed explicitly, so the decimal comma in "1,5" does not depend on
            // the thread culture; 90 seconds becomes 1,5 in unit index 2.
            KanalZyklusZeit.ZyklusZeitBerechnen(TimeSpan.FromSeconds(90), out str_Zeit, out i32_Einheit, new CultureInfo("de-DE"));
            Assert.Equal("1,5", str_Zeit);
            Assert.Equal(2, i32_Einheit);
        }
    }
}
