using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;

namespace FehlerBerichtErstattung
{
    /// <summary>
    /// Zentrale Fehlerberichterstattung aller Teile: ein Bericht wird in das Ereignisprotokoll
    /// geschrieben, unter der Ereignisquelle der Hauptapplikation (die das Werkzeug
    /// ConsoleApplication1 anlegt), und auf Wunsch dem Benutzer angezeigt.
    /// </summary>
    public static class FehlerBerichtErstattung
    {
        #region Öffentliche Methoden

        /// <summary>
        /// Erzeugt einen Fehlerbericht zu einer Ausnahme und schreibt ihn als Fehler in das Ereignisprotokoll.
        /// </summary>
        /// <param name="in_str_Text">zusätzlicher Text oder null</param>
        /// <param name="in_Typ">Klasse, in der der Fehler auftrat</param>
        /// <param name="in_Methode">Methode, in der der Fehler auftrat</param>
        /// <param name="in_Ausnahme">die aufgetretene Ausnahme</param>
        /// <returns>die Teile des Berichts: Text, Klasse, Methode, Ausnahme</returns>
        public static object[] Erzeugen(string in_str_Text, Type in_Typ, MethodBase in_Methode, Exception in_Ausnahme)
        {
            return Erzeugen(in_str_Text, in_Typ, in_Methode, in_Ausnahme, false);
        }

        /// <summary>
        /// Erzeugt einen Fehlerbericht zu einer Ausnahme, schreibt ihn in das Ereignisprotokoll und zeigt ihn auf Wunsch an.
        /// </summary>
        /// <param name="in_str_Text">zusätzlicher Text oder null</param>
        /// <param name="in_Typ">Klasse, in der der Fehler auftrat</param>
        /// <param name="in_Methode">Methode, in der der Fehler auftrat</param>
        /// <param name="in_Ausnahme">die aufgetretene Ausnahme</param>
        /// <param name="in_b_Anzeigen">true: die Meldung wird dem Benutzer angezeigt</param>
        /// <returns>die Teile des Berichts: Text, Klasse, Methode, Ausnahme</returns>
        public static object[] Erzeugen(string in_str_Text, Type in_Typ, MethodBase in_Methode, Exception in_Ausnahme, bool in_b_Anzeigen)
        {
            string str_Bericht = BerichtText(in_str_Text, in_Typ, in_Methode)
                + (in_Ausnahme == null ? "" : Environment.NewLine + in_Ausnahme.ToString());
            InsProtokollSchreiben(str_Bericht, EventLogEntryType.Error);
            if (in_b_Anzeigen == true)
            {
                MessageBox.Show(in_Ausnahme != null ? in_Ausnahme.Message : in_str_Text, in_Typ != null ? in_Typ.Name : "",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return new object[] { in_str_Text, in_Typ, in_Methode, in_Ausnahme };
        }

        /// <summary>
        /// Schreibt eine Meldung ohne Ausnahme mit der angegebenen Art in das Ereignisprotokoll.
        /// </summary>
        /// <param name="in_str_Text">Meldungstext</param>
        /// <param name="in_Typ">meldende Klasse</param>
        /// <param name="in_Methode">meldende Methode</param>
        /// <param name="in_Art">Art des Eintrags</param>
        /// <returns>die Teile des Berichts: Text, Klasse, Methode, Art</returns>
        public static object[] Erzeugen(string in_str_Text, Type in_Typ, MethodBase in_Methode, EventLogEntryType in_Art)
        {
            InsProtokollSchreiben(BerichtText(in_str_Text, in_Typ, in_Methode), in_Art);
            return new object[] { in_str_Text, in_Typ, in_Methode, in_Art };
        }

        #endregion

        #region Private Methoden

        private static string BerichtText(string in_str_Text, Type in_Typ, MethodBase in_Methode)
        {
            return String.Format("{0}.{1}: {2}", in_Typ != null ? in_Typ.FullName : "?", in_Methode != null ? in_Methode.Name : "?", in_str_Text);
        }

        /// <summary>
        /// Schreibt unter dem Namen der Hauptapplikation; ein Protokoll, das nicht beschrieben werden kann,
        /// darf den Aufrufer nicht stören, dann geht der Bericht auf die Fehlerausgabe.
        /// </summary>
        private static void InsProtokollSchreiben(string in_str_Bericht, EventLogEntryType in_Art)
        {
            try
            {
                Assembly Haupt = Assembly.GetEntryAssembly();
                string str_Quelle = Haupt != null ? Haupt.GetName().Name : AppDomain.CurrentDomain.FriendlyName;
                EventLog.WriteEntry(str_Quelle, in_str_Bericht, in_Art);
            }
            catch (Exception)
            {
                Console.Error.WriteLine(in_str_Bericht);
            }
        }

        #endregion
    }
}
