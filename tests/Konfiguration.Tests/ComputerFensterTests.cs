/*
 * Shows the computer settings window with a fixed name, IP address and MAC address, then clicks
 * its three buttons in turn. Each button's event is turned into a string and queued in a
 * BlockingCollection. After every click the test takes exactly one string, waiting up to 5 s, and
 * checks the action word together with the address and MAC of the computer.
 */
using System.Collections.Concurrent;
using System.Net;
using System.Windows.Forms;
using GUIModulKonfiguration;
using Xunit;
using static Konfiguration.Tests.Bedienung;

namespace Konfiguration.Tests
{
    public class ComputerFensterTests
    {
        /// <summary>
        /// Die Computereinstellungen: Aufzeichnung starten und stoppen und Schnittstellen neu
        /// einlesen lösen je ihr Ereignis mit der Adresse des Computers aus.
        /// </summary>
        [Fact]
        public void ComputerEinstellungen_StartenStoppenEinlesen_LösenIhreEreignisseAus()
        {
            Deutsch();
            // Lets TryTake wait for a handler even when the event is not raised synchronously
            // inside PerformClick.
            BlockingCollection<string> Ereignisse = new BlockingCollection<string>();
            using (f_ComputerEinstellungenKontextMenü Fenster = new f_ComputerEinstellungenKontextMenü())
            {
                Fenster.ComputerName = "Messrechner";
                Fenster.IPAdresse = IPAddress.Parse("192.168.10.7");
                Fenster.MACAdresse = "00:11:22:33:44:55";
                Fenster.evh_AufzeichnungStartenOderStoppen += (s, e) => Ereignisse.Add((e.AufzeichnungStarten ? "Starten " : "Stoppen ") + e.IPAdresse + " " + e.MACAdresse);
                Fenster.evh_SchnittstellenNeuEinlesen += (s, e) => Ereignisse.Add("Einlesen " + e.IPAdresse + " " + e.MACAdresse);
                Fenster.Show();
                // Keeps the window working until it is shown, before its labels are read.
                Warten(() => Fenster.Visible);
                Assert.Equal("192.168.10.7", Finden<Label>(Fenster, "l_IPAdresse").Text);

                foreach (string[] Knopf in new[] { new[] { "btn_AufzeichnungStarten", "Starten" }, new[] { "btn_AufzeichnungStoppen", "Stoppen" }, new[] { "btn_SchnittstellenNeuEinlesen", "Einlesen" } })
                {
                    Finden<Button>(Fenster, Knopf[0]).PerformClick();
                    string Ereignis;
                    // A missing event fails with the button name as the message.
                    Assert.True(Ereignisse.TryTake(out Ereignis, 5000), Knopf[0]);
                    Assert.Equal(Knopf[1] + " 192.168.10.7 00:11:22:33:44:55", Ereignis);
                }
            }
        }
    }
}
