/*
 * Event arguments that carry a KanalBeschreibung SchaltModul along with the MAC and IP address.
 * The SchaltModul is stored as passed and is only read afterwards through its read-only property.
 */
using KanalBeschreibung;

namespace uiModulBaumStruktur {
    public sealed class SchaltModulAngeklicktEventArgs : BaumStrukturEventArgs {
        KanalBeschreibung.KanalBeschreibung.SchaltModul priv_SchaltModul;
        public KanalBeschreibung.KanalBeschreibung.SchaltModul SchaltModul {
            get {
                return this.priv_SchaltModul;
            }
        }

        public SchaltModulAngeklicktEventArgs(KanalBeschreibung.KanalBeschreibung.SchaltModul in_SchaltModul, string in_str_MACAdresse, System.Net.IPAddress in_IPAdresse) : base(in_str_MACAdresse, in_IPAdresse) {
            this.priv_SchaltModul = in_SchaltModul;
        }
    }
}
