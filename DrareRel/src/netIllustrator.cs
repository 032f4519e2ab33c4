/*
 * Main MDI window of the client, with Program.Main as the start point that lets only one copy run
 * and then shows this form. Opening a chart window first checks the database connection, then
 * collects the channels from the tree control and hands them to a child window. Creating a virtual
 * channel sends a command to the first computer in the tree. The MDI children can be arranged from
 * the menu. On closing, the login flag, the optional saved login and the language go to the
 * registry.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Timers;
using System.Diagnostics;
using System.Net;
using System.Threading;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Management;

using Microsoft.Win32;

using DatenbankVerbindungShared;
using NetzwerkVerbindungShared;
using KanalBeschreibung;
using GUIModulKonfiguration;
using MeldungsAusgabe;
using Serialisierung;
using KommunikationShared;
using f_PasswortEingabeFeld;
using Lokalisierung;
using Lokalisierung.Properties;
using FehlerBerichtErstattung;
using GUIKurvenDarstellungShared;
using DynamicTableLayoutPanel;
using WerteTypen;

namespace DrareRel
{
    public partial class f_netIllustrator : Form
    {
        #region "Öffentliche Eigenschaften"
        /// <summary>
        /// Static, so every instance of the form shares this one queue; Queue&lt;T&gt; has no
        /// locking of its own.
        /// </summary>
        public static Queue<String> AssemblyLoaded = new Queue<string>();
        #endregion

        #region "Lokale Eigenschaften"
        /// <summary>
        /// Static and shared; NeuenVirtuellenKanalErstellen sends through the entry at index 0, so
        /// that entry must exist before that call.
        /// </summary>
        private static List<iNetzwerkVerbindung> NetzwerkPlugins = new List<iNetzwerkVerbindung>();
        #endregion

        #region "Funktionen"
        /// <summary>
        /// Does nothing when no authentication is set. Every exception is passed to
        /// FehlerBerichtErstattung rather than thrown to the menu handler.
        /// </summary>
        private void NeuesAnsichtFensterErstellen()
        {
            DatenBankStatus e_DatenBankStatus;

            try
            {
                if (this.priv_Authentifizierung != null)
                {
                    // The null check covers only a null first entry; an empty plugin list makes
                    // the indexer throw, and the outer catch reports that.
                    if (DatenbankPlugins[0] != null)
                    {
                        e_DatenBankStatus = this.DatenbankPlugins[0].DatenbankVerbindungPrüfen(this.priv_Authentifizierung.BenutzerName,
                                                                                               this.priv_Authentifizierung.Passwort);

                        // der Datenbank ist ein anderer Server zugewiesen
                        if (e_DatenBankStatus == DatenBankStatus.DatenbankIstNichtVerfügbar &&
                            tstb_DatenbankIPAdresse.Text != null && tstb_DatenbankIPAdresse.Text != "")
                        {
                            // A malformed address makes IPAddress.Parse throw, and a non-numeric
                            // port makes Convert.ToInt32 throw. Both are reported here, and the
                            // status stays DatenbankIstNichtVerfügbar.
                            try
                            {
                                Initialisierung_DatenbankVerbindungAufbauen(IPAddress.Parse(tstb_DatenbankIPAdresse.Text), 
                                                                            Convert.ToInt32(tstb_DatenbankPortNummer.Text));
                                e_DatenBankStatus = this.DatenbankPlugins[0].DatenbankVerbindungPrüfen(this.priv_Authentifizierung.BenutzerName,
                                                                                                       this.priv_Authentifizierung.Passwort);
                            }
                            catch (Exception f)
                            {
                                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(),
                                                                                         System.Reflection.MethodBase.GetCurrentMethod(), f);
                            }
                        }

                        // Only Verbunden opens a window. DatenbankIstNichtVerfügbar, left over
                        // after a failed or skipped reconnect, ends silently. Any other status
                        // shows the connection message.
                        if (e_DatenBankStatus == DatenBankStatus.Verbunden)
                        {
                            ArrayList ComputerKanäle = new ArrayList();
                            try
                            {
                                // The lock only excludes other code that locks the same tree
                                // control object while the channel hierarchy is walked.
                                lock (this.uc_BaumStruktur1)
                                {
                                    List<KanalBeschreibung.KanalBeschreibung.Computer> ComputerKomponenten = uc_BaumStruktur1.ComputerListe;

                                    foreach (KanalBeschreibung.KanalBeschreibung.Computer c_Computer in ComputerKomponenten)
                                    {
                                        foreach (KanalBeschreibung.KanalBeschreibung.Schnittstelle c_Schnittstelle in c_Computer.Schnittstellen)
                                        {
                                            foreach (KanalBeschreibung.KanalBeschreibung.Modul c_Modul in c_Schnittstelle.Module)
                                            {
                                                foreach (KanalBeschreibung.KanalBeschreibung.Kanal c_Kanal in c_Modul.Kanäle)
                                                {
                                                    // Null channels and channels without a serial number
                                                    // are skipped. For example, a module with three
                                                    // channels, one null and one with a null
                                                    // SerienNummer, adds just one channel.
                                                    if (c_Kanal != null)
                                                    {
                                                        if (c_Kanal.SerienNummer != null)
                                                        {
                                                            ComputerKanäle.Add(c_Kanal);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception f)
                            {
                                // Any failure during the walk drops the whole list, so no window
                                // is opened with only part of the channels.
                                ComputerKanäle = null;
                                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), 
                                                                                         System.Reflection.MethodBase.GetCurrentMethod(), f);
                            }

                            // ist die Liste der Kanäle nicht vorhanden, so macht es keinen Sinn ein Anzeigeobjekt zu erstellen
                            if (ComputerKanäle != null && ComputerKanäle.Count > 0)
                            {
                                f_GUIDarstellungShared f_Serie;
                                // The child window gets every collected channel, across all
                                // computers, together with the first database plugin for its
                                // queries.
                                f_Serie = new f_GUIDarstellungShared(ComputerKanäle, this.DatenbankPlugins[0]);

                                // MdiParent is set before Show so the window opens inside this
                                // form. Language and authentication are assigned only after it is
                                // shown.
                                f_Serie.MdiParent = this;
                                f_Serie.Show();
                                f_Serie.Sprache = this.Sprache;

                                f_Serie.AktuelleAuthentifizierung = this.Authentifizierung;
                            }
                        }
                        else if (e_DatenBankStatus != DatenBankStatus.DatenbankIstNichtVerfügbar)
                        {
                            MessageBox.Show(String.Format(Resources.MeldungsTexte_EsKonnteKeineVerbindungZuXHergestelltWerden,
                                                          Resources.Labels_Datenbank), Resources.Labels_DatenbankVerbindung);
                        }
                    }
                    else
                    {
                        MessageBox.Show(String.Format(Resources.MeldungsTexte_EsKonnteKeineVerbindungZuXHergestelltWerden,
                                                          Resources.Labels_Datenbank), Resources.Labels_DatenbankVerbindung);
                    }
                }
            }
            catch (Exception f)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), 
                                                                         System.Reflection.MethodBase.GetCurrentMethod(), f);
            }
        }

        /// <summary>
        /// Works only once a server connection has been made. It builds a virtual channel named by
        /// a fresh GUID in "P" format, meaning 32 hex digits with hyphens inside parentheses. It
        /// wraps the channel with the ServiceKanalHinzufügen command, serializes it and sends the
        /// bytes to the first computer in the tree.
        /// </summary>
        private void NeuenVirtuellenKanalErstellen()
        {
            if (priv_b_BereitsZuEinemServerVerbunden == true)
            {
                KanalBeschreibung.KanalBeschreibung.VirtuellerKanal c_Kanal 
                    = new KanalBeschreibung.KanalBeschreibung.VirtuellerKanal(
                                                                            System.Guid.NewGuid().ToString("P"),
                                                                            System.Guid.NewGuid(), 
                                                                            0, 0);
               

                NetzwerkObjekt c_Objekt = new NetzwerkObjekt(Authentifizierung, 
                                                             NetzwerkKommandos.ServiceKanalHinzufügen,
                                                             c_Kanal);
                byte[] ByteDaten = Serialisierung.ByteArray.AusObjektErzeugen(c_Objekt);

                // gültige Ziele suchen und als Ziel hinterlegen
                IPAddress IPAdresse;
                // The null check covers only a null first entry; an empty computer list makes the
                // indexer throw, and nothing here catches it.
                if (uc_BaumStruktur1.ComputerListe[0] != null)
                {
                    IPAdresse = uc_BaumStruktur1.ComputerListe[0].IPAdresse;
                    Serialisierung.ByteArray.ObjektErzeugen(ByteDaten);
                    NetzwerkPlugins[0].ByteArrayZumServerSenden(ByteDaten, IPAdresse);
                }
            }
        }
        #endregion

        #region "Menü Anordnung"
        /// <summary>
        /// The four arrangement handlers each pass one MdiLayout mode to LayoutMdi, which
        /// rearranges all open child windows.
        /// </summary>
        private void tsmi_Anordnung_Horizontal_Click(Object sender, EventArgs e)
        {
            this.LayoutMdi(MdiLayout.TileHorizontal);
        }

        private void tsmi_Anordnung_Vertikal_Click(Object sender, EventArgs e)
        {
            this.LayoutMdi(MdiLayout.TileVertical);
        }

        private void tsmi_Anordnung_Kaskadiert_Click(Object sender, EventArgs e)
        {
            this.LayoutMdi(MdiLayout.Cascade);
        }

        private void tsmi_Anordnung_ArrangeIcons_Click(Object sender, EventArgs e)
        {
            this.LayoutMdi(MdiLayout.ArrangeIcons);
        }

        /// <summary>
        /// The flag is always written as the string "True" or "False". The serialized
        /// authentication is written only when the box is checked and serialization returned data.
        /// An unchecked box leaves any earlier Auth value in place, since only the flag is
        /// rewritten.
        /// </summary>
        private void f_netIllustrator_FormClosing(Object sender, FormClosingEventArgs e)
        {
            String s = Microsoft.Win32.Registry.GetValue(priv_str_RegistryKey, "Sprache", "en-GB").ToString();
            Byte[] Zwischenspeicher = ByteArray.AusObjektErzeugen(priv_Authentifizierung);
            
            // setzen des Flag BenutzerKennungSpeichern
            // Eintrag in die Registry
            Registry.SetValue(priv_str_RegistryKey, "BenutzerKennungSpeichern", tsmiLetzteAuthentifizierungSpeichern.Checked.ToString(), RegistryValueKind.String);
            if ((tsmiLetzteAuthentifizierungSpeichern.Checked == true) && (Zwischenspeicher != null))
            {
                Registry.SetValue(priv_str_RegistryKey, "Auth", Zwischenspeicher, RegistryValueKind.Binary);
            }

            // Sprache schreiben
            s = Registry.GetValue(priv_str_RegistryKey, "Sprache", "en-GB").ToString();
            if (this.Sprache.ToString() != s)
            {
                try
                {
                    Registry.SetValue(priv_str_RegistryKey, "Sprache", this.Sprache.ToString());
                }
                catch (Exception f)
                {
                    // A failed language write is reported with the extra false argument and does
                    // not stop the form from closing.
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), 
                                                                             System.Reflection.MethodBase.GetCurrentMethod(), f, false);
                }
            }

        }
        #endregion

        #region "Version"
        void toolStripMenuItem2_Click(object sender, EventArgs e)
        {

        }
        #endregion

        private void toolStripStatusLabel1_Click(object sender, EventArgs e)
        {

        }
    }

    internal static class Program
    {
        
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                Boolean createdNew;
                // Named mutex, requested as initially owned. createdNew is false when another
                // process in the same session already holds this name, so a second start shows the
                // message and returns before any form is created.
                System.Threading.Mutex instanceCountMutex = new System.Threading.Mutex(true, @"8f19d479-2974-4d06-8171-0ea302c7def0", out createdNew);

                if (!createdNew)
                {
                    MessageBox.Show(string.Format(Resources.MeldungsTexte_ProgrammKannNurEinmalGestartetWerden, 
                                                  Resources.Labels_AnzeigeClient));
                    return;
                }

                // Both calls must come before the first window is created;
                // SetCompatibleTextRenderingDefault throws once a window exists.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                Application.Run(new f_netIllustrator());

                // Keeps the mutex object reachable until Run returns, so the garbage collector
                // cannot finalize it and free the name while the form is still open.
                GC.KeepAlive(instanceCountMutex); // Mutex until program exit
            }
            catch(Exception e)
            {
                // Last-resort handler for anything thrown out of Run: the message and stack trace
                // are joined with three line breaks between them.
                MessageBox.Show(String.Format("Exception: {0}{1}{1}{1}StackTrace: {2}", e.Message, 
                                              Environment.NewLine, e.StackTrace), "DrareRel Programm");
            }
        }
    }
}
