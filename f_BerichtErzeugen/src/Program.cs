/*
 * Starts the Windows Forms message loop on a single-threaded apartment thread with the
 * f_BerichtFormatierungen form as its main window.
 */
using System;
using System.Windows.Forms;

namespace f_BerichtErzeugen
{
    static class Program
    {
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new f_BerichtFormatierungen());
        }
    }
}
