/*
 * Event arguments that carry a KanalBeschreibung Knoten along with the MAC and IP address. The
 * Knoten is stored as passed and is never replaced after construction.
 */
using KanalBeschreibung;

namespace uiModulBaumStruktur {
    public sealed class KnotenAngeklicktEventArgs : BaumStrukturEventArgs {
        KanalBeschreibung.KanalBeschreibung.Knoten priv_Knoten;
        public KanalBeschreibung.KanalBeschreibung.Knoten Knoten {
            get {
                return this.priv_Knoten;
            }
        }

        public KnotenAngeklicktEventArgs(KanalBeschreibung.KanalBeschreibung.Knoten in_Knoten, string in_str_MACAdresse, System.Net.IPAddress in_IPAdresse) : base(in_str_MACAdresse, in_IPAdresse) {
            this.priv_Knoten = in_Knoten;
        }
    }
}
