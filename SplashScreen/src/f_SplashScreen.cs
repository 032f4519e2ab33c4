using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using FehlerBerichtErstattung;

namespace SplashScreen
{
    /// <summary>
    /// Startfenster eines Programms: zeigt das Logo auf einer Hintergrundfarbe und die Assemblies,
    /// die während des Starts geladen werden.
    /// </summary>
    public partial class f_SplashScreen : Form
    {
        public f_SplashScreen()
        {
            InitializeComponent();
        }

        #region Properties

        /// <summary>
        /// Hintergrundfarbe als Name einer bekannten Farbe, z.B. KnownColor.BurlyWood.ToString()
        /// </summary>
        public string HintergrundFarbe
        {
            set
            {
                this.BackColor = Color.FromName(value);
            }
        }

        /// <summary>
        /// Logo des Programms
        /// </summary>
        public Image Logo
        {
            set
            {
                pb_Logo.Image = value;
            }
        }

        /// <summary>
        /// Eine gerade geladene Assembly: ihr Name kommt ans Ende der Liste und wird sofort gezeichnet,
        /// auch solange der Start die Nachrichtenschleife noch nicht laufen lässt.
        /// </summary>
        public Assembly NeueAssemblyGeladen
        {
            set
            {
                try
                {
                    if (this.IsDisposed || value == null)
                        return;

                    string str_Name = value.GetName().Name;
                    MethodInvoker mi = delegate
                    {
                        lb_Assemblies.Items.Add(str_Name);
                        lb_Assemblies.TopIndex = lb_Assemblies.Items.Count - 1;
                        pb_Logo.Refresh();
                        lb_Assemblies.Refresh();
                    };
                    // Assemblies können auf jedem Thread geladen werden
                    if (this.InvokeRequired)
                        this.BeginInvoke(mi);
                    else
                        mi();
                }
                catch (Exception Fehler)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), Fehler, false);
                }
            }
        }

        #endregion
    }
}
