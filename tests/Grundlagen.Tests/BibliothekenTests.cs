/*
 * Checks the helper libraries by their results: the MD5 helper against a fixed hyphenated text,
 * serialization by a round trip of a string list and by bytes that are no serialized object, and
 * the encrypt/decrypt pair by a round trip and by a too-short key.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Xunit;

namespace Grundlagen.Tests
{
    public class BibliothekenTests
    {
        [Fact]
        public void MD5_HashErzeugen_GibtDenMD5TextMitBindestrichen()
        {
            Assert.Equal("09-8F-6B-CD-46-21-D3-73-CA-DE-4E-83-26-27-B4-F6", MD5Kryptographie.MD5.HashErzeugen("test"));
        }

        [Fact]
        public void Serialisierung_ObjektZuBytesUndZurück()
        {
            List<string> Liste = new List<string> { "Kanal 1", "Kanal 2" };
            byte[] Bytes = Serialisierung.ByteArray.AusObjektErzeugen(Liste);
            // Assert.Equal on two lists compares them element by element, so the round trip must
            // keep contents and order; it need not return the same instance.
            Assert.Equal(Liste, (List<string>)Serialisierung.ByteArray.ObjektErzeugen(Bytes));
        }

        [Fact]
        public void Serialisierung_UngültigeBytes_GebenNull()
        {
            Assert.Null(Serialisierung.ByteArray.ObjektErzeugen(new byte[] { 1, 2, 3 }));
        }

        [Fact]
        public void Verknüpfungen_VerschlüsselnUndEntschlüsseln_GibtDieEingabeZurück()
        {
            // The key is 24 ASCII bytes and the IV 8; the too-short-key test below passes only 2
            // key bytes and expects null back, not an exception.
            byte[] Schlüssel = Encoding.ASCII.GetBytes("0123456789abcdefghijklmn");
            byte[] IV = Encoding.ASCII.GetBytes("ABCDEFGH");
            byte[] Klartext = Encoding.UTF8.GetBytes("Hallo Welt");

            byte[] Geheim = Verknüpfungen.Verknüpfungen.Verschlüsseln(Klartext, Schlüssel, IV);
            Assert.NotEqual(Klartext, Geheim);
            Assert.Equal(Klartext, Verknüpfungen.Verknüpfungen.Entschlüsseln(Geheim, Schlüssel, IV));
        }

        [Fact]
        public void Verknüpfungen_ZuKurzerSchlüssel_GibtNull()
        {
            Assert.Null(Verknüpfungen.Verknüpfungen.Verschlüsseln(new byte[] { 1 }, new byte[] { 1, 2 }, new byte[8]));
        }
    }
}
