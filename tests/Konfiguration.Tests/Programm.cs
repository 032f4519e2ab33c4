using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Konfiguration.Tests
{
    /// <summary>
    /// Die Schaltausgänge suchen ihre Schaltfunktionen in Application.StartupPath\Plugins, dem Ordner
    /// des laufenden Programms; unter dem Testhost ist das der Ordner des Testhosts. Solche Tests führen
    /// sich darum selbst in diesem Programm aus, in einem eigenen Prozess im Ausgabeordner, der wie
    /// beim Programm GUIModulKonfiguration.exe das Verzeichnis Plugins/ enthält.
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
        /// Im Testhost: startet den aufrufenden Test in diesem Programm (mit MONO_IOMAP=all wie die
        /// Programme), prüft sein Ergebnis und gibt true zurück. Im Programm selbst: false, der Test
        /// läuft weiter.
        /// </summary>
        public static bool ImEigenenProzess(object in_Test, [CallerMemberName] string in_str_Methode = null)
        {
            string str_Ordner = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            if (Path.GetFullPath(Application.StartupPath) == Path.GetFullPath(str_Ordner))
            {
                return false;
            }
            // Der Testhost lädt eine Schattenkopie; gestartet wird das Programm im Ausgabeordner.
            string str_Programm = Path.Combine(str_Ordner, Path.GetFileName(typeof(Programm).Assembly.Location));
            string str_Argumente = in_Test.GetType().FullName + " " + in_str_Methode;
            bool b_Mono = Type.GetType("Mono.Runtime") != null;
            ProcessStartInfo psi = new ProcessStartInfo(b_Mono ? "mono" : str_Programm,
                b_Mono ? "--debug \"" + str_Programm + "\" " + str_Argumente : str_Argumente)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = str_Ordner,
            };
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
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
