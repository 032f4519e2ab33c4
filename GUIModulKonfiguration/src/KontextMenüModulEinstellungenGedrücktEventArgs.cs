using System;
using System.Net;
using Modul = KanalBeschreibung.KanalBeschreibung.Modul;

namespace GUIModulKonfiguration
{
    /// <summary>
    /// Argumente beim Drücken von "Erweitert" im Kontextmenü eines Moduls
    /// </summary>
    public sealed class KontextMenüModulEinstellungenGedrücktEventArgs : EventArgs
    {
        /// <summary>
        /// Das Modul, dessen Einstellungen geöffnet werden sollen
        /// </summary>
        private Modul priv_Modul;
        /// <summary>
        /// IP-Adresse des Computers, zu dem das Modul gehört
        /// </summary>
        private IPAddress priv_IPAdresse;

        /// <summary>
        /// Das Modul, dessen Einstellungen geöffnet werden sollen
        /// </summary>
        public Modul Modul { get { return priv_Modul; } }

        /// <summary>
        /// IP-Adresse des Computers, zu dem das Modul gehört
        /// </summary>
        public IPAddress IPAdresse { get { return priv_IPAdresse; } }

        /// <summary>
        /// Erzeugt die Argumente aus dem Modul und der IP-Adresse des Kontextmenüs
        /// </summary>
        /// <param name="in_Modul">Das Modul, dessen Einstellungen geöffnet werden sollen</param>
        /// <param name="in_IPAdresse">IP-Adresse des Computers</param>
        public KontextMenüModulEinstellungenGedrücktEventArgs(Modul in_Modul, IPAddress in_IPAdresse)
        {
            priv_Modul = in_Modul;
            priv_IPAdresse = in_IPAdresse;
        }
    }
}
