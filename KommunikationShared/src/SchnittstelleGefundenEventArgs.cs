/*
 * Event data for a found communication interface. It derives from SchnittstellenBaseEventArgs,
 * whose constructor stores the interface name and plugin type, and it adds a Schnittstelle.Status
 * value given at construction. Its fields and constructor match
 * SchnittstellenStatusGeändertEventArgs, so the two differ only in their type.
 */
using System;
using static KanalBeschreibung.KanalBeschreibung;


namespace KommunikationShared
{
    /// <summary>
    /// Klasse für die Schnittstellen-gefunden-Einträge
    /// </summary>
    [Serializable()]
    public sealed class SchnittstelleGefundenEventArgs : SchnittstellenBaseEventArgs
    {
        private Schnittstelle.Status priv_SchnittstellenStatus;

        /// <summary>
        /// Status der Kommunikationsschnittstelle
        /// </summary>
        public Schnittstelle.Status SchnittstellenStatus
        {
            get
            {
                return priv_SchnittstellenStatus;
            }
        }

        /// <summary>
        /// Konstruktor der Event-Nachricht
        /// </summary>
        public SchnittstelleGefundenEventArgs(Schnittstelle.Status in_SchnittstellenStatus, string in_str_SchnittstellenBezeichnung, Type in_PluginType)
            : base(in_str_SchnittstellenBezeichnung, in_PluginType)
        {
            priv_SchnittstellenStatus = in_SchnittstellenStatus;
        }
    }
}
