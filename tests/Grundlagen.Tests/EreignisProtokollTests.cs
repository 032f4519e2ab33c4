/*
 * Runs the event-log tests against file-based logs. Each test makes a fresh temporary folder and
 * points MONO_EVENTLOG_TYPE at it, either for a child mono process running ConsoleApplication1.exe
 * or for this test process itself. It then checks exit codes, folders on disk or the log entries
 * written. The process-wide variable set in the last test is reset in finally, so later tests use
 * the default log again.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace Grundlagen.Tests
{
    /// <summary>
    /// Das Ereignisprotokoll liegt unter Mono in Dateien (MONO_EVENTLOG_TYPE=local:Ordner).
    /// </summary>
    public class EreignisProtokollTests
    {
        private static string ProtokollOrdner()
        {
            // A new GUID per call, without hyphens ("N"), keeps folders of separate tests and runs
            // apart, so no entries from an earlier run can be found.
            string str_Ordner = Path.Combine(Path.GetTempPath(), "Ereignisse" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(str_Ordner);
            return str_Ordner;
        }

        private static int Starten(string in_str_Ordner, string in_str_Argumente)
        {
            // The child runs in the test output folder, so ConsoleApplication1.exe must lie there;
            // only standard output is redirected.
            ProcessStartInfo psi = new ProcessStartInfo("mono", "ConsoleApplication1.exe " + in_str_Argumente)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
            };
            psi.EnvironmentVariables["MONO_EVENTLOG_TYPE"] = "local:" + in_str_Ordner;
            using (Process p = Process.Start(psi))
            {
                // Output is read to the end before WaitForExit; otherwise a full output pipe could
                // block the child, and the wait would never return.
                p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return p.ExitCode;
            }
        }

        [Fact]
        public void ConsoleApplication1_ErstelltUndLöschtDieQuelle()
        {
            string str_Ordner = ProtokollOrdner();
            // With /false the run ends with 1 and leaves Protokoll/Quelle in the folder; with
            // /true it ends with 2, and the whole Protokoll folder is gone.
            Assert.Equal(1, Starten(str_Ordner, "/false /Quelle /Protokoll"));
            Assert.True(Directory.Exists(Path.Combine(str_Ordner, "Protokoll", "Quelle")));
            Assert.Equal(2, Starten(str_Ordner, "/true /Quelle /Protokoll"));
            Assert.False(Directory.Exists(Path.Combine(str_Ordner, "Protokoll")));
        }

        [Fact]
        public void ConsoleApplication1_ZuWenigeArgumente_ZeigtDieHilfe()
        {
            // -2 kommt unter Linux als 254 an
            Assert.Equal(254, Starten(ProtokollOrdner(), "/false /Quelle"));
        }

        [Fact]
        public void Erzeugen_SchreibtDenBerichtInsProtokoll()
        {
            string str_Ordner = ProtokollOrdner();
            // Set in this process, so the helper's writes and EventLog.GetEventLogs below use the
            // same folder.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + str_Ordner);
            try
            {
                object[] Bericht = FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen("Sensor ausgefallen", GetType(),
                    MethodBase.GetCurrentMethod(), new InvalidOperationException("Bus antwortet nicht"));
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen("Aufzeichnung gestartet", GetType(),
                    MethodBase.GetCurrentMethod(), EventLogEntryType.Information);

                Assert.Equal("Sensor ausgefallen", Bericht[0]);
                // Entries of all logs are gathered, so the test does not depend on which log the
                // helper writes to; Single also fails if a message appears twice.
                EventLogEntry[] Einträge = EventLog.GetEventLogs().SelectMany(l => l.Entries.Cast<EventLogEntry>()).ToArray();
                EventLogEntry Fehler = Einträge.Single(e => e.Message.Contains("Sensor ausgefallen"));
                Assert.Equal(EventLogEntryType.Error, Fehler.EntryType);
                Assert.Contains("Bus antwortet nicht", Fehler.Message);
                Assert.Contains("Erzeugen_SchreibtDenBerichtInsProtokoll", Fehler.Message);
                Assert.Equal(EventLogEntryType.Information, Einträge.Single(e => e.Message.Contains("Aufzeichnung gestartet")).EntryType);
            }
            finally
            {
                Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", null);
            }
        }
    }
}
