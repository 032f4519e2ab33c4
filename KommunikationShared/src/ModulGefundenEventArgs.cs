using System;
using static KanalBeschreibung.KanalBeschreibung;

namespace KommunikationShared
{
    /// <summary>
    /// Klasse für die Modul-gefunden-Einträge
    /// </summary>
    [Serializable()]
    public sealed class ModulGefundenEventArgs : StandardEventArgs
    {
        /// <summary>
        /// Holds a reference to the found module, not a copy; the sender and receivers share the
        /// same object.
        /// </summary>
        private Modul priv_Modul;

        /// <summary>
        /// das Modul, das gefunden wurde
        /// </summary>
        public Modul Modul
        {
            get
            {
                return priv_Modul;
            }
        }

        /// <summary>
        /// Konstruktor der Event-Nachricht
        /// </summary>
        public ModulGefundenEventArgs(Modul in_Modul, string in_str_EindeutigeSchnittstellenIdentifikation, string in_str_EindeutigeComputerIdentifikation)
            : base(in_str_EindeutigeSchnittstellenIdentifikation, in_str_EindeutigeComputerIdentifikation)
        {
            priv_Modul = in_Modul;
        }
    }
}
