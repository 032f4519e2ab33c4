/*
 * Each [Fact] starts this test assembly as its own program with the name of a private job and
 * asserts that it exits with 0. Main hands the class and method names to MethodeAusführen, which
 * calls the static job in that child process. The jobs build f_netIllustrator directly, wait with
 * Oberfläche.Gilt, and read private fields by name through reflection, so renaming a designer
 * field breaks them only at run time.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using DrareRel;
using Gemeinsam;
using Ressourcen = Lokalisierung.Properties.Resources;

namespace Hauptprogramm.Tests
{
    /// <summary>
    /// Die Jobs des Hauptfensters, wie Main es erzeugt, ohne laufenden Datensammler. Jeder Job läuft
    /// in einem eigenen Prozess dieses Programms, gestartet wie DrareRel.exe (EigenerProzess), damit
    /// Plugins/ und die Sprachordner neben dem Programm liegen.
    /// </summary>
    public class HauptfensterTests
    {
        /// <summary>
        /// nameof keeps the job name in step with the private method; the public method name only
        /// labels the run.
        /// </summary>
        [Fact] public void Start() { EigenerProzess.MethodeGelingt(GetType(), nameof(Start_SplashZeigtDiePlugins_DannHauptfensterMitMenüsUndLeeremBaum)); }
        [Fact] public void Sprache() { EigenerProzess.MethodeGelingt(GetType(), nameof(Sprache_WechseltDieTexteUndWirdBeimSchliessenGespeichert)); }
        [Fact] public void Ansicht() { EigenerProzess.MethodeGelingt(GetType(), nameof(Ansicht_AnordnungBaumStatusUndÜber)); }
        [Fact] public void Verbinden() { EigenerProzess.MethodeGelingt(GetType(), nameof(Verbinden_OhneDatensammler_MeldetEsUndLäuftWeiter)); }

        /// <summary>
        /// Führt den Job args[1] der Klasse args[0] aus; 0, wenn er ohne Ausnahme endet.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            // A job that throws gives exit code 1 with the exception on standard error, which
            // MethodeGelingt puts into its assertion message.
            return EigenerProzess.MethodeAusführen(args);
        }

        #region Hilfen

        private static bool Warten(Func<bool> in_Bedingung)
        {
            // Waits at most ten seconds; Gilt pumps messages meanwhile, so timers and form events
            // keep running.
            return Oberfläche.Gilt(in_Bedingung, 10000);
        }

        private static T Feld<T>(f_netIllustrator in_Fenster, string in_str_Name)
        {
            // Looks up both instance and static fields; for an unknown name GetField returns null,
            // and the call throws NullReferenceException.
            return (T)typeof(f_netIllustrator).GetField(in_str_Name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(in_Fenster);
        }

        private static f_netIllustrator Starten()
        {
            f_netIllustrator Fenster = new f_netIllustrator();
            Fenster.Show();
            // The jobs begin only after every splash screen is closed, so they work on the shown
            // main window.
            Assert.True(Warten(() => !Application.OpenForms.OfType<SplashScreen.f_SplashScreen>().Any()));
            return Fenster;
        }

        /// <summary>
        /// Klickt einen Menüpunkt, der eine Meldung öffnet, und gibt Titel und Text der Meldung zurück
        /// </summary>
        private static string MeldungBeimKlick(ToolStripItem in_Menüpunkt)
        {
            string str_Meldung = null;
            // PerformClick blocks while the modal box is open; the Windows Forms timer still ticks
            // inside that modal loop, finds the modal form, records its text and closes it, so
            // PerformClick returns with str_Meldung set. If no modal form appears, the timer keeps
            // running and null is returned.
            System.Windows.Forms.Timer Zeitgeber = new System.Windows.Forms.Timer { Interval = 200 };
            Zeitgeber.Tick += delegate
            {
                Form Meldung = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (Meldung == null)
                    return;
                str_Meldung = Oberfläche.MeldungsText(Meldung);
                Zeitgeber.Stop();
                Meldung.Close();
            };
            Zeitgeber.Start();
            in_Menüpunkt.PerformClick();
            return str_Meldung;
        }

        private static string GespeicherteSprache
        {
            // Convert.ToString turns a missing value (null) into an empty string, so the
            // assertions compare against "" rather than failing on null.
            get { return Convert.ToString(Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Sample Devices Inc\{8f19d479-2974-4d06-8171-0ea302c7def0}\BelreDor netIllustrator", "Sprache", null)); }
        }

        #endregion

        private static void Start_SplashZeigtDiePlugins_DannHauptfensterMitMenüsUndLeeremBaum()
        {
            using (f_netIllustrator Fenster = new f_netIllustrator())
            {
                // Constructing the window already opens the splash screen with the loaded plugin
                // assemblies; Single fails if none or several are open.
                SplashScreen.f_SplashScreen Splash = Application.OpenForms.OfType<SplashScreen.f_SplashScreen>().Single();
                ListBox Geladen = (ListBox)Splash.Controls["lb_Assemblies"];
                Assert.Contains("StandardTCPSocketVerbindung", Geladen.Items.Cast<string>());
                Assert.Contains("PostgreSQL", Geladen.Items.Cast<string>());

                Fenster.Show();
                // The splash screen goes away only after Show, within the wait.
                Assert.True(Warten(() => Splash.IsDisposed));
                Assert.True(Fenster.IsMdiContainer);
                Assert.Equal(Ressourcen.Labels_AnzeigeClient, Fenster.Text);
                Assert.Equal(new[] { Ressourcen.Labels_Datensammler, Ressourcen.Labels_Sprache, Ressourcen.Labels_Hilfe },
                    Fenster.MainMenuStrip.Items.Cast<ToolStripItem>().Where(m => m.Visible).Select(m => m.Text));
                uiModulBaumStruktur.uc_BaumStruktur Baum = Feld<uiModulBaumStruktur.uc_BaumStruktur>(Fenster, "uc_BaumStruktur1");
                Assert.True(Baum.Visible);
                Assert.Empty(Baum.Nodes);
            }
        }

        private static void Sprache_WechseltDieTexteUndWirdBeimSchliessenGespeichert()
        {
            f_netIllustrator Fenster = Starten();
            ToolStripComboBox Auswahl = Feld<ToolStripComboBox>(Fenster, "tscb_Sprache");
            // The items are sorted before comparing, so their order in the combo box does not
            // matter.
            Assert.Equal(new[] { "Deutsch", "English" }, Auswahl.Items.Cast<string>().OrderBy(s => s));

            Auswahl.SelectedItem = "English";
            Assert.Equal("Data collector", Feld<ToolStripMenuItem>(Fenster, "tsmi_Datensammler").Text);
            Assert.StartsWith("About|", MeldungBeimKlick(Feld<ToolStripMenuItem>(Fenster, "tsmi_Über")));
            Auswahl.SelectedItem = "Deutsch";
            Assert.Equal("Datensammler", Feld<ToolStripMenuItem>(Fenster, "tsmi_Datensammler").Text);
            Assert.StartsWith("Über|", MeldungBeimKlick(Feld<ToolStripMenuItem>(Fenster, "tsmi_Über")));
            Fenster.Close();
            // Closing the window stores the selected language as a culture name; the second start
            // below checks that it is read back.
            Assert.Equal("de-DE", GespeicherteSprache);

            // der nächste Start beginnt in der gespeicherten Sprache
            Fenster = Starten();
            Assert.Equal("Deutsch", Feld<ToolStripComboBox>(Fenster, "tscb_Sprache").SelectedItem);
            Assert.Equal("Ansicht", Feld<ToolStripMenuItem>(Fenster, "tsmi_Ansicht").Text);
            Feld<ToolStripComboBox>(Fenster, "tscb_Sprache").SelectedItem = "English";
            Fenster.Close();
            // Switching to English just before Close shows that the stored value is the one
            // selected at closing, here en-GB.
            Assert.Equal("en-GB", GespeicherteSprache);
        }

        private static void Ansicht_AnordnungBaumStatusUndÜber()
        {
            using (f_netIllustrator Fenster = Starten())
            {
                Form[] Kinder = { new Form { MdiParent = Fenster }, new Form { MdiParent = Fenster } };
                foreach (Form Kind in Kinder)
                    Kind.Show();

                Feld<ToolStripMenuItem>(Fenster, "tsmi_Anordnung_Horizontal").PerformClick();
                // Horizontal stacks the children (same left edge, different tops), vertical puts
                // them side by side, and cascade offsets both coordinates.
                Assert.True(Kinder[0].Left == Kinder[1].Left && Kinder[0].Top != Kinder[1].Top);
                Feld<ToolStripMenuItem>(Fenster, "tsmi_Anordnung_Vertikal").PerformClick();
                Assert.True(Kinder[0].Top == Kinder[1].Top && Kinder[0].Left != Kinder[1].Left);
                Feld<ToolStripMenuItem>(Fenster, "tsmi_Anordnung_Kaskadiert").PerformClick();
                Assert.True(Math.Abs(Kinder[0].Left - Kinder[1].Left) > 0 && Math.Abs(Kinder[0].Top - Kinder[1].Top) > 0);

                ToolStripMenuItem Baum = Feld<ToolStripMenuItem>(Fenster, "tsmi_BaumStrukturAnzeigen");
                ToolStripMenuItem Status = Feld<ToolStripMenuItem>(Fenster, "tsmi_StatusAnzeigen");
                // Each menu item toggles its part: the first clicks hide the tree and the status
                // box, and the second clicks show them again.
                Baum.PerformClick();
                Status.PerformClick();
                Assert.False(Feld<Control>(Fenster, "uc_BaumStruktur1").Visible);
                Assert.False(Feld<Control>(Fenster, "richTextBox1").Visible);
                Baum.PerformClick();
                Status.PerformClick();
                Assert.True(Feld<Control>(Fenster, "uc_BaumStruktur1").Visible);
                Assert.True(Feld<Control>(Fenster, "richTextBox1").Visible);

                Assert.Contains(Ressourcen.Labels_AnzeigeClient, MeldungBeimKlick(Feld<ToolStripMenuItem>(Fenster, "tsmi_Über")));
            }
        }

        private static void Verbinden_OhneDatensammler_MeldetEsUndLäuftWeiter()
        {
            // ein Port, an dem sicher niemand lauscht
            TcpListener Frei = new TcpListener(IPAddress.Loopback, 0);
            Frei.Start();
            int i32_Port = ((IPEndPoint)Frei.LocalEndpoint).Port;
            Frei.Stop();

            using (f_netIllustrator Fenster = Starten())
            {
                Feld<ToolStripTextBox>(Fenster, "tstb_DatensammlerIPAdresse").Text = "127.0.0.1";
                Feld<ToolStripTextBox>(Fenster, "tstb_DatensammlerPortNummer").Text = i32_Port.ToString();
                ToolStripMenuItem Verbinden = Feld<ToolStripMenuItem>(Fenster, "tssl_VerbindungZumDatensammlerHerstellen");
                Verbinden.PerformClick();

                string str_Erwartet = string.Format(Ressourcen.MeldungsTexte_EsKonnteKeineVerbindungZuXHergestelltWerden,
                    Ressourcen.Labels_Datensammler + " 127.0.0.1:" + i32_Port);
                // The message arrives later, so the log box is polled; the status label must then
                // hold the same text, and the menu item stays enabled for another attempt.
                Assert.True(Warten(() => Feld<RichTextBox>(Fenster, "richTextBox1").Text.Contains(str_Erwartet)));
                Assert.Equal(str_Erwartet, Feld<ToolStripStatusLabel>(Fenster, "tssl_StatusMessage").Text);
                Assert.True(Verbinden.Enabled);
                Assert.True(Fenster.Visible);
            }
        }
    }
}
