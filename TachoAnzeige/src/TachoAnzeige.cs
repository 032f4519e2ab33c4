/*
 * Adapts the tachometer control uc_TachoAnzeige to the plugin interface iGUIDarstellung. A
 * database connection must be set through DatenbankVerbindung(...) before GUIAnzeigeGenerieren;
 * otherwise no control is built. Each successful call creates a new control and stores it in
 * priv_TachoAnzeige, replacing the earlier one. Nearly every other member forwards to that stored
 * control. Without a control, they fall back to null, 2500 ms or the resource label, or do
 * nothing.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using static KanalBeschreibung.KanalBeschreibung;
using DatenbankVerbindungShared;
using NetzwerkVerbindungShared;
using Ressourcen = Lokalisierung.Properties.Resources;
using FehlerBerichtErstattung;

namespace TachoAnzeige
{
    /// <summary>
    /// Darstellungs-Plugin des Tachometers: verbindet die Schnittstelle iGUIDarstellung mit dem
    /// Steuerelement uc_TachoAnzeige.
    /// </summary>
    public class TachoAnzeige :
        GUIKurvenDarstellungShared.iGUIDarstellung
    {
        #region "Schnittstellendeklaration"

        #region Eigenschaften

        public string InterfaceName
        {
            get { return Ressourcen.Labels_TachOMeterDarstellung; }
        }

        private Authentifizierung priv_AktuelleAuthentifizierung = null;

        public Authentifizierung AktuelleAuthentifizierung
        {
            get { return priv_AktuelleAuthentifizierung; }
            set { priv_AktuelleAuthentifizierung = value; }
        }

        #endregion

        #region Benutzeroberfläche Anzeigen/Zurückgeben

        /// <summary>
        /// Holds only the most recently generated control, so controls handed out earlier no longer
        /// receive interval, language, redraw or channel changes.
        /// </summary>
        private uc_TachoAnzeige priv_TachoAnzeige;

        /// <summary>
        /// Ohne Datenbankverbindung gibt es keine Anzeige (null); jeder Aufruf erzeugt eine neue.
        /// </summary>
        public Control GUIAnzeigeGenerieren()
        {
            if (priv_DatenBankVerbindung != null)
            {
                priv_TachoAnzeige = new uc_TachoAnzeige();
                // The connection is passed only at creation, so a connection set later through
                // DatenbankVerbindung(...) does not reach an existing control.
                priv_TachoAnzeige.DatenbankVerbindung = priv_DatenBankVerbindung;
                priv_TachoAnzeige.Dock = DockStyle.Fill;
                return priv_TachoAnzeige;
            }
            return null;
        }

        public bool LiveAnzeige()
        {
            // Constant: the tachometer always reports itself as a live display.
            return true;
        }

        #endregion

        #region Anzeigeaktualität

        public DateTime? LetztesUpdate()
        {
            if (priv_TachoAnzeige != null)
            {
                return priv_TachoAnzeige.LetztesZeitUpdate;
            }
            return null;
        }

        public void IntervalZeit(double in_dbl_IntervalZeit)
        {
            // The value is taken as milliseconds, so 1000 becomes a one-second cycle. Without a
            // control the value is dropped and is not applied to a control created later.
            if (priv_TachoAnzeige != null)
                priv_TachoAnzeige.ZyklusZeit = TimeSpan.FromMilliseconds(in_dbl_IntervalZeit);
        }

        /// <summary>
        /// Die Zykluszeit des angezeigten Kanals in ms; ohne Anzeige 2500 ms.
        /// </summary>
        public double IntervalZeit()
        {
            if (priv_TachoAnzeige != null)
                return priv_TachoAnzeige.ZyklusZeit.TotalMilliseconds;
            return 2500;
        }

        public void AnsichtNeuZeichnen()
        {
            if (priv_TachoAnzeige != null)
                priv_TachoAnzeige.TachoAnzeigeErneuern();
        }

        #endregion

        #region Datenbank

        private iDatenbankVerbindung priv_DatenBankVerbindung = null;

        public iDatenbankVerbindung DatenbankVerbindung()
        {
            return priv_DatenBankVerbindung;
        }

        public void DatenbankVerbindung(iDatenbankVerbindung in_DatenBankVerbindung)
        {
            priv_DatenBankVerbindung = in_DatenBankVerbindung;
        }

        #endregion

        #region Sprach Einstellungen

        public void Sprache(CultureInfo in_Sprache)
        {
            // The language is not kept here; the Sprache() getter returns the global localization
            // setting, not this value.
            if (priv_TachoAnzeige != null)
                priv_TachoAnzeige.Sprache = in_Sprache;
        }

        public CultureInfo Sprache()
        {
            return Lokalisierung.Lokalisierung.Sprache;
        }

        public string EmpfohleneFensterÜberschrift()
        {
            if (priv_TachoAnzeige != null)
                return priv_TachoAnzeige.EmpfohleneFensterÜberschrift;
            // Before a control exists, the caption falls back to the same resource text as
            // InterfaceName.
            return Ressourcen.Labels_TachOMeterDarstellung;
        }

        #endregion

        #region Kanäle

        /// <summary>
        /// Fehler (auch eine fehlende Anzeige) werden berichtet und ergeben -1.
        /// </summary>
        public long KanalHinzufügen(Kanal in_Kanal)
        {
            try
            {
                // Without a control this call throws on the null field, and the catch turns that
                // into -1.
                return priv_TachoAnzeige.KanalHinzufügen(in_Kanal);
            }
            catch (Exception excep)
            {
                // Reports the error with this type and method, then falls through to the -1
                // result.
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), excep);
            }
            return -1;
        }

        public long AnzahlDerMaximalMöglichenKanäle
        {
            // Matches AktiveKanäle, which hands out and accepts only single-element arrays.
            get { return 1; }
        }

        /// <summary>
        /// Der Kanal auf dem Tacho; gesetzt wird nur der erste Eintrag eines Arrays der Länge 1.
        /// </summary>
        public Kanal[] AktiveKanäle
        {
            get
            {
                if (priv_TachoAnzeige != null && priv_TachoAnzeige.AktiverKanal != null)
                {
                    return new Kanal[] { priv_TachoAnzeige.AktiverKanal };
                }
                // Returns null rather than an empty array when there is no control or no channel,
                // so callers must check for null.
                return null;
            }
            set
            {
                // A null array, an array of any other length, or a null first entry is ignored
                // without notice, leaving the current channel unchanged.
                if (priv_TachoAnzeige != null && value != null && value.Length == 1 && value[0] != null)
                {
                    priv_TachoAnzeige.AktiverKanal = value[0];
                }
            }
        }

        #endregion
        #endregion
    }
}
