using System;
using System.Net;
using Kanal = KanalBeschreibung.KanalBeschreibung.Kanal;

namespace GUIModulKonfiguration
{
    /// <summary>
    /// Argumente beim Übernehmen der Einstellungen eines Kanals im Kontextmenü
    /// </summary>
    public sealed class KontextMenüKanalÜbernehmenGedrücktEventArgs : EventArgs
    {
        /// <summary>
        /// Der Kanal mit den übernommenen Einstellungen
        /// </summary>
        private Kanal priv_Kanal;
        /// <summary>
        /// IP-Adresse des Computers, zu dem der Kanal gehört
        /// </summary>
        private IPAddress priv_IPAdresse;

        /// <summary>
        /// Der Kanal mit den übernommenen Einstellungen
        /// </summary>
        public Kanal Kanal { get { return priv_Kanal; } }

        /// <summary>
        /// IP-Adresse des Computers, zu dem der Kanal gehört
        /// </summary>
        public IPAddress IPAdresse { get { return priv_IPAdresse; } }

        /// <summary>
        /// Erzeugt die Argumente aus dem Kanal und der IP-Adresse des Kontextmenüs
        /// </summary>
        /// <param name="in_Kanal">Der Kanal mit den übernommenen Einstellungen</param>
        /// <param name="in_IPAdresse">IP-Adresse des Computers</param>
        public KontextMenüKanalÜbernehmenGedrücktEventArgs(Kanal in_Kanal, IPAddress in_IPAdresse)
        {
            priv_Kanal = in_Kanal;
            priv_IPAdresse = in_IPAdresse;
        }
    }
}
