/*
 * Abstract base for the tree's event arguments: holds a MAC address string and an IPAddress, both
 * stored once by the constructor exactly as given, with no null check, and exposed only through
 * read-only properties.
 */
namespace uiModulBaumStruktur {
    public abstract class BaumStrukturEventArgs {
        string priv_str_MACAdresse;
        public string MACAdresse {
            get {
                return this.priv_str_MACAdresse;
            }
        }

        System.Net.IPAddress priv_IPAdresse;
        public System.Net.IPAddress IPAdresse {
            get {
                return this.priv_IPAdresse;
            }
        }

        public BaumStrukturEventArgs(string in_str_MACAdresse, System.Net.IPAddress in_IPAdresse) {
            this.priv_str_MACAdresse = in_str_MACAdresse;
            this.priv_IPAdresse = in_IPAdresse;
        }
    }
}
