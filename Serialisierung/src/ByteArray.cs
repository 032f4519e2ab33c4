using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection;
using FehlerBerichtErstattung;

namespace Serialisierung
{
    /// <summary>
    /// Klasse zur Erzeugung von ByteArrays aus einem Objekt
    /// </summary>
    public static class ByteArray
    {
        /// <summary>
        /// Erzeugt ein Objekt aus einem ByteArray
        /// </summary>
        /// <param name="in_ByteArray">ByteArray</param>
        /// <returns>Objekt</returns>
        public static object ObjektErzeugen(byte[] in_ByteArray)
        {
            object obj = null;
            // A null or invalid array throws inside this block, so the failure is reported, obj
            // stays null and the caller cannot tell it apart from a stored null.
            try
            {
                // The stream is rewound after writing because Write leaves the position at the
                // end, where Deserialize would find no data.
                BinaryFormatter formatter = new BinaryFormatter(); 

                //Memory Stream wird erzeugt
                MemoryStream memStream = new MemoryStream(); 

                //Daten aus dem byte Array schreiben
                memStream.Write(in_ByteArray, 0, in_ByteArray.Length); 

                //Daten wird ein Seek-Zeiger Postion zugewiesen
                memStream.Seek(0, System.IO.SeekOrigin.Begin);

                //Objekt wird erstellt
                obj = formatter.Deserialize(memStream); 

            }
            catch (Exception ex)
            {
                object[] obj_erg = FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, typeof(ByteArray),
                MethodBase.GetCurrentMethod(), ex);
            }
            return obj;
        }

        /// <summary>
        /// Erzeugt ByteArray aus einem Objekt
        /// </summary>
        /// <param name="in_Objekt">Objekt</param>
        /// <returns>Byte Array</returns>
        public static byte[] AusObjektErzeugen(object in_Objekt)
        {
            // Stays null for a null object or a failed serialization, which the callers treat as
            // nothing to write.
            byte[] bHolder = null;
            if (in_Objekt != null)
            {
                // The copy is limited to memStream.Length because GetBuffer returns the whole
                // internal buffer, which can be longer than the serialized data.
                try
                {
                    //Binary Formatter wird erstellt 
                    BinaryFormatter formatter = new BinaryFormatter(); 

                    //Memory Stream wird erstellt 
                    MemoryStream memStream = new MemoryStream(); 

                    //Binary Formatter schreibt das Objekt in den Memory Stream
                    formatter.Serialize(memStream, in_Objekt);

                    //Es wird überprüft wie speicheraufwendig der Memory Stream 
                    bHolder = new byte[Convert.ToInt32(memStream.Length)];

                    //Kopiert einen Teil des quell array in das ziel array. 
                    Array.Copy(memStream.GetBuffer(), bHolder, bHolder.Length);

                }
                catch (Exception ex)
                {
                    object[] obj_erg = FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, typeof(ByteArray),
                    MethodBase.GetCurrentMethod(), ex);
                }
            }
            return bHolder;
        }

        /// <summary>
        /// Schreibt ein Objekt in eine Datei
        /// </summary>
        /// <param name="in_str_DateiName">Dateiname</param>
        /// <param name="in_Objekt">Objekt</param>
        public static void InDateiSchreiben(String in_str_DateiName, object in_Objekt)
        {
            try
            {
                //Byte Array wird erstellt
                byte[] abBytes = AusObjektErzeugen(in_Objekt);

                // With no bytes, an existing file is left untouched rather than deleted or
                // emptied.
                if (abBytes != null)
                {
                    //Wenn die Datei existiert wird diese von dem Dateipfad gelöscht
                    if (File.Exists(in_str_DateiName))
                    {  
                        //Datei wird gelöscht
                        File.Delete(in_str_DateiName);  
                    }

                    //Es wird von dem Datei Pfad erstellt
                    FileStream f_stream = File.Create(in_str_DateiName);

                    //Daten von bytes der Datei schreiben
                    f_stream.Write(abBytes, 0, abBytes.Length); //FileStream datei auf byte array schreiben
                    // Close flushes the written bytes to the file.
                    f_stream.Close();
                }

            }
            catch (Exception ex)
            {
                object[] obj_erg = FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, typeof(ByteArray),
                MethodBase.GetCurrentMethod(), ex);
            }

        }

        /// <summary>
        /// Lädt ein Objekt aus einer Datei
        /// </summary>
        /// <param name="in_str_DateiName">Dateiname</param>
        /// <returns>Objekt</returns>
        public static Object AusDateiLaden(String in_str_DateiName)
        {
            // A missing file returns null without a report, like a read or deserialization
            // failure.
            try
            {
                //Datei Directory mit einem File-Stream lesen
                if (File.Exists(in_str_DateiName))
                //Dateipfad des Computers wird überprüft ob diese in der Directory existiert
                {
                    //Neuer File-Stream mit dem Pfadnamen wird erstellt
                    FileStream stream = new FileStream(in_str_DateiName, FileMode.Open);

                    //Lesen des binären Files
                    BinaryReader binaryReader = new BinaryReader(stream);

                    //Gibt alle bytes der Datei zurück
                    byte[] bFileContent 
                        = binaryReader.ReadBytes(Convert.ToInt32(stream.Length));

                    //Datei schließen
                    try
                    {
                        // The bytes are already in memory, so a failure while closing is only
                        // reported and the content is still deserialized.
                        binaryReader.Close();
                        stream.Close();
                    }
                    catch (Exception ex)
                    {
                        object[] obj_erg = FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, typeof(ByteArray),
MethodBase.GetCurrentMethod(), ex);
                    }

                    if (bFileContent != null)
                    {
                        return ObjektErzeugen(bFileContent);
                    }
                }
            }
            catch (Exception ex)
            {
                object[] obj_erg = FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, typeof(ByteArray),
                MethodBase.GetCurrentMethod(), ex);
            }
            // Reached for a missing file and after any reported failure.
            return null;
        }
    }
}
