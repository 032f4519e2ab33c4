using System;
using System.Collections.Generic;
using System.Linq;
using WerteTypen;
using MeldungsAusgabe;
using System.IO.Ports;
using System.Threading;
using System.Timers;
using Microsoft.Win32;
using System.Windows.Forms;
using KommunikationShared;
using KanalBeschreibung;
using System.Management;

namespace PelmeLia
{
    // Enumeration von verschiedenen Funktionen, welche vom EASY-BUS unterstützt werden
    #region EASY-BUS_Funktionen
    /// <summary>
    /// Liste der verfügbaren EASY-Bus Funktionen
    /// </summary>
    public enum EASYBus_Funktion : short
    {
        /// <summary>
        /// Funktion zum Auslesen des aktuellen Messwertes
        /// </summary>
        AnzeigewertLesen = 0,

        /// <summary>
        /// Funktion zum Setzen des aktuellen Messwertes wenn HV auf Master ist 
        /// </summary>
        AnzeigewertSetzen = 1,

        /// <summary>
        /// Alarm- bzw. Schaltausgang setzen: Anzeigewert als Bitmaske der Ausgänge
        /// </summary>
        Alarmausgang = AnzeigewertSetzen,

        /// <summary>
        /// Funktion zum Auslesen des Sensormodul Staus 
        /// </summary>
        SystemstatusLesen = 3,

        /// <summary>
        /// Funktion zum Auslesen der Seriennummer
        /// </summary>
        SerienNummerLesen = 12,

        /// <summary>
        /// Funktion zur Adressenvergabe 
        /// </summary>
        AdresseZuweisen = 13,

        /// <summary>
        /// Funktion zum Auslesen der HV Adresse
        /// </summary>
        AdresseLesen = 14,

        /// <summary>
        /// Funktion zum Auslesen der Minimalgrenze für den Alarm
        /// </summary>
        AlarmMinGrenzeLesen = 22,

        /// <summary>
        /// Funktion zum Auslesen der Maximalgrenze für den Alarm
        /// </summary>
        AlarmMaxGrenzeLesen = 23,

        /// <summary>
        /// Funktion zum Auslesen der Alarmverzögerung
        /// </summary>
        AlarmverzögerungLesen = 24,

        /// <summary>
        /// Funktion zum Auslesen der Alarmfunktion
        /// </summary>
        AlarmfunktionLesen = 25,

        /// <summary>
        /// Funktion zum Setzen der Minimalgrenze für den Alarm
        /// </summary>
        AlarmMinGrenzeSetzen = 102,

        /// <summary>
        /// Funktion zum Setzen der Maximalgrenze für den Alarm
        /// </summary>
        AlarmMaxGrenzeSetzen = 103,

        /// <summary>
        /// Funktion zum Setzen der Alarmverzögerung
        /// </summary>
        AlarmVerzögerungSetzen = 104,

        /// <summary>
        /// Funktion zum Setzen der Alarmfunktion
        /// </summary>
        AlarmFunktionSetzen = 105,

        /// <summary>
        /// Funktion zur Abfrage des Messbereichsanfangs
        /// </summary>
        MessBereichMinLesen = 176,

        /// <summary>
        /// Funktion zur Abfrage des Messbereichendes
        /// </summary>
        MessBereichMaxLesen = 177,

        /// <summary>
        /// Funktion zur Abfrage der Einheit
        /// </summary>
        MessBereichEinheitLesen = 178,

        /// <summary>
        /// Funktion zur Abfrage des Dezimalpunktes
        /// </summary>
        MessBereichDezimalpunktLesen = 179,

        /// <summary>
        /// Funktion zur Abfrage der Messart
        /// </summary>
        MessBereichMessartLesen = 180,

        /// <summary>
        /// Funktion zum Setzen der Messart (zur Anzeige)
        /// </summary>
        AnzeigeMessartSetzen = 191,

        /// <summary>
        /// Funktion zum Setzen des Bereichsanfangs wo die Deep Value angezeigt werden soll
        /// </summary>
        AnzeigeBereichMinSetzen = 192,

        /// <summary>
        /// Funktion zum Setzen des Bereichsendes wo die Deep Value angezeigt werden soll
        /// </summary>
        AnzeigeBereichMaxSetzen = 193,

        /// <summary>
        /// Funktion zum Setzen der Einheit Anzeige welche angezeigt werden soll
        /// </summary>
        AnzeigeEinheitSetzen = 194,

        /// <summary>
        /// Funktion zum Setzen des Dezimalpunktes wo die Deep Value angezeigt werden soll
        /// </summary>
        AnzeigeDezimalpunktSetzen = 195,

        /// <summary>
        /// Funktion zur Abfrage der Messart
        /// </summary>
        AnzeigeMessartLesen = 199,

        /// <summary>
        /// Funktion zur Abfrage der Bereichsanfangs
        /// </summary>
        AnzeigeBereichMinLesen = 200,

        /// <summary>
        /// Funktion zur Abfrage des Bereichsendes
        /// </summary>
        AnzeigeBereichMaxLesen = 201,

        /// <summary>
        /// Funktion zur Abfrage der angegebenen Einheit
        /// </summary>
        AnzeigeEinheitLesen = 202,

        /// <summary>
        /// Funktion zur Abfrage des Batteriestatus
        /// </summary>
        BatterieZustandLesen = 203,

        /// <summary>
        /// Funktion zur Abfrage des Dezimalpunktes der angegebenen Position
        /// </summary>
        AnzeigeDezimalpunktPositionLesen = 204,

        /// <summary>
        /// Funktion zur Abfrage erweiterte Messarteinheit
        /// </summary>
        AnzeigeMessartErweiterungLesen = 205,

        /// <summary>
        /// Funktion zur Abfrage der Anzahl der Kanäle
        /// </summary>
        AnzahlDerKanälelLesen = 208,

        /// <summary>
        /// Funktion zur Abfrage der Anzahl der Sensormodule die im Messsystem vorhanden sind.
        /// </summary>
        AnzahlDerSlavesLesen = AnzahlDerKanälelLesen,

        /// <summary>
        /// Funktion zum Setzen der Anzahl der Sensormodule (Kanäle) die Schnittstellenabfragen.
        /// </summary>
        AnzahlDerSlavesSetzen = 209,

        /// <summary>
        /// Funktion zur Abfrage des Abfragezyklus für die acht Sensormodule (Kanäle)
        /// </summary>
        AnzeigezyklusLesen = 210,

        /// <summary>
        /// Funktion zum Setzen des Abfragezyklus für die acht Sensormodule (Kanäle)
        /// </summary>
        AnzeigezyklusSetzen = 211,

        /// <summary>
        /// Funktion zur Abfrage der Adresse des digitales Alarm Ausgabemoduls
        /// </summary>
        AdresseDesAlarmAusgabeModulsLesen = 212,

        /// <summary>
        /// Funktion zum Setzen der Adresse des digitales Alarm Ausgabemoduls
        /// </summary>
        AdresseDesAlarmAusgabeModulsSetzen = 213,

        /// <summary>
        /// Funktion zur Abfrage des Offsets welcher am Messingsensor angebracht ist
        /// </summary>
        OffsetkorrekturLesen = 215,

        /// <summary>
        /// Funktion zum Setzen des Offsets 
        /// </summary>
        OffsetkorrekturSetzen = 216,

        /// <summary>
        /// Funktion zur Abfrage des Korrekturwertes der eingestellt wurde
        /// </summary>
        KorrekturfaktorFürOberflächenMessungLesen = 217,

        /// <summary>
        /// Funktion zum Setzen des Korrekturwertes 
        /// </summary>
        KorrekturfaktorFürOberflächenMessungSetzen = 218,

        /// <summary>
        /// Funktion zur Abfrage der Höhe über m N.N.
        /// </summary>
        AltitudeLesen = 219,

        /// <summary>
        /// Funktion zum Setzen der Höhe m N.N.
        /// </summary>
        AltitudeSetzen = 220,

        /// <summary>
        /// Funktion zum Starten der Loggeraufzeichnung der Messgeräte
        /// </summary>
        LoggerAufzeichnungStarten = 227,

        /// <summary>
        /// Funktion welche die Anzahl der Logger Daten liefert 
        /// </summary>
        AnzahlDerLoggerDatenLesen = 228,

        /// <summary>
        /// Funktion welche den Loggerzustand liefert 
        /// </summary>
        LoggerZustandLesen = 229,

        /// <summary>
        /// Funktion zur Abfrage der RTC (Echtzeituhr)
        /// </summary>
        EchtZeitUhrLesen = 233,

        /// <summary>
        /// Funktion zum Setzen der RTC (Echtzeituhr)
        /// </summary>
        EchtZeitUhrSetzen = 234,

        /// <summary>
        /// Setzt die Firestandssteuerung in den Zustand nach dem einschalten 
        /// (siehe EB 3000 (galrerio/easy-bus_3000.pdf) für mehr Informationen)
        /// </summary>
        /// <remarks>Nur für EB-2000 unterstützt</remarks>
        Rücksetzen = 240,

        SensormodulNeustart = 241,

        /// <summary>
        /// Funktion für geräte spezifische Funktonen 
        /// </summary>
        GerätespezifischeFunktion = 248,

        GerätespezifischeExterneFunktion = 249,

        /// <summary>
        /// Funktion zum Auslesen der ProgrammKennung
        /// </summary>
        /// <remarks>Nur für EB-2000 unterstützt</remarks>
        ProgrammkennungLesen = 254,

        /// <summary>
        /// Funktion zum lesen eines Anzeigewertes als einen String 
        /// </summary>
        StringLesen = 0x01,

        /// <summary>
        /// Funktion zum setzen eines Anzeigewertes als einen String 
        /// </summary>
        StringSetzen = 0x02,

        /// <summary>
        /// Bezeichner des Gerätes Lesen 
        /// </summary>
        Bezeichner = 0x7D0,

        /// <summary>
        /// Lesen des GALRERIO Gerätetypes 
        /// </summary>
        GeräteTyp = 0x7D1
    }

    /// <summary>
    /// Enumeration der Geräte spezifischen Funktionen
    /// </summary>
    public static class EASYBus_Funktion_GeräteSpezifisch
    {
        #region EB-3000

        /// <summary>
        /// EB-3000 Funktionen
        /// </summary>
        public enum EB3000 : int
        {
            /// <summary>
            /// Sensor-Modul Adresse lesen 
            /// </summary>
            AdresseLesen = 0x1000,

            /// <summary>
            /// Sensormodul Adresse festlegen 
            /// </summary>
            AdresseFestlegen = 0x11000,

            /// <summary>
            /// HV-Repeater Adresse lesen
            /// </summary>
            RepaterAdresseLesen = 0x2400,

            /// <summary>
            /// HV-Repeater Adresse setzen 
            /// </summary>
            RepeaterAdresseSetzen = 0x12400

        }

        #endregion
    }

    /// <summary>
    /// Liste der verfügbaren Pegelwandler
    /// </summary>
    public enum EASYBus_Pegelwandler : short
    {
        /// <summary>
        /// Pegelwandler noch nicht initialisiert
        /// </summary>
        NichtInitialisiert = -100,

        /// <summary>
        /// Pegelwandler konnte nicht ermittelt werden
        /// </summary>
        KonnteNichtErmitteltWerden = -99,

        /// <summary>
        /// Pegelwandler wurde noch nicht ausgewählt.
        /// </summary>
        NichtGewählt = -1,

        /// <summary>
        /// Der Pegelwandler hat die Bezeichnung EB 2000
        /// </summary>
        EB_2000,

        /// <summary>
        /// Der Pegelwandler hat die Bezeichnung EB 3000
        /// </summary>
        EB_3000,

        /// <summary>
        /// Pegelwandler EBW-1/2/3/64/240
        /// </summary>
        EBW_1_2_3_64_240 = 6,

        /// <summary>
        /// Pegelwandler EBW-64E.
        /// </summary>
        EBW_64E,

        /// <summary>
        /// Geräte Bezeichner für den Pegelwandler GRS-3xxx
        /// </summary>
        GRS_3000_3100_3105_3110,

        /// <summary>
        /// Pegelwandler USB-100
        /// </summary>
        USB_100,

        /// <summary>
        /// Pegelwandler USB-100 im Testbetrieb ohne Ausgangspuffer
        /// </summary>
        USB_100TestOhneOutBuffer = USB_100,

        /// <summary>
        /// Pegelwandler ist unbekant und konnte nicht ermittelt werden
        /// </summary>
        UnbekannterPegelwander = 255
    }

    #endregion

    public partial class PelmeLia : iKommunikation
    {
        #region Interne Variablen

        private bool priv_b_EventsRegistriert;

        private string priv_str_ComputerIdentifikation;

        private string priv_str_SchnittstellenName;

        // Laufende Suchen (null = keine Suche aktiv) und ihre Ergebnisse
        private HintergrundProzesse.EASYBus_VerbindungsEinstellungenSelbsständigErmitteln priv_VerbindungsEinstellungenSelbsständigErmitteln = null;

        private HintergrundProzesse.EASYBus_VorhandeneKanäleUndModuleErmitteln priv_VorhandeneKanäleUndModuleErmitteln = null;

        private EASYBus_Pegelwandler priv_Pegelwandler = EASYBus_Pegelwandler.NichtInitialisiert;

        private short priv_i16_ComPortNummer = -1;

        private bool priv_b_AlleVorhandenenModuleSuchen = false;

        // Buslogo als Base64-PNG (leeres Platzhalterbild)
        private const string _cstr_BusIcon = "iVBORw0KGgoAAAANSUhEUgAAABAAAAAQCAYAAAAf8/9hAAAAEklEQVR42mNgGAWjYBSMAggAAAQQAAGvRYgsAAAAAElFTkSuQmCC";

        private ÜbertragungEventHandler evh_Dummy1;

        private SchnittstellenStatusGeändertEventHandler evh_Dummy2;

        #endregion

        /// <summary>
        /// Event, welches aufgerufen wird, sobald die Datenverbindung eine Systemmeldung ausgibt
        /// </summary>
        public event MeldungsAusgabe.MeldungenEventHandler evh_MeldungAusgeben;

        /// <summary>
        /// Event, welches aufgerufen wird, sobald die Datenverbindung eine Statusmeldung ausgibt
        /// </summary>
        public event StatusEventHandler evh_StatusAusgeben;

        /// <summary>
        /// EventHandler des Events, welches aufgerufen wird, sobald sich ein Aufzeichnungsthread beendet bzw aborted worden ist.
        /// </summary>
        public event KommunikationShared.AufzeichnungsThreadBeendetEventHandler evh_AufzeichnungsThreadBeendet;

        #region UntergeordneteFunktionen

        /// <summary>
        /// Reicht eine Statusmeldung der Datenverbindung weiter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EASYBus_DatenVerbindung_evh_StatusMeldung(object sender, StatusEventArgs e)
        {
            // Errors are reported and not rethrown, so the data connection's own thread keeps
            // running.
            try
            {
                if (this.evh_StatusAusgeben != null)
                {
                    // Forwarded asynchronously so a slow listener does not hold up the data
                    // connection. With more than one subscriber BeginInvoke throws
                    // ArgumentException, which is only reported here.
                    this.evh_StatusAusgeben.BeginInvoke(this, e, null, null);
                }
            }
            catch (Exception f_x)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), f_x);
            }
        }

        /// <summary>
        /// Reicht eine Systemmeldung der Datenverbindung weiter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EASYBus_DatenVerbindung_evh_SystemMeldung(object sender, MeldungenEventArgs e)
        {
            try
            {
                if (this.evh_MeldungAusgeben != null)
                {
                    // Same asynchronous hand-off as for status messages, with the same
                    // single-subscriber limit.
                    this.evh_MeldungAusgeben.BeginInvoke(this, e, null, null);
                }
            }
            catch (Exception f_x)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), f_x);
            }
        }

        /// <summary>
        /// Wertet das Ergebnis einer beendeten EASY-Bus Funktion aus und meldet es weiter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EASYBus_DatenVerbindung_evh_EASYBusFunktionBeendet(object sender, HintergrundProzesse.EASYBusFunctionEventArgs e)
        {
            try
            {
                #region Variablen

                object obj_Value = null;

                bool b_Lesen = true;

                WerteTyp eWerteTyp = WerteTyp.Displaywert;

                bool b_FktOK = true;

                Int16? i16_DezimalPunktPosition = null;
                #endregion

                // Thread-Evaluierung
                switch (e.EASYBusFunktion)
                {
                    case EASYBus_Funktion.AnzeigeMessartSetzen:
                    case EASYBus_Funktion.AnzeigeBereichMinSetzen:
                    case EASYBus_Funktion.AnzeigeBereichMaxSetzen:
                    case EASYBus_Funktion.AnzeigeEinheitSetzen:
                    case EASYBus_Funktion.AnzeigeDezimalpunktSetzen:
                    case EASYBus_Funktion.AnzahlDerSlavesSetzen:
                    case EASYBus_Funktion.AnzeigezyklusSetzen:
                    case EASYBus_Funktion.AdresseDesAlarmAusgabeModulsSetzen:
                    case EASYBus_Funktion.OffsetkorrekturSetzen:
                    case EASYBus_Funktion.KorrekturfaktorFürOberflächenMessungSetzen:
                    case EASYBus_Funktion.AltitudeSetzen:
                    case EASYBus_Funktion.AnzeigewertSetzen:
                    case EASYBus_Funktion.StringSetzen:
                    case EASYBus_Funktion.AdresseZuweisen:
                    case EASYBus_Funktion.AlarmMinGrenzeSetzen:
                    case EASYBus_Funktion.AlarmMaxGrenzeSetzen:
                    case EASYBus_Funktion.AlarmVerzögerungSetzen:
                    case EASYBus_Funktion.AlarmFunktionSetzen:
                        // Results of set functions are still forwarded, but with the last
                        // constructor argument false, so listeners can tell a confirmed write
                        // apart from a fresh read.
                        b_Lesen = false;
                        break;

                    default:
                        // Bei allen anderen Funktionen soll das Event auch feuern .. 
                        b_Lesen = true;
                        break;
                }

                // Each read function and its matching set function share one value type, so a
                // confirmed write reports the same kind of value as the read would. Functions not
                // listed here keep the default Displaywert and a null value, yet are still
                // forwarded.
                switch (e.EASYBusFunktion)
                {
                    case EASYBus_Funktion.AnzeigewertLesen:
                    case EASYBus_Funktion.AnzeigewertSetzen:
                        try
                        {
                            eWerteTyp = WerteTyp.Displaywert;
                            // Error code 0 and error code 44 are both treated as a usable answer,
                            // so the value is passed on; every other error code sends null as the
                            // value, but the transfer event still fires with that error code
                            // attached.
                            if (e.FehlerMeldung == 0 || e.FehlerMeldung == 44)
                            {
                                obj_Value = e.FloatValue;
                                // The integer part of the answer is kept as the decimal point
                                // position. Convert.ToInt16 throws OverflowException if the value
                                // lies outside -32768..32767; the inner catch then reports the
                                // error, and obj_Value has already been set, so the event still
                                // fires without a decimal point position.
                                i16_DezimalPunktPosition = Convert.ToInt16(e.IntegerValue);
                            }
                            else
                            {
                                obj_Value = null;
                            }
                        }
                        catch (Exception f_x)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), f_x);
                        }
                        break;

                    case EASYBus_Funktion.AlarmMinGrenzeLesen:
                    case EASYBus_Funktion.AlarmMinGrenzeSetzen:
                        try
                        {
                            eWerteTyp = WerteTyp.AlarmMinGrenze;

                            if (e.FehlerMeldung == 0 || e.FehlerMeldung == 44)
                            {
                                obj_Value = e.FloatValue;
                                i16_DezimalPunktPosition = Convert.ToInt16(e.IntegerValue);
                            }
                            else
                            {
                                obj_Value = null;
                            }
                        }
                        catch (Exception f_x)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), f_x);
                        }
                        break;

                    case EASYBus_Funktion.AlarmMaxGrenzeLesen:
                    case EASYBus_Funktion.AlarmMaxGrenzeSetzen:
                        try
                        {
                            eWerteTyp = WerteTyp.AlarmMaxGrenze;

                            if (e.FehlerMeldung == 0 || e.FehlerMeldung == 44)
                            {
                                obj_Value = e.FloatValue;
                                i16_DezimalPunktPosition = Convert.ToInt16(e.IntegerValue);
                            }
                            else
                            {
                                obj_Value = null;
                            }
                        }
                        catch (Exception f_x)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), f_x);
                        }
                        break;

                    case EASYBus_Funktion.AlarmverzögerungLesen:
                    case EASYBus_Funktion.AlarmVerzögerungSetzen:
                        try
                        {
                            eWerteTyp = WerteTyp.AlarmVerzögerung;

                            if (e.FehlerMeldung == 0 || e.FehlerMeldung == 44)
                            {
                                // The alarm delay carries no unit code, so only the float value is
                                // passed on.
                                obj_Value = e.FloatValue;
                            }
                            else
                            {
                                obj_Value = null;
                            }
                        }
                        catch (Exception f_x)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), f_x);
                        }
                        break;

                    case EASYBus_Funktion.AnzeigeBereichMinLesen:
                    case EASYBus_Funktion.AnzeigeBereichMinSetzen:
                        try
                        {
                            eWerteTyp = WerteTyp.AnzeigeBereichMin;

                            if (e.FehlerMeldung == 0 || e.FehlerMeldung == 44)
                            {
                                obj_Value = e.FloatValue;
                                i16_DezimalPunktPosition = Convert.ToInt16(e.IntegerValue);
                            }
                            else
                            {
                                obj_Value = null;
                            }
                        }
                        catch (Exception f_x)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), f_x);
                        }
                        break;

                    case EASYBus_Funktion.AnzeigeBereichMaxLesen:
                    case EASYBus_Funktion.AnzeigeBereichMaxSetzen:
                        try
                        {
                            eWerteTyp = WerteTyp.AnzeigeBereichMax;

                            if (e.FehlerMeldung == 0 || e.FehlerMeldung == 44)
                            {
                                obj_Value = e.FloatValue;
                                i16_DezimalPunktPosition = Convert.ToInt16(e.IntegerValue);
                            }
                            else
                            {
                                obj_Value = null;
                            }
                        }
                        catch (Exception f_x)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), f_x);
                        }
                        break;

                    case EASYBus_Funktion.AnzeigeEinheitLesen:
                    case EASYBus_Funktion.AnzeigeEinheitSetzen:
                        try
                        {
                            eWerteTyp = WerteTyp.AnzeigeEinheit;

                            if (e.FehlerMeldung == 0 || e.FehlerMeldung == 44)
                            {
                                // For unit and measuring-kind queries the value itself is the
                                // integer code, so no separate unit is passed on and the unit
                                // argument stays null.
                                obj_Value = e.IntegerValue;
                            }
                            else
                            {
                                obj_Value = null;
                            }
                        }
                        catch (Exception f_x)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), f_x);
                        }
                        break;

                    case EASYBus_Funktion.AnzeigeMessartSetzen:
                    case EASYBus_Funktion.AnzeigeMessartLesen:
                        try
                        {
                            eWerteTyp = WerteTyp.AnzeigeMessart;

                            if (e.FehlerMeldung == 0 || e.FehlerMeldung == 44)
                            {
                                obj_Value = e.IntegerValue;
                            }
                            else
                            {
                                obj_Value = null;
                            }
                        }
                        catch (Exception f_x)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), f_x);
                        }
                        break;

                    case EASYBus_Funktion.MessBereichMaxLesen:
                        try
                        {
                            eWerteTyp = WerteTyp.MessBereichMax;

                            if (e.FehlerMeldung == 0 || e.FehlerMeldung == 44)
                            {
                                obj_Value = e.FloatValue;
                                i16_DezimalPunktPosition = Convert.ToInt16(e.IntegerValue);
                            }
                            else
                            {
                                obj_Value = null;
                            }
                        }
                        catch (Exception f_x)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), f_x);
                        }
                        break;

                    case EASYBus_Funktion.MessBereichMinLesen:
                        try
                        {
                            eWerteTyp = WerteTyp.MessBereichMin;

                            if (e.FehlerMeldung == 0 || e.FehlerMeldung == 44)
                            {
                                obj_Value = e.FloatValue;
                                i16_DezimalPunktPosition = Convert.ToInt16(e.IntegerValue);
                            }
                            else
                            {
                                obj_Value = null;
                            }
                        }
                        catch (Exception f_x)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), f_x);
                        }
                        break;

                    case EASYBus_Funktion.MessBereichEinheitLesen:
                        try
                        {
                            eWerteTyp = WerteTyp.MessBereichEinheit;

                            if (e.FehlerMeldung == 0 || e.FehlerMeldung == 44)
                            {
                                obj_Value = e.IntegerValue;
                            }
                            else
                            {
                                obj_Value = null;
                            }
                        }
                        catch (Exception f_x)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), f_x);
                        }
                        break;

                    case EASYBus_Funktion.MessBereichMessartLesen:
                        try
                        {
                            eWerteTyp = WerteTyp.MessBereichMessart;

                            if (e.FehlerMeldung == 0 || e.FehlerMeldung == 44)
                            {
                                obj_Value = e.IntegerValue;
                            }
                            else
                            {
                                obj_Value = null;
                            }
                        }
                        catch (Exception f_x)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), f_x);
                        }
                        break;

                    case EASYBus_Funktion.SerienNummerLesen:
                        try
                        {
                            // Serial number results are the only ones never forwarded as a
                            // transfer event, because b_FktOK stays false.
                            b_FktOK = false;
                        }
                        catch (Exception f_x)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), f_x);
                        }
                        break;

                    default:
                        break;
                }

                // Evh-Feuern
                if (b_FktOK)
                {
                    try
                    {
                        if (this.evh_WertAngekommen != null)
                        {
                            // Results whose serial number has all bits of the mask 150994944 set
                            // are never forwarded; a serial number matching only part of the mask
                            // still passes through.
                            if (((long)e.SerienNummer & 150994944) != 150994944)
                            {
                                // BeginInvoke runs the handler on a thread-pool thread and returns
                                // at once. It only works for a delegate with exactly one target,
                                // so each subscriber is started on its own. The -1d sits in a
                                // value slot whose meaning is fixed by ÜbertragungEventArgs.
                                ÜbertragungEventArgs WertArgs = new ÜbertragungEventArgs(this.SchnittstellenName, (long)e.SerienNummer, e.Identifikation, e.KanalNummer, eWerteTyp, obj_Value, i16_DezimalPunktPosition, e.StatusMeldung, (long)e.FehlerMeldung, e.Übertragungsdauer, e.Zeitpunkt, -1d, this.GetType(), b_Lesen);
                                foreach (ÜbertragungEventHandler Empfänger in this.evh_WertAngekommen.GetInvocationList())
                                {
                                    Empfänger.BeginInvoke(this, WertArgs, null, null);
                                }
                            }

                        }
                    }
                    catch (Exception f_x)
                    {
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), f_x);
                    }
                }
            }
            catch (Exception f_x)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), f_x);
            }
        }

        /// <summary>
        /// Meldet die Events der Datenverbindung ab und meldet das Ende des Aufzeichnungsthreads
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EASYBus_DatenVerbindung_evh_ProcessFinished(object sender, EventArgs e)
        {
            try
            {
                // The handlers are removed before the state is reported closed, so a late function
                // result cannot arrive after listeners have been told the interface is closed. -=
                // with a new delegate of the same target and method removes the earlier
                // registration.
                this.EASYBus_DatenVerbindung.evh_EASYBusFunktionBeendet -= new HintergrundProzesse.EASYBusFunctionReturnHandler(EASYBus_DatenVerbindung_evh_EASYBusFunktionBeendet);
                this.EASYBus_DatenVerbindung.evh_ProcessFinished -= new EventHandler(EASYBus_DatenVerbindung_evh_ProcessFinished);
                this.EASYBus_DatenVerbindung.evh_SchnittstelleErfolgreichGeöffnet -= new EventHandler(EASYBus_DatenVerbindung_evh_SchnittstelleErfolgreichGeöffnet);

                // The closed state is set before the event fires, so handlers that read the status
                // see Geschlossen.
                this.priv_SchnittstellenStatus = KanalBeschreibung.KanalBeschreibung.Schnittstelle.Status.Geschlossen;

                if (this.evh_SchnittstellenStatusGeändert != null)
                {
                    // Unlike the message and status events, this one and the thread-ended event
                    // are raised synchronously on the calling thread.
                    this.evh_SchnittstellenStatusGeändert(this, new KommunikationShared.SchnittstellenStatusGeändertEventArgs(this.priv_SchnittstellenStatus, this.SchnittstellenName, this.GetType()));
                }

                // Cleared so the events can be registered again when the next recording starts.
                this.priv_b_EventsRegistriert = false;

                System.Exception f_x_LaufzeitFehler = null;
                bool b_AbbruchdurchBenutzer = false;

                // Abbruchgrund
                if (e.GetType() == typeof(System.ComponentModel.RunWorkerCompletedEventArgs))
                {
                    System.ComponentModel.RunWorkerCompletedEventArgs wce_RunWorkerCompletedEventArgs = (System.ComponentModel.RunWorkerCompletedEventArgs)e;
                    f_x_LaufzeitFehler = wce_RunWorkerCompletedEventArgs.Error;
                    b_AbbruchdurchBenutzer = wce_RunWorkerCompletedEventArgs.Cancelled;
                }

                if (this.evh_AufzeichnungsThreadBeendet != null)
                {
                    // A BackgroundWorker exception arrives here as the runtime error instead of
                    // being thrown, so listeners must check it.
                    this.evh_AufzeichnungsThreadBeendet(this, new KommunikationShared.AufzeichnungsThreadBeendetEventArgs(this.SchnittstellenName, this.priv_str_ComputerIdentifikation, f_x_LaufzeitFehler, b_AbbruchdurchBenutzer));
                }
            }
            catch (Exception f_x)
            {
                // Unlike the other catch blocks, this one passes false as the last argument to the
                // error report.
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), f_x, false);
            }
        }

        #endregion

        /// <summary>
        /// Starts as Undefiniert and becomes Geschlossen only once a recording thread has ended.
        /// </summary>
        private KanalBeschreibung.KanalBeschreibung.Schnittstelle.Status priv_SchnittstellenStatus = KanalBeschreibung.KanalBeschreibung.Schnittstelle.Status.Undefiniert;

        /// <summary>
        /// Datenverbindung zum EASY-Bus
        /// </summary>
        HintergrundProzesse.EASYBus_DatenVerbindung EASYBus_DatenVerbindung = new HintergrundProzesse.EASYBus_DatenVerbindung();

        /// <summary>
        /// PelmeLia.cs Konstruktion
        /// </summary>
        public PelmeLia()
            : base()
        {
        }

        private bool AutomatischeKanalSucheAktivieren { get; set; }

        private bool AutomatischKanaldatenImHintergrundEinlesen { get; set; }

        /// <summary>
        /// GALRERIO Process Connection WMI 
        /// </summary>
        internal class ProcessConnection
        {
            /// <summary>
            /// Stellt den Datenbereitsteller
            /// </summary>
            /// <returns></returns>
            public static System.Management.ConnectionOptions ProcessConnectionOptions()
            {
                // Impersonate makes WMI run the query under the caller's identity, and
                // EnablePrivileges turns on the caller's privileges for the call.
                var options = new ConnectionOptions { Impersonation = ImpersonationLevel.Impersonate, Authentication = AuthenticationLevel.Default, EnablePrivileges = true };
                return options;
            }

            /// <summary>
            /// Stellt den Zugriffspfad der WMI Datenbereitsteller her
            /// </summary>
            /// <param name="machineName">Computername</param>
            /// <param name="options">Authentifizierungsdaten</param>
            /// <param name="path">Adresspfad</param>
            /// <returns>Datenbereitsteller</returns>
            public static ManagementScope ConnectionScope(string machineName, ConnectionOptions options, string path)
            {
                ManagementScope connectScope = new ManagementScope();

                // Builds a path like \\PCNAME\root\CIMV2; path must therefore begin with a
                // backslash.
                connectScope.Path = new ManagementPath(@"\\" + machineName + path);
                connectScope.Options = options;
                // Connect is called here so that a failing WMI connection throws
                // ManagementException at this point rather than later during the query.
                connectScope.Connect();

                return connectScope;
            }
        }

        /// <summary>
        /// GALRERIO-Handmessgeräte Com Ports Information 
        /// </summary>
        public class COMPortInfo
        {

            /// <summary>
            /// Geräte Name
            /// </summary>
            public string Name { get; set; }


            /// <summary>
            /// Geräte Description
            /// </summary>
            public string Description { get; set; }

            /// <summary>
            /// Könnte in einer späteren Version genutzt werden ..
            /// </summary>
            public string Capabilities { get; set; }

            /// <summary>
            /// Könnte in einer späteren Version genutzt werden ..
            /// </summary>
            public string Text { get; set; }

            public COMPortInfo() { }

            /// <summary>
            /// Holt die Com Ports der Bluetooth-Geräte und Modems über WMI ab.
            /// </summary>
            /// <returns>Returns a list of all ports found.</returns>
            public static List<COMPortInfo> GetCOMPortsInfo()
            {
                List<COMPortInfo> comPortInfoList = new List<COMPortInfo>();

                ConnectionOptions options = ProcessConnection.ProcessConnectionOptions();
                ManagementScope connectionScope = ProcessConnection.ConnectionScope(Environment.MachineName, options, @"\root\CIMV2");

                // ConfigManagerErrorCode = 0 keeps only devices that Windows reports as working,
                // so disabled or faulty ports are not listed.
                ObjectQuery objectQuery = new ObjectQuery("SELECT * FROM Win32_PnPEntity WHERE ConfigManagerErrorCode = 0");
                ManagementObjectSearcher comPortSearcher = new ManagementObjectSearcher(connectionScope, objectQuery);

                string sWMIReply = null;

                foreach (ManagementObject hardwareManagement in comPortSearcher.Get())
                {
                    if (hardwareManagement != null)
                    {
                        object name = hardwareManagement.GetPropertyValue("Caption");
                        if (name != null)
                        {
                            #region Filter nach COM Schnittstellen

                            sWMIReply = name.ToString();
                            // Only captions that contain both "(COM" and "Bluetooth" count, so
                            // plain USB or onboard serial ports are not listed by this query. The
                            // match is case-sensitive.
                            if (sWMIReply.Contains("(COM") && sWMIReply.Contains("Bluetooth"))
                            {
                                var comPortInfo = new COMPortInfo();
                                name = hardwareManagement.GetPropertyValue("SystemName");
                                if (name != null)
                                    comPortInfo.Capabilities = name.ToString();
                                name = hardwareManagement.GetPropertyValue("Name");
                                if (name != null)
                                    comPortInfo.Text = name.ToString();

                                // Takes the last "(COM" so that earlier brackets in the caption
                                // are ignored. For example "Standard Serial over Bluetooth link
                                // (COM5)" gives "COM5".
                                comPortInfo.Name = sWMIReply.Substring(sWMIReply.LastIndexOf("(COM")).Replace("(", string.Empty).Replace(")", string.Empty);
                                comPortInfo.Description = sWMIReply;

                                comPortInfoList.Add(comPortInfo);
                            }

                            #endregion
                        }
                    }
                }

                // The modem query opens a second scope with the same options, so a second
                // connection attempt is made.
                connectionScope = ProcessConnection.ConnectionScope(Environment.MachineName, options, @"\root\CIMV2");
                objectQuery = new ObjectQuery("SELECT * FROM Win32_POTSModem WHERE ConfigManagerErrorCode = 0");
                comPortSearcher = new ManagementObjectSearcher(connectionScope, objectQuery);
                foreach (ManagementObject hardwareManagement in comPortSearcher.Get())
                {
                    if (hardwareManagement != null)
                    {
                        object name = hardwareManagement.GetPropertyValue("Caption");
                        if (name != null)
                        {
                            #region Filter nach COM Schnittstellen

                            sWMIReply = name.ToString();

                            var comPortInfo = new COMPortInfo();
                            name = hardwareManagement.GetPropertyValue("SystemName");
                            if (name != null)
                                comPortInfo.Capabilities = name.ToString();
                            name = hardwareManagement.GetPropertyValue("Name");
                            if (name != null)
                                comPortInfo.Text = name.ToString();
                            name = hardwareManagement.GetPropertyValue("AttachedTo");
                            if (name != null)
                            {
                                // For modems the port comes from AttachedTo instead of from the
                                // caption.
                                comPortInfo.Name = name.ToString();

                                // Ein GALRERIO-Handmessgerät kann auch ein Modem oder eine MoBiLine sein
                                if (comPortInfo.Name.Contains("COM"))
                                {
                                    comPortInfo.Description = sWMIReply;
                                    comPortInfoList.Add(comPortInfo);
                                }
                            }

                            #endregion
                        }
                    }
                }

                return comPortInfoList;
            }
        }
    }
}
