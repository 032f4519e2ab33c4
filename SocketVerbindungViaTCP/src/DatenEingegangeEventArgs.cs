/*
 * Event data carrying a received byte array along with the endpoint, MAC address and two
 * timestamps inherited from BaseEventArgs. The class is sealed and cannot be changed after
 * construction.
 */
using System;
using System.Net;

namespace SocketVerbindungViaTCP
{
    public sealed class DatenEingegangeEventArgs : BaseEventArgs
    {
        private byte[] priv_DatenBytes;

        public byte[] DatenBytes
        {
            get
            {
                return this.priv_DatenBytes;
            }
        }

        public DatenEingegangeEventArgs(
            byte[] in_bArr_EmpfangeneDatenBytes,

            EndPoint in_EndPoint,
            string in_str_MACAdresse,
            DateTime in_SendeZeitpunkt,
            DateTime in_EmpfangsZeitpunkt)
            : base(in_EndPoint,
                   in_str_MACAdresse,
                   in_SendeZeitpunkt,
                   in_EmpfangsZeitpunkt
            )
        {
            // Keeps the array reference itself, so later writes to that array show through
            // DatenBytes.
            this.priv_DatenBytes = in_bArr_EmpfangeneDatenBytes;
        }
    }
}
