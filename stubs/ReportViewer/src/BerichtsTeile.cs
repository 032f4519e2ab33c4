// Stellvertreter für ReportParameter, ReportDataSource und ReportPageSettings aus
// Microsoft.Reporting.WinForms (Microsoft ReportViewer für Windows Forms), nur mit den Teilen, die
// f_BerichtErzeugen und der Stellvertreter-ReportViewer brauchen.
using System.Collections.Specialized;
using System.Data;
using System.Drawing.Printing;

namespace Microsoft.Reporting.WinForms
{
    /// <summary>
    /// Ein Berichtsparameter mit seinem Wert.
    /// </summary>
    public sealed class ReportParameter
    {
        public ReportParameter(string name, string value, bool visible)
        {
            Name = name;
            Values = new StringCollection();
            Values.Add(value);
            Visible = visible;
        }

        public string Name { get; private set; }
        public StringCollection Values { get; private set; }
        public bool Visible { get; private set; }
    }

    /// <summary>
    /// Eine Datenquelle: die Tabelle zu einem DataSet des Berichts.
    /// </summary>
    public sealed class ReportDataSource
    {
        public ReportDataSource(string name, DataTable dataSourceValue)
        {
            Name = name;
            Value = dataSourceValue;
        }

        public string Name { get; private set; }
        public object Value { get; private set; }
    }

    /// <summary>
    /// Papiergröße und Ränder eines Berichts.
    /// </summary>
    public sealed class ReportPageSettings
    {
        internal ReportPageSettings(PaperSize in_PaperSize, Margins in_Margins)
        {
            PaperSize = in_PaperSize;
            Margins = in_Margins;
        }

        public PaperSize PaperSize { get; private set; }
        public Margins Margins { get; private set; }
    }
}
