/*
 * Implements a switching function that reads the newest stored row of each configured channel, ORs
 * their status codes together and maps the result to an on/off value. The configuration control
 * from SchaltKanalKonfiguration sends edits back through its events into the channel list, the
 * status mask and the two output states. FunktionAuswerten and KonfigurationsString then read
 * those fields. Later the control is found only through its stored window handle, so language
 * changes and table updates reach the newest control. Until DatenbankVerbindung is set, every
 * channel read fails and is skipped.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DatenbankVerbindungShared;
using KanalBeschreibung;
using SchaltFunktionShared;
using Lokalisierung;
using FehlerBerichtErstattung;
using System.Globalization;
using System.Runtime.InteropServices;
using Kanal = KanalBeschreibung.KanalBeschreibung.Kanal;

namespace MinMaxStatusÜberwachung
{   
    // The host tells switching functions apart by Type.GUID, which Mono leaves empty without the attribute.
    [Serializable]
    [Guid("7aa809de-8460-4fac-9560-e526bbc40883")]
    public class MinMaxStatusÜberwachung : iSchaltFunktion
    {
        #region Felder
        
        /// <summary>
        /// Excluded from serialization, so a deserialized instance has no connection until the
        /// setter is called again; every read then returns -1.
        /// </summary>
        [NonSerialized]
        private iDatenbankVerbindung priv_DatenbankVerbindung;
      
        /// <summary>
        /// Result of the previous evaluation, starting as false; each new result is compared with
        /// it to detect a change.
        /// </summary>
        private bool priv_b_LetzterSchaltWert;
      
        /// <summary>
        /// Starts as true, so the host sees a change before the first evaluation; FunktionAuswerten
        /// and its catch block overwrite it.
        /// </summary>
        private bool prib_b_SchaltWertHatSichGeändert = true;
          
        /// <summary>
        /// Window handle of the newest configuration control; it stays zero until
        /// SchaltKanalKonfiguration runs, and until then Control.FromHandle returns null, so the
        /// methods that use it do nothing.
        /// </summary>
        private IntPtr priv_IntPtr_HandleZurSchaltKanalKonfiguration;
         
        private bool priv_b_FehlerZustand;
     
        private bool priv_b_SchaltZustand;

        /// <summary>
        /// Bit mask ANDed with the ORed status codes of all channels; any shared bit selects the
        /// normal switching state.
        /// </summary>
        private Int64 priv_i64_Bedingung;

        /// <summary>
        /// Channels in evaluation order; this list object is handed to the configuration control
        /// and is replaced when the control reports a changed list.
        /// </summary>
        private List<Kanal> priv_KanalListe = new List<Kanal>();

        #endregion

        #region Methoden

        #region private Methoden

        /// <summary>
        /// Fills every output with a default first, so the caller gets defined values when no
        /// connection is set. It returns -1 in that case and otherwise the connection's result,
        /// which FunktionAuswerten treats as success when it is zero or above.
        /// </summary>
        private Int32 LetzteZeileAusTabelleAbholen(decimal in_dec_SerienNummer
                , Int16 in_i16_KanalNummer, out DateTime out_dt_Uhrzeit
                , out double out_dbl_Messwert, out Int64 out_i64_StatusCode, out Int64 out_i64_FehlerCode)
        {
            Int32 returnWert = -1;

            out_i64_StatusCode = 0;
            out_i64_FehlerCode = 0;
            out_dbl_Messwert = 0;
            out_dt_Uhrzeit = new DateTime();

            if (!(priv_DatenbankVerbindung == null))
            {
                returnWert = priv_DatenbankVerbindung.LetzteMesswertTabellenZeileLesen("ECtrl_GUI"
                    , "ECtrl_GUI", null, in_dec_SerienNummer, in_i16_KanalNummer, out out_dt_Uhrzeit, out out_dbl_Messwert
                    , out out_i64_StatusCode, out out_i64_FehlerCode);
            }
            return returnWert;
        }

        #endregion

        #region public Methoden

        public DatenbankVerbindungShared.iDatenbankVerbindung DatenbankVerbindung
        {
            set
            {
                priv_DatenbankVerbindung = value;
            } 
        }

        /// <summary>
        /// True when the last FunktionAuswerten call produced a different value than the call
        /// before it, or when it failed.
        /// </summary>
        public bool KanalZustandHatSichGeändert()
        {
            return prib_b_SchaltWertHatSichGeändert;
        }

        public CultureInfo Sprache()
        {
            return Thread.CurrentThread.CurrentUICulture;
        }

        public void Sprache(CultureInfo in_CultureInfo)
        {

            //hier wird explixit die CurrentUICulture gesetzt, diese ist Voraussetzung für Lokalisierung
            //ohne folgende Zeile wird die Culture nicht geändert
            Thread.CurrentThread.CurrentUICulture = in_CultureInfo;
            // CurrentCulture is set as well, so number and date formatting follow the same
            // language.
            Thread.CurrentThread.CurrentCulture = in_CultureInfo;

            // The language goes to the configuration control only if a control still exists for
            // the stored handle.
            uc_SchaltKanalKonfiguration kc = Control.FromHandle(priv_IntPtr_HandleZurSchaltKanalKonfiguration) as uc_SchaltKanalKonfiguration;
            if (kc != null)
            {
                kc.Sprache = in_CultureInfo;
            }

        }

        /// <summary>
        /// Only the exact culture name de-DE gets the German name; de-AT or de-CH fall back to
        /// English.
        /// </summary>
        public string NameDerSchaltFunktion()
        {
            if (Thread.CurrentThread.CurrentUICulture.Name == "de-DE")
            {
                return "Min.-Alarm und Max.-Alarm Überwachung";
            }
            else
            {
                return "min.-alarm and max.-alarm monitoring";
            }
        }

        public UserControl SchaltKanalKonfiguration(string in_str_KonfigurationsString)
        {
            // Each call builds a new control, so the stored handle, and with it the language and
            // table updates, move to the newest one.
            uc_SchaltKanalKonfiguration _SchaltKanalKonfiguration = new uc_SchaltKanalKonfiguration(priv_KanalListe
                , in_str_KonfigurationsString);

            _SchaltKanalKonfiguration.Sprache = Sprache();
            _SchaltKanalKonfiguration.SchaltZustandImFehlerfall = priv_b_FehlerZustand;
            _SchaltKanalKonfiguration.SchaltZustandImNormalfall = priv_b_SchaltZustand;
            _SchaltKanalKonfiguration.ÜberwachungsStatus = priv_i64_Bedingung;
            // Reading Handle creates the window if it does not exist yet, so Control.FromHandle
            // can find the control later.
            priv_IntPtr_HandleZurSchaltKanalKonfiguration = _SchaltKanalKonfiguration.Handle;

            //Registrieren der Events des SchaltKanalKonfiguration_Controls
            _SchaltKanalKonfiguration.evh_KanalListeHatSichGeändert
                += new EventHandler(_SchaltKanalKonfiguration_evh_KanalListeHatSichGeändert);
            _SchaltKanalKonfiguration.evh_SchaltZustandImFehlerfallHatSichGeändert
                += new EventHandler(_SchaltKanalKonfiguration_evh_SchaltZustandImFehlerfallHatSichGeändert);
            _SchaltKanalKonfiguration.evh_SchaltZustandImNormalfallHatSichGeändert
                += new EventHandler(_SchaltKanalKonfiguration_evh_SchaltZustandImNormalfallHatSichGeändert);
            _SchaltKanalKonfiguration.evh_ÜberwachungsStatusHatSichGeändert
                += new EventHandler(_SchaltKanalKonfiguration_evh_ÜberwachungsStatusHatSichGeändert);
            
            return _SchaltKanalKonfiguration;
        }

        /// <summary>
        /// Auswerten der Schaltfunktion
        /// Aktueller Funktionswert(out double out_dbl_FunktionsWert) setzen und als Rückgabewert eine Bool für den
        /// Erfolg der Funktion.(true = Erfolg; false = Fehler)
        /// </summary>
        /// <param name="out_dbl_FunktionsWert"></param>
        /// <returns></returns>
        public bool FunktionAuswerten(out double out_dbl_FunktionsWert)
        {
            // Stays -1 if an exception occurs before a result is assigned.
            out_dbl_FunktionsWert = -1d;

            try
            {
                Int64 _i64_GesamtStatus = 0;
                Int64 _i64_GesamtFehler = 0;
                Int64 _i64_StatusCode = 0;
                Int64 _i64_FehlerCode = 0;

                // With an empty list, status and error both stay 0, so the result is the inverse
                // of the normal switching state.
                foreach (Kanal K in priv_KanalListe)
                {
                    _i64_StatusCode = 0;
                    _i64_FehlerCode = 0;

                    // alle Kanäle abfragen und Status abspeichern
                    // maximale Fehler und all Status mit OR rechnen und 2 Variablen
                    // sobald Fehlercode <> 0 FehlerZustand liefern

                    if (LetzteZeileAusTabelleAbholen(K.SerienNummer.Value
                        , K.KanalNummer, out DateTime _dt_Uhrzeit, out double _dbl_Messwert
                        , out _i64_StatusCode, out _i64_FehlerCode) >= 0)
                    {
                        // Status bits are collected from every channel that returned a row,
                        // whatever its error code.
                        _i64_GesamtStatus |= _i64_StatusCode;

                        // Codes matched by the listed cases are ignored; any other code is ORed
                        // into the combined error and forces the error state.
                        switch (Lokalisierung.Lokalisierung.FehlerMeldungen.GetEnum(_i64_FehlerCode))
                        {
                            case Lokalisierung.Lokalisierung.FehlerMeldungen._enum.const_FehlerCode_FehlerFreierMesswert:
                                {
                                    break;
                                }
                            case Lokalisierung.Lokalisierung.FehlerMeldungen._enum.Messwertfehler1000:
                            case Lokalisierung.Lokalisierung.FehlerMeldungen._enum.Messwertfehler1001:
                                {
                                    break;
                                }
                            case Lokalisierung.Lokalisierung.FehlerMeldungen._enum.Messwertfehler1100:
                            case Lokalisierung.Lokalisierung.FehlerMeldungen._enum.Messwertfehler1101:
                                {
                                    break;
                                }
                            case Lokalisierung.Lokalisierung.FehlerMeldungen._enum.Statusfehler2001:
                            case Lokalisierung.Lokalisierung.FehlerMeldungen._enum.Statusfehler2002:
                                {
                                    break;
                                }
                            case Lokalisierung.Lokalisierung.FehlerMeldungen._enum.UngültigerMesswert:
                                {
                                    break;
                                }
                            default:
                                {
                                    _i64_GesamtFehler |= _i64_FehlerCode;
                                    break;
                                }
                        }
                    }

                }

                // Example: channel A has status 0b0101 and B has 0b0010, so the combined status is
                // 0b0111. With mask 0b0010 the AND gives 2 and the normal state is used; with mask
                // 0b1000 it gives 0 and the inverted normal state is used.
                if (_i64_GesamtFehler == 0)
                {
                    if ((_i64_GesamtStatus & priv_i64_Bedingung) >= 1)
                    {
                        out_dbl_FunktionsWert = Convert.ToDouble(priv_b_SchaltZustand);
                    }
                    else
                    {
                        out_dbl_FunktionsWert = Convert.ToDouble(!priv_b_SchaltZustand);
                    }

                }
                else
                {
                    // An unlisted error code on any single channel overrides the status check
                    // completely.
                    out_dbl_FunktionsWert = Convert.ToDouble(priv_b_FehlerZustand);
                }

                // Converting the double back to bool maps 0 to false and 1 to true, so the
                // comparison is made in the same form as the stored value.
                if (priv_b_LetzterSchaltWert != Convert.ToBoolean(out_dbl_FunktionsWert))
                {
                    prib_b_SchaltWertHatSichGeändert = true;
                }
                else
                {
                    prib_b_SchaltWertHatSichGeändert = false;
                }

                priv_b_LetzterSchaltWert = Convert.ToBoolean(out_dbl_FunktionsWert);
            }
            catch (Exception)
            {
                // On failure the change flag is forced and the remembered value becomes the error
                // state, so the next successful evaluation compares against that state.
                prib_b_SchaltWertHatSichGeändert = true;
                priv_b_LetzterSchaltWert = priv_b_FehlerZustand;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Passes a changed channel to the table of the configuration control when one still exists
        /// for the stored handle, and does nothing otherwise.
        /// </summary>
        private void KanalTabelleUpdaten(Kanal in_Kanal)
        {
            uc_SchaltKanalKonfiguration _SchaltKanalKonfiguration = Control.FromHandle(priv_IntPtr_HandleZurSchaltKanalKonfiguration) as uc_SchaltKanalKonfiguration;
            if (_SchaltKanalKonfiguration != null)
            {
                _SchaltKanalKonfiguration.KanalInTabelleÄndern(in_Kanal);
            }
        }

        #endregion

        public string KonfigurationsString
        {
            get
            {
                //Serialisierungs String: string in den Werte in einem festen Ablauf geschrieben werden.
                try
                {
                    // Example: mask 6, normal state true and error state false give
                    // ArtDerÜberwachung:6, nSchaltZustand:True and nImFehlerFall:False on three
                    // lines joined by CR LF.
                    return string.Format(Konfiguration.FormatString, priv_i64_Bedingung
                        , priv_b_SchaltZustand, priv_b_FehlerZustand);
                }
                catch (Exception xcp)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), xcp);
                }

                // After a formatting error is reported, the defaults mask 0, normal state true and
                // error state true are returned instead.
                return string.Format(Konfiguration.FormatString, 0, true, true);
            }
        }

        #region Events 
        /// <summary>
        /// The control sends the new list itself as sender; a sender of any other type sets the
        /// field to null.
        /// </summary>
        void _SchaltKanalKonfiguration_evh_KanalListeHatSichGeändert(object sender, EventArgs e)
        {
            //hier muss lediglich die Kanalliste im Kv gesetzt werden.
            List<Kanal> listKanalListe = sender as List<Kanal>;
            priv_KanalListe = listKanalListe;
        }

        void _SchaltKanalKonfiguration_evh_ÜberwachungsStatusHatSichGeändert(object sender, EventArgs e)
        {
            // The sender is the new mask as a boxed value, not the control, and is converted to
            // Int64 here.
            Int64 INT64ÜberwachungsStatus = Convert.ToInt64(sender);
            priv_i64_Bedingung = INT64ÜberwachungsStatus;
        }

        void _SchaltKanalKonfiguration_evh_SchaltZustandImNormalfallHatSichGeändert(object sender, EventArgs e)
        {
            // The sender carries the new normal switching state, which is converted to bool.
            bool b = Convert.ToBoolean(sender);
            priv_b_SchaltZustand = b;
        }

        void _SchaltKanalKonfiguration_evh_SchaltZustandImFehlerfallHatSichGeändert(object sender, EventArgs e)
        {
            // The sender carries the new state for the error case, which is used whenever an
            // unlisted error code appears.
            bool b = Convert.ToBoolean(sender);
            priv_b_FehlerZustand = b;
        }

        #endregion 
        #endregion
    }

}
