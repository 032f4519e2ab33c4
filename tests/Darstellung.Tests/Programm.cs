using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Darstellung.Tests
{
    /// <summary>
    /// Das Darstellungsfenster sucht seine Plug-ins in Application.StartupPath\Plugins, und das ist der
    /// Ordner des Programms, das läuft. Unter dem Testhost ist das der Ordner des Testhosts; darum führt
    /// jeder Test sich selbst in diesem Programm aus, in einem eigenen Prozess im Ausgabeordner.
    /// </summary>
    public static class Programm
    {
        /// <summary>
        /// Führt die Testmethode args[1] der Klasse args[0] aus; 0, wenn sie ohne Ausnahme endet.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            Type Klasse = typeof(Programm).Assembly.GetType(args[0], true);
            try
            {
                Klasse.GetMethod(args[1]).Invoke(Activator.CreateInstance(Klasse), null);
                return 0;
            }
            catch (TargetInvocationException ex)
            {
                Console.Error.WriteLine(ex.InnerException);
                return 1;
            }
        }

        /// <summary>
        /// Im Testhost: startet den aufrufenden Test in diesem Programm, prüft sein Ergebnis und gibt
        /// true zurück (der Test ist dann fertig). Im Programm selbst: false, der Test läuft weiter.
        /// </summary>
        public static bool ImEigenenProzess(object in_Test, [CallerMemberName] string in_str_Methode = null)
        {
            string str_Ordner = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            if (Path.GetFullPath(Application.StartupPath) == Path.GetFullPath(str_Ordner))
            {
                return false;
            }
            // der Testhost kopiert die Test-Assembly anderswohin (Schattenkopie): das Programm im Ausgabeordner nehmen
            string str_Programm = Path.Combine(str_Ordner, Path.GetFileName(typeof(Programm).Assembly.Location));
            string str_Argumente = in_Test.GetType().FullName + " " + in_str_Methode;
            bool b_Mono = Type.GetType("Mono.Runtime") != null;
            ProcessStartInfo psi = new ProcessStartInfo(b_Mono ? "mono" : str_Programm, b_Mono ? "--debug \"" + str_Programm + "\" " + str_Argumente : str_Argumente)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = str_Ordner,
            };
            using (Process p = Process.Start(psi))
            {
                var Ausgabe = p.StandardOutput.ReadToEndAsync();
                var Fehler = p.StandardError.ReadToEndAsync();
                if (!p.WaitForExit(180000))
                {
                    p.Kill();
                }
                Assert.True(p.HasExited && p.ExitCode == 0, in_str_Methode + ":\n" + Fehler.Result + Ausgabe.Result);
            }
            return true;
        }
    }
}
