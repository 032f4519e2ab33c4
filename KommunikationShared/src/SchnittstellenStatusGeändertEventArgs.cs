/*
 * Event data for a change of an interface's status, passed to
 * SchnittstellenStatusGeändertEventHandler. The base class SchnittstellenBaseEventArgs stores the
 * interface name and plugin type, and this class adds the Schnittstelle.Status passed in. The
 * status is set once in the constructor and only read afterwards, so no handler can change what
 * other handlers of the same event see.
 */
using System;
using static KanalBeschreibung.KanalBeschreibung;


namespace KommunikationShared
{
    /// <summary>
    /// Klasse für die Schnittstellenstatus-geändert-Einträge
    /// </summary>
    [Serializable()]
    public sealed class SchnittstellenStatusGeändertEventArgs : SchnittstellenBaseEventArgs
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
        public SchnittstellenStatusGeändertEventArgs(Schnittstelle.Status in_SchnittstellenStatus, string in_str_SchnittstellenBezeichnung, Type in_PluginType)
            : base(in_str_SchnittstellenBezeichnung, in_PluginType)
        {
            priv_SchnittstellenStatus = in_SchnittstellenStatus;
        }

    }
}
