/*
 * Lets a user pick up to two display units, each with its channels, for a primary and a secondary
 * chart axis, and also pick a time mode. The database connection must be set through
 * DatenbankVerbindung before KanalHinzufügen adds channels, which are grouped in a checkbox tree
 * under one top node per display unit. The tree's BeforeCheck handler keeps the unit and channel
 * checks consistent. AfterCheck enables the OK button and shows the time tab only while a unit is
 * checked, and opening that tab queries the database for the time span of the checked channels to
 * bound the date pickers. Four checkboxes act as exclusive modes whose handlers force a fixed set
 * of control states, and the public properties read the chosen units, channel lists and time
 * settings back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using FehlerBerichtErstattung;
using KanalBeschreibung;
using Lokalisierung;

using WerteTypen;
using DatenbankVerbindungShared;


namespace Kurve
{
	public class fZeitAuswahl : Form
	{
		#region main
		/// <summary>
		/// Eine Liste aller Kanäle die an die Darstellung übergeben wurden,
		/// die Kanäle an sich befinden sich nur einmal in der Struktur.
		/// </summary>
		private ArrayList priv_KanalListe;
		/// <summary>
		/// Every database query in this form goes through this connection, so it must be set before
		/// channels are added or the time tab is opened.
		/// </summary>
		private DatenbankVerbindungShared.iDatenbankVerbindung priv_DatenBankVerbindung;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Vom Designer generierter Code
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.DateTimePicker dtp_ÄltesterAnzeigeWert;
		private System.Windows.Forms.DateTimePicker dtp_NeusterAnzeigeWert;
		private System.Windows.Forms.CheckBox cb_LiveAnzeige;
		private System.Windows.Forms.Label ls_ÄltesterAnzeigewert;
		private System.Windows.Forms.Label ls_NeusterAnzeigeWert;
		private System.Windows.Forms.CheckBox cb_HistorischeDatenMitAnzeigen;
		private System.Windows.Forms.Button b_Übernehmen;
		private System.Windows.Forms.TreeView treeView1;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tp_KurvenAuswahl;
		private System.Windows.Forms.TabPage tp_ZeitAuswahl;
		private System.Windows.Forms.TextBox tb_ZeitAuswahl;
		private System.Windows.Forms.ComboBox cb_ZeitEinheit;
		private System.Windows.Forms.CheckBox cb_SchreiberModus;
		private System.Windows.Forms.CheckBox cb_FesteSkalierung;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		/// <summary>
		/// Guards priv_CheckBoxEventsEinschalten so the checkbox handlers are never attached twice,
		/// which would run each handler twice per change.
		/// </summary>
		private bool priv_b_CheckBoxEventsBereitsAktiv;

		/// <summary>
		/// Lays out a one-column table with the tab control filling the top row and Übernehmen
		/// docked right in a 28-pixel bottom row. Only the button click, the two tree check events
		/// and the tab change are wired here. The checkbox handlers are attached later by
		/// priv_CheckBoxEventsEinschalten.
		/// </summary>
		private void InitializeComponent()
		{
			this.dtp_ÄltesterAnzeigeWert = new System.Windows.Forms.DateTimePicker();
			this.dtp_NeusterAnzeigeWert = new System.Windows.Forms.DateTimePicker();
			this.cb_LiveAnzeige = new System.Windows.Forms.CheckBox();
			this.ls_ÄltesterAnzeigewert = new System.Windows.Forms.Label();
			this.ls_NeusterAnzeigeWert = new System.Windows.Forms.Label();
			this.cb_HistorischeDatenMitAnzeigen = new System.Windows.Forms.CheckBox();
			this.b_Übernehmen = new System.Windows.Forms.Button();
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tp_KurvenAuswahl = new System.Windows.Forms.TabPage();
			this.tp_ZeitAuswahl = new System.Windows.Forms.TabPage();
			this.tb_ZeitAuswahl = new System.Windows.Forms.TextBox();
			this.cb_ZeitEinheit = new System.Windows.Forms.ComboBox();
			this.cb_SchreiberModus = new System.Windows.Forms.CheckBox();
			this.cb_FesteSkalierung = new System.Windows.Forms.CheckBox();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.tabControl1.SuspendLayout();
			this.tp_KurvenAuswahl.SuspendLayout();
			this.tp_ZeitAuswahl.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			//
			//dtp_ÄltesterAnzeigeWert
			//
			this.dtp_ÄltesterAnzeigeWert.CustomFormat = "";
			this.dtp_ÄltesterAnzeigeWert.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtp_ÄltesterAnzeigeWert.Location = new System.Drawing.Point(6, 111);
			this.dtp_ÄltesterAnzeigeWert.Name = "dtp_ÄltesterAnzeigeWert";
			this.dtp_ÄltesterAnzeigeWert.Size = new System.Drawing.Size(165, 20);
			this.dtp_ÄltesterAnzeigeWert.TabIndex = 0;
			//
			//dtp_NeusterAnzeigeWert
			//
			this.dtp_NeusterAnzeigeWert.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtp_NeusterAnzeigeWert.Location = new System.Drawing.Point(202, 111);
			this.dtp_NeusterAnzeigeWert.Name = "dtp_NeusterAnzeigeWert";
			this.dtp_NeusterAnzeigeWert.Size = new System.Drawing.Size(166, 20);
			this.dtp_NeusterAnzeigeWert.TabIndex = 1;
			//
			//cb_LiveAnzeige
			//
			this.cb_LiveAnzeige.AutoSize = true;
			this.cb_LiveAnzeige.Location = new System.Drawing.Point(6, 29);
			this.cb_LiveAnzeige.Name = "cb_LiveAnzeige";
			this.cb_LiveAnzeige.Size = new System.Drawing.Size(102, 17);
			this.cb_LiveAnzeige.TabIndex = 2;
			this.cb_LiveAnzeige.Text = "cb_LiveAnzeige";
			this.cb_LiveAnzeige.UseVisualStyleBackColor = true;
			//
			//ls_ÄltesterAnzeigewert
			//
			this.ls_ÄltesterAnzeigewert.AutoSize = true;
			this.ls_ÄltesterAnzeigewert.Location = new System.Drawing.Point(6, 95);
			this.ls_ÄltesterAnzeigewert.Name = "ls_ÄltesterAnzeigewert";
			this.ls_ÄltesterAnzeigewert.Size = new System.Drawing.Size(113, 13);
			this.ls_ÄltesterAnzeigewert.TabIndex = 4;
			this.ls_ÄltesterAnzeigewert.Text = "ls_ÄltesterAnzeigewert";
			this.ls_ÄltesterAnzeigewert.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			//
			//ls_NeusterAnzeigeWert
			//
			this.ls_NeusterAnzeigeWert.AutoSize = true;
			this.ls_NeusterAnzeigeWert.Location = new System.Drawing.Point(199, 95);
			this.ls_NeusterAnzeigeWert.Name = "ls_NeusterAnzeigeWert";
			this.ls_NeusterAnzeigeWert.Size = new System.Drawing.Size(118, 13);
			this.ls_NeusterAnzeigeWert.TabIndex = 5;
			this.ls_NeusterAnzeigeWert.Text = "ls_NeusterAnzeigeWert";
			//
			//cb_HistorischeDatenMitAnzeigen
			//
			this.cb_HistorischeDatenMitAnzeigen.AutoSize = true;
			this.cb_HistorischeDatenMitAnzeigen.Location = new System.Drawing.Point(19, 52);
			this.cb_HistorischeDatenMitAnzeigen.Name = "cb_HistorischeDatenMitAnzeigen";
			this.cb_HistorischeDatenMitAnzeigen.Size = new System.Drawing.Size(183, 17);
			this.cb_HistorischeDatenMitAnzeigen.TabIndex = 6;
			this.cb_HistorischeDatenMitAnzeigen.Text = "cb_HistorischeDatenMitAnzeigen";
			this.cb_HistorischeDatenMitAnzeigen.UseVisualStyleBackColor = true;
			//
			//b_Übernehmen
			//
			this.b_Übernehmen.Dock = System.Windows.Forms.DockStyle.Right;
			this.b_Übernehmen.Location = new System.Drawing.Point(358, 351);
			this.b_Übernehmen.Name = "b_Übernehmen";
			this.b_Übernehmen.Size = new System.Drawing.Size(140, 22);
			this.b_Übernehmen.TabIndex = 7;
			this.b_Übernehmen.Text = "b_Übernehmen";
			this.b_Übernehmen.UseVisualStyleBackColor = true;
			this.b_Übernehmen.Click += new System.EventHandler(this.b_Übernehmen_Click);
			//
			//treeView1
			//
			this.treeView1.CheckBoxes = true;
			this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView1.Location = new System.Drawing.Point(3, 3);
			this.treeView1.Name = "treeView1";
			this.treeView1.ShowNodeToolTips = true;
			this.treeView1.Size = new System.Drawing.Size(481, 310);
			this.treeView1.TabIndex = 8;
			this.treeView1.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView1_BeforeCheck);
			this.treeView1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterCheck);
			//
			//tabControl1
			//
			this.tabControl1.Controls.Add(this.tp_KurvenAuswahl);
			this.tabControl1.Controls.Add(this.tp_ZeitAuswahl);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(3, 3);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(495, 342);
			this.tabControl1.TabIndex = 9;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			//
			//tp_KurvenAuswahl
			//
			this.tp_KurvenAuswahl.Controls.Add(this.treeView1);
			this.tp_KurvenAuswahl.Location = new System.Drawing.Point(4, 22);
			this.tp_KurvenAuswahl.Name = "tp_KurvenAuswahl";
			this.tp_KurvenAuswahl.Padding = new System.Windows.Forms.Padding(3);
			this.tp_KurvenAuswahl.Size = new System.Drawing.Size(487, 316);
			this.tp_KurvenAuswahl.TabIndex = 0;
			this.tp_KurvenAuswahl.Text = "tp_KurvenAuswahl";
			this.tp_KurvenAuswahl.UseVisualStyleBackColor = true;
			//
			//tp_ZeitAuswahl
			//
			this.tp_ZeitAuswahl.Controls.Add(this.tb_ZeitAuswahl);
			this.tp_ZeitAuswahl.Controls.Add(this.cb_ZeitEinheit);
			this.tp_ZeitAuswahl.Controls.Add(this.cb_LiveAnzeige);
			this.tp_ZeitAuswahl.Controls.Add(this.cb_HistorischeDatenMitAnzeigen);
			this.tp_ZeitAuswahl.Controls.Add(this.ls_NeusterAnzeigeWert);
			this.tp_ZeitAuswahl.Controls.Add(this.dtp_ÄltesterAnzeigeWert);
			this.tp_ZeitAuswahl.Controls.Add(this.dtp_NeusterAnzeigeWert);
			this.tp_ZeitAuswahl.Controls.Add(this.ls_ÄltesterAnzeigewert);
			this.tp_ZeitAuswahl.Controls.Add(this.cb_SchreiberModus);
			this.tp_ZeitAuswahl.Controls.Add(this.cb_FesteSkalierung);
			this.tp_ZeitAuswahl.Location = new System.Drawing.Point(4, 22);
			this.tp_ZeitAuswahl.Name = "tp_ZeitAuswahl";
			this.tp_ZeitAuswahl.Padding = new System.Windows.Forms.Padding(3);
			this.tp_ZeitAuswahl.Size = new System.Drawing.Size(487, 316);
			this.tp_ZeitAuswahl.TabIndex = 1;
			this.tp_ZeitAuswahl.Text = "tp_ZeitAuswahl";
			this.tp_ZeitAuswahl.UseVisualStyleBackColor = true;
			//
			//tb_ZeitAuswahl
			//
			this.tb_ZeitAuswahl.Location = new System.Drawing.Point(202, 70);
			this.tb_ZeitAuswahl.Name = "tb_ZeitAuswahl";
			this.tb_ZeitAuswahl.Size = new System.Drawing.Size(59, 20);
			this.tb_ZeitAuswahl.TabIndex = 12;
			//
			//cb_ZeitEinheit
			//
			this.cb_ZeitEinheit.FormattingEnabled = true;
			this.cb_ZeitEinheit.Location = new System.Drawing.Point(281, 69);
			this.cb_ZeitEinheit.Name = "cb_ZeitEinheit";
			this.cb_ZeitEinheit.Size = new System.Drawing.Size(87, 21);
			this.cb_ZeitEinheit.TabIndex = 10;
			//
			//cb_SchreiberModus
			//
			this.cb_SchreiberModus.AutoSize = true;
			this.cb_SchreiberModus.Location = new System.Drawing.Point(19, 73);
			this.cb_SchreiberModus.Name = "cb_SchreiberModus";
			this.cb_SchreiberModus.Size = new System.Drawing.Size(121, 17);
			this.cb_SchreiberModus.TabIndex = 1;
			this.cb_SchreiberModus.Text = "cb_SchreiberModus";
			this.cb_SchreiberModus.UseVisualStyleBackColor = true;
			//
			//cb_FesteSkalierung
			//
			this.cb_FesteSkalierung.AutoSize = true;
			this.cb_FesteSkalierung.Location = new System.Drawing.Point(6, 6);
			this.cb_FesteSkalierung.Name = "cb_FesteSkalierung";
			this.cb_FesteSkalierung.Size = new System.Drawing.Size(120, 17);
			this.cb_FesteSkalierung.TabIndex = 0;
			this.cb_FesteSkalierung.Text = "cb_FesteSkalierung";
			this.cb_FesteSkalierung.UseVisualStyleBackColor = true;
			//
			//tableLayoutPanel1
			//
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.b_Übernehmen, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.tabControl1, 0, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(501, 376);
			this.tableLayoutPanel1.TabIndex = 10;
			//
			//fZeitAuswahl
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(501, 376);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "fZeitAuswahl";
			this.Text = "fZeitAuswahl";
			this.tabControl1.ResumeLayout(false);
			this.tp_KurvenAuswahl.ResumeLayout(false);
			this.tp_ZeitAuswahl.ResumeLayout(false);
			this.tp_ZeitAuswahl.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		#endregion

		#region Darstellung/Sprache
		/// <summary>
		/// The getter returns the current thread's UI culture. The setter changes both the UI and
		/// the formatting culture of the calling thread, then relabels the form through UpdateUI,
		/// and reports any failure instead of throwing it.
		/// </summary>
		public CultureInfo Sprache
		{
			get { return Thread.CurrentThread.CurrentUICulture; }
			set
			{
				try
				{
					Thread.CurrentThread.CurrentUICulture = value;
					Thread.CurrentThread.CurrentCulture = value;

					UpdateUI();
				}
				catch (Exception Ausnahme)
				{
					FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodBase.GetCurrentMethod(), Ausnahme);
				}
			}
		}


		/// <summary>
		/// Relabels every control from the localized resources and refills cb_ZeitEinheit in the
		/// order day, hour, minute, which the index cases in ZeitFenster rely on. Off the UI thread
		/// the work is queued with BeginInvoke and the method returns before it runs; otherwise it
		/// runs at once. Each call resets the window to 45 at index 2, so a language change
		/// discards a typed window.
		/// </summary>
		private void UpdateUI()
		{
			//Die Lokaliserung (Sprache) in längeren abständen zu aktualisieren ist nicht notwendig.
			MethodInvoker Aktion = null;
			try
			{
				if (Equals(Aktion, null))
				{
					Aktion = delegate
					{
						// Code, der die Anzeige aktualisiert.
						ShowIcon = false;
						ShowInTaskbar = false;

						Text = Lokalisierung.Properties.Resources.Labels_DarstellungsAuswahl;
						ls_ÄltesterAnzeigewert.Text = Lokalisierung.Properties.Resources.Labels_BeginDerDarstellung;
						ls_NeusterAnzeigeWert.Text = Lokalisierung.Properties.Resources.Labels_EndeDerDartsellung;
						cb_HistorischeDatenMitAnzeigen.Text = Lokalisierung.Properties.Resources.Labels_ÄltereDatenInDarstellungEinschliessen;
						cb_LiveAnzeige.Text = Lokalisierung.Properties.Resources.Labels_LiveAnsicht;
						b_Übernehmen.Text = Lokalisierung.Properties.Resources.Labels_Uebernehmen;
						tp_KurvenAuswahl.Text = Lokalisierung.Properties.Resources.Labels_KurvenAuswahl;
						tp_ZeitAuswahl.Text = Lokalisierung.Properties.Resources.Labels_ZeitAuswahl;
						cb_FesteSkalierung.Text = Lokalisierung.Properties.Resources.Labels_FesteSkalierung;
						cb_SchreiberModus.Text = Lokalisierung.Properties.Resources.Labels_SchreiberModus;

						cb_ZeitEinheit.Items.Clear();
						cb_ZeitEinheit.Items.AddRange(new object[] { Lokalisierung.Lokalisierung.Einheiten.Tag, Lokalisierung.Lokalisierung.Einheiten.Stunde, Lokalisierung.Lokalisierung.Einheiten.Minute });
						cb_ZeitEinheit.SelectedIndex = 2;
						tb_ZeitAuswahl.Text = "45";
					};
				}
				if (Equals(InvokeRequired, true))
				{
					BeginInvoke(Aktion);
				}
				else
				{
					Aktion();
				}
			}
			catch (Exception Ausnahme)
			{
				FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodBase.GetCurrentMethod(), Ausnahme);
			}
		}
		#endregion
		#region Konstruktor
		/// <summary>
		/// Builds the controls, then sets the initial state while the checkbox handlers are still
		/// detached, so none of those assignments triggers a mode handler.
		/// </summary>
		public fZeitAuswahl()
		{
			try
			{
				InitializeComponent();
				priv_b_CheckBoxEventsBereitsAktiv = false;
				priv_KanalListe = new ArrayList();
				UpdateUI();
				// The pickers show the UI culture's short date followed by its long time, for
				// example dd.MM.yyyy HH:mm:ss under de-DE. This is set only here, so a later
				// Sprache change keeps the old pattern.
				string Val_FormatString = string.Format("{0} {1}", Thread.CurrentThread.CurrentUICulture.DateTimeFormat.ShortDatePattern, Thread.CurrentThread.CurrentUICulture.DateTimeFormat.LongTimePattern);
				dtp_ÄltesterAnzeigeWert.CustomFormat = Val_FormatString;
				dtp_NeusterAnzeigeWert.CustomFormat = Val_FormatString;

				tb_ZeitAuswahl.Text = "45";
				cb_FesteSkalierung.Checked = false;
				dtp_NeusterAnzeigeWert.Enabled = false;
				dtp_ÄltesterAnzeigeWert.Enabled = false;

				dtp_NeusterAnzeigeWert.Visible = true;
				dtp_ÄltesterAnzeigeWert.Visible = true;
				ls_ÄltesterAnzeigewert.Visible = true;
				ls_NeusterAnzeigeWert.Visible = true;

				cb_LiveAnzeige.Checked = false;
				cb_HistorischeDatenMitAnzeigen.Enabled =	false;
				cb_HistorischeDatenMitAnzeigen.Checked =	false;

				cb_SchreiberModus.Enabled=	true;
				cb_SchreiberModus.Checked= true;

				cb_ZeitEinheit.Enabled =	true;
				tb_ZeitAuswahl.Enabled =	true;
				priv_CheckBoxEventsEinschalten(true);
				// cb_LiveAnzeige was set to false above, so ticking it now fires
				// cb_LiveAnzeige_CheckedChanged and applies the full live mode state, which also
				// enables the history box.
				cb_LiveAnzeige.Checked = true;
				b_Übernehmen.Enabled = false;

				// The time tab stays hidden until a unit node is checked; treeView1_AfterCheck
				// adds it back.
				if (tabControl1.TabPages.Contains(tp_ZeitAuswahl))
				{
					tabControl1.TabPages.Remove(tp_ZeitAuswahl);
				}
			}
			catch (Exception Ausnahme)
			{
				FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodBase.GetCurrentMethod(), Ausnahme);
			}
		}
		#endregion
		#region Events
		private void EventsRegistrieren(bool in_b_Registrieren)
		{
		}

		#endregion

		#region E I N G A B E
		/// <summary>
		/// Setting DialogResult closes a form shown with ShowDialog and returns OK to the caller.
		/// </summary>
		private void b_Übernehmen_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Returns -2 for a null channel, 0 if a channel with the same SerienNummer and KanalNummer
		/// is already listed, -1 after a reported exception, and otherwise the list count after
		/// adding. For example, adding three distinct channels returns 1, 2 and 3, and adding the
		/// second one again returns 0.
		/// </summary>
		public long KanalHinzufügen(KanalBeschreibung.KanalBeschreibung.Kanal in_Kanal)
		{
			try
			{
				if (!Equals(in_Kanal, null))
				{
					bool b_KanalExistiert = false;
					lock (priv_KanalListe)
					{
						foreach (KanalBeschreibung.KanalBeschreibung.Kanal vLKanal in priv_KanalListe)
						{
							if (vLKanal.SerienNummer == in_Kanal.SerienNummer && vLKanal.KanalNummer == in_Kanal.KanalNummer)
							{
								b_KanalExistiert = true;
								break;
							}
						}
					}
					if (b_KanalExistiert)
					{
						return 0;
					}
					if (b_KanalExistiert == false)
					{
						lock (priv_KanalListe)
						{
							// The channel is listed before the tree is touched, so a failure in
							// the tree or database steps below still leaves it in priv_KanalListe
							// while -1 is returned.
							priv_KanalListe.Add(in_Kanal);
						}
						lock (treeView1)
						{
							bool b_EinheitExistiert = false;
							// A unit node is found by comparing its Tag, the unit enum, with the
							// channel's AnzeigeEinheit value. A missing node is added with the
							// enum name as its key, so the later lookups by that key find it.
							foreach (TreeNode Knoten in treeView1.Nodes)
							{
								Lokalisierung.Lokalisierung.Einheiten._enum Einheit = (Lokalisierung.Lokalisierung.Einheiten._enum)Knoten.Tag;
								if (in_Kanal.AnzeigeEinheit.Value == Convert.ToInt64(Einheit))
								{
									b_EinheitExistiert = true;
									break;
								}
							}
							if (b_EinheitExistiert == false)
							{
								treeView1.Nodes.Add(((Lokalisierung.Lokalisierung.Einheiten._enum)(long)in_Kanal.AnzeigeEinheit.Value).ToString(),
													Lokalisierung.Lokalisierung.Einheiten.GetString((long)in_Kanal.AnzeigeEinheit.Value));
								treeView1.Nodes[((Lokalisierung.Lokalisierung.Einheiten._enum)(long)in_Kanal.AnzeigeEinheit.Value).ToString()].Tag =
									(Lokalisierung.Lokalisierung.Einheiten._enum)(long)in_Kanal.AnzeigeEinheit.Value;
							}
							string Name;
							string ModulBeschreibungName = "";
							string Val_ÜberschriftMitEinheit;

							// The child key combines Identifikation and KanalNummer; for example,
							// Identifikation A and channel 3 give A_Kanal3.
							Name = String.Format("{0}_Kanal{1}", in_Kanal.Identifikation, in_Kanal.KanalNummer);

							// Only the out name is used and the returned flag is ignored. An empty
							// name, which is also the result of a failed lookup, leaves the
							// description out of the caption.
							Datenbank_BeschreibungsNameAusDatenbankAbholen(in_Kanal.SerienNummer.Value, in_Kanal.KanalNummer, out ModulBeschreibungName);

							string Val_Format = "{0} [{1}]";
							string Val_MessartStr = Lokalisierung.Lokalisierung.Messarten.GetString(in_Kanal.AnzeigeMessart);
							string Val_EinheitenStr = Lokalisierung.Lokalisierung.Einheiten.GetString(in_Kanal.AnzeigeEinheit);
							Val_ÜberschriftMitEinheit = string.Format(Val_Format, Val_MessartStr, Val_EinheitenStr);

							if (!String.Equals(ModulBeschreibungName, ""))
							{
								Val_ÜberschriftMitEinheit = Val_ÜberschriftMitEinheit + string.Format(" {0}", ModulBeschreibungName);
							}
							// The resulting caption reads Messart [Einheit], then the optional
							// module name, then the serial label with Identifikation and the
							// channel label with KanalNummer.
							Val_ÜberschriftMitEinheit =
								Val_ÜberschriftMitEinheit + string.Format(" {0}: {1} {2} {3}", Lokalisierung.Properties.Resources.Labels_SerienNummer,
																										 in_Kanal.Identifikation,
																										 Lokalisierung.Properties.Resources.Labels_Kanal,
																										 in_Kanal.KanalNummer);

							treeView1.Nodes[((Lokalisierung.Lokalisierung.Einheiten._enum)(long)in_Kanal.AnzeigeEinheit.Value).ToString()].Nodes.Add(Name, Val_ÜberschriftMitEinheit);
							// The Tag holds the channel object that the selection properties and
							// the tree handlers read back.
							treeView1.Nodes[((Lokalisierung.Lokalisierung.Einheiten._enum)(long)in_Kanal.AnzeigeEinheit.Value).ToString()].Nodes[Name].Tag = in_Kanal;
						}
						return priv_KanalListe.Count;
					}
				}
				return -2;
			}
#pragma warning disable 168
			catch (Exception Ausnahme)
			{
				FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodBase.GetCurrentMethod(), Ausnahme, false);
				return -1;
			}
#pragma warning restore 168
		}

		/// <summary>
		/// Returns the Tag of the first checked unit node in tree order, which is the order units
		/// were first added, not the order they were checked. Returns 0 when no unit is checked.
		/// </summary>
		public Lokalisierung.Lokalisierung.Einheiten._enum EinheitenFürPrimäreAchse
		{
			get
			{
				short NummerAchsenAuswahl = 0;
				foreach (TreeNode Knoten in treeView1.Nodes)
				{
					if (Knoten.Checked)
					{
						NummerAchsenAuswahl++;
						if (NummerAchsenAuswahl == 1)
						{
							return (Lokalisierung.Lokalisierung.Einheiten._enum)Knoten.Tag;
						}
					}
				}
				return 0;
			}
		}

		/// <summary>
		/// Returns the checked channels under the first checked unit node, or null when no unit is
		/// checked. A checked unit with no checked children gives an empty list.
		/// </summary>
		public ArrayList GewählteKanäleFürPrimäreAchse
		{
			get
			{
				short NummerAchsenAuswahl = 0;
				foreach (TreeNode Knoten in treeView1.Nodes)
				{
					if (Knoten.Checked)
					{
						NummerAchsenAuswahl++;
						if (NummerAchsenAuswahl == 1)
						{
							var NeueListe = new ArrayList();
							foreach (TreeNode KinderKnoten in Knoten.Nodes)
							{
								if (KinderKnoten.Checked)
								{
									var Kanal = KinderKnoten.Tag as KanalBeschreibung.KanalBeschreibung.Kanal;
									NeueListe.Add(Kanal);
								}
							}
							return NeueListe;
						}
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Works like the primary list but uses the second checked unit node, so it returns null
		/// when fewer than two units are checked.
		/// </summary>
		public ArrayList GewählteKanäleFürSekundäreAchse
		{
			get
			{
				short NummerAchsenAuswahl = 0;
				foreach (TreeNode Knoten in treeView1.Nodes)
				{
					if (Knoten.Checked)
					{
						NummerAchsenAuswahl++;
						if (NummerAchsenAuswahl == 2)
						{
							var NeueListe = new ArrayList();
							foreach (TreeNode KinderKnoten in Knoten.Nodes)
							{
								if (KinderKnoten.Checked)
								{
									var Kanal = KinderKnoten.Tag as KanalBeschreibung.KanalBeschreibung.Kanal;
									NeueListe.Add(Kanal);
								}
							}
							return NeueListe;
						}
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Returns the Tag of the second checked unit node, or 0 when fewer than two are checked.
		/// </summary>
		public Lokalisierung.Lokalisierung.Einheiten._enum EinheitenFürSekundäreAchse
		{
			get
			{
				short NummerAchsenAuswahl = 0;
				foreach (TreeNode Knoten in treeView1.Nodes)
				{
					if (Knoten.Checked)
					{
						NummerAchsenAuswahl++;
						if (NummerAchsenAuswahl == 2)
						{
							return (Lokalisierung.Lokalisierung.Einheiten._enum)Knoten.Tag;
						}
					}
				}
				return 0;
			}
		}

		#region Datenbankanfordern



		/// <summary>
		/// Returns the earliest Zeit value of the channel's measurement table, read as an OLE
		/// Automation date and converted by FromOADate with Kind Unspecified. The table name comes
		/// from the padded numbers: serial 1234 and channel 3 give ID: 00001234 CH: 0003 Messdaten.
		/// The result is null when there is no value, the value is not a double, or the query
		/// throws.
		/// </summary>
		private DateTime? Datenbank_ÄlteserMessZeitpunkt(decimal in_dec_SerienNummer, short in_i16_KanalNummer)
		{
			try
			{
				Type[] Typen = new[] { typeof(double) };
				object[] Datenreihe;
				priv_DatenBankVerbindung.DatenbankDataReaderBefehlAusführen("ECtrl_GUI", "ECtrl_GUI", Typen, out Datenreihe,
																			   string.Format(@"SELECT MIN(""Zeit"") FROM ""ID: {0:00000000} CH: {1:0000} Messdaten""",
																							 in_dec_SerienNummer,
																							 in_i16_KanalNummer));
				// An empty result array makes Datenreihe[0] throw, and the catch turns that into
				// null as well.
				if (!Equals(Datenreihe, null) && !Equals(Datenreihe[0], null) && Datenreihe[0].GetType() == typeof(double))
				{
					var Val_ZeitPunkt = DateTime.FromOADate(Convert.ToDouble(Datenreihe[0]));
					return Val_ZeitPunkt;
				}
			}
			catch (Exception Ausnahme)
			{
				FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodBase.GetCurrentMethod(), Ausnahme);
			}
			return null;
		}

		/// <summary>
		/// Returns the latest Zeit value, with the same table naming, conversion and null cases as
		/// the earliest-time query.
		/// </summary>
		private DateTime? Datenbank_AktuellsterMessZeitpunkt(decimal in_dec_SerienNummer, short in_i16_KanalNummer)
		{
			try
			{
				Type[] Typen = new[] { typeof(double) };
				object[] Datenreihe;
				priv_DatenBankVerbindung.DatenbankDataReaderBefehlAusführen("ECtrl_GUI", "ECtrl_GUI", Typen, out Datenreihe,
																			   string.Format(@"SELECT MAX(""Zeit"") FROM ""ID: {0:00000000} CH: {1:0000} Messdaten""",
																							 in_dec_SerienNummer,
																							 in_i16_KanalNummer));
				if (!Equals(Datenreihe, null) && !Equals(Datenreihe[0], null) && Datenreihe[0].GetType() == typeof(double))
				{
					var Val_ZeitPunkt = DateTime.FromOADate(Convert.ToDouble(Datenreihe[0]));
					return Val_ZeitPunkt;
				}
			}
			catch (Exception Ausnahme)
			{
				FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodBase.GetCurrentMethod(), Ausnahme);
			}
			return null;
		}

		/// <summary>
		/// Returns the first 125 rows of the channel table in time order.
		/// </summary>
		private DataTable Datenbank_DatenTabelleAusDatenbankAbholen(decimal in_dec_SerienNummer, short in_i16_KanalNummer)
		{
			return priv_DatenBankVerbindung.GebundeneDatenTabelle("ECtrl_GUI", "ECtrl_GUI",
																			string.
																				Format(
																					   @"SELECT * FROM ""ID: {0:00000000} CH: {1:0000} Messdaten"" ORDER BY ""Zeit"" LIMIT 125",
																					   in_dec_SerienNummer,
																					   in_i16_KanalNummer));
		}

		/// <summary>
		/// Returns at most 125 rows strictly after the start time, in time order. The time is
		/// written as an OLE Automation number with invariant culture, so the decimal separator is
		/// always a point, as in 45000.5 rather than 45000,5.
		/// </summary>
		private DataTable Datenbank_DatenTabelleAusDatenbankAbholen(decimal in_dec_SerienNummer, short in_i16_KanalNummer, DateTime in_dt_StartZeitpunkt)
		{
			return priv_DatenBankVerbindung.GebundeneDatenTabelle("ECtrl_GUI", "ECtrl_GUI",
																			string.
																				Format(
																					   @"SELECT * FROM ""ID: {0:00000000} CH: {1:0000} Messdaten"" WHERE ""Zeit"" > {2} ORDER BY ""Zeit"" LIMIT 125",
																					   in_dec_SerienNummer,
																					   in_i16_KanalNummer,
																					   in_dt_StartZeitpunkt.ToOADate().ToString(CultureInfo.InvariantCulture)));
		}

		/// <summary>
		/// Returns all rows strictly between start and end with no row limit, with both bounds
		/// formatted as in the overload above.
		/// </summary>
		private DataTable Datenbank_DatenTabelleAusDatenbankAbholen(decimal in_dec_SerienNummer, short in_i16_KanalNummer, DateTime in_dt_StartZeitpunkt, DateTime in_dt_EndZeitpunkt)
		{
			return priv_DatenBankVerbindung.GebundeneDatenTabelle("ECtrl_GUI", "ECtrl_GUI",
																			string.
																				Format(
																					   @"SELECT * FROM ""ID: {0:00000000} CH: {1:0000} Messdaten"" WHERE ""Zeit"" > {2} AND ""Zeit"" < {3} ORDER BY ""Zeit"""
																					 , in_dec_SerienNummer
																					 , in_i16_KanalNummer
																					 , in_dt_StartZeitpunkt.ToOADate().ToString(CultureInfo.InvariantCulture)
																					 , in_dt_EndZeitpunkt.ToOADate().ToString(CultureInfo.InvariantCulture)));
		}



		/// <summary>
		/// Reads the channel's last module description row, puts the name in the out parameter and
		/// returns the sensor flag. On an exception, including one from an unset connection, it
		/// reports the error and returns false with an empty name.
		/// </summary>
		private bool Datenbank_BeschreibungsNameAusDatenbankAbholen(decimal in_dec_SerienNummer, short in_i16_KanalNummer, out string out_str_ModulBeschreibungName)
		{
			try
			{
				DateTime DatenbankZeitPunkt;
				string ModulBeschreibungArt;
				bool FühlerKorrekt;
				long RevisionsNummer;
				priv_DatenBankVerbindung.LetzteModulBeschreibungTabellenZeileLesen("ECtrl_GUI", "ECtrl_GUI", in_dec_SerienNummer, in_i16_KanalNummer, out DatenbankZeitPunkt,
																				   out out_str_ModulBeschreibungName, out ModulBeschreibungArt, out FühlerKorrekt, out RevisionsNummer);
				return FühlerKorrekt;
			}
			catch (Exception Ausnahme)
			{
				FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodBase.GetCurrentMethod(), Ausnahme);
			}
			out_str_ModulBeschreibungName = "";
			return false;
		}
		#endregion

		public iDatenbankVerbindung DatenbankVerbindung
		{
			get { return priv_DatenBankVerbindung; }
			set { priv_DatenBankVerbindung = value; }
		}

		#endregion


		/// <summary>
		/// Runs before a node's check state changes and keeps units and channels in step, allowing
		/// at most two unit nodes, one per chart axis. Both tree handlers are detached while it
		/// sets other nodes' Checked, so those changes neither re-enter it nor run AfterCheck.
		/// Reattaching them at the end lets AfterCheck still run for the user's own node unless the
		/// change is cancelled.
		/// </summary>
		private void treeView1_BeforeCheck(object sender, TreeViewCancelEventArgs e)
		{
			treeView1.BeforeCheck -= treeView1_BeforeCheck;
			treeView1.AfterCheck -= treeView1_AfterCheck;
			if (!e.Node.Checked) //Der Knoten ist mit dem Mausklick der angeklickt wurde ausgewählt zu werden innerhalb des Aufrufes nicht markiert
			{
				short NummerKanalAuswahl = 0;
				bool b_EinheitAufAktuellemLevelExistiert = false;
				if (e.Node.Parent == null) //Dies ist die höchste Baumebene, Einheitenauswahl Hebt alle vorherigen Auswahl auf.
				{
					// For a unit node the count is the number of units already checked, so with
					// two checked a third is refused.
					foreach (TreeNode Knoten in treeView1.Nodes)
					{
						if (Knoten.Checked)
						{
							NummerKanalAuswahl++;
						}
					}
				}
				else //Kanalauswahl
				{
					var KanalDesAktuellenKnotens = e.Node.Tag as KanalBeschreibung.KanalBeschreibung.Kanal;
					// For a channel node each unit counts once if it has a checked channel,
					// because the inner loop stops at the first one, and the flag is set when that
					// channel shares the new channel's AnzeigeEinheit. For example, with channels
					// checked under units A and B, ticking one under C counts 2 with no match and
					// is cancelled, while ticking one under A matches and is allowed.
					foreach (TreeNode Knoten in treeView1.Nodes)
					{
						foreach (TreeNode BaumKanal in Knoten.Nodes)
						{
							if (BaumKanal.Checked)
							{
								var KanalAusBaum = BaumKanal.Tag as KanalBeschreibung.KanalBeschreibung.Kanal;
								if (!Equals(KanalAusBaum, null))
								{
									NummerKanalAuswahl++;
									if (KanalAusBaum.AnzeigeEinheit != KanalDesAktuellenKnotens.AnzeigeEinheit)
									{
										break;
									}
									b_EinheitAufAktuellemLevelExistiert = true;
									break;
								}
							}
						}
					}
				}
				if (NummerKanalAuswahl >= 2 && b_EinheitAufAktuellemLevelExistiert == false)
				{
					e.Cancel = true;
					if (e.Node.Parent != null)
					{
						// Channels are grouped by unit, so a false flag means none of the parent's
						// channels is checked, and the parent is cleared too.
						e.Node.Parent.Checked = false;
					}
				}
				else
				{
					e.Cancel = false;
					if (e.Node.Parent != null)
					{
						// Allowing a channel also checks its unit, and allowing a unit checks all
						// its channels.
						e.Node.Parent.Checked = true;
					}
					else
					{
						foreach (TreeNode BaumKanal in e.Node.Nodes)
						{
							BaumKanal.Checked = true;
						}
					}
				}
			}
			else //Abwahl des Knotens
			{
				// When a channel is unchecked, its unit stays checked only while another sibling
				// is still checked; unchecking a unit clears all its channels.
				if (e.Node.Parent != null)
				{
					bool b_EinheitenRötungAufheben = true;
					foreach (TreeNode BaumKanal in e.Node.Parent.Nodes)
					{
						if (!Equals(BaumKanal, e.Node) && BaumKanal.Checked)
						{
							b_EinheitenRötungAufheben = false;
						}
					}
					e.Node.Parent.Checked = !b_EinheitenRötungAufheben;
				}
				else
				{
					foreach (TreeNode BaumKanal in e.Node.Nodes)
					{
						BaumKanal.Checked = false;
					}
				}
			}
			treeView1.BeforeCheck += treeView1_BeforeCheck;
			treeView1.AfterCheck += treeView1_AfterCheck;
		}

		/// <summary>
		/// Enables Übernehmen and shows the time tab only while at least one unit node is checked,
		/// and removes the tab again when the last one is cleared.
		/// </summary>
		private void treeView1_AfterCheck(object sender, TreeViewEventArgs e)
		{
			bool b_MindestensEinKnotenIstAusgewählt = false;
			foreach (TreeNode Knoten in treeView1.Nodes)
			{
				if (Knoten.Checked)
				{
					b_MindestensEinKnotenIstAusgewählt = true;
					break;
				}
			}
			b_Übernehmen.Enabled = b_MindestensEinKnotenIstAusgewählt;
			if (!b_Übernehmen.Enabled)
			{
				if (tabControl1.TabPages.Contains(tp_ZeitAuswahl))
				{
					tabControl1.TabPages.Remove(tp_ZeitAuswahl);
				}
			}
			else
			{
				if (!tabControl1.TabPages.Contains(tp_ZeitAuswahl))
				{
					tabControl1.TabPages.Add(tp_ZeitAuswahl);
				}
			}
		}

		/// <summary>
		/// These four getters return the mode checkboxes, whose combinations are fixed by the
		/// handlers below.
		/// </summary>
		public bool LiveAnzeige
		{
			get { return cb_LiveAnzeige.Checked; }
		}

		public bool HistorischeDatenMitAnzeigen
		{
			get { return cb_HistorischeDatenMitAnzeigen.Checked; }
		}

		public bool FesteSkalierung
		{
			get { return cb_FesteSkalierung.Checked; }
		}

		public bool SchreiberModus
		{
			get { return cb_SchreiberModus.Checked; }
		}

		/// <summary>
		/// Attaches or detaches the four checkbox handlers, and does nothing when they are already
		/// in the requested state.
		/// </summary>
		private void priv_CheckBoxEventsEinschalten(bool in_b_EventsAktivieren)
		{
			if (in_b_EventsAktivieren == true && priv_b_CheckBoxEventsBereitsAktiv == false)
			{
				cb_SchreiberModus.CheckedChanged += cb_SchreiberModus_CheckedChanged;
				cb_FesteSkalierung.CheckedChanged += cb_FesteSkalierung_CheckedChanged;
				cb_HistorischeDatenMitAnzeigen.CheckedChanged += cb_HistorischeDatenMitAnzeigen_CheckedChanged;
				cb_LiveAnzeige.CheckedChanged += cb_LiveAnzeige_CheckedChanged;
				priv_b_CheckBoxEventsBereitsAktiv = true;
			}
			else if (in_b_EventsAktivieren == false && priv_b_CheckBoxEventsBereitsAktiv == true)
			{
				cb_SchreiberModus.CheckedChanged -= cb_SchreiberModus_CheckedChanged;
				cb_FesteSkalierung.CheckedChanged -= cb_FesteSkalierung_CheckedChanged;
				cb_HistorischeDatenMitAnzeigen.CheckedChanged -= cb_HistorischeDatenMitAnzeigen_CheckedChanged;
				cb_LiveAnzeige.CheckedChanged -= cb_LiveAnzeige_CheckedChanged;
				priv_b_CheckBoxEventsBereitsAktiv = false;
			}
		}

		/// <summary>
		/// Each of the four handlers detaches all of them, forces one fixed combination and
		/// reattaches them, so the boxes act as modes: a click always ends in that box's mode, even
		/// when the click cleared it. Fixed scaling enables both pickers and turns off live,
		/// history, Schreiber and the time window, so ZeitFenster returns null.
		/// </summary>
		private void cb_FesteSkalierung_CheckedChanged(object sender, EventArgs e)
		{
			priv_CheckBoxEventsEinschalten(false);
			cb_FesteSkalierung.Checked = true;
			dtp_NeusterAnzeigeWert.Enabled = true;
			dtp_ÄltesterAnzeigeWert.Enabled = true;
			cb_LiveAnzeige.Checked = false;
			cb_HistorischeDatenMitAnzeigen.Enabled = false;
			cb_HistorischeDatenMitAnzeigen.Checked = false;
			cb_SchreiberModus.Enabled = false;
			cb_SchreiberModus.Checked = false;

			cb_ZeitEinheit.Enabled = false;
			tb_ZeitAuswahl.Enabled = false;
			priv_CheckBoxEventsEinschalten(true);
		}

		/// <summary>
		/// Live mode disables the pickers, enables history but leaves it cleared, ticks Schreiber
		/// and enables the time window. Clicking Live while already live ticks it again, and
		/// clicking it in history mode leaves history mode.
		/// </summary>
		private void cb_LiveAnzeige_CheckedChanged(object sender, EventArgs e)
		{
			priv_CheckBoxEventsEinschalten(false);
			cb_FesteSkalierung.Checked = false;
			dtp_NeusterAnzeigeWert.Enabled = false;
			dtp_ÄltesterAnzeigeWert.Enabled = false;

			cb_LiveAnzeige.Checked = true;
			cb_HistorischeDatenMitAnzeigen.Enabled = true;
			cb_HistorischeDatenMitAnzeigen.Checked = false;
			cb_SchreiberModus.Enabled=	true;
			cb_SchreiberModus.Checked= true;

			cb_ZeitEinheit.Enabled = true;
			
			tb_ZeitAuswahl.Enabled = true;

			priv_CheckBoxEventsEinschalten(true);
		}

		/// <summary>
		/// History mode enables only the oldest picker, ticks live and history, clears Schreiber
		/// but keeps it enabled, and disables the time window so ZeitFenster returns null. Clicking
		/// history again re-enters this mode, so it is left only through Live, Schreiber or fixed
		/// scaling.
		/// </summary>
		private void cb_HistorischeDatenMitAnzeigen_CheckedChanged(object sender, EventArgs e)
		{
			priv_CheckBoxEventsEinschalten(false);
			cb_FesteSkalierung.Checked = false;
			dtp_NeusterAnzeigeWert.Enabled = false;
			dtp_ÄltesterAnzeigeWert.Enabled = true;
			cb_LiveAnzeige.Checked = true;
			cb_HistorischeDatenMitAnzeigen.Enabled = true;
			cb_HistorischeDatenMitAnzeigen.Checked = true;
			cb_SchreiberModus.Enabled=	true;
			cb_SchreiberModus.Checked=	false;

			cb_ZeitEinheit.Enabled = false;
			tb_ZeitAuswahl.Enabled = false;
			priv_CheckBoxEventsEinschalten(true);
		}

		/// <summary>
		/// Schreiber mode applies the same states as live mode, so ticking Schreiber from history
		/// mode returns to live mode, and clearing it ticks it again.
		/// </summary>
		private void cb_SchreiberModus_CheckedChanged(object sender, EventArgs e)
		{
			priv_CheckBoxEventsEinschalten(false);
			cb_FesteSkalierung.Checked = false;
			dtp_NeusterAnzeigeWert.Enabled = false;
			dtp_ÄltesterAnzeigeWert.Enabled = false;

			cb_LiveAnzeige.Checked = true;
			cb_HistorischeDatenMitAnzeigen.Enabled = true;
			cb_HistorischeDatenMitAnzeigen.Checked = false;
			cb_SchreiberModus.Enabled=	true;
			cb_SchreiberModus.Checked=	true;

			cb_ZeitEinheit.Enabled = true;
			tb_ZeitAuswahl.Enabled = true;

			priv_CheckBoxEventsEinschalten(true);
		}

		/// <summary>
		/// Converts the picker's local time to UTC, the reverse of the ToLocalTime applied when the
		/// tab opened; the result always has a value.
		/// </summary>
		public DateTime? NeusterAnzeigeWert
		{
			get { return dtp_NeusterAnzeigeWert.Value.ToUniversalTime(); }
		}

		public DateTime? ÄltesterAnzeigeWert
		{
			get { return dtp_ÄltesterAnzeigeWert.Value.ToUniversalTime(); }
		}

		/// <summary>
		/// Returns null unless both window controls are enabled, which holds only in live and
		/// Schreiber modes.
		/// </summary>
		public TimeSpan? ZeitFenster
		{
			get
			{
				if (cb_ZeitEinheit.Enabled && tb_ZeitAuswahl.Enabled)
				{
					try
					{
						var Rückgabe = new TimeSpan(0, 0, 45, 0, 0);
						int EinheitAnzahl = 45;
						try
						{
							// Non-numeric text is reported and replaced by 45, while negative
							// numbers pass through and give a negative span.
							EinheitAnzahl = Convert.ToInt32(tb_ZeitAuswahl.Text);
						}
						catch (Exception Ausnahme)
						{
							FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodBase.GetCurrentMethod(), Ausnahme, false);
						}
						// The index follows the order filled in UpdateUI: 3 with index 1 gives
						// three hours and with index 0 three days, and -1, meaning nothing
						// selected, falls to minutes.
						switch (cb_ZeitEinheit.SelectedIndex)
						{
							case 0: //Tag
								Rückgabe = new TimeSpan(EinheitAnzahl, 0, 0, 0, 0);
								break;
							case 1: //Stunde
								Rückgabe = new TimeSpan(0, EinheitAnzahl, 0, 0, 0);
								break;
							case 2: //Minute
							default:
								Rückgabe = new TimeSpan(0, 0, EinheitAnzahl, 0, 0);
								break;
						}
						return Rückgabe;
					}
#pragma warning disable 168
					catch (Exception Ausnahme)
					{
						// An out-of-range count, for example 20000000 days, which exceeds
						// TimeSpan's maximum, throws in the constructor above and yields the
						// 45-minute default below.
						FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodBase.GetCurrentMethod(), Ausnahme, false);
					}
#pragma warning restore 168
					return new TimeSpan(0, 0, 45, 0, 0);
				}
				return null;
			}
		}

		/// <summary>
		/// On opening the time tab, runs a MAX and a MIN query on Zeit for every checked channel
		/// and keeps the latest and the earliest result.
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (Equals(tabControl1.SelectedTab, tp_ZeitAuswahl))
			{
				// The start values are the extreme DateTime bounds, so any result replaces them.
				// If no channel returns data, the newest stays below the oldest and the method
				// returns with the pickers unchanged.
				var dt_NeusterMessZeitpunkt = new DateTime(0);
				var dt_ÄltesterMessZeitpunkt = new DateTime(9999, 12, 31, 23, 59, 59, 999);
				foreach (TreeNode EinheitenKnoten in treeView1.Nodes)
				{
					foreach (TreeNode KanalKnoten in EinheitenKnoten.Nodes)
					{
						if (KanalKnoten.Checked)
						{
							var Kanal = KanalKnoten.Tag as KanalBeschreibung.KanalBeschreibung.Kanal;
							if (!Equals(Kanal, null))
							{
								DateTime? Val_NeusterMessZeitpunkt = Datenbank_AktuellsterMessZeitpunkt(Kanal.SerienNummer.Value, Kanal.KanalNummer);
								if (Val_NeusterMessZeitpunkt.HasValue)
								{
									if(dt_NeusterMessZeitpunkt < Val_NeusterMessZeitpunkt.Value)
									dt_NeusterMessZeitpunkt = Val_NeusterMessZeitpunkt.Value;
								}
								DateTime? Val_ÄltesterMessZeitpunkt = Datenbank_ÄlteserMessZeitpunkt(Kanal.SerienNummer.Value, Kanal.KanalNummer);
								if (Val_ÄltesterMessZeitpunkt.HasValue)
								{
									if (dt_ÄltesterMessZeitpunkt > Val_ÄltesterMessZeitpunkt.Value)
										dt_ÄltesterMessZeitpunkt = Val_ÄltesterMessZeitpunkt.Value;
								}
							}
						}
					}
				}
				if (dt_NeusterMessZeitpunkt < dt_ÄltesterMessZeitpunkt)
				{
					return;
				}
				// MinDate is reset first because setting MaxDate below the current MinDate throws.
				// MaxDate is then set before MinDate, and the values are assigned once both bounds
				// contain them.
				dtp_ÄltesterAnzeigeWert.MinDate = DateTimePicker.MinimumDateTime;
				dtp_NeusterAnzeigeWert.MinDate = DateTimePicker.MinimumDateTime;
				// dt_NeusterMessZeitpunkt holds the latest MAX("Zeit") of all ticked channels and
				// dt_ÄltesterMessZeitpunkt the earliest MIN, so the pickers span the union of all
				// ticked channels. ToLocalTime treats the
				// Unspecified times from FromOADate as UTC; the NeusterAnzeigeWert and
				// ÄltesterAnzeigeWert getters convert back with ToUniversalTime. Without data in any
				// ticked channel the pickers keep their range.
				if (dt_NeusterMessZeitpunkt.Ticks == 0) return;
				dtp_ÄltesterAnzeigeWert.MaxDate = dt_NeusterMessZeitpunkt.ToLocalTime();
				dtp_ÄltesterAnzeigeWert.MinDate = dt_ÄltesterMessZeitpunkt.ToLocalTime();
				dtp_NeusterAnzeigeWert.MaxDate = dt_NeusterMessZeitpunkt.ToLocalTime();
				dtp_NeusterAnzeigeWert.MinDate = dt_ÄltesterMessZeitpunkt.ToLocalTime();
				dtp_ÄltesterAnzeigeWert.Value = dt_ÄltesterMessZeitpunkt.ToLocalTime();
				dtp_NeusterAnzeigeWert.Value = dt_NeusterMessZeitpunkt.ToLocalTime();
			}
		}
	}
}
