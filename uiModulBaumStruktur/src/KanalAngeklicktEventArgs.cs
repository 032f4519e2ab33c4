/*
 * Event arguments that carry a KanalBeschreibung Kanal along with the MAC and IP address. The
 * Kanal is stored as passed and is never replaced after construction.
 */
using KanalBeschreibung;

namespace uiModulBaumStruktur {
    public sealed class KanalAngeklicktEventArgs : BaumStrukturEventArgs {
        KanalBeschreibung.KanalBeschreibung.Kanal priv_Kanal;
        public KanalBeschreibung.KanalBeschreibung.Kanal Kanal {
            get {
                return this.priv_Kanal;
            }
        }

        public KanalAngeklicktEventArgs(KanalBeschreibung.KanalBeschreibung.Kanal in_Kanal, string in_str_MACAdresse, System.Net.IPAddress in_IPAdresse) : base(in_str_MACAdresse, in_IPAdresse) {
            this.priv_Kanal = in_Kanal;
        }
    }
}
