/*
 * Runs EASYBus bus work on BackgroundWorker threads, using functions that are looked up at run
 * time in the native library EASYB32E.DLL. One nested class probes a COM port to tell which level
 * converter is attached. A second walks bus addresses from 1 upward and builds a Kanal for every
 * module that answers. The third keeps a port open and serves a queue of BefehlVonExtern commands,
 * reporting each result as an EASYBusFunctionEventArgs. Each class binds the native entry points
 * to delegates, opens the port, exchanges telegrams through its Transmit wrapper, then closes the
 * port and frees the library before its worker finishes; callers start a class and learn the
 * outcome through events or polled flags, with the command list shared between caller threads and
 * the worker under a lock on that list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using System.Globalization;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.ComponentModel;
using System.Reflection;


using WerteTypen;
using KanalBeschreibung;
using FehlerBerichtErstattung;
using Lokalisierung;
using KommunikationShared;
using Kanal = KanalBeschreibung.KanalBeschreibung.Kanal;
using Schnittstelle = KanalBeschreibung.KanalBeschreibung.Schnittstelle;


namespace EASYBus
{
    /// <summary>
    /// In diesem Namespace befinden sich Klassen, die aufgrufen werden, von dem HintergrundProzess verwendet werden können.
    /// </summary>
    public class HintergrundProzesse
    {


        #region Erstellen

        // Der Konstruktor 
        public HintergrundProzesse()
        {
        }

        #endregion


        #region Befehlsstruktur

        /// <summary>
        /// Befehlsstruktur fuer Zyclus Thread.
        /// </summary>
        [Serializable()]
        public class BefehlVonExtern
        {
            // Speicher fuer den Verbindungstyp
            private EASYBus_Funktion priv_EASYBusFunktion;
            // Speicher fuer den FloatWert
            private double priv_dbl_FloatWert;
            // Speicher fuer die Busadresse, wenn die Adresse im gesamten Bus eindeutig ist, wird sie auch nachträglich noch nachgetragen
            private short priv_i16_Adresse;
            // Speicher fuer die Kanalnummer
            private short priv_i16_KanalNummer;
            // Speicher fuer den IntegerWert
            private int priv_i32_IntegerValue;
            // die Seriennummer
            private decimal priv_dec_SerienNummer;

            /// <summary>
            /// Initialisiert eine neue Instanz der <see cref="BefehlVonExtern" />-Klasse.
            /// </summary>
            /// <param name="in_i16_Adresse">Busadresse des gesendeten Kanals.</param>
            /// <param name="in_i16_KanalNummer">Kanalnummer des gesendeten Kanals.</param>
            /// <param name="in_i32_IntegerValue">IntegerWert.</param>
            /// <param name="in_dec_SerienNummer">Seriennummer de EASYBUS Modules.</param>
            public BefehlVonExtern(short in_i16_Adresse, short in_i16_KanalNummer, decimal in_dec_SerienNummer, EASYBus_Funktion in_EASYBusFunktion, int in_i32_IntegerValue)
            {
                // BefehlVonExtern is a fixed record of one queued command: it has no setters, so
                // the values chosen in one of these constructors stay unchanged while the command
                // waits in the queue of EASYBus_DatenVerbindung. This integer form leaves the
                // float at 0, and all three constructors funnel into InitializeInstance so that
                // the six fields are assigned in one place.
                InitializeInstance(in_i16_Adresse, in_i16_KanalNummer, in_dec_SerienNummer, in_EASYBusFunktion, in_i32_IntegerValue, 0);
            }

            /// <summary>
            /// Initialisiert eine neue Instanz der <see cref="BefehlVonExtern" />-Klasse.
            /// </summary>
            /// <param name="in_i16_Adresse">Busadresse des gesendeten Kanals.</param>
            /// <param name="in_i16_KanalNummer">Kanalnummer des gesendeten Kanals.</param>
            /// <param name="in_dec_SerienNummer">Seriennummer de EASYBUS Modules.</param>
            /// <param name="in_EASYBusFunktion">Die EASYBUS Kommunikations Funktion.</param>
            /// <param name="in_dbl_FloatValue">FloatWert.</param>
            public BefehlVonExtern(short in_i16_Adresse, short in_i16_KanalNummer, decimal in_dec_SerienNummer, EASYBus_Funktion in_EASYBusFunktion, double in_dbl_FloatValue)
            {
                // Float form: the integer value becomes 0. The int and double overloads differ
                // only in the type of the last parameter, so a call with an int argument binds to
                // the integer constructor and a call with a double binds to this one.
                InitializeInstance(in_i16_Adresse, in_i16_KanalNummer, in_dec_SerienNummer, in_EASYBusFunktion, 0, in_dbl_FloatValue);
            }

            /// <summary>
            /// Initialisiert eine neue Instanz der <see cref="BefehlVonExtern" />-Klasse.
            /// </summary>
            /// <param name="in_i16_Adresse">Busadresse des gesendeten Kanals.</param>
            /// <param name="in_i16_KanalNummer">Kanalnummer des gesendeten Kanals.</param>
            /// <param name="in_i32_IntegerValue">IntegerWert</param>
            /// <param name="in_dec_SerienNummer">Seriennummer de EASYBUS Modules.</param>
            /// <param name="in_EASYBusFunktion">Die EASYBUS Kommunikations Funktion.</param>
            /// <param name="in_dbl_FloatValue">FloatWert.</param>
            public BefehlVonExtern(short in_i16_Adresse, short in_i16_KanalNummer, decimal in_dec_SerienNummer, EASYBus_Funktion in_EASYBusFunktion, int in_i32_IntegerValue, double in_dbl_FloatValue)
            {
                // Full form for commands that need both values, because the command loop copies
                // IntegerValue and FloatValue together into the Transmit call for most functions.
                InitializeInstance(in_i16_Adresse, in_i16_KanalNummer, in_dec_SerienNummer, in_EASYBusFunktion, in_i32_IntegerValue, in_dbl_FloatValue);
            }

            /// <summary>
            /// Initalisiert eine neue Instanz der <see cref="BefehlVonExtern" />-Klasse.
            /// </summary>
            /// <param name="in_i16_Adresse">Busadresse des gesendeten Kanals.</param>
            /// <param name="in_i16_KanalNummer">Kanalnummer des EASYBus Kanals.</param>
            /// <param name="in_dbl_FloatValue">FloatWert.</param>
            private void InitializeInstance(short in_i16_Adresse, short in_i16_KanalNummer, decimal in_dec_SerienNummer, EASYBus_Funktion in_EASYBusFunktion, int in_i32_IntegerValue, double in_dbl_FloatValue)
            {
                // Plain copies with no checks: a negative or 255 address and a zero serial number
                // are accepted here and are interpreted later by the command loop, which then asks
                // the bus for the address by serial number or reads the serial number from the
                // given address.
                priv_i16_KanalNummer = in_i16_KanalNummer;
                priv_dbl_FloatWert = in_dbl_FloatValue;
                priv_i16_Adresse = in_i16_Adresse;
                priv_i32_IntegerValue = in_i32_IntegerValue;
                priv_dec_SerienNummer = in_dec_SerienNummer;
                priv_EASYBusFunktion = in_EASYBusFunktion;
            }

            /// <summary>
            /// Fragt den FloatWert ab.
            /// </summary>
            /// <value>FloatWert des neuen Befehls.</value>
            /// <returns>FloatWert des neuen Befehls.</returns>
            public double FloatValue
            {
                // For AnzeigewertSetzen the command loop only looks at the sign of this value,
                // above 0 setting the channel bit and anything else clearing it; for
                // AlarmVerzögerungSetzen the value is rounded to the integer that is sent.
                get { return priv_dbl_FloatWert; }
            }

            /// <summary>
            ///  Fragt die Busadresse.
            /// </summary>
            /// <value>Busadresse</value>
            public short Adresse
            {
                // The command loop reads this first: a value below 0 or equal to 255 together with
                // a non-zero serial number triggers an address lookup by serial, and 0 together
                // with SerienNummerLesen starts the bus scan instead of a single telegram.
                get { return priv_i16_Adresse; }
            }

            /// <summary>
            ///  Fragt den IntegerWert ab.
            /// </summary>
            /// <value>IntegerWert</value>
            public int IntegerValue
            {
                // Copied into the integer slot of Transmit for most functions; for
                // AlarmVerzögerungSetzen the loop ignores it and derives the integer from
                // FloatValue, and for AnzeigewertSetzen it replaces the integer that came back
                // from the display read.
                get { return priv_i32_IntegerValue; }
            }

            /// <summary>
            ///  Fragt die Seriennummer ab.
            /// </summary>
            /// <value>Seriennummer des EASYBus Moduls.</value>
            public decimal SerienNummer
            {
                // Kept as decimal, but the command loop converts it with Convert.ToInt32, so it
                // has to fit into a signed 32-bit integer; a value of 0 tells the loop that the
                // serial is unknown and has to be read from the module first.
                get { return priv_dec_SerienNummer; }
            }
            /// <summary>
            /// Fragt die Kanalnummer des EASYBus Kanals ab.
            /// </summary>
            /// <value>Kanalnummer des EASYBus Kanals.</value>
            /// <returns>Kanalnummer des EASYBus Kanals.</returns>
            public short KanalNummer
            {
                // A negative value makes the command loop work out the channel number it reports;
                // any other value is passed through, and for AnzeigewertSetzen it selects the bit
                // 1 << KanalNummer in the module's display value.
                get { return priv_i16_KanalNummer; }
            }
            /// <summary>
            /// Fragt Art des Befehls. (EASYBus Funktion)
            /// </summary>
            /// <value>Art des Befehls</value>
            public EASYBus_Funktion EASYBusFunktion
            {
                // Selects the telegram; the wrappers convert it with Convert.ToInt16, so the
                // enum's numeric value is the transmit code seen by the native library.
                get { return priv_EASYBusFunktion; }
            }
        }

        #endregion  // Struktur


        #region Ereignisstruktur

        // Ereignisstruktur der EASYBus Funktion
        public sealed class EASYBusFunctionEventArgs : ModulBaseEventArgs
        {
            /// <summary>
            /// Result of one finished EASYBus function. The interface name, serial number, error
            /// code, identification, channel number, duration, measuring time, progress and plugin
            /// type go to the ModulBaseEventArgs base constructor in every overload; the fields
            /// here hold the remaining values, and none of them can change after construction.
            /// </summary>
            private double priv_dbl_FloatWert;
            private int priv_i32_IntegerValue;
            /// <summary>
            /// Status and error are long because the command loop fills them from
            /// EASYBus_Kommunikation.StandardStatusCodeErzeugen and StandardFehlerCodeErzeugen
            /// rather than with the raw short bus codes.
            /// </summary>
            private long priv_i64_StatusMeldung;
            private long priv_i64_FehlerMeldung;
            private short priv_i16_Adresse;
            /// <summary>
            /// Device type and hand-over string are null whenever the chosen constructor has no
            /// parameter for them.
            /// </summary>
            private string priv_str_GeräteType;
            private string priv_str_ÜbergabeString;
            private EASYBus_Funktion priv_EASYBusFunktion;

            /// <summary>
            /// For the alarm-delay functions the command loop passes the integer result converted
            /// to double here, so FloatValue and IntegerValue carry the same number in that case.
            /// </summary>
            public double FloatValue
            {
                get { return priv_dbl_FloatWert; }
            }

            /// <summary>
            /// Integer part of the module's reply as captured right after the command, before any
            /// status read overwrote the shared working fields.
            /// </summary>
            public int IntegerValue
            {
                get { return priv_i32_IntegerValue; }
            }

            /// <summary>
            /// Built by the command loop from the system status read, which only happens when the
            /// module reported a non-zero priority; otherwise it is built from 0.
            /// </summary>
            public long StatusMeldung
            {
                get { return priv_i64_StatusMeldung; }
            }

            /// <summary>
            /// Built from the last bus code of the command and the float value current at that
            /// moment, so a failed lookup or a failed open also shows up here.
            /// </summary>
            public long FehlerMeldung
            {
                get { return priv_i64_FehlerMeldung; }
            }

            /// <summary>
            /// The bus address actually used, which can differ from the command's address after a
            /// lookup by serial number; it stays 255 when the lookup found no address between 0 and
            /// 239.
            /// </summary>
            public short Adresse
            {
                get { return priv_i16_Adresse; }
            }

            /// <summary>
            /// Echoes the function of the command that produced this result, so one handler can
            /// serve all functions by switching on it.
            /// </summary>
            public EASYBus_Funktion EASYBusFunktion
            {
                get { return priv_EASYBusFunktion; }
            }

            /// <summary>
            /// Text from the library's type lookup by serial number; an empty string is passed when
            /// the port could not be opened, and null when no lookup was made.
            /// </summary>
            public string GeräteType
            {
                get { return priv_str_GeräteType; }
            }

            /// <summary>
            /// The command loop's calls all use the overload without this parameter, so in those
            /// results it is null.
            /// </summary>
            public string ÜbergabeString
            {
                get { return priv_str_ÜbergabeString; }
            }

            /// <summary>
            /// Overload with a hand-over string but no device type; the device type becomes null.
            /// </summary>
            public EASYBusFunctionEventArgs(string in_str_SchnittstellenBezeichnung, short in_i16_Adresse, short in_i16_KanalNummer, decimal in_dec_SerienNummer, string in_str_Identifikation, string in_str_ÜbergabeString, EASYBus_Funktion in_EASYBusFunktion, long in_i64_FehlerMeldung, double in_dbl_FloatWert, int in_i32_IntegerValue, long in_i64_StatusMeldung, TimeSpan in_ÜbertragungsDauer, DateTime in_Messzeitpunkt, double in_dbl_Fortschritt, System.Type in_PluginType) : base(in_str_SchnittstellenBezeichnung, in_dec_SerienNummer, in_i64_FehlerMeldung, in_str_Identifikation, in_i16_KanalNummer, in_ÜbertragungsDauer, in_Messzeitpunkt, in_dbl_Fortschritt, in_PluginType)
            {
                InitializeEASYBusFunctionEventArgs(in_str_SchnittstellenBezeichnung, in_i16_Adresse, in_i16_KanalNummer, null, in_dec_SerienNummer, in_str_Identifikation, in_str_ÜbergabeString, in_EASYBusFunktion, in_i64_FehlerMeldung, in_dbl_FloatWert, in_i32_IntegerValue, in_i64_StatusMeldung, in_ÜbertragungsDauer, in_Messzeitpunkt, in_dbl_Fortschritt, in_PluginType);
            }

            /// <summary>
            /// Overload with a device type but no hand-over string; this is the one the command
            /// loop of EASYBus_DatenVerbindung uses.
            /// </summary>
            public EASYBusFunctionEventArgs(string in_str_SchnittstellenBezeichnung, short in_i16_Adresse, short in_i16_KanalNummer, string in_str_GeräteType, decimal in_dec_SerienNummer, string in_str_Identifikation, EASYBus_Funktion in_EASYBusFunktion, long in_i64_FehlerMeldung, double in_dbl_FloatWert, int in_i32_IntegerValue, long in_i64_StatusMeldung, TimeSpan in_ÜbertragungsDauer, DateTime in_Messzeitpunkt, double in_dbl_Fortschritt, System.Type in_PluginType) : base(in_str_SchnittstellenBezeichnung, in_dec_SerienNummer, in_i64_FehlerMeldung, in_str_Identifikation, in_i16_KanalNummer, in_ÜbertragungsDauer, in_Messzeitpunkt, in_dbl_Fortschritt, in_PluginType)
            {
                InitializeEASYBusFunctionEventArgs(in_str_SchnittstellenBezeichnung, in_i16_Adresse, in_i16_KanalNummer, in_str_GeräteType, in_dec_SerienNummer, in_str_Identifikation, null, in_EASYBusFunktion, in_i64_FehlerMeldung, in_dbl_FloatWert, in_i32_IntegerValue, in_i64_StatusMeldung, in_ÜbertragungsDauer, in_Messzeitpunkt, in_dbl_Fortschritt, in_PluginType);
            }

            /// <summary>
            /// Overload with neither string; both end up null.
            /// </summary>
            public EASYBusFunctionEventArgs(string in_str_SchnittstellenBezeichnung, short in_i16_Adresse, short in_i16_KanalNummer, decimal in_dec_SerienNummer, string in_str_Identifikation, EASYBus_Funktion in_EASYBusFunktion, long in_i64_FehlerMeldung, double in_dbl_FloatWert, int in_i32_IntegerValue, long in_i64_StatusMeldung, TimeSpan in_ÜbertragungsDauer, DateTime in_Messzeitpunkt, double in_dbl_Fortschritt, System.Type in_PluginType) : base(in_str_SchnittstellenBezeichnung, in_dec_SerienNummer, in_i64_FehlerMeldung, in_str_Identifikation, in_i16_KanalNummer, in_ÜbertragungsDauer, in_Messzeitpunkt, in_dbl_Fortschritt, in_PluginType)
            {
                InitializeEASYBusFunctionEventArgs(in_str_SchnittstellenBezeichnung, in_i16_Adresse, in_i16_KanalNummer, null, in_dec_SerienNummer, in_str_Identifikation, null, in_EASYBusFunktion, in_i64_FehlerMeldung, in_dbl_FloatWert, in_i32_IntegerValue, in_i64_StatusMeldung, in_ÜbertragungsDauer, in_Messzeitpunkt, in_dbl_Fortschritt, in_PluginType);
            }

            /// <summary>
            /// Full overload; the other three differ from it only in which of the two strings they
            /// replace with null.
            /// </summary>
            public EASYBusFunctionEventArgs(string in_str_SchnittstellenBezeichnung, short in_i16_Adresse, short in_i16_KanalNummer, string in_str_GeräteType, decimal in_dec_SerienNummer, string in_str_Identifikation, string in_str_ÜbergabeString, EASYBus_Funktion in_EASYBusFunktion, long in_i64_FehlerMeldung, double in_dbl_FloatWert, int in_i32_IntegerValue, long in_i64_StatusMeldung, TimeSpan in_ÜbertragungsDauer, DateTime in_Messzeitpunkt, double in_dbl_Fortschritt, System.Type in_PluginType) : base(in_str_SchnittstellenBezeichnung, in_dec_SerienNummer, in_i64_FehlerMeldung, in_str_Identifikation, in_i16_KanalNummer, in_ÜbertragungsDauer, in_Messzeitpunkt, in_dbl_Fortschritt, in_PluginType)
            {
                InitializeEASYBusFunctionEventArgs(in_str_SchnittstellenBezeichnung, in_i16_Adresse, in_i16_KanalNummer, in_str_GeräteType, in_dec_SerienNummer, in_str_Identifikation, in_str_ÜbergabeString, in_EASYBusFunktion, in_i64_FehlerMeldung, in_dbl_FloatWert, in_i32_IntegerValue, in_i64_StatusMeldung, in_ÜbertragungsDauer, in_Messzeitpunkt, in_dbl_Fortschritt, in_PluginType);
            }

            /// <summary>
            /// Stores only the values this class adds; the other parameters are accepted so that
            /// all overloads share one signature, while the base constructor has already received
            /// them.
            /// </summary>
            private void InitializeEASYBusFunctionEventArgs(string in_str_SchnittstellenBezeichnung, short in_i16_Adresse, short in_i16_KanalNummer, string in_str_GeräteType, decimal in_dec_SerienNummer, string in_str_Identifikation, string in_str_ÜbergabeString, EASYBus_Funktion in_EASYBusFunktion, long in_i64_FehlerMeldung, double in_dbl_FloatWert, int in_i32_IntegerValue, long in_i64_StatusMeldung, TimeSpan in_ÜbertragungsDauer, DateTime in_Messzeitpunkt, double in_dbl_Fortschritt, System.Type in_PluginType)
            {
                priv_i16_Adresse = in_i16_Adresse;
                priv_EASYBusFunktion = in_EASYBusFunktion;
                priv_dbl_FloatWert = in_dbl_FloatWert;
                priv_i64_FehlerMeldung = in_i64_FehlerMeldung;
                priv_i32_IntegerValue = in_i32_IntegerValue;
                priv_i64_StatusMeldung = in_i64_StatusMeldung;
                priv_str_GeräteType = in_str_GeräteType;
                priv_str_ÜbergabeString = in_str_ÜbergabeString;
            }
        }

        // Ereignisstruktur für den Überlauf der Befehlsliste
        public sealed class EASYBusMessageOverflowEventArgs
        {
            /// <summary>
            /// Pairs a queue length with a COM port number for evh_MessageOverflow subscribers;
            /// both values are copied in the constructor and only read afterwards.
            /// </summary>
            private long privi64AnzahlDerVorhandenenBefehle;
            private short privi16ComPortNummer;

            /// <summary>
            /// No range checks: a negative length or port number is stored as given.
            /// </summary>
            public EASYBusMessageOverflowEventArgs(long ini64AnzahlDerVorhandenenBefehle, short ini16ComPortNummer)
            {
                privi64AnzahlDerVorhandenenBefehle = ini64AnzahlDerVorhandenenBefehle;
                privi16ComPortNummer = ini16ComPortNummer;
            }

            /// <summary>
            /// Typed long although a List Count is an int, so any queue length fits.
            /// </summary>
            public long AnzahlDerVorhandenenBefehle
            {
                get { return privi64AnzahlDerVorhandenenBefehle; }
            }

            /// <summary>
            /// Number of the port whose queue the report concerns, as parsed from the interface
            /// name.
            /// </summary>
            public short ComPortNummer
            {
                get { return privi16ComPortNummer; }
            }
        }

        #endregion  // Ereignisstruktur


        #region Klasse EASYBus_VerbindungsEinstellungenSelbsständigErmitteln

        // In dieser Klasse wird die Verbindung zum Bus selbsständig ermittelt
        public class EASYBus_VerbindungsEinstellungenSelbsständigErmitteln
        {
            #region DLL Importe

            // Dieser Funktionsaufruf oeffnet den COM-Port. Der O.K.-Code zeigt auf die Art der erkannten Schnittstelle. 
            [UnmanagedFunctionPointer(CallingConvention.StdCall)]// dt. aufrufkonvention
            private delegate short EASYBus_OpenCom(short ComPortNummer, short BaudRate, short Pegelwandler);
            // Dieser Funktionsaufruf schliesst den COM-Port und gibt den RAM-Speicher wieder frei. 
            [UnmanagedFunctionPointer(CallingConvention.StdCall)]// dt. aufrufkonvention
            private delegate short EASYBus_CloseCom();
            // Zum Datenaustausch mit einem EASYBus Modul
            [UnmanagedFunctionPointer(CallingConvention.StdCall)]// dt. aufrufkonvention
            private unsafe delegate short EASYBus_Transmit(short Adresse, short TransmitCode, short* Priority, double* FloatValue, int* IntegerValue);
            // Dieser Funktionsaufruf setzt die zusaetzliche Wartezeit.
            [UnmanagedFunctionPointer(CallingConvention.StdCall)]// dt. aufrufkonvention
            private delegate int EASYBus_SetAdditionalDelay(int _i32_AdditionalDelay);

            #endregion  // DLL Importe

            #region Variablendeklaration

            /// <summary>
            /// EASYBus DLL Speicher
            /// </summary>
            private IntPtr priv_DLL_Handle;
            /// <summary>
            /// EASYBus DLL Prozedur
            /// </summary>
            private EASYBus_OpenCom EBOpenCom;
            /// <summary>
            /// EASYBus DLL Prozedur
            /// </summary>
            private EASYBus_CloseCom CloseCom;
            /// <summary>
            /// EASYBus DLL Prozedur
            /// </summary>
            private EASYBus_Transmit EB_Transmit;
            /// <summary>
            /// EASYBus DLL Prozedur
            /// </summary>
            private EASYBus_SetAdditionalDelay SetAdditionalDelay;

            /// <summary>
            /// Backgroundworker für Class EASYBus_VerbindungsEinstellungenSelbsständigErmitteln
            /// </summary>
            private BackgroundWorker bgw_EASYBus_VerbindungsEinstellungenSelbsständigErmitteln;
            /// <summary>
            /// Privates Attribut, dass angibt, ob der Prozess beendet ist.
            /// </summary>
            private bool priv_b_ProcessFinished;
            /// <summary>
            /// Privates Attribut, dass angibt, ob der Prozess laeuft.
            /// </summary>
            private bool priv_b_ProcessRunning;
            /// <summary>
            /// Speicher fuer den Fehlercode.
            /// </summary>
            private short priv_i16_ErrorCode;
            /// <summary>
            /// Speicher fuer den BusAdapter
            /// </summary>
            private short priv_i16_ComPort;
            /// <summary>
            /// Speicher fuer den Pegelwandler
            /// </summary>
            private EASYBus_Pegelwandler priv_PegelWandler;
            /// <summary>
            /// Speicher fuer die Schnittstellenbezeichnung
            /// </summary>
            private string priv_str_SchnittstellenBezeichnung;
            /// <summary>
            /// Speicher fuer den FloatWert.
            /// </summary>
            private double priv_dbl_FloatValue;
            /// <summary>
            /// Sende-Priorität eines EASYBUS Modules
            /// </summary>
            private short priv_i16_Priority;
            /// <summary>
            /// Speicher fuer den IntegerWert.
            /// </summary>
            private int priv_i32_IntegerValue;
            /// <summary>
            /// Privates Attribut, um den Prozess abzubrechen.
            /// </summary>
            private bool priv_b_ProzessAbrechen;
            // 01. Privater Event 02. Öffentlicher Event besteht aus 3 Methoden (Hinzufügen, Entfernen und Auslösen, sprich eine Einheit) 03. in einem Event wird immer vom Type des Events gesprochen
            private EventHandler priv_evh_SucheAbgeschlossen;
            #endregion  // Variablendeklaration

            #region Steuervariablen

            /// <summary>
            /// Privates Attribut, dass angibt, ob Module vorhanden sind
            /// </summary>
            private bool priv_b_ModuleVorhanden;

            #endregion  // Steuervariablen

            /// <summary>
            /// Funktion öffnet die COM-Schnittstelle c, wenn dies nicht möglich ist
            /// wird Integer != 0 zurückgeliefert, im Normalfall = 0 
            /// wird der Bus erkannt
            /// </summary>
            private short OpenCom(short ComPortNummer, short BaudRate, EASYBus_Pegelwandler Pegelwandler)
            {
                // The probe class EASYBus_VerbindungsEinstellungenSelbsständigErmitteln loads the
                // library, opens the given port with an assumed converter and tells the real
                // converter apart by how a few telegrams are answered. This wrapper passes the
                // converter enum to the native EBOpenCom as its numeric value; DoWork treats a
                // result of 0 or more as an open port and anything negative as failure. EBOpenCom
                // must have been bound by LadeDLLFunktionen first, otherwise calling the null
                // delegate throws.
                return EBOpenCom(ComPortNummer, BaudRate, Convert.ToInt16(Pegelwandler));
            }

            /// <summary>
            /// Führt eine Datenübertragung zwischen PC und Sensor aus.
            /// Ist die Übertragung auf dem Bus fehlerfrei gelaufen, wird 0 (null) an das 
            /// aufrufende Programm zurückgegeben.
            /// </summary>
            /// <param name="in_Adresse">Adresse des Sensors, falls 255 übertragen wird,
            /// so bedeutet dies, dass Stationsadresse nicht benötigt wird.</param>
            /// <param name="in_TransmitCode">Code für den abzufragenden Parameter, evtl. mit 
            /// Zusatzvereinbarungen.</param>
            /// <param name="ref_Priority">Priorität der Messwert-Ausgabe, Parameter wird 
            /// bei entsprechendem TransmitCode (&lt;256, Lesen) auf den am Modul 
            /// eingestellten Wert gesetzt.</param>
            /// <param name="ref_FloatValue">Fließkomma-Wert, kann je nach TransmitCode 
            /// gelesen- oder gesetzt werden. Ist der Parameter nicht gesetzt, soll er auf 
            /// null gestellt werden.</param>
            /// <param name="ref_IntegerValue">Übergabe-Integer-Wert, dieser Wert enthält 
            /// z.B. Alarmverzögerungszeiten und Dezimalpunktpositionen. Zusätzlich können 
            /// bei der Übertragung besondere Bedingungen definiert werden, so z.B. wann die Übertragung stammweise erfolgen soll. </param>
            /// <returns>Im Normalfall = 0</returns>
            private unsafe short Transmit(short in_Adresse, EASYBus_Funktion in_TransmitCode, ref short ref_Priority, ref double ref_FloatValue, ref int ref_IntegerValue)
            {
                // Pins the three caller variables so that the native EBTransmit can write its
                // answer straight into them; because they are ref parameters, the module's reply
                // appears in the caller's fields, which is how DoWork reads serial numbers and
                // codes from priv_i32_IntegerValue after each call.
                try
                {
                    // Never returned as -1: the native call either assigns it or throws into the
                    // catch.
                    short i16ResultCode = -1;

                    // Nested fixed statements: each pins one variable, and all three stay pinned
                    // until the innermost call has returned.
                    fixed (short* TransmitPriorityWert = &ref_Priority)
                    {
                        fixed (double* TransmitFloatWert = &ref_FloatValue)
                        {
                            fixed (int* TransmitIntegerWert = &ref_IntegerValue)
                            {
                                // The transmit code is the enum's numeric value narrowed to short;
                                // a value outside the short range would make Convert.ToInt16 throw
                                // and end in the catch.
                                i16ResultCode = EB_Transmit(in_Adresse, Convert.ToInt16(in_TransmitCode), TransmitPriorityWert, TransmitFloatWert, TransmitIntegerWert);
                            }
                        }
                    }
                    // The bus code from the library, 0 or more on success and negative on failure,
                    // is passed on unchanged.
                    return i16ResultCode;
                }
                catch (Exception ex)
                {
                    // Any exception, including a call through an unbound null delegate, is
                    // reported against EASYBus_Kommunikation and turned into -100, so callers
                    // always receive a short code.
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, typeof(EASYBus_Kommunikation), MethodBase.GetCurrentMethod(), ex);
                }
                // -100 is the only code this wrapper makes up itself; every other value comes from
                // the library.
                return -100;
            }

            /// <summary>
            /// Lädt die benötigten DLL-Funktionen für Class EASYBus_VerbindungsEinstellungenSelbsständigErmitteln
            /// </summary>
            private bool LadeDLLFunktionen()
            {
                // Binds four entry points as a chain: each lookup runs only when the previous one
                // succeeded, and true is returned only when all four delegates are bound.
                try
                {
                    // Loading happens only while no handle is held; with a handle already present
                    // the method falls through to the failure path, which is why
                    // InitializeComponents and the end of DoWork unload first.
                    if (priv_DLL_Handle == IntPtr.Zero)
                    {
                        // LoadLibrary, GetProcAddress and FreeLibrary are reached through
                        // EASYBus_Kommunikation; the library is named by file name only.
                        this.priv_DLL_Handle = EASYBus_Kommunikation.LoadLibrary("EASYB32E.DLL");
                        IntPtr procAddress = EASYBus_Kommunikation.GetProcAddress(priv_DLL_Handle, "EBOpenCom");
                        if (procAddress != IntPtr.Zero)
                        {
                            // GetDelegateForFunctionPointer wraps the raw address in the stdcall
                            // delegate type declared for it, so the declared signature has to
                            // match the native export.
                            this.EBOpenCom = ((EASYBus_OpenCom)Marshal.GetDelegateForFunctionPointer(procAddress, typeof(EASYBus_OpenCom)));
                            procAddress = EASYBus_Kommunikation.GetProcAddress(priv_DLL_Handle, "EBCloseCom");
                            if (procAddress != IntPtr.Zero)
                            {
                                this.CloseCom = ((EASYBus_CloseCom)Marshal.GetDelegateForFunctionPointer(procAddress, typeof(EASYBus_CloseCom)));
                                procAddress = EASYBus_Kommunikation.GetProcAddress(priv_DLL_Handle, "EBTransmit");
                                if (procAddress != IntPtr.Zero)
                                {
                                    this.EB_Transmit = ((EASYBus_Transmit)Marshal.GetDelegateForFunctionPointer(procAddress, typeof(EASYBus_Transmit)));


                                    // SetAdditionalDelay is the last entry point of the chain;
                                    // DoWork calls it right after opening the port.
                                    procAddress = EASYBus_Kommunikation.GetProcAddress(priv_DLL_Handle, "SetAdditionalDelay");
                                    if (procAddress != IntPtr.Zero)
                                    {
                                        this.SetAdditionalDelay = (EASYBus_SetAdditionalDelay)(Marshal.GetDelegateForFunctionPointer(procAddress, typeof(EASYBus_SetAdditionalDelay)));
                                        // The only successful exit of this method.
                                        return true;
                                    }
                                }
                            }

                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions during loading are reported and then handled like an entry point
                    // that was not found.
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), ex);
                }
                // Failure path: clearing the handle means the next call starts with a fresh
                // LoadLibrary.
                this.priv_DLL_Handle = IntPtr.Zero;
                this.EntLadeDLLFunktionen();
                // DoWork reads false as a library that cannot be used and skips all bus work,
                // leaving e.Result at NichtInitialisiert.
                return false;
            }

            /// <summary>
            /// Entlädt die DLL-Funktionen für Class EASYBus_VerbindungsEinstellungenSelbsständigErmitteln
            /// </summary>
            private void EntLadeDLLFunktionen()
            {
                // Releases the library only when a handle is held, so the repeated calls from
                // InitializeComponents and DoWork do nothing when nothing is loaded.
                try
                {
                    bool b_ok = false;
                    if (priv_DLL_Handle != IntPtr.Zero)
                    {
                        // FreeLibrary returns false on failure; the delegates and handle are then
                        // left as they were.
                        b_ok = EASYBus_Kommunikation.FreeLibrary(priv_DLL_Handle);
                        if (!b_ok)
                        {
                            Marshal.ThrowExceptionForHR(Marshal.GetLastWin32Error());
                        }
                        else
                        {
                            // The bound delegates are nulled together with the handle, so a later
                            // call through them raises an exception instead of reaching the
                            // released library.
                            this.EBOpenCom = null;
                            this.CloseCom = null;
                            this.EB_Transmit = null;
                            this.priv_DLL_Handle = IntPtr.Zero;
                        }
                    }
                }
                catch (Exception ex)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), ex);
                }
            }

            /// <summary>
            /// Initialisiert komponenten Startwerte, diese Methode wird vor dem Start der Suche aufgerufen
            /// </summary>
            private void InitializeComponents()
            {
                // Prepares a new search: a fresh BackgroundWorker, both flags cleared, port -1,
                // cancel flag cleared and converter NichtInitialisiert, then any library left
                // loaded from an earlier run is released so that LadeDLLFunktionen can load it
                // again.
                this.InitializeBackgroundWorker();
                this.priv_b_ProcessFinished = false;
                this.priv_b_ProcessRunning = false;
                // -1 marks that no port is chosen yet;
                // ErmittleSchnittstellenEinstellungenSelbstständig sets the real number right
                // after this call.
                this.priv_i16_ComPort = -1;
                this.priv_b_ProzessAbrechen = false;
                // The converter value is what Pegelwandler reports until DoWork has stored a
                // result.
                this.priv_PegelWandler = EASYBus_Pegelwandler.NichtInitialisiert;
                this.EntLadeDLLFunktionen();
            }

            /// <summary>
            /// Initialisiert den BackgroundWorker für Class EASYBus_VerbindungsEinstellungenSelbsständigErmitteln
            /// </summary>
            private void InitializeBackgroundWorker()
            {
                // A new worker for every search gets exactly one set of handlers; the three
                // handlers below are the only ones attached to it.
                this.bgw_EASYBus_VerbindungsEinstellungenSelbsständigErmitteln = new BackgroundWorker();
                this.bgw_EASYBus_VerbindungsEinstellungenSelbsständigErmitteln.WorkerReportsProgress = true;
                this.bgw_EASYBus_VerbindungsEinstellungenSelbsständigErmitteln.WorkerSupportsCancellation = true;
                this.bgw_EASYBus_VerbindungsEinstellungenSelbsständigErmitteln.DoWork +=
                    new DoWorkEventHandler(DoWork);
                this.bgw_EASYBus_VerbindungsEinstellungenSelbsständigErmitteln.ProgressChanged +=
                    new ProgressChangedEventHandler(ProgressChanged);
                this.bgw_EASYBus_VerbindungsEinstellungenSelbsständigErmitteln.RunWorkerCompleted +=
                    new RunWorkerCompletedEventHandler(RunWorkerCompleted);
            }

            /// <summary>
            /// Aufgerufen, wenn der Hintergrundprozess Class EASYBus_VerbindungsEinstellungenSelbsständigErmitteln beendet wird
            /// </summary>
            private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
            {
                // Runs after DoWork has returned, also after exceptions DoWork caught itself. It
                // updates both flags for polling callers and then raises evh_SucheAbgeschlossen
                // with empty EventArgs; the detected converter is not handed over and has to be
                // read from Pegelwandler and SindModuleVorhanden.
                priv_b_ProcessRunning = false;
                priv_b_ProcessFinished = true;
                if (priv_evh_SucheAbgeschlossen != null)
                {
                    // BeginInvoke queues the handler on a thread-pool thread, so subscribers have
                    // to move to their UI thread themselves.
                    priv_evh_SucheAbgeschlossen.BeginInvoke(this, new EventArgs(), null, null);
                }
            }

            /// <summary>
            /// Aufgerufen, wenn der Hintergrundprozess für Class EASYBus_VerbindungsEinstellungenSelbsständigErmitteln weiter geht
            /// </summary>
            private void ProgressChanged(object sender, ProgressChangedEventArgs e)
            {
            }

            /// <summary>
            /// Aufgerufen um die Suche abzubrechen
            /// </summary>
            /// <value>Der Wert gibt das Abbruchverhalten an.</value>
            public bool SucheAbbrechen
            {
                set
                {
                    // Write-only: the value is just stored, and InitializeComponents clears it
                    // again at the start of every search.
                    priv_b_ProzessAbrechen = value;
                }
            }

            /// <summary>
            /// Aufgerufen, wenn DoWork gestartet wird
            /// </summary>
            private void DoWork(object sender, DoWorkEventArgs e)
            {
                // Probe sequence on the worker thread. The port is opened with converter
                // EBW_1_2_3_64_240 at 4800 baud; then -29 from the serial read at address 1
                // selects EBW_64E, a usable answer at address 508 selects EB_3000, a usable answer
                // at address 254 selects EB_2000, and anything else keeps EBW_1_2_3_64_240. Every
                // outcome is written both to e.Result and to priv_PegelWandler, so callers see the
                // same value through either.
                priv_b_ProcessRunning = true;
                priv_b_ProcessFinished = false;

                priv_PegelWandler = EASYBus_Pegelwandler.NichtInitialisiert;
                // Start value of the result; it remains only when the library cannot be loaded,
                // because then no later step assigns it.
                e.Result = EASYBus_Pegelwandler.NichtInitialisiert;

                try
                {
                    // DLL Funktionen laden
                    if (LadeDLLFunktionen())
                    {
                        try
                        {
                            // Telegrams can only be sent through an open port, so one converter
                            // setting is assumed for opening; the same value is the fallback
                            // result when no test below matches.
                            priv_PegelWandler = EASYBus_Pegelwandler.EBW_1_2_3_64_240;
                            // Non-negative means open. The same field then takes each telegram's
                            // code in turn, so its meaning changes from step to step; the 750 ms
                            // extra delay set next stays in force for all probe telegrams until it
                            // is put back to 0 before closing.
                            priv_i16_ErrorCode = OpenCom(priv_i16_ComPort, 4800, priv_PegelWandler);
                            // Zusätzliche Wartezeit setzen
                            SetAdditionalDelay(750);
                            // Wenn kein Fehler aufgetreten ist, werden die Module abgefragt
                            if (priv_i16_ErrorCode >= 0)
                            {
                                // All probe telegrams share one try block, so an exception in any
                                // of them yields KonnteNichtErmitteltWerden and still reaches the
                                // close below.
                                try
                                {
                                    // Bus zurücksetzen
                                    Transmit(255, EASYBus_Funktion.Rücksetzen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                    // The broadcast reset to address 255 is not checked; the 200
                                    // ms pause gives the modules time before the first addressed
                                    // telegram.
                                    System.Threading.Thread.Sleep(200);
                                    // Cleared so that the serial-number read does not send a value
                                    // left over from an earlier exchange.
                                    priv_i32_IntegerValue = 0;
                                    // erste Adresse aufrufen
                                    priv_i16_ErrorCode = Transmit(1, EASYBus_Funktion.SerienNummerLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                    // EASYBUS 64E
                                    if (priv_i16_ErrorCode == -29)
                                    {
                                        // -29 from address 1 is taken as the EBW_64E answer, and
                                        // modules count as present.
                                        priv_b_ModuleVorhanden = true;
                                        e.Result = EASYBus_Pegelwandler.EBW_64E;
                                        priv_PegelWandler = EASYBus_Pegelwandler.EBW_64E;
                                    }
                                    else if (priv_i16_ErrorCode != -23)
                                    {
                                        // Any code except -23 at address 1 counts as an answer, so
                                        // ModuleVorhanden becomes true even when the converter
                                        // tests below end in the fallback. SindModuleVorhanden is
                                        // therefore false only when address 1 answers -23 or the
                                        // telegrams were never sent.
                                        priv_b_ModuleVorhanden = true;
                                        // -1 is sent as the integer parameter of the following
                                        // serial read at address 508.
                                        priv_i32_IntegerValue = -1;

                                        // A usable answer from address 508 is what this code takes
                                        // as EB_3000.
                                        priv_i16_ErrorCode = Transmit(508, EASYBus_Funktion.SerienNummerLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);

                                        // Usable means success (0 or more) or one of the listed
                                        // negative codes; for example -24 or -70 select EB_3000,
                                        // while -23 or -30 lead on to the test at address 254.
                                        if ((priv_i16_ErrorCode >= 0) || (priv_i16_ErrorCode == -13) || (priv_i16_ErrorCode == -14) || (priv_i16_ErrorCode == -17) || (priv_i16_ErrorCode == -24) || (priv_i16_ErrorCode == -25) || (priv_i16_ErrorCode == -26) || (priv_i16_ErrorCode == -32) || (priv_i16_ErrorCode == -36) || (priv_i16_ErrorCode == -38) || (priv_i16_ErrorCode == -45) || (priv_i16_ErrorCode == -70) || (priv_i16_ErrorCode == -71))
                                        {
                                            priv_b_ModuleVorhanden = true;
                                            e.Result = EASYBus_Pegelwandler.EB_3000;
                                            priv_PegelWandler = EASYBus_Pegelwandler.EB_3000;
                                        }
                                        else
                                        {
                                            // Programmkennung abfragen
                                            priv_i16_ErrorCode = Transmit(254, EASYBus_Funktion.ProgrammkennungLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                            // At address 254, success or -38 selects EB_2000; any
                                            // other code leaves the converter the port was opened
                                            // with.
                                            if ((priv_i16_ErrorCode >= 0) || (priv_i16_ErrorCode == -38))
                                            {
                                                priv_b_ModuleVorhanden = true;
                                                e.Result = EASYBus_Pegelwandler.EB_2000;
                                                priv_PegelWandler = EASYBus_Pegelwandler.EB_2000;
                                            }
                                            else
                                            {
                                                // None of the three answers matched, so the opening
                                                // converter stands as the result.
                                                e.Result = EASYBus_Pegelwandler.EBW_1_2_3_64_240;
                                                priv_PegelWandler = EASYBus_Pegelwandler.EBW_1_2_3_64_240;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // -23 at address 1 means no module answered; the converter
                                        // result stays at the opening assumption and no modules
                                        // are reported.
                                        priv_b_ModuleVorhanden = false;
                                        e.Result = EASYBus_Pegelwandler.EBW_1_2_3_64_240;
                                        priv_PegelWandler = EASYBus_Pegelwandler.EBW_1_2_3_64_240;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // An exception during the telegrams gives
                                    // KonnteNichtErmitteltWerden; the catch falls through, so the
                                    // delay reset and CloseCom below still run.
                                    e.Result = EASYBus_Pegelwandler.KonnteNichtErmitteltWerden;
                                    priv_PegelWandler = EASYBus_Pegelwandler.KonnteNichtErmitteltWerden;

                                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), ex, false);
                                }
                                // The extra delay is put back to 0 before closing, on the normal
                                // path and after a caught exception alike.
                                SetAdditionalDelay(0);
                                CloseCom();
                            }
                            else
                            {
                                // OpenCom returned a negative code, so no telegram was sent and no
                                // converter could be chosen.
                                e.Result = EASYBus_Pegelwandler.KonnteNichtErmitteltWerden;
                                priv_PegelWandler = EASYBus_Pegelwandler.KonnteNichtErmitteltWerden;
                            }
                        }
                        catch (Exception ex)
                        {
                            // Reached when OpenCom, SetAdditionalDelay or CloseCom throw; the
                            // result then is KonnteNichtErmitteltWerden.
                            e.Result = EASYBus_Pegelwandler.KonnteNichtErmitteltWerden;
                            priv_PegelWandler = EASYBus_Pegelwandler.KonnteNichtErmitteltWerden;

                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), ex, false);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Outermost guard: an exception escaping from the loading step leaves both
                    // outputs at NichtInitialisiert.
                    e.Result = EASYBus_Pegelwandler.NichtInitialisiert;
                    priv_PegelWandler = EASYBus_Pegelwandler.NichtInitialisiert;

                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), ex, false);
                }
                // Releases the library at the end of every run, so the next search starts without
                // a handle and LadeDLLFunktionen can bind the entry points again.
                this.EntLadeDLLFunktionen();
            }

            /// <summary>
            /// Ermittelt vorhandene EASYBus_Module an der gewünschten Schnittstelle.
            /// </summary>
            /// <param name="in_str_SchnittstellenBezeichnung">Die Schnittstellenbezeichnung</param>
            public void ErmittleSchnittstellenEinstellungenSelbstständig(string in_str_SchnittstellenBezeichnung)
            {
                // Public start of a probe: resets all state, takes the port number from a name
                // such as COM4 (Replace strips COM, leaving 4) and starts DoWork on the new
                // worker. It returns at once; the end is signalled through evh_SucheAbgeschlossen
                // or IstDerProzessBeendet.
                this.InitializeComponents();
                // Cleared here because InitializeComponents does not touch it; otherwise the
                // answer of an earlier search would remain visible.
                this.priv_b_ModuleVorhanden = false;
                // A name that is not COM followed by digits makes Convert.ToInt16 throw here, in
                // the caller's thread, before the worker starts.
                priv_i16_ComPort = Convert.ToInt16(in_str_SchnittstellenBezeichnung.Replace("COM", ""));
                // The worker was just created by InitializeComponents, so it is not busy and
                // RunWorkerAsync accepts the start.
                bgw_EASYBus_VerbindungsEinstellungenSelbsständigErmitteln.RunWorkerAsync();
            }

            /// <summary>
            /// Wird aufgerufen, wenn der Hintergundprozess beendet wurde
            /// </summary>
            /// <value>Die Subroutine, die beim Ereigniss ausgelöst werden soll.</value>
            public event EventHandler evh_SucheAbgeschlossen  // Der Name des Ereignisses
            {
                // Subscription without a lock: the current delegate is read, combined with the new
                // handler and stored with Interlocked.CompareExchange only if no other thread
                // changed the field in between; otherwise the loop retries with the value it
                // found.
                add
                {
                    EventHandler evh;
                    EventHandler evhPriv = this.priv_evh_SucheAbgeschlossen;
                    do
                    {
                        evh = evhPriv;
                        // Delegate.Combine returns a new invocation list and leaves the old one
                        // untouched, so a thread that already read the field keeps a consistent
                        // list.
                        EventHandler evhTemp = (EventHandler)System.Delegate.Combine(evh, value);
                        // CompareExchange returns the value that was in the field; if it is not
                        // the one this pass combined from, another thread won and the loop runs
                        // again.
                        evhPriv = System.Threading.Interlocked.CompareExchange(ref this.priv_evh_SucheAbgeschlossen, evhTemp, evh);
                    }
                    while (!ReferenceEquals(evhPriv, evh));
                }
                // Unsubscribe with the same retry loop and Delegate.Remove; removing a handler
                // that is not subscribed leaves the list unchanged, and removing the last one sets
                // the field to null.
                remove
                {
                    EventHandler evh;
                    EventHandler evhPriv = this.priv_evh_SucheAbgeschlossen;
                    do
                    {
                        evh = evhPriv;
                        EventHandler evhTemp = (EventHandler)Delegate.Remove(evh, value);
                        evhPriv = System.Threading.Interlocked.CompareExchange(ref this.priv_evh_SucheAbgeschlossen, evhTemp, evh);
                    }
                    while (!ReferenceEquals(evhPriv, evh));
                }
            }

            /// <summary>
            /// Fragt ab, ob der Prozess noch läuft.
            /// </summary>
            /// <value>Der Wert gibt an, ob der Prozess noch läuft.</value>
            /// <returns>True, wenn der Prozess noch läuft und false wenn nicht.</returns>
            public bool LäuftDerProzessNoch
            {
                // Set true at the start of DoWork and false in RunWorkerCompleted; between the
                // public start call and the first line of DoWork it still reads false.
                get { return this.priv_b_ProcessRunning; }
            }

            /// <summary>
            /// Fragt ab, ob der Prozess beendet ist.
            /// </summary>
            /// <value>Der Wert gibt an, ob der Prozess beendet ist.</value>
            /// <returns>True, wenn der Prozess beendet ist und false wenn nicht.</returns>
            public bool IstDerProzessBeendet
            {
                // True only after RunWorkerCompleted; InitializeComponents and DoWork reset it at
                // the start of each search.
                get { return this.priv_b_ProcessFinished; }
            }

            /// <summary>
            /// Fragt den ermittelten Pegelwandler ab.
            /// </summary>
            /// <value>Der ermittelte Pegelwandler</value>
            public EASYBus_Pegelwandler Pegelwandler
            {
                // Latest converter choice: NichtInitialisiert before and at the start of a search,
                // then the value DoWork settled on.
                get { return priv_PegelWandler; }
            }

            public short ComPortNummer
            {
                // -1 until a search has been started, then the number parsed from the interface
                // name.
                get { return priv_i16_ComPort; }
            }

            /// <summary>
            /// Fragt ab ob Module vorhanden sind
            /// </summary>
            public bool SindModuleVorhanden
            {
                // Meaningful once IstDerProzessBeendet is true, because DoWork sets it from the
                // answer at address 1.
                get { return priv_b_ModuleVorhanden; }
            }

        }

        #endregion  // Klasse EASYBus_VerbindungsEinstellungenSelbsständigErmitteln


        #region Klasse EASYBus_VorhandeneKanäleUndModuleErmitteln

        /// <summary>
        /// In dieser Klasse wird die Verbindung zum Bus ermittelt
        /// </summary>
        public class EASYBus_VorhandeneKanäleUndModuleErmitteln
        {
            #region DLL Importe

            /// <summary>
            /// Dieser Funktionsaufruf oeffnet den COM-Port. Der O.K.-Code zeigt auf die Art der erkannten Schnittstelle. 
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.StdCall)]// dt. aufrufkonvention
            private delegate short EASYBus_OpenCom(short ComPortNummer, short BaudRate, short Pegelwandler);
            /// <summary>
            /// Dieser Funktionsaufruf schliesst den COM-Port und gibt den RAM-Speicher wieder frei. 
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.StdCall)]// dt. aufrufkonvention
            private delegate short EASYBus_CloseCom();
            /// <summary>
            /// Zum Datenaustausch mit einem EASYBus Modul
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.StdCall)]// dt. aufrufkonvention
            private unsafe delegate short EASYBus_Transmit(short Adresse, short TransmitCode, short* Priority, double* FloatValue, int* IntegerValue);
            /// <summary>
            /// Zum Datenaustausch mit einem EASYBus Modul
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.StdCall)]// dt. aufrufkonvention
            private unsafe delegate short EASYBus_TransmitString(short Address, short TransmitCode, short* Priority, byte* String, short* StringLänge);
            /// <summary>
            /// Dieser Funktionaufruf ermittelt den Gerätetypen anhand der Seriennummer
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.StdCall)]// dt. aufrufkonvention
            private unsafe delegate short EASYBus_GetType(int IDNumber, byte* TypeString);
            /// <summary>
            /// Dieser Funktionsaufruf setzt die zusaetzliche Wartezeit.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.StdCall)]// dt. aufrufkonvention
            private delegate int EASYBus_SetAdditionalDelay(int _i32_AdditionalDelay);

            #endregion  // DLL Importe

            #region Variablendeklaration
            /// <summary>
            /// EASYBus DLL Speicher
            /// </summary>
            private IntPtr priv_DLL_Handle;
            /// <summary>
            /// EASYBus DLL Prozedur
            /// </summary>
            private EASYBus_OpenCom EBOpenCom;
            /// <summary>
            /// EASYBus DLL Prozedur
            /// </summary>
            private EASYBus_CloseCom CloseCom;
            /// <summary>
            /// EASYBus DLL Prozedur
            /// </summary>
            private EASYBus_Transmit EB_Transmit;
            /// <summary>
            /// EASYBus DLL Prozedur
            /// </summary>
            private EASYBus_GetType EB_GetType;
            /// <summary>
            /// EASYBus DLL Prozedur
            /// </summary>
            private EASYBus_TransmitString EB_TransmitString;
            /// <summary>
            /// EASYBus DLL Prozedur
            /// </summary>
            private EASYBus_SetAdditionalDelay SetAdditionalDelay;

            /// <summary>
            /// Backgroundworker für Class EASYBus_VorhandeneKanäleUndModuleErmitteln
            /// </summary>
            private BackgroundWorker bgw_EASYBus_VorhandeneKanäleUndModuleErmitteln;
            /// <summary>
            /// Sollen alle 240 Module abgefragt werden oder nicht?
            /// </summary>
            private bool priv_b_SucheAlleModule;
            /// <summary>
            /// Privates Attribut, dass angibt, ob der Prozess beendet ist.
            /// </summary>
            private bool priv_b_ProcessFinished;
            /// <summary>
            /// Privates Attribut, dass angibt, ob der Prozess laeuft.
            /// </summary>
            private bool priv_b_ProcessRunning;
            /// <summary>
            /// Speicher fuer den Fehlercode.
            /// </summary>
            private short priv_i16_ErrorCode;
            /// <summary>
            /// Speicher fuer den BusAdapter
            /// </summary>
            private short priv_i16_ComPort;
            /// <summary>
            /// Speicher fuer den Pegelwandler
            /// </summary>
            private EASYBus_Pegelwandler priv_PegelWandler;
            /// <summary>
            /// Speicher für die Adresse mit der der EASYBus effektiv gearbeitet hat.
            /// </summary>
            private short priv_i16_Adresse;
            /// <summary>
            /// Speicher, ob das Modul ein Logger ist
            /// </summary>
            private bool priv_b_DasModulIstEinLogger;
            /// <summary>
            /// Speicher für den FloatWert.
            /// </summary>
            private double priv_dbl_FloatValue;
            /// <summary>
            /// Sende-Priorität eines EASYBUS Modules
            /// </summary>
            private short priv_i16_Priority;
            /// <summary>
            /// Speicher für den IntegerWert.
            /// </summary>
            private int priv_i32_IntegerValue;
            /// <summary>
            /// Privates Attribut, um den Prozess abzubrechen.
            /// </summary>
            private bool priv_b_ProzessAbrechen;
            /// <summary>
            /// Speicher für die Liste der vorhandenen Kanäle.
            /// </summary>
            private Kanal[] priv_KanalListe;
            /// <summary>
            /// Speicher für die Computerbezeichnung
            /// </summary>
            private string priv_str_ComputerBezeichnung;
            /// <summary>
            /// Speicher für die Schnittstellenbezeichnung
            /// </summary>
            private string priv_str_SchnittstellenBezeichnung;
            /// <summary>
            /// The channel-search class EASYBus_VorhandeneKanäleUndModuleErmitteln opens the port
            /// with a converter the caller already knows, walks bus addresses from 1 upward, and
            /// for each module that answers builds a Kanal, fills it from a fixed series of read
            /// telegrams and reports it through evh_KanalGefunden. This field backs
            /// evh_SucheBeendet, raised once when the worker has completed.
            /// </summary>
            private EventHandler priv_evh_SucheBeendet; 
            /// <summary>
            /// Backing field for evh_KanalGefunden; ProgressChanged reads it once for every Kanal
            /// that DoWork hands over.
            /// </summary>
            private KanalGefundenEventHandler priv_evh_KanalGefunden; 
            #endregion  // Variablendeklaration

            #region DLL Subroutinen

            /// <summary>
            /// Funktion öffnet die COM-Schnittstelle c, wenn dies nicht möglich ist
            /// wird Integer != 0 zurückgeliefert, im Normalfall = 0 
            /// wird der Bus erkannt
            /// </summary>
            private short OpenCom(short ComPortNummer, short BaudRate, EASYBus_Pegelwandler Pegelwandler)
            {
                // Same conversion as in the probe class: the converter enum is passed to EBOpenCom
                // as its numeric value, and a non-negative result means the port is open.
                return EBOpenCom(ComPortNummer, BaudRate, Convert.ToInt16(Pegelwandler));
            }

            /// <summary>
            /// Führt eine Datenübertragung zwischen PC und Sensor aus.
            /// Ist die Übertragung auf dem Bus fehlerfrei gelaufen, wird 0 (null) an das 
            /// aufrufende Programm zurückgegeben.
            /// </summary>
            /// <param name="in_Adresse">Adresse des Sensors, falls 255 übertragen wird,
            /// so bedeutet dies, dass Stationsadresse nicht benötigt wird.</param>
            /// <param name="in_TransmitCode">Code für den abzufragenden Parameter, evtl. mit 
            /// Zusatzvereinbarungen.</param>
            /// <param name="ref_Priority">Priorität der Messwert-Ausgabe, Parameter wird 
            /// bei entsprechendem TransmitCode (&lt;256, Lesen) auf den am Modul 
            /// eingestellten Wert gesetzt.</param>
            /// <param name="ref_FloatValue">Fließkomma-Wert, kann je nach TransmitCode 
            /// gelesen- oder gesetzt werden. Ist der Parameter nicht gesetzt, soll er auf 
            /// null gestellt werden.</param>
            /// <param name="ref_IntegerValue">Übergabe-Integer-Wert, dieser Wert enthält 
            /// z.B. Alarmverzögerungszeiten und Dezimalpunktpositionen. Zusätzlich können 
            /// bei der Übertragung besondere Bedingungen definiert werden, so z.B. wann die Übertragung stammweise erfolgen soll. </param>
            /// <returns>Im Normalfall = 0</returns>
            private unsafe short Transmit(short in_Adresse, EASYBus_Funktion in_TransmitCode, ref short ref_Priority, ref double ref_FloatValue, ref int ref_IntegerValue)
            {
                // Same pinned wrapper as in the probe class: the three ref values are pinned for
                // the native call and exceptions become -100. DoWork relies on the ref parameters
                // to receive each answer in its shared priv_ fields.
                try
                {
                    short i16ResultCode = -1;

                    fixed (short* TransmitPriorityWert = &ref_Priority)
                    {
                        fixed (double* TransmitFloatWert = &ref_FloatValue)
                        {
                            fixed (int* TransmitIntegerWert = &ref_IntegerValue)
                            {
                                // Values returned by the module arrive only through these pinned
                                // pointers; the return value is the bus status code alone.
                                i16ResultCode = EB_Transmit(in_Adresse, Convert.ToInt16(in_TransmitCode), TransmitPriorityWert, TransmitFloatWert, TransmitIntegerWert);
                            }
                        }
                    }
                    return i16ResultCode;
                }
                catch (Exception ex)
                {
                    // The exception is reported and the caller gets -100 instead of an exception.
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, typeof(EASYBus_Kommunikation), MethodBase.GetCurrentMethod(), ex);
                }
                return -100;
            }

            /// <summary>
            /// Ermittelt den Gerätetypen anhand der Seriennummer
            /// </summary>
            /// <param name="in_i32_IDNummer">IDNummer des Gerätes</param>
            /// <param name="out_TypeString">Der Gerätetype in Textform</param>
            public unsafe short EBGetType(int in_i32_IDNummer, out string out_TypeString)
            {
                // Gets the device type text for a serial number: the native GetType fills a
                // 1024-byte buffer and returns the text length, which is returned unchanged while
                // out_TypeString gets the decoded text. A negative length or an exception leaves
                // the text empty.
                short TypeLength = 0;
                string TypeStringValue = "";

                try
                {
                    // The native call receives a pointer to this 1024-byte buffer and writes the
                    // text into it.
                    byte[] TypeAscii = new byte[1024];
                    // Pinning the first element pins the whole array for the duration of the
                    // native call.
                    fixed (byte* TypePointer = &TypeAscii[0])
                    {
                        TypeLength = EB_GetType(in_i32_IDNummer, TypePointer);
                        // Bytes are decoded with UTF7Encoding; for plain letters and digits UTF-7
                        // yields the same characters as ASCII, but a '+' starts an escape sequence
                        // in UTF-7.
                        UTF7Encoding Encoder = new UTF7Encoding();

                        if (TypeLength >= 0)
                        {
                            // Only the reported number of bytes is decoded, e.g. a length of 7
                            // turns the first 7 bytes into the type text; a length above 1024
                            // makes GetString throw into the catch.
                            TypeStringValue = Encoder.GetString(TypeAscii, 0, TypeLength);
                            if (TypeStringValue.Length <= 0)
                            {
                                TypeStringValue = "";
                            }
                        }
                    }                  
                }
                catch (Exception ex)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, typeof(EASYBus_Kommunikation), MethodBase.GetCurrentMethod(), ex);
                }
                // The out parameter is assigned on every path, including after an exception, so
                // callers always receive a string.
                out_TypeString = TypeStringValue;
                // The reported length is passed through; DoWork ignores it and uses only the text.
                return TypeLength;
            }

            /// <summary>
            /// Führt eine Datenübertragung zwischen PC und Sensor aus.
            /// Ist die Übertragung auf dem Bus fehlerfrei gelaufen, wird 0 (null) an das 
            /// aufrufende Programm zurückgegeben.
            /// </summary>
            /// <param name="Address">Adresse des Sensors, falls 255 übertragen wird,
            /// so bedeutet dies, dass Stationsadresse nicht benötigt wird.</param>
            /// <param name="TransmitCode">Code für den abzufragenden Parameter, evtl. mit 
            /// Zusatzvereinbarungen.</param>
            /// <param name="Priority">Priorität der Messwert-Ausgabe, Priority wird 
            /// bei entsprechendem TransmitCode (&lt;256, Lesen) auf den am Modul 
            /// eingestellten Wert gesetzt.</param>
            /// <param name="StringToTransmit">Zu übertragende bzw. gelesene Zeichenkette.</param>
            /// <param name="StringLength">Länge der Zeichenkette.</param>
            private unsafe short TransmitString(short Address, EASYBus_Funktion TransmitCode, ref short Priority, ref string StringToTransmit, ref short StringLength)
            {
                // Sends or fetches text through EBTransmitString. Only two functions are accepted:
                // AnzeigewertSetzen, for which a 1024-byte receive buffer is prepared, and
                // StringSetzen, which sends StringLength − 1 characters of StringToTransmit
                // followed by a zero byte. Any other function returns -38 without a native call.
                try
                {
                    // Pre-set to -38 so that the value matches the early return for functions this
                    // wrapper does not handle.
                    short i16ResultCode = -38;
                    byte[] StringAscii;
                    short i16Index;
                    if (TransmitCode == EASYBus_Funktion.AnzeigewertSetzen)
                    {
                        // For AnzeigewertSetzen the caller's length is ignored; the native call is
                        // told that 1024 bytes are available.
                        StringLength = 1024;
                        StringAscii = new byte[1024];
                    }
                    else if (TransmitCode == EASYBus_Funktion.StringSetzen)
                    {
                        // A length below 1 still needs one byte so that there is an element to
                        // pin; that byte is a single zero.
                        if (StringLength < 1)
                        {
                            StringLength = 1;
                            StringAscii = new byte[StringLength];
                            StringAscii[0] = 0;
                        }
                        else
                        {
                            StringAscii = new byte[StringLength];
                            // Copies StringLength − 1 characters and leaves the last byte 0: with
                            // StringLength 4 and text "abc" the buffer holds 'a', 'b', 'c', 0. The
                            // text needs at least StringLength − 1 characters or Substring throws
                            // into the catch, and each char is cut to one byte, so characters
                            // above 255 lose their high bits.
                            for (i16Index = 0; i16Index < StringLength - 1; i16Index++)
                            {
                                StringAscii[i16Index] = (byte)Convert.ToChar(StringToTransmit.Substring(i16Index, 1));
                            }
                        }
                    }
                    else
                    {
                        // Unsupported function: returns -38 before any buffer is pinned or
                        // telegram sent.
                        return -38;
                    }

                    // Buffer, priority and length are pinned together; the native side may write
                    // back both the priority and the length.
                    fixed (byte* TransmitStringToTransmit = &StringAscii[0])
                    {
                        fixed (short* TransmitPriorityWert = &Priority)
                        {
                            fixed (short* TransmitPStringLength = &StringLength)
                            {
                                i16ResultCode = EB_TransmitString(Address, Convert.ToInt16(TransmitCode), TransmitPriorityWert, TransmitStringToTransmit, TransmitPStringLength);
                                UTF7Encoding Encoder = new UTF7Encoding();

                                // Only a positive native result counts as text received, and it is
                                // then normalised to 0 for the caller; a result of 0 or below sets
                                // the text to null and is returned unchanged.
                                if (i16ResultCode > 0)
                                {
                                    // At most 17 bytes are decoded; with the 1024-byte receive
                                    // buffer the limit is always 17, so longer texts are cut
                                    // before the length trim below.
                                    i16Index = (short)StringAscii.GetLength(0);
                                    if (i16Index > 17)
                                    {
                                        i16Index = 17;
                                    }
                                    StringToTransmit = Encoder.GetString(StringAscii, 0, i16Index);
                                    // The length written back by the library trims the decoded
                                    // text, e.g. a returned length of 5 keeps the first 5
                                    // characters; a returned length beyond the decoded text makes
                                    // Remove throw into the catch, which yields -100.
                                    StringToTransmit = StringToTransmit.Remove(*TransmitPStringLength);
                                    i16ResultCode = 0;
                                }
                                else
                                {
                                    StringToTransmit = null;
                                }
                            }
                        }
                    }

                    return i16ResultCode;
                }
                catch (Exception ex)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, typeof(EASYBus_Kommunikation), MethodBase.GetCurrentMethod(), ex);
                }
                // -100 after any exception, as in Transmit, with StringToTransmit left as it was
                // when the exception occurred.
                return -100;
            }

            /// <summary>
            /// Lädt die benötigten DLL-Funktionen für Class EASYBus_VorhandeneKanäleUndModuleErmitteln
            /// </summary>
            private bool LadeDLLFunktionen()
            {
                // Same chained binding as in the probe class, extended by EBTransmitString and
                // GetType, which the channel search needs for module names and device types; all
                // six must be found for true.
                try
                {
                    // As in the probe class, loading only starts without a held handle; otherwise
                    // the method falls through to the failure path.
                    if (priv_DLL_Handle == IntPtr.Zero)
                    {
                        this.priv_DLL_Handle = EASYBus_Kommunikation.LoadLibrary("EASYB32E.DLL");
                        IntPtr procAddress = EASYBus_Kommunikation.GetProcAddress(priv_DLL_Handle, "EBOpenCom");
                        if (procAddress != IntPtr.Zero)
                        {
                            this.EBOpenCom = ((EASYBus_OpenCom)Marshal.GetDelegateForFunctionPointer(procAddress, typeof(EASYBus_OpenCom)));
                            procAddress = EASYBus_Kommunikation.GetProcAddress(priv_DLL_Handle, "EBCloseCom");
                            if (procAddress != IntPtr.Zero)
                            {
                                this.CloseCom = ((EASYBus_CloseCom)Marshal.GetDelegateForFunctionPointer(procAddress, typeof(EASYBus_CloseCom)));
                                procAddress = EASYBus_Kommunikation.GetProcAddress(priv_DLL_Handle, "EBTransmit");
                                if (procAddress != IntPtr.Zero)
                                {
                                    this.EB_Transmit = ((EASYBus_Transmit)Marshal.GetDelegateForFunctionPointer(procAddress, typeof(EASYBus_Transmit)));
                                    procAddress = EASYBus_Kommunikation.GetProcAddress(priv_DLL_Handle, "EBTransmitString");
                                    if (procAddress != IntPtr.Zero)
                                    {
                                        this.EB_TransmitString = ((EASYBus_TransmitString)(Marshal.GetDelegateForFunctionPointer(procAddress, typeof(EASYBus_TransmitString))));
                                        // The export is named GetType; it has nothing to do with
                                        // object.GetType and is only reached through its address.
                                        procAddress = EASYBus_Kommunikation.GetProcAddress(priv_DLL_Handle, "GetType");
                                        if (procAddress != IntPtr.Zero)
                                        {
                                            this.EB_GetType = ((EASYBus_GetType)(Marshal.GetDelegateForFunctionPointer(procAddress, typeof(EASYBus_GetType))));
                                            procAddress = EASYBus_Kommunikation.GetProcAddress(priv_DLL_Handle, "SetAdditionalDelay");
                                            if (procAddress != IntPtr.Zero)
                                            {
                                                this.SetAdditionalDelay = (EASYBus_SetAdditionalDelay)(Marshal.GetDelegateForFunctionPointer(procAddress, typeof(EASYBus_SetAdditionalDelay)));
                                                // All six delegates are bound; DoWork can open the
                                                // port now.
                                                return true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), ex);
                }
                // Failure path: the handle is cleared so that the next call loads the library
                // anew.
                this.priv_DLL_Handle = IntPtr.Zero;
                this.EntLadeDLLFunktionen();
                return false;
            }

            /// <summary>
            /// Entlädt die DLL-Funktionen für Class EASYBus_VorhandeneKanäleUndModuleErmitteln
            /// </summary>
            private void EntLadeDLLFunktionen()
            {
                // Releases the library and nulls all six delegates together with the handle, but
                // only when FreeLibrary reports success.
                try
                {
                    bool b_ok = false;
                    if (priv_DLL_Handle != IntPtr.Zero)
                    {
                        b_ok = EASYBus_Kommunikation.FreeLibrary(priv_DLL_Handle);
                        if (!b_ok)
                        {
                            Marshal.ThrowExceptionForHR(Marshal.GetLastWin32Error());
                        }
                        else
                        {
                            this.SetAdditionalDelay = null;
                            this.EBOpenCom = null;
                            this.CloseCom = null;
                            this.EB_Transmit = null;
                            this.EB_TransmitString = null;
                            this.EB_GetType = null;
                            this.priv_DLL_Handle = IntPtr.Zero;
                        }
                    }
                }
                catch (Exception ex)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), ex);
                }
            }
            #endregion  // DLL Subroutinen

            #region Methoden

            /// <summary>
            /// Initialisiert komponenten Startwerte, diese Methode wird vor dem Start der Suche aufgerufen
            /// </summary>
            private void InitializeComponents()
            {
                // Prepares a new search: fresh worker, flags cleared, port -1, SucheAlleModule
                // false, converter NichtGewählt, cancel flag cleared, then any loaded library is
                // released. VorhandeneKanäleUndModuleErmitteln overwrites port, converter and
                // SucheAlleModule right after.
                this.InitializeBackgroundWorker();
                this.priv_b_ProcessFinished = false;
                this.priv_b_ProcessRunning = false;
                priv_i16_ComPort = -1;
                this.priv_b_SucheAlleModule = false;
                // NichtGewählt is one of the values DoWork refuses, so a search without a
                // converter ends with KonnteSchnittstelleNichtInitialisieren.
                this.priv_PegelWandler = EASYBus_Pegelwandler.NichtGewählt;
                this.priv_b_ProzessAbrechen = false;
                this.EntLadeDLLFunktionen();
            }

            /// <summary>
            /// Initialisiert den BackgroundWorker für Class EASYBus_VorhandeneKanäleUndModuleErmitteln
            /// </summary>
            private void InitializeBackgroundWorker()
            {
                // A new worker per search with DoWork, ProgressChanged and RunWorkerCompleted
                // attached; DoWork also calls ProgressChanged directly.
                this.bgw_EASYBus_VorhandeneKanäleUndModuleErmitteln = new BackgroundWorker();
                this.bgw_EASYBus_VorhandeneKanäleUndModuleErmitteln.WorkerReportsProgress = true;
                this.bgw_EASYBus_VorhandeneKanäleUndModuleErmitteln.WorkerSupportsCancellation = true;
                this.bgw_EASYBus_VorhandeneKanäleUndModuleErmitteln.DoWork +=
                    new DoWorkEventHandler(DoWork);
                this.bgw_EASYBus_VorhandeneKanäleUndModuleErmitteln.ProgressChanged +=
                    new ProgressChangedEventHandler(ProgressChanged);
                this.bgw_EASYBus_VorhandeneKanäleUndModuleErmitteln.RunWorkerCompleted +=
                    new RunWorkerCompletedEventHandler(RunWorkerCompleted);
            }

            /// <summary>
            /// Aufgerufen, wenn der Hintergrundprozess Class EASYBus_VorhandeneKanäleUndModuleErmitteln beendet wird
            /// </summary>
            private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
            {
                // Marks the end for polling callers and raises evh_SucheBeendet with empty
                // EventArgs. The channels themselves were delivered one at a time through
                // evh_KanalGefunden; e.Result, holding the module count or an error code, is not
                // passed on.
                priv_b_ProcessRunning = false;
                priv_b_ProcessFinished = true;
                if (priv_evh_SucheBeendet != null)
                {
                    // Raised on a thread-pool thread, so the handler can run while
                    // evh_KanalGefunden handlers queued earlier are still running.
                    priv_evh_SucheBeendet.BeginInvoke(this, new EventArgs(), null, null);
                }
            }

            /// <summary>
            /// Aufgerufen, wenn der Hintergrundprozess für Class EASYBus_VorhandeneKanäleUndModuleErmitteln weiter geht
            /// </summary>
            private void ProgressChanged(object sender, ProgressChangedEventArgs e)
            {
                // DoWork calls this directly, so it runs on the worker thread rather than through
                // ReportProgress. Only a Kanal in UserState is forwarded, wrapped with the
                // interface and computer names and raised asynchronously, so handlers may still
                // run while the search has moved on to the next address.
                if (e.UserState != null)
                {
                    // Exact type comparison: an object of a type derived from Kanal would not be
                    // forwarded.
                    if (e.UserState.GetType() == typeof(Kanal))
                    {
                        if (priv_evh_KanalGefunden != null)
                        {
                            priv_evh_KanalGefunden.BeginInvoke(this, new KanalGefundenEventArgs(e.UserState as Kanal, priv_str_SchnittstellenBezeichnung, priv_str_ComputerBezeichnung), null, null);
                        }
                    }
                }
            }

            /// <summary>
            /// Aufgerufen um die Suche abzubrechen
            /// </summary>
            /// <value>Der Wert gibt das Abbruchverhalten an.</value>
            public bool SucheAbbrechen
            {
                set
                {
                    // The address loop checks this flag before each address, so setting it stops
                    // the search after the module being read. DoWork clears it when it starts, so
                    // only a search already running is affected.
                    priv_b_ProzessAbrechen = value;
                }
            }

            /// <summary>
            /// Aufgerufen, wenn DoWork gestartet wird
            /// </summary>
            private void DoWork(object sender, DoWorkEventArgs e)
            {
                // Search sequence on the worker thread: check the converter, load the library,
                // open the port at 4800 baud, broadcast restart and reset, then read address after
                // address until -23, another error, address 240 or SucheAbbrechen ends the walk.
                // e.Result ends as the module count when the walk stops at -23 and as an error
                // value in the other cases.
                priv_b_ProzessAbrechen = false;
                priv_b_ProcessRunning = true;
                priv_b_ProcessFinished = false;
                e.Result = EASYBus_Pegelwandler.NichtInitialisiert;
                // Every search starts from an empty list that grows by one element per module.
                priv_KanalListe = new Kanal[0];

                try
                {
                    // Addresses start at 1; the broadcast address 255 is never asked because the
                    // walk ends at 240.
                    short i16Index = 1;
                    short i16AnzahlDerModule = 0;
                    // These converter values cannot open the port for a search: the unset or
                    // undetermined states, UnbekannterPegelwander, USB_100 and
                    // GRS_3000_3100_3105_3110. For them the result is
                    // KonnteSchnittstelleNichtInitialisieren and no library is loaded.
                    if ((priv_PegelWandler == EASYBus_Pegelwandler.KonnteNichtErmitteltWerden) || (priv_PegelWandler == EASYBus_Pegelwandler.NichtGewählt) || (priv_PegelWandler == EASYBus_Pegelwandler.NichtInitialisiert) || (priv_PegelWandler == EASYBus_Pegelwandler.UnbekannterPegelwander) || (priv_PegelWandler == EASYBus_Pegelwandler.USB_100) || (priv_PegelWandler == EASYBus_Pegelwandler.GRS_3000_3100_3105_3110))
                    {
                        e.Result = Lokalisierung.Lokalisierung.FehlerMeldungen._enum.KonnteSchnittstelleNichtInitialisieren;
                    }
                    else
                    {
                        // DLL Funktionen laden
                        if (LadeDLLFunktionen())
                        {
                            try
                            {
                                // The baud rate is fixed at 4800 in this class, whatever the
                                // caller uses elsewhere.
                                priv_i16_ErrorCode = OpenCom(priv_i16_ComPort, 4800, priv_PegelWandler);
                                // Wenn kein Fehler aufgetreten, werden die Messzellen abgefragt 
                                if (priv_i16_ErrorCode >= 0)
                                {
                                    try
                                    {
                                        // Restart and reset go to the broadcast address 255; their
                                        // codes are ignored, and the 1500 ms pause lets the
                                        // modules come back before the first addressed read.
                                        Transmit(255, EASYBus_Funktion.SensormodulNeustart, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                        Transmit(255, EASYBus_Funktion.Rücksetzen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                        System.Threading.Thread.Sleep(1500);
                                        // -1 is sent as the integer of the AdresseLesen probe
                                        // below.
                                        priv_i32_IntegerValue = -1;
                                        // EB_3000 probes address 4092, every other converter 255;
                                        // in both cases a non-zero code adds 250 ms extra delay
                                        // for the rest of the search.
                                        if (priv_PegelWandler == EASYBus_Pegelwandler.EB_3000)
                                        {
                                            priv_i16_ErrorCode = Transmit(4092, EASYBus_Funktion.AdresseLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                            if (priv_i16_ErrorCode != 0)
                                            {
                                                SetAdditionalDelay(250);
                                            }
                                        }
                                        else
                                        {
                                            priv_i16_ErrorCode = Transmit(255, EASYBus_Funktion.AdresseLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                            if (priv_i16_ErrorCode != 0)
                                            {
                                                SetAdditionalDelay(250);
                                            }
                                        }
                                        // Suche alle Kanäle die auf der Schnittstelle vorhanden sind
                                        while (!priv_b_ProzessAbrechen)
                                        {
                                            // Cleared before each serial read so that a value from
                                            // the previous module is not sent along.
                                            priv_i32_IntegerValue = 0;

                                            // Lese Seriennummer des Gerätes
                                            priv_i16_ErrorCode = Transmit(i16Index, EASYBus_Funktion.SerienNummerLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                            // A successful read is still rejected when any of the
                                            // top four bits of the serial are set; 4026531840 does
                                            // not fit into int, so the test is done in long
                                            // arithmetic on the 32-bit value, and such a reply is
                                            // then handled exactly like -23.
                                            if ((priv_i16_ErrorCode >= 0) && ((priv_i32_IntegerValue & 4026531840) != 0))
                                            {
                                                priv_i16_ErrorCode = -23;
                                            }
                                            // Falls kein Fehlercode, mache dies hier
                                            if (priv_i16_ErrorCode >= 0)
                                            {
                                                // Erhoehe Anzahl Module um 1
                                                i16AnzahlDerModule++;
                                                // The walking index becomes the bus address stored
                                                // in the Kanal.
                                                priv_i16_Adresse = i16Index;
                                                int i32SerialNumber = priv_i32_IntegerValue;
                                                // Starts equal to the serial; for modules with extra
                                                // channels it is replaced below by the value from
                                                // SerienNummerErniedrigen.
                                                int i32MutterModulSerialnummer = priv_i32_IntegerValue;

                                                bool bMessgerät = false;

                                                // Both bits of 150994944 (bits 24 and 27) must be
                                                // set for the branch the code calls bMessgerät.
                                                if ((i32SerialNumber & 150994944) == 150994944)
                                                {
                                                    bMessgerät = true;
                                                }

                                                if (bMessgerät == true)
                                                {
                                                    // For such modules a device-specific read is sent
                                                    // with zero values; when it succeeds and the integer
                                                    // answer is not 1, the integer 1 and the float 0x100
                                                    // (256) are written, the display value is set to
                                                    // zero and the module is restarted.
                                                    priv_i32_IntegerValue = 0;
                                                    priv_dbl_FloatValue = 0;
                                                    // These telegrams go to priv_i16_Adresse, the address
                                                    // of the module just found (i16Index).
                                                    priv_i16_ErrorCode = Transmit(priv_i16_Adresse, EASYBus_Funktion.GerätespezifischeFunktion, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                    if ((priv_i16_ErrorCode >= 0) && (priv_i32_IntegerValue != 0x1))
                                                    {
                                                        priv_i32_IntegerValue = 0x1;
                                                        priv_dbl_FloatValue = 0x100;
                                                        priv_i16_ErrorCode = Transmit(priv_i16_Adresse, EASYBus_Funktion.GerätespezifischeFunktion, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);

                                                        priv_i32_IntegerValue = 0;
                                                        priv_dbl_FloatValue = 0;
                                                        priv_i16_ErrorCode = Transmit(priv_i16_Adresse, EASYBus_Funktion.AnzeigewertSetzen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                        priv_i16_ErrorCode = Transmit(priv_i16_Adresse, EASYBus_Funktion.SensormodulNeustart, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);

                                                        // The codes of the writes and the restart are
                                                        // discarded.
                                                        priv_i16_ErrorCode = 0;

                                                    }
                                                    // Forced to 0 whatever the device-specific exchange
                                                    // returned, so the reads below always run for this
                                                    // module.
                                                    priv_i16_ErrorCode = 0;
                                                }

                                                // prüfen ob es sich bei dem Gerät um ein Logger handelt
                                                if (bMessgerät == false)
                                                {
                                                    // Other modules are asked for their logger state; a
                                                    // code of 0 sets the logger flag, and the code is
                                                    // reset afterwards so the reads go on.
                                                    priv_i16_ErrorCode = Transmit(priv_i16_Adresse, EASYBus_Funktion.LoggerZustandLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                    if (priv_i16_ErrorCode == 0)
                                                    {
                                                        priv_b_DasModulIstEinLogger = true;
                                                    }
                                                    priv_i16_ErrorCode = 0;
                                                }

                                                // Defaults kept when the reads below fail: one
                                                // channel, and enum value 0 for measuring type and
                                                // unit.
                                                short i16AnzahlDerKanäle = 1;
                                                Lokalisierung.Lokalisierung.Messarten._enum emMessart = 0;
                                                Lokalisierung.Lokalisierung.Einheiten._enum emEinheit = 0;

                                                // The integer of the reply decides the count. For
                                                // modules that are not bMessgerät a negative value
                                                // −n means n extra channels: −3 gives 3, the mother
                                                // serial comes from SerienNummerErniedrigen(serial,
                                                // 3), and the count becomes 4; 0 or more gives 1.
                                                // For bMessgerät modules the count is the integer
                                                // plus one, so 7 gives 8.
                                                priv_i16_ErrorCode = Transmit(i16Index, EASYBus_Funktion.AnzahlDerKanälelLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                if (priv_i16_ErrorCode >= 0)
                                                {
                                                    if (!bMessgerät)
                                                    {
                                                        if (priv_i32_IntegerValue < 0)
                                                        {
                                                            i16AnzahlDerKanäle = (short)(-1 * priv_i32_IntegerValue);
                                                            i32MutterModulSerialnummer = EASYBus_Kommunikation.SerienNummerErniedrigen(i32SerialNumber, i16AnzahlDerKanäle);
                                                            i16AnzahlDerKanäle++;
                                                        }
                                                        else
                                                        {
                                                            i16AnzahlDerKanäle = 1;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        i16AnzahlDerKanäle = (short)(priv_i32_IntegerValue + 1);
                                                    }
                                                }
                                                // Array.Resize copies into a new array one element
                                                // longer; the new Kanal is always the last element,
                                                // which is why every later step indexes Length − 1.
                                                Array.Resize<Kanal>(ref priv_KanalListe, priv_KanalListe.Length + 1);
                                                string GeräteTypen = "";

                                                // Device type from the library lookup by serial; it
                                                // is also the fallback name when the module's own
                                                // text cannot be read.
                                                EBGetType(i32SerialNumber, out GeräteTypen);
                                                priv_KanalListe[priv_KanalListe.Length - 1] = new Kanal(i32SerialNumber, i16AnzahlDerKanäle, GeräteTypen);
                                                // The identification string is generated from the
                                                // serial number by EASYBus_Kommunikation.
                                                priv_KanalListe[priv_KanalListe.Length - 1].IdentifikationÄndern(EASYBus_Kommunikation.SerienNummerAlsStringGenerieren(i32SerialNumber));
                                                // Every channel found by the search is marked for
                                                // recording.
                                                priv_KanalListe[priv_KanalListe.Length - 1].VerwendeKanalInAufzeichnung = true;
                                                priv_KanalListe[priv_KanalListe.Length - 1].BusAdresse = Convert.ToInt32(priv_i16_Adresse);
                                                // Smallest cycle comes from
                                                // EASYBus_Systemkonstanten.KleinsteMessrate, while
                                                // the cycle itself defaults to 15 minutes.
                                                priv_KanalListe[priv_KanalListe.Length - 1].KleinsteZyklusZeit = EASYBus_Systemkonstanten.KleinsteMessrate;
                                                // Falls es irgendwie möglich ist, ist die Zeit als 15 Minuten definiert wenn dies nicht möglich ist, wird die kleinste Zeit in den 'KleinsteZyklusZeit' genutzt.
                                                priv_KanalListe[priv_KanalListe.Length - 1].ZyklusZeit = new TimeSpan(0, 15, 0);
                                                // BasisKanal ties the channel to its mother module's
                                                // serial; for single-channel modules that is the
                                                // module's own serial.
                                                priv_KanalListe[priv_KanalListe.Length - 1].BasisKanal = i32MutterModulSerialnummer;
                                                // The display measuring type is only taken when
                                                // Enum.IsDefined confirms the number; an unknown
                                                // number or a failed read leaves the earlier value,
                                                // and the read's code is stored with the value in
                                                // either case.
                                                priv_i16_ErrorCode = Transmit(i16Index, EASYBus_Funktion.AnzeigeMessartLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);

                                                if (priv_i16_ErrorCode >= 0)
                                                {
                                                    // prüfe Messart
                                                    if (Enum.IsDefined(typeof(Lokalisierung.Lokalisierung.Messarten._enum), (long)priv_i32_IntegerValue))
                                                    {
                                                        emMessart = (Lokalisierung.Lokalisierung.Messarten._enum)(long)priv_i32_IntegerValue;
                                                    }
                                                }
                                                // The code goes along with the value, widened by
                                                // Convert.ToInt64, so both are recorded under the
                                                // same UTC time stamp.
                                                priv_KanalListe[priv_KanalListe.Length - 1].WertSetzen(WerteTyp.AnzeigeMessart, DateTime.UtcNow, Convert.ToInt32(emMessart), Convert.ToInt64(priv_i16_ErrorCode), true);

                                                // Unit read follows the same rule: only defined enum
                                                // values replace the default 0.
                                                priv_i16_ErrorCode = Transmit(i16Index, EASYBus_Funktion.AnzeigeEinheitLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);

                                                if (priv_i16_ErrorCode >= 0)
                                                {
                                                    // prüfe Einheit
                                                    if (Enum.IsDefined(typeof(Lokalisierung.Lokalisierung.Einheiten._enum), (long)priv_i32_IntegerValue))
                                                    {
                                                        emEinheit = (Lokalisierung.Lokalisierung.Einheiten._enum)(long)priv_i32_IntegerValue;
                                                    }
                                                }
                                                priv_KanalListe[priv_KanalListe.Length - 1].WertSetzen(WerteTyp.AnzeigeEinheit, DateTime.UtcNow, Convert.ToInt32(emEinheit), Convert.ToInt64(priv_i16_ErrorCode), true);

                                                // The display maximum is stored even on failure,
                                                // together with its code; on success the integer of
                                                // the same reply is the display decimal-point
                                                // position.
                                                priv_i16_ErrorCode = Transmit(i16Index, EASYBus_Funktion.AnzeigeBereichMaxLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                priv_KanalListe[priv_KanalListe.Length - 1].WertSetzen(WerteTyp.AnzeigeBereichMax, DateTime.UtcNow, priv_dbl_FloatValue, Convert.ToInt64(priv_i16_ErrorCode), true);
                                                if (priv_i16_ErrorCode >= 0)
                                                {
                                                    priv_KanalListe[priv_KanalListe.Length - 1].AnzeigeDezimalPunktPosition = (short)priv_i32_IntegerValue;
                                                }
                                                // -38 on the maximum skips the minimum read, and the
                                                // minimum is then recorded with the maximum's float
                                                // and code. Otherwise the minimum is read, and if
                                                // that read fails a display-value read supplies the
                                                // decimal point instead.
                                                if (priv_i16_ErrorCode != -38)
                                                {
                                                    priv_i16_ErrorCode = Transmit(i16Index, EASYBus_Funktion.AnzeigeBereichMinLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                    priv_KanalListe[priv_KanalListe.Length - 1].WertSetzen(WerteTyp.AnzeigeBereichMin, DateTime.UtcNow, priv_dbl_FloatValue, Convert.ToInt64(priv_i16_ErrorCode), true);
                                                    if (priv_i16_ErrorCode >= 0)
                                                    {
                                                        priv_KanalListe[priv_KanalListe.Length - 1].AnzeigeDezimalPunktPosition = (short)priv_i32_IntegerValue;
                                                    }
                                                    else
                                                    {
                                                        priv_i16_ErrorCode = Transmit(i16Index, EASYBus_Funktion.AnzeigewertLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                        if (priv_i16_ErrorCode >= 0)
                                                        {
                                                            priv_KanalListe[priv_KanalListe.Length - 1].AnzeigeDezimalPunktPosition = (short)priv_i32_IntegerValue;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    priv_KanalListe[priv_KanalListe.Length - 1].WertSetzen(WerteTyp.AnzeigeBereichMin, DateTime.UtcNow, priv_dbl_FloatValue, Convert.ToInt64(priv_i16_ErrorCode), true);
                                                }

                                                // emMessart still holds the display type from above,
                                                // so if this read fails or returns an undefined
                                                // number, the display type is stored again as
                                                // measuring-range type; the unit below behaves the
                                                // same way with emEinheit.
                                                priv_i16_ErrorCode = Transmit(i16Index, EASYBus_Funktion.MessBereichMessartLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                if (priv_i16_ErrorCode >= 0)
                                                {
                                                    // prüfe Messart
                                                    if (Enum.IsDefined(typeof(Lokalisierung.Lokalisierung.Messarten._enum), (long)priv_i32_IntegerValue))
                                                    {
                                                        emMessart = (Lokalisierung.Lokalisierung.Messarten._enum)(long)priv_i32_IntegerValue;
                                                    }
                                                }
                                                priv_KanalListe[priv_KanalListe.Length - 1].WertSetzen(WerteTyp.MessBereichMessart, DateTime.UtcNow, Convert.ToInt32(emMessart), Convert.ToInt64(priv_i16_ErrorCode), true);

                                                priv_i16_ErrorCode = Transmit(i16Index, EASYBus_Funktion.MessBereichEinheitLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);

                                                if (priv_i16_ErrorCode >= 0)
                                                {
                                                    // prüfe Einheit
                                                    if (Enum.IsDefined(typeof(Lokalisierung.Lokalisierung.Einheiten._enum), (long)priv_i32_IntegerValue))
                                                    {
                                                        emEinheit = (Lokalisierung.Lokalisierung.Einheiten._enum)(long)priv_i32_IntegerValue;
                                                    }
                                                }
                                                priv_KanalListe[priv_KanalListe.Length - 1].WertSetzen(WerteTyp.MessBereichEinheit, DateTime.UtcNow, Convert.ToInt32(emEinheit), Convert.ToInt64(priv_i16_ErrorCode), true);

                                                // Measuring range follows the display-range pattern:
                                                // maximum with decimal point, and the minimum
                                                // skipped when the maximum answered -38.
                                                priv_i16_ErrorCode = Transmit(i16Index, EASYBus_Funktion.MessBereichMaxLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                priv_KanalListe[priv_KanalListe.Length - 1].WertSetzen(WerteTyp.MessBereichMax, DateTime.UtcNow, priv_dbl_FloatValue, Convert.ToInt64(priv_i16_ErrorCode), true);

                                                if (priv_i16_ErrorCode >= 0)
                                                {
                                                    priv_KanalListe[priv_KanalListe.Length - 1].MessDezimalPunktPosition = (short)priv_i32_IntegerValue;
                                                }
                                                if (priv_i16_ErrorCode != -38)
                                                {
                                                    priv_i16_ErrorCode = Transmit(i16Index, EASYBus_Funktion.MessBereichMinLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                    priv_KanalListe[priv_KanalListe.Length - 1].WertSetzen(WerteTyp.MessBereichMin, DateTime.UtcNow, priv_dbl_FloatValue, Convert.ToInt64(priv_i16_ErrorCode), true);
                                                    if (priv_i16_ErrorCode >= 0)
                                                    {
                                                        priv_KanalListe[priv_KanalListe.Length - 1].MessDezimalPunktPosition = (short)priv_i32_IntegerValue;
                                                    }
                                                }
                                                else
                                                {
                                                    priv_KanalListe[priv_KanalListe.Length - 1].WertSetzen(WerteTyp.MessBereichMin, DateTime.UtcNow, priv_dbl_FloatValue, Convert.ToInt64(priv_i16_ErrorCode), true);
                                                }

                                                // The alarm delay arrives as the integer; -38 here
                                                // also skips both alarm limits, which are then
                                                // stored with the delay reply's float and code.
                                                priv_i16_ErrorCode = Transmit(i16Index, EASYBus_Funktion.AlarmverzögerungLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                priv_KanalListe[priv_KanalListe.Length - 1].WertSetzen(WerteTyp.AlarmVerzögerung, DateTime.UtcNow, priv_i32_IntegerValue, Convert.ToInt64(priv_i16_ErrorCode), true);

                                                if (priv_i16_ErrorCode != -38)
                                                {
                                                    priv_i16_ErrorCode = Transmit(i16Index, EASYBus_Funktion.AlarmMaxGrenzeLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                    priv_KanalListe[priv_KanalListe.Length - 1].WertSetzen(WerteTyp.AlarmMaxGrenze, DateTime.UtcNow, priv_dbl_FloatValue, Convert.ToInt64(priv_i16_ErrorCode), true);

                                                    priv_i16_ErrorCode = Transmit(i16Index, EASYBus_Funktion.AlarmMinGrenzeLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                    priv_KanalListe[priv_KanalListe.Length - 1].WertSetzen(WerteTyp.AlarmMinGrenzeLesen, DateTime.UtcNow, priv_dbl_FloatValue, Convert.ToInt64(priv_i16_ErrorCode), true);
                                                }
                                                else
                                                {
                                                    priv_KanalListe[priv_KanalListe.Length - 1].WertSetzen(WerteTyp.AlarmMaxGrenze, DateTime.UtcNow, priv_dbl_FloatValue, Convert.ToInt64(priv_i16_ErrorCode), true);
                                                    priv_KanalListe[priv_KanalListe.Length - 1].WertSetzen(WerteTyp.AlarmMinGrenzeLesen, DateTime.UtcNow, priv_dbl_FloatValue, Convert.ToInt64(priv_i16_ErrorCode), true);
                                                }


                                                // Reads the module's own text as its name through
                                                // TransmitString; with length 0 and a null string
                                                // the wrapper prepares a 1024-byte buffer and
                                                // returns at most 17 characters.
                                                short i16AnzeigewertSetzen = 0;
                                                string strAnzeigewert = null;
                                                priv_i16_ErrorCode = TransmitString(i16Index, EASYBus_Funktion.AnzeigewertSetzen, ref priv_i16_Priority, ref strAnzeigewert, ref i16AnzeigewertSetzen);
                                                // A negative code falls back to the device type of
                                                // the library lookup.
                                                if (priv_i16_ErrorCode < 0)
                                                {
                                                    strAnzeigewert = priv_KanalListe[priv_KanalListe.Length - 1].GeräteType;
                                                }
                                                // Display name and description name receive the same
                                                // text.
                                                priv_KanalListe[priv_KanalListe.Length - 1].Bezeichner = strAnzeigewert;
                                                priv_KanalListe[priv_KanalListe.Length - 1].BeschreibungName = strAnzeigewert;

                                                // Progress value is 24000 / (240 − modules found):
                                                // 24000 / 239 = 100 after the first module, 24000 /
                                                // 120 = 200 after the 120th. The walk ends at
                                                // address 240, so at most 239 modules are counted
                                                // and the divisor stays at least 1.
                                                int i32Progress = 24000 / (240 - i16AnzahlDerModule);
                                                // The direct call hands the new Kanal to
                                                // ProgressChanged, which raises evh_KanalGefunden
                                                // for it.
                                                ProgressChanged(this, new ProgressChangedEventArgs(i32Progress, priv_KanalListe[priv_KanalListe.Length - 1]));

                                                i16Index++;
                                                // Address 239 is the last one asked; reaching 240
                                                // ends the walk through the cancel flag.
                                                if (i16Index >= 240)
                                                {
                                                    priv_b_ProzessAbrechen = true;
                                                }
                                            }
                                            // Falls der Fehlercode = -23 ist (Modul nicht vorhanden) dann weiter machen, bei allen anderen Fehlercodes wird die Suche abgebrochen.
                                            else if (priv_i16_ErrorCode == -23)
                                            {
                                                // -23 means no module at this address. With
                                                // SucheAlleModule every address up to 239 is tried;
                                                // otherwise the first gap ends the search with the
                                                // module count as result, e.g. modules at 1 and 2
                                                // and none at 3 give 2.
                                                if (priv_b_SucheAlleModule == true)
                                                {
                                                    i16Index++;
                                                    if (i16Index >= 240)
                                                    {
                                                        priv_b_ProzessAbrechen = true;
                                                    }
                                                }
                                                else
                                                {
                                                    e.Result = i16AnzahlDerModule;
                                                    priv_b_ProzessAbrechen = true;
                                                }
                                            }
                                            else
                                            {
                                                // Schnittstelle konnte nicht initialisiert werden!
                                                // oder bis dato sind keine Module am Bus vorhanden
                                                e.Result = priv_i16_ErrorCode;
                                                // Any other code ends the walk, with the code itself
                                                // left in e.Result.
                                                priv_b_ProzessAbrechen = true;
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Exceptions during the walk are reported; the catch falls
                                        // through, so CloseCom still runs.
                                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), ex, false);
                                    }
                                    // The port is closed only on the path where it was opened.
                                    CloseCom();
                                }
                                else
                                {
                                    // Failed open: the generic error, replaced by the open code
                                    // itself when that number is a defined FehlerMeldungen value.
                                    e.Result = Lokalisierung.Lokalisierung.FehlerMeldungen._enum.KonnteSchnittstelleNichtInitialisieren;
                                    if (Enum.IsDefined(typeof(Lokalisierung.Lokalisierung.FehlerMeldungen._enum), (long)priv_i16_ErrorCode))
                                    {
                                        e.Result = (Lokalisierung.Lokalisierung.FehlerMeldungen._enum)(long)priv_i16_ErrorCode;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // An exception around opening or closing the port sets this result
                                // and is reported.
                                e.Result = Lokalisierung.Lokalisierung.FehlerMeldungen.KonnteSchnittstelleNichtInitialisieren;

                                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), ex, false);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Outermost guard: an exception from the converter check or the loading step
                    // gives KonnteNichtErmitteltWerden.
                    e.Result = EASYBus_Pegelwandler.KonnteNichtErmitteltWerden;

                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), ex, false);
                }
                // Releases the library so that every search loads it fresh.
                this.EntLadeDLLFunktionen();
            }

            /// <summary>
            /// Startet die Suche nach den vorhandenen Kanälen und Modulen an der gewünschten Schnittstelle.
            /// </summary>
            /// <param name="in_str_SchnittstellenBezeichnung">Die Schnittstellenbezeichnung</param>
            /// <param name="in_Pegelwandler">Der verwendete Pegelwandler</param>
            /// <param name="in_str_ComputerBezeichnung">Der Computername</param>
            public void VorhandeneKanäleUndModuleErmitteln(string in_str_SchnittstellenBezeichnung, EASYBus_Pegelwandler in_Pegelwandler, string in_str_ComputerBezeichnung, bool in_b_SucheAlleModule = false)
            {
                // Public start of a channel search: resets state, stores the options and the names
                // used in the events, parses the port from a name like COM5 (short.Parse of "5")
                // and starts the worker. It returns at once; modules arrive through
                // evh_KanalGefunden and the end through evh_SucheBeendet.
                this.InitializeComponents();
                // With the default false the search stops at the first unused address; true walks
                // every address up to 239.
                this.priv_b_SucheAlleModule = in_b_SucheAlleModule;
                priv_str_ComputerBezeichnung = in_str_ComputerBezeichnung;
                priv_str_SchnittstellenBezeichnung = in_str_SchnittstellenBezeichnung;
                // A name that is not COM plus digits makes short.Parse throw FormatException here,
                // in the caller's thread, before anything starts.
                priv_i16_ComPort = short.Parse(in_str_SchnittstellenBezeichnung.Replace("COM", ""));
                // The converter has to be known beforehand, for example from the probe class's
                // Pegelwandler; DoWork refuses the undetermined values.
                priv_PegelWandler = in_Pegelwandler;
                bgw_EASYBus_VorhandeneKanäleUndModuleErmitteln.RunWorkerAsync();
            }

            /// <summary>
            /// Wird aufgerufen, wenn der Hintergundprozess beendet wurde
            /// </summary>
            /// <value>Die Subroutine, die beim Ereigniss ausgelöst werden soll.</value>
            public event EventHandler evh_SucheBeendet  // Der Name des Ereignisses
            {
                // Same compare-and-swap subscription as the probe class's event; concurrent
                // subscribers do not lose each other's handlers.
                add
                {
                    EventHandler evh;
                    EventHandler evhPriv = this.priv_evh_SucheBeendet;
                    do
                    {
                        evh = evhPriv;
                        EventHandler evhTemp = (EventHandler)System.Delegate.Combine(evh, value);
                        evhPriv = System.Threading.Interlocked.CompareExchange(ref this.priv_evh_SucheBeendet, evhTemp, evh);
                    }
                    while (!ReferenceEquals(evhPriv, evh));
                }
                // Unsubscribe with the same retry loop; the field becomes null when the last
                // handler is removed.
                remove
                {
                    EventHandler evh;
                    EventHandler evhPriv = this.priv_evh_SucheBeendet;
                    do
                    {
                        evh = evhPriv;
                        EventHandler evhTemp = (EventHandler)Delegate.Remove(evh, value);
                        evhPriv = System.Threading.Interlocked.CompareExchange(ref this.priv_evh_SucheBeendet, evhTemp, evh);
                    }
                    while (!ReferenceEquals(evhPriv, evh));
                }
            }

            /// <summary>
            /// Wird aufgerufen, wenn ein Kanal gefunden 
            /// wurde
            /// </summary>
            /// <value>Die Subroutine, die beim Ereigniss ausgelöst 
            /// werden soll.</value>
            public event KanalGefundenEventHandler evh_KanalGefunden  // Der Name des Ereignisses
            {
                // Handlers get one call per module found, each on a thread-pool thread through
                // BeginInvoke.
                add
                {
                    KanalGefundenEventHandler evh;
                    KanalGefundenEventHandler evhPriv = this.priv_evh_KanalGefunden;
                    do
                    {
                        evh = evhPriv;
                        KanalGefundenEventHandler evhTemp = (KanalGefundenEventHandler)System.Delegate.Combine(evh, value);
                        evhPriv = System.Threading.Interlocked.CompareExchange(ref this.priv_evh_KanalGefunden, evhTemp, evh);
                    }
                    while (!ReferenceEquals(evhPriv, evh));
                }
                // Removes a handler with the same compare-and-swap loop.
                remove
                {
                    KanalGefundenEventHandler evh;
                    KanalGefundenEventHandler evhPriv = this.priv_evh_KanalGefunden;
                    do
                    {
                        evh = evhPriv;
                        KanalGefundenEventHandler evhTemp = (KanalGefundenEventHandler)Delegate.Remove(evh, value);
                        evhPriv = System.Threading.Interlocked.CompareExchange(ref this.priv_evh_KanalGefunden, evhTemp, evh);
                    }
                    while (!ReferenceEquals(evhPriv, evh));
                }
            }
            #endregion  // Methoden
        }
        #endregion  // Klasse EASYBus_VorhandeneKanäleUndModuleErmitteln


        #region Klasse EASYBus_DatenVerbindung

        // diese Klasse ist für die Datenverbindung mit der EASYBus Schnittstelle zuständig
        public class EASYBus_DatenVerbindung
        {
            #region Unterdelegate

            /// <summary>
            /// Dieser Funktionsaufruf oeffnet den COM-Port. Der O.K.-Code zeigt auf die Art der erkannten Schnittstelle. 
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.StdCall)]// dt. aufrufkonvention
            private delegate short EASYBus_OpenCom(short ComPortNummer, short BaudRate, short Pegelwandler);
            /// <summary>
            /// Dieser Funktionsaufruf schliesst den COM-Port und gibt den RAM-Speicher wieder frei. 
            /// </summary>
            private delegate short EASYBus_CloseCom();
            /// <summary>
            /// Dieser Funktionsaufruf ermittelt den eingestellten Wert für die zusätzliche Wartezeit.
            /// </summary>
            private delegate int EASYBus_GetAdditionalDelay();
            /// <summary>
            /// Dieser Funktionsaufruf setzt die zusaetzliche Wartezeit.
            /// </summary>
            private delegate int EASYBus_SetAdditionalDelay(int _i32_AdditionalDelay);
            /// <summary>
            /// Zum Datenaustausch mit einem EASYBus Modul
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.StdCall)]// dt. aufrufkonvention
            private unsafe delegate short EASYBus_Transmit(short Adresse, short TransmitCode, short* Priority, double* FloatValue, int* IntegerValue);
            /// <summary>
            /// Zum Datenaustausch mit einem EASYBus Modul
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.StdCall)]// dt. aufrufkonvention
            private unsafe delegate short EASYBus_TransmitString(short Address, short TransmitCode, short* Priority, byte* String, short* StringLänge);
            /// <summary>
            /// Dieser Funktionaufruf ermittelt den Gerätetypen anhand der Seriennummer
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.StdCall)]// dt. aufrufkonvention
            private unsafe delegate short EASYBus_GetType(int IDNumber, byte* TypeString);
            /// <summary>
            /// Dieser Funktionsaufruf fuehrt die Suche nach vorhandenen Geraeten durch und weist diesen eine Adresse zu.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.StdCall)]// dt. aufrufkonvention
            private delegate short EASYBus_Sysinit(short PlatzHalter);
            /// <summary>
            /// Dieser Funktionsaufruf ermittelt die Seriennummer eines im EASYBus auf dem Standard-Index 1 
            /// angefunkenen Messgeraetes. Bei mehreren im EASYBus angeschlossenen Geraeten muessen 
            /// diese durch aufsteigenden Index (bis zu 30 Geraete koennen angeschlossen werden), nach der 
            /// Erkennung, durch Aufruf einer entsprechenden Funktion, einzeln abgerufen werden. 
            /// Fuer den Index 0 liefert die Funktion EBReadID() die Gesamtanzahl an angeschlossenen 
            /// Geraeten zurueck, Index 1 - 30 kann im EASYBus angeschlossene Geraete einzeln abgefragt 
            /// werden. 
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.StdCall)]// dt. aufrufkonvention
            private delegate int EASYBus_ReadID(short IndexNummer);

            #endregion  // Unterdelegate

            /// <summary>
            /// EASYBus_DatenVerbindung keeps one port open in its worker: after PortSettings and
            /// StartProcessInBackground, DoWork takes BefehlVonExtern commands from the queue one
            /// by one, runs them through the library and raises evh_EASYBusFunktionBeendet with
            /// each result, until ProzessBeenden signals the stop event. On certain bus errors it
            /// closes, unloads and reopens the port by itself. This field is set to false in the
            /// constructor.
            /// </summary>
            private bool privbBefehleSperren;

            /// <summary>
            /// Wird auf True gesetzt, wenn der Port geöffnet ist.
            /// </summary>
            private bool _b_PortGeöffnet;
            // Speicher, dass der Prozess beendet wird.
            private bool priv_b_ProzessBeenden;
            // 01. Privater Event 02. Öffentlicher Event besteht aus 3 Methoden (Hinzufügen, Entfernen und Auslösen, sprich eine Einheit) 03. in einem Event wird immer vom Type des Events gesprochen
            private SchnittstellenStatusGeändertEventHandler priv_evh_SchnittstellenStatusGeändert; 
            /// <summary>
            /// The one worker of this class, created in the constructor through
            /// InitializeComponents; StartProcessInBackground reuses it for every start.
            /// </summary>
            private BackgroundWorker bgw;
            /// <summary>
            /// Privates Attribut, dass angibt, ob der Prozess beendet ist.
            /// </summary>
            private bool priv_b_ProcessFinished;
            /// <summary>
            /// Privates Attribut, dass angibt, ob der Prozess laeuft.
            /// </summary>
            private bool priv_b_ProcessRunning;
            /// <summary>
            /// Speicher fuer die Liste der zu ueberwachenden Kanaele
            /// </summary>
            private System.Collections.Generic.List<Kanal> priv_ListeDerZuÜberwachendenKanäle;
            /// <summary>
            /// Speicher fuer die Liste der abzuarbeitenden Befehle
            /// </summary>
            private System.Collections.Generic.List<BefehlVonExtern> priv_ListeDerAbzuarbeitendenBefehle;
            /// <summary>
            /// Speicher fuer den Fehlercode.
            /// </summary>
            private short priv_i16_ErrorCode;
            /// <summary>
            /// Speicher fuer den ComPort.
            /// </summary>
            private short priv_i16_ComPort;
            /// <summary>
            /// Speicher fuer die Zusätzliche Wartezeit.
            /// </summary>
            private int priv_i32_AdditionalDelay;
            /// <summary>
            /// Speicher fuer die Schnittstellenbezeichnung
            /// </summary>
            private string priv_str_SchnittstellenBezeichnung;
            /// <summary>
            /// Speicher für die Baudrate
            /// </summary>
            private short priv_i16_BaudRate;

            /// <summary>
            /// Speicher für den Pegelwandler
            /// </summary>
            private short priv_i16_PegelWandler;
            /// <summary>
            /// Speicher für die Adresse mit der der EASYBus effektiv gearbeitet hat.
            /// </summary>
            private short priv_i16_Adresse;
            /// <summary>
            /// Speicher, ob das Modul ein Logger ist
            /// </summary>
            private bool priv_b_DasModulIstEinLogger;
            /// <summary>
            /// Speicher für den FloatWert.
            /// </summary>
            private double priv_dbl_FloatValue;
            /// <summary>
            /// Sende-Priorität eines EASYBUS Modules
            /// </summary>
            private short priv_i16_Priority;
            /// <summary>
            /// Speicher für den IntegerWert.
            /// </summary>
            private int priv_i32_IntegerValue;
            /// <summary>
            /// Speicher für den Zeitpunkt zu dem der Verbindungsprozess gestartet wurde.
            /// </summary>
            private DateTime priv_dt_ZeitpunktStart;
            /// <summary>
            /// Speicher für den Zeitpunkt zu dem der Verbindungsprozess beendet wurde.
            /// </summary>
            private DateTime priv_dt_ZeitpunktEnde;
            /// <summary>
            /// Privates Attribut, um den Prozess abzubrechen.
            /// </summary>
            private bool priv_b_ProzessAbrechen;

            /// <summary>
            /// Speicher für die Computerbezeichnung
            /// </summary>
            private string priv_str_ComputerBezeichnung;


            #region DLL Subroutinen

            /// <summary>
            /// Library handle and bound entry points; here each entry point is bound on its own, so
            /// an export that is not found leaves only that one delegate null.
            /// </summary>
            private IntPtr privIntPtrDLLHandle;
            private EASYBus_OpenCom OpenCom;
            private EASYBus_CloseCom CloseCom;
            /// <summary>
            /// Both delay functions are bound; the worker calls SetAdditionalDelay once after every
            /// successful open.
            /// </summary>
            private EASYBus_GetAdditionalDelay GetAdditionalDelay;
            private EASYBus_SetAdditionalDelay SetAdditionalDelay;
            private EASYBus_Transmit EB_Transmit;
            private EASYBus_TransmitString EB_TransmitString;
            private EASYBus_GetType EB_GetType;
            /// <summary>
            /// SysInit and ReadID serve the bus scan that a SerienNummerLesen command to address 0
            /// starts.
            /// </summary>
            private EASYBus_Sysinit SysInit;
            private EASYBus_ReadID ReadID;
            /// <summary>
            /// Ereignis LiveModusKanalGefunden geändert
            /// </summary>
            private KanalGefundenEventHandler priv_evh_KanalGefunden;
            /// <summary>
            /// Statuscode der Schnittstelle.
            /// </summary>
            private Schnittstelle.Status priv_SchnittstellenStatus;
            // 01. Privater Event 02. Öffentlicher Event besteht aus 3 Methoden (Hinzufügen, Entfernen und Auslösen, sprich eine Einheit) 03. in einem Event wird immer vom Type des Events gesprochen
            private EventHandler priv_evh_ProcessFinished; 
            /// <summary>
            /// Raised after a successful open; whether a handler is attached also decides whether
            /// the status becomes Initialisiert.
            /// </summary>
            private EventHandler priv_evh_SchnittstelleErfolgreichGeöffnet; 
            private EventHandler priv_evh_SchnittstelleWurdeEntfernt; 
            private EventHandler priv_evh_SchnittstelleErfolgreichHinzugefügt; 
            /// <summary>
            /// Receives the result of every served command, and also the reply to a command dropped
            /// while the port could not be opened.
            /// </summary>
            private EASYBusFunctionReturnHandler priv_evh_EASYBusFunktionBeendet; 
            /// <summary>
            /// Backing field of evh_MessageOverflow, whose arguments carry a queue length and a
            /// port number.
            /// </summary>
            private EASYBusMessageOverflowReturnHandler priv_evh_MessageOverflow; 
            #endregion

            /// <summary>
            /// Lädt die DLL-Funktionen für Class EASYBus_DatenVerbindung
            /// </summary>
            private void LadeDLLFunktionen()
            {
                // Binds each of the nine entry points independently and reports no result; callers
                // learn whether it worked only from the delegates, which is why DoWork loads
                // whenever OpenCom is null.
                try
                {
                    // Loads only without a held handle; otherwise the method returns without
                    // changing anything.
                    if (privIntPtrDLLHandle == IntPtr.Zero)
                    {
                        this.privIntPtrDLLHandle = EASYBus_Kommunikation.LoadLibrary("EASYB32E.DLL");
                        IntPtr ptrProcAdress = EASYBus_Kommunikation.GetProcAddress(this.privIntPtrDLLHandle, "EBOpenCom");
                        if (ptrProcAdress != IntPtr.Zero)
                        {
                            // Each delegate is only assigned when its export is found; the others
                            // keep their previous value, which is null after an unload.
                            this.OpenCom = (EASYBus_OpenCom)Marshal.GetDelegateForFunctionPointer(ptrProcAdress, typeof(EASYBus_OpenCom));
                        }
                        ptrProcAdress = EASYBus_Kommunikation.GetProcAddress(this.privIntPtrDLLHandle, "EBCloseCom");
                        if (ptrProcAdress != IntPtr.Zero)
                        {
                            this.CloseCom = (EASYBus_CloseCom)Marshal.GetDelegateForFunctionPointer(ptrProcAdress, typeof(EASYBus_CloseCom));
                        }
                        ptrProcAdress = EASYBus_Kommunikation.GetProcAddress(this.privIntPtrDLLHandle, "GetAdditionalDelay");
                        if (ptrProcAdress != IntPtr.Zero)
                        {
                            this.GetAdditionalDelay = (EASYBus_GetAdditionalDelay)Marshal.GetDelegateForFunctionPointer(ptrProcAdress, typeof(EASYBus_GetAdditionalDelay));
                        }
                        ptrProcAdress = EASYBus_Kommunikation.GetProcAddress(this.privIntPtrDLLHandle, "SetAdditionalDelay");
                        if (ptrProcAdress != IntPtr.Zero)
                        {
                            this.SetAdditionalDelay = (EASYBus_SetAdditionalDelay)Marshal.GetDelegateForFunctionPointer(ptrProcAdress, typeof(EASYBus_SetAdditionalDelay));
                        }
                        ptrProcAdress = EASYBus_Kommunikation.GetProcAddress(this.privIntPtrDLLHandle, "EBTransmit");
                        if (ptrProcAdress != IntPtr.Zero)
                        {
                            this.EB_Transmit = (EASYBus_Transmit)Marshal.GetDelegateForFunctionPointer(ptrProcAdress, typeof(EASYBus_Transmit));
                        }
                        ptrProcAdress = EASYBus_Kommunikation.GetProcAddress(this.privIntPtrDLLHandle, "EBTransmitString");
                        if (ptrProcAdress != IntPtr.Zero)
                        {
                            this.EB_TransmitString = (EASYBus_TransmitString)Marshal.GetDelegateForFunctionPointer(ptrProcAdress, typeof(EASYBus_TransmitString));
                        }
                        ptrProcAdress = EASYBus_Kommunikation.GetProcAddress(this.privIntPtrDLLHandle, "GetType");
                        if (ptrProcAdress != IntPtr.Zero)
                        {
                            this.EB_GetType = (EASYBus_GetType)Marshal.GetDelegateForFunctionPointer(ptrProcAdress, typeof(EASYBus_GetType));
                        }
                        ptrProcAdress = EASYBus_Kommunikation.GetProcAddress(this.privIntPtrDLLHandle, "EBSysinit");
                        if (ptrProcAdress != IntPtr.Zero)
                        {
                            this.SysInit = (EASYBus_Sysinit)Marshal.GetDelegateForFunctionPointer(ptrProcAdress, typeof(EASYBus_Sysinit));
                        }
                        ptrProcAdress = EASYBus_Kommunikation.GetProcAddress(this.privIntPtrDLLHandle, "EBReadID");
                        if (ptrProcAdress != IntPtr.Zero)
                        {
                            this.ReadID = (EASYBus_ReadID)Marshal.GetDelegateForFunctionPointer(ptrProcAdress, typeof(EASYBus_ReadID));
                        }
                    }
                }
                catch (Exception ex)
                {
                    // On an exception the handle is cleared so that the next call to this method
                    // starts a fresh LoadLibrary.
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), ex);
                    this.privIntPtrDLLHandle = IntPtr.Zero;
                    EntLadeDLLFunktionen();
                }
            }

            /// <summary>
            /// Entlädt die DLL-Funktionen für Class EASYBus_DatenVerbindung
            /// </summary>
            private void EntLadeDLLFunktionen()
            {
                // Frees the library and nulls all nine delegates, but only when FreeLibrary
                // succeeds; because DoWork tests OpenCom for null, this is what makes its next
                // pass reload the library.
                try
                {
                    bool okay = false;
                    if (privIntPtrDLLHandle != IntPtr.Zero)
                    {
                        okay = EASYBus_Kommunikation.FreeLibrary(privIntPtrDLLHandle);
                        if (!(okay))
                        {
                            Marshal.ThrowExceptionForHR(Marshal.GetLastWin32Error());
                        }
                        else
                        {
                            this.OpenCom = null;
                            this.CloseCom = null;
                            this.GetAdditionalDelay = null;
                            this.SetAdditionalDelay = null;
                            this.EB_Transmit = null;
                            this.EB_TransmitString = null;
                            this.EB_GetType = null;
                            this.SysInit = null;
                            this.ReadID = null;
                            this.privIntPtrDLLHandle = IntPtr.Zero;
                        }
                    }
                }
                catch (Exception ex)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), ex);
                }
            }
            #endregion

            /// <summary>
            /// Wird aufgerufen, wenn sich der Schnittstellenstatus ändert
            /// </summary>
            /// <value>Die Subroutine, die bein Ereigniss ausgelöst werden soll.</value>
            public event SchnittstellenStatusGeändertEventHandler evh_SchnittstellenStatusGeändert  // Der Name des Ereignisses
            {
                // Status handlers are called synchronously from ProgressChanged on the worker
                // thread, so a slow handler holds up the command loop.
                add
                {
                    SchnittstellenStatusGeändertEventHandler evh;
                    SchnittstellenStatusGeändertEventHandler evhPriv = this.priv_evh_SchnittstellenStatusGeändert;
                    do
                    {
                        evh = evhPriv;
                        SchnittstellenStatusGeändertEventHandler evhTemp = (SchnittstellenStatusGeändertEventHandler)System.Delegate.Combine(evh, value);
                        evhPriv = System.Threading.Interlocked.CompareExchange(ref this.priv_evh_SchnittstellenStatusGeändert, evhTemp, evh);
                    }
                    while (!ReferenceEquals(evhPriv, evh));
                }
                // Removes a status handler with the same compare-and-swap loop used by every event
                // in this class.
                remove
                {
                    SchnittstellenStatusGeändertEventHandler evh;
                    SchnittstellenStatusGeändertEventHandler evhPriv = this.priv_evh_SchnittstellenStatusGeändert;
                    do
                    {
                        evh = evhPriv;
                        SchnittstellenStatusGeändertEventHandler evhTemp = (SchnittstellenStatusGeändertEventHandler)Delegate.Remove(evh, value);
                        evhPriv = System.Threading.Interlocked.CompareExchange(ref this.priv_evh_SchnittstellenStatusGeändert, evhTemp, evh);
                    }
                    while (!ReferenceEquals(evhPriv, evh));
                }
            }

            /// <summary>
            /// Wird gesetzt, wenn der Hintergrundprozess beendet werden soll.
            /// </summary>
            private System.Threading.EventWaitHandle priv_evh_ThreadBeenden = new AutoResetEvent(false);
            /// <summary>
            /// Culture captured from the application at construction; the worker copies it into the
            /// global Lokalisierung.Sprache whenever the two differ.
            /// </summary>
            private CultureInfo priv_Sprache = Application.CurrentCulture;

            /// <summary>
            /// Fragt die verwendete Sprache ab oder legt sie fest.
            /// </summary>
            /// <value>Sprache</value>
            /// <returns>Sprache des privaten Attributes.</returns>
            public CultureInfo Sprache
            {
                get { return priv_Sprache; }
                // Setting changes the global Lokalisierung.Sprache at once, on the caller's
                // thread; the command loop re-applies priv_Sprache at the start of every pass, so
                // a different value set elsewhere is overwritten while the worker runs.
                set
                {
                    priv_Sprache = value;
                    Lokalisierung.Lokalisierung.Sprache = priv_Sprache;
                }
            }
            #region Methoden

            /// <summary>
            /// Initialisiert die Instanz der EASYBus-Klasse.
            /// </summary>
            public EASYBus_DatenVerbindung()
            {
                // Creates the worker and the empty lists once; PortSettings must come next,
                // because the -1 values set here make StartProcessInBackground refuse.
                this.InitializeComponents();
                this.privbBefehleSperren = false;
            }

            /// <summary>
            /// Führt eine Datenübertragung zwischen PC und Sensor aus.
            /// Ist die Übertragung auf dem Bus fehlerfrei gelaufen, wird 0 (null) an das 
            /// aufrufende Programm zurückgegeben.
            /// </summary>
            /// <param name="in_Adresse">Adresse des Sensors, falls 255 übertragen wird,
            /// so bedeutet dies, dass Stationsadresse nicht benötigt wird.</param>
            /// <param name="in_TransmitCode">Code für den abzufragenden Parameter, evtl. mit 
            /// Zusatzvereinbarungen.</param>
            /// <param name="ref_Priority">Priorität der Messwert-Ausgabe, Parameter wird 
            /// bei entsprechendem TransmitCode (&lt;256, Lesen) auf den am Modul 
            /// eingestellten Wert gesetzt.</param>
            /// <param name="ref_FloatValue">Fließkomma-Wert, kann je nach TransmitCode 
            /// gelesen- oder gesetzt werden. Ist der Parameter nicht gesetzt, soll er auf 
            /// null gestellt werden.</param>
            /// <param name="ref_IntegerValue">Übergabe-Integer-Wert, dieser Wert enthält 
            /// z.B. Alarmverzögerungszeiten und Dezimalpunktpositionen. Zusätzlich können 
            /// bei der Übertragung besondere Bedingungen definiert werden, so z.B. wann die Übertragung stammweise erfolgen soll. </param>
            /// <returns>Im Normalfall = 0</returns>
            private unsafe short Transmit(short in_Adresse, EASYBus_Funktion in_TransmitCode, ref short ref_Priority, ref double ref_FloatValue, ref int ref_IntegerValue)
            {
                // Same pinned wrapper as in the other classes; DoWork passes different variables
                // in the integer slot, such as the local i32SerialNumber, so the module's reply
                // lands in that variable.
                try
                {
                    short i16ResultCode = -1;

                    fixed (short* TransmitPriorityWert = &ref_Priority)
                    {
                        fixed (double* TransmitFloatWert = &ref_FloatValue)
                        {
                            fixed (int* TransmitIntegerWert = &ref_IntegerValue)
                            {
                                // The enum value is narrowed to short, and the three pinned
                                // pointers receive the module's answer.
                                i16ResultCode = EB_Transmit(in_Adresse, Convert.ToInt16(in_TransmitCode), TransmitPriorityWert, TransmitFloatWert, TransmitIntegerWert);
                            }
                        }
                    }
                    return i16ResultCode;
                }
                catch (Exception ex)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, typeof(EASYBus_Kommunikation), MethodBase.GetCurrentMethod(), ex);
                }
                // -100 after any exception; the command loop then reports it like any other bus
                // code.
                return -100;
            }

            /// <summary>
            /// Führt eine Datenübertragung zwischen PC und Sensor aus.
            /// Ist die Übertragung auf dem Bus fehlerfrei gelaufen, wird 0 (null) an das 
            /// aufrufende Programm zurückgegeben.
            /// </summary>
            /// <param name="Address">Adresse des Sensors, falls 255 übertragen wird,
            /// so bedeutet dies, dass Stationsadresse nicht benötigt wird.</param>
            /// <param name="TransmitCode">Code für den abzufragenden Parameter, evtl. mit 
            /// Zusatzvereinbarungen.</param>
            /// <param name="Priority">Priorität der Messwert-Ausgabe, Priority wird 
            /// bei entsprechendem TransmitCode (&lt;256, Lesen) auf den am Modul 
            /// eingestellten Wert gesetzt.</param>
            /// <param name="StringToTransmit">Zu übertragende bzw. gelesene Zeichenkette.</param>
            /// <param name="StringLength">Länge der Zeichenkette.</param>
            private unsafe short TransmitString(short Address, EASYBus_Funktion TransmitCode, ref short Priority, ref string StringToTransmit, ref short StringLength)
            {
                // Same text transfer as in the channel search; the bus scan uses it with
                // AnzeigewertSetzen to read each module's own name.
                try
                {
                    // Pre-set to -38, the value returned for functions other than
                    // AnzeigewertSetzen and StringSetzen.
                    short i16ResultCode = -38;
                    byte[] StringAscii;
                    short i16Index;
                    if (TransmitCode == EASYBus_Funktion.AnzeigewertSetzen)
                    {
                        StringLength = 1024;
                        StringAscii = new byte[1024];
                    }
                    else if (TransmitCode == EASYBus_Funktion.StringSetzen)
                    {
                        if (StringLength < 1)
                        {
                            StringLength = 1;
                            StringAscii = new byte[StringLength];
                            StringAscii[0] = 0;
                        }
                        else
                        {
                            StringAscii = new byte[StringLength];
                            for (i16Index = 0; i16Index < StringLength - 1; i16Index++)
                            {
                                StringAscii[i16Index] = (byte)Convert.ToChar(StringToTransmit.Substring(i16Index, 1));
                            }
                        }
                    }
                    else
                    {
                        return -38;
                    }

                    fixed (byte* TransmitStringToTransmit = &StringAscii[0])
                    {
                        fixed (short* TransmitPriorityWert = &Priority)
                        {
                            fixed (short* TransmitPStringLength = &StringLength)
                            {
                                i16ResultCode = EB_TransmitString(Address, Convert.ToInt16(TransmitCode), TransmitPriorityWert, TransmitStringToTransmit, TransmitPStringLength);
                                UTF7Encoding Encoder = new UTF7Encoding();

                                // Only a positive native result means text was received; it is
                                // normalised to 0, anything else leaves the text null.
                                if (i16ResultCode > 0)
                                {
                                    i16Index = (short)StringAscii.GetLength(0);
                                    if (i16Index > 17)
                                    {
                                        i16Index = 17;
                                    }
                                    // Decodes at most 17 bytes and then trims to the length the
                                    // library wrote back, e.g. 5 keeps five characters.
                                    StringToTransmit = Encoder.GetString(StringAscii, 0, i16Index);
                                    StringToTransmit = StringToTransmit.Remove(*TransmitPStringLength);
                                    i16ResultCode = 0;
                                }
                                else
                                {
                                    StringToTransmit = null;
                                }
                            }
                        }
                    }

                    return i16ResultCode;
                }
                catch (Exception ex)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, typeof(EASYBus_Kommunikation), MethodBase.GetCurrentMethod(), ex);
                }
                return -100;
            }

            /// <summary>
            /// Ermittelt den Gerätetypen anhand der Seriennummer
            /// </summary>
            /// <param name="in_i32_IDNummer">IDNummer des Gerätes</param>
            /// <param name="out_TypeString">Der Gerätetype in Textform</param>
            public unsafe short EBGetType(int in_i32_IDNummer, out string out_TypeString)
            {
                // Same type lookup as in the channel search; the command loop uses it so that the
                // result event can carry the device type.
                short TypeLength = 0;
                string TypeStringValue = "";
                try
                {
                    byte[] TypeAscii = new byte[1024];
                    fixed (byte* TypePointer = &TypeAscii[0])
                    {
                        TypeLength = EB_GetType(in_i32_IDNummer, TypePointer);
                        UTF7Encoding Encoder = new UTF7Encoding();

                        if (TypeLength >= 0)
                        {
                            // Only the reported number of bytes is decoded from the 1024-byte
                            // buffer.
                            TypeStringValue = Encoder.GetString(TypeAscii, 0, TypeLength);
                            if (TypeStringValue.Length <= 0)
                            {
                                TypeStringValue = "";
                            }
                        }
                    }                  
                }
                catch (Exception ex)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, typeof(EASYBus_Kommunikation), MethodBase.GetCurrentMethod(), ex);
                }
                out_TypeString = TypeStringValue;
                return TypeLength;
            }

            /// <summary>
            /// Wird bei Initialisierung automatisch aufgerufen
            /// </summary>
            private void InitializeComponents()
            {
                // Sets port, baud rate and converter to -1, values StartProcessInBackground
                // refuses, sets the address to 255, creates empty command and channel lists and
                // releases any loaded library.
                this.InitializeBackgroundWorker();
                this.priv_b_ProcessFinished = false;
                this.priv_b_ProcessRunning = false;
                this.priv_i16_ComPort = -1;
                this.priv_i16_BaudRate = -1;
                this.priv_i16_PegelWandler = -1;
                // 255 is also the address reported when a command's lookup by serial finds
                // nothing.
                this.priv_i16_Adresse = 255;

                this.priv_b_ProzessAbrechen = false;
                this.priv_b_ProzessBeenden = false;
                // Channels added by KanalHinzufügen are kept here under the list's own lock.
                this.priv_ListeDerZuÜberwachendenKanäle = new System.Collections.Generic.List<Kanal>();
                // Command queue shared by callers and the worker; every change to it is made under
                // a lock on this list object.
                this.priv_ListeDerAbzuarbeitendenBefehle = new System.Collections.Generic.List<BefehlVonExtern>();
                this.EntLadeDLLFunktionen();
            }

            /// <summary>
            /// Aufgerufen, wenn der Timer zum erneuten Prüfen der Module entfernt wird
            /// </summary>
            private void privsttmrModuleNeuPrüfen_Disposed(object sender, EventArgs e)
            {
                // Only writes a SuccessAudit report with a fixed text.
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(string.Format("privtmrModuleNeuPrüfen Timer Disposed"), this.GetType(), MethodBase.GetCurrentMethod(), System.Diagnostics.EventLogEntryType.SuccessAudit);
            }

            /// <summary>
            /// Wird aufgerufen, wenn ein Kanal gefunden 
            /// wurde
            /// </summary>
            /// <value>Die Subroutine, die beim Ereigniss ausgelöst 
            /// werden soll.</value>
            public event KanalGefundenEventHandler evh_KanalGefunden  // Der Name des Ereignisses
            {
                // Subscribers receive the modules found by the bus scan, one
                // KanalGefundenEventArgs per module, on thread-pool threads.
                add
                {
                    KanalGefundenEventHandler evh;
                    KanalGefundenEventHandler evhPriv = this.priv_evh_KanalGefunden;
                    do
                    {
                        evh = evhPriv;
                        KanalGefundenEventHandler evhTemp = (KanalGefundenEventHandler)System.Delegate.Combine(evh, value);
                        evhPriv = System.Threading.Interlocked.CompareExchange(ref this.priv_evh_KanalGefunden, evhTemp, evh);
                    }
                    while (!ReferenceEquals(evhPriv, evh));
                }
                // Removes a handler with the usual compare-and-swap loop.
                remove
                {
                    KanalGefundenEventHandler evh;
                    KanalGefundenEventHandler evhPriv = this.priv_evh_KanalGefunden;
                    do
                    {
                        evh = evhPriv;
                        KanalGefundenEventHandler evhTemp = (KanalGefundenEventHandler)Delegate.Remove(evh, value);
                        evhPriv = System.Threading.Interlocked.CompareExchange(ref this.priv_evh_KanalGefunden, evhTemp, evh);
                    }
                    while (!ReferenceEquals(evhPriv, evh));
                }
            }

            #region Hintergrundprozess

            /// <summary>
            /// Initialisiert den BackgroundWorker für Class EASYBus_DatenVerbindung
            /// </summary>
            private void InitializeBackgroundWorker()
            {
                // Also hooks Disposed, which only reports; the worker is created once per instance
                // of this class.
                this.bgw = new BackgroundWorker();
                this.bgw.WorkerReportsProgress = true;
                this.bgw.WorkerSupportsCancellation = true;
                this.bgw.DoWork +=
                    new DoWorkEventHandler(DoWork);
                this.bgw.ProgressChanged +=
                    new ProgressChangedEventHandler(ProgressChanged);
                this.bgw.RunWorkerCompleted +=
                    new RunWorkerCompletedEventHandler(RunWorkerCompleted);
                this.bgw.Disposed += new EventHandler(bgw_Disposed);
            }

            /// <summary>
            /// Ereignis wird ausgelöst, wenn eigentlicher Hintergrundprozess vollständig entfernt wird.
            /// </summary>
            void bgw_Disposed(object sender, EventArgs e)
            {
                // Reports a FailureAudit entry when the worker object is disposed.
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(string.Format("Daten Aufzeichnungs Thread Disposed"), this.GetType(), MethodBase.GetCurrentMethod(), System.Diagnostics.EventLogEntryType.FailureAudit);
            }

            /// <summary>
            /// Aufgerufen, wenn der Hintergrundprozess Class EASYBus_DatenVerbindung beendet wird
            /// </summary>
            private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
            {
                // Reports the end, stores the end time used by ÜbertragungsDauer, clears the
                // running flag and forwards the RunWorkerCompletedEventArgs, carrying e.Result and
                // e.Cancelled from DoWork, to evh_ProcessFinished handlers as their EventArgs.
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(string.Format("Daten Aufzeichnungs Thread Beendet"), this.GetType(), MethodBase.GetCurrentMethod(), System.Diagnostics.EventLogEntryType.FailureAudit);
                priv_dt_ZeitpunktEnde = DateTime.Now.ToUniversalTime();
                priv_b_ProcessRunning = false;
                priv_b_ProcessFinished = true;
                if (priv_evh_ProcessFinished != null)
                {
                    priv_evh_ProcessFinished.BeginInvoke(this, e, null, null);
                }
            }

            /// <summary>
            /// Aufgerufen, wenn der Hintergrundprozess für Class EASYBus_DatenVerbindung weiter geht
            /// </summary>
            private void ProgressChanged(object sender, ProgressChangedEventArgs e)
            {
                // DoWork calls this directly with null arguments after each status change, so
                // sender is null and the handlers run synchronously on the worker thread with the
                // current status and the interface name.
                if (priv_evh_SchnittstellenStatusGeändert != null)
                {
                    priv_evh_SchnittstellenStatusGeändert.Invoke(sender, new SchnittstellenStatusGeändertEventArgs(priv_SchnittstellenStatus, priv_str_SchnittstellenBezeichnung, (System.Type)null));
                }
            }
            /// <summary>
            /// Fragt den Schnittstellenstatus des Threads ab.
            /// </summary>
            /// <value>Der Wert gibt das Schnittstellenstatus an.</value>
            /// <returns>Schnittstellenstatus aus der Sicht des Threads.</returns>
            public Schnittstelle.Status SchnittStellenStatus
            {
                // Last status the worker set: SchnittstellenFehler or Vorhanden after a failed
                // open, Initialisiert after a successful open with a subscriber,
                // ModulesearchStarted and ModulesearchCompleted around a scan, Geschlossen after
                // every close.
                get { return priv_SchnittstellenStatus; }
            }

            /// <summary>
            /// Aufgerufen, wenn Daten Aufzeichnung Thread starten soll
            /// </summary>
            private void DoWork(object sender, DoWorkEventArgs e)
            {
                // Connection loop. The outer while(true) opens the port and either serves commands
                // until the stop event or, when opening fails, waits briefly and tries again.
                // Errors that need a reopen leave the inner loop with bNeuInitialisieren set and
                // the outer loop starts over; a stop leaves through the break after closing. The
                // finally closes the port, unloads the library and publishes Geschlossen on every
                // exit.
                try
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(string.Format("EASYBus Thread gestartet: COM{0}", priv_i16_ComPort), this.GetType(), MethodBase.GetCurrentMethod(), System.Diagnostics.EventLogEntryType.SuccessAudit);
                    // -10 is the starting code; if the first open throws before assigning a new
                    // one, the code is still -10 and the loop takes the retry path further down.
                    priv_i16_ErrorCode = -10;

                    // Start time for ÜbertragungsDauer, taken once per run of the worker.
                    priv_dt_ZeitpunktStart = DateTime.Now.ToUniversalTime();
                    // Left only through the break after a regular stop or when an exception
                    // reaches the outer catch.
                    while (true)
                    {
                        try
                        {
                            // The delegates are null after construction and after every unload, so
                            // every pass following an unload reloads the library; the 10 ms pause
                            // follows the load.
                            if (OpenCom == null)
                            {
                                LadeDLLFunktionen();
                                System.Threading.Thread.Sleep(10);
                            }
                            // Opened with the PortSettings values; a result of 0 or more is an
                            // open port and is reported as the EBCode below.
                            priv_i16_ErrorCode = OpenCom(priv_i16_ComPort, priv_i16_BaudRate, priv_i16_PegelWandler);
                            // Open failed: one command is taken from the head of the queue and
                            // answered with the open error, so its sender gets a reply; repeated
                            // failures drain the queue one command per attempt.
                            if ((priv_i16_ErrorCode < 0) || (priv_i16_ErrorCode == -2))
                            {
                                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(string.Format("COM Schnittstelle nicht geöffnet: COM{0}", priv_i16_ComPort), this.GetType(), MethodBase.GetCurrentMethod(), System.Diagnostics.EventLogEntryType.FailureAudit);
                                BefehlVonExtern kBefehl = null;
                                // The queue is only changed under its own lock, as in
                                // BefehlHinzufügen and the removal methods.
                                lock (priv_ListeDerAbzuarbeitendenBefehle)
                                {
                                    if (priv_ListeDerAbzuarbeitendenBefehle.Count > 0)
                                    {
                                        kBefehl = priv_ListeDerAbzuarbeitendenBefehle[0];
                                        priv_ListeDerAbzuarbeitendenBefehle.RemoveAt(0);
                                    }
                                }
                                // The reply to the dropped command carries the open error, zero
                                // float and integer, an empty device type, zero duration and
                                // progress 100.
                                if (kBefehl != null)
                                {
                                    // evh_EASYBusFunktionBeendet is raised without a null check here,
                                    // unlike at the end of a served command. Without a subscriber this
                                    // throws, and the catch below only logs it.
                                    priv_evh_EASYBusFunktionBeendet.BeginInvoke(this, new EASYBusFunctionEventArgs(priv_str_SchnittstellenBezeichnung, kBefehl.Adresse, kBefehl.KanalNummer, "", kBefehl.SerienNummer, EASYBus_Kommunikation.SerienNummerAlsStringGenerieren(Convert.ToInt32(kBefehl.SerienNummer)), kBefehl.EASYBusFunktion, EASYBus_Kommunikation.StandardFehlerCodeErzeugen(priv_i16_ErrorCode, priv_dbl_FloatValue), 0, 0, EASYBus_Kommunikation.StandardStatusCodeErzeugen(0), new System.TimeSpan(0, 0, 0, 0, 0), System.DateTime.Now.ToUniversalTime(), 100, this.GetType()), null, null);
                                }
                                // Status after a failed open: -10 maps to Vorhanden, every other
                                // code to SchnittstellenFehler, and ProgressChanged publishes it
                                // at once.
                                priv_SchnittstellenStatus = Schnittstelle.Status.SchnittstellenFehler;
                                if (priv_i16_ErrorCode == -10)
                                {
                                    priv_SchnittstellenStatus = Schnittstelle.Status.Vorhanden;
                                }
                                ProgressChanged(null, null);

                            }
                        }
                        catch (Exception ex)
                        {
                            // An exception while opening is reported only; the code keeps its last
                            // value, which steers the check below.
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), ex);
                        }
                        // Open succeeded: set up the bus and enter the command loop.
                        if (priv_i16_ErrorCode >= 0)
                        {
                            try
                            {
                                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(string.Format("Schnittstelle geöffnet: COM{0} EBCode: {1}", priv_i16_ComPort, priv_i16_ErrorCode), this.GetType(), MethodBase.GetCurrentMethod(), System.Diagnostics.EventLogEntryType.SuccessAudit);
                                // Sende globalen Reset
                                Transmit(255, EASYBus_Funktion.SensormodulNeustart, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                // Restart and reset are broadcast to 255 and given 500 ms before
                                // the address check.
                                Transmit(255, EASYBus_Funktion.Rücksetzen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                System.Threading.Thread.Sleep(500);
                                // -1 is the integer sent with the AdresseLesen probe.
                                priv_i32_IntegerValue = -1;
                                // Bei einem Fehler wird die Zeit zwischen den Telegrammen vergrößert.
                                if (priv_i16_PegelWandler == 1)
                                {
                                    // Converter value 1 probes address 4092, every other value
                                    // 255; a non-zero answer raises the stored extra delay to 250
                                    // ms, otherwise the delay from PortSettings stays.
                                    priv_i16_ErrorCode = Transmit(4092, EASYBus_Funktion.AdresseLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                    if ((priv_i16_ErrorCode != 0))
                                    {
                                        priv_i32_AdditionalDelay = 250;
                                    }
                                }
                                else
                                {
                                    priv_i16_ErrorCode = Transmit(255, EASYBus_Funktion.AdresseLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                    if ((priv_i16_ErrorCode != 0))
                                    {
                                        priv_i32_AdditionalDelay = 250;
                                    }
                                }
                                // The flag is set once the port is open and cleared on every close
                                // path.
                                _b_PortGeöffnet = true;
                                // Subscribers are told asynchronously, with the DoWork event args
                                // as their EventArgs.
                                if (priv_evh_SchnittstelleErfolgreichGeöffnet != null)
                                {
                                    priv_evh_SchnittstelleErfolgreichGeöffnet.BeginInvoke(this, e, null, null);
                                    // The status becomes Initialisiert only when a handler for
                                    // evh_SchnittstelleErfolgreichGeöffnet is attached; without one it
                                    // keeps its earlier value.
                                    priv_SchnittstellenStatus = Schnittstelle.Status.Initialisiert;
                                }
                                // The delay, from PortSettings or raised to 250 ms, is applied
                                // before the first command.
                                SetAdditionalDelay(priv_i32_AdditionalDelay);
                                // Set only by the error branch that needs a full reopen; tested
                                // right after the loop.
                                bool bNeuInitialisieren = false;
                                // Each pass waits up to 25 ms on the stop event; ProzessBeenden
                                // sets it, and this wait on the AutoResetEvent takes the signal
                                // and ends the loop. An idle pass takes about 100 ms (25 wait, 25
                                // + 25 sleep, 25 sleep), a pass with a command about 50 ms plus
                                // the bus time.
                                while (!(priv_evh_ThreadBeenden.WaitOne(25, false)))
                                {
                                    // Keeps the global language in line with Sprache for the
                                    // localised texts used while commands are served.
                                    if ((Lokalisierung.Lokalisierung.Sprache != priv_Sprache))
                                    {
                                        Lokalisierung.Lokalisierung.Sprache = priv_Sprache;
                                    }
                                    BefehlVonExtern kBefehl = null;
                                    // Dieser Bereich dient dem Einlesen des BefehlVonExterns. Um neue Befehle entgegen zu nehmen, MUSS die Methode BefehlHinzufügen genutzt werden.
                                    if ((priv_ListeDerAbzuarbeitendenBefehle.Count > 0))
                                    {
                                        // Takes the head of the queue under its lock; it is the
                                        // oldest command unless BefehlHinzufügen put a
                                        // display-setting command in front.
                                        lock (priv_ListeDerAbzuarbeitendenBefehle)
                                        {
                                            kBefehl = priv_ListeDerAbzuarbeitendenBefehle[0];
                                            priv_ListeDerAbzuarbeitendenBefehle.RemoveAt(0);
                                        }
                                    }
                                    if ((kBefehl != null))
                                    {
                                        // Per-command state: logger flag cleared, code 0, start
                                        // time for the duration, address 255 until resolved.
                                        priv_b_DasModulIstEinLogger = false;
                                        priv_i16_ErrorCode = 0;
                                        DateTime dt_AbfrageStart = DateTime.Now.ToUniversalTime();
                                        DateTime dt_AbfrageEnde = dt_AbfrageStart;
                                        // The reported channel number starts as the command's and
                                        // may be replaced below when it is negative.
                                        short i16ChannelNummer = kBefehl.KanalNummer;
                                        priv_i16_Adresse = 255;
                                        int i32ResultCode = 0;
                                        double dbl_FloatValue = 0;
                                        int i32IntegerValue = 0;
                                        // Convert.ToInt32 rounds a decimal serial to the nearest
                                        // integer and throws OverflowException outside the int
                                        // range; that exception reaches the catch that closes the
                                        // port and restarts the outer loop.
                                        int i32SerialNumber = Convert.ToInt32(kBefehl.SerienNummer);
                                        string strGeräteType = null;

                                        // Address unknown (below 0 or 255) but serial given: the
                                        // type is looked up and the address asked from the bus
                                        // with a broadcast AdresseLesen carrying the serial. Only
                                        // a reply from 0 to 239 is taken, e.g. a reply of 12 sends
                                        // the command to address 12; otherwise the address stays
                                        // 255.
                                        if (((kBefehl.Adresse < 0) || (kBefehl.Adresse == 255)) && (i32SerialNumber != 0))
                                        {
                                            try
                                            {
                                                // A failing type lookup is reported and ignored; the
                                                // type text then stays null.
                                                EBGetType(i32SerialNumber, out strGeräteType);
                                            }
                                            catch (Exception ex)
                                            {
                                                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), ex, false);
                                            }
                                            // Adresse von Serialnummer holen

                                            priv_i32_IntegerValue = i32SerialNumber;
                                            // The serial goes out as the integer to the broadcast
                                            // address, and the module's address comes back in the
                                            // same integer.
                                            priv_i16_ErrorCode = Transmit(255, EASYBus_Funktion.AdresseLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                            if ((priv_i16_ErrorCode >= 0))
                                            {
                                                if ((priv_i32_IntegerValue >= 0) && (priv_i32_IntegerValue <= 239))
                                                {
                                                    priv_i16_Adresse = Convert.ToInt16(priv_i32_IntegerValue);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // lese gültige Adresse
                                            priv_i16_Adresse = kBefehl.Adresse;
                                            // Address given but serial 0: the serial is read first
                                            // so the event can carry the device type; it lands in
                                            // the local i32SerialNumber through the ref parameter.
                                            if (((kBefehl.EASYBusFunktion != EASYBus_Funktion.SerienNummerLesen) && (i32SerialNumber == 0)))
                                            {
                                                // wenn keine gültige Seriennummer am Anfang mitgegeben wurde, 
                                                // frage diese im ersten Schritt ab, damit der Gerätetype ermittelt werden kann
                                                // und wird als GeräteType im Eregnis abgegeben
                                                priv_i16_ErrorCode = Transmit(priv_i16_Adresse, EASYBus_Funktion.SerienNummerLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref i32SerialNumber);
                                                if ((priv_i16_ErrorCode >= 0))
                                                {
                                                    // Type lookup only after a successful serial read.
                                                    EBGetType(i32SerialNumber, out strGeräteType);
                                                }
                                            }
                                        }
                                        // Only a successful lookup lets the command run; otherwise
                                        // its code is reported as it stands.
                                        if ((priv_i16_ErrorCode >= 0))
                                        {
                                            // AnzeigewertSetzen switches one bit of the module's
                                            // current display value: the value is read, bit 1 <<
                                            // KanalNummer is set when FloatValue is above 0 and
                                            // cleared otherwise, and it is written back only if it
                                            // changed. Example: current 5, channel 3, FloatValue 1
                                            // gives 5 | 8 = 13 and a write; FloatValue 0 gives 5 &
                                            // ~8 = 5 and no write.
                                            if ((kBefehl.EASYBusFunktion == EASYBus_Funktion.AnzeigewertSetzen))
                                            {
                                                // bei setzen des AnzeigeWertes muss der aktuelle AnzeigeWert ausgelesen werden und verodert werden.
                                                priv_i16_ErrorCode = Transmit(priv_i16_Adresse, EASYBus_Funktion.AnzeigewertLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                // The command's integer replaces the one returned by
                                                // the read before any write.
                                                priv_i32_IntegerValue = kBefehl.IntegerValue;
                                                // The display value arrives as a double and is used
                                                // as a bit mask after Convert.ToInt16, which rounds
                                                // and throws for values outside the short range.
                                                int i32Kanaele = System.Convert.ToInt16(priv_dbl_FloatValue);
                                                if (kBefehl.FloatValue > 0)
                                                {
                                                    i32Kanaele = i32Kanaele | Convert.ToInt32((1 << Convert.ToInt16(kBefehl.KanalNummer)));
                                                }
                                                else
                                                {
                                                    i32Kanaele = i32Kanaele & ~Convert.ToInt32((1 << Convert.ToInt16(kBefehl.KanalNummer)));
                                                }
                                                // For this function the end time is taken before the
                                                // optional write.
                                                dt_AbfrageEnde = DateTime.Now.ToUniversalTime();
                                                // An unchanged mask sends nothing and keeps the
                                                // read's code.
                                                if ((priv_dbl_FloatValue != i32Kanaele))
                                                {
                                                    priv_dbl_FloatValue = i32Kanaele;
                                                    priv_i16_ErrorCode = Transmit(priv_i16_Adresse, kBefehl.EASYBusFunktion, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                }
                                            }
                                            else if (((kBefehl.EASYBusFunktion != EASYBus_Funktion.SerienNummerLesen)))
                                            {
                                                // SerienNummerLesen is not sent here; with address 0
                                                // it starts the scan further down.
                                                dt_AbfrageEnde = DateTime.Now.ToUniversalTime();
                                                if ((kBefehl.EASYBusFunktion != EASYBus_Funktion.AlarmVerzögerungSetzen))
                                                {
                                                    priv_i32_IntegerValue = kBefehl.IntegerValue;
                                                    priv_dbl_FloatValue = kBefehl.FloatValue;
                                                }
                                                else
                                                {
                                                    // AlarmVerzögerungSetzen takes its integer from
                                                    // FloatValue; Convert.ToInt32 rounds half to even,
                                                    // so 2.5 becomes 2 and 3.5 becomes 4.
                                                    priv_i32_IntegerValue = System.Convert.ToInt32(kBefehl.FloatValue);
                                                    priv_dbl_FloatValue = kBefehl.FloatValue;
                                                }
                                                // The reply overwrites the shared float and integer
                                                // fields, which are copied into the result locals
                                                // right after.
                                                priv_i16_ErrorCode = Transmit(priv_i16_Adresse, kBefehl.EASYBusFunktion, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                            }
                                            // Results are captured before the status read
                                            // overwrites the shared fields.
                                            if ((priv_i16_ErrorCode >= 0 && kBefehl.EASYBusFunktion != EASYBus_Funktion.SerienNummerLesen))
                                            {
                                                dbl_FloatValue = priv_dbl_FloatValue;
                                                i32IntegerValue = priv_i32_IntegerValue;
                                                // The priority is the value the library wrote back
                                                // with the last telegram; only a non-zero priority
                                                // leads to a system status read whose integer
                                                // becomes the result code.
                                                if (priv_i16_Priority != 0)
                                                {
                                                    //Hole Systemstatus, nachdem der Command abgeschickt ist
                                                    priv_i16_ErrorCode = Transmit(priv_i16_Adresse, EASYBus_Funktion.SystemstatusLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                    if (priv_i16_ErrorCode >= 0)
                                                    {
                                                        i32ResultCode = priv_i32_IntegerValue;
                                                    }
                                                }

                                                // A negative channel number asks the loop to report
                                                // a channel count instead.
                                                if (kBefehl.KanalNummer < 0)
                                                {
                                                    // For bMessgerät-type serials the display maximum n
                                                    // gives √(n + 1), rounded by Convert.ToInt16: n = 15
                                                    // gives 4, n = 7 gives √8 ≈ 2.83, rounded to 3.
                                                    if ((i32SerialNumber & 150994944) == 150994944)
                                                    {
                                                        // der AnzeigeBereichMax enthält die Anzahl der Verwendeten Kanäle
                                                        priv_i16_ErrorCode = Transmit(priv_i16_Adresse, EASYBus_Funktion.AnzeigeBereichMaxLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                        if (priv_i16_ErrorCode >= 0)
                                                        {
                                                            i16ChannelNummer = Convert.ToInt16(Math.Sqrt(priv_dbl_FloatValue + 1));
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // der Integerwert enthält die Anzahl der Verwendeten Kanäle (negativ) -1
                                                        priv_i16_ErrorCode = Transmit(priv_i16_Adresse, EASYBus_Funktion.AnzahlDerKanälelLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                        // ErrorCode is the public property over
                                                        // priv_i16_ErrorCode, so this tests the reply just
                                                        // stored. A non-negative integer gives 1 channel, a
                                                        // negative one |v| + 1, e.g. −3 gives 4; -38 also
                                                        // gives 1 and clears the error.
                                                        if ((ErrorCode >= 0))
                                                        {
                                                            if ((priv_i32_IntegerValue >= 0))
                                                            {
                                                                i16ChannelNummer = 1;
                                                            }
                                                            else
                                                            {
                                                                i16ChannelNummer = Convert.ToInt16(Math.Abs(priv_i32_IntegerValue) + 1);
                                                            }
                                                        }
                                                        else if ((ErrorCode == -38))
                                                        {
                                                            i16ChannelNummer = 1;
                                                            priv_i16_ErrorCode = 0;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // Aufgrund eines Fehler wird die Schnittstelle geschlossen und neu initialisiert
                                        if ((priv_i16_ErrorCode == -2) || (priv_i16_ErrorCode == -3) || (priv_i16_ErrorCode == -10) || (priv_i16_ErrorCode == -21) || (priv_i16_ErrorCode == -27) || (priv_i16_ErrorCode == -22) || (priv_i16_ErrorCode == -62))
                                        {
                                            // These codes make the loop close the port. Only when
                                            // closing itself fails (a negative code, or -62 from
                                            // an exception) is the library unloaded and the loop
                                            // left for a full reopen; a non-negative close result
                                            // replaces the code reported below and the loop
                                            // continues.
                                            try
                                            {
                                                priv_i16_ErrorCode = CloseCom();
                                                priv_SchnittstellenStatus = Schnittstelle.Status.Geschlossen;
                                            }
                                            catch
                                            {
                                                // Fehler ignorieren, weil die Methode ggf. gleich noch mal aufgerufen wird.
                                                priv_i16_ErrorCode = -62;
                                            }
                                            if ((priv_i16_ErrorCode < 0))
                                            {
                                                // Unloading nulls OpenCom, so the outer loop reloads
                                                // the library before reopening.
                                                EntLadeDLLFunktionen();
                                                // Die Schnittstelle wird neu geöffnet.
                                                bNeuInitialisieren = true;
                                                break;
                                            }
                                        }
                                        // The rest of the handling, the bus scan included, only
                                        // runs when a handler is attached to
                                        // evh_EASYBusFunktionBeendet.
                                        if ((priv_evh_EASYBusFunktionBeendet != null))
                                        {
                                            // The duration covers lookup, telegrams and status
                                            // read of this command.
                                            TimeSpan dt_Differenz = DateTime.Now.ToUniversalTime() - dt_AbfrageStart;
                                            bool Verarbeiten = true;
                                            // kommt eine SerialNummernAbfrage zurück, soll eine Scan über alle Kanäle durchgeführt werden
                                            if ((kBefehl.EASYBusFunktion == EASYBus_Funktion.SerienNummerLesen && kBefehl.Adresse == 0))
                                            {
                                                // A SerienNummerLesen command to address 0 produces
                                                // no result event of its own; it scans the bus and
                                                // reports the modules through evh_KanalGefunden
                                                // instead.
                                                Verarbeiten = false;
                                                // Holen alle Serialnummern und GeräteDaten die am Bus vorhanden sind
                                                if ((priv_i16_Adresse == 0))
                                                {
                                                    // A probe decides whether anything answers at
                                                    // address 0: converters other than 1 read the
                                                    // display value there, converter 1 sends
                                                    // AdresseLesen with the integer 0x0FFFFFFF. Any code
                                                    // except -23 starts the scan.
                                                    if ((priv_i16_PegelWandler != 1))
                                                    {
                                                        priv_i16_ErrorCode = Transmit(0, EASYBus_Funktion.AnzeigewertLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                    }
                                                    else
                                                    {
                                                        priv_i32_IntegerValue = 0x0FFFFFFF;
                                                        priv_i16_ErrorCode = Transmit(priv_i16_Adresse, EASYBus_Funktion.AdresseLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                    }
                                                    if (priv_i16_ErrorCode != -23)
                                                    {
                                                        // ModulesearchStarted is published synchronously
                                                        // before SysInit runs.
                                                        priv_SchnittstellenStatus = Schnittstelle.Status.ModulesearchStarted;
                                                        ProgressChanged(null, null);
                                                        try
                                                        {
                                                            // SysInit is given address 0 and returns the number
                                                            // of modules found, e.g. 3; zero or below skips the
                                                            // scan.
                                                            priv_i16_ErrorCode = SysInit(priv_i16_Adresse);
                                                            if ((priv_i16_ErrorCode > 0))
                                                            {
                                                                short i16AnzahlDerGefundeneModule = priv_i16_ErrorCode;
                                                                short i16NeueAdresse = 0;
                                                                short i16Index = 0;
                                                                // All serials are collected through ReadID for
                                                                // indices 0 to count − 1 before any telegram to a
                                                                // single module is sent.
                                                                int[] il_ReadIDListe = new int[i16AnzahlDerGefundeneModule];
                                                                for (i16Index = 0; i16Index < i16AnzahlDerGefundeneModule; i16Index++)
                                                                {
                                                                    il_ReadIDListe[i16Index] = ReadID(i16Index);
                                                                }
                                                                foreach (int SerialValue in il_ReadIDListe)
                                                                {
                                                                    i32SerialNumber = SerialValue;
                                                                    // Serials with any of the top four bits set get
                                                                    // AdresseZuweisen at 251 and are skipped: the
                                                                    // working values are zeroed and the code set to -23,
                                                                    // so the module block below does not run.
                                                                    if (((SerialValue) & 4026531840) > 0)
                                                                    {
                                                                        priv_i16_ErrorCode = Transmit(251, EASYBus_Funktion.AdresseZuweisen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref i32SerialNumber);
                                                                        i32SerialNumber = 0;
                                                                        i16ChannelNummer = 0;
                                                                        priv_i32_IntegerValue = 0;
                                                                        priv_dbl_FloatValue = 0;
                                                                        priv_i16_Priority = 0;
                                                                        priv_i16_ErrorCode = -23;
                                                                    }
                                                                    else
                                                                    {
                                                                        // Looks for a free address after the last one used:
                                                                        // each candidate is probed with AnzeigewertLesen,
                                                                        // and -23 means free. i16NeueAdresse is kept across
                                                                        // serials, so with modules answering at 1 and 2 the
                                                                        // first free address is 3, and the next module's
                                                                        // search starts at 4.
                                                                        do
                                                                        {
                                                                            i16NeueAdresse++;
                                                                            priv_i16_ErrorCode = Transmit(i16NeueAdresse, EASYBus_Funktion.AnzeigewertLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                                        } while ((priv_i16_ErrorCode != -23) && (i16NeueAdresse <= 239));
                                                                        // No free address up to 239 ends the whole foreach,
                                                                        // leaving the remaining serials unassigned.
                                                                        if ((i16NeueAdresse > 239))
                                                                        {
                                                                            // keine freie Adresse gefunden, die Schleife wird also beendet
                                                                            break;
                                                                        }
                                                                        // SYSInit zeigt Adresse 0, es geht aber eine andere Adresse, also auf die neut ermittelte 
                                                                        // setzen und Abfrage wiederholen
                                                                        priv_i16_ErrorCode = Transmit(i16NeueAdresse, EASYBus_Funktion.AdresseZuweisen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref i32SerialNumber);
                                                                        // The serial was passed by ref to AdresseZuweisen;
                                                                        // the 100 ms pause follows the assignment before the
                                                                        // address is probed again.
                                                                        System.Threading.Thread.Sleep(100);
                                                                        // ermittelte adresse solange abfragen wie die GerätetypId noch nicht da ist.
                                                                        if ((priv_i16_PegelWandler == 1))
                                                                        {
                                                                            // Converter 1 only: if the new address still answers
                                                                            // -23, channels 1 to 15 are tried through a
                                                                            // device-specific external function addressed as
                                                                            // (channel << 8) | 252, which is 508 for channel 1
                                                                            // and 4092 for channel 15; the float and integer
                                                                            // values in this sequence are fixed numbers.
                                                                            priv_i16_ErrorCode = Transmit(i16NeueAdresse, EASYBus_Funktion.AnzeigewertLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                                            // dann schließe die Physik
                                                                            if ((priv_i16_ErrorCode == -23))
                                                                            {
                                                                                bool bBreak = false;
                                                                                short i16ChannelNr = 0;
                                                                                short i16SetFunktion = 0;
                                                                                for (i16ChannelNr = 1; i16ChannelNr <= 15; i16ChannelNr++)
                                                                                {
                                                                                    i16SetFunktion = (short)((i16ChannelNr << 8) | 252);
                                                                                    priv_dbl_FloatValue = 74775;
                                                                                    priv_i32_IntegerValue = i16NeueAdresse;
                                                                                    // Each channel attempt is followed by a probe of the
                                                                                    // new address; a reply other than -23 ends the
                                                                                    // channel loop after the steps below.
                                                                                    priv_i16_ErrorCode = Transmit(i16SetFunktion, EASYBus_Funktion.GerätespezifischeExterneFunktion, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                                                    priv_i16_ErrorCode = Transmit(i16NeueAdresse, EASYBus_Funktion.AnzeigewertLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                                                    if ((priv_i16_ErrorCode != -23))
                                                                                    {
                                                                                        bBreak = true;
                                                                                        priv_i32_IntegerValue = 0;
                                                                                        short i16PointsReadFromIDChannel = 0;
                                                                                        // Reads up to 20 points, each with float 9216 plus
                                                                                        // the point index, until the integer reply is 255;
                                                                                        // then one closing write with 74752 plus that index
                                                                                        // and the new address is sent.
                                                                                        while ((priv_i32_IntegerValue != 255))
                                                                                        {
                                                                                            priv_dbl_FloatValue = 9216 + i16PointsReadFromIDChannel;
                                                                                            priv_i16_ErrorCode = Transmit(i16SetFunktion, EASYBus_Funktion.GerätespezifischeExterneFunktion, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                                                            if ((priv_i32_IntegerValue == 255))
                                                                                            {
                                                                                                priv_dbl_FloatValue = 74752 + i16PointsReadFromIDChannel;
                                                                                                priv_i32_IntegerValue = i16NeueAdresse;
                                                                                                priv_i16_ErrorCode = Transmit(i16SetFunktion, EASYBus_Funktion.GerätespezifischeExterneFunktion, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                                                                break;
                                                                                            }
                                                                                            i16PointsReadFromIDChannel++;
                                                                                            if ((i16PointsReadFromIDChannel >= 20))
                                                                                            {
                                                                                                break;
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                    // Sent after every channel attempt, answered or not,
                                                                                    // with integer 0xFF.
                                                                                    priv_dbl_FloatValue = 74775;
                                                                                    priv_i32_IntegerValue = Convert.ToInt32(0x00FF);
                                                                                    priv_i16_ErrorCode = Transmit(i16SetFunktion, EASYBus_Funktion.GerätespezifischeExterneFunktion, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                                                    if ((bBreak))
                                                                                    {
                                                                                        break;
                                                                                    }
                                                                                }
                                                                            }
                                                                        }

                                                                        // A successful assignment: the module is examined at
                                                                        // its new address.
                                                                        if ((priv_i16_ErrorCode >= 0))
                                                                        {
                                                                            // die Kanäle haben keine GerätsDaten, nur die MutterKanäle
                                                                            // die Messgeräte und Logger werden nun genauer evaluiert und verarbeitet
                                                                            // der MutterKanal bekommt die ErstellerSeriennummer auch mit.
                                                                            // für der EASYBus3000 (Stick) wird diese Seriennummer die Kanalnummer 0 (Null) sein, 
                                                                            // bei allen anderen Geräten die Kanalnummer -1

                                                                            i32SerialNumber = SerialValue;
                                                                            // i32SerialNumber was just restored from SerialValue
                                                                            // because AdresseZuweisen received it by ref and
                                                                            // could write into it.
                                                                            bool bMessgerät = false;
                                                                            if ((i32SerialNumber & 150994944) == 150994944)
                                                                            {
                                                                                bMessgerät = true;
                                                                            }
                                                                            // From here every telegram for this module goes to
                                                                            // the new address.
                                                                            priv_i16_Adresse = i16NeueAdresse;
                                                                            if ((bMessgerät == true))
                                                                            {
                                                                                // Same device-specific handling as in the channel
                                                                                // search: write 1 and 256 when the reply is not 1,
                                                                                // zero the display value, restart the module, then
                                                                                // force the code to 0.
                                                                                priv_i32_IntegerValue = 0;
                                                                                priv_dbl_FloatValue = 0;
                                                                                priv_i16_ErrorCode = Transmit(priv_i16_Adresse, EASYBus_Funktion.GerätespezifischeFunktion, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                                                if ((priv_i16_ErrorCode >= 0 && priv_i32_IntegerValue != 0x1))
                                                                                {
                                                                                    priv_i32_IntegerValue = 0x1;
                                                                                    priv_dbl_FloatValue = 0x100;
                                                                                    priv_i16_ErrorCode = Transmit(priv_i16_Adresse, EASYBus_Funktion.GerätespezifischeFunktion, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);

                                                                                    priv_i32_IntegerValue = 0;
                                                                                    priv_dbl_FloatValue = 0;
                                                                                    priv_i16_ErrorCode = Transmit(priv_i16_Adresse, EASYBus_Funktion.AnzeigewertSetzen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                                                    priv_i16_ErrorCode = Transmit(priv_i16_Adresse, EASYBus_Funktion.SensormodulNeustart, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                                                    priv_i16_ErrorCode = 0;

                                                                                }
                                                                                priv_i16_ErrorCode = 0;
                                                                            }
                                                                            // prüfen ob es sich bei dem Gerät um ein Logger handelt
                                                                            if ((bMessgerät == false))
                                                                            {
                                                                                // Logger check as in the channel search; its code is
                                                                                // discarded afterwards.
                                                                                priv_i16_ErrorCode = Transmit(priv_i16_Adresse, EASYBus_Funktion.LoggerZustandLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                                                if ((priv_i16_ErrorCode == 0))
                                                                                {
                                                                                    priv_b_DasModulIstEinLogger = true;
                                                                                }
                                                                                priv_i16_ErrorCode = 0;
                                                                            }

                                                                            // Falls Adresse == 0 und Seriennummer == 0, mache dies hier
                                                                            if ((kBefehl.Adresse == 0) && (kBefehl.SerienNummer == 0))
                                                                            {
                                                                                // A Kanal is built only when the scan command had
                                                                                // serial 0 as well as address 0.
                                                                                int i32MutterModulSerialnummer = i32SerialNumber;
                                                                                short i16AnzahlDerKanäle = 1;
                                                                                Lokalisierung.Lokalisierung.Messarten._enum emMessart = 0;
                                                                                Lokalisierung.Lokalisierung.Einheiten._enum emEinheit = 0;
                                                                                // No channel-count read is made here; the count
                                                                                // follows the integer in priv_i32_IntegerValue at
                                                                                // this point: a negative −n gives n + 1 channels
                                                                                // with the mother serial from
                                                                                // SerienNummerErniedrigen, otherwise bMessgerät
                                                                                // modules take the value itself as count and the
                                                                                // rest get 1.
                                                                                if ((priv_i16_ErrorCode >= 0))
                                                                                {
                                                                                    if ((priv_i32_IntegerValue < 0))
                                                                                    {
                                                                                        i16AnzahlDerKanäle = (short)(-1 * priv_i32_IntegerValue);
                                                                                        i32MutterModulSerialnummer = EASYBus_Kommunikation.SerienNummerErniedrigen(i32SerialNumber, i16AnzahlDerKanäle);
                                                                                        i16AnzahlDerKanäle++;
                                                                                    }
                                                                                    else if ((bMessgerät))
                                                                                    {
                                                                                        i16AnzahlDerKanäle = (short)priv_i32_IntegerValue;
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        i16AnzahlDerKanäle = 1;
                                                                                    }
                                                                                }
                                                                                string GeräteTypen = "";
                                                                                // Device type from the library, as in the channel
                                                                                // search.
                                                                                EBGetType(i32SerialNumber, out GeräteTypen);
                                                                                Kanal kKanal = new Kanal(i32SerialNumber, i16AnzahlDerKanäle, GeräteTypen);
                                                                                kKanal.IdentifikationÄndern(EASYBus_Kommunikation.SerienNummerAlsStringGenerieren(i32SerialNumber));
                                                                                kKanal.VerwendeKanalInAufzeichnung = true;
                                                                                // The smallest cycle here is a fixed 4 seconds.
                                                                                kKanal.KleinsteZyklusZeit = new TimeSpan(0, 0, 4);
                                                                                // Falls es irgendwie möglich ist, ist die Zeit als 15 Minuten definiert wenn dies nicht möglich ist, wird die kleinste Zeit in den 'KleinsteZyklusZeit' genutzt.
                                                                                kKanal.ZyklusZeit = new TimeSpan(0, 15, 0);
                                                                                // BasisKanal links the channel to its mother
                                                                                // module's serial.
                                                                                kKanal.BasisKanal = i32MutterModulSerialnummer;
                                                                                // The following reads fill kKanal in the same order
                                                                                // and with the same -38 rules as the channel
                                                                                // search's DoWork.
                                                                                priv_i16_ErrorCode = Transmit(priv_i16_Adresse, EASYBus_Funktion.AnzeigeMessartLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                                                if ((priv_i16_ErrorCode >= 0))
                                                                                {
                                                                                    // prüfe Messart
                                                                                    if ((System.Enum.IsDefined(typeof(Lokalisierung.Lokalisierung.Messarten._enum), (long)priv_i32_IntegerValue)))
                                                                                    {
                                                                                        emMessart = (Lokalisierung.Lokalisierung.Messarten._enum)((long)priv_i32_IntegerValue);
                                                                                    }
                                                                                }
                                                                                // Measuring type is stored with the read's code
                                                                                // under a UTC time stamp.
                                                                                kKanal.WertSetzen(WerteTyp.AnzeigeMessart, DateTime.UtcNow, Convert.ToInt32(emMessart), Convert.ToInt64(priv_i16_ErrorCode), true);

                                                                                priv_i16_ErrorCode = Transmit(priv_i16_Adresse, EASYBus_Funktion.AnzeigeEinheitLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                                                if ((priv_i16_ErrorCode >= 0))
                                                                                {
                                                                                    // prüfe Einheit
                                                                                    if ((System.Enum.IsDefined(typeof(Lokalisierung.Lokalisierung.Einheiten._enum), (long)priv_i32_IntegerValue)))
                                                                                    {
                                                                                        emEinheit = (Lokalisierung.Lokalisierung.Einheiten._enum)((long)priv_i32_IntegerValue);
                                                                                    }
                                                                                }
                                                                                kKanal.WertSetzen(WerteTyp.AnzeigeEinheit, DateTime.UtcNow, Convert.ToInt32(emEinheit), Convert.ToInt64(priv_i16_ErrorCode), true);

                                                                                priv_i16_ErrorCode = Transmit(priv_i16_Adresse, EASYBus_Funktion.AnzeigeBereichMaxLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                                                // The maximum is recorded even on failure, together
                                                                                // with its code.
                                                                                kKanal.WertSetzen(WerteTyp.AnzeigeBereichMax, DateTime.UtcNow, priv_dbl_FloatValue, Convert.ToInt64(priv_i16_ErrorCode), true);
                                                                                if ((priv_i16_ErrorCode >= 0))
                                                                                {
                                                                                    kKanal.AnzeigeDezimalPunktPosition = (short)priv_i32_IntegerValue;
                                                                                }
                                                                                // -38 on the maximum skips the minimum read and
                                                                                // copies the maximum's float and code to the
                                                                                // minimum.
                                                                                if ((priv_i16_ErrorCode != -38))
                                                                                {
                                                                                    priv_i16_ErrorCode = Transmit(priv_i16_Adresse, EASYBus_Funktion.AnzeigeBereichMinLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                                                    kKanal.WertSetzen(WerteTyp.AnzeigeBereichMin, DateTime.UtcNow, priv_dbl_FloatValue, Convert.ToInt64(priv_i16_ErrorCode), true);
                                                                                    if ((priv_i16_ErrorCode >= 0))
                                                                                    {
                                                                                        kKanal.AnzeigeDezimalPunktPosition = (short)priv_i32_IntegerValue;
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        priv_i16_ErrorCode = Transmit(priv_i16_Adresse, EASYBus_Funktion.AnzeigewertLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                                                        if ((priv_i16_ErrorCode >= 0))
                                                                                        {
                                                                                            kKanal.AnzeigeDezimalPunktPosition = (short)priv_i32_IntegerValue;
                                                                                        }
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    kKanal.WertSetzen(WerteTyp.AnzeigeBereichMin, DateTime.UtcNow, priv_dbl_FloatValue, Convert.ToInt64(priv_i16_ErrorCode), true);
                                                                                }

                                                                                // If this read fails or returns an undefined number,
                                                                                // emMessart still holds the display type read above.
                                                                                priv_i16_ErrorCode = Transmit(priv_i16_Adresse, EASYBus_Funktion.MessBereichMessartLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                                                if ((priv_i16_ErrorCode >= 0))
                                                                                {
                                                                                    // prüfe Messart
                                                                                    if ((System.Enum.IsDefined(typeof(Lokalisierung.Lokalisierung.Messarten._enum), (long)priv_i32_IntegerValue)))
                                                                                    {
                                                                                        emMessart = (Lokalisierung.Lokalisierung.Messarten._enum)((long)priv_i32_IntegerValue);
                                                                                    }
                                                                                }
                                                                                kKanal.WertSetzen(WerteTyp.MessBereichMessart, DateTime.UtcNow, Convert.ToInt32(emMessart), Convert.ToInt64(priv_i16_ErrorCode), true);

                                                                                priv_i16_ErrorCode = Transmit(priv_i16_Adresse, EASYBus_Funktion.MessBereichEinheitLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                                                if ((priv_i16_ErrorCode >= 0))
                                                                                {
                                                                                    // prüfe Einheit
                                                                                    if ((System.Enum.IsDefined(typeof(Lokalisierung.Lokalisierung.Einheiten._enum), (long)priv_i32_IntegerValue)))
                                                                                    {
                                                                                        emEinheit = (Lokalisierung.Lokalisierung.Einheiten._enum)((long)priv_i32_IntegerValue);
                                                                                    }
                                                                                }
                                                                                kKanal.WertSetzen(WerteTyp.MessBereichEinheit, DateTime.UtcNow, Convert.ToInt32(emEinheit), Convert.ToInt64(priv_i16_ErrorCode), true);

                                                                                // Measuring range follows the same maximum, decimal
                                                                                // point and minimum pattern as the display range.
                                                                                priv_i16_ErrorCode = Transmit(priv_i16_Adresse, EASYBus_Funktion.MessBereichMaxLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                                                kKanal.WertSetzen(WerteTyp.MessBereichMax, DateTime.UtcNow, priv_dbl_FloatValue, Convert.ToInt64(priv_i16_ErrorCode), true);
                                                                                if ((priv_i16_ErrorCode >= 0))
                                                                                {
                                                                                    kKanal.MessDezimalPunktPosition = (short)priv_i32_IntegerValue;
                                                                                }
                                                                                if ((priv_i16_ErrorCode != -38))
                                                                                {
                                                                                    priv_i16_ErrorCode = Transmit(priv_i16_Adresse, EASYBus_Funktion.MessBereichMinLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                                                    kKanal.WertSetzen(WerteTyp.MessBereichMin, DateTime.UtcNow, priv_dbl_FloatValue, Convert.ToInt64(priv_i16_ErrorCode), true);
                                                                                    if ((priv_i16_ErrorCode >= 0))
                                                                                    {
                                                                                        kKanal.MessDezimalPunktPosition = (short)priv_i32_IntegerValue;
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    kKanal.WertSetzen(WerteTyp.MessBereichMin, DateTime.UtcNow, priv_dbl_FloatValue, Convert.ToInt64(priv_i16_ErrorCode), true);
                                                                                }

                                                                                // -38 on the alarm delay skips both alarm-limit
                                                                                // reads, which are then stored with the delay
                                                                                // reply's float and code.
                                                                                priv_i16_ErrorCode = Transmit(priv_i16_Adresse, EASYBus_Funktion.AlarmverzögerungLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                                                kKanal.WertSetzen(WerteTyp.AlarmVerzögerung, DateTime.UtcNow, priv_i32_IntegerValue, Convert.ToInt64(priv_i16_ErrorCode), true);

                                                                                if ((priv_i16_ErrorCode != -38))
                                                                                {
                                                                                    priv_i16_ErrorCode = Transmit(priv_i16_Adresse, EASYBus_Funktion.AlarmMaxGrenzeLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                                                    kKanal.WertSetzen(WerteTyp.AlarmMaxGrenze, DateTime.UtcNow, priv_dbl_FloatValue, Convert.ToInt64(priv_i16_ErrorCode), true);

                                                                                    priv_i16_ErrorCode = Transmit(priv_i16_Adresse, EASYBus_Funktion.AlarmMinGrenzeLesen, ref priv_i16_Priority, ref priv_dbl_FloatValue, ref priv_i32_IntegerValue);
                                                                                    kKanal.WertSetzen(WerteTyp.AlarmMinGrenzeLesen, DateTime.UtcNow, priv_dbl_FloatValue, Convert.ToInt64(priv_i16_ErrorCode), true);
                                                                                }
                                                                                else
                                                                                {
                                                                                    kKanal.WertSetzen(WerteTyp.AlarmMaxGrenze, DateTime.UtcNow, priv_dbl_FloatValue, Convert.ToInt64(priv_i16_ErrorCode), true);
                                                                                    kKanal.WertSetzen(WerteTyp.AlarmMinGrenzeLesen, DateTime.UtcNow, priv_dbl_FloatValue, Convert.ToInt64(priv_i16_ErrorCode), true);
                                                                                }
                                                                                // der Gerätetype wird aus der DLL geholt, kann aber vom Modul selbst überschrieben werden. 
                                                                                short i16AnzeigewertSetzen = 0;
                                                                                string strAnzeigewert = null;
                                                                                // A negative code from TransmitString keeps the
                                                                                // library's device type as name.
                                                                                priv_i16_ErrorCode = TransmitString(priv_i16_Adresse, EASYBus_Funktion.AnzeigewertSetzen, ref priv_i16_Priority, ref strAnzeigewert, ref i16AnzeigewertSetzen);
                                                                                if ((priv_i16_ErrorCode < 0))
                                                                                {
                                                                                    strAnzeigewert = kKanal.GeräteType;
                                                                                }
                                                                                // Display name and description name receive the same
                                                                                // text.
                                                                                kKanal.Bezeichner = strAnzeigewert;
                                                                                kKanal.BeschreibungName = strAnzeigewert;
                                                                                // Hier wird der Kanal an das Ereignis als Argument weitergeleitet.
                                                                                priv_evh_KanalGefunden.BeginInvoke(this, new KanalGefundenEventArgs(kKanal, priv_str_SchnittstellenBezeichnung, priv_str_ComputerBezeichnung), null, null);
                                                                                // Sleep(0) lets other ready threads run, such as the
                                                                                // pool thread handling the event just queued.
                                                                                System.Threading.Thread.Sleep(0);
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            // A failure anywhere in the scan closes the port,
                                                            // marks it Geschlossen, reloads the library and
                                                            // reopens with the same settings; the code is -47
                                                            // before the reopen, whose result is not stored.
                                                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen("EASYBus Sysinit auf Adresse fehlgeschlagen", this.GetType(), MethodBase.GetCurrentMethod(), ex, false);

                                                            priv_i16_ErrorCode = CloseCom();
                                                            priv_SchnittstellenStatus = Schnittstelle.Status.Geschlossen;
                                                            EntLadeDLLFunktionen();
                                                            priv_i16_ErrorCode = -47;
                                                            LadeDLLFunktionen();
                                                            OpenCom(priv_i16_ComPort, priv_i16_BaudRate, priv_i16_PegelWandler);

                                                        }
                                                        // Completion is published whether the scan ran
                                                        // through or failed.
                                                        priv_SchnittstellenStatus = Schnittstelle.Status.ModulesearchCompleted;
                                                        ProgressChanged(null, null);
                                                    }
                                                }
                                            }

                                            // Falls Verarbeiten = Logisch wir noch weitermachen
                                            if ((Verarbeiten == true))
                                            {
                                                // Alarm-delay functions report their integer as the
                                                // float too; all others report the float and integer
                                                // captured after the command.
                                                if ((kBefehl.EASYBusFunktion == EASYBus_Funktion.AlarmVerzögerungSetzen || kBefehl.EASYBusFunktion == EASYBus_Funktion.AlarmverzögerungLesen))
                                                {
                                                    priv_evh_EASYBusFunktionBeendet.BeginInvoke(this, new EASYBusFunctionEventArgs(priv_str_SchnittstellenBezeichnung, priv_i16_Adresse, i16ChannelNummer, strGeräteType, i32SerialNumber, EASYBus_Kommunikation.SerienNummerAlsStringGenerieren(Convert.ToInt32(i32SerialNumber)), kBefehl.EASYBusFunktion, EASYBus_Kommunikation.StandardFehlerCodeErzeugen(priv_i16_ErrorCode, priv_dbl_FloatValue), Convert.ToDouble(i32IntegerValue), i32IntegerValue, EASYBus_Kommunikation.StandardStatusCodeErzeugen(i32ResultCode), dt_Differenz, dt_AbfrageEnde, 100, this.GetType()), null, null);
                                                }
                                                else
                                                {
                                                    priv_evh_EASYBusFunktionBeendet.BeginInvoke(this, new EASYBusFunctionEventArgs(priv_str_SchnittstellenBezeichnung, priv_i16_Adresse, i16ChannelNummer, strGeräteType, i32SerialNumber, EASYBus_Kommunikation.SerienNummerAlsStringGenerieren(Convert.ToInt32(i32SerialNumber)), kBefehl.EASYBusFunktion, EASYBus_Kommunikation.StandardFehlerCodeErzeugen(priv_i16_ErrorCode, priv_dbl_FloatValue), dbl_FloatValue, i32IntegerValue, EASYBus_Kommunikation.StandardStatusCodeErzeugen(i32ResultCode), dt_Differenz, dt_AbfrageEnde, 100, this.GetType()), null, null);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Es ist kein Befehl eingegangen
                                        System.Threading.Thread.Sleep(25);
                                        // Idle: two 25 ms naps when the queue stays empty, one
                                        // when a command arrived during the first.
                                        if (priv_ListeDerAbzuarbeitendenBefehle.Count == 0)
                                        {
                                            System.Threading.Thread.Sleep(25);
                                        }
                                    }
                                    // Fixed pause after every pass, with or without a command.
                                    System.Threading.Thread.Sleep(25);
                                }
                                // After a breaking error the outer loop reopens from scratch.
                                if (bNeuInitialisieren)
                                {
                                    continue;
                                }

                                // Dieser Bereich wird aufgerufen, wenn der Prozess verlaesst wird
                                priv_i16_ErrorCode = CloseCom();
                                // Regular stop: the close code becomes the worker's result, and
                                // the status Geschlossen is published before the outer loop is
                                // left.
                                e.Result = priv_i16_ErrorCode;
                                priv_SchnittstellenStatus = Schnittstelle.Status.Geschlossen;
                                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(string.Format("COM Schnittstelle geschlossen: COM{0}", priv_i16_ComPort), this.GetType(), MethodBase.GetCurrentMethod(), System.Diagnostics.EventLogEntryType.SuccessAudit);
                                this.ProgressChanged(null, null); // Kanalverwaltung aktualisieren
                                _b_PortGeöffnet = false;
                                // The only break out of the outer loop.
                                break;
                            }
                            catch (Exception ex)
                            {
                                // Any exception in the open-port section closes the port, unloads
                                // the library and restarts the outer loop after 50 ms; errors
                                // while closing are reported and ignored.
                                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), ex);
                                try
                                {
                                    // Dieser Bereich wird aufgerufen, wenn der Prozess verlaesst wird
                                    priv_i16_ErrorCode = CloseCom();
                                    e.Result = priv_i16_ErrorCode;
                                    priv_SchnittstellenStatus = Schnittstelle.Status.Geschlossen;
                                    this.ProgressChanged(null, null); // Kanalverwaltung aktualisieren
                                    _b_PortGeöffnet = false;
                                    EntLadeDLLFunktionen();

                                    System.Threading.Thread.Sleep(50);
                                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(string.Format("COM Schnittstelle geschlossen: COM{0}", priv_i16_ComPort), this.GetType(), MethodBase.GetCurrentMethod(), System.Diagnostics.EventLogEntryType.SuccessAudit);
                                }
                                catch (Exception ex2)
                                {
                                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), ex2);
                                    // Fehler ignorieren, da der Prozess eh neu gestartet wird.
                                }
                                // Back to the top of the outer loop, which reloads the library
                                // because OpenCom is null.
                                continue;
                            }
                        }
                        // Open failed: reported as a SuccessAudit entry, then a short wait before
                        // the next attempt.
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(string.Format("COM{0} konnte nicht geöffnet werden, Fehler: {1}", priv_i16_ComPort, priv_i16_ErrorCode), this.GetType(), MethodBase.GetCurrentMethod(), System.Diagnostics.EventLogEntryType.SuccessAudit);

                        // warte hier bzw. bis der ThreadHintergrundprozess beendet werden soll.
                        while (!(priv_evh_ThreadBeenden.WaitOne(500, false)))
                        {
                            // The body runs at most once: without a stop signal within 500 ms,
                            // another 400 ms pass before the retry, about 900 ms in all; with the
                            // signal set the wait returns at once.
                            System.Threading.Thread.Sleep(400);
                            break;
                        }
                        // Close and unload after every failed attempt, so the next pass starts
                        // with a fresh library load.
                        CloseCom();
                        _b_PortGeöffnet = false;
                        EntLadeDLLFunktionen();
                        System.Threading.Thread.Sleep(50);
                    }
                    // Reached after the regular stop; the close code is repeated as the worker's
                    // result.
                    e.Result = priv_i16_ErrorCode;
                }
                catch (Exception ex)
                {
                    // An exception escaping the loop ends the worker with code -67 and the
                    // exception object as e.Result.
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), ex, false);
                    priv_i16_ErrorCode = -67;
                    e.Result = ex;
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(string.Format("Thread beendet: COM{0}", priv_i16_ComPort), this.GetType(), MethodBase.GetCurrentMethod(), ex);
                }
                finally
                {
                    // Runs on every exit: close and unload again (a second close after a regular
                    // stop), mark Cancelled from ProzessAbbrechen and publish Geschlossen.
                    CloseCom();
                    EntLadeDLLFunktionen();
                    // e.Cancel makes RunWorkerCompletedEventArgs.Cancelled true for the completion
                    // handlers; reading e.Result in that case throws InvalidOperationException.
                    e.Cancel = priv_b_ProzessAbrechen;
                    _b_PortGeöffnet = false;
                    priv_SchnittstellenStatus = Schnittstelle.Status.Geschlossen;
                    ProgressChanged(null, null); // Kanalverwaltung aktualisieren
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(string.Format("Thread beendet: COM{0} EBCode: {1}", priv_i16_ComPort, priv_i16_ErrorCode), this.GetType(), MethodBase.GetCurrentMethod(), System.Diagnostics.EventLogEntryType.SuccessAudit);
                }
            }
            #endregion

            /// <summary>
            /// Wird aufgerufen, wenn der Hintergundprozess beendet wurde
            /// </summary>
            /// <value>Die Subroutine, die beim Ereigniss ausgelöst werden soll.</value>
            public event System.EventHandler evh_ProcessFinished  // Der Name des Ereignisses
            {
                // Handlers receive the worker's RunWorkerCompletedEventArgs, passed as plain
                // EventArgs.
                add
                {
                    System.EventHandler evh;
                    System.EventHandler evhPriv = this.priv_evh_ProcessFinished;
                    do
                    {
                        evh = evhPriv;
                        System.EventHandler evhTemp = (System.EventHandler)System.Delegate.Combine(evh, value);
                        evhPriv = System.Threading.Interlocked.CompareExchange(ref this.priv_evh_ProcessFinished, evhTemp, evh);
                    }
                    while (!ReferenceEquals(evhPriv, evh));
                }
                // Removes a handler with the same compare-and-swap loop.
                remove
                {
                    System.EventHandler evh;
                    System.EventHandler evhPriv = this.priv_evh_ProcessFinished;
                    do
                    {
                        evh = evhPriv;
                        System.EventHandler evhTemp = (System.EventHandler)Delegate.Remove(evh, value);
                        evhPriv = System.Threading.Interlocked.CompareExchange(ref this.priv_evh_ProcessFinished, evhTemp, evh);
                    }
                    while (!ReferenceEquals(evhPriv, evh));
                }
            }

            /// <summary>
            /// Wird aufgerufen, wenn die EASYBus-Schnittstelle initialisiert wurde
            /// </summary>
            /// <value>Die Subroutine, die beim Ereigniss ausgelöst werden soll.</value>
            public event System.EventHandler evh_SchnittstelleErfolgreichGeöffnet  // Der Name des Ereignisses
            {
                // Raised right after a successful open; subscribing also decides whether the
                // status becomes Initialisiert.
                add
                {
                    System.EventHandler evh;
                    System.EventHandler evhPriv = this.priv_evh_SchnittstelleErfolgreichGeöffnet;
                    do
                    {
                        evh = evhPriv;
                        System.EventHandler evhTemp = (System.EventHandler)System.Delegate.Combine(evh, value);
                        evhPriv = System.Threading.Interlocked.CompareExchange(ref this.priv_evh_SchnittstelleErfolgreichGeöffnet, evhTemp, evh);
                    }
                    while (!ReferenceEquals(evhPriv, evh));
                }
                remove
                {
                    System.EventHandler evh;
                    System.EventHandler evhPriv = this.priv_evh_SchnittstelleErfolgreichGeöffnet;
                    do
                    {
                        evh = evhPriv;
                        System.EventHandler evhTemp = (System.EventHandler)Delegate.Remove(evh, value);
                        evhPriv = System.Threading.Interlocked.CompareExchange(ref this.priv_evh_SchnittstelleErfolgreichGeöffnet, evhTemp, evh);
                    }
                    while (!ReferenceEquals(evhPriv, evh));
                }
            }

            /// <summary>
            /// Wird aufgerufen, wenn die EASYBus-Schnittstelle entfernt wird
            /// </summary>
            /// <value>Die Subroutine, die beim Ereigniss ausgelöst werden soll.</value>
            public event System.EventHandler evh_SchnittstelleWurdeEntfernt  // Der Name des Ereignisses
            {
                // Subscription uses the same compare-and-swap loop as the other events of this
                // class.
                add
                {
                    System.EventHandler evh;
                    System.EventHandler evhPriv = this.priv_evh_SchnittstelleWurdeEntfernt;
                    do
                    {
                        evh = evhPriv;
                        System.EventHandler evhTemp = (System.EventHandler)System.Delegate.Combine(evh, value);
                        evhPriv = System.Threading.Interlocked.CompareExchange(ref this.priv_evh_SchnittstelleWurdeEntfernt, evhTemp, evh);
                    }
                    while (!ReferenceEquals(evhPriv, evh));
                }
                remove
                {
                    System.EventHandler evh;
                    System.EventHandler evhPriv = this.priv_evh_SchnittstelleWurdeEntfernt;
                    do
                    {
                        evh = evhPriv;
                        System.EventHandler evhTemp = (System.EventHandler)Delegate.Remove(evh, value);
                        evhPriv = System.Threading.Interlocked.CompareExchange(ref this.priv_evh_SchnittstelleWurdeEntfernt, evhTemp, evh);
                    }
                    while (!ReferenceEquals(evhPriv, evh));
                }
            }

            /// <summary>
            /// Wird aufgerufen, wenn die EASYBus-Schnittstelle hinzugefügt wird
            /// </summary>
            /// <value>Die Subroutine, die beim Ereigniss ausgelöst werden soll.</value>
            public event System.EventHandler evh_SchnittstelleErfolgreichHinzugefügt  // Der Name des Ereignisses
            {
                // Same lock-free add and remove as the events above.
                add
                {
                    System.EventHandler evh;
                    System.EventHandler evhPriv = this.priv_evh_SchnittstelleErfolgreichHinzugefügt;
                    do
                    {
                        evh = evhPriv;
                        System.EventHandler evhTemp = (System.EventHandler)System.Delegate.Combine(evh, value);
                        evhPriv = System.Threading.Interlocked.CompareExchange(ref this.priv_evh_SchnittstelleErfolgreichHinzugefügt, evhTemp, evh);
                    }
                    while (!ReferenceEquals(evhPriv, evh));
                }
                remove
                {
                    System.EventHandler evh;
                    System.EventHandler evhPriv = this.priv_evh_SchnittstelleErfolgreichHinzugefügt;
                    do
                    {
                        evh = evhPriv;
                        System.EventHandler evhTemp = (System.EventHandler)Delegate.Remove(evh, value);
                        evhPriv = System.Threading.Interlocked.CompareExchange(ref this.priv_evh_SchnittstelleErfolgreichHinzugefügt, evhTemp, evh);
                    }
                    while (!ReferenceEquals(evhPriv, evh));
                }
            }

            /// <summary>
            /// Wird aufgerufen, wenn die eine EASYBus-Funktion abgeschlossen wurde
            /// </summary>
            /// <value>Die Subroutine, die beim Ereigniss ausgelöst werden soll.</value>
            public event EASYBusFunctionReturnHandler evh_EASYBusFunktionBeendet  // Der Name des Ereignisses
            {
                // Handlers get one EASYBusFunctionEventArgs per served command on a thread-pool
                // thread; a scan command produces none.
                add
                {
                    HintergrundProzesse.EASYBusFunctionReturnHandler evh;
                    HintergrundProzesse.EASYBusFunctionReturnHandler evhPriv = this.priv_evh_EASYBusFunktionBeendet;
                    do
                    {
                        evh = evhPriv;
                        HintergrundProzesse.EASYBusFunctionReturnHandler evhTemp = (HintergrundProzesse.EASYBusFunctionReturnHandler)System.Delegate.Combine(evh, value);
                        evhPriv = System.Threading.Interlocked.CompareExchange(ref this.priv_evh_EASYBusFunktionBeendet, evhTemp, evh);
                    }
                    while (!ReferenceEquals(evhPriv, evh));
                }
                remove
                {
                    HintergrundProzesse.EASYBusFunctionReturnHandler evh;
                    HintergrundProzesse.EASYBusFunctionReturnHandler evhPriv = this.priv_evh_EASYBusFunktionBeendet;
                    do
                    {
                        evh = evhPriv;
                        HintergrundProzesse.EASYBusFunctionReturnHandler evhTemp = (HintergrundProzesse.EASYBusFunctionReturnHandler)Delegate.Remove(evh, value);
                        evhPriv = System.Threading.Interlocked.CompareExchange(ref this.priv_evh_EASYBusFunktionBeendet, evhTemp, evh);
                    }
                    while (!ReferenceEquals(evhPriv, evh));
                }
            }

            /// <summary>
            /// Wird aufgerufen, wenn die BefehlsQueque überquillt
            /// </summary>
            /// <value>Die Subroutine, die beim Ereigniss ausgelöst werden soll.</value>
            public event EASYBusMessageOverflowReturnHandler evh_MessageOverflow
            {
                // Stores subscribers for queue-overflow reports with the usual compare-and-swap
                // loop.
                add
                {
                    HintergrundProzesse.EASYBusMessageOverflowReturnHandler evh;
                    HintergrundProzesse.EASYBusMessageOverflowReturnHandler evhPriv = this.priv_evh_MessageOverflow;
                    do
                    {
                        evh = evhPriv;
                        HintergrundProzesse.EASYBusMessageOverflowReturnHandler evhTemp = (HintergrundProzesse.EASYBusMessageOverflowReturnHandler)System.Delegate.Combine(evh, value);
                        evhPriv = System.Threading.Interlocked.CompareExchange(ref this.priv_evh_MessageOverflow, evhTemp, evh);
                    }
                    while (!ReferenceEquals(evhPriv, evh));
                }
                remove
                {
                    HintergrundProzesse.EASYBusMessageOverflowReturnHandler evh;
                    HintergrundProzesse.EASYBusMessageOverflowReturnHandler evhPriv = this.priv_evh_MessageOverflow;
                    do
                    {
                        evh = evhPriv;
                        HintergrundProzesse.EASYBusMessageOverflowReturnHandler evhTemp = (HintergrundProzesse.EASYBusMessageOverflowReturnHandler)Delegate.Remove(evh, value);
                        evhPriv = System.Threading.Interlocked.CompareExchange(ref this.priv_evh_MessageOverflow, evhTemp, evh);
                    }
                    while (!ReferenceEquals(evhPriv, evh));
                }
            }
            #region BackgroundProcess

            /// <summary>
            /// Starte den Messprozess im Hintergrund.
            /// </summary>
            /// <returns>True, wenn der Hintergrundprozess erfolgreich gestartet wurde. False, wenn die Parameter falsch eingestellt sind.</returns>
            /// <remarks>Zum starten des Messprozesses müssen die Kanäle und Ereignistypen vorher gesetzt, eingestellt und aktiviert werden. Ansonsten wird der Prozess nicht gestartet und es wird False zurückgegeben.</remarks>
            public bool StartProcessInBackground()
            {
                // Starts only after PortSettings: converter 0 or more, port above 0 and at least
                // 4800 baud. PortSettings("PC1", "COM3", 9600, 0, 0) passes, while a fresh
                // instance with all -1 returns false and reports the process as finished. The
                // worker must not be running already, or RunWorkerAsync throws
                // InvalidOperationException.
                if ((priv_i16_PegelWandler > -1) && (priv_i16_ComPort > 0) && (priv_i16_BaudRate >= 4800))
                {
                    // Clears a stop signal left from before so the new loop does not end at its
                    // first wait.
                    priv_evh_ThreadBeenden.Reset();
                    priv_b_ProzessAbrechen = false;
                    priv_b_ProcessRunning = true;
                    priv_b_ProcessFinished = false;
                    // Address 0 at start; every command sets its own address anyway.
                    priv_i16_Adresse = 0;
                    bgw.RunWorkerAsync();
                    return true;
                }
                // Refused start: the flags report a finished process at once.
                priv_b_ProcessRunning = false;
                priv_b_ProcessFinished = true;
                return false;
            }

            /// <summary>
            /// Stellt die Ueberwachung einer Schnittstelle ein.
            /// </summary>
            /// <param name="in_str_ComputerBezeichnung">Der Computername</param>
            /// <param name="in_str_SchnittstellenBezeichnung">Die Schnittstellenbezeichnung</param>
            /// <param name="in_i16_BaudRate">Die im Hintergrund verwendete BaudRate</param>
            /// <param name="in_i16_ConverterType">Der im Hintergrund verwendete Konverter</param>
            /// <param name="in_i32_AdditionalDelay">Eine ggf. im Hintergrund zusätzlich zu verwendende Wartezeit zwischen den Zeichen.</param>
            public void PortSettings(string in_str_ComputerBezeichnung, string in_str_SchnittstellenBezeichnung, short in_i16_BaudRate, short in_i16_ConverterType, int in_i32_AdditionalDelay)
            {
                // Only stores the values; they take effect at the next open, which DoWork performs
                // at start and after every reopen. The port number is parsed from a name like
                // COM7; a name that is not COM plus digits throws in the caller's thread.
                priv_str_ComputerBezeichnung = in_str_ComputerBezeichnung;
                priv_i16_BaudRate = in_i16_BaudRate;
                priv_str_SchnittstellenBezeichnung = in_str_SchnittstellenBezeichnung;
                priv_i16_ComPort = Convert.ToInt16(in_str_SchnittstellenBezeichnung.Replace("COM", ""));
                priv_i16_PegelWandler = in_i16_ConverterType;
                // This delay is applied after opening unless the address probe raised it to 250
                // ms.
                priv_i32_AdditionalDelay = in_i32_AdditionalDelay;
            }

            #endregion

            /// <summary>
            /// Entfernt bestimmte Anzahl Befehle aus der aktuellen Liste der Befehle. Die Anzahl 
            /// der zu entfernenden Befehle muss dabei immer kleiner als die Gesamtanzahl der Befehle sein.
            /// </summary>
            /// <param name="ini32AnzahlDerZuEntfernendenBefehle">Anzahl der Befehle die entfernt werden, 
            /// dabei wird die Anzahl beginnend vom Listenkopf abgezogen.</param>
            /// <returns>True, wenn die Befehle entfernt werden konnten, false
            /// wenn die dazu benötigte Aktion fehlschlägt.</returns>
            public bool BefehleEntfernen(int ini32AnzahlDerZuEntfernendenBefehle)
            {
                // Removes from the head: the count is limited to the queue length, so with 5
                // queued a request for 8 removes all 5 and a request for 2 leaves the last 3.
                // Returns true.
                int i32AnzahlDerZuEntfernenden = priv_ListeDerAbzuarbeitendenBefehle.Count;
                if (ini32AnzahlDerZuEntfernendenBefehle <= i32AnzahlDerZuEntfernenden)
                {
                    i32AnzahlDerZuEntfernenden = ini32AnzahlDerZuEntfernendenBefehle;
                }

                lock (priv_ListeDerAbzuarbeitendenBefehle)
                {
                    priv_ListeDerAbzuarbeitendenBefehle.RemoveRange(0, i32AnzahlDerZuEntfernenden);
                }
                return true;
            }

            /// <summary>
            /// Entfernt alle Befehle aus der aktuellen Liste der Befehle
            /// </summary>
            /// <returns>True, wenn die Befehle entfernt werden konnten, false
            /// wenn die dazu benötigte Aktion fehlschlägt.</returns>
            public bool AlleBefehleEntfernen()
            {
                // Empties the queue under its lock; the worker then idles until new commands
                // arrive.
                lock (priv_ListeDerAbzuarbeitendenBefehle)
                {
                    priv_ListeDerAbzuarbeitendenBefehle.Clear();
                }
                return true;
            }

            #region Attribute

            /// <summary>
            /// Fragt ab, ob der Prozess beendet ist.
            /// </summary>
            /// <value>Der Wert gibt an, ob der Prozess beendet ist.</value>
            /// <returns>True, wenn der Prozess beendet ist und false wenn nicht.</returns>
            public bool ProcessFinished
            {
                // True after RunWorkerCompleted or after a refused start.
                get { return priv_b_ProcessFinished; }
            }

            /// <summary>
            /// Fragt ab, ob der Prozess noch läuft.
            /// </summary>
            /// <value>Der Wert gibt an, ob der Prozess noch läuft.</value>
            /// <returns>True, wenn der Prozess noch läuft und false wenn nicht.</returns>
            public bool ProcessRunning
            {
                // True from StartProcessInBackground until RunWorkerCompleted.
                get { return priv_b_ProcessRunning; }
            }

            /// <summary>
            /// Fragt den privat gespeicherten Fehlercode ab
            /// </summary>
            /// <value>Fehlercode</value>
            /// <returns>Fehlercode des privaten Attributes.</returns>
            public short ErrorCode
            {
                // Mirrors the worker's field, which changes with every telegram, so another thread
                // sees the latest code of whatever exchange is in progress.
                get { return priv_i16_ErrorCode; }
            }

            /// <summary>
            /// Fragt die benötigte Zeit zum ausführen des Programmes ab.
            /// </summary>
            /// <value>Zeit für Verbindung</value>
            /// <returns>Dauer der Verbindung.</returns>
            public TimeSpan ÜbertragungsDauer
            {
                // Meaningful only after RunWorkerCompleted has stored the end time; the start is
                // taken when DoWork begins.
                get { return priv_dt_ZeitpunktEnde - priv_dt_ZeitpunktStart; }
            }

            /// <summary>
            /// Aufgerufen, um den Hintergrundprozess zu beenden
            /// </summary>
            public bool ProzessBeenden
            {
                set
                {
                    // The assigned value is ignored: any assignment requests a stop by storing the
                    // flag and setting the AutoResetEvent, which the command loop notices within
                    // its 25 ms wait.
                    priv_b_ProzessBeenden = true;
                    priv_evh_ThreadBeenden.Set();
                }
            }

            /// <summary>
            /// Aufgerufen, um den Hintergrundprozess abzubrechen
            /// </summary>
            public bool ProzessAbbrechen
            {
                // Any assignment sets the flag; it does not stop the loop but makes the finished
                // run report Cancelled.
                set { priv_b_ProzessAbrechen = true; }
            }

            /// <summary>
            /// Entfernt Kanal aus Liste der zu überwachenden Kanäle, endgültiges Löschen wird im Background vorgenommen.
            /// </summary>
            /// <returns>Falls es diesen Kanal in der Liste der zu überwachenden Kanäle gibt and dieser endgültig entfernt wird, wird true zurück gegeben ansonsten false.</returns>
            public bool KanalEntfernen(Kanal in_Kanal)
            {
                // List.Remove deletes the first entry equal to in_Kanal by Kanal's Equals and
                // reports whether one was found.
                bool b_ErfolgreichBeendet = false;
                lock (priv_ListeDerZuÜberwachendenKanäle)
                {
                    b_ErfolgreichBeendet = priv_ListeDerZuÜberwachendenKanäle.Remove(in_Kanal);
                }
                return b_ErfolgreichBeendet;
            }

            /// <summary>
            /// Fügt Kanal zur Liste der zu überwachenden Kanäle hinzu, endgültiges Hinzufügen wird im Background vorgenommen.
            /// </summary>
            /// <returns>Wird der Kanal hinzugefügt, wird true zurück gegeben.</returns>
            public bool KanalHinzufügen(Kanal in_Kanal)
            {
                // Adds under the lock without a duplicate check, so the same Kanal can appear
                // twice; returns true.
                bool b_ErfolgreichHinzugefügt = false;
                lock (priv_ListeDerZuÜberwachendenKanäle)
                {
                    priv_ListeDerZuÜberwachendenKanäle.Add(in_Kanal);
                    b_ErfolgreichHinzugefügt = true;
                }
                return b_ErfolgreichHinzugefügt;
            }


            /// <summary>
            /// Fügt Befehl zur Liste der abzuarbeitenden Befehle hinzu, endgültiges Ausführen wird im Background vorgenommen.
            /// </summary>
            /// <remarks>Ist der Befehl identisch mit dem zuletzt eingereihten Befehl, wird er nicht hinzugefügt.</remarks>
            public void BefehlHinzufügen(BefehlVonExtern in_BefehlVonExtern)
            {
                // Enqueues a command under the queue's lock. An exact repeat of the last queued
                // command (serial, channel, function, address, integer and float all equal) is
                // dropped and reported; more than 100 queued commands add a warning; for
                // bMessgerät-type serials an AnzeigewertSetzen goes to the head so display changes
                // are served first. All other commands go to the tail.
                bool locktaken = false;
                try
                {
                    // The queue is read and extended under its lock, as the command thread removes
                    // its head.
                    System.Threading.Monitor.Enter(priv_ListeDerAbzuarbeitendenBefehle, ref locktaken);
                    // Number of queued commands, which is also one past the index of the last one.
                    int i32IndexLetzterBefehl = priv_ListeDerAbzuarbeitendenBefehle.Count; ;
                    if (i32IndexLetzterBefehl > 0)
                    {
                        // Only the last entry is compared, so a repeat with another command in
                        // between is queued again.
                        if (priv_ListeDerAbzuarbeitendenBefehle[i32IndexLetzterBefehl - 1].SerienNummer == in_BefehlVonExtern.SerienNummer && priv_ListeDerAbzuarbeitendenBefehle[i32IndexLetzterBefehl - 1].KanalNummer == in_BefehlVonExtern.KanalNummer && priv_ListeDerAbzuarbeitendenBefehle[i32IndexLetzterBefehl - 1].EASYBusFunktion == in_BefehlVonExtern.EASYBusFunktion && priv_ListeDerAbzuarbeitendenBefehle[i32IndexLetzterBefehl - 1].Adresse == in_BefehlVonExtern.Adresse && priv_ListeDerAbzuarbeitendenBefehle[i32IndexLetzterBefehl - 1].IntegerValue == in_BefehlVonExtern.IntegerValue && priv_ListeDerAbzuarbeitendenBefehle[i32IndexLetzterBefehl - 1].FloatValue == in_BefehlVonExtern.FloatValue)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(string.Format("Befehl bereits vorhanden: {0} {1}", in_BefehlVonExtern.EASYBusFunktion, in_BefehlVonExtern.SerienNummer), this.GetType(), MethodBase.GetCurrentMethod(), System.Diagnostics.EventLogEntryType.Information);
                            return;
                        }
                        else
                        {
                            // The warning starts at 101 queued commands; the command is still
                            // added.
                            if (i32IndexLetzterBefehl > 100)
                            {
                                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(string.Format("COM {5}: {0} EASYBus Befehle Vorhanden!\r\nNeuster Befehl: {1}\r\nVon Seriennummer {2}\r\nVorheriger Befehl: {3}\r\nVon Seriennummer {4}", i32IndexLetzterBefehl, in_BefehlVonExtern.EASYBusFunktion, in_BefehlVonExtern.SerienNummer, priv_ListeDerAbzuarbeitendenBefehle[i32IndexLetzterBefehl - 1].EASYBusFunktion, priv_ListeDerAbzuarbeitendenBefehle[i32IndexLetzterBefehl - 1].SerienNummer, priv_i16_ComPort), this.GetType(), MethodBase.GetCurrentMethod(), System.Diagnostics.EventLogEntryType.Warning);
                            }
                        }
                    }
                    // Das Setzen des Anzeigewertes bei Messgeräten wird vorgezogen.
                    if (i32IndexLetzterBefehl > 0)
                    {
                        // The decimal serial is cut to int for the mask test with 150994944 (bits
                        // 24 and 27); a serial outside the int range throws, the catch reports it
                        // and the command is not queued.
                        if ((((int)(in_BefehlVonExtern.SerienNummer)) & 150994944) == 150994944)
                        {
                            if ((in_BefehlVonExtern.EASYBusFunktion == EASYBus_Funktion.AnzeigewertSetzen))
                            {
                                // Monitor is re-entrant, so this nested lock on the list already
                                // held succeeds at once.
                                lock (priv_ListeDerAbzuarbeitendenBefehle)
                                {
                                    // Insert at index 0 puts the command before all waiting ones,
                                    // including earlier display-setting commands.
                                    priv_ListeDerAbzuarbeitendenBefehle.Insert(0, in_BefehlVonExtern);
                                }
                            }
                            else
                            {
                                priv_ListeDerAbzuarbeitendenBefehle.Add(in_BefehlVonExtern);
                            }
                        }
                        else
                        {
                            priv_ListeDerAbzuarbeitendenBefehle.Add(in_BefehlVonExtern);
                        }
                    }
                    else
                    {
                        // An empty queue takes the command at the tail, which is also its head.
                        priv_ListeDerAbzuarbeitendenBefehle.Add(in_BefehlVonExtern);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception drops the command after reporting it; the finally still
                    // releases the lock.
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), ex);
                    return;
                }
                finally
                {
                    // locktaken is true only when Monitor.Enter actually acquired the lock, so
                    // Exit runs only after a successful Enter.
                    if (locktaken) System.Threading.Monitor.Exit(priv_ListeDerAbzuarbeitendenBefehle);
                }
            }

            /// <summary>
            /// Vergleicht den Inhalt eines Objektes mit einem andern.
            /// </summary>
            public static bool VergleicheObjektInhalte(object a, object b)
            {
                // Compares two objects by their BinaryFormatter byte images: both null counts as
                // equal, one null as different, otherwise equal only when both images have the
                // same length and bytes. The objects must be serialisable, like BefehlVonExtern
                // with its [Serializable] attribute, or Serialize throws.
                if ((a == null) && (b == null))
                {
                    return true;
                }
                else if ((a == null) || (b == null))
                {
                    return false;
                }
                else
                {
                    // Each object is serialised into its own memory stream before the byte arrays
                    // are compared.
                    MemoryStream msA = new MemoryStream();
                    MemoryStream msB = new MemoryStream();
                    BinaryFormatter bin = new BinaryFormatter();
                    bin.Serialize(msA, a);
                    bin.Serialize(msB, b);
                    byte[] SerializeA = msA.ToArray();
                    byte[] SerializeB = msB.ToArray();
                    // Different lengths mean different contents without a byte loop.
                    if (SerializeA.Length == SerializeB.Length)
                    {
                        int i;
                        for (i = 0; i <= SerializeA.Length - 1; i++)
                        {
                            // Stops at the first differing byte.
                            if (!(SerializeA[i].Equals(SerializeB[i])))
                            {
                                return false;
                            }
                        }
                    }
                    else
                    {
                        return false;
                    }
                    return true;
                }
            }

            /// <summary>
            /// Fragt die Anzahl der vorhandenen Befehle in der Queue ab.
            /// </summary>
            /// <returns>Die Anzahl der Vorhandenen Befehle</returns>
            public long AnzahlDerVorhandenenBefehle
            {
                get
                {
                    // Current queue length; it can change right after reading while the worker and
                    // callers add and remove commands.
                    long sum = priv_ListeDerAbzuarbeitendenBefehle.Count;
                    return sum;
                }
            }
            #endregion

        }
        #endregion  // Klasse EASYBus_DatenVerbindung
        #region Delegate
        /// <summary>
        /// Übermittelt das Ereigniss an die Subroutine.
        /// </summary>
        /// <param name="sender">Enthält den Verweis auf das Objekt, welches das Ereigniss ausgelöst hat.</param>
        /// <param name="e">Enthält Zusatzinformationen zum Ereigniss</param>
        public delegate void EASYBusFunctionReturnHandler(object sender, EASYBusFunctionEventArgs e);
        /// <summary>
        /// Übermittelt das Ereigniss an die Subroutine.
        /// </summary>
        /// <param name="sender">Enthält den Verweis auf das Objekt, welches das Ereigniss ausgelöst hat.</param>
        /// <param name="e">Enthält Zusatzinformationen zum Ereigniss</param>
        public delegate void EASYBusMessageOverflowReturnHandler(object sender, EASYBusMessageOverflowEventArgs e);

        #endregion
    }

}
