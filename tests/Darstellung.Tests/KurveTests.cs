/*
 * Exercises the chart dialogs on their own: fZeitAuswahl reads the time span of the chosen
 * channels from the database, and f_AchsenSkalierung hands back the axis and curve settings it was
 * given. Like the other tests, each one returns at once in the test host and runs its body in its
 * own process.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Gemeinsam;
using Kurve;
using Xunit;
using static KanalBeschreibung.KanalBeschreibung;
using static Lokalisierung.Lokalisierung;

namespace Darstellung.Tests
{
    /// <summary>
    /// Die Diagramm-Dialoge aus 015: Zeitauswahl aus der Datenbank, Achsen und Kurven.
    /// </summary>
    public class KurveTests
    {
        [Fact]
        public void ZeitAuswahl_BietetDenZeitraumDerGewähltenKanäleAusDerDatenbank()
        {
            if (EigenerProzess.ImEigenenProzess(this)) return;
            var db = Datenbank.Verbinden();
            // Both channels are created in °C, so they fall under the single unit node that is
            // checked below.
            Kanal a = Datenbank.KanalAnlegen(db, 91000031, 1, "Vorlauf", 0, 60);
            Kanal b = Datenbank.KanalAnlegen(db, 91000031, 2, "Rücklauf", 0, 60);
            // The span should run from a's oldest row to b's newest, so it has to be taken across
            // both channels. a's row from an hour ago is at neither end.
            DateTime dt_Ältester = DateTime.UtcNow.AddHours(-2), dt_Neuster = DateTime.UtcNow.AddMinutes(-5);
            Datenbank.MesswertSchreiben(db, a, dt_Ältester, 20.0);
            Datenbank.MesswertSchreiben(db, a, DateTime.UtcNow.AddHours(-1), 21.0);
            Datenbank.MesswertSchreiben(db, b, dt_Neuster, 30.0);

            using (fZeitAuswahl z = new fZeitAuswahl { DatenbankVerbindung = db })
            {
                z.KanalHinzufügen(a);
                z.KanalHinzufügen(b);
                z.Show();
                // die Einheit °C ankreuzen wählt ihre beiden Kanäle, dann die Seite "Zeitauswahl"
                ((TreeView)z.Controls.Find("treeView1", true)[0]).Nodes[0].Checked = true;
                TabControl Seiten = (TabControl)z.Controls.Find("tabControl1", true)[0];
                Seiten.SelectedTab = Seiten.TabPages.Cast<TabPage>().Single(p => p.Name == "tp_ZeitAuswahl");
                // The condition holds at once. The call only lets the dialog handle its pending
                // events, such as the tab change.
                Fenster.Warten(() => true);

                // The channels come back in the same order as the KanalHinzufügen calls.
                Assert.Equal(new[] { a, b }, z.GewählteKanäleFürPrimäreAchse.Cast<Kanal>());
                Assert.Equal(Einheiten._enum.GradCelsius, z.EinheitenFürPrimäreAchse);
                // One second is allowed either side, since the times go through ToOADate and back.
                Assert.InRange((z.ÄltesterAnzeigeWert.Value - dt_Ältester).TotalSeconds, -1, 1);
                Assert.InRange((z.NeusterAnzeigeWert.Value - dt_Neuster).TotalSeconds, -1, 1);
            }
        }

        [Fact]
        public void AchsenSkalierung_UndLinienEinstellungen_GebenZurückWasEingestelltWurde()
        {
            if (EigenerProzess.ImEigenenProzess(this)) return;
            // This test needs no database. Everything is set before Show and read after it, so the
            // values have to survive the dialog's loading.
            using (f_AchsenSkalierung d = new f_AchsenSkalierung())
            {
                d.AnzahlDerYAchsen = 2;
                d.AnzahlDerKurven = 2;
                d.PrimäreAchsenBenennung = "Temperatur";
                d.PrimäreAchsenEinheit = (int)Einheiten._enum.GradCelsius;
                d.PrimäreAchsenMinumum = -20;
                d.PrimäreAchsenMaximum = 80;
                d.SekundäreAchsenBenennung = "Feuchte";
                d.SekundäreAchsenEinheit = (int)Einheiten._enum.ProzentRelativeFeuchte;
                // Index 1 is the second of the two curves. Curve 0 stays at its defaults, which is
                // checked at the end.
                d.KurvenBenennung(1, "Außen");
                d.LinienFarbe(1, Color.Green);
                d.SymbolFarbe(1, Color.Orange);
                d.LinienStil(1, e_LinienStil.Punktiert);
                d.SymbolStil(1, e_SymbolStil.Kreis);
                d.Show();
                Fenster.Warten(() => true);

                Assert.Equal("Temperatur", d.PrimäreAchsenBenennung);
                Assert.Equal((int)Einheiten._enum.GradCelsius, d.PrimäreAchsenEinheit);
                Assert.Equal(-20.0, d.PrimäreAchsenMinumum);
                Assert.Equal(80.0, d.PrimäreAchsenMaximum);
                Assert.Equal("Feuchte", d.SekundäreAchsenBenennung);
                Assert.Equal((int)Einheiten._enum.ProzentRelativeFeuchte, d.SekundäreAchsenEinheit);
                // The curve name shows as the caption of the second gb_MessKurve group box found.
                Assert.Equal("Außen", d.Controls.Find("gb_MessKurve", true)[1].Text);
                Assert.Equal(Color.Green, d.LinienFarbe(1));
                Assert.Equal(Color.Orange, d.SymbolFarbe(1));
                Assert.Equal(e_LinienStil.Punktiert, d.LinienStil(1));
                Assert.Equal(e_SymbolStil.Kreis, d.SymbolStil(1));
                Assert.Equal(e_LinienStil.Durchgezogen, d.LinienStil(0));
            }
        }
    }
}
