/*
 * Event arguments that carry a KanalBeschreibung Modul along with the MAC and IP address. The
 * Modul is stored as passed and is never replaced after construction.
 */
using KanalBeschreibung;

namespace uiModulBaumStruktur {
    public sealed class ModulAngeklicktEventArgs : BaumStrukturEventArgs {
        KanalBeschreibung.KanalBeschreibung.Modul priv_Modul;
        public KanalBeschreibung.KanalBeschreibung.Modul Modul {
            get {
                return this.priv_Modul;
            }
        }

        public ModulAngeklicktEventArgs(KanalBeschreibung.KanalBeschreibung.Modul in_Modul, string in_str_MACAdresse, System.Net.IPAddress in_IPAdresse) : base(in_str_MACAdresse, in_IPAdresse) {
            this.priv_Modul = in_Modul;
        }
    }
}
