using System;
using static KanalBeschreibung.KanalBeschreibung;

namespace KommunikationShared
{
    /// <summary>
    /// Klasse für die Kanal-gefunden-Einträge
    /// </summary>
    [Serializable()]
    public sealed class KanalGefundenEventArgs : StandardEventArgs
    {
        /// <summary>
        /// The found channel is kept by reference; no copy is made.
        /// </summary>
        private Kanal priv_Kanal;

        /// <summary>
        /// den Kanal, der gefunden wurde
        /// </summary>
        public Kanal Kanal
        {
            get
            {
                return priv_Kanal;
            }
        }

        /// <summary>
        /// Konstruktor der Event-Nachricht
        /// </summary>
        public KanalGefundenEventArgs(Kanal in_Kanal, string in_str_EindeutigeSchnittstellenIdentifikation, string in_str_EindeutigeComputerIdentifikation)
            : base(in_str_EindeutigeSchnittstellenIdentifikation, in_str_EindeutigeComputerIdentifikation)
        {
            priv_Kanal = in_Kanal;
        }
    }
}
