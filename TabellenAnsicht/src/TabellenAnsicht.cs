/*
 * Wraps one table view control so that a host can use it through the iGUIDarstellung interface.
 * The uc_TabellenAnsicht instance is created together with this object, and most calls pass
 * straight to it: interval time, language, adding channels, live state and redraw. A database
 * connection has to be set before GUIAnzeigeGenerieren, which only then hands out the control.
 * Errors while adding a channel are reported and turned into -1.
 */
using System;
using System.Windows.Forms;
using static KanalBeschreibung.KanalBeschreibung;
using GUIKurvenDarstellungShared;
using System.Globalization;
using FehlerBerichtErstattung;
using Lokalisierung.Properties;
using System.Reflection;
using NetzwerkVerbindungShared;
using Lokalisierung;
using DatenbankVerbindungShared;

namespace TabellenAnsicht
{
    public class TabellenAnsicht: iGUIDarstellung
    {
        #region iGUIDarstellung

        public string Name
        {
            get
            {
                return InterfaceName;
            }
        }

        String in_InterfaceName = "Darstellung";
        public string InterfaceName
        {
            get
            {
                return in_InterfaceName;
            }
        }

        Authentifizierung priv_AktuelleAuthentifizierung = null;
        public Authentifizierung AktuelleAuthentifizierung
        {
            get
            {
                if (priv_AktuelleAuthentifizierung == null) return null;
                else return priv_AktuelleAuthentifizierung;
            }
            set
            {
                // The getter returns the stored field unchanged, so whatever is assigned while
                // nothing is stored is taken as is.
                if (AktuelleAuthentifizierung == null)
                {
                    priv_AktuelleAuthentifizierung = value;
                }
                else
                {
                    // A later value replaces the stored one only when it is null or the user name
                    // differs, so a new object for the same user keeps the old one.
                    if(value == null || priv_AktuelleAuthentifizierung.BenutzerName != value.BenutzerName)
                    {
                        priv_AktuelleAuthentifizierung = value;
                    }
                }

            }
        }

        public string EmpfohleneFensterÜberschrift()
        {
            string ret = Resources.Labels_TabellenDarstellung;
            return ret;
        }

        public Nullable<DateTime> LetztesUpdate()
        {
            //die aktuell dargestellten Daten betreffend
            if (priv_TabellenAnsicht == null) return null;
            return priv_TabellenAnsicht.LetztesZeitUpdate;
        }

        uc_TabellenAnsicht priv_TabellenAnsicht = new uc_TabellenAnsicht();
        public Control GUIAnzeigeGenerieren()
        {
            // Without a connection the host gets null instead of the control. Each successful call
            // passes the current connection on again and docks the control to fill its parent.
            if (priv_DatenBankVerbindung != null)
            {
                priv_TabellenAnsicht.DatenbankVerbindung = priv_DatenBankVerbindung;
                priv_TabellenAnsicht.Dock = DockStyle.Fill;
                return priv_TabellenAnsicht;
            }
            return null;
        }

        public bool LiveAnzeige()
        {
            try
            {
                // Any exception raised while reading the control's live flag is treated as not
                // live.
                return priv_TabellenAnsicht.LiveAnzeige;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void IntervalZeit(Double in_dbl_IntervalZeit)
        {
            // The value is read as milliseconds. Convert.ToInt32 rounds to the nearest integer and
            // sends halves to the even one, so 250.6 becomes 251 ms and 2.5 becomes 2 ms. Values
            // outside the Int32 range throw OverflowException.
            priv_TabellenAnsicht.KleinsteZyklusZeit = new TimeSpan(0, 0, 0, 0, Convert.ToInt32(in_dbl_IntervalZeit));
        }

        public Double IntervalZeit()
        {
            // Because the setter rounds, a value of 250.6 that was set comes back as 251.
            return priv_TabellenAnsicht.KleinsteZyklusZeit.TotalMilliseconds;
        }

        public void AnsichtNeuZeichnen()
        {
            // The control is refreshed only while it is visible, so calls for a hidden view do
            // nothing.
            if (priv_TabellenAnsicht.Visible)
            {
                priv_TabellenAnsicht.Erneuern();
            }
        }

        private DatenbankVerbindungShared.iDatenbankVerbindung priv_DatenBankVerbindung = null;
        public DatenbankVerbindungShared.iDatenbankVerbindung DatenbankVerbindung()
        {
            return priv_DatenBankVerbindung;
        }
        public void DatenbankVerbindung(DatenbankVerbindungShared.iDatenbankVerbindung in_DatenBankVerbindung)
        {
            priv_DatenBankVerbindung = in_DatenBankVerbindung;
        }

        public void Sprache(CultureInfo in_Sprache)
        {
            if (priv_TabellenAnsicht != null)
                priv_TabellenAnsicht.Sprache = in_Sprache;
        }

        public CultureInfo Sprache()
        {
            // The language comes from the shared localisation setting, not from the value last
            // passed to the control.
            return Lokalisierung.Lokalisierung.Sprache;
        }

        public long KanalHinzufügen(Kanal in_Kanal)
        {
            try
            {
                return priv_TabellenAnsicht.KanalHinzufügen(in_Kanal);
            }
            catch (Exception exc)
            {
                // The failure goes to error reporting together with this type and the current
                // method. The caller then gets -1 instead of a channel number.
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodInfo.GetCurrentMethod(), exc);
            }

            return -1;
        }

        public long AnzahlDerMaximalMöglichenKanäle
        {
            // A value of -1 signals that there is no upper limit on channels.
            get { return -1; }// no limit
        }

        public Kanal[] AktiveKanäle
        {
            set
            {
            }
            get
            {
                return null;
            }
        }
        #endregion
    }
}
