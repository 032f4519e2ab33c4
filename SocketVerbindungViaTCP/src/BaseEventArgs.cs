/*
 * Immutable base for event data holding an endpoint, a MAC address string and two timestamps.
 * These are set once through the constructor and exposed by getter-only properties. Derived event
 * types pass these four values up through base(...) and add their own payload.
 */
using System;
using System.Net;

namespace SocketVerbindungViaTCP
{
    public abstract class BaseEventArgs : EventArgs
    {
        private EndPoint priv_EndPoint;
        private string priv_str_MACAdresse;
        private DateTime priv_dt_SendeZeitpunkt;
        private DateTime priv_dt_EmpfangsZeitpunkt;

        public EndPoint EndPoint
        {
            get
            {
                return this.priv_EndPoint;
            }
        }

        public string MACAdresse
        {
            get
            {
                return this.priv_str_MACAdresse;
            }
        }

        public DateTime SendeZeitpunkt
        {
            get
            {
                return this.priv_dt_SendeZeitpunkt;
            }
        }

        public DateTime EmpfangsZeitpunkt
        {
            get
            {
                return this.priv_dt_EmpfangsZeitpunkt;
            }
        }

        /// <summary>
        /// Stores the arguments as given, with no null or range checks, so a null EndPoint or
        /// MACAdresse reaches handlers unchanged.
        /// </summary>
        public BaseEventArgs(EndPoint in_EndPoint, string in_str_MACAdresse, DateTime in_SendeZeitpunkt, DateTime in_EmpfangsZeitpunkt)
        {
            this.priv_EndPoint = in_EndPoint;
            this.priv_str_MACAdresse = in_str_MACAdresse;
            this.priv_dt_SendeZeitpunkt = in_SendeZeitpunkt;
            this.priv_dt_EmpfangsZeitpunkt = in_EmpfangsZeitpunkt;
        }
    }
}
