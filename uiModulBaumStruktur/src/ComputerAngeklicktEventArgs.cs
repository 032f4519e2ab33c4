/*
 * Event arguments that carry a KanalBeschreibung Computer together with the MAC and IP address.
 * The base constructor stores those two first, and then the Computer is stored as given.
 */
using KanalBeschreibung;

namespace uiModulBaumStruktur {
    public sealed class ComputerAngeklicktEventArgs : BaumStrukturEventArgs {
        KanalBeschreibung.KanalBeschreibung.Computer priv_Computer;
        public KanalBeschreibung.KanalBeschreibung.Computer Computer {
            get {
                return this.priv_Computer;
            }
        }

        public ComputerAngeklicktEventArgs(KanalBeschreibung.KanalBeschreibung.Computer in_Computer, string in_str_MACAdresse, System.Net.IPAddress in_IPAdresse) : base(in_str_MACAdresse, in_IPAdresse) {
            this.priv_Computer = in_Computer;
        }
    }
}
