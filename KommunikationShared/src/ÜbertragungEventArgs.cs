using System;
using WerteTypen;


namespace KommunikationShared
{
    /// <summary>
    /// Klasse für die Übertragungsergebnis-Einträge von der Zyklischen und der Einzelkommunikation
    /// </summary>
    [Serializable()]
    public sealed class ÜbertragungEventArgs : ModulBaseEventArgs
    {
        /// <summary>
        /// True for a read and false for a write; this is the only field that tells the two apart.
        /// </summary>
        private bool priv_b_Lesen;
        private WerteTyp priv_WerteTyp;
        /// <summary>
        /// Untyped value; a receiver has to cast it according to WerteTyp.
        /// </summary>
        private System.Object priv_o_Wert;
        /// <summary>
        /// Hides the base FehlerCode. Both hold the same number because the constructor passes it
        /// to the base and also stores it here, but a caller that reaches the object through the
        /// base type reads the base field.
        /// </summary>
        private Int64 priv_i64_FehlerCode;
        private Int64 priv_i64_StatusCode;
        /// <summary>
        /// Null when no decimal point position applies, for example for non-float values.
        /// </summary>
        private Int16? priv_i16_DezimalpunktPosition;

        #region Eigenschaften

        /// <summary>
        /// gibt an, ob es sich um einen lesenden oder schreibenden Kommunikationsvorgang handelt
        /// wenn true, dann lesend
        /// wenn false, dann schreibend
        /// </summary>
        public bool Lesen
        {
            get
            {
                return priv_b_Lesen;
            }
        }

        /// <summary>
        /// Typ des übertragenen Wertes
        /// </summary>
        public WerteTyp WerteTyp
        {
            get
            {
                return priv_WerteTyp;
            }
        }

        /// <summary>
        /// übertragener Wert
        /// </summary>
        public System.Object Wert
        {
            get
            {
                return priv_o_Wert;
            }
        }

        /// <summary>
        /// Fehlercode des letzten Kommunikationsvorganges
        /// diesen brauchen die Methoden im Normalfall nicht
        /// </summary>
        public new Int64 FehlerCode
        {
            get
            {
                return priv_i64_FehlerCode;
            }
        }

        /// <summary>
        /// Statuscode des letzten Kommunikationsvorganges
        /// diesen brauchen die Methoden im Normalfall nicht
        /// </summary>
        public Int64 StatusCode
        {
            get
            {
                return priv_i64_StatusCode;
            }
        }

        /// <summary>
        /// Dezimalpunktposition bei Gleitkommazahlen
        /// </summary>
        public Int16? DezimalpunktPosition
        {
            get
            {
                return priv_i16_DezimalpunktPosition;
            }
        }

        #endregion

        /// <summary>
        /// Konstruktor der Event-Nachricht
        /// </summary>
        public ÜbertragungEventArgs(
            string in_str_SchnittstellenBezeichnung,
            decimal in_dec_SerienNummer,
            string in_str_Identifikation,
            Int16 in_i16_KanalNummer,
            WerteTyp in_WerteTyp,
            System.Object in_o_Wert,
            Int16? in_i16_DezimalPunktPosition,
            Int64 in_i64_StatusCode,
            Int64 in_i64_FehlerCode,
            TimeSpan in_ÜbertragungsDauer,
            DateTime in_Messzeitpunkt,
            double in_dbl_Fortschritt,
            Type in_PluginType,
            bool in_b_Lesen) :
            base(in_str_SchnittstellenBezeichnung, in_dec_SerienNummer, in_i64_FehlerCode, in_str_Identifikation, in_i16_KanalNummer, in_ÜbertragungsDauer, in_Messzeitpunkt, in_dbl_Fortschritt, in_PluginType)
        {
            priv_b_Lesen = in_b_Lesen;
            priv_i16_DezimalpunktPosition = in_i16_DezimalPunktPosition;
            priv_WerteTyp = in_WerteTyp;
            priv_o_Wert = in_o_Wert;
            // Stored a second time so the hiding property returns the same code as the base one;
            // keep the two assignments in step.
            priv_i64_FehlerCode = in_i64_FehlerCode;
            priv_i64_StatusCode = in_i64_StatusCode;
        }
    }
}
