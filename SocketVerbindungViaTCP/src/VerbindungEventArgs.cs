/*
 * Event data for connection events, holding an endpoint and a single timestamp. Both are set only
 * by the constructor and read through getter-only properties, and both connection handler
 * delegates use this type.
 */
using System;
using System.Net;

namespace SocketVerbindungViaTCP
{
    public sealed class VerbindungEventArgs : EventArgs
    {
        private EndPoint priv_EndPoint;
        private DateTime priv_dt_Zeitpunkt;

        public EndPoint EndPoint
        {
            get
            {
                return priv_EndPoint;
            }
        }

        public DateTime Zeitpunkt
        {
            get
            {
                return priv_dt_Zeitpunkt;
            }
        }

        public VerbindungEventArgs(EndPoint in_EndPoint, DateTime in_Zeitpunkt)
        {
            this.priv_EndPoint = in_EndPoint;
            this.priv_dt_Zeitpunkt = in_Zeitpunkt;
        }
    }
}
