/*
 * Event data for the end of a module search. StandardEventArgs keeps the interface and computer
 * identification strings. This class adds a plugin GUID, which is set once in the constructor and
 * exposed through a read-only property.
 */
using System;

namespace KommunikationShared
{
    [Serializable()]
    public sealed class ModulSucheBeendetEventArgs : StandardEventArgs
    {
        private Guid priv_PlugInGUID;

        /// <summary>
        ///GUID des PlugIns
        /// </summary>
        public Guid PlugInGUID
        {
            get
            {
                return priv_PlugInGUID;
            }
        }

        /// <summary>
        /// Konstruktor für die Event-Nachricht
        /// </summary>
        public ModulSucheBeendetEventArgs(string in_str_EindeutigeSchnittstellenIdentifikation, string in_str_EindeutigeComputerIdentifikation, Guid in_PlugInGUID)
            : base(in_str_EindeutigeSchnittstellenIdentifikation, in_str_EindeutigeComputerIdentifikation)
        {
            priv_PlugInGUID = in_PlugInGUID;
        }
    }
}
