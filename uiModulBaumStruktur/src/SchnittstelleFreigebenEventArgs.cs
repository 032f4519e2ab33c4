/*
 * Event arguments that carry a Schnittstelle along with the MAC and IP address. The fields are
 * identical to the Angeklickt and Löschen classes, so the event meaning comes from the class type
 * alone.
 */
using KanalBeschreibung;

namespace uiModulBaumStruktur {
    public sealed class SchnittstelleFreigebenEventArgs : BaumStrukturEventArgs {
        KanalBeschreibung.KanalBeschreibung.Schnittstelle priv_Schnittstelle;
        public KanalBeschreibung.KanalBeschreibung.Schnittstelle Schnittstelle {
            get {
                return this.priv_Schnittstelle;
            }
        }

        public SchnittstelleFreigebenEventArgs(KanalBeschreibung.KanalBeschreibung.Schnittstelle in_Schnittstelle, string in_str_MACAdresse, System.Net.IPAddress in_IPAdresse) : base(in_str_MACAdresse, in_IPAdresse) {
            this.priv_Schnittstelle = in_Schnittstelle;
        }
    }
}
