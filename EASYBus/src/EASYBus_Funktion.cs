using System.IO.Ports;
using Lokalisierung;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Runtime.Serialization.Formatters.Binary;
using WerteTypen;
using DynamicTableLayoutPanel;

namespace EASYBus
{
    /// <summary>Zu sendender EASYBus-Funktion aus Referenzmitteilung des Sensormoduls. &lt;br /&gt;
    /// Definiter Datentyp: C# enum, short. &lt;br /&gt;
    /// Default: AnzeigewertLesen.</summary>
    public enum EASYBus_Funktion : short
    {
        /// <summary>Lese Anzeigewert des Systems</summary>
        AnzeigewertLesen = 0,
        AnzeigewertSetzen = 1,
        /// <summary>Schaltausgang setzen: Anzeigewert eines Schaltmoduls als Bitmaske der Ausgänge</summary>
        AnzeigewertSetzenSchaltAusgang = AnzeigewertSetzen,
        SystemstatusLesen = 3,
        SerienNummerLesen = 12,
        AdresseZuweisen = 13,
        AdresseLesen = 14,
        AlarmMinGrenzeLesen = 22,
        AlarmMaxGrenzeLesen = 23,
        AlarmverzögerungLesen = 24,
        AlarmfunktionLesen = 25,
        /// <summary>
        /// Each alarm setter is its reader plus 80. For example, AlarmMinGrenzeLesen 22 becomes
        /// AlarmMinGrenzeSetzen 102. The pairing ends at 105.
        /// </summary>
        AlarmMinGrenzeSetzen = 102,
        AlarmMaxGrenzeSetzen = 103,
        AlarmVerzögerungSetzen = 104,
        AlarmFunktionSetzen = 105,
        MessBereichMinLesen = 176,
        MessBereichMaxLesen = 177,
        MessBereichEinheitLesen = 178,
        MessBereichDezimalpunktLesen = 179,
        MessBereichMessartLesen = 180,
        /// <summary>
        /// The display setters (191 to 195) and readers (199 to 204) are not paired by a fixed
        /// offset. The order also differs: Messart is 191 for setting and 199 for reading, but the
        /// decimal point is 195 for setting and 204 for reading.
        /// </summary>
        AnzeigeMessartSetzen = 191,
        AnzeigeBereichMinSetzen = 192,
        AnzeigeBereichMaxSetzen = 193,
        AnzeigeEinheitSetzen = 194,
        AnzeigeDezimalpunktSetzen = 195,
        AnzeigeMessartLesen = 199,
        AnzeigeBereichMinLesen = 200,
        AnzeigeBereichMaxLesen = 201,
        AnzeigeEinheitLesen = 202,
        BatterieZustandLesen = 203,
        AnzeigeDezimalpunktPositionLesen = 204,
        AnzeigeMessartErweiterungLesen = 205,
        AnzahlDerKanälelLesen = 208,
        /// <summary>
        /// This shares the value 208 with the line above, so both names are the same enum value.
        /// Enum.ToString or parsing a received code back to a name may give either name, and a
        /// switch cannot have separate cases for both.
        /// </summary>
        AnzahlDerSlavesLesen = 208,
        /// <summary>
        /// From here, setter codes are their reader's code plus 1, up to 220.
        /// </summary>
        AnzahlDerSlavesSetzen = 209,
        AnzeigezyklusLesen = 210,
        AnzeigezyklusSetzen = 211,
        AdresseDesAlarmAusgabeModulsLesen = 212,
        AdresseDesAlarmAusgabeModulsSetzen = 213,
        OffsetkorrekturLesen = 215,
        OffsetkorrekturSetzen = 216,
        KorrekturfaktorFürOberflächenMessungLesen = 217,
        KorrekturfaktorFürOberflächenMessungSetzen = 218,
        AltitudeLesen = 219,
        AltitudeSetzen = 220,
        LoggerAufzeichnungStarten = 227,
        AnzahlDerLoggerDatenLesen = 228,
        LoggerZustandLesen = 229,
        EchtZeitUhrLesen = 233,
        EchtZeitUhrSetzen = 234,
        Rücksetzen = 240,
        SensormodulNeustart = 241,
        GerätespezifischeFunktion = 248,
        GerätespezifischeExterneFunktion = 249,
        ProgrammkennungLesen = 254,

        // eigene Funktionen zur iKomLib hinzugefügt
        StringLesen = 1,
        /// <summary>
        /// This has the value 2. No bus function listed above uses 2, but it stays inside the range
        /// of real function codes.
        /// </summary>
        StringSetzen = 2,
        /// <summary>
        /// This value and the next lie above 254, outside the codes listed above, so they do not
        /// overlap any of them.
        /// </summary>
        Bezeichner = 2000,
        GeräteTyp = 2001,
    }

    /// <summary>Gerätespezifische EASYBus-Funktionen.</summary>
    public static class EASYBus_Funktion_GeräteSpezifisch
    {
        
        /// <summary>für den Anzeigemodul EB3000 / EB3005</summary>
        public enum EB3000 : int
        {
            ///<summary>Lese Adresse des Anzeigemoduls EB3000 / EB3005</summary> 
            AdresseLesen = 0x1000, // Kürzel entsprechen den "EASYBus_Funktion_GeräteSpezifisch", aber nicht den Namen --> nur zur Zuweisung der Funktionswerte dient.

            ///<summary>Festlegen der Adresse am Anzeigemodul EB3000 / EB3005</summary>
            AdresseFestlegen = 0x11000,

            ///<summary>Lese Adresse des Repeaters am Anzeigemodul EB3000 / EB3005</summary>
            RepaterAdresseLesen = 0x2400,

            ///<summary>Festlegen der Adresse des Repeaters am Anzeigemodul EB3000 / EB3005</summary>
            RepeaterAdresseSetzen = 0x12400, // Kürzel enstprechen den "EASYBus_Funktion_GeräteSpezifisch", aber nicht den Namen --> nur zur Zuweisung der Funktionswerte dient.
        }


    }

    /// <summary>EASYBus-Pegelwandler. &lt;br /&gt;
    /// Definiter Datentyp: C# enum, short. &lt;br /&gt;
    /// Default: EB_2000.</summary>
    public enum EASYBus_Pegelwandler : short
    {
        /// <summary>(-100) Pegelwandler nicht initialisiert</summary>
        NichtInitialisiert = -100,
        /// <summary>(-99) Pegelwandler kann nicht von Datenbank oder über COM-Port ermittelt werden</summary>
        KonnteNichtErmitteltWerden = -99,
        /// <summary> (-1) kein Pegelwandler am aktiven COM-Port gewählt</summary>
        NichtGewählt = -1,
        /// <summary>EB 2000</summary>
        EB_2000 = 0,
        /// <summary>EB 3000</summary>
        EB_3000 = 1,
        /// <summary>6: EBW 1.2.3.64.240</summary>
        EBW_1_2_3_64_240 = 6,
        /// <summary>7: EBW 64E</summary>
        EBW_64E = 7,
        /// <summary>8: GRS 3000 / GRS 3100 / GRS 3105 / GRS 3110</summary>
        GRS_3000_3100_3105_3110 = 8,
        /// <summary>EBW USB-100</summary>
        USB_100 = 9,
        /// <summary>255: müsste neuer Pegelwandler sein</summary>
        UnbekannterPegelwander = 255,
    }
}
