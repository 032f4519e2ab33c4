/*
 * Handles the main window's startup, status output, connection to the Datensammler, menu commands
 * and events from the tree and the child windows. A click on the connect label parses the address
 * and port, registers the send events and asks the first network plugin to connect. A result of 0
 * locks the address fields and shows the tree; any other result unregisters the send events again.
 * Requests are built as a NetzwerkObjekt carrying the form-wide Authentifizierung, serialized with
 * ByteArray.AusObjektErzeugen and sent through NetzwerkPlugins[0]. Status text can be written from
 * any thread through StatusUndMeldungsTextAnzeigen, and caught exceptions are written to the event
 * log by FehlerBerichtErstattung without showing a message box.
 */
using System;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Serialisierung;
using Lokalisierung.Properties;
using FehlerBerichtErstattung;
using GUIModulKonfiguration;
using NetzwerkVerbindungShared;
using uiModulBaumStruktur;

namespace DrareRel
{
    public partial class f_netIllustrator : Form
    {
        #region Initialisierung

        /// <summary>
        /// Wird am Ende des Konstruktors ausgelöst, wenn alle Plugins geladen sind
        /// </summary>
        private EventHandler EndeInitialisierung
        {
            // Only reads the stored delegate field; the property neither subscribes nor raises
            // anything.
            get { return priv_evh_InitializingFinished; }
        }

        /// <summary>
        /// Die Plugins sind geladen: der Splashscreen wird geschlossen. Läuft auf einem Thread des
        /// Threadpools; geschlossen wird daher auf dem Thread des Splashscreens.
        /// </summary>
        private void f_DrareRel_priv_evh_InitializingFinished(object sender, EventArgs e)
        {
            try
            {
                // The IsDisposed check keeps BeginInvoke off a splash form that is already gone.
                // BeginInvoke returns at once, so this thread does not wait for the splash screen
                // to close.
                if (priv_SplashScreen != null && !priv_SplashScreen.IsDisposed)
                    priv_SplashScreen.BeginInvoke(new MethodInvoker(priv_SplashScreen.Close));
            }
            catch (Exception Fehler)
            {
                // Passing false keeps the report out of a message box; it is only written to the
                // event log.
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), Fehler, false);
            }
        }

        private void f_DrareRel_Load(object sender, EventArgs e)
        {
            // Texte auch dann setzen, wenn keine Sprache gewählt werden konnte
            UpdateUI();
            // Aligns the menu check with the tree's current visibility. If the check actually
            // changes, the CheckedChanged handler also shows or hides splitter1 to match.
            tsmi_BaumStrukturAnzeigen.Checked = uc_BaumStruktur1.Visible;
        }

        #endregion

        #region Meldungen

        /// <summary>
        /// Hängt eine Zeile an das Statusprotokoll an; von jedem Thread aus
        /// </summary>
        private void StatusUndMeldungsTextAnzeigen(string in_str_Text)
        {
            // The delegate captures the text so the append can run later on the window's thread.
            MethodInvoker mi = delegate
            {
                lock (richTextBox1)
                {
                    richTextBox1.AppendText(in_str_Text + Environment.NewLine);
                    // AppendText leaves the caret at the end, so scrolling to the caret keeps the
                    // newest line in view.
                    richTextBox1.ScrollToCaret();
                }
            };
            try
            {
                // BeginInvoke queues the append without blocking the calling thread. Lines posted
                // from one thread appear in the order they were posted.
                if (this.InvokeRequired)
                    this.BeginInvoke(mi);
                else
                    mi();
            }
            catch (Exception Fehler)
            {
                // The text goes into the report, so a line that could not be shown still appears
                // in the event log.
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(in_str_Text, this.GetType(), MethodBase.GetCurrentMethod(), Fehler, false);
            }
        }

        /// <summary>
        /// Zeigt einen Text in der Statuszeile und im Statusprotokoll; auf dem Thread des Fensters
        /// </summary>
        private void StatusZeileUndMeldungsTextAnzeigen(string in_str_Text)
        {
            // The label is made visible on every call, so the first message also reveals a label
            // that starts out hidden.
            tssl_StatusMessage.Visible = true;
            tssl_StatusMessage.Text = in_str_Text;
            StatusUndMeldungsTextAnzeigen(in_str_Text);
        }

        #endregion

        #region Verbindungen

        private void DatenbankVerbindungErfolgreich(bool in_b_Erfolgreich)
        {
            // Only stores the flag; no controls change here.
            priv_b_ZurDatenbankVerbunden = in_b_Erfolgreich;
        }

        /// <summary>
        /// Merkt sich, ob eine Verbindung zum Datensammler besteht; solange sie besteht, lassen sich
        /// Adresse und Verbinden nicht bedienen.
        /// </summary>
        private void DatensammlerVerbindungErfolgreich(bool in_b_Erfolgreich)
        {
            // The flag is set before the control update is queued, so code that reads it sees the
            // new state even while the enabling is still pending.
            priv_b_BereitsZuEinemServerVerbunden = in_b_Erfolgreich;
            MethodInvoker mi = delegate
            {
                tssl_VerbindungZumDatensammlerHerstellen.Enabled = !in_b_Erfolgreich;
                tstb_DatensammlerIPAdresse.Enabled = !in_b_Erfolgreich;
                tstb_DatensammlerPortNummer.Enabled = !in_b_Erfolgreich;
            };
            // This can be called from a network thread, so the enabling is marshalled when needed.
            if (this.InvokeRequired)
                this.BeginInvoke(mi);
            else
                mi();
        }

        private void tssl_VerbindungZumDatensammlerHerstellen_Click(object sender, EventArgs e)
        {
            string str_Datensammler = Resources.Labels_Datensammler + " " + tstb_DatensammlerIPAdresse.Text + ":" + tstb_DatensammlerPortNummer.Text;
            // Starts at -1, so an exception before or during the connect call ends in the failure
            // branch.
            long i64_Ergebnis = -1;
            try
            {
                // IPAddress.Parse and Convert.ToInt32 throw on text they cannot read; the catch
                // below logs it and the result stays -1.
                IPAddress IPAdresse = IPAddress.Parse(tstb_DatensammlerIPAdresse.Text);
                int i32_Port = Convert.ToInt32(tstb_DatensammlerPortNummer.Text);

                StatusZeileUndMeldungsTextAnzeigen(String.Format(Resources.MeldungsTexte_PrüfeVerbindungZuX, str_Datensammler));
                // Vor dem Verbinden registrieren: die erste Meldung des Datensammlers kann schon
                // während des Verbindens eintreffen
                RegisterSendEvents(true);
                // Only the first network plugin is used. Its return value 0 means connected; any
                // other value counts as failure.
                i64_Ergebnis = NetzwerkPlugins[0].VerbindungZumServerHerstellen(IPAdresse, i32_Port);
            }
            catch (Exception Fehler)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), Fehler, false);
            }

            if (i64_Ergebnis == 0)
            {
                DatensammlerVerbindungErfolgreich(true);
                // Checks the menu item and shows the tree in one chained assignment; the
                // CheckedChanged handler then shows splitter1 as well.
                uc_BaumStruktur1.Visible = tsmi_BaumStrukturAnzeigen.Checked = true;
                StatusZeileUndMeldungsTextAnzeigen(Resources.Labels_Datensammler + " " + Resources.Labels_OK);
            }
            else
            {
                // Ohne Verbindung bleibt alles bedienbar wie vorher
                RegisterSendEvents(false);
                StatusZeileUndMeldungsTextAnzeigen(String.Format(Resources.MeldungsTexte_EsKonnteKeineVerbindungZuXHergestelltWerden, str_Datensammler));
            }
        }

        /// <summary>
        /// Fordert beim verbundenen Datensammler die Liste seiner Schnittstellen an
        /// </summary>
        private void SchnittstellenAuflisten()
        {
            try
            {
                // GetSchnittstellen carries no payload, only the current Authentifizierung, which
                // a switch-module change may have replaced.
                NetzwerkObjekt _netzOBJ = new NetzwerkObjekt(this.Authentifizierung, NetzwerkKommandos.GetSchnittstellen, null);
                byte[] _buffer = ByteArray.AusObjektErzeugen(_netzOBJ);

                ByteArray.ObjektErzeugen(_buffer);

                // Sent without a target address, unlike a switch-module change, which names the
                // computer's IP address.
                NetzwerkPlugins[0].ByteArrayZumServerSenden(_buffer);
            }
            catch (Exception Fehler)
            {
                // The four-argument overload logs the error without showing it.
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), Fehler);
            }
        }

        #endregion

        #region Menü Datensammler

        private void tsmi_SystemEinlesen_Click(object sender, EventArgs e)
        {
            SchnittstellenAuflisten();
        }

        private void tsmi_VirtuellenKanalErstellen_Click(object sender, EventArgs e)
        {
            NeuenVirtuellenKanalErstellen();
        }

        private void tsmi_AufzeichnungStarten_Click(object sender, EventArgs e)
        {
            // Reuses the context-menu handler with null for both leading arguments; true starts
            // recording, and the stop item passes false.
            _ComputerEinstellungen_evh_AufzeichnungStartenOderStoppen(sender, new f_ComputerEinstellungenKontextMenü.AufzeichnungStartenOderStoppenAngeklicktEventArgs(null, null, true));
        }

        private void tsmi_AufzeichnungStoppen_Click(object sender, EventArgs e)
        {
            _ComputerEinstellungen_evh_AufzeichnungStartenOderStoppen(sender, new f_ComputerEinstellungenKontextMenü.AufzeichnungStartenOderStoppenAngeklicktEventArgs(null, null, false));
        }

        #endregion

        #region Menü Ansicht und Hilfe

        private void tsmi_Fenster_Click(object sender, EventArgs e)
        {
            NeuesAnsichtFensterErstellen();
        }

        private void tsmi_BaumStrukturAnzeigen_CheckedChanged(object sender, EventArgs e)
        {
            // The splitter is chained to the tree so both appear and disappear together.
            uc_BaumStruktur1.Visible = splitter1.Visible = tsmi_BaumStrukturAnzeigen.Checked;
        }

        private void tsmi_StatusAnzeigen_Click(object sender, EventArgs e)
        {
            // Reads the item's Checked state at click time and applies it to the status box and
            // splitter2.
            richTextBox1.Visible = splitter2.Visible = tsmi_StatusAnzeigen.Checked;
        }

        private void HM_HelpQuestionMark_Click(object sender, EventArgs e)
        {
            // Application.ProductVersion is read from the entry assembly's version attributes.
            string str_Text = Resources.Labels_AnzeigeClient + Environment.NewLine + "Version " + Application.ProductVersion;
            // The LGPL notice is appended only when privbLGPLLizenzAnzeigen is set.
            if (privbLGPLLizenzAnzeigen)
                str_Text += Environment.NewLine + Environment.NewLine + "ZedGraph: GNU Lesser General Public License (LGPL)";
            MessageBox.Show(this, str_Text, Resources.Labels_Über);
        }

        /// <summary>
        /// Tasten im Statusprotokoll: Strg+N schaltet das Protokoll der Netzwerkkommandos, Strg+M das
        /// der gefundenen Module ein oder aus.
        /// </summary>
        private void priv_KeyDown(object sender, KeyEventArgs e)
        {
            // Each combination flips its flag and echoes the new state (Labels_An or Labels_Aus)
            // into the status log.
            if (e.Control && e.KeyCode == Keys.N)
            {
                priv_b_NetzwerkLoggingAktiviert = !priv_b_NetzwerkLoggingAktiviert;
                StatusUndMeldungsTextAnzeigen(Resources.Labels_Netzwerk + " " + (priv_b_NetzwerkLoggingAktiviert ? Resources.Labels_An : Resources.Labels_Aus));
            }
            else if (e.Control && e.KeyCode == Keys.M)
            {
                priv_b_FunktionsLoggingAktiviert = !priv_b_FunktionsLoggingAktiviert;
                StatusUndMeldungsTextAnzeigen(Resources.Labels_ModuleSuchen + " " + (priv_b_FunktionsLoggingAktiviert ? Resources.Labels_An : Resources.Labels_Aus));
            }
        }

        #endregion

        #region Baumstruktur und Fenster

        /// <summary>
        /// Ein Kanal wird aus dem Baum gezogen: die Darstellungsfenster, die ihn aufnehmen können,
        /// zeigen sich.
        /// </summary>
        private void uc_BaumStruktur1_evh_ObjektPerDragAndDropBewegtEventHandler(object sender, ObjektPerDragAndDropBewegtEventArgs e)
        {
            // The as-cast yields null for anything that is not a channel, so other dragged objects
            // are ignored.
            KanalBeschreibung.KanalBeschreibung.Kanal kanal = e.DragAndDropObject as KanalBeschreibung.KanalBeschreibung.Kanal;
            if (kanal == null)
                return;
            // Only MDI children of type f_GUIDarstellungShared are asked to react; other child
            // windows are skipped.
            foreach (Form fenster in this.MdiChildren)
            {
                GUIKurvenDarstellungShared.f_GUIDarstellungShared darstellung = fenster as GUIKurvenDarstellungShared.f_GUIDarstellungShared;
                if (darstellung != null)
                    darstellung.FensterSchütteln(kanal);
            }
        }

        private void _KontextMenü_KanalEinstellugenGedrückt(object sender, KontextMenüKanalEinstellungenGedrücktEventArgs e)
        {
            // The sender is closed only if it is an f_KontextMenü; the configuration window opens
            // either way.
            f_KontextMenü _KontextMenü = sender as f_KontextMenü;
            if (_KontextMenü != null)
                _KontextMenü.Close();
            KanalKonfigurationsFensterAnzeigen(e.Kanal);
        }

        private void _SchaltModulKonfiguration_evh_FensterWirdGeschlossen(object sender, f_SchaltModulKonfiguration.FensterWirdGeschlossenEventArgs e)
        {
            lock (this.priv_IntPtrList_GeöffneteSchaltModulKonfigurationen)
            {
                // Drops the closing window's handle from the list of open switch-module
                // configuration windows, under the lock on that list.
                this.priv_IntPtrList_GeöffneteSchaltModulKonfigurationen.Remove(e.WindowHandle);
            }
        }

        /// <summary>
        /// Änderungen am Schaltmodul gehen mit der Anmeldung aus dem Fenster an den Rechner, zu dem
        /// das Schaltmodul gehört.
        /// </summary>
        private void _SchaltModulKonfiguration_evh_ÄnderungenAmSchaltModulVorgenommen(object sender, f_SchaltModulKonfiguration.ÄnderungenAmSchaltModulVorgenommenEventArgs e)
        {
            // Replaces the form-wide Authentifizierung, so later requests such as the interface
            // listing also carry these credentials.
            this.Authentifizierung = new Authentifizierung(e.BenutzerName, e.Passwort);
            this.Authentifizierung.GrundDerÄnderung = e.GrundDerÄnderung;

            NetzwerkObjekt _netzOBJ = new NetzwerkObjekt(this.Authentifizierung, NetzwerkKommandos.SchaltmodulKonfigurationÄndern, e.SchaltModul);
            byte[] _buffer = ByteArray.AusObjektErzeugen(_netzOBJ);

            KanalBeschreibung.KanalBeschreibung.Computer _comp;
            // Looks up, in the tree, the computer that owns the switch module.
            this.uc_BaumStruktur1.ZugehörigenComputerErmitteln(e.SchaltModul, out _comp);
            // If no owning computer is found, nothing is sent and nothing is reported.
            if (_comp != null)
            {
                ByteArray.ObjektErzeugen(_buffer);

                // The change goes only to the owning computer's IP address.
                NetzwerkPlugins[0].ByteArrayZumServerSenden(_buffer, _comp.IPAdresse);
            }
        }

        #endregion
    }
}
