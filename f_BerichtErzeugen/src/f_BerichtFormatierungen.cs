using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using DatenbankVerbindungShared;

namespace f_BerichtErzeugen
{
  /// <summary>
  /// Start window: connects to the database through the database plugin, lists the channels'
  /// measurement tables, takes the time range and the report texts from the user and opens
  /// f_BerichtAnzeige with the channels' rows.
  /// </summary>
  public partial class f_BerichtFormatierungen : Form
  {
    // The GUI login, as used by the other display parts.
    private const string priv_str_BenutzerName = "ECtrl_GUI";
    private const string priv_str_Passwort = "ECtrl_GUI";

    private iDatenbankVerbindung priv_DatenbankVerbindung;
    private bool priv_b_Verbunden;

    public f_BerichtFormatierungen()
    {
      try
      {
        InitializeComponent();
        this.tb_ServerAdresse.Text = IPAddress.Loopback.ToString();
        this.dtp_Bis.Value = DateTime.Now;
        this.dtp_Von.Value = this.dtp_Bis.Value.AddDays(-1);
        this.priv_DatenbankVerbindung = this.DatenbankPluginLaden();
      }
      catch (System.Exception err)
      {
        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), err);
      }
    }

    #region Datenbank

    /// <summary>
    /// As in 018: the assemblies in the Plugins folder beside the program are searched for a class
    /// implementing iDatenbankVerbindung, and the first one found is created.
    /// </summary>
    private iDatenbankVerbindung DatenbankPluginLaden()
    {
      foreach (string plugin in Directory.GetFiles(Path.Combine(Application.StartupPath, "Plugins"), "*.dll"))
      {
        foreach (Type type in Assembly.LoadFile(plugin).GetTypes())
        {
          if (type.IsClass && typeof(iDatenbankVerbindung).Equals(type.GetInterface(typeof(iDatenbankVerbindung).Name)))
            return Activator.CreateInstance(type) as iDatenbankVerbindung;
        }
      }
      return null;
    }

    /// <summary>
    /// Connects and lists every measurement table ("ID: … CH: … Messdaten") as a channel.
    /// </summary>
    private void b_Verbinden_Click(object sender, EventArgs e)
    {
      try
      {
        this.priv_b_Verbunden = false;
        this.dgv_Kanäle.Rows.Clear();
        this.l_Status.Text = String.Format(Lokalisierung.Properties.Resources.MeldungsTexte_EsKonnteKeineVerbindungZuXHergestelltWerden, this.tb_ServerAdresse.Text);
        if (this.priv_DatenbankVerbindung == null)
          return;

        DatenBankStatus status = this.priv_DatenbankVerbindung.DatenbankVerbindung(IPAddress.Parse(this.tb_ServerAdresse.Text), (int)this.nud_Port.Value, "BelreDorDB", priv_str_BenutzerName, priv_str_Passwort);
        if (status != DatenBankStatus.Verbunden)
          return;
        this.priv_b_Verbunden = true;
        this.l_Status.Text = String.Format(this.priv_DatenbankVerbindung.TextFürReport(), priv_str_BenutzerName);

        DataTable tabellen = this.priv_DatenbankVerbindung.GebundeneDatenTabelle(priv_str_BenutzerName, priv_str_Passwort,
          @"SELECT ""table_name"" FROM ""information_schema"".""tables"" WHERE ""table_name"" LIKE '% Messdaten' ORDER BY ""table_name""");
        if (tabellen != null)
        {
          foreach (DataRow zeile in tabellen.Rows)
          {
            string tabelle = Convert.ToString(zeile[0]);
            this.dgv_Kanäle.Rows.Add(false, tabelle, tabelle.Substring(0, tabelle.Length - " Messdaten".Length), "", "");
          }
        }
      }
      catch (System.Exception err)
      {
        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), err);
      }
    }

    #endregion

    #region Bericht

    private void b_LogoWählen_Click(object sender, EventArgs e)
    {
      try
      {
        if (this.ofd_Logo.ShowDialog(this) == DialogResult.OK)
          this.tb_Logo.Text = this.ofd_Logo.FileName;
      }
      catch (System.Exception err)
      {
        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), err);
      }
    }

    /// <summary>
    /// Reads the picked channels' rows for the time range and opens the report window. The
    /// database holds UTC times, the pickers show local time. Without a table no rows are read.
    /// </summary>
    private void b_BerichtErzeugen_Click(object sender, EventArgs e)
    {
      try
      {
        List<string> module = new List<string>(), beschreibungen = new List<string>(), messarten = new List<string>(), einheiten = new List<string>();
        foreach (DataGridViewRow zeile in this.dgv_Kanäle.Rows)
        {
          if (Convert.ToBoolean(zeile.Cells[this.dgvc_Auswahl.Index].Value))
          {
            module.Add(Convert.ToString(zeile.Cells[this.dgvc_Kanal.Index].Value));
            beschreibungen.Add(Convert.ToString(zeile.Cells[this.dgvc_Beschreibung.Index].Value));
            messarten.Add(Convert.ToString(zeile.Cells[this.dgvc_Messart.Index].Value));
            einheiten.Add(Convert.ToString(zeile.Cells[this.dgvc_Einheit.Index].Value));
          }
        }

        DataTable tabelle = null;
        if (this.cb_TabelleAnzeigen.Checked)
        {
          if (this.priv_b_Verbunden && module.Count > 0)
            tabelle = this.priv_DatenbankVerbindung.TabellenAnsichtGenerieren(priv_str_BenutzerName, priv_str_Passwort, module.ToArray(),
              this.dtp_Von.Value.ToUniversalTime(), this.dtp_Bis.Value.ToUniversalTime());
          if (tabelle == null)
          {
            this.l_Status.Text = "Keine Messwerte: zuerst verbinden und Kanäle wählen.";
            return;
          }
        }

        f_BerichtAnzeige anzeige = new f_BerichtAnzeige();
        if (this.priv_b_Verbunden)
          anzeige.DatenbankTextFürReport = String.Format(this.priv_DatenbankVerbindung.TextFürReport(), priv_str_BenutzerName);
        // There is no chart here; the blank placeholder beside the program stands in for it.
        anzeige.DatenTabelleZuweisen(this.tb_Berichtsname.Text, tabelle, module.Count, beschreibungen.ToArray(), einheiten.ToArray(), messarten.ToArray(),
          this.tb_Kopfzeile.Text, this.tb_Fusszeile.Text, this.tb_BeschreibungsText.Text, this.tb_Logo.Text,
          Path.Combine(Application.StartupPath, "Achtung.png"), this.cb_TabelleAnzeigen.Checked);
        anzeige.Show();
      }
      catch (System.Exception err)
      {
        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), System.Reflection.MethodInfo.GetCurrentMethod(), err);
      }
    }

    #endregion
  }
}
