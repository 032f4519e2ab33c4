/*
 * Event arguments that carry a SchaltAusgang, a type nested inside KanalBeschreibung's
 * SchaltModul, along with the MAC and IP address. The output is stored as passed and is only read
 * afterwards through the property.
 */
using KanalBeschreibung;

namespace uiModulBaumStruktur {
    public sealed class SchaltAusgangAngeklicktEventArgs : BaumStrukturEventArgs {
        KanalBeschreibung.KanalBeschreibung.SchaltModul.SchaltAusgang priv_SchaltAusgang;
        public KanalBeschreibung.KanalBeschreibung.SchaltModul.SchaltAusgang SchaltAusgang {
            get {
                return this.priv_SchaltAusgang;
            }
        }

        public SchaltAusgangAngeklicktEventArgs(KanalBeschreibung.KanalBeschreibung.SchaltModul.SchaltAusgang in_SchaltAusgang, string in_str_MACAdresse, System.Net.IPAddress in_IPAdresse) : base(in_str_MACAdresse, in_IPAdresse) {
            this.priv_SchaltAusgang = in_SchaltAusgang;
        }
    }
}
