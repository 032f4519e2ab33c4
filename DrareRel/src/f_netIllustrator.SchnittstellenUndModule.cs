/*
 * Handles callbacks from the network client and reflects each event in the main form's windows and
 * in the tree control uc_BaumStruktur1. Events covered are interface status changes, start and end
 * of a module search, found modules and switch modules, failed search steps, channel descriptions
 * and confirmations, newly reported MAC addresses and raw status messages. Most handlers lock a
 * list of window handles, resolve each handle with Control.FromHandle and update only windows
 * whose MAC address and interface name, or serial number and channel number, match the event. The
 * search start and end handlers then call Netzwerk_SchnittstelleStatusGeändert, which recomputes
 * whether any search is running and sets the recording menu items on the UI thread.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;


using Serialisierung;
using KanalBeschreibung;
using GUIKurvenDarstellungShared;
using GUIModulKonfiguration;
using KommunikationShared;
using uiModulBaumStruktur;
using System.Management;
using Lokalisierung;
using System.IO.Ports;
using NetzwerkVerbindungShared;
using MeldungsAusgabe;
using System.Reflection;
using FehlerBerichtErstattung;
using static KanalBeschreibung.KanalBeschreibung;
using f_PasswortEingabeFeld;
using DatenbankVerbindungShared;
namespace DrareRel
{
    public partial class f_netIllustrator : Form
    {
        #region Funktionen für die Netzwerkanbindung

        /// <summary>
        /// Rückmeldungsfunktion, welche eine Veränderung des Schnittstellenstatus meldet
        /// </summary>
        /// <param name="in_Schnittstelle">Schnittstelle, deren Status sich geändert hat</param>
        /// <param name="in_MACAdresse">MAC-Adresse des Rechners, zu dem die Schnittstelle gehört</param>
        private void Netzwerk_SchnittstelleStatusGeändert(KanalBeschreibung.KanalBeschreibung.Schnittstelle in_Schnittstelle
          , string in_MACAdresse)
        {
            // The list object itself is the lock, so code that alters this list under the same
            // lock cannot change it while the loop runs.
            lock (priv_IntPtrList_GeöffneteSchnittstellenKonfigurationen)
            {
                foreach (IntPtr Zeiger in priv_IntPtrList_GeöffneteSchnittstellenKonfigurationen)
                {
                    try
                    {
                        // If a handle does not resolve to an f_SchnittstellenKonfiguration, fSchKo
                        // is null and the next line throws. The catch below then reports the error
                        // and rethrows it, which ends the loop and the whole handler.
                        f_SchnittstellenKonfiguration fSchKo = Control.FromHandle(Zeiger) as f_SchnittstellenKonfiguration;
                        // The form's current language is pushed to every open interface window on
                        // each event, including windows that do not match.
                        fSchKo.Sprache = Sprache;
                        // An interface is identified by the owning computer's MAC address together
                        // with its name, so both must match before the window is touched.
                        if (fSchKo.MACAdresse == in_MACAdresse)
                        {
                            if (fSchKo.Schnittstelle.SchnittstellenName == in_Schnittstelle.SchnittstellenName)
                            {
                                // The window gets the reported interface object as a whole, not
                                // just its status field.
                                fSchKo.Schnittstelle = in_Schnittstelle;
                            }
                        }

                    }
                    catch (Exception Exc)
                    {
                        // The error is reported and then rethrown wrapped, so it propagates to
                        // whoever raised this callback.
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), Exc);
                        throw new Exception("case NetzwerkVerbindungShared.Schnittstelle_StatusGeändert.ModulSuche_Gefunden", Exc);
                    }
                }
            }

            // This second block runs after the window lock is released. It updates the tree and
            // then decides which recording menu items may be used.
            try
            {
                if (null != uc_BaumStruktur1)
                {
                    // Only the status of the named interface under the given MAC address is
                    // changed in the tree; the rest of the interface data stays as it was.
                    uc_BaumStruktur1.SchnittstellenStatusÄndern(in_MACAdresse, in_Schnittstelle.SchnittstellenName, in_Schnittstelle.SchnittstellenStatus);
                }
                /// Suche starten? Oder beenden
                Boolean _b_SucheLäuft = false;
                // Every interface of every computer in the tree is checked. One interface in
                // Modulsuche_Gestartet or Konfigurationsuche_Gestartet is enough to set the flag.
                // The break leaves only the inner loop, but the flag stays true. Example: two
                // computers, and only the second has an interface in Konfigurationsuche_Gestartet,
                // gives _b_SucheLäuft = true.
                foreach (KanalBeschreibung.KanalBeschreibung.Computer Rechner in uc_BaumStruktur1.ComputerListe)
                {
                    foreach (KanalBeschreibung.KanalBeschreibung.Schnittstelle Schnittst in Rechner.Schnittstellen)
                    {
                        if ((Schnittst.SchnittstellenStatus == KanalBeschreibung.KanalBeschreibung.Schnittstelle.Status.Modulsuche_Gestartet)
                        || /* alle Schnitt hier Abfragen, welche gerade erst konfiguriert werden.*/
                                 (Schnittst.SchnittstellenStatus == KanalBeschreibung.KanalBeschreibung.Schnittstelle.Status.Konfigurationsuche_Gestartet)
                          )
                        {
                            _b_SucheLäuft = true;
                            break;
                        }
                    }
                }
                // The delegate captures _b_SucheLäuft, so the value computed above is used even
                // when the delegate runs later on the UI thread.
                System.Windows.Forms.MethodInvoker Zuweisung = delegate
                {
                    // While recording runs, reading in the system and starting are locked and only
                    // stopping is offered, whatever the search state.
                    if (priv_b_AufzeichnungLäuft == true)
                    {
                        tsmi_SystemEinlesen.Enabled = false;
                        tsmi_AufzeichnungStarten.Enabled = false;
                        tsmi_AufzeichnungStoppen.Enabled = true;
                    }

                    else
                    {
                        
                            // Without recording, all three items follow the search flag together.
                            // A running search disables all three, and no running search enables
                            // all three, including stop.
                            tsmi_SystemEinlesen.Enabled = !_b_SucheLäuft;
                            tsmi_AufzeichnungStarten.Enabled = !_b_SucheLäuft;
                            tsmi_AufzeichnungStoppen.Enabled = !_b_SucheLäuft;
                        
                    }
                };
                // Menu items must be changed on the UI thread. From another thread the change is
                // posted with BeginInvoke and this method returns without waiting; on the UI
                // thread it runs at once.
                if (this.InvokeRequired == true)
                {
                    this.BeginInvoke(Zuweisung);
                }
                else
                {
                    Zuweisung.Invoke();
                }
            }
            catch (Exception Exc)
            {
                // Failures in the tree update or menu logic are reported and rethrown wrapped,
                // just like failures in the window loop above.
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), Exc);
                throw new Exception("case NetzwerkVerbindungShared.Schnittstelle_StatusGeändert.ModulSuche_Gefunden", Exc);
            }
        }
        /// <summary>
        /// Rückmeldungsfunktion für die Statusmeldung vom Netzwerkclient_die Modulsuche wurde gestartet
        /// </summary>
        /// <param name="in_Schnittstelle">Schnittstelle, auf der die Modulsuche gestartet wurde</param>
        /// <param name="in_MACAdresse">MAC-Adresse des Rechners, zu dem die Schnittstelle gehört</param>
        private void Netzwerk_SchnittstelleModulSucheGestartet(KanalBeschreibung.KanalBeschreibung.Schnittstelle in_Schnittstelle,
          string in_MACAdresse)
        {
            // Same lock and handle resolution as in Netzwerk_SchnittstelleStatusGeändert; an
            // unresolvable handle throws inside the try and is rethrown.
            lock (priv_IntPtrList_GeöffneteSchnittstellenKonfigurationen)
            {
                foreach (IntPtr Zeiger in priv_IntPtrList_GeöffneteSchnittstellenKonfigurationen)
                {
                    try
                    {
                        f_SchnittstellenKonfiguration fSchKo = Control.FromHandle(Zeiger) as f_SchnittstellenKonfiguration;
                        fSchKo.Sprache = Sprache;
                        if (fSchKo.MACAdresse == in_MACAdresse)
                        {
                            if (fSchKo.Schnittstelle.SchnittstellenName == in_Schnittstelle.SchnittstellenName)
                            {
                            }

                            // The tree call sits inside the MAC match, so the tree is updated once
                            // per open window of this computer, and not at all when none is open.
                            if (null != uc_BaumStruktur1)
                            {
                                // SchnittstelleÄndern hands the whole interface object to the
                                // tree, unlike the status-only call made later in
                                // Netzwerk_SchnittstelleStatusGeändert.
                                uc_BaumStruktur1.SchnittstelleÄndern(in_MACAdresse, in_Schnittstelle);
                            }
                        }

                    }
                    catch (Exception Exc)
                    {
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), Exc);
                        throw new Exception("case NetzwerkVerbindungShared.Schnittstelle_StatusGeändert.ModulSuche_Gefunden", Exc);
                    }

                }

            }
            // Called after the lock is released. It stores the interface in matching windows,
            // updates the tree status and recomputes the menu state, so the items are disabled
            // while the new search is running.
            Netzwerk_SchnittstelleStatusGeändert(in_Schnittstelle, in_MACAdresse);
        }
        /// <summary>
        /// Rückmeldungsfunktion für die Statusmeldung vom Netzwerkclient_die Modulsuche wurde beendet
        /// </summary>
        /// <param name="in_Schnittstelle">Schnittstelle, auf der die Modulsuche beendet wurde</param>
        /// <param name="in_MACAdresse">MAC-Adresse des Rechners, zu dem die Schnittstelle gehört</param>
        private void Netzwerk_SchnittstelleModulSucheBeendet(KanalBeschreibung.KanalBeschreibung.Schnittstelle in_Schnittstelle
          , string in_MACAdresse)
        {
            // Window updates for the end of a search happen first; the shared status logic follows
            // after the loop.
            lock (priv_IntPtrList_GeöffneteSchnittstellenKonfigurationen)
            {
                foreach (IntPtr Zeiger in priv_IntPtrList_GeöffneteSchnittstellenKonfigurationen)
                {
                    try
                    {
                        f_SchnittstellenKonfiguration fSchKo = Control.FromHandle(Zeiger) as f_SchnittstellenKonfiguration;
                        fSchKo.Sprache = Sprache;
                        if (fSchKo.MACAdresse == in_MACAdresse)
                        {
                            if (fSchKo.Schnittstelle.SchnittstellenName == in_Schnittstelle.SchnittstellenName)
                            {
                                // The status is set on the window's current interface object. The
                                // call after the loop then replaces that object with
                                // in_Schnittstelle.
                                fSchKo.Schnittstelle.SchnittstellenStatus = KanalBeschreibung.KanalBeschreibung.Schnittstelle.Status.Modulsuche_Beendet;
                                // The localized text is filled with
                                // in_Schnittstelle.AnzahlDerVorhandenenKanäle as its only
                                // argument.
                                fSchKo.StatusLeistenTextÄndern(string.Format(Lokalisierung.Properties.Resources.MeldungsTexte_EsWurdenXModuleGefunden, in_Schnittstelle.AnzahlDerVorhandenenKanäle), true);
                                // The progress is reset to 0 and passed with false, whereas the
                                // per-module updates during the search pass true.
                                fSchKo.StatusLeistenFortschrittÄndern(0, false);
                            }

                            // As in the start handler, the tree is updated once per matching open
                            // window of this computer.
                            if (null != uc_BaumStruktur1)
                            {
                                uc_BaumStruktur1.SchnittstelleÄndern(in_MACAdresse, in_Schnittstelle);
                            }
                        }

                    }
                    catch (Exception Exc)
                    {
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), Exc);
                        throw new Exception("case NetzwerkVerbindungShared.Schnittstelle_StatusGeändert.ModulSuche_Gefunden", Exc);
                    }

                }

            }
            // Recomputes the search flag over the whole tree. The menu items are enabled again
            // only if no other interface is still searching or being configured.
            Netzwerk_SchnittstelleStatusGeändert(in_Schnittstelle, in_MACAdresse);
        }
        /// <summary>
        /// Rückmeldungsfunktion für die Änderung des Plugin-Typs einer Schnittstelle
        /// </summary>
        /// <param name="in_Schnittstelle">Schnittstelle, deren Plugin-Typ geändert wurde</param>
        /// <param name="in_MACAdresse">MAC-Adresse des Rechners, zu dem die Schnittstelle gehört</param>
        private void Netzwerk_SchnittstellePluginTypeGeändert(KanalBeschreibung.KanalBeschreibung.Schnittstelle in_Schnittstelle,
          string in_MACAdresse)
        {
            // Same pattern as the search start handler, but without the final call to
            // Netzwerk_SchnittstelleStatusGeändert, so the menu items are not recomputed here.
            lock (priv_IntPtrList_GeöffneteSchnittstellenKonfigurationen)
            {
                foreach (IntPtr Zeiger in priv_IntPtrList_GeöffneteSchnittstellenKonfigurationen)
                {
                    try
                    {
                        f_SchnittstellenKonfiguration fSchKo = Control.FromHandle(Zeiger) as f_SchnittstellenKonfiguration;
                        fSchKo.Sprache = Sprache;
                        if (fSchKo.MACAdresse == in_MACAdresse)
                        {
                            if (fSchKo.Schnittstelle.SchnittstellenName == in_Schnittstelle.SchnittstellenName)
                            {
                            }

                            if (null != uc_BaumStruktur1)
                            {
                                // The tree receives the full interface object, which carries the
                                // changed plugin type.
                                uc_BaumStruktur1.SchnittstelleÄndern(in_MACAdresse, in_Schnittstelle);
                            }
                        }

                    }
                    catch (Exception Exc)
                    {
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), Exc);
                        throw new Exception("case NetzwerkVerbindungShared.Schnittstelle_StatusGeändert.ModulSuche_Gefunden", Exc);
                    }
                }
            }
        }
        /// <summary>
        /// Entfernt alle Schnittstellen eines Rechners aus der Baumstruktur
        /// </summary>
        /// <param name="in_MACAdresse">MAC-Adresse des Rechners, dessen Schnittstellen entfernt werden</param>
        private void Netzwerk_AlleSchnittstellenLöschen(String in_MACAdresse)
        {
            // Removing all interfaces of a computer changes the tree control, so it is run on the
            // UI thread: posted with BeginInvoke from other threads, run inline otherwise.
            try
            {
                System.Windows.Forms.MethodInvoker Zuweisung = delegate
                {
                    if (null != uc_BaumStruktur1)
                    {
                        // All interfaces listed under this MAC address are removed; the computer's
                        // entry itself is not touched by this call.
                        uc_BaumStruktur1.AlleSchnittstellenEntfernen(in_MACAdresse);
                    }

                };
                if (this.InvokeRequired == true)
                {
                    this.BeginInvoke(Zuweisung);
                }
                else
                {
                    Zuweisung.Invoke();
                }
            }
            catch (Exception Exc)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), Exc);
                // The error is reported and rethrown wrapped, so a failure to post or run the
                // removal reaches the caller.
                throw new Exception("case NetzwerkVerbindungShared.Schnittstelle_StatusGeändert.ModulSuche_Gefunden", Exc);
            }
        }

        /// <summary>
        /// Rückmeldungsfunktion für die Modulsuche, gweonnene Informationen können nun verarbeitet werden
        /// </summary>
        /// <param name="in_Modul">Das gefundene Modul</param>
        private void Netzwerk_ModulGefunden(DateTime in_Uhrzeit, Modul in_Modul,
          String in_MACAdresse,
          String in_SchnittstellenBezeichnung,
          Double in_dbl_Fortschritt)
        {
            // Every exception in this handler ends in the outer catch, which only reports it, so
            // this callback never throws to its caller.
            try
            {
                // Modules whose serial number is null or 0 are ignored entirely: no tree entry, no
                // status text, no channels for the display windows and no log line.
                if (in_Modul.SerienNummer != null)
                {
                    if (in_Modul.SerienNummer.Value != 0)
                    {
                        // A failure while adding the module to the tree is reported but not
                        // rethrown, so the windows below are still updated.
                        try
                        {
                            this.uc_BaumStruktur1.ModulHinzufügen(in_MACAdresse, in_SchnittstellenBezeichnung, in_Modul);
                        }
                        catch (Exception Exc)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), Exc);
                        }
                        // Each window has its own try, so one window that cannot be resolved or
                        // updated is reported and skipped while the loop continues with the next.
                        lock (priv_IntPtrList_GeöffneteSchnittstellenKonfigurationen)
                        {
                            foreach (IntPtr Zeiger in priv_IntPtrList_GeöffneteSchnittstellenKonfigurationen)
                            {
                                try
                                {
                                    // Unlike the status handlers, this loop does not set the
                                    // language on the window.
                                    f_SchnittstellenKonfiguration fSchKo = Control.FromHandle(Zeiger) as f_SchnittstellenKonfiguration;
                                    if (fSchKo.MACAdresse == in_MACAdresse)
                                    {
                                        if (fSchKo.Schnittstelle.SchnittstellenName == in_SchnittstellenBezeichnung)
                                        {
                                            /// In der Symbolleiste muss der aktuelle Status angezeigt werden
                                            if (fSchKo.Schnittstelle.SchnittstellenStatus == KanalBeschreibung.KanalBeschreibung.Schnittstelle.Status.Modulsuche_Gestartet)
                                            {
                                                // The status text has the form "type identification
                                                // label:count". Example: GeräteType T,
                                                // Identifikation 7 and Kanalzahl 4 give "T 7
                                                // Kanal:4", with the localized channel label in the
                                                // middle.
                                                fSchKo.StatusLeistenTextÄndern(String.Format("{0} {1} {2}:{3}", in_Modul.GeräteType, in_Modul.Identifikation, Lokalisierung.Properties.Resources.Labels_Kanal, in_Modul.Kanalzahl), true);
                                                // The progress value from the search is passed on
                                                // unchanged and shown as active.
                                                fSchKo.StatusLeistenFortschrittÄndern(in_dbl_Fortschritt, true);
                                            }
                                        }
                                    }

                                }
                                catch (Exception Exc)
                                {
                                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), Exc);
                                }
                            }
                        }


                        // Every channel of the module is offered to every MDI child window that
                        // shows curves.
                        foreach (System.Windows.Forms.Form F in this.MdiChildren)
                        {
                            try
                            {
                                // Children of another type make fGUIDar null, so the first
                                // KanalHinzufügen throws. That exception is reported with the
                                // added false argument and the loop goes on with the next child. A
                                // module without channels never reaches the call.
                                f_GUIDarstellungShared fGUIDar = F as f_GUIDarstellungShared;
                                foreach (KanalBeschreibung.KanalBeschreibung.Kanal Kan in in_Modul.Kanäle)
                                {
                                    fGUIDar.KanalHinzufügen(Kan);
                                }
                            }
                            catch (Exception Exc)
                            {
                                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), Exc, false);
                            }
                        }

                        // The log line is written only when function logging is switched on.
                        if (this.priv_b_FunktionsLoggingAktiviert == true)
                        {
                            // ToLocalTime converts the reported time. A value of kind Unspecified
                            // is treated as UTC by .NET for this conversion.
                            this.StatusUndMeldungsTextAnzeigen(string.Format("{0} {1} - {2} {3}{4}", in_Uhrzeit.ToLocalTime(), in_Modul.GeräteType, in_Modul.Identifikation, Lokalisierung.Properties.Resources.Labels_Kanal, in_Modul.Kanalzahl));
                        }

                    }
                }
            }
            catch (Exception Exc)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), Exc);
            }
        }
        /// <summary>
        /// Rückmeldungsfunktion für die Modulsuche, gefundene Schaltmodule können nun verarbeitet werden
        /// </summary>
        /// <param name="in_SchaltModul">Das gefundene Schaltmodul</param>
        private void Netzwerk_SchaltModulGefunden(SchaltModul in_SchaltModul,
          String in_MACAdresse,
          String in_SchnittstellenBezeichnung,
          Double in_dbl_Fortschritt)
        {
            // This call is outside any try, so an error while adding the switch module to the tree
            // reaches the caller before any window is updated.
            this.uc_BaumStruktur1.SchaltModulHinzufügen(in_MACAdresse, in_SchnittstellenBezeichnung, in_SchaltModul);
            lock (priv_IntPtrList_GeöffneteSchnittstellenKonfigurationen)
            {
                foreach (IntPtr Zeiger in priv_IntPtrList_GeöffneteSchnittstellenKonfigurationen)
                {
                    try
                    {
                        f_SchnittstellenKonfiguration fSchKo = Control.FromHandle(Zeiger) as f_SchnittstellenKonfiguration;
                        if (fSchKo.MACAdresse == in_MACAdresse)
                        {
                            if (fSchKo.Schnittstelle.SchnittstellenName == in_SchnittstellenBezeichnung)
                            {
                                // Status bar updates are made only while the window's interface is
                                // still in Modulsuche_Gestartet, so late reports after the search
                                // end leave the status bar alone.
                                if (fSchKo.Schnittstelle.SchnittstellenStatus == KanalBeschreibung.KanalBeschreibung.Schnittstelle.Status.Modulsuche_Gestartet)
                                {
                                    // The status text is first set to the serial number and then
                                    // once per switch output to its channel number. A module with
                                    // three outputs therefore gets four calls.
                                    fSchKo.StatusLeistenTextÄndern(in_SchaltModul.SerienNummer.ToString(), true);

                                    foreach (SchaltModul.SchaltAusgang SchaltAusg in in_SchaltModul.SchaltAusgänge)
                                    {
                                        fSchKo.StatusLeistenTextÄndern(SchaltAusg.KanalNummer.ToString(), true);
                                    }

                                    fSchKo.StatusLeistenFortschrittÄndern(in_dbl_Fortschritt, true);
                                }
                            }
                        }

                    }
                    catch (Exception Exc)
                    {
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), Exc);
                        // Unlike Netzwerk_ModulGefunden, a window error here is reported and then
                        // rethrown, which ends the loop.
                        throw new Exception("case NetzwerkVerbindungShared.NetzwerkKommandos.ModulSuche_Gefunden", Exc);
                    }
                }
            }
        }
        /// <summary>
        /// Rückmeldungsfunktion für die Modulsuche, das kein Modul gefundenen wurde
        /// </summary>
        /// <param name="in_i64_FehlerCode">Fehlercode der Modulsuche</param>
        private void Netzwerk_KeinModulGefunden(String in_MACAdresse,
          String in_SchnittstellenBezeichnung,
          Double in_dbl_Fortschritt,
          Int64 in_i64_FehlerCode)
        {
            // Called for each address at which the search found nothing, so the search progress
            // still advances in the open windows.
            lock (priv_IntPtrList_GeöffneteSchnittstellenKonfigurationen)
            {
                foreach (IntPtr Zeiger in priv_IntPtrList_GeöffneteSchnittstellenKonfigurationen)
                {
                    try
                    {
                        f_SchnittstellenKonfiguration fSchKo = Control.FromHandle(Zeiger) as f_SchnittstellenKonfiguration;
                        if (fSchKo.MACAdresse == in_MACAdresse)
                        {
                            if (fSchKo.Schnittstelle.SchnittstellenName == in_SchnittstellenBezeichnung)
                            {
                                // Only windows whose interface is still in Modulsuche_Gestartet
                                // are updated.
                                if (fSchKo.Schnittstelle.SchnittstellenStatus == KanalBeschreibung.KanalBeschreibung.Schnittstelle.Status.Modulsuche_Gestartet)
                                {
                                    if (in_i64_FehlerCode == (long)Lokalisierung.Lokalisierung.FehlerMeldungen._enum.KeinModulAnDieserAdresse)
                                    {
                                        Lokalisierung.Lokalisierung.FehlerMeldungen.GetText(in_i64_FehlerCode);
                                    }

                                    else
                                    {
                                        Lokalisierung.Lokalisierung.FehlerMeldungen.GetText(in_i64_FehlerCode);
                                    }

                                    // The status text goes back to the localized search label
                                    // followed by "...", and the progress advances with the
                                    // reported value.
                                    fSchKo.StatusLeistenTextÄndern(Lokalisierung.Properties.Resources.Labels_ModuleSuchen + "...", true);
                                    fSchKo.StatusLeistenFortschrittÄndern(in_dbl_Fortschritt, true);
                                }
                            }
                        }

                    }
                    catch (Exception Exc)
                    {
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), Exc);
                        // A window error is reported and rethrown wrapped, which ends the loop and
                        // the handler.
                        throw new Exception("case NetzwerkVerbindungShared.NetzwerkKommandos.ModulSuche_Gefunden", Exc);
                    }
                }

            }
        }
        /// <summary>
        /// Rückmeldungsfunktion für das Versenden der Kanalbeschreibung an einen Client
        /// </summary>
        /// <param name="in_Kanal">Die Kanalbeschreibung</param>

        private void Netzwerk_KanalAnzeigeAnzeigen(KanalBeschreibung.KanalBeschreibung.Kanal in_Kanal)
        {
            // Es werden die Rückmeldungen verschiedener Funktionsaufrufe hier zusammengefasst:
            // 1. Auf die Kanalanfrage (eine neue Konfiguration für einen bestimmten Kanal)
            // 2. Auf die Messfertigmeldung (mit den Kanalinformationen)
            KanalKonfigurationsFensterAnzeigen(in_Kanal);
            // The tree gets the channel data stamped with the current UTC time, because this
            // callback carries no time of its own. The channel settings follow.
            uc_BaumStruktur1.KanalDatenÄndern(in_Kanal, System.DateTime.UtcNow);
            uc_BaumStruktur1.KanalEinstellungenÄndern(in_Kanal);
        }
        /// <summary>
        /// Rückmeldungsfunktion für eine DatenObjektÄnderung_Rückmeldung an den Client, dass die Änderung der Konfiguration ausgeführt wurde und die Daten nun zum Abspeichern/Übrnehmen an den Client gesendet werden können
        /// </summary>
        /// <param name="in_Kanal">Der geänderte Kanal</param>
        /// <param name="in_ZeitpunktDerÄnderung">Zeitpunkt der Änderung</param>
        private void Netzwerk_KanalKonfigurationDatenGeändert(KanalBeschreibung.KanalBeschreibung.Kanal in_Kanal, DateTime in_ZeitpunktDerÄnderung)
        {
            // Nach Veränderungsanweisung;
            // Suchen nach offenen Konfigurationsfenster-->Beschreibung in
            // die Fenster verteilen.

            lock (priv_IntPtrList_GeöffneteKanalKonfigurationen)
            {
                // This loop has no try/catch, so a handle that does not resolve to an
                // f_KanalKonfiguration throws straight to the caller.
                foreach (IntPtr Zeiger in priv_IntPtrList_GeöffneteKanalKonfigurationen)
                {
                    f_KanalKonfiguration fKaKonf = Control.FromHandle(Zeiger) as f_KanalKonfiguration;
                    if (fKaKonf.Kanal != null)
                    {
                        // A channel is identified by its module serial number together with its
                        // channel number; only a window showing exactly that pair gets the new
                        // data.
                        if (fKaKonf.Kanal.SerienNummer == in_Kanal.SerienNummer
                          && fKaKonf.Kanal.KanalNummer == in_Kanal.KanalNummer)
                        {
                            // Geeigneter Editier-Funktions-Aufruf;
                            fKaKonf.KanalDatenÄndern(in_Kanal, in_ZeitpunktDerÄnderung);
                        }
                        // Login data is assigned to every channel window that has a channel,
                        // whether or not that channel matches the event.
                        fKaKonf.LoginDatenZuweisen(Authentifizierung.BenutzerName, Authentifizierung.Passwort);
                    }
                }
            }

            // The quick menus are checked for null, so stale handles are skipped here instead of
            // throwing.
            lock (priv_IntPtrList_GeöffneteKanalSchnellMenüs)
            {
                foreach (IntPtr Zeiger in priv_IntPtrList_GeöffneteKanalSchnellMenüs)
                {
                    f_KontextMenü fKoMe = Control.FromHandle(Zeiger) as f_KontextMenü;
                    if (fKoMe != null)
                    {
                        // Each open quick menu takes the form's language, even when its channel
                        // does not match.
                        fKoMe.Sprache = Sprache;
                        if (fKoMe.Kanal != null)
                        {
                            if (fKoMe.Kanal.SerienNummer == in_Kanal.SerienNummer
                              && fKoMe.Kanal.KanalNummer == in_Kanal.KanalNummer)
                            {
                                // A matching menu gets the reported channel object in place of its
                                // old one.
                                fKoMe.Kanal = in_Kanal;
                            }
                        }
                    }
                }
            }
            // The tree gets the time of change from the event, unlike
            // Netzwerk_KanalAnzeigeAnzeigen, which stamps the current time.
            uc_BaumStruktur1.KanalDatenÄndern(in_Kanal, in_ZeitpunktDerÄnderung);
            uc_BaumStruktur1.KanalEinstellungenÄndern(in_Kanal);           
        }
        /// <summary>
        /// Rückmeldungsfunktion für eine Konfigurationsparameteränderung
        /// </summary>
        /// <param name="in_Kanal">Der Kanal mit den bestätigten Parametern</param>
        private void Netzwerk_KanalKonfigurationÄnderungenBestätigt(KanalBeschreibung.KanalBeschreibung.Kanal in_Kanal)
        {
            // Nach Veränderungsanweisung;
            // Suchen nach offenen Konfigurationsfenster-->Beschreibung in
            // die Fenster verteilen.

            lock (priv_IntPtrList_GeöffneteKanalKonfigurationen)
            {
                foreach (IntPtr Zeiger in priv_IntPtrList_GeöffneteKanalKonfigurationen)
                {
                    // Like the data change handler, this loop skips the match check for windows
                    // without a channel.
                    f_KanalKonfiguration fKaKonf = Control.FromHandle(Zeiger) as f_KanalKonfiguration;
                    // Language and login data are set on every channel window before the channel
                    // check.
                    fKaKonf.Sprache = Sprache;
                    fKaKonf.LoginDatenZuweisen(Authentifizierung.BenutzerName, Authentifizierung.Passwort);
                    // The null check comes first in the condition, so a window without a channel
                    // is skipped before its serial number is read.
                    if (fKaKonf.Kanal != null
                      && fKaKonf.Kanal.SerienNummer == in_Kanal.SerienNummer
                      && fKaKonf.Kanal.KanalNummer == in_Kanal.KanalNummer)
                    {
                        // Only the window showing the same serial number and channel number is
                        // told that its changes were accepted.
                        fKaKonf.KanalbeschreibungÄnderungenBestätigt(in_Kanal);
                    }
                }
            }

            lock (priv_IntPtrList_GeöffneteSchaltModulKonfigurationen)
            {
            }

            // Matching quick menus are brought up to date the same way as in
            // Netzwerk_KanalKonfigurationDatenGeändert.
            lock (priv_IntPtrList_GeöffneteKanalSchnellMenüs)
            {
                foreach (IntPtr Zeiger in priv_IntPtrList_GeöffneteKanalSchnellMenüs)
                {
                    f_KontextMenü fKoMe = Control.FromHandle(Zeiger) as f_KontextMenü;
                    if (fKoMe != null)
                    {
                        fKoMe.Sprache = Sprache;
                        if (fKoMe.Kanal != null)
                        {
                            if (fKoMe.Kanal.SerienNummer == in_Kanal.SerienNummer
                              && fKoMe.Kanal.KanalNummer == in_Kanal.KanalNummer)
                            {
                                fKoMe.Kanal = in_Kanal;
                            }
                        }
                    }
                }
            }
            // Settings are updated before data here, and the data call gets DateTime.MinValue as
            // its time, because the confirmation carries no time of change.
            uc_BaumStruktur1.KanalEinstellungenÄndern(in_Kanal);
            uc_BaumStruktur1.KanalDatenÄndern(in_Kanal, DateTime.MinValue);
        }
        /// <summary>
        /// Rückmeldungsfunktion für ein Empfang einer fremden MAC-Adresse
        /// </summary>
        /// <param name="in_EntfernteIPAdresse">IP-Adresse des fremden Partners</param>
        /// <param name="in_MACAdresse">MAC-Adresse des fremden Partners</param>
        private void Netzwerk_MACAdresseEingegangen(System.Net.IPAddress in_EntfernteIPAdresse, String in_MACAdresse)
        {
            try
            {
                // The sender is added to the tree as a computer built from its IP address and its
                // MAC address.
                this.uc_BaumStruktur1.ComputerHinzufügen(new KanalBeschreibung.KanalBeschreibung.Computer(in_EntfernteIPAdresse, in_MACAdresse));
                // The property is read once into a local variable, so the null check and the
                // decision to send rely on the same read.
                Authentifizierung Auth = this.Authentifizierung;
                if (Auth != null)
                {
                    // Daten versenden
                    NetzwerkObjekt nwObjSend = new NetzwerkObjekt(Authentifizierung, NetzwerkKommandos.GetSchnittstellen, null);
                    byte[] bytSend = ByteArray.AusObjektErzeugen(nwObjSend);
                    // Convert.ToInt32 throws on text that is not a number. That exception is
                    // caught below, and nothing is sent in that case.
                    int PortNr = Convert.ToInt32(this.tstb_DatensammlerPortNummer.Text);
                    object objAnzeige = ByteArray.ObjektErzeugen(bytSend);
                    // The request goes out through the first entry in NetzwerkPlugins to the IP
                    // address that reported the MAC address. An empty plugin list throws and is
                    // reported by the catch.
                    Int64 i64Send = NetzwerkPlugins[0].ByteArrayZumServerSenden(bytSend, in_EntfernteIPAdresse);
                }
            }
            catch (Exception Exc)
            {
                // Errors are only reported, so a failed request leaves the new computer in the
                // tree without its interfaces.
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), Exc);
            }
        }
        /// <summary>
        /// Darstellung der Statusmeldungsmeldungen im Rohtext, wenn der Benutzer diese angefordert hat
        /// </summary>
        /// <param name="in_StatusMeldung">enthält die Parameter, die für die Meldungszusammensetzung benötigt werden</param>
        private void Netzwerk_StatusMeldungEingegangen(StatusEventArgs in_StatusMeldung)
        {
            try
            {
                // strAnzeige stays empty unless one of the branches below fills it, and an empty
                // string is never shown.
                String strAnzeige = "";
                DateTime Zeitpunkt = in_StatusMeldung.ZeitpunktDerMeldung;
                // The type is compared exactly, so a subclass of Kanal takes the else branch. A
                // null first parameter or an empty parameter array throws and is reported by the
                // catch.
                if (in_StatusMeldung.Parameter[0].GetType() == typeof(KanalBeschreibung.KanalBeschreibung.Kanal))
                {
                    KanalBeschreibung.KanalBeschreibung.Kanal Kan = in_StatusMeldung.Parameter[0] as KanalBeschreibung.KanalBeschreibung.Kanal;
                    if (Kan != null)
                    {
                        // A channel with a description name is shown as time, interface, quoted
                        // name, identification in brackets, channel label and number, and status
                        // text. Without a name, device type and identification take the place of
                        // the quoted name.
                        if (Kan.BeschreibungName != null && Kan.BeschreibungName != "")
                        {
                            // Channel messages are translated with SystemStatus.GetText, while
                            // messages without a channel use FehlerMeldungen.GetText.
                            strAnzeige = string.Format("{0} {1} \"{2}\" ({3}) {4}{5} {6}", Zeitpunkt.ToLocalTime(), in_StatusMeldung.SchnittstellenName, Kan.BeschreibungName, Kan.Identifikation, Lokalisierung.Properties.Resources.Labels_Kanal, Kan.KanalNummer, Lokalisierung.Lokalisierung.SystemStatus.GetText(in_StatusMeldung.StatusCode));
                        }
                        else
                        {
                            strAnzeige = string.Format("{0} {1} {2} - {3} {4}{5} {6}", Zeitpunkt.ToLocalTime(), in_StatusMeldung.SchnittstellenName, Kan.GeräteType, Kan.Identifikation, Lokalisierung.Properties.Resources.Labels_Kanal, Kan.KanalNummer, Lokalisierung.Lokalisierung.SystemStatus.GetText(in_StatusMeldung.StatusCode));
                        }
                    }
                }
                else
                {
                    // Without a channel, the line is just local time, interface name and the text
                    // for the status code.
                    strAnzeige = string.Format("{0} {1} {2}", Zeitpunkt.ToLocalTime(), in_StatusMeldung.SchnittstellenName, Lokalisierung.Lokalisierung.FehlerMeldungen.GetText(in_StatusMeldung.StatusCode));
                }

                if ("" != strAnzeige)
                {
                    this.StatusUndMeldungsTextAnzeigen(strAnzeige);
                }
            }
            catch (Exception Exc)
            {
                // Every exception is only reported, so a malformed status message is never shown
                // and never reaches the caller.
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), Exc);
            }
        }


        #endregion
    }
}
