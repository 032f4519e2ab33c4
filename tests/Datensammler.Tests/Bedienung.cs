using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DrareRel;
using Xunit;
using static KanalBeschreibung.KanalBeschreibung;

namespace Datensammler.Tests
{
    /// <summary>
    /// Datensammler und Anzeige-Client in einem Prozess, bedient wie von einem Benutzer: der Datensammler
    /// startet wie Datensammler.exe, das Hauptfenster wie DrareRel.exe; Verbinden und Anmelden gehen über
    /// Menü und Anmeldedialog. Ein Job läuft in einem eigenen Prozess dieses Programms (EigenerProzess),
    /// damit Plugins/ neben dem Programm liegt und jeder Job frisch beginnt.
    /// </summary>
    internal static class Bedienung
    {
        public static f_netIllustrator Fenster;
        public static int Port;
        public static readonly List<string> Meldungen = new List<string>();
        private static System.Windows.Forms.Timer priv_Meldungen;

        /// <summary>
        /// Startet den Datensammler an einem freien Port und das Hauptfenster, verbindet sich und meldet
        /// sich im Anmeldedialog an. Gibt zurück, sobald die Anmeldung entschieden ist.
        /// </summary>
        public static void Starten(string in_str_Benutzer = "ECtrl_GUI", string in_str_Passwort = "ECtrl_GUI")
        {
            TcpListener Frei = new TcpListener(IPAddress.Loopback, 0);
            Frei.Start();
            int i32_Port = ((IPEndPoint)Frei.LocalEndpoint).Port;
            Frei.Stop();
            Port = i32_Port;
            Datensammler.Starten(new[] { "NetzwerkPort=" + i32_Port, "Zykluszeit=1000" });

            Fenster = new f_netIllustrator();
            Fenster.Show();
            Assert.True(Warten(() => !Application.OpenForms.OfType<SplashScreen.f_SplashScreen>().Any()));
            // Meldungsfenster werden gemerkt und geschlossen
            priv_Meldungen = new System.Windows.Forms.Timer { Interval = 100 };
            priv_Meldungen.Tick += delegate { MeldungenSchliessen(); };
            priv_Meldungen.Start();

            // Die Texte kommen aus den Ressourcen der eingestellten Sprache, auch die der Prüfungen.
            Feld<ToolStripComboBox>("tscb_Sprache").SelectedItem = "Deutsch";
            Feld<ToolStripTextBox>("tstb_DatensammlerIPAdresse").Text = "127.0.0.1";
            Feld<ToolStripTextBox>("tstb_DatensammlerPortNummer").Text = i32_Port.ToString();
            Feld<ToolStripMenuItem>("tssl_VerbindungZumDatensammlerHerstellen").PerformClick();
            Anmelden(in_str_Benutzer, in_str_Passwort);
        }

        /// <summary>
        /// Füllt den Anmeldedialog aus, den der Anzeige-Client beim Verbinden öffnet (er ist modal:
        /// ausgefüllt wird er aus einem eigenen Thread)
        /// </summary>
        public static void Anmelden(string in_str_Benutzer, string in_str_Passwort)
        {
            Bedienen<f_PasswortEingabeFeld.Form1>(() => { }, Anmeldung => Anmeldung.Invoke(new Action(() =>
            {
                Anmeldung.Controls.Find("tb_BenutzerName", true)[0].Text = in_str_Benutzer;
                Anmeldung.Controls.Find("tb_Passwort", true)[0].Text = in_str_Passwort;
                ((Button)Anmeldung.Controls.Find("btn_OK", true)[0]).PerformClick();
            })));
        }

        /// <summary>
        /// Wartet, bis das System im Baum steht und die Datenbank verbunden ist
        /// </summary>
        public static void Angemeldet()
        {
            Assert.True(Warten(() => Kanäle().Count == 7 && Feld<bool>("priv_b_ZurDatenbankVerbunden"), 30), "angemeldet: " + string.Join("; ", Meldungen));
        }

        /// <summary>
        /// Beendet den Datensammler (in einem eigenen Thread, wie ein eigenes Programm) und schließt das Hauptfenster
        /// </summary>
        public static void Beenden()
        {
            Thread Ende = new Thread(Datensammler.Beenden);
            Ende.Start();
            Assert.True(Warten(() => !Ende.IsAlive && Baum.Nodes.Count == 0, 60));
            Fenster.Close();
        }

        /// <summary>
        /// Bedient einen modalen Dialog aus einem eigenen Thread: in_Öffnen öffnet ihn, in_Bedienung
        /// arbeitet mit ihm (über Invoke), danach wird er geschlossen.
        /// </summary>
        public static void Bedienen<T>(Action in_Öffnen, Action<T> in_Bedienung) where T : Form
        {
            Exception Fehler = null;
            bool b_Fertig = false;
            Thread Bediener = new Thread(() =>
            {
                T Dialog = null;
                try
                {
                    Assert.True(ImThread(() => (Dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible)) != null, 15), typeof(T).Name + " nicht offen");
                    in_Bedienung(Dialog);
                }
                catch (Exception f)
                {
                    Fehler = f;
                }
                if (Dialog != null && !Dialog.IsDisposed && Dialog.Visible)
                    Dialog.Invoke(new Action(Dialog.Close));
                b_Fertig = true;
            });
            Bediener.Start();
            in_Öffnen();
            Assert.True(Warten(() => b_Fertig, 300));
            Assert.True(Fehler == null, Convert.ToString(Fehler));
        }

        /// <summary>
        /// Wartet in einem anderen Thread als dem der Fenster
        /// </summary>
        public static bool ImThread(Func<bool> in_Bedingung, int in_i32_Sekunden)
        {
            DateTime Ende = DateTime.Now.AddSeconds(in_i32_Sekunden);
            while (!in_Bedingung() && DateTime.Now < Ende)
                Thread.Sleep(50);
            return in_Bedingung();
        }

        /// <summary>
        /// Legt einen Kanal per Drag & Drop auf einem Steuerelement ab
        /// </summary>
        public static void Ablegen(Control in_Ziel, Kanal in_Kanal)
        {
            DragEventArgs e = new DragEventArgs(new DataObject(in_Kanal), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move);
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(in_Ziel, new object[] { e });
        }

        /// <summary>
        /// Führt eine Bedienung auf dem Thread des Fensters aus (Dialoge laufen auf eigenen Threads)
        /// </summary>
        public static void AufDemThread(Control in_Fenster, Action in_Aktion)
        {
            if (in_Fenster.InvokeRequired)
                in_Fenster.Invoke(in_Aktion);
            else
                in_Aktion();
        }

        /// <summary>
        /// Merkt sich Titel und Text offener Meldungen und schließt sie
        /// </summary>
        private static void MeldungenSchliessen()
        {
            foreach (Form Meldung in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
            {
                lock (Meldungen)
                    Meldungen.Add(Gemeinsam.Oberfläche.MeldungsText(Meldung));
                AufDemThread(Meldung, Meldung.Close);
            }
        }

        public static bool Meldung(string in_str_Teil)
        {
            lock (Meldungen)
                return Meldungen.Any(m => m.Contains(in_str_Teil));
        }

        public static bool Warten(Func<bool> in_Bedingung, int in_i32_Sekunden = 15)
        {
            return Gemeinsam.Oberfläche.Gilt(in_Bedingung, in_i32_Sekunden * 1000);
        }

        public static T Feld<T>(string in_str_Name)
        {
            return (T)typeof(f_netIllustrator).GetField(in_str_Name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(Fenster);
        }

        public static uiModulBaumStruktur.uc_BaumStruktur Baum
        {
            get { return Feld<uiModulBaumStruktur.uc_BaumStruktur>("uc_BaumStruktur1"); }
        }

        public static IEnumerable<TreeNode> Knoten(TreeNodeCollection in_Knoten)
        {
            return in_Knoten.Cast<TreeNode>().SelectMany(k => new[] { k }.Concat(Knoten(k.Nodes)));
        }

        /// <summary>
        /// Die Kanäle im Baum
        /// </summary>
        public static List<Kanal> Kanäle()
        {
            return Knoten(Baum.Nodes).Select(k => k.Tag).OfType<Kanal>().Where(k => k.GetType() == typeof(Kanal)).ToList();
        }

        /// <summary>
        /// Die Kanäle unter der Schnittstelle dieses Namens im Baum
        /// </summary>
        public static int KanäleAn(string in_str_Schnittstelle)
        {
            return Knoten(Baum.Nodes).Where(k => (k.Tag as Schnittstelle)?.SchnittstellenName == in_str_Schnittstelle).SelectMany(k => Knoten(k.Nodes)).Count(k => k.Tag is Kanal);
        }

        public static TreeNode KnotenVon(Func<object, bool> in_Tag)
        {
            return Knoten(Baum.Nodes).First(k => in_Tag(k.Tag));
        }

        /// <summary>
        /// Rechtsklick auf einen Knoten des Baums
        /// </summary>
        public static void RechtsKlick(TreeNode in_Knoten)
        {
            Baum.ExpandAll();
            in_Knoten.EnsureVisible();
            Application.DoEvents();
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Right, 1, in_Knoten.Bounds.X + 5, in_Knoten.Bounds.Y + in_Knoten.Bounds.Height / 2, 0);
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Baum, new object[] { e });
            typeof(TreeView).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Baum, new object[] { e });
        }

        /// <summary>
        /// Doppelklick auf einen Knoten des Baums
        /// </summary>
        public static void DoppelKlick(TreeNode in_Knoten)
        {
            Baum.SelectedNode = in_Knoten;
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Baum, new object[] { EventArgs.Empty });
        }

        public static T Offen<T>() where T : Form
        {
            T Form = null;
            Assert.True(Warten(() => (Form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible)) != null), typeof(T).Name + " nicht offen");
            return Form;
        }

        /// <summary>
        /// Ein Steuerelement eines Fensters; die Fenster bauen ihre Seiten nach dem Öffnen auf
        /// </summary>
        public static T Steuerelement<T>(Control in_Fenster, string in_str_Name) where T : Control
        {
            T Gefunden = null;
            Assert.True(Warten(() => (Gefunden = in_Fenster.Controls.Find(in_str_Name, true).OfType<T>().FirstOrDefault()) != null), in_str_Name + " fehlt");
            return Gefunden;
        }
    }
}
