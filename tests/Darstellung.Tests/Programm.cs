using System;
using Gemeinsam;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Darstellung.Tests
{
    /// <summary>
    /// Das Darstellungsfenster sucht seine Plug-ins in Application.StartupPath\Plugins, und das ist der
    /// Ordner des Programms, das läuft. Unter dem Testhost ist das der Ordner des Testhosts; darum führt
    /// jeder Test sich selbst in diesem Programm aus, in einem eigenen Prozess im Ausgabeordner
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
