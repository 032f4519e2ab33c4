using System;
using System.Windows.Forms;
using WerteTypen;

namespace GUIModulKonfiguration
{
    /// <summary>
    /// Zeigt die Kenndaten eines Kanals im Kontextmenü: Seriennummer, Kanalnummer,
    /// Beschreibungsname und den aktuellen Messwert mit Einheit.
    /// </summary>
    public partial class uc_KanalInformationen : uc_InformationenBasis
    {
        #region private Felder

        private KanalBeschreibung.KanalBeschreibung.Kanal priv_Kanal;

        #endregion

        #region Properties

        /// <summary>
        /// Setzt bzw. liefert den angezeigten Kanal; null wird nicht übernommen.
        /// </summary>
        public KanalBeschreibung.KanalBeschreibung.Kanal Kanal
        {
            get { return priv_Kanal; }
            set
            {
                if (value != null)
                {
                    priv_Kanal = value;
                    UpdateUI();
                }
            }
        }

        #endregion

        #region private Funktionen

        /// <summary>
        /// Schreibt Beschriftungen und Kanaldaten in die Labels.
        /// </summary>
        protected override void TexteSetzen()
        {
            gb_KanalInformationen.Text = Lokalisierung.Properties.Resources.Labels_Kanal;
            ls_SerienNummer.Text = Lokalisierung.Properties.Resources.Labels_SerienNummer;
            ls_KanalNummer.Text = Lokalisierung.Properties.Resources.Labels_Kanal;
            ls_BeschreibungsName.Text = Lokalisierung.Properties.Resources.Labels_KanalBeschreibungsName;
            ls_Messwert.Text = Lokalisierung.Properties.Resources.Labels_Messwert;

            if (priv_Kanal != null)
            {
                l_SerienNummer.Text = priv_Kanal.Identifikation;
                l_KanalNummer.Text = priv_Kanal.KanalNummer.ToString();
                l_BeschreibungsName.Text = priv_Kanal.BeschreibungName;
                // Ohne gültigen Messwert steht dort der Fehlertext des Messwerts.
                if (priv_Kanal.AnzeigeMesswert != null)
                {
                    l_Messwert.Text = string.Format("{0} {1}", priv_Kanal.AnzeigeMesswert.Value.ToString(priv_Kanal.ZahlenFormat, Sprache),
                        Lokalisierung.Lokalisierung.Einheiten.GetString(priv_Kanal.AnzeigeEinheit));
                }
                else
                {
                    l_Messwert.Text = Lokalisierung.Lokalisierung.FehlerMeldungen.GetText(priv_Kanal.FehlerCode(WerteTyp.eAnzeigeMesswert));
                }
            }
        }

        #endregion

        #region Konstruktor

        /// <summary>
        /// Erstellt eine neue Instanz der Klasse.
        /// </summary>
        public uc_KanalInformationen()
        {
            InitializeComponent();
        }

        #endregion
    }
}
