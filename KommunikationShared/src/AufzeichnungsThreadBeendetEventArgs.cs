using System;


namespace KommunikationShared
{
    /// <summary>
    /// Klasse für die AufzeichnungsThreadBeendet-Einträge
    /// </summary>
    [Serializable()]
    public sealed class AufzeichnungsThreadBeendetEventArgs : StandardEventArgs
    {
        /// <summary>
        /// Null when the thread ended without an error.
        /// </summary>
        private Exception priv_Exception;
        /// <summary>
        /// Lets a receiver tell a cancel by the user apart from a normal end or a failure.
        /// </summary>
        private bool priv_b_VomBenutzerAbgebrochen;

        /// <summary>
        /// mögliche Exception
        /// </summary>
        public Exception Exception
        {
            get
            {
                return priv_Exception;
            }
        }

        /// <summary>
        /// gibt an, ob der Thread vom Benutzer abgebrochen wurde
        /// </summary>
        public bool VomBenutzerAbgebrochen
        {
            get
            {
                return priv_b_VomBenutzerAbgebrochen;
            }
        }

        /// <summary>
        /// Konstruktor der Event-Nachricht
        /// </summary>
        public AufzeichnungsThreadBeendetEventArgs(string in_str_EindeutigeSchnittstellenIdentifikation, string in_str_EindeutigeComputerIdentifikation, Exception in_Exception, bool in_b_VomBenutzerAbgebrochen)
            : base(in_str_EindeutigeSchnittstellenIdentifikation, in_str_EindeutigeComputerIdentifikation)
        {
            // Both values are stored as given; a thread can report a user cancel and an exception
            // at the same time.
            priv_b_VomBenutzerAbgebrochen = in_b_VomBenutzerAbgebrochen;

            priv_Exception = in_Exception;
        }
    }
}
