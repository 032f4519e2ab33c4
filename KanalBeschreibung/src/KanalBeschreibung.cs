using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using FehlerBerichtErstattung;
using System.Net;
using System.CodeDom.Compiler;
using System.Reflection;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace KanalBeschreibung
{
    /// <summary>
    /// Outer container only: it has no state of its own, and every type of the model is nested
    /// here, so generated code and callers name them as KanalBeschreibung.KanalBeschreibung.Kanal
    /// and so on.
    /// </summary>
    [Serializable()]
    public class KanalBeschreibung
    {
        /// <summary>
        /// Bookkeeping shared by both value wrappers: a support flag, two timestamps taken from
        /// Environment.TickCount in milliseconds, a flag for an outstanding request, and three
        /// error codes (current read code, the read code before it, and a separate write code).
        /// </summary>
        [Serializable()]
        private abstract class MessOderAnzeigeWertBasis
        {
            private Boolean priv_b_WirdNichtUnterstützt;
            /// <summary>
            /// Holds a raw Environment.TickCount value. It is not an elapsed time until the getter
            /// subtracts the current tick.
            /// </summary>
            private Int32 priv_i32_ZeitpunktDerLetztenMessung;
            private Int32 priv_i32_ZeitpunktDerAnfrage;
            private Boolean priv_b_AnfrageWurdeGestellt;
            /// <summary>
            /// Current read error code. Each assignment through the FehlerCode setter first moves
            /// the old value into priv_i64_LetzterFeherCode, so together the two fields form a
            /// one-step history.
            /// </summary>
            private Int64 priv_i64_FehlerCode;
            /// <summary>
            /// Write errors live apart from read errors, so a failed write never disturbs the read
            /// code or the stored value.
            /// </summary>
            private Int64 priv_i64_SchreibFehlerCode;
            private Int64 priv_i64_LetzterFeherCode;
            public MessOderAnzeigeWertBasis()
            {
                this.priv_b_WirdNichtUnterstützt = false;
                this.priv_i32_ZeitpunktDerLetztenMessung = 0;
                // Current and previous code start equal, so FehlerCodeHatSichGeändert reports
                // false until the first assignment of a different code.
                this.priv_i64_FehlerCode = Convert.ToInt64(Lokalisierung.Lokalisierung.FehlerMeldungen.Fehlercode2001UnbekannterFehler);
                this.priv_i64_LetzterFeherCode = Convert.ToInt64(Lokalisierung.Lokalisierung.FehlerMeldungen.Fehlercode2001UnbekannterFehler);
            }
            public Int32 ZeitpunktDerLetztenMessung
            {
                // Yields a non-positive offset in milliseconds rather than a point in time.
                // Example: stored 10000 and TickCount now 12500 gives -2500, which means the
                // measurement was taken 2.5 s ago.
                get
                { 
                    // die Zeit war vor dem Aktuellen Zeitpunkt
                    return this.priv_i32_ZeitpunktDerLetztenMessung - Environment.TickCount;
                }
                set
                {
                    // hier muss die aktuelle Zeit in Millisekunde eingestzt werden
                    priv_i32_ZeitpunktDerLetztenMessung = value;
                }
            }
            public Int32 ZeitpunktDerAnfrage
            {
                // Same negative-offset scheme as ZeitpunktDerLetztenMessung, applied to the stored
                // request tick.
                get
                {
                    // die Zeit war vor dem Aktuellen Zeitpunkt
                    return this.priv_i32_ZeitpunktDerAnfrage - Environment.TickCount;
                }
                set
                {
                    // hier muss die aktuelle Zeit in Millisekunde eingestzt werden
                    priv_i32_ZeitpunktDerAnfrage = value;
                }
            }
            public Boolean WirdNichtUnterstützt
            {
                get { return priv_b_WirdNichtUnterstützt; }
                set { priv_b_WirdNichtUnterstützt = value; }
            }
            /// <summary>
            /// Cleared by every Setzen call, so a new reading also ends any outstanding request.
            /// </summary>
            public Boolean AnfrageWurdeGestellt
            {
                get { return priv_b_AnfrageWurdeGestellt; }
                set { priv_b_AnfrageWurdeGestellt = value; }
            }
            public Int64 FehlerCode
            {
                get { return priv_i64_FehlerCode; }
                // The order matters: the old code must be saved before it is overwritten, or
                // LetzterFehlerCode would always equal FehlerCode.
                set
                {
                    // Example: codes 0 then 5 leave previous 0 and current 5. Assigning 5 again
                    // makes both 5, so the same code reported twice counts as no change.
                    this.priv_i64_LetzterFeherCode = priv_i64_FehlerCode;
                    priv_i64_FehlerCode = value;
                }
            }
            public Int64 SchreibFehlerCode
            {
                get { return priv_i64_SchreibFehlerCode; }
                set { priv_i64_SchreibFehlerCode = value; }
            }
            public Int64 LetzterFehlerCode
            {
                get { return priv_i64_LetzterFeherCode; }
            }
            /// <summary>
            /// Compares only the last two assignments. A code that changes and then is repeated
            /// reports true once and false on the repeat.
            /// </summary>
            public Boolean FehlerCodeHatSichGeändert
            {
                get
                {
                    if (this.priv_i64_FehlerCode != this.priv_i64_LetzterFeherCode)
                    {
                        return true;
                    }
                    return false;
                }
            }

        }

        /// <summary>
        /// Double-valued wrapper used for measured values, range limits, alarm limits and the alarm
        /// delay.
        /// </summary>
        [Serializable()]
        private sealed class MessOderAnzeigeWert : MessOderAnzeigeWertBasis
        {
            /// <summary>
            /// Null means no usable value is stored. Setzen clears it whenever a reading arrives
            /// with a code other than 0 or 44.
            /// </summary>
            private Nullable<Double> priv_dbl_AnzeigeWert;
            public MessOderAnzeigeWert()
            {
                this.AnfrageWurdeGestellt = false;
                this.priv_dbl_AnzeigeWert = null;
            }
            /// <summary>
            /// Decides whether an incoming result counts as a read or as the echo of a write. Reads
            /// are always applied. Writes are applied only on success; a failed write records just
            /// SchreibFehlerCode, so the last read value and read error stay in place. Example: a
            /// write with code 7 sets SchreibFehlerCode to 7 and leaves Wert unchanged.
            /// </summary>
            public void Setzen(Nullable<Double> in_dbl_AnzeigeWert, Int64 in_i64_FehlerCode, Boolean in_b_VonLeseBefehl)
            {
                if (in_b_VonLeseBefehl)
                {
                    this.Setzen(in_dbl_AnzeigeWert, in_i64_FehlerCode);
                }
                else
                {
                    if (in_i64_FehlerCode != 0)
                    {
                        base.SchreibFehlerCode = in_i64_FehlerCode;
                    }
                    else
                    {
                        // A successful write is stored like a read, which also shifts the read
                        // error history and stamps the time.
                        this.Setzen(in_dbl_AnzeigeWert, in_i64_FehlerCode);
                        // Cleared only after the value has been stored, so a later successful
                        // write erases an earlier write failure.
                        base.SchreibFehlerCode = 0;
                    }
                }
            }
            /// <summary>
            /// Applies one read result: it stores the code (shifting the history), decides the
            /// support flag, keeps or clears the value, then clears the request flag and stamps the
            /// measurement tick. The last two steps run for every outcome, including failures.
            /// </summary>
            public void Setzen(Nullable<Double> in_dbl_AnzeigeWert, Int64 in_i64_FehlerCode)
            {
                base.FehlerCode = in_i64_FehlerCode;
                if ((in_dbl_AnzeigeWert == null) || (in_i64_FehlerCode == (long)Lokalisierung.Lokalisierung.FehlerMeldungen._enum.FunktionWirdNichtUnterstützt))
                {
                    this.WirdNichtUnterstützt = true;
                }
                else
                {
                    // Codes 0 and 44 keep the new value and every other code drops it. A value
                    // kept under code 44 stays stored, but Wert hides it until a later reading
                    // with code 0 arrives.
                    if ((in_i64_FehlerCode == 44) || (in_i64_FehlerCode == 0))
                    {
                        priv_dbl_AnzeigeWert = in_dbl_AnzeigeWert;
                    }
                    else
                    {
                        priv_dbl_AnzeigeWert = null;
                    }
                    // Any non-null value with a code other than the not-supported one marks the
                    // quantity as supported again. This undoes an earlier unsupported mark.
                    this.WirdNichtUnterstützt = false;
                }
                this.AnfrageWurdeGestellt = false;
                // Stamping with the current tick is what lets ZeitpunktDerLetztenMessung later
                // return a negative age.
                this.ZeitpunktDerLetztenMessung = Environment.TickCount;
            }
            public Nullable<Double> Wert
            {
                get
                {
                    // Both conditions are needed: a stored value stays hidden while it is marked
                    // unsupported or while the last read reported any non-zero code.
                    if ((true != this.WirdNichtUnterstützt) && (0 == this.FehlerCode))
                    {
                        return priv_dbl_AnzeigeWert;
                    }
                    return null;
                }
            }
            /// <summary>
            /// Hides the base property that has a setter. Code holding a MessOderAnzeigeWert
            /// reference therefore sees a read-only code and must go through Setzen, which keeps
            /// the value, support flag and timestamp consistent.
            /// </summary>
            public Int64 FehlerCode
            {
                get { return base.FehlerCode; }
            }
            public Int64 SchreibFehlerCode
            {
                get { return base.SchreibFehlerCode; }
            }
            /// <summary>
            /// The out parameter receives the negative request offset from ZeitpunktDerAnfrage. The
            /// return value tells whether that request is still outstanding, because each Setzen
            /// call clears the flag.
            /// </summary>
            public Boolean ZeitpunktDerLetztenAnfrage(out Nullable<Double> out_ZeitpunktDerAnfrage)
            {
                out_ZeitpunktDerAnfrage = this.ZeitpunktDerAnfrage;
                return this.AnfrageWurdeGestellt;
            }
        }

        /// <summary>
        /// Int32 counterpart of MessOderAnzeigeWert, used for units, measurement types and the
        /// status bit field. Its rules are the same, except that the unsupported case is tested
        /// against the literal -38.
        /// </summary>
        [Serializable()]
        private sealed class IntegerWert : MessOderAnzeigeWertBasis
        {
            private Nullable<Int32> priv_int32_IntegerWert;
            public IntegerWert()
            {
                this.AnfrageWurdeGestellt = false;
                this.priv_int32_IntegerWert = null;
            }
            /// <summary>
            /// Same read/write split as MessOderAnzeigeWert.Setzen: a failed write touches only
            /// SchreibFehlerCode, and a successful write is stored and then clears it.
            /// </summary>
            public void Setzen(Nullable<Int32> in_int32_AnzeigeWert, Int64 in_i64_FehlerCode, Boolean in_b_VonLeseBefehl)
            {
                if (in_b_VonLeseBefehl)
                {
                    this.Setzen(in_int32_AnzeigeWert, in_i64_FehlerCode);
                }
                else
                {
                    if (in_i64_FehlerCode != 0)
                    {
                        base.SchreibFehlerCode = in_i64_FehlerCode;
                    }
                    else
                    {
                        this.Setzen(in_int32_AnzeigeWert, in_i64_FehlerCode);
                        base.SchreibFehlerCode = 0;
                    }
                }
            }
            public void Setzen(Nullable<Int32> in_int32_AnzeigeWert, Int64 in_i64_FehlerCode)
            {
                base.FehlerCode = in_i64_FehlerCode;
                // A null value or code -38 marks the quantity unsupported and leaves the stored
                // integer as it was.
                if ((in_int32_AnzeigeWert == null) || (in_i64_FehlerCode == -38))
                {
                    this.WirdNichtUnterstützt = true;
                }
                else
                {
                    // As with doubles, codes 0 and 44 keep the integer and every other code stores
                    // null. Wert still hides anything stored under 44.
                    if ((in_i64_FehlerCode == 44) || (in_i64_FehlerCode == 0))
                    {
                        priv_int32_IntegerWert = in_int32_AnzeigeWert;
                    }
                    else
                    {
                        priv_int32_IntegerWert = null;
                    }
                    this.WirdNichtUnterstützt = false;
                }
                // Runs for every outcome, so a failed reading still counts as a completed
                // measurement for timing purposes.
                this.AnfrageWurdeGestellt = false;
                this.ZeitpunktDerLetztenMessung = Environment.TickCount;
            }
            public Nullable<Int32> Wert
            {
                get
                {
                    // The status-change properties of Kanal read this getter, so a status stored
                    // under a non-zero code counts as absent there.
                    if ((true != this.WirdNichtUnterstützt) && (0 == this.FehlerCode))
                    {
                        return priv_int32_IntegerWert;
                    }
                    return null;
                }
            }
            /// <summary>
            /// Hides the settable base property for the same reason as in MessOderAnzeigeWert:
            /// outer code cannot change the code without going through Setzen.
            /// </summary>
            public Int64 FehlerCode
            {
                get { return base.FehlerCode; }
            }
            public Int64 SchreibFehlerCode
            {
                get { return base.SchreibFehlerCode; }
            }
        }

        /// <summary>
        /// Identity fields shared by channels, modules, nodes and switching modules: the serial
        /// number fixed at construction, a changeable Identifikation, and three free-text fields.
        /// </summary>
        [Serializable()]
        public abstract class BasisKanalBeschreibung
        {
            private Nullable<Decimal> priv_dec_SerienNummer;
            private String priv_str_Bezeichner;
            private String priv_str_BeschreibungName;
            private String priv_str_BeschreibungText;
            private String priv_str_Identifikation;

            public BasisKanalBeschreibung(Decimal in_dec_SerienNummer)
            {
                priv_dec_SerienNummer = in_dec_SerienNummer;
                // Identifikation starts as the serial number's text, for example 12345 becomes
                // "12345", until IdentifikationÄndern replaces it.
                priv_str_Identifikation = in_dec_SerienNummer.ToString();
                priv_str_Bezeichner = null;
                priv_str_BeschreibungName = null;
                priv_str_BeschreibungText = null;
            }

            #region allgemeine Eigenschaften von Kanal und Modul

            /// <summary>
            /// Nullable in type, but the constructor always assigns it. Objects built through these
            /// constructors therefore pass the SerienNummer != null checks in the Hinzufügen
            /// methods.
            /// </summary>
            public Nullable<Decimal> SerienNummer { get { return priv_dec_SerienNummer; } }

            public String Identifikation { get { return priv_str_Identifikation; } }
            /// <summary>
            /// Takes any string, null included, without checks and always reports success.
            /// </summary>
            public Boolean IdentifikationÄndern(String in_str_Identifikation)
            {
                this.priv_str_Identifikation = in_str_Identifikation;
                return true;
            }
            public String Bezeichner
            {
                get { return priv_str_Bezeichner; }
                set { priv_str_Bezeichner=value; }
            }
            public String BeschreibungName
            {
                get { return priv_str_BeschreibungName; }
                set { priv_str_BeschreibungName = value; }
            }
            public String BeschreibungText
            {
                get { return priv_str_BeschreibungText; }
                set { priv_str_BeschreibungText = value; }
            }

            #endregion

        }

        /// <summary>
        /// Switching module: it has one display measurement of its own and a list of SchaltAusgang
        /// outputs. The list can be replaced wholesale from another module or from a Base64 string
        /// produced by SchaltAusgängeSerialisieren.
        /// </summary>
        [Serializable()]
        public class SchaltModul : BasisKanalBeschreibung
        {
            private MessOderAnzeigeWert priv_AnzeigeMesswert;

            public Nullable<Double> AnzeigeMesswert
            {
                // The outer check duplicates the rule inside Wert, so the result is null whenever
                // the display value is unsupported or carries a non-zero code.
                get
                {
                    if ((false == this.priv_AnzeigeMesswert.WirdNichtUnterstützt) && (0 == this.priv_AnzeigeMesswert.FehlerCode))
                    {
                        return this.priv_AnzeigeMesswert.Wert;
                    }
                    return null;
                }
            }
            /// <summary>
            /// Only eAnzeigeMesswert is tracked on a switching module. The result is the negative
            /// age in milliseconds of that reading, and every other type gives null.
            /// </summary>
            public Nullable<Double> WannWurdeWertZumLetzenMalGemessen(WerteTypen.WerteTyp in_Type)
            {
                switch (in_Type)
                {
                    case (WerteTypen.WerteTyp.eAnzeigeMesswert):
                        {
                            return this.priv_AnzeigeMesswert.ZeitpunktDerLetztenMessung;
                        }
                }
                return null;
            }
            /// <summary>
            /// Handles only eAnzeigeMesswert. Other types are ignored without error, and the method
            /// always returns null.
            /// </summary>
            public Object WertSetzen(WerteTypen.WerteTyp in_Type, DateTime in_dt_ZeitpunktDerMessung,
                                        Object in_o_Wert, Int64 _i64_FehlerCode)
            {
                switch (in_Type)
                {
                    case (WerteTypen.WerteTyp.eAnzeigeMesswert):
                        {
                            // Uses the two-argument Setzen, so the value is treated as a read
                            // result whatever its origin.
                            this.priv_AnzeigeMesswert.Setzen(Convert.ToDouble(in_o_Wert), _i64_FehlerCode);
                        }
                        break;
                }
                return null;
            }

            private List<SchaltAusgang> priv_SchaltAusgänge;

            public List<SchaltAusgang> SchaltAusgänge { get { return priv_SchaltAusgänge; } }

            /// <summary>
            /// Starts with an empty output list. KanalAnzahl is later derived from this list, not
            /// from the constructor argument.
            /// </summary>
            public SchaltModul(Decimal in_dec_SerienNummer, Int16 in_i16_KanalAnzahl, String in_str_GeräteType)
                : base(in_dec_SerienNummer)
            {
                priv_AnzeigeMesswert = new MessOderAnzeigeWert();
                priv_SchaltAusgänge = new List<SchaltAusgang>();
                priv_str_GeräteType = in_str_GeräteType;
            }

            private String priv_str_GeräteType;
            public String GeräteType { get { return priv_str_GeräteType; } }

            /// <summary>
            /// Reports how many outputs the list holds, or -1 as a marker when the list reference
            /// is null.
            /// </summary>
            public Int16 KanalAnzahl
            {
                get
                {
                    if (priv_SchaltAusgänge != null)
                    {
                        return Convert.ToInt16(priv_SchaltAusgänge.Count);
                    }
                    else
                    {
                        return (-1);
                    }
                }
            }

            /// <summary>
            /// Rejects null, negative channel numbers and a second output with the same
            /// KanalNummer, and returns false in each case. Accepted outputs are appended in call
            /// order, and that order is what Ausgang indexes.
            /// </summary>
            public Boolean SchaltAusgangHinzufügen(SchaltAusgang in_SchaltAusgang)
            {
                if (in_SchaltAusgang != null)
                {
                    if (in_SchaltAusgang.KanalNummer >= 0)
                    {
                        foreach (SchaltAusgang _SchaltAusgang in this.priv_SchaltAusgänge)
                        {
                            if (_SchaltAusgang.KanalNummer == in_SchaltAusgang.KanalNummer)
                            {
                                return false;
                            }
                        }
                        priv_SchaltAusgänge.Add(in_SchaltAusgang);
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Looks up by list position, not by KanalNummer. Example: outputs added with numbers 3
            /// and then 1 make Ausgang(0) return number 3. Out-of-range positions give null.
            /// </summary>
            public SchaltAusgang Ausgang(Int32 in_i32_KanalIndex)
            {
                if ((in_i32_KanalIndex >= 0) && (priv_SchaltAusgänge.Count > in_i32_KanalIndex))
                {
                    return priv_SchaltAusgänge[in_i32_KanalIndex];
                }
                return null;
            }
            /// <summary>
            /// Takes over the other module's list reference instead of copying it, so both modules
            /// share one list object afterwards and a change through either one shows in both.
            /// </summary>
            public Boolean SchaltModulDatenÄndern(SchaltModul in_SchaltModul)
            {
                if (this.SerienNummer == in_SchaltModul.SerienNummer)
                {
                    this.priv_SchaltAusgänge = in_SchaltModul.SchaltAusgänge;
                    return true;
                }
                return false;
            }
            /// <summary>
            /// Copies only the two description texts. Outputs, identity and measurements stay
            /// untouched.
            /// </summary>
            public Boolean SchaltModulEinstellungenÄndern(SchaltModul in_SchaltModul)
            {
                if (this.SerienNummer == in_SchaltModul.SerienNummer)
                {
                    this.BeschreibungName = in_SchaltModul.BeschreibungName;
                    this.BeschreibungText = in_SchaltModul.BeschreibungText;
                    return true;
                }
                return false;
            }
            /// <summary>
            /// Reverses SchaltAusgängeSerialisieren: Base64 text is decoded and passed to
            /// BinaryFormatter, and the result is cast back to the list type. Bad Base64,
            /// unreadable data or a wrong type throw before the assignment, so the catch reports
            /// the problem and the old list is kept.
            /// </summary>
            public void SchaltAusgängeDeSerialisieren(String in_str_SerialisierterString)
            {
                try
                {
                    MemoryStream _MemorySream = new MemoryStream(Convert.FromBase64String(in_str_SerialisierterString));
                    BinaryFormatter _BinaryFormatter = new BinaryFormatter();
                    Object _DeSerializedObjekt = _BinaryFormatter.Deserialize(_MemorySream);
                    _MemorySream.Flush();
                    this.priv_SchaltAusgänge = (List<SchaltAusgang>)_DeSerializedObjekt;
                }
                catch (Exception _Exec)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), _Exec, false);
                }
            }
            /// <summary>
            /// Builds the Base64 text that SchaltAusgängeDeSerialisieren reads back. The result is
            /// null when the list is null or when serialization throws, for example because an
            /// output's ZugewieseneSchaltFunktion holds an object that cannot be serialized.
            /// </summary>
            public String SchaltAusgängeSerialisieren
            {
                get
                {
                    String _SerialisierterString = null;
                    try
                    {
                        if (this.priv_SchaltAusgänge != null)
                        {
                            MemoryStream _MemoryStream = new MemoryStream();
                            BinaryFormatter _BinaryFormatter = new BinaryFormatter();
                            _BinaryFormatter.Serialize(_MemoryStream, this.priv_SchaltAusgänge);
                            _SerialisierterString = Convert.ToBase64String(_MemoryStream.ToArray());
                            _MemoryStream.Flush();
                        }
                    }
                    catch (Exception _Exec)
                    {
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), _Exec, false);
                    }
                    return _SerialisierterString;
                }
            }
            /// <summary>
            /// Stored as short: Digital is 0 and Analog is 1. SchaltKanal is an alias with the same
            /// value as Digital, so it compares equal to Digital.
            /// </summary>
            public enum SchaltAusgangsArt : short
            {
                Digital,
                Analog,
                // Schaltausgang eines Schaltmoduls (ein/aus)
                SchaltKanal = Digital
            }

            /// <summary>
            /// One output of a switching module. It keeps a value, range limits, unit and
            /// measurement type in wrappers, but the range, unit and type are reported only for
            /// analog outputs.
            /// </summary>
            [Serializable()]
            public class SchaltAusgang
            {
                private Int16 priv_i16_KanalNummer;

                private SchaltAusgangsArt priv_AusgangsArt;
                private MessOderAnzeigeWert priv_AusgangsWert;
                private MessOderAnzeigeWert priv_AusgangsBereichMinWert;
                private MessOderAnzeigeWert priv_AusgangsBereichMaxWert;
                private IntegerWert priv_AusgangsEinheit;
                private IntegerWert priv_AusgangsMessart;

                /// <summary>
                /// An arbitrary object attached by the caller and never interpreted here. It is
                /// serialized along with the output, so it must itself be serializable for
                /// SchaltAusgängeSerialisieren to succeed.
                /// </summary>
                private Object priv_o_ZugewieseneSchaltFunktion;

                /// <summary>
                /// Parameterless form reachable only inside this assembly. It yields a digital
                /// output numbered 0 with fresh, empty wrappers.
                /// </summary>
                internal SchaltAusgang()
                {
                    priv_AusgangsArt = SchaltAusgangsArt.Digital;
                    priv_i16_KanalNummer = 0;
                    priv_AusgangsWert = new MessOderAnzeigeWert();
                    priv_AusgangsBereichMinWert = new MessOderAnzeigeWert();
                    priv_AusgangsBereichMaxWert = new MessOderAnzeigeWert();
                    priv_AusgangsEinheit = new IntegerWert();
                    priv_AusgangsMessart = new IntegerWert();
                }
                public SchaltAusgang(SchaltAusgangsArt in_SchaltAusgangsArt, Int16 in_i16_KanalNummer)
                {
                    priv_AusgangsArt = in_SchaltAusgangsArt;
                    priv_i16_KanalNummer = in_i16_KanalNummer;
                    priv_AusgangsWert = new MessOderAnzeigeWert();
                    priv_AusgangsBereichMinWert = new MessOderAnzeigeWert();
                    priv_AusgangsBereichMaxWert = new MessOderAnzeigeWert();
                    priv_AusgangsEinheit = new IntegerWert();
                    priv_AusgangsMessart = new IntegerWert();
                }

                public Int16 KanalNummer { get { return priv_i16_KanalNummer; } }

                public Nullable<Double> AusgangsBereichMinWert
                {
                    get
                    {
                        // A digital output always reports null for its range, even when a range
                        // value was stored through WertSetzen. Example: minimum set to 4.0 with
                        // code 0 on an Analog output gives 4.0, and the same on a Digital output
                        // gives null.
                        if ((this.priv_AusgangsArt == SchaltAusgangsArt.Analog) &&
                            (false == this.priv_AusgangsBereichMinWert.WirdNichtUnterstützt) &&
                            (0 == this.priv_AusgangsBereichMinWert.FehlerCode))
                        {
                            return priv_AusgangsBereichMinWert.Wert;
                        }
                        return null;
                    }
                }
                public Nullable<Double> AusgangsBereichMaxWert
                {
                    get
                    {
                        if ((this.priv_AusgangsArt == SchaltAusgangsArt.Analog) &&
                            (false == this.priv_AusgangsBereichMaxWert.WirdNichtUnterstützt) &&
                            (0 == this.priv_AusgangsBereichMaxWert.FehlerCode))
                        {
                            return priv_AusgangsBereichMaxWert.Wert;
                        }
                        return null;
                    }
                }
                public Nullable<Double> AusgangsWert
                {
                    get
                    {
                        // Unlike the range, unit and type, the output value is reported for
                        // digital and analog outputs alike.
                        if ((false == this.priv_AusgangsWert.WirdNichtUnterstützt) && (0 == this.priv_AusgangsWert.FehlerCode))
                        {
                            return priv_AusgangsWert.Wert;
                        }
                        return null;
                    }
                }
                public Nullable<Int32> AusgangsEinheit
                {
                    get
                    {
                        // Same Analog gate as the range limits, so a digital output never reports
                        // a unit.
                        if ((this.priv_AusgangsArt == SchaltAusgangsArt.Analog) &&
                            (false == this.priv_AusgangsEinheit.WirdNichtUnterstützt) &&
                            (0 == this.priv_AusgangsEinheit.FehlerCode))
                        {
                            return priv_AusgangsEinheit.Wert;
                        }
                        return null;
                    }
                }
                public Nullable<Int32> AusgangsMessart
                {
                    get
                    {
                        if ((this.priv_AusgangsArt == SchaltAusgangsArt.Analog) &&
                            (false == this.priv_AusgangsMessart.WirdNichtUnterstützt) &&
                            (0 == this.priv_AusgangsMessart.FehlerCode))
                        {
                            return priv_AusgangsMessart.Wert;
                        }
                        return null;
                    }
                }

                public Object ZugewieseneSchaltFunktion
                {
                    get { return priv_o_ZugewieseneSchaltFunktion; }
                    set { priv_o_ZugewieseneSchaltFunktion = value; }
                }

                /// <summary>
                /// Routes a result to one of the five wrappers by value type, as a read result.
                /// Types without a case are ignored, and the method always returns null.
                /// </summary>
                public Object WertSetzen(WerteTypen.WerteTyp in_Type, DateTime in_dt_ZeitpunktDerMessung,
                            Object in_o_Wert, Int64 _i64_FehlerCode)
                {
                    switch (in_Type)
                    {
                        case (WerteTypen.WerteTyp.eAnzeigeMesswert):
                            {
                                this.priv_AusgangsWert.Setzen(Convert.ToDouble(in_o_Wert), _i64_FehlerCode);
                            }
                            break;
                        case (WerteTypen.WerteTyp.eAnzeigeBereichMinWert):
                            {
                                this.priv_AusgangsBereichMinWert.Setzen(Convert.ToDouble(in_o_Wert), _i64_FehlerCode);
                            }
                            break;
                        case (WerteTypen.WerteTyp.eAnzeigeBereichMaxWert):
                            {
                                this.priv_AusgangsBereichMaxWert.Setzen(Convert.ToDouble(in_o_Wert), _i64_FehlerCode);
                            }
                            break;
                        case (WerteTypen.WerteTyp.eAnzeigeEinheit):
                            {
                                // Unit and measurement type go through Convert.ToInt32, so a
                                // non-integral input is rounded, and a value outside the Int32
                                // range throws to the caller.
                                this.priv_AusgangsEinheit.Setzen(Convert.ToInt32(in_o_Wert), _i64_FehlerCode);
                            }
                            break;
                        case (WerteTypen.WerteTyp.eAnzeigeMessart):
                            {
                                this.priv_AusgangsMessart.Setzen(Convert.ToInt32(in_o_Wert), _i64_FehlerCode);
                            }
                            break;
                    }
                    return null;
                }
            }
        }

        /// <summary>
        /// Measuring channel. It keeps wrappers for the display value, display and measuring
        /// ranges, units, measurement types, status bits and alarm settings. A stopwatch and cycle
        /// time decide when the channel is due for polling, and priv_WerteTyp is the cursor of the
        /// idle walk through its value types.
        /// </summary>
        [Serializable()]
        public class Kanal : BasisKanalBeschreibung
        {
            private TimeSpan privtsZyklusZeit;
            /// <summary>
            /// Not serialized, so the field is null after deserialization until ReInit or the
            /// VerwendeKanalInAufzeichnung setter recreates it.
            /// </summary>
            [NonSerialized]
            private Stopwatch privswZyklusZeit;
            /// <summary>
            /// While true, ZyklusZeitAbgelaufen reports the channel as due regardless of the
            /// stopwatch. Only ZyklusZeitTimerZurücksetzen clears it.
            /// </summary>
            private Boolean privbNochNichtAbgefragt;

            #region Kanalevariablen

            private Decimal priv_dec_BasisKanal;
            private String priv_str_GeräteType;
            private Int16 priv_i16_KanalNummer;
            private Int32 priv_i32_BusAdresse;


            private MessOderAnzeigeWert priv_AnzeigeBereichMinWert;
            private MessOderAnzeigeWert priv_AnzeigeBereichMaxWert;
            private IntegerWert priv_AnzeigeEinheit;
            private IntegerWert priv_AnzeigeMessart;

            private MessOderAnzeigeWert priv_MessBereichMinWert;
            private MessOderAnzeigeWert priv_MessBereichMaxWert;
            private IntegerWert priv_MessEinheit;
            private IntegerWert priv_MessMessart;

            private MessOderAnzeigeWert priv_AnzeigeMesswert;

            private IntegerWert priv_StatusCode;
            /// <summary>
            /// The status value saved just before each eStatuscode write.
            /// StatusCodeHatSichGeändert, StatusCode_Gesetzt and StatusCode_Gelöscht compare
            /// against it.
            /// </summary>
            private Int32 priv_i32_LetzterStatusCode;

            private MessOderAnzeigeWert priv_AlarmMinWert;
            private MessOderAnzeigeWert priv_AlarmMaxWert;
            private MessOderAnzeigeWert priv_AlarmVerzögerung;

            /// <summary>
            /// Lower bound that the ZyklusZeit setter enforces.
            /// </summary>
            private TimeSpan priv_ts_KleinsteZyklusZeit;
            private Nullable<Int16> priv_i16_DezimalPunktPosition;
            private Nullable<Int16> priv_i16_MessDezimalPunktPosition;
            private Nullable<Boolean> priv_b_VerwendeKanalInAufzeichnung;
            #endregion

            #region interne Variablen
            /// <summary>
            /// Position of the idle walk. Each read of NächsterWertWennNichtsGemachtWird advances
            /// it.
            /// </summary>
            private WerteTypen.WerteTyp priv_WerteTyp;
            #endregion

            /// <summary>
            /// Recreates any value wrapper and the stopwatch that is null, and leaves existing ones
            /// with their data. A recreated stopwatch is not started, but the flag below still
            /// makes the channel due at once. The next ZyklusZeitTimerZurücksetzen then restarts
            /// the stopwatch and normal timing resumes.
            /// </summary>
            public void ReInit()
            {
                #region null initialisieren
                if (priv_AlarmVerzögerung == null)
                {
                    priv_AlarmVerzögerung = new MessOderAnzeigeWert();
                }
                if (priv_AlarmMaxWert == null)
                {
                    priv_AlarmMaxWert = new MessOderAnzeigeWert();
                }
                if (priv_AlarmMinWert == null)
                {
                    priv_AlarmMinWert = new MessOderAnzeigeWert();
                }
                if (priv_AnzeigeBereichMaxWert == null)
                {
                    priv_AnzeigeBereichMaxWert = new MessOderAnzeigeWert();
                }
                if (priv_AnzeigeBereichMinWert == null)
                {
                    priv_AnzeigeBereichMinWert = new MessOderAnzeigeWert();
                }
                if (priv_AnzeigeEinheit == null)
                {
                    priv_AnzeigeEinheit = new IntegerWert();
                }
                if (priv_AnzeigeMessart == null)
                {
                    priv_AnzeigeMessart = new IntegerWert();
                }
                if (priv_AnzeigeMesswert == null)
                {
                    priv_AnzeigeMesswert = new MessOderAnzeigeWert();
                }
                if (priv_MessBereichMaxWert == null)
                {
                    priv_MessBereichMaxWert = new MessOderAnzeigeWert();
                }
                if (priv_MessBereichMinWert == null)
                {
                    priv_MessBereichMinWert = new MessOderAnzeigeWert();
                }
                if (priv_MessEinheit == null)
                {
                    priv_MessEinheit = new IntegerWert();
                }
                if (priv_MessMessart == null)
                {
                    priv_MessMessart = new IntegerWert();
                }

                if (privswZyklusZeit == null)
                {
                    privswZyklusZeit = new Stopwatch();
                }

                #endregion
                // Marks the channel as never queried, so the next polling pass picks it up at
                // once.
                this.privbNochNichtAbgefragt = true;
            }

            /// <summary>
            /// Returns this channel only when both serial number and channel number match, and null
            /// otherwise. It lets a caller test identity with indexer syntax.
            /// </summary>
            public Kanal this[Decimal in_dec_SerienNummer, Int16 in_i16_KanalNummer]
            {
                get 
                { 
                    if ((this.SerienNummer == in_dec_SerienNummer) && (this.KanalNummer == in_i16_KanalNummer))
                    {
                        return this;
                    }
                    return null;
                }
            }

            /// <summary>
            /// Creates every wrapper empty, sets the cycle time and its minimum to 15 minutes,
            /// enables recording, and starts the stopwatch. Because the channel is also marked as
            /// never queried, the first ZyklusZeitAbgelaufen check is true.
            /// </summary>
            public Kanal(Decimal in_dec_SerienNummer, Int16 in_i16_KanalNummer, String in_str_GeräteType)
                : base(in_dec_SerienNummer)
            {
                #region Variablen initialisieren
                priv_str_GeräteType = in_str_GeräteType;
                priv_WerteTyp = WerteTypen.WerteTyp.eAnzeigeMesswert;
                priv_i16_KanalNummer = in_i16_KanalNummer;
                priv_AnzeigeBereichMinWert = new MessOderAnzeigeWert();
                priv_AnzeigeBereichMaxWert = new MessOderAnzeigeWert();
                priv_AnzeigeEinheit = new IntegerWert();
                priv_AnzeigeMessart = new IntegerWert();
                priv_AnzeigeMesswert = new MessOderAnzeigeWert();
                priv_StatusCode = new IntegerWert();
                priv_AlarmMinWert = new MessOderAnzeigeWert();
                priv_AlarmMaxWert = new MessOderAnzeigeWert();
                priv_AlarmVerzögerung = new MessOderAnzeigeWert();
                priv_MessBereichMaxWert = new MessOderAnzeigeWert();
                priv_MessBereichMinWert = new MessOderAnzeigeWert();
                priv_MessEinheit = new IntegerWert();
                priv_MessMessart = new IntegerWert();

                privswZyklusZeit = new Stopwatch();
                // TimeSpan(days, hours, minutes, seconds, milliseconds): here 0 days, 0 hours and
                // 15 minutes.
                privtsZyklusZeit = new TimeSpan(0, 0, 15, 0, 0);

                priv_ts_KleinsteZyklusZeit = new TimeSpan(0, 0, 15, 0,0);
                priv_b_VerwendeKanalInAufzeichnung = true;

                #endregion
                this.privbNochNichtAbgefragt = true;
                this.privswZyklusZeit.Start();
            }

            #region Gruppierte Eigenschaften von Kanal
            public TimeSpan ZyklusZeit
            { 
                get
                {
                    return privtsZyklusZeit;
                }
                set
                {
                    // Nothing happens when the value is the one already stored. The comparison
                    // uses the unclamped input, so repeating a value below the minimum restarts
                    // the stopwatch on every call.
                    if (value != this.privtsZyklusZeit)
                    {
                        // Clamps to the minimum. Example: minimum 15 min and a request of 5 min
                        // store 15 min, while a request of 20 min stores 20 min.
                        if (value >= this.KleinsteZyklusZeit)
                        {
                            this.privtsZyklusZeit = value;
                        }
                        else
                        {
                            this.privtsZyklusZeit = this.KleinsteZyklusZeit;
                        }
                        // A changed cycle restarts timing and marks the channel due, so the new
                        // cycle starts with an immediate query.
                        if (privswZyklusZeit != null)
                        {
                            privswZyklusZeit.Reset();
                            privswZyklusZeit.Start();
                        }
                        this.privbNochNichtAbgefragt = true;
                    }
                }
            }
            /// <summary>
            /// Called after a channel has been queried. It returns the time since the previous
            /// restart, restarts the stopwatch and clears the never-queried flag, so the next due
            /// check measures the full cycle from now. It throws if the stopwatch is null, as after
            /// deserialization without ReInit.
            /// </summary>
            public TimeSpan ZyklusZeitTimerZurücksetzen()
            {
                TimeSpan _ts=this.privswZyklusZeit.Elapsed;
                this.privswZyklusZeit.Restart();
                this.privbNochNichtAbgefragt = false;
                return _ts;
            }
            public Boolean ZyklusZeitAbgelaufen
            {
                get
                {
                    Boolean _b_ReturnWert = true;
                    // Once queried, the channel is due when elapsed time reaches the cycle.
                    // Example: cycle 15 min with 14:59 elapsed gives false, and 15:00 gives true.
                    if (false == this.privbNochNichtAbgefragt)
                    {
                        if (this.privswZyklusZeit.Elapsed < this.privtsZyklusZeit)
                        {
                            _b_ReturnWert = false;
                        }
                    }
                    return _b_ReturnWert;
                }
            }

            public TimeSpan KleinsteZyklusZeit
            {
                get
                {
                    return priv_ts_KleinsteZyklusZeit;
                }
                // Setting the minimum does not re-clamp a ZyklusZeit that is already stored. The
                // new minimum applies only to later ZyklusZeit assignments.
                set
                {
                    priv_ts_KleinsteZyklusZeit = value;
                }
            }

            public Nullable<Boolean> VerwendeKanalInAufzeichnung
            {
                get
                {
                    return priv_b_VerwendeKanalInAufzeichnung;
                }
                set
                {
                    // Any change stops the stopwatch and sets it to zero. Only a change to true
                    // starts it again and marks the channel due; false or null leaves it stopped.
                    // Because the polling scan also skips channels without recording, this is why
                    // they are never reported as due.
                    if (this.priv_b_VerwendeKanalInAufzeichnung != value)
                    {
                        // The stopwatch is created here as well, so this setter also works on a
                        // deserialized channel that has not been through ReInit.
                        if (privswZyklusZeit == null)
                        {
                            privswZyklusZeit = new Stopwatch();
                        }
                        privswZyklusZeit.Stop();
                        privswZyklusZeit.Reset();
                        if ((value != null) && (true == value))
                        {
                            privswZyklusZeit.Start();
                            this.privbNochNichtAbgefragt = true;
                        }
                        this.priv_b_VerwendeKanalInAufzeichnung = value;
                    }
                }
            }
            public Decimal BasisKanal
            {
                get { return priv_dec_BasisKanal; }
                set { priv_dec_BasisKanal = value; }
            }

            public String GeräteType { get { return priv_str_GeräteType; } }
            public Int16 KanalNummer { get { return priv_i16_KanalNummer; } }
            public Int32 BusAdresse 
            { 
                get { return priv_i32_BusAdresse; }
                set { priv_i32_BusAdresse = value; }
            }

            public Nullable<Double> AnzeigeBereichMinWert
            {
                get
                {
                    if ((false == this.priv_AnzeigeBereichMinWert.WirdNichtUnterstützt) && (0 == this.priv_AnzeigeBereichMinWert.FehlerCode))
                    {
                        return this.priv_AnzeigeBereichMinWert.Wert;
                    }
                    return null;
                }
            }
            public Nullable<Double> AnzeigeBereichMaxWert
            {
                get
                {
                    if ((false == this.priv_AnzeigeBereichMaxWert.WirdNichtUnterstützt) && (0 == this.priv_AnzeigeBereichMaxWert.FehlerCode))
                    {
                        return this.priv_AnzeigeBereichMaxWert.Wert;
                    }
                    return null;
                }
            }
            public Nullable<Int32> AnzeigeEinheit
            {
                get
                {
                    if ((false == this.priv_AnzeigeEinheit.WirdNichtUnterstützt) && (0 == this.priv_AnzeigeEinheit.FehlerCode))
                    {
                        return this.priv_AnzeigeEinheit.Wert;
                    }
                    return null;
                }
            }
            public Nullable<Int32> AnzeigeMessart
            {
                get
                {
                    if ((false == this.priv_AnzeigeMessart.WirdNichtUnterstützt) && (0 == this.priv_AnzeigeMessart.FehlerCode))
                    {
                        return this.priv_AnzeigeMessart.Wert;
                    }
                    return null;
                }
            }
            /// <summary>
            /// Stored directly rather than in a wrapper, so it carries no error code and is never
            /// hidden.
            /// </summary>
            public Nullable<Int16> AnzeigeDezimalPunktPosition
            {
                get
                {
                    return priv_i16_DezimalPunktPosition;
                }
                set 
                {
                    priv_i16_DezimalPunktPosition = value; 
                }
            }

            /// <summary>
            /// Width of the display value: the digit count of the integer part of
            /// |AnzeigeBereichMaxWert| plus the decimal places. The default is 4 when either input
            /// is missing. Example: maximum 250.0 with 2 decimal places gives 3 + 2 = 5.
            /// </summary>
            public Nullable<Int16> AnzahlDerDigits
            {
                get
                {
                    Nullable<Int16> _i16_AnzahlDerDigits = 4;
                    try
                    { 
                        if ((this.AnzeigeBereichMaxWert != null)
                            && (this.AnzeigeDezimalPunktPosition != null))
                        {
                            // Convert.ToInt32 rounds before the digits are counted, and a maximum
                            // beyond the Int32 range throws. The catch reports that, and the
                            // default 4 is returned.
                            _i16_AnzahlDerDigits=Convert.ToInt16(Convert.ToInt32(Math.Abs(Convert.ToDouble(this.AnzeigeBereichMaxWert))).ToString().Length + 
                                                        this.AnzeigeDezimalPunktPosition);
                            return _i16_AnzahlDerDigits;
                        }
                    }
                    catch (Exception _Exec)
                    {
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), _Exec, false);
                    }
                    return _i16_AnzahlDerDigits;
                }
            }
            public Nullable<Double> AnzeigeMesswert
            {
                get
                {
                    // The guard repeats the rule inside Wert, so the result is null whenever the
                    // reading is unsupported or carries any non-zero code.
                    if ((false == this.priv_AnzeigeMesswert.WirdNichtUnterstützt) && (0 == this.priv_AnzeigeMesswert.FehlerCode))
                    {
                        return this.priv_AnzeigeMesswert.Wert;
                    }
                    return null;
                }
            }

            public Nullable<Double> MessBereichMinWert
            {
                get
                {
                    if ((false == this.priv_MessBereichMinWert.WirdNichtUnterstützt) && (0 == this.priv_MessBereichMinWert.FehlerCode))
                    {
                        return this.priv_MessBereichMinWert.Wert;
                    }
                    return null;
                }
            }
            public Nullable<Double> MessBereichMaxWert
            {
                get
                {
                    if ((false == this.priv_MessBereichMaxWert.WirdNichtUnterstützt) && (0 == this.priv_MessBereichMaxWert.FehlerCode))
                    {
                        return this.priv_MessBereichMaxWert.Wert;
                    }
                    return null;
                }
            }
            public Nullable<Int32> MessEinheit
            {
                get
                {
                    if ((false == this.priv_MessEinheit.WirdNichtUnterstützt) && (0 == this.priv_MessEinheit.FehlerCode))
                    {
                        return this.priv_MessEinheit.Wert;
                    }
                    return null;
                }
            }
            public Nullable<Int32> MessMessart
            {
                get
                {
                    if ((false == this.priv_MessMessart.WirdNichtUnterstützt) && (0 == this.priv_MessMessart.FehlerCode))
                    {
                        return this.priv_MessMessart.Wert;
                    }
                    return null;
                }
            }
            public Nullable<Int16> MessDezimalPunktPosition
            {
                get
                {
                    return priv_i16_MessDezimalPunktPosition;
                }
                set
                {
                    priv_i16_MessDezimalPunktPosition = value;
                }
            }

            /// <summary>
            /// Null when the status is unsupported or its last read had a non-zero code, so callers
            /// cannot tell a missing status from a status of 0 that was never read.
            /// </summary>
            public Nullable<Int32> StatusCode
            {
                get
                {
                    if ((false == this.priv_StatusCode.WirdNichtUnterstützt) && (0 == this.priv_StatusCode.FehlerCode))
                    {
                        return this.priv_StatusCode.Wert;
                    }
                    return null;
                }
            }
            /// <summary>
            /// Compares the visible status with the one saved before the last eStatuscode write.
            /// Status changes copied in through KanalDatenÄndern do not update the saved value. A
            /// hidden status counts as unchanged.
            /// </summary>
            public Boolean StatusCodeHatSichGeändert
            {
                get
                {
                    if( this.priv_StatusCode.Wert!=null)
                    {
                        // Lifted int? comparison. Because Wert is non-null here, the test reduces
                        // to a plain inequality.
                        return (!(priv_StatusCode.Wert==priv_i32_LetzterStatusCode));
                    }
                    return false;
                }
            }
            /// <summary>
            /// Bits that are set now but were clear before. Example: previous 0b0011 and current
            /// 0b0110 give XOR 0b0101, and masking with current leaves 0b0100.
            /// </summary>
            public Nullable<Int32> StatusCode_Gesetzt
            {
                get
                {
                    // Only unsupported status is tested here. Wert hides a non-zero read code
                    // separately, which the null check below then catches.
                    if ((false == priv_StatusCode.WirdNichtUnterstützt))
                    {
                        if (priv_StatusCode.Wert != null)
                        {
                            Int32 _i_Temp=priv_StatusCode.Wert.Value ^ priv_i32_LetzterStatusCode;
                            return _i_Temp & priv_StatusCode.Wert;
                        }
                    }
                    return null;
                }
            }
            /// <summary>
            /// Bits that were set before but are clear now. With the same example (previous 0b0011,
            /// current 0b0110), XOR 0b0101 masked with previous leaves 0b0001.
            /// </summary>
            public Nullable<Int32> StatusCode_Gelöscht
            {
                get
                {
                    if ((false == priv_StatusCode.WirdNichtUnterstützt))
                    {
                        if (priv_StatusCode.Wert != null)
                        {
                            Int32 _i_Temp = priv_StatusCode.Wert.Value ^ priv_i32_LetzterStatusCode;
                            return _i_Temp & priv_i32_LetzterStatusCode;
                        }
                    }
                    return null;
                }
            }

            /// <summary>
            /// Returns the read error code of the wrapper selected by value type. Types without a
            /// case, including eStatuscode, yield 0, which callers read as "no error".
            /// </summary>
            public Int64 FehlerCode(WerteTypen.WerteTyp in_Type)
            {
                switch (in_Type)
                {
                    case (WerteTypen.WerteTyp.eAnzeigeMesswert):
                        {
                            return this.priv_AnzeigeMesswert.FehlerCode;
                        }
                    case (WerteTypen.WerteTyp.eAnzeigeBereichMinWert):
                        {
                            return this.priv_AnzeigeBereichMinWert.FehlerCode;
                        }
                    case (WerteTypen.WerteTyp.eAnzeigeBereichMaxWert):
                        {
                            return this.priv_AnzeigeBereichMaxWert.FehlerCode;
                        }
                    case (WerteTypen.WerteTyp.eAlarmMinWert):
                        {
                            return this.priv_AlarmMinWert.FehlerCode;
                        }
                    case (WerteTypen.WerteTyp.eAlarmMaxWert):
                        {
                            return this.priv_AlarmMaxWert.FehlerCode;
                        }
                    case (WerteTypen.WerteTyp.eAlarmverzögerungszeit):
                        {
                            return this.priv_AlarmVerzögerung.FehlerCode;
                        }
                    case (WerteTypen.WerteTyp.eAnzeigeEinheit):
                        {
                            return this.priv_AnzeigeEinheit.FehlerCode;
                        }
                    case (WerteTypen.WerteTyp.eAnzeigeMessart):
                        {
                            return this.priv_AnzeigeMessart.FehlerCode;
                        }
                    case (WerteTypen.WerteTyp.eMessBereichMinWert): 
                        {
                            return this.priv_MessBereichMinWert.FehlerCode; 
                        }
                    case (WerteTypen.WerteTyp.eMessBereichMaxWert): 
                        {
                            return this.priv_MessBereichMaxWert.FehlerCode; 
                        }
                    case (WerteTypen.WerteTyp.eMessEinheit): 
                        {
                            return this.priv_MessEinheit.FehlerCode; 
                        }
                    case (WerteTypen.WerteTyp.eMessMessart): 
                        {
                            return this.priv_MessMessart.FehlerCode; 
                        }

                    

                }
                    return 0;
            }
            /// <summary>
            /// Same dispatch as FehlerCode, but returns the code of the last failed write. Types
            /// without a case, including eStatuscode, yield 0.
            /// </summary>
            public Int64 SchreibFehlerCode(WerteTypen.WerteTyp in_Type)
            {
                switch (in_Type)
                {
                    case (WerteTypen.WerteTyp.eAnzeigeMesswert):
                        {
                            return this.priv_AnzeigeMesswert.SchreibFehlerCode;
                        }
                    case (WerteTypen.WerteTyp.eAnzeigeBereichMinWert):
                        {
                            return this.priv_AnzeigeBereichMinWert.SchreibFehlerCode;
                        }
                    case (WerteTypen.WerteTyp.eAnzeigeBereichMaxWert):
                        {
                            return this.priv_AnzeigeBereichMaxWert.SchreibFehlerCode;
                        }
                    case (WerteTypen.WerteTyp.eAlarmMinWert):
                        {
                            return this.priv_AlarmMinWert.SchreibFehlerCode;
                        }
                    case (WerteTypen.WerteTyp.eAlarmMaxWert):
                        {
                            return this.priv_AlarmMaxWert.SchreibFehlerCode;
                        }
                    case (WerteTypen.WerteTyp.eAlarmverzögerungszeit):
                        {
                            return this.priv_AlarmVerzögerung.SchreibFehlerCode;
                        }
                    case (WerteTypen.WerteTyp.eAnzeigeEinheit):
                        {
                            return this.priv_AnzeigeEinheit.SchreibFehlerCode;
                        }
                    case (WerteTypen.WerteTyp.eAnzeigeMessart):
                        {
                            return this.priv_AnzeigeMessart.SchreibFehlerCode;
                        }
                    case (WerteTypen.WerteTyp.eMessBereichMinWert):
                        {
                            return this.priv_MessBereichMinWert.SchreibFehlerCode;
                        }
                    case (WerteTypen.WerteTyp.eMessBereichMaxWert):
                        {
                            return this.priv_MessBereichMaxWert.SchreibFehlerCode;
                        }
                    case (WerteTypen.WerteTyp.eMessEinheit):
                        {
                            return this.priv_MessEinheit.SchreibFehlerCode;
                        }
                    case (WerteTypen.WerteTyp.eMessMessart):
                        {
                            return this.priv_MessMessart.SchreibFehlerCode;
                        }

                    

                }
                return 0;
            }

            /// <summary>
            /// Forwards to the wrapper's change test. Types without a case, including eStatuscode,
            /// yield false.
            /// </summary>
            public Boolean FehlerCodeGeändert(WerteTypen.WerteTyp in_Type)
            {
                switch (in_Type)
                {
                    case (WerteTypen.WerteTyp.eAnzeigeMesswert):
                        {
                            return this.priv_AnzeigeMesswert.FehlerCodeHatSichGeändert;
                        }
                    case (WerteTypen.WerteTyp.eAnzeigeBereichMinWert):
                        {
                            return this.priv_AnzeigeBereichMinWert.FehlerCodeHatSichGeändert;
                        }
                    case (WerteTypen.WerteTyp.eAnzeigeBereichMaxWert):
                        {
                            return this.priv_AnzeigeBereichMaxWert.FehlerCodeHatSichGeändert;
                        }
                    case (WerteTypen.WerteTyp.eAlarmMinWert):
                        {
                            return this.priv_AlarmMinWert.FehlerCodeHatSichGeändert;
                        }
                    case (WerteTypen.WerteTyp.eAlarmMaxWert):
                        {
                            return this.priv_AlarmMaxWert.FehlerCodeHatSichGeändert;
                        }
                    case (WerteTypen.WerteTyp.eAlarmverzögerungszeit):
                        {
                            return this.priv_AlarmVerzögerung.FehlerCodeHatSichGeändert;
                        }
                    case (WerteTypen.WerteTyp.eAnzeigeEinheit):
                        {
                            return this.priv_AnzeigeEinheit.FehlerCodeHatSichGeändert;
                        }
                    case (WerteTypen.WerteTyp.eAnzeigeMessart):
                        {
                            return this.priv_AnzeigeMessart.FehlerCodeHatSichGeändert;
                        }
                    case (WerteTypen.WerteTyp.eMessBereichMinWert):
                        {
                            return this.priv_MessBereichMinWert.FehlerCodeHatSichGeändert;
                        }
                    case (WerteTypen.WerteTyp.eMessBereichMaxWert):
                        {
                            return this.priv_MessBereichMaxWert.FehlerCodeHatSichGeändert;
                        }
                    case (WerteTypen.WerteTyp.eMessEinheit):
                        {
                            return this.priv_MessEinheit.FehlerCodeHatSichGeändert;
                        }
                    case (WerteTypen.WerteTyp.eMessMessart):
                        {
                            return this.priv_MessMessart.FehlerCodeHatSichGeändert;
                        }



                }
                    return false;
            }

            public Nullable<Double> AlarmMinWert
            {
                get
                {
                    if ((false == this.priv_AlarmMinWert.WirdNichtUnterstützt) && (0 == this.priv_AlarmMinWert.FehlerCode))
                    {
                        return this.priv_AlarmMinWert.Wert;
                    }
                    return null;
                }
            }
            public Nullable<Double> AlarmMaxWert
            {
                get
                {
                    if ((false == this.priv_AlarmMaxWert.WirdNichtUnterstützt) && (0 == this.priv_AlarmMaxWert.FehlerCode))
                    {
                        return this.priv_AlarmMaxWert.Wert;
                    }
                    return null;
                }
            }
            public Nullable<Double> AlarmVerzögerung
            {
                get
                {
                    if ((false == this.priv_AlarmVerzögerung.WirdNichtUnterstützt) && (0 == this.priv_AlarmVerzögerung.FehlerCode))
                    {
                        return this.priv_AlarmVerzögerung.Wert;
                    }
                    return null;
                }
            }

            /// <summary>
            /// Builds a custom .NET numeric format string from AnzahlDerDigits and the decimal
            /// places. Example for 5 digits and 2 places: "###" loses one character and gets a "0"
            /// to form "##0", is padded to "##000", and a point inserted at 3 gives "##0.00". With
            /// 0 places and 3 digits, "##0" gets a trailing "." instead.
            /// </summary>
            public String ZahlenFormat
            {
                get
                {
                    String _str_Temp=null;
                    try
                    {
                        if ((this.AnzahlDerDigits != null) &&
                            (this.AnzeigeDezimalPunktPosition != null))
                        {
                            _str_Temp = new String('#', (AnzahlDerDigits.Value - AnzeigeDezimalPunktPosition.Value));
                            // Needs at least one integer position. If the digit count equals the
                            // decimal places, for example 4 and 4, the string is empty, Remove(-1)
                            // throws, and the catch makes the property return null.
                            _str_Temp=_str_Temp.Remove(_str_Temp.Length-1);
                            _str_Temp += "0";
                            // Decimal zeros are appended only when the integer part alone is
                            // shorter than the total width. With 0 decimal places the lengths
                            // already match, and nothing is added.
                            if( _str_Temp.Length!=this.AnzahlDerDigits.Value)
                            {
                                _str_Temp+=new String('0', (Int32)this.AnzeigeDezimalPunktPosition.Value);
                            }
                            _str_Temp = _str_Temp.Insert((this.AnzahlDerDigits.Value - AnzeigeDezimalPunktPosition.Value), ".");
                            return _str_Temp;
                        }
                    }
                    catch (Exception _Exec)
                    {
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), _Exec, false);                        
                    }
                    return null;
                }
            }
            #endregion

            #region Public

            public Object WertSetzen(WerteTypen.WerteTyp in_Type, DateTime in_dt_ZeitpunktDerMessung, 
                        Object in_o_Wert, Int64 _i64_FehlerCode,Boolean in_b_LeseBefehl)
            {
                switch (in_Type)
                {
                    // Example: 21.5 with code 0 as a read stores 21.5, marks it supported and
                    // stamps the tick, so AnzeigeMesswert returns 21.5 afterwards.
                    case (WerteTypen.WerteTyp.eAnzeigeMesswert):
                        {
                            this.priv_AnzeigeMesswert.Setzen(Convert.ToDouble(in_o_Wert), _i64_FehlerCode,in_b_LeseBefehl);
                        }
                        break;
                    case (WerteTypen.WerteTyp.eAnzeigeBereichMinWert):
                        {
                            this.priv_AnzeigeBereichMinWert.Setzen(Convert.ToDouble(in_o_Wert), _i64_FehlerCode,in_b_LeseBefehl);
                        }
                        break;
                    case (WerteTypen.WerteTyp.eAnzeigeBereichMaxWert):
                        {
                            this.priv_AnzeigeBereichMaxWert.Setzen(Convert.ToDouble(in_o_Wert), _i64_FehlerCode,in_b_LeseBefehl);
                        }
                        break;
                    case (WerteTypen.WerteTyp.eAlarmMinWert):
                        {
                            this.priv_AlarmMinWert.Setzen(Convert.ToDouble(in_o_Wert), _i64_FehlerCode,in_b_LeseBefehl);
                        }
                        break;
                    case (WerteTypen.WerteTyp.eAlarmMaxWert):
                        {
                            this.priv_AlarmMaxWert.Setzen(Convert.ToDouble(in_o_Wert), _i64_FehlerCode,in_b_LeseBefehl);
                        }
                        break;
                    case (WerteTypen.WerteTyp.eAlarmverzögerungszeit):
                        {
                            // Creates this wrapper on demand, so a channel that lacks it can still
                            // accept the alarm delay without ReInit having run.
                            if (this.priv_AlarmVerzögerung == null)
                            {
                                this.priv_AlarmVerzögerung = new MessOderAnzeigeWert();
                            }
                            this.priv_AlarmVerzögerung.Setzen(Convert.ToDouble(in_o_Wert), _i64_FehlerCode,in_b_LeseBefehl);
                        }
                        break;
                    case (WerteTypen.WerteTyp.eStatuscode):
                        {
                            // The previous status must be saved before Setzen overwrites it. A
                            // status hidden by an error or unsupported mark is saved as 0, so all
                            // bits of the next valid status then count as newly set.
                            if (this.priv_StatusCode.Wert != null)
                            {
                                priv_i32_LetzterStatusCode = this.priv_StatusCode.Wert.Value;
                            }
                            else
                            {
                                priv_i32_LetzterStatusCode = 0;
                            }
                            this.priv_StatusCode.Setzen(Convert.ToInt32(in_o_Wert), _i64_FehlerCode,in_b_LeseBefehl);
                        }
                        break;
                    case (WerteTypen.WerteTyp.eAnzeigeEinheit):
                        {
                            this.priv_AnzeigeEinheit.Setzen(Convert.ToInt32(in_o_Wert), _i64_FehlerCode,in_b_LeseBefehl);
                        }
                        break;
                    case (WerteTypen.WerteTyp.eAnzeigeMessart):
                        {
                            this.priv_AnzeigeMessart.Setzen(Convert.ToInt32(in_o_Wert), _i64_FehlerCode,in_b_LeseBefehl);
                        }
                        break;
                    case (WerteTypen.WerteTyp.eMessBereichMinWert):
                        {
                            this.priv_MessBereichMinWert.Setzen(Convert.ToDouble(in_o_Wert), _i64_FehlerCode, in_b_LeseBefehl);
                        }
                        break;
                    case (WerteTypen.WerteTyp.eMessBereichMaxWert):
                        {
                            this.priv_MessBereichMaxWert.Setzen(Convert.ToDouble(in_o_Wert), _i64_FehlerCode, in_b_LeseBefehl);
                        }
                        break;
                    case (WerteTypen.WerteTyp.eMessEinheit):
                        {
                            this.priv_MessEinheit.Setzen(Convert.ToInt32(in_o_Wert), _i64_FehlerCode, in_b_LeseBefehl);
                        }
                        break;
                    case (WerteTypen.WerteTyp.eMessMessart):
                        {
                            this.priv_MessMessart.Setzen(Convert.ToInt32(in_o_Wert), _i64_FehlerCode, in_b_LeseBefehl);
                        }
                        break;
                }
                return null;
            }
            /// <summary>
            /// Copies measured and configured values from another object for the same serial and
            /// channel number. The parameter type is Kanal, so its non-virtual getters run even for
            /// a VirtuellerKanal argument. Each value is copied only when the source getter returns
            /// non-null, which already implies the source code is 0, so hidden source values leave
            /// this channel untouched. Exceptions are reported and give false.
            /// </summary>
            public Boolean KanalDatenÄndern(Kanal in_Kanal)
            {
                if ((this.SerienNummer == in_Kanal.SerienNummer) && (this.KanalNummer == in_Kanal.KanalNummer))
                {
                    try
                    {
                        if( in_Kanal.AlarmMaxWert !=null)
                        {
                            this.priv_AlarmMaxWert.Setzen(in_Kanal.AlarmMaxWert, in_Kanal.FehlerCode(WerteTypen.WerteTyp.eAlarmMaxWert));
                        }
                        if( in_Kanal.AlarmMinWert !=null)
                        {
                            this.priv_AlarmMinWert.Setzen(in_Kanal.AlarmMinWert, in_Kanal.FehlerCode(WerteTypen.WerteTyp.eAlarmMinWert));
                        }
                        if( in_Kanal.AlarmVerzögerung !=null)
                        {
                            this.priv_AlarmVerzögerung.Setzen(in_Kanal.AlarmVerzögerung, in_Kanal.FehlerCode(WerteTypen.WerteTyp.eAlarmverzögerungszeit));
                        }
                        if (in_Kanal.AnzeigeBereichMaxWert != null)
                        {
                            this.priv_AnzeigeBereichMaxWert.Setzen(in_Kanal.AnzeigeBereichMaxWert, in_Kanal.FehlerCode(WerteTypen.WerteTyp.eAnzeigeBereichMaxWert));
                        }
                        if (in_Kanal.AnzeigeBereichMinWert != null)
                        {
                            this.priv_AnzeigeBereichMinWert.Setzen(in_Kanal.AnzeigeBereichMinWert, in_Kanal.FehlerCode(WerteTypen.WerteTyp.eAnzeigeBereichMinWert));
                        }
                        if (in_Kanal.AnzeigeEinheit != null)
                        {
                            this.priv_AnzeigeEinheit.Setzen(in_Kanal.AnzeigeEinheit, in_Kanal.FehlerCode(WerteTypen.WerteTyp.eAnzeigeEinheit));
                        }
                        if (in_Kanal.AnzeigeMessart != null)
                        {
                            this.priv_AnzeigeMessart.Setzen(in_Kanal.AnzeigeMessart, in_Kanal.FehlerCode(WerteTypen.WerteTyp.eAnzeigeMessart));
                        }
                        if (in_Kanal.AnzeigeMesswert != null)
                        {
                            // Writing through Setzen also stamps this channel's measurement tick
                            // with the time of the copy, not the source's original time.
                            this.priv_AnzeigeMesswert.Setzen(in_Kanal.AnzeigeMesswert, in_Kanal.FehlerCode(WerteTypen.WerteTyp.eAnzeigeMesswert));
                        }
                        if (in_Kanal.StatusCode != null)
                        {
                            // FehlerCode(eStatuscode) has no case and yields 0, so a copied status
                            // is always stored as valid. The saved previous status is not updated
                            // here, unlike in WertSetzen.
                            this.priv_StatusCode.Setzen(in_Kanal.StatusCode, in_Kanal.FehlerCode(WerteTypen.WerteTyp.eStatuscode));
                        }
                        if (in_Kanal.AnzeigeDezimalPunktPosition != null)
                        {
                            this.priv_i16_DezimalPunktPosition = in_Kanal.AnzeigeDezimalPunktPosition;
                        }
                        if (in_Kanal.MessBereichMaxWert != null)
                        {
                            this.priv_MessBereichMaxWert.Setzen(in_Kanal.MessBereichMaxWert, in_Kanal.FehlerCode(WerteTypen.WerteTyp.eMessBereichMaxWert));
                        }
                        if (in_Kanal.MessBereichMinWert != null)
                        {
                            this.priv_MessBereichMinWert.Setzen(in_Kanal.MessBereichMinWert, in_Kanal.FehlerCode(WerteTypen.WerteTyp.eMessBereichMinWert));
                        }
                        if (in_Kanal.MessEinheit != null)
                        {
                            this.priv_MessEinheit.Setzen(in_Kanal.MessEinheit, in_Kanal.FehlerCode(WerteTypen.WerteTyp.eMessEinheit));
                        }
                        if (in_Kanal.MessMessart != null)
                        {
                            this.priv_MessMessart.Setzen(in_Kanal.MessMessart, in_Kanal.FehlerCode(WerteTypen.WerteTyp.eMessMessart));
                        }
                        return true;
                    }
                    catch(Exception _Exec)
                    {
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), _Exec, false);
                    }
                }
                return false;

            }

            /// <summary>
            /// Copies recording flag, descriptions and cycle time through the property setters, so
            /// the recording setter resets the stopwatch and the cycle setter clamps and restarts
            /// timing. Each value is assigned only when it differs, which avoids needless restarts.
            /// The result is true whenever the identity matches, even when nothing changed.
            /// </summary>
            public Boolean KanalEinstellungenÄndern(Kanal in_Kanal)
            {
                if ((this.SerienNummer == in_Kanal.SerienNummer) && (this.KanalNummer == in_Kanal.KanalNummer))
                {
                    // Kanal Einstellungen
                    // in Aufzeichnungen übernehmen
                    if (this.priv_b_VerwendeKanalInAufzeichnung != in_Kanal.VerwendeKanalInAufzeichnung)
                    {
                        this.VerwendeKanalInAufzeichnung = in_Kanal.VerwendeKanalInAufzeichnung;
                    }
                    if (this.BeschreibungName != in_Kanal.BeschreibungName)
                    {
                        this.BeschreibungName = in_Kanal.BeschreibungName;
                    }
                    if (this.BeschreibungText != in_Kanal.BeschreibungText)
                    {
                        this.BeschreibungText = in_Kanal.BeschreibungText;
                    }
                    if( this.privtsZyklusZeit!=in_Kanal.ZyklusZeit )
                    {
                        this.ZyklusZeit = in_Kanal.ZyklusZeit;
                    }
                    return true;
                }
                return false;
            }
            #endregion
            #region Private

            /// <summary>
            /// Despite being a getter, every read advances the channel's cursor. The order is
            /// Einheit, Messart, AlarmMin, AlarmMax, Alarmverzögerung, AnzeigeBereichMin,
            /// AnzeigeBereichMax, MessEinheit, MessMessart, MessBereichMin, MessBereichMax, then
            /// eEnde. Starting from the constructor's eAnzeigeMesswert, the first read returns
            /// eAnzeigeEinheit. After eEnde, which has no case, the walk restarts at
            /// eAnzeigeEinheit.
            /// </summary>
            public WerteTypen.WerteTyp NächsterWertWennNichtsGemachtWird
            {
                get
                {
                    WerteTypen.WerteTyp _nextWert = WerteTypen.WerteTyp.eAnzeigeEinheit;
                    // When the current type last read -38, the switch is skipped and the walk
                    // restarts at eAnzeigeEinheit. FehlerCode yields 0 for types without a case,
                    // so those never trigger this jump.
                    if (FehlerCode(priv_WerteTyp) != -38)
                    {
                        switch (priv_WerteTyp)
                        {
                            case (WerteTypen.WerteTyp.eAnzeigeMesswert):
                                {
                                    _nextWert = WerteTypen.WerteTyp.eAnzeigeEinheit;
                                }
                                break;
                            case (WerteTypen.WerteTyp.eAnzeigeEinheit):
                                {
                                    _nextWert = WerteTypen.WerteTyp.eAnzeigeMessart;
                                }
                                break;
                            case (WerteTypen.WerteTyp.eAnzeigeMessart):
                                {
                                    _nextWert = WerteTypen.WerteTyp.eAlarmMinWert;
                                }
                                break;
                            case (WerteTypen.WerteTyp.eAlarmMinWert):
                                {
                                    _nextWert = WerteTypen.WerteTyp.eAlarmMaxWert;
                                }
                                break;
                            case (WerteTypen.WerteTyp.eAlarmMaxWert):
                                {
                                    _nextWert = WerteTypen.WerteTyp.eAlarmverzögerungszeit;
                                }
                                break;
                            case (WerteTypen.WerteTyp.eAlarmverzögerungszeit):
                                {
                                    _nextWert = WerteTypen.WerteTyp.eAnzeigeBereichMinWert;
                                }
                                break;
                            case (WerteTypen.WerteTyp.eAnzeigeBereichMinWert):
                                {
                                    _nextWert = WerteTypen.WerteTyp.eAnzeigeBereichMaxWert;
                                }
                                break;
                            case (WerteTypen.WerteTyp.eAnzeigeBereichMaxWert):
                                {
                                    _nextWert = WerteTypen.WerteTyp.eMessEinheit;
                                }
                                break;
                            case (WerteTypen.WerteTyp.eMessEinheit):
                                {
                                    _nextWert = WerteTypen.WerteTyp.eMessMessart;
                                }
                                break;
                            case (WerteTypen.WerteTyp.eMessMessart):
                                {
                                    _nextWert = WerteTypen.WerteTyp.eMessBereichMinWert;
                                }
                                break;
                            case (WerteTypen.WerteTyp.eMessBereichMinWert):
                                {
                                    _nextWert = WerteTypen.WerteTyp.eMessBereichMaxWert;
                                }
                                break;
                            case (WerteTypen.WerteTyp.eMessBereichMaxWert):
                                {
                                    _nextWert = WerteTypen.WerteTyp.eEnde;
                                }
                                break;

                        }
                    }
                    // Stored before returning, so two reads in a row skip one value type.
                    this.priv_WerteTyp = _nextWert;
                    return _nextWert;
                }
            }
            #endregion
        }
        /// <summary>
        /// Channel whose value comes from a user code fragment compiled into the class
        /// VirtuellerKanal.Code.Berechnung. It keeps the channels to watch, passes them into the
        /// compiled object by reflection, and receives each result through that object's
        /// evh_MesswertGeändert event, which feeds MesswertGeändert_EventHandler. The compiled
        /// parts are not serialized, so after deserialization Kompilieren has to run again.
        /// </summary>
        [Serializable()]
        public class VirtuellerKanal : Kanal
        {
            /// <summary>
            /// The field: target keeps the event's backing delegate, and with it every subscriber,
            /// out of serialization.
            /// </summary>
            [field: NonSerialized()]
            public event EventHandler evh_BerechneterWertHatSichGeändert;
            /// <summary>
            /// Filled only by a failed compile, and cleared by KompilationFreigeben. A successful
            /// compile does not reset it.
            /// </summary>
            private CompilerErrorCollection priv_CompilationsFehler;
            
            [NonSerialized()]
            private Assembly priv_VirtuelleKanalBerechnung;
            [NonSerialized()]
            private Object priv_o_VirtuelleKanalBerechnung;
            [NonSerialized()]
            private Type priv_t_VirtuelleKanalBerechnung;

            /// <summary>
            /// Unique identity of the virtual channel. Computer rejects a second channel with the
            /// same GUID, and its text is used as GeräteType.
            /// </summary>
            private Guid priv_GUID;
            /// <summary>
            /// Holds the same Kanal instances that are passed into the compiled object, so both
            /// lists refer to one set of objects.
            /// </summary>
            private List<Kanal> priv_KanalListe;

            private String priv_str_CompilationsCode;
            private String priv_str_UserCodeFragment;

            /// <summary>
            /// Last computed result. It stays null until the first result arrives through the event
            /// or through BerechneterWert.
            /// </summary>
            private Nullable<Double> priv_BerechneterWert;

            public CompilerErrorCollection KompilationsFehler
            {
                get { return priv_CompilationsFehler; }
            }
            public Guid GUID
            {
                get { return priv_GUID; }
            }
            public List<Kanal> ZuÜberwachendenKanäle
            {
                get { return priv_KanalListe; }
            }
            /// <summary>
            /// Registers a channel with the compiled object first, when one exists, and then with
            /// the local list. There is no duplicate check, and exceptions from the reflected call
            /// reach the caller.
            /// </summary>
            public void ZuÜberwachendenKanalHinzufügen(Kanal in_Kanal)
            {
                if (priv_VirtuelleKanalBerechnung != null)
                {
                    MethodInfo MethInfo = this.priv_t_VirtuelleKanalBerechnung.GetMethod("KanalHinzufügen");
                    MethInfo.Invoke(this.priv_o_VirtuelleKanalBerechnung, new Object[] { in_Kanal });
                }
                priv_KanalListe.Add(in_Kanal);
            }

            /// <summary>
            /// Finds the first watched channel with the same serial and channel number, copies data
            /// and settings into it, and then calls the compiled KanalUpdaten with that stored
            /// instance. Because the compiled list holds the same instance, KanalUpdaten copies the
            /// channel onto itself and runs Ausführen, which raises the result event when the value
            /// is non-null.
            /// </summary>
            public void ZuÜberwachendeKanäleUpdaten(KanalBeschreibung.Kanal in_Kanal)
            {
                foreach (Kanal _Kanal in this.priv_KanalListe)
                {
                    if ((_Kanal.SerienNummer == in_Kanal.SerienNummer) && (_Kanal.KanalNummer == in_Kanal.KanalNummer))
                    {
                        _Kanal.KanalDatenÄndern(in_Kanal);
                        _Kanal.KanalEinstellungenÄndern(in_Kanal);

                        if (priv_VirtuelleKanalBerechnung != null)
                        {
                            try
                            {
                                MethodInfo MethInfo = this.priv_t_VirtuelleKanalBerechnung.GetMethod("KanalUpdaten");
                                MethInfo.Invoke(this.priv_o_VirtuelleKanalBerechnung, new Object[] { _Kanal });
                            }
                            catch (Exception _Exec)
                            {
                                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), _Exec, false);
                            }
                        }
                        // Only the first match is updated, so a channel added twice has its second
                        // entry left stale.
                        break;
                    }
                }
            }

            /// <summary>
            /// Clears the compiled object's list and replaces the local list with a new one. A list
            /// obtained earlier from ZuÜberwachendenKanäle keeps its old contents.
            /// </summary>
            public void AlleZuÜberwachendenKanäleEntfernen()
            {
                if (priv_VirtuelleKanalBerechnung != null)
                {
                    MethodInfo MethInfo = this.priv_t_VirtuelleKanalBerechnung.GetMethod("AlleKanäleEntfernen");
                    MethInfo.Invoke(this.priv_o_VirtuelleKanalBerechnung, null);
                }
                priv_KanalListe = new List<Kanal>();
            }

            public String KompilationsCode
            {
                get { return this.priv_str_CompilationsCode; }
            }
            public String UserCodeFragment
            {
                get { return this.priv_str_UserCodeFragment; }
            }

            /// <summary>
            /// Uses the GUID text as device type and the name as both Bezeichner and
            /// BeschreibungName. All ranges, units and alarm settings start at 0. Example: with
            /// range and alarm limits all 0, a first result of 5 sets the over-range status and
            /// then the over-max-alarm status.
            /// </summary>
            public VirtuellerKanal(String in_str_NameDesKanals, Guid in_GUID, Decimal in_dec_SerienNummer, Int16 in_i16_KanalNummer)
                : base(in_dec_SerienNummer, in_i16_KanalNummer, in_GUID.ToString())
            {
                this.priv_KanalListe = new List<Kanal>();
                this.priv_GUID = in_GUID;
                base.Bezeichner = in_str_NameDesKanals;
                base.BeschreibungName = in_str_NameDesKanals;
                // The alarm settings go in as writes with code 0, which the write path accepts.
                // The ranges and units below go in as reads, and the float 0f is converted to 0.0
                // or 0.
                this.WertSetzen(WerteTypen.WerteTyp.eAlarmMinWert, DateTime.UtcNow, 0f, 0, false);
                this.WertSetzen(WerteTypen.WerteTyp.eAlarmMaxWert, DateTime.UtcNow, 0f, 0, false);
                this.WertSetzen(WerteTypen.WerteTyp.eAlarmverzögerungszeit, DateTime.UtcNow, 0f, 0, false);
                this.WertSetzen(WerteTypen.WerteTyp.eAnzeigeBereichMaxWert, DateTime.UtcNow, 0f, 0, true);
                this.WertSetzen(WerteTypen.WerteTyp.eAnzeigeBereichMinWert, DateTime.UtcNow, 0f, 0, true);
                this.WertSetzen(WerteTypen.WerteTyp.eAnzeigeEinheit, DateTime.UtcNow, 0f, 0, true);
                this.WertSetzen(WerteTypen.WerteTyp.eMessBereichMaxWert , DateTime.UtcNow, 0f, 0, true);
                this.WertSetzen(WerteTypen.WerteTyp.eMessBereichMinWert, DateTime.UtcNow, 0f, 0, true);
                this.WertSetzen(WerteTypen.WerteTyp.eMessEinheit, DateTime.UtcNow, 0f, 0, true);
            }

            /// <summary>
            /// Receives the compiled object's event. sender is expected to be an object[] whose
            /// first element is the new result, which is the shape the generated Ausführen passes.
            /// Only a changed value is processed: the value is stored, forwarded through
            /// evh_BerechneterWertHatSichGeändert, and checked against the range and alarm limits,
            /// which set status codes.
            /// </summary>
            private void MesswertGeändert_EventHandler(Object sender, EventArgs e)
            {
                // A sender that is not an object[] makes the cast yield null, and the index access
                // below then throws.
                Object[] _o_Arrary = sender as Object[];
                if (_o_Arrary[0] != null)
                {
                    Double _dbl_Temp = Convert.ToDouble(_o_Arrary[0]);
                    // Comparing a double with a null double? gives true, so the first result after
                    // construction always counts as a change.
                    if (_dbl_Temp != this.priv_BerechneterWert)
                    {
                        this.priv_BerechneterWert = _dbl_Temp;

                        if (this.evh_BerechneterWertHatSichGeändert != null)
                        {
                            // Subscribers receive an object[] of UTC time, the raw result and this
                            // channel's GUID as sender, with empty event args.
                            this.evh_BerechneterWertHatSichGeändert(new Object[] { DateTime.Now.ToUniversalTime(), _o_Arrary[0], this.GUID }, EventArgs.Empty);
                        }
                        // One timestamp is shared by every status write below.
                        DateTime _dt_CurrentTime = DateTime.Now.ToUniversalTime();
                        // Limits take part only when both bounds of a pair are visible. A hidden
                        // bound disables both checks of that pair.
                        if ((base.AnzeigeBereichMaxWert != null) && (base.AnzeigeBereichMinWert != null))
                        {
                            if ((this.priv_BerechneterWert > base.AnzeigeBereichMaxWert))
                            {
                                // Written as a read result with code 0, so it is applied at once.
                                // Each write also saves the previous status, which the
                                // bit-difference properties use.
                                base.WertSetzen(WerteTypen.WerteTyp.eStatuscode, _dt_CurrentTime, 
                                                Lokalisierung.Lokalisierung.SystemStatus.SytemStatusÜberMessBereich, 0,true);
                            }
                            if ((this.priv_BerechneterWert < base.AnzeigeBereichMinWert))
                            {
                                base.WertSetzen(WerteTypen.WerteTyp.eStatuscode, _dt_CurrentTime, 
                                                Lokalisierung.Lokalisierung.SystemStatus.SytemStatusUnterMessBereich, 0, true);
                            }
                        }

                        // Runs after the range checks, and each write replaces the whole status.
                        // When a result breaks both a range and an alarm limit, the alarm status
                        // is what remains.
                        if ((base.AlarmMaxWert != null) && (base.AlarmMinWert != null))
                        {
                            if ((this.priv_BerechneterWert > base.AlarmMaxWert))
                            {
                                base.WertSetzen(WerteTypen.WerteTyp.eStatuscode, _dt_CurrentTime,
                                                Lokalisierung.Lokalisierung.SystemStatus.SystemStatusÜberMaxAlarm, 0, true);
                            }
                            if ((this.priv_BerechneterWert < base.AlarmMinWert))
                            {
                                base.WertSetzen(WerteTypen.WerteTyp.eStatuscode, _dt_CurrentTime,
                                                Lokalisierung.Lokalisierung.SystemStatus.SystemStatusUnterMinAlarm, 0, true);
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Detaches the event handler from the compiled object through the event's remove
            /// accessor, then drops the assembly, instance, type and error list. Because
            /// Kompilieren builds only while no assembly is held, calling this is what allows a new
            /// fragment to be compiled.
            /// </summary>
            public void KompilationFreigeben()
            {
                if (priv_VirtuelleKanalBerechnung != null)
                {
                    EventInfo _evi_messwertÄndertsich = priv_t_VirtuelleKanalBerechnung.GetEvent("evh_MesswertGeändert");
                    Type _type_ = _evi_messwertÄndertsich.EventHandlerType;
                    MethodInfo _mi_EventMethode = this.GetType().GetMethod("MesswertGeändert_EventHandler", BindingFlags.Instance | BindingFlags.NonPublic);
                    // Binds the private handler to this instance by name. The delegate type must
                    // come from the event itself, because the compiled event type is known only at
                    // run time.
                    Delegate _d_EH = Delegate.CreateDelegate(_type_, this, _mi_EventMethode.Name);
                    MethodInfo temp = _evi_messwertÄndertsich.GetRemoveMethod();
                    object[] addHandlerArgs = { _d_EH };
                    temp.Invoke(priv_o_VirtuelleKanalBerechnung, addHandlerArgs);
                }                                
                priv_VirtuelleKanalBerechnung = null;
                priv_o_VirtuelleKanalBerechnung = null;
                priv_t_VirtuelleKanalBerechnung = null;
                priv_CompilationsFehler = null;
            }

            /// <summary>
            /// Runs only while nothing is compiled. It keeps the fragment, compiles it, creates the
            /// Berechnung instance, loads the watched channels into it, runs Ausführen once, and
            /// then attaches the result handler. That first Ausführen runs before the handler is
            /// attached, so its result reaches neither priv_BerechneterWert nor subscribers.
            /// </summary>
            public void Kompilieren(String in_str_BenutzerDefiniertesCodeFragment)
            {
                try
                {
                    if (priv_VirtuelleKanalBerechnung == null)
                    {
                        priv_str_UserCodeFragment = in_str_BenutzerDefiniertesCodeFragment;
                        // A failed compile returns null here. The next line then throws, the catch
                        // reports it, KompilationsFehler holds the errors, and the assembly field
                        // stays null, so a later call can try again.
                        priv_VirtuelleKanalBerechnung = this.CompileCode(in_str_BenutzerDefiniertesCodeFragment);
                        this.priv_o_VirtuelleKanalBerechnung = priv_VirtuelleKanalBerechnung.CreateInstance("VirtuellerKanal.Code.Berechnung");
                        this.priv_t_VirtuelleKanalBerechnung = this.priv_o_VirtuelleKanalBerechnung.GetType();
                        MethodInfo MethInfo = this.priv_t_VirtuelleKanalBerechnung.GetMethod("AlleKanäleEntfernen");
                        // Starts the compiled object from an empty list before adding the current
                        // channels, so its list matches priv_KanalListe.
                        MethInfo.Invoke(this.priv_o_VirtuelleKanalBerechnung, null);
                        if (this.priv_KanalListe != null)
                        {
                            MethodInfo MethInfoKanal = this.priv_t_VirtuelleKanalBerechnung.GetMethod("KanalHinzufügen");
                            foreach (Kanal _Kanal in this.priv_KanalListe)
                            {
                                MethInfoKanal.Invoke(this.priv_o_VirtuelleKanalBerechnung, new Object[] { _Kanal });
                            }
                        }
                        if (priv_VirtuelleKanalBerechnung != null)
                        {
                            MethodInfo MethInfoBerechnung = this.priv_t_VirtuelleKanalBerechnung.GetMethod("Ausführen");
                            MethInfoBerechnung.Invoke(this.priv_o_VirtuelleKanalBerechnung, null);
                            EventInfo _evi_messwertÄndertsich = priv_t_VirtuelleKanalBerechnung.GetEvent("evh_MesswertGeändert");
                            Type _type_ = _evi_messwertÄndertsich.EventHandlerType;
                            MethodInfo _mi_EventMethode = this.GetType().GetMethod("MesswertGeändert_EventHandler", BindingFlags.Instance | BindingFlags.NonPublic);
                            Delegate _d_EH = Delegate.CreateDelegate(_type_, this, _mi_EventMethode.Name);
                            MethodInfo temp = _evi_messwertÄndertsich.GetAddMethod();
                            object[] addHandlerArgs = { _d_EH };
                            temp.Invoke(priv_o_VirtuelleKanalBerechnung, addHandlerArgs);
                        }
                    }
                }
                catch (Exception _Exec)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), _Exec, false);
                }
            }

            /// <summary>
            /// List.Find returns null when no watched channel has both the serial and channel
            /// number.
            /// </summary>
            private Kanal KanalSuchen(Decimal in_dec_SerienNummer, Int16 in_i16_KanalNummer)
            {
                Kanal _Kanal = priv_KanalListe.Find((in_Kanal) =>
                {
                    return ((in_Kanal.SerienNummer == in_dec_SerienNummer) && (in_Kanal.KanalNummer == in_i16_KanalNummer));
                });
                return _Kanal;
            }
            /// <summary>
            /// Wraps the fragment in a generated class and compiles it in memory with the C#
            /// CodeDom provider. It references System.dll and this assembly, so the generated code
            /// can use Kanal. The generated class exposes KanalUpdaten, KanalHinzufügen,
            /// AlleKanäleEntfernen and Ausführen, which the methods above call by name. Compiler
            /// errors give null and fill priv_CompilationsFehler.
            /// </summary>
            private Assembly CompileCode(String inputCode)
            {
                CodeDomProvider _CodeDomProvider = CodeDomProvider.CreateProvider("CSharp");
                CompilerParameters _CompilerParameters = new CompilerParameters();
                _CompilerParameters.ReferencedAssemblies.Add("System.dll");
                _CompilerParameters.ReferencedAssemblies.Add(typeof(KanalBeschreibung).Assembly.Location);
                _CompilerParameters.CompilerOptions = "/t:library";
                _CompilerParameters.GenerateInMemory = true;

                StringBuilder _StringBuilder = new StringBuilder();
                _StringBuilder.AppendLine("using System;");
                _StringBuilder.AppendLine("using System.Collections.Generic;");
                _StringBuilder.AppendLine("namespace VirtuellerKanal.Code");
                _StringBuilder.AppendLine("{");
                _StringBuilder.AppendLine("\tpublic class Berechnung");
                _StringBuilder.AppendLine("\t{");
                // The generated class keeps its own list of channels, filled only through
                // KanalHinzufügen and reset by AlleKanäleEntfernen.
                _StringBuilder.AppendLine("\t\tprivate System.Collections.Generic.List<KanalBeschreibung.KanalBeschreibung.Kanal> priv_ListeAllerKanäle = new List<KanalBeschreibung.KanalBeschreibung.Kanal>();");
                _StringBuilder.AppendLine("\t\tpublic event EventHandler evh_MesswertGeändert;");
                // Generated method: it copies the passed channel into every stored channel with
                // the same serial and channel number, then reruns the calculation. It returns null
                // when nothing matched.
                _StringBuilder.AppendLine("\t\tpublic double? KanalUpdaten(KanalBeschreibung.KanalBeschreibung.Kanal in_Kanal)");
                _StringBuilder.AppendLine("\t\t{");
                _StringBuilder.AppendLine("\t\t\tif (this.priv_ListeAllerKanäle != null)");
                _StringBuilder.AppendLine("\t\t\t{");
                _StringBuilder.AppendLine("\t\t\t\tbool _b_KanalWurdeGeändert = false;");
                _StringBuilder.AppendLine("\t\t\t\tforeach (KanalBeschreibung.KanalBeschreibung.Kanal _Kanal in this.priv_ListeAllerKanäle)");
                _StringBuilder.AppendLine("\t\t\t\t{");
                _StringBuilder.AppendLine("\t\t\t\t\tif (_Kanal.SerienNummer == in_Kanal.SerienNummer)");
                _StringBuilder.AppendLine("\t\t\t\t\t{");
                _StringBuilder.AppendLine("\t\t\t\t\t\tif (_Kanal.KanalNummer == in_Kanal.KanalNummer)");
                _StringBuilder.AppendLine("\t\t\t\t\t\t{");
                _StringBuilder.AppendLine("\t\t\t\t\t\t\t_Kanal.KanalDatenÄndern(in_Kanal);");
                _StringBuilder.AppendLine("\t\t\t\t\t\t\t_Kanal.KanalEinstellungenÄndern(in_Kanal);");
                _StringBuilder.AppendLine("\t\t\t\t\t\t\t_b_KanalWurdeGeändert = true;");
                _StringBuilder.AppendLine("\t\t\t\t\t\t}");
                _StringBuilder.AppendLine("\t\t\t\t\t}");
                _StringBuilder.AppendLine("\t\t\t\t}");
                _StringBuilder.AppendLine("\t\t\t\tif (_b_KanalWurdeGeändert == true)");
                _StringBuilder.AppendLine("\t\t\t\t{");
                _StringBuilder.AppendLine("\t\t\t\t\treturn this.Ausführen();");
                _StringBuilder.AppendLine("\t\t\t\t}");
                _StringBuilder.AppendLine("\t\t\t}");
                _StringBuilder.AppendLine("\t\t\treturn null;");
                _StringBuilder.AppendLine("\t\t}");
                _StringBuilder.AppendLine("\t\tpublic void KanalHinzufügen(KanalBeschreibung.KanalBeschreibung.Kanal in_Kanal)");
                _StringBuilder.AppendLine("\t\t{");
                _StringBuilder.AppendLine("\t\t\tthis.priv_ListeAllerKanäle.Add(in_Kanal);");
                _StringBuilder.AppendLine("\t\t}");
                _StringBuilder.AppendLine("\t\tpublic void AlleKanäleEntfernen()");
                _StringBuilder.AppendLine("\t\t{");
                _StringBuilder.AppendLine("\t\t\tthis.priv_ListeAllerKanäle = new List<KanalBeschreibung.KanalBeschreibung.Kanal>();");
                _StringBuilder.AppendLine("\t\t}");
                // The fragment reaches this lookup through the Kanal( rewrite. It yields null for
                // an unknown channel.
                _StringBuilder.AppendLine("\t\tprivate KanalBeschreibung.KanalBeschreibung.Kanal KanalSuchen(decimal in_dec_SerienNummer, Int16 in_i16_KanalNummer)");
                _StringBuilder.AppendLine("\t\t{");
                _StringBuilder.AppendLine("\t\t\tKanalBeschreibung.KanalBeschreibung.Kanal _GefundenerKanal = this.priv_ListeAllerKanäle.Find(delegate(KanalBeschreibung.KanalBeschreibung.Kanal in_Kanal)");
                _StringBuilder.AppendLine("\t\t\t{");
                _StringBuilder.AppendLine("\t\t\t\treturn ((in_Kanal.SerienNummer == in_dec_SerienNummer) && (in_Kanal.KanalNummer == in_i16_KanalNummer));");
                _StringBuilder.AppendLine("\t\t\t});");
                _StringBuilder.AppendLine("\t\t\treturn _GefundenerKanal;");
                _StringBuilder.AppendLine("\t\t}");
                _StringBuilder.AppendLine("\t\tpublic double? Ausführen()");
                _StringBuilder.AppendLine("\t\t{");
                _StringBuilder.AppendLine("\t\t\tdouble? _dbl_Messwert = null;");
                _StringBuilder.AppendLine("\t\t\ttry");
                _StringBuilder.AppendLine("\t\t\t{");
                // The fragment becomes the right-hand side of an assignment, so it must be one
                // expression and supply its own closing semicolon. Literal \t sequences become
                // tabs, newlines are indented, and every "Kanal(" becomes "KanalSuchen(". Example:
                // "Kanal(1234, 1).AnzeigeMesswert * 2;" becomes "_dbl_Messwert = KanalSuchen(1234,
                // 1).AnzeigeMesswert * 2;". The rewrite also touches any longer identifier ending
                // in Kanal followed by "(".
                _StringBuilder.AppendLine("\t\t\t\t_dbl_Messwert = " + inputCode.Replace("\\t", "\t").Replace("\n", "\r\n\t\t\t\t\t").Replace("Kanal(", "KanalSuchen("));
                _StringBuilder.AppendLine("\t\t\t\tif (_dbl_Messwert != null)");
                _StringBuilder.AppendLine("\t\t\t\t{");
                _StringBuilder.AppendLine("\t\t\t\t\tif (this.evh_MesswertGeändert != null)");
                _StringBuilder.AppendLine("\t\t\t\t\t{");
                // The result is sent as an object[] in the sender slot with null event args.
                // MesswertGeändert_EventHandler relies on this shape.
                _StringBuilder.AppendLine("\t\t\t\t\t\tthis.evh_MesswertGeändert(new object[] { _dbl_Messwert }, null);");
                _StringBuilder.AppendLine("\t\t\t\t\t}");
                _StringBuilder.AppendLine("\t\t\t\t}");
                _StringBuilder.AppendLine("\t\t\t}");
                // Exceptions from the fragment are swallowed. Example: KanalSuchen returns null
                // for an unknown channel, the member access throws, and Ausführen returns null
                // without raising the event.
                _StringBuilder.AppendLine("\t\t\tcatch (Exception exc)");
                _StringBuilder.AppendLine("\t\t\t{");
                _StringBuilder.AppendLine("\t\t\t}");
                _StringBuilder.AppendLine("\t\t\treturn _dbl_Messwert;");
                _StringBuilder.AppendLine("\t\t}");
                _StringBuilder.AppendLine("\t}");
                _StringBuilder.AppendLine("}");


                // The complete generated source is kept even when compilation fails, so
                // KompilationsCode can show the text the errors refer to.
                this.priv_str_CompilationsCode = _StringBuilder.ToString();

                CompilerResults _CompilerResults = _CodeDomProvider.CompileAssemblyFromSource(_CompilerParameters, _StringBuilder.ToString());
                // On errors the collection is kept and null is returned. CompiledAssembly is read
                // only after a successful compile.
                if (_CompilerResults.Errors.HasErrors)
                {
                    priv_CompilationsFehler = _CompilerResults.Errors;
                    return null;
                }
                return _CompilerResults.CompiledAssembly;
            }

            /// <summary>
            /// Hides Kanal.AnzeigeMesswert without checks and returns the last computed value. Code
            /// holding a Kanal-typed reference, as in Modul or KanalDatenÄndern, still gets the
            /// base property that reads the wrapper.
            /// </summary>
            public Nullable<Double> AnzeigeMesswert
            {
                get { return priv_BerechneterWert; }
            }
            /// <summary>
            /// Each read runs the calculation synchronously. Ausführen raises the event inside the
            /// Invoke call, so the handler updates priv_BerechneterWert, subscribers and status
            /// codes before this getter stores the same value again. Without a compiled object the
            /// last stored value is returned.
            /// </summary>
            public Nullable<Double> BerechneterWert
            {
                get
                {
                    if (this.priv_t_VirtuelleKanalBerechnung != null)
                    {
                        MethodInfo MethInfo = this.priv_t_VirtuelleKanalBerechnung.GetMethod("Ausführen");
                        Object _result = MethInfo.Invoke(this.priv_o_VirtuelleKanalBerechnung, null);
                        // A non-null double? result arrives boxed as a plain double, so the type
                        // test passes. A null result leaves the stored value unchanged.
                        if ((_result != null) && (_result.GetType() == typeof(Double)))
                        {
                            priv_BerechneterWert = Convert.ToDouble( _result);
                        }
                    }
                    return priv_BerechneterWert;
                }
            }
        }
        /// <summary>
        /// A Kanal subtype that adds only an indexer returning LoggerKanal and a ReInit that
        /// forwards to the base.
        /// </summary>
        [Serializable()]
        public class LoggerKanal : KanalBeschreibung.Kanal
        {

            /// <summary>
            /// Hides Kanal.ReInit rather than overriding it, so a call through a Kanal-typed
            /// reference runs the base method directly, which does the same work.
            /// </summary>
            public void ReInit()
            {
                base.ReInit();
            }
            public LoggerKanal this[Decimal in_dec_SerienNummer, Int16 in_i16_KanalNummer]
            {
                get
                {
                    if ((this.SerienNummer == in_dec_SerienNummer) && (this.KanalNummer == in_i16_KanalNummer))
                    {
                        return this;
                    }
                    return null;
                }
            }

            public LoggerKanal(Decimal in_dec_SerienNummer, Int16 in_i16_KanalNummer, String in_str_GeräteType)
                : base(in_dec_SerienNummer,in_i16_KanalNummer,in_str_GeräteType)
            {

            }


        }
        /// <summary>
        /// Module of measuring channels, where each channel sits at position KanalNummer - 1 and
        /// unused positions hold null.
        /// </summary>
        [Serializable()]
        public class Modul : BasisKanalBeschreibung
        {
            private String priv_str_GeräteType;
            private List<Kanal> priv_Kanäle;

            public void ReInit()
            {
                if (this.Kanäle != null)
                {
                    if (this.Kanäle.Count >= 0)
                    {
                        foreach (Kanal _Kanal in priv_Kanäle)
                        {
                            _Kanal.ReInit();
                        }
                    }
                }
            }

            public Modul(Decimal in_dec_SerienNummer, String in_str_GeräteType)
                : base(in_dec_SerienNummer)
            {
                priv_Kanäle = new List<Kanal>();
                priv_str_GeräteType = in_str_GeräteType;
            }

            public String GeräteType { get { return priv_str_GeräteType; } }

            public List<Kanal> Kanäle { get { return priv_Kanäle; } }
            /// <summary>
            /// Counts list slots, including null gaps. Example: a module holding only channel 3
            /// reports 3, while Schnittstelle.AnzahlDerVorhandenenKanäle counts 1 for it.
            /// </summary>
            public Int32 Kanalzahl
            {
                get
                {
                    if (priv_Kanäle != null)
                    {
                        return priv_Kanäle.Count;
                    }
                    else
                    {
                        return (-1);
                    }
                }
            }

            /// <summary>
            /// Places a channel at index KanalNummer - 1. It rejects null, negative numbers and a
            /// number already present, ignoring null slots when comparing. Example: on an empty
            /// list, channel 3 is padded to [null, null, K3], and adding channel 1 afterwards
            /// overwrites slot 0.
            /// </summary>
            public Boolean KanalHinzufügen(Kanal in_Kanal)
            {
                Boolean _b_Success = false;
                if (in_Kanal != null)
                {
                    if ((in_Kanal.SerienNummer != null) && (in_Kanal.KanalNummer >= 0))
                    {
                        Boolean _b_KanalExistiertSchon = false;
                        foreach (Kanal _Kanal in priv_Kanäle)
                        {
                            if (_Kanal != null)
                            {
                                if (_Kanal.KanalNummer == in_Kanal.KanalNummer)
                                {
                                    _b_KanalExistiertSchon = true;
                                    break;
                                }
                            }

                        }
                        if (_b_KanalExistiertSchon == false)
                        {
                            // Equal means the slot is the next free position, so a plain append
                            // keeps position and number aligned.
                            if (priv_Kanäle.Count == Convert.ToInt16(in_Kanal.KanalNummer -1))
                            {
                                priv_Kanäle.Add(in_Kanal);
                                _b_Success = true;
                            }
                            else if (priv_Kanäle.Count > Convert.ToInt16(in_Kanal.KanalNummer -1))
                            {
                                // A lower slot can only hold a null gap here, because a channel
                                // with that number was already rejected as a duplicate.
                                priv_Kanäle[Convert.ToInt16(in_Kanal.KanalNummer -1)] = in_Kanal;
                                _b_Success = true;
                            }
                            else if (priv_Kanäle.Count < Convert.ToInt16(in_Kanal.KanalNummer - 1))
                            {
                                while (priv_Kanäle.Count < Convert.ToInt16(in_Kanal.KanalNummer - 1))
                                {
                                    priv_Kanäle.Add(null);
                                }
                                priv_Kanäle.Add(in_Kanal);
                                _b_Success = true;
                            }

                        }
                    }
                }
                return _b_Success;
            }


            /// <summary>
            /// One-based lookup by channel number. Example: Kanal(3) reads slot 2. It can return
            /// null for a gap, and numbers below 1 or past the end also give null.
            /// </summary>
            public Kanal Kanal(Int32 in_i32_KanalNummer)
            {
                if ((in_i32_KanalNummer >= 1) && (priv_Kanäle.Count > Convert.ToInt16(in_i32_KanalNummer -1)))
                {
                    return priv_Kanäle[Convert.ToInt16(in_i32_KanalNummer-1)];
                }
                return null;
            }
            /// <summary>
            /// True when any recording channel reports a display-value error outside the codes
            /// 1101, 1001, 1000, 1100 and 2001. Channels with recording off, null slots and codes
            /// of 0 do not count. Exceptions are reported and give false.
            /// </summary>
            public Boolean IstEinFehlerVorhanden
            {
                get
                {
                    Boolean _b_ReturnWert = false;
                    try
                    {
                        // Locks the channel list itself, which excludes only other code that locks
                        // the same list object.
                        lock (this.priv_Kanäle)
                        {
                            foreach (Kanal _Kanal in this.priv_Kanäle)
                            {
                                if (_Kanal != null)
                                {
                                    if (_Kanal.FehlerCode(WerteTypen.WerteTyp.eAnzeigeMesswert) != 0)
                                    {
                                        if ((_Kanal.VerwendeKanalInAufzeichnung != null) && (true == _Kanal.VerwendeKanalInAufzeichnung))
                                        {
                                            Int64 _i64_FehlerCode = _Kanal.FehlerCode(WerteTypen.WerteTyp.eAnzeigeMesswert);
                                            if ((_i64_FehlerCode != 1101) &&
                                                (_i64_FehlerCode != 1001) &&
                                                (_i64_FehlerCode != 1000) &&
                                                (_i64_FehlerCode != 1100) &&
                                                (_i64_FehlerCode != 2001))
                                            {
                                                _b_ReturnWert = true;
                                                break;
                                            }
                                        }
                                    }
                                }

                            }
                        }
                        return _b_ReturnWert;
                    }
                    catch (Exception _Exec)
                    {
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), _Exec);
                    }
                    return false;
                }
            }
            /// <summary>
            /// True when any recording channel shows a visible, non-zero status. A status hidden by
            /// an error or unsupported mark does not count.
            /// </summary>
            public Boolean IstEinStatusVorhanden
            {
                get
                {
                    Boolean _b_ReturnWert = false;
                    try
                    {
                        lock (this.priv_Kanäle)
                        {
                            foreach (Kanal _Kanal in this.priv_Kanäle)
                            {
                                if (_Kanal != null)
                                {
                                    if ((_Kanal.VerwendeKanalInAufzeichnung != null) &&
                                        (true == _Kanal.VerwendeKanalInAufzeichnung))
                                    {
                                        if ((_Kanal.StatusCode != null) &&
                                                (_Kanal.StatusCode != 0))
                                        {
                                            _b_ReturnWert = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        return _b_ReturnWert;
                    }
                    catch (Exception _Exec)
                    {
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), _Exec);
                    }
                    return false;
                }
            }

        }
        /// <summary>
        /// Node that groups modules, identified only by serial number. Its modules are looked up by
        /// zero-based position.
        /// </summary>
        [Serializable()]
        public class Knoten : BasisKanalBeschreibung
        {
            private String priv_str_GeräteType;
            private List<Modul> priv_Module;

            public Knoten(Decimal in_dec_SerienNummer, String in_str_GeräteType)
                : base(in_dec_SerienNummer)
            {
                priv_Module = new List<Modul>();
                priv_str_GeräteType = in_str_GeräteType;
            }

            public String GeräteType { get { return priv_str_GeräteType; } }
            public List<Modul> Module { get { return priv_Module; } }
            public Int32 Modulzahl
            {
                get
                {
                    if (priv_Module != null)
                    {
                        return priv_Module.Count;
                    }
                    else
                    {
                        return (-1);
                    }
                }
            }

            /// <summary>
            /// Rejects null and a second module with the same serial number, and appends otherwise.
            /// </summary>
            public Boolean ModulHinzufügen(Modul in_Modul)
            {
                if (in_Modul != null)
                {
                    // Knoten werden einzig und alleine über
                    // Die Seriennummer Identifiziert
                    if (in_Modul.SerienNummer != null)
                    {
                        foreach (Modul _Modul in priv_Module)
                        {
                            if (_Modul.SerienNummer == in_Modul.SerienNummer)
                            {
                                return false;
                            }
                        }
                        priv_Module.Add(in_Modul);
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Zero-based position lookup, unlike Modul.Kanal, which is one-based. Out-of-range
            /// positions give null.
            /// </summary>
            public Modul Modul(Int32 in_i32_ModulNummer)
            {
                if ((in_i32_ModulNummer >= 0) && (priv_Module.Count > in_i32_ModulNummer))
                {
                    return priv_Module[in_i32_ModulNummer];
                }
                return null;
            }
        }

        /// <summary>
        /// One communication interface. It holds the status, the module, node and switching-module
        /// lists, the valid plugin types, file version data of the plugin, and the cursors that
        /// decide which channel is polled next.
        /// </summary>
        [Serializable()]
        public class Schnittstelle
        {

            #region Statusflags
            /// <summary>
            /// Many members are aliases with the same numeric value. For example, Ok, Initialisiert
            /// and SchnittstelleBereit are all 2, so comparisons treat them as one state, and the
            /// name an aliased value prints as is not chosen by this code.
            /// </summary>
            public enum Status
            {
                KonfigurationUngültig = -100,
                KonfigurationBereitsDurchgeführt = -99,
                KonfigurationWirdGeradeBearbeitet = -98,
                KonfigurationErfolgreichDurchgeführt = -90,
                KonfigurationFehlgeschlagen = -89,

                SucheGestartet = -30,
                SchnittstelleGefunden = -20,
                SucheBeendet = -10,

                StatusUnbekannt = 0,
                SchnittstelleGeöffnet = 1,
                SchnittstelleBereit = 2,
                SchnittstelleGeschlossen = 3,
                SchnittstelleNichtBereit = 4,

                ModulSucheLäuft = 10,
                ModulSucheBeendet = 11,

                WerteSindAbzuarbeiten = 20,
                AufzeichnungLäuft = 30,
                KeineLaufendeAufzeichnung = 31,

                // Dieselben Zustände unter den Namen der Kommunikations-Plug-ins (EASYBus, PelmeLia)
                Unknown = StatusUnbekannt, Undefiniert = StatusUnbekannt, NichtInitialisiert = StatusUnbekannt, NichtIdentifiziert = StatusUnbekannt,
                AutoSchnittstellenSuche = SucheGestartet, AutoKonfigInitialisiert = SucheGestartet,
                SchnittstelleVorhanden = SchnittstelleGefunden, Vorhanden = SchnittstelleGefunden,
                AutoSchnittstellenSucheBeendet = SucheBeendet, GeräteSucheAbgeschlossen = SucheBeendet, AutoKonfigGefunden = SucheBeendet, SucheBeendetOhneModulzusuchen = SucheBeendet,
                Geöffnet = SchnittstelleGeöffnet, OnlineFehlerfrei = SchnittstelleGeöffnet,
                Initialisiert = SchnittstelleBereit, Ok = SchnittstelleBereit,
                Geschlossen = SchnittstelleGeschlossen, Aus = SchnittstelleGeschlossen, Gestoppt = SchnittstelleGeschlossen,
                SchnittstellenFehler = SchnittstelleNichtBereit, Fehler = SchnittstelleNichtBereit, GÖffnenFehlgeschlagen = SchnittstelleNichtBereit,
                AutoModulSucheAktiv = ModulSucheLäuft, ModulesearchStarted = ModulSucheLäuft, SucheModuleNachmodulgesucht = ModulSucheLäuft,
                AutoModulSuchebeendet = ModulSucheBeendet, ModulesearchCompleted = ModulSucheBeendet, SucheBeendetModulgesucht = ModulSucheBeendet,

                // Dieselben Zustände unter den Namen des Anzeige-Clients (DrareRel) und seiner Baumansicht
                Gestartet = ModulSucheLäuft, Modulsuche_Gestartet = ModulSucheLäuft, Konfigurationsuche_Gestartet = KonfigurationWirdGeradeBearbeitet,
                Modulsuche_Beendet = ModulSucheBeendet, AufzeichnungStartet = AufzeichnungLäuft, AufzeichnungBeendet = KeineLaufendeAufzeichnung

            }
            #endregion
            #region intern

            /// <summary>
            /// Cursor for the due-channel scan: the module position and the channel position within
            /// it where the next search starts.
            /// </summary>
            private Int32 priv_i32_AbfrageModulIndex;
            private Int32 priv_i32_AbfrageKanalIndex;
            /// <summary>
            /// Separate cursor for the idle walk, so the two scans advance independently.
            /// </summary>
            private Int32 priv_i32_IdleModulIndex= 0;
            private Int32 priv_i32_IdleKanalIndex = 0;
            private Decimal priv_dec_IdleKanalSerienNummer= 0;
            /// <summary>
            /// Countdown of idle-walk wraps. Every 20th wrap produces one eSysInit request before
            /// the counter is set back to 20.
            /// </summary>
            private Int32 priv_i32_SysinitAufNullDurchführen = 20;

            #endregion

            private Status priv_Status;

            private List<Modul> priv_Module;
            private List<Knoten> priv_Knoten;
            private List<SchaltModul> priv_SchaltModule;

            private String priv_str_SchnittstellenName;
            private Int32 priv_i32_PluginIndex;
            private List<Type> priv_GültigePlugins = new List<Type>();
            private Type priv_PluginType;
            private Boolean priv_ModulsucheLäuftGerade;
            private Int32 priv_i32_FileMajorPart;
            private Int32 priv_i32_FileMinorPart;
            private Int32 priv_i32_FileBuildPart;
            private Int32 priv_i32_FilePrivatePart;
            private String priv_str_ErweiterteSchnittstellenKonfiguration;

            private String priv_str_FileInternalName = "";
            private String priv_str_SystemName;

            #region Public

            /// <summary>
            /// Forwards to every Modul in Module, which reinitialises its channels.
            /// </summary>
            public void ReInit()
            {
                if (Module != null)
                {
                    if (Module.Count >= 0)
                    {
                        foreach (Modul _Modul in priv_Module)
                        {
                            _Modul.ReInit();
                        }
                    }
                }
            }

            /// <summary>
            /// Round-robin search for the next channel due for polling. The search starts at the
            /// saved cursor, skips null slots and channels without recording, and returns the first
            /// channel whose cycle has run out. The cursor is then set just past that channel, so
            /// consecutive calls share the work across channels instead of restarting at the first
            /// one.
            /// </summary>
            public Boolean NächsteSerienNummerUndKanalZahlZumAbfragenBestimmen(out Nullable<Decimal> out_dec_SerienNummer, out Nullable<Int16> out_i16_KanalZahl,                
                DateTime in_dt_KorrigierteUniverselleUhrzeit,out Int32 out_i32_ModulIndex,out Int32 out_i32_KanalIndex)
            {
                out_dec_SerienNummer = null;
                out_i16_KanalZahl = null;
                out_i32_ModulIndex = priv_i32_AbfrageModulIndex;
                out_i32_KanalIndex = priv_i32_AbfrageKanalIndex;
                try
                {
                    if (priv_i32_AbfrageModulIndex < 0)
                    {
                        priv_i32_AbfrageModulIndex = 0;
                    }
                    if (priv_i32_AbfrageKanalIndex < 0)
                    {
                        priv_i32_AbfrageKanalIndex = 0;
                    }

                    // auf index Zaehlen (i32_ModulZaehler = [0; Module->Count] und i32_KanalZaehler = [0; Module[i32_ModulZaehler]->Kanäle->Count])
                    // es können nicht alle Kanäle immer abgefragt werden, weil sonst das Updaten der Oberfläche zu lange dauert

                    // am anfang wird das letzte Modul und der letzte Kanal herausgesucht


                    for (Int32 _i32_ModulZaehler = priv_i32_AbfrageModulIndex; _i32_ModulZaehler < Module.Count; _i32_ModulZaehler++)
                    {
                        // am anfang wird der letzte Kanal herausgesucht
                        for (Int32 _i32_KanalZaehler = priv_i32_AbfrageKanalIndex; _i32_KanalZaehler < Module[_i32_ModulZaehler].Kanäle.Count; _i32_KanalZaehler++)
                        {
                            if (Module[_i32_ModulZaehler].Kanäle[_i32_KanalZaehler] == null)
                            {
                                continue;
                            }
                            // The serial and channel outputs are overwritten for every channel
                            // examined, not only for a due one. After a false result they can
                            // still name a channel that was not due, so only the return value
                            // shows whether a channel was found.
                            out_dec_SerienNummer = Module[_i32_ModulZaehler].Kanäle[_i32_KanalZaehler].SerienNummer.Value;
                            out_i16_KanalZahl = Module[_i32_ModulZaehler].Kanäle[_i32_KanalZaehler].KanalNummer;
                            out_i32_ModulIndex = priv_i32_AbfrageModulIndex;
                            out_i32_KanalIndex = priv_i32_AbfrageKanalIndex;
                            if ((Module[_i32_ModulZaehler].Kanäle[_i32_KanalZaehler].VerwendeKanalInAufzeichnung != null) &&
                                (true == Module[_i32_ModulZaehler].Kanäle[_i32_KanalZaehler].VerwendeKanalInAufzeichnung))
                            {
                                if (Module[_i32_ModulZaehler].Kanäle[_i32_KanalZaehler].ZyklusZeitAbgelaufen)
                                {
                                    priv_i32_AbfrageModulIndex = _i32_ModulZaehler;
                                    priv_i32_AbfrageKanalIndex = _i32_KanalZaehler + 1;
                                    return true;
                                }
                            }
                        }
                        // Reaching the end of a module moves the cursor to the start of the next
                        // one. The channel start then counts from 0 for every later module.
                        priv_i32_AbfrageKanalIndex = 0;
                        priv_i32_AbfrageModulIndex++;
                    }
                    // After a full pass without a due channel, the cursor wraps to the first
                    // channel of the first module and that one channel is tested once more. With
                    // no modules, or a null first slot, this access throws, and the inner catch
                    // reports it.
                    if ((priv_i32_AbfrageModulIndex >= 0) &&
                        (priv_i32_AbfrageModulIndex >= Module.Count))
                    {
                        try
                        {
                            priv_i32_AbfrageKanalIndex = 0;
                            priv_i32_AbfrageModulIndex = 0;

                            out_dec_SerienNummer = Module[priv_i32_AbfrageModulIndex].Kanäle[priv_i32_AbfrageKanalIndex].SerienNummer.Value;
                            out_i16_KanalZahl = Module[priv_i32_AbfrageModulIndex].Kanäle[priv_i32_AbfrageKanalIndex].KanalNummer;
                            out_i32_ModulIndex = priv_i32_AbfrageModulIndex;
                            out_i32_KanalIndex = priv_i32_AbfrageKanalIndex;                            
                            if ((Module[priv_i32_AbfrageModulIndex].Kanäle[priv_i32_AbfrageKanalIndex].VerwendeKanalInAufzeichnung != null) &&
                                (true == Module[priv_i32_AbfrageModulIndex].Kanäle[priv_i32_AbfrageKanalIndex].VerwendeKanalInAufzeichnung))
                            {
                                if (Module[priv_i32_AbfrageModulIndex].Kanäle[priv_i32_AbfrageModulIndex].ZyklusZeitAbgelaufen)
                                {
                                    priv_i32_AbfrageKanalIndex++;
                                    return true;
                                }
                            }
                        }
                        catch (Exception _Exec)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), _Exec, false);
                        }
                    }
                }
                catch (Exception _Exec)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), _Exec, false);
                    priv_i32_AbfrageKanalIndex = 0;
                    priv_i32_AbfrageModulIndex = 0;
                }
                out_i32_ModulIndex = priv_i32_AbfrageModulIndex;
                out_i32_KanalIndex = priv_i32_AbfrageKanalIndex;
                return false;
            }

            /// <summary>
            /// Counts the real channels across all modules, skipping null gap slots. It returns -1
            /// when an exception occurs during the count.
            /// </summary>
            public Int64 AnzahlDerVorhandenenKanäle
            {
                get
                {
                    try
                    {
                        Int64 _AnzahlKanäle = 0;
                        foreach( Modul _Modul in priv_Module)
                        {
                            if( _Modul!=null)
                            {
                                foreach( Kanal _Kanal in _Modul.Kanäle)
                                {
                                    if( _Kanal!=null)
                                    {
                                        _AnzahlKanäle++;
                                    }                                 
                                }                                
                            }                            
                        }
                        return _AnzahlKanäle;
                    }
                    catch (Exception _Exec)
                    {
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), _Exec, false);
                    }
                    return -1;
                }
            }
            /// <summary>
            /// A plain field. ModulsucheLäuftGerade also overwrites it.
            /// </summary>
            public Status SchnittstellenStatus
            {
                get { return priv_Status; }
                set { priv_Status = value; }
            }

            /// <summary>
            /// Idle walk: each call returns the next non-null channel regardless of recording or
            /// cycle time, together with the next value type from that channel's cursor, which the
            /// call advances. After the last channel the walk wraps and returns false. Every 20th
            /// wrap instead returns an eSysInit request, provided any module or switching module
            /// exists.
            /// </summary>
            public Boolean IdleSerienNummerUndKanalZahlBestimmen(out Nullable<Decimal> out_dec_SerienNummer,out Nullable<Int16> out_i16_KanalZahl, 
                out Nullable<WerteTypen.WerteTyp> out_WerteTyp, out Int32 out_i32_ModulIndex, out Int32 out_i32_KanalIndex)
            {
                out_dec_SerienNummer = null;
                out_i16_KanalZahl = null;
                out_WerteTyp = null;
                out_i32_ModulIndex = priv_i32_IdleModulIndex;
                out_i32_KanalIndex = priv_i32_IdleKanalIndex;
                try
                {
                    if (priv_i32_IdleModulIndex < 0)
                    {
                        priv_i32_IdleModulIndex = 0;
                    }
                    if (priv_i32_IdleKanalIndex < 0)
                    {
                        priv_i32_IdleKanalIndex = 0;
                    }

                    // auf index Zaehlen (i32_ModulZaehler = [0; Module->Count] und i32_KanalZaehler = [0; Module[i32_ModulZaehler]->Kanäle->Count])
                    // es können nicht alle Kanäle immer abgefragt werden, weil sonst das Updaten der Oberfläche zu lange dauert

                    // am anfang wird das letzte Modul und der letzte Kanal herausgesucht

                    for (Int32 _i32_ModulZaehler=priv_i32_IdleModulIndex; _i32_ModulZaehler <  Module.Count; _i32_ModulZaehler++)
                    {
                        // am anfang wird der letzte Kanal herausgesucht
                        for (Int32 _i32_KanalZaehler = priv_i32_IdleKanalIndex; _i32_KanalZaehler < Module[_i32_ModulZaehler].Kanäle.Count; _i32_KanalZaehler++)
                        {
                            if (Module[_i32_ModulZaehler].Kanäle[_i32_KanalZaehler] != null)
                            {
                                //Modul->Zähler, Kanal->Zähler
                                out_dec_SerienNummer = Module[_i32_ModulZaehler].Kanäle[_i32_KanalZaehler].SerienNummer.Value;
                                out_i16_KanalZahl = Module[_i32_ModulZaehler].Kanäle[_i32_KanalZaehler].KanalNummer;
                                // Reading this property advances the channel's own value cursor,
                                // so each visit to a channel asks for a different value type.
                                out_WerteTyp = Module[_i32_ModulZaehler].Kanäle[_i32_KanalZaehler].NächsterWertWennNichtsGemachtWird;
                                out_i32_ModulIndex = _i32_ModulZaehler;
                                out_i32_KanalIndex = _i32_KanalZaehler;
                                priv_i32_IdleModulIndex = _i32_ModulZaehler;
                                // The cursor moves just past the returned channel, so the next
                                // call continues with the following one.
                                priv_i32_IdleKanalIndex = _i32_KanalZaehler + 1;
                                return true;
                            }
                        }
                        priv_i32_IdleKanalIndex = 0;
                        priv_i32_IdleModulIndex++;
                    }
                    if ((priv_i32_IdleModulIndex >= 0) &&
                        (priv_i32_IdleModulIndex >= Module.Count))
                    {
                        try
                        {
                            priv_i32_IdleKanalIndex = 0;
                            priv_i32_IdleModulIndex = 0;

                            // Example: with three channels, calls 1 to 3 return channels and call
                            // 4 wraps and returns false with the countdown at 19. On the 20th wrap
                            // the countdown reaches 0, is set back to 20, and the eSysInit request
                            // is returned.
                            priv_i32_SysinitAufNullDurchführen--;
                            if (priv_i32_SysinitAufNullDurchführen <= 0)
                            {
                                priv_i32_SysinitAufNullDurchführen = 20;
                                if (this.Module.Count > 0 || this.SchaltModule.Count >0)
                                {
                                    //Modul->Identify, Kanal->-1
                                    out_dec_SerienNummer = 0;
                                    // The request carries serial number 0, channel -1 and indices
                                    // -1, which marks it as not belonging to any channel.
                                    out_i16_KanalZahl = (-1);
                                    out_WerteTyp = WerteTypen.WerteTyp.eSysInit;
                                    out_i32_ModulIndex = (-1);
                                    out_i32_KanalIndex = (-1);
                                    return true;
                                }
                            }
                        }
                        catch (Exception _Exec)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), _Exec, false);
                        }
                    }
                }
                catch (Exception _Exec)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), _Exec, false);
                    priv_i32_IdleKanalIndex = 0;
                    priv_i32_IdleModulIndex = 0;
                }
                out_i32_ModulIndex = priv_i32_IdleModulIndex;
                out_i32_KanalIndex = priv_i32_IdleKanalIndex;
                return false;
            }

            /// <summary>
            /// Returns the first channel with both serial and channel number, or null. The lock is
            /// taken on the list object that Module returns at the time of the call.
            /// </summary>
            public Kanal KanalSuchen(Decimal in_dec_SerienNummer, Int16 in_i16_KanalNummer)
            {
                lock (Module)
                {
                    foreach (Modul _Modul in Module)
                    {
                        foreach (Kanal _Kanal in _Modul.Kanäle)
                        {
                            if (_Kanal != null)
                            {
                                if ((_Kanal.SerienNummer == in_dec_SerienNummer) && (_Kanal.KanalNummer == in_i16_KanalNummer))
                                {
                                    return _Kanal;
                                }
                            }
                        }
                    }
                }
                return null;
            }
            public SchaltModul SchaltModulSuchen(decimal in_dec_SerienNummer)
            {
                foreach (SchaltModul _SchaltModul in this.priv_SchaltModule)
                {
                    if (_SchaltModul.SerienNummer == in_dec_SerienNummer)
                    {
                        return _SchaltModul;
                    }
                }
                return null;
            }

            /// <summary>
            /// Delegates to the first matching channel's KanalDatenÄndern and returns its result.
            /// It returns false when no module holds the channel.
            /// </summary>
            public Boolean KanalDatenÄndern(Kanal in_Kanal,DateTime in_dt_ZeitpunktDerÄnderung)
            {
                lock (Module)
                {
                    foreach (Modul _Modul in Module)
                    {
                        for (Int16 _i16_KanalCounter = 0; _i16_KanalCounter < _Modul.Kanäle.Count; _i16_KanalCounter++)
                        {
                            if (_Modul.Kanäle[_i16_KanalCounter] != null)
                            {
                                if ((_Modul.Kanäle[_i16_KanalCounter].SerienNummer == in_Kanal.SerienNummer) && (_Modul.Kanäle[_i16_KanalCounter].KanalNummer == in_Kanal.KanalNummer))
                                {
                                    return (_Modul.Kanäle[_i16_KanalCounter].KanalDatenÄndern(in_Kanal));
                                }
                            }
                        }
                    }
                }
                return false;
            }
            /// <summary>
            /// Same search as KanalDatenÄndern, but applies recording flag, descriptions and cycle
            /// time through Kanal.KanalEinstellungenÄndern.
            /// </summary>
            public Boolean KanalEinstellungenÄndern(KanalBeschreibung.Kanal in_Kanal)
            {
                lock (Module)
                {
                    foreach (Modul _Modul in Module)
                    {
                        for (Int16 _i16_KanalCounter = 0; _i16_KanalCounter < _Modul.Kanäle.Count; _i16_KanalCounter++)
                        {
                            if (_Modul.Kanäle[_i16_KanalCounter] != null)
                            {
                                if ((_Modul.Kanäle[_i16_KanalCounter].SerienNummer == in_Kanal.SerienNummer) && (_Modul.Kanäle[_i16_KanalCounter].KanalNummer == in_Kanal.KanalNummer))
                                {
                                    return (_Modul.Kanäle[_i16_KanalCounter].KanalEinstellungenÄndern(in_Kanal));
                                }
                            }
                        }
                    }
                }
                return false;
            }

            /// <summary>
            /// After this call, the matching module shares the argument's output list, as
            /// SchaltModul.SchaltModulDatenÄndern takes over the reference.
            /// </summary>
            public Boolean SchaltModulDatenÄndern(SchaltModul in_SchaltModul)
            {
                foreach (SchaltModul _SchaltModul in this.SchaltModule)
                {
                    if (_SchaltModul.SerienNummer == in_SchaltModul.SerienNummer)
                    {
                        return (_SchaltModul.SchaltModulDatenÄndern(in_SchaltModul));
                    }
                }
                return false;
            }

            public Boolean SchaltModulEinstellungenÄndern(SchaltModul in_SchaltModul)
            {
                foreach (SchaltModul _SchaltModul in this.SchaltModule)
                {
                    if (_SchaltModul.SerienNummer == in_SchaltModul.SerienNummer)
                    {
                        return (_SchaltModul.SchaltModulEinstellungenÄndern(in_SchaltModul));
                    }
                }
                return false;
            }
            #endregion
            #region Module

            public List<Modul> Module
            {
                get { return priv_Module; }
            }
            public Int32 Modulzahl
            {
                get
                {
                    if (priv_Module != null)
                    {
                        return priv_Module.Count;
                    }
                    else
                    {
                        return (-1);
                    }
                }
            }

            /// <summary>
            /// Adds a module or merges it. A new serial number is appended and returns true. For a
            /// known serial, its channels go into the existing module through
            /// Modul.KanalHinzufügen, which quietly drops duplicates, and the result is false. A
            /// null module or serial also returns false.
            /// </summary>
            public Boolean ModulHinzufügen(Modul in_Modul)
            {

                Boolean _b_Success = false;
                if (in_Modul != null)
                {
                    if (in_Modul.SerienNummer != null)
                    {

                        foreach (Modul _Modul in Module)
                        {
                            if (_Modul.SerienNummer == in_Modul.SerienNummer)
                            {
                                //if Modul schon vorhanden

                                //Kanäle in alten Modul einfügen
                                _b_Success = true;
                                foreach (Kanal _Kanal in in_Modul.Kanäle)
                                {
                                    _Modul.KanalHinzufügen(_Kanal);
                                }
                                break;
                            }
                        }


                        if (_b_Success == false)
                        {
                            Module.Add(in_Modul);
                        }

                    }
                }
                // The flag records a merge, so its negation reports a new module. Example: a
                // module with an unknown serial returns true, and a module with the same serial as
                // one already held returns false.
                return !_b_Success;

            }
            /// <summary>
            /// List.Remove compares with Equals, which Modul does not override, so only the same
            /// instance is removed.
            /// </summary>
            public Boolean ModulLöschen(Modul in_Modul)
            {
                if (in_Modul !=null)
                {
                    lock (Module)
                    {
                        return (Module.Remove(in_Modul));
                    }
                }
                return false;
            }
            #endregion
            #region Knoten
            public List<Knoten> Knoten
            {
                get { return priv_Knoten; }
            }
            public Int32 Knotenzahl
            {
                get
                {
                    if (priv_Knoten != null)
                    {
                        return priv_Knoten.Count;
                    }
                    else
                    {
                        return (-1);
                    }
                }
            }
            /// <summary>
            /// Overload for nodes. It rejects a second node with the same serial number, and
            /// appends and returns true otherwise.
            /// </summary>
            public Boolean ModulHinzufügen(Knoten in_Knoten)
            {

                if (in_Knoten != null)
                {
                    if (in_Knoten.SerienNummer != null)
                    {
                        foreach (Knoten _Knoten in this.priv_Knoten)
                        {
                            if (_Knoten.SerienNummer == in_Knoten.SerienNummer)
                            {
                                return false;
                            }
                        }
                        priv_Knoten.Add(in_Knoten);
                        return true;
                    }
                }
                return false;

            }
            public Boolean ModulLöschen(Knoten in_Knoten)
            {
                if (in_Knoten != null)
                {
                    return (priv_Knoten.Remove(in_Knoten));
                }
                return false;
            }
            #endregion
            #region SchaltModul

            public List<SchaltModul> SchaltModule
            {
                get { return priv_SchaltModule; }
            }
            public Int32 SchaltModulzahl
            {
                get
                {
                    if (priv_SchaltModule != null)
                    {
                        return priv_SchaltModule.Count;
                    }
                    else
                    {
                        return (-1);
                    }
                }
            }
            /// <summary>
            /// Overload for switching modules, with the same serial-number uniqueness rule as for
            /// nodes.
            /// </summary>
            public Boolean ModulHinzufügen(SchaltModul in_SchaltModul)
            {

                if (in_SchaltModul != null)
                {
                    if (in_SchaltModul.SerienNummer != null)
                    {
                        foreach (SchaltModul _SchaltModul in this.priv_SchaltModule)
                        {
                            if (_SchaltModul.SerienNummer == in_SchaltModul.SerienNummer)
                            {
                                return false;
                            }
                        }
                        priv_SchaltModule.Add(in_SchaltModul);
                        return true;
                    }
                }
                return false;

            }
            public Boolean ModulLöschen(SchaltModul in_SchaltModul)
            {
                if (in_SchaltModul != null)
                {
                    return (priv_SchaltModule.Remove(in_SchaltModul));
                }
                return false;
            }
            #endregion

            /// <summary>
            /// Replaces the three lists with new empty ones instead of clearing them. Lists
            /// obtained earlier through Module, Knoten or SchaltModule keep their old contents, and
            /// locks on the old Module list no longer guard the new one.
            /// </summary>
            public Boolean AllesLöschen()
            {
                try
                {
                    this.priv_Knoten = new List<Knoten>();
                    this.priv_Module = new List<Modul>();
                    this.priv_SchaltModule = new List<SchaltModul>();
                    return true;
                }
                catch (Exception _Exec)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), _Exec, false);
                }
                return false;
            }



            public String SchnittstellenName { get { return priv_str_SchnittstellenName; } }

            public Int32 PluginIndex
            {
                get
                {
                    return this.priv_i32_PluginIndex;
                }
                set
                {
                    priv_i32_PluginIndex = value;
                }
            }

            /// <summary>
            /// Number of registered plugin types. PluginIndex is not checked against it.
            /// </summary>
            public Int32 PluginIndexMaximum
            {
                get
                {
                    return this.priv_GültigePlugins.Count;
                }
            }

            public List<Type> GültigePlugins
            {
                get { return priv_GültigePlugins; }

            }
            /// <summary>
            /// Ignores a type whose GUID is already registered, so the same plugin added twice is
            /// kept once.
            /// </summary>
            public void PluginHinzufügen(Type in_PluginType)
            {
                Boolean _b_PluginBereitsVorhanden = false;
                foreach (Type _Type in this.priv_GültigePlugins)
                {
                    if (_Type.GUID == in_PluginType.GUID)
                    {
                        _b_PluginBereitsVorhanden = true;
                        break;
                    }
                }
                if (_b_PluginBereitsVorhanden == false)
                {
                    this.priv_GültigePlugins.Add(in_PluginType);
                }
            }

            public Type PluginType
            {
                get
                {
                    return priv_PluginType;
                }
                // Accepts only a type whose GUID matches a registered plugin. An unknown type is
                // ignored without error and keeps the previous value, while null clears it.
                set
                {

                    if (value != null)
                    {
                        foreach (Type _Type in this.GültigePlugins)
                        {
                            if (_Type.GUID == value.GUID)
                            {
                                this.priv_PluginType = value;
                                break;
                            }
                        }
                    }
                    else
                    {
                        this.priv_PluginType = null;
                    }
                }
            }

            public Boolean ModulsucheLäuftGerade
            {
                get
                {
                    return priv_ModulsucheLäuftGerade;
                }
                // Every assignment forces the interface status to ModulSucheLäuft or
                // ModulSucheBeendet, even when the flag does not change. Example: with status
                // AufzeichnungLäuft, setting false leaves ModulSucheBeendet.
                set
                {
                    if (priv_ModulsucheLäuftGerade != value)
                    {
                        priv_ModulsucheLäuftGerade = value;
                    }
                    if (value == true)
                    {
                        if (this.SchnittstellenStatus != Schnittstelle.Status.ModulSucheLäuft) { this.SchnittstellenStatus = Schnittstelle.Status.ModulSucheLäuft; }
                    }
                    else
                    {
                        if (this.SchnittstellenStatus != Schnittstelle.Status.ModulSucheBeendet) { this.SchnittstellenStatus = Schnittstelle.Status.ModulSucheBeendet; }

                    }
                }
            }

            public Int32 FileMajorPart { get { return priv_i32_FileMajorPart; } }
            public Int32 FileMinorPart { get { return priv_i32_FileMinorPart; } }
            public Int32 FileBuildPart { get { return priv_i32_FileBuildPart; } }
            public Int32 FilePrivatePart { get { return priv_i32_FilePrivatePart; } }

            public String FileInternalName { get { return priv_str_FileInternalName; } }

            public String ErweiterteSchnittstellenKonfiguration
            {
                get
                {
                    return priv_str_ErweiterteSchnittstellenKonfiguration;
                }
                set
                {
                    priv_str_ErweiterteSchnittstellenKonfiguration = value;
                }
            }
            /// <summary>
            /// The first plugin type is added without the GUID check of PluginHinzufügen. Without
            /// version information, the version parts stay 0 and the internal name stays "". All
            /// three component lists start empty.
            /// </summary>
            public Schnittstelle(String in_str_SchnittstellenName, Type in_PluginType, FileVersionInfo in_FileVersionInformation)
            {
                this.priv_str_SchnittstellenName = in_str_SchnittstellenName;
                this.priv_GültigePlugins.Add(in_PluginType);
                if (in_FileVersionInformation != null)
                {
                    this.priv_i32_FileMajorPart = in_FileVersionInformation.FileMajorPart;
                    this.priv_i32_FileMinorPart = in_FileVersionInformation.FileMinorPart;
                    this.priv_i32_FileBuildPart = in_FileVersionInformation.FileBuildPart;
                    this.priv_i32_FilePrivatePart = in_FileVersionInformation.FilePrivatePart;
                    this.priv_str_FileInternalName = in_FileVersionInformation.InternalName;
                }
                priv_Knoten = new List<Knoten>();
                priv_Module = new List<Modul>();
                priv_SchaltModule = new List<SchaltModul>();
            }

            public String SystemName
            {
                get
                {
                    return priv_str_SystemName;
                }
                set
                {
                    priv_str_SystemName = value;
                }
            }
            /// <summary>
            /// True when any module reports an error through Modul.IstEinFehlerVorhanden, so the
            /// same exempt codes and the recording filter apply. Exceptions are reported and give
            /// false.
            /// </summary>
            public Boolean IstEinFehlerVorhanden
            {
                get
                {
                    Boolean _b_ReturnWert = false;
                    try
                    {
                        lock (this.priv_Module)
                        {
                            foreach (Modul _Modul in this.priv_Module)
                            {
                                if (_Modul != null)
                                {
                                    if (_Modul.IstEinFehlerVorhanden)
                                    {
                                        _b_ReturnWert = true;
                                        break;
                                    }
                                }
                            }
                        }
                        return _b_ReturnWert;
                    }
                    catch (Exception _Exec)
                    {
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), _Exec);
                    }
                    return false;
                }
            }
            /// <summary>
            /// True when any module has a recording channel with a visible, non-zero status.
            /// </summary>
            public Boolean IstEinStatusVorhanden
            {
                get
                {
                    Boolean _b_ReturnWert = false;
                    try
                    {
                        lock (this.priv_Module)
                        {
                            foreach (Modul _Modul in this.priv_Module)
                            {
                                if (_Modul != null)
                                {
                                    if (_Modul.IstEinStatusVorhanden)
                                    {
                                        _b_ReturnWert = true;
                                        break;
                                    }
                                }
                            }
                        }
                        return _b_ReturnWert;
                    }
                    catch (Exception _Exec)
                    {
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), _Exec);
                    }
                    return false;
                }
            }
        }
        /// <summary>
        /// Root of the tree for one computer. It holds its network identity, the database endpoint,
        /// the interfaces and the virtual channels.
        /// </summary>
        [Serializable()]
        public class Computer
        {

            private WerteTypen.WerteTyp priv_WerteTyp;
            
            private String priv_MACAdresse;
            private IPAddress priv_IPAdresse;
            private IPAddress priv_IPAdresseDerDatenbank;
            private Int32 priv_i32_PortNummerDerDatenbank;

            private List<Schnittstelle> priv_Schnittstellen;
            private List<VirtuellerKanal> priv_VirtuelleKanäle;

            #region Public

            /// <summary>
            /// Starts the ReInit chain through every interface down to the channels.
            /// </summary>
            public void ReInit()
            {
                if (Schnittstellen != null)
                {
                    if (Schnittstellen.Count >= 0)
                    {
                        foreach (Schnittstelle _Schnittstelle in priv_Schnittstellen)
                        {
                            _Schnittstelle.ReInit();
                        }
                    }
                }
            }
            #endregion
            public Computer(IPAddress in_IPAdresse, String in_str_MACAdresse)
            {
                priv_Schnittstellen = new List<Schnittstelle>();
                priv_VirtuelleKanäle = new List<VirtuellerKanal>();
                priv_MACAdresse = in_str_MACAdresse;
                priv_IPAdresse = in_IPAdresse;
            }

            public String MACAdresse { get { return priv_MACAdresse; } }

            public IPAddress IPAdresse { get { return priv_IPAdresse; } }

            public IPAddress IPAdresseDerDatenbank
            {
                get
                {
                    return this.priv_IPAdresseDerDatenbank;
                }
                set
                {
                    this.priv_IPAdresseDerDatenbank = value;
                }
            }

            public Int32 PortNummerDerDatenbank
            {
                get
                {
                    return this.priv_i32_PortNummerDerDatenbank;
                }
                set
                {
                    this.priv_i32_PortNummerDerDatenbank=value;
                }
            }


            #region Schnittstellen
            public List<Schnittstelle> Schnittstellen
            {
                get { return priv_Schnittstellen; }
            }
            public Int32 Schnittstellenzahl
            {
                get
                {
                    if (priv_Schnittstellen != null)
                    {
                        return priv_Schnittstellen.Count;
                    }
                    else
                    {
                        return (-1);
                    }
                }
            }

            /// <summary>
            /// Adds an interface whose name is not yet present and returns true. For an existing
            /// name, the argument's modules are merged into the stored interface through
            /// ModulHinzufügen, and the result is false. Names are compared with ==, which is
            /// ordinal and case-sensitive, so "COM1" and "com1" count as different.
            /// </summary>
            public Boolean SchnittstelleHinzufügen(Schnittstelle in_Schnittstelle)
            {
                Boolean _Success = false;
                if (in_Schnittstelle != null)
                {
                    if (in_Schnittstelle.SchnittstellenName != null)
                    {
                        lock (priv_Schnittstellen)
                        {
                            Boolean _NamenGefunden = false;
                            foreach (Schnittstelle _Schnittstelle in priv_Schnittstellen)
                            {
                                if (_Schnittstelle.SchnittstellenName == in_Schnittstelle.SchnittstellenName)
                                {
                                    _NamenGefunden = true;
                                    break;
                                }
                            }
                            if (_NamenGefunden == false)
                            {
                                priv_Schnittstellen.Add(in_Schnittstelle);
                                _Success = true;
                            }
                            else
                            {
                                foreach (Schnittstelle _Schnittstelle in priv_Schnittstellen)
                                {
                                    if (_Schnittstelle.SchnittstellenName == in_Schnittstelle.SchnittstellenName)
                                    {
                                        // Only modules are merged. The argument's nodes, switching
                                        // modules and plugin settings are not carried over into
                                        // the stored interface.
                                        if (in_Schnittstelle.Module.Count > 0)
                                        {
                                            foreach (Modul _Modul in in_Schnittstelle.Module)
                                            {
                                                _Schnittstelle.ModulHinzufügen(_Modul);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return _Success;
            }
            public Boolean SchnittstelleLöschen(Schnittstelle in_Schnittstelle)
            {
                if (in_Schnittstelle != null)
                {
                    lock (priv_Schnittstellen)
                    {
                        return (priv_Schnittstellen.Remove(in_Schnittstelle));
                    }
                }
                return false;
            }
            #endregion
            #region virtuelle Kanäle

            /// <summary>
            /// Clears both lists in place, unlike Schnittstelle.AllesLöschen. References obtained
            /// earlier through Schnittstellen or VirtuelleKanäle therefore also see empty lists.
            /// </summary>
            public void AllesLöschen()
            {
                priv_Schnittstellen.Clear();
                priv_VirtuelleKanäle.Clear();
            }
            public List<VirtuellerKanal> VirtuelleKanäle
            {
                get { return priv_VirtuelleKanäle; }
            }
            public Int32 VirtuelleKanalZahl
            {
                get
                {
                    if (priv_VirtuelleKanäle != null)
                    {
                        return priv_VirtuelleKanäle.Count;
                    }
                    else
                    {
                        return (-1);
                    }
                }
            }
            /// <summary>
            /// Creates the list when it is null, and rejects null or a channel whose GUID is
            /// already present.
            /// </summary>
            public Boolean VirtuellenKanalHinzufügen(VirtuellerKanal in_VirtuellerKanal)
            {
                if (priv_VirtuelleKanäle == null)
                {
                    priv_VirtuelleKanäle = new List<VirtuellerKanal>();
                }
                if (in_VirtuellerKanal != null)
                {
                    foreach (VirtuellerKanal _VirtuellerKanal in priv_VirtuelleKanäle)
                    {
                        if (_VirtuellerKanal.GUID == in_VirtuellerKanal.GUID)
                        {
                            return false;
                        }
                    }
                    priv_VirtuelleKanäle.Add(in_VirtuellerKanal);
                    return true;
                }
                return false;
            }
            /// <summary>
            /// Removes by reference, because VirtuellerKanal does not override Equals in this code.
            /// </summary>
            public Boolean VirtuellenKanalLöschen(VirtuellerKanal in_VirtuellerKanal)
            {
                if (in_VirtuellerKanal != null)
                {
                    return (priv_VirtuelleKanäle.Remove(in_VirtuellerKanal));
                }
                return false;
            }
            #endregion
            #region Fehler und Status

            /// <summary>
            /// True when any interface reports an error, so the result rests on the per-module
            /// error rule with its exempt codes. Exceptions are reported and give false.
            /// </summary>
            public Boolean IstEinFehlerVorhanden
            {
                get
                {
                    Boolean _b_ReturnWert = false;
                    try
                    {
                        lock (this.priv_Schnittstellen)
                        {
                            foreach (Schnittstelle _Schnittstelle in this.priv_Schnittstellen)
                            {
                                if (_Schnittstelle != null)
                                {
                                    if (_Schnittstelle.IstEinFehlerVorhanden)
                                    {
                                        _b_ReturnWert = true;
                                        break;
                                    }
                                }
                            }
                        }
                        return _b_ReturnWert;
                    }
                    catch (Exception _Exec)
                    {
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), _Exec);
                    }
                    return false;
                }
            }
            /// <summary>
            /// True when any interface has a recording channel with a visible, non-zero status.
            /// </summary>
            public Boolean IstEinStatusVorhanden
            {
                get
                {
                    Boolean _b_ReturnWert = false;
                    try
                    {
                        lock (this.priv_Schnittstellen)
                        {
                            foreach (Schnittstelle _Schnittstelle in this.priv_Schnittstellen)
                            {
                                if (_Schnittstelle != null)
                                {
                                    if (_Schnittstelle.IstEinStatusVorhanden)
                                    {
                                        _b_ReturnWert = true;
                                        break;
                                    }
                                }
                            }
                        }
                        return _b_ReturnWert;
                    }
                    catch (Exception _Exec)
                    {
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodBase.GetCurrentMethod(), _Exec);
                    }
                    return false;
                }
            }
            #endregion

        }
    }
}
