using System;
using System.Net;
using Kanal = KanalBeschreibung.KanalBeschreibung.Kanal;

namespace GUIModulKonfiguration
{
    /// <summary>
    /// Argumente beim Drücken von "Erweitert" im Kontextmenü eines Kanals
    /// </summary>
    public sealed class KontextMenüKanalEinstellungenGedrücktEventArgs : EventArgs
    {
        /// <summary>
        /// Der Kanal, dessen Einstellungen geöffnet werden sollen
        /// </summary>
        private Kanal priv_Kanal;
        /// <summary>
        /// IP-Adresse des Computers, zu dem der Kanal gehört
        /// </summary>
        private IPAddress priv_IPAdresse;

        /// <summary>
        /// Der Kanal, dessen Einstellungen geöffnet werden sollen
        /// </summary>
        public Kanal Kanal { get { return priv_Kanal; } }

        /// <summary>
        /// IP-Adresse des Computers, zu dem der Kanal gehört
        /// </summary>
        public IPAddress IPAdresse { get { return priv_IPAdresse; } }

        /// <summary>
        /// Erzeugt die Argumente aus dem Kanal und der IP-Adresse des Kontextmenüs
        /// </summary>
        /// <param name="in_Kanal">Der Kanal, dessen Einstellungen geöffnet werden sollen</param>
        /// <param name="in_IPAdresse">IP-Adresse des Computers</param>
        public KontextMenüKanalEinstellungenGedrücktEventArgs(Kanal in_Kanal, IPAddress in_IPAdresse)
        {
            priv_Kanal = in_Kanal;
            priv_IPAdresse = in_IPAdresse;
        }
    }
}
