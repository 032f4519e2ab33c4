/*
 * Connects the form to a PostgreSQL database through the first database plugin. It checks the
 * logged-in user against a user table, shows or hides menu entries by that user's rights, and
 * reads a channel's measurement rows from per-channel tables. When a server connection drops or
 * the database login fails, it closes the configuration windows, unsubscribes from the first
 * network plugin's events, removes the computer from the tree view and resets the connection
 * controls. Handlers for virtual-channel messages keep a handle list of open virtual-channel
 * windows and reuse a window whose channel GUID matches. They serialize changed code or
 * configuration and send it to the IP of the computer that owns the channel. UI work from other
 * threads is marshalled with Invoke or BeginInvoke on the form or the tree control.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Globalization;
using System.Security.Authentication;

using KanalBeschreibung;
using DatenbankVerbindungShared;
using SplashScreen;
using Lokalisierung;
using FehlerBerichtErstattung;
using iGUIDarstellungShared;

namespace DrareRel
{
	public partial class f_netIllustrator : Form
	{
		#region private Methoden

		#region Datenbank steuern

		/// <returns>-666, wenn kein passender Benutzer in der Datenbank gefunden wurde, -333, wenn ungültiges Passwort angegeben wurde, 0 bis Integer max, wenn der Benutzer gefunden wurde</returns>
		private long Datenbank_AuthentifizierungPrüfen(NetzwerkVerbindungShared.Authentifizierung in_Authentifizierung,
			out bool out_b_InitialisierenIstErlaubt, out bool out_b_AufzeichnungÄndernIstErlaubt, out bool out_b_EinstellungenÄndernIstErlaubt)
		{
			// The outputs start as false, so the -333 and -666 paths leave all three rights
			// denied. Only the path with a matching password and an unlocked user sets them from
			// the row.
			out_b_AufzeichnungÄndernIstErlaubt = false;
			out_b_EinstellungenÄndernIstErlaubt = false;
			out_b_InitialisierenIstErlaubt = false;
			// -666 is still the result when no row comes back and also when the password matches
			// but the Gesperrt column is true, so callers see a locked user the same way as an
			// unknown one.
			long i64_Rückgabewert = -666;
			string str_DatenbankPasswort = "";
			bool b_Gesperrt = true;

			// These are the expected column types in SELECT order: UserID as long, PasswortHash as
			// string, and Gesperrt plus the three right flags as bool. The local variables are
			// used here only for their types.
			Type[] arTypes = { i64_Rückgabewert.GetType(), str_DatenbankPasswort.GetType(), b_Gesperrt.GetType(), out_b_InitialisierenIstErlaubt.GetType(), out_b_AufzeichnungÄndernIstErlaubt.GetType(), out_b_EinstellungenÄndernIstErlaubt.GetType() };
			object[] DatenbankObjects;

			// Backslashes and single quotes are doubled so the name fits inside the E'...' escape
			// string literal of the query, so a'b becomes a''b. A null name concatenates as empty
			// text, so the query then looks for an empty user name.
			string str_BenutzerName = in_Authentifizierung.BenutzerName == null ? null : in_Authentifizierung.BenutzerName.Replace("\\", "\\\\").Replace("'", "''");

			DatenbankPlugins[0].DatenbankDataReaderBefehlAusführen("ECtrl_GUI", "ECtrl_GUI", arTypes,
				out DatenbankObjects, "SELECT \"UserID\", \"PasswortHash\", \"Gesperrt\", \"DarfInitialisieren\", \"DarfAufzeichnungVerändern\", \"DarfEinstellungenVerändern\" FROM \"BenutzerListe\" WHERE \"BenutzerName\"=E'" + str_BenutzerName + "'");

			// A null result or one with fewer than five values is treated as no user found and
			// ends with -666.
			if (DatenbankObjects != null && DatenbankObjects.Length >= 5)
			{
				// The stored column value is compared with the supplied Passwort by plain string
				// equality. Any difference returns -333 without the lock flag being read.
				str_DatenbankPasswort = Convert.ToString(DatenbankObjects[1]);
				if (str_DatenbankPasswort == in_Authentifizierung.Passwort)
				{
					b_Gesperrt = Convert.ToBoolean(DatenbankObjects[2]);
					if (!b_Gesperrt)
					{
						// The caller treats any result below zero as a failed login, so this is
						// the only path that counts as success, as long as the stored UserID is
						// not negative.
						i64_Rückgabewert = Convert.ToInt64(DatenbankObjects[0]);
						out_b_InitialisierenIstErlaubt = Convert.ToBoolean(DatenbankObjects[3]);
						out_b_AufzeichnungÄndernIstErlaubt = Convert.ToBoolean(DatenbankObjects[4]);
						out_b_EinstellungenÄndernIstErlaubt = Convert.ToBoolean(DatenbankObjects[5]);
						return i64_Rückgabewert;
					}
				}
				else
					return -333;
			}
			return i64_Rückgabewert;
		}

		/// <summary>
		/// Connects with admin credentials, then checks the form's Authentifizierung against the
		/// user table. On success it shows menu entries by the user's rights. On any failure it
		/// reports the problem, marks the database connection failed and runs the same disconnect
		/// path as a dropped data-collector connection. Any exception, including parse errors from
		/// the IP and port text boxes, is caught and passed to the error report.
		/// </summary>
		private void Initialisierung_DatenbankVerbindungAufbauen(IPAddress in_IP_AdresseDesDatenbankServers, int in_i32_PortDerDatenbankVerbindung)
		{
			try
			{
				MethodInvoker mi = new MethodInvoker(delegate()
				{
					if (!tssl_StatusMessage.Visible)
						tssl_StatusMessage.Visible = true;

					tssl_StatusMessage.Text = String.Format(Lokalisierung.Properties.Resources.MeldungsTexte_PrüfeVerbindungZuX,
					  Lokalisierung.Properties.Resources.Labels_Datenbank + " " + in_IP_AdresseDesDatenbankServers + ":" + in_i32_PortDerDatenbankVerbindung);

					StatusUndMeldungsTextAnzeigen(tssl_StatusMessage.Text);
				});

				// Invoke is used rather than BeginInvoke, so the status text is already displayed
				// when the possibly slow connect call below starts.
				if (this.InvokeRequired)
					this.Invoke(mi);
				else
					mi.Invoke();

				// Datenbank verbinden
				DatenBankStatus status = DatenbankPlugins[0].DatenbankVerbindung(in_IP_AdresseDesDatenbankServers, in_i32_PortDerDatenbankVerbindung, "BelreDorDB", "ECtrl_Admin", Microsoft.Win32.Registry.GetValue(priv_str_RegistryKey, "DatenbankAdminPasswort", null) as string ?? "TheAdminPassword");

				// The password is read from the DatenbankAdminPasswort value under
				// priv_str_RegistryKey, with a built-in fallback when the value is missing or not
				// a string. Only VerbindungHergestellt and VerbindungBereitsHergestellt count as
				// success; every other status, including unlisted ones, goes to default.
				switch (status)
				{
					default:
						DatenbankVerbindungErfolgreich(false);
						// Network-type failures and a failed database login each get their own
						// dialog. Any other failing status closes the connection without a dialog.
						if (status == DatenBankStatus.ZeitablaufDesVorgangs || status == DatenBankStatus.Verbindungsabbruch || status == DatenBankStatus.ServerNichtBekannt
							|| status == DatenBankStatus.VerbindungAbgelehnt)
						{
							MessageBox.Show(String.Format(Lokalisierung.Properties.Resources.MeldungsTexte_NimmtProgrammXAnYMitIPZVerbindungeAn, "PostgreSQL", in_IP_AdresseDesDatenbankServers, in_i32_PortDerDatenbankVerbindung),
							  String.Format(Lokalisierung.Properties.Resources.MeldungsTexte_EsKonnteKeineVerbindungZuXHergestelltWerden, in_IP_AdresseDesDatenbankServers));
						}
						else if (status == DatenBankStatus.AuthentifizierungFehlgeschlagen)
						{
							// No database user name is passed here, so an empty string fills the
							// placeholder.
							MessageBox.Show(String.Format(Lokalisierung.Properties.Resources.MeldungsTexte_FalschesPasswortOderFehlenderBenutzerX, ""),
							  String.Format(Lokalisierung.Properties.Resources.MeldungsTexte_EsKonnteKeineVerbindungZuXHergestelltWerden, in_IP_AdresseDesDatenbankServers));
						}

						// The disconnect handler needs an endpoint, so one is rebuilt from the IP
						// and port text boxes. Invalid text throws here, and the rest of this
						// branch gives way to the error report.
						IPEndPoint endPoint = new IPEndPoint(IPAddress.Parse(tstb_DatensammlerIPAdresse.Text), int.Parse(tstb_DatensammlerPortNummer.Text));

						// Verbindung zum Server trennen
						Netzwerk_evh_VerbindungGetrennt(null, new NetzwerkVerbindungShared.VerbindungEventArgs(endPoint, DateTime.UtcNow));
						mi = new MethodInvoker(delegate()
						{
							if (!tssl_StatusMessage.Visible)
								tssl_StatusMessage.Visible = true;
	
							tssl_StatusMessage.Text = String.Format(Lokalisierung.Properties.Resources.MeldungsTexte_EsKonnteKeineVerbindungZuXHergestelltWerden, "PostgreSQL " + in_IP_AdresseDesDatenbankServers + ":" + in_i32_PortDerDatenbankVerbindung);
	
							StatusUndMeldungsTextAnzeigen(tssl_StatusMessage.Text);
	
						});

						// Off the UI thread, BeginInvoke queues the status update, so this method
						// does not wait for it.
						if (this.InvokeRequired)
							this.BeginInvoke(mi);
						else
						{
							mi.Invoke();
						}
						break;

					case DatenBankStatus.VerbindungHergestellt:
					case DatenBankStatus.VerbindungBereitsHergestellt:
						DatenbankVerbindungErfolgreich(true);

						bool b_InitialisierenIstErlaubt = false, b_AufzeichnungÄndernIstErlaubt = false, b_EinstellungenÄndernIstErlaubt = false;
						// This uses the form's Authentifizierung property, not a parameter. A
						// negative result means unknown user, locked user or wrong password.
						long i64_BenutzerID = Datenbank_AuthentifizierungPrüfen(Authentifizierung, out b_InitialisierenIstErlaubt, out b_AufzeichnungÄndernIstErlaubt, out b_EinstellungenÄndernIstErlaubt);

						if (i64_BenutzerID < 0)
						{
							// The database link itself is up, but it is marked failed again
							// because the user was rejected. The data-collector connection is then
							// dropped as in the default branch.
							DatenbankVerbindungErfolgreich(false);
							MessageBox.Show(String.Format(Lokalisierung.Properties.Resources.MeldungsTexte_FalschesPasswortOderFehlenderBenutzerX, Authentifizierung == null ? "" : Authentifizierung.BenutzerName),
							  String.Format(Lokalisierung.Properties.Resources.MeldungsTexte_EsKonnteKeineVerbindungZuXHergestelltWerden, in_IP_AdresseDesDatenbankServers));

							// Verbindung zum Server trennen
							Netzwerk_evh_VerbindungGetrennt(null, new NetzwerkVerbindungShared.VerbindungEventArgs(new IPEndPoint(IPAddress.Parse(tstb_DatensammlerIPAdresse.Text), int.Parse(tstb_DatensammlerPortNummer.Text)), DateTime.UtcNow));
							break;
						}

						StatusUndMeldungsTextAnzeigen(Lokalisierung.Properties.Resources.Labels_DatenbankVerbindung + " " + Lokalisierung.Properties.Resources.Labels_OK);

						// The menu entries follow the three rights. System read-in needs
						// DarfInitialisieren, creating a virtual channel needs
						// DarfEinstellungenVerändern, and the recording entries need
						// DarfAufzeichnungVerändern. The view menu is shown for every accepted
						// user.
						mi = new MethodInvoker(delegate()
						{
							tss_System.Visible = b_InitialisierenIstErlaubt;
							tsmi_SystemEinlesen.Visible = b_InitialisierenIstErlaubt;
							tsmi_VirtuellenKanalErstellen.Visible = b_EinstellungenÄndernIstErlaubt;
	
							tss_Aufzeichnung.Visible = b_AufzeichnungÄndernIstErlaubt;
							tsmi_AufzeichnungStarten.Visible = b_AufzeichnungÄndernIstErlaubt;
							tsmi_AufzeichnungStoppen.Visible = b_AufzeichnungÄndernIstErlaubt;
	
							tsmi_Ansicht.Visible = true;
	
						});

						if (this.InvokeRequired)
							this.BeginInvoke(mi);
						else
						{
							mi.Invoke();
						}
						break;
				}
			}
			catch (Exception e)
			{
				FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodInfo.GetCurrentMethod(), e);
			}
		}

		/// <summary>
		/// Reads all rows of one channel's measurement table ordered by Zeit and returns the
		/// plugin's bound table. The table name pads the serial number to eight digits and the
		/// channel number to four, so serial 1234 and channel 7 give "ID: 00001234 CH: 0007
		/// Messdaten".
		/// </summary>
		private DataTable Datenbank_DatenTabelleAusDatenbankAbholen(decimal in_dec_SerienNummer, short in_i16_KanalNummer, NetzwerkVerbindungShared.Authentifizierung in_Authentifizierung)
		{
			DataTable DatenTabelle = DatenbankPlugins[0].GebundeneDatenTabelle("ECtrl_GUI", "ECtrl_GUI", "SELECT * FROM \"ID: " + String.Format("{0:00000000}", in_dec_SerienNummer) + " CH: " + String.Format("{0:0000}", in_i16_KanalNummer) + " Messdaten\" ORDER BY \"Zeit\"");
			return DatenTabelle;
		}

		/// <summary>
		/// Reads the same table but only rows strictly after the start, so a row exactly at the
		/// start time is left out. Zeit is compared as an OLE Automation date number written in the
		/// invariant culture, so the decimal separator is a point (12.5 rather than the German
		/// 12,5).
		/// </summary>
		private DataTable Datenbank_DatenTabelleAusDatenbankAbholen(decimal in_dec_SerienNummer, short in_i16_KanalNummer, DateTime in_dt_StartZeitpunkt,
		  NetzwerkVerbindungShared.Authentifizierung in_Authentifizierung)
		{
			DataTable DatenTabelle = DatenbankPlugins[0].GebundeneDatenTabelle("ECtrl_GUI", "ECtrl_GUI", "SELECT * FROM \"ID: " + String.Format("{0:00000000}", in_dec_SerienNummer) + " CH: " + String.Format("{0:0000}", in_i16_KanalNummer) + " Messdaten\" WHERE \"Zeit\" > " +
				in_dt_StartZeitpunkt.ToOADate().ToString(CultureInfo.InvariantCulture) + " ORDER BY \"Zeit\"");
			return DatenTabelle;
		}

		/// <summary>
		/// Adds a strict upper bound, so rows exactly at the start or end time are excluded. If the
		/// end is not after the start, no row can match.
		/// </summary>
		private DataTable Datenbank_DatenTabelleAusDatenbankAbholen(decimal in_dec_SerienNummer, short in_i16_KanalNummer, DateTime in_dt_StartZeitpunkt, DateTime in_dt_EndZeitpunkt,
		   NetzwerkVerbindungShared.Authentifizierung in_Authentifizierung)
		{
			DataTable DatenTabelle = DatenbankPlugins[0].GebundeneDatenTabelle("ECtrl_GUI", "ECtrl_GUI", "SELECT * FROM \"ID: " + String.Format("{0:00000000}", in_dec_SerienNummer) + " CH: " + String.Format("{0:0000}", in_i16_KanalNummer) + " Messdaten\" WHERE \"Zeit\" > " +
				in_dt_StartZeitpunkt.ToOADate().ToString(CultureInfo.InvariantCulture) + " AND \"Zeit\" < " + in_dt_EndZeitpunkt.ToOADate().ToString(CultureInfo.InvariantCulture) + " ORDER BY \"Zeit\"");
			return DatenTabelle;
		}
		#endregion

		#region Event-Handler registrieren/deregistrieren

		/// <summary>
		/// Aktiviert den Empfang von Daten von Netzwerkelementen
		/// </summary>
		private void RegisterSendEvents(bool in_b_Registrieren)
		{
			// priv_b_EventsRegistriert keeps each handler subscribed at most once, since repeating
			// += would deliver every event several times. It also lets -= run only after a
			// subscription.
			if (in_b_Registrieren)
			{
				if (!priv_b_EventsRegistriert)
				{
					NetzwerkPlugins[0].evh_NetzwerkDatenAngekommen += new NetzwerkVerbindungShared.NetzwerkDatenEventHandler(Netzwerk_evh_NetzwerkDatenAngekommen);
					NetzwerkPlugins[0].evh_VerbindungGetrennt += new NetzwerkVerbindungShared.BestehendeVerbindungGetrenntEventHandler(Netzwerk_evh_VerbindungGetrennt);
					NetzwerkPlugins[0].evh_VerbindungHergestellt += new NetzwerkVerbindungShared.NeueVerbindungHergestelltEventHandler(Netzwerk_evh_VerbindungHergestellt);
					priv_b_EventsRegistriert = true;
				}
			}
			else
			{
				if (priv_b_EventsRegistriert)
				{
					// Unsubscribing with new delegate instances works because delegates compare
					// equal by target and method.
					NetzwerkPlugins[0].evh_NetzwerkDatenAngekommen -= new NetzwerkVerbindungShared.NetzwerkDatenEventHandler(Netzwerk_evh_NetzwerkDatenAngekommen);
					NetzwerkPlugins[0].evh_VerbindungGetrennt -= new NetzwerkVerbindungShared.BestehendeVerbindungGetrenntEventHandler(Netzwerk_evh_VerbindungGetrennt);
					NetzwerkPlugins[0].evh_VerbindungHergestellt -= new NetzwerkVerbindungShared.NeueVerbindungHergestelltEventHandler(Netzwerk_evh_VerbindungHergestellt);
					priv_b_EventsRegistriert = false;
				}
			}
		}

		/// <summary>
		/// Aktiviert den Empfang von Daten von Netzwerkelementen
		/// </summary>
		private void RegisterSendEvents()
		{
			RegisterSendEvents(true);
		}
		#endregion

		#region Event-Handler
		private void Netzwerk_evh_VerbindungHergestellt(object sender, NetzwerkVerbindungShared.VerbindungEventArgs e)
		{
		}

		/// <summary>
		/// Alle offenen Fenster schießen
		/// </summary>
		private void FensterEntfernen()
		{
			// On another thread the whole close-down is posted with BeginInvoke, so the caller
			// carries on before the windows are actually closed.
			MethodInvoker mi = new MethodInvoker(delegate()
			{
				// MdiChildren returns an array, so closing children does not disturb this loop.
				// Each window has its own try, so one failure does not stop the rest.
				foreach (Form fenster in this.MdiChildren)
				{
					try
					{
						fenster.Close();
						fenster.Dispose();
					}
					catch (Exception e)
					{
						FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodInfo.GetCurrentMethod(), e, false);
					}
				}

				if (priv_IntPtrList_GeöffneteSchaltModulKonfigurationen != null && priv_IntPtrList_GeöffneteSchaltModulKonfigurationen.Count > 0)
				{
					try
					{
						// Über eine Kopie: das Schließen nimmt das Fenster aus der Liste. Dispose, weil
						// Mono ein Close manchmal übergeht.
						foreach (IntPtr intPtrFenster in priv_IntPtrList_GeöffneteSchaltModulKonfigurationen.ToArray())
						{
							try
							{
								// A handle that no longer maps to a window of this type gives
								// null. The resulting exception is reported and the loop moves on
								// to the next handle.
								GUIModulKonfiguration.f_SchaltModulKonfiguration schaltModulKonfigurationsFenster = Control.FromHandle(intPtrFenster) as GUIModulKonfiguration.f_SchaltModulKonfiguration;
								schaltModulKonfigurationsFenster.Close();
								schaltModulKonfigurationsFenster.Dispose();
							}
							catch (Exception e)
							{
								FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodInfo.GetCurrentMethod(), e, false);
							}
						}
					}
					catch (Exception e) { FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodInfo.GetCurrentMethod(), e, false); }
				}

				if (priv_IntPtrList_GeöffneteKanalKonfigurationen != null && priv_IntPtrList_GeöffneteKanalKonfigurationen.Count > 0)
				{
					try
					{
						foreach (IntPtr intPtrFenster in priv_IntPtrList_GeöffneteKanalKonfigurationen.ToArray())
						{
							try
							{
								GUIModulKonfiguration.f_KanalKonfiguration kanalKonfigurationsFenster = Control.FromHandle(intPtrFenster) as GUIModulKonfiguration.f_KanalKonfiguration;
								kanalKonfigurationsFenster.Close();
								kanalKonfigurationsFenster.Dispose();
							}
							catch (Exception e)
							{
								FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodInfo.GetCurrentMethod(), e, false);
							}
						}
					}
					catch (Exception e) { FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodInfo.GetCurrentMethod(), e, false); }
				}

				try
				{
					// Handles whose window failed to close would otherwise stay in the lists;
					// clearing both lists leaves them empty.
					if (priv_IntPtrList_GeöffneteSchaltModulKonfigurationen != null && priv_IntPtrList_GeöffneteSchaltModulKonfigurationen.Count > 0)
						priv_IntPtrList_GeöffneteSchaltModulKonfigurationen.Clear();

					if (priv_IntPtrList_GeöffneteKanalKonfigurationen != null && priv_IntPtrList_GeöffneteKanalKonfigurationen.Count > 0)
						priv_IntPtrList_GeöffneteKanalKonfigurationen.Clear();
				}
				catch (Exception e) { FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodInfo.GetCurrentMethod(), e, false); }
			});

			if (this.InvokeRequired)
				this.BeginInvoke(mi);
			else
				mi.Invoke();
		}

		/// <summary>
		/// Handles a dropped data-collector connection. It is also called directly with a null
		/// sender after a failed database connect or login; only e.EndPoint is read.
		/// </summary>
		private void Netzwerk_evh_VerbindungGetrennt(object sender, NetzwerkVerbindungShared.VerbindungEventArgs e)
		{
			// The endpoint text has the form address:port, so cutting at the first colon keeps
			// just the address for an IPv4 endpoint.
			string str_IP = e.EndPoint.ToString();
			str_IP = str_IP.Remove(str_IP.IndexOf(":"));
			IPAddress ip = IPAddress.Parse(str_IP);

			// Die verlorene Verbindung wird gemeldet
			StatusZeileUndMeldungsTextAnzeigen(String.Format(Lokalisierung.Properties.Resources.MeldungsTexte_EsKonnteKeineVerbindungZuXHergestelltWerden, Lokalisierung.Properties.Resources.Labels_Datensammler + " " + e.EndPoint));
			priv_VerbindungBeenden(ip);
		}

		/// <summary>
		/// The windows are queued for closing and the three network events are unsubscribed before
		/// the plugin disconnect. As a result, any event the disconnect itself raises no longer
		/// reaches these handlers.
		/// </summary>
		private void priv_VerbindungBeenden(IPAddress in_IPAdresse)
		{
			FensterEntfernen();
			RegisterSendEvents(false);

			MethodInvoker mi = new MethodInvoker(delegate()
			{
				string str_MACAdresse = null;

				// The computer is matched by the text of its IP address and removed by its MAC
				// address. With no match, the tree stays unchanged.
				foreach (KanalBeschreibung.KanalBeschreibung.Computer c in uc_BaumStruktur1.ComputerListe)
				{
					if (c.IPAdresse.ToString() == in_IPAdresse.ToString())
					{
						str_MACAdresse = c.MACAdresse;
						break;
					}
				}

				if (str_MACAdresse != null)
					uc_BaumStruktur1.ComputerEntfernen(str_MACAdresse);
			});
			// This delegate is always queued with BeginInvoke, even on the UI thread, so the tree
			// removal runs only after this method has returned.
			this.BeginInvoke(mi);

			// Netzwerkverbindung trennen
			try
			{
				// Errors from the plugin disconnect are ignored so that the UI reset below still
				// happens.
				NetzwerkPlugins[0].VerbindungZumServerBeenden(in_IPAdresse);
			}
			catch (Exception) { }

			// Re-enables the connection controls, hides the tree and the view menu, and disables
			// the recording and read-in entries. It also clears the connected flag and the stored
			// Authentifizierung.
			MethodInvoker mi2 = new MethodInvoker(delegate()
			{
				tssl_VerbindungZumDatensammlerHerstellen.Enabled = true;
				tstb_DatensammlerIPAdresse.Enabled = true;
				tstb_DatensammlerPortNummer.Enabled = true;
				priv_b_BereitsZuEinemServerVerbunden = false;
				uc_BaumStruktur1.Visible = false;
				tsmi_Ansicht.Visible = false;
				tsmi_AufzeichnungStarten.Enabled = false;
				tsmi_AufzeichnungStoppen.Enabled = false;
				tsmi_SystemEinlesen.Enabled = false;
				priv_Authentifizierung = null;
			});

			if (this.InvokeRequired)
				this.BeginInvoke(mi2);
			else
				mi2.Invoke();
		}
		#endregion
		#endregion

		#region Event-Handler für Pluginfunktionalität
		private void Netzwerk_VirtuellerKanalNeuErstellen(KanalBeschreibung.KanalBeschreibung.VirtuellerKanal in_VirtuellerKanal,
		  IPAddress in_EntfernteIPAdresse, NetzwerkVerbindungShared.Authentifizierung in_Authentifizierung)
		{
			// Diese Nachricht kann ignoriert werden
		}

		/// <summary>
		/// Adds the channel to the tree under the computer with the given MAC address.
		/// </summary>
		private void Netzwerk_VirtuellerKanalHinzugefügt(KanalBeschreibung.KanalBeschreibung.VirtuellerKanal in_VirtuellerKanal, string in_str_MACAdresse, DateTime in_ZeitpunktDesHinzufügens)
		{
			uc_BaumStruktur1.VirtuellenKanalHinzufügen(in_str_MACAdresse, in_VirtuellerKanal);
		}

		private void Netzwerk_VirtuellerKanalLöschen(KanalBeschreibung.KanalBeschreibung.VirtuellerKanal in_VirtuellerKanal,
		  IPAddress in_EntfernteIPAdresse, NetzwerkVerbindungShared.Authentifizierung in_Authentifizierung)
		{
			// Diese Nachricht kann ignoriert werden
		}

		private void Netzwerk_VirtuellerKanalEntfernt(KanalBeschreibung.KanalBeschreibung.VirtuellerKanal in_VirtuellerKanal)
		{
			// Diese Nachricht kann ignoriert werden
		}

		private void Netzwerk_VirtuellerKanalAnzeigeAnfordern(KanalBeschreibung.KanalBeschreibung.VirtuellerKanal in_VirtuellerKanal,
		  IPAddress in_EntfernteIPAdresse, NetzwerkVerbindungShared.Authentifizierung in_Authentifizierung)
		{
			// Diese Nachricht kann ignoriert werden
		}

		private void Netzwerk_VirtuellerKanalAnzeigeAnzeigen(KanalBeschreibung.KanalBeschreibung.VirtuellerKanal in_VirtuellerKanal)
		{
			VirtuellerKanalKonfigurationsFensterAnzeigen(in_VirtuellerKanal);
		}

		/// <summary>
		/// Looks for an open window whose channel GUID matches. If one is found, it gets the new
		/// channel data and language and is brought to the front; otherwise a new window is created
		/// on the UI thread. Exceptions during the scan are reported and then rethrown wrapped, so
		/// the caller sees them.
		/// </summary>
		private void VirtuellerKanalKonfigurationsFensterAnzeigen(KanalBeschreibung.KanalBeschreibung.VirtuellerKanal in_VirtuellerKanal)
		{
			bool b_FensterIstBereitsAufgerufen = false;

			// The lock covers the scan because the closing handler removes handles from the same
			// list.
			lock (priv_IntPtrList_GeöffneteVirtuelleKanalKonfigurationen)
			{
				foreach (IntPtr intPtrFenster in priv_IntPtrList_GeöffneteVirtuelleKanalKonfigurationen)
				{
					try
					{
						GUIModulKonfiguration.f_VirtuellerKanalKonfiguration kanalKonfigurationsFenster = Control.FromHandle(intPtrFenster) as GUIModulKonfiguration.f_VirtuellerKanalKonfiguration;

						if (kanalKonfigurationsFenster.VirtuellerKanal.GUID == in_VirtuellerKanal.GUID)
						{
							// Fenster gefunden
							b_FensterIstBereitsAufgerufen = true;
							kanalKonfigurationsFenster.VirtuellerKanal = in_VirtuellerKanal;
							kanalKonfigurationsFenster.Sprache = Sprache;
							kanalKonfigurationsFenster.FensterInDenVordergrundHolen();
							break;
						}

						// Because of the break above, only windows checked before a match reach
						// this line, and each of them gets the current login data.
						kanalKonfigurationsFenster.LoginDatenZuweisen(Authentifizierung.BenutzerName, Authentifizierung.Passwort);
					}
					catch (Exception exc)
					{
						FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodInfo.GetCurrentMethod(), exc);
						throw new Exception("VirtuellerKanalKonfigurationsFensterAnzeigen", exc);
					}
				}
			}

			// Fenster darf noch nicht aufgerufen sein
			if (!b_FensterIstBereitsAufgerufen)
			{
				MethodInvoker Anzeigen = new MethodInvoker(delegate()
				{
					// Creating, registering and showing the window all happen inside this queued
					// delegate, so the window belongs to the UI thread.
					GUIModulKonfiguration.f_VirtuellerKanalKonfiguration KanalKonfigurationsFenster = new GUIModulKonfiguration.f_VirtuellerKanalKonfiguration();
					// The closing handler is attached before the handle is stored, so a stored
					// handle is removed again when its window closes.
					KanalKonfigurationsFenster.evh_FensterWirdGeschlossen += new GUIModulKonfiguration.f_KanalKonfiguration.FensterWirdGeschlossenEventHandler(
					  _VirtuellerKanalÄnderungsFenster_evh_FensterWirdGeschlossen);

					lock (priv_IntPtrList_GeöffneteVirtuelleKanalKonfigurationen)
					{
						// Reading Handle creates the native window if it does not exist yet.
						priv_IntPtrList_GeöffneteVirtuelleKanalKonfigurationen.Add(KanalKonfigurationsFenster.Handle);
					}

					KanalKonfigurationsFenster.VirtuellerKanal = in_VirtuellerKanal;
					KanalKonfigurationsFenster.Show();
					KanalKonfigurationsFenster.LoginDatenZuweisen(Authentifizierung.BenutzerName, Authentifizierung.Passwort);
					KanalKonfigurationsFenster.Sprache = Sprache;
					KanalKonfigurationsFenster.evh_ÄnderungenAmKanalVorgenommen +=
					  new GUIModulKonfiguration.f_KanalKonfiguration.ÄnderungenAmKanalVorgenommenEventHandler(_VirtuellerKanalÄnderungsFenster_evh_ÄnderungenAmKanalVorgenommen);
					KanalKonfigurationsFenster.evh_CodeNeuKompilieren +=
					  new GUIModulKonfiguration.f_VirtuellerKanalKonfiguration.CodeNeuKompilierenEventHandler(_VirtuellerKanalÄnderungsFenster_evh_CodeNeuKompilieren);
				});

				this.BeginInvoke(Anzeigen);
			}
		}

		/// <summary>
		/// Packs the channel and its new code fragment with the KommandoÄndernFunktionCodeFragment
		/// command and the current Authentifizierung, serializes the package and sends it to the IP
		/// of the computer that owns the channel. When no owner is found, nothing is sent.
		/// </summary>
		private void _VirtuellerKanalÄnderungsFenster_evh_CodeNeuKompilieren(object sender, GUIModulKonfiguration.f_VirtuellerKanalKonfiguration.CodeNeuKompilierenEventArgs e)
		{
			// Sende die aktualisierten Kanaldaten zum Server
			NetzwerkVerbindungShared.NetzwerkObjekt Objekt = new NetzwerkVerbindungShared.NetzwerkObjekt(Authentifizierung, NetzwerkVerbindungShared.NetzwerkKommandos.KommandoÄndernFunktionCodeFragment,
			  new object[] { e.VirtuellerKanal, e.UserCodeFragment });
			byte[] byteArray = Serialisierung.ByteArray.AusObjektErzeugen(Objekt);
			IPAddress IP_AdresseSchaltModul;
			KanalBeschreibung.KanalBeschreibung.Computer ZugehörigerComputer;

			// IP-Adresse des zugehörigen Schaltmoduls ermitteln
			uc_BaumStruktur1.ZugehörigenComputerErmitteln(e.VirtuellerKanal, out ZugehörigerComputer);
			if (ZugehörigerComputer != null)
			{
				IP_AdresseSchaltModul = ZugehörigerComputer.IPAdresse;
				Serialisierung.ByteArray.ObjektErzeugen(byteArray);
				long i64_AnzahlGesendeterBytes = NetzwerkPlugins[0].ByteArrayZumServerSenden(byteArray, IP_AdresseSchaltModul);
			}
		}

		private void _VirtuellerKanalÄnderungsFenster_evh_ÄnderungenAmKanalVorgenommen(object sender, GUIModulKonfiguration.f_KanalKonfiguration.ÄnderungenAmKanalVorgenommenEventArgs e)
		{
			// Replaces the form's Authentifizierung with the name and password entered in the
			// window, plus the reason for the change. The same credentials are then used by this
			// form's later messages as well.
			Authentifizierung = new NetzwerkVerbindungShared.Authentifizierung(e.BenutzerName, e.Passwort);
			Authentifizierung.GrundDerÄnderung = e.GrundDerÄnderung;
			// Sende die aktualisierten Kanaldaten zum Server
			NetzwerkVerbindungShared.NetzwerkObjekt Objekt = new NetzwerkVerbindungShared.NetzwerkObjekt(Authentifizierung, NetzwerkVerbindungShared.NetzwerkKommandos.KommandoÄndernKonfiguration, e.Kanal);
			byte[] byteArray = Serialisierung.ByteArray.AusObjektErzeugen(Objekt);
			IPAddress IP_AdresseSchaltModul;
			KanalBeschreibung.KanalBeschreibung.Computer ZugehörigerComputer;

			// IP-Adresse des zugehörigen Schaltmoduls ermitteln
			KanalBeschreibung.KanalBeschreibung.VirtuellerKanal kanal = e.Kanal as KanalBeschreibung.KanalBeschreibung.VirtuellerKanal;
			uc_BaumStruktur1.ZugehörigenComputerErmitteln(kanal, out ZugehörigerComputer);
			if (ZugehörigerComputer != null)
			{
				IP_AdresseSchaltModul = ZugehörigerComputer.IPAdresse;
				Serialisierung.ByteArray.ObjektErzeugen(byteArray);
				long i64_AnzahlGesendeterBytes = NetzwerkPlugins[0].ByteArrayZumServerSenden(byteArray, IP_AdresseSchaltModul);
			}
		}

		private void _VirtuellerKanalÄnderungsFenster_evh_FensterWirdGeschlossen(object sender, GUIModulKonfiguration.f_KanalKonfiguration.FensterWirdGeschlossenEventArgs e)
		{
			lock (priv_IntPtrList_GeöffneteVirtuelleKanalKonfigurationen)
			{
				// Removing a handle that is not in the list does nothing.
				priv_IntPtrList_GeöffneteVirtuelleKanalKonfigurationen.Remove(e.WindowHandle);
			}
		}

		private void Netzwerk_VirtuellerKanalKonfigurationÄndern(KanalBeschreibung.KanalBeschreibung.VirtuellerKanal in_VirtuellerKanal,
		  DateTime in_ZeitpunktDerÄnderung, NetzwerkVerbindungShared.Authentifizierung in_Authentifizierung)
		{
			// Diese Nachricht kann ignoriert werden
		}

		private void Netzwerk_VirtuellerKanalKonfigurationÄnderungenBestätigt(KanalBeschreibung.KanalBeschreibung.VirtuellerKanal in_VirtuellerKanal)
		{
		}

		private void Netzwerk_VirtuellerKanalKonfigurationDatenGeändert(KanalBeschreibung.KanalBeschreibung.VirtuellerKanal in_VirtuellerKanal,
		  DateTime in_ZeitpunktDerÄnderung)
		{
			// Diese Nachricht kann ignoriert werden
		}

		private void Netzwerk_VirtuellerKanalFunktionÄndern(KanalBeschreibung.KanalBeschreibung.VirtuellerKanal in_VirtuellerKanal,
		  string in_str_UserCodeFragment, DateTime in_ZeitpunktDerÄnderung, NetzwerkVerbindungShared.Authentifizierung in_Authentifizierung)
		{
			// Diese Nachricht kann ignoriert werden
		}

		private void Netzwerk_VirtuellerKanalFunktionÄnderungenBestätigt(KanalBeschreibung.KanalBeschreibung.VirtuellerKanal in_VirtuellerKanal)
		{
			// Every open virtual-channel window gets the current language and login, but only the
			// window with the matching GUID receives the confirmed channel. Handles that no longer
			// map to such a window are skipped.
			foreach (IntPtr intPtrFenster in priv_IntPtrList_GeöffneteVirtuelleKanalKonfigurationen)
			{
				GUIModulKonfiguration.f_VirtuellerKanalKonfiguration fenster = Control.FromHandle(intPtrFenster) as GUIModulKonfiguration.f_VirtuellerKanalKonfiguration;
				if (fenster == null)
					continue;
				fenster.Sprache = Sprache;
				fenster.LoginDatenZuweisen(Authentifizierung.BenutzerName, Authentifizierung.Passwort);
				if (fenster != null && fenster.VirtuellerKanal != null && fenster.VirtuellerKanal.GUID == in_VirtuellerKanal.GUID)
					fenster.VirtuellerKanal = in_VirtuellerKanal;
			}
		}

		private void Netzwerk_VirtuellerKanalFunktionDatenGeändert(KanalBeschreibung.KanalBeschreibung.VirtuellerKanal in_VirtuellerKanal,
		  DateTime in_ZeitpunktDerÄnderung)
		{
			// Diese Nachricht kann ignoriert werden
		}

		private void Netzwerk_SchnittstelleGefunden(KanalBeschreibung.KanalBeschreibung.Schnittstelle in_Schnittstelle, string in_MACAdresse)
		{
			// Shows the interface name, adds the interface to the tree under its MAC address on
			// the UI thread, and then applies its status.
			StatusUndMeldungsTextAnzeigen(Lokalisierung.Properties.Resources.Labels_Schnittstelle + " " + in_Schnittstelle.SchnittstellenName);
			System.Threading.Thread.Sleep(0);

			MethodInvoker mi = new MethodInvoker(delegate()
			{
				uc_BaumStruktur1.SchnittstelleHinzufügen(in_MACAdresse, in_Schnittstelle);
				System.Threading.Thread.Sleep(0);
			});
			if (uc_BaumStruktur1.InvokeRequired)
			{
				uc_BaumStruktur1.BeginInvoke(mi);
				// Pausing 5 ms after queuing gives the UI thread time to add the interface before
				// its status is applied below. The Sleep(0) calls only yield the rest of the
				// current time slice.
				System.Threading.Thread.Sleep(5);
			}
			else
			{
				mi();
				System.Threading.Thread.Sleep(0);
			}

			Netzwerk_SchnittstelleStatusGeändert(in_Schnittstelle, in_MACAdresse);
			System.Threading.Thread.Sleep(0);
		}

			/// <summary>
			/// The argument order changes here: the called method takes the remote IP before the
			/// MAC address.
			/// </summary>
			private void Netzwerk_SchnittstellenAnzeigeAnzeigen(KanalBeschreibung.KanalBeschreibung.Schnittstelle in_Schnittstelle, string in_MACAdresse, IPAddress in_EntfernteIPAdresse)
			{
				SchnittstellenKonfigurationAnzeigen(in_Schnittstelle, in_EntfernteIPAdresse, in_MACAdresse);
			}
			
			#endregion
		}
	}
