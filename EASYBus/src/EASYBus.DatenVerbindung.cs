/*
 * This part of the EASYBus class relays results from one background data connection object,
 * EASYBus_DatenVerbindung, to its own subscribers. Status and system messages are passed on
 * unchanged. Each finished bus function is turned into a typed value event: it is marked read or
 * write, given a value type, and its value and decimal point position are extracted from the
 * error-code-checked result. When the background process ends, its four handlers are detached, the
 * interface is reported closed, and the thread-ended event carries any error and the cancel flag.
 * Two nested helpers build and connect a WMI scope and hold serial port descriptions.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security.Permissions;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.Management;
using System.IO.Ports;

namespace EASYBus
{
    public partial class EASYBus : KommunikationShared.iKommunikation
    {
        /// <summary>
        /// Says whether the handlers on EASYBus_DatenVerbindung are attached. The process-finished
        /// handler sets it back to false right after it detaches them.
        /// </summary>
        private bool priv_b_EventsRegistriert = false;
        /// <summary>
        /// Passed unchanged into the thread-ended event arguments. Subscribers see whatever it
        /// holds at that moment, or null if it was never assigned.
        /// </summary>
        private string priv_str_ComputerIdentifikation;
        /// <summary>
        /// Starts as Unknown. It becomes Geschlossen when the background process finishes, and that
        /// value goes out with evh_SchnittstellenStatusGeändert.
        /// </summary>
        private KanalBeschreibung.KanalBeschreibung.Schnittstelle.Status priv_SchnittstellenStatus = KanalBeschreibung.KanalBeschreibung.Schnittstelle.Status.Unknown;
        private string priv_str_SchnittstellenName;

        // Laufende Suchen (null = keine Suche aktiv) und ihre Ergebnisse
        private HintergrundProzesse.EASYBus_VerbindungsEinstellungenSelbsständigErmitteln priv_VerbindungsEinstellungenSelbsständigErmitteln = null;
        private HintergrundProzesse.EASYBus_VorhandeneKanäleUndModuleErmitteln priv_VorhandeneKanäleUndModuleErmitteln = null;
        private EASYBus_Pegelwandler priv_Pegelwandler = EASYBus_Pegelwandler.NichtInitialisiert;
        private short priv_i16_ComPortNummer = -1;
        private bool priv_b_AlleVorhandenenModuleSuchen = false;

        // Buslogo als Base64-PNG (leeres Platzhalterbild)
        private const string _cstr_BusIcon = "iVBORw0KGgoAAAANSUhEUgAAABAAAAAQCAYAAAAf8/9hAAAAEklEQVR42mNgGAWjYBSMAggAAAQQAAGvRYgsAAAAAElFTkSuQmCC";

        /// <summary>
        /// Created once with this object and reused for every run. Because the finish handler
        /// detaches all four handlers, attaching them again later does not make each handler fire
        /// twice.
        /// </summary>
        private HintergrundProzesse.EASYBus_DatenVerbindung EASYBus_DatenVerbindung = new HintergrundProzesse.EASYBus_DatenVerbindung();

        #region Events
        /// <summary>
        /// Raised from the bus-function completion handler. Each subscriber gets its own
        /// asynchronous BeginInvoke call, and this object is the sender rather than the background
        /// connection.
        /// </summary>
        public event KommunikationShared.ÜbertragungEventHandler evh_WertAngekommen;

        public event KommunikationShared.ModulGefundenEventHandler evh_ModulGefunden;
        public event KommunikationShared.KanalGefundenEventHandler evh_KanalGefunden;
        public event KommunikationShared.SchaltModulGefundenEventHandler evh_SchaltModulGefunden;
        public event KommunikationShared.ModulSucheBeendetEventHandler evh_ModulSucheBeendet;

        public event KommunikationShared.SchnittstelleGefundenEventHandler evh_SchnittstelleGefunden;
        /// <summary>
        /// Raised synchronously from the process-finished handler, carrying the Geschlossen status
        /// and the interface name.
        /// </summary>
        public event KommunikationShared.SchnittstellenStatusGeändertEventHandler evh_SchnittstellenStatusGeändert;

        public event MeldungsAusgabe.MeldungenEventHandler evh_MeldungAusgeben;
        public event MeldungsAusgabe.StatusEventHandler evh_StatusAusgeben;
        /// <summary>
        /// Raised synchronously once per finished background process, after the status change
        /// event.
        /// </summary>
        public event KommunikationShared.AufzeichnungsThreadBeendetEventHandler evh_AufzeichnungsThreadBeendet;

        #endregion
        
        #region Properties
        private bool AutomatischeKanalSucheAktivieren { get; set; }
        private bool AutomatischKanaldatenImHintergrundEinlesen { get; set; }

        #endregion

        #region EASYBus_DatenVerbindung

        /// <summary>
        /// Forwards a status message from the background connection to this object's subscribers,
        /// with this object as sender and the same event arguments. Any exception is reported
        /// through FehlerBerichtErstattung and not rethrown, so the background connection's raise
        /// call is never disturbed by it.
        /// </summary>
        private void EASYBus_DatenVerbindung_evh_StatusMeldung(object sender, MeldungsAusgabe.StatusEventArgs e)
        {
            try
            {
                if (evh_StatusAusgeben != null)
                {
                    // BeginInvoke queues the call, so a slow subscriber does not hold up the
                    // background connection thread that raised the status.
                    evh_StatusAusgeben.BeginInvoke(this, e, null, null);
                }
            }
            catch (Exception Ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), Ex);
            }
        }

        /// <summary>
        /// Forwards a system message in the same way as the status handler: asynchronous, with this
        /// object as sender, and with exceptions reported instead of thrown.
        /// </summary>
        private void EASYBus_DatenVerbindung_evh_SystemMeldung(object sender, MeldungsAusgabe.MeldungenEventArgs e)
        {
            try
            {
                if (evh_MeldungAusgeben != null)
                {
                    evh_MeldungAusgeben.BeginInvoke(this, e, null, null);
                }
            }
            catch (Exception Ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), Ex);
            }
        }

        /// <summary>
        /// Turns one finished bus function into at most one evh_WertAngekommen event. The first
        /// switch decides whether it was a read or a write. The second switch picks the value type
        /// and pulls the value from FloatValue or IntegerValue, but only when the error code allows
        /// it. The serial number read is dropped, and results from serial numbers with both
        /// 0x09000000 bits set are filtered out before sending.
        /// </summary>
        private void EASYBus_DatenVerbindung_evh_EASYBusFunktionBeendet(object sender, HintergrundProzesse.EASYBusFunctionEventArgs e)
        {
            try
            {
                // These defaults survive on any path that does not overwrite them. A failing error
                // code or the default branch therefore sends an AnzeigeWert event with null value
                // and null decimal point position.
                object Wert = null;
                bool SendEvent = true;
                bool Lesen = true;
                WerteTypen.WerteTyp Typ = WerteTypen.WerteTyp.AnzeigeWert;
                short? DezimalPunktPosition = null;

                // Only the listed setter functions count as writes (Lesen false). Every other
                // function, including ones unknown to the second switch, is reported as a read.
                switch (e.EASYBusFunktion)
                {
                    case EASYBus_Funktion.AnzeigewertSetzen:
                    case EASYBus_Funktion.StringSetzen:
                    case EASYBus_Funktion.AdresseZuweisen:
                    case EASYBus_Funktion.AlarmMinGrenzeSetzen:
                    case EASYBus_Funktion.AlarmMaxGrenzeSetzen:
                    case EASYBus_Funktion.AlarmVerzögerungSetzen:
                    case EASYBus_Funktion.AlarmFunktionSetzen:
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
                        Lesen = false;
                        break;
                    default:
                        Lesen = true;
                        break;
                }

                // Wenn die Daten von der Konfiguration kommen, müssen Sie anders verarbeitet werden:
                switch (e.EASYBusFunktion)
                {
                    // Example: AnzeigewertLesen with FehlerMeldung 0, FloatValue 21.5 and
                    // IntegerValue 1 gives Typ AnzeigeWert, Wert 21.5, DezimalPunktPosition 1 and
                    // Lesen true. The same result from AnzeigewertSetzen differs only in Lesen
                    // being false.
                    case EASYBus_Funktion.AnzeigewertLesen:
                    case EASYBus_Funktion.AnzeigewertSetzen:
                        try
                        {
                            Typ = WerteTypen.WerteTyp.AnzeigeWert;
                            // Only error codes 0 and 44 carry a usable value. Any other code
                            // leaves Wert null, but the event is still sent with that code in
                            // FehlerMeldung, so subscribers learn the call failed.
                            if ((e.FehlerMeldung == 0) || (e.FehlerMeldung == 44))
                            {
                                Wert = e.FloatValue;
                                // Convert.ToInt16 throws if the value does not fit -32768..32767.
                                // The inner catch then leaves Wert already set and DezimalPunktPosition
                                // null, and the event is still sent.
                                DezimalPunktPosition = Convert.ToInt16(e.IntegerValue);
                            }
                            else
                            {
                                Wert = null;
                            }
                        }
                        catch (Exception Ex)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), Ex);
                        }

                        break;

                    // The alarm limits follow the same float-plus-decimal-point pattern as the
                    // display value, differing only in the value type.
                    case EASYBus_Funktion.AlarmMinGrenzeLesen:
                    case EASYBus_Funktion.AlarmMinGrenzeSetzen:
                        try
                        {
                            Typ = WerteTypen.WerteTyp.AlarmMinimum;
                            if ((e.FehlerMeldung == 0) || (e.FehlerMeldung == 44))
                            {
                                Wert = e.FloatValue;
                                DezimalPunktPosition = Convert.ToInt16(e.IntegerValue);
                            }
                            else
                            {
                                Wert = null;
                            }
                        }
                        catch (Exception Ex)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), Ex);
                        }
                        break;

                    case EASYBus_Funktion.AlarmMaxGrenzeLesen:
                    case EASYBus_Funktion.AlarmMaxGrenzeSetzen:
                        try
                        {
                            Typ = WerteTypen.WerteTyp.AlarmMaximum;
                            if ((e.FehlerMeldung == 0) || (e.FehlerMeldung == 44))
                            {
                                Wert = e.FloatValue;
                                DezimalPunktPosition = Convert.ToInt16(e.IntegerValue);
                            }
                            else
                            {
                                Wert = null;
                            }
                        }
                        catch (Exception Ex)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), Ex);
                        }
                        break;

                    // The case labels differ in spelling (Alarmverzögerung for the read,
                    // AlarmVerzögerung for the set). Both map to the same value type.
                    case EASYBus_Funktion.AlarmverzögerungLesen:
                    case EASYBus_Funktion.AlarmVerzögerungSetzen:
                        try
                        {
                            Typ = WerteTypen.WerteTyp.AlarmVerzögerung;
                            if ((e.FehlerMeldung == 0) || (e.FehlerMeldung == 44))
                            {
                                // The alarm delay uses only FloatValue, so DezimalPunktPosition stays null
                                // for this type.
                                Wert = e.FloatValue;
                            }
                            else
                            {
                                Wert = null;
                            }
                        }
                        catch (Exception Ex)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), Ex);
                        }
                        break;

                    // A serial number read produces no value event at all, because SendEvent is
                    // cleared and the send block below is skipped.
                    case EASYBus_Funktion.SerienNummerLesen:
                        try
                        {
                            SendEvent = false;
                        }
                        catch (Exception Ex)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), Ex);
                        }
                        break;

                    case EASYBus_Funktion.AnzeigeBereichMinSetzen:
                    case EASYBus_Funktion.AnzeigeBereichMinLesen:
                        try
                        {
                            Typ = WerteTypen.WerteTyp.AnzeigeBereichMinimum;
                            if ((e.FehlerMeldung == 0) || (e.FehlerMeldung == 44))
                            {
                                Wert = e.FloatValue;
                                DezimalPunktPosition = Convert.ToInt16(e.IntegerValue);
                            }
                            else
                            {
                                Wert = null;
                            }
                        }
                        catch (Exception Ex)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), Ex);
                        }
                        break;

                    case EASYBus_Funktion.AnzeigeBereichMaxSetzen:
                    case EASYBus_Funktion.AnzeigeBereichMaxLesen:
                        try
                        {
                            Typ = WerteTypen.WerteTyp.AnzeigeBereichMaximum;
                            if ((e.FehlerMeldung == 0) || (e.FehlerMeldung == 44))
                            {
                                Wert = e.FloatValue;
                                DezimalPunktPosition = Convert.ToInt16(e.IntegerValue);
                            }
                            else
                            {
                                Wert = null;
                            }
                        }
                        catch (Exception Ex)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), Ex);
                        }
                        break;

                    // Unit and measuring kind are integer codes. The whole IntegerValue becomes
                    // the value, and no decimal point position is set.
                    case EASYBus_Funktion.AnzeigeEinheitSetzen:
                    case EASYBus_Funktion.AnzeigeEinheitLesen:
                        try
                        {
                            Typ = WerteTypen.WerteTyp.MessGröße;
                            if ((e.FehlerMeldung == 0) || (e.FehlerMeldung == 44))
                            {
                                Wert = e.IntegerValue;
                            }
                            else
                            {
                                Wert = null;
                            }
                        }
                        catch (Exception Ex)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), Ex);
                        }
                        break;

                    case EASYBus_Funktion.AnzeigeMessartSetzen:
                    case EASYBus_Funktion.AnzeigeMessartLesen:
                        try
                        {
                            Typ = WerteTypen.WerteTyp.MessArt;
                            if ((e.FehlerMeldung == 0) || (e.FehlerMeldung == 44))
                            {
                                Wert = e.IntegerValue;
                            }
                            else
                            {
                                Wert = null;
                            }
                        }
                        catch (Exception Ex)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), Ex);
                        }
                        break;

                    // The module range values have only read cases, so they always arrive with
                    // Lesen true.
                    case EASYBus_Funktion.MessBereichMaxLesen:
                        try
                        {
                            Typ = WerteTypen.WerteTyp.ModulBereichMaximum;
                            if ((e.FehlerMeldung == 0) || (e.FehlerMeldung == 44))
                            {
                                Wert = e.FloatValue;
                                DezimalPunktPosition = Convert.ToInt16(e.IntegerValue);
                            }
                            else
                            {
                                Wert = null;
                            }
                        }
                        catch (Exception Ex)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), Ex);
                        }
                        break;

                    case EASYBus_Funktion.MessBereichMinLesen:
                        try
                        {
                            Typ = WerteTypen.WerteTyp.ModulBereichMinimum;
                            if ((e.FehlerMeldung == 0) || (e.FehlerMeldung == 44))
                            {
                                Wert = e.FloatValue;
                                DezimalPunktPosition = Convert.ToInt16(e.IntegerValue);
                            }
                            else
                            {
                                Wert = null;
                            }
                        }
                        catch (Exception Ex)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), Ex);
                        }
                        break;

                    case EASYBus_Funktion.MessBereichEinheitLesen:
                        try
                        {
                            Typ = WerteTypen.WerteTyp.ModulMessGröße;
                            if ((e.FehlerMeldung == 0) || (e.FehlerMeldung == 44))
                            {
                                Wert = e.IntegerValue;
                            }
                            else
                            {
                                Wert = null;
                            }
                        }
                        catch (Exception Ex)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), Ex);
                        }
                        break;

                    case EASYBus_Funktion.MessBereichMessartLesen:
                        try
                        {
                            Typ = WerteTypen.WerteTyp.ModulMessArt;
                            if ((e.FehlerMeldung == 0) || (e.FehlerMeldung == 44))
                            {
                                Wert = e.IntegerValue;
                            }
                            else
                            {
                                Wert = null;
                            }
                        }
                        catch (Exception Ex)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), Ex);
                        }
                        break;

                    // Reached by any function without a case here, including setters from the
                    // first list such as StringSetzen or AdresseZuweisen. The unknown command is
                    // logged with its name and numeric value, and the event is then still sent
                    // with the AnzeigeWert defaults and null value.
                    default:
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(string.Format("Unbekannter EASYBusBefehl ({1}): {0}", e.EASYBusFunktion, (int)e.EASYBusFunktion), this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), System.Diagnostics.EventLogEntryType.FailureAudit);
                        break;
                }

                // SendEvent is false only for the serial number read. Every other branch,
                // including the default one, reaches this block.
                if (SendEvent)
                {
                    try
                    {
                        // Example: serial number 0x09123456 masked with 0x09000000 gives
                        // 0x09000000, so no event is sent. A serial number of 0x01123456 gives
                        // 0x01000000 and is sent. Both bits must be set to suppress the event.
                        if ((evh_WertAngekommen != null) && (((int)e.SerienNummer & 0x09000000) != 0x09000000))
                        {
                            // One argument object is built and shared by all subscribers. It
                            // carries the interface name, the bus result's identifiers, status,
                            // timing, the chosen value type and value, and the read/write flag.
                            KommunikationShared.ÜbertragungEventArgs WertArgs = new KommunikationShared.ÜbertragungEventArgs(this.SchnittstellenName, e.SerienNummer, e.Identifikation, e.KanalNummer, Typ, Wert, DezimalPunktPosition, e.StatusMeldung, e.FehlerMeldung, e.Übertragungsdauer, e.Zeitpunkt, -1.0, this.GetType(), Lesen);
                            // Each subscriber is invoked separately because Delegate.BeginInvoke
                            // accepts only a delegate with a single target. Calling it on the
                            // whole multicast event would throw as soon as two handlers are
                            // attached.
                            foreach (KommunikationShared.ÜbertragungEventHandler Empfänger in evh_WertAngekommen.GetInvocationList())
                            {
                                Empfänger.BeginInvoke(this, WertArgs, null, null);
                            }
                        }
                    }
                    catch (Exception Ex)
                    {
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), Ex);
                    }
                }
            }
            catch (Exception Ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), Ex);
            }
        }

        /// <summary>
        /// Runs when the background connection process ends. It detaches the four handlers,
        /// publishes the closed interface status, clears the registration flag, and raises the
        /// thread-ended event with the error and cancel information. The final success audit entry
        /// sits outside the try block, so it is written even when one of these steps throws.
        /// </summary>
        private void EASYBus_DatenVerbindung_evh_ProcessFinished(object sender, EventArgs e)
        {
            try
            {
                // Removing handlers with new delegate instances works because delegates compare
                // equal by target and method. Without this, a later registration would add second
                // copies and each result would be delivered twice.
                EASYBus_DatenVerbindung.evh_EASYBusFunktionBeendet -= new HintergrundProzesse.EASYBusFunctionReturnHandler(EASYBus_DatenVerbindung_evh_EASYBusFunktionBeendet);
                EASYBus_DatenVerbindung.evh_ProcessFinished -= new EventHandler(EASYBus_DatenVerbindung_evh_ProcessFinished);
                EASYBus_DatenVerbindung.evh_SchnittstelleErfolgreichGeöffnet -= new EventHandler(EASYBus_DatenVerbindung_evh_SchnittstelleErfolgreichGeöffnet);
                EASYBus_DatenVerbindung.evh_MessageOverflow -= new HintergrundProzesse.EASYBusMessageOverflowReturnHandler(EASYBus_DatenVerbindung_evh_MessageOverflow);

                // The status is stored before the event is raised, so a subscriber reading the
                // status during the event already sees Geschlossen.
                priv_SchnittstellenStatus = KanalBeschreibung.KanalBeschreibung.Schnittstelle.Status.Geschlossen;
                if (evh_SchnittstellenStatusGeändert != null)
                {
                    evh_SchnittstellenStatusGeändert(this, new KommunikationShared.SchnittstellenStatusGeändertEventArgs(priv_SchnittstellenStatus, SchnittstellenName, this.GetType()));
                }

                priv_b_EventsRegistriert = false;

                System.Exception ProcessError = null;
                bool Cancelled = false;

                // The type test is exact, so a subclass of RunWorkerCompletedEventArgs would not
                // match. In that case, as for plain EventArgs, the thread-ended event reports a
                // null error and Cancelled false.
                if (e.GetType() == typeof(RunWorkerCompletedEventArgs))
                {
                    RunWorkerCompletedEventArgs ee = (RunWorkerCompletedEventArgs)e;
                    ProcessError = ee.Error;
                    Cancelled = ee.Cancelled;
                }

                // Raised after the status change, so subscribers get the closed status first and
                // the thread end second.
                if (evh_AufzeichnungsThreadBeendet != null)
                {
                    evh_AufzeichnungsThreadBeendet(this, new KommunikationShared.AufzeichnungsThreadBeendetEventArgs(SchnittstellenName, priv_str_ComputerIdentifikation, ProcessError, Cancelled));
                }
            }
            catch (Exception Ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), Ex, false);
            }

            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen("Aufzeichnungs Thread beendet Event ausgelöst", this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), System.Diagnostics.EventLogEntryType.SuccessAudit);
        }
        #endregion

        #region SupportedClasses
        /// <summary>
        /// Helpers for opening a WMI connection with System.Management: one builds connection
        /// options, the other builds and connects a scope from them.
        /// </summary>
        internal class ProcessConnection
        {
            /// <summary>
            /// Builds options that make WMI run under the caller's identity through impersonation,
            /// use default authentication, and enable the caller's privileges for the call.
            /// </summary>
            public static ConnectionOptions ProcessConnectionOptions()
            {
                ConnectionOptions options = new ConnectionOptions()
                {
                    Impersonation = ImpersonationLevel.Impersonate,
                    Authentication = AuthenticationLevel.Default,
                    EnablePrivileges = true
                };

                return options;
            }

            /// <summary>
            /// Builds a scope path from two backslashes, the machine name and the given path, then
            /// connects at once. For example, machine "." and path "\root\cimv2" give
            /// "\\.\root\cimv2". The path must therefore start with a backslash, and any failure
            /// from Connect reaches the caller instead of surfacing later on first use.
            /// </summary>
            public static ManagementScope ConnectionScope(string machineName, ConnectionOptions options, string path)
            {
                ManagementScope connectScope = new ManagementScope();
                connectScope.Path = new ManagementPath("\\\\" + machineName + path);
                connectScope.Options = options;
                connectScope.Connect();
                return connectScope;
            }
        }

        public partial class COMPortInfo
        {
            /// <summary>
            /// Plain holder for a serial port's name, description, capabilities and display text.
            /// It does no validation, and each property starts as null.
            /// </summary>
            public string Name { get; set; }
            public string Description { get; set; }
            public string Capabilities { get; set; }
            public string Text { get; set; }
        }
        #endregion
    }
}
