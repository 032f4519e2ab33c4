/*
 * Turns clicks in the module tree and in the configuration windows into commands for the data
 * collector, and opens or reuses the configuration windows for channels, switch modules and
 * interfaces. The sending handlers wrap the current Authentifizierung, a NetzwerkKommandos value
 * and a payload in a NetzwerkObjekt, serialize it with ByteArray.AusObjektErzeugen and send the
 * bytes through NetzwerkPlugins[0]. Some pass a target IP taken from the event args; others take
 * it from the computer that uc_BaumStruktur1 finds for the item, and send nothing when no computer
 * is found. The window methods keep lists of open window handles under a lock: they reuse a
 * matching window if there is one, otherwise queue a new one to the UI thread, and the close
 * handlers take the handle out again.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Serialisierung; 
using KanalBeschreibung;
using static KanalBeschreibung.KanalBeschreibung;
using WerteTypen;
using Lokalisierung;
using FehlerBerichtErstattung;
using MeldungsAusgabe;
using GUIModulKonfiguration;
using NetzwerkVerbindungShared;
using KommunikationShared;


namespace DrareRel
{
    public partial class f_netIllustrator : System.Windows.Forms.Form
    {
        #region private Methoden
        /// <summary>
        /// Zeigt an dass gerade eine Aufzeichungsabfrage am Datensammler durchgeführt wird
        /// </summary>
        void AufzeichnungsStatusÄndern(String in_str_AufzeichnungsStatus)
        {

            // The delegate writes the given text into the status label and makes sure the label is
            // shown, so the first status message also reveals a label that was hidden.
            MethodInvoker _DieMethode = new MethodInvoker(
                        delegate()
                        {
                            // When the status label field is null the call does nothing, so this
                            // method can run before the label exists.
                            if (tssl_AufzeichnungsStatus != null)
                            {
                                tssl_AufzeichnungsStatus.Text = in_str_AufzeichnungsStatus;

                                // Visible is set only when it is false; later calls just replace
                                // the text.
                                if (tssl_AufzeichnungsStatus.Visible == false)
                                    tssl_AufzeichnungsStatus.Visible = true;
                            }
                        }
            );

            // From a worker thread the update is queued with BeginInvoke and the caller does not
            // wait for it; on the UI thread it runs at once.
            if (this.InvokeRequired)
                this.BeginInvoke(_DieMethode);
            else _DieMethode();
        }
        #endregion

        #region Event-Handler Ereignisse
        /// <summary>
        /// EventHandler: Änderungen an der Schnittstelle werden an den Datensammler übertragen
        /// </summary>
        private void _Konfiguration_evh_SchnittstelleÄnderungenVorgenommen(object sender, f_SchnittstellenKonfiguration.ModuleSuchenAngeklicktEventArgs e)
        {
            KanalBeschreibung.KanalBeschreibung.Schnittstelle _schnittstelle = e.Schnittstelle;

            // The plugin type chosen in the dialog is written onto the interface before the
            // network object is built, so that the sent data carries the selection.
            e.Schnittstelle.PluginType = e.PluginType;

            // With system initialisation allowed, the interface is cleared with AllesLöschen and
            // the tree drops all modules for this MAC address and interface name before the change
            // is sent.
            if (this.priv_b_SystemInitialisierungIstErlaubt == true)
            {
                e.Schnittstelle.AllesLöschen();
                this.uc_BaumStruktur1.AlleModuleLöschen(e.MACAdresse, e.Schnittstelle.SchnittstellenName);
            }

            // The command ÄnderungenAnDerSchnittstelleVornehmen carries the interface and the
            // credentials held in Authentifizierung, which the channel change handler may have
            // replaced.
            NetzwerkObjekt _netzOBJ = new NetzwerkObjekt(Authentifizierung, NetzwerkKommandos.ÄnderungenAnDerSchnittstelleVornehmen, _schnittstelle);
            byte[] _buffer = ByteArray.AusObjektErzeugen(_netzOBJ);

            // The port text must parse as an int; otherwise Convert.ToInt32 throws, this handler
            // has no catch, and nothing is sent.
            int _TcpPort = Convert.ToInt32(this.tstb_DatensammlerPortNummer.Text);

            KanalBeschreibung.KanalBeschreibung.Computer _comp;
            // The target address is not in the event args here, so the tree is asked for the
            // computer that owns this interface.
            this.uc_BaumStruktur1.ZugehörigenComputerErmitteln(e.Schnittstelle, out _comp);
            // When the tree finds no owning computer, _comp stays null and the change is not sent
            // at all.
            if (_comp != null)
            {
                System.Net.IPAddress _IP = _comp.IPAdresse;

                ByteArray.ObjektErzeugen(_buffer);

                // NetzwerkPlugins must hold at least one plugin, because every sending handler
                // here uses index 0; an empty list throws at this call.
                NetzwerkPlugins[0].ByteArrayZumServerSenden(_buffer, _IP);
            }
        }

        private void _Konfiguration_evh_ModulSucheAbbrechenAngeklickt(object sender, f_SchnittstellenKonfiguration.ModuleSuchenAngeklicktEventArgs e)
        {
            // Cancels a running module search: same steps as starting one, but with
            // ModuleSucheAbbrechen, and the IP comes straight from the event args, not from a tree
            // lookup.
            NetzwerkObjekt _netzOBJ = new NetzwerkObjekt(this.Authentifizierung, NetzwerkKommandos.ModuleSucheAbbrechen, e.Schnittstelle);
            byte[] _buffer = ByteArray.AusObjektErzeugen(_netzOBJ);

            int _TcpPort = Convert.ToInt32(this.tstb_DatensammlerPortNummer.Text);
            System.Net.IPAddress _IP = e.IPAdresse;

            ByteArray.ObjektErzeugen(_buffer);

            NetzwerkPlugins[0].ByteArrayZumServerSenden(_buffer, _IP);
        }

        private void _Konfiguration_evh_SchnittstelleFreigeben(object sender, f_SchnittstellenKonfiguration.ModuleSuchenAngeklicktEventArgs e)
        {
            // Sends FreigabeDerAngeschlossenenModule for the interface to the IP given in the
            // event args; unlike the search start, the tree is not changed.
            NetzwerkObjekt _netzOBJ = new NetzwerkObjekt(this.Authentifizierung, NetzwerkKommandos.FreigabeDerAngeschlossenenModule, e.Schnittstelle);
            byte[] _buffer = ByteArray.AusObjektErzeugen(_netzOBJ);

            int _TcpPort = Convert.ToInt32(this.tstb_DatensammlerPortNummer.Text);
            System.Net.IPAddress _IP = e.IPAdresse;

            ByteArray.ObjektErzeugen(_buffer);

            NetzwerkPlugins[0].ByteArrayZumServerSenden(_buffer, _IP);
        }

        private void _Konfiguration_evh_ModulSucheStartenAngeklickt(object sender, f_SchnittstellenKonfiguration.ModuleSuchenAngeklicktEventArgs e)
        {
            // Starts a module search on the interface at the IP from the event args.
            NetzwerkObjekt _netzOBJ = new NetzwerkObjekt(this.Authentifizierung, NetzwerkKommandos.ModuleSuchen, e.Schnittstelle);
            byte[] _buffer = ByteArray.AusObjektErzeugen(_netzOBJ);

            int _TcpPort = Convert.ToInt32(this.tstb_DatensammlerPortNummer.Text);
            System.Net.IPAddress _IP = e.IPAdresse;

            ByteArray.ObjektErzeugen(_buffer);

            NetzwerkPlugins[0].ByteArrayZumServerSenden(_buffer, _IP);

            // The tree entries for this MAC address and interface are removed only after the
            // search command has gone out, and only when system initialisation is allowed.
            if (this.priv_b_SystemInitialisierungIstErlaubt == true)
            {
                this.uc_BaumStruktur1.AlleModuleLöschen(e.MACAdresse, e.Schnittstelle.SchnittstellenName);
                long _AnzahlInDerSchnittstelle = this.uc_BaumStruktur1.ComputerListe[0].Schnittstellen[0].AnzahlDerVorhandenenKanäle;
            }

        }

        private void SchnittstellenKonfigurationsFensterWirdGeschlossen(object sender, f_SchnittstellenKonfiguration.FensterWirdGeschlossenEventArgs e)
        {
            // Uses the same lock as the add in SchnittstellenKonfigurationAnzeigen, so the handle
            // list is not changed while that method scans it.
            lock (this.priv_IntPtrList_GeöffneteSchnittstellenKonfigurationen)
            {
                this.priv_IntPtrList_GeöffneteSchnittstellenKonfigurationen.Remove(e.WindowHandle);
            }
        }
        private void _KanalÄnderungsFenster_evh_FensterWirdGeschlossen(object sender, f_KanalKonfiguration.FensterWirdGeschlossenEventArgs e)
        {
            // Removing the closed window's handle lets KanalKonfigurationsFensterAnzeigen open a
            // new window for that channel next time instead of looking for the old one.
            lock (this.priv_IntPtrList_GeöffneteKanalKonfigurationen)
            {
                this.priv_IntPtrList_GeöffneteKanalKonfigurationen.Remove(e.WindowHandle);
            }
        }

        private void _KanalÄnderungsFenster_evh_ÄnderungenAmKanalVorgenommen(object sender, f_KanalKonfiguration.ÄnderungenAmKanalVorgenommenEventArgs e)
        {
            // The credentials typed into the channel window replace the form-wide
            // Authentifizierung, so every later command from this form, and the login data given
            // to new windows, use them.
            this.Authentifizierung = new Authentifizierung(e.BenutzerName, e.Passwort);
            // The reason for the change is set on the new Authentifizierung object, so it travels
            // with this command and with later ones until the object is replaced again.
            this.Authentifizierung.GrundDerÄnderung = e.GrundDerÄnderung;

            // The command KanalEinstellungenÄndern carries the changed channel; the context menu's
            // take-over handler at the end builds the same command.
            NetzwerkObjekt _netzOBJ = new NetzwerkObjekt(this.Authentifizierung, NetzwerkKommandos.KanalEinstellungenÄndern, e.Kanal);
            byte[] _buffer = ByteArray.AusObjektErzeugen(_netzOBJ);

            KanalBeschreibung.KanalBeschreibung.Computer _comp;
            // The collector address comes from the computer the tree assigns to this channel; when
            // none is found, nothing is sent.
            this.uc_BaumStruktur1.ZugehörigenComputerErmitteln(e.Kanal, out _comp);
            if (_comp != null)
            {
                System.Net.IPAddress _IP = _comp.IPAdresse;

                ByteArray.ObjektErzeugen(_buffer);

                NetzwerkPlugins[0].ByteArrayZumServerSenden(_buffer, _IP);
              
            }
        }

        #endregion

        /// <summary>
        /// Shows the configuration window for one channel, reusing an open one with the same serial
        /// and channel number. The creation delegate is built first but is only queued when the
        /// scan below finds no match.
        /// </summary>
        private void KanalKonfigurationsFensterAnzeigen(KanalBeschreibung.KanalBeschreibung.Kanal in_Kanal)
        {
            try
            {
                // Set by the scan when an open window already shows this channel; it decides
                // whether a new window is queued.
                bool _b_KanalListeEnthältPasWinHandle = false;

                // GUI-Thread ans Laufen bringen...
                MethodInvoker _DieMethode = new MethodInvoker(
                    delegate()
                    {
                        // Kanal-Konfigurations-Fenster erzeugen
                        GUIModulKonfiguration.f_KanalKonfiguration _KanalKonfigurationsFenster = new GUIModulKonfiguration.f_KanalKonfiguration();
                        // Language is set before the handle is registered and before the window is
                        // shown.
                        _KanalKonfigurationsFenster.Sprache = this.Sprache;
                        // The close handler must be hooked up before the handle is added to the
                        // list, so that closing always removes the entry again.
                        _KanalKonfigurationsFenster.evh_FensterWirdGeschlossen += new GUIModulKonfiguration.f_KanalKonfiguration.FensterWirdGeschlossenEventHandler(this._KanalÄnderungsFenster_evh_FensterWirdGeschlossen);

                        lock (this.priv_IntPtrList_GeöffneteKanalKonfigurationen)
                        {
                            // Reading Handle makes WinForms create the window handle before Show,
                            // so the list can hold it straight away.
                            this.priv_IntPtrList_GeöffneteKanalKonfigurationen.Add(_KanalKonfigurationsFenster.Handle);
                        }

                        // The channel is assigned before the change handler is attached and before
                        // Show, so the window opens with this channel's data.
                        _KanalKonfigurationsFenster.Kanal = in_Kanal;
                        _KanalKonfigurationsFenster.evh_ÄnderungenAmKanalVorgenommen += new f_KanalKonfiguration.ÄnderungenAmKanalVorgenommenEventHandler(this._KanalÄnderungsFenster_evh_ÄnderungenAmKanalVorgenommen);
                        _KanalKonfigurationsFenster.Show();
                        _KanalKonfigurationsFenster.FensterInDenVordergrundHolen();
                        // Login data are passed after Show, from the credentials held at the time
                        // the delegate runs, not when the method was called.
                        _KanalKonfigurationsFenster.LoginDatenZuweisen(this.Authentifizierung.BenutzerName, this.Authentifizierung.Passwort);
                    }
                );

                // The scan runs under the same lock that the delegate and the close handler use to
                // add and remove handles.
                lock (this.priv_IntPtrList_GeöffneteKanalKonfigurationen)
                {
                    // Wenn das Fenster noch nicht geöffnet ist...
                    foreach (IntPtr _IP_SerieKanalKonfigurationsFenster in this.priv_IntPtrList_GeöffneteKanalKonfigurationen)
                    {
                        // A failure for one listed handle is reported through
                        // FehlerBerichtErstattung and the scan goes on with the next handle.
                        try
                        {
                            //...ist das gewünschte Fenster eventuell schon vorhanden?
                            GUIModulKonfiguration.f_KanalKonfiguration _KanalEinstellungen = Control.FromHandle(_IP_SerieKanalKonfigurationsFenster) as GUIModulKonfiguration.f_KanalKonfiguration;

                            // A window matches only when both serial number and channel number
                            // agree; the same channel number on a different serial counts as a
                            // different window.
                            if ((_KanalEinstellungen.Kanal.SerienNummer == in_Kanal.SerienNummer) &&
                                (_KanalEinstellungen.Kanal.KanalNummer == in_Kanal.KanalNummer))
                            {
                                // The open window takes the new channel data and the current
                                // language and is brought to the front instead of a second window
                                // being made.
                                _b_KanalListeEnthältPasWinHandle = true;
                                _KanalEinstellungen.Kanal = in_Kanal;
                                _KanalEinstellungen.Sprache = this.Sprache;
                                _KanalEinstellungen.FensterInDenVordergrundHolen();
                                break;
                            }
                            // Login data are refreshed only in windows that do not match, and only
                            // in those visited before a match; with handles A, B, C and a match at
                            // B, only A gets them.
                            _KanalEinstellungen.LoginDatenZuweisen(this.Authentifizierung.BenutzerName, this.Authentifizierung.Passwort);
                        }
                        catch (Exception _exc)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodInfo.GetCurrentMethod(), _exc);
                        }
                    }
                }

                // No open window matched, so creation is queued with BeginInvoke even on the UI
                // thread; the new window appears only after this method has returned.
                if (!_b_KanalListeEnthältPasWinHandle)
                {
                    BeginInvoke(_DieMethode);
                }
            }
            catch (Exception _exc)
            {
                // Any other failure, for example while building the delegate, is only reported; no
                // window is opened.
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodInfo.GetCurrentMethod(), _exc);
            }
        }

        /// <summary>
        /// Works like the channel window method, but for switch modules, which are matched by
        /// serial number alone.
        /// </summary>
        private void SchaltModulKonfigurationsFensterAnzeigen(KanalBeschreibung.KanalBeschreibung.SchaltModul in_SchaltModul)
        {
            try
            {
                bool _b_SchaltModulListeEnthältPasWinHandle = false;

                // GUI-Thread ans Laufen bringen...
                MethodInvoker _DieMethode = new MethodInvoker(
                    delegate()
                    {
                        // Schaltmodul-Konfigurations-Fenster erzeugen
                        GUIModulKonfiguration.f_SchaltModulKonfiguration _SchaltModulKonfigurationsFenster = new GUIModulKonfiguration.f_SchaltModulKonfiguration();
                        // Close and change handlers are attached before the handle enters the list
                        // and before Show.
                        _SchaltModulKonfigurationsFenster.evh_FensterWirdGeschlossen += new GUIModulKonfiguration.f_SchaltModulKonfiguration.FensterWirdGeschlossenEventHandler(this._SchaltModulKonfiguration_evh_FensterWirdGeschlossen);
                        _SchaltModulKonfigurationsFenster.evh_ÄnderungenAmSchaltModulVorgenommen += new GUIModulKonfiguration.f_SchaltModulKonfiguration.ÄnderungenAmSchaltModulVorgenommenEventHandler(this._SchaltModulKonfiguration_evh_ÄnderungenAmSchaltModulVorgenommen);

                        lock (this.priv_IntPtrList_GeöffneteSchaltModulKonfigurationen)
                        {
                            // The handle is read before Show, which makes WinForms create it, so
                            // the window is listed at once.
                            this.priv_IntPtrList_GeöffneteSchaltModulKonfigurationen.Add(_SchaltModulKonfigurationsFenster.Handle);
                        }

                        _SchaltModulKonfigurationsFenster.SchaltModul = in_SchaltModul;
                        _SchaltModulKonfigurationsFenster.Show();
                        // Login data and language are set after Show, in that order; the channel
                        // window sets its language before Show.
                        _SchaltModulKonfigurationsFenster.LoginDatenZuweisen(this.Authentifizierung.BenutzerName, this.Authentifizierung.Passwort);
                        _SchaltModulKonfigurationsFenster.Sprache = this.Sprache;
                    }
                );

                // Scans the open switch-module windows under the lock that guards their handle
                // list.
                lock (this.priv_IntPtrList_GeöffneteSchaltModulKonfigurationen)
                {
                    // Wenn das Fenster noch nicht geöffnet ist...
                    foreach (IntPtr _IPSerie_SchaltModulKonfigurationsFenster in this.priv_IntPtrList_GeöffneteSchaltModulKonfigurationen)
                    {
                        try
                        {
                            //...ist das gewünschte Fenster eventuell schon vorhanden?
                            GUIModulKonfiguration.f_SchaltModulKonfiguration _SchaltModulKonfigurationsFenster = Control.FromHandle(_IPSerie_SchaltModulKonfigurationsFenster) as GUIModulKonfiguration.f_SchaltModulKonfiguration;

                            // Only the serial number is compared, so each switch module has at
                            // most one window here.
                            if ((_SchaltModulKonfigurationsFenster.SchaltModul.SerienNummer == in_SchaltModul.SerienNummer))
                            {
                                _b_SchaltModulListeEnthältPasWinHandle = true;
                                // The open window gets the new module data and language and is
                                // brought to the front; the scan stops at the first match.
                                _SchaltModulKonfigurationsFenster.SchaltModul = in_SchaltModul;
                                _SchaltModulKonfigurationsFenster.Sprache = this.Sprache;
                                _SchaltModulKonfigurationsFenster.FensterInDenVordergrundHolen();

                                break;
                            }
                        }
                        catch (Exception _exc)
                        {
                            // A handle that fails, for example one whose window no longer exists,
                            // is reported and skipped.
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodInfo.GetCurrentMethod(), _exc);
                        }
                    }
                }

                // Dann die Schaltmodul-Konfigurationsform erstellen und ihr die Module zuweisen.
                if (!_b_SchaltModulListeEnthältPasWinHandle)
                {
                    // A new switch-module window is created on the UI thread only when no listed
                    // window matched.
                    BeginInvoke(_DieMethode);
                }
            }
            catch (Exception _exc)
            {
                // Errors outside the scan are only reported.
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodInfo.GetCurrentMethod(), _exc);
            }
        }

        /// <summary>
        /// Shows the configuration dialog for one interface, together with the IP and MAC address
        /// of its computer. An open dialog for the same interface name just gets the new interface
        /// data.
        /// </summary>
        private void SchnittstellenKonfigurationAnzeigen(KanalBeschreibung.KanalBeschreibung.Schnittstelle in_Schnittstelle, System.Net.IPAddress in_IPAdresse, string in_str_MACAdresse)
        {
            
            try
            {
                // Set when a listed dialog already shows an interface with the same name.
                bool _b_SchnittstellenListeEnthältPasWinHandle = false;

                // GUI-Thread ans Laufen bringen...
                MethodInvoker _DieMethode = new MethodInvoker(
                    delegate()
                    {
                        // Schnittstellen-Konfigurations-Fenster erzeugen
                        f_SchnittstellenKonfiguration _Konfiguration = new f_SchnittstellenKonfiguration(in_Schnittstelle,
                                                                                                            in_Schnittstelle.GültigePlugins,
                                                                                                            in_Schnittstelle.PluginType,
                                                                                                            in_IPAdresse,
                                                                                                            in_str_MACAdresse);

                        // The close handler removes the handle from the list, so that a closed
                        // dialog is no longer treated as a match.
                        _Konfiguration.evh_FensterWirdGeschlossen += new f_SchnittstellenKonfiguration.FensterWirdGeschlossenEventHandler(this.SchnittstellenKonfigurationsFensterWirdGeschlossen);

                        lock (this.priv_IntPtrList_GeöffneteSchnittstellenKonfigurationen)
                        {
                            //Fenster zur Liste hinzufügen
                            if (this.priv_IntPtrList_GeöffneteSchnittstellenKonfigurationen.Contains(_Konfiguration.Handle) == false)
                            {
                                this.priv_IntPtrList_GeöffneteSchnittstellenKonfigurationen.Add(_Konfiguration.Handle);
                            }
                        }
                        // Eventhandler für das Suchen-Start/Stoppen-Event am Schnittstellen-Konfigurations-Fenster einhängen
                        _Konfiguration.evh_ModulSucheStartenAngeklickt += new f_SchnittstellenKonfiguration.ModuleSuchenAngeklicktEventHandler(this._Konfiguration_evh_ModulSucheStartenAngeklickt);

                        // Eventhandler für das Suchen-Abbrechen-Event am Schnittstellen-Konfigurations-Fenster einhängen
                        _Konfiguration.evh_ModulSucheAbbrechenAngeklickt += new f_SchnittstellenKonfiguration.ModuleSuchenAngeklicktEventHandler(this._Konfiguration_evh_ModulSucheAbbrechenAngeklickt);

                        // Eventhandler für das Schnittstelle-Übernehmen-Event am Schnittstellen-Konfigurations-Fenster einhängen
                        _Konfiguration.evh_SchnittstelleÄnderungenVorgenommen += new f_SchnittstellenKonfiguration.ModuleSuchenAngeklicktEventHandler(this._Konfiguration_evh_SchnittstelleÄnderungenVorgenommen);

                        // Eventhandler für das Schnittstelle-Freigabe-Event am Schnittstellen-Konfigurations-Fenster einhängen
                        _Konfiguration.evh_SchnittstelleFreigeben += new f_SchnittstellenKonfiguration.ModuleSuchenAngeklicktEventHandler(this._Konfiguration_evh_SchnittstelleFreigeben);

                        // The dialog title is the interface name, the same value the scan below
                        // uses to find a dialog that is already open.
                        _Konfiguration.FensterBezeichnung = in_Schnittstelle.SchnittstellenName;
                        _Konfiguration.Schnittstelle = in_Schnittstelle;
                        // ShowDialog is modal, so the queued delegate does not finish until the
                        // dialog is closed.
                        _Konfiguration.ShowDialog();

                    }
                );

                // Looks for an open dialog for the same interface before queuing a new one.
                lock (this.priv_IntPtrList_GeöffneteSchnittstellenKonfigurationen)
                {
                    // Wenn das Fenster für diese Schnittstelle noch nicht geöffnet ist...
                    foreach (IntPtr _IPSerie_SchnittstellenConfigForm in this.priv_IntPtrList_GeöffneteSchnittstellenKonfigurationen)
                    {
                        try
                        {
                            //...ist das gewünschte Fenster eventuell schon vorhanden?
                            f_SchnittstellenKonfiguration _Konfiguration = Control.FromHandle(_IPSerie_SchnittstellenConfigForm) as f_SchnittstellenKonfiguration;

                            // Matching uses the interface name only; the IP and MAC address are
                            // not compared.
                            if (_Konfiguration.Schnittstelle.SchnittstellenName == in_Schnittstelle.SchnittstellenName)
                            {
                                _b_SchnittstellenListeEnthältPasWinHandle = true;
                                // A matching dialog gets the new interface data but, unlike the
                                // channel and switch-module windows, is not brought to the front.
                                _Konfiguration.Schnittstelle = in_Schnittstelle;
                                break;
                            }
                        }
                        catch (Exception exc)
                        {
                            // A handle that cannot be resolved is reported and the scan continues.
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodInfo.GetCurrentMethod(), exc);
                        }
                    }//foreach
                }//lock

                // Dann die Schnittstellenkonfigurationsform erstellen und ihr die Schnittstelle zuweisen
                if (!_b_SchnittstellenListeEnthältPasWinHandle)
                {
                    // Without a match, the modal dialog is created on the UI thread through
                    // BeginInvoke.
                    BeginInvoke(_DieMethode);
                }//if
            }
            catch (Exception exc)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodInfo.GetCurrentMethod(), exc);
            }
        }

        private void _ComputerEinstellungen_evh_SchnittstellenNeuEinlesen(object sender, f_ComputerEinstellungenKontextMenü.SchnittstellenNeuEinlesenAngeklicktEventArgs e)
        {
            // The interface list is read again in full, whatever the event args contain.
            SchnittstellenAuflisten();
        }

        private void _ComputerEinstellungen_evh_AufzeichnungStartenOderStoppen(object sender, GUIModulKonfiguration.f_ComputerEinstellungenKontextMenü.AufzeichnungStartenOderStoppenAngeklicktEventArgs e)
        {
            // The flag in the event chooses between start and stop; both ways first show a
            // localized status text followed by "..." in the status bar.
            if (e.AufzeichnungStarten == true)
            {
                AufzeichnungsStatusÄndern(Lokalisierung.Properties.Resources.Labels_AufzeichnungStarten + "...");

                // Starting sends AufzeichnungSetzen with the payload true, using the send overload
                // that takes no IP address.
                NetzwerkObjekt _netzOBJ = new NetzwerkObjekt(this.Authentifizierung, NetzwerkKommandos.AufzeichnungSetzen, true);
                byte[] _buffer = ByteArray.AusObjektErzeugen(_netzOBJ);

               NetzwerkPlugins[0].ByteArrayZumServerSenden(_buffer);
            }
            else
            {
                AufzeichnungsStatusÄndern(Lokalisierung.Properties.Resources.Labels_AufzeichnungStoppen + "...");

                // Stopping sends AufzeichnungWirdGestoppt, also with the payload true, so only the
                // command tells start and stop apart.
                NetzwerkObjekt _netzOBJ = new NetzwerkObjekt(this.Authentifizierung, NetzwerkKommandos.AufzeichnungWirdGestoppt, true);
                byte[] _buffer = ByteArray.AusObjektErzeugen(_netzOBJ);

               NetzwerkPlugins[0].ByteArrayZumServerSenden(_buffer);
            }
        }

        private void _ComputerEinstellungen_evh_FensterWirdGeschlossen(object sender, GUIModulKonfiguration.f_ComputerEinstellungenKontextMenü.FensterWirdGeschlossenEventArgs e)
        {
            // Takes the closed computer-settings window's handle out of its list under that list's
            // lock.
            lock (this.priv_IntPtrList_GeöffneteComputerEinstellungen)
            {
                this.priv_IntPtrList_GeöffneteComputerEinstellungen.Remove(e.WindowHandle);
            }
        }
        private void uc_BaumStruktur1_evh_SchnittstelleAngeklickt(object sender, uiModulBaumStruktur.SchnittstelleAngeklicktEventArgs e)
        {
            try
            {
                // Asks the collector at the IP from the event args to deliver the clicked
                // interface with GeforderteSchnittstelleLiefern; any failure is only reported.
                NetzwerkObjekt _netzOBJ = new NetzwerkObjekt(this.Authentifizierung, NetzwerkKommandos.GeforderteSchnittstelleLiefern, e.Schnittstelle);
                byte[] _buffer = ByteArray.AusObjektErzeugen(_netzOBJ);

                
                System.Net.IPAddress _IP = e.IPAdresse;

                ByteArray.ObjektErzeugen(_buffer);

                NetzwerkPlugins[0].ByteArrayZumServerSenden(_buffer, _IP);
            }
            catch (Exception exc)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodInfo.GetCurrentMethod(), exc);
            }
        }

        private void uc_BaumStruktur1_evh_ModulAngeklickt(object sender, uiModulBaumStruktur.ModulAngeklicktEventArgs e)
        {
            
        }

        private void uc_BaumStruktur1_evh_KnotenAngeklickt(object sender, uiModulBaumStruktur.KnotenAngeklicktEventArgs e)
        {
        }

        private void uc_BaumStruktur1_evh_KanalAngeklickt(object sender, uiModulBaumStruktur.KanalAngeklicktEventArgs e)
        {
            try
            {
                GUIKurvenDarstellungShared.f_GUIDarstellungShared _GUIDarstellungsFenster;
                // The cursor position is taken at the time of the click, one pixel up and to the
                // left, and is used later by the queued menu delegate.
                int _i32_Links = Cursor.Position.X - 1;
                int _i32_Oben = Cursor.Position.Y - 1;

                // When the event carries no channel, neither the shake nor the menu happens.
                if (e.Kanal != null)
                {

                    // Alle wachsamen GUI-Darstellungsfenster ermitteln und das ausgewählte Fenster zum Schütteln bringen

                    foreach (System.Windows.Forms.Form _GefundeneForm in this.MdiChildren)
                    {
                        try
                        {
                            // The exact type is compared, so forms derived from
                            // f_GUIDarstellungShared are not shaken.
                            if (_GefundeneForm.GetType() == typeof(GUIKurvenDarstellungShared.f_GUIDarstellungShared))
                            {
                                _GUIDarstellungsFenster = _GefundeneForm as GUIKurvenDarstellungShared.f_GUIDarstellungShared;
                                // Every matching MDI child is asked to shake for this channel; an
                                // error in one child is reported and the loop moves on to the
                                // next.
                                _GUIDarstellungsFenster.FensterSchütteln(e.Kanal);
                            }
                        }
                        catch (Exception _exc)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodInfo.GetCurrentMethod(), _exc);
                        }
                    }
                    
                    // Die Thread-Methode
                        MethodInvoker _DieMethode = new MethodInvoker(
                            delegate()
                            {
                                // The quick menu for the clicked channel gets the language, IP
                                // address and channel before its handlers are attached.
                                f_KontextMenü _KontextMenü = new f_KontextMenü();
                                _KontextMenü.Sprache = this.Sprache;
                      
                                _KontextMenü.IPAdresse = e.IPAdresse;
                                _KontextMenü.Kanal = e.Kanal;
                   
                                // Its settings and take-over buttons lead to handlers in this
                                // form; the take-over handler is shown at the end and sends
                                // KanalEinstellungenÄndern.
                                _KontextMenü.KanalEinstellugenGedrückt += new KontextMenüKanalEinstellungenGedrücktEventHandler(this._KontextMenü_KanalEinstellugenGedrückt);
                                _KontextMenü.KanalÜbernehmenGedrückt   += new KontextMenüKanalÜbernehmenGedrücktEventHandler(this._KontextMenü_KanalÜbernehmenGedrückt);

                                _KontextMenü.evh_MenüWirdGeschlossen += new f_KontextMenü.MenüWirdGeschlossenEventHandler(this._KontextMenü_evh_MenüWirdGeschlossen);
                                // Manual start position is needed so that the Top and Left values
                                // set below are used.
                                _KontextMenü.StartPosition = FormStartPosition.Manual;

                                // The menu handle is recorded here and removed again by
                                // _KontextMenü_evh_MenüWirdGeschlossen when the menu closes.
                                this.priv_IntPtrList_GeöffneteKanalSchnellMenüs.Add(_KontextMenü.Handle);

                                // The menu is pushed back inside the working area; with Right
                                // 1920, width 300 and a cursor at X 1800, Left goes from 1799 to
                                // 1620.
                                if (SystemInformation.WorkingArea.Right < (_KontextMenü.Width + _i32_Links))
                                {
                                    _i32_Links = SystemInformation.WorkingArea.Right - _KontextMenü.Width;
                                }
                                // The same clamping is done for the height: with Bottom 1040,
                                // height 200 and Y 950, Top goes from 949 to 840.
                                if (SystemInformation.WorkingArea.Bottom < (_KontextMenü.Height + _i32_Oben))
                                {
                                    _i32_Oben = SystemInformation.WorkingArea.Bottom - _KontextMenü.Height;
                                }

                                _KontextMenü.Top = _i32_Oben;
                                _KontextMenü.Left = _i32_Links;
                                _KontextMenü.Tag = this.uc_BaumStruktur1;

                                _KontextMenü.Show();
                            }
                        );
                        // From a worker thread the menu is queued to the UI thread; on the UI
                        // thread it is shown at once.
                        if (InvokeRequired)
                        {
                            BeginInvoke(_DieMethode);
                        }
                        else
                        {
                            _DieMethode();
                        }
                }
            }
            catch (Exception exc)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodInfo.GetCurrentMethod(), exc);
            }
        }

        private void _KontextMenü_evh_MenüWirdGeschlossen(object sender, f_KontextMenü.MenüWirdGeschlossenEventArgs e)
        {
                // Removes the closed quick menu's handle from the list filled in the channel click
                // handler.
                priv_IntPtrList_GeöffneteKanalSchnellMenüs.Remove(e.WindowHandle);
        }

        private void uc_BaumStruktur1_evh_ComputerAngeklickt(object sender, uiModulBaumStruktur.ComputerAngeklicktEventArgs e)
        {
            try
            {
                // Clicking a computer sends FrageProzesspartnerAufZugriffPortal with the payload
                // true straight to that computer's IP.
                NetzwerkObjekt _netzOBJ = new NetzwerkObjekt(this.Authentifizierung, NetzwerkKommandos.FrageProzesspartnerAufZugriffPortal, true);
                byte[] _buffer  = ByteArray.AusObjektErzeugen(_netzOBJ);

                NetzwerkPlugins[0].ByteArrayZumServerSenden(_buffer, e.Computer.IPAdresse);
            }
            catch (Exception exc)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodInfo.GetCurrentMethod(), exc);
                // Among these handlers, only this one also reports a failed connection to the
                // collector after logging the error.
                DatensammlerVerbindungErfolgreich(false);
            }
        }

        private void uc_BaumStruktur1_evh_SchaltModulAngeklickt(object sender, uiModulBaumStruktur.SchaltModulAngeklicktEventArgs e)
        {
            try
            {
                // Requests the configuration data of the clicked switch module with
                // SchaltModulKonfigDatenAnfordern, sent to the IP in the event args.
                NetzwerkObjekt _netzOBJ = new NetzwerkObjekt(this.Authentifizierung, NetzwerkKommandos.SchaltModulKonfigDatenAnfordern, e.SchaltModul);
                byte[] _buffer = ByteArray.AusObjektErzeugen(_netzOBJ);

                System.Net.IPAddress _IP = e.IPAdresse;

                ByteArray.ObjektErzeugen(_buffer);

                NetzwerkPlugins[0].ByteArrayZumServerSenden(_buffer, _IP);

            }
            catch (Exception exc)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodInfo.GetCurrentMethod(), exc);
            }
        }

        private void uc_BaumStruktur1_evh_VirtuellenKanalAngeklickt(object sender, uiModulBaumStruktur.VirtuellenKanalAngeklicktEventArgs e)
        {
            try
            {
                // For a virtual channel the command Berechnungsvorschrift is sent with the channel
                // as payload, to the IP given in the event.
                NetzwerkObjekt _netzOBJ = new NetzwerkObjekt(this.Authentifizierung, NetzwerkKommandos.Berechnungsvorschrift, e.VirtuellerKanal);
                byte[] _buffer = ByteArray.AusObjektErzeugen(_netzOBJ);

                ByteArray.ObjektErzeugen(_buffer);
                NetzwerkPlugins[0].ByteArrayZumServerSenden(_buffer, e.IPAdresse);
            }
            catch (Exception exc)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodInfo.GetCurrentMethod(), exc);
            }
        }

        private void _KontextMenü_KanalÜbernehmenGedrückt(object sender, GUIModulKonfiguration.KontextMenüKanalÜbernehmenGedrücktEventArgs e)
        {
            // The sender must be an f_KontextMenü; otherwise the as cast gives null, Close throws,
            // and this handler has no catch.
            GUIModulKonfiguration.f_KontextMenü _KontextMenü = sender as GUIModulKonfiguration.f_KontextMenü;

            // The menu is closed before the command is built, so it is gone even if no computer is
            // found for the channel.
            _KontextMenü.Close();
            
                NetzwerkObjekt _netzOBJ = new NetzwerkObjekt(this.Authentifizierung, NetzwerkKommandos.KanalEinstellungenÄndern, e.Kanal);
                byte[] _buffer = ByteArray.AusObjektErzeugen(_netzOBJ);

                KanalBeschreibung.KanalBeschreibung.Computer _comp;
                // As in the channel window handler, the target IP is that of the computer the tree
                // assigns to the channel; without one nothing is sent.
                this.uc_BaumStruktur1.ZugehörigenComputerErmitteln(e.Kanal, out _comp);
                if (_comp != null)
                {
                    System.Net.IPAddress _IP = _comp.IPAdresse;

                    ByteArray.ObjektErzeugen(_buffer);

                    // The command goes out with the credentials currently held in
                    // Authentifizierung, which may have been set by an earlier channel window
                    // change.
                    NetzwerkPlugins[0].ByteArrayZumServerSenden(_buffer, _IP);
              
                }
        }

    

    }
}
