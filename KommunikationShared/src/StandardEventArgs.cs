/*
 * Common base for event data that identifies its source by two strings, one for the interface and
 * one for the computer. The ModulGefunden, KanalGefunden, SchaltModulGefunden, ModulSucheBeendet
 * and AufzeichnungsThreadBeendet event args derive from it and pass both values through its
 * constructor. It is not abstract, so it can also be raised on its own.
 */
using System;


namespace KommunikationShared
{
    /// <summary>
    /// Klasse für klassische EventNachrichten
    /// </summary>
    [Serializable]
    public class StandardEventArgs : EventArgs
    {
        /// <summary>
        /// Both strings are stored as given, without null or empty checks. They cannot be changed
        /// after construction because neither property has a setter.
        /// </summary>
        private string priv_str_EindeutigeSchnittstellenIdentifikation;
        private string priv_str_EindeutigeComputerIdentifikation;

        /// <summary>
        /// eindeutige Schnittstellen-Identifikation des sendenden Threads
        /// </summary>
        public string EindeutigeSchnittstellenIdentifikation
        {
            get
            {
                return priv_str_EindeutigeSchnittstellenIdentifikation;
            }
        }

        /// <summary>
        /// eindeutige Rechner-Identifikation des sendenden Threads
        /// </summary>
        public string EindeutigeComputerIdentifikation
        {
            get
            {
                return priv_str_EindeutigeComputerIdentifikation;
            }
        }

        /// <summary>
        /// Konstruktor der Event-Nachricht
        /// </summary>
        public StandardEventArgs(string in_str_EindeutigeSchnittstellenIdentifikation, string in_str_EindeutigeComputerIdentifikation)
            : base()
        {
            priv_str_EindeutigeSchnittstellenIdentifikation = in_str_EindeutigeSchnittstellenIdentifikation;
            priv_str_EindeutigeComputerIdentifikation = in_str_EindeutigeComputerIdentifikation;
        }
    }
}
