/*
 * Starts the Windows Forms application and runs the f_SchaltModulKonfiguration form as the main
 * window until it closes.
 */
using System;
using System.Windows.Forms;

namespace GUIModulKonfiguration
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
            // This must run before any window is created; otherwise Windows Forms throws an
            // InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new f_SchaltModulKonfiguration());
        }
    }
}
