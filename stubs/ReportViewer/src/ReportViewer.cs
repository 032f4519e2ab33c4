// Stellvertreter für Microsoft.Reporting.WinForms.ReportViewer (Microsoft ReportViewer für Windows
// Forms), das unter Mono nicht zu haben ist. Nur die Teile, die f_BerichtErzeugen aufruft. Statt
// einer gesetzten Seite zeigt dieses schlichte Steuerelement, was der Bericht bekommen hat: den
// Anzeigenamen, die deklarierten Parameter mit ihren Werten und die Zeilen der Datenquelle seines
// DataSets mit den Feldern, die der Bericht deklariert.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    /// <summary>
    /// Zeigt einen lokalen Bericht: Titel, Parameter und Datenzeilen.
    /// </summary>
    public class ReportViewer : UserControl
    {
        #region Felder

        private LocalReport priv_LocalReport = new LocalReport();
        private readonly Label lb_Titel = new Label();
        private readonly ListView lv_Parameter = new ListView();
        private readonly ListView lv_Zeilen = new ListView();

        #endregion

        public ReportViewer()
        {
            lb_Titel.Name = "lb_Titel";
            lb_Titel.Dock = DockStyle.Top;
            lb_Titel.Height = 24;
            lb_Titel.Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold);

            lv_Parameter.Name = "lv_Parameter";
            lv_Parameter.Dock = DockStyle.Top;
            lv_Parameter.Height = 180;
            lv_Parameter.View = View.Details;
            lv_Parameter.Columns.Add("Parameter", 220);
            lv_Parameter.Columns.Add("Wert", 600);

            lv_Zeilen.Name = "lv_Zeilen";
            lv_Zeilen.Dock = DockStyle.Fill;
            lv_Zeilen.View = View.Details;
            lv_Zeilen.GridLines = true;

            // Zuletzt hinzugefügt wird zuerst angedockt: Titel oben, darunter die Parameter.
            Controls.Add(lv_Zeilen);
            Controls.Add(lv_Parameter);
            Controls.Add(lb_Titel);
        }

        #region Eigenschaften

        public LocalReport LocalReport
        {
            get { return priv_LocalReport; }
        }

        // Schalter der Werkzeugleiste des Originals; dieses Steuerelement hat keine Werkzeugleiste.
        public bool ShowBackButton { get; set; }
        public bool ShowCredentialPrompts { get; set; }
        public bool ShowDocumentMapButton { get; set; }
        public bool ShowParameterPrompts { get; set; }
        public bool ShowPromptAreaButton { get; set; }
        public bool ShowRefreshButton { get; set; }
        public bool ShowStopButton { get; set; }
        public bool ShowZoomControl { get; set; }

        #endregion

        #region Öffentliche Methoden

        /// <summary>
        /// Verwirft den Bericht mit Definition, Parametern und Datenquellen.
        /// </summary>
        public void Reset()
        {
            priv_LocalReport = new LocalReport();
            AnzeigeLeeren();
        }

        /// <summary>
        /// Zeigt den Bericht mit seinen Parametern und Zeilen neu. Einen Fehler zeigt es,
        /// wie das Original, an Stelle des Berichts.
        /// </summary>
        public void RefreshReport()
        {
            AnzeigeLeeren();
            if (string.IsNullOrEmpty(priv_LocalReport.ReportPath))
                return;
            try
            {
                XDocument Definition = priv_LocalReport.DefinitionLaden();
                lb_Titel.Text = priv_LocalReport.DisplayName;
                foreach (KeyValuePair<string, string> p in priv_LocalReport.ParameterWerte(Definition))
                    lv_Parameter.Items.Add(new ListViewItem(new[] { p.Key, p.Value ?? "" }));

                XElement DataSet = LocalReport.Elemente(Definition, "DataSet").FirstOrDefault();
                if (DataSet != null)
                    ZeilenZeigen(DataSet);
            }
            catch (Exception Fehler)
            {
                lb_Titel.Text = Fehler.Message;
            }
        }

        #endregion

        #region Hilfsmethoden

        private void AnzeigeLeeren()
        {
            lb_Titel.Text = "";
            lv_Parameter.Items.Clear();
            lv_Zeilen.Items.Clear();
            lv_Zeilen.Columns.Clear();
        }

        /// <summary>
        /// Eine Spalte je Feld des DataSets, eine Zeile je Zeile seiner Datenquelle.
        /// </summary>
        private void ZeilenZeigen(XElement in_DataSet)
        {
            string Name = (string)in_DataSet.Attribute("Name");
            ReportDataSource Quelle = priv_LocalReport.DataSources.FirstOrDefault(q => q.Name == Name);
            if (Quelle == null)
                throw new InvalidOperationException(string.Format("Für das DataSet \"{0}\" wurde keine Datenquelle angegeben.", Name));

            var Felder = LocalReport.Elemente(in_DataSet, "Field")
                .Select(f => new { Name = (string)f.Attribute("Name"), Spalte = LocalReport.Elemente(f, "DataField").First().Value })
                .ToList();
            foreach (var f in Felder)
                lv_Zeilen.Columns.Add(f.Name, 150);

            DataTable Tabelle = Quelle.Value as DataTable;
            if (Tabelle == null)
                return;
            foreach (DataRow Zeile in Tabelle.Rows)
                lv_Zeilen.Items.Add(new ListViewItem(Felder.Select(f => Convert.ToString(Zeile[f.Spalte], CultureInfo.CurrentCulture)).ToArray()));
        }

        #endregion
    }
}
