/*
 * Event arguments that carry a KanalBeschreibung Schnittstelle along with the MAC and IP address.
 * Its shape matches the Freigeben and Löschen arguments, so only the class type tells the three
 * events apart.
 */
using KanalBeschreibung;

namespace uiModulBaumStruktur {
    public sealed class SchnittstelleAngeklicktEventArgs : BaumStrukturEventArgs {
        KanalBeschreibung.KanalBeschreibung.Schnittstelle priv_Schnittstelle;
        public KanalBeschreibung.KanalBeschreibung.Schnittstelle Schnittstelle {
            get {
                return this.priv_Schnittstelle;
            }
        }

        public SchnittstelleAngeklicktEventArgs(KanalBeschreibung.KanalBeschreibung.Schnittstelle in_Schnittstelle, string in_str_MACAdresse, System.Net.IPAddress in_IPAdresse) : base(in_str_MACAdresse, in_IPAdresse) {
            this.priv_Schnittstelle = in_Schnittstelle;
        }
    }
}
