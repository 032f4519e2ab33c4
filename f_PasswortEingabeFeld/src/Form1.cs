using System.Windows.Forms;
using NetzwerkVerbindungShared;
using Lokalisierung.Properties;

namespace f_PasswortEingabeFeld
{
    /// <summary>
    /// Anmeldefenster: fragt Benutzername und Passwort ab. Die Texte stehen in der beim Öffnen
    /// eingestellten Sprache.
    /// </summary>
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();

            this.Text = Resources.Labels_AnzeigeClient;
            lbl_BenutzerName.Text = Resources.Labels_BenutzerName;
            lbl_Passwort.Text = Resources.Labels_Passwort;
            btn_OK.Text = Resources.Labels_OK;
            btn_Abbrechen.Text = Resources.Labels_Abbrechen;
        }

        /// <summary>
        /// Text über den Eingabefeldern, z.B. wofür die Anmeldung gilt
        /// </summary>
        public string BeschreibungsText
        {
            set
            {
                lbl_Beschreibung.Text = value;
            }
        }

        /// <summary>
        /// Die eingegebene Anmeldung, das Passwort als MD5-Summe; null, wenn das Fenster nicht mit OK
        /// geschlossen wurde
        /// </summary>
        public Authentifizierung Authentifizierung
        {
            get
            {
                if (this.DialogResult != DialogResult.OK)
                    return null;
                return new Authentifizierung(tb_BenutzerName.Text, tb_Passwort.Text);
            }
        }
    }
}
