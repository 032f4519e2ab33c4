/*
 * Receives each decoded network message for the main form, switches on its command and either
 * forwards the payload to a dedicated Netzwerk_* handler or handles it directly. Direct handling
 * covers the tree control, menu items, toolbar text boxes and open child windows. Work that
 * touches controls is wrapped in a MethodInvoker that is posted with BeginInvoke when the event
 * arrives off the UI thread, and run at once otherwise. Cases share the priv_b_* permission and
 * connection flags and a locked list of window handles for open computer-settings forms. After the
 * switch, an optional log line records the command unless a case switched logging off.
 */
using System;
using System.Drawing;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GUIKurvenDarstellungShared;
using GUIModulKonfiguration;
using static KanalBeschreibung.KanalBeschreibung;
using Lokalisierung;
using Lokalisierung.Properties;
using MeldungsAusgabe;
using Microsoft.Win32;
using NetzwerkVerbindungShared;
using Serialisierung;

namespace DrareRel
{
	public partial class f_netIllustrator : Form
	{
		/// <summary>
		/// Every incoming command passes through here. The outer try catches anything a case does
		/// not catch itself, such as a payload of an unexpected type, and reports it instead of
		/// letting it escape to the code that raised the event.
		/// </summary>
		private void Netzwerk_evh_NetzwerkDatenAngekommen(object sender, NetzwerkDatenEventArgs e)
		{
			// Starts as true for each message. High-frequency cases clear it so the log line after
			// the switch is skipped for them.
			bool kommandoProtokollieren;
			try
			{
				kommandoProtokollieren = true;
				// Applies the form's stored culture to the localization class before any case
				// reads a Resources text.
				Lokalisierung.Lokalisierung.Sprache = priv_CultureInfo;
				// Commands without a case do nothing here but are still logged when logging is on.
				switch (e.NetzwerkDatenObjekt.Kommando)
				{
				case NetzwerkKommandos.MACAdresseMeldung:
					Netzwerk_MACAdresseEingegangen(e.EntfernteIPAdresse, e.MACAdresse);
					break;

				case NetzwerkKommandos.DatenbankSoftwareStarted:
					// The check needs the exact type object[], so a derived array type is ignored.
					// At least five entries are required, although only entries 0 to 2 are read
					// below.
					if (e.NetzwerkDatenObjekt.NutzObjekt.GetType() == typeof(object[]))
					{
						object[] _o_Arr = e.NetzwerkDatenObjekt.NutzObjekt as object[];
						if (_o_Arr.Length >= 5)
						{
							// Runs on the UI thread because it writes the toolbar text boxes and
							// then opens the database connection from them.
							MethodInvoker datenbankVerbindungAufbauen = new MethodInvoker(delegate
							{
								// Entry 1 is the port and is used only when it is a boxed int.
								// Otherwise the text box keeps whatever it held before.
								if (_o_Arr[1].GetType() == typeof(int))
								{
									int _i32_PortNummerDerDatenbank = Convert.ToInt32(_o_Arr[1]);
									tstb_DatenbankPortNummer.Text = _i32_PortNummerDerDatenbank.ToString();
								}
								if (_o_Arr[2].GetType() == typeof(IPAddress))
								{
									IPAddress _IPAdresseDerDatenbank = _o_Arr[2] as IPAddress;
									if (_IPAdresseDerDatenbank.Equals(IPAddress.Parse("127.0.0.1")))
									{
										tstb_DatenbankIPAdresse.Text = e.EntfernteIPAdresse.ToString();
									}
									else
									{
										tstb_DatenbankIPAdresse.Text = _IPAdresseDerDatenbank.ToString();
									}
								}
								// A text box that does not parse as an IP address or an integer
								// throws inside this try, so the error is reported and shown in a
								// message box rather than reaching the outer catch.
								try
								{
									// Entry 0's ToString forms the version text. Because this code
									// already runs inside the UI delegate, InvokeRequired is
									// normally false and the text is shown at once.
									MethodInvoker versionAnzeigen = new MethodInvoker(() =>
									{
										StatusUndMeldungsTextAnzeigen(string.Format("{0} {1}", Resources.Labels_Datensammler, _o_Arr[0].ToString()));
									});
									if (InvokeRequired)
									{
										BeginInvoke(versionAnzeigen);
									}
									else
									{
										versionAnzeigen.Invoke();
									}
									// Reads the values back from the text boxes rather than from
									// the array, so entries of the wrong type fall back to the
									// values previously entered there.
									Initialisierung_DatenbankVerbindungAufbauen(IPAddress.Parse(tstb_DatenbankIPAdresse.Text), Convert.ToInt32(tstb_DatenbankPortNummer.Text));
								}
								catch (Exception verbindungsFehler)
								{
									FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodInfo.GetCurrentMethod(), verbindungsFehler);
									MessageBox.Show(verbindungsFehler.Message, "DatenbankVerbindungInitialisieren");
								}
							});
							// BeginInvoke posts the delegate and returns without waiting. The
							// handler can therefore finish, and write its log line, before the
							// connection attempt has run.
							if (InvokeRequired)
							{
								BeginInvoke(datenbankVerbindungAufbauen);
							}
							else
							{
								datenbankVerbindungAufbauen.Invoke();
							}
						}
					}
					break;

				case NetzwerkKommandos.DatensammlerSoftwareIstBereit:
					try
					{
						// Opens a first view window only when the form has no MDI children at the
						// moment the delegate runs.
						MethodInvoker ansichtFensterErstellen = new MethodInvoker(() =>
						{
							try
							{
								bool keinAnsichtFensterOffen = true;
								if (MdiChildren != null && MdiChildren.Length > 0)
								{
									keinAnsichtFensterOffen = false;
								}
								if (keinAnsichtFensterOffen)
								{
									NeuesAnsichtFensterErstellen();
								}
							}
							catch (Exception ansichtFehler)
							{
								FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodInfo.GetCurrentMethod(), ansichtFehler);
							}
						});
						// The database-connected flag is read when the event arrives, not when the
						// delegate runs. If no database connection exists yet, nothing is posted.
						if (priv_b_ZurDatenbankVerbunden)
						{
							if (InvokeRequired)
							{
								BeginInvoke(ansichtFensterErstellen);
							}
							else
							{
								ansichtFensterErstellen.Invoke();
							}
						}
					}
					catch (Exception exception)
					{
						FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodInfo.GetCurrentMethod(), exception);
					}
					break;

				case NetzwerkKommandos.AlleSchnittstellenAuflisten:
					Netzwerk_SchnittstellenAuflisten();
					break;

				case NetzwerkKommandos.AlleSchnittstellenLöschen:
					Netzwerk_AlleSchnittstellenLöschen(e.MACAdresse);
					break;

				case NetzwerkKommandos.SchnittstelleGefunden:
				{
					// An `as` cast gives null for a payload of another type, and that null is
					// passed on unchanged to the called handler. The same holds for the other
					// single-object cases below.
					var schnittstelle = e.NetzwerkDatenObjekt.NutzObjekt as Schnittstelle;
					Netzwerk_SchnittstelleGefunden(schnittstelle, e.MACAdresse);
					break;
				}

				// These three commands share one handler, which receives the updated interface and
				// the sender's MAC address.
				case NetzwerkKommandos.SchnittstelleZeigeModulSucheAn:
				case NetzwerkKommandos.SchnittstelleVersteckeModulSuche:
				case NetzwerkKommandos.SchnittstelleStatusGeändert:
				{
					var schnittstelle = e.NetzwerkDatenObjekt.NutzObjekt as Schnittstelle;
					Netzwerk_SchnittstelleStatusGeändert(schnittstelle, e.MACAdresse);
					break;
				}

				case NetzwerkKommandos.SchnittstelleModulSucheBeendet:
				{
					var schnittstelle = e.NetzwerkDatenObjekt.NutzObjekt as Schnittstelle;
					Netzwerk_SchnittstelleModulSucheBeendet(schnittstelle, e.MACAdresse);
					break;
				}

				case NetzwerkKommandos.SchnittstelleAnzeigeAnfordern:
				{
					var schnittstelle = e.NetzwerkDatenObjekt.NutzObjekt as Schnittstelle;
					// Request commands pass on the sender's IP address and the authentication
					// carried in the message, not the MAC address.
					Netzwerk_SchnittstelleAnzeigeAnfordern(schnittstelle, e.EntfernteIPAdresse, e.NetzwerkDatenObjekt.Authentifizierung);
					break;
				}

				case NetzwerkKommandos.SchnittstelleAnzeigeAnzeigen:
				{
					var schnittstelle = e.NetzwerkDatenObjekt.NutzObjekt as Schnittstelle;
					Netzwerk_SchnittstellenAnzeigeAnzeigen(schnittstelle, e.MACAdresse, e.EntfernteIPAdresse);
					break;
				}

				case NetzwerkKommandos.SchnittstelleKonfigurationÄndern:
				{
					var schnittstelle = e.NetzwerkDatenObjekt.NutzObjekt as Schnittstelle;
					Netzwerk_SchnittstellenKonfigurationÄndern(schnittstelle);
					break;
				}

				// The payload is [address, module, channel] and all three entries must be
				// non-null. The module and the channel are added independently, so a wrongly typed
				// one is skipped while the other is still added. A payload that is not object[]
				// leaves array null, and the resulting exception is caught just below.
				case NetzwerkKommandos.KanalHinzufügen:
					try
					{
						var array = e.NetzwerkDatenObjekt.NutzObjekt as object[];
						if (array.Length >= 3 && array[0] != null && array[1] != null && array[2] != null)
						{
							var kanalAdresse = array[0].ToString();
							var modul = array[1] as Modul;
							var kanal = array[2] as Kanal;
							if (modul != null)
							{
								uc_BaumStruktur1.ModulHinzufügen(e.MACAdresse, kanalAdresse, modul);
							}
							if (kanal != null)
							{
								uc_BaumStruktur1.KanalHinzufügen(e.MACAdresse, kanalAdresse, kanal);
							}
						}
					}
					catch (Exception exception)
					{
						FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodInfo.GetCurrentMethod(), exception);
					}
					break;

				case NetzwerkKommandos.ModulGefunden:
					try
					{
						var array = e.NetzwerkDatenObjekt.NutzObjekt as object[];
						// Only the address and the module are required. The optional third entry
						// is converted to a double, and 0.0 is used when it is absent.
						if (array.Length >= 2 && array[0] != null && array[1] != null)
						{
							var kanalAdresse = array[0].ToString();
							var modul = array[1] as Modul;
							if (modul != null)
							{
								// Baum, Fortschritt im Schnittstellenfenster und Darstellungen; der dritte Eintrag ist der Fortschritt der Suche
								Netzwerk_ModulGefunden(e.Zeitpunkt, modul, e.MACAdresse, kanalAdresse, array.Length >= 3 ? Convert.ToDouble(array[2]) : 0.0);
							}
						}
					}
					catch (Exception exception)
					{
						FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodInfo.GetCurrentMethod(), exception);
					}
					break;

				case NetzwerkKommandos.SchaltmodulHinzufügen:
					try
					{
						var array = e.NetzwerkDatenObjekt.NutzObjekt as object[];
						// Same layout as the module case, but entry 1 must be a SchaltModul.
						if (array.Length >= 2 && array[0] != null && array[1] != null)
						{
							var kanalAdresse = array[0].ToString();
							var schaltModul = array[1] as SchaltModul;
							if (schaltModul != null)
							{
								uc_BaumStruktur1.SchaltModulHinzufügen(e.MACAdresse, kanalAdresse, schaltModul);
							}
						}
					}
					catch (Exception exception)
					{
						FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodInfo.GetCurrentMethod(), exception);
					}
					break;

				case NetzwerkKommandos.ModulSucheStarten:
				{
					var schnittstelle = e.NetzwerkDatenObjekt.NutzObjekt as Schnittstelle;
					Netzwerk_ModulSucheStarten(schnittstelle);
					break;
				}

				case NetzwerkKommandos.ModulSucheAbbrechen:
				{
					var schnittstelle = e.NetzwerkDatenObjekt.NutzObjekt as Schnittstelle;
					Netzwerk_ModulSucheAbbrechen(schnittstelle);
					break;
				}

				case NetzwerkKommandos.KanalAnzeigeAnfordern:
				{
					var kanal = e.NetzwerkDatenObjekt.NutzObjekt as Kanal;
					Netzwerk_KanalAnzeigeAnfordern(kanal, e.EntfernteIPAdresse, e.NetzwerkDatenObjekt.Authentifizierung);
					break;
				}

				case NetzwerkKommandos.KanalAnzeigeAnzeigen:
				{
					var kanal = e.NetzwerkDatenObjekt.NutzObjekt as Kanal;
					Netzwerk_KanalAnzeigeAnzeigen(kanal);
					break;
				}

				case NetzwerkKommandos.KanalKonfigurationÄndern:
				{
					var kanal = e.NetzwerkDatenObjekt.NutzObjekt as Kanal;
					Netzwerk_KanalKonfigurationÄndern(kanal, e.Zeitpunkt, e.NetzwerkDatenObjekt.Authentifizierung);
					break;
				}

				case NetzwerkKommandos.KanalKonfigurationsÄnderungenBestätigt:
				{
					var kanal = e.NetzwerkDatenObjekt.NutzObjekt as Kanal;
					Netzwerk_KanalKonfigurationÄnderungenBestätigt(kanal);
					break;
				}

				case NetzwerkKommandos.KanalKonfigurationDatenGeändert:
				{
					// Unlike the other configuration-data cases, this one is not logged and skips
					// a null channel instead of forwarding it.
					kommandoProtokollieren = false;
					var kanal = e.NetzwerkDatenObjekt.NutzObjekt as Kanal;
					if (kanal != null)
					{
						Netzwerk_KanalKonfigurationDatenGeändert(kanal, e.Zeitpunkt);
					}
					break;
				}

				case NetzwerkKommandos.SchaltmodulAnzeigeAnfordern:
				{
					var schaltModul = e.NetzwerkDatenObjekt.NutzObjekt as SchaltModul;
					Netzwerk_SchaltModulAnzeigeAnfordern(schaltModul, e.EntfernteIPAdresse, e.NetzwerkDatenObjekt.Authentifizierung);
					break;
				}

				case NetzwerkKommandos.SchaltmodulAnzeigeAnzeigen:
				{
					var schaltModul = e.NetzwerkDatenObjekt.NutzObjekt as SchaltModul;
					Netzwerk_SchaltModulAnzeigeAnzeigen(schaltModul);
					break;
				}

				case NetzwerkKommandos.SchaltmodulKonfigurationÄndern:
				{
					var schaltModul = e.NetzwerkDatenObjekt.NutzObjekt as SchaltModul;
					Netzwerk_SchaltModulKonfigurationÄndern(schaltModul, e.Zeitpunkt, e.NetzwerkDatenObjekt.Authentifizierung);
					break;
				}

				case NetzwerkKommandos.SchaltmodulKonfigurationsÄnderungenBestätigt:
				{
					var schaltModul = e.NetzwerkDatenObjekt.NutzObjekt as SchaltModul;
					Netzwerk_SchaltModulKonfigurationÄnderungenBestätigt(schaltModul);
					break;
				}

				case NetzwerkKommandos.SchaltmodulKonfigurationDatenGeändert:
				{
					var schaltModul = e.NetzwerkDatenObjekt.NutzObjekt as SchaltModul;
					Netzwerk_SchaltModulKonfigurationDatenGeändert(schaltModul, e.Zeitpunkt);
					break;
				}

				// The virtual-channel cases follow the same pattern as the channel cases: requests
				// carry the sender's IP address and authentication, and data changes carry the
				// message timestamp.
				case NetzwerkKommandos.VirtuellenKanalNeuErstellen:
				{
					var virtuellerKanal = e.NetzwerkDatenObjekt.NutzObjekt as VirtuellerKanal;
					Netzwerk_VirtuellerKanalNeuErstellen(virtuellerKanal, e.EntfernteIPAdresse, e.NetzwerkDatenObjekt.Authentifizierung);
					break;
				}

				case NetzwerkKommandos.VirtuellenKanalHinzufügen:
				{
					var virtuellerKanal = e.NetzwerkDatenObjekt.NutzObjekt as VirtuellerKanal;
					Netzwerk_VirtuellerKanalHinzugefügt(virtuellerKanal, e.MACAdresse, e.Zeitpunkt);
					break;
				}

				case NetzwerkKommandos.VirtuellenKanalLöschen:
				{
					var virtuellerKanal = e.NetzwerkDatenObjekt.NutzObjekt as VirtuellerKanal;
					Netzwerk_VirtuellerKanalLöschen(virtuellerKanal, e.EntfernteIPAdresse, e.NetzwerkDatenObjekt.Authentifizierung);
					break;
				}

				case NetzwerkKommandos.VirtuellenKanalEntfernt:
				{
					var virtuellerKanal = e.NetzwerkDatenObjekt.NutzObjekt as VirtuellerKanal;
					Netzwerk_VirtuellerKanalEntfernt(virtuellerKanal);
					break;
				}

				case NetzwerkKommandos.VirtuellenKanalAnzeigeAnfordern:
				{
					var virtuellerKanal = e.NetzwerkDatenObjekt.NutzObjekt as VirtuellerKanal;
					Netzwerk_VirtuellerKanalAnzeigeAnfordern(virtuellerKanal, e.EntfernteIPAdresse, e.NetzwerkDatenObjekt.Authentifizierung);
					break;
				}

				case NetzwerkKommandos.VirtuellenKanalAnzeigeAnzeigen:
				{
					var virtuellerKanal = e.NetzwerkDatenObjekt.NutzObjekt as VirtuellerKanal;
					Netzwerk_VirtuellerKanalAnzeigeAnzeigen(virtuellerKanal);
					break;
				}

				case NetzwerkKommandos.VirtuellenKanalKonfigurationÄndern:
				{
					var virtuellerKanal = e.NetzwerkDatenObjekt.NutzObjekt as VirtuellerKanal;
					Netzwerk_VirtuellerKanalKonfigurationÄndern(virtuellerKanal, e.Zeitpunkt, e.NetzwerkDatenObjekt.Authentifizierung);
					break;
				}

				case NetzwerkKommandos.VirtuellenKanalKonfigurationÄnderungenBestätigt:
				{
					var virtuellerKanal = e.NetzwerkDatenObjekt.NutzObjekt as VirtuellerKanal;
					Netzwerk_VirtuellerKanalKonfigurationÄnderungenBestätigt(virtuellerKanal);
					break;
				}

				case NetzwerkKommandos.VirtuellenKanalKonfigurationDatenGeändert:
				{
					var virtuellerKanal = e.NetzwerkDatenObjekt.NutzObjekt as VirtuellerKanal;
					Netzwerk_VirtuellerKanalKonfigurationDatenGeändert(virtuellerKanal, e.Zeitpunkt);
					break;
				}

				case NetzwerkKommandos.VirtuellenKanalFunktionÄndern:
				{
					// Expects [virtual channel, function table text]. Nothing is checked here, so
					// a payload that is not object[] or has fewer than two entries throws into the
					// outer catch, and the final log line is skipped. A null entry 1 becomes an
					// empty string through Convert.ToString.
					var array = e.NetzwerkDatenObjekt.NutzObjekt as object[];
					var virtuellerKanal = array[0] as VirtuellerKanal;
					var funktionstabelleAufbauAnzeige = Convert.ToString(array[1]);
					Netzwerk_VirtuellerKanalFunktionÄndern(virtuellerKanal, funktionstabelleAufbauAnzeige, e.Zeitpunkt, e.NetzwerkDatenObjekt.Authentifizierung);
					break;
				}

				case NetzwerkKommandos.VirtuellenKanalFunktionÄnderungenBestätigt:
				{
					var virtuellerKanal = e.NetzwerkDatenObjekt.NutzObjekt as VirtuellerKanal;
					Netzwerk_VirtuellerKanalFunktionÄnderungenBestätigt(virtuellerKanal);
					break;
				}

				case NetzwerkKommandos.VirtuellenKanalFunktionDatenGeändert:
				{
					var virtuellerKanal = e.NetzwerkDatenObjekt.NutzObjekt as VirtuellerKanal;
					Netzwerk_VirtuellerKanalFunktionDatenGeändert(virtuellerKanal, e.Zeitpunkt);
					break;
				}

				// Both commands read the same bool payload, and it is the bool, not the command,
				// that decides which state is shown.
				case NetzwerkKommandos.AufzeichnungGestartet:
				case NetzwerkKommandos.AufzeichnungGestoppt:
					if (e.NetzwerkDatenObjekt.NutzObjekt.GetType() == typeof(bool))
					{
						bool _b_AufzeichungLäuft = Convert.ToBoolean(e.NetzwerkDatenObjekt.NutzObjekt);
						// The handle list is shared with the open-settings case below, so it is
						// locked while being walked. Control.FromHandle turns each stored handle
						// back into its form, and only the first form whose MAC matches is
						// updated.
						lock (priv_IntPtrList_GeöffneteComputerEinstellungen)
						{
							foreach (IntPtr handle in priv_IntPtrList_GeöffneteComputerEinstellungen)
							{
								var computerEinstellungen = Control.FromHandle(handle) as f_ComputerEinstellungenKontextMenü;
								if (computerEinstellungen.MACAdresse == e.MACAdresse)
								{
									computerEinstellungen.Sprache = Sprache;
									if (_b_AufzeichungLäuft)
									{
										computerEinstellungen.AufzeichnungsStatus = Resources.Labels_AufzeichnungLäuft;
									}
									else
									{
										computerEinstellungen.AufzeichnungsStatus = Resources.Labels_AufzeichnungBeendet;
									}
									break;
								}
							}
						}
						if (_b_AufzeichungLäuft)
						{
							AufzeichnungsStatusÄndern(Resources.Labels_AufzeichnungLäuft);
						}
						else
						{
							AufzeichnungsStatusÄndern(Resources.Labels_AufzeichnungBeendet);
						}
						// While recording runs, System-Einlesen and Aufzeichnung-Starten are
						// disabled and Aufzeichnung-Stoppen is enabled. When recording stops, the
						// states are reversed.
						MethodInvoker menüUndAnsichtenAktualisieren = new MethodInvoker(() =>
						{
							tsmi_SystemEinlesen.Enabled = !_b_AufzeichungLäuft;
							tsmi_AufzeichnungStarten.Enabled = !_b_AufzeichungLäuft;
							tsmi_AufzeichnungStoppen.Enabled = _b_AufzeichungLäuft;
							Thread.Sleep(0);
							// A 150 ms pause comes before each non-null child window, all on the
							// UI thread. For example, four children hold the UI for about 0.6 s.
							// Each child has its own try, so one failing view does not stop the
							// refresh of the others.
							foreach (Form kindFenster in MdiChildren)
							{
								try
								{
									if (kindFenster != null)
									{
										Thread.Sleep(150);
										var darstellung = kindFenster as f_GUIDarstellungShared;
										if (darstellung != null)
										{
											darstellung.AnsichtAktualisieren();
											Thread.Sleep(0);
										}
									}
								}
								catch (Exception ansichtFehler)
								{
									FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodInfo.GetCurrentMethod(), ansichtFehler);
								}
							}
							// When recording starts and no view window exists, one is created.
							if (_b_AufzeichungLäuft)
							{
								bool keinAnsichtFensterOffen = true;
								if (MdiChildren != null && MdiChildren.Length > 0)
								{
									keinAnsichtFensterOffen = false;
								}
								if (keinAnsichtFensterOffen)
								{
									NeuesAnsichtFensterErstellen();
								}
							}
						});
						if (InvokeRequired)
						{
							BeginInvoke(menüUndAnsichtenAktualisieren);
						}
						else
						{
							menüUndAnsichtenAktualisieren.Invoke();
						}
					}
					break;

				case NetzwerkKommandos.KanalÖffneComputerEinstellungen:
					if (e.NetzwerkDatenObjekt.NutzObjekt.GetType() == typeof(object[]))
					{
						object[] _o_Array = e.NetzwerkDatenObjekt.NutzObjekt as object[];
						// Expects at least three entries with entry 0 exactly of type Computer.
						// Entry 1 is read as the recording flag, and entry 2 is not read here.
						if (_o_Array.Length >= 3 && _o_Array[0].GetType() == typeof(Computer))
						{
							Computer _Computer = _o_Array[0] as Computer;
							if (_Computer != null)
							{
								try
								{
									// The cursor position is taken when the event arrives, before
									// posting, and shifted one pixel up and left so that the form
									// opens under the pointer. Example: a cursor at (400, 300)
									// gives Left 399 and Top 299.
									Point cursorPosition = Cursor.Position;
									int _i32_Links = cursorPosition.X - 1;
									cursorPosition = Cursor.Position;
									int _i32_Oben = cursorPosition.Y - 1;
									MethodInvoker computerEinstellungenÖffnen = new MethodInvoker(() =>
									{
										bool aufzeichnungLäuft = Convert.ToBoolean(_o_Array[1]);
										// Stores the recording state in the form field as well as
										// using it for the menu items and the status text.
										priv_b_AufzeichnungLäuft = aufzeichnungLäuft;
										string aufzeichnungsStatus = Resources.Labels_AufzeichnungGestartet;
										if (aufzeichnungLäuft)
										{
											aufzeichnungsStatus = Resources.Labels_AufzeichnungLäuft;
											tsmi_SystemEinlesen.Enabled = false;
											tsmi_AufzeichnungStarten.Enabled = false;
											tsmi_AufzeichnungStoppen.Enabled = true;
										}
										else
										{
											aufzeichnungsStatus = Resources.Labels_AufzeichnungBeendet;
											tsmi_SystemEinlesen.Enabled = true;
											tsmi_AufzeichnungStarten.Enabled = true;
											tsmi_AufzeichnungStoppen.Enabled = false;
										}
										AufzeichnungsStatusÄndern(aufzeichnungsStatus);
										f_ComputerEinstellungenKontextMenü computerEinstellungen;
										// A settings form already open for the same MAC address is
										// refreshed and brought to the front. The return leaves
										// the delegate, so no second form is created for that
										// computer.
										lock (priv_IntPtrList_GeöffneteComputerEinstellungen)
										{
											foreach (IntPtr handle in priv_IntPtrList_GeöffneteComputerEinstellungen)
											{
												computerEinstellungen = Control.FromHandle(handle) as f_ComputerEinstellungenKontextMenü;
												if (computerEinstellungen.MACAdresse == e.MACAdresse)
												{
													computerEinstellungen.Sprache = Sprache;
													computerEinstellungen.IPAdresse = _Computer.IPAdresse;
													computerEinstellungen.MACAdresse = _Computer.MACAdresse;
													computerEinstellungen.AufzeichnungsStatus = aufzeichnungsStatus;
													computerEinstellungen.FensterInDenVordergrundHolen();
													return;
												}
											}
										}
										// Reading Handle creates the native window, so there is a
										// handle to register before Show. The event subscriptions
										// connect the form's close, recording and re-read requests
										// back to this form.
										computerEinstellungen = new f_ComputerEinstellungenKontextMenü();
										priv_IntPtrList_GeöffneteComputerEinstellungen.Add(computerEinstellungen.Handle);
										computerEinstellungen.StartPosition = FormStartPosition.Manual;
										computerEinstellungen.Top = _i32_Oben;
										computerEinstellungen.Left = _i32_Links;
										computerEinstellungen.evh_FensterWirdGeschlossen += _ComputerEinstellungen_evh_FensterWirdGeschlossen;
										computerEinstellungen.evh_AufzeichnungStartenOderStoppen += _ComputerEinstellungen_evh_AufzeichnungStartenOderStoppen;
										computerEinstellungen.evh_SchnittstellenNeuEinlesen += _ComputerEinstellungen_evh_SchnittstellenNeuEinlesen;
										// Always uses the first database plugin, so that plugin
										// must already exist when this command arrives.
										computerEinstellungen.DatenbankVerbindung = DatenbankPlugins[0];
										computerEinstellungen.Sprache = Sprache;
										computerEinstellungen.IPAdresse = _Computer.IPAdresse;
										computerEinstellungen.MACAdresse = _Computer.MACAdresse;
										computerEinstellungen.AufzeichnungsStatus = aufzeichnungsStatus;
										computerEinstellungen.Show();
									});
									if (InvokeRequired)
									{
										BeginInvoke(computerEinstellungenÖffnen);
									}
									else
									{
										computerEinstellungenÖffnen.Invoke();
									}
								}
								catch (Exception exception)
								{
									FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodInfo.GetCurrentMethod(), exception);
								}
							}
						}
					}
					break;

				case NetzwerkKommandos.StatusMeldung:
					kommandoProtokollieren = false;
					// Exact type checks choose one of two overloads. Any other payload type is
					// ignored, and status messages are never logged.
					if (e.NetzwerkDatenObjekt.NutzObjekt.GetType() == typeof(StatusEventArgs))
					{
						var statusEventArgs = e.NetzwerkDatenObjekt.NutzObjekt as StatusEventArgs;
						Netzwerk_StatusMeldungEingegangen(statusEventArgs);
					}
					else if (e.NetzwerkDatenObjekt.NutzObjekt.GetType() == typeof(MeldungenEventArgs))
					{
						var meldungenEventArgs = e.NetzwerkDatenObjekt.NutzObjekt as MeldungenEventArgs;
						Netzwerk_StatusMeldungEingegangen(meldungenEventArgs);
					}
					break;

				case NetzwerkKommandos.AktionWährendAufzeichnungNichtMöglich:
				{
					// The message box is owned by this form and uses the running-recording label
					// as its title.
					MethodInvoker hinweisAnzeigen = new MethodInvoker(() =>
					{
						string titel = string.Format(Resources.Labels_AufzeichnungLäuft);
						string text = Resources.MeldungsTexte_AktionKannNichtAusgeführtWerdenEsLäuftGeradeEineAufzeichnung;
						MessageBox.Show(this, text, titel);
					});
					if (InvokeRequired)
					{
						BeginInvoke(hinweisAnzeigen);
					}
					else
					{
						hinweisAnzeigen.Invoke();
					}
					break;
				}

				case NetzwerkKommandos.SystemEinstellungsRechteVorhanden:
					if (e.NetzwerkDatenObjekt.NutzObjekt.GetType() == typeof(object[]))
					{
						// Entries 0 to 2 set the system-initialization, settings-change and
						// recording-change permissions. The delegate reads these fields when it
						// runs, not when it is posted.
						var rechte = e.NetzwerkDatenObjekt.NutzObjekt as object[];
						priv_b_SystemInitialisierungIstErlaubt = Convert.ToBoolean(rechte[0]);
						priv_b_EinstellungsÄnderungIstErlaubt = Convert.ToBoolean(rechte[1]);
						priv_b_AufzeichnungsÄnderungIstErlaubt = Convert.ToBoolean(rechte[2]);
						MethodInvoker zugriffVerweigertAnzeigen = new MethodInvoker(() =>
						{
							string titel = Resources.Labels_ZugriffVerweigert;
							string text = "";
							// Adds one line, naming the user from the message's authentication,
							// for each permission that is false.
							if (!priv_b_SystemInitialisierungIstErlaubt)
							{
								text = text + string.Format(Resources.MeldungsTexte_BenutzerXDarfDasSystemNichtNeuEinlesen, e.NetzwerkDatenObjekt.Authentifizierung.BenutzerName) + Environment.NewLine;
							}
							if (!priv_b_EinstellungsÄnderungIstErlaubt)
							{
								text = text + string.Format(Resources.MeldungsTexte_BenuterXDarfKeineEinstellungenVornehmen, e.NetzwerkDatenObjekt.Authentifizierung.BenutzerName) + Environment.NewLine;
							}
							if (!priv_b_AufzeichnungsÄnderungIstErlaubt)
							{
								text = text + string.Format(Resources.MeldungsTexte_BenutzerXDarfDieAufzeichnungNichtVerändern, e.NetzwerkDatenObjekt.Authentifizierung.BenutzerName) + Environment.NewLine;
							}
							MessageBox.Show(this, text, titel);
						});
						if (InvokeRequired)
						{
							BeginInvoke(zugriffVerweigertAnzeigen);
						}
						else
						{
							zugriffVerweigertAnzeigen.Invoke();
						}
					}
					break;

				case NetzwerkKommandos.AuthentifizierungsErgebnis:
					if (e.NetzwerkDatenObjekt.NutzObjekt.GetType() == typeof(object[]))
					{
						// Entry 0 is the result code, and entries 1 to 3 set the same three
						// permission flags as the rights case above. A negative code marks the
						// data-collector and database connections as failed.
						var ergebnis = e.NetzwerkDatenObjekt.NutzObjekt as object[];
						long ergebnisCode = Convert.ToInt64(ergebnis[0]);
						priv_b_SystemInitialisierungIstErlaubt = Convert.ToBoolean(ergebnis[1]);
						priv_b_EinstellungsÄnderungIstErlaubt = Convert.ToBoolean(ergebnis[2]);
						priv_b_AufzeichnungsÄnderungIstErlaubt = Convert.ToBoolean(ergebnis[3]);
						if (ergebnisCode < 0L)
						{
							DatensammlerVerbindungErfolgreich(false);
							DatenbankVerbindungErfolgreich(false);
							// Hides the Fenster menu, clears the connected-to-server flag, removes
							// the computer from the tree, drops the stored authentication and ends
							// the connection through the first network plugin when it exists.
							MethodInvoker verbindungTrennen = new MethodInvoker(() =>
							{
								tsmi_Fenster.Visible = false;
								priv_b_BereitsZuEinemServerVerbunden = false;
								uc_BaumStruktur1.ComputerEntfernen(e.MACAdresse);
								priv_Authentifizierung = null;
								if (NetzwerkPlugins[0] != null)
								{
									NetzwerkPlugins[0].VerbindungZumServerBeenden(e.EntfernteIPAdresse);
								}
							});
							if (InvokeRequired)
							{
								BeginInvoke(verbindungTrennen);
							}
							else
							{
								verbindungTrennen.Invoke();
							}
							string titel = string.Format(Resources.MeldungsTexte_AuthentifizierenFehlgeschlagen, Resources.Labels_Datensammler);
							// The values -666 and -333 each select their own message text. Any
							// other negative code, for example -1, selects the third.
							if (ergebnisCode == -666L)
							{
								MessageBox.Show(string.Format(Resources.MeldungsTexte_BenutzerXExistiertNicht, e.NetzwerkDatenObjekt.Authentifizierung.BenutzerName), titel, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							}
							else if (ergebnisCode == -333L)
							{
								MessageBox.Show(string.Format(Resources.MeldungsTexte_FalschesPasswortOderFehlenderBenutzerX, e.NetzwerkDatenObjekt.Authentifizierung.BenutzerName), titel, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							}
							else
							{
								MessageBox.Show(string.Format(Resources.MeldungsTexte_BenutzerXIstEinMaschinenZugang, e.NetzwerkDatenObjekt.Authentifizierung.BenutzerName), titel, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							}
						}
						if (ergebnisCode >= 0L)
						{
							// On success, a ClientAuthentifiziert message built with the current
							// authentication is serialized and sent back to the sender's address.
							// The data collector is then marked connected and the database not yet
							// connected.
							NetzwerkObjekt netzwerkObjekt = new NetzwerkObjekt(Authentifizierung, NetzwerkKommandos.ClientAuthentifiziert, null);
							byte[] daten = ByteArray.AusObjektErzeugen(netzwerkObjekt);
							Convert.ToInt32(tstb_DatensammlerPortNummer.Text);
							ByteArray.ObjektErzeugen(daten);
							NetzwerkPlugins[0].ByteArrayZumServerSenden(daten, e.EntfernteIPAdresse);
							DatensammlerVerbindungErfolgreich(true);
							DatenbankVerbindungErfolgreich(false);
							try
							{
								// Writes the data-collector address from the text box to the
								// registry value NetLogIP under the form's registry key.
								MethodInvoker ipAdresseSpeichern = new MethodInvoker(() =>
								{
									string ipAdresse = tstb_DatensammlerIPAdresse.Text;
									Registry.SetValue(priv_str_RegistryKey, "NetLogIP", ipAdresse);
								});
								if (InvokeRequired)
								{
									BeginInvoke(ipAdresseSpeichern);
								}
								else
								{
									ipAdresseSpeichern.Invoke();
								}
							}
							catch (Exception registryFehler)
							{
								FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodInfo.GetCurrentMethod(), registryFehler, false);
							}
							// Shows the Fenster menu again, which the failure path hides.
							MethodInvoker fensterMenüAnzeigen = new MethodInvoker(() =>
							{
								tsmi_Fenster.Visible = true;
							});
							if (InvokeRequired)
							{
								BeginInvoke(fensterMenüAnzeigen);
							}
							else
							{
								fensterMenüAnzeigen.Invoke();
							}
						}
					}
					break;
				}
				// Logs only when network logging is enabled and the case did not clear the flag.
				// The message timestamp is converted to local time. A case that throws into the
				// outer catch skips this line.
				if (priv_b_NetzwerkLoggingAktiviert && kommandoProtokollieren)
				{
					StatusUndMeldungsTextAnzeigen(string.Format("{0} {1}", e.Zeitpunkt.ToLocalTime(), e.NetzwerkDatenObjekt.Kommando.ToString()));
				}
			}
			catch (Exception exception5)
			{
				// Reports any exception not caught inside a case, so a single bad message does not
				// end the handler's caller.
				FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, GetType(), MethodInfo.GetCurrentMethod(), exception5);
			}
		}
	}
}
