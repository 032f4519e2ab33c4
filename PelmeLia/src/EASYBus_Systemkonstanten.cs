using System;

namespace PelmeLia
{   
    /// <summary> Eine Klasse, die Sytemkonstanten beinhaltet. </summary>
    public static class EASYBus_Systemkonstanten
    {
        /// <summary> Generiert die maximale Anzahl von Kommandos welche pro Sekunde gesendet werden sollen. </summary>
        public static Int64 MaximaleAnzahlVonBefehlenProSekunde
        {
            // The bus accepts at most this many commands per second, so senders should pace
            // themselves against this value.
            get
            {
                return 32;
            }
        }

        /// <summary> Generiert den kleinsten Wert welchen das Zeitintervall eines Originals im EASYBus haben darf, er ist auf 1 Sekunde gesetzt </summary>
        public static TimeSpan KleinsteMessrate 
        { 
            // A fresh one-second TimeSpan is returned on every call; measuring intervals shorter
            // than this are not allowed.
            get 
            {
                return new TimeSpan(0, 0, 0, 1, 0);
            }
        }
    }
}
