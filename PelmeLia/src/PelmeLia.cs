using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FehlerBerichtErstattung;
using PelmeLia;
using static PelmeLia.HintergrundProzesse;
using KanalBeschreibung;
using KommunikationShared;
using MeldungsAusgabe;
using WerteTypen;
using static KanalBeschreibung.KanalBeschreibung;
using static KanalBeschreibung.KanalBeschreibung.Schnittstelle;

namespace PelmeLia
{
    /// <summary>
    /// Busklasse die die iKommunikation-Schnittstelle verwendet
    /// </summary>
    public partial class PelmeLia : iKommunikation
    {
        private void KanalWurdeGefunden(object sender, KanalGefundenEventArgs e)
        {
            if (e.Kanal is object)
            {
                // Only a channel whose bus address ends in 1 (for example 11, 21 or 31) also
                // reports its module, so each module is announced once, before its first channel.
                if ((1 == e.Kanal.BusAdresse % 10))
                {
                    var Modul_gefunden = new Modul(e.Kanal.BasisKanal, e.Kanal.GeräteType);
                    if (evh_ModulGefunden is object)
                    {
                        evh_ModulGefunden(sender, new ModulGefundenEventArgs(Modul_gefunden, e.EindeutigeSchnittstellenIdentifikation, e.EindeutigeComputerIdentifikation));
                    }
                }

                // Every channel is forwarded, including the one that just triggered the module
                // event, so subscribers see the module before its channels.
                if (evh_KanalGefunden is object)
                {
                    evh_KanalGefunden(sender, e);
                }
            }
        }

        private void KanalSucheBeendet(object sender, EventArgs e)
        {
            // Clearing the search object lets VorhandeneModuleErmitteln and
            // SchnittstellenEinstellungenSelbstständigErmitteln start a new search, because both
            // only run while it is null.
            priv_VorhandeneKanäleUndModuleErmitteln = null;
            priv_SchnittstellenStatus = Status.SucheBeendetModulgesucht;
            if (evh_SchnittstellenStatusGeändert is object)
            {
                evh_SchnittstellenStatusGeändert(this, new SchnittstellenStatusGeändertEventArgs(priv_SchnittstellenStatus, SchnittstellenName, GetType()));
            }

            if (evh_ModulSucheBeendet is object)
            {
                evh_ModulSucheBeendet(this, new ModulSucheBeendetEventArgs(SchnittstellenName, priv_str_ComputerIdentifikation, GetType().GUID));
            }
        }

        // Damit die anderen Steuerelement wissen, was es für Schnittstellen gibt, sprich ob ein SBus am Com4 vorhanden ist, muss die Schnittstelle Ihre Einstellungen diesen zu Verfügung stellen.
        // Weiters muss die Schnittstelle auf einem Computer eindeutig identifizierbar sein. Sprich man benötigt einen Hostnamen auf dem Computer.
        //
        // Events gibt es nur für den Statuswechsel und da wird alles übergeben was noch interessant ist

        /// <summary>
        /// wird aufgerufen wenn die Schnittstellenparameter für den GALRERIO-Bus abschließend ermittelt wurden
        /// </summary>
        public void VerbindungsEinstellungenAbgeschlossen(object sender, EventArgs e)
        {
            // lokale Ermittelte Schnittstellenparameter in die allgemeinen Schnittstellenvariablen kopieren
            priv_Pegelwandler = priv_VerbindungsEinstellungenSelbsständigErmitteln.Pegelwandler;
            // The detected port number and level converter must be copied before the search object
            // is released, because the reference is set to null right after.
            priv_i16_ComPortNummer = priv_VerbindungsEinstellungenSelbsständigErmitteln.ComPortNummer;
            // Releasing the object re-enables AutoKonfiguration and
            // SchnittstellenEinstellungenSelbstständigErmitteln, which both require it to be null.
            priv_VerbindungsEinstellungenSelbsständigErmitteln = null;
            priv_SchnittstellenStatus = Status.SucheBeendetOhneModulzusuchen;

            if (evh_SchnittstellenStatusGeändert is object)
            {
                evh_SchnittstellenStatusGeändert(this, new SchnittstellenStatusGeändertEventArgs(priv_SchnittstellenStatus, SchnittstellenName, GetType()));
            }
        }

        private void EASYBus_DatenVerbindung_evh_SchnittstelleErfolgreichGeöffnet(object sender, EventArgs e)
        {

            // es muss noch nicht sein dass die Verbindung wirklich wieder funktioniert (Handmessgeräte sind oft ausgeschaltet)
            // deshalb gelten diese Schnittstelle immer als fehlerfrei online.
            priv_SchnittstellenStatus = Status.OnlineFehlerfrei;
            if (evh_SchnittstellenStatusGeändert is object)
            {
                evh_SchnittstellenStatusGeändert(this, new SchnittstellenStatusGeändertEventArgs(priv_SchnittstellenStatus, SchnittstellenName, GetType()));
            }
        }

        /// <summary>
        /// Startet die Versuche die serielle Schnittstelle (COM) auf einem Comupter zu ermitteln an der ein Bus vorhanden ist
        /// </summary>
        /// <param name="in_b_AlleVorhandenenModuleSuchen">Soll diese Schnittstelle nach dem Vorhandensein von Modulen suchen</param>
        public void AutoKonfiguration(bool in_b_AlleVorhandenenModuleSuchen)
        {
            // The flag is stored now because it is read only later, in
            // priv_SucheAbgeschlossenKanalSucheStarten, after the settings search has finished.
            priv_b_AlleVorhandenenModuleSuchen = in_b_AlleVorhandenenModuleSuchen;

            // Damit die anderen Steuerelement wissen, was es für Schnittstellen gibt, sprich ob ein SBus am Com4 vorhanden ist, muss die Schnittstelle Ihre Einstellungen diesen zu Verfügung stellen.
            // Weiters muss die Schnittstelle auf einem Computer eindeutig identifizierbar sein. Sprich man benötigt einen Hostnamen auf dem Computer.
            priv_SchnittstellenStatus = Status.NichtIdentifiziert; // noch nicht vorhanden;

            // nicht zwei mal verbinden
            if (priv_VerbindungsEinstellungenSelbsständigErmitteln is null)
            {
                priv_SchnittstellenStatus = Status.AutoKonfigInitialisiert;

                if (evh_SchnittstellenStatusGeändert is object)
                {
                    evh_SchnittstellenStatusGeändert(this, new SchnittstellenStatusGeändertEventArgs(priv_SchnittstellenStatus, SchnittstellenName, GetType()));
                }

                // The port and converter are reset to "unknown" (-1 and NichtInitialisiert) until
                // the search reports its result.
                priv_Pegelwandler = EASYBus_Pegelwandler.NichtInitialisiert;
                priv_i16_ComPortNummer = -1;

                // Parameter unabhängig ermitteln
                priv_VerbindungsEinstellungenSelbsständigErmitteln = new EASYBus_VerbindungsEinstellungenSelbsständigErmitteln();
                // On completion this handler goes straight on to the module search, unlike
                // SchnittstellenEinstellungenSelbstständigErmitteln, which stops after finding the
                // settings.
                priv_VerbindungsEinstellungenSelbsständigErmitteln.evh_SucheAbgeschlossen += priv_SucheAbgeschlossenKanalSucheStarten;
                priv_VerbindungsEinstellungenSelbsständigErmitteln.ErmittleSchnittstellenEinstellungenSelbstständig(SchnittstellenName);
            }
        }

        /// <summary>
        /// Startet die Versuche die serielle Schnittstelle (COM) auf einem Comupter zu ermitteln an der ein Bus vorhanden ist
        /// </summary>
        public void SchnittstellenEinstellungenSelbstständigErmitteln()
        {
            // nicht zwei mal verbinden
            if (priv_VerbindungsEinstellungenSelbsständigErmitteln is null && priv_VorhandeneKanäleUndModuleErmitteln is null && !EASYBus_DatenVerbindung.ProcessRunning)
            {
                priv_SchnittstellenStatus = Status.AutoKonfigInitialisiert;
                if (evh_SchnittstellenStatusGeändert is object)
                {
                    evh_SchnittstellenStatusGeändert(this, new SchnittstellenStatusGeändertEventArgs(priv_SchnittstellenStatus, SchnittstellenName, GetType()));
                }

                priv_Pegelwandler = EASYBus_Pegelwandler.NichtInitialisiert;
                priv_i16_ComPortNummer = -1;

                // Parameter unabhängig ermitteln
                priv_VerbindungsEinstellungenSelbsständigErmitteln = new EASYBus_VerbindungsEinstellungenSelbsständigErmitteln();
                priv_VerbindungsEinstellungenSelbsständigErmitteln.evh_SucheAbgeschlossen += VerbindungsEinstellungenAbgeschlossen;
                priv_VerbindungsEinstellungenSelbsständigErmitteln.ErmittleSchnittstellenEinstellungenSelbstständig(SchnittstellenName);
            }
        }

        /// <summary>
        /// Completion handler for AutoKonfiguration: it takes over the found settings, releases the
        /// search object, and then starts the module search with the flag stored earlier.
        /// </summary>
        private void priv_SucheAbgeschlossenKanalSucheStarten(System.Object sender, System.EventArgs e)
        {
            priv_Pegelwandler = priv_VerbindungsEinstellungenSelbsständigErmitteln.Pegelwandler;
            priv_i16_ComPortNummer = priv_VerbindungsEinstellungenSelbsständigErmitteln.ComPortNummer;
            priv_VerbindungsEinstellungenSelbsständigErmitteln = null;
            priv_SchnittstellenStatus = Status.AutoKonfigGefunden;
            if (evh_SchnittstellenStatusGeändert is object)
            {
                evh_SchnittstellenStatusGeändert(this, new SchnittstellenStatusGeändertEventArgs(priv_SchnittstellenStatus, SchnittstellenName, GetType()));
            }

            // This runs only after the search object has been set to null, so a second
            // AutoKonfiguration call is not blocked while the module search is running.
            VorhandeneModuleErmitteln(priv_b_AlleVorhandenenModuleSuchen);
        }

        /// <summary>
        /// zuerst wird nach allen vorhandenen Bussen an dieser Schnittstelle gesucht,
        /// wird ein Bus gefunden dann kommt dieser Steuerung ein Event 'Buswurdegefunden'
        /// welches den Aufrufer über einen vorhandenen Bus informiert
        /// dann wird für jeden Bus nach dessen Modulteilnehmer gesucht
        /// </summary>
        public void VorhandeneModuleErmitteln(bool _b_SucheAlleVorhandenenModule)
        {
            // nicht zwei mal verbinden
            if (priv_VorhandeneKanäleUndModuleErmitteln is null)
            {
                priv_SchnittstellenStatus = Status.SucheModuleNachmodulgesucht;
                if (evh_SchnittstellenStatusGeändert is object)
                {
                    evh_SchnittstellenStatusGeändert(this, new SchnittstellenStatusGeändertEventArgs(priv_SchnittstellenStatus, SchnittstellenName, GetType()));
                }

                priv_VorhandeneKanäleUndModuleErmitteln = new EASYBus_VorhandeneKanäleUndModuleErmitteln();
                priv_VorhandeneKanäleUndModuleErmitteln.evh_SucheBeendet += KanalSucheBeendet;
                priv_VorhandeneKanäleUndModuleErmitteln.evh_KanalGefunden += KanalWurdeGefunden;
                // The level converter passed here is the one found by the settings search, so it
                // can still be NichtInitialisiert if the module search is started directly.
                priv_VorhandeneKanäleUndModuleErmitteln.VorhandeneKanäleUndModuleErmitteln(SchnittstellenName, priv_Pegelwandler, priv_str_ComputerIdentifikation, _b_SucheAlleVorhandenenModule);
            }
        }

        /// <summary>
        /// Liest die Sprache dieser Schnittstellenbibliothek 
        /// </summary>
        public CultureInfo Sprache()
        {
            return Thread.CurrentThread.CurrentUICulture;
        }

        /// <summary>
        /// Schreibt die Sprache dieser Schnittstellenbibliothek 
        /// </summary>
        public void Sprache(CultureInfo in_CultureInfo)
        {
            try
            {
                // Only the calling thread's culture is changed; the data connection receives the
                // language separately on the next line.
                Thread.CurrentThread.CurrentUICulture = in_CultureInfo; // threadübergreiffend setzen
                Thread.CurrentThread.CurrentCulture = in_CultureInfo;
                EASYBus_DatenVerbindung.Sprache = in_CultureInfo;
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((string)null, GetType(), MethodInfo.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// zeigt die Versionsinfo an
        /// </summary>
        public int ShowVersionInfo()
        {
            try
            {
                // The version string is built but not shown in the dialog; only the icon is passed
                // on.
                var FileVersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(GetType().Module.FullyQualifiedName);
                var cstr_VersionsNummerSchnittstelle = string.Format("{4} V{0:0}.{1:00}.{2:00000}.{3:00000}", FileVersionInfo.FileMajorPart, FileVersionInfo.FileMinorPart, FileVersionInfo.FileBuildPart, FileVersionInfo.FilePrivatePart, FileVersionInfo.InternalName);
                var IconVorlage = BusIcon();
                var frm = new VersionsInformationen();
                frm.BildÄndern(IconVorlage);
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((string)null, GetType(), MethodInfo.GetCurrentMethod(), ex);
            }

            // The method returns 1 whether or not the dialog could be shown.
            return 1;
        }

        /// <summary>
        /// liefert den Namen des Bussystems auf das diese Schnittstelle zugreifen kann
        /// </summary>
        public string BusName()
        {
            return "GALRERIO";
        }

        /// <summary>
        /// liefert das Icon des Bussystems das auf dieser Schnittstelle verwendet wird
        /// </summary>
        public Image BusIcon()
        {
            try
            {
                // The icon is decoded from the embedded base64 text on every call, so each caller
                // gets its own Image.
                var IconStrom = new MemoryStream(Convert.FromBase64String(_cstr_BusIcon));
                var bmpQuelle = Image.FromStream(IconStrom);
                var bmpRückgabe = new Bitmap(bmpQuelle);
                bmpQuelle.Dispose();
                IconStrom.Close();
                IconStrom.Dispose();
                return bmpRückgabe;
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((string)null, GetType(), MethodInfo.GetCurrentMethod(), ex);
            }

            // If the icon cannot be decoded, the error is reported and null is returned, so
            // callers must handle a null Image.
            return null;
        }

        /// <summary>
        /// liefert das Icon für das Schnittstellenstecken die auf dieser Schnittstelle Verwendet wird
        /// </summary>
        public Image SchnittstellenIcon()
        {
            return null;
        }

        /// <summary>
        /// liefert ein Control welches eine Information zum den Plugin(Schnittstelle) am Computer enthält
        /// kann auch null liefern bei keiner Kommunikation
        /// </summary>
        public Control PluginInformationAnzeigen()
        {
            return null;
        }

        /// <summary>
        /// Liefert die aktuelle Anzahl der im Schnittstellenpuffer vorhandenen Befehle zum senden
        /// </summary>
        public long AnzahlDerVorhandenenBefehle
        {
            get
            {
                return EASYBus_DatenVerbindung.AnzahlDerVorhandenenBefehle;
            }
        }

        /// <summary>
        /// Liefert die aktuell mögliche Anzahl der Datenzugriffe auf die serielle Schnittstelle (Framing) pro Sekunde
        /// </summary>
        public long BefehleProSekunde
        {
            get
            {
                return EASYBus_Systemkonstanten.MaximaleAnzahlVonBefehlenProSekunde;
            }
        }

        /// <summary>
        /// sucht alle im Computer vorhandenen Comportschnittstellen und übergibt diese an das Steuerelement zurück
        /// </summary>
        public void VerfügbareSchnittstellenAuflisten()
        {
            try
            {
                // prüfen ob Serielle Schnittstellen vorhanden sind auf den Comportnummern getestet werden sollen.
                // Ohne WMI (Mono) bleibt die Liste leer.
                var ArySerielleSchnittstellen = new List<COMPortInfo>();
                try { ArySerielleSchnittstellen = COMPortInfo.GetCOMPortsInfo(); } catch (NotImplementedException) { }

                // eigenes Event in dem Gefundene Schnittstellen mitzuteilen sind
                // keine Besonderheiten hier Rückzumelden
                if (evh_SchnittstelleGefunden is object)
                {
                    // The first event, carrying the AutoKonfigInitialisiert status, marks the
                    // start of the list; the last one below, carrying AutoKonfigGefunden, marks
                    // the end.
                    evh_SchnittstelleGefunden(this, new SchnittstelleGefundenEventArgs(Status.AutoKonfigInitialisiert, ToString(), GetType()));
                }

                // bekannte COM-Ports holen, damit es kein Zugriff auf verwendete COM-Ports gibt
                string strComPortBezeichnung;

                // nach alles eingetragenen COM-Ports Suchen
                foreach (string strCOM_PortName in SerialPort.GetPortNames())
                {
                    // entweder steht dort die Zahl oder die Zahl*100 gefolgt von Text
                    // Windows2000 sagt steht am schluß immer die Zahl*100
                    strComPortBezeichnung = null;
                    try
                    {
                        {
                            var withBlock = strCOM_PortName;
                            var strNummer = withBlock.Replace("COM", "");
                            int i32Nummer = -1;
                            int i32Counter = 0;
                            // The loop strips one trailing character per failed parse, so a name
                            // like "COM12abc" yields 12; it gives up after 15 attempts and then
                            // leaves i32Nummer at -1.
                            while (i32Nummer < 0)
                            {
                                i32Counter += 1;
                                try
                                {
                                    i32Nummer = int.Parse(strNummer);
                                }
                                catch (FormatException ex)
                                {
                                    // bei Zahlenformatfehler --> Zeichen am Schluß entfernen
                                    strNummer = strNummer.Remove(strNummer.Length - 1, 1);
                                }

                                if (i32Counter >= 15) // maximale Anzahl von COM-Ports max. 15
                                {
                                    break;
                                }
                            }

                            // A name with no parsable number (e.g. /dev/ttyS0), or one that parses
                            // to zero, leaves strComPortBezeichnung null, and such a port is not
                            // passed on in the found event below.
                            if (i32Nummer > 0)
                            {
                                strComPortBezeichnung = "COM" + i32Nummer.ToString();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                    }

                    // Schauen ob die Nummer bereits bekannt ist, weil z.B. von CP210x gemeldet
                    bool Nummer_vorhanden = false;
                    // Ports that COMPortInfo already lists are skipped here, so each port is
                    // reported once, either from that list or from the GetPortNames scan.
                    foreach (COMPortInfo PortInfo in ArySerielleSchnittstellen)
                    {
                        if (PortInfo.Name == strComPortBezeichnung)
                        {
                            Nummer_vorhanden = true;
                            break;
                        }
                    }

                    // sind eh von der Systemfunktion ermittelte
                    if (!Nummer_vorhanden & evh_SchnittstelleGefunden is object & strComPortBezeichnung is object) // dann wurde der Comport gefunden
                    {
                        evh_SchnittstelleGefunden(this, new SchnittstelleGefundenEventArgs(Status.SchnittstelleGefunden, strComPortBezeichnung, GetType()));

                        // noch eine Zeichenpause einbauen, weil diese Warteschleife zu schnell läuft, und die Usb-Com-Adapter mit den Feststellungen nachkommen
                        Thread.Sleep(5);
                    }
                }

                // Zeit für den Aufrufer damit dieser seine vorplatzierten Schnittstellen auf Orginalnamen umstellen kann
                if (evh_SchnittstelleGefunden is object)
                {
                    evh_SchnittstelleGefunden(this, new SchnittstelleGefundenEventArgs(Status.AutoKonfigGefunden, ToString(), GetType()));
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((string)null, GetType(), MethodInfo.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Bei der Eigenschaft kann evtl. eine Möglichkeit zur Parametrierung des Plugins, gleich auf dem Board wo die Instanz erstellt wird,
        /// implementiert werden. Hintergrund dazu ist die Ausbaustufe einer Zentrale, die wahlweise im Server oder in den Clients laufen kann.
        /// </summary>
        public void PluginKonfigurieren()
        {
        }

        /// <summary>
        /// WertAnfordern
        /// </summary>
        public void WertAnfordern(decimal in_dec_SerienNummer, short in_i16_KanalNummer, WerteTyp in_WerteTyp, object in_o_Wert)
        {
            try
            {
                // zulässigen WerteTypen überprüfen
                bool b_Erlaubt = false;
                // Das GALRERIO-Modul hat weder einen 1 noch einen 2-Drahtausgang.
                // 1-Drahtausgänge hatte man mal Design was alt ist und kommt in dieser Form auch nicht mehr .
                // So mit der kurzen Kommunikation nur am Bus hatte man auf alle Orginalmodule positiv
                var i16_Modulteilnehmeradresse = (short)255;
                // 255 is used as the module address for all GALRERIO commands; devices are told apart
                // by serial number and channel.
                var Funktion = EASYBus_Funktion.AnzeigewertLesen;

                switch (in_WerteTyp)
                {
                    case WerteTyp.Anzeigewert:
                        {
                            Funktion = EASYBus_Funktion.AnzeigewertLesen;
                            b_Erlaubt = true;
                            break;
                        }

                    case WerteTyp.AnzeigeEinheit:
                        {
                            Funktion = EASYBus_Funktion.AnzeigeEinheitLesen;
                            b_Erlaubt = true;
                            break;
                        }

                    case WerteTyp.AnzeigeMessArt:
                        {
                            Funktion = EASYBus_Funktion.AnzeigeMessartLesen;
                            b_Erlaubt = true;
                            break;
                        }

                    case WerteTyp.AnzeigeBereichMax:
                        {
                            Funktion = EASYBus_Funktion.AnzeigeBereichMaxLesen;
                            b_Erlaubt = true;
                            break;
                        }

                    case WerteTyp.AnzeigeBereichMin:
                        {
                            Funktion = EASYBus_Funktion.AnzeigeBereichMinLesen;
                            b_Erlaubt = true;
                            break;
                        }
                    case WerteTyp.MessBereichMax:
                        {
                            Funktion = EASYBus_Funktion.MessBereichMaxLesen;
                            b_Erlaubt = true;
                            break;
                        }

                    case WerteTyp.MessBereichMin:
                        {
                            Funktion = EASYBus_Funktion.MessBereichMinLesen;
                            b_Erlaubt = true;
                            break;
                        }

                    case WerteTyp.MessBereichEinheit:
                        {
                            Funktion = EASYBus_Funktion.MessBereichEinheitLesen;
                            b_Erlaubt = true;
                            break;
                        }

                    case WerteTyp.MessBereichMessart:
                        {
                            Funktion = EASYBus_Funktion.MessBereichMessartLesen;
                            b_Erlaubt = true;
                            break;
                        }
                    // hier noch alle Geräte spezifischen Informationen
                    case WerteTyp.GeräteTyp:
                        {
                            Funktion = EASYBus_Funktion.GeräteTyp;
                            b_Erlaubt = true;
                            break;
                        }
                }

                // A read request carries no value; if a value is passed, nothing is queued, and
                // types not listed above are also silently ignored.
                if (in_o_Wert is null) // muss null sein
                {
                    if (b_Erlaubt)
                    {
                        // Systemjobs müssen vor den Useranwenderjobs in den Sendepuffer untergebracht werden
                        EASYBus_DatenVerbindung.BefehlHinzufügen(new BefehlVonExtern(i16_Modulteilnehmeradresse, in_i16_KanalNummer, in_dec_SerienNummer, Funktion, 0, 0d));
                    }
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((string)null, GetType(), MethodInfo.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// WertSetzen
        /// </summary>
        public void WertSetzen(decimal in_dec_SerienNummer, short in_i16_KanalNummer, WerteTyp in_WerteTyp, object in_o_Wert)
        {
            try
            {
                // zulässigen WerteTypen überprüfen
                // Das GALRERIO-Modul hat weder einen 1 noch einen 2-Drahtausgang.
                // 1-Drahtausgänge hatte man mal Design was alt ist und kommt in dieser Form auch nicht mehr .
                // So mit der kurzen Kommunikation nur am Bus hatte man auf alle Orginalmodule positiv
                var i16_Modulteilnehmeradresse = (short)255;

                // Rücksetzen is only a marker for "no supported type", so a value type that is not
                // listed never sends a reset command.
                var Funktion = EASYBus_Funktion.Rücksetzen;

                switch (in_WerteTyp)
                {
                    case WerteTyp.AlarmMaxGrenze:
                        {
                            Funktion = EASYBus_Funktion.AlarmMaxGrenzeSetzen;
                            break;
                        }

                    case WerteTyp.AlarmMinGrenze:
                        {
                            Funktion = EASYBus_Funktion.AlarmMinGrenzeSetzen;
                            break;
                        }

                    case WerteTyp.AlarmVerzögerung:
                        {
                            Funktion = EASYBus_Funktion.AlarmVerzögerungSetzen;
                            break;
                        }
                }

                if (in_o_Wert is object && Funktion != EASYBus_Funktion.Rücksetzen)
                {
                    // Only boxed double or int values are sent; other types such as decimal or
                    // float are dropped without any error being reported.
                    if (in_o_Wert.GetType() == typeof(double))
                    {
                        // Systemjobs müssen vor den Useranwenderjobs in den Sendepuffer untergebracht werden
                        EASYBus_DatenVerbindung.BefehlHinzufügen(new BefehlVonExtern(i16_Modulteilnehmeradresse, in_i16_KanalNummer, in_dec_SerienNummer, Funktion, 0, Convert.ToDouble(in_o_Wert)));
                    }
                    else if (in_o_Wert.GetType() == typeof(int))
                    {
                        // Systemjobs müssen vor den Useranwenderjobs in den Sendepuffer untergebracht werden
                        EASYBus_DatenVerbindung.BefehlHinzufügen(new BefehlVonExtern(i16_Modulteilnehmeradresse, in_i16_KanalNummer, in_dec_SerienNummer, Funktion, Convert.ToInt32(in_o_Wert), 0d));
                    }
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((string)null, GetType(), MethodInfo.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// SchaltAusgangSetzen
        /// </summary>
        /// <param name="in_o_Wert">ein- oder Ausschalten</param>
        public void SchaltAusgangSetzen(decimal in_dec_SerienNummer, short in_i16_KanalNummer, WerteTyp in_WerteTyp, object in_o_Wert)
        {
            try
            {
                if (in_WerteTyp == WerteTyp.SchaltAusgang)
                {
                    // Das GALRERIO-Modul hat weder einen 1 noch einen 2-Drahtausgang.
                    // 1-Drahtausgänge hatte man mal Design was alt ist und kommt in dieser Form auch nicht mehr .
                    // So mit der kurzen Kommunikation nur am Bus hatte man auf alle Orginalmodule positiv
                    var i16_Modulteilnehmeradresse = (short)255;
                    EASYBus_DatenVerbindung.BefehlHinzufügen(new BefehlVonExtern(i16_Modulteilnehmeradresse, in_i16_KanalNummer, in_dec_SerienNummer, EASYBus_Funktion.Alarmausgang, 0, Convert.ToDouble(in_o_Wert)));
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((string)null, GetType(), MethodInfo.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// kann zur Übernahme von Daten aus einem im Editor verwalteten Treeview benutzt werden
        /// </summary>
        public void SchnittstellenIdentifikation(string in_str_SchnittstellenName, string in_str_ComputerIdentifikation)
        {
            priv_str_ComputerIdentifikation = in_str_ComputerIdentifikation;
            priv_str_SchnittstellenName = in_str_SchnittstellenName;
            priv_SchnittstellenStatus = Status.Aus;
        }

        public string SchnittstellenName
        {
            get
            {
                return priv_str_SchnittstellenName;
            }
        }

        /// <summary>
        /// öffnet die im Plugin hinterlegte Datenverbindung
        /// </summary>
        public void VerbindungÖffnen()
        {
            try
            {
                if (!priv_b_EventsRegistriert)
                {
                    // This guard stops the handlers from being registered twice on repeated opens;
                    // KanalWurdeGefunden below is not covered by it and is registered again on
                    // every open.
                    EASYBus_DatenVerbindung.evh_EASYBusFunktionBeendet += this.EASYBus_DatenVerbindung_evh_EASYBusFunktionBeendet;
                    EASYBus_DatenVerbindung.evh_ProcessFinished += EASYBus_DatenVerbindung_evh_ProcessFinished;
                    EASYBus_DatenVerbindung.evh_SchnittstelleErfolgreichGeöffnet += EASYBus_DatenVerbindung_evh_SchnittstelleErfolgreichGeöffnet;
                    EASYBus_DatenVerbindung.evh_SchnittstellenStatusGeändert += EASYBus_DatenVerbindung_evh_SchnittstellenStatusGeändert;
                    priv_b_EventsRegistriert = true;
                }

                // The interface is reported online before the port is opened, because handheld
                // devices are often switched off and there may be no answer yet.
                priv_SchnittstellenStatus = Status.OnlineFehlerfrei;
                if (evh_SchnittstellenStatusGeändert is object)
                {
                    evh_SchnittstellenStatusGeändert(this, new SchnittstellenStatusGeändertEventArgs(priv_SchnittstellenStatus, SchnittstellenName, GetType()));
                }

                // suchen der Kanäle
                EASYBus_DatenVerbindung.evh_KanalGefunden += KanalWurdeGefunden;

                // The bus runs at a fixed 4800 baud; the detected level converter is passed as its
                // numeric enum value.
                EASYBus_DatenVerbindung.PortSettings(priv_str_ComputerIdentifikation, SchnittstellenName, 4800, (short)priv_Pegelwandler, 0);
                EASYBus_DatenVerbindung.StartProcessInBackground();
            }
            catch (Exception ex)
            {
                priv_SchnittstellenStatus = Status.Aus;
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((string)null, GetType(), MethodInfo.GetCurrentMethod(), ex);
                if (evh_SchnittstellenStatusGeändert is object)
                {
                    evh_SchnittstellenStatusGeändert(this, new SchnittstellenStatusGeändertEventArgs(priv_SchnittstellenStatus, SchnittstellenName, GetType()));
                }
            }
        }

        private void EASYBus_DatenVerbindung_evh_SchnittstellenStatusGeändert(object sender, SchnittstellenStatusGeändertEventArgs e)
        {

            // weiterreichen
            if (evh_SchnittstellenStatusGeändert is object)
            {
                evh_SchnittstellenStatusGeändert(this, new SchnittstellenStatusGeändertEventArgs(e.SchnittstellenStatus, e.SchnittstellenBezeichnung, GetType()));
            }
        }

        /// <summary>
        /// schließt die im Plugin hinterlegte Datenverbindung
        /// </summary>
        public void VerbindungSchliessen()
        {
            try
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(string.Format("GALRERIO {0} Thread soll beendet werden", priv_str_SchnittstellenName), GetType(), MethodInfo.GetCurrentMethod(), EventLogEntryType.SuccessAudit);

                EASYBus_DatenVerbindung.AlleBefehleEntfernen();
                // Both flags are set so the background process finishes; the queued commands are
                // removed first so that no further send is started.
                EASYBus_DatenVerbindung.ProzessAbbrechen = true;
                EASYBus_DatenVerbindung.ProzessBeenden = true; // polte den Hintergrundprozess um diesen zu beenden
                EASYBus_DatenVerbindung.evh_KanalGefunden -= KanalWurdeGefunden;
                // bis die Hintergrundfunktion zu Ende ist denn Bus dient diese Anwendung auch!
                do
                {
                }
                // This is a busy wait with no timeout that blocks the calling thread until
                // ProcessRunning turns false.
                while (EASYBus_DatenVerbindung.ProcessRunning)
                    ;
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((string)null, GetType(), MethodInfo.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// brechen einer hier laufenden Such nachaktiven Modulen ab
        /// </summary>
        public void SucheAbbrechen()
        {
            try
            {
                // Only one search can be cancelled per call; the settings search takes priority
                // over the module search.
                if (priv_VerbindungsEinstellungenSelbsständigErmitteln is object)
                {
                    priv_VerbindungsEinstellungenSelbsständigErmitteln.SucheAbbrechen = true;
                }
                else if (priv_VorhandeneKanäleUndModuleErmitteln is object)
                {
                    priv_VorhandeneKanäleUndModuleErmitteln.SucheAbbrechen = true;
                    priv_VorhandeneKanäleUndModuleErmitteln.evh_KanalGefunden -= KanalWurdeGefunden;
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((string)null, GetType(), MethodInfo.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// liefert den aktuellen Status der Schnittstelle
        /// </summary>
        public KanalBeschreibung.KanalBeschreibung.Schnittstelle.Status StatusAnfordern()
        {
            try
            {
                // The live status comes from the data connection; the locally stored status is
                // used only if reading it throws.
                return EASYBus_DatenVerbindung.SchnittStellenStatus;
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((string)null, GetType(), MethodInfo.GetCurrentMethod(), ex, false);
                return priv_SchnittstellenStatus;
            }
        }

        /// <summary>
        /// liefert die abhängig vom Hersteller vorgegebene, kleinste zulässige Zykluszeit, um mit den Szstemparametern nicht in einen Grenzbereich zu gelangen.
        /// ist diese Zykluszeit nicht gegeben, wird trotzdem versucht diesen Wert in der Schnittstelle zu setzen, der Vezug kommt aber verzögert dann an.
        /// </summary>
        public TimeSpan KleinsteErlaubteZyklsuzeit
        {
            get
            {
                return EASYBus_Systemkonstanten.KleinsteMessrate;
            }
        }

        /// <summary>
        /// löscht alle Befehle im Schnittstellebefehlsbuffer
        /// </summary>
        /// <returns>true =  wurde durchgeführt</returns>
        public bool AlleBefehleEntfernen()
        {
            return EASYBus_DatenVerbindung.AlleBefehleEntfernen();
        }

        public event ÜbertragungEventHandler evh_WertAngekommen;

        public event ModulGefundenEventHandler evh_ModulGefunden;

        public event KanalGefundenEventHandler evh_KanalGefunden;

        public event SchaltModulGefundenEventHandler evh_SchaltModulGefunden;

        public event ModulSucheBeendetEventHandler evh_ModulSucheBeendet;

        public event SchnittstelleGefundenEventHandler evh_SchnittstelleGefunden;

        public event SchnittstellenStatusGeändertEventHandler evh_SchnittstellenStatusGeändert;
    }
}
