/*
 * Event arguments that carry a KanalBeschreibung VirtuellerKanal along with the MAC and IP
 * address. The channel is stored exactly as passed and is not replaced after construction, and the
 * property only reads it back.
 */
using KanalBeschreibung;

namespace uiModulBaumStruktur {
    public sealed class VirtuellenKanalAngeklicktEventArgs : BaumStrukturEventArgs {
        KanalBeschreibung.KanalBeschreibung.VirtuellerKanal priv_VirtuellerKanal;
        public KanalBeschreibung.KanalBeschreibung.VirtuellerKanal VirtuellerKanal {
            get {
                return this.priv_VirtuellerKanal;
            }
        }

        public VirtuellenKanalAngeklicktEventArgs(KanalBeschreibung.KanalBeschreibung.VirtuellerKanal in_VirtuellerKanal, string in_str_MACAdresse, System.Net.IPAddress in_IPAdresse) : base(in_str_MACAdresse, in_IPAdresse) {
            this.priv_VirtuellerKanal = in_VirtuellerKanal;
        }
    }
}
