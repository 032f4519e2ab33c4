using System;
using System.Management;
using System.Reflection;
using System.Runtime.InteropServices;

namespace PelmeLia
{   
    /// <summary>
    /// Diese Klasse beinhaltet alle notwendigen methoden, proparteien und ereignisse, um eine kommunikation zu einem EASYBus-Gerät zu errichten.
    /// </summary>
    public class EASYBus_Kommunikation
    {
#region NATIVE
        /// <summary> Einbinden der LoadLibrary aus der Kernel32.dll. </summary>
        /// <param name="dllToLoad"> Pfad und Dateiname des zuladenden Programms. </param>
        /// <returns> Gibt einen Zeiger auf die geladene Datei zurück. </returns>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr LoadLibrary(string dllToLoad);

        /// <summary> Einbinden der GetProcAddress aus der Kernel32.dll. </summary>
        /// <param name="hModule"> Zeiger auf die geladene Datei. </param>
        /// <param name="procedureName"> Name des zu ladenden Programmteils. </param>
        /// <returns> Gibt einen Zeiger auf den Programmteil zurück. </returns>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr GetProcAddress(IntPtr hModule, String procedureName);

        /// <summary> Einbinden der FreeLibrary aus der Kernel32.dll. </summary>
        /// <param name="hModule"> Zeiger auf die geladene Datei. </param>
        /// <returns> Gibt einen Wert, der bestimmt ob das freigeben erfolgreich war, zurück. </returns>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool FreeLibrary(IntPtr hModule);
#endregion
        /// <summary> Erzeugt einen Fehlercode im EASY-Bus-Format. </summary>
        /// <param name="in_i16_Error"> Fehlerwert des aufgetretenen Fehlers. Ist er negativ, wird das Inverse davon als Fehlercode verwendet. </param>
        /// <param name="in_dbl_FloatWert"> Wert der konvertiert werden soll, falls er fehlerhaft übertragen wird. </param>
        /// <returns> Gibt einen Int64-Code zurück, der dem angeforderten Format entspricht. </returns>
        public static Int64 StandardFehlerCodeErzeugen(Int16 in_i16_Error, double in_dbl_FloatWert)
        {
            // Code -36 returns the transmitted value itself instead of an error number.
            // Convert.ToInt64 rounds it, for example 2.5 becomes 2, and it throws on NaN or
            // out-of-range values.
            if (in_i16_Error == -36)
            {
                return Convert.ToInt64(in_dbl_FloatWert);
            }
            else if (in_i16_Error < 0)
            {
                // The product is computed as int, so -32768 gives 32768 without overflow.
                return -1 * in_i16_Error;
            }
            else
            {
                // Zero and positive values mean there is no error.
                return 0;
            }
        }

        /// <summary> Erzeugt einen Statuscode im EASY-Bus-Format. </summary>
        /// <param name="in_i32_StatusCode"> Statuswert der aufgetretenen Statusmeldung </param>
        /// <returns> Gibt einen Int64-Code zurück, der dem angeforderten Format entspricht. </returns>
        public static Int64 StandardStatusCodeErzeugen(Int32 in_i32_StatusCode)
        {
            return (Int64)in_i32_StatusCode;
        }

        /// <summary> Gibt eine Seriennummer in Formatiertem Zustand aus </summary>
        /// <param name="in_i32_SerienNummer"> Seriennummer in normalziffer </param>
        /// <returns> Ausgabestring </returns>
        public static string SerienNummerAlsStringGenerieren(Int32 in_i32_SerienNummer)
        {           
            // If formatting fails, the error is reported and an empty string is returned instead.
            try
            {
                //Nummer in Hex
                string str_SerienNummerInHex = string.Format("{0:x}", in_i32_SerienNummer);

                //Weitere Nullen auffüllen
                while (str_SerienNummerInHex.Length < 8)
                {
                    // Pads the number to 8 hex digits. Negative inputs already have 8, because "x"
                    // formats them in two's complement.
                    str_SerienNummerInHex = str_SerienNummerInHex.Insert(0, "0");
                }

                //Trennzeichen
                str_SerienNummerInHex = str_SerienNummerInHex.Insert(3, " ");

                //Tabs und Nullzeichen entfernen
                str_SerienNummerInHex = str_SerienNummerInHex.Replace("\t", "").Replace("\0", "");                
                
                // For example, 0x1234 becomes "00001234" and is returned as "000 01234".
                return str_SerienNummerInHex;
            }
            catch (Exception exc_Fehlermeldung)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, typeof(EASYBus_Kommunikation), MethodBase.GetCurrentMethod(), exc_Fehlermeldung, false);                              
            }

            return "";
        }

        /// <summary> Erniedrigt die Seriennummer (im Hexadezimalformat) des Messgeräts </summary>
        /// <param name="in_i32_SerienNummer"> Seriennummer welche verändert werden sollen </param>
        /// <param name="in_i16_ZuSubtrahierenderWert"> Zu subtrahierender Wert </param>        
        /// <returns> Gibt den neuen Wert aus </returns>        
        public static Int32 SerienNummerErniedrigen(Int32 in_i32_SerienNummer, Int16 in_i16_ZuSubtrahierenderWert)
        {
            // The hex digits are read as a decimal number, so the serial steps in decimal. For
            // example, 0x100 becomes 100, then 99, and 0x99 is returned. A digit A–F, or a
            // negative input such as "FFFFFFFF", throws FormatException.
            Int64 i64_SeriennummerInDezimal = Convert.ToInt64(in_i32_SerienNummer.ToString("X"));

            //Seriennummer einstellen
            i64_SeriennummerInDezimal -= in_i16_ZuSubtrahierenderWert;

            // The decimal result is read back as hex digits. A negative difference gives a '-'
            // sign, and for that Convert.ToInt32 with base 16 throws.
            Int32 i32_Serienummer = Convert.ToInt32(i64_SeriennummerInDezimal.ToString(), 16);

            return i32_Serienummer;
        }

        /// <summary> Erhöht die Seriennummer (im Hexadezimalformat) des Messgeräts </summary>
        /// <param name="in_i32_SerienNummer"> Seriennummer welche verändert werden sollen </param>
        /// <param name="in_i16_ZuAddierenderWert"> Zu addierender Wert </param>        
        /// <returns> Gibt den neuen Wert aus </returns>        
        public static Int32 SerienNummerErhöhen(Int32 in_i32_SerienNummer, Int16 in_i16_ZuAddierenderWert)
        {
            // This works like the decrement above. For example, 0x199 + 1 reads as 199 + 1 = 200
            // and is returned as 0x200. Hex digits A–F throw FormatException.
            Int64 i64_SeriennummerInDezimal = Convert.ToInt64(in_i32_SerienNummer.ToString("X"));

            //Seriennummer einstellen
            i64_SeriennummerInDezimal += in_i16_ZuAddierenderWert;

            // More than 8 digits in the result overflows Int32 and throws.
            Int32 i32_Serienummer = Convert.ToInt32(i64_SeriennummerInDezimal.ToString(), 16);

            return i32_Serienummer;
        }
    }
}
