/*
 * Drives the virtual-channel window on the test thread. Two channels are dropped onto it, two
 * formulas are compiled over them, and apply sends the edited channel. The window does not compile
 * by itself: it raises evh_CodeNeuKompilieren, the handler queues the args in a
 * BlockingCollection, and the Übersetzen helper takes them, compiles the fragment on the channel
 * and assigns the channel back to the window. One formula compiles and yields a value, while the
 * other fails and shows compiler output. The field values typed before apply are then checked on
 * the sent channel and the event args.
 */
using System;
using System.Collections.Concurrent;
using System.Windows.Forms;
using GUIModulKonfiguration;
using Xunit;
using static KanalBeschreibung.KanalBeschreibung;
using static Konfiguration.Tests.Bedienung;

namespace Konfiguration.Tests
{
    public class VirtuellerKanalFensterTests
    {
        /// <summary>
        /// Kanäle auf das Fenster ziehen, eine Formel über sie kompilieren lassen, eine falsche
        /// Formel zeigt ihren Fehler, und Übernehmen gibt den virtuellen Kanal mit allen Änderungen
        /// weiter.
        /// </summary>
        [Fact]
        public void VirtuellerKanal_FormelÜberAbgelegteKanäle_FehlerAngezeigt_ÜbernehmenMitAllenÄnderungen()
        {
            Deutsch();
            // The third arguments 21.5 and 18.5 average to 20.0, which is the value expected from
            // the first formula.
            Kanal a = Temperaturkanal(1700003, 1, 21.5), b = Temperaturkanal(1700003, 2, 18.5);
            VirtuellerKanal v = new VirtuellerKanal("Mittel", Guid.NewGuid(), 1700099m, 1);
            // The handler only queues each compile request; Übersetzen consumes it on the same
            // thread after the click.
            BlockingCollection<f_VirtuellerKanalKonfiguration.CodeNeuKompilierenEventArgs> Kompilieren = new BlockingCollection<f_VirtuellerKanalKonfiguration.CodeNeuKompilierenEventArgs>();
            using (f_VirtuellerKanalKonfiguration Fenster = new f_VirtuellerKanalKonfiguration())
            {
                Fenster.VirtuellerKanal = v;
                Fenster.Show();
                Warten(() => Fenster.Visible);
                Fenster.evh_CodeNeuKompilieren += (s, e) => Kompilieren.Add(e);

                Ablegen(Fenster, a);
                Ablegen(Fenster, b);
                // Each drop appends the channel to the monitored list in drop order and adds its
                // expression to the formula box with no separator between the two.
                Assert.Equal(new[] { a, b }, v.ZuÜberwachendenKanäle);
                Assert.Equal("KanalSuchen(1700003,1).AnzeigeMesswert.ValueKanalSuchen(1700003,2).AnzeigeMesswert.Value", Finden<RichTextBox>(Fenster, "rtb_FunktionsEingabe").Text);

                // Der Anzeige-Client lässt die Formel übersetzen und zeigt den Kanal danach neu an.
                Action<string> Übersetzen = (Formel) =>
                {
                    TabControl Tabs = Finden<TabControl>(Fenster, "tc_VirtuellerKanalKonfiguration");
                    Tabs.SelectedTab = Tabs.TabPages["Funktion"];
                    Finden<RichTextBox>(Fenster, "rtb_FunktionsEingabe").Text = Formel;
                    Finden<Button>(Fenster, "btn_CompileCode").PerformClick();
                    f_VirtuellerKanalKonfiguration.CodeNeuKompilierenEventArgs e;
                    // Waits at most 5000 ms, so a missing compile event fails the test instead of
                    // blocking it.
                    Assert.True(Kompilieren.TryTake(out e, 5000));
                    Assert.Same(v, e.VirtuellerKanal);
                    // The same channel is compiled twice, once for each formula, and
                    // KompilationFreigeben is called before each Kompilieren.
                    e.VirtuellerKanal.KompilationFreigeben();
                    e.VirtuellerKanal.Kompilieren(e.UserCodeFragment);
                    // Assigning the channel again is what lets the window show the new result; the
                    // check of the compiler output box below depends on it.
                    Fenster.VirtuellerKanal = e.VirtuellerKanal;
                };

                Übersetzen("(KanalSuchen(1700003,1).AnzeigeMesswert.Value + KanalSuchen(1700003,2).AnzeigeMesswert.Value) / 2;");
                Assert.Null(v.KompilationsFehler);
                // (21.5 + 18.5) / 2 = 20.0.
                Assert.Equal(20.0, v.BerechneterWert);

                Übersetzen("KanalSuchen(1700003,1).Messwert;");
                // The formula uses Messwert, a member the C# compiler does not find, so compiling
                // fails with error CS1061 and KompilationsFehler holds errors.
                Assert.True(v.KompilationsFehler.HasErrors);
                Assert.Contains("CS1061", Finden<RichTextBox>(Fenster, "rtb_CompilerAusgabe").Text);

                // The user name set here is expected back as BenutzerName in the apply event.
                Fenster.LoginDatenZuweisen("Prüfer", "geheim");
                Finden<TextBox>(Fenster, "tb_ModulBeschreibungsName").Text = "Mittel Halle";
                Finden<TextBox>(Fenster, "tb_AnzeigeBereichMin").Text = "-10";
                Finden<TextBox>(Fenster, "tb_AnzeigeBereichMax").Text = "100";
                Finden<TextBox>(Fenster, "tb_MinAlarm").Text = "5";
                Finden<TextBox>(Fenster, "tb_MaxAlarm").Text = "60";
                Finden<CheckBox>(Fenster, "cb_VerwendeKanalInAufzeichnung").Checked = false;
                f_KanalKonfiguration.ÄnderungenAmKanalVorgenommenEventArgs Übernommen = null;
                Fenster.evh_ÄnderungenAmKanalVorgenommen += (s, e) => Übernommen = e;

                // The checks follow the click directly, so the change event must be raised during
                // PerformClick.
                Finden<Button>(Fenster, "b_Übernehmen").PerformClick();

                // IsType requires exactly VirtuellerKanal; the GUID must stay the one of v.
                VirtuellerKanal Gesendet = Assert.IsType<VirtuellerKanal>(Übernommen.Kanal);
                Assert.Equal(v.GUID, Gesendet.GUID);
                Assert.Equal("Prüfer", Übernommen.BenutzerName);
                Assert.Equal("Mittel Halle", Gesendet.BeschreibungName);
                // The text fields are parsed to doubles: "-10" gives -10.0, "100" gives 100.0, "5"
                // gives 5.0 and "60" gives 60.0.
                Assert.Equal(-10.0, Gesendet.AnzeigeBereichMinWert);
                Assert.Equal(100.0, Gesendet.AnzeigeBereichMaxWert);
                Assert.Equal(5.0, Gesendet.AlarmMinWert);
                Assert.Equal(60.0, Gesendet.AlarmMaxWert);
                Assert.False(Gesendet.VerwendeKanalInAufzeichnung);
            }
        }
    }
}
