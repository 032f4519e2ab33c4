/*
 * Carries the result data of one module-level transfer on top of the interface name and plugin
 * type kept by SchnittstellenBaseEventArgs. The public constructor hands those two values to the
 * base constructor and then calls InitialisiereModulBaseEventArgs, which copies the remaining
 * arguments into private fields. Every property is read-only, so an instance keeps the values it
 * was built with. ÜbertragungEventArgs derives from it and adds the transferred value.
 */
using System;


namespace KommunikationShared
{
    /// <summary>
    /// BasisKlasse für die EventNachrichtenbehandlungsklassen
    /// </summary>
    [Serializable()]
    public abstract class ModulBaseEventArgs : SchnittstellenBaseEventArgs
    {
        /// <summary>
        /// These fields are written only by InitialisiereModulBaseEventArgs during construction.
        /// They form part of the serialized state because the class is marked Serializable.
        /// </summary>
        private decimal priv_dec_SerienNummer;
        private string priv_str_Identifikation;
        private short priv_i16_KanalNummer;
        /// <summary>
        /// The error code is stored exactly as passed, and the FehlerCode summary treats 0 as no
        /// error. ÜbertragungEventArgs hides this property with its own copy of the same
        /// constructor argument, so both properties return the same number.
        /// </summary>
        private Int64 priv_i64_FehlerCode;
        private DateTime priv_Zeitpunkt;
        private TimeSpan priv_ÜbertragungsDauer;
        /// <summary>
        /// No range check is done here, so any value, including one outside the range in the
        /// property summary, passes through unchanged.
        /// </summary>
        private double priv_dbl_Fortschritt;

        #region Eigenschaften

        /// <summary>
        /// SerienNummer des Moduls
        /// </summary>
        public decimal SerienNummer
        {
            get
            {
                return priv_dec_SerienNummer;
            }
        }

        /// <summary>
        /// EindeutigeIdentifikation des Moduls
        /// </summary>
        public string Identifikation
        {
            get
            {
                return priv_str_Identifikation;
            }
        }

        /// <summary>
        /// KanalNummer innerhalb des Moduls
        /// </summary>
        public Int16 KanalNummer
        {
            get
            {
                return priv_i16_KanalNummer;
            }
        }

        /// <summary>
        /// evt vorhandener Fehler -> wenn 0, dann kein Fehler
        /// </summary>
        public Int64 FehlerCode
        {
            get
            {
                return priv_i64_FehlerCode;
            }
        }

        /// <summary>
        /// Zeitpunkt der Übertragung
        /// </summary>
        public DateTime Zeitpunkt
        {
            get
            {
                return priv_Zeitpunkt;
            }
        }

        /// <summary>
        /// Dauer der Übertragung
        /// </summary>
        public TimeSpan Übertragungsdauer
        {
            get
            {
                return priv_ÜbertragungsDauer;
            }
        }

        /// <summary>
        /// Fortschritt der Übertragung
        /// bei nur einem Kommunikationsvorgang immer 0
        /// ansonsten 0 &lt; Prozentanteil &lt; 1
        /// </summary>
        public double Fortschritt
        {
            get
            {
                return priv_dbl_Fortschritt;
            }
        }

        #endregion

        /// <summary>
        /// Konstruktor der abstrakten Event-Nachricht
        /// </summary>
        public ModulBaseEventArgs(
              string in_str_SchnittstellenBezeichnung,
              decimal in_dec_SerienNummer,
              Int64 in_i64_FehlerCode,
              string in_str_Identifikation,
              short in_i16_KanalNummer,
              TimeSpan in_ÜbertragungsDauer,
              DateTime in_Messzeitpunkt,
              double in_dbl_Fortschritt,
              Type in_PluginType)
            : base(in_str_SchnittstellenBezeichnung, in_PluginType)
        {
            // The initializer takes the error code before the serial number, while this
            // constructor takes the serial number first. The arguments are reordered in this call,
            // so a change to either signature must keep each value in its matching position.
            InitialisiereModulBaseEventArgs(
                in_str_SchnittstellenBezeichnung,
                in_i64_FehlerCode,
                in_dec_SerienNummer,
                in_str_Identifikation,
                in_i16_KanalNummer,
                in_ÜbertragungsDauer,
                in_Messzeitpunkt,
                in_dbl_Fortschritt,
                in_PluginType);
        }

        #region private Methoden

        /// <summary>
        /// Initialisierung der KlassenVariablen
        /// </summary>
        private void InitialisiereModulBaseEventArgs(
            string in_str_SchnittstellenBezeichnung,
            Int64 in_i64_FehlerCode,
            decimal in_dec_SerienNummer,
            string in_str_Identifikation,
            Int16 in_i16_KanalNummer,
            TimeSpan in_ÜbertragungsDauer,
            DateTime in_Messzeitpunkt,
            double in_dbl_Fortschritt,
            Type in_PluginType)
        {
            // Each assignment copies one argument unchanged. The numeric, DateTime and TimeSpan
            // values are value types, and the string is immutable, so the caller cannot alter the
            // stored data afterwards.
            priv_i64_FehlerCode = in_i64_FehlerCode;
            priv_dbl_Fortschritt = in_dbl_Fortschritt;
            priv_Zeitpunkt = in_Messzeitpunkt;
            priv_ÜbertragungsDauer = in_ÜbertragungsDauer;
            priv_i16_KanalNummer = in_i16_KanalNummer;
            priv_dec_SerienNummer = in_dec_SerienNummer;
            priv_str_Identifikation = in_str_Identifikation;
        }

        #endregion
    }
}
