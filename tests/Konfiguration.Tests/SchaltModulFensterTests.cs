/*
 * Runs the switch-module configuration program from start to finish. The test first checks whether
 * it must rerun itself in a separate process, then starts a WinForms timer and invokes the
 * program's entry point; the timer ticks from that program's message loop. The timer callback
 * waits for the visible window, then checks the tabs and the output selector, configures a channel
 * and clicks apply. Any exception from those steps is stored in a shared variable, and the apply
 * event args are captured the same way. Both are checked only after the entry point returns.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Gemeinsam;
using GUIModulKonfiguration;
using SchaltFunktionShared;
using Xunit;
using static Konfiguration.Tests.Bedienung;

namespace Konfiguration.Tests
{
    public class SchaltModulFensterTests
    {
        /// <summary>
        /// GUIModulKonfiguration.exe: Main öffnet das Schaltmodulfenster; die Ausgänge bieten die
        /// MinMax-Überwachung aus Plugins an, ihre Konfiguration erscheint, und Übernehmen gibt das
        /// Schaltmodul mit der gewählten Funktion weiter.
        /// </summary>
        [Fact]
        public void Programm_AusgangBietetMinMaxAn_ÜbernehmenGibtModulMitFunktionWeiter()
        {
            // Stops here when ImEigenenProzess returns true, so that the checks below run only in
            // the process where the program's Plugins folder is found.
            if (EigenerProzess.ImEigenenProzess(this)) return;
            Exception Fehler = null;
            f_SchaltModulKonfiguration.ÄnderungenAmSchaltModulVorgenommenEventArgs Übernommen = null;

            // This is a System.Windows.Forms.Timer, so its Tick runs on the thread whose message
            // loop is started by the entry point below, polling every 200 ms.
            Timer Benutzer = new Timer { Interval = 200 };
            Benutzer.Tick += (s, e) =>
            {
                f_SchaltModulKonfiguration f = Application.OpenForms.OfType<f_SchaltModulKonfiguration>().FirstOrDefault();
                // Keeps polling until the window exists and is shown; stopping the timer before
                // the steps keeps a later tick from running them a second time.
                if (f == null || !f.Visible) return;
                Benutzer.Stop();
                try
                {
                    TabControl tc = Finden<TabControl>(f, "tc_SchaltModulKonfiguration");
                    // Index 0 is the module tab, followed by four channel tabs, so SelectedIndex 2
                    // is the tab for output 1.
                    Assert.Equal(new[] { "Modul", "Kanal 0", "Kanal 1", "Kanal 2", "Kanal 3" }, tc.TabPages.Cast<TabPage>().Select(t => t.Text));

                    tc.SelectedIndex = 2;
                    ComboBox Auswahl = Finden<ComboBox>(tc.TabPages[2], "cb_GewählteAusgangsFunktion");
                    // Each item is a DictionaryEntry whose Value is the function name and whose
                    // Key is a non-empty Guid; exactly one plugin is expected.
                    Assert.Equal(new object[] { "MinMaxStatusÜberwachung" }, Auswahl.Items.Cast<DictionaryEntry>().Select(d => d.Value));
                    Assert.NotEqual(Guid.Empty, (Guid)((DictionaryEntry)Auswahl.Items[0]).Key);
                    Auswahl.SelectedIndex = 0;
                    Control Konfiguration = tc.TabPages[2].Controls.Find("uc_SchaltKanalKonfiguration", true).Single();

                    // Max.-Alarm überwachen, einen Kanal aus dem Baum ablegen
                    Finden<ComboBox>(Konfiguration, "cb_Überwachung").SelectedIndex = 1;
                    Ablegen(Finden<GroupBox>(Konfiguration, "groupBox1"), Temperaturkanal(1700002, 3));
                    // After the drop, the first grid cell holds the channel's serial number as a
                    // string.
                    Assert.Equal("1700002", Finden<DataGridView>(Konfiguration, "dataGridView1").Rows[0].Cells[0].Value);

                    // Subscribed just before the click, so Übernommen receives the args raised by
                    // apply.
                    f.evh_ÄnderungenAmSchaltModulVorgenommen += (o, a) => Übernommen = a;
                    Finden<Button>(f, "b_Übernehmen").PerformClick();
                }
                catch (Exception ex)
                {
                    Fehler = ex;
                }
                // Placed after the catch so the window is closed whether or not a step failed.
                f.Close();
            };
            Benutzer.Start();

            // wie "mono GUIModulKonfiguration.exe": Program.Main
            typeof(f_SchaltModulKonfiguration).Assembly.EntryPoint.Invoke(null, null);

            // Reports a failure from the timer callback with the exception text as the message.
            Assert.True(Fehler == null, Convert.ToString(Fehler));
            Assert.NotNull(Übernommen);
            // Output 0 was left without a choice, so it has no function; output 1 (tab index 2)
            // carries the MinMax function.
            Assert.Null(Übernommen.SchaltModul.SchaltAusgänge[0].ZugewieseneSchaltFunktion);
            iSchaltFunktion Funktion = Assert.IsAssignableFrom<iSchaltFunktion>(Übernommen.SchaltModul.SchaltAusgänge[1].ZugewieseneSchaltFunktion);
            Assert.Equal("MinMaxStatusÜberwachung.MinMaxStatusÜberwachung", Funktion.GetType().FullName);
            // The configuration string is polled with Warten because it is filled after the
            // selection, not at once.
            Warten(() => Funktion.KonfigurationsString.StartsWith("ArtDerÜberwachung:1\r\n"));
        }
    }
}
