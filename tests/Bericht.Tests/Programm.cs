/*
 * Runs as a separate program for the report tests. Main sets German culture and opens the report
 * window, either by driving the start window like a user or by filling f_BerichtAnzeige directly
 * from a table file. It then prints the window's title, parameter list, column headers and rows as
 * tab-separated lines tagged T, P, S and Z, which the parent test process reads back.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using f_BerichtErzeugen;

namespace Bericht.Tests
{
    /// <summary>
    /// Die Berichtsfenster lesen Vorlagen und Plug-ins aus dem Startordner des Programms; unter
    /// dotnet test ist das der Ordner des Testhosts. Darum startet jeder Test dieses Assembly als
    /// Programm im Ausgabeordner. Es bedient die Fenster wie ein Benutzer und gibt aus, was das
    /// Berichtsfenster zeigt: Titel (T), Parameter (P), Spalten (S) und Zeilen (Z).
    /// </summary>
    public static class Programm
    {
        public const string Name = "Wochenbericht", Kopfzeile = "Halle 2", Fusszeile = "Prüfer: A. Muster", Text = "Messung nach Umbau";

        // "Fenster" Adresse Port Von Bis Tabelle Kanal...  oder  "Anzeige" Tabellendatei Tabelle
        [STAThread]
        public static void Main(string[] a)
        {
            // German culture makes numbers print with a decimal comma, as in the expected 20,5.
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
            // UTF-8 without a byte-order mark keeps texts such as °C intact and lets the first
            // line begin directly with its tag.
            Console.OutputEncoding = new System.Text.UTF8Encoding(false);
            Form anzeige = a[0] == "Fenster" ? ÜberDasStartfenster(a) : Direkt(a);
            Console.WriteLine("T\t" + anzeige.Text);
            foreach (ListViewItem p in Element<ListView>(anzeige, "lv_Parameter").Items)
                Console.WriteLine("P\t" + p.Text + "\t" + p.SubItems[1].Text.Replace("\r", "\\r").Replace("\n", "\\n"));
            ListView zeilen = Element<ListView>(anzeige, "lv_Zeilen");
            Console.WriteLine("S\t" + string.Join("\t", zeilen.Columns.Cast<ColumnHeader>().Select(s => s.Text)));
            foreach (ListViewItem z in zeilen.Items)
                Console.WriteLine("Z\t" + string.Join("\t", z.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text)));
        }

        private static T Element<T>(Control in_Fenster, string in_str_Name) where T : Control
        {
            // Searches all nested controls. Single throws unless exactly one control carries the
            // name.
            return (T)in_Fenster.Controls.Find(in_str_Name, true).Single();
        }

        private static DateTime Zeit(string in_str_OADatum)
        {
            // OA dates arrive formatted invariantly. FromOADate gives an unspecified kind, which
            // ToLocalTime treats as UTC.
            return DateTime.FromOADate(double.Parse(in_str_OADatum, CultureInfo.InvariantCulture)).ToLocalTime();
        }

        private static Form ÜberDasStartfenster(string[] a)
        {
            f_BerichtFormatierungen fenster = new f_BerichtFormatierungen();
            // The window is shown first, because PerformClick only clicks a button that can be
            // selected, and that requires it to be visible.
            fenster.Show();
            Element<TextBox>(fenster, "tb_ServerAdresse").Text = a[1];
            Element<NumericUpDown>(fenster, "nud_Port").Value = int.Parse(a[2]);
            Element<Button>(fenster, "b_Verbinden").PerformClick();
            DataGridView kanäle = Element<DataGridView>(fenster, "dgv_Kanäle");
            for (int k = 6; k < a.Length; k++)
            {
                // Each channel argument from index 6 must match exactly one grid row by the table
                // name in cell 1. That row is ticked and gets the description Kanal 0, Kanal 1 and
                // so on, plus measurement type and unit.
                DataGridViewRow zeile = kanäle.Rows.Cast<DataGridViewRow>().Single(z => (string)z.Cells[1].Value == a[k]);
                zeile.Cells[0].Value = true;
                zeile.Cells[2].Value = "Kanal " + (k - 6);
                zeile.Cells[3].Value = "Temperatur";
                zeile.Cells[4].Value = "°C";
            }
            Element<DateTimePicker>(fenster, "dtp_Von").Value = Zeit(a[3]);
            Element<DateTimePicker>(fenster, "dtp_Bis").Value = Zeit(a[4]);
            Element<TextBox>(fenster, "tb_Berichtsname").Text = Name;
            Element<TextBox>(fenster, "tb_Kopfzeile").Text = Kopfzeile;
            Element<TextBox>(fenster, "tb_Fusszeile").Text = Fusszeile;
            Element<TextBox>(fenster, "tb_BeschreibungsText").Text = Text;
            Element<CheckBox>(fenster, "cb_TabelleAnzeigen").Checked = bool.Parse(a[5]);
            Element<Button>(fenster, "b_BerichtErzeugen").PerformClick();
            // Generating the report must have opened exactly one report window; Single fails
            // otherwise.
            return Application.OpenForms.OfType<f_BerichtAnzeige>().Single();
        }

        private static Form Direkt(string[] a)
        {
            DataTable tabelle = new DataTable();
            tabelle.ReadXml(a[1]);
            // For example, Zeit plus three channels gives 10 columns, and (10 - 1) / 3 = 3.
            int n = (tabelle.Columns.Count - 1) / 3;
            string[] namen = Enumerable.Range(0, n).Select(c => "Kanal " + c).ToArray();
            f_BerichtAnzeige anzeige = new f_BerichtAnzeige();
            anzeige.DatenTabelleZuweisen(Name, tabelle, n, namen, Enumerable.Repeat("°C", n).ToArray(), Enumerable.Repeat("Temperatur", n).ToArray(),
                Kopfzeile, Fusszeile, Text, null, Path.Combine(Application.StartupPath, "Achtung.png"), bool.Parse(a[2]));
            anzeige.Show();
            return anzeige;
        }
    }
}
