using FehlerBerichtErstattung;
using MD5Kryptographie;
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Text;

namespace NetzwerkVerbindungShared
{
    /// <summary>
    /// Sammlung an Möglichkeiten zur Bestimmung wichtiger Netzwerkverbindungs-Informationen.
    /// </summary>
    public static class NetzwerkInformationen
    {
        /// <summary>
        /// Liest die MAC-Adresse des Computers aus.
        /// </summary>
        /// <returns>MAC-Adresse des Computers im Format FFFFFFFFFFFF oder, bei einem Fehler, FFFFFFFFFFFF.</returns>
        public static string MACAdresseDesComputersBestimmen()
        {
            String l_MACAdresse = String.Empty;
            try
            {
                NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
                foreach (NetworkInterface adapter in nics)
                {
                    // ToString gives the hex digits without separators, e.g. twelve characters for
                    // a 6-byte address. Interfaces without a hardware address, such as loopback,
                    // yield an empty string and are passed over.
                    l_MACAdresse = adapter.GetPhysicalAddress().ToString();
                    // The first interface with a non-empty address wins, in the order
                    // GetAllNetworkInterfaces reports them.
                    if (!String.IsNullOrEmpty(l_MACAdresse)) return l_MACAdresse;
                }
            }
            catch (Exception ex)
            {
                // After reporting, the method carries on to the fallback below instead of
                // rethrowing.
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, typeof(NetzwerkInformationen), MethodBase.GetCurrentMethod(), ex);
            }
            // Reached after an exception or when no interface had an address. Callers get the same
            // twelve-character placeholder in both cases and cannot tell these two apart.
            if (String.IsNullOrEmpty(l_MACAdresse)) l_MACAdresse = "FFFFFFFFFFFF";
            return l_MACAdresse;
        } // MACAdresseDesComputersBestimmen

        /// <summary>
        /// IP-Adresse des Computers bestimmen.
        /// </summary>
        /// <returns>IP-Adresse des Rechners. Bei fehlendem Netzwerk die Adresse 255.255.255.255</returns>
        public static System.Net.IPAddress IPAdresseDesComputersBestimmen()
        {
            System.Net.IPAddress l_IPAdresseDesComputers = new System.Net.IPAddress(0xFFFFFFFF);
            try
            {
                // GetHostName and GetHostAddresses can throw when name resolution fails; the catch
                // keeps the fallback address in that case.
                System.Net.IPAddress[] l_IPAdressenListe = System.Net.Dns.GetHostAddresses(System.Net.Dns.GetHostName());
                foreach (System.Net.IPAddress l_IPAdresse in l_IPAdressenListe)
                {
                    // Only IPv4 qualifies, so IPv6 entries are skipped. The first IPv4 address in
                    // the order DNS returns them wins, so on hosts with several adapters the
                    // result depends on that order.
                    if (l_IPAdresse.AddressFamily == AddressFamily.InterNetwork)
                    {
                        l_IPAdresseDesComputers = l_IPAdresse;
                        break;
                    }
                }
            } catch(Exception ex) 
            { 
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, 
                    typeof(iNetzwerkVerbindung), 
                    MethodBase.GetCurrentMethod(), 
                    ex, 
                    false); }
            return l_IPAdresseDesComputers;
        } // IPAdresseDesComputersBestimmen

        /// <summary>
        /// Prüft, ob ein Gerät mit der angegebenen IP-Adresse erreichbar ist.
        /// </summary>
        /// <param name="in_str_NetzwerkAdresse">Netzwerkadresse (IP-Adresse).</param>
        /// <returns>true = Wenn erfolgreich, ansonsten false</returns>
        public static bool Ping(string in_str_NetzwerkAdresse)
        {
            Exception ex;
            // The exception is discarded here; callers of this overload only learn reachable or
            // not.
            return Ping(in_str_NetzwerkAdresse, out ex);
        } // Ping

        /// <summary>
        /// Prüft, ob ein Gerät mit der angegebenen IP-Adresse erreichbar ist.
        /// </summary>
        /// <param name="in_str_NetzwerkAdresse">Netzwerkadresse (IP-Adresse).</param>
        /// <returns>true = Wenn erfolgreich, ansonsten false</returns>
        public static bool Ping(string in_str_NetzwerkAdresse, out Exception out_Exception)
        {
            // Cleared first so the out value is null on every path that does not throw.
            out_Exception = null;
            try
            {
                // Den angepassten Ping-Dienst bemühen. Besser, als den Standard zu verwenden:
                // 1. Die Lebenszeit eines Pings kann angepasst werden
                // 2. Es wird eine fragmentierbare Ping-Anforderung generiert.
                System.Net.NetworkInformation.Ping l_PingSender = new System.Net.NetworkInformation.Ping();
                // A lifetime of 128 hops; false allows the packet to be fragmented on the way.
                PingOptions l_PingOptionen = new PingOptions(128, false);

                // Die Antwort wird wieder zurückgegeben, daher braucht es einen gültigen Buffer.
                // Der Inhalt darin ist für das Ziel nicht relevant.
                string l_str_ArrayBytes = "a5a5a5a5a5";

                // Einen Byte-Array daraus machen.
                byte[] l_buffer = System.Text.Encoding.UTF8.GetBytes(l_str_ArrayBytes);

                // Die Antwort muss innerhalb eines Timeouts von 0,5 Sekunden eintreffen.
                PingReply l_PingAntwort = l_PingSender.Send(in_str_NetzwerkAdresse, 500, l_buffer, l_PingOptionen);

                // Success bedeutet, dass ein Ping erfolgreich gesendet und auch empfangen wurde.
                if (l_PingAntwort.Status == IPStatus.Success) return true;
            }
            catch (Exception ex)
            {
                // The exception is handed back through the out parameter instead of being
                // rethrown.
                out_Exception = ex;
            }
            return false;
        } // Ping
    } // Ende der Klasse NetzwerkInformationen

    /// <summary>
    /// Datenstruktur zur Repräsentation der Übertragung mit der Netzwerkschnittstelle.
    /// </summary>
    [Serializable()]
    public class NetzwerkObjekt
    {
        private Authentifizierung priv_Authentifizierung;
        private NetzwerkKommandos priv_Kommando;
        private object priv_o_NutzObjekt;
        /// <summary>
        /// All three values are set only in the constructor, so from outside the object cannot
        /// change after creation.
        /// </summary>
        public Authentifizierung Authentifizierung { get { return priv_Authentifizierung; } }
        public NetzwerkKommandos Kommando { get { return priv_Kommando; } }
        public object NutzObjekt { get { return priv_o_NutzObjekt; } }
        public NetzwerkObjekt(Authentifizierung in_Authentifizierung, NetzwerkKommandos in_Kommando, object in_o_NutzObjekt)
            : base()
        {
            priv_Authentifizierung = in_Authentifizierung;
            priv_Kommando = in_Kommando;
            // For the whole object to be serialized, the runtime type of the payload must itself
            // be serializable. Null is stored as given.
            priv_o_NutzObjekt = in_o_NutzObjekt;
        }
    } // Klasse NetzwerkObjekt

    /// <summary>
    /// Datenstruktur für die Authentifizierung
    /// </summary>
    [Serializable()]
    public class Authentifizierung
    {
        public String BenutzerName;
        /// <summary>
        /// After construction this holds the hash produced by the constructor, never the plain
        /// text. Because the field is public, assigning it directly later stores the string
        /// unhashed.
        /// </summary>
        public String Passwort;
        /// <summary>
        /// Not set by the constructor, so it stays null unless assigned afterwards.
        /// </summary>
        public String GrundDerÄnderung;
        public Authentifizierung(String in_str_BenutzerName, String in_str_Passwort) 
            : base()
        {
            BenutzerName = in_str_BenutzerName;
            Passwort = MD5.HashErzeugen(in_str_Passwort);
        }
    } // Klasse Authentifizierung

    /// <summary>
    /// Sämtliche im Netzwerk verwendeten Kommandos.
    /// </summary>
    [Serializable()]
    public enum NetzwerkKommandos : int
    {
        // Nachrichten an den Server, Bestätigung (Server schickt immer ein - im Nutzobjekt die Schablone.
        #region Netzwerkinformationen und Programmdetails
        MACAdresse_Übermitteln = 0,                                 // Fast immer am Anfang, Acknowledge eines Requests, Client > Server

        // Programm Details (Revision, Validierung, Datenübertragung)
        Programm_InformationenAnfragen = 4,
        /// <summary>
        /// Both sides exchange the numbers, not the names, inside a serialized NetzwerkObjekt.
        /// Changing a value breaks peers that still use the old number, while adding another name
        /// for an existing value does not.
        /// </summary>
        Programm_InformationenÜbermitteln = 5,

        // Ende einer Übertragung. Was danach kommt, muss "von Hand" gemacht werden.
        VerbindungErfolgreichAllesÜBertragen = 6,
        #endregion

        #region Plugins
        Plugins_AlleAbfragen = 10,              // Sämtliche auf dem Rechner befindlichen Plugins abfragen
        Plugins_AlleVorhandenenPlugins = 11,    // Sämtliche Plugins, die verfügbar sind.
        Plugins_PluginAnfordern = 12,           // Ein bestimmtes Plugin anfordern
        Plugins_PluginSenden = 13,              // Ein bestimmtes Plugin senden
        #endregion

        #region Schnittstelle, Setup, Status und Bus-Suche
        /* In dieser Gruppe befinden sich alle Informationen, die benötigt werden,
       * um eine Schnittstelle aus der Remoteanwendung heraus korrekt zu konfigurieren
       * als auch das Bus-System im gegebenen Beispiel abzusuchen.
       */
        Schnittstelle_Auflisten = 20,                           // Schnittstelle wird von der Applikation aufgelistet
        Schnittstelle_AlleSchnittstellenLöschen = 21,           // Löschen des Inhalts der Schnittstelle
        Schnittstelle_Gefunden = 22,                            // Schnittstelle wurde von der Applikation gefunden
        Schnittstelle_Freigeben = 23,                           // Schnittstelle wird von der Applikation freigegeben
        Schnittstelle_Löschen = 24,                             // Schnittstelle wird von der Applikation gelöscht
        Schnittstelle_StatusGeändert = 25,                      // Status der Schnittstelle wurde geändert

        /* Auf was bezieht sich eine Conststellation:
         * ModulSucheGestartet/Beendet: 2 mögliche Bedeutungen:
         * 1.  Bei Schnittstellen-Operationen wird die Schnittstelle durchsucht.
         * 1b. Bei Bus-Operationen wird der Bus durchsucht.
         * 2.  Bei Modul-Operationen bezieht sich die "ModulSuche" auf ein Modul: welche Kanäle hat es z.B.
         * Einzige Unterscheidung: ID des Moduls/Schnittstelle. Wenn es eine Schnittstellen-ID ist, dann suche nach Bus,
         * ansonsten ist es eine Suche nach einem bestimmten Modul.
         */
        Schnittstelle_ModulSucheGestartet = 27,                 // Suche nach bestimmtem Modul.
        /// <summary>
        /// Ended carries 26 and Started 27, so the values do not follow the order of the events.
        /// Code must not infer a sequence from these numbers.
        /// </summary>
        Schnittstelle_ModulSucheBeendet = 26,                   // Suche nach bestimmten Modul beendet.

        Schnittstelle_KommunikationsPluginÄnderungBestätigt = 30, // Plugin wurde geändert (bestätigt)

        Schnittstelle_Konfiguration_AnzeigeAnfordern = 31,      // Eine einzelne Schnittstelle/Bus-Konfiguration wird angefordert
        Schnittstelle_Konfiguration_Anzeige = 32,               // Eine einzelne Schnittstelle-Konfiguration wird übermittelt
        Schnittstelle_Konfiguration_Ändern = 33,                // Eine einzelne Schnittstelle-Konfiguration wird zur Änderung übermittelt.
        Schnittstelle_Konfiguration_ÄnderungenBestätigt = 34,   // Änderung einer einzelnen Schnittstelle-Konfiguration bestätigt.

        Schnittstelle_KanalGefunden = 35,                       // Ein Kanal wurde von der Applikation gefunden
        Schnittstelle_ModulGefunden = 36,                       // Ein Modul wurde von der Applikation gefunden
        Schnittstelle_SchaltModulGefunden = 37,                 // Ein Schaltmodul wurde von der Applikation gefunden
        Schnittstelle_SchaltModul = 38,
        #endregion

        #region Remote-Requests an die Schnittstelle - Modul-Suche-Operation
        /// <summary>
        /// Applikation verschickt ein Request an die Schnittstelle, dass nach einem Modul mit der ID: xyz (NutzObjekt) gesucht werden
        /// soll. Abbruch ist - wie üblich - möglich.
        /// </summary>
        ModulSuche_Starten = 40,        // Bus bzw. nach Module durchsuchen.
        ModulSuche_Abbrechen = 41,      // Suche abbrechen.
        #endregion

        #region Remote-Config. für Module
        Modul_Konfiguration_AnzeigeAnfordern = 60,
        Modul_Konfiguration_Anzeige = 61,
        Modul_Konfiguration_Ändern = 62,
        Modul_Konfiguration_ÄnderungenBestätigt = 63,
        Modul_Konfiguration_DatenGeändert = 64,
        #endregion

        #region Remote-Config. von Kanälen
        Kanal_Konfiguration_AnzeigeAnfordern = 80,
        Kanal_Konfiguration_Anzeige = 81,
        Kanal_Konfiguration_Ändern = 82,
        Kanal_Konfiguration_ÄnderungenBestätigt = 83,
        Kanal_Konfiguration_DatenGeändert = 84,
        #endregion

        #region Remote-Config. von Opto-Entkopplern
        SchaltModul_Konfiguration_AnzeigeAnfordern = 100,
        SchaltModul_Konfiguration_Anzeige = 101,
        SchaltModul_Konfiguration_Ändern = 102,
        SchaltModul_Konfiguration_ÄnderungenBestätigt = 103,
        SchaltModul_Konfiguration_DatenGeändert = 104,
        #endregion

        #region Remote-Config. von virtuellen Kanälen
        VirtuellerKanal_NeuErstellen = 120,
        VirtuellerKanal_Hinzugefügt = 121,

        VirtuellerKanal_Löschen = 122,
        VirtuellerKanal_Entfernt = 123,

        VirtuellerKanal_Konfiguration_AnzeigeAnfordern = 124,
        VirtuellerKanal_Konfiguration_Anzeige = 125,
        VirtuellerKanal_Konfiguration_Ändern = 126,
        VirtuellerKanal_Konfiguration_ÄnderungenBestätigt = 127,
        VirtuellerKanal_Konfiguration_DatenGeändert = 128,

        VirtuellerKanal_Funktion_Ändern = 129,
        VirtuellerKanal_Funktion_ÄnderungenBestätigt = 130,
        VirtuellerKanal_Funktion_DatenGeändert = 131,
        #endregion

        #region Remote-Config. von Aufzeichnung-gesteuerten Befehlen
        Aufzeichnung_Starten_Anfordern = 200,
        Aufzeichnung_Starten_Antwort = 201,

        Aufzeichnung_Stoppen_Anfordern = 202,
        Aufzeichung_Stoppen_Antwort = 203,
        #endregion

        #region Remote-Config. des Computers
        /// <summary>
        /// Die aktuellen Einstellungen am Computer werden angefordert.
        /// </summary>
        Computer_Einstellungen_AnzeigeAnfordern = 220,
        /// <summary>
        /// Die aktuellen Einstellungen am Computer werden angezeigt.
        /// </summary>
        Computer_Einstellungen_Anzeige = 221,
        /// <summary>
        /// Änderungswunsch. Z.B. Pfade zu Log-Datei etc.
        /// </summary>
        Computer_Einstellungen_Ändern = 222,
        /// <summary>
        /// Die gewünschten Änderungen wurden bestätigt.
        /// </summary>
        Computer_Einstellungen_ÄnderungenBestätigt = 223,
        /// <summary>
        /// Die Daten zu den Einstellungen des Computers haben sich geändert.
        /// </summary>
        Computer_Einstellungen_DatenGeändert = 224,
        #endregion

        #region Status
        /// <summary>
        /// The status group jumps from 241 to 280; the values in between are unassigned.
        /// </summary>
        Status_Anfragen = 240,
        Status_Antwort = 241,

        Status_Schnittstelle_Abfragen = 280,
        Status_Schnittstelle_Antwort = 281,

        Status_Datenbank = 282,
        Status_Zeitabgleich = 283,

        /// <summary>
        /// Eine Meldung ist eingegangen.
        /// </summary>
        Status_MeldungEingegangen = 284,
        #endregion

        #region Authentifizierung
        Authentifizieren_Anfragen = 300,
        Authentifizieren_Antwort = 301,
        /// <summary>
        /// 302 and 303 report a successful login that still cannot carry out the requested action;
        /// the client names below map onto these two values.
        /// </summary>
        Authentifizierung_OK_AberFehlendeRechte = 302,
        Authentifizierung_OK_AberAufzeichnungLäuft = 303,
        #endregion

        #region Alarm
        Alarm_Quittieren = 400,
        Alarm_Liste = 401,
        Alarm_ListeAnfordern = 402,
        #endregion

        #region Warnmeldungen
        /// <summary>
        /// Warnungen auflisten lassen.
        /// </summary>
        Warnmeldungen_ListeAnfordern = 500,
        /// <summary>
        /// Liste der Warnungen.
        /// </summary>
        Warnmeldungen_Liste = 501,
        #endregion
        #region Namen des Anzeige-Clients
        // Die Kommandos unter den Namen, mit denen der Anzeige-Client (DrareRel) sie sendet und auswertet.
        // Wo ein Name dasselbe meint wie ein Name oben, trägt er dessen Wert.
        MACAdresseMeldung = MACAdresse_Übermitteln,
        DatensammlerSoftwareIstBereit = VerbindungErfolgreichAllesÜBertragen,
        /// <summary>
        /// Every name in this region that is assigned another member shares that member's value. A
        /// switch therefore cannot list two such names as separate cases, and ToString or
        /// Enum.GetName on that value may return either name.
        /// </summary>
        AlleSchnittstellenAuflisten = Schnittstelle_Auflisten, GetSchnittstellen = Schnittstelle_Auflisten,
        AlleSchnittstellenLöschen = Schnittstelle_AlleSchnittstellenLöschen,
        SchnittstelleGefunden = Schnittstelle_Gefunden,
        FreigabeDerAngeschlossenenModule = Schnittstelle_Freigeben,
        SchnittstelleStatusGeändert = Schnittstelle_StatusGeändert,
        SchnittstelleModulSucheBeendet = Schnittstelle_ModulSucheBeendet,
        SchnittstelleZeigeModulSucheAn = Schnittstelle_ModulSucheGestartet,
        /// <summary>
        /// This and ClientAuthentifiziert are the only new numbers in this region. A number picked
        /// here that already exists above would silently make the name an alias instead of a
        /// separate command. 28 lies numerically between the Schnittstelle search values and 30.
        /// </summary>
        SchnittstelleVersteckeModulSuche = 28,                  // die Anzeige der Modulsuche am Client ausblenden
        SchnittstelleAnzeigeAnfordern = Schnittstelle_Konfiguration_AnzeigeAnfordern, GeforderteSchnittstelleLiefern = Schnittstelle_Konfiguration_AnzeigeAnfordern,
        SchnittstelleAnzeigeAnzeigen = Schnittstelle_Konfiguration_Anzeige,
        SchnittstelleKonfigurationÄndern = Schnittstelle_Konfiguration_Ändern, ÄnderungenAnDerSchnittstelleVornehmen = Schnittstelle_Konfiguration_Ändern,
        KanalHinzufügen = Schnittstelle_KanalGefunden,
        ModulGefunden = Schnittstelle_ModulGefunden, ModulSuche_Gefunden = Schnittstelle_ModulGefunden,
        SchaltmodulHinzufügen = Schnittstelle_SchaltModulGefunden,
        ModulSucheStarten = ModulSuche_Starten, ModuleSuchen = ModulSuche_Starten,
        ModulSucheAbbrechen = ModulSuche_Abbrechen, ModuleSucheAbbrechen = ModulSuche_Abbrechen,
        KanalAnzeigeAnfordern = Kanal_Konfiguration_AnzeigeAnfordern,
        KanalAnzeigeAnzeigen = Kanal_Konfiguration_Anzeige,
        KanalKonfigurationÄndern = Kanal_Konfiguration_Ändern, KanalEinstellungenÄndern = Kanal_Konfiguration_Ändern,
        KanalKonfigurationsÄnderungenBestätigt = Kanal_Konfiguration_ÄnderungenBestätigt,
        KanalKonfigurationDatenGeändert = Kanal_Konfiguration_DatenGeändert,
        SchaltmodulAnzeigeAnfordern = SchaltModul_Konfiguration_AnzeigeAnfordern, SchaltModulKonfigDatenAnfordern = SchaltModul_Konfiguration_AnzeigeAnfordern,
        SchaltmodulAnzeigeAnzeigen = SchaltModul_Konfiguration_Anzeige,
        SchaltmodulKonfigurationÄndern = SchaltModul_Konfiguration_Ändern,
        SchaltmodulKonfigurationsÄnderungenBestätigt = SchaltModul_Konfiguration_ÄnderungenBestätigt,
        SchaltmodulKonfigurationDatenGeändert = SchaltModul_Konfiguration_DatenGeändert,
        VirtuellenKanalNeuErstellen = VirtuellerKanal_NeuErstellen, ServiceKanalHinzufügen = VirtuellerKanal_NeuErstellen,
        VirtuellenKanalHinzufügen = VirtuellerKanal_Hinzugefügt,
        VirtuellenKanalLöschen = VirtuellerKanal_Löschen,
        VirtuellenKanalEntfernt = VirtuellerKanal_Entfernt,
        VirtuellenKanalAnzeigeAnfordern = VirtuellerKanal_Konfiguration_AnzeigeAnfordern, Berechnungsvorschrift = VirtuellerKanal_Konfiguration_AnzeigeAnfordern,
        VirtuellenKanalAnzeigeAnzeigen = VirtuellerKanal_Konfiguration_Anzeige,
        VirtuellenKanalKonfigurationÄndern = VirtuellerKanal_Konfiguration_Ändern, KommandoÄndernKonfiguration = VirtuellerKanal_Konfiguration_Ändern,
        VirtuellenKanalKonfigurationÄnderungenBestätigt = VirtuellerKanal_Konfiguration_ÄnderungenBestätigt,
        VirtuellenKanalKonfigurationDatenGeändert = VirtuellerKanal_Konfiguration_DatenGeändert,
        VirtuellenKanalFunktionÄndern = VirtuellerKanal_Funktion_Ändern, KommandoÄndernFunktionCodeFragment = VirtuellerKanal_Funktion_Ändern,
        VirtuellenKanalFunktionÄnderungenBestätigt = VirtuellerKanal_Funktion_ÄnderungenBestätigt,
        VirtuellenKanalFunktionDatenGeändert = VirtuellerKanal_Funktion_DatenGeändert,
        AufzeichnungSetzen = Aufzeichnung_Starten_Anfordern,
        AufzeichnungGestartet = Aufzeichnung_Starten_Antwort,
        AufzeichnungWirdGestoppt = Aufzeichnung_Stoppen_Anfordern,
        AufzeichnungGestoppt = Aufzeichung_Stoppen_Antwort,
        FrageProzesspartnerAufZugriffPortal = Computer_Einstellungen_AnzeigeAnfordern,
        KanalÖffneComputerEinstellungen = Computer_Einstellungen_Anzeige,
        DatenbankSoftwareStarted = Status_Datenbank,
        StatusMeldung = Status_MeldungEingegangen,
        AuthentifizierungÄndern = Authentifizieren_Anfragen,
        AuthentifizierungsErgebnis = Authentifizieren_Antwort,
        SystemEinstellungsRechteVorhanden = Authentifizierung_OK_AberFehlendeRechte,
        AktionWährendAufzeichnungNichtMöglich = Authentifizierung_OK_AberAufzeichnungLäuft,
        /// <summary>
        /// 304 directly follows the authentication values 300 to 303, so that group cannot gain
        /// another value at 304 without clashing with this one.
        /// </summary>
        ClientAuthentifiziert = 304,                            // der Client hat das Ergebnis der Authentifizierung angenommen
        #endregion
    } // Aufzählung NetzwerkKommandos

    /// <summary>
    /// Datenstruktur für die Übermittlung der Rohdaten zur Anzeige der Aktivität im Netzwerk.
    /// </summary>
    public sealed class NetzwerkRohDatenEventArgs : BaseEventArgs
    {
        private byte[] priv_ByteArray;   // Daten

        /// <summary>
        /// Rohdaten
        /// </summary>
        public byte[] ByteArray { get { return priv_ByteArray; } }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="in_ByteArray">Rohdaten</param>
        /// <param name="in_EntfernteIPAdresse">Absenderadresse</param>
        /// <param name="in_ÜbertragungsDauer">Übertragungsdauer der Nachricht</param>
        /// <param name="in_Messzeitpunkt">Messzeitpunkt der Datenankunft</param>
        /// <param name="in_dbl_Fortschritt">Wieviel Prozent der Daten wurden übertragen?</param>
        /// <param name="in_MACAdresse">MAC-Adresse der Gegenstelle</param>
        public NetzwerkRohDatenEventArgs( byte[] in_ByteArray,
                                    System.Net.IPAddress in_EntfernteIPAdresse,
                                    TimeSpan in_ÜbertragungsDauer,
                                    DateTime in_Messzeitpunkt,
                                    double in_dbl_Fortschritt,
                                    string in_MACAdresse)
            : 
            base(in_EntfernteIPAdresse, in_ÜbertragungsDauer, in_Messzeitpunkt, in_dbl_Fortschritt, in_MACAdresse)
        {
            // The array is kept by reference without a copy, so later changes by the caller are
            // visible to the handlers.
            priv_ByteArray = in_ByteArray;
        }
    } // Netzwerk Roh-Daten

    /// <summary>
    /// Datenstruktur für die Übermittlung in der Kommunikation.
    /// </summary>
    public sealed class NetzwerkDatenEventArgs : BaseEventArgs
    {
        private NetzwerkObjekt priv_NetzwerkDatenObjekt;  // Daten

        /// <summary>
        /// Daten
        /// </summary>
        public NetzwerkObjekt NetzwerkDatenObjekt { get { return priv_NetzwerkDatenObjekt; } }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="in_NetzwerkDatenObjekt">Daten</param>
        /// <param name="in_EntfernteIPAdresse">Absenderadresse</param>
        /// <param name="in_ÜbertragungsDauer">Übertragungsdauer der Nachricht</param>
        /// <param name="in_Messzeitpunkt">Messzeitpunkt der Datenankunft</param>
        /// <param name="in_dbl_Fortschritt">Wieviel Prozent der Daten wurden übertragen?</param>
        /// <param name="in_MACAdresse">MAC-Adresse der Gegenstelle.</param>
        public NetzwerkDatenEventArgs(NetzwerkObjekt in_NetzwerkDatenObjekt,
                                    System.Net.IPAddress in_EntfernteIPAdresse, 
                                    TimeSpan in_ÜbertragungsDauer, 
                                    DateTime in_Messzeitpunkt, 
                                    double in_dbl_Fortschritt,
                                    string in_MACAdresse)
            : 
            base(in_EntfernteIPAdresse, in_ÜbertragungsDauer, in_Messzeitpunkt, in_dbl_Fortschritt, in_MACAdresse)
        {
            // Stored as given, including null, so handlers must check before reading Kommando or
            // NutzObjekt.
            priv_NetzwerkDatenObjekt = in_NetzwerkDatenObjekt;
        }
    } // Klasse NetzwerkDatenEventArgs

    /// <summary>
    /// Struktur für Informationen beim Verbindungsaufbau bzw. beim Zusammenbruch der Verbindung
    /// abgefangen zu werden.
    /// </summary>
    public sealed class VerbindungEventArgs : EventArgs
    {
        /// <summary>
        /// Unlike the other event data, this type does not derive from BaseEventArgs and carries
        /// only the endpoint and a time.
        /// </summary>
        private EndPoint priv_EndPoint;
        private DateTime priv_dt_Zeitpunkt;

        /// <summary>
        /// Endpunkt
        /// </summary>
        public EndPoint EndPoint { get { return priv_EndPoint; } }

        /// <summary>
        /// Zeitpunkt des Verbindungsaufbau bzw. -verluste
        /// </summary>
        public DateTime Zeitpunkt { get { return priv_dt_Zeitpunkt; } }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="in_EndPoint">Endpunkt</param>
        /// <param name="in_Zeitpunkt">Zeitpunkt des Verbindungsaufbau bzw. -verluste</param>
        public VerbindungEventArgs(EndPoint in_EndPoint, DateTime in_Zeitpunkt)
            : base()
        {
            priv_EndPoint = in_EndPoint;
            priv_dt_Zeitpunkt = in_Zeitpunkt;
        }
    } // Klasse VerbindungEventArgs

    /// <summary>
    /// Eventhandler für NetzwerkDaten-Übertragung.
    /// </summary>
    /// <param name="sender">Auslöser des Events (unbekannt)</param>
    /// <param name="e">Argumente</param>
    public delegate void NetzwerkRohDatenEventHandler(object sender, NetzwerkRohDatenEventArgs e);

    /// <summary>
    /// Eventhandler für NetzwerkDaten-Übertragung.
    /// </summary>
    /// <param name="sender">Auslöser des Events (unbekannt)</param>
    /// <param name="e">Argumente</param>
    public delegate void NetzwerkDatenEventHandler(object sender, NetzwerkDatenEventArgs e);

    /// <summary>
    /// Eventhandler, wenn der Verbindungsaufbau erfolgreich war.
    /// </summary>
    /// <param name="sender">Ereignisauslöser</param>
    /// <param name="e">Argumente</param>
    public delegate void NeueVerbindungHergestelltEventHandler(object sender, VerbindungEventArgs e);

    /// <summary>
    /// Eventhandler, jedesmal wenn die Verbindung mit einem Client verloren ging.
    /// </summary>
    /// <param name="sender">Ereignisauslöser</param>
    /// <param name="e">Argumente</param>
    public delegate void BestehendeVerbindungGetrenntEventHandler(object sender, VerbindungEventArgs e);

    /// <summary>
    /// Jedes Modul, Schnittstelle oder ein Plugin muss das folgende minimale Interface bedienen.
    /// Abstrahiert die Kommunikation mit einem TCP Client bzw. Server. Eigene Details: Timeout-Zeit etc.
    /// </summary>
    public interface iNetzwerkVerbindung
    {
        /// <summary>
        /// Declared without a return code, unlike the sending and connection members, so a caller
        /// gets no status back from it.
        /// </summary>
        void ZeitOffsetZumZeitNormal(TimeSpan in_ZeitOffsetZumZeitNormal, String in_str_ZeitNormal);

        // Fortgeschrittene Methoden, auch unabhängig vom Zweck
        long ByteArrayÜberNetzwerkSenden(byte[] in_arr_ByteZuSenden);
        long ByteArrayÜberNetzwerkSenden(byte[] in_arr_ByteZuSenden, IPAddress in_IPAdresse);

        // Als Server
        /// <summary>
        /// Starten eines TCP-Listener Kanals auf dem in_i32_PortNummer auf eingehende Verbindungen wartet.
        /// </summary>
        /// <param name="in_i32_PortNummer">TCP-Portnummer zum öffnen des Kanals</param>
        /// <returns>0 bei erfolgreichem Öffnen des Kanals</returns>
        long VerbindungÖffnen(int in_i32_PortNummer);

        // Als Client
        /// <summary>
        /// Herstellen der Verbindung mit einem TCP-Server.
        /// </summary>
        /// <param name="in_IPAdresse">I.d.R. IP-Adresse in Schreibweise: Nummer.Nummer.Nummer.Nummer.</param>
        /// <param name="in_i32_PortNummer">TCP-Port an der Gegenstelle</param>
        /// <returns>0, wenn die Verbindung hergestellt wurde.</returns>
        long VerbindungZumServerHerstellen(IPAddress in_IPAdresse, int in_i32_PortNummer);

        // Zum Server Senden. Ist das eigene Gerät AKTIVER Client...
        // Senden innerhalb der Verbindung
        long ByteArrayZumServerSenden(byte[] in_arr_ByteZuSenden);
        // Senden außerhalb der Verbindung, wenn die IP-Adresse bekannt ist. Ist das eigene Gerät AKTIVER Client...
        long ByteArrayZumServerSenden(byte[] in_arr_ByteZuSenden, IPAddress in_IPAdresse);
        // Mit dem verbundenen Server die Kommunikation beenden.
        long VerbindungZumServerBeenden(IPAddress in_IPAdresse);

        /// <summary>
        /// Server UND Verbindungsportal schließen
        /// </summary>
        /// <returns>-1, wenn ein Fehler auftrat</returns>
        long VerbindungSchliessen();

        // Events außerhalb des Objektes
        /// <summary>
        /// Liegt etwas an, das vom gerufenen Server abgearbeitet werden soll, feuert der Algorithmus ein Event
        /// über die Anzahl der Bytes, die übertragen wurden bzw. schon die Informationen als Struktur in der Klasse
        /// NetzwerkDatenObjekt
        /// </summary>
        event NetzwerkDatenEventHandler evh_NetzwerkDatenAngekommen;
        /// <summary>
        /// Aufbau der Netzwerkverbindung.
        /// </summary>
        event NeueVerbindungHergestelltEventHandler evh_VerbindungHergestellt;
        /// <summary>
        /// Zusammenbruch oder Beendigung der Verbindung. Bei einem Client heißt das, dass der Server 
        /// die Verbindung mit this beendet hat. Bei einem Server wird es ausgelöst, wenn ein Client 
        /// die Verbindung beendet.
        /// </summary>
        event BestehendeVerbindungGetrenntEventHandler evh_VerbindungGetrennt;
    } // iNetzwerkVerbindung
} // Namespace NetzwerkVerbindungShared
