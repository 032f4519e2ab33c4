using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace Gemeinsam
{
    /// <summary>
    /// Die Programme suchen Plugins/, Vorlagen und Sprachordner neben dem laufenden Programm
    /// (Application.StartupPath); unter dotnet test ist das der Ordner des Testhosts. Darum ist jedes
    /// Testprojekt, das sie braucht, selbst ein Programm, und seine Tests starten es in einem eigenen
    /// Prozess im Ausgabeordner, wie die README die Programme startet (unter Mono mit MONO_IOMAP=all).
    /// Die Datei ist in die Testprojekte eingebunden; ihr Main ruft MethodeAusführen oder wertet die
    /// Argumente selbst aus.
    /// </summary>
    internal static class EigenerProzess
    {
        #region private Felder

        // Der Ausgabeordner. Der Testhost lädt eine Schattenkopie des Assemblies; gestartet wird das
        // Programm hier, nicht unter Assembly.Location.
        private static readonly string priv_str_Ordner = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);

        // So lange darf ein Prozess laufen, danach wird er beendet.
        private const int priv_i32_WartezeitMs = 180000;

        #endregion

        #region Im Programm

        /// <summary>
        /// Für Main: führt die Methode args[1] der Klasse args[0] dieses Assemblies aus, öffentlich oder
        /// privat, statisch oder an einer neuen Instanz. 0, wenn sie ohne Ausnahme endet, sonst 1; die
        /// Ausnahme steht dann in der Fehlerausgabe.
        /// </summary>
        public static int MethodeAusführen(string[] args)
        {
            Type Klasse = typeof(EigenerProzess).Assembly.GetType(args[0], true);
            MethodInfo Methode = Klasse.GetMethod(args[1], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
            try
            {
                Methode.Invoke(Methode.IsStatic ? null : Activator.CreateInstance(Klasse), null);
                return 0;
            }
            catch (TargetInvocationException ex)
            {
                Console.Error.WriteLine(ex.InnerException);
                return 1;
            }
        }

        #endregion

        #region Im Testhost

        /// <summary>
        /// Im Testhost: startet den aufrufenden Test im Programm, prüft, dass er gelingt, und gibt true
        /// zurück (der Test ist dann fertig). Im Programm selbst: false, der Test läuft weiter.
        /// </summary>
        public static bool ImEigenenProzess(object in_Test, [CallerMemberName] string in_str_Methode = null)
        {
            if (Path.GetFullPath(Application.StartupPath) == Path.GetFullPath(priv_str_Ordner))
            {
                return false;
            }
            MethodeGelingt(in_Test.GetType(), in_str_Methode);
            return true;
        }

        /// <summary>
        /// Führt die Methode im Programm aus (MethodeAusführen) und prüft, dass sie gelingt; sonst sind
        /// Fehlerausgabe und Ausgabe des Programms die Meldung.
        /// </summary>
        public static void MethodeGelingt(Type in_Klasse, string in_str_Methode)
        {
            Ergebnis Lauf = Ausführen(in_Klasse.FullName, in_str_Methode);
            Assert.True(Lauf.ExitCode == 0, in_str_Methode + ":\n" + Lauf.Fehler + Lauf.Ausgabe);
        }

        /// <summary>
        /// Startet das Programm mit den Argumenten (invariant formatiert, je in Anführungszeichen) und
        /// wartet, bis es endet oder die Wartezeit um ist.
        /// </summary>
        public static Ergebnis Ausführen(params object[] in_Argumente)
        {
            string str_Programm = Path.Combine(priv_str_Ordner, Path.GetFileName(typeof(EigenerProzess).Assembly.Location));
            string str_Argumente = string.Join(" ", in_Argumente.Select(a => "\"" + Convert.ToString(a, CultureInfo.InvariantCulture) + "\""));
            bool b_Mono = Type.GetType("Mono.Runtime") != null;
            ProcessStartInfo psi = new ProcessStartInfo(b_Mono ? "mono" : str_Programm,
                b_Mono ? "--debug \"" + str_Programm + "\" " + str_Argumente : str_Argumente)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8,
                WorkingDirectory = priv_str_Ordner,
            };
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process p = Process.Start(psi))
            {
                var Ausgabe = p.StandardOutput.ReadToEndAsync();
                var Fehler = p.StandardError.ReadToEndAsync();
                if (!p.WaitForExit(priv_i32_WartezeitMs))
                {
                    p.Kill();
                }
                Ergebnis Lauf = new Ergebnis { Fehler = Fehler.Result, Ausgabe = Ausgabe.Result };
                Lauf.ExitCode = p.HasExited ? p.ExitCode : (int?)null;
                return Lauf;
            }
        }

        /// <summary>
        /// Was ein Lauf des Programms hinterlässt; ExitCode ist null, wenn es nicht beendet war
        /// </summary>
        public sealed class Ergebnis
        {
            public int? ExitCode;
            public string Ausgabe;
            public string Fehler;
        }

        #endregion
    }
}
