/*
 * Abstract event data holding a database status, a user name and a time of action. The constructor
 * sets all three once, and the three properties only read them back, so an instance never changes
 * after it is built.
 */
using System;

namespace DatenbankVerbindungShared
{
    public abstract class BaseEventArgs : EventArgs
    {
        private DatenBankStatus priv_DatenBankStatus;
        private string priv_str_BenutzerName;
        private DateTime priv_dt_ZeitpunktDerAktion;

        public DatenBankStatus DatenBankStatus
        {
            get
            {
                return priv_DatenBankStatus;
            }
        }
        public string BenutzerName
        {
            get
            {
                return priv_str_BenutzerName;
            }
        }
        public DateTime ZeitpunktDerAktion
        {
            get
            {
                return priv_dt_ZeitpunktDerAktion;
            }
        }

        /// <summary>
        /// Nothing is checked here, so a null user name or a default DateTime is kept as passed and
        /// returned unchanged.
        /// </summary>
        public BaseEventArgs(DatenBankStatus in_DatenBankStatus, string in_str_BenutzerName, DateTime in_dt_ZeitpunktDerAktion)
        {
            priv_DatenBankStatus = in_DatenBankStatus;
            priv_str_BenutzerName = in_str_BenutzerName;
            priv_dt_ZeitpunktDerAktion = in_dt_ZeitpunktDerAktion;
        }
    }
}
