using System;
using System.Net;

namespace NetzwerkVerbindungShared
{
    /// <summary>
    /// Basisklasse für alle Events im Netzwerk.
    /// </summary>
    public abstract class BaseEventArgs : EventArgs 
    {
        /// <summary>
        /// All five values are set once in the constructor and have no setters, so an instance
        /// keeps what it was created with. Derived event types add only their own payload on top.
        /// </summary>
        private IPAddress priv_EntfernteIPAdresse;
        private DateTime priv_Zeitpunkt;
        private TimeSpan priv_ÜbertragungsDauer;
        private double priv_dbl_Fortschritt;
        private String priv_str_MACAdresse;

        /// <summary>
        /// IP-Adresse der Gegenstelle.
        /// </summary>
        public IPAddress EntfernteIPAdresse { get { return priv_EntfernteIPAdresse; } }

        /// <summary>
        /// Zeitpunkt, zu dem die Ankommenden Pakete bearbeitet wurden.
        /// </summary>
        public DateTime Zeitpunkt { get { return priv_Zeitpunkt; } }

        /// <summary>
        /// Übertragungsdauer in der Netzwerkkommunikation dieses Netzwerkobjektes.
        /// </summary>
        public TimeSpan Übertragungsdauer { get { return priv_ÜbertragungsDauer; } }

        /// <summary>
        /// Wie viel Prozent wurden seit Beginn der Kommunikation übermittelt?
        /// </summary>
        public double Fortschritt { get { return priv_dbl_Fortschritt; } }

        /// <summary>
        /// MAC-Adresse der Gegenstelle.
        /// </summary>
        public String MACAdresse { get { return priv_str_MACAdresse; } }

        /// <summary>
        /// Konstruktor für die Prüfdaten der Netzwerkkommunikation.
        /// </summary>
        /// <param name="in_EntfernteIPAdresse">IP-Adresse der Gegenstelle.</param>
        /// <param name="in_ÜbertragungsDauer">Übertragungsdauer in der Netzwerkkommunikation dieses Netzwerkobjektes. Von Start bis Ende.</param>
        /// <param name="in_Messzeitpunkt">Zeitpunkt, zu dem die Ankommenden Pakete bearbeitet wurden. Unmittelbar für den Absender.</param>
        /// <param name="in_dbl_Fortschritt">Wie viel Prozent wurden seit Beginn der Kommunikation übermittelt?</param>
        /// <param name="in_MACAdresse">MAC-Adresse der Gegenstelle.</param>
        public BaseEventArgs(IPAddress in_EntfernteIPAdresse, 
                               TimeSpan in_ÜbertragungsDauer,
                               DateTime in_Messzeitpunkt, 
                               double in_dbl_Fortschritt,
                               string in_MACAdresse) 
            : base()
        {
            // Values are stored as passed, without checks. A null address or MAC string, a
            // negative duration or a progress outside 0 to 100 reach the handlers unchanged.
            priv_dbl_Fortschritt = in_dbl_Fortschritt;
            priv_Zeitpunkt = in_Messzeitpunkt;
            priv_ÜbertragungsDauer = in_ÜbertragungsDauer;
            priv_EntfernteIPAdresse = in_EntfernteIPAdresse;
            priv_str_MACAdresse = in_MACAdresse;
        }
    } // BaseEventArgs
} // Namespace NetzwerkVerbindungShared
