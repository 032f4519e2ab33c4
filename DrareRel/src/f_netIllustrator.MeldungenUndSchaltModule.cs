#region Programmkopf

/*
 * Titel:           f_netIllustrator.cs
 * Funktion:        Kontrollfenster/Hauptfenster für den netIllustrator (Windows.Forms)
 * 
 * Parameter:       keine
 * 
 */

#endregion

using System;

using System.Windows.Forms;
using System.Net;
using System.Threading;
using System.Reflection;


#region Using

using Serialisierung;
using KanalBeschreibung;
using NetzwerkVerbindungShared;

using MeldungsAusgabe;

using FehlerBerichtErstattung;

using uiModulBaumStruktur;

using Lokalisierung;
using Lokalisierung.Properties;

using f_PasswortEingabeFeld;
using WerteTypen;

using iGUIDarstellungShared;

using Kanal = KanalBeschreibung.KanalBeschreibung.Kanal;
using SchaltModul = KanalBeschreibung.KanalBeschreibung.SchaltModul;
using Schnittstelle = KanalBeschreibung.KanalBeschreibung.Schnittstelle;

#endregion

namespace DrareRel
    {
    public partial class f_netIllustrator : Form
        {

        #region Event Handling

        #region Schnittstellen

        // =============================================================================================================
        // Meldungen, Fehlermeldungen, ... an Form übergeben (Meldungszeile)
        // -------------------------------------------------------------------------------------------------------------
        private void Netzwerk_StatusMeldungEingegangen(MeldungsAusgabe.MeldungenEventArgs in_SystemMeldung)
            {
            // Any exception raised while building the status line, such as a null or missing
            // Parameter[0], a missing Parameter[1] or a Parameter[1] that is not a TimeSpan, is
            // caught here and handed to the error report, so the handler itself never throws back
            // to the sender.
            try
                {
                // Locale Variablen
                String s_Ausgabe = "";
                // The report time is converted with ToLocalTime in every format below, so the
                // status line shows the reporting moment in this machine's time zone.
                DateTime ZeitpunktDerMeldung = in_SystemMeldung.ZeitpunktDerMeldung;
                // The numeric message code is cast to the localization enum only so that
                // FehlerMeldungen.GetText can pick the localized text; the cast does not check the
                // value, so a code outside the enum's members still gets this far.
                Lokalisierung.Lokalisierung.FehlerMeldungen._enum FehlerMeldungsCode = (Lokalisierung.Lokalisierung.FehlerMeldungen._enum)in_SystemMeldung.MeldungsCode;
                
                // ---------------------------------------------------------------------------------------------------------------------------------
                // Parameter
                // ---------------------------------------------------------------------------------------------------------------------------------
                if (in_SystemMeldung.Parameter[0].GetType() == typeof(Kanal))
                    {
                    // Buskanal
                    Kanal _Kanal = (in_SystemMeldung.Parameter[0] as Kanal);
                    // Execution only reaches here when Parameter[0]'s runtime type is exactly
                    // Kanal, because the type check compares GetType() for equality; derived types
                    // and any other parameter type leave s_Ausgabe empty and show nothing.
                    if (_Kanal != null)
                        {
                        // Bei dieser Meldungsart wird ein zusätzlicher Parameter (Zeitspanne) im Array übergeben.
                        if (in_SystemMeldung.ArtDerMeldung == ArtDerMeldung.InformationZurBegleitung)
                            {
                            // Only accompanying-information reports carry a second element, and it
                            // is unboxed directly, so Parameter[1] must be a boxed TimeSpan;
                            // anything else throws InvalidCastException and lands in the catch
                            // block.
                            TimeSpan span = (TimeSpan)in_SystemMeldung.Parameter[1];
                            // A channel with a non-empty description name is shown by that name in
                            // quotes with its identification in brackets; otherwise the device
                            // type followed by " - " and the identification stands in for the
                            // name.
                            if (_Kanal.BeschreibungName != null && _Kanal.BeschreibungName != "")
                                {
                                // The channel label resource and the channel number are written as
                                // {4}{5} with no space between them; the time span goes last and
                                // uses TimeSpan's default text form, so 90 seconds appears as
                                // 00:01:30.
                                s_Ausgabe = String.Format("{0} {1} \"{2}\" ({3}) {4}{5} {6} {7}",
                                    ZeitpunktDerMeldung.ToLocalTime(),
                                    in_SystemMeldung.SchnittstellenName,
                                    _Kanal.BeschreibungName,
                                    _Kanal.Identifikation,
                                    Lokalisierung.Properties.Resources.Labels_Kanal,
                                    _Kanal.KanalNummer,
                                    Lokalisierung.Lokalisierung.FehlerMeldungen.GetText(FehlerMeldungsCode),
                                    span);
                                }
                            else
                                {
                                // Same layout as the named case, but the device type replaces the
                                // quoted description name and is joined to the identification with
                                // " - ".
                                s_Ausgabe = String.Format("{0} {1} {2} - {3} {4}{5} {6} {7}",
                                    ZeitpunktDerMeldung.ToLocalTime(),
                                    in_SystemMeldung.SchnittstellenName,
                                    _Kanal.GeräteType,
                                    _Kanal.Identifikation,
                                    Lokalisierung.Properties.Resources.Labels_Kanal,
                                    _Kanal.KanalNummer,
                                    Lokalisierung.Lokalisierung.FehlerMeldungen.GetText(FehlerMeldungsCode),
                                    span);
                                }
                            }
                        else
                            {
                            // Without a time span the two branches repeat the same named/unnamed
                            // choice, and the format simply ends after the localized message text.
                            if (_Kanal.BeschreibungName != null && _Kanal.BeschreibungName != "")
                                {
                                // Layout example: time, interface name, "name" (identification),
                                // channel label plus number, then the message text.
                                s_Ausgabe = String.Format("{0} {1} \"{2}\" ({3}) {4}{5} {6}",
                                    ZeitpunktDerMeldung.ToLocalTime(),
                                    in_SystemMeldung.SchnittstellenName,
                                    _Kanal.BeschreibungName,
                                    _Kanal.Identifikation,
                                    Lokalisierung.Properties.Resources.Labels_Kanal,
                                    _Kanal.KanalNummer,
                                    Lokalisierung.Lokalisierung.FehlerMeldungen.GetText(FehlerMeldungsCode));
                                }
                            else
                                {
                                // Unnamed channel without time span: device type " - "
                                // identification replaces the quoted name.
                                s_Ausgabe = String.Format("{0} {1} {2} - {3} {4}{5} {6}",
                                    ZeitpunktDerMeldung.ToLocalTime(),
                                    in_SystemMeldung.SchnittstellenName,
                                    _Kanal.GeräteType,
                                    _Kanal.Identifikation,
                                    Lokalisierung.Properties.Resources.Labels_Kanal,
                                    _Kanal.KanalNummer,
                                    Lokalisierung.Lokalisierung.FehlerMeldungen.GetText(FehlerMeldungsCode));
                                }
                            }
                        // MeldungenAusgeben
                        if (s_Ausgabe != "")
                            {
                            // Hands the finished text to the form's status and message line; the
                            // check above means an empty string is never sent.
                            StatusUndMeldungsTextAnzeigen(s_Ausgabe);
                            }
                        }
                    }
                }
            catch (Exception ex)
                {
                // Fehlerbericht erstellen
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodBase.GetCurrentMethod(), ex);
                }
            }

        // Darstellung von Schaltmodul - Anzeige
        private void Netzwerk_SchaltModulAnzeigeAnzeigen(SchaltModul in_SchaltModul)
            {
            // Showing a switch module is delegated entirely to the method that opens its
            // configuration window; this handler adds no logic of its own.
            SchaltModulKonfigurationsFensterAnzeigen(in_SchaltModul);
            }

        // Darstellung von Schaltmodul - Anzeige Daten ändern
        private void Netzwerk_SchaltModulKonfigurationDatenGeändert(SchaltModul in_SchaltModul, DateTime in_ZeitpunktDerÄnderung)
            {
            // The list holds window handles of the open switch module configuration windows, and
            // each is turned back into its form with Control.FromHandle; the lock is held for the
            // whole loop, so other code that locks the same list object cannot run alongside the
            // walk.
            lock (priv_IntPtrList_GeöffneteSchaltModulKonfigurationen)
                {
                // Forms are compared by serial number and the loop stops at the first match after
                // copying the new data into that form's module; forms visited before the match get
                // the current user name and password, while the matching form and every form after
                // it get none.
                foreach (IntPtr Pointer in priv_IntPtrList_GeöffneteSchaltModulKonfigurationen)
                    {
                    // Prüfen, refernz auf obj konvertieren
                    GUIModulKonfiguration.f_SchaltModulKonfiguration _SchaltModulKonfiguration = (Control.FromHandle(Pointer) as GUIModulKonfiguration.f_SchaltModulKonfiguration);

                    // Seriennummer vergleichen
                    if (_SchaltModulKonfiguration.SchaltModul.SerienNummer == in_SchaltModul.SerienNummer)
                        {
                        // Daten über Schaltmodul - Daten ändern ziehen
                        _SchaltModulKonfiguration.SchaltModul.SchaltModulDatenÄndern(in_SchaltModul);

                        // Entdeckung Datensatz für SchaltModul
                        break;
                        }

                    // Benutzername u PW zuweisen
                    _SchaltModulKonfiguration.LoginDatenZuweisen(Authentifizierung.BenutzerName, Authentifizierung.Passwort);
                    }
                }
            }

        // Darstellung von Schaltmodul - Anzeige Daten ändern bestätigen
        private void Netzwerk_SchaltModulKonfigurationÄnderungenBestätigt(SchaltModul in_SchaltModul)
            {
            // The lock covers only the walk and the BeginInvoke call; BeginInvoke posts the change
            // to this form's UI thread and returns at once, so SchaltModulÄndern runs later, after
            // the lock has been released.
            lock (priv_IntPtrList_GeöffneteSchaltModulKonfigurationen)
                {
                // Login data and language are set on each form before its serial number is
                // checked, so every form up to and including the matching one is updated; forms
                // after the break are not touched.
                foreach (IntPtr Pointer in priv_IntPtrList_GeöffneteSchaltModulKonfigurationen)
                    {
                    // Prüfen, refernz auf obj konvertieren
                    GUIModulKonfiguration.f_SchaltModulKonfiguration _SchaltModulKonfiguration = (Control.FromHandle(Pointer) as GUIModulKonfiguration.f_SchaltModulKonfiguration);

                    // Refreshes each visited window with the current credentials from
                    // Authentifizierung, so later actions from that window use the present login.
                    _SchaltModulKonfiguration.LoginDatenZuweisen(Authentifizierung.BenutzerName, Authentifizierung.Passwort);
                    // Passes this main window's current language to the configuration window so
                    // that its texts match.
                    _SchaltModulKonfiguration.Sprache = Sprache;


                    // Seriennummer vergleichen
                    if (_SchaltModulKonfiguration.SchaltModul.SerienNummer == in_SchaltModul.SerienNummer)
                        {
                        // Ändern im GUI-Thread über BeginInvoke
                        MethodInvoker MethodInvoker_SchaltModulÄndern = new MethodInvoker(delegate () 
                            { _SchaltModulKonfiguration.SchaltModulÄndern(in_SchaltModul); });

                        // Parallel ausführen
                        BeginInvoke(MethodInvoker_SchaltModulÄndern);

                        // Entdeckung Datensatz für SchaltModul
                        break;
                        }
                    }
                }
            } 
        // Netzwerk_SchaltModulKonfigurationÄnderungenBestätigt


        private void Netzwerk_Informationen()
            {
            }

        private void Netzwerk_Authentifizieren(Authentifizierung in_Authentifizierung)
            {
            }

        #endregion


        #region Schnittstellen

        private void Netzwerk_SchnittstellenAuflisten()
            {
            }

        private void Netzwerk_SchnittstelleAnzeigeAnfordern(Schnittstelle in_Schnittstelle, IPAddress in_EntfernteIPAdresse, Authentifizierung in_Authentifizierung)
            {
            }

        private void Netzwerk_SchnittstellenKonfigurationÄndern(Schnittstelle in_Schnittstelle)
            {
            }

        private void Netzwerk_ModulSucheAbbrechen(Schnittstelle in_Schnittstelle)
            {
            }

        private void Netzwerk_ModulSucheStarten(Schnittstelle in_Schnittstelle)
            {
            }
        #endregion


        #region Buskanäle

        // 1. Anzeige anfordern
        private void Netzwerk_KanalAnzeigeAnfordern(Kanal in_Kanal, IPAddress in_EntfernteIPAdresse, Authentifizierung in_Authentifizierung)
            {
            }

        // 3.Einstellungen über den Kanal ändern
        private void Netzwerk_KanalKonfigurationÄndern(Kanal in_Kanal, DateTime in_ÄnderungsZeitpunkt, Authentifizierung in_Authentifizierung)
            {
            }
        #endregion


        #region SchaltModul


        // 1. Anzeige anfordern
        private void Netzwerk_SchaltModulAnzeigeAnfordern(SchaltModul in_SchaltModul, IPAddress in_EntfernteIPAdresse, Authentifizierung in_Authentifizierung)
            {
            }

        // 3. Einstellungen am Schaltmodul ändern
        private void Netzwerk_SchaltModulKonfigurationÄndern(SchaltModul in_SchaltModul, DateTime in_ÄnderungsZeitpunkt, Authentifizierung in_Authentifizierung)
            {
            }
        #endregion

        #region Beginne eine Aufzeichnung
        private void Netzwerk_AufzeichnungStarten(Schnittstelle in_Schnittstelle, Authentifizierung in_Authentifizierung)
            {
            }

        private void Netzwerk_AufzeichnungStoppen(Schnittstelle in_Schnittstelle, Authentifizierung in_Authentifizierung)
            {
            }
        #endregion


        #endregion

        }
    }
