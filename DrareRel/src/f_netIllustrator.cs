/*
 * Holds the main MDI window's shared state, its cached server authentication and its designer
 * layout. The Authentifizierung getter prompts on the form's thread and caches the result in
 * priv_Authentifizierung, which the chart window, virtual-channel and closing code read. Its
 * setter sends an authentication change through the first network plugin. InitializeComponent
 * builds the menu bar, the status strip, a read-only log box and the tree control, starts the port
 * box, the system and recording entries and the view menu hidden, and wires the Load, FormClosing
 * and menu click handlers.
 */
#region ***** Using *****
using System;
using System.Collections.Generic;
using System.Management;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;
using System.Resources;
using System.Net;
using System.Net.Sockets;
using Serialisierung;
using Lokalisierung;
using DatenbankVerbindungShared;
using KanalBeschreibung;
using MeldungsAusgabe;
using WerteTypen;
using System.Net.Mail;
using FehlerBerichtErstattung;
using KommunikationShared;
using NetzwerkVerbindungShared;
using GUIModulKonfiguration;
using uiModulBaumStruktur;
using iGUIDarstellungShared;
#endregion

namespace DrareRel
{
	public partial class f_netIllustrator : Form
	{
		#region ***** private Elemente *****
		private bool priv_b_NetzwerkLoggingAktiviert = false;
		private bool priv_b_FunktionsLoggingAktiviert = false;

		private System.Windows.Forms.Timer priv_tmr_StatusCodeUpdateTimer;              // zyklisches Testen des StatusCodes
		private SplashScreen.f_SplashScreen priv_SplashScreen;                          // Splashscreen
		private event EventHandler priv_evh_InitializingFinished;                       // Event, welches ausgelöst wird, wenn der Treeview aufgebaut wurde

		/// <summary>
		/// NeuenVirtuellenKanalErstellen checks this flag and sends nothing while it is false.
		/// </summary>
		private bool priv_b_BereitsZuEinemServerVerbunden = false;

		private NetzwerkVerbindungShared.Authentifizierung priv_Authentifizierung = null;		// wird zum Authentifizieren beim Server benötigt

		/// <summary>
		/// Registry path that FormClosing uses for the "Sprache" value, the
		/// "BenutzerKennungSpeichern" flag and, when saving is checked, the serialized
		/// authentication under "Auth".
		/// </summary>
		private string priv_str_RegistryKey;
		private string priv_str_GUID;                                                   // Globally unique identifier für dieses Programm
		private string priv_str_Hersteller;

		private bool priv_b_SystemInitialisierungIstErlaubt = false;
		private bool priv_b_AufzeichnungsÄnderungIstErlaubt = false;
		private bool priv_b_EinstellungsÄnderungIstErlaubt = false;

		public string[] InterfaceNames;

		// Events

		private bool priv_b_EventsRegistriert = false;
		
		private bool priv_b_AufzeichnungLäuft = false;

		private bool priv_b_ZurDatenbankVerbunden = false;

		bool privbLGPLLizenzAnzeigen = false;

		#endregion

        #region ***** Properties *****
		/// <summary>
		/// Asks for user name and password only while nothing is cached. After OK the entry is kept
		/// and returned on every later read; after cancel null is returned and the next read asks
		/// again.
		/// </summary>
		private NetzwerkVerbindungShared.Authentifizierung Authentifizierung
		{
			get
			{
				if (priv_Authentifizierung != null)
				{
					return priv_Authentifizierung;
				}
				// Die Netzwerk-Threads fragen auch: der Dialog öffnet auf dem Thread des Fensters
				if (this.InvokeRequired)
					return (NetzwerkVerbindungShared.Authentifizierung)this.Invoke(new Func<NetzwerkVerbindungShared.Authentifizierung>(() => Authentifizierung));

				// Reached only on the form's thread: a call from another thread re-enters the
				// getter through Invoke, where InvokeRequired is false, and the result is passed
				// back to the caller.
				f_PasswortEingabeFeld.Form1 passwortEingabe = new f_PasswortEingabeFeld.Form1();
				passwortEingabe.BeschreibungsText = string.Format(Lokalisierung.Properties.Resources.MeldungsTexte_PasswortUndBenutzerNamenFürXEingeben, Lokalisierung.Properties.Resources.Labels_Datensammler);
				if (passwortEingabe.ShowDialog() == DialogResult.OK)
				{
					priv_Authentifizierung = passwortEingabe.Authentifizierung;
				}
				return priv_Authentifizierung;
			}
			set
			{
				// A change is sent only when both the user name and the password differ from the
				// cached ones; changing just one of them sends nothing. A cached authentication
				// must already exist here. The new value itself is not kept: the configuration
				// windows return the cached MD5 sum as their password, which hashed again would
				// no longer match the user's entry in the BenutzerListe.
				if (value.BenutzerName != priv_Authentifizierung.BenutzerName && value.Passwort != priv_Authentifizierung.Passwort)
				{
					// The new authentication goes in twice: as the credentials of the request and
					// as the payload of the change command.
					NetzwerkObjekt netzwerkObjekt = new NetzwerkObjekt(value, NetzwerkKommandos.AuthentifizierungÄndern, value);
					byte[] daten = Serialisierung.ByteArray.AusObjektErzeugen(netzwerkObjekt);
					// The results are discarded. These calls only throw on a non-numeric port or a
					// malformed address, which ends the setter before anything is sent.
					Convert.ToInt32(tstb_DatensammlerPortNummer.Text);
					IPAddress.Parse(tstb_DatensammlerIPAdresse.Text);
					// Reading the bytes back makes a serialization that cannot be restored fail
					// here, before sending.
					Serialisierung.ByteArray.ObjektErzeugen(daten);
					// Only the first network plugin carries the change.
					NetzwerkPlugins[0].ByteArrayZumServerSenden(daten);
				}
			}
		}
		#endregion

		#region ***** Destructor *****

		/// <summary>
		/// Designer components are released only on an explicit Dispose, never from the finalizer
		/// path.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region ***** Windows Form-Designer-generierter Code *****
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.tsmi_Zeit = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmi_ClientZeit = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmi_ServerZeit = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmi_Datensammler = new System.Windows.Forms.ToolStripMenuItem();
			this.tstb_DatensammlerIPAdresse = new System.Windows.Forms.ToolStripTextBox();
			this.tstb_DatensammlerPortNummer = new System.Windows.Forms.ToolStripTextBox();
			this.tssl_VerbindungZumDatensammlerHerstellen = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiLetzteAuthentifizierungSpeichern = new System.Windows.Forms.ToolStripMenuItem();
			this.tss_System = new System.Windows.Forms.ToolStripSeparator();
			this.tsmi_SystemEinlesen = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmi_VirtuellenKanalErstellen = new System.Windows.Forms.ToolStripMenuItem();
			this.tss_Aufzeichnung = new System.Windows.Forms.ToolStripSeparator();
			this.tsmi_AufzeichnungStarten = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmi_AufzeichnungStoppen = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmi_Sprache = new System.Windows.Forms.ToolStripMenuItem();
			this.tscb_Sprache = new System.Windows.Forms.ToolStripComboBox();
			this.tsmi_Ansicht = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmi_Fenster = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmi_BaumStrukturAnzeigen = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmi_StatusAnzeigen = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmi_Anordnung = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmi_Anordnung_Horizontal = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmi_Anordnung_Vertikal = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmi_Anordnung_Kaskadiert = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmi_Anordnung_ArrangeIcons = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmi_Hilfe = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmi_Über = new System.Windows.Forms.ToolStripMenuItem();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.tssl_StatusMessage = new System.Windows.Forms.ToolStripStatusLabel();
			this.tssl_AufzeichnungsStatus = new System.Windows.Forms.ToolStripStatusLabel();
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.uc_BaumStruktur1 = new uiModulBaumStruktur.uc_BaumStruktur();
			this.tsmi_NetzwerkVerbindung = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmi_DatenbankArt = new System.Windows.Forms.ToolStripMenuItem();
			this.tstb_DatenbankIPAdresse = new System.Windows.Forms.ToolStripTextBox();
			this.tstb_DatenbankPortNummer = new System.Windows.Forms.ToolStripTextBox();
			this.tssl_VerbindungZurDatenbankHerstellen = new System.Windows.Forms.ToolStripMenuItem();
			this.menuStrip1.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_Zeit,
            this.tsmi_Datensammler,
            this.tsmi_Sprache,
            this.tsmi_Ansicht,
            this.tsmi_Hilfe});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(1190, 24);
			this.menuStrip1.TabIndex = 4;
			// 
			// tsmi_Zeit
			// 
			this.tsmi_Zeit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_ClientZeit,
            this.tsmi_ServerZeit});
			this.tsmi_Zeit.Name = "tsmi_Zeit";
			this.tsmi_Zeit.Size = new System.Drawing.Size(12, 20);
			this.tsmi_Zeit.Visible = false;
			// 
			// tsmi_ClientZeit
			// 
			this.tsmi_ClientZeit.Name = "tsmi_ClientZeit";
			this.tsmi_ClientZeit.Size = new System.Drawing.Size(78, 22);
			// 
			// tsmi_ServerZeit
			// 
			this.tsmi_ServerZeit.Name = "tsmi_ServerZeit";
			this.tsmi_ServerZeit.Size = new System.Drawing.Size(78, 22);
			// 
			// tsmi_Datensammler
			// 
			this.tsmi_Datensammler.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tstb_DatensammlerIPAdresse,
            this.tstb_DatensammlerPortNummer,
            this.tssl_VerbindungZumDatensammlerHerstellen,
            this.tsmiLetzteAuthentifizierungSpeichern,
            this.tss_System,
            this.tsmi_SystemEinlesen,
            this.tsmi_VirtuellenKanalErstellen,
            this.tss_Aufzeichnung,
            this.tsmi_AufzeichnungStarten,
            this.tsmi_AufzeichnungStoppen});
			this.tsmi_Datensammler.Name = "tsmi_Datensammler";
			this.tsmi_Datensammler.Size = new System.Drawing.Size(112, 20);
			this.tsmi_Datensammler.Text = "tsmi_Datensammler";
			// 
			// tstb_DatensammlerIPAdresse
			// 
			this.tstb_DatensammlerIPAdresse.Name = "tstb_DatensammlerIPAdresse";
			this.tstb_DatensammlerIPAdresse.Size = new System.Drawing.Size(100, 21);
			this.tstb_DatensammlerIPAdresse.Text = "127.0.0.1";
			// 
			// tstb_DatensammlerPortNummer
			// 
			this.tstb_DatensammlerPortNummer.Name = "tstb_DatensammlerPortNummer";
			this.tstb_DatensammlerPortNummer.Size = new System.Drawing.Size(100, 21);
			this.tstb_DatensammlerPortNummer.Text = "50661";
			this.tstb_DatensammlerPortNummer.Visible = false;
			// 
			// tssl_VerbindungZumDatensammlerHerstellen
			// 
			this.tssl_VerbindungZumDatensammlerHerstellen.Name = "tssl_VerbindungZumDatensammlerHerstellen";
			this.tssl_VerbindungZumDatensammlerHerstellen.Size = new System.Drawing.Size(297, 22);
			this.tssl_VerbindungZumDatensammlerHerstellen.Text = "tssl_VerbindungZumDatensammlerHerstellen";
			this.tssl_VerbindungZumDatensammlerHerstellen.Click += new System.EventHandler(this.tssl_VerbindungZumDatensammlerHerstellen_Click);
			// 
			// tsmiLetzteAuthentifizierungSpeichern
			// 
			this.tsmiLetzteAuthentifizierungSpeichern.CheckOnClick = true;
			this.tsmiLetzteAuthentifizierungSpeichern.Name = "tsmiLetzteAuthentifizierungSpeichern";
			this.tsmiLetzteAuthentifizierungSpeichern.Size = new System.Drawing.Size(297, 22);
			this.tsmiLetzteAuthentifizierungSpeichern.Text = "tsmiLetzteAuthentifizierungSpeichern";
			// 
			// tss_System
			// 
			this.tss_System.Name = "tss_System";
			this.tss_System.Size = new System.Drawing.Size(294, 6);
			this.tss_System.Visible = false;
			// 
			// tsmi_SystemEinlesen
			// 
			this.tsmi_SystemEinlesen.Name = "tsmi_SystemEinlesen";
			this.tsmi_SystemEinlesen.Size = new System.Drawing.Size(297, 22);
			this.tsmi_SystemEinlesen.Text = "tsmi_SystemEinlesen";
			this.tsmi_SystemEinlesen.Visible = false;
			this.tsmi_SystemEinlesen.Click += new System.EventHandler(this.tsmi_SystemEinlesen_Click);
			// 
			// tsmi_VirtuellenKanalErstellen
			// 
			this.tsmi_VirtuellenKanalErstellen.Name = "tsmi_VirtuellenKanalErstellen";
			this.tsmi_VirtuellenKanalErstellen.Size = new System.Drawing.Size(297, 22);
			this.tsmi_VirtuellenKanalErstellen.Visible = false;
			this.tsmi_VirtuellenKanalErstellen.Click += new System.EventHandler(this.tsmi_VirtuellenKanalErstellen_Click);
			// 
			// tss_Aufzeichnung
			// 
			this.tss_Aufzeichnung.Name = "tss_Aufzeichnung";
			this.tss_Aufzeichnung.Size = new System.Drawing.Size(294, 6);
			this.tss_Aufzeichnung.Visible = false;
			// 
			// tsmi_AufzeichnungStarten
			// 
			this.tsmi_AufzeichnungStarten.Name = "tsmi_AufzeichnungStarten";
			this.tsmi_AufzeichnungStarten.Size = new System.Drawing.Size(297, 22);
			this.tsmi_AufzeichnungStarten.Text = "tsmi_AufzeichnungStarten";
			this.tsmi_AufzeichnungStarten.Visible = false;
			this.tsmi_AufzeichnungStarten.Click += new System.EventHandler(this.tsmi_AufzeichnungStarten_Click);
			// 
			// tsmi_AufzeichnungStoppen
			// 
			this.tsmi_AufzeichnungStoppen.Name = "tsmi_AufzeichnungStoppen";
			this.tsmi_AufzeichnungStoppen.Size = new System.Drawing.Size(297, 22);
			this.tsmi_AufzeichnungStoppen.Text = "tsmi_AufzeichnungStoppen";
			this.tsmi_AufzeichnungStoppen.Visible = false;
			this.tsmi_AufzeichnungStoppen.Click += new System.EventHandler(this.tsmi_AufzeichnungStoppen_Click);
			// 
			// tsmi_Sprache
			// 
			this.tsmi_Sprache.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tscb_Sprache});
			this.tsmi_Sprache.Name = "tsmi_Sprache";
			this.tsmi_Sprache.Size = new System.Drawing.Size(83, 20);
			this.tsmi_Sprache.Text = "tsmi_Sprache";
			// 
			// tscb_Sprache
			// 
			this.tscb_Sprache.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.tscb_Sprache.Name = "tscb_Sprache";
			this.tscb_Sprache.Size = new System.Drawing.Size(121, 21);
			this.tscb_Sprache.SelectedIndexChanged += new System.EventHandler(this.tscb_Sprache_SelectedIndexChanged);
			// 
			// tsmi_Ansicht
			// 
			this.tsmi_Ansicht.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_Fenster,
            this.tsmi_BaumStrukturAnzeigen,
            this.tsmi_StatusAnzeigen,
            this.tsmi_Anordnung});
			this.tsmi_Ansicht.Name = "tsmi_Ansicht";
			this.tsmi_Ansicht.Size = new System.Drawing.Size(79, 20);
			this.tsmi_Ansicht.Text = "tsmi_Ansicht";
			this.tsmi_Ansicht.Visible = false;
			// 
			// tsmi_Fenster
			// 
			this.tsmi_Fenster.Name = "tsmi_Fenster";
			this.tsmi_Fenster.Size = new System.Drawing.Size(219, 22);
			this.tsmi_Fenster.Text = "tsmi_Fenster";
			this.tsmi_Fenster.Click += new System.EventHandler(this.tsmi_Fenster_Click);
			// 
			// tsmi_BaumStrukturAnzeigen
			// 
			this.tsmi_BaumStrukturAnzeigen.CheckOnClick = true;
			this.tsmi_BaumStrukturAnzeigen.Name = "tsmi_BaumStrukturAnzeigen";
			this.tsmi_BaumStrukturAnzeigen.Size = new System.Drawing.Size(219, 22);
			this.tsmi_BaumStrukturAnzeigen.Text = "tsmi_BaumStrukturAnzeigen";
			this.tsmi_BaumStrukturAnzeigen.CheckedChanged += new System.EventHandler(this.tsmi_BaumStrukturAnzeigen_CheckedChanged);
			// 
			// tsmi_StatusAnzeigen
			// 
			this.tsmi_StatusAnzeigen.Checked = true;
			this.tsmi_StatusAnzeigen.CheckOnClick = true;
			this.tsmi_StatusAnzeigen.CheckState = System.Windows.Forms.CheckState.Checked;
			this.tsmi_StatusAnzeigen.Name = "tsmi_StatusAnzeigen";
			this.tsmi_StatusAnzeigen.Size = new System.Drawing.Size(219, 22);
			this.tsmi_StatusAnzeigen.Text = "tsmi_StatusAnzeigen";
			this.tsmi_StatusAnzeigen.Click += new System.EventHandler(this.tsmi_StatusAnzeigen_Click);
			// 
			// tsmi_Anordnung
			// 
			this.tsmi_Anordnung.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_Anordnung_Horizontal,
            this.tsmi_Anordnung_Vertikal,
            this.tsmi_Anordnung_Kaskadiert,
            this.tsmi_Anordnung_ArrangeIcons});
			this.tsmi_Anordnung.Name = "tsmi_Anordnung";
			this.tsmi_Anordnung.Size = new System.Drawing.Size(219, 22);
			this.tsmi_Anordnung.Text = "tsmi_Anordnung";
			// 
			// tsmi_Anordnung_Horizontal
			// 
			this.tsmi_Anordnung_Horizontal.Name = "tsmi_Anordnung_Horizontal";
			this.tsmi_Anordnung_Horizontal.Size = new System.Drawing.Size(234, 22);
			this.tsmi_Anordnung_Horizontal.Text = "tsmi_Anordnung_Horizontal";
			this.tsmi_Anordnung_Horizontal.Click += new System.EventHandler(this.tsmi_Anordnung_Horizontal_Click);
			// 
			// tsmi_Anordnung_Vertikal
			// 
			this.tsmi_Anordnung_Vertikal.Name = "tsmi_Anordnung_Vertikal";
			this.tsmi_Anordnung_Vertikal.Size = new System.Drawing.Size(234, 22);
			this.tsmi_Anordnung_Vertikal.Text = "tsmi_Anordnung_Vertikal";
			this.tsmi_Anordnung_Vertikal.Click += new System.EventHandler(this.tsmi_Anordnung_Vertikal_Click);
			// 
			// tsmi_Anordnung_Kaskadiert
			// 
			this.tsmi_Anordnung_Kaskadiert.Name = "tsmi_Anordnung_Kaskadiert";
			this.tsmi_Anordnung_Kaskadiert.Size = new System.Drawing.Size(234, 22);
			this.tsmi_Anordnung_Kaskadiert.Text = "tsmi_Anordnung_Kaskadiert";
			this.tsmi_Anordnung_Kaskadiert.Click += new System.EventHandler(this.tsmi_Anordnung_Kaskadiert_Click);
			// 
			// tsmi_Anordnung_ArrangeIcons
			// 
			this.tsmi_Anordnung_ArrangeIcons.Name = "tsmi_Anordnung_ArrangeIcons";
			this.tsmi_Anordnung_ArrangeIcons.Size = new System.Drawing.Size(234, 22);
			this.tsmi_Anordnung_ArrangeIcons.Text = "tsmi_Anordnung_ArrangeIcons";
			this.tsmi_Anordnung_ArrangeIcons.Visible = false;
			this.tsmi_Anordnung_ArrangeIcons.Click += new System.EventHandler(this.tsmi_Anordnung_ArrangeIcons_Click);
			// 
			// tsmi_Hilfe
			// 
			this.tsmi_Hilfe.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_Über});
			this.tsmi_Hilfe.Name = "tsmi_Hilfe";
			this.tsmi_Hilfe.Size = new System.Drawing.Size(12, 20);
			// 
			// tsmi_Über
			// 
			this.tsmi_Über.Name = "tsmi_Über";
			this.tsmi_Über.Size = new System.Drawing.Size(78, 22);
			this.tsmi_Über.Click += new System.EventHandler(this.HM_HelpQuestionMark_Click);
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Left;
			this.splitter1.Location = new System.Drawing.Point(269, 24);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 469);
			this.splitter1.TabIndex = 2;
			this.splitter1.TabStop = false;
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tssl_StatusMessage,
            this.tssl_AufzeichnungsStatus});
			this.statusStrip1.Location = new System.Drawing.Point(0, 493);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.statusStrip1.Size = new System.Drawing.Size(1190, 22);
			this.statusStrip1.SizingGrip = false;
			this.statusStrip1.TabIndex = 1;
			// 
			// tssl_StatusMessage
			// 
			this.tssl_StatusMessage.Name = "tssl_StatusMessage";
			this.tssl_StatusMessage.Size = new System.Drawing.Size(0, 17);
			// 
			// tssl_AufzeichnungsStatus
			// 
			this.tssl_AufzeichnungsStatus.Name = "tssl_AufzeichnungsStatus";
			this.tssl_AufzeichnungsStatus.Size = new System.Drawing.Size(0, 17);
			// 
			// richTextBox1
			// 
			this.richTextBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.richTextBox1.Location = new System.Drawing.Point(272, 24);
			this.richTextBox1.Name = "richTextBox1";
			this.richTextBox1.ReadOnly = true;
			this.richTextBox1.Size = new System.Drawing.Size(918, 96);
			this.richTextBox1.TabIndex = 0;
			this.richTextBox1.Text = "";
			this.richTextBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.priv_KeyDown);
			// 
			// splitter2
			// 
			this.splitter2.Cursor = System.Windows.Forms.Cursors.HSplit;
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter2.Location = new System.Drawing.Point(272, 120);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(918, 3);
			this.splitter2.TabIndex = 6;
			this.splitter2.TabStop = false;
			// 
			// uc_BaumStruktur1
			// 
			this.uc_BaumStruktur1.AllowDrop = true;
			this.uc_BaumStruktur1.AufzeichnungLäuft = false;
			this.uc_BaumStruktur1.Dock = System.Windows.Forms.DockStyle.Left;
			this.uc_BaumStruktur1.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
			this.uc_BaumStruktur1.FullRowSelect = true;
			this.uc_BaumStruktur1.HotTracking = true;
			this.uc_BaumStruktur1.Indent = 32;
			this.uc_BaumStruktur1.ItemHeight = 32;
			this.uc_BaumStruktur1.Location = new System.Drawing.Point(0, 24);
			this.uc_BaumStruktur1.Name = "uc_BaumStruktur1";
			this.uc_BaumStruktur1.ShowNodeToolTips = true;
			this.uc_BaumStruktur1.Size = new System.Drawing.Size(269, 469);
			this.uc_BaumStruktur1.Sprache = new System.Globalization.CultureInfo("en-US");
			this.uc_BaumStruktur1.SymbolGrösse = 32;
			this.uc_BaumStruktur1.TabIndex = 0;
			// 
			// tsmi_NetzwerkVerbindung
			// 
			this.tsmi_NetzwerkVerbindung.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_DatenbankArt});
			this.tsmi_NetzwerkVerbindung.Name = "tsmi_NetzwerkVerbindung";
			this.tsmi_NetzwerkVerbindung.Size = new System.Drawing.Size(32, 19);
			// 
			// tsmi_DatenbankArt
			// 
			this.tsmi_DatenbankArt.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tstb_DatenbankIPAdresse,
            this.tstb_DatenbankPortNummer,
            this.tssl_VerbindungZurDatenbankHerstellen});
			this.tsmi_DatenbankArt.Name = "tsmi_DatenbankArt";
			this.tsmi_DatenbankArt.Size = new System.Drawing.Size(78, 22);
			// 
			// tstb_DatenbankIPAdresse
			// 
			this.tstb_DatenbankIPAdresse.Name = "tstb_DatenbankIPAdresse";
			this.tstb_DatenbankIPAdresse.Size = new System.Drawing.Size(100, 21);
			// 
			// tstb_DatenbankPortNummer
			// 
			this.tstb_DatenbankPortNummer.Name = "tstb_DatenbankPortNummer";
			this.tstb_DatenbankPortNummer.Size = new System.Drawing.Size(100, 21);
			// 
			// tssl_VerbindungZurDatenbankHerstellen
			// 
			this.tssl_VerbindungZurDatenbankHerstellen.Name = "tssl_VerbindungZurDatenbankHerstellen";
			this.tssl_VerbindungZurDatenbankHerstellen.Size = new System.Drawing.Size(160, 22);
			// 
			// f_netIllustrator
			// 
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1190, 515);
			this.Controls.Add(this.splitter2);
			this.Controls.Add(this.richTextBox1);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.uc_BaumStruktur1);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.menuStrip1);
			this.IsMdiContainer = true;
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "f_netIllustrator";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.f_netIllustrator_FormClosing);
			this.Load += new System.EventHandler(this.f_DrareRel_Load);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
		/// <summary>
		/// Designer controls created and configured in InitializeComponent; code elsewhere in the
		/// form shows and hides the entries that start hidden there.
		/// </summary>
		private MenuStrip menuStrip1;
		/// <summary>
		/// Besides showing the tree, its ComputerListe supplies the channels for new chart windows
		/// and the first computer's address as the target for virtual channels. The chart code
		/// locks on this control while it walks that list.
		/// </summary>
		private uc_BaumStruktur uc_BaumStruktur1;
		private Splitter splitter1;
		private ToolStripMenuItem tsmi_Zeit;
		private ToolStripMenuItem tsmi_ClientZeit;
		private ToolStripMenuItem tsmi_ServerZeit;
		private StatusStrip statusStrip1;
		private ToolStripStatusLabel tssl_StatusMessage;
		private ToolStripMenuItem tsmi_NetzwerkVerbindung;
		private ToolStripMenuItem tsmi_DatenbankArt;
		private ToolStripTextBox tstb_DatenbankIPAdresse;
		private ToolStripTextBox tstb_DatenbankPortNummer;
		private ToolStripMenuItem tsmi_Sprache;
		private ToolStripComboBox tscb_Sprache;
		private ToolStripMenuItem tssl_VerbindungZurDatenbankHerstellen;
		private ToolStripMenuItem tsmi_Datensammler;
		private ToolStripTextBox tstb_DatensammlerIPAdresse;
		private ToolStripTextBox tstb_DatensammlerPortNummer;
		private ToolStripMenuItem tssl_VerbindungZumDatensammlerHerstellen;
		private ToolStripMenuItem tsmi_Ansicht;
		private ToolStripMenuItem tsmi_Fenster;
		private ToolStripMenuItem tsmi_BaumStrukturAnzeigen;
		private ToolStripStatusLabel tssl_AufzeichnungsStatus;
		private ToolStripMenuItem tsmi_Hilfe;
		private ToolStripMenuItem tsmi_Über;
		private ToolStripMenuItem tsmi_StatusAnzeigen;
		/// <summary>
		/// Read-only and docked at the top beside the tree; its key presses go to priv_KeyDown.
		/// </summary>
		private RichTextBox richTextBox1;
		private Splitter splitter2;
        private ToolStripSeparator tss_System;
        private ToolStripMenuItem tsmi_SystemEinlesen;
        private ToolStripMenuItem tsmi_VirtuellenKanalErstellen;
        private ToolStripSeparator tss_Aufzeichnung;
        private ToolStripMenuItem tsmi_AufzeichnungStarten;
        private ToolStripMenuItem tsmi_AufzeichnungStoppen;
        private ToolStripMenuItem tsmi_Anordnung;
        private ToolStripMenuItem tsmi_Anordnung_Horizontal;
        private ToolStripMenuItem tsmi_Anordnung_Vertikal;
        private ToolStripMenuItem tsmi_Anordnung_Kaskadiert;
        private ToolStripMenuItem tsmi_Anordnung_ArrangeIcons;
        /// <summary>
        /// Toggles on click. FormClosing stores its state as "BenutzerKennungSpeichern" and writes
        /// the serialized authentication as "Auth" only while it is checked.
        /// </summary>
        private ToolStripMenuItem tsmiLetzteAuthentifizierungSpeichern;
	}
}
