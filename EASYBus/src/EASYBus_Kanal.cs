using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Runtime.InteropServices;
using KanalBeschreibung;
using KommunikationShared;
using MeldungsAusgabe;
using WerteTypen;

namespace EASYBus
{
    /// <summary>
    ///   EASYBus-Kommunikation
    /// </summary>
    public partial class EASYBus : iKommunikation
    {
        /// <summary>
        ///   COM-Port-Info
        /// </summary>
        public partial class COMPortInfo
        {
            /// <summary>
            ///   Get Ports
            /// </summary>
            /// <returns> Liste der COM-Ports </returns>
            public static List<COMPortInfo> GetCOMPortsInfo()
            {
                var data = new List<COMPortInfo>();
                ConnectionOptions options = ProcessConnection.ProcessConnectionOptions();
                ManagementScope connectionScope = ProcessConnection.ConnectionScope(Environment.MachineName, options, @"\root\CIMV2");

                // Only devices with no Configuration Manager error are listed.
                var objectQuery = new ObjectQuery("SELECT * FROM Win32_PnPEntity WHERE ConfigManagerErrorCode = 0");
                var comPortSearcher = new ManagementObjectSearcher(connectionScope, objectQuery);

                string caption = null;
                foreach (ManagementObject obj in comPortSearcher.Get())
                    {
                    if (obj != null)
                        {
                        object captionObj = obj.GetPropertyValue("Caption");
                        if (captionObj != null)
                            {
                            caption = captionObj.ToString();
                            // Only Bluetooth devices that show a COM port in their caption are
                            // taken.
                            if (caption.Contains("(COM") && caption.Contains("Bluetooth"))
                                {
                                COMPortInfo comPortInfo = new COMPortInfo();

                                object capabilities = obj.GetPropertyValue("SystemName");
                                if (capabilities != null)
                                    {
                                    // Capabilities is filled from SystemName, not from a
                                    // capability property.
                                    comPortInfo.Capabilities = capabilities.ToString();
                                    }

                                object text = obj.GetPropertyValue("Name");
                                if (text != null)
                                    {
                                    comPortInfo.Text = text.ToString();
                                    }

                                // Uses the last "(COM" in the caption and drops the brackets, so
                                // "Serial over Bluetooth (COM5)" gives "COM5".
                                comPortInfo.Name = caption.Substring(caption.LastIndexOf("(COM")).Replace("(", string.Empty).Replace(")", string.Empty);
                                comPortInfo.Description = caption;
                                data.Add(comPortInfo);
                                }
                            }
                        }
                    }
                // Modem-Ports ermitteln
                // Verbindung herstellen
                connectionScope = ProcessConnection.ConnectionScope(Environment.MachineName, options, @"\root\CIMV2");

                // Abfrage nach den Feldern, die angezeigt werden sollen
                objectQuery = new ObjectQuery("SELECT * FROM Win32_POTSModem WHERE ConfigManagerErrorCode = 0");
                // Suchen beginnen
                comPortSearcher = new ManagementObjectSearcher(connectionScope, objectQuery);

                // Ausgabe der gefunden Felder
                foreach (ManagementObject obj in comPortSearcher.Get())
                    {
                    // Modems are listed after the Bluetooth ports. A modem is added only if
                    // AttachedTo is present and contains "COM".
                    if (obj != null)
                        {
                        object captionObj = obj.GetPropertyValue("Caption");
                        if (captionObj != null)
                            {
                            caption = captionObj.ToString();
                            var comPortInfo = new COMPortInfo();

                            object capabilities = obj.GetPropertyValue("SystemName");
                            if (capabilities != null)
                                {
                                comPortInfo.Capabilities = capabilities.ToString();
                                }

                            object text = obj.GetPropertyValue("Name");
                            if (text != null)
                                {
                                comPortInfo.Text = text.ToString();
                                }

                            object name = obj.GetPropertyValue("AttachedTo");
                            if (name != null)
                                {
                                comPortInfo.Name = name.ToString();
                                if (comPortInfo.Name.Contains("COM"))
                                    {
                                    comPortInfo.Description = caption;
                                    data.Add(comPortInfo);
                                    }
                                }
                            }
                        }
                    }
                return data;
            }
        }

    }

    #region Globale Variablen

    /// <summary>
    ///   Systemkonstanten
    /// </summary>
    public static class EASYBus_Systemkonstanten
    {
        /// <summary>
        ///   Maximale Anzahl von Befehlen pro Sekunde
        /// </summary>
        public static long MaximaleAnzahlVonBefehlenProSekunde
        {
            // At most 32 commands per second, about 31.25 ms per command.
            get{return 32;}}

        /// <summary>
        ///   Kleinste Messrate
        /// </summary>
        public static TimeSpan KleinsteMessrate
        {get{return new TimeSpan(0, 0, 0, 0, 500);}}
    }

    #endregion

    #region Kommunikationsroutinen

    /// <summary>
    ///   Kommunikationsroutinen
    /// </summary>
    public class EASYBus_Kommunikation
        {
        #region Kommunikation

        /// <summary>
        ///   LoadLibrary
        /// </summary>
        /// <param name="dllToLoad"> DLL-Bezeichner </param>
        /// <returns> Handle der DLL </returns>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr LoadLibrary(string dllToLoad);

        /// <summary>
        ///   GetProcAddress  Damit bekommen wir auch die Methode
        /// </summary>
        /// <param name="hModule"> Handle des Moduls </param>
        /// <param name="procedureName"> Name des Prozesses </param>
        /// <returns> Adresse </returns>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr GetProcAddress(IntPtr hModule, string procedureName);

        /// <summary>
        ///   FreeLibrary
        /// </summary>
        /// <param name="hModule"> Pointer in das zu schließende Modul </param>
        /// <returns> Erfolg </returns>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool FreeLibrary(IntPtr hModule);

        #endregion

        #region Standardfehlerroutinen

        /// <summary>
        ///   StandardFehlerCodeErzeugen Zusammengesetzter genormter Fehlercode
        /// </summary>
        /// <param name="in_i16_Error"> Fehlercode </param>
        /// <param name="in_dbl_FloatWert"> 4-Byte-Fehlerfloatwert </param>
        /// <returns> Fehlercode </returns>
        public static long StandardFehlerCodeErzeugen(short in_i16_Error, double in_dbl_FloatWert)
            {
            // Zusammengesetzten Code ermitteln
            long lErg;
            // For -36 the code comes from the float value, not from the error number.
            // Convert.ToInt64 rounds to the nearest whole number, with halves going to the even
            // one. A NaN or out-of-range value throws an OverflowException.
            if (in_i16_Error == -36) // In einer Meldung ist der erklärende Wert enthalten
                {
                lErg = Convert.ToInt64(in_dbl_FloatWert);
                }
            else if (in_i16_Error < 0) // Encodierter Softwarefehlercode, der vor Übergabe an den Adapter encodiert wird
                {
                // Turns a negative error number into a positive code, for example -5 gives 5. In
                // long, -32768 gives 32768 without overflow.
                lErg = -1 * in_i16_Error + 0;
                }
            else // Gut 
                {
                // Zero and every positive error number map to 0.
                lErg = 0;
                }
            return lErg;
            }

        /// <summary>
        ///   StandardStatusCodeErzeugen Zusammengesetzter genormter Statuscode
        /// </summary>
        /// <param name="in_i32_StatusCode"> Statuscode </param>
        /// <returns> Fehlercode </returns>
        public static long StandardStatusCodeErzeugen(Int32 in_i32_StatusCode)
            {
            var lErg = (long) in_i32_StatusCode;
            return lErg;
            }

        #endregion

        #region Serienummernbehandlung

        /// <summary>
        ///   SerienNummerAlsStringGenerieren
        /// </summary>
        /// <param name="in_i32_SerienNummer"> Serien-Nummer </param>
        /// <returns> Komplett-Seriennummer </returns>
        public static string SerienNummerAlsStringGenerieren(Int32 in_i32_SerienNummer)
            {
            string sSerienNummer;
            try
                {
                // Lowercase hex without padding. A negative value already gives eight digits,
                // because Int32 is formatted as two's complement.
                sSerienNummer = string.Format("{0:x}", in_i32_SerienNummer);
                // Pads with zeros to eight digits, so the space below always lands after the third
                // digit. 0x1234 gives "00001234".
                while (sSerienNummer.Length < 8)
                    {
                    sSerienNummer = sSerienNummer.Insert(0, "0");
                    }
                // 0x1234 gives "000 01234".
                sSerienNummer = sSerienNummer.Insert(3, " "); // ganz was schäbiges
                return sSerienNummer.Replace("\t", "").Replace("\0", "");
                }
            catch (Exception exc)
                {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, typeof(EASYBus_Kommunikation), MethodBase.GetCurrentMethod(), exc, false);
                }
            // Reached only after an exception has been reported, so callers get an empty string in
            // that case.
            return "";
            }

        #endregion

        #region Nachinkrementieren der Seriennummer

        /// <summary>
        ///   SerienNummerErniedrigen
        /// </summary>
        /// <param name="in_i32_SerienNummer"> Serien-Nummer </param>
        /// <param name="in_i16_ZuSubtrahierenderWert"> im HEX-Format zu subtrahierender Wert 1(F01) oder 2(F02) </param>
        /// <returns> verringerte Seriennummer im HEX-Format </returns>
        public static Int32 SerienNummerErniedrigen(Int32 in_i32_SerienNummer, Int16 in_i16_ZuSubtrahierenderWert)
            {
            // Treats the hex digits as a decimal number so that the step carries in decimal across
            // them. 0x1209 gives "1209", minus 1 is 1208, read back as hex 0x1208. The hex form
            // must have only the digits 0 to 9; a digit A to F, including the leading F of any
            // negative value, makes Convert.ToInt64 throw a FormatException.
            var lSerienNummer = Convert.ToInt64(in_i32_SerienNummer.ToString("X"));
            lSerienNummer -= in_i16_ZuSubtrahierenderWert;
            // Reading back as hex can overflow Int32 if the decimal result has more than eight
            // digits or leaves the Int32 range.
            return Convert.ToInt32(lSerienNummer.ToString(), 16);
            }

        /// <summary>
        ///   SerienNummerErhöhen Post-Inkrementierung um 1 oder 2 (für Doppel-USBIO) für die Doppel-Sensoren usw.
        /// </summary>
        /// <param name="in_i32_SerienNummer"> Serien-Nummer </param>
        /// <param name="in_i16_ZuAddierenderWert"> im HEX-Format zu addierender Wert 1(F01) oder 2(F02) </param>
        /// <returns> erhöhte Seriennummer im HEX-Format </returns>
        public static Int32 SerienNummerErhöhen(Int32 in_i32_SerienNummer, Int16 in_i16_ZuAddierenderWert)
            {
            // Same decimal-over-hex step as in SerienNummerErniedrigen. 0x1299 gives "1299", plus
            // 2 is 1301, read back as 0x1301.
            var lSerienNummer = Convert.ToInt64(in_i32_SerienNummer.ToString("X"));
            lSerienNummer += in_i16_ZuAddierenderWert;
            return Convert.ToInt32(lSerienNummer.ToString(), 16);
            }

        #endregion
        }

    #endregion
    }
