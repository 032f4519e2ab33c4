using System;
using System.Net;
using System.Windows.Forms;
using DatenbankVerbindungShared;

namespace GUIModulKonfiguration
{
    /// <summary>
    /// Zeigt Name, IP- und MAC-Adresse und die Datenbankverbindung eines Computers und bietet an,
    /// seine Schnittstellen neu einzulesen.
    /// </summary>
    public partial class uc_ComputerInformationen : uc_InformationenBasis
    {
        #region private Felder

        private string priv_str_ComputerName;
        private IPAddress priv_IPAdresse;
        private string priv_str_MACAdresse;
        private iDatenbankVerbindung priv_DatenbankVerbindung;

        #endregion

        #region Properties

        /// <summary>
        /// Name des Computers, steht als Überschrift über den Angaben
        /// </summary>
        public string ComputerName
        {
            get { return priv_str_ComputerName; }
            set
            {
                priv_str_ComputerName = value;
                UpdateUI();
            }
        }

        /// <summary>
        /// IP-Adresse des Computers
        /// </summary>
        public IPAddress IPAdresse
        {
            get { return priv_IPAdresse; }
            set
            {
                priv_IPAdresse = value;
                UpdateUI();
            }
        }

        /// <summary>
        /// MAC-Adresse des Computers
        /// </summary>
        public string MACAdresse
        {
            get { return priv_str_MACAdresse; }
            set
            {
                priv_str_MACAdresse = value;
                UpdateUI();
            }
        }

        /// <summary>
        /// Die Datenbankverbindung, deren Name angezeigt wird
        /// </summary>
        public iDatenbankVerbindung DatenbankVerbindung
        {
            get { return priv_DatenbankVerbindung; }
            set
            {
                priv_DatenbankVerbindung = value;
                UpdateUI();
            }
        }

        #endregion

        #region Ereignisse

        /// <summary>
        /// Tritt ein, wenn die Schnittstellen des Computers neu eingelesen werden sollen.
        /// </summary>
        public event f_ComputerEinstellungenKontextMenü.SchnittstellenNeuEinlesenEventHandler evh_SchnittstellenNeuEinlesen;

        /// <summary>
        /// Button: Schnittstellen neu einlesen
        /// </summary>
        private void btn_SchnittstellenNeuEinlesen_Click(object sender, EventArgs e)
        {
            if (evh_SchnittstellenNeuEinlesen != null) evh_SchnittstellenNeuEinlesen(this, new f_ComputerEinstellungenKontextMenü.SchnittstellenNeuEinlesenAngeklicktEventArgs(priv_str_MACAdresse, priv_IPAdresse));
        }

        #endregion

        #region private Funktionen

        /// <summary>
        /// Schreibt Beschriftungen und Angaben in die Labels.
        /// </summary>
        protected override void TexteSetzen()
        {
            gb_ComputerInformationen.Text = priv_str_ComputerName;
            ls_IPAdresse.Text = Lokalisierung.Properties.Resources.Labels_IPAdresse;
            ls_MACAdresse.Text = Lokalisierung.Properties.Resources.Labels_MACAdresse;
            ls_Datenbank.Text = Lokalisierung.Properties.Resources.Labels_Datenbank;
            btn_SchnittstellenNeuEinlesen.Text = Lokalisierung.Properties.Resources.Labels_Schnittstelle + " " + Lokalisierung.Properties.Resources.Labels_Einlesen;

            l_IPAdresse.Text = (priv_IPAdresse != null) ? priv_IPAdresse.ToString() : "";
            l_MACAdresse.Text = priv_str_MACAdresse;
            l_Datenbank.Text = (priv_DatenbankVerbindung != null) ? priv_DatenbankVerbindung.DatenbankVerbindungsName() : "";
        }

        #endregion

        #region Konstruktor

        /// <summary>
        /// Erstellt eine neue Instanz der Klasse.
        /// </summary>
        public uc_ComputerInformationen()
        {
            InitializeComponent();
        }

        #endregion
    }
}
