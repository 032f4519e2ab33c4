/*
 * Event data for a found switching module, built on StandardEventArgs, which stores the interface
 * and computer identification strings. The SchaltModul argument is stored as passed, with no null
 * check, and the read-only property returns it unchanged.
 */
using System;
using static KanalBeschreibung.KanalBeschreibung;

namespace KommunikationShared
{
    [Serializable()]
    public sealed class SchaltModulGefundenEventArgs : StandardEventArgs
    {
        private SchaltModul priv_SchaltModul;

        /// <summary>
        /// das Schaltmodul, das gefunden wurde
        /// </summary>
        public SchaltModul SchaltModul
        {
            get
            {
                return priv_SchaltModul;
            }
        }

        /// <summary>
        /// Konstruktor der Event-Nachricht
        /// </summary>
        public SchaltModulGefundenEventArgs(SchaltModul in_SchaltModul, string in_str_EindeutigeSchnittstellenIdentifikation, string in_str_EindeutigeComputerIdentifikation)
            : base(in_str_EindeutigeSchnittstellenIdentifikation, in_str_EindeutigeComputerIdentifikation)
        {
            priv_SchaltModul = in_SchaltModul;
        }
    }
}
