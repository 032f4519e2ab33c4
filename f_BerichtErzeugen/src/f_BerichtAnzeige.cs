/*
 * Displays a measurement report in a ReportViewer. DatenTabelleZuweisen reshapes the caller's
 * DataTable, which holds a time column plus three columns per channel, into a time column plus a
 * value and a status text per channel. RDLDateiErzeugen then fills the numbered placeholders of a
 * template .rdlc from the startup folder and writes the result to Bericht2.rdlc in the user
 * application data folder. The viewer loads that file, gets its parameters, and uses the reshaped
 * table as data source "Tabelle1". The network and database texts must be set before
 * DatenTabelleZuweisen, because it reads them as report parameters. Most members catch exceptions
 * and pass them to FehlerBerichtErstattung.Erzeugen instead of rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using System.Threading;
using Lokalisierung;
using System.IO;
using System.Data;
using System.Drawing;

namespace f_BerichtErzeugen
{
  public partial class f_BerichtAnzeige : Form
  {
    /// <summary>
    /// Reads and sets the culture of the calling thread, so localized resource lookups made later
    /// on that thread follow it.
    /// </summary>
    public CultureInfo Sprache
    {
      get 
      {
        return Thread.CurrentThread.CurrentUICulture;
      }
      set
      {
        try
        {
          // Both the UI culture and the formatting culture are changed, and only for the current
          // thread.
          System.Threading.Thread.CurrentThread.CurrentUICulture = value;
          System.Threading.Thread.CurrentThread.CurrentCulture = value;
          // Retranslates the window title right away, since it is built from a localized label.
          this.UpdateUI();
        }
        catch (System.Exception err)
        {
          FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), err);
        }
      }
    }
    /// <summary>
    /// Builds the window title from the localized "report" label and, when one is set, the quoted
    /// report name. For example, the name Test gives the label followed by "Test" in quotes.
    /// </summary>
    private void UpdateUI()
    {
      try
      {
        MethodInvoker methodInvoker = delegate
        {
          if (this.priv_str_NameDesBerichts != null && this.priv_str_NameDesBerichts != "")
            this.Text = string.Format("{0} \"{1}\"", Lokalisierung.Properties.Resources.Labels_Bericht, this.priv_str_NameDesBerichts);
          else
            this.Text = Lokalisierung.Properties.Resources.Labels_Bericht;
        };

        // When called from a worker thread the title is set through BeginInvoke, so the update
        // runs later on the UI thread instead of blocking the caller.
        if (this.InvokeRequired)
          this.BeginInvoke(methodInvoker);
        else
          methodInvoker();
      }
      catch (System.Exception err)
      {
        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), err);
      }
    }
    public f_BerichtAnzeige()
    {
      try
      {
        // With no name yet, the title falls back to the plain label until DatenTabelleZuweisen
        // assigns one.
        this.priv_str_NameDesBerichts = null;
        InitializeComponent();
      }
      catch (System.Exception err)
      {
        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), err);
      }
    }

    /// <summary>
    /// Only stored here and read when DatenTabelleZuweisen builds the str_DatenbankInfos parameter.
    /// If it is never set, that parameter gets null.
    /// </summary>
    private string priv_str_DatenbankTextFürReport;
    public string DatenbankTextFürReport { set { try { this.priv_str_DatenbankTextFürReport = value; } catch (System.Exception err) {FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), err); } } }

    /// <summary>
    /// Only stored here and read when DatenTabelleZuweisen builds the str_NeztwerkInfos parameter.
    /// </summary>
    private string priv_str_NetzwerkTextFürReport;
    public string NetzwerkTextFürReport { set { try { this.priv_str_NetzwerkTextFürReport = value; } catch (System.Exception err) {FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), err); } } }    

    /// <summary>
    /// Null whenever no non-empty name was given; UpdateUI and DatenTabelleZuweisen use it to
    /// choose the window title.
    /// </summary>
    private string priv_str_NameDesBerichts;

    /// <summary>
    /// Writes the report definition for the given channel count. For each channel c it adds two
    /// parameters, two fields, two column widths, a two-column heading, two subheadings and two
    /// body cells, all named with c. It then inserts them into the template's placeholders {0} to
    /// {9}.
    /// </summary>
    private void RDLDateiErzeugen(int in_i32_AnzahlDerKanäle)
    {
      try
      {
        string rdlSource = null;
        string parsString = "";
        string tablixCellsString = "";
        string tablixHeaderString = "";
        string tablixBodyString = "";
        string fieldString = "";
        string cellMembersString = "";
        string emptyCellsString = "";
        string rowMembersString = "";

        // Zero or a negative count, such as the -1 passed when no table is wanted, selects the
        // template without a table.
        if (in_i32_AnzahlDerKanäle >= 1)
        {
          System.IO.StreamReader str = new System.IO.StreamReader(System.Windows.Forms.Application.StartupPath + "\\Bericht1.rdlc");
          rdlSource = str.ReadToEnd();
          str.Close();

          // The generated names must match what DatenTabelleZuweisen supplies: fields
          // Modul{c}Messwerte and Modul{c}Statuswerte, and parameters str_Modul{c}Beschreibung and
          // str_Modul{c}MesswertUndEinheit.
          for (int c = 0; c < in_i32_AnzahlDerKanäle; c++)
          {
            parsString +=
            String.Format(@"<ReportParameter Name=""str_Modul{0}Beschreibung"">
<DataType>String</DataType>
<Prompt>str_Modul{0}Beschreibung</Prompt>
</ReportParameter>
<ReportParameter Name=""str_Modul{0}MesswertUndEinheit"">
<DataType>String</DataType>
<Prompt>str_Modul{0}MesswertUndEinheit</Prompt>
</ReportParameter>", c);

            // ColSpan 2 plus the following empty TablixCell let the channel description sit above
            // both of that channel's columns.
            tablixCellsString +=
            String.Format(@"<TablixCell>
<CellContents>
<Textbox Name=""tb_Tabelle_Modul{0}Bezeichnung"">
<CanGrow>true</CanGrow>
<KeepTogether>true</KeepTogether>
<Paragraphs>
<Paragraph>
<TextRuns>
<TextRun>
<Value>=Parameters!str_Modul{0}Beschreibung.Value</Value>
<Style>
<FontFamily>=Parameters!str_TabellenKopfTextSchriftArt.Value</FontFamily>
<Color>=Parameters!str_TabellenKopfTextFarbe.Value</Color>
</Style>
</TextRun>
</TextRuns>
<Style>
<TextAlign>Center</TextAlign>
</Style>
</Paragraph>
</Paragraphs>
<RepeatWith>table1</RepeatWith>
<Style>
<Border>
<Color>=Parameters!str_TabellenKopfHintergrundFarbe.Value</Color>
<Style>None</Style>
</Border>
<BackgroundColor>=Parameters!str_TabellenKopfHintergrundFarbe.Value</BackgroundColor>
<PaddingLeft>2pt</PaddingLeft>
<PaddingRight>2pt</PaddingRight>
<PaddingTop>2pt</PaddingTop>
<PaddingBottom>2pt</PaddingBottom>
<VerticalAlign>Middle</VerticalAlign>
<WritingMode>Horizontal</WritingMode>
</Style>
</Textbox>
<ColSpan>2</ColSpan>
</CellContents>
</TablixCell>
<TablixCell />", c);

            // The second subheading gets the localized status label directly, not a report
            // parameter.
            tablixHeaderString +=
            String.Format(@"<TablixCell>
<CellContents>
<Textbox Name=""tb_Tabelle_Modul{0}MesswertÃœberschrift"">
<CanGrow>true</CanGrow>
<KeepTogether>true</KeepTogether>
<Paragraphs>
<Paragraph>
<TextRuns>
<TextRun>
<Value>=Parameters!str_Modul{0}MesswertUndEinheit.Value</Value>
<Style>
<FontFamily>=Parameters!str_TabellenKopfTextSchriftArt.Value</FontFamily>
<Color>=Parameters!str_TabellenKopfTextFarbe.Value</Color>
</Style>
</TextRun>
</TextRuns>
<Style>
<TextAlign>Center</TextAlign>
</Style>
</Paragraph>
</Paragraphs>
<RepeatWith>table1</RepeatWith>
<Style>
<Border>
<Color>=Parameters!str_TabellenKopfHintergrundFarbe.Value</Color>
<Style>None</Style>
</Border>
<BackgroundColor>=Parameters!str_TabellenKopfHintergrundFarbe.Value</BackgroundColor>
<PaddingLeft>2pt</PaddingLeft>
<PaddingRight>2pt</PaddingRight>
<PaddingTop>2pt</PaddingTop>
<PaddingBottom>2pt</PaddingBottom>
<VerticalAlign>Middle</VerticalAlign>
<WritingMode>Horizontal</WritingMode>
</Style>
</Textbox>
</CellContents>
</TablixCell>
<TablixCell>
<CellContents>
<Textbox Name=""tb_Tabelle_Modul{0}StatusÃœberschrift"">
<CanGrow>true</CanGrow>
<KeepTogether>true</KeepTogether>
<Paragraphs>
<Paragraph>
<TextRuns>
<TextRun>
<Value>{1}</Value>
<Style>
<FontFamily>=Parameters!str_TabellenKopfTextSchriftArt.Value</FontFamily>
<Color>=Parameters!str_TabellenKopfTextFarbe.Value</Color>
</Style>
</TextRun>
</TextRuns>
<Style>
<TextAlign>Center</TextAlign>
</Style>
</Paragraph>
</Paragraphs>
<RepeatWith>table1</RepeatWith>
<Style>
<Border>
<Color>=Parameters!str_TabellenKopfHintergrundFarbe.Value</Color>
<Style>None</Style>
</Border>
<BackgroundColor>=Parameters!str_TabellenKopfHintergrundFarbe.Value</BackgroundColor>
<PaddingLeft>2pt</PaddingLeft>
<PaddingRight>2pt</PaddingRight>
<PaddingTop>2pt</PaddingTop>
<PaddingBottom>2pt</PaddingBottom>
<VerticalAlign>Middle</VerticalAlign>
<WritingMode>Horizontal</WritingMode>
</Style>
</Textbox>
</CellContents>
</TablixCell>", c, Lokalisierung.Properties.Resources.Labels_Status);

            tablixBodyString +=
            String.Format(@"<TablixCell>
<CellContents>
<Textbox Name=""tb_Tabelle_Modul{0}Messwerte"">
<CanGrow>true</CanGrow>
<KeepTogether>true</KeepTogether>
<Paragraphs>
<Paragraph>
<TextRuns>
<TextRun>
<Value>=Fields!Modul{0}Messwerte.Value</Value>
<Style>
<Color>Black</Color>
</Style>
</TextRun>
</TextRuns>
<Style>
<TextAlign>Center</TextAlign>
</Style>
</Paragraph>
</Paragraphs>
<Style>
<BackgroundColor>=iif(RowNumber(Nothing) mod 2, ""LightGrey"", ""White"")</BackgroundColor>
<PaddingLeft>2pt</PaddingLeft>
<PaddingRight>2pt</PaddingRight>
<PaddingTop>2pt</PaddingTop>
<PaddingBottom>2pt</PaddingBottom>
</Style>
</Textbox>
</CellContents>
</TablixCell>
<TablixCell>
<CellContents>
<Textbox Name=""tb_Tabelle_Modul{0}Statuswerte"">
<CanGrow>true</CanGrow>
<KeepTogether>true</KeepTogether>
<Paragraphs>
<Paragraph>
<TextRuns>
<TextRun>
<Value>=Fields!Modul{0}Statuswerte.Value</Value>
<Style />
</TextRun>
</TextRuns>
<Style>
<TextAlign>Center</TextAlign>
</Style>
</Paragraph>
</Paragraphs>
<Style>
<BackgroundColor>=iif(RowNumber(Nothing) mod 2, ""LightGrey"", ""White"")</BackgroundColor>
<PaddingLeft>2pt</PaddingLeft>
<PaddingRight>2pt</PaddingRight>
<PaddingTop>2pt</PaddingTop>
<PaddingBottom>2pt</PaddingBottom>
</Style>
</Textbox>
</CellContents>
</TablixCell>", c);

            fieldString +=
            String.Format(@"<Field Name=""Modul{0}Messwerte"">
<DataField>Modul{0}Messwerte</DataField>
</Field>
<Field Name=""Modul{0}Statuswerte"">
<DataField>Modul{0}Statuswerte</DataField>
</Field>", c);

            // Adds one width per channel column: 2.85 cm for the value and 2.00 cm for the status.
            cellMembersString +=
            String.Format(@"<TablixColumn>
<Width>2.85cm</Width>
</TablixColumn>
<TablixColumn>
<Width>2.00cm</Width>
</TablixColumn>
");
          }

          // String.Replace is literal, unlike String.Format, so only these exact tokens change and
          // the template's other XML is left alone.
          rdlSource = rdlSource.Replace("{0}", "Tabelle1");
          rdlSource = rdlSource.Replace("{1}", parsString);
          rdlSource = rdlSource.Replace("{2}", fieldString);
          rdlSource = rdlSource.Replace("{3}", tablixBodyString);
          rdlSource = rdlSource.Replace("{4}", tablixCellsString);
          rdlSource = rdlSource.Replace("{5}", tablixHeaderString);
          rdlSource = rdlSource.Replace("{6}", cellMembersString);
          // Total column count is the time column plus two per channel. For example, 3 channels
          // give 1 + 2·3 = 7.
          rdlSource = rdlSource.Replace("{7}", Convert.ToInt32(1 + 2 * in_i32_AnzahlDerKanäle).ToString());
          // Adds two empty cells and two members per channel, matching the two columns each
          // channel occupies.
          for (short c = 0; c < in_i32_AnzahlDerKanäle; c++)
          {
            emptyCellsString += @"
<TablixCell />
<TablixCell />";
            rowMembersString += @"<TablixMember>
<HideIfNoRows>true</HideIfNoRows>
<KeepTogether>true</KeepTogether>
</TablixMember>
<TablixMember>
<HideIfNoRows>true</HideIfNoRows>
<KeepTogether>true</KeepTogether>
</TablixMember>
";
          }
          rdlSource = rdlSource.Replace("{8}", emptyCellsString);
          rdlSource = rdlSource.Replace("{9}", rowMembersString);
        }
        else
        {
          System.IO.StreamReader str = new System.IO.StreamReader(System.Windows.Forms.Application.StartupPath + "\\BerichtOhneTabelle.rdlc");
          rdlSource = str.ReadToEnd();
          str.Close();
          // parsString is still empty on this path, so the {1} placeholder is simply removed.
          rdlSource = rdlSource.Replace("{1}", parsString);
        }

        // Overwrites any earlier output in UTF-8. DatenTabelleZuweisen loads the report from this
        // same path right after the call.
        System.IO.StreamWriter sw = new System.IO.StreamWriter(System.Windows.Forms.Application.UserAppDataPath + "\\Bericht2.rdlc", false, System.Text.Encoding.UTF8);
        sw.Write(rdlSource);
        sw.Close();
      }
      catch (System.Exception err)
      {
        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), err);
      }
    }
    /// <summary>
    /// Expects column 0 to hold an OLE Automation date as a number. For channel c it expects column
    /// 3c+1 to hold the value, 3c+2 an error code and 3c+3 a system status code. The three string
    /// arrays need at least in_i32_AnzahlDerKanäle entries, and the chart path must be absolute.
    /// </summary>
    public void DatenTabelleZuweisen(string in_str_NameDesBerichts, System.Data.DataTable in_DataTable, int in_i32_AnzahlDerKanäle, string[] in_str_ArrModulBeschreibung, string[] in_str_ArrEinheiten, string[] in_str_ArrMessarten, string in_str_KopfZeile, string in_str_FussZeile, string in_str_BeschreibungsText, string in_str_PfadZumLogo, string in_str_PfadZumChartBildchen, bool in_b_TabelleAnzeigen)
    {
      DataTable reportTable = null;
      try
      {
        if (in_b_TabelleAnzeigen)
        {
          // Clone copies only the schema, with no rows, so column types can still be changed
          // before any data is loaded.
          reportTable = in_DataTable.Clone();
          reportTable.TableName = "Tabelle1";

          // Datumsspalte formatieren 
          string dtTimeFormat = "yyyy-MM-dd HH:mm:ss.ff";

          // Die Spaltentypen der Kopie ändern
          reportTable.Columns[0].DataType = typeof(string);
          // Time and status columns become strings to hold formatted and localized text; value
          // columns keep their source type.
          reportTable.Columns[0].ColumnName = "Zeit";
          for (short c = 0; c < in_i32_AnzahlDerKanäle; c++)
          {
            // Example with 2 channels: columns 1, 2, 4 and 5 are renamed, and 3 and 6 are then
            // removed. The removal loop below runs from the last channel backward so each index
            // 3c+3 still refers to the right column.
            reportTable.Columns[(c * 3) + 1].ColumnName = String.Format("Modul{0}Messwerte", c);

            reportTable.Columns[(c * 3) + 2].DataType = typeof(string);
            reportTable.Columns[(c * 3) + 2].ColumnName = String.Format("Modul{0}Statuswerte", c);
          }

          // Überflüssige Spalten entfernen
          for (short c = (short)(in_i32_AnzahlDerKanäle - 1); c >= 0; c--)
            reportTable.Columns.Remove(reportTable.Columns[(c * 3) + 3]);


          // Alle Rohdaten übernehmen
          foreach (DataRow srcRow in in_DataTable.Rows)
          {
            // The source row is still read by the original three-per-channel positions.
            object[] arrThisScrRow = srcRow.ItemArray;
            object[] newDestRow = new object[1 + (2 * in_i32_AnzahlDerKanäle)];

            // Spalte A
            DateTime dt = DateTime.FromOADate(Convert.ToDouble(arrThisScrRow[0])).ToLocalTime();
            // FromOADate gives an unspecified kind, which ToLocalTime treats as UTC. The result
            // keeps hundredths of a second.
            newDestRow[0] = dt.ToString(dtTimeFormat);

            // Status text prefers the error code, then the system status code, and is null when
            // both are DBNull.
            for (short c = 0; c < in_i32_AnzahlDerKanäle; c++)
            {
              // Spalte C + 0
              newDestRow[(c * 2) + 1] = arrThisScrRow[(c * 3) + 1];

              // Spalte C + 1
              if (arrThisScrRow[(c * 3) + 2].GetType() != typeof(DBNull))
              {
                Lokalisierung.Lokalisierung.FehlerMeldungen._enum enm;
                // The stored error code is cast to the localization enum to look up its message
                // text.
                enm = (Lokalisierung.Lokalisierung.FehlerMeldungen._enum)Convert.ToInt64(arrThisScrRow[(c * 3) + 2]);
                newDestRow[(c * 2) + 2] = Lokalisierung.Lokalisierung.FehlerMeldungen.GetText(enm);
              }
              else if (arrThisScrRow[(c * 3) + 3].GetType() != typeof(DBNull))
              {
                newDestRow[(c * 2) + 2] = Lokalisierung.Lokalisierung.SystemStatus.GetText(Convert.ToInt64(arrThisScrRow[(c * 3) + 3]));
              }
              else
              {
                newDestRow[(c * 2) + 2] = null;
              }
            }
            // Values are placed by position, so the array must follow the reduced order: time,
            // then value and status per channel.
            reportTable.LoadDataRow(newDestRow, System.Data.LoadOption.OverwriteChanges);
          }

          // Falls Betriebsart ok, Datei schreiben...
          if (reportTable != null)
            this.RDLDateiErzeugen(in_i32_AnzahlDerKanäle);
        }
        else
        {
          // The table-less template is used, reportTable stays null, and the per-channel
          // parameters below are skipped.
          this.RDLDateiErzeugen(-1);
        }
        // Reset clears the previously loaded definition and data sources, so a repeated call does
        // not add a second "Tabelle1" source.
        this.reportViewer1.Reset();
        this.reportViewer1.LocalReport.ReportPath = System.Windows.Forms.Application.UserAppDataPath + "\\Bericht2.rdlc";
        
        if (in_str_NameDesBerichts != null && in_str_NameDesBerichts != "")
        {
          this.reportViewer1.LocalReport.DisplayName = in_str_NameDesBerichts;
          this.priv_str_NameDesBerichts = in_str_NameDesBerichts;
        }
        else
        {
          this.reportViewer1.LocalReport.DisplayName = Lokalisierung.Properties.Resources.Labels_Bericht;
          this.priv_str_NameDesBerichts = null;
        }

        // Sets the title synchronously here, whereas UpdateUI may defer it through BeginInvoke.
        if (this.priv_str_NameDesBerichts != null && this.priv_str_NameDesBerichts != "")
          this.Text = string.Format("{0} \"{1}\"", Lokalisierung.Properties.Resources.Labels_Bericht, this.priv_str_NameDesBerichts);
        else
          this.Text = Lokalisierung.Properties.Resources.Labels_Bericht;


        // Berichtsparameter-Objekte erzeugen:
        List<ReportParameter> in_parameters = new List<ReportParameter>();
        {
          // The third argument makes each parameter visible; every name must exist in the template
          // or SetParameters fails.
          in_parameters.Add(new ReportParameter("str_Zeit", Lokalisierung.Lokalisierung.Messarten.Zeit, true));
          in_parameters.Add(new ReportParameter("str_Kopfzeile", in_str_KopfZeile, true));
          in_parameters.Add(new ReportParameter("str_Fusszeile", in_str_FussZeile, true));
          in_parameters.Add(new ReportParameter("str_BeschreibungsText", in_str_BeschreibungsText, true));
          in_parameters.Add(new ReportParameter("str_Von", Lokalisierung.Properties.Resources.Labels_Von, true));
          in_parameters.Add(new ReportParameter("str_Seite", Lokalisierung.Properties.Resources.Labels_Seite, true));
          in_parameters.Add(new ReportParameter("str_NeztwerkInfos", this.priv_str_NetzwerkTextFürReport, true));
          in_parameters.Add(new ReportParameter("str_DatenbankInfos", this.priv_str_DatenbankTextFürReport, true));

          in_parameters.Add(new ReportParameter("str_TabellenKopfHintergrundFarbe", "Blue", true));
          in_parameters.Add(new ReportParameter("str_TabellenKopfTextFarbe", "White", true));
          in_parameters.Add(new ReportParameter("str_TabellenKopfTextSchriftArt", "Arial", true));

          // Added only when a table was built, because only then does the definition declare the
          // per-channel parameters.
          if (reportTable != null)
          for (short c = (short)(in_i32_AnzahlDerKanäle - 1); c >= 0; c--)
          {
            in_parameters.Add(new ReportParameter(String.Format("str_Modul{0}Beschreibung", c), in_str_ArrModulBeschreibung[c], true));
            // Messart and unit go on two lines in the heading. For example, Temperatur and °C give
            // "Temperatur", a line break, then "[°C]".
            in_parameters.Add(new ReportParameter(String.Format("str_Modul{0}MesswertUndEinheit", c), String.Format("{0}\r\n[{1}]", in_str_ArrMessarten[c], in_str_ArrEinheiten[c]), true));
          }

          // A null or relative chart path throws here. The outer catch reports it and the report
          // is not shown.
          Uri pathToChart = new Uri(in_str_PfadZumChartBildchen);
          bool UserLogoVerfürbar = false;
          Uri pathToSystemLogo = new Uri(System.IO.Directory.GetCurrentDirectory() + @"\Achtung.png");
          // The user logo is used only when its path is given and the file exists; only then is
          // the logo parameter visible.
          if (in_str_PfadZumLogo != null && System.IO.File.Exists(in_str_PfadZumLogo))
          {
            pathToSystemLogo = new Uri(in_str_PfadZumLogo);
            UserLogoVerfürbar = true;
          }
          if (UserLogoVerfürbar == true)
          {
            // AbsoluteUri yields a file URI, which the report needs because external images are
            // referenced by URL.
            in_parameters.Add(new ReportParameter("str_UserLogoPfad", pathToSystemLogo.AbsoluteUri.ToString(), UserLogoVerfürbar));
          }
          else
          {
            in_parameters.Add(new ReportParameter("str_UserLogoPfad", "", UserLogoVerfürbar));
          }
          in_parameters.Add(new ReportParameter("str_ChartBildPfad", pathToChart.AbsoluteUri.ToString(), true));
          this.reportViewer1.LocalReport.EnableExternalImages = true;
          try
          {
            // Parameter errors are swallowed here so the data source is still attached and the
            // report still refreshes.
            this.reportViewer1.LocalReport.SetParameters(in_parameters);
          }
          catch (System.Exception)
          {
          }
          // The name must equal the dataset name "Tabelle1" written into the definition through
          // {0}.
          this.reportViewer1.LocalReport.DataSources.Add(new ReportDataSource("Tabelle1", reportTable));
          this.reportViewer1.LocalReport.GetDefaultPageSettings();
          this.reportViewer1.RefreshReport();
        }
      }
      catch (System.Exception err)
      {
        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), err);
      } 
    }

    /// <summary>
    /// When the form is first shown, it sets the title and renders whatever report definition is
    /// currently loaded.
    /// </summary>
    private void f_BerichtAnzeige_Load(object sender, EventArgs e)
    {
      try
      {
        this.UpdateUI();
        this.reportViewer1.RefreshReport();
        this.UpdateUI();
      }
      catch (System.Exception err)
      {
        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), err);
      }
    }
  }
}
