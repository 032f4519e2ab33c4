/*
 * Sends and receives delimited byte frames over IPv4 TCP, acting both as a listener that accepts
 * many clients and as a client that connects out to servers. ByteZumSendenVorbereiten wraps each
 * outgoing message in a start flag, the sender's MAC text, an Int64 payload length, the payload,
 * an Int64 send time and an end flag. Accepted sockets go into priv_ClientSocketConnections and
 * outgoing ones into priv_ServerSocketConnections, and each gets an asynchronous receive loop:
 * AufDatenWarten posts a receive, OnDataReceived rebuilds whole frames per socket through
 * priv_EmpfangsReste, unpacks them with DatenAusByteExtrahieren and posts the next receive.
 * Received payloads are delivered asynchronously on evh_DatenEingegangen, while connect and
 * disconnect events run synchronously on the thread that detects them. ListenVerbindungÖffnen or
 * SendVerbindungÖffnen must run before the matching send and close methods, because they create
 * the lists and sockets those methods use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using FehlerBerichtErstattung;
using Serialisierung;
using NetzwerkVerbindungShared;

namespace SocketVerbindungViaTCP
{
    /// <summary>
    /// One instance can hold a listener with its accepted clients and several outgoing connections
    /// at the same time. All of them share the same event handlers, frame flags and time offset.
    /// </summary>
    public class Verbindung
    {
        #region  Ereignisse 

        /// <summary>
        /// Backing delegate for the private packet event. The open and close methods subscribe and
        /// unsubscribe Verbindung_priv_evh_TCPPaketEmpfangen on it.
        /// </summary>
        private PaketEingegangenEventHandler priv_PaketEingegangenHandler;

        /// <summary>
        /// The custom accessors swap the delegate with Interlocked.CompareExchange in a retry loop,
        /// so concurrent subscribes or unsubscribes from socket callback threads cannot overwrite
        /// each other's change. Every event below repeats this pattern.
        /// </summary>
        private event PaketEingegangenEventHandler priv_evh_TCPPaketEmpfangen
        {
            add
            {
                PaketEingegangenEventHandler handler2;
                PaketEingegangenEventHandler handler = this.priv_PaketEingegangenHandler;
                do
                {
                    handler2 = handler;
                    PaketEingegangenEventHandler handler3 = (PaketEingegangenEventHandler)System.Delegate.Combine(handler2, value);
                    // CompareExchange stores the combined delegate only if the field still holds
                    // the snapshot taken in handler2. Otherwise it returns the newer value, and
                    // the loop retries with that value.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.priv_PaketEingegangenHandler, handler3, handler2);
                }
                while ((handler != handler2));
            }

            remove
            {
                PaketEingegangenEventHandler handler2;
                PaketEingegangenEventHandler handler = this.priv_PaketEingegangenHandler;
                do
                {
                    handler2 = handler;
                    // Delegate.Remove yields null once the last handler is gone, and the raising
                    // code checks for null before invoking.
                    PaketEingegangenEventHandler handler3 = (PaketEingegangenEventHandler)System.Delegate.Remove(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.priv_PaketEingegangenHandler, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }

        //stark befestigtes Ereignis
        private DatenEingegangenEventHandler priv_DatenEingegangenHandler;

        /// <summary>
        /// Raised once per unpacked frame with the payload, remote end point, sender MAC text, send
        /// time and receive time. Handlers are started with BeginInvoke, so they run on a
        /// thread-pool thread and not on the socket callback.
        /// </summary>
        public event DatenEingegangenEventHandler evh_DatenEingegangen
        {
            add
            {
                DatenEingegangenEventHandler handler2;
                DatenEingegangenEventHandler handler = this.priv_DatenEingegangenHandler;
                do
                {
                    handler2 = handler;
                    DatenEingegangenEventHandler handler3 = (DatenEingegangenEventHandler)System.Delegate.Combine(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.priv_DatenEingegangenHandler, handler3, handler2);
                }
                while ((handler != handler2));
            }
            //stark losgelöstes Ereignis

            remove
            {
                DatenEingegangenEventHandler handler2;
                DatenEingegangenEventHandler handler = this.priv_DatenEingegangenHandler;
                do
                {
                    handler2 = handler;
                    DatenEingegangenEventHandler handler3 = (DatenEingegangenEventHandler)System.Delegate.Remove(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.priv_DatenEingegangenHandler, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }

        //stark befestigtes Ereignis
        private BestehendeVerbindungGetrenntEventHandler priv_VerbindungGetrenntHandler;

        /// <summary>
        /// Raised when a peer is reported gone: on a connection reset or a close by the peer in
        /// OnDataReceived, or on error 10053 or ConnectionAborted while receiving or sending.
        /// </summary>
        public event BestehendeVerbindungGetrenntEventHandler evh_VerbindungGetrennt
        {
            add
            {
                BestehendeVerbindungGetrenntEventHandler handler2;
                BestehendeVerbindungGetrenntEventHandler handler = this.priv_VerbindungGetrenntHandler;
                do
                {
                    handler2 = handler;
                    BestehendeVerbindungGetrenntEventHandler handler3 = (BestehendeVerbindungGetrenntEventHandler)System.Delegate.Combine(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.priv_VerbindungGetrenntHandler, handler3, handler2);
                }
                while ((handler != handler2));
            }
            //stark losgelöstes Ereignis

            remove
            {
                BestehendeVerbindungGetrenntEventHandler handler2;
                BestehendeVerbindungGetrenntEventHandler handler = this.priv_VerbindungGetrenntHandler;
                do
                {
                    handler2 = handler;
                    BestehendeVerbindungGetrenntEventHandler handler3 = (BestehendeVerbindungGetrenntEventHandler)System.Delegate.Remove(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.priv_VerbindungGetrenntHandler, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }

        //stark befestigtes Ereignis
        private NeueVerbindungHergestelltEventHandler priv_VerbindungHergestelltHandler;

        /// <summary>
        /// Raised synchronously inside BeiClientVerbindung for each accepted client, before its
        /// receive loop starts and before the next accept is posted, so a slow handler delays both.
        /// </summary>
        public event NeueVerbindungHergestelltEventHandler evh_VerbindungHergestellt
        {
            add
            {
                NeueVerbindungHergestelltEventHandler handler2;
                NeueVerbindungHergestelltEventHandler handler = this.priv_VerbindungHergestelltHandler;
                do
                {
                    handler2 = handler;
                    NeueVerbindungHergestelltEventHandler handler3 = (NeueVerbindungHergestelltEventHandler)System.Delegate.Combine(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.priv_VerbindungHergestelltHandler, handler3, handler2);
                }
                while ((handler != handler2));
            }
            //stark losgelöstes Ereignis

            remove
            {
                NeueVerbindungHergestelltEventHandler handler2;
                NeueVerbindungHergestelltEventHandler handler = this.priv_VerbindungHergestelltHandler;
                do
                {
                    handler2 = handler;
                    NeueVerbindungHergestelltEventHandler handler3 = (NeueVerbindungHergestelltEventHandler)System.Delegate.Remove(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref this.priv_VerbindungHergestelltHandler, handler3, handler2);
                }
                while ((handler != handler2));
            }
        }

        #endregion
        #region Properties

        private bool priv_b_EchoToLoopBack = false;
        /// <summary>
        /// Holds the port given to ListenVerbindungÖffnen. The outgoing port below holds the port
        /// of the most recent new connection made by SendVerbindungÖffnen.
        /// </summary>
        private int priv_i32_EingehendePortNummer;
        private int priv_i32_AusgehendePortNummer;

        /// <summary>
        /// Listening socket. ListenVerbindungÖffnen binds it and ListenVerbindungSchliessen closes
        /// it.
        /// </summary>
        private System.Net.Sockets.Socket priv_EingehendeVerbindung;
        /// <summary>
        /// Most recently opened outgoing socket. Every outgoing socket is also kept in
        /// priv_ServerSocketConnections.
        /// </summary>
        private System.Net.Sockets.Socket priv_AusgehendeVerbindung;
        /// <summary>
        /// Client end of the loopback echo connection. No receive is posted on it and it is in
        /// neither socket list.
        /// </summary>
        private System.Net.Sockets.Socket priv_LoopbackVerbindung;
        private System.Net.IPEndPoint priv_EingehendeVerbindungEndpoint;
        private System.Net.IPEndPoint priv_AusgehendeVerbindungEndpoint;
        private System.Net.IPEndPoint priv_LoopbackEndpoint;
        /// <summary>
        /// Accepted sockets. ListenVerbindungÖffnen creates this as a synchronized ArrayList, and
        /// ListenVerbindungSchliessen replaces it with a new empty one; code that loops over it
        /// also locks the list object itself.
        /// </summary>
        private System.Collections.ArrayList priv_ClientSocketConnections;
        /// <summary>
        /// Sockets this instance connected out on. The first SendVerbindungÖffnen call creates the
        /// list, and most code that touches it locks the list object itself.
        /// </summary>
        private System.Collections.ArrayList priv_ServerSocketConnections;

        public int EingehendePortNummer
        {
            get { return priv_i32_EingehendePortNummer; }
        }
        public int AusgehendePortNummer
        {
            get { return priv_i32_AusgehendePortNummer; }
        }

        private string priv_str_ZeitNormal = "";
        public string ZeitNormal
        {
            get { return this.priv_str_ZeitNormal; }
            set
            {
                if (this.priv_str_ZeitNormal != value)
                {
                    this.priv_str_ZeitNormal = value;
                }
            }
        }
        /// <summary>
        /// Added to DateTime.Now.ToUniversalTime() for frame send times, packet receive times and
        /// connect times. The chunk header in DatenByteÜberStreamSenden and the disconnect times
        /// raised from AufDatenWarten and BytesÜberSocketVerbindungVersenden use plain UTC without
        /// it.
        /// </summary>
        private TimeSpan priv_ts_ZeitOffsetZumZeitNormal = new TimeSpan(0);
        public TimeSpan ZeitOffsetZumZeitNormal
        {
            get { return this.priv_ts_ZeitOffsetZumZeitNormal; }
            set
            {
                if (this.priv_ts_ZeitOffsetZumZeitNormal != value)
                {
                    this.priv_ts_ZeitOffsetZumZeitNormal = value;
                }
            }
        }

        #endregion

        #region Funktionen
        /// <summary>
        /// Frame delimiters. VollständigeRahmenEntnehmen compares the start flag as one Int32, and
        /// DatenAusByteExtrahieren checks both flags against these arrays.
        /// </summary>
        private byte[] priv_bArr_StartFlag = { 0x5A, 0xA5, 0x5A, 0xA5 };
        private byte[] priv_bArr_EndFlag = { 0xA5, 0x5A, 0xA5, 0x5A };
        /// <summary>
        /// Builds one frame: start flag, MAC text as UTF-8, payload length as Int64, payload, send
        /// time as Int64 from DateTime.ToBinary, end flag. With a 12-character MAC and a 10-byte
        /// payload the frame is 4+12+8+10+8+4 = 46 bytes. If anything throws, for example on a null
        /// payload, the error is logged and null is returned.
        /// </summary>
        private static byte[] ByteZumSendenVorbereiten(byte[] in_arr_ByteZuSenden, byte[] in_bArr_StartFlag, byte[] in_bArr_EndFlag, TimeSpan in_ts_ZeitOffsetZumZeitNormal)
        {
            byte[] arr_ReturnValue = null;
            try
            {
                // The send time is UTC shifted by the configured offset. ToBinary keeps the Kind
                // bits, so DateTime.FromBinary on the receiving side restores the value as UTC.
                DateTime ZeitpunktDesSendens = DateTime.Now.ToUniversalTime() + in_ts_ZeitOffsetZumZeitNormal;
                long ZeitpunktDesSendens_Long = ZeitpunktDesSendens.ToBinary();
                string str_MACAdresse = NetzwerkInformationen.MACAdresseDesComputersBestimmen();
                if (str_MACAdresse == null)
                {
                    // The receiving side reads exactly 12 MAC bytes, so this 12-character fallback
                    // keeps the layout intact. Any MAC text of another length would shift every
                    // later field.
                    str_MACAdresse = "FFFFFFFFFFFF";
                }
                byte[] arr_MACAdresse = System.Text.Encoding.UTF8.GetBytes(str_MACAdresse);
                // BitConverter writes in the machine's byte order, so both ends must share
                // endianness for the time and length fields.
                byte[] arr_ZeitpunktDesSendens = BitConverter.GetBytes(ZeitpunktDesSendens_Long);
                long i64_LängeZuSendendeDaten = in_arr_ByteZuSenden.Length;
                byte[] in_arr_LängeZuSendendeDaten = BitConverter.GetBytes(i64_LängeZuSendendeDaten);


                arr_ReturnValue = new byte[in_bArr_StartFlag.Length + arr_MACAdresse.Length + in_arr_LängeZuSendendeDaten.Length + in_arr_ByteZuSenden.Length + arr_ZeitpunktDesSendens.Length + in_bArr_EndFlag.Length];

                // Running write offset. Each block below copies one field and then advances the
                // offset by that field's length.
                int i32_FortschrittDesCopy = 0;

                Array.Copy(in_bArr_StartFlag, 0, arr_ReturnValue, i32_FortschrittDesCopy, in_bArr_StartFlag.Length);
                i32_FortschrittDesCopy += in_bArr_StartFlag.Length;

                Array.Copy(arr_MACAdresse, 0, arr_ReturnValue, i32_FortschrittDesCopy, arr_MACAdresse.Length);
                i32_FortschrittDesCopy += arr_MACAdresse.Length;

                Array.Copy(in_arr_LängeZuSendendeDaten, 0, arr_ReturnValue, i32_FortschrittDesCopy, in_arr_LängeZuSendendeDaten.Length);
                i32_FortschrittDesCopy += in_arr_LängeZuSendendeDaten.Length;

                Array.Copy(in_arr_ByteZuSenden, 0, arr_ReturnValue, i32_FortschrittDesCopy, in_arr_ByteZuSenden.Length);
                i32_FortschrittDesCopy += in_arr_ByteZuSenden.Length;

                Array.Copy(arr_ZeitpunktDesSendens, 0, arr_ReturnValue, i32_FortschrittDesCopy, arr_ZeitpunktDesSendens.Length);
                i32_FortschrittDesCopy += arr_ZeitpunktDesSendens.Length;

                Array.Copy(in_bArr_EndFlag, 0, arr_ReturnValue, i32_FortschrittDesCopy, in_bArr_EndFlag.Length);

            }
            catch (Exception e)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen("ByteZumSendenVorbereiten", typeof(Verbindung), MethodBase.GetCurrentMethod(), e);
                arr_ReturnValue = null;
            }


            // The send paths use the result without a null check, so a failed build surfaces as an
            // exception in the caller's own catch blocks.
            return arr_ReturnValue;
        }

        //'siehe: http://bytes.com/topic/net/answers/571967-comparing-objects-binary
        public static bool VergleicheObjektInhalte(Object a, Object b)
        {
            if (a == null && b == null)
                return true;
            if (a == null || b == null)
                return false;

            System.IO.MemoryStream ms1 = new System.IO.MemoryStream();
            System.IO.MemoryStream ms2 = new System.IO.MemoryStream();
            BinaryFormatter bf = new BinaryFormatter();

            bf.Serialize(ms1, a);
            bf.Serialize(ms2, b);

            byte[] arr_Objekt1 = ms1.ToArray();
            byte[] arr_Objekt2 = ms2.ToArray();

            // Streams of different lengths mean different content. Otherwise every byte must match
            // for the objects to count as equal.
            if (arr_Objekt1.Length == arr_Objekt2.Length)
            {
                for (int i = 0; i < arr_Objekt1.Length; i++)
                {
                    if (arr_Objekt1[i].Equals(arr_Objekt2[i]) == false)
                        return false;
                }
            }
            else
                return false;



            return true;
        }
        /// <summary>
        /// State handed through BeginReceive to OnDataReceived: the socket, its remote end point, a
        /// receive buffer and a time stamp. The time stamp is taken when the object is built, which
        /// is when AufDatenWarten posts the receive, not when data arrives.
        /// </summary>
        public class SocketPacket
        {
            public SocketPacket(System.Net.Sockets.Socket in_SocketVerbindung, System.Net.EndPoint in_RemoteEndPoint, TimeSpan in_ts_ZeitOffsetZumZeitNormal)
            {
                AktuelleTCPSocketVerbindung = in_SocketVerbindung;
                RemoteEndPoint = in_RemoteEndPoint;
                EmpfangsZeitpunkt = DateTime.Now.ToUniversalTime() + in_ts_ZeitOffsetZumZeitNormal;
            }

            public System.Net.Sockets.Socket AktuelleTCPSocketVerbindung;
            /// <summary>
            /// 1024 * 128 = 131072 bytes is the most one receive can return. OnDataReceived later
            /// shrinks the buffer to the bytes read and then swaps in single frames.
            /// </summary>
            public byte[] DatenPuffer = new byte[1024 * 128];
            public System.Net.EndPoint RemoteEndPoint;
            public DateTime EmpfangsZeitpunkt;
        }

        /// <summary>
        /// Unpacks one complete frame held in in_SocketPacket.DatenPuffer. It checks the first and
        /// last four bytes against the flags, then reads 12 MAC bytes at offset 4, the send time
        /// from the 8 bytes before the end flag, and the payload from offset 24 up to those 8
        /// bytes. It returns null when a flag does not match or an exception is logged; out values
        /// the extraction did not reach keep their defaults.
        /// </summary>
        private byte[] DatenAusByteExtrahieren(SocketPacket in_SocketPacket, out DateTime out_ZeitpunktDesSendens, out string out_str_MACAdresse)
        {
            byte[] arr_OutputDaten = null;
            // Out parameters are set before the try, so they are assigned even when an exception
            // ends the extraction early.
            out_ZeitpunktDesSendens = new DateTime();
            out_str_MACAdresse = "FFFFFFFFFFFF";

            try
            {
                // Scratch arrays sized to the field widths: 8 bytes for the time and the length,
                // and 12 for the MAC text, taken from the 12-character default.
                long i64_ZeitpunktDesSendens = out_ZeitpunktDesSendens.ToBinary();
                long i64_LängeZuSendendeDaten = 0;
                string str_MACAdresse = "FFFFFFFFFFFF";

                byte[] arr_ZeitpunktDesSendens = BitConverter.GetBytes(i64_ZeitpunktDesSendens);
                byte[] arr_LängeZuSendendeDaten = BitConverter.GetBytes(i64_LängeZuSendendeDaten);
                byte[] arr_TemporäresStartFlag = { 0x5A, 0xA5, 0x5A, 0xA5 };
                byte[] arr_TemporäresEndFlag = { 0xA5, 0x5A, 0xA5, 0x5A };
                byte[] arr_MACAdresse = System.Text.Encoding.UTF8.GetBytes(str_MACAdresse);

                try
                {
                    // Copies the first four bytes of the frame into the scratch start flag for the
                    // comparison below.
                    Array.Copy(in_SocketPacket.DatenPuffer, 0, arr_TemporäresStartFlag, 0, priv_bArr_StartFlag.Length);
                    Array.Copy(in_SocketPacket.DatenPuffer, priv_bArr_StartFlag.Length, arr_LängeZuSendendeDaten, 0, arr_LängeZuSendendeDaten.Length);
                    i64_LängeZuSendendeDaten = BitConverter.ToInt64(arr_LängeZuSendendeDaten, 0) + arr_ZeitpunktDesSendens.Length + arr_LängeZuSendendeDaten.Length + priv_bArr_StartFlag.Length + arr_MACAdresse.Length + priv_bArr_EndFlag.Length;
                    // From here on the total frame length is the size of the buffer.
                    // OnDataReceived hands over one complete frame at a time, so the end flag is
                    // its last four bytes.
                    i64_LängeZuSendendeDaten = in_SocketPacket.DatenPuffer.Length;
                    Array.Copy(in_SocketPacket.DatenPuffer, i64_LängeZuSendendeDaten - arr_TemporäresEndFlag.Length, arr_TemporäresEndFlag, 0, (int)arr_TemporäresEndFlag.Length);

                    //Start- und EndFlag muss übereinstimmen
                    if (VergleicheObjektInhalte(arr_TemporäresStartFlag, priv_bArr_StartFlag) == true && VergleicheObjektInhalte(arr_TemporäresEndFlag, priv_bArr_EndFlag) == true)
                    {
                        try
                        {
                            // The MAC text occupies bytes 4 to 15, directly after the start flag.
                            Array.Copy(in_SocketPacket.DatenPuffer, priv_bArr_StartFlag.Length, arr_MACAdresse, 0, arr_MACAdresse.Length);
                            out_str_MACAdresse = System.Text.Encoding.UTF8.GetString(arr_MACAdresse);

                            // The send time sits in the 8 bytes before the end flag; in a 46-byte
                            // frame these are bytes 34 to 41.
                            Array.Copy(in_SocketPacket.DatenPuffer, i64_LängeZuSendendeDaten - arr_TemporäresEndFlag.Length - arr_ZeitpunktDesSendens.Length, arr_ZeitpunktDesSendens, 0, arr_ZeitpunktDesSendens.Length);
                            i64_ZeitpunktDesSendens = BitConverter.ToInt64(arr_ZeitpunktDesSendens, 0);
                            out_ZeitpunktDesSendens = DateTime.FromBinary(i64_ZeitpunktDesSendens);

                            // Payload size is the frame size minus the 36 bytes of flags, MAC,
                            // length and time. The 46-byte example frame therefore gives 46 - 36 =
                            // 10.
                            arr_OutputDaten = new byte[i64_LängeZuSendendeDaten - arr_ZeitpunktDesSendens.Length - arr_LängeZuSendendeDaten.Length - priv_bArr_StartFlag.Length - arr_MACAdresse.Length - priv_bArr_EndFlag.Length];
                            // arr_ZeitpunktDesSendens.Length is 8, the same width as the length
                            // field, so the payload starts at 4+12+8 = 24.
                            Array.Copy(in_SocketPacket.DatenPuffer, priv_bArr_StartFlag.Length + arr_MACAdresse.Length + arr_ZeitpunktDesSendens.Length, arr_OutputDaten, 0, (int)arr_OutputDaten.Length);

                        }
                        catch (Exception e)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((String)null, GetType(), MethodBase.GetCurrentMethod(), e);
                        }
                    }


                }
                catch (Exception e)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((String)null, GetType(), MethodBase.GetCurrentMethod(), e);
                }
            }
            catch (Exception e)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((String)null, GetType(), MethodBase.GetCurrentMethod(), e);
            }
            return arr_OutputDaten;
        }



        /// <summary>
        /// Handler for the private packet event. It builds a copy of the received packet that
        /// shares its buffer and keeps its receive time, unpacks the buffer as one complete frame
        /// and starts evh_DatenEingegangen asynchronously. Nothing happens when no data handler is
        /// attached or the frame does not unpack.
        /// </summary>
        private void Verbindung_priv_evh_TCPPaketEmpfangen(object sender, PaketEingegangenEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    // The constructor stamps the current time, and the next lines replace it with
                    // the original receive time. The buffer array is shared, not copied.
                    SocketPacket in_SocketPacket = new SocketPacket(e.SocketPacket.AktuelleTCPSocketVerbindung, e.SocketPacket.RemoteEndPoint, ZeitOffsetZumZeitNormal);

                    in_SocketPacket.DatenPuffer = e.SocketPacket.DatenPuffer;
                    in_SocketPacket.EmpfangsZeitpunkt = e.SocketPacket.EmpfangsZeitpunkt;


                    if (in_SocketPacket != null)
                    {
                        if (priv_DatenEingegangenHandler != null)
                        {
                            DateTime out_ZeitpunktDesSendens;
                            string out_str_MACAdresse;
                            byte[] arr_OutputDaten = DatenAusByteExtrahieren(in_SocketPacket, out out_ZeitpunktDesSendens, out out_str_MACAdresse);
                            if (arr_OutputDaten != null)
                            {
                                // BeginInvoke returns at once and the handler runs on a
                                // thread-pool thread. No callback or EndInvoke is used, so the
                                // handler's exceptions are not observed here.
                                priv_DatenEingegangenHandler.BeginInvoke(this, new DatenEingegangeEventArgs(arr_OutputDaten, in_SocketPacket.RemoteEndPoint, out_str_MACAdresse, out_ZeitpunktDesSendens, in_SocketPacket.EmpfangsZeitpunkt), null, null);
                            }
                        }
                    }
                }
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(ex.ErrorCode.ToString(), this.GetType(), MethodBase.GetCurrentMethod(), ex);
            }
            catch (System.Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((String)null, this.GetType(), MethodBase.GetCurrentMethod(), ex);
            }
        }

        #region Methoden

        /// <summary>
        /// Connects out to in_IPAdresse:in_i32_PortNummer with a blocking Connect, adds the socket
        /// to priv_ServerSocketConnections and starts its receive loop. If a socket to the same end
        /// point already exists, nothing new is opened and 0 is still returned. It returns 0 on
        /// success, the SocketException code when the connect fails (for example 10061 when
        /// refused), or 10093 on any other exception.
        /// </summary>
        public long SendVerbindungÖffnen(int in_i32_PortNummer, IPAddress in_IPAdresse)
        {
            long error = 10053;
            try
            {
                bool IsPortNumberAlreadyInUse = false;

                IPEndPoint EPdummy = new IPEndPoint(in_IPAdresse, in_i32_PortNummer);

                if (this.priv_ServerSocketConnections == null)
                    this.priv_ServerSocketConnections = new System.Collections.ArrayList();

                // Locking the list object itself is how SendVerbindungSchliessen, the addressed
                // NachrichtSenden and OnDataReceived guard this list as well.
                lock (this.priv_ServerSocketConnections)
                {
                    foreach (System.Net.Sockets.Socket SocketMitVerbindungDiesesPCsMitClient_EP_Neu in this.priv_ServerSocketConnections)
                    {
                        if (SocketMitVerbindungDiesesPCsMitClient_EP_Neu.RemoteEndPoint.ToString() == EPdummy.ToString())
                            IsPortNumberAlreadyInUse = true;
                    }
                }


                if (IsPortNumberAlreadyInUse == false)
                {
                    // Set only when a new connection is actually made.
                    priv_i32_AusgehendePortNummer = in_i32_PortNummer;

                    this.priv_AusgehendeVerbindungEndpoint = new System.Net.IPEndPoint(in_IPAdresse, in_i32_PortNummer);
                    this.priv_AusgehendeVerbindung = new System.Net.Sockets.Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    this.priv_AusgehendeVerbindung.Connect(this.priv_AusgehendeVerbindungEndpoint);
                    // The socket is added before its receive starts, so OnDataReceived can find
                    // and remove it if the connection is reset.
                    this.priv_ServerSocketConnections.Add(this.priv_AusgehendeVerbindung);
                    if (this.priv_ServerSocketConnections.Count == 0)
                    {
                        this.priv_evh_TCPPaketEmpfangen += this.Verbindung_priv_evh_TCPPaketEmpfangen;
                    }
                    // Starts the receive loop on the new socket. Its frames go through
                    // OnDataReceived and priv_EmpfangsReste the same way as frames from accepted
                    // clients.
                    this.AufDatenWarten(priv_AusgehendeVerbindung, priv_AusgehendeVerbindungEndpoint);
                }

                // Reached both after a new connect and when the end point was already connected.
                error = 0;
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                error = ex.ErrorCode;
                if (error == 10061 && error == 10064 && error == 10065 && error == 10050)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((String)null, this.GetType(), MethodBase.GetCurrentMethod(), ex);
                }
            }
            catch (System.Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((String)null, this.GetType(), MethodBase.GetCurrentMethod(), ex);
                error = 10093;
            }
            return error;
        }

        /// <summary>
        /// Closes the first outgoing socket whose remote IP matches in_IPAdresse, ignoring the
        /// port, and removes it from the list. It returns 0 whether or not a socket matched, the
        /// code of a SocketException, or 10093 on other exceptions. The 10093 case includes calls
        /// made before any outgoing connection exists, because lock on a null list throws.
        /// </summary>
        public long SendVerbindungSchliessen(IPAddress in_IPAdresse)
        {
            long error = 10014;
            try
            {
                lock (this.priv_ServerSocketConnections)
                {
                    foreach (System.Net.Sockets.Socket SocketMitVerbindungDiesesPCsMitClient_Alt in this.priv_ServerSocketConnections)
                    {
                        System.Net.EndPoint EP_Server = SocketMitVerbindungDiesesPCsMitClient_Alt.RemoteEndPoint;
                        int EPLängeIpPort = EP_Server.ToString().Length;
                        int EPLängeHinterIpAdrese = EP_Server.ToString().IndexOf(":");
                        string IngetoString = EP_Server.ToString().Remove(EPLängeHinterIpAdrese, EPLängeIpPort - EPLängeHinterIpAdrese);
                        System.Net.IPAddress IP_Client = System.Net.IPAddress.Parse(IngetoString);
                        if (IP_Client.ToString() == in_IPAdresse.ToString())
                        {
                            //ausgehende Verbindung zu Client löschen und schließen
                            this.priv_ServerSocketConnections.Remove(SocketMitVerbindungDiesesPCsMitClient_Alt);

                            // When the last outgoing socket is gone, the internal packet handler
                            // is detached.
                            if (this.priv_ServerSocketConnections.Count <= 0)
                                this.priv_evh_TCPPaketEmpfangen -= this.Verbindung_priv_evh_TCPPaketEmpfangen;


                            SocketMitVerbindungDiesesPCsMitClient_Alt.Close();

                            // The break is required: the list was just changed inside the foreach,
                            // and continuing the enumeration would throw
                            // InvalidOperationException.
                            break;
                        }
                    }
                }

                error = 0;
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                error = ex.ErrorCode;
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(ex.ErrorCode.ToString(), this.GetType(), MethodBase.GetCurrentMethod(), ex);
            }
            catch (System.Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((String)null, this.GetType(), MethodBase.GetCurrentMethod(), ex);
                error = 10093;
            }
            return error;
        }

        /// <summary>
        /// Starts listening on in_i32_PortNummer on all local IPv4 addresses with a backlog of 10
        /// and posts the first asynchronous accept. It replaces the client list with a new
        /// synchronized one and subscribes the internal handlers that unpack packets and drop
        /// disconnected clients. It returns 0 on success, the SocketException code on failure (for
        /// example 10048 when the port is taken), or 10093 on other exceptions.
        /// </summary>
        public long ListenVerbindungÖffnen(int in_i32_PortNummer)
        {
            long error = 10014;
            try
            {

                // Any previous client list is replaced, not merged, so sockets still in it are no
                // longer tracked by this instance.
                this.priv_ClientSocketConnections = System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList());

                this.priv_evh_TCPPaketEmpfangen += this.Verbindung_priv_evh_TCPPaketEmpfangen;

                // This subscriber removes a client from the list whenever a disconnect is raised
                // for its end point.
                this.evh_VerbindungGetrennt += this.Verbindung_evh_VerbindungGetrennt;


                priv_i32_EingehendePortNummer = in_i32_PortNummer;
                this.priv_EingehendeVerbindungEndpoint = new System.Net.IPEndPoint(System.Net.IPAddress.Any, in_i32_PortNummer);
                priv_EingehendeVerbindung = new System.Net.Sockets.Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                priv_EingehendeVerbindung.Bind(priv_EingehendeVerbindungEndpoint);
                // Up to 10 pending connections wait in the backlog while BeiClientVerbindung
                // handles accepts one after another.
                priv_EingehendeVerbindung.Listen(10);
                // The listener socket travels as AsyncState, so BeiClientVerbindung can call
                // EndAccept on it.
                priv_EingehendeVerbindung.BeginAccept(new AsyncCallback(this.BeiClientVerbindung), priv_EingehendeVerbindung);
                if (this.priv_b_EchoToLoopBack == true)
                {
                    // Connects to this instance's own listener. That connection is accepted like
                    // any client, so its server end also ends up in priv_ClientSocketConnections.
                    this.priv_LoopbackEndpoint = new IPEndPoint(IPAddress.Loopback, in_i32_PortNummer);
                    this.priv_LoopbackVerbindung = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    this.priv_LoopbackVerbindung.Connect(this.priv_LoopbackEndpoint);
                }
                error = 0;
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(ex.ErrorCode.ToString(), this.GetType(), MethodBase.GetCurrentMethod(), ex);
                error = ex.ErrorCode;
            }
            catch (System.Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((String)null, this.GetType(), MethodBase.GetCurrentMethod(), ex);
                error = 10093;
            }
            return error;
        }
        /// <summary>
        /// Removes accepted client sockets whose remote end point text equals the reported one,
        /// without closing them. It runs synchronously on the thread that raised
        /// evh_VerbindungGetrennt.
        /// </summary>
        private void Verbindung_evh_VerbindungGetrennt(object sender, VerbindungEventArgs e)
        {
            System.Net.EndPoint Ep = e.EndPoint;
            for (int i = 0; i < this.priv_ClientSocketConnections.Count; i++)
            {
                if (priv_ClientSocketConnections != null)
                {
                    System.Net.Sockets.Socket SocketMitVerbindungDiesesPCsMitClient_Alt = (System.Net.Sockets.Socket)this.priv_ClientSocketConnections[i];
                    if (SocketMitVerbindungDiesesPCsMitClient_Alt.RemoteEndPoint.ToString() == Ep.ToString())
                        this.priv_ClientSocketConnections.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Frames in_b_NutzDaten like the other send paths, then writes the frame to the stream in
        /// chunks of at most 502 frame bytes. Each chunk has a 10-byte header in front: the Int16
        /// block number in bytes 0-1 and the UTC send time as Int64 in bytes 2-9. A 1100-byte frame
        /// goes out as blocks 0, 1 and 2 with 502, 502 and 96 frame bytes, that is writes of 512,
        /// 512 and 106 bytes. The return value stays 0 on every path; failures are only logged.
        /// </summary>
        public int DatenByteÜberStreamSenden(NetworkStream in_NetworkStreamZumServer, byte[] in_b_NutzDaten)
        {
            int returnvalue = 0;
            // This value also shrinks to the size of the final block, which is why it is a local
            // that starts fresh on each call.
            int SendeBlockGrößeMax = 502;

            try
            {
                DateTime ZeitpunktDesSendens = DateTime.Now.ToUniversalTime();
                long ZeitpunktDesSendens_Long = ZeitpunktDesSendens.ToBinary();
                byte[] arr_ZeitpunktDesSendens = BitConverter.GetBytes(ZeitpunktDesSendens_Long);
                byte[] arr_HaupptDaten = ByteZumSendenVorbereiten(in_b_NutzDaten, priv_bArr_StartFlag, priv_bArr_EndFlag, priv_ts_ZeitOffsetZumZeitNormal);

                bool IsSendeBlockLast = false;
                Int16 SendeBlockNr = 0;

                while (true)
                {

                    // Block numbers start at 0 and grow by one, so while blocks are full, block n
                    // starts at n * 502.
                    long SendeBlockStart = SendeBlockNr * SendeBlockGrößeMax;

                    // When the rest fits in one block, this block is the last. If the frame length
                    // is an exact multiple of 502, for example 1004, the rest after two full
                    // blocks is 0, so a third block holding only the 10-byte header is written.
                    if (SendeBlockGrößeMax > arr_HaupptDaten.Length - SendeBlockStart)
                    {
                        SendeBlockGrößeMax = (int)(arr_HaupptDaten.Length - SendeBlockStart);
                        IsSendeBlockLast = true;
                    }

                    // The first 10 bytes are left free for the block number and the send time,
                    // which are copied in below.
                    byte[] arr_ByteZuSenden = new byte[SendeBlockGrößeMax + 10];
                    Array.Copy(arr_HaupptDaten, SendeBlockStart, arr_ByteZuSenden, 10, arr_ByteZuSenden.Length - 10);


                    byte[] arr_SendeBlockNr = BitConverter.GetBytes(SendeBlockNr);
                    Array.Copy(arr_SendeBlockNr, 0, arr_ByteZuSenden, 0, arr_SendeBlockNr.Length);
                    Array.Copy(arr_ZeitpunktDesSendens, 0, arr_ByteZuSenden, 2, arr_ZeitpunktDesSendens.Length);

                    // NetworkStream.Write blocks until the chunk is handed to the socket. A
                    // failure throws IOException, which the general catch logs.
                    in_NetworkStreamZumServer.Write(arr_ByteZuSenden, 0, arr_ByteZuSenden.Length);


                    if (IsSendeBlockLast == true)
                    {
                        return returnvalue;
                    }

                    SendeBlockNr += 1;
                }
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(ex.ErrorCode.ToString(), this.GetType(), MethodBase.GetCurrentMethod(), ex);
            }
            catch (System.Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((String)null, this.GetType(), MethodBase.GetCurrentMethod(), ex);
            }
            return returnvalue;
        }

        /// <summary>
        /// Stops accepting new connections, closes the already accepted client sockets and empties
        /// the client list.
        /// </summary>
        public long ListenVerbindungSchliessen()
        {
            // Returns 0 on success. Before any ListenVerbindungÖffnen call the listener field is
            // null, so the Close call throws and 10093 is returned.
            long error = 10014;
            try
            {
                this.priv_evh_TCPPaketEmpfangen -= this.Verbindung_priv_evh_TCPPaketEmpfangen;
                // evh_VerbindungGetrennt is still raised for outside subscribers; only the
                // internal client-list cleanup is detached.
                this.evh_VerbindungGetrennt -= this.Verbindung_evh_VerbindungGetrennt;
                // BeiClientVerbindung treats an ObjectDisposedException from EndAccept or
                // BeginAccept as the end of the accept chain.
                this.priv_EingehendeVerbindung.Close();
                // ToArray takes a snapshot, so the enumeration is not disturbed if callbacks
                // change the list while the sockets are being closed.
                foreach (System.Net.Sockets.Socket SocketMitVerbindungDiesesPCsMitClient_Alt in this.priv_ClientSocketConnections.ToArray())
                {
                    SocketMitVerbindungDiesesPCsMitClient_Alt.Close();
                }

                this.priv_ClientSocketConnections = System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList());
                error = 0;
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(ex.ErrorCode.ToString(), this.GetType(), MethodBase.GetCurrentMethod(), ex);
                error = ex.ErrorCode;
            }
            catch (System.Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((String)null, this.GetType(), MethodBase.GetCurrentMethod(), ex);
                error = 10093;
            }
            return error;
        }


        /// <summary>
        /// Accept callback. It takes the new socket, runs a DNS lookup on its address, adds it to
        /// priv_ClientSocketConnections, raises evh_VerbindungHergestellt and starts its receive
        /// loop, and only then posts the next accept. Because the next BeginAccept comes last,
        /// clients are accepted one after another, and the lookup and the handler delay further
        /// accepts.
        /// </summary>
        private void BeiClientVerbindung(System.IAsyncResult in_IAsyncResult)
        {
            Socket JeweiligesEingehendeVerbindung = in_IAsyncResult.AsyncState as Socket;
            Socket Jeweiligesc;
            try
            {
                Jeweiligesc = JeweiligesEingehendeVerbindung.EndAccept(in_IAsyncResult);
            }
            catch (ObjectDisposedException)
            {
                //Wird der Listener geschlossen, endet EndAccept mit einer Exception: dann wird keine Verbindung mehr angenommen
                return;
            }
            EndPoint EpJeweilsReomote = Jeweiligesc.RemoteEndPoint;
            int EPLängeIpPort = EpJeweilsReomote.ToString().Length;
            int EPLängeHinterIpAdrese = EpJeweilsReomote.ToString().IndexOf(":");
            string IngetoString = EpJeweilsReomote.ToString().Remove(EPLängeHinterIpAdrese, EPLängeIpPort - EPLängeHinterIpAdrese);
            try
            {
                // The host entry is not kept. A failed lookup does not stop the client from being
                // accepted: a SocketException is logged and any other exception is ignored.
                System.Net.Dns.GetHostEntry(IngetoString);
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                int lngErrEingeh = ex.ErrorCode;
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(lngErrEingeh.ToString(), this.GetType(), MethodBase.GetCurrentMethod(), ex, false);
            }
            catch (System.Exception)
            {
            }

            bool lockTaken = false;
            try
            {
                // The Monitor.Enter overload with lockTaken, together with the finally block,
                // releases the lock only if it was taken. Locking the list instance keeps this Add
                // from interleaving with the foreach loop in OnDataReceived, which locks the same
                // object.
                Monitor.Enter(this.priv_ClientSocketConnections, ref lockTaken);
                this.priv_ClientSocketConnections.Add(Jeweiligesc);
            }
            finally
            {
                if (lockTaken) Monitor.Exit(this.priv_ClientSocketConnections);
            }

            if (this.priv_VerbindungHergestelltHandler != null)
            {
                // Connect time is UTC plus the configured offset, the same basis used for frame
                // send times.
                DateTime ZeitpunktDerVerbindung = DateTime.Now.ToUniversalTime() + this.ZeitOffsetZumZeitNormal;
                this.priv_VerbindungHergestelltHandler(this, new VerbindungEventArgs(EpJeweilsReomote, ZeitpunktDerVerbindung));
            }

            // Starts the receive loop for the new client before the next accept is posted.
            this.AufDatenWarten(Jeweiligesc, EpJeweilsReomote);
            try
            {
                // Re-arms accept on the listener field, which ListenVerbindungSchliessen may have
                // closed in the meantime; the ObjectDisposedException from that case is ignored.
                this.priv_EingehendeVerbindung.BeginAccept(new AsyncCallback(this.BeiClientVerbindung), priv_EingehendeVerbindung);
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>
        /// Receive callback. It unpacks and reports every frame completed by this read, then always
        /// starts the next receive in the finally block. On a connection reset or a close by the
        /// peer it drops the socket and raises evh_VerbindungGetrennt.
        /// </summary>
        void OnDataReceived(IAsyncResult in_IAsyncResult)
        {
            // theSockId is the SocketPacket that AufDatenWarten created for this receive, so each
            // receive has its own buffer.
            SocketPacket theSockId = (SocketPacket)in_IAsyncResult.AsyncState;
            try
            {
                if (theSockId.AktuelleTCPSocketVerbindung != null)
                {
                    // A result of 0 means the peer closed the connection. It is reported like a
                    // connection reset, and the receive is not re-armed.
                    int iRx = theSockId.AktuelleTCPSocketVerbindung.EndReceive(in_IAsyncResult);
                    if (iRx == 0)
                    {
                        throw new SocketException((int)SocketError.ConnectionReset);
                    }
                    try
                    {
                        // Trimming the 131072-byte buffer to iRx keeps VollständigeRahmenEntnehmen
                        // from treating unused zero bytes as data; a 46-byte read becomes a
                        // 46-byte array.
                        if (iRx > 0)
                        {
                            //schneidet den Puffer bei der tatsächlich empfangenen Datengröße nochmals ab, sonst empfängt man unter umständen zu einsam
                            Array.Resize(ref theSockId.DatenPuffer, iRx);
                            try
                            {
                                // A frame may span several reads and one read may hold several
                                // frames: each complete frame is unpacked on its own.
                                foreach (byte[] arr_Rahmen in VollständigeRahmenEntnehmen(theSockId.AktuelleTCPSocketVerbindung, theSockId.DatenPuffer))
                                {
                                    // DatenAusByteExtrahieren reads from the packet's buffer, so
                                    // each complete frame is placed there in turn. RemoteEndPoint
                                    // and EmpfangsZeitpunkt stay the same for all frames of this
                                    // read.
                                    theSockId.DatenPuffer = arr_Rahmen;
                                    // Frames are still taken out of the stream and
                                    // priv_EmpfangsReste when no data handler is attached; they
                                    // are just not unpacked.
                                    if (priv_DatenEingegangenHandler != null)
                                    {
                                        DateTime out_ZeitpunktDesSendens;
                                        string out_str_MACAdresse;
                                        byte[] arr_OutputDaten = DatenAusByteExtrahieren(theSockId, out out_ZeitpunktDesSendens, out out_str_MACAdresse);
                                        if (arr_OutputDaten != null)
                                        {
                                            priv_DatenEingegangenHandler.BeginInvoke(this, new DatenEingegangeEventArgs(arr_OutputDaten, theSockId.RemoteEndPoint, out_str_MACAdresse, out_ZeitpunktDesSendens, theSockId.EmpfangsZeitpunkt), null, null);
                                        }
                                    }
                                }
                            }
                            catch (System.Net.Sockets.SocketException ex)
                            {
                                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(ex.ErrorCode.ToString(), this.GetType(), MethodBase.GetCurrentMethod(), ex);
                            }
                            catch (System.Exception ex)
                            {
                                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((String)null, this.GetType(), MethodBase.GetCurrentMethod(), ex);
                            }
                        }
                    }
                    catch (System.Net.Sockets.SocketException ex)
                    {
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(ex.ErrorCode.ToString(), this.GetType(), MethodBase.GetCurrentMethod(), ex);
                    }
                    catch (System.Exception ex)
                    {
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((String)null, this.GetType(), MethodBase.GetCurrentMethod(), ex);
                    }
                    finally
                    {
                        // Posts the next receive for the same socket and end point with a new
                        // SocketPacket and buffer, even when unpacking above failed and was
                        // logged.
                        this.AufDatenWarten(theSockId.AktuelleTCPSocketVerbindung, theSockId.RemoteEndPoint);
                    }
                }
            }
            catch (SocketException se)
            {
                byte[] arr_Exception = ByteArray.AusObjektErzeugen(se);
                System.Object se_neu = Serialisierung.ByteArray.ObjektErzeugen(arr_Exception);

                // Only a connection reset, including the one thrown for a zero-byte read, leads to
                // cleanup and the disconnect event. Other socket errors from EndReceive end the
                // loop for this socket without either.
                if (se.ErrorCode == Convert.ToInt32(System.Net.Sockets.SocketError.ConnectionReset))
                {
                    // Dropping this socket's leftover bytes keeps priv_EmpfangsReste from holding
                    // a closed socket and its buffer.
                    lock (this.priv_EmpfangsReste)
                    {
                        this.priv_EmpfangsReste.Remove(theSockId.AktuelleTCPSocketVerbindung);
                    }
                    // Only one list is searched: the client list whenever listening has been
                    // opened, and otherwise the outgoing list.
                    if (this.priv_ClientSocketConnections != null)
                    {
                        lock (this.priv_ClientSocketConnections)
                        {
                            try
                            {
                                foreach (System.Net.Sockets.Socket JeweilsInArraySokVer in this.priv_ClientSocketConnections)
                                {
                                    if (JeweilsInArraySokVer != null)
                                    {
                                        if (JeweilsInArraySokVer == theSockId.AktuelleTCPSocketVerbindung)
                                        {
                                            JeweilsInArraySokVer.Close();
                                            priv_ClientSocketConnections.Remove(JeweilsInArraySokVer);
                                            // The break is required because the list was changed
                                            // inside the foreach.
                                            break;
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((String)null, this.GetType(), MethodBase.GetCurrentMethod(), ex);
                            }
                        }
                    }
                    else if (this.priv_ServerSocketConnections != null)
                    {
                        lock (this.priv_ServerSocketConnections)
                        {
                            try
                            {
                                foreach (System.Net.Sockets.Socket JeweilsInArraySokVer in this.priv_ServerSocketConnections)
                                {
                                    if (JeweilsInArraySokVer != null)
                                    {
                                        if (JeweilsInArraySokVer == theSockId.AktuelleTCPSocketVerbindung)
                                        {
                                            JeweilsInArraySokVer.Close();
                                            priv_ServerSocketConnections.Remove(JeweilsInArraySokVer);
                                            break;
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((String)null, this.GetType(), MethodBase.GetCurrentMethod(), ex);
                            }
                        }
                    }

                    // Raised synchronously on this callback thread. The time passed is
                    // EmpfangsZeitpunkt, which is when this receive was posted, not when the reset
                    // was seen.
                    if (this.priv_VerbindungGetrenntHandler != null)
                    {
                        this.priv_VerbindungGetrenntHandler(this, new VerbindungEventArgs(theSockId.RemoteEndPoint, theSockId.EmpfangsZeitpunkt));
                    }
                }
            }

            catch (System.ObjectDisposedException)
            {
            }

            catch (System.Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((String)null, this.GetType(), MethodBase.GetCurrentMethod(), ex);
            }
        }


        /// <summary>
        /// Received bytes per connection that do not yet make up a complete frame.
        /// </summary>
        private Dictionary<Socket, byte[]> priv_EmpfangsReste = new Dictionary<Socket, byte[]>();

        /// <summary>
        /// Appends one read to the bytes left over from this connection and returns each complete
        /// frame in it. The frame length comes from the length field after the 12-character MAC;
        /// bytes before a start flag are dropped, an incomplete frame waits for the next read.
        /// </summary>
        private List<byte[]> VollständigeRahmenEntnehmen(Socket in_SocketVerbindung, byte[] in_arr_Gelesen)
        {
            List<byte[]> l_Rahmen = new List<byte[]>();
            // One lock over the dictionary covers lookup, update and removal, because receive
            // callbacks for different sockets can run at the same time.
            lock (this.priv_EmpfangsReste)
            {
                byte[] arr_Puffer;
                if (this.priv_EmpfangsReste.TryGetValue(in_SocketVerbindung, out arr_Puffer))
                {
                    // Leftover bytes come first, and the new read is appended after them.
                    Array.Resize(ref arr_Puffer, arr_Puffer.Length + in_arr_Gelesen.Length);
                    Array.Copy(in_arr_Gelesen, 0, arr_Puffer, arr_Puffer.Length - in_arr_Gelesen.Length, in_arr_Gelesen.Length);
                }
                else
                {
                    // Without leftovers the read array is used directly. Frames and the remainder
                    // are copied out below, so this array itself is not stored.
                    arr_Puffer = in_arr_Gelesen;
                }
                // The header before the payload is 4 flag bytes, 12 MAC bytes and the 8-byte
                // length, 24 bytes in all, so the length field sits at offset 16 of each frame.
                int i32_Kopf = priv_bArr_StartFlag.Length + 12 + 8;
                int i32_Anfang = 0;
                // Example: two 46-byte frames plus the first 10 bytes of a third arrive in one
                // 102-byte read. Frames are cut at offsets 0 and 46; at offset 92 only 10 bytes
                // remain, fewer than 24, so the scan stops and those 10 bytes are kept.
                while (arr_Puffer.Length - i32_Anfang >= i32_Kopf)
                {
                    // Total frame length = payload length + 24 header bytes + 8 time bytes + 4
                    // end-flag bytes; a payload length of 10 gives 46.
                    long i64_Länge = BitConverter.ToInt64(arr_Puffer, i32_Anfang + i32_Kopf - 8) + i32_Kopf + 8 + priv_bArr_EndFlag.Length;
                    // If the position is not on a start flag, or the length field leaves no room
                    // for a frame (a payload length of -12 or less), the scan moves on by one
                    // byte. This drops bytes until the next start flag.
                    if (BitConverter.ToInt32(arr_Puffer, i32_Anfang) != BitConverter.ToInt32(priv_bArr_StartFlag, 0) || i64_Länge <= i32_Kopf)
                    {
                        i32_Anfang++;
                        continue;
                    }
                    // An incomplete frame stops the scan. It stays in the remainder and is tried
                    // again once the next read is appended.
                    if (i64_Länge > arr_Puffer.Length - i32_Anfang)
                    {
                        break;
                    }
                    byte[] arr_Rahmen = new byte[i64_Länge];
                    Array.Copy(arr_Puffer, i32_Anfang, arr_Rahmen, 0, arr_Rahmen.Length);
                    l_Rahmen.Add(arr_Rahmen);
                    i32_Anfang += arr_Rahmen.Length;
                }
                // Bytes from i32_Anfang onward, whether part of a frame or not yet scanned, are
                // kept for this socket. When nothing is left, the socket's entry is removed.
                if (i32_Anfang < arr_Puffer.Length)
                {
                    byte[] arr_Rest = new byte[arr_Puffer.Length - i32_Anfang];
                    Array.Copy(arr_Puffer, i32_Anfang, arr_Rest, 0, arr_Rest.Length);
                    this.priv_EmpfangsReste[in_SocketVerbindung] = arr_Rest;
                }
                else
                {
                    this.priv_EmpfangsReste.Remove(in_SocketVerbindung);
                }
            }
            return l_Rahmen;
        }

        /// <summary>
        /// A single AsyncCallback to OnDataReceived, created on first use and shared by every
        /// receive on every socket.
        /// </summary>
        AsyncCallback priv_AsyncWorkerCallback;

        /// <summary>
        /// Posts one asynchronous receive of up to 131072 bytes on the socket, using a new
        /// SocketPacket whose time stamp is taken now. OnDataReceived calls back in here after each
        /// read, which forms the per-socket receive loop. A SocketException 10053 while posting is
        /// reported as a disconnect with plain UTC time; other errors are logged and end the loop
        /// for that socket.
        /// </summary>
        void AufDatenWarten(Socket in_SocketVerbindung, System.Net.EndPoint in_RemoteEndPoint)
        {
            try
            {
                if (priv_AsyncWorkerCallback == null)
                {
                    this.priv_AsyncWorkerCallback = new AsyncCallback(OnDataReceived);
                }
                // A new packet is needed for every receive, because OnDataReceived resizes
                // DatenPuffer and replaces it with single frames.
                SocketPacket theSocPkt = new SocketPacket(in_SocketVerbindung, in_RemoteEndPoint, priv_ts_ZeitOffsetZumZeitNormal);

                in_SocketVerbindung.BeginReceive(theSocPkt.DatenPuffer, 0, theSocPkt.DatenPuffer.Length, SocketFlags.None, priv_AsyncWorkerCallback, theSocPkt);
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                if (ex.ErrorCode == 10053)
                {
                    if (this.priv_VerbindungGetrenntHandler != null)
                    {
                        this.priv_VerbindungGetrenntHandler(this, new VerbindungEventArgs(in_SocketVerbindung.RemoteEndPoint, DateTime.UtcNow));
                    }
                }
                else
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(ex.ErrorCode.ToString(), this.GetType(), MethodBase.GetCurrentMethod(), ex);
                }
            }
            catch (System.Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((String)null, this.GetType(), MethodBase.GetCurrentMethod(), ex);
            }
        }



        /// <summary>
        /// Sends one framed message to the first accepted client whose remote IP equals
        /// in_IPAdresse, then to the loopback echo socket if that is enabled. The send result only
        /// decides whether that client is dropped: 10054 (connection reset) removes it from the
        /// list without closing it. It returns 0 unless an exception escapes: the SocketException
        /// code, or 995 for others, such as when listening was never opened and the client list is
        /// null.
        /// </summary>
        public long NachrichtAnClientSenden(byte[] in_arr_ByteZuSenden, IPAddress in_IPAdresse)
        {
            long error = 10014;
            try
            {
                ByteZumSendenVorbereiten(in_arr_ByteZuSenden, priv_bArr_StartFlag, priv_bArr_EndFlag, priv_ts_ZeitOffsetZumZeitNormal);
                for (int i = 0; i < this.priv_ClientSocketConnections.Count; i++)
                {
                    System.Net.Sockets.Socket SocketMitVerbindungDiesesPCsMitClient_Alt = (System.Net.Sockets.Socket)this.priv_ClientSocketConnections[i];

                    // Remove with one argument drops everything from the first colon on, leaving
                    // the IPv4 address without the port.
                    IPAddress IPAdr = System.Net.IPAddress.Parse(SocketMitVerbindungDiesesPCsMitClient_Alt.RemoteEndPoint.ToString().Remove(SocketMitVerbindungDiesesPCsMitClient_Alt.RemoteEndPoint.ToString().IndexOf(":")));
                    if (object.Equals(IPAdr, in_IPAdresse))
                    {
                        int hh = 0;
                        hh = this.BytesÜberSocketVerbindungVersenden(SocketMitVerbindungDiesesPCsMitClient_Alt, in_arr_ByteZuSenden);
                        // hh == 0 || hh != 10054 holds for every value except 10054, so any other
                        // result, success or failure, ends the search after the first matching
                        // client.
                        if (hh == 0 || hh != 10054)
                        {
                            break;
                        }
                        else
                        {
                            this.priv_ClientSocketConnections.Remove(this.priv_ClientSocketConnections[i]);
                            i -= 1;
                            break;
                        }
                    }
                }
                if (this.priv_b_EchoToLoopBack == true)
                {
                    this.BytesÜberSocketVerbindungVersenden(priv_LoopbackVerbindung, in_arr_ByteZuSenden);
                }
                error = 0;
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                error = ex.ErrorCode;
            }
            catch (System.Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((String)null, this.GetType(), MethodBase.GetCurrentMethod(), ex);
                error = 995;
            }
            return error;
        }

        /// <summary>
        /// Sends one framed message to every accepted client in list order, then to the loopback
        /// echo socket if that is enabled. It returns 0 unless an exception escapes the outer
        /// block, because the per-client and loopback error codes are set back to 0 at the end.
        /// </summary>
        public long NachrichtAnAlleClientsSenden(byte[] in_arr_ByteZuSenden)
        {
            long error = 10014;
            try
            {
                ByteZumSendenVorbereiten(in_arr_ByteZuSenden, priv_bArr_StartFlag, priv_bArr_EndFlag, priv_ts_ZeitOffsetZumZeitNormal);
                for (int i = 0; i < this.priv_ClientSocketConnections.Count; i++)
                {
                    try
                    {
                        System.Net.Sockets.Socket SocketMitVerbindungDiesesPCsMitClient_Alt = (System.Net.Sockets.Socket)this.priv_ClientSocketConnections[i];
                        // The returned code is not checked here.
                        // BytesÜberSocketVerbindungVersenden turns its own failures into return
                        // codes, so the catch blocks below only see exceptions that escape it.
                        this.BytesÜberSocketVerbindungVersenden(SocketMitVerbindungDiesesPCsMitClient_Alt, in_arr_ByteZuSenden);
                        error = 0;
                    }
                    catch (System.Net.Sockets.SocketException ex)
                    {
                        // The socket is closed and removed only when a SocketException reaches
                        // this catch.
                        Socket SocketSrv = (Socket)this.priv_ClientSocketConnections[i];
                        SocketSrv.Close();
                        // After RemoveAt, i -= 1 makes the loop's i++ land on the element that
                        // moved into slot i, so no client is skipped.
                        priv_ClientSocketConnections.RemoveAt(i);
                        i -= 1;
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(ex.ErrorCode.ToString(), this.GetType(), MethodBase.GetCurrentMethod(), ex);
                        error = ex.ErrorCode;
                    }
                    catch (System.Exception ex)
                    {
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((String)null, this.GetType(), MethodBase.GetCurrentMethod(), ex);
                        error = 995;
                    }
                }
                if (this.priv_b_EchoToLoopBack == true)
                {
                    try
                    {
                        this.BytesÜberSocketVerbindungVersenden(priv_LoopbackVerbindung, in_arr_ByteZuSenden);
                    }
                    catch (System.Net.Sockets.SocketException ex)
                    {
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(ex.ErrorCode.ToString(), this.GetType(), MethodBase.GetCurrentMethod(), ex);
                        error = ex.ErrorCode;
                    }
                    catch (System.Exception ex)
                    {
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((String)null, this.GetType(), MethodBase.GetCurrentMethod(), ex);
                        error = 995;
                    }
                }
                error = 0;
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(ex.ErrorCode.ToString(), this.GetType(), MethodBase.GetCurrentMethod(), ex);
                error = ex.ErrorCode;
            }
            catch (System.Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((String)null, this.GetType(), MethodBase.GetCurrentMethod(), ex);
                error = 995;
            }
            return error;
        }

        /// <summary>
        /// Sends one framed message to the loopback echo socket if that is enabled, then to every
        /// outgoing socket in list order, without taking the list lock. It returns the code of the
        /// last send (0 on success), or -1 if nothing was sent. Exceptions, such as the outgoing
        /// list not existing yet, are logged and leave the last code in place.
        /// </summary>
        public int NachrichtSenden(byte[] in_arr_ByteZuSenden)
        {
            int returnval = -1;
            try
            {
                if (this.priv_b_EchoToLoopBack == true)
                {
                    returnval = this.BytesÜberSocketVerbindungVersenden(priv_LoopbackVerbindung, in_arr_ByteZuSenden);
                }
                foreach (System.Net.Sockets.Socket JeweilsInArraySokVer in this.priv_ServerSocketConnections)
                {
                    returnval = this.BytesÜberSocketVerbindungVersenden(JeweilsInArraySokVer, in_arr_ByteZuSenden);
                }
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(ex.ErrorCode.ToString(), this.GetType(), MethodBase.GetCurrentMethod(), ex);
            }
            catch (System.Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((String)null, this.GetType(), MethodBase.GetCurrentMethod(), ex);
            }

            return returnval;
        }

        /// <summary>
        /// Works like the overload without an address, but holds the list lock and sends only to
        /// outgoing sockets whose remote IP equals in_IPAdresse, ignoring the port. Every matching
        /// socket gets the message, and the last result is returned. The loopback echo is sent
        /// whether or not any socket matches.
        /// </summary>
        public int NachrichtSenden(byte[] in_arr_ByteZuSenden, System.Net.IPAddress in_IPAdresse)
        {
            int returnval = -1;
            try
            {
                // Holding the lock for all sends keeps SendVerbindungÖffnen and
                // SendVerbindungSchliessen, which take the same lock, from changing the list
                // meanwhile. Those calls wait while the blocking sends run.
                lock (this.priv_ServerSocketConnections)
                {
                    if (this.priv_b_EchoToLoopBack == true)
                    {
                        returnval = this.BytesÜberSocketVerbindungVersenden(priv_LoopbackVerbindung, in_arr_ByteZuSenden);
                    }
                    foreach (System.Net.Sockets.Socket JeweilsInArraySokVer in this.priv_ServerSocketConnections)
                    {
                        System.Net.EndPoint EP_Server = JeweilsInArraySokVer.RemoteEndPoint;
                        int EPLängeIpPort = EP_Server.ToString().Length;
                        int EPLängeHinterIpAdrese = EP_Server.ToString().IndexOf(":");
                        // Cuts the end point text at the colon before the port, leaving the IPv4
                        // address for the comparison.
                        string IngetoString = EP_Server.ToString().Remove(EPLängeHinterIpAdrese, EPLängeIpPort - EPLängeHinterIpAdrese);
                        System.Net.IPAddress IP_Client = System.Net.IPAddress.Parse(IngetoString);
                        if (IP_Client.ToString() == in_IPAdresse.ToString())
                        {
                            returnval = this.BytesÜberSocketVerbindungVersenden(JeweilsInArraySokVer, in_arr_ByteZuSenden);
                        }
                    }
                }
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(ex.ErrorCode.ToString(), this.GetType(), MethodBase.GetCurrentMethod(), ex);
            }
            catch (System.InvalidOperationException ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((String)null, this.GetType(), MethodBase.GetCurrentMethod(), ex);
            }
            catch (System.Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((String)null, this.GetType(), MethodBase.GetCurrentMethod(), ex);
            }
            return returnval;
        }

        #endregion Subs

        private System.Collections.ArrayList priv_NachrichtenSendePuffer = new System.Collections.ArrayList();

        /// <summary>
        /// Frames and sends one message with a blocking Send. Because the out-SocketError overload
        /// is used, socket errors show up in socketError instead of throwing. Returns 0 when Send
        /// reports success, else the socketError code (e.g. 10054 on a reset connection), the error
        /// code on a SocketException, 10045 on InvalidOperationException, and 995 on any other
        /// exception.
        /// </summary>
        private int BytesÜberSocketVerbindungVersenden(System.Net.Sockets.Socket in_SocketVerbindung, byte[] in_arr_ByteZuSenden)
        {
            int returnval = 10093;
            try
            {
                DateTime ZeitpunktDesSendens = DateTime.Now.ToUniversalTime();
                long ZeitpunktDesSendens_Long = ZeitpunktDesSendens.ToBinary();
                byte[] arr_ZeitpunktDesSendens = BitConverter.GetBytes(ZeitpunktDesSendens_Long);
                byte[] arr_HaupptDaten = ByteZumSendenVorbereiten(in_arr_ByteZuSenden, priv_bArr_StartFlag, priv_bArr_EndFlag, priv_ts_ZeitOffsetZumZeitNormal);

                SocketError socketError = System.Net.Sockets.SocketError.Fault;
                // Blocking Send of the whole frame; the return value is the number of bytes the
                // socket accepted.
                returnval = in_SocketVerbindung.Send(arr_HaupptDaten, 0, arr_HaupptDaten.Length, SocketFlags.None, out socketError);
                //send() und Fehlermeldung stehen unter https://msdn.microsoft.com/de-de/library/bw8a17af(v=vs.110).aspx
                if ((int)returnval != arr_HaupptDaten.Length)
                {
                    // TCP sockets send to the network all the data they've received from the application
                    // and was verified by NAgle. The data can be sent partially (in case there are lower MTU links)
                    // and it should be resent in this case

                    // So this means that the other end reset the connection or went away.
                    if (socketError == SocketError.ConnectionAborted)
                    {
                        // trigger an event and inform client that the connection shut down.
                        if (this.priv_VerbindungGetrenntHandler != null)
                        {
                            // Raised synchronously on the sending thread. If listening is active,
                            // Verbindung_evh_VerbindungGetrennt then removes clients with that end
                            // point from priv_ClientSocketConnections.
                            this.priv_VerbindungGetrenntHandler(this, new VerbindungEventArgs(in_SocketVerbindung.RemoteEndPoint, DateTime.UtcNow));
                        }
                    }
                    // The log entry is written for any short send, whatever socketError holds.
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(string.Format("BytesÜberSocketVerbindungVersenden SocketError:{0}", socketError.ToString()), this.GetType(), MethodBase.GetCurrentMethod(), EventLogEntryType.Error);
                }
                // The byte count is replaced by the socket status, so callers cannot see how many
                // bytes went out.
                returnval = (int)socketError;
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                // 10053 is reported as a disconnect and not logged; every other code is logged. In
                // both cases the code is returned.
                if (ex.ErrorCode == 10053)
                {
                    // Die Software in Ihrem Host hat den Connect abgebrochen
                    if (this.priv_VerbindungGetrenntHandler != null)
                    {
                        this.priv_VerbindungGetrenntHandler(this, new VerbindungEventArgs(in_SocketVerbindung.RemoteEndPoint, DateTime.UtcNow));
                    }
                }
                else
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(ex.ErrorCode.ToString(), this.GetType(), MethodBase.GetCurrentMethod(), ex);
                }
                returnval = ex.ErrorCode;
            }
            catch (System.InvalidOperationException ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen("System.InvalidOperationException", this.GetType(), MethodBase.GetCurrentMethod(), ex);
                returnval = 10045;
            }
            catch (System.Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen((String)null, this.GetType(), MethodBase.GetCurrentMethod(), ex);
                returnval = 995;
            }
            return returnval;
        }

        #endregion
    }
}
