/*
 * Defines serializable event payloads for reported messages. The base holds the message kind, a
 * UTC timestamp and an interface name. A middle layer adds a free parameter array. Two sealed
 * classes each add a 64-bit code: one for status, one for messages. Each constructor hands its
 * shared values up the chain, so the base stamps the time whenever either sealed class is created.
 * All values are set only in constructors and are exposed read-only.
 */
using System;

namespace MeldungsAusgabe {
    [Serializable]
    public abstract class MeldungenBaseEventArgs : EventArgs {
        private ArtDerMeldung priv_ArtDerMeldung;
        private DateTime priv_ZeitpunktDerMeldung;
        private String priv_str_SchnittstellenName;

        public ArtDerMeldung ArtDerMeldung {
            get {
                return priv_ArtDerMeldung;
            }
        }
        public DateTime ZeitpunktDerMeldung {
            get {
                return priv_ZeitpunktDerMeldung;
            }
        }
        public String SchnittstellenName {
            get {
                return priv_str_SchnittstellenName;
            }
        }

        public MeldungenBaseEventArgs( ArtDerMeldung in_ArtDerMeldung,
            String in_str_SchnittstellenName ) {
            priv_str_SchnittstellenName = in_str_SchnittstellenName;
            // The time is taken when the args object is built, not when a handler reads it.
            // Converting Now to universal time gives UTC regardless of the local time zone.
            priv_ZeitpunktDerMeldung = DateTime.Now.ToUniversalTime();
            priv_ArtDerMeldung = in_ArtDerMeldung;
        }
    }

    [Serializable]
    public abstract class MeldungenParameterEventArgs : MeldungenBaseEventArgs {
        private object[] priv_oArr_Parameter;

        public object[] Parameter {
            get {
                return priv_oArr_Parameter;
            }
        }

        public MeldungenParameterEventArgs( object[] in_oArr_Parameter,
            ArtDerMeldung in_ArtDerMeldung,
            String in_str_SchnittstellenName ) : base( in_ArtDerMeldung, in_str_SchnittstellenName ) {
            // Only the array reference is stored, so the caller can still change its elements
            // afterwards. A null array is stored as is.
            priv_oArr_Parameter = in_oArr_Parameter;
        }
    }

    [Serializable]
    public sealed class StatusEventArgs : MeldungenParameterEventArgs {
        private Int64 priv_i64_StatusCode;

        public Int64 StatusCode {
            get {
                return priv_i64_StatusCode;
            }
        }

        public StatusEventArgs( Int64 in_i64_StatusCode, object[] in_oArr_Parameter, 
            ArtDerMeldung in_ArtDerMeldung, String in_str_SchnittstellenName ) :
            base( in_oArr_Parameter, in_ArtDerMeldung, in_str_SchnittstellenName ) {
            priv_i64_StatusCode = in_i64_StatusCode;
        }
    }

    [Serializable]
    public sealed class MeldungenEventArgs : MeldungenParameterEventArgs {
        private Int64 priv_i64_MeldungsCode;

        public Int64 MeldungsCode {
            get {
                return priv_i64_MeldungsCode;
            }
        }

        //Konstruktor-Definition
        public MeldungenEventArgs( Int64 in_i64_MeldungsCode, object[] in_oArr_Parameter,
            ArtDerMeldung in_ArtDerMeldung, String in_str_SchnittstellenName ) :
            base( in_oArr_Parameter, in_ArtDerMeldung, in_str_SchnittstellenName ) {
            priv_i64_MeldungsCode = in_i64_MeldungsCode;
        }
    }
}
