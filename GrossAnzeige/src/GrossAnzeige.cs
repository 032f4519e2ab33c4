/*
 * Adapts a single-channel large display control to the iGUIDarstellung display interface. A host
 * first passes in a database connection, then calls GUIAnzeigeGenerieren, which builds the
 * control, docks it to fill and gives it that connection, or returns null if no connection is set.
 * Later calls for interval, redraw, language and channels forward to that control, so they rely on
 * GUIAnzeigeGenerieren having run. Some members fall back to defaults while no control exists; the
 * interval setter, AnsichtNeuZeichnen and AktiveKanäle use it directly. At most one channel is
 * shown at a time.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.Reflection;
using static KanalBeschreibung.KanalBeschreibung;
using DatenbankVerbindungShared;
using NetzwerkVerbindungShared;
using Ressourcen = Lokalisierung.Properties.Resources;
using FehlerBerichtErstattung;

namespace GrossAnzeige
{
        public class GrossAnzeige : 
            GUIKurvenDarstellungShared.iGUIDarstellung
    {
            #region "Schnittstellendeklaration"

            #region Eigenschaften

        /// <summary>
        /// Returns the same localized text as InterfaceName.
        /// </summary>
        public string Name
        {
            get
            {
                    return this.InterfaceName;
            }
        }


        public string InterfaceName
        {
            get
                {
                    try
                    {
                        // If reading the localized resource throws, the fixed fallback text below
                        // is used.
                        return Ressourcen.Labels_Fenster;
                    }
                    catch (Exception)
                    {
                        return "GrossAnzeige";
                    }
            }
        }

            private Authentifizierung priv_AktuelleAuthentifizierung = null;

            public Authentifizierung AktuelleAuthentifizierung
            {
                get
                {
                    if(priv_AktuelleAuthentifizierung != null)
                    {
                        return priv_AktuelleAuthentifizierung;
                    }
                    else
                    {
                        return null;
                    }
                }
                set
                {
                    // A new login replaces the stored one only when it is null or its user name
                    // differs.
                    if (AktuelleAuthentifizierung != null)
                    {
                        if (value == null || priv_AktuelleAuthentifizierung.BenutzerName != value.BenutzerName)
                        {
                            priv_AktuelleAuthentifizierung = value;
                        }
                    }
                    else
                    {
                        // When nothing is stored yet, any value is taken as is, including null.
                        priv_AktuelleAuthentifizierung = value;
                    }
                }
            }

        #endregion

        #region Benutzeroberfläche Anzeigen/Zurückgeben

        /// <summary>
        /// Each call creates a new control and replaces priv_GrossAnzeige, so all later calls act
        /// only on the most recently returned control.
        /// </summary>
        public Control GUIAnzeigeGenerieren()
        {
                if (priv_DatenBankVerbindung != null)
                {
                    priv_GrossAnzeige = new uc_GrossAnzeige();
                    priv_GrossAnzeige.DatenbankVerbindung = priv_DatenBankVerbindung;
                    priv_GrossAnzeige.Dock = DockStyle.Fill;
                    return priv_GrossAnzeige;
                }
                return null;
        }

        #endregion

        #region Anzeigeart

            private uc_GrossAnzeige priv_GrossAnzeige;

        public bool LiveAnzeige()
        {
                return true;
        }

        #endregion

        #region Anzeigeaktualität
        #region Letzte Werte in Anzeige

        /// <summary>
        /// Returns null until a control has been built; otherwise it returns the control's last
        /// time update.
        /// </summary>
        public DateTime? LetztesUpdate()
        {
                if (priv_GrossAnzeige != null)
                {
                    return priv_GrossAnzeige.LetztesZeitUpdate;
                }
                return null;
        }

        #endregion

        #region IntervalZeiten

        public void IntervalZeit(double in_dbl_IntervalZeit)
        {
                // The value is taken as milliseconds and rounded by Convert.ToInt32, so 2500.6
                // becomes 2501 ms; a value outside the int range throws OverflowException.
                priv_GrossAnzeige.ZyklusZeit = new TimeSpan(0, 0, 0, 0, Convert.ToInt32(in_dbl_IntervalZeit));
        }

        public double IntervalZeit()
        {
                if(priv_GrossAnzeige != null)
                    return priv_GrossAnzeige.ZyklusZeit.TotalMilliseconds;
                // Reports 2500 ms when no control exists yet.
                return 2500;
        }

        #endregion
        #endregion

        #region Ansicht erneuern



        public void AnsichtNeuZeichnen()
        {
            priv_GrossAnzeige.Erneuern();
        }

        #endregion

        #region Anzuzeigende diagramme



        public DatenbankVerbindungShared.iDatenbankVerbindung DatenbankVerbindung()
        {
            return priv_DatenBankVerbindung;
        }
            private DatenbankVerbindungShared.iDatenbankVerbindung priv_DatenBankVerbindung = null;

        public void DatenbankVerbindung(iDatenbankVerbindung in_DatenBankVerbindung)
        {
            priv_DatenBankVerbindung = in_DatenBankVerbindung;
        }

        #endregion

        #region Sprach Einstellungen

        public void Sprache(CultureInfo in_Sprache)
        {
                // Before the control is built, the language is not stored and the call has no
                // effect.
                if (priv_GrossAnzeige != null)
                    priv_GrossAnzeige.Sprache = in_Sprache;
                
        }

        public CultureInfo Sprache()
        {
            // Reads the global localization culture rather than the control's, so it need not
            // match a value passed to the setter above.
            return Lokalisierung.Lokalisierung.Sprache;
        }

        public string EmpfohleneFensterÜberschrift()
        {
                if (priv_GrossAnzeige != null)
                    return priv_GrossAnzeige.EmpfohleneFensterÜberschrift;
                // Without a control, the full type name "GrossAnzeige.GrossAnzeige" is used as the
                // title.
                return this.GetType().ToString();
        }

        #endregion
        #region Kanäle

        public long KanalHinzufügen(Kanal in_Kanal)
        {
            try
            {
                    return priv_GrossAnzeige.KanalHinzufügen(in_Kanal);
            }
            catch (Exception excep)
            {
                    // Any exception from the control, including the one raised when no control
                    // exists yet, is reported here and then -1 is returned.
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), excep);                    
            }
            return -1;
        }

        public long AnzahlDerMaximalMöglichenKanäle
        {
            get { return 1; }
        }

        public Kanal[] AktiveKanäle
        {
            get
            {
                // Wraps the control's one active channel in a one-element array, or returns null
                // when there is none.
                Kanal Hilfskanal = priv_GrossAnzeige.AktiverKanal;
                if (Hilfskanal != null)
                {
                    Kanal[] Rückgabe = new Kanal[1];
                    Rückgabe[0] = Hilfskanal;
                    return Rückgabe;
                }
                return null;
            }
            set
            {
                // Only an array with one non-null element is applied; an empty array, two channels
                // or a null first entry is ignored silently and leaves the current channel in
                // place.
                if ((value != null) && (value.Length > 0) && (value.Length <= AnzahlDerMaximalMöglichenKanäle) && (value[0] != null))
                {
                    priv_GrossAnzeige.AktiverKanal = value[0];
                }
            }
        }
            #endregion
        #endregion                
    }
}
