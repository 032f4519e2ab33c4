using System;
using System.Net;
using Modul = KanalBeschreibung.KanalBeschreibung.Modul;

namespace GUIModulKonfiguration
{
    /// <summary>
    /// Argumente beim Übernehmen der Einstellungen eines Moduls im Kontextmenü
    /// </summary>
    public sealed class KontextMenüModulÜbernehmenGedrücktEventArgs : EventArgs
    {
        /// <summary>
        /// Das Modul mit den übernommenen Einstellungen
        /// </summary>
        private Modul priv_Modul;
        /// <summary>
        /// IP-Adresse des Computers, zu dem das Modul gehört
        /// </summary>
        private IPAddress priv_IPAdresse;

        /// <summary>
        /// Das Modul mit den übernommenen Einstellungen
        /// </summary>
        public Modul Modul { get { return priv_Modul; } }

        /// <summary>
        /// IP-Adresse des Computers, zu dem das Modul gehört
        /// </summary>
        public IPAddress IPAdresse { get { return priv_IPAdresse; } }

        /// <summary>
        /// Erzeugt die Argumente aus dem Modul und der IP-Adresse des Kontextmenüs
        /// </summary>
        /// <param name="in_Modul">Das Modul mit den übernommenen Einstellungen</param>
        /// <param name="in_IPAdresse">IP-Adresse des Computers</param>
        public KontextMenüModulÜbernehmenGedrücktEventArgs(Modul in_Modul, IPAddress in_IPAdresse)
        {
            priv_Modul = in_Modul;
            priv_IPAdresse = in_IPAdresse;
        }
    }
}
