using System;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using WerteTypen;
using static KanalBeschreibung.KanalBeschreibung;

namespace KommunikationShared
{
    /// <summary>
    /// Contract every communication plug-in implements. Commands go in through method calls, and
    /// results come back through the events below, often from the plug-in's communication thread.
    /// </summary>
    public interface iKommunikation
    {
        #region VersionInfo

        /// <summary>
        /// zeigt eine MessageBox mit den wichtigsten Informationen an
        /// </summary>
        int ShowVersionInfo();

        #endregion VersionInfo

        #region Sprachfunktionen

        /// <summary>
        /// Methode zum Abfragen der CultureInformation
        /// </summary>
        CultureInfo Sprache();

        /// <summary>
        /// Methode zum Einstellen der Sprache der PlugIn-Information-Ausgabe
        /// </summary>
        void Sprache(CultureInfo in_CultureInfo);

        #endregion

        /// <summary>
        /// Methode zum Abfragen des Bezeichnung des Kommunikationsvorganges (GenerationmcoM, etc...)
        /// </summary>
        string BusName();

        /// <summary>
        /// Methode zum Abfragen des Icons des Kommunikationsvorganges (GenerationmcoM, etc...)
        /// </summary>
        Image BusIcon();

        /// <summary>
        /// Methode zum Abfragen des Icons der jeweiligen Kommunikationsschnittstelle (COM, USB, LPT, etc...)
        /// </summary>
        Image SchnittstellenIcon();

        /// <summary>
        /// gibt ein Panel-Objekt zurück, in dem verschiedene Informationen über dieses PlugIn angezeigt werden
        /// </summary>
        Control PluginInformationAnzeigen();

        /// <summary>
        /// Methode zum Übergeben der eindeutigen Schnittstellenidentifikation
        /// </summary>
        /// <param name="in_str_SchnittstellenName">UnQualifizierter 
        /// Schnittstellenname z.B.	für USB-Komponenten, GEN-Komponenten</param>
        ///<param name="in_str_ComputerIdentifikation">Name 
        ///Kommunikationsrechner, über den auf die Komponenten zugeriffen werden kann</param>
        void SchnittstellenIdentifikation(
            string in_str_SchnittstellenName,
            string in_str_ComputerIdentifikation);

        /// <summary>
        /// weist den KommunikationsThread an automatisch beim nächsten ZyklusDurchlauf nach den diesen
        /// Bus betreffenden Parametern zu suchen
        /// wird im Falle von Modulbasierenden Bussystemen genu ein mal zum Initialisieren der
        /// KommunikationsSchnittstelle aufgerufen, bei Schnittstellenbasierenden Kommunikationsvorgängen
        /// bei jedem Wechel der Einstellungen, z.B der COM-Nummer/Port
        /// </summary>
        void AutoKonfiguration(bool in_b_AlleVorhandenenModuleSuchen);

        /// <summary>
        /// Diese Methode ermöglicht ein selbstständiges Ermitteln der Einstellungen.
        /// </summary>
        void SchnittstellenEinstellungenSelbstständigErmitteln();

        /// <summary>
        ///Diese Methode ermöglicht eine Auflistung der an diesem Computer vorhandenen 
        ///KommunikationsEinrichtungen	zur Versorgung eines PlugIns mit den Schnittstellen-Beschreibungsklassen
        /// </summary>
        void VerfügbareSchnittstellenAuflisten();

        /// <summary>
        /// interne Konfiguration des Collektors starten
        /// </summary>
        void PluginKonfigurieren();

        /// <summary>
        /// sendet einen Lesebefehl an den Kommunikationsthread
        /// </summary>
        /// <param name="in_dec_SerienNummer">SerienNummer des Moduls</param>
        /// <param name="in_i16_KanalNummer">KanalNummer des anzusprechenden Einganges</param>
        /// <param name="in_WerteTyp">Typ des anzufordernden Wertes</param>
        /// <param name="in_o_Wert">falls nötig Wert, ansonsten null</param>
        void WertAnfordern(
            decimal in_dec_SerienNummer,
            Int16 in_i16_KanalNummer,
            WerteTyp in_WerteTyp,
            System.Object in_o_Wert);

        /// <summary>
        /// sendet einen Schreibbefehl an den Kommunikationsthread
        /// </summary>
        /// <param name="in_dec_SerienNummer">SerienNummer des Moduls</param>
        /// <param name="in_i16_KanalNummer">KanalNummer des anzusprechenden Einganges</param>
        /// <param name="in_WerteTyp">Typ des anzufordernden Wertes</param>
        /// <param name="in_o_Wert">falls nötig Wert, ansonsten null</param>
        void WertSetzen(
            decimal in_dec_SerienNummer,
            Int16 in_i16_KanalNummer,
            WerteTyp in_WerteTyp,
            System.Object in_o_Wert);

        /// <summary>
        /// sendet einen Schreibbefehl an den Kommunikationsthread
        /// spezielle Methode zum Setzen eines Schaltrelais oder KSM-Ausganges
        /// </summary>
        /// <param name="in_dec_SerienNummer">SerienNummer des Moduls</param>
        /// <param name="in_i16_KanalNummer">KanalNummer des anzusprechenden Einganges</param>
        /// <param name="in_WerteTyp">Typ des anzufordernden Wertes</param>
        /// <param name="in_o_Wert">falls nötig Wert, ansonsten null</param>
        void SchaltAusgangSetzen(
            decimal in_dec_SerienNummer,
            Int16 in_i16_KanalNummer,
            WerteTyp in_WerteTyp,
            System.Object in_o_Wert);

        /// <summary>
        /// Methode zum Ermitteln des UnQualifizierten Schnittstellennamen
        /// </summary>
        /// <returns>SchnittstellenName</returns>
        string SchnittstellenName { get; }

        /// <summary>
        /// öffnet die Nutzung der Schnittstelle
        /// </summary>
        void VerbindungÖffnen();

        /// <summary>
        /// schließt die Nutzung der Schnittstelle
        /// </summary>
        void VerbindungSchliessen();

        #region BefehlsWarteschlangen

        /// <summary>
        /// Methode zum Ermitteln der Anzahl der zur Zeit in der 
        /// Warteschlange zum Durchführen stehenden Lese- und/oder Schreibbefehlen
        /// z.B. nur máßgeblich für zyklische PlugInTypen
        /// </summary>
        Int64 AnzahlDerVorhandenenBefehle { get; }

        /// <summary>
        /// Methode zum Ermitteln der Anzal der an der Kommunikationsschnittstelle 
        /// abgearbeiteten Lese- oder/und Schreibebefehlen pro Sekunde
        /// z.B. nur máßgeblich für zyklische PlugInTypen
        /// </summary>
        Int64 BefehleProSekunde { get; }

        /// <summary>
        /// LöschtMethode alle in die Warteschlange eingetragenen Befehle
        /// </summary>
        bool AlleBefehleEntfernen();

        #endregion

        #region Aufrufmethoden 

        /// <summary>
        /// methode zum ermitteln der vorhandenen Module
        /// </summary>
        void VorhandeneModuleErmitteln(bool _b_SucheAlleVorhandenenModule);

        /// <summary>
        /// methode zum Abbrechen der Suche der vorhandenen Module
        /// </summary>
        void SucheAbbrechen();

        /// <summary>
        /// Status der Kommunikationsschnittstelle und des Moduls anfordern
        /// </summary>
        Schnittstelle.Status StatusAnfordern();

        /// <summary>
        /// die kürzest mögliche Zykluszeit des Plugins
        /// </summary>
        TimeSpan KleinsteErlaubteZyklsuzeit { get;  }

        #endregion

        #region EventHandler

        /// <summary>
        /// EventHandler für die Informationsübertragung zum StartForm, speziell nach dem Lesen der
        /// Module fals zyklischen Verfahrens durch den Rekorder
        /// </summary>
        event ÜbertragungEventHandler evh_WertAngekommen;

        /// <summary>
        /// EventHandler für die Mitteilung daß ein Modul gefunden worden ist an den
        /// Rekorder -SteuerProgramm : Aufruf nach Erkennung der VorhandenenModule
        /// </summary>
        event ModulGefundenEventHandler evh_ModulGefunden;

        /// <summary>
        /// EventHandler für die Mitteilung, dass ein Schaltmodul gefunden worden ist
        /// </summary>
        event SchaltModulGefundenEventHandler evh_SchaltModulGefunden;

        /// <summary>
        /// EventHandler für die Mitteilung daß die Moduelerkennung beendet wurde, nach
        /// Ermittlung der vorhanden Module sowie deren Bestückung
        /// </summary>
        event ModulSucheBeendetEventHandler evh_ModulSucheBeendet;

        /// <summary>
        /// EventHandler für die Mitteilung daß ein Kanal gefunden worden ist an den Rekorder - SteuerProgramm
        /// </summary>
        event KanalGefundenEventHandler evh_KanalGefunden;

        /// <summary>
        /// EventHandler für die Mitteilung, daß eine Kommunikations-Verbindung geöffnet werden kann
        /// </summary>
        event SchnittstelleGefundenEventHandler evh_SchnittstelleGefunden;

        /// <summary>
        /// StatusAnzeigeEventHandler für die Mitteilung die Statusinformation der Kommunikationsschnittstelle
        /// an den Rekorder -SteuerProgramm.
        /// </summary>
        event SchnittstellenStatusGeändertEventHandler evh_SchnittstellenStatusGeändert;

        /// <summary>
        /// EventHandler für die Mitteilung, dass das Plugin eine Meldung auszugeben hat.
        /// </summary>
        event MeldungsAusgabe.MeldungenEventHandler evh_MeldungAusgeben;

        /// <summary>
        /// EventHandler für die Mitteilung, dass das Plugin den Status der Kommunikationsschnittstelle
        /// ausgeben möchte.
        /// </summary>
        event MeldungsAusgabe.StatusEventHandler evh_StatusAusgeben;

        /// <summary>
        /// EventHandler für die Mitteilung, dass der Kommunikationsthread beendet wurde
        /// </summary>
        event AufzeichnungsThreadBeendetEventHandler evh_AufzeichnungsThreadBeendet;

        #endregion
    }
}
