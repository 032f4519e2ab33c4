/*
 * Sealed event data for database access notifications, passing status, user name and action time
 * unchanged to the abstract base.
 */
using System;

namespace DatenbankVerbindungShared
{
    public sealed class DatenbankZugriffEventArgs : BaseEventArgs
    {
        public DatenbankZugriffEventArgs(DatenBankStatus in_DatenBankStatus, string in_str_BenutzerName, DateTime in_dt_ZeitpunktDerAktion)
            : base(in_DatenBankStatus, in_str_BenutzerName, in_dt_ZeitpunktDerAktion)
        { }
    }
}
