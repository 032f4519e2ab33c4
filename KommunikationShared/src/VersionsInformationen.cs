using System;
using System.Drawing;
using System.Windows.Forms;

namespace KommunikationShared
{
    /// <summary>
    /// Fenster mit den Versionsinformationen eines Kommunikations-Plug-ins (ShowVersionInfo)
    /// </summary>
    public partial class VersionsInformationen : Form
    {
        public VersionsInformationen()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Zeigt das Logo des Plug-ins im Fenster an
        /// </summary>
        /// <param name="in_Bild">Logo des Busses, null lässt das Bild leer</param>
        public void BildÄndern(Image in_Bild)
        {
            pb_Bild.Image = in_Bild;
        }
    }
}
