/*
 * Wraps one TCP connection object behind the network-connection interface, passing send, connect,
 * listen and close calls to it and returning its long result codes unchanged. Before listening or
 * connecting as client, it subscribes once to the connection's data, connect and disconnect
 * events. It then raises them again as its own events, with this object as sender. Incoming bytes
 * are deserialized and passed on only when they form a NetzwerkObjekt, each subscriber being
 * started asynchronously.
 */
using System;
using NetzwerkVerbindungShared;
using SocketVerbindungViaTCP;
using System.Net;
using System.Net.Sockets;

namespace StandardTCPSocketVerbindung
{
    public class StandardTCPSocketVerbindung : iNetzwerkVerbindung
    {
        /// <summary>
        /// Keeps the three handlers from being added twice when both VerbindungÖffnen and
        /// VerbindungZumServerHerstellen are called, or either is called repeatedly; without it
        /// every forwarded event would fire once per call. Nothing resets it.
        /// </summary>
        private bool _b_EventsRegistriert;
        /// <summary>
        /// The one connection used by both the listening and the client paths.
        /// </summary>
        private Verbindung TCPVerbindung = new Verbindung();

        #region Hilfsmethoden

        private void RegistriereServerEvents()
        {
            if (!_b_EventsRegistriert)
            {
                TCPVerbindung.evh_DatenEingegangen +=
                    new SocketVerbindungViaTCP.DatenEingegangenEventHandler(TCPVerbindung_evh_DatenEingegangen);

                TCPVerbindung.evh_VerbindungGetrennt +=
                    new SocketVerbindungViaTCP.BestehendeVerbindungGetrenntEventHandler(TCPVerbindung_evh_VerbindungGetrennt);

                TCPVerbindung.evh_VerbindungHergestellt +=
                    new SocketVerbindungViaTCP.NeueVerbindungHergestelltEventHandler(TCPVerbindung_evh_VerbindungHergestellt);

                _b_EventsRegistriert = true;
            }
        }

        #endregion Hilfsmethoden

        #region iNetzwerkVerbindung Members

        public void ZeitOffsetZumZeitNormal(TimeSpan in_ZeitOffsetZumZeitNormal, string in_str_ZeitNormal)
        {
            // Stored on the connection, where it also feeds the client connect timestamp built in
            // VerbindungZumServerHerstellen.
            TCPVerbindung.ZeitOffsetZumZeitNormal = in_ZeitOffsetZumZeitNormal;
            TCPVerbindung.ZeitNormal = in_str_ZeitNormal;
        }

        public long ByteArrayÜberNetzwerkSenden(Byte[] in_arr_ByteZuSenden)
        {
            // Goes to every connected client, while the overload below targets one address.
            return TCPVerbindung.NachrichtAnAlleClientsSenden(in_arr_ByteZuSenden);
        }

        public long ByteArrayÜberNetzwerkSenden(byte[] in_arr_ByteZuSenden, IPAddress in_IPAdresse)
        {
            return TCPVerbindung.NachrichtAnClientSenden(in_arr_ByteZuSenden, in_IPAdresse);
        }

        public long VerbindungZumServerHerstellen(IPAddress in_IPAdresse, int in_i32_PortNummer)
        {
            // Vor dem Verbinden registrieren: der Empfang beginnt schon beim Verbinden
            RegistriereServerEvents();
            long l_i64_Return =
                TCPVerbindung.SendVerbindungÖffnen(in_i32_PortNummer, in_IPAdresse);

            // Only zero counts as success; any other code is returned without raising the connect
            // event, whose time is UTC now plus the stored offset.
            if (l_i64_Return == 0)
            {
                // Der Verbindungsaufbau als Client wird von der TCP-Verbindung nicht gemeldet
                TCPVerbindung_evh_VerbindungHergestellt(this, new SocketVerbindungViaTCP.VerbindungEventArgs(
                    new IPEndPoint(in_IPAdresse, in_i32_PortNummer), DateTime.Now.ToUniversalTime() + TCPVerbindung.ZeitOffsetZumZeitNormal));
            }

            return l_i64_Return;
        }

        public long ByteArrayZumServerSenden(Byte[] in_arr_ByteZuSenden)
        {
            return TCPVerbindung.NachrichtSenden(in_arr_ByteZuSenden);
        }

        public long ByteArrayZumServerSenden(Byte[] in_arr_ByteZuSenden, IPAddress in_IPAdresse)
        {
            return TCPVerbindung.NachrichtSenden(in_arr_ByteZuSenden, in_IPAdresse);
        }

        public long VerbindungZumServerBeenden(IPAddress in_IPAdresse)
        {
            return TCPVerbindung.SendVerbindungSchliessen(in_IPAdresse);
        }

        public long VerbindungÖffnen(int in_i32_PortNummer)
        {
            // Registering before listening means connections and data arriving right after the
            // port opens are already forwarded.
            RegistriereServerEvents();
            long l_i64_Return = TCPVerbindung.ListenVerbindungÖffnen(in_i32_PortNummer);
            return l_i64_Return;
        }

        public long VerbindungSchliessen()
        {
            // The event subscriptions remain, so a later VerbindungÖffnen reuses them.
            return TCPVerbindung.ListenVerbindungSchliessen();
        }

        #endregion iNetzwerkVerbindung Members

        #region iNetzwerkVerbindung Events

        public event NetzwerkDatenEventHandler evh_NetzwerkDatenAngekommen;
        public event NetzwerkVerbindungShared.NeueVerbindungHergestelltEventHandler evh_VerbindungHergestellt;
        public event NetzwerkVerbindungShared.BestehendeVerbindungGetrenntEventHandler evh_VerbindungGetrennt;

        #region Events der ListenEigenschaft abgreifen / weiterleiten

        private void TCPVerbindung_evh_VerbindungHergestellt(object sender, SocketVerbindungViaTCP.VerbindungEventArgs e)
        {
            // With no subscribers the notification is simply dropped.
            if (evh_VerbindungHergestellt != null)
            {
                evh_VerbindungHergestellt(this, new NetzwerkVerbindungShared.VerbindungEventArgs(e.EndPoint, e.Zeitpunkt));
            }
        }

        private void TCPVerbindung_evh_VerbindungGetrennt(object sender, SocketVerbindungViaTCP.VerbindungEventArgs e)
        {
            if (evh_VerbindungGetrennt != null)
            {
                evh_VerbindungGetrennt(this, new NetzwerkVerbindungShared.VerbindungEventArgs(e.EndPoint, e.Zeitpunkt));
            }
        }

        #endregion Events der ListenEigenschaft abgreifen / weiterleiten

        private void TCPVerbindung_evh_DatenEingegangen(object sender, DatenEingegangeEventArgs e)
        {
            EndPoint l_tEndpunkt = e.EndPoint;
            // Transit time from the two stamps, e.g. sent at 10:00:00.200 and received at
            // 10:00:00.450 gives 250 ms; it turns negative when the send stamp is later than the
            // receive stamp.
            TimeSpan l_tsDifferenz = e.EmpfangsZeitpunkt - e.SendeZeitpunkt;
            // Requires an IPEndPoint; any other endpoint type makes this cast throw before
            // deserialization starts.
            IPAddress l_tIPAdresse = ((IPEndPoint)l_tEndpunkt).Address;

            Object l_Nachricht = null;
            try
            {
                l_Nachricht = Serialisierung.ByteArray.ObjektErzeugen(e.DatenBytes);

                // Exact type match, so derived types and any other object are dropped without
                // notice; a null result makes GetType throw and ends in the wrapped exception
                // below.
                if (l_Nachricht.GetType() == typeof(NetzwerkObjekt))
                {
                    if (evh_NetzwerkDatenAngekommen != null)
                    {
                        NetzwerkDatenEventArgs l_Args = new NetzwerkDatenEventArgs((NetzwerkObjekt)l_Nachricht,
                                l_tIPAdresse, l_tsDifferenz, e.SendeZeitpunkt, 0.0, e.MACAdresse);
                        // Each handler is started via BeginInvoke so a slow subscriber does not
                        // hold up receiving; with no EndInvoke, handler results and exceptions are
                        // not observed here.
                        foreach (NetzwerkDatenEventHandler l_Handler in evh_NetzwerkDatenAngekommen.GetInvocationList())
                        {
                            l_Handler.BeginInvoke(this, l_Args, null, null);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Every failure in the block is reported to the raiser of the data event as this
                // one exception, with the cause kept as inner exception.
                throw new Exception("Falsches Datenformat", exc);
            }
        }

        #endregion iNetzwerkVerbindung Events
    }
}
