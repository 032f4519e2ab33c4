/*
 * End-to-end tests for the display client's jobs that go through the data collector, run against a
 * simulated bus and a PostgreSQL database. Each public [Fact] passes the name of one private
 * static job method to EigenerProzess.MethodeGelingt. Main is the entry that receives a class and
 * a job name, sets German culture and lets EigenerProzess.MethodeAusführen run that job. Almost
 * every job follows the same order: Starten, then Angemeldet, then actions through the imported
 * Bedienung helpers (Feld, Steuerelement, Offen, Warten, RechtsKlick), then Beenden. The helpers
 * reach the running client's main window, tree and menu fields by name. Database and bus state are
 * checked through Datenbank and Bus rather than the UI alone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GUIKurvenDarstellungShared;
using GUIModulKonfiguration;
using Gemeinsam;
using KommunikationShared;
using Xunit;
using static Datensammler.Tests.Bedienung;
using static KanalBeschreibung.KanalBeschreibung;
using Ressourcen = Lokalisierung.Properties.Resources;

namespace Datensammler.Tests
{
    /// <summary>
    /// Die Jobs des Anzeige-Clients (018), die über den Datensammler laufen, mit dem Datensammler-
    /// Stellvertreter am simulierten Bus und PostgreSQL; danach die Regeln, auf denen sie beruhen.
    /// </summary>
    public class DatensammlerTests
    {
        /// <summary>
        /// German culture used wherever a number is written into a window or parsed back from one,
        /// so the tests do not depend on the thread's culture (one job changes that culture on
        /// purpose).
        /// </summary>
        private static readonly CultureInfo Deutsch = new CultureInfo("de-DE");
        // Das EASYBus-Plug-in, das der Datensammler in diesem Prozess geladen hat
        private static Assembly EASYBus { get { return AppDomain.CurrentDomain.GetAssemblies().First(a => a.GetName().Name == "EASYBus"); } }
        // Seriennummern am simulierten Bus (stubs/EASYB32E)
        private const decimal Temperatur = 0x01241310, Feuchte = 0x01241311, Strömung = 0x01251400, GalrerioKlima = 0x31241310, GalrerioDruck = 0x41251400, Schalter = 0x09300001;

        /// <summary>
        /// Each fact names its job with nameof, so renaming a job method without updating its fact
        /// fails at compile time instead of at run time.
        /// </summary>
        [Fact] public void JobVerbinden() { EigenerProzess.MethodeGelingt(GetType(), nameof(Verbinden_AnmeldenRechteUndDatenbank)); }
        [Fact] public void JobBaum() { EigenerProzess.MethodeGelingt(GetType(), nameof(Baum_SystemDesBussesMitWertenAusDerDatenbank)); }
        [Fact] public void JobSystemEinlesen() { EigenerProzess.MethodeGelingt(GetType(), nameof(SystemEinlesen_SuchtDenBusNeu_DerBaumFolgt)); }
        [Fact] public void JobAufzeichnung() { EigenerProzess.MethodeGelingt(GetType(), nameof(Aufzeichnung_AusMenüUndComputerfenster_DarstellungenZeigenDieWerte)); }
        [Fact] public void JobKanal() { EigenerProzess.MethodeGelingt(GetType(), nameof(Kanal_ZykluszeitAufzeichnungUndAlarmgrenzen)); }
        [Fact] public void JobSchnittstelle() { EigenerProzess.MethodeGelingt(GetType(), nameof(Schnittstelle_ModulsucheAbbrechenÜbernehmenFreigeben)); }
        [Fact] public void JobSchaltModul() { EigenerProzess.MethodeGelingt(GetType(), nameof(SchaltModul_MinMaxÜberwachungSchaltetDenAusgang)); }
        [Fact] public void JobVirtuellerKanal() { EigenerProzess.MethodeGelingt(GetType(), nameof(VirtuellerKanal_FormelÜberEchteKanäleGibtWerte)); }
        [Fact] public void JobTrennen() { EigenerProzess.MethodeGelingt(GetType(), nameof(Trennen_DatensammlerWeg_FensterZuBaumLeerGemeldet)); }
        [Fact] public void Regel_FalschesPasswort() { EigenerProzess.MethodeGelingt(GetType(), nameof(FalschesPasswort_WirdMitMeldungAbgewiesen)); }
        [Fact] public void Regel_OhneRechte() { EigenerProzess.MethodeGelingt(GetType(), nameof(OhneRechte_KeinEinlesenUndKeineAufzeichnung)); }
        [Fact] public void Regel_VerloreneVerbindung() { EigenerProzess.MethodeGelingt(GetType(), nameof(VerloreneVerbindung_DatensammlerZeichnetWeiterAuf_NeuAnmeldenGeht)); }

        /// <summary>
        /// Führt den Job args[1] der Klasse args[0] aus; 0, wenn er ohne Ausnahme endet. Der Arbeitsplatz
        /// ist deutsch: Zahlen werden so geschrieben, wie die deutschen Fenster sie lesen.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            // The default cultures apply to threads created later, such as the thread in Trennen
            // and the one that Bedienen works on.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = Deutsch;
            // The current thread already exists, so its cultures are set directly as well; the
            // defaults above would not change them.
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = Deutsch;
            return EigenerProzess.MethodeAusführen(args);
        }

        /// <summary>
        /// Checks that after login the client shows the database address and port, reports the
        /// database connection as OK, and offers the rescan, recording, window and virtual-channel
        /// menus that a full-rights user gets.
        /// </summary>
        private static void Verbinden_AnmeldenRechteUndDatenbank()
        {
            // Starten with no arguments logs in as the default user that the comment below treats
            // as having all rights.
            Starten();
            Angemeldet();
            // die Datenbank, die der Datensammler nannte, als Administrator verbunden
            Assert.Equal("127.0.0.1", Feld<ToolStripTextBox>("tstb_DatenbankIPAdresse").Text);
            Assert.Equal("5432", Feld<ToolStripTextBox>("tstb_DatenbankPortNummer").Text);
            // The log text must contain the database-connection label and the OK label joined by
            // one space.
            Assert.Contains(Ressourcen.Labels_DatenbankVerbindung + " " + Ressourcen.Labels_OK, Feld<RichTextBox>("richTextBox1").Text);
            // ECtrl_GUI darf alles: Einlesen, Aufzeichnung und Ansicht sind da
            Assert.True(Warten(() => Feld<ToolStripMenuItem>("tsmi_Ansicht").Visible));
            Assert.True(Feld<ToolStripMenuItem>("tsmi_SystemEinlesen").Available);
            Assert.True(Feld<ToolStripMenuItem>("tsmi_AufzeichnungStarten").Available);
            Assert.True(Feld<ToolStripMenuItem>("tsmi_Fenster").Available);
            Assert.True(Feld<ToolStripMenuItem>("tsmi_VirtuellenKanalErstellen").Available);
            Beenden();
        }

        /// <summary>
        /// Checks the shape of the tree (one computer, two interfaces, four modules, one switching
        /// module, seven channels) and that channel values shown in the tree keep being refreshed
        /// from the database.
        /// </summary>
        private static void Baum_SystemDesBussesMitWertenAusDerDatenbank()
        {
            Starten();
            Angemeldet();
            // Single also asserts that there is exactly one root node, and its Tag must be the
            // Computer.
            TreeNode Rechner = Baum.Nodes.Cast<TreeNode>().Single();
            Assert.IsType<Computer>(Rechner.Tag);
            // Interface names are sorted before comparing, so the order in which the tree adds
            // them does not matter.
            Assert.Equal(new[] { "COM1 EASYBus", "COM1 GALRERIO" }, Rechner.Nodes.Cast<TreeNode>().Select(k => ((Schnittstelle)k.Tag).SchnittstellenName).OrderBy(n => n));
            // Only nodes whose Tag is a Modul count here; the switching module is checked on its
            // own on the next line.
            Assert.Equal(new[] { Temperatur, Strömung, GalrerioKlima, GalrerioDruck }, Knoten(Baum.Nodes).Select(k => k.Tag).OfType<Modul>().Select(m => m.SerienNummer.Value).OrderBy(s => s));
            Assert.Equal(Schalter, Knoten(Baum.Nodes).Select(k => k.Tag).OfType<SchaltModul>().Single().SerienNummer);
            // Each channel is written as serial number, slash, channel number; both sides are
            // sorted with the same comparer, so only the set of entries counts.
            Assert.Equal(new[] { "19141392/1", "19141393/2", "19207168/1", "824447760/1", "824447760/2", "1092948992/1", "1092948992/2" }.OrderBy(s => s),
                Kanäle().Select(k => k.SerienNummer + "/" + k.KanalNummer).OrderBy(s => s));

            // Die Werte im Baum kommen aus der Datenbank (der Zeitgeber läuft hier jede Sekunde statt alle 35 s).
            Feld<System.Windows.Forms.Timer>("priv_tmr_StatusCodeUpdateTimer").Interval = 1000;
            // Looks the channel up again on each call, so the test sees a channel object the tree
            // may have replaced since the last poll.
            Func<Kanal> Gemessen = () => Kanäle().Single(k => k.SerienNummer == Temperatur);
            // First waits up to 20 for any value at all, so the change check below has something
            // to compare against.
            Assert.True(Warten(() => Gemessen().AnzeigeMesswert != null, 20));
            double? dbl_Erster = Gemessen().AnzeigeMesswert;
            // Passes as soon as one refresh brings a different value; a value that stays null or
            // identical for 40 fails.
            Assert.True(Warten(() => Gemessen().AnzeigeMesswert != dbl_Erster, 40), "der Wert im Baum ändert sich nicht");
            Beenden();
        }

        /// <summary>
        /// Checks that a rescan empties every interface in the tree and then fills it again with
        /// its expected number of channels.
        /// </summary>
        private static void SystemEinlesen_SuchtDenBusNeu_DerBaumFolgt()
        {
            Starten();
            Angemeldet();
            // Während der Aufzeichnung wird nicht eingelesen.
            Feld<ToolStripMenuItem>("tsmi_AufzeichnungStoppen").PerformClick();
            // Rescan is only offered once recording has stopped, so the menu item's Enabled state
            // is the signal to go on.
            Assert.True(Warten(() => Feld<ToolStripMenuItem>("tsmi_SystemEinlesen").Enabled));
            // Jede Schnittstelle im Baum wird erst leer und bekommt dann ihre Kanäle wieder.
            Dictionary<string, int> Kanalzahl = new Dictionary<string, int> { { "COM1 EASYBus", 3 }, { "COM1 GALRERIO", 4 } };
            // Collects each interface that was seen with zero channels in at least one poll.
            HashSet<string> Geleert = new HashSet<string>();
            Feld<ToolStripMenuItem>("tsmi_SystemEinlesen").PerformClick();
            Assert.True(Warten(() =>
            {
                // Recording is done on every poll, because the empty state may last only briefly
                // between two polls.
                foreach (string Name in Kanalzahl.Keys.Where(n => KanäleAn(n) == 0))
                    Geleert.Add(Name);
                // Passes only when both interfaces were once seen empty and now hold 3 and 4
                // channels again, so a tree that never cleared fails even if the counts are right.
                return Geleert.Count == 2 && Kanalzahl.All(k => KanäleAn(k.Key) == k.Value);
            }, 60), "eingelesen: " + string.Join(", ", Geleert));
            Beenden();
        }

        /// <summary>
        /// Checks that recording can be stopped and started from both the menu and the computer
        /// window, and that each of three display plug-ins shows changing values for the Feuchte
        /// channel.
        /// </summary>
        private static void Aufzeichnung_AusMenüUndComputerfenster_DarstellungenZeigenDieWerte()
        {
            Starten();
            Angemeldet();
            // Counts the recorded database rows of channel 2 of the Feuchte serial number; every
            // recording check in this job uses this count.
            Func<int> Zeilen = () => Datenbank.Zeilen(Feuchte, 2);

            // Stoppen aus dem Menü: es kommen keine Werte mehr dazu
            Feld<ToolStripMenuItem>("tsmi_AufzeichnungStoppen").PerformClick();
            Assert.True(Warten(() => Feld<ToolStripMenuItem>("tsmi_AufzeichnungStarten").Enabled));
            // Warten with a condition that never holds acts only as a pause, here letting rows
            // written just before the stop arrive before counting.
            Warten(() => false, 2);
            int i32_Gestoppt = Zeilen();
            // A second pause of 4 after counting; the count must not have grown in that time.
            Warten(() => false, 4);
            Assert.Equal(i32_Gestoppt, Zeilen());

            // Starten aus dem Computerfenster (Rechtsklick auf den Rechner)
            RechtsKlick(Baum.Nodes[0]);
            // Offen returns the computer window that the right click opened.
            f_ComputerEinstellungenKontextMenü Computer = Offen<f_ComputerEinstellungenKontextMenü>();
            Steuerelement<Button>(Computer, "btn_AufzeichnungStarten").PerformClick();
            // More than two new rows are needed, so a single row written late does not pass as a
            // running recording.
            Assert.True(Warten(() => Zeilen() > i32_Gestoppt + 2), "die Aufzeichnung schreibt nicht");
            Assert.True(Feld<ToolStripMenuItem>("tsmi_AufzeichnungStoppen").Enabled);

            // Stoppen aus dem Computerfenster, Starten aus dem Menü
            Steuerelement<Button>(Computer, "btn_AufzeichnungStoppen").PerformClick();
            Assert.True(Warten(() => Feld<ToolStripMenuItem>("tsmi_AufzeichnungStarten").Enabled));
            Feld<ToolStripMenuItem>("tsmi_AufzeichnungStarten").PerformClick();
            Assert.True(Warten(() => Feld<ToolStripMenuItem>("tsmi_AufzeichnungStoppen").Enabled));

            // Das Darstellungsfenster auf den Kanälen des Baums zeigt die neuen Werte mit jeder Darstellung.
            if (Fenster.MdiChildren.Length == 0)
                Feld<ToolStripMenuItem>("tsmi_Fenster").PerformClick();
            // Either an already open MDI child or the window opened just above is used as the
            // display window.
            f_GUIDarstellungShared Darstellung = Offen<f_GUIDarstellungShared>();
            ComboBox Auswahl = Steuerelement<ComboBox>(Darstellung, "cb_GUIPlugin");
            Dictionary<string, Func<string>> Anzeigen = new Dictionary<string, Func<string>>
            {
                { "GrossAnzeige", () => Steuerelement<Label>(Darstellung, "l_FormatierterAnzeigeWertUndEinheit").Text },
                { "TabellenAnsicht", () => string.Join(";", Steuerelement<DataGridView>(Darstellung, "dgv_WerteTabelle").Rows.Cast<DataGridViewRow>().Select(z => Convert.ToString(z.Cells["Messwert"].Value))) },
                { "TachoAnzeige", () => { Control Tacho = Steuerelement<Control>(Darstellung, "aquaGauge1"); return Convert.ToString(Tacho.GetType().GetProperty("Value").GetValue(Tacho)); } },
            };
            foreach (var Anzeige in Anzeigen)
            {
                // The plug-in list holds DictionaryEntry items, and the plug-in is found by its
                // Value text; if the name is missing, IndexOf gives -1, which clears the
                // selection.
                Auswahl.SelectedIndex = Auswahl.Items.Cast<DictionaryEntry>().Select(d => (string)d.Value).ToList().IndexOf(Anzeige.Key);
                ComboBox Kanalwahl = Darstellung.Controls.Find("cb_GeräteAuswahl", true).OfType<ComboBox>().FirstOrDefault();
                // Not every plug-in has a device list, so the Feuchte channel is only chosen when
                // that list exists.
                if (Kanalwahl != null)
                    Kanalwahl.SelectedItem = Kanalwahl.Items.Cast<WerteTypen.ComboBoxEintrag>().First(k => ((Kanal)k.Tag).SerienNummer == Feuchte);
                // Each view must first show non-empty text before the refresh checks below start.
                Assert.True(Warten(() => !string.IsNullOrEmpty(Anzeige.Value())), Anzeige.Key + " zeigt nichts");
                // Zweimal: das erste Auffrischen kommt mit der Vorgabe der Darstellung, das zweite mit der
                // Zykluszeit, die der Datensammler in die ModulBeschreibung schrieb.
                for (int i = 0; i < 2; i++)
                {
                    string str_Vorher = Anzeige.Value();
                    // Each of the two refreshes may take up to 60; the text must differ from what
                    // was read just before.
                    Assert.True(Warten(() => Anzeige.Value() != str_Vorher, 60), Anzeige.Key + " zeigt immer " + str_Vorher);
                }
                // Only the table view also shows measure type, unit and alarm limit, so the other
                // views stop here.
                if (Anzeige.Key != "TabellenAnsicht")
                    continue;
                // Messart, Einheit und Alarmgrenze liest die Tabelle aus der Eigenschaften-Tabelle, die der Datensammler schreibt.
                Kanal i_Feuchte = (Kanal)KnotenVon(t => (t as Kanal)?.SerienNummer == Feuchte).Tag;
                DataGridViewRow Zeile = Steuerelement<DataGridView>(Darstellung, "dgv_WerteTabelle").Rows.Cast<DataGridViewRow>().First(z => Convert.ToString(z.Cells["Identifikation"].Value) == i_Feuchte.Identifikation);
                // The expected measure type and unit are the localized texts for the channel's
                // codes, and the alarm limit is formatted with the current German culture,
                // matching what the cells show.
                Assert.Equal(new[] { Lokalisierung.Lokalisierung.Messarten.GetString(i_Feuchte.AnzeigeMessart), Lokalisierung.Lokalisierung.Einheiten.GetString(i_Feuchte.AnzeigeEinheit), i_Feuchte.AlarmMaxWert.ToString() },
                    new[] { "Messart", "Einheit", "MaxAlarm" }.Select(s => Convert.ToString(Zeile.Cells[s].Value)));
            }
            Beenden();
        }

        /// <summary>
        /// Checks that a channel's cycle time and recording flag are written to the database, and
        /// that a new maximum alarm limit goes to the bus and comes back confirmed in the window.
        /// </summary>
        private static void Kanal_ZykluszeitAufzeichnungUndAlarmgrenzen()
        {
            Starten();
            Angemeldet();
            // Rechtsklick: Zykluszeit 5 s und nicht mehr aufzeichnen
            RechtsKlick(KnotenVon(t => (t as Kanal)?.SerienNummer == Strömung));
            f_KontextMenü Menü = Offen<f_KontextMenü>();
            // Together with time-unit index 1 this is the 5 s from the comment above.
            Steuerelement<TextBox>(Menü, "tb_ZyklusZeit").Text = "5";
            Steuerelement<ComboBox>(Menü, "cb_ZeitEinheit").SelectedIndex = 1;
            Steuerelement<CheckBox>(Menü, "cb_VerwendeKanalInAufzeichnung").Checked = false;
            Steuerelement<Button>(Menü, "b_Übernehmen").PerformClick();
            // The database description must read "5 False": cycle time 5 and recording switched
            // off; on failure the actual description is shown.
            Assert.True(Warten(() => Datenbank.Beschreibung(Strömung, 1) == "5 False"), Datenbank.Beschreibung(Strömung, 1));
            int i32_Zeilen = Datenbank.Zeilen(Strömung, 1);
            Warten(() => false, 4);
            // With recording switched off, the row count of this channel may not grow during the 4
            // pause.
            Assert.Equal(i32_Zeilen, Datenbank.Zeilen(Strömung, 1));

            // Doppelklick: das Kanalfenster; die neue Alarmgrenze geht an den Bus und kommt bestätigt zurück
            DoppelKlick(KnotenVon(t => (t as Kanal)?.SerienNummer == Temperatur));
            f_KanalKonfiguration Kanalfenster = Offen<f_KanalKonfiguration>();
            TextBox MaxAlarm = Steuerelement<TextBox>(Kanalfenster, "tb_MaxAlarm");
            // The window must first show the limit read from the simulated bus, 28.0, parsed with
            // German culture.
            Assert.True(Warten(() => MaxAlarm.Text != "" && double.Parse(MaxAlarm.Text, Deutsch) == 28.0), MaxAlarm.Text);
            // Das Fenster liest, wie es zeigt: in der gewählten Sprache, auch wenn der Thread anders formatiert.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            // The text is "26,5". Under the invariant culture that now applies to the thread,
            // double.Parse would read the comma as a group separator and get 265, so the window
            // must parse with its own language.
            MaxAlarm.Text = 26.5.ToString(Deutsch);
            Steuerelement<Button>(Kanalfenster, "b_Übernehmen").PerformClick();
            // Both the channel object in the window and a fresh read from the bus must report
            // 26.5.
            Assert.True(Warten(() => Kanalfenster.Kanal.AlarmMaxWert == 26.5 && Bus.Lesen(EASYBus, 0, 1, Bus.AlarmMaxLesen) == 26.5), "Alarmgrenze nicht bestätigt");
            // The window must show the confirmed value once it is rebuilt.
            Assert.True(Warten(() => double.Parse(MaxAlarm.Text, Deutsch) == 26.5), MaxAlarm.Text);
            Beenden();
        }

        /// <summary>
        /// Operates the modal interface window from its own thread: start a module search, abort a
        /// second one, apply the settings, release the port; it then checks that the steps ran in
        /// this order.
        /// </summary>
        private static void Schnittstelle_ModulsucheAbbrechenÜbernehmenFreigeben()
        {
            Starten();
            Angemeldet();
            // Recording is stopped first, and the job goes on only once Starten is enabled again.
            Feld<ToolStripMenuItem>("tsmi_AufzeichnungStoppen").PerformClick();
            Assert.True(Warten(() => Feld<ToolStripMenuItem>("tsmi_AufzeichnungStarten").Enabled));
            TreeNode EASYBus = KnotenVon(t => (t as Schnittstelle)?.SchnittstellenName == "COM1 EASYBus");
            // Each step appends a marker only after its assertion has passed, so the final list
            // shows how far the window got.
            List<string> Gesehen = new List<string>();

            // Das Fenster ist modal: bedient wird es aus einem eigenen Thread.
            Bedienen(() => RechtsKlick(EASYBus), (f_SchnittstellenKonfiguration Schnittstelle) =>
            {
                // Finds a control by name anywhere inside the window; First throws if it is not
                // there.
                Func<string, Control> S = Name => Schnittstelle.Controls.Find(Name, true).First();
                Gesehen.Add(S("tb_Einstellungen").Text);
                // The caller runs outside the window's UI thread, so the status text is read
                // through Invoke; Invoke returns object, hence the cast.
                Func<string> Status = () => Schnittstelle.Invoke(new Func<string>(() => ((StatusStrip)S("statusStrip1")).Items["tssl_Status"].Text)) as string;
                // The progress value is read through Invoke for the same reason.
                Func<int> Fortschritt = () => (int)Schnittstelle.Invoke(new Func<int>(() => ((ToolStripProgressBar)((StatusStrip)S("statusStrip1")).Items["tspb_Fortschritt"]).Value));

                // Suchen: Fortschritt, am Ende die gefundenen Module
                int i32_Fortschritt = 0;
                // Every click is sent to the UI thread with Invoke as well.
                Schnittstelle.Invoke(new Action(() => ((Button)S("btn_ModulSucheStarten")).PerformClick()));
                // Keeps the largest progress value seen so far, so progress from an earlier poll
                // still counts after the bar has gone down again; success needs some progress and
                // the message for 3 modules found.
                Assert.True(ImThread(() => (i32_Fortschritt = Math.Max(i32_Fortschritt, Fortschritt())) > 0 && Status() == string.Format(Ressourcen.MeldungsTexte_EsWurdenXModuleGefunden, 3), 60), Status());
                Gesehen.Add("gefunden");

                // Abbrechen: die Suche endet vorzeitig
                Schnittstelle.Invoke(new Action(() => ((Button)S("btn_ModulSucheStarten")).PerformClick()));
                // Gives the second search 300 ms to start before it is aborted.
                Thread.Sleep(300);
                Schnittstelle.Invoke(new Action(() => ((Button)S("btn_ModulSucheAbbrechen")).PerformClick()));
                // After an abort the number found is not fixed, so only the text before the first
                // placeholder is compared; for a format "A {0} B" that prefix is "A ".
                Assert.True(ImThread(() => Status().StartsWith(Ressourcen.MeldungsTexte_EsWurdenXModuleGefunden.Split('{')[0]), 30), Status());
                Gesehen.Add("abgebrochen");

                // Übernehmen: die Schnittstelle wird neu eingerichtet und abgesucht
                Schnittstelle.Invoke(new Action(() => ((Button)S("btn_Übernehmen")).PerformClick()));
                Assert.True(ImThread(() => Status() == string.Format(Ressourcen.MeldungsTexte_EsWurdenXModuleGefunden, 3), 60), Status());
                Gesehen.Add("übernommen");

                // Freigeben: die Datenverbindung wird geschlossen
                Schnittstelle.Invoke(new Action(() => ((Button)S("btn_Freigeben")).PerformClick()));
                // The interface object is read through Invoke, and its status must become closed.
                Assert.True(ImThread(() => ((Schnittstelle)Schnittstelle.Invoke(new Func<Schnittstelle>(() => Schnittstelle.Schnittstelle))).SchnittstellenStatus == KanalBeschreibung.KanalBeschreibung.Schnittstelle.Status.SchnittstelleGeschlossen, 30));
                Gesehen.Add("freigegeben");
            });
            // The first entry is the settings text read when the window opened, which must be
            // exactly "COM1".
            Assert.Equal(new[] { "COM1", "gefunden", "abgebrochen", "übernommen", "freigegeben" }, Gesehen);
            // Once the window has closed, the EASYBus interface must show its 3 channels in the
            // tree again.
            Assert.True(Warten(() => KanäleAn("COM1 EASYBus") == 3));
            Beenden();
        }

        /// <summary>
        /// Sets output 2 of the switching module to follow the maximum alarm of the Temperatur
        /// channel, checks what is saved and shown, then moves the alarm limit below and above the
        /// value and reads the output from the bus.
        /// </summary>
        private static void SchaltModul_MinMaxÜberwachungSchaltetDenAusgang()
        {
            // Taken one second before Starten as a margin, and passed with the switching module's
            // serial number to the database lookup that checks the saved configuration.
            DateTime dt_Start = DateTime.UtcNow.AddSeconds(-1);
            Starten();
            Angemeldet();
            RechtsKlick(KnotenVon(t => t is SchaltModul));
            f_SchaltModulKonfiguration Schaltfenster = Offen<f_SchaltModulKonfiguration>();
            TabControl Tabs = null;
            // Tabs is assigned inside the condition; the window must have built its tab control
            // with 5 pages before the controls on those pages are used.
            Assert.True(Warten(() => (Tabs = Schaltfenster.Controls.Find("tc_SchaltModulKonfiguration", true).OfType<TabControl>().FirstOrDefault()) != null && Tabs.TabPages.Count == 5));
            Assert.Equal(new[] { "Modul", "Kanal 0", "Kanal 1", "Kanal 2", "Kanal 3" }, Tabs.TabPages.Cast<TabPage>().Select(t => t.Text));

            // Ausgang 2: Max.-Alarm der EASYBus-Temperatur, im Alarm an
            Tabs.SelectedIndex = 3;
            // Page index 3 is "Kanal 2" in the page list checked above, that is, output 2.
            Steuerelement<ComboBox>(Tabs.TabPages[3], "cb_GewählteAusgangsFunktion").SelectedIndex = 0;
            Control Funktion = Steuerelement<UserControl>(Tabs.TabPages[3], "uc_SchaltKanalKonfiguration");
            Steuerelement<ComboBox>(Funktion, "cb_Überwachung").SelectedIndex = 1;
            Steuerelement<ComboBox>(Funktion, "cb_Schaltzustand").SelectedIndex = 0;
            Steuerelement<ComboBox>(Funktion, "cb_ImFehlerFall").SelectedIndex = 1;
            // Dropping the Temperatur channel on the group box makes it the channel this output
            // watches.
            Ablegen(Steuerelement<GroupBox>(Funktion, "groupBox1"), Kanäle().Single(k => k.SerienNummer == Temperatur));
            Warten(() => false, 1);   // die Kanalliste erreicht die Schaltfunktion über ein Ereignis
            Steuerelement<Button>(Schaltfenster, "b_Übernehmen").PerformClick();
            // Waits until a configuration for the switching module, newer than the start time, is
            // in the database.
            Assert.True(Warten(() => Datenbank.SchaltModulKonfiguration(Schalter, dt_Start) != null), "nicht gespeichert");
            // Das neu aufgebaute Fenster zeigt, was das Schaltmodul zurückbrachte: eine Konfiguration mit Kanal und „im Fehlerfall an“.
            Control[] Gezeigt = null;
            // Gezeigt is assigned inside the condition so the failure message can report how many
            // configurations the page shows; if it was never assigned, ?. leaves the count empty
            // in that message.
            Assert.True(Warten(() => Tabs.TabPages.Count == 5 && (Gezeigt = Tabs.TabPages[3].Controls.Find("uc_SchaltKanalKonfiguration", true)).Length == 1
                && Steuerelement<ComboBox>(Gezeigt[0], "cb_ImFehlerFall").SelectedIndex == 1 && Steuerelement<DataGridView>(Gezeigt[0], "dataGridView1").Rows.Count == 1),
                "Ausgang 2 zeigt " + Gezeigt?.Length + " Konfigurationen");

            // Alarmgrenze unter dem Wert: der Ausgang schaltet ein; darüber: aus
            foreach (var Schritt in new[] { new { Max = -10.0, Ausgang = 4 }, new { Max = 50.0, Ausgang = 0 } })
            {
                // The channel window is opened again for each step, because the limit is set
                // there.
                DoppelKlick(KnotenVon(t => (t as Kanal)?.SerienNummer == Temperatur));
                f_KanalKonfiguration Kanalfenster = Offen<f_KanalKonfiguration>();
                TextBox MaxAlarm = Steuerelement<TextBox>(Kanalfenster, "tb_MaxAlarm");
                MaxAlarm.Text = Schritt.Max.ToString(Deutsch);
                Steuerelement<Button>(Kanalfenster, "b_Übernehmen").PerformClick();
                // Erst wenn die Grenze am Bus steht und bestätigt ist, zählt der Ausgang (im Fehlerfall ist er schon vorher an).
                Assert.True(Warten(() => Bus.Lesen(EASYBus, 0, 1, Bus.AlarmMaxLesen) == Schritt.Max && double.Parse(MaxAlarm.Text, Deutsch) == Schritt.Max, 30), "Alarmgrenze " + Schritt.Max);
                // Masking with 4 keeps bit 2 of the module's display value, the bit of output 2 (1
                // << 2 = 4), so the expected values are 4 when on and 0 when off.
                Assert.True(Warten(() => ((int)Bus.Lesen(EASYBus, 0, 3, Bus.AnzeigewertLesen) & 4) == Schritt.Ausgang, 30), "Ausgang 2 bei Max.-Alarm " + Schritt.Max);
            }
            Beenden();
        }

        /// <summary>
        /// Creates a virtual channel, gives it a formula over a real channel, and checks that the
        /// collector compiles it and records values that match the formula.
        /// </summary>
        private static void VirtuellerKanal_FormelÜberEchteKanäleGibtWerte()
        {
            Starten();
            Angemeldet();
            Feld<ToolStripMenuItem>("tsmi_VirtuellenKanalErstellen").PerformClick();
            // Waits until the tree holds a node whose Tag is a virtual channel.
            Assert.True(Warten(() => Knoten(Baum.Nodes).Any(k => k.Tag is KanalBeschreibung.KanalBeschreibung.VirtuellerKanal)));
            TreeNode Virtuell = KnotenVon(t => t is KanalBeschreibung.KanalBeschreibung.VirtuellerKanal);
            // The virtual channel's number; its rows are counted under serial 0 and this number,
            // the same pair used for its last value below.
            short i16_Nummer = ((KanalBeschreibung.KanalBeschreibung.VirtuellerKanal)Virtuell.Tag).KanalNummer;

            RechtsKlick(Virtuell);
            f_VirtuellerKanalKonfiguration Fenster2 = Offen<f_VirtuellerKanalKonfiguration>();
            TabControl Tabs = Steuerelement<TabControl>(Fenster2, "tc_VirtuellerKanalKonfiguration");
            // Erst die Seite zeigen, dann ablegen: Mono legt das Textfeld mit schon eingefügtem Text nicht an.
            Tabs.SelectedTab = Tabs.TabPages["Funktion"];
            // Both real channels are dropped on the window before the formula text is set.
            Ablegen(Fenster2, Kanäle().Single(k => k.SerienNummer == Temperatur));
            Ablegen(Fenster2, Kanäle().Single(k => k.SerienNummer == Feuchte));
            // The formula text replaces whatever the drops put in the field and uses only the
            // Temperatur channel, doubled.
            Steuerelement<RichTextBox>(Fenster2, "rtb_FunktionsEingabe").Text = "KanalSuchen(19141392,1).AnzeigeMesswert.Value * 2;";
            // Row count before compiling, so only rows written afterwards count as new values.
            int i32_Vorher = Datenbank.Zeilen(0, i16_Nummer);
            // Wie ein Mausklick: der Knopf auf der Seite „Funktion“ hat den Fokus, während das Fenster seine Seiten neu aufbaut.
            Button Übersetzen = Steuerelement<Button>(Fenster2, "btn_CompileCode");
            Übersetzen.Focus();
            Übersetzen.PerformClick();
            // Der Datensammler übersetzt die Formel und bestätigt sie: das Fenster zeigt den Code ohne Fehler.
            Assert.True(Warten(() => Fenster2.VirtuellerKanal.KompilationsCode != null), "nicht übersetzt");
            Assert.Null(Fenster2.VirtuellerKanal.KompilationsFehler);

            // Seine Werte werden aufgezeichnet: das Doppelte der Temperatur
            Assert.True(Warten(() => Datenbank.Zeilen(0, i16_Nummer) > i32_Vorher + 1, 30), "keine Werte");
            double dbl_Virtuell = Datenbank.LetzterWert(0, i16_Nummer), dbl_Temperatur = Datenbank.LetzterWert(Temperatur, 1);
            // The two last values come from separate queries, so a tolerance of 0.4 is allowed: a
            // temperature of 21.3 expects 42.6 and accepts 42.2 to 43.0.
            Assert.True(Math.Abs(dbl_Virtuell - 2 * dbl_Temperatur) <= 0.4, dbl_Virtuell + " ist nicht 2 * " + dbl_Temperatur);
            Beenden();
        }

        /// <summary>
        /// Ends the data collector while a channel window and a display window are open, and checks
        /// that the client closes them, empties the tree, logs the lost connection and offers to
        /// connect again.
        /// </summary>
        private static void Trennen_DatensammlerWeg_FensterZuBaumLeerGemeldet()
        {
            Starten();
            Angemeldet();
            DoppelKlick(KnotenVon(t => t is Kanal));
            Offen<f_KanalKonfiguration>();
            if (Fenster.MdiChildren.Length == 0)
                Feld<ToolStripMenuItem>("tsmi_Fenster").PerformClick();
            Offen<f_GUIDarstellungShared>();

            // Der Datensammler ist ein eigenes Programm: er geht, während das Hauptfenster weiterläuft.
            Thread Ende = new Thread(Datensammler.Beenden);
            // Datensammler.Beenden runs on its own thread, so the UI thread stays free to react
            // while it runs.
            Ende.Start();
            // On failure the message gives the tree node count, display windows and channel
            // windows still open.
            Assert.True(Warten(() => Baum.Nodes.Count == 0 && Fenster.MdiChildren.Length == 0 && !Application.OpenForms.OfType<f_KanalKonfiguration>().Any()),
                "Baum " + Baum.Nodes.Count + ", Darstellungen " + Fenster.MdiChildren.Length + ", Kanalfenster " + Application.OpenForms.OfType<f_KanalKonfiguration>().Count());
            // The logged address is the collector label, the loopback address and the Port value.
            Assert.True(Warten(() => Feld<RichTextBox>("richTextBox1").Text.Contains(string.Format(Ressourcen.MeldungsTexte_EsKonnteKeineVerbindungZuXHergestelltWerden, Ressourcen.Labels_Datensammler + " 127.0.0.1:" + Port))));
            Assert.True(Feld<ToolStripMenuItem>("tssl_VerbindungZumDatensammlerHerstellen").Enabled);
            // The shutdown thread must itself finish within 60.
            Assert.True(Warten(() => !Ende.IsAlive, 60));
            // Beenden is not called here: the collector was already ended on the other thread, so
            // only the main window is closed.
            Fenster.Close();
        }

        /// <summary>
        /// Logs in with a wrong password and checks that the refusal message appears, the tree
        /// stays empty and there is no database connection.
        /// </summary>
        private static void FalschesPasswort_WirdMitMeldungAbgewiesen()
        {
            Starten("ECtrl_GUI", "falsch");
            // On failure all messages collected so far are shown.
            Assert.True(Warten(() => Meldung(string.Format(Ressourcen.MeldungsTexte_FalschesPasswortOderFehlenderBenutzerX, "ECtrl_GUI"))), string.Join("; ", Meldungen));
            Assert.True(Warten(() => Baum.Nodes.Count == 0));
            // The private flag read through Feld must still be false.
            Assert.False(Feld<bool>("priv_b_ZurDatenbankVerbunden"));
            Beenden();
        }

        /// <summary>
        /// Logs in as a user without rights and checks that rescan, recording and virtual-channel
        /// menus are hidden and that the collector refuses a stop sent from the computer window.
        /// </summary>
        private static void OhneRechte_KeinEinlesenUndKeineAufzeichnung()
        {
            // Eight hex characters from a new GUID make the name unique for each run, e.g.
            // "Beobachter3f2a9c1e", so no existing database user is reused.
            string str_Benutzer = "Beobachter" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Datenbank.BenutzerOhneRechteAnlegen(str_Benutzer, "Beobachter");
            Starten(str_Benutzer, "Beobachter");
            Angemeldet();
            // The view menu must still appear for a user without rights; only the editing items
            // below are hidden.
            Assert.True(Warten(() => Feld<ToolStripMenuItem>("tsmi_Ansicht").Visible));
            Assert.False(Feld<ToolStripMenuItem>("tsmi_SystemEinlesen").Available);
            Assert.False(Feld<ToolStripMenuItem>("tsmi_AufzeichnungStarten").Available);
            Assert.False(Feld<ToolStripMenuItem>("tsmi_AufzeichnungStoppen").Available);
            Assert.False(Feld<ToolStripMenuItem>("tsmi_VirtuellenKanalErstellen").Available);

            // Über das Computerfenster verweigert der Datensammler das Stoppen; die Aufzeichnung läuft weiter.
            RechtsKlick(Baum.Nodes[0]);
            // The stop button on the computer window is still clickable, so the refusal has to
            // come from the collector.
            Steuerelement<Button>(Offen<f_ComputerEinstellungenKontextMenü>(), "btn_AufzeichnungStoppen").PerformClick();
            Assert.True(Warten(() => Meldung(string.Format(Ressourcen.MeldungsTexte_BenutzerXDarfDieAufzeichnungNichtVerändern, str_Benutzer))), string.Join("; ", Meldungen));
            // Checked without waiting: by this point the message that this user may not rescan
            // must already be among the messages.
            Assert.True(Meldung(string.Format(Ressourcen.MeldungsTexte_BenutzerXDarfDasSystemNichtNeuEinlesen, str_Benutzer)));
            // The row count must still grow afterwards, showing that recording was not stopped.
            int i32_Zeilen = Datenbank.Zeilen(Feuchte, 2);
            Assert.True(Warten(() => Datenbank.Zeilen(Feuchte, 2) > i32_Zeilen + 1), "die Aufzeichnung wurde gestoppt");
            Beenden();
        }

        /// <summary>
        /// Cuts the network connection from the client side, checks that the collector keeps
        /// recording, then reconnects and logs in again.
        /// </summary>
        private static void VerloreneVerbindung_DatensammlerZeichnetWeiterAuf_NeuAnmeldenGeht()
        {
            Starten();
            Angemeldet();
            // Die Verbindung reißt ab; der Anzeige-Client räumt auf wie bei jeder verlorenen Verbindung.
            Feld<List<NetzwerkVerbindungShared.iNetzwerkVerbindung>>("NetzwerkPlugins")[0].VerbindungZumServerBeenden(System.Net.IPAddress.Loopback);
            // Calls the main window's private cleanup method by reflection with the loopback
            // address, as the existing comment explains; the lookup fails if that method is
            // renamed.
            typeof(DrareRel.f_netIllustrator).GetMethod("priv_VerbindungBeenden", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Fenster, new object[] { System.Net.IPAddress.Loopback });
            // The cleanup must empty the tree and enable the item for connecting to the collector
            // again.
            Assert.True(Warten(() => Baum.Nodes.Count == 0 && Feld<ToolStripMenuItem>("tssl_VerbindungZumDatensammlerHerstellen").Enabled));
            // Der Datensammler zeichnet weiter auf ...
            int i32_Zeilen = Datenbank.Zeilen(Feuchte, 2);
            // More than two new rows must arrive while no client is connected.
            Assert.True(Warten(() => Datenbank.Zeilen(Feuchte, 2) > i32_Zeilen + 2), "der Datensammler zeichnet nicht weiter auf");
            // ... und nimmt die Anzeige wieder an: verbinden, anmelden, das System kommt wieder.
            Feld<ToolStripMenuItem>("tssl_VerbindungZumDatensammlerHerstellen").PerformClick();
            // Logs in again with the same name and password pair, and Angemeldet then checks that
            // the system returns.
            Anmelden("ECtrl_GUI", "ECtrl_GUI");
            Angemeldet();
            Beenden();
        }
    }
}
