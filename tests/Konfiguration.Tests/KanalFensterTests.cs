/*
 * Opens a channel's context menu through Öffnen, with German culture and a fixed computer address,
 * on a channel built by Temperaturkanal. The tests change its fields, click the buttons and catch
 * the resulting events. They check that cycle time, the recording flag and extended settings reach
 * the channel or the event. The last test follows "Erweitert" into f_KanalKonfiguration and checks
 * what its own apply event carries.
 */
using System;
using System.Net;
using System.Windows.Forms;
using GUIModulKonfiguration;
using Xunit;
using static KanalBeschreibung.KanalBeschreibung;
using static Konfiguration.Tests.Bedienung;

namespace Konfiguration.Tests
{
    /// <summary>
    /// Das Kontextmenü eines Kanals (f_KontextMenü) und sein "Erweitert", das Kanalfenster
    /// f_KanalKonfiguration.
    /// </summary>
    public class KanalFensterTests
    {
        private static readonly IPAddress Computer = IPAddress.Parse("192.168.10.5");

        /// <summary>
        /// Culture, language, address and channel are all set before Show, so the window builds its
        /// texts and fields from them.
        /// </summary>
        private static f_KontextMenü Öffnen(Kanal in_Kanal)
        {
            Deutsch();
            f_KontextMenü Menü = new f_KontextMenü();
            Menü.Sprache = Lokalisierung.Lokalisierung.Sprache;
            Menü.IPAdresse = Computer;
            Menü.Kanal = in_Kanal;
            Menü.Show();
            Warten(() => Menü.Visible);
            return Menü;
        }

        [Fact]
        public void KontextMenü_ÜbernehmenGibtZykluszeitUndAufzeichnungWeiter()
        {
            Kanal k = Temperaturkanal(1700001, 1);
            using (f_KontextMenü Menü = Öffnen(k))
            {
                Assert.Equal("15", Finden<TextBox>(Menü, "tb_ZyklusZeit").Text);
                // Thirty in the unit at index 1 must come out as 30 s in the channel's ZyklusZeit.
                Finden<TextBox>(Menü, "tb_ZyklusZeit").Text = "30";
                Finden<ComboBox>(Menü, "cb_ZeitEinheit").SelectedIndex = 1;
                Finden<CheckBox>(Menü, "cb_VerwendeKanalInAufzeichnung").Checked = false;
                KontextMenüKanalÜbernehmenGedrücktEventArgs Übernommen = null;
                Menü.KanalÜbernehmenGedrückt += (s, e) => Übernommen = e;

                Finden<Button>(Menü, "b_Übernehmen").PerformClick();

                // The event must carry the same channel instance that was changed in place,
                // together with the menu's IP address.
                Assert.Same(k, Übernommen.Kanal);
                Assert.Equal(Computer, Übernommen.IPAdresse);
                Assert.Equal(TimeSpan.FromSeconds(30), k.ZyklusZeit);
                Assert.False(k.VerwendeKanalInAufzeichnung);
            }
        }

        [Fact]
        public void KontextMenü_ZykluszeitUnterDemMinimum_WirdMitMeldungAbgelehnt()
        {
            using (f_KontextMenü Menü = Öffnen(Temperaturkanal(1700001, 1)))
            {
                // Five hundred in the unit at index 0 falls below the 1 s KleinsteZyklusZeit set
                // by Temperaturkanal.
                Finden<TextBox>(Menü, "tb_ZyklusZeit").Text = "500";
                Finden<ComboBox>(Menü, "cb_ZeitEinheit").SelectedIndex = 0;
                bool b_Gültig = true;

                // Validation runs inside Meldungen, so the message box it raises is closed and its
                // text captured as "Titel: Text".
                var Texte = Meldungen(() => b_Gültig = Finden<UserControl>(Menü, "uc_AufzeichnungsEinstellungen").ValidateChildren());

                Assert.False(b_Gültig);
                Assert.Contains("Einstellungen Zykluszeit: Das System unterstützt minimal die Zykluszeit 00:00:01.", Texte);
            }
        }

        [Fact]
        public void KontextMenü_Erweitert_ÖffnetKanalFenster_DessenÜbernehmenDieÄnderungenWeitergibt()
        {
            Kanal k = Temperaturkanal(1700001, 2);
            f_KanalKonfiguration Fenster = null;
            using (f_KontextMenü Menü = Öffnen(k))
            {
                // wie der Anzeige-Client: "Erweitert" öffnet das Kanalfenster
                Menü.KanalEinstellugenGedrückt += (s, e) =>
                {
                    // The handler creates the channel window inside the menu's using block; it
                    // outlives the menu and is disposed by the second using.
                    Fenster = new f_KanalKonfiguration();
                    Fenster.Kanal = e.Kanal;
                    Fenster.Show();
                    // The user name given here must reappear in the apply event.
                    Fenster.LoginDatenZuweisen("Prüfer", "geheim");
                };
                Finden<Button>(Menü, "b_Einstellungen").PerformClick();
            }
            using (Fenster)
            {
                Warten(() => Fenster.Visible);
                // The title comes from BeschreibungName, which Temperaturkanal sets to "Halle "
                // plus the channel number.
                Assert.Equal("Halle 2", Fenster.Text);
                Finden<TextBox>(Fenster, "tb_ModulBeschreibungsName").Text = "Halle 2 Nord";
                Finden<TextBox>(Fenster, "tb_MaxAlarm").Text = "50";
                Finden<TextBox>(Fenster, "tb_AnzeigeBereichMax").Text = "90";
                Finden<CheckBox>(Fenster, "cb_VerwendeKanalInAufzeichnung").Checked = false;
                f_KanalKonfiguration.ÄnderungenAmKanalVorgenommenEventArgs Übernommen = null;
                Fenster.evh_ÄnderungenAmKanalVorgenommen += (s, e) => Übernommen = e;

                Finden<Button>(Fenster, "b_Übernehmen").PerformClick();

                Assert.Equal("Prüfer", Übernommen.BenutzerName);
                Assert.Equal("Halle 2 Nord", Übernommen.Kanal.BeschreibungName);
                Assert.Equal(50.0, Übernommen.Kanal.AlarmMaxWert);
                // The minimum alarm was not edited, so it keeps the -5 set by Temperaturkanal.
                Assert.Equal(-5.0, Übernommen.Kanal.AlarmMinWert);
                Assert.Equal(90.0, Übernommen.Kanal.AnzeigeBereichMaxWert);
                Assert.False(Übernommen.Kanal.VerwendeKanalInAufzeichnung);
            }
        }
    }
}
