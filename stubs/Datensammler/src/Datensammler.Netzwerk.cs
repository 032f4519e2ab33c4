/*
 * Stellvertreter für den Datensammler-Dienst, die Netzwerkseite: über das Netzwerk-Plug-in (022) wartet
 * er auf Anzeigen (018, DrareRel), prüft ihre Benutzer an der BenutzerListe und beantwortet ihre
 * NetzwerkKommandos mit dem, was die Kommunikations-Plug-ins gefunden haben und melden.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using NetzwerkVerbindungShared;
using SchaltFunktionShared;
using static KanalBeschreibung.KanalBeschreibung;

namespace Datensammler
{
    public static partial class Datensammler
    {
        #region Netzwerk

        private static iNetzwerkVerbindung priv_Netzwerk;
        private static Computer priv_Computer;
        private static volatile bool priv_b_AufzeichnungLäuft = true;
        // Anzeigen, die das Ergebnis ihrer Anmeldung angenommen haben; sie bekommen alle Meldungen
        private static readonly List<IPAddress> priv_Angemeldet = new List<IPAddress>();
        private static readonly object priv_o_Senden = new object();

        // Die Rechte aus der BenutzerListe in der Reihenfolge, in der 018 sie liest
        private const int Initialisieren = 0, Einstellungen = 1, Aufzeichnung = 2;

        /// <summary>
        /// Wartet über das Netzwerk-Plug-in auf Anzeigen; jeder meldet er zuerst seine MAC-Adresse.
        /// </summary>
        private static void NetzwerkÖffnen()
        {
            if (priv_Netzwerk == null)
                return;
            priv_Netzwerk.evh_VerbindungHergestellt += (s, e) =>
            {
                Console.WriteLine("{0:HH:mm:ss} Anzeige {1} verbunden", DateTime.Now, e.EndPoint);
                Senden(((IPEndPoint)e.EndPoint).Address, null, NetzwerkKommandos.MACAdresseMeldung, priv_str_MACAdresse);
            };
            priv_Netzwerk.evh_VerbindungGetrennt += (s, e) =>
            {
                Console.WriteLine("{0:HH:mm:ss} Anzeige {1} getrennt", DateTime.Now, e.EndPoint);
                lock (priv_Angemeldet)
                    priv_Angemeldet.Remove(((IPEndPoint)e.EndPoint).Address);
            };
            priv_Netzwerk.evh_NetzwerkDatenAngekommen += (s, e) => KommandoAusführen(e.EntfernteIPAdresse, e.NetzwerkDatenObjekt);
            int i32_Port = int.Parse(Einstellung("NetzwerkPort", "50661"));
            long i64_Ergebnis = priv_Netzwerk.VerbindungÖffnen(i32_Port);
            Console.WriteLine("Anzeigen an Port {0}: {1}", i32_Port, i64_Ergebnis == 0 ? "bereit" : "Fehler " + i64_Ergebnis);
        }

        /// <summary>
        /// Sendet ein Kommando an eine Anzeige, ohne Adresse an alle angemeldeten. Die Anzeige bearbeitet
        /// jede Nachricht in einem eigenen Thread; der kurze Abstand hält die Nachrichten in ihrer Reihenfolge.
        /// </summary>
        private static void Senden(IPAddress in_IPAdresse, Authentifizierung in_Authentifizierung, NetzwerkKommandos in_Kommando, object in_o_NutzObjekt)
        {
            List<IPAddress> l_An;
            lock (priv_Angemeldet)
                l_An = in_IPAdresse != null ? new List<IPAddress> { in_IPAdresse } : priv_Angemeldet.ToList();
            if (priv_Netzwerk == null || l_An.Count == 0)
                return;
            lock (priv_o_Senden)
            {
                byte[] arr_Daten;
                lock (priv_Busse)
                    arr_Daten = Serialisierung.ByteArray.AusObjektErzeugen(new NetzwerkObjekt(in_Authentifizierung, in_Kommando, in_o_NutzObjekt));
                foreach (IPAddress i_IPAdresse in l_An)
                    priv_Netzwerk.ByteArrayÜberNetzwerkSenden(arr_Daten, i_IPAdresse);
                Thread.Sleep(30);
            }
        }

        private static void AnAlleSenden(NetzwerkKommandos in_Kommando, object in_o_NutzObjekt)
        {
            Senden(null, null, in_Kommando, in_o_NutzObjekt);
        }

        /// <summary>
        /// Prüft den Benutzer wie 018 an der BenutzerListe: -666 unbekannt oder gesperrt, -333 falsches
        /// Passwort, sonst seine UserID (negativ für Maschinenzugänge) und seine Rechte
        /// </summary>
        private static long BenutzerPrüfen(Authentifizierung in_Authentifizierung, out bool[] out_b_Rechte)
        {
            out_b_Rechte = new bool[3];
            DataTable i_Benutzer = in_Authentifizierung == null || priv_DatenbankDienst == null ? null : priv_DatenbankDienst.GebundeneDatenTabelle(cstr_Dienst, cstr_DienstPasswort,
                "SELECT \"UserID\", \"BenutzerName\", \"PasswortHash\", \"Gesperrt\", \"DarfInitialisieren\", \"DarfEinstellungenVerändern\", \"DarfAufzeichnungVerändern\" FROM \"BenutzerListe\"");
            DataRow i_Zeile = i_Benutzer?.Rows.Cast<DataRow>().FirstOrDefault(z => Convert.ToString(z["BenutzerName"]) == in_Authentifizierung.BenutzerName);
            if (i_Zeile == null)
                return -666;
            if (Convert.ToString(i_Zeile["PasswortHash"]) != in_Authentifizierung.Passwort)
                return -333;
            if (i_Zeile["Gesperrt"] as bool? == true)
                return -666;
            out_b_Rechte = new[] { i_Zeile["DarfInitialisieren"] as bool? == true, i_Zeile["DarfEinstellungenVerändern"] as bool? == true, i_Zeile["DarfAufzeichnungVerändern"] as bool? == true };
            return Convert.ToInt64(i_Zeile["UserID"]);
        }

        /// <summary>
        /// false, wenn dem Benutzer das Recht fehlt (018 zeigt "Zugriff verweigert") oder die laufende
        /// Aufzeichnung die Aktion verbietet
        /// </summary>
        private static bool Erlaubt(IPAddress in_IPAdresse, Authentifizierung in_Authentifizierung, bool[] in_b_Rechte, int in_i32_Recht, bool in_b_NichtWährendDerAufzeichnung)
        {
            if (!in_b_Rechte[in_i32_Recht])
                Senden(in_IPAdresse, in_Authentifizierung, NetzwerkKommandos.SystemEinstellungsRechteVorhanden, in_b_Rechte.Cast<object>().ToArray());
            else if (in_b_NichtWährendDerAufzeichnung && priv_b_AufzeichnungLäuft)
                Senden(in_IPAdresse, in_Authentifizierung, NetzwerkKommandos.AktionWährendAufzeichnungNichtMöglich, null);
            else
                return true;
            return false;
        }

        /// <summary>
        /// Schickt einer angemeldeten Anzeige die Datenbank, das System mit Schnittstellen, Modulen,
        /// Kanälen, Schaltmodulen und virtuellen Kanälen und den Stand der Aufzeichnung
        /// </summary>
        private static void SystemSenden(IPAddress in_IPAdresse, Authentifizierung in_Authentifizierung)
        {
            Senden(in_IPAdresse, in_Authentifizierung, NetzwerkKommandos.DatenbankSoftwareStarted, new object[] {
                typeof(Datensammler).Assembly.GetName().Version.ToString(), priv_i32_DatenbankPort, priv_DatenbankAdresse, cstr_Datenbank, priv_str_MACAdresse });
            foreach (Bus i_Bus in priv_Busse)
                Senden(in_IPAdresse, in_Authentifizierung, NetzwerkKommandos.SchnittstelleGefunden, i_Bus.Schnittstelle);
            foreach (VirtuellerKanal i_Virtuell in priv_Computer.VirtuelleKanäle.ToList())
                Senden(in_IPAdresse, in_Authentifizierung, NetzwerkKommandos.VirtuellenKanalHinzufügen, i_Virtuell);
            Senden(in_IPAdresse, in_Authentifizierung, priv_b_AufzeichnungLäuft ? NetzwerkKommandos.AufzeichnungGestartet : NetzwerkKommandos.AufzeichnungGestoppt, priv_b_AufzeichnungLäuft);
            Senden(in_IPAdresse, in_Authentifizierung, NetzwerkKommandos.DatensammlerSoftwareIstBereit, null);
        }

        /// <summary>
        /// Eine Suche am Bus, in einem eigenen Thread; die Anzeigen bekommen die leere Schnittstelle und
        /// danach, was das Plug-in findet
        /// </summary>
        private static void SucheStarten(Bus in_Bus, bool in_b_Einrichten)
        {
            new Thread(() => BusDurchsuchen(in_Bus, in_b_Einrichten)) { IsBackground = true }.Start();
        }

        private static Bus BusZu(Schnittstelle in_Schnittstelle)
        {
            return priv_Busse.FirstOrDefault(b => in_Schnittstelle != null && b.Schnittstelle.SchnittstellenName == in_Schnittstelle.SchnittstellenName);
        }

        private static VirtuellerKanal VirtuellerKanalZu(Kanal in_Kanal)
        {
            return priv_Computer.VirtuelleKanäle.FirstOrDefault(v => v.GUID == (in_Kanal as VirtuellerKanal)?.GUID);
        }

        /// <summary>
        /// Verbindet die Schaltfunktionen eines Schaltmoduls mit der Datenbank, aus der sie die Kanäle lesen
        /// </summary>
        private static void SchaltFunktionenVerbinden(SchaltModul in_SchaltModul)
        {
            foreach (SchaltModul.SchaltAusgang i_Ausgang in in_SchaltModul.SchaltAusgänge)
            {
                iSchaltFunktion i_Funktion = i_Ausgang.ZugewieseneSchaltFunktion as iSchaltFunktion;
                if (i_Funktion != null)
                    i_Funktion.DatenbankVerbindung = priv_DatenbankDienst;
            }
        }

        /// <summary>
        /// Ein gefundenes Schaltmodul bekommt die Schaltfunktionen, die zuletzt für es gespeichert wurden
        /// </summary>
        private static void SchaltModulGefunden(Bus in_Bus, SchaltModul in_SchaltModul)
        {
            if (priv_DatenbankAdmin != null)
            {
                DateTime dt_Zeit;
                string str_Konfiguration;
                priv_DatenbankAdmin.NeueTabelleAnlegen(Tabelle(in_SchaltModul.SerienNummer.Value, 1, "Messdaten"),
                    new[] { "Zeit", "Messwert", "FehlerCode", "StatusCode", "MAC-Adresse", "Kommentar" },
                    new[] { typeof(double), typeof(double), typeof(long), typeof(long), typeof(string), typeof(string) }, null, false);
                priv_DatenbankDienst.LetzteSchaltModulKonfigurationLesen(cstr_Dienst, cstr_DienstPasswort, priv_str_MACAdresse, in_SchaltModul.SerienNummer.Value, out dt_Zeit, out str_Konfiguration);
                if (!string.IsNullOrEmpty(str_Konfiguration))
                    in_SchaltModul.SchaltAusgängeDeSerialisieren(str_Konfiguration);
                SchaltFunktionenVerbinden(in_SchaltModul);
            }
            lock (priv_Busse)
                in_Bus.Schnittstelle.ModulHinzufügen(in_SchaltModul);
            AnAlleSenden(NetzwerkKommandos.SchaltmodulHinzufügen, new object[] { in_Bus.Schnittstelle.SchnittstellenName, in_SchaltModul });
        }

        /// <summary>
        /// Führt ein Kommando einer Anzeige aus. Jedes Kommando trägt die Anmeldung des Benutzers; ist sie
        /// ungültig, bekommt die Anzeige das Ergebnis der Prüfung und trennt sich.
        /// </summary>
        private static void KommandoAusführen(IPAddress in_IPAdresse, NetzwerkObjekt in_Objekt)
        {
            try
            {
                Authentifizierung i_Auth = in_Objekt.Authentifizierung;
                object o_Nutz = in_Objekt.NutzObjekt;
                bool[] b_Rechte;
                long i64_Benutzer = BenutzerPrüfen(i_Auth, out b_Rechte);
                bool b_Angemeldet;
                lock (priv_Angemeldet)
                    b_Angemeldet = priv_Angemeldet.Contains(in_IPAdresse);
                Console.WriteLine("{0:HH:mm:ss} Anzeige {1}: {2} von {3} ({4})", DateTime.Now, in_IPAdresse, in_Objekt.Kommando, i_Auth?.BenutzerName, i64_Benutzer);
                if (i64_Benutzer < 0 || (!b_Angemeldet && in_Objekt.Kommando == NetzwerkKommandos.GetSchnittstellen))
                {
                    Senden(in_IPAdresse, i_Auth, NetzwerkKommandos.AuthentifizierungsErgebnis, new object[] { i64_Benutzer, b_Rechte[Initialisieren], b_Rechte[Einstellungen], b_Rechte[Aufzeichnung] });
                    return;
                }
                Bus i_Bus = BusZu(o_Nutz as Schnittstelle);
                switch (in_Objekt.Kommando)
                {
                    case NetzwerkKommandos.ClientAuthentifiziert:
                        lock (priv_Angemeldet)
                            if (!priv_Angemeldet.Contains(in_IPAdresse))
                                priv_Angemeldet.Add(in_IPAdresse);
                        SystemSenden(in_IPAdresse, i_Auth);
                        break;

                    case NetzwerkKommandos.GetSchnittstellen:
                        // System einlesen: alle Busse werden neu abgesucht.
                        if (Erlaubt(in_IPAdresse, i_Auth, b_Rechte, Initialisieren, true))
                            foreach (Bus i_Durchsuchen in priv_Busse)
                                SucheStarten(i_Durchsuchen, false);
                        break;

                    case NetzwerkKommandos.GeforderteSchnittstelleLiefern:
                        if (i_Bus != null)
                            Senden(in_IPAdresse, i_Auth, NetzwerkKommandos.SchnittstelleAnzeigeAnzeigen, i_Bus.Schnittstelle);
                        break;

                    case NetzwerkKommandos.ModuleSuchen:
                    case NetzwerkKommandos.ÄnderungenAnDerSchnittstelleVornehmen:
                        if (i_Bus != null && Erlaubt(in_IPAdresse, i_Auth, b_Rechte, Initialisieren, true))
                        {
                            // Die übernommene Einstellung ist der Anschluss; das Plug-in richtet ihn neu ein.
                            bool b_Einrichten = in_Objekt.Kommando == NetzwerkKommandos.ÄnderungenAnDerSchnittstelleVornehmen;
                            if (b_Einrichten)
                            {
                                i_Bus.Schnittstelle.ErweiterteSchnittstellenKonfiguration = ((Schnittstelle)o_Nutz).ErweiterteSchnittstellenKonfiguration;
                                i_Bus.Plugin.SchnittstellenIdentifikation(i_Bus.Schnittstelle.ErweiterteSchnittstellenKonfiguration, Environment.MachineName);
                            }
                            SucheStarten(i_Bus, b_Einrichten);
                        }
                        break;

                    case NetzwerkKommandos.ModuleSucheAbbrechen:
                        if (i_Bus != null && Erlaubt(in_IPAdresse, i_Auth, b_Rechte, Initialisieren, false))
                            i_Bus.Plugin.SucheAbbrechen();
                        break;

                    case NetzwerkKommandos.FreigabeDerAngeschlossenenModule:
                        // Die Module werden freigegeben: die Datenverbindung zur Schnittstelle wird geschlossen,
                        // erst nach einer laufenden Suche, die sie an ihrem Ende wieder öffnet (in einem eigenen
                        // Thread wie die Suche).
                        if (i_Bus != null && Erlaubt(in_IPAdresse, i_Auth, b_Rechte, Initialisieren, true))
                            new Thread(() => { lock (i_Bus) i_Bus.Plugin.VerbindungSchliessen(); }) { IsBackground = true }.Start();
                        break;

                    case NetzwerkKommandos.KanalEinstellungenÄndern:
                        if (Erlaubt(in_IPAdresse, i_Auth, b_Rechte, Einstellungen, false))
                            KanalÄndern((Kanal)o_Nutz);
                        break;

                    case NetzwerkKommandos.SchaltModulKonfigDatenAnfordern:
                    case NetzwerkKommandos.SchaltmodulKonfigurationÄndern:
                    {
                        SchaltModul i_SchaltModul = priv_Busse.SelectMany(b => b.Schnittstelle.SchaltModule).FirstOrDefault(m => m.SerienNummer == ((SchaltModul)o_Nutz).SerienNummer);
                        if (i_SchaltModul == null)
                            break;
                        if (in_Objekt.Kommando == NetzwerkKommandos.SchaltModulKonfigDatenAnfordern)
                            Senden(in_IPAdresse, i_Auth, NetzwerkKommandos.SchaltmodulAnzeigeAnzeigen, i_SchaltModul);
                        else if (Erlaubt(in_IPAdresse, i_Auth, b_Rechte, Einstellungen, false))
                        {
                            // Die Schaltfunktionen der Ausgänge werden übernommen und gespeichert.
                            lock (priv_Busse)
                            {
                                i_SchaltModul.SchaltModulDatenÄndern((SchaltModul)o_Nutz);
                                i_SchaltModul.SchaltModulEinstellungenÄndern((SchaltModul)o_Nutz);
                            }
                            SchaltFunktionenVerbinden(i_SchaltModul);
                            priv_DatenbankDienst?.SchaltModulKonfigurationSpeichern(cstr_Dienst, cstr_DienstPasswort, priv_str_MACAdresse,
                                i_SchaltModul.SerienNummer.Value, DateTime.UtcNow, i_SchaltModul.SchaltAusgängeSerialisieren);
                            AnAlleSenden(NetzwerkKommandos.SchaltmodulKonfigurationsÄnderungenBestätigt, i_SchaltModul);
                        }
                        break;
                    }

                    case NetzwerkKommandos.ServiceKanalHinzufügen:
                        if (Erlaubt(in_IPAdresse, i_Auth, b_Rechte, Einstellungen, false))
                            VirtuellenKanalAnlegen((VirtuellerKanal)o_Nutz);
                        break;

                    case NetzwerkKommandos.Berechnungsvorschrift:
                        if (VirtuellerKanalZu(o_Nutz as Kanal) != null)
                            Senden(in_IPAdresse, i_Auth, NetzwerkKommandos.VirtuellenKanalAnzeigeAnzeigen, VirtuellerKanalZu(o_Nutz as Kanal));
                        break;

                    case NetzwerkKommandos.KommandoÄndernFunktionCodeFragment:
                    case NetzwerkKommandos.KommandoÄndernKonfiguration:
                    {
                        object[] o_Funktion = o_Nutz as object[];
                        VirtuellerKanal i_Neu = (VirtuellerKanal)(o_Funktion != null ? o_Funktion[0] : o_Nutz), i_Virtuell = VirtuellerKanalZu(i_Neu);
                        if (i_Virtuell == null || !Erlaubt(in_IPAdresse, i_Auth, b_Rechte, Einstellungen, false))
                            break;
                        lock (priv_Busse)
                        {
                            if (o_Funktion == null)
                            {
                                i_Virtuell.KanalDatenÄndern(i_Neu);
                                i_Virtuell.KanalEinstellungenÄndern(i_Neu);
                            }
                            else
                            {
                                // Die Formel über die überwachten Kanäle wird neu übersetzt.
                                i_Virtuell.KompilationFreigeben();
                                i_Virtuell.AlleZuÜberwachendenKanäleEntfernen();
                                foreach (Kanal i_Kanal in i_Neu.ZuÜberwachendenKanäle)
                                    i_Virtuell.ZuÜberwachendenKanalHinzufügen(i_Kanal);
                                i_Virtuell.Kompilieren(Convert.ToString(o_Funktion[1]));
                            }
                        }
                        AnAlleSenden(o_Funktion == null ? NetzwerkKommandos.VirtuellenKanalKonfigurationÄnderungenBestätigt : NetzwerkKommandos.VirtuellenKanalFunktionÄnderungenBestätigt, i_Virtuell);
                        break;
                    }

                    case NetzwerkKommandos.AufzeichnungSetzen:
                    case NetzwerkKommandos.AufzeichnungWirdGestoppt:
                        if (Erlaubt(in_IPAdresse, i_Auth, b_Rechte, Aufzeichnung, false))
                        {
                            priv_b_AufzeichnungLäuft = in_Objekt.Kommando == NetzwerkKommandos.AufzeichnungSetzen;
                            AnAlleSenden(priv_b_AufzeichnungLäuft ? NetzwerkKommandos.AufzeichnungGestartet : NetzwerkKommandos.AufzeichnungGestoppt, priv_b_AufzeichnungLäuft);
                        }
                        break;

                    case NetzwerkKommandos.FrageProzesspartnerAufZugriffPortal:
                        Senden(in_IPAdresse, i_Auth, NetzwerkKommandos.KanalÖffneComputerEinstellungen,
                            new object[] { new Computer(priv_Computer.IPAdresse, priv_Computer.MACAdresse), priv_b_AufzeichnungLäuft, DateTime.UtcNow });
                        break;
                }
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(in_Objekt.Kommando.ToString(), typeof(Datensammler), MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Übernimmt Beschreibung, Zykluszeit und Aufzeichnung eines Kanals; geänderte Alarmgrenzen gehen
        /// an den Bus und werden von dort zurückgelesen (WertAngekommen bestätigt sie).
        /// </summary>
        private static void KanalÄndern(Kanal in_Kanal)
        {
            Bus i_Bus;
            Kanal i_Kanal = null;
            lock (priv_Busse)
            {
                i_Bus = priv_Busse.FirstOrDefault(b => b.Kanäle.TryGetValue(Bus.Schlüssel(in_Kanal.SerienNummer.Value, in_Kanal.KanalNummer), out i_Kanal));
                if (i_Bus == null)
                    return;
                i_Kanal.KanalEinstellungenÄndern(in_Kanal);
            }
            TabellenAnlegen(i_Kanal);
            foreach (var i_Grenze in new[] { new { Neu = in_Kanal.AlarmMinWert, Alt = i_Kanal.AlarmMinWert, Typ = WerteTypen.WerteTyp.AlarmMinWert },
                                            new { Neu = in_Kanal.AlarmMaxWert, Alt = i_Kanal.AlarmMaxWert, Typ = WerteTypen.WerteTyp.AlarmMaxWert } })
            {
                if (i_Grenze.Neu != null && i_Grenze.Neu != i_Grenze.Alt)
                {
                    i_Bus.Plugin.WertSetzen(i_Kanal.SerienNummer.Value, i_Kanal.KanalNummer, i_Grenze.Typ, i_Grenze.Neu.Value);
                    i_Bus.Plugin.WertAnfordern(i_Kanal.SerienNummer.Value, i_Kanal.KanalNummer, i_Grenze.Typ, null);
                }
            }
            AnAlleSenden(NetzwerkKommandos.KanalKonfigurationsÄnderungenBestätigt, i_Kanal);
        }

        /// <summary>
        /// Legt einen neuen virtuellen Kanal an; der Datensammler numeriert sie unter der Seriennummer 0.
        /// Seine berechneten Werte werden wie Messwerte aufgezeichnet.
        /// </summary>
        private static void VirtuellenKanalAnlegen(VirtuellerKanal in_VirtuellerKanal)
        {
            VirtuellerKanal i_Virtuell;
            lock (priv_Busse)
            {
                i_Virtuell = new VirtuellerKanal(in_VirtuellerKanal.BeschreibungName, in_VirtuellerKanal.GUID, 0, (short)(priv_Computer.VirtuelleKanäle.Count + 1));
                priv_Computer.VirtuellenKanalHinzufügen(i_Virtuell);
            }
            i_Virtuell.evh_BerechneterWertHatSichGeändert += (s, e) =>
            {
                object[] o_Wert = (object[])s;
                if (priv_b_AufzeichnungLäuft && i_Virtuell.VerwendeKanalInAufzeichnung != false)
                    MesswertSchreiben(0, i_Virtuell.KanalNummer, (DateTime)o_Wert[0], o_Wert[1], 0, Convert.ToInt64(i_Virtuell.StatusCode ?? 0));
            };
            TabellenAnlegen(i_Virtuell);
            AnAlleSenden(NetzwerkKommandos.VirtuellenKanalHinzufügen, i_Virtuell);
        }

        #endregion
    }
}
