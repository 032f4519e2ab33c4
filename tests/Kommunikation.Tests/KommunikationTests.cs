/*
 * Runs the plug-ins' public calls as xUnit theories, once per plug-in name, each against a fresh
 * Beobachter. Each test triggers plug-in work, then blocks in Beobachter.Warten or polls until the
 * expected events or bus values appear. It compares them with the fixed channel lists from Kanäle.
 * Some checks read a private field or invoke static helper methods by reflection. Tests that open
 * the connection close it in a finally block, so the port is released even when an assertion
 * fails.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using KommunikationShared;
using WerteTypen;
using Xunit;
using static KanalBeschreibung.KanalBeschreibung;

namespace Kommunikation.Tests
{
    /// <summary>
    /// Die Jobs der Plug-ins 002 (EASYBus) und 006 (PelmeLia, GALRERIO-Bus), wie der Datensammler sie
    /// aufruft, am Bus-Stellvertreter an COM1 (stubs/EASYB32E). Die Tests laufen nacheinander.
    /// </summary>
    public class KommunikationTests
    {
        // Was am Bus-Stellvertreter hängt: Kanäle (Seriennummer, Kanalnummer) und der Kanal mit Alarmgrenzen
        private static (decimal, short)[] Kanäle(string in_str_Plugin)
        {
            // EASYBus gives three channels on three serial numbers; the other plug-in gives four
            // channels, two on each of two serial numbers.
            return in_str_Plugin == "EASYBus"
                ? new (decimal, short)[] { (0x01241310, 1), (0x01241311, 2), (0x01251400, 1) }
                : new (decimal, short)[] { (0x31241310, 1), (0x31241310, 2), (0x41251400, 1), (0x41251400, 2) };
        }

        [Theory]
        [InlineData("EASYBus")]
        [InlineData("PelmeLia")]
        public void Versionsfenster(string in_str_Plugin)
        {
            iKommunikation p = new Beobachter(in_str_Plugin).Plugin;
            // Das Fenster ist modal; ein Zeitgeber im selben Thread schließt es wieder.
            string str_Titel = null;
            int i32_Ergebnis = 0;
            // WinForms needs an STA thread, and the timer must live on the same thread to tick
            // inside the modal dialog's message loop; every 200 ms it records the title of each
            // open VersionsInformationen form and closes it.
            Thread t = new Thread(() =>
            {
                var i_Zeitgeber = new System.Windows.Forms.Timer { Interval = 200 };
                i_Zeitgeber.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.OfType<VersionsInformationen>().ToList())
                    {
                        str_Titel = f.Text;
                        f.Close();
                    }
                };
                i_Zeitgeber.Start();
                i32_Ergebnis = p.ShowVersionInfo();
                i_Zeitgeber.Dispose();
            });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            // Fails if the dialog is never closed within 30 s.
            Assert.True(t.Join(30000));
            // ShowVersionInfo must return 1 after the window has been closed.
            Assert.Equal(1, i32_Ergebnis);
            Assert.Equal("Versionsinformationen", str_Titel);
        }

        [Theory]
        [InlineData("EASYBus")]
        [InlineData("PelmeLia")]
        public void SchnittstellenAuflisten_MeldetAnfangUndEnde(string in_str_Plugin)
        {
            Beobachter b = new Beobachter(in_str_Plugin);
            b.Plugin.VerfügbareSchnittstellenAuflisten();
            // Read right after the call without waiting, so both the start and end events must be
            // raised before VerfügbareSchnittstellenAuflisten returns.
            var l_Gefunden = b.Alle<SchnittstelleGefundenEventArgs>();
            Assert.Equal(Schnittstelle.Status.SucheGestartet, l_Gefunden.First().SchnittstellenStatus);
            Assert.Equal(Schnittstelle.Status.SucheBeendet, l_Gefunden.Last().SchnittstellenStatus);
        }

        [Theory]
        [InlineData("EASYBus", 0)]      // EB 2000
        [InlineData("PelmeLia", 8)]     // GRS 3000/3100/3105/3110
        public void EinstellungenErmitteln_FindetDenPegelwandler(string in_str_Plugin, short in_i16_Pegelwandler)
        {
            Beobachter b = new Beobachter(in_str_Plugin);
            b.Einrichten();
            // Reads the private field by reflection after Einrichten; Convert.ToInt16 lets an enum
            // or any numeric field type compare with the short expected value.
            object o_Pegelwandler = b.Plugin.GetType().GetField("priv_Pegelwandler", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(b.Plugin);
            Assert.Equal(in_i16_Pegelwandler, Convert.ToInt16(o_Pegelwandler));
        }

        [Theory]
        [InlineData("EASYBus")]
        [InlineData("PelmeLia")]
        public void AutoKonfiguration_UndModulSuche_FindenModuleUndKanäle(string in_str_Plugin)
        {
            Beobachter b = new Beobachter(in_str_Plugin);
            var l_Erwartet = Kanäle(in_str_Plugin);
            b.Plugin.SchnittstellenIdentifikation("COM1", "Prüfrechner");
            // Runs the automatic configuration first and the plain module search second, clearing
            // the record before each so both passes must report the full set on their own.
            foreach (bool b_Auto in new[] { true, false })
            {
                b.Vergessen();
                if (b_Auto)
                    b.Plugin.AutoKonfiguration(true);
                else
                    b.Plugin.VorhandeneModuleErmitteln(false);
                // Waits up to 60 s for the end of the search and checks that the event carries the
                // plug-in type's GUID.
                Assert.Equal(b.Plugin.GetType().GUID, b.Warten<ModulSucheBeendetEventArgs>(e => true, 60).PlugInGUID);
                // The condition ignores the event itself and counts all channel events; calling
                // Alle inside Warten re-enters the same lock, which Monitor allows on one thread.
                b.Warten<KanalGefundenEventArgs>(e => b.Alle<KanalGefundenEventArgs>().Count == l_Erwartet.Length);
                // Compares both sides as sorted (serial number, channel) tuples, so the order of
                // reporting does not matter.
                Assert.Equal(l_Erwartet.OrderBy(k => k), b.Alle<KanalGefundenEventArgs>().Select(e => (e.Kanal.SerienNummer.Value, e.Kanal.KanalNummer)).OrderBy(k => k));
                // Ein Modul je Kanal 1 (die weiteren Kanäle gehören zu ihm)
                Assert.Equal(l_Erwartet.Where(k => k.Item2 == 1).Select(k => k.Item1).OrderBy(s => s), b.Alle<ModulGefundenEventArgs>().Select(e => e.Modul.SerienNummer.Value).OrderBy(s => s));
            }
            // After the loop the record holds only the second pass, so the switching module must
            // also be reported by the plain module search.
            if (in_str_Plugin == "EASYBus")
                Assert.Equal(4, b.Warten<SchaltModulGefundenEventArgs>(e => e.SchaltModul.SerienNummer == 0x09300001).SchaltModul.SchaltAusgänge.Count);
        }

        [Theory]
        [InlineData("EASYBus")]
        [InlineData("PelmeLia")]
        public void SucheAbbrechen_BeendetDieLaufendeModulsuche(string in_str_Plugin)
        {
            Beobachter b = new Beobachter(in_str_Plugin);
            b.Einrichten();
            // Starts a search and aborts it after 300 ms; the search must then end within 10 s
            // without having reported any channel.
            b.Plugin.VorhandeneModuleErmitteln(true);
            Thread.Sleep(300);
            b.Plugin.SucheAbbrechen();
            b.Warten<ModulSucheBeendetEventArgs>(e => true, 10);
            Assert.Empty(b.Alle<KanalGefundenEventArgs>());
        }

        [Theory]
        [InlineData("EASYBus", 0x01999990)]
        [InlineData("PelmeLia", 0x31999990)]
        public void WertAnfordern_LiefertWerteJeKanal_UndFehlercodeOhneModul(string in_str_Plugin, int in_i32_OhneModul)
        {
            Beobachter b = new Beobachter(in_str_Plugin);
            b.Einrichten();
            try
            {
                b.Plugin.VerbindungÖffnen();
                foreach (var k in Kanäle(in_str_Plugin))
                    b.Plugin.WertAnfordern(k.Item1, k.Item2, WerteTyp.AnzeigeAktuellerWert, null);
                // A serial number with no module behind it, requested after the real channels.
                b.Plugin.WertAnfordern(in_i32_OhneModul, 1, WerteTyp.AnzeigeAktuellerWert, null);

                foreach (var k in Kanäle(in_str_Plugin))
                {
                    // Each expected channel must answer with no error code, a double value and the
                    // reading flag set.
                    ÜbertragungEventArgs e = b.Warten<ÜbertragungEventArgs>(w => w.SerienNummer == k.Item1 && w.KanalNummer == k.Item2);
                    Assert.Equal(WerteTyp.AnzeigeAktuellerWert, e.WerteTyp);
                    Assert.Equal(0, e.FehlerCode);
                    Assert.IsType<double>(e.Wert);
                    Assert.True(e.Lesen);
                }
                // Allows up to 60 s for the failed request; the assertions that follow expect
                // error code 23 and no value.
                ÜbertragungEventArgs f = b.Warten<ÜbertragungEventArgs>(w => w.SerienNummer == in_i32_OhneModul, 60);
                Assert.Equal(23, f.FehlerCode);
                Assert.Null(f.Wert);
            }
            finally
            {
                b.Plugin.VerbindungSchliessen();
            }
        }

        [Theory]
        [InlineData("EASYBus", 0x01241310, 0x09300001, 3, 0)]
        [InlineData("PelmeLia", 0x31241310, 0x41251400, 12, 8)]
        public void AlarmgrenzenSetzen_UndSchaltausgangSetzen(string in_str_Plugin, int in_i32_Alarmkanal, int in_i32_Schalter, short in_i16_SchalterAdresse, short in_i16_Pegelwandler)
        {
            Beobachter b = new Beobachter(in_str_Plugin);
            b.Einrichten();
            try
            {
                b.Plugin.VerbindungÖffnen();
                // Both limits are written to channel 1 of the alarm channel.
                b.Plugin.WertSetzen(in_i32_Alarmkanal, 1, WerteTyp.AlarmMaxGrenze, 31.5);
                b.Plugin.WertSetzen(in_i32_Alarmkanal, 1, WerteTyp.AlarmMinGrenze, 12.5);
                // Der Alarmkanal liegt in beiden Familien auf Adresse 1; die Grenzen werden am Bus nachgesehen.
                for (int i = 0; i < 100 && b.AmBusLesen(in_i16_Pegelwandler, 1, Gemeinsam.Bus.AlarmMinLesen) != 12.5; i++)
                    Thread.Sleep(100);
                Assert.Equal(new[] { 31.5, 12.5 }, new[] { b.AmBusLesen(in_i16_Pegelwandler, 1, Gemeinsam.Bus.AlarmMaxLesen), b.AmBusLesen(in_i16_Pegelwandler, 1, Gemeinsam.Bus.AlarmMinLesen) });

                // Ausgang 2 einschalten: das Bit 2 der Ausgänge am Bus ist danach gesetzt.
                b.Plugin.SchaltAusgangSetzen(in_i32_Schalter, 2, WerteTyp.SchaltausgangKanalSetzen, 1.0);
                double dbl_Maske = 0;
                // Output 2 corresponds to mask bit 1 << 2 = 4; for example, a read value of 5.0
                // gives 5 & 4 = 4, so the loop stops; 3.0 gives 0 and it keeps polling.
                for (int i = 0; i < 100 && ((int)dbl_Maske & 4) == 0; i++)
                {
                    Thread.Sleep(100);
                    dbl_Maske = b.AmBusLesen(in_i16_Pegelwandler, in_i16_SchalterAdresse, Gemeinsam.Bus.AnzeigewertLesen);
                }
                Assert.Equal(4, (int)dbl_Maske & 4);
            }
            finally
            {
                b.Plugin.VerbindungSchliessen();
            }
        }

        [Theory]
        [InlineData("EASYBus")]
        [InlineData("PelmeLia")]
        public void Befehlswarteschlange_Status_UndVerbindungSchliessen(string in_str_Plugin)
        {
            Beobachter b = new Beobachter(in_str_Plugin);
            // Requested before Einrichten and before the connection is opened, so the commands
            // stay queued and their count equals the channel count (3 or 4).
            foreach (var k in Kanäle(in_str_Plugin))
                b.Plugin.WertAnfordern(k.Item1, k.Item2, WerteTyp.AnzeigeAktuellerWert, null);
            Assert.Equal(Kanäle(in_str_Plugin).Length, b.Plugin.AnzahlDerVorhandenenBefehle);
            Assert.Equal(32, b.Plugin.BefehleProSekunde);
            // Clearing the queue must report true and leave zero commands.
            Assert.True(b.Plugin.AlleBefehleEntfernen());
            Assert.Equal(0, b.Plugin.AnzahlDerVorhandenenBefehle);

            b.Einrichten();
            b.Plugin.VerbindungÖffnen();
            // Polls the status up to 200 times, 50 ms apart (about 10 s), until the interface
            // reports ready.
            for (int i = 0; i < 200 && b.Plugin.StatusAnfordern() != Schnittstelle.Status.SchnittstelleBereit; i++)
                Thread.Sleep(50);
            Assert.Equal(Schnittstelle.Status.SchnittstelleBereit, b.Plugin.StatusAnfordern());

            b.Plugin.VerbindungSchliessen();
            // Closing must report SchnittstelleGeschlossen, then end the recording thread without
            // an exception, and leave the status closed.
            b.StatusAbwarten(Schnittstelle.Status.SchnittstelleGeschlossen);
            Assert.Null(b.Warten<AufzeichnungsThreadBeendetEventArgs>(e => true).Exception);
            Assert.Equal(Schnittstelle.Status.SchnittstelleGeschlossen, b.Plugin.StatusAnfordern());
        }

        [Theory]
        [InlineData("EASYBus")]
        [InlineData("PelmeLia")]
        public void SeriennummernUndFehlercodes_NachDenRegelnDesBusses(string in_str_Plugin)
        {
            // Both plug-ins carry a class EASYBus_Kommunikation in a namespace named after the
            // plug-in; Regel invokes its public static methods with a null target.
            Type i_Regeln = new Beobachter(in_str_Plugin).Plugin.GetType().Assembly.GetType(in_str_Plugin + ".EASYBus_Kommunikation");
            Func<string, object[], object> Regel = (name, werte) => i_Regeln.GetMethod(name).Invoke(null, werte);

            // Hexadezimal, acht Stellen, Leerzeichen nach der dritten
            Assert.Equal("012 41311", Regel("SerienNummerAlsStringGenerieren", new object[] { 0x01241311 }));
            Assert.Equal("000 01234", Regel("SerienNummerAlsStringGenerieren", new object[] { 0x1234 }));
            // Schritte zählen dezimal über die Hex-Ziffern: 0x1200 - 1 = 0x1199, 0x1299 + 2 = 0x1301
            Assert.Equal(0x01241310, Regel("SerienNummerErniedrigen", new object[] { 0x01241311, (short)1 }));
            Assert.Equal(0x1199, Regel("SerienNummerErniedrigen", new object[] { 0x1200, (short)1 }));
            Assert.Equal(0x1301, Regel("SerienNummerErhöhen", new object[] { 0x1299, (short)2 }));

            // Fehlercodes: negativ wird positiv, -36 nimmt den Wert, Erfolg ist 0; Status bleibt wie er ist
            Assert.Equal(23L, Regel("StandardFehlerCodeErzeugen", new object[] { (short)-23, 0.0 }));
            // With -36 the code comes from the second argument: 1001.4 yields 1001; with 5 and 7.0
            // the result is 0.
            Assert.Equal(1001L, Regel("StandardFehlerCodeErzeugen", new object[] { (short)-36, 1001.4 }));
            Assert.Equal(0L, Regel("StandardFehlerCodeErzeugen", new object[] { (short)5, 7.0 }));
            Assert.Equal(3L, Regel("StandardStatusCodeErzeugen", new object[] { 3 }));
        }
    }
}
