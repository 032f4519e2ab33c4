// Stellvertreter für Microsoft.Reporting.WinForms.LocalReport (Microsoft ReportViewer für Windows Forms),
// das unter Mono nicht zu haben ist. Nur die Teile, die f_BerichtErzeugen aufruft: die
// Berichtsdefinition (.rdlc) wird gelesen, die Parameter gegen ihre Deklarationen geprüft und mit
// den Datenquellen für die Anzeige im ReportViewer bereitgehalten.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Printing;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    /// <summary>
    /// Ein lokal verarbeiteter Bericht: Definition aus ReportPath, Parameter und Datenquellen.
    /// </summary>
    public sealed class LocalReport
    {
        #region Felder

        private string priv_str_ReportPath;
        private XDocument priv_Definition;
        private readonly Dictionary<string, ReportParameter> priv_Parameter = new Dictionary<string, ReportParameter>();
        private readonly Collection<ReportDataSource> priv_DataSources = new Collection<ReportDataSource>();

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Ob Bilder außerhalb des Berichts (Datei-URIs) geladen werden dürfen.
        /// </summary>
        public bool EnableExternalImages { get; set; }

        /// <summary>
        /// Der Name, unter dem der Bericht angezeigt wird.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Pfad der Berichtsdefinition. Ein neuer Pfad verwirft die gelesene Definition und die
        /// gesetzten Parameter.
        /// </summary>
        public string ReportPath
        {
            get { return priv_str_ReportPath; }
            set
            {
                priv_str_ReportPath = value;
                priv_Definition = null;
                priv_Parameter.Clear();
            }
        }

        /// <summary>
        /// Die Datenquellen; ihre Namen müssen den DataSets des Berichts entsprechen.
        /// </summary>
        public Collection<ReportDataSource> DataSources
        {
            get { return priv_DataSources; }
        }

        #endregion

        #region Öffentliche Methoden

        /// <summary>
        /// Setzt Parameterwerte. Wie das Original wirft es für einen Namen, den der Bericht nicht
        /// deklariert; dann wird keiner der Werte übernommen.
        /// </summary>
        public void SetParameters(IEnumerable<ReportParameter> in_Parameter)
        {
            HashSet<string> Deklariert = new HashSet<string>(ParameterNamen(DefinitionLaden()));
            List<ReportParameter> Liste = in_Parameter.ToList();
            foreach (ReportParameter p in Liste)
            {
                if (!Deklariert.Contains(p.Name))
                    throw new ArgumentException(string.Format("Der Berichtsparameter \"{0}\" ist im Bericht nicht deklariert.", p.Name));
            }
            foreach (ReportParameter p in Liste)
                priv_Parameter[p.Name] = p;
        }

        /// <summary>
        /// Papiergröße und Ränder, wie sie die Berichtsdefinition angibt (in 1/100 Zoll).
        /// </summary>
        public ReportPageSettings GetDefaultPageSettings()
        {
            XDocument Definition = DefinitionLaden();
            return new ReportPageSettings(
                new PaperSize("Bericht", Länge(Definition, "PageWidth", 850), Länge(Definition, "PageHeight", 1100)),
                new Margins(Länge(Definition, "LeftMargin", 0), Länge(Definition, "RightMargin", 0),
                            Länge(Definition, "TopMargin", 0), Länge(Definition, "BottomMargin", 0)));
        }

        #endregion

        #region Für den ReportViewer

        /// <summary>
        /// Liest die Berichtsdefinition aus ReportPath beim ersten Gebrauch, wie das Original.
        /// </summary>
        internal XDocument DefinitionLaden()
        {
            if (string.IsNullOrEmpty(priv_str_ReportPath))
                throw new InvalidOperationException("Es wurde keine Berichtsdefinition angegeben.");
            if (priv_Definition == null)
                priv_Definition = XDocument.Load(priv_str_ReportPath);
            return priv_Definition;
        }

        /// <summary>
        /// Die im Bericht deklarierten Parameter in ihrer Reihenfolge, mit dem gesetzten Wert oder null.
        /// </summary>
        internal IEnumerable<KeyValuePair<string, string>> ParameterWerte(XDocument in_Definition)
        {
            foreach (string Name in ParameterNamen(in_Definition))
            {
                ReportParameter p;
                string Wert = priv_Parameter.TryGetValue(Name, out p) ? string.Join(Environment.NewLine, p.Values.Cast<string>()) : null;
                yield return new KeyValuePair<string, string>(Name, Wert);
            }
        }

        /// <summary>
        /// Alle Elemente eines Namens, unabhängig vom Namensraum der RDL-Version.
        /// </summary>
        internal static IEnumerable<XElement> Elemente(XContainer in_Knoten, string in_str_Name)
        {
            return in_Knoten.Descendants().Where(e => e.Name.LocalName == in_str_Name);
        }

        #endregion

        #region Hilfsmethoden

        private static IEnumerable<string> ParameterNamen(XDocument in_Definition)
        {
            return Elemente(in_Definition, "ReportParameter").Select(e => (string)e.Attribute("Name"));
        }

        /// <summary>
        /// Eine RDL-Länge wie "21cm", "10mm", "8.5in" oder "12pt" in 1/100 Zoll.
        /// </summary>
        private static int Länge(XDocument in_Definition, string in_str_Element, int in_i32_Vorgabe)
        {
            XElement e = Elemente(in_Definition, in_str_Element).FirstOrDefault();
            if (e == null)
                return in_i32_Vorgabe;
            string Text = e.Value.Trim();
            string Einheit = Text.Substring(Text.Length - 2);
            double Zahl = double.Parse(Text.Substring(0, Text.Length - 2), CultureInfo.InvariantCulture);
            double ProZoll = Einheit == "cm" ? 2.54 : Einheit == "mm" ? 25.4 : Einheit == "pt" ? 72 : Einheit == "pc" ? 6 : 1;
            return (int)Math.Round(Zahl / ProZoll * 100);
        }

        #endregion
    }
}
