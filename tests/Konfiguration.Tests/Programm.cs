using System;
using Gemeinsam;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Konfiguration.Tests
{
    /// <summary>
    /// Die Schaltausgänge suchen ihre Schaltfunktionen in Application.StartupPath\Plugins, dem Ordner
    /// des laufenden Programms; unter dem Testhost ist das der Ordner des Testhosts. Solche Tests führen
    /// sich darum selbst in diesem Programm aus, in einem eigenen Prozess im Ausgabeordner, der wie
    /// beim Programm GUIModulKonfiguration.exe das Verzeichnis Plugins/ enthält
    /// (EigenerProzess.ImEigenenProzess).
    /// </summary>
    public static class Programm
    {
        /// <summary>
        /// Führt die Testmethode args[1] der Klasse args[0] aus; 0, wenn sie ohne Ausnahme endet.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            return EigenerProzess.MethodeAusführen(args);
        }
    }
}
