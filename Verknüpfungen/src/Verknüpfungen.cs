/*
 * Encrypts and decrypts byte arrays with Triple DES using a key and IV supplied by the caller, and
 * reads identity data from the calling assembly. Encryption and decryption mirror each other: each
 * builds a fresh provider, copies only as many key and IV bytes as the provider's default lengths
 * hold, and runs the data through a CryptoStream. Any exception becomes a null result instead of
 * propagating. Nothing is shared between calls.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.IO;
using System.Security.Cryptography;


namespace Verknüpfungen
{
    public class Verknüpfungen
    {
        public static System.Byte[] Verschlüsseln(System.Byte[] in_barr_ByteArrayZumVerschlüsseln, 
                                                  System.Byte[] in_Key,
                                                  System.Byte[] in_IV)
        {
            System.Byte[] barr_Rueckgabe = null;

            try
            {
                if(in_barr_ByteArrayZumVerschlüsseln != null &&
                    in_barr_ByteArrayZumVerschlüsseln.Length >= 0)
                {
                    System.IO.MemoryStream oStream = new System.IO.MemoryStream();
                    System.Security.Cryptography.TripleDESCryptoServiceProvider oCrypto = 
                                                new TripleDESCryptoServiceProvider();

                    System.Byte[] sKey = new System.Byte[oCrypto.Key.Length];
                    System.Byte[] sIV = new System.Byte[oCrypto.IV.Length];

                    // The default key is 24 bytes and the default IV is 8 bytes, so a 32-byte key
                    // contributes only its first 24 bytes. A key shorter than 24 bytes makes
                    // Array.Copy throw, and the catch turns that into null.
                    Array.Copy(in_Key, sKey, sKey.Length);
                    Array.Copy(in_IV, sIV, sIV.Length);

                    CryptoStream oEncryptStream = new CryptoStream(oStream,
                                oCrypto.CreateEncryptor(sKey, 
                                sIV), CryptoStreamMode.Write);

                    oEncryptStream.Write(in_barr_ByteArrayZumVerschlüsseln, 0,
                                in_barr_ByteArrayZumVerschlüsseln.Length);
                    // Pads and writes the last block, which must happen before ToArray or the
                    // output lacks its final block. With the provider's default PKCS7 padding, 10
                    // plaintext bytes become 16 ciphertext bytes.
                    oEncryptStream.FlushFinalBlock();

                    barr_Rueckgabe = oStream.ToArray();

                    oEncryptStream.Close();
                    oStream.Close();
                }
            }
            catch
            {
                barr_Rueckgabe = null;
            }

            return barr_Rueckgabe;
        }

        public static System.Byte[] Entschlüsseln(System.Byte[] in_barr_ZuEntschlüsseln,
                                                  System.Byte[] in_Key,
                                                  System.Byte[] in_IV)
        {
            System.Byte[] barr_Rueckgabe = null;

            try
            {
                if(in_barr_ZuEntschlüsseln != null && 
                    in_barr_ZuEntschlüsseln.Length >= 0)
                {
                    System.IO.MemoryStream oStream = new 
                            System.IO.MemoryStream(in_barr_ZuEntschlüsseln);
                    System.Security.Cryptography.TripleDESCryptoServiceProvider oCrypto = 
                                                new TripleDESCryptoServiceProvider();

                    System.Byte[] sKey = new System.Byte[oCrypto.Key.Length];
                    System.Byte[] sIV = new System.Byte[oCrypto.IV.Length];

                    Array.Copy(in_Key, sKey, sKey.Length);
                    Array.Copy(in_IV, sIV, sIV.Length);

                    CryptoStream oEncryptStream = new CryptoStream(oStream,
                                oCrypto.CreateDecryptor(sKey, 
                                sIV), CryptoStreamMode.Read);

                    // Padding only adds bytes, so the ciphertext length is an upper bound for the
                    // plaintext.
                    barr_Rueckgabe = new System.Byte[in_barr_ZuEntschlüsseln.Length];
                    int i32_Gelesen = oEncryptStream.Read(barr_Rueckgabe, 0,
                                barr_Rueckgabe.Length);
                    // Trims the buffer to the count actually read, so 16 ciphertext bytes holding
                    // 10 plaintext bytes give a 10-byte result.
                    Array.Resize(ref barr_Rueckgabe, i32_Gelesen);

                    oEncryptStream.Close();
                    oStream.Close();
                }
            }
            catch
            {
                // A wrong key or IV, or damaged padding, raises an exception during the read,
                // which is reported here as null.
                barr_Rueckgabe = null;
            }

            return barr_Rueckgabe;
        }


        public static string ProgrammGUID
        {
            get
            {
                string s_Rueckgabe = null;

                try
                {
                    // This is the assembly whose code invoked the getter, not necessarily the one
                    // containing this class.
                    Assembly oTmpAssembly = Assembly.GetCallingAssembly();

                    foreach(Attribute oAttr in oTmpAssembly.GetCustomAttributes(true))
                    {
                        // If several GuidAttribute instances are present, the last one found wins.
                        // If there is none, the result stays null.
                        if(oAttr is GuidAttribute)
                        {
                            s_Rueckgabe = ((GuidAttribute)oAttr).Value.ToString();
                        }
                    }
                }
                catch 
                { 
                }

                return s_Rueckgabe;
            }
        }

        public static string ProgrammName
        {
            get
            {
                string s_Rueckgabe = null;

                try
                {
                    Assembly oTmpAssembly = Assembly.GetCallingAssembly();
                    // Returns the full display name, which includes version, culture and public
                    // key token alongside the simple name.
                    s_Rueckgabe = oTmpAssembly.FullName;
                }
                catch 
                { 
                }

                return s_Rueckgabe;
            }
        }
    }
}
