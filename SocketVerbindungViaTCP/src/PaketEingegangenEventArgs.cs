/*
 * Event data pairing a Verbindung.SocketPacket with a MAC address string. Unlike the other
 * event-data types, it does not derive from EventArgs and carries no endpoint or timestamps.
 */
namespace SocketVerbindungViaTCP
{
    public sealed class PaketEingegangenEventArgs
    {
        private Verbindung.SocketPacket priv_SocketPacket;
        private string priv_str_MACAdresse;

        public Verbindung.SocketPacket SocketPacket
        {
            get
            {
                return this.priv_SocketPacket;
            }
        }

        public string MACAdresse
        {
            get
            {
                return this.priv_str_MACAdresse;
            }
        }

        public PaketEingegangenEventArgs(Verbindung.SocketPacket in_SocketPacket, string in_str_MACAdresse)
        {
            // Both values are stored without checks, and null is accepted.
            this.priv_SocketPacket = in_SocketPacket;
            this.priv_str_MACAdresse = in_str_MACAdresse;
        }
    }
}
