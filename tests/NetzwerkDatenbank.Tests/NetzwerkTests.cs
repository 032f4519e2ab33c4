/*
 * Tests the TCP connection class over loopback. In the first test a server and two clients
 * connect, exchange serialized NetzwerkObjekt messages through events, and disconnect. The other
 * tests send hand-built frames from a raw socket. They check that a frame split over two reads
 * arrives whole and that two frames sent in one write both arrive. The events fire on other
 * threads, so results are handed over through ManualResetEventSlim and BlockingCollection, each
 * waited on for at most 5000 ms.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using NetzwerkVerbindungShared;
using Serialisierung;
using Xunit;
using Netzwerk = StandardTCPSocketVerbindung.StandardTCPSocketVerbindung;

namespace NetzwerkDatenbank.Tests
{
    public class NetzwerkTests
    {
        /// <summary>
        /// Binding to port 0 makes the OS assign a free port; the listener is stopped again so the
        /// test can open that port itself.
        /// </summary>
        private static int FreierPort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// Wraps the payload with fixed credentials and the given command, then serializes the
        /// whole object to bytes.
        /// </summary>
        private static byte[] Senden(NetzwerkKommandos kommando, object nutzObjekt)
        {
            return ByteArray.AusObjektErzeugen(new NetzwerkObjekt(new Authentifizierung("Nutzer", "Geheim"), kommando, nutzObjekt));
        }

        [Fact]
        public void ClientUndServer_VerbindenSich_TauschenObjekteAus_UndTrennenSich()
        {
            int port = FreierPort();
            Netzwerk server = new Netzwerk(), client = new Netzwerk(), client2 = new Netzwerk();
            ManualResetEventSlim amServer = new ManualResetEventSlim(), amClient = new ManualResetEventSlim(), antwortDa = new ManualResetEventSlim(),
                clientGetrennt = new ManualResetEventSlim(), client2Getrennt = new ManualResetEventSlim();
            NetzwerkObjekt anfrage = null, antwort = null;
            server.evh_VerbindungHergestellt += (s, e) => amServer.Set();
            server.evh_VerbindungGetrennt += (s, e) => clientGetrennt.Set();
            server.evh_NetzwerkDatenAngekommen += (s, e) =>
            {
                anfrage = e.NetzwerkDatenObjekt;
                // Replies to the sender's remote address with the payload true, which releases the
                // client's wait.
                server.ByteArrayÜberNetzwerkSenden(Senden(NetzwerkKommandos.Authentifizieren_Antwort, true), e.EntfernteIPAdresse);
            };
            client.evh_VerbindungHergestellt += (s, e) => amClient.Set();
            client.evh_NetzwerkDatenAngekommen += (s, e) => { antwort = e.NetzwerkDatenObjekt; antwortDa.Set(); };
            client2.evh_VerbindungGetrennt += (s, e) => client2Getrennt.Set();

            Assert.Equal(0, server.VerbindungÖffnen(port));
            Assert.Equal(0, client.VerbindungZumServerHerstellen(IPAddress.Loopback, port));
            // Both sides must report the connection before anything is sent.
            Assert.True(amServer.Wait(5000) && amClient.Wait(5000));

            client.ByteArrayZumServerSenden(Senden(NetzwerkKommandos.Authentifizieren_Anfragen, new object[] { "Kanal", 1.5 }));
            Assert.True(antwortDa.Wait(5000));
            Assert.Equal("Nutzer", anfrage.Authentifizierung.BenutzerName);
            // The password is sent as plain text and received as its HashErzeugen value.
            Assert.Equal(MD5Kryptographie.MD5.HashErzeugen("Geheim"), anfrage.Authentifizierung.Passwort);
            Assert.Equal(NetzwerkKommandos.Authentifizieren_Anfragen, anfrage.Kommando);
            Assert.Equal(new object[] { "Kanal", 1.5 }, anfrage.NutzObjekt);
            Assert.Equal(NetzwerkKommandos.Authentifizieren_Antwort, antwort.Kommando);
            Assert.Equal(true, antwort.NutzObjekt);

            Assert.Equal(0, client.VerbindungZumServerBeenden(IPAddress.Loopback));
            Assert.True(clientGetrennt.Wait(5000));

            // Reset so that the wait below is released only by client2's connect.
            amServer.Reset();
            Assert.Equal(0, client2.VerbindungZumServerHerstellen(IPAddress.Loopback, port));
            Assert.True(amServer.Wait(5000));
            // Closing the server must disconnect client2, and afterwards a new client cannot
            // connect to that port, which gives a nonzero result.
            Assert.Equal(0, server.VerbindungSchliessen());
            Assert.True(client2Getrennt.Wait(5000));
            Assert.NotEqual(0, new Netzwerk().VerbindungZumServerHerstellen(IPAddress.Loopback, port));
        }

        // Ein Rahmen wie ihn 021 sendet: Start, MAC, Länge, Nutzdaten, Sendezeit, Ende
        private static byte[] Rahmen(string text)
        {
            // The payload is a serialized status answer that carries the text.
            byte[] nutz = Senden(NetzwerkKommandos.Status_Antwort, text);
            MemoryStream m = new MemoryStream();
            // Frame layout: four-byte start marker, 12 ASCII characters for the address, payload
            // length as an 8-byte long, the payload, send time as a DateTime.ToBinary long, and a
            // four-byte end marker.
            foreach (byte[] teil in new[] { new byte[] { 0x5A, 0xA5, 0x5A, 0xA5 }, Encoding.UTF8.GetBytes("FFFFFFFFFFFF"), BitConverter.GetBytes((long)nutz.Length),
                                            nutz, BitConverter.GetBytes(DateTime.UtcNow.ToBinary()), new byte[] { 0xA5, 0x5A, 0xA5, 0x5A } })
                m.Write(teil, 0, teil.Length);
            return m.ToArray();
        }

        private static string[] Empfangen(int anzahl, params byte[][] lesevorgänge)
        {
            int port = FreierPort();
            Netzwerk server = new Netzwerk();
            BlockingCollection<string> angekommen = new BlockingCollection<string>();
            // Each arriving object adds its string payload to the collection.
            server.evh_NetzwerkDatenAngekommen += (s, e) => angekommen.Add((string)e.NetzwerkDatenObjekt.NutzObjekt);
            server.VerbindungÖffnen(port);
            // NoDelay turns off Nagle's algorithm so each Send leaves at once, and the 200 ms
            // pause after each part lets the parts reach the server as separate reads.
            using (Socket roh = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp) { NoDelay = true })
            {
                roh.Connect(IPAddress.Loopback, port);
                foreach (byte[] teil in lesevorgänge)
                {
                    roh.Send(teil);
                    Thread.Sleep(200);
                }
                string text;
                // Takes up to anzahl texts, waiting at most 5000 ms for each; a missing text
                // becomes null and fails the comparison.
                string[] texte = Enumerable.Range(0, anzahl).Select(i => angekommen.TryTake(out text, 5000) ? text : null).ToArray();
                server.VerbindungSchliessen();
                // Sorted because the arrival order is not what these tests check.
                return texte.OrderBy(t => t).ToArray();
            }
        }

        [Fact]
        public void RahmenÜberZweiLesevorgänge_KommtGanzAn()
        {
            byte[] r = Rahmen("geteilt");
            // 4 marker bytes, 12 address bytes and 8 length bytes make 24, so the cut after 30
            // bytes falls six bytes into the payload.
            Assert.Equal(new[] { "geteilt" }, Empfangen(1, r.Take(30).ToArray(), r.Skip(30).ToArray()));
        }

        [Fact]
        public void ZweiRahmenInEinemLesevorgang_KommenBeideAn()
        {
            // Both frames go out in one Send, and the server must still deliver two texts.
            Assert.Equal(new[] { "erster", "zweiter" }, Empfangen(2, Rahmen("erster").Concat(Rahmen("zweiter")).ToArray()));
        }
    }
}
