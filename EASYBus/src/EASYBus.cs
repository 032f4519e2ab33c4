using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using System.IO.Ports;
using System.Globalization;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using KommunikationShared;
using static EASYBus.HintergrundProzesse;
using WerteTypen;
using MeldungsAusgabe;
using FehlerBerichtErstattung;
using KanalBeschreibung;

namespace EASYBus
{
    #region class EASYBus

    /*************************************************************************
     *************************************************************************
     * 
     * Der Bus 
     * 
     * ***********************************************************************
     * ***********************************************************************/
    #region class EASYBus

    /*************************************************************************
     * Klassenbeschreibung
     * 
     * Diese Klasse hat auschließlich die Aufgabe, die Funktionen welche die 
     * Bibliothek vorgibt der EASYBus Klasse zuzuordnen
     *************************************************************************/
    public partial class EASYBus : iKommunikation
    {
        #region Private Event Handlers

        // Der Backround Datenverbindungsthread hat einen EASYBus Kanal gefunden
        private void KanalWurdeGefunden(object sender, KanalGefundenEventArgs e)
        {
            // Wenn der Kanal zu einem valieden Modul gehört kann weiter geprüft werden ob
            //  der Kanal ein Schaltmodul ist
            if (e.Kanal != null)
            {
                // Es kann sein das ein Modul gefunden wird das eine Seriennummer hat die einer 
                //  bestimmten Bitmaske entspricht (EASYBus-Bus-Kabel-Prüfung)
                //  Solche Adapter nicht in die Userinterfaces melden
                bool b_NichtMelden = false;
                // Both bits of the mask must be set, so serial 0x09123456 matches while 0x08123456
                // does not. Such modules are reported only as a switch module, never as a module
                // or channel. The cast to long keeps the mask test on the full integer value.
                if (((long)e.Kanal.SerienNummer.Value & 0x09000000L) == 0x09000000L)
                    b_NichtMelden = true;

                // Modules outside the mask are reported through the normal module and channel
                // events.
                if (!b_NichtMelden)
                {
                    // A module is reported only for the channel whose serial number equals its
                    // base channel, so each module is announced once and not once per channel.
                    if (e.Kanal.SerienNummer.Value == e.Kanal.BasisKanal)
                    {
                        // The module is built only from base channel and device type; other values
                        // reach the receivers with the channel event that follows.
                        KanalBeschreibung.KanalBeschreibung.Modul n_Modul = new KanalBeschreibung.KanalBeschreibung.Modul(e.Kanal.BasisKanal, e.Kanal.GeräteType);
                        // The module event fires before the channel event, so receivers already
                        // know the module when its first channel arrives.
                        evh_ModulGefunden(sender, new ModulGefundenEventArgs(n_Modul, e.EindeutigeSchnittstellenIdentifikation, e.EindeutigeComputerIdentifikation));
                    }

                    // Every channel that passes the mask test is reported, including the base
                    // channel itself.
                    evh_KanalGefunden(sender, e);
                }
                else
                {
                    // Es wurde ein Modul gefunden das ein Schaltmodul simulieren soll um eine EASYBus Bus-Kabel
                    //  Prüfung durchzuführen. Dieses Modul wird als Modul von Typ Schaltmodul behandelt
                    KanalBeschreibung.KanalBeschreibung.SchaltModul n_SchaltModul = new KanalBeschreibung.KanalBeschreibung.SchaltModul(
                        e.Kanal.SerienNummer.Value, e.Kanal.KanalNummer, e.Kanal.GeräteType);

                    // Die Identifikation von der Identifikation der Grundanfrage, welche später vom Kanal 
                    //  überschreiben wird, in das SchaltModul kopieren
                    n_SchaltModul.IdentifikationÄndern(e.Kanal.Identifikation);

                    // Zunächst die Moduldatenlesen
                    n_SchaltModul.WertSetzen(WerteTyp.AnzeigeBereichMaxWert, DateTime.UtcNow, e.Kanal.AnzeigeBereichMaxWert, e.Kanal.FehlerCode(WerteTyp.AnzeigeBereichMaxWert));
                    // The module values are copied from the channel together with each value's own
                    // error code, so a failed read keeps its error at the module.
                    n_SchaltModul.WertSetzen(WerteTyp.AnzeigeBereichMinWert, DateTime.UtcNow, e.Kanal.AnzeigeBereichMinWert, e.Kanal.FehlerCode(WerteTyp.AnzeigeBereichMinWert));
                    n_SchaltModul.WertSetzen(WerteTyp.AnzeigeEinheit, DateTime.UtcNow, e.Kanal.AnzeigeEinheit, e.Kanal.FehlerCode(WerteTyp.AnzeigeEinheit));
                    n_SchaltModul.WertSetzen(WerteTyp.AnzeigeMessart, DateTime.UtcNow, e.Kanal.AnzeigeMessart, e.Kanal.FehlerCode(WerteTyp.AnzeigeMessart));

                    // Measuring range values are copied the same way as the display values so the
                    // switch module carries a complete description.
                    n_SchaltModul.WertSetzen(WerteTyp.MessEinheit, DateTime.UtcNow, e.Kanal.MessEinheit, e.Kanal.FehlerCode(WerteTyp.MessEinheit));
                    n_SchaltModul.WertSetzen(WerteTyp.MessMessart, DateTime.UtcNow, e.Kanal.MessMessart, e.Kanal.FehlerCode(WerteTyp.MessMessart));
                    n_SchaltModul.WertSetzen(WerteTyp.MessBereichMinWert, DateTime.UtcNow, e.Kanal.MessBereichMinWert, e.Kanal.FehlerCode(WerteTyp.MessBereichMinWert));
                    n_SchaltModul.WertSetzen(WerteTyp.MessBereichMaxWert, DateTime.UtcNow, e.Kanal.MessBereichMaxWert, e.Kanal.FehlerCode(WerteTyp.MessBereichMaxWert));

                    // The identifier is copied last among the values; the description name and
                    // text are plain properties and take no error code.
                    n_SchaltModul.WertSetzen(WerteTyp.Bezeichner, DateTime.UtcNow, e.Kanal.Bezeichner, e.Kanal.FehlerCode(WerteTyp.Bezeichner));

                    // Name and text are set directly because they are not held as timestamped
                    // values.
                    n_SchaltModul.BeschreibungName = e.Kanal.BeschreibungName;
                    n_SchaltModul.BeschreibungText = e.Kanal.BeschreibungText;

                    // Wenn die Kanalanzahl > 0
                    for (short i = 0; i < e.Kanal.KanalNummer; i++)
                    {
                        // Generiere einen Schaltausgang an jedem verfügbaren Output
                        n_SchaltModul.SchaltAusgangHinzufügen(new KanalBeschreibung.KanalBeschreibung.SchaltModul.SchaltAusgang(
                            KanalBeschreibung.KanalBeschreibung.SchaltModul.SchaltAusgangsArt.SchaltKanal, i));

                        // Index i is valid only because outputs are appended in order to a list
                        // that starts empty, so output i sits at SchaltAusgänge[i]. KanalNummer
                        // serves as the number of outputs here; zero or a negative value creates
                        // no outputs.
                        n_SchaltModul.SchaltAusgänge[i].WertSetzen(WerteTypen.WerteTyp.AnzeigeBereichMaxWert, DateTime.UtcNow, e.Kanal.AnzeigeBereichMaxWert, e.Kanal.FehlerCode(WerteTypen.WerteTyp.AnzeigeBereichMaxWert));
                        n_SchaltModul.SchaltAusgänge[i].WertSetzen(WerteTypen.WerteTyp.AnzeigeBereichMinWert, DateTime.UtcNow, e.Kanal.AnzeigeBereichMinWert, e.Kanal.FehlerCode(WerteTypen.WerteTyp.AnzeigeBereichMinWert));
                        n_SchaltModul.SchaltAusgänge[i].WertSetzen(WerteTypen.WerteTyp.AnzeigeEinheit, DateTime.UtcNow, e.Kanal.AnzeigeEinheit, e.Kanal.FehlerCode(WerteTypen.WerteTyp.AnzeigeEinheit));
                        n_SchaltModul.SchaltAusgänge[i].WertSetzen(WerteTypen.WerteTyp.AnzeigeMessart, DateTime.UtcNow, e.Kanal.AnzeigeMessart, e.Kanal.FehlerCode(WerteTypen.WerteTyp.AnzeigeMessart));

                        // Each output receives the same values as the module itself, since the
                        // channel carries only one set.
                        n_SchaltModul.SchaltAusgänge[i].WertSetzen(WerteTypen.WerteTyp.MessEinheit, DateTime.UtcNow, e.Kanal.MessEinheit, e.Kanal.FehlerCode(WerteTypen.WerteTyp.MessEinheit));
                        n_SchaltModul.SchaltAusgänge[i].WertSetzen(WerteTypen.WerteTyp.MessMessart, DateTime.UtcNow, e.Kanal.MessMessart, e.Kanal.FehlerCode(WerteTypen.WerteTyp.MessMessart));
                        n_SchaltModul.SchaltAusgänge[i].WertSetzen(WerteTypen.WerteTyp.MessBereichMinWert, DateTime.UtcNow, e.Kanal.MessBereichMinWert, e.Kanal.FehlerCode(WerteTypen.WerteTyp.MessBereichMinWert));
                        n_SchaltModul.SchaltAusgänge[i].WertSetzen(WerteTypen.WerteTyp.MessBereichMaxWert, DateTime.UtcNow, e.Kanal.MessBereichMaxWert, e.Kanal.FehlerCode(WerteTypen.WerteTyp.MessBereichMaxWert));

                        // The identifier of every output is the module's identifier.
                        n_SchaltModul.SchaltAusgänge[i].WertSetzen(WerteTypen.WerteTyp.Bezeichner, DateTime.UtcNow, e.Kanal.Bezeichner, e.Kanal.FehlerCode(WerteTypen.WerteTyp.Bezeichner));
                    }

                    // Melde das Schaltmodul
                    evh_SchaltModulGefunden(sender, new SchaltModulGefundenEventArgs(n_SchaltModul, e.EindeutigeSchnittstellenIdentifikation, e.EindeutigeComputerIdentifikation));
                }
            }
        }

        // Der Hintergrundthread hat erkannt das die Schnittstelle nach EASYBus Schnittstellen nicht mehr sucht
        private void KanalSucheBeendet(object sender, EventArgs e)
        {
            // Clearing the search object lets VorhandeneModuleErmitteln and
            // SchnittstellenEinstellungenSelbstständigErmitteln start a new search, because both
            // only start while it is null.
            priv_VorhandeneKanäleUndModuleErmitteln = null;
            // The status changes before the events fire so that receivers which ask for the status
            // see the finished search.
            priv_SchnittstellenStatus = KanalBeschreibung.KanalBeschreibung.Schnittstelle.Status.AutoModulSuchebeendet;

            // The status event goes out before the end-of-search event.
            if (evh_SchnittstellenStatusGeändert != null)
                evh_SchnittstellenStatusGeändert(this, new SchnittstellenStatusGeändertEventArgs(this.priv_SchnittstellenStatus, this.SchnittstellenName, GetType()));

            // The end-of-search event carries the type GUID so the host can tell which plug-in
            // finished.
            if (evh_ModulSucheBeendet != null)
                evh_ModulSucheBeendet(this, new ModulSucheBeendetEventArgs(this.SchnittstellenName, priv_str_ComputerIdentifikation, GetType().GUID));
        }

        /// <summary>
        /// Tritt auf wenn die Verbindungs Einstellungen abgeschlossen wurden.
        /// Die Ergebnisse der Verbindungsermmitlung werden weggeschrieben
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void VerbindungsEinstellungenAbgeschlossen(object sender, EventArgs e)
        {
            // The results must be read before the search object is released on the next lines.
            priv_Pegelwandler = priv_VerbindungsEinstellungenSelbsständigErmitteln.Pegelwandler;
            priv_i16_ComPortNummer = priv_VerbindungsEinstellungenSelbsständigErmitteln.ComPortNummer;

            // Releasing the object allows a later automatic search to start again.
            priv_VerbindungsEinstellungenSelbsständigErmitteln = null;

            // This path only reports that the device search is complete; it does not start a
            // module search.
            priv_SchnittstellenStatus = KanalBeschreibung.KanalBeschreibung.Schnittstelle.Status.GeräteSucheAbgeschlossen;
            if (evh_SchnittstellenStatusGeändert != null)
                evh_SchnittstellenStatusGeändert(this, new SchnittstellenStatusGeändertEventArgs(this.priv_SchnittstellenStatus, this.SchnittstellenName, GetType()));
        }

        // Der Hintergrundthread wurde gelaunched und konnte den angegebenen COM Port erfolgreich öffnen
        private void EASYBus_DatenVerbindung_evh_SchnittstelleErfolgreichGeöffnet(object sender, EventArgs e)
        {
            // The status is also set to Geöffnet in VerbindungÖffnen; this event confirms it once
            // the background thread has the port open.
            priv_SchnittstellenStatus = (KanalBeschreibung.KanalBeschreibung.Schnittstelle.Status.Geöffnet);
            if (evh_SchnittstellenStatusGeändert != null)
                evh_SchnittstellenStatusGeändert(this, new SchnittstellenStatusGeändertEventArgs(priv_SchnittstellenStatus, SchnittstellenName, GetType()));
        }

        #endregion

        #region Private Funktionen

        /// <summary>
        /// Bestimmt die Verbindung zum EASYBus Selbsstständig,
        /// Es wird
        /// a) der Pegelwandler und
        /// b) der Com Port
        /// auf dem das Gerät läuft ermittelt
        /// </summary>
        /// <param name="in_b_AlleVorhandenenModuleSuchen">Wenn true werden alle am EASYBus befindliche Module mit Grunsetup gesucht,
        /// wenn false wird nur der extra gestartet Task durchgeführt </param>
        public void AutoKonfiguration(bool in_b_AlleVorhandenenModuleSuchen)
        {
            // The flag is stored for priv_SucheAbgeschlossenKanalSucheStarten, which runs later
            // when the settings search ends.
            priv_b_AlleVorhandenenModuleSuchen = in_b_AlleVorhandenenModuleSuchen;
            // This status is set without an event; if a search is already running it stays so
            // until that search reports.
            priv_SchnittstellenStatus = KanalBeschreibung.KanalBeschreibung.Schnittstelle.Status.NichtInitialisiert;

            // A second call while a settings search runs starts nothing new, so only one search
            // object exists at a time.
            if (priv_VerbindungsEinstellungenSelbsständigErmitteln == null)
            {
                priv_SchnittstellenStatus = KanalBeschreibung.KanalBeschreibung.Schnittstelle.Status.AutoSchnittstellenSuche;
                if (evh_SchnittstellenStatusGeändert != null)
                    evh_SchnittstellenStatusGeändert(this, new SchnittstellenStatusGeändertEventArgs(this.priv_SchnittstellenStatus, this.SchnittstellenName, GetType()));


                // Converter and port are reset so that no old values are used while the search
                // runs.
                priv_Pegelwandler = EASYBus_Pegelwandler.NichtInitialisiert;
                priv_i16_ComPortNummer = -1;
                // The completion handler is attached before the search starts so its end cannot be
                // missed.
                priv_VerbindungsEinstellungenSelbsständigErmitteln = new EASYBus_VerbindungsEinstellungenSelbsständigErmitteln();
                priv_VerbindungsEinstellungenSelbsständigErmitteln.evh_SucheAbgeschlossen +=
                    new EventHandler(priv_SucheAbgeschlossenKanalSucheStarten);

                // When this search ends, the module search follows on its own through
                // priv_SucheAbgeschlossenKanalSucheStarten.
                priv_VerbindungsEinstellungenSelbsständigErmitteln.ErmittleSchnittstellenEinstellungenSelbstständig(SchnittstellenName);
            }
        }

        /// <summary>
        /// Ermittelt die Verbindungseinstellungen zum EASYBus selbstständig
        /// </summary>
        public void SchnittstellenEinstellungenSelbstständigErmitteln()
        {
            // A settings search starts only while no settings search, no module search and no
            // background data process is running.
            if (priv_VerbindungsEinstellungenSelbsständigErmitteln == null &&
                priv_VorhandeneKanäleUndModuleErmitteln == null &&
                !EASYBus_DatenVerbindung.ProcessRunning)
            {
                // The status event is raised before the search starts so the host shows the search
                // at once.
                priv_SchnittstellenStatus = KanalBeschreibung.KanalBeschreibung.Schnittstelle.Status.AutoSchnittstellenSuche;
                if (evh_SchnittstellenStatusGeändert != null)
                    evh_SchnittstellenStatusGeändert(this, new SchnittstellenStatusGeändertEventArgs(this.priv_SchnittstellenStatus, this.SchnittstellenName, GetType()));


                // Old converter and port values are cleared before the search, as in
                // AutoKonfiguration.
                priv_Pegelwandler = EASYBus_Pegelwandler.NichtInitialisiert;
                priv_i16_ComPortNummer = -1;
                priv_VerbindungsEinstellungenSelbsständigErmitteln = new EASYBus_VerbindungsEinstellungenSelbsständigErmitteln();
                // Unlike AutoKonfiguration, this path ends in
                // VerbindungsEinstellungenAbgeschlossen, which does not go on to search for
                // modules.
                priv_VerbindungsEinstellungenSelbsständigErmitteln.evh_SucheAbgeschlossen +=
                    new EventHandler(this.VerbindungsEinstellungenAbgeschlossen);

                // The search is given the interface name so it reports under the same name.
                priv_VerbindungsEinstellungenSelbsständigErmitteln.ErmittleSchnittstellenEinstellungenSelbstständig(SchnittstellenName);
            }
        }

        /// <summary>
        /// End of the settings search started by AutoKonfiguration; it takes over the results and
        /// then starts the module search.
        /// </summary>
        void priv_SucheAbgeschlossenKanalSucheStarten(object sender, EventArgs e)
        {
            // The results must be read before the search object is set to null.
            priv_Pegelwandler = priv_VerbindungsEinstellungenSelbsständigErmitteln.Pegelwandler;
            priv_i16_ComPortNummer = priv_VerbindungsEinstellungenSelbsständigErmitteln.ComPortNummer;

            priv_VerbindungsEinstellungenSelbsständigErmitteln = null;

            // The status reports the end of the interface search before the module search changes
            // it to active.
            priv_SchnittstellenStatus = KanalBeschreibung.KanalBeschreibung.Schnittstelle.Status.AutoSchnittstellenSucheBeendet;
            if (evh_SchnittstellenStatusGeändert != null)
                evh_SchnittstellenStatusGeändert(this, new SchnittstellenStatusGeändertEventArgs(this.priv_SchnittstellenStatus, this.SchnittstellenName, GetType()));

            // Spätestens jetzt sollte man wissen an welchem Com Port der EASYBus hängt und welchen Pegelwandler man verwenden soll,
            // jetzt Kanäle suchen
            VorhandeneModuleErmitteln(priv_b_AlleVorhandenenModuleSuchen);
        }

        /// <summary>
        /// Sucht am EASYBus die am Bus vorhandenen Module
        /// </summary>
        /// <param name="_b_SucheAlleVorhandenenModule">Wenn true werden alle am EASYBus befindliche Module mit Grunsetup gesucht,
        /// wenn false wird nur der extra gestartet Task durchgeführt </param>
        public void VorhandeneModuleErmitteln(bool _b_SucheAlleVorhandenenModule)
        {
            // Only one module search runs at a time; the object is cleared again in
            // KanalSucheBeendet.
            if (priv_VorhandeneKanäleUndModuleErmitteln == null)
            {
                priv_SchnittstellenStatus = KanalBeschreibung.KanalBeschreibung.Schnittstelle.Status.AutoModulSucheAktiv;
                if (evh_SchnittstellenStatusGeändert != null)
                    evh_SchnittstellenStatusGeändert(this, new SchnittstellenStatusGeändertEventArgs(this.priv_SchnittstellenStatus, this.SchnittstellenName, GetType()));

                // Both handlers are attached before the search starts, so no channel and no end of
                // search is lost.
                priv_VorhandeneKanäleUndModuleErmitteln = new EASYBus_VorhandeneKanäleUndModuleErmitteln();

                priv_VorhandeneKanäleUndModuleErmitteln.evh_SucheBeendet +=
                    new EventHandler(KanalSucheBeendet);

                priv_VorhandeneKanäleUndModuleErmitteln.evh_KanalGefunden +=
                    new KanalGefundenEventHandler(KanalWurdeGefunden);

                // Starte den die Suche im Task
                priv_VorhandeneKanäleUndModuleErmitteln.VorhandeneKanäleUndModuleErmitteln(SchnittstellenName, priv_Pegelwandler,
                    priv_str_ComputerIdentifikation, _b_SucheAlleVorhandenenModule);
            }
        }

        #endregion
    }

    #endregion

    #region Implementation von iKommunikation

    /*************************************************************************
     * Klassenbeschreibung
     * 
     *  Modul Anbindung, Implementation der iKommunikationsschnittstelle
     *************************************************************************/
    public partial class EASYBus : iKommunikation
    {
        #region Implementation von iSchnittstelle

        /// <summary>
        /// Gibt die Sprache zurück in der der Kanal
        /// seine sprachliche Ausgaben tätigt.
        /// </summary>
        /// <returns></returns>
        public CultureInfo Sprache()
        {
            // The language is taken from the calling thread, so it reflects only what was set on
            // that thread.
            return Thread.CurrentThread.CurrentUICulture;
        }

        /// <summary>
        /// Hiermit wird die jeweilige Sprache eingestellt in der der Kanal
        /// seine sprachliche Ausgaben tätigen soll.
        /// </summary>
        /// <returns></returns>
        public void Sprache(CultureInfo in_CultureInfo)
        {
            try
            {
                // Both cultures are set, so number formats follow the language as well as the
                // texts; this affects only the calling thread.
                Thread.CurrentThread.CurrentUICulture = in_CultureInfo;
                Thread.CurrentThread.CurrentCulture = in_CultureInfo;

                // The data connection receives the language separately because it runs on its own
                // thread.
                EASYBus_DatenVerbindung.Sprache = in_CultureInfo;
            }
            catch (Exception i_Ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodBase.GetCurrentMethod(), i_Ex);
            }
        }

        /// <summary>
        /// Diese Funktion zeigt Versionsinformationen zur geladenen DLL an
        /// </summary>
        public Int32 ShowVersionInfo()
        {
            try
            {
                // The version is read from the file this type was loaded from.
                FileVersionInfo ì_FileVersion = FileVersionInfo.GetVersionInfo(GetType().Module.FullyQualifiedName);
                string _str_Version = string.Format("{4} V{0:0}.{1:00}.{2:00000}.{3:00000}", ì_FileVersion.FileMajorPart, ì_FileVersion.FileMinorPart, ì_FileVersion.FileBuildPart, ì_FileVersion.FilePrivatePart, ì_FileVersion.InternalName);

                // The bus logo is shown in the version dialog; a failed decode yields null.
                Image i_Img = BusIcon();
                VersionsInformationen i_VersionInformationen = new VersionsInformationen();
                i_VersionInformationen.BildÄndern(i_Img);
                // The dialog is modal and blocks the caller until it is closed.
                i_VersionInformationen.ShowDialog();
            }
            catch (Exception i_Ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodBase.GetCurrentMethod(), i_Ex);
            }

            // The method returns 1 whether or not the dialog could be shown.
            return 1;
        }

        /// <summary>
        /// Gibt den Namen des KommunikationsPlugins zurück
        /// </summary>
        /// <returns></returns>
        public string BusName()
        {
            return "EASYBus";
        }

        /// <summary>
        /// Gibt das Buslogo zurück
        /// </summary>
        /// <returns></returns>
        public System.Drawing.Image BusIcon()
        {
            try
            {
                // The logo is held as a Base64 string in the class and decoded on every call.
                MemoryStream memStream = new MemoryStream(Convert.FromBase64String(_cstr_BusIcon));
                Image quelle = Image.FromStream(memStream);
                Image im = new Bitmap(quelle);
                quelle.Dispose();
                memStream.Close();
                memStream.Dispose();
                memStream = null;
                return im;
            }
            catch (Exception i_Ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodBase.GetCurrentMethod(), i_Ex);
            }

            // Reached only when decoding failed; callers must accept a null logo.
            return null;
        }

        /// <summary>
        /// Gibt das Schnittstellenlogo zurück
        /// Hier wird der EASYBus unterstützt. Somit wird null zurück gegeben
        /// </summary>
        /// <returns></returns>
        public System.Drawing.Image SchnittstellenIcon()
        {
            return null;
        }

        /// <summary>
        /// Gibt ein Command Control zurück auf dem Plugin Informationen angezeigt werden können die
        /// generisch ersteleln werden sollen.
        /// Hier wird der EASYBus unterstützt. Somit wird null zurück gegeben
        /// </summary>
        public Control PluginInformationAnzeigen()
        {
            return null;
        }

        /// <summary>
        /// Gibt die Anzahl der Befehle an die sich noch in der Datenverbindung zwischen DLL und Port befinden
        /// </summary>
        public Int64 AnzahlDerVorhandenenBefehle
        {
            get
            {
                // The count comes from the data connection, where the commands are queued.
                return EASYBus_DatenVerbindung.AnzahlDerVorhandenenBefehle;
            }
        }

        /// <summary>
        /// Teilt Sinusydyns Progam mit mit welcher Rate Befehle an die Schnittstelle gesendet werden dürfen
        /// </summary>
        public long BefehleProSekunde
        {
            get
            {
                // The host uses this rate to limit how fast it sends commands.
                return EASYBus_Systemkonstanten.MaximaleAnzahlVonBefehlenProSekunde;
            }
        }

        /// <summary>
        /// Ermittelt die am PC verfügbaren seriellen Schnittstellen und meldet diese
        /// </summary>
        public void VerfügbareSchnittstellenAuflisten()
        {
            try
            {
                // Ports listed here are used below to exclude devices from the report. Without WMI
                // (Mono) the list stays empty.
                List<COMPortInfo> i_COMPortInfo = new List<COMPortInfo>();
                try { i_COMPortInfo = COMPortInfo.GetCOMPortsInfo(); } catch (NotImplementedException) { }
                // A start event is raised first, so receivers can clear their list before ports
                // arrive.
                if (evh_SchnittstelleGefunden != null)
                    evh_SchnittstelleGefunden(this, new KommunikationShared.SchnittstelleGefundenEventArgs(
                        KanalBeschreibung.KanalBeschreibung.Schnittstelle.Status.AutoSchnittstellenSuche, ToString(), GetType()));

                foreach (string i_str_COMPort in SerialPort.GetPortNames())
                {
                    string str_COMPort = null;
                    try
                    {
                        // The number is taken from the name; trailing characters are cut off until
                        // it parses. Example: "COM1TS" becomes "1TS", then "1T", then "1".
                        string p1 = i_str_COMPort.Replace("COM", "");
                        int p2 = -1;
                        int zählerschutz = 0;
                        // The loop runs until a number has been read or the attempt limit is
                        // reached.
                        while (p2 < 0)
                        {
                            zählerschutz++;
                            try
                            {
                                p2 = int.Parse(p1);
                            }
                            catch (FormatException i_Ex)
                            {
                                // Das Beispiel « COM1TS » lässt sich nicht in Integer konvertieren.
                                // Die Zeichen ganz hinten werden deshalb nacheinander entfernt
                                p1 = p1.Remove(p1.Length - 1, 1);
                            }

                            // At most 15 attempts are made. If the text becomes empty first,
                            // Remove throws, the outer catch takes it, and the port name stays
                            // null.
                            if (zählerschutz >= 15)
                                break;
                        }
                        
                        // Port number 0 or an unparsed name (e.g. /dev/ttyS0) leaves str_COMPort
                        // null, and such a port is not reported.
                        if (p2 > 0)
                            str_COMPort = "COM" + p2.ToString();
                    }
                    catch (Exception i_Ex1)
                    {
                    }

                    // Prüfe ob dieses Gerät an einem COM Port sitzt, dieser suchen wir nicht
                    bool b_IstSuchbar = false;

                    // A port that appears in the COMPortInfo list is not reported as searchable.
                    foreach (COMPortInfo iCOMPortInfo in i_COMPortInfo)
                    {
                        // The comparison uses the rebuilt name, so "COM1TS" is compared as "COM1".
                        if (iCOMPortInfo.Name == str_COMPort)
                        {
                            b_IstSuchbar = true;
                            break;
                        }
                    }

                    // Only ports missing from that list are offered for the search.
                    if (!b_IstSuchbar && str_COMPort != null)
                    {
                        if (evh_SchnittstelleGefunden != null)
                        {
                            evh_SchnittstelleGefunden(this, new KommunikationShared.SchnittstelleGefundenEventArgs(
                                KanalBeschreibung.KanalBeschreibung.Schnittstelle.Status.SchnittstelleVorhanden, str_COMPort, GetType()));
                            // The 5 ms pause spaces the single port reports apart.
                            System.Threading.Thread.Sleep(5);
                        }
                    }
                }

                // The closing event marks the end of the list, even when no port was reported.
                if (evh_SchnittstelleGefunden != null)
                    evh_SchnittstelleGefunden(this, new KommunikationShared.SchnittstelleGefundenEventArgs(
                        KanalBeschreibung.KanalBeschreibung.Schnittstelle.Status.AutoSchnittstellenSucheBeendet, ToString(), GetType()));
            }
            catch (Exception i_Ex)
            {
                // An error ends the listing; ports found so far have already been reported.
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodBase.GetCurrentMethod(), i_Ex);
            }

        }

        /// <summary>
        /// Funktion von Telletro Aufgerufen oder wenn Konfigurieren in der Schnittstellenverwaltung gedrückt wird.
        /// </summary>
        public void PluginKonfigurieren()
        {
        }

        /// <summary>
        /// Fordert den Wert eines Modules an
        /// </summary>
        /// <param name="in_dec_SerienNummer">Die Seriennummer des Modules</param>
        /// <param name="in_i16_KanalNummer">Kanalnummer > 0 oder 
        /// falls Geräteinformationen benötigt werden 0</param>
        /// <param name="in_WerteTyp">Art des zu lesenden Wertes</param>
        /// <param name="in_o_Wert">der einzulesende Wert</param>
        public void WertAnfordern(decimal in_dec_SerienNummer, short in_i16_KanalNummer,
            WerteTyp in_WerteTyp, object in_o_Wert)
        {
            try
            {
                // Serielnummer 255
                short i16_Seriennummer = 255;
                // Value types not handled in the switch fall back to reading the display value.
                EASYBus_Funktion e_EASYBus_Funktion = EASYBus_Funktion.AnzeigewertLesen;

                // Every readable value type maps to one bus function; the switch only chooses the
                // function.
                switch (in_WerteTyp)
                {
                    case WerteTyp.Anzeigewert:
                        e_EASYBus_Funktion = EASYBus_Funktion.AnzeigewertLesen;
                        break;

                    case WerteTyp.AnzeigeBereichMinWert:
                        e_EASYBus_Funktion = EASYBus_Funktion.AnzeigeBereichMinLesen;
                        break;

                    case WerteTyp.AnzeigeBereichMaxWert:
                        e_EASYBus_Funktion = EASYBus_Funktion.AnzeigeBereichMaxLesen;
                        break;

                    case WerteTyp.AnzeigeEinheit:
                        e_EASYBus_Funktion = EASYBus_Funktion.AnzeigeEinheitLesen;
                        break;

                    case WerteTyp.AnzeigeMessart:
                        e_EASYBus_Funktion = EASYBus_Funktion.AnzeigeMessartLesen;
                        break;

                    case WerteTyp.AlarmMinGrenze:
                        e_EASYBus_Funktion = EASYBus_Funktion.AlarmMinGrenzeLesen;
                        break;

                    case WerteTyp.AlarmMaxGrenze:
                        e_EASYBus_Funktion = EASYBus_Funktion.AlarmMaxGrenzeLesen;
                        break;

                    case WerteTyp.AlarmVerzögerung:
                        e_EASYBus_Funktion = EASYBus_Funktion.AlarmverzögerungLesen;
                        break;

                    case WerteTyp.MessBereichMinWert:
                        e_EASYBus_Funktion = EASYBus_Funktion.MessBereichMinLesen;
                        break;

                    case WerteTyp.MessBereichMaxWert:
                        e_EASYBus_Funktion = EASYBus_Funktion.MessBereichMaxLesen;
                        break;

                    case WerteTyp.MessEinheit:
                        e_EASYBus_Funktion = EASYBus_Funktion.MessBereichEinheitLesen;
                        break;

                    case WerteTyp.MessMessart:
                        e_EASYBus_Funktion = EASYBus_Funktion.MessBereichMessartLesen;
                        break;

                    case WerteTyp.GeräteTyp:
                        e_EASYBus_Funktion = EASYBus_Funktion.GeräteTyp;
                        break;

                    case WerteTyp.Bezeichner:
                        e_EASYBus_Funktion = EASYBus_Funktion.Bezeichner;
                        break;

                    // A query for the interface uses address 0 instead of 255 and reads the serial
                    // number.
                    case WerteTyp.Schnittstelle:
                        // Hier bestimmte Initialisierungen tätigen
                        i16_Seriennummer = 0;
                        e_EASYBus_Funktion = EASYBus_Funktion.SerienNummerLesen;
                        break;
                }

                // A request is queued only when no value is passed; with a value the call does
                // nothing.
                if (in_o_Wert == null)
                {
                    // Lese ein Anzeigewert aus
                    EASYBus_DatenVerbindung.BefehlHinzufügen(new BefehlVonExtern(
                        i16_Seriennummer,
                        (short)in_i16_KanalNummer,
                        in_dec_SerienNummer,
                        e_EASYBus_Funktion,
                        0,
                        0d));
                }
            }
            catch (Exception i_Ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodBase.GetCurrentMethod(), i_Ex);
            }
        }

        /// <summary>
        /// Setzt an Modulkanälen Parameter
        /// Wenn es ein Sensor ist sind ausschließlich Alarmgrenzen und der AlarmVerzögerung änderbar
        /// </summary>
        /// <param name="in_dec_SerienNummer">Die Seriennummer des Modules</param>
        /// <param name="in_i16_KanalNummer">Kanalnummer > 0 oder 
        /// falls Geräteinformationen benötigt werden 0</param>
        /// <param name="in_WerteTyp">Art des zu setzenden Wertes</param>
        /// <param name="in_o_Wert">der einzustellende Wert</param>
        public void WertSetzen(decimal in_dec_SerienNummer, short in_i16_KanalNummer,
            WerteTyp in_WerteTyp, object in_o_Wert)
        {
            try
            {
                // Serielnummer 255
                short i16_Seriennummer = 255;
                // Rücksetzen marks that no setting was chosen; those value types are never sent.
                EASYBus_Funktion e_EASYBus_Funktion = EASYBus_Funktion.Rücksetzen;

                // Only alarm limits and alarm delay can be set; all other value types are dropped.
                switch(in_WerteTyp)
                {
                    case WerteTyp.AlarmMinGrenze:
                        e_EASYBus_Funktion = EASYBus_Funktion.AlarmMinGrenzeSetzen;
                        break;

                    case WerteTyp.AlarmMaxGrenze:
                        e_EASYBus_Funktion = EASYBus_Funktion.AlarmMaxGrenzeSetzen;
                        break;

                    case WerteTyp.AlarmVerzögerung:
                        e_EASYBus_Funktion = EASYBus_Funktion.AlarmVerzögerungSetzen;
                        break;
                }
                    
                // Null values and value types that cannot be set are ignored without an error.
                if (in_o_Wert != null && e_EASYBus_Funktion != EASYBus_Funktion.Rücksetzen)
                {
                    // The check is on the exact runtime type: only double and int are sent, so
                    // float, decimal, long or short values are dropped.
                    if (in_o_Wert.GetType() == typeof(double))
                    {
                        // A double travels in the floating-point argument and the integer argument
                        // stays 0.
                        EASYBus_DatenVerbindung.BefehlHinzufügen(new BefehlVonExtern(
                            i16_Seriennummer,
                            (short)in_i16_KanalNummer,
                            in_dec_SerienNummer,
                            e_EASYBus_Funktion,
                            0,
                            Convert.ToDouble(in_o_Wert)));
                    }
                    else if (in_o_Wert.GetType() == typeof(int))
                    {
                        // An int travels in the integer argument and the floating-point argument
                        // stays 0.
                        EASYBus_DatenVerbindung.BefehlHinzufügen(new BefehlVonExtern(
                            i16_Seriennummer,
                            (short)in_i16_KanalNummer,
                            in_dec_SerienNummer,
                            e_EASYBus_Funktion,
                            Convert.ToInt32(in_o_Wert),
                            0d));
                    }
                }
            }
            catch (Exception i_Ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodBase.GetCurrentMethod(), i_Ex);
            }
        }

        /// <summary>
        /// Sets a switch output on a module; only WertSchaltAusgangSetzen is acted on.
        /// </summary>
        public void SchaltAusgangSetzen(decimal in_dec_SerienNummer, short in_i16_KanalNummer,
            WerteTyp in_WerteTyp, object in_o_Wert)
        {
            try
            {
                // All other value types are ignored.
                if (in_WerteTyp == WerteTyp.WertSchaltAusgangSetzen)
                {
                    EASYBus_DatenVerbindung.BefehlHinzufügen(new BefehlVonExtern(
                        255,
                        (short)in_i16_KanalNummer,
                        in_dec_SerienNummer,
                        EASYBus_Funktion.AnzeigewertSetzenSchaltAusgang,
                        0,
                        Convert.ToDouble(in_o_Wert)));
                }
            }
            catch (Exception i_Ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodBase.GetCurrentMethod(), i_Ex);
            }
        }

        /// <summary>
        /// // Schnittstellenname: Der Name der zu öffnenden Schnittstelle
        /// // Dieser muss einen Schnittstelleneindeutigen Namen enthalten (zB für die EASYBus Schnittstelle "COM4")
        /// </summary>
        /// <param name="in_str_SchnittstellenName">Der Name der Schnittstelle auf welchem das Gerät hängt</param>
        public void SchnittstellenIdentifikation(string in_str_SchnittstellenName,
            string in_str_ComputerIdentifikation)
        {
            // These values must be set before opening or searching, since the searches and the
            // port settings read them.
            priv_str_ComputerIdentifikation = in_str_ComputerIdentifikation;
            priv_str_SchnittstellenName = in_str_SchnittstellenName;
            // Naming a new interface resets the status to closed.
            priv_SchnittstellenStatus = KanalBeschreibung.KanalBeschreibung.Schnittstelle.Status.Geschlossen;
        }

        /// <summary>
        /// Gibt den Namen der Schnittstelle zurück
        /// </summary>
        public string SchnittstellenName
        {
            get
            {
                return priv_str_SchnittstellenName;
            }
        }

        /// <summary>
        /// Alle Pflichtparameter sind vorhanden, versuche die Float Schnittstelle zu öffnen.
        /// Das funktioniert mit HintergrundTasks, deswegen muss man am Abschluss
        /// des Tasks einen Delegate definieren, der wird nach Ablauf der AutoKonfigurations Funktionen aufgerufen
        /// </summary>
        public void VerbindungÖffnen()
        {
            try
            {
                // The data connection events are attached only once, so opening again does not
                // call the handlers twice.
                if (!priv_b_EventsRegistriert)
                {
                    EASYBus_DatenVerbindung.evh_EASYBusFunktionBeendet +=
                        new EASYBusFunctionReturnHandler(EASYBus_DatenVerbindung_evh_EASYBusFunktionBeendet);

                    EASYBus_DatenVerbindung.evh_ProcessFinished +=
                        new EventHandler(EASYBus_DatenVerbindung_evh_ProcessFinished);

                    EASYBus_DatenVerbindung.evh_SchnittstelleErfolgreichGeöffnet +=
                        new EventHandler(EASYBus_DatenVerbindung_evh_SchnittstelleErfolgreichGeöffnet);

                    // An die Verawltung direkt weiterverweisen da ein EASYBus_Modul nichts damit zu tun hat
                    EASYBus_DatenVerbindung.evh_SchnittstellenStatusGeändert +=
                        new KommunikationShared.SchnittstellenStatusGeändertEventHandler(EASYBus_DatenVerbindung_evh_SchnittstellenStatusGeändert);

                    EASYBus_DatenVerbindung.evh_MessageOverflow +=
                        new EASYBusMessageOverflowReturnHandler(EASYBus_DatenVerbindung_evh_MessageOverflow);

                    priv_b_EventsRegistriert = true;
                }

                // The status is reported as open before the background thread has opened the port.
                priv_SchnittstellenStatus = KanalBeschreibung.KanalBeschreibung.Schnittstelle.Status.Geöffnet;

                if (evh_SchnittstellenStatusGeändert != null)
                    evh_SchnittstellenStatusGeändert(this, new SchnittstellenStatusGeändertEventArgs(
                        this.priv_SchnittstellenStatus, this.SchnittstellenName, GetType()));

                // This handler is attached on every opening and detached again in
                // VerbindungSchliessen.
                EASYBus_DatenVerbindung.evh_KanalGefunden +=
                    new KanalGefundenEventHandler(KanalWurdeGefunden);

                // Stelle die Doppelbits nicht für eine RS 232 Schnittstelle ein
                EASYBus_DatenVerbindung.PortSettings(priv_str_ComputerIdentifikation, SchnittstellenName, 4800,
                    (short)priv_Pegelwandler, (short)0);
                // Starte den Task der die Daten holt    
                EASYBus_DatenVerbindung.StartProcessInBackground();
            }
            catch (Exception i_Ex)
            {
                // On any error the status goes back to closed and receivers are told so.
                priv_SchnittstellenStatus = KanalBeschreibung.KanalBeschreibung.Schnittstelle.Status.Geschlossen;

                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodBase.GetCurrentMethod(), i_Ex);

                if (evh_SchnittstellenStatusGeändert != null)
                    evh_SchnittstellenStatusGeändert(this, new SchnittstellenStatusGeändertEventArgs(
                        this.priv_SchnittstellenStatus, this.SchnittstellenName, GetType()));
            }
        }

        // Wenn der EASYBus_DatenVerbindungsthread feststellt das der Eingangsbuffer übergelaufen ist
        private void EASYBus_DatenVerbindung_evh_MessageOverflow(object sender, EASYBusMessageOverflowEventArgs e)
        {
            // Melde ein Overflow, dieses wird Asynchron ausgegeben
            if (evh_MeldungAusgeben != null)
                evh_MeldungAusgeben.BeginInvoke(this, new MeldungenEventArgs((long)Lokalisierung.Lokalisierung.FehlerMeldungen._enum.BefehlsPufferÜbergelaufen, new object[] { string.Format("COM{0}", e.ComPortNummer), e.AnzahlDerVorhandenenBefehle },
                    ArtDerMeldung.Warnung, string.Format("COM{0}", e.ComPortNummer)), null, null);

            // Entferne 200 Befehle die sich in diesem Languffenden Prozess befinden
            EASYBus_DatenVerbindung.BefehleEntfernen(200);
        }

        // Der Hintergrundthread hat einen neun Schnittstellenstatus erkannt
        private void EASYBus_DatenVerbindung_evh_SchnittstellenStatusGeändert(object sender, KommunikationShared.SchnittstellenStatusGeändertEventArgs e)
        {
            // Status events from the data connection are passed on with this plug-in as sender.
            if (evh_SchnittstellenStatusGeändert != null)
                evh_SchnittstellenStatusGeändert(this, new SchnittstellenStatusGeändertEventArgs(e.SchnittstellenStatus,
                    ((KommunikationShared.SchnittstellenBaseEventArgs)e).SchnittstellenBezeichnung, GetType()));
        }

        /// <summary>
        /// Schließt eine Verbindung mit einen Gerät
        /// Versuche die Verbindung im Hintergrund Task zu kappen
        /// Stoppe den Task im Hintergrund
        /// Vorher alle Befehle verwerfen da die sonst beim erneuten Start noch aufgearbeitet werden müssen
        /// </summary>
        public void VerbindungSchliessen()
        {
            try
            {
                // The shutdown is written to the event log as a success audit.
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(
                    string.Format("EASYBus {0} Thread soll beendet werden", priv_str_SchnittstellenName),
                    GetType(), MethodBase.GetCurrentMethod(), EventLogEntryType.SuccessAudit);

                // Alle bisher aufgelaufenen Befehle an die Schnittstelle löschen
                EASYBus_DatenVerbindung.AlleBefehleEntfernen();
                // Prozessabbrechen initialisieren
                EASYBus_DatenVerbindung.ProzessAbbrechen = true;
                // Both flags are set; the background thread ends on its own, and this call does
                // not wait for it.
                EASYBus_DatenVerbindung.ProzessBeenden = true;

                    // The channel handler is detached so a closed connection reports no further
                    // channels.
                    EASYBus_DatenVerbindung.evh_KanalGefunden -=
                        new KanalGefundenEventHandler(KanalWurdeGefunden);
            }
            catch (Exception i_Ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodBase.GetCurrentMethod(), i_Ex);
            }
        }

        /// <summary>
        /// Stops whichever search is running; the settings search takes precedence over the module
        /// search.
        /// </summary>
        public void SucheAbbrechen()
        {
            try
            {
                // Only one search is cancelled per call, because of the else-if.
                if (priv_VerbindungsEinstellungenSelbsständigErmitteln != null)
                {
                    priv_VerbindungsEinstellungenSelbsständigErmitteln.SucheAbbrechen = true;
                }
                else if (priv_VorhandeneKanäleUndModuleErmitteln != null)
                {
                    priv_VorhandeneKanäleUndModuleErmitteln.SucheAbbrechen = true;

                    // The channel handler is detached so results still arriving after the cancel
                    // are not reported.
                    priv_VorhandeneKanäleUndModuleErmitteln.evh_KanalGefunden -=
                    new KanalGefundenEventHandler(KanalWurdeGefunden);
                }
            }
            catch (Exception i_Ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodBase.GetCurrentMethod(), i_Ex);
            }
        }

        /// <summary>
        /// Gibt den derzeitigen Schnittstellenstatus zurück 
        /// </summary>
        /// <returns></returns>
        public KanalBeschreibung.KanalBeschreibung.Schnittstelle.Status StatusAnfordern()
        {
            // The locally stored status is the fallback if the data connection cannot be asked.
            KanalBeschreibung.KanalBeschreibung.Schnittstelle.Status e_Status =
                priv_SchnittstellenStatus;

            try
            {
                // When the data connection answers, its status takes precedence over the local
                // one.
                e_Status = EASYBus_DatenVerbindung.SchnittStellenStatus;
            }
            catch (Exception i_Ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodBase.GetCurrentMethod(), i_Ex, false);
            }

            return e_Status;
        }

        /// <summary>
        /// Gibt die kleinste erlaubte Zykluszeit zurück 
        /// </summary>
        /// <returns></returns>
        public System.TimeSpan KleinsteErlaubteZyklsuzeit
        {
            get
            {
                // The host may not poll faster than this cycle time.
                return EASYBus_Systemkonstanten.KleinsteMessrate;
            }
        }

        public bool AlleBefehleEntfernen()
        {
            // Returns the data connection's result of emptying its command queue.
            return EASYBus_DatenVerbindung.AlleBefehleEntfernen();
        }
        #endregion
    }

    #endregion
    #endregion
}
