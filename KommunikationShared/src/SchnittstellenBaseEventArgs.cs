using System;

namespace KommunikationShared
{
    /// <summary>
    /// BasisKlasse für die EventNachrichtenbehandlungsklassen
    /// </summary>
    [Serializable()]
    public abstract class SchnittstellenBaseEventArgs : EventArgs
    {
        /// <summary>
        /// Both fields are set once in the constructor and only read afterwards, so an instance
        /// does not change after it is built.
        /// </summary>
        private string priv_str_SchnittstellenBezeichnung;
        /// <summary>
        /// Holds the plug-in class that raised the event, so a receiver can tell plug-ins apart
        /// even when they report the same interface name.
        /// </summary>
        private Type priv_PluginType;

        #region Eigenschaften

        /// <summary>
        /// Name der verwendeten Kommunikationsschnittstelle
        /// </summary>
        public string SchnittstellenBezeichnung
        {
            get
            {
                return priv_str_SchnittstellenBezeichnung;
            }
        }

        /// <summary>
        /// Typ der verwendeten Kommunikationsschnittstelle
        /// </summary>
        public Type PluginType
        {
            get
            {
                return priv_PluginType;
            }
        }

        #endregion

        /// <summary>
        /// Konstruktor der Event-Nachricht
        /// </summary>
        public SchnittstellenBaseEventArgs(string in_str_SchnittstellenBezeichnung, Type in_PluginType)
        {
            // No null check is made, so a null name or type passes through to every receiver
            // unchanged.
            priv_str_SchnittstellenBezeichnung = in_str_SchnittstellenBezeichnung;
            priv_PluginType = in_PluginType;
        }
    }
}
