/*
 * Stellvertreter für den Datensammler-Dienst, mit dem sich 018 (DrareRel) verbindet: ein
 * Konsolenprogramm, das die Kommunikations-Plug-ins betreibt, ausgibt, was sie finden und melden,
 * ihre Messwerte über das Datenbank-Plug-in in PostgreSQL schreibt und über das Netzwerk-Plug-in
 * die Kommandos von 018 beantwortet (Datensammler.Netzwerk.cs).
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using DatenbankVerbindungShared;
using KommunikationShared;
using NetzwerkVerbindungShared;
using SchaltFunktionShared;
using WerteTypen;
using static KanalBeschreibung.KanalBeschreibung;

namespace Datensammler
{
    /// <summary>
    /// Lädt die Plug-ins aus dem Ordner Plugins, lässt jedes Kommunikations-Plug-in seinen Bus selbst
    /// einrichten, fordert die Anzeigewerte aller gefundenen Kanäle in ihrer Zykluszeit an und schreibt
    /// sie, solange die Aufzeichnung läuft, in die Messdaten-Tabellen der Datenbank.
    /// </summary>
    public static partial class Datensammler
    {
        #region Einstellungen

        // Die Rollen aus PostgreSQL/schema/BelreDorDB.sql: der Administrator legt die Tabellen an,
        // der Datensammler-Dienst schreibt hinein.
        private const string cstr_Admin = "ECtrl_Admin", cstr_AdminPasswort = "TheAdminPassword";
        private const string cstr_Dienst = "ECtrl_DaSaDi", cstr_DienstPasswort = "TheServicePassword";
        private const string cstr_Datenbank = "BelreDorDB";

        private static string[] priv_str_Argumente = new string[0];

        /// <summary>
        /// Eine Einstellung aus dem Argument Name=Wert, sonst aus der Umgebungsvariablen (DatenbankAdresse
        /// wird DATENBANK_ADRESSE), sonst aus der App.config, sonst die Vorgabe.
        /// </summary>
        private static string Einstellung(string in_str_Name, string in_str_Vorgabe)
        {
            string str_Argument = priv_str_Argumente.FirstOrDefault(a => a.StartsWith(in_str_Name + "=", StringComparison.OrdinalIgnoreCase));
            if (str_Argument != null)
                return str_Argument.Substring(in_str_Name.Length + 1);
            string str_Umgebung = Environment.GetEnvironmentVariable(
                string.Concat(in_str_Name.Select((c, i) => i > 0 && char.IsUpper(c) ? "_" + c : c.ToString())).ToUpperInvariant());
            return str_Umgebung ?? ConfigurationManager.AppSettings[in_str_Name] ?? in_str_Vorgabe;
        }

        #endregion

        #region Bus

        /// <summary>
        /// Ein Kommunikations-Plug-in mit seiner Schnittstelle im Modell (wie 018 sie zeigt) und den
        /// Kanälen, die es gefunden hat
        /// </summary>
        private sealed class Bus
        {
            public iKommunikation Plugin;
            public Schnittstelle Schnittstelle;
            public int ModuleVorDerSuche;
            public volatile bool SucheLäuft;
            public readonly Dictionary<string, Kanal> Kanäle = new Dictionary<string, Kanal>();
            public readonly ManualResetEvent SucheBeendet = new ManualResetEvent(false);
            public readonly ManualResetEvent ThreadBeendet = new ManualResetEvent(false);

            public static string Schlüssel(decimal in_dec_SerienNummer, short in_i16_KanalNummer)
            {
                return in_dec_SerienNummer + "/" + in_i16_KanalNummer;
            }
        }

        private static readonly object priv_o_Sperre = new object();
        private static readonly List<Bus> priv_Busse = new List<Bus>();
        private static TimeSpan priv_ts_Zyklus;

        private static void Ausgabe(Bus in_Bus, string in_str_Format, params object[] in_o_Werte)
        {
            lock (priv_o_Sperre)
                Console.WriteLine("{0:HH:mm:ss} [{1}] {2}", DateTime.Now, in_Bus.Plugin.BusName(), string.Format(in_str_Format, in_o_Werte));
        }

        /// <summary>
        /// Ein Zustand hat mehrere Namen (die der Plug-ins sind Aliase); ausgegeben wird der zuerst
        /// deklarierte aus 014.
        /// </summary>
        private static string Zustand(Schnittstelle.Status in_Status)
        {
            return typeof(Schnittstelle.Status).GetFields(BindingFlags.Public | BindingFlags.Static).First(f => in_Status.Equals(f.GetValue(null))).Name;
        }

        /// <summary>
        /// Meldet sich an allen Ereignissen des Plug-ins an, gibt aus, was es meldet, führt das Modell
        /// nach und gibt es an die angemeldeten Anzeigen weiter
        /// </summary>
        private static void Anmelden(Bus in_Bus)
        {
            iKommunikation i_Plugin = in_Bus.Plugin;
            i_Plugin.evh_SchnittstelleGefunden += (s, e) => Ausgabe(in_Bus, "Schnittstelle {0}: {1}", e.SchnittstellenBezeichnung, Zustand(e.SchnittstellenStatus));
            i_Plugin.evh_SchnittstellenStatusGeändert += (s, e) =>
            {
                Ausgabe(in_Bus, "Status {0}: {1}", e.SchnittstellenBezeichnung, Zustand(e.SchnittstellenStatus));
                // Während einer Suche aus 018 gilt deren Zustand (BusDurchsuchen).
                if (in_Bus.SucheLäuft)
                    return;
                in_Bus.Schnittstelle.SchnittstellenStatus = e.SchnittstellenStatus;
                AnAlleSenden(NetzwerkKommandos.SchnittstelleStatusGeändert, in_Bus.Schnittstelle);
            };
            i_Plugin.evh_ModulGefunden += (s, e) =>
            {
                Ausgabe(in_Bus, "Modul {0} ({1})", e.Modul.Identifikation, e.Modul.GeräteType);
                ModulGefunden(in_Bus, e.Modul.SerienNummer.Value, e.Modul.GeräteType);
            };
            i_Plugin.evh_SchaltModulGefunden += (s, e) =>
            {
                Ausgabe(in_Bus, "Schaltmodul {0} ({1}), {2} Ausgänge", e.SchaltModul.Identifikation, e.SchaltModul.GeräteType, e.SchaltModul.SchaltAusgänge.Count);
                SchaltModulGefunden(in_Bus, e.SchaltModul);
            };
            i_Plugin.evh_KanalGefunden += (s, e) => KanalGefunden(in_Bus, e.Kanal);
            i_Plugin.evh_ModulSucheBeendet += (s, e) =>
            {
                Ausgabe(in_Bus, "Modulsuche beendet, {0} Kanäle", in_Bus.Kanäle.Count);
                in_Bus.SucheBeendet.Set();
            };
            i_Plugin.evh_MeldungAusgeben += (s, e) =>
            {
                Ausgabe(in_Bus, "Meldung {0} ({1}): {2}", e.MeldungsCode, e.ArtDerMeldung, string.Join(", ", e.Parameter ?? new object[0]));
                AnAlleSenden(NetzwerkKommandos.StatusMeldung, e);
            };
            i_Plugin.evh_StatusAusgeben += (s, e) =>
            {
                Ausgabe(in_Bus, "Statusmeldung {0} ({1})", e.StatusCode, e.ArtDerMeldung);
                AnAlleSenden(NetzwerkKommandos.StatusMeldung, e);
            };
            i_Plugin.evh_WertAngekommen += (s, e) => WertAngekommen(in_Bus, e);
            i_Plugin.evh_AufzeichnungsThreadBeendet += (s, e) =>
            {
                Ausgabe(in_Bus, "Datenverbindung {0} beendet{1}", e.EindeutigeSchnittstellenIdentifikation, e.Exception == null ? "" : ", Fehler: " + e.Exception.Message);
                in_Bus.ThreadBeendet.Set();
            };
        }

        /// <summary>
        /// Das Modul mit dieser Seriennummer aus dem Modell, neu angelegt, wenn es noch fehlt (die
        /// Ereignisse der Plug-ins kommen in beliebiger Reihenfolge an)
        /// </summary>
        private static Modul ModulImModell(Bus in_Bus, decimal in_dec_SerienNummer, string in_str_GeräteType)
        {
            Modul i_Modul = in_Bus.Schnittstelle.Module.FirstOrDefault(m => m.SerienNummer == in_dec_SerienNummer);
            if (i_Modul == null)
                in_Bus.Schnittstelle.ModulHinzufügen(i_Modul = new Modul(in_dec_SerienNummer, in_str_GeräteType));
            return i_Modul;
        }

        private static void ModulGefunden(Bus in_Bus, decimal in_dec_SerienNummer, string in_str_GeräteType)
        {
            Modul i_Modul;
            lock (priv_Busse)
                i_Modul = ModulImModell(in_Bus, in_dec_SerienNummer, in_str_GeräteType);
            // Fortschritt der Suche: gefundene Module gemessen an denen vor der Suche
            double dbl_Fortschritt = Math.Min(100.0, 100.0 * in_Bus.Schnittstelle.Module.Count / Math.Max(1, in_Bus.ModuleVorDerSuche));
            AnAlleSenden(NetzwerkKommandos.ModulGefunden, new object[] { in_Bus.Schnittstelle.SchnittstellenName, i_Modul, dbl_Fortschritt });
        }

        private static void KanalGefunden(Bus in_Bus, Kanal in_Kanal)
        {
            Modul i_Modul;
            lock (priv_Busse)
            {
                in_Bus.Kanäle[Bus.Schlüssel(in_Kanal.SerienNummer.Value, in_Kanal.KanalNummer)] = in_Kanal;
                // Bis 018 sie ändert, gilt für jeden Kanal die Zykluszeit des Datensammlers.
                in_Kanal.ZyklusZeit = priv_ts_Zyklus;
                i_Modul = ModulImModell(in_Bus, in_Kanal.BasisKanal, in_Kanal.GeräteType);
                i_Modul.KanalHinzufügen(in_Kanal);
            }
            Ausgabe(in_Bus, "Kanal {0} K{1}: {2}, Adresse {3}, {4} in {5}, Anzeige {6} bis {7}",
                in_Kanal.Identifikation, in_Kanal.KanalNummer, in_Kanal.BeschreibungName, in_Kanal.BusAdresse,
                Lokalisierung.Lokalisierung.Messarten.GetString(in_Kanal.AnzeigeMessart), Lokalisierung.Lokalisierung.Einheiten.GetString(in_Kanal.AnzeigeEinheit),
                in_Kanal.AnzeigeBereichMinWert, in_Kanal.AnzeigeBereichMaxWert);
            TabellenAnlegen(in_Kanal);
            AnAlleSenden(NetzwerkKommandos.KanalHinzufügen, new object[] { in_Bus.Schnittstelle.SchnittstellenName, i_Modul, in_Kanal });
        }

        private static void WertAngekommen(Bus in_Bus, ÜbertragungEventArgs e)
        {
            Kanal i_Kanal;
            lock (priv_Busse)
            {
                in_Bus.Kanäle.TryGetValue(Bus.Schlüssel(e.SerienNummer, e.KanalNummer), out i_Kanal);
                if (i_Kanal != null && e.Lesen)
                {
                    i_Kanal.WertSetzen(e.WerteTyp, e.Zeitpunkt, e.Wert, e.FehlerCode, true);
                    if (e.WerteTyp == WerteTyp.AnzeigeAktuellerWert)
                        i_Kanal.WertSetzen(WerteTyp.StatusCode, e.Zeitpunkt, e.StatusCode, 0, true);
                }
            }
            string str_Einheit = i_Kanal == null ? "" : Lokalisierung.Lokalisierung.Einheiten.GetString(i_Kanal.AnzeigeEinheit);
            Ausgabe(in_Bus, "{0} K{1} {2} {3}: {4}{5}", e.Identifikation, e.KanalNummer, i_Kanal?.BeschreibungName, e.WerteTyp,
                e.Wert == null ? "Fehler " + e.FehlerCode : string.Format("{0} {1}", e.Wert, str_Einheit),
                e.StatusCode == 0 ? "" : ", " + Lokalisierung.Lokalisierung.SystemStatus.GetText(e.StatusCode));
            if (i_Kanal == null || !e.Lesen)
                return;
            if (e.WerteTyp == WerteTyp.AnzeigeAktuellerWert)
            {
                if (priv_b_AufzeichnungLäuft && i_Kanal.VerwendeKanalInAufzeichnung != false)
                    MesswertSchreiben(e.SerienNummer, e.KanalNummer, e.Zeitpunkt, e.Wert, e.FehlerCode, e.StatusCode);
                lock (priv_Busse)
                    foreach (VirtuellerKanal i_Virtuell in priv_Computer.VirtuelleKanäle)
                        i_Virtuell.ZuÜberwachendeKanäleUpdaten(i_Kanal);
            }
            else if (e.WerteTyp == WerteTyp.AlarmMinWert || e.WerteTyp == WerteTyp.AlarmMaxWert)
            {
                // Die am Bus zurückgelesene Alarmgrenze bestätigt die Änderung aus 018.
                EigenschaftenSchreiben(i_Kanal);
                AnAlleSenden(NetzwerkKommandos.KanalKonfigurationsÄnderungenBestätigt, i_Kanal);
            }
        }

        /// <summary>
        /// Wertet die Schaltfunktionen aus, die 018 den Ausgängen der Schaltmodule zugewiesen hat, und
        /// setzt einen Ausgang, dessen Zustand sich geändert hat, über das Plug-in am Bus.
        /// </summary>
        private static void SchaltFunktionenAuswerten()
        {
            foreach (Bus i_Bus in priv_Busse)
            {
                List<SchaltModul> l_SchaltModule;
                lock (priv_Busse)
                    l_SchaltModule = i_Bus.Schnittstelle.SchaltModule.ToList();
                foreach (SchaltModul i_SchaltModul in l_SchaltModule)
                {
                    foreach (SchaltModul.SchaltAusgang i_Ausgang in i_SchaltModul.SchaltAusgänge.ToList())
                    {
                        iSchaltFunktion i_Funktion = i_Ausgang.ZugewieseneSchaltFunktion as iSchaltFunktion;
                        double dbl_Wert;
                        if (i_Funktion != null && i_Funktion.FunktionAuswerten(out dbl_Wert) && i_Funktion.KanalZustandHatSichGeändert())
                        {
                            Ausgabe(i_Bus, "Schaltmodul {0} Ausgang {1}: {2}", i_SchaltModul.Identifikation, i_Ausgang.KanalNummer, dbl_Wert);
                            i_Bus.Plugin.SchaltAusgangSetzen(i_SchaltModul.SerienNummer.Value, i_Ausgang.KanalNummer, WerteTyp.SchaltausgangKanalSetzen, dbl_Wert);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sucht den Bus neu ab: die Datenverbindung wird geschlossen, das Modell der Schnittstelle
        /// geleert, die Plug-ins melden, was sie finden, danach wird die Datenverbindung wieder geöffnet.
        /// Die Anzeigen sehen die Schnittstelle bis zum Ende der Suche im Zustand "Modulsuche läuft".
        /// </summary>
        private static void BusDurchsuchen(Bus in_Bus, bool in_b_Einrichten)
        {
            lock (in_Bus)
            {
                in_Bus.Plugin.VerbindungSchliessen();
                in_Bus.ThreadBeendet.WaitOne(TimeSpan.FromSeconds(10));
                lock (priv_Busse)
                {
                    in_Bus.ModuleVorDerSuche = in_Bus.Schnittstelle.Module.Count;
                    in_Bus.Schnittstelle.AllesLöschen();
                    in_Bus.Kanäle.Clear();
                    in_Bus.SucheLäuft = true;
                    in_Bus.Schnittstelle.SchnittstellenStatus = Schnittstelle.Status.ModulSucheLäuft;
                }
                AnAlleSenden(NetzwerkKommandos.SchnittstelleGefunden, in_Bus.Schnittstelle);
                in_Bus.SucheBeendet.Reset();
                if (in_b_Einrichten)
                    in_Bus.Plugin.AutoKonfiguration(true);
                else
                    in_Bus.Plugin.VorhandeneModuleErmitteln(true);
                if (!in_Bus.SucheBeendet.WaitOne(TimeSpan.FromMinutes(2)))
                    Ausgabe(in_Bus, "Modulsuche nicht beendet");
                // Die Plug-ins melden das Ende, bevor alle Funde gemeldet sind.
                Thread.Sleep(500);
                in_Bus.Schnittstelle.SchnittstellenStatus = Schnittstelle.Status.ModulSucheBeendet;
                in_Bus.SucheLäuft = false;
                AnAlleSenden(NetzwerkKommandos.SchnittstelleModulSucheBeendet, in_Bus.Schnittstelle);
                in_Bus.ThreadBeendet.Reset();
                in_Bus.Plugin.VerbindungÖffnen();
            }
        }

        #endregion

        #region Datenbank

        private static iDatenbankVerbindung priv_DatenbankAdmin, priv_DatenbankDienst;
        private static IPAddress priv_DatenbankAdresse = IPAddress.Loopback;
        private static int priv_i32_DatenbankPort;
        private static string priv_str_MACAdresse;

        private static string Tabelle(decimal in_dec_SerienNummer, short in_i16_KanalNummer, string in_str_Art)
        {
            return string.Format("ID: {0:00000000} CH: {1:0000} {2}", in_dec_SerienNummer, in_i16_KanalNummer, in_str_Art);
        }

        /// <summary>
        /// Verbindet sich als Administrator und als Datensammler-Dienst; ohne Datenbank werden die Werte
        /// nur ausgegeben.
        /// </summary>
        private static void DatenbankVerbinden(Type in_DatenbankPlugin)
        {
            try
            {
                string str_Adresse = Einstellung("DatenbankAdresse", "127.0.0.1");
                priv_i32_DatenbankPort = int.Parse(Einstellung("DatenbankPort", "5432"));
                if (!IPAddress.TryParse(str_Adresse, out priv_DatenbankAdresse))
                    priv_DatenbankAdresse = Dns.GetHostAddresses(str_Adresse)[0];
                iDatenbankVerbindung i_Admin = (iDatenbankVerbindung)Activator.CreateInstance(in_DatenbankPlugin);
                iDatenbankVerbindung i_Dienst = (iDatenbankVerbindung)Activator.CreateInstance(in_DatenbankPlugin);
                DatenBankStatus e_Admin = i_Admin.DatenbankVerbindung(priv_DatenbankAdresse, priv_i32_DatenbankPort, cstr_Datenbank, cstr_Admin, cstr_AdminPasswort);
                DatenBankStatus e_Dienst = i_Dienst.DatenbankVerbindung(priv_DatenbankAdresse, priv_i32_DatenbankPort, cstr_Datenbank, cstr_Dienst, cstr_DienstPasswort);
                Console.WriteLine("Datenbank {0} auf {1}:{2}: {3}", cstr_Datenbank, priv_DatenbankAdresse, priv_i32_DatenbankPort, e_Dienst);
                if (e_Admin == DatenBankStatus.Verbunden && e_Dienst == DatenBankStatus.Verbunden)
                {
                    priv_DatenbankAdmin = i_Admin;
                    priv_DatenbankDienst = i_Dienst;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Keine Datenbank: {0}", ex.Message);
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, typeof(Datensammler), MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Legt die Tabellen eines Kanals an (Messdaten, ModulBeschreibung und Eigenschaften), wie sie die
        /// Anzeigen lesen, und schreibt seine Beschreibung, Zykluszeit, Aufzeichnung und Eigenschaften hinein
        /// </summary>
        private static void TabellenAnlegen(Kanal in_Kanal)
        {
            if (priv_DatenbankAdmin == null)
                return;
            try
            {
                decimal dec_Serie = in_Kanal.SerienNummer.Value;
                priv_DatenbankAdmin.NeueTabelleAnlegen(Tabelle(dec_Serie, in_Kanal.KanalNummer, "Messdaten"),
                    new[] { "Zeit", "Messwert", "FehlerCode", "StatusCode", "MAC-Adresse", "Kommentar" },
                    new[] { typeof(double), typeof(double), typeof(long), typeof(long), typeof(string), typeof(string) }, null, false);
                string str_Beschreibung = Tabelle(dec_Serie, in_Kanal.KanalNummer, "ModulBeschreibung");
                priv_DatenbankAdmin.NeueTabelleAnlegen(str_Beschreibung,
                    new[] { "Zeit", "BeschreibungName", "BeschreibungText", "VerwendeKanalInAufzeichnung", "ZyklusZeit" },
                    new[] { typeof(double), typeof(string), typeof(string), typeof(bool), typeof(long) }, null, false);
                priv_DatenbankDienst.DatenbankDataWriterBefehlAusführen(cstr_Dienst, cstr_DienstPasswort,
                    new object[] { DateTime.UtcNow.ToOADate(), in_Kanal.BeschreibungName ?? "", in_Kanal.BeschreibungText ?? "",
                        in_Kanal.VerwendeKanalInAufzeichnung ?? true, in_Kanal.ZyklusZeit.Ticks },
                    "INSERT INTO \"" + str_Beschreibung + "\" VALUES(@p0, @p1, @p2, @p3, @p4)");
                priv_DatenbankAdmin.NeueTabelleAnlegen(Tabelle(dec_Serie, in_Kanal.KanalNummer, "Eigenschaften"),
                    new[] { "Zeit", "Name", "AlarmMin", "AlarmMax", "AlarmVerzögerung", "Überwachung", "AnzeigeMin", "AnzeigeMax", "ZahlenFormat",
                        "Einheit", "Messart", "MessbereichMin", "MessbereichMax", "ZyklusZeit", "Kommentar" },
                    new[] { typeof(double), typeof(string), typeof(double), typeof(double), typeof(long), typeof(long), typeof(double), typeof(double), typeof(string),
                        typeof(long), typeof(long), typeof(double), typeof(double), typeof(long), typeof(string) }, null, false);
                EigenschaftenSchreiben(in_Kanal);
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, typeof(Datensammler), MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Schreibt die Eigenschaften eines Kanals als neue Zeile in seine Eigenschaften-Tabelle; die
        /// TabellenAnsicht (023) liest daraus Alarmgrenzen, Einheit und Messart.
        /// </summary>
        private static void EigenschaftenSchreiben(Kanal in_Kanal)
        {
            if (priv_DatenbankDienst == null)
                return;
            try
            {
                priv_DatenbankDienst.DatenbankDataWriterBefehlAusführen(cstr_Dienst, cstr_DienstPasswort,
                    new object[] { DateTime.UtcNow.ToOADate(), in_Kanal.BeschreibungName ?? "", in_Kanal.AlarmMinWert, in_Kanal.AlarmMaxWert,
                        (long?)in_Kanal.AlarmVerzögerung, 0L, in_Kanal.AnzeigeBereichMinWert, in_Kanal.AnzeigeBereichMaxWert, in_Kanal.ZahlenFormat,
                        (long?)in_Kanal.AnzeigeEinheit, (long?)in_Kanal.AnzeigeMessart, in_Kanal.MessBereichMinWert, in_Kanal.MessBereichMaxWert,
                        in_Kanal.ZyklusZeit.Ticks, in_Kanal.BeschreibungText },
                    "INSERT INTO \"" + Tabelle(in_Kanal.SerienNummer.Value, in_Kanal.KanalNummer, "Eigenschaften") +
                    "\" VALUES(@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14)");
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, typeof(Datensammler), MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Schreibt einen Anzeigewert als Zeile in die Messdaten-Tabelle seines Kanals
        /// </summary>
        private static void MesswertSchreiben(decimal in_dec_SerienNummer, short in_i16_KanalNummer, DateTime in_dt_Zeitpunkt, object in_o_Wert, long in_i64_FehlerCode, long in_i64_StatusCode)
        {
            if (priv_DatenbankDienst == null)
                return;
            try
            {
                priv_DatenbankDienst.DatenbankDataWriterBefehlAusführen(cstr_Dienst, cstr_DienstPasswort,
                    new object[] { in_dt_Zeitpunkt.ToOADate(), in_o_Wert == null ? 0.0 : Convert.ToDouble(in_o_Wert), in_i64_FehlerCode, in_i64_StatusCode, priv_str_MACAdresse, null },
                    "INSERT INTO \"" + Tabelle(in_dec_SerienNummer, in_i16_KanalNummer, "Messdaten") + "\" VALUES(@p0, @p1, @p2, @p3, @p4, @p5)");
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, typeof(Datensammler), MethodBase.GetCurrentMethod(), ex);
            }
        }

        #endregion

        #region Start und Ende

        private static readonly ManualResetEvent priv_Ende = new ManualResetEvent(false);
        private static Thread priv_Zyklus;

        /// <summary>
        /// Lädt die Plug-ins, verbindet die Datenbank, lässt jeden Bus absuchen, öffnet die
        /// Datenverbindungen, wartet auf Anzeigen und startet die zyklische Abfrage
        /// </summary>
        public static void Starten(string[] args)
        {
            priv_str_Argumente = args;
            priv_ts_Zyklus = TimeSpan.FromMilliseconds(int.Parse(Einstellung("Zykluszeit", "2000")));
            priv_str_MACAdresse = NetzwerkInformationen.MACAdresseDesComputersBestimmen();
            priv_Computer = new Computer(NetzwerkInformationen.IPAdresseDesComputersBestimmen(), priv_str_MACAdresse);

            // Die Plug-ins werden wie in 018 an ihrer Schnittstelle erkannt.
            Type i_DatenbankPlugin = null;
            string str_Plugins = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugins");
            foreach (string str_Datei in Directory.GetFiles(str_Plugins, "*.dll"))
            {
                foreach (Type i_Typ in Assembly.LoadFile(str_Datei).GetTypes().Where(t => t.IsClass && !t.IsAbstract))
                {
                    if (i_Typ.GetInterface(typeof(iKommunikation).Name) == typeof(iKommunikation))
                        priv_Busse.Add(new Bus { Plugin = (iKommunikation)Activator.CreateInstance(i_Typ) });
                    else if (i_Typ.GetInterface(typeof(iDatenbankVerbindung).Name) == typeof(iDatenbankVerbindung))
                        i_DatenbankPlugin = i_Typ;
                    else if (i_Typ.GetInterface(typeof(iNetzwerkVerbindung).Name) == typeof(iNetzwerkVerbindung))
                        priv_Netzwerk = (iNetzwerkVerbindung)Activator.CreateInstance(i_Typ);
                }
            }
            Console.WriteLine("Plug-ins aus {0}: {1}{2}", str_Plugins, string.Join(", ", priv_Busse.Select(b => b.Plugin.GetType().FullName)),
                i_DatenbankPlugin == null ? "" : ", " + i_DatenbankPlugin.FullName);
            if (i_DatenbankPlugin != null)
                DatenbankVerbinden(i_DatenbankPlugin);

            // Jeder Bus sucht an der Schnittstelle selbst nach Pegelwandler, Modulen und Kanälen. Beide
            // Plug-ins teilen sich den Anschluss; im Modell heißt die Schnittstelle darum nach ihrem Bus.
            string str_Schnittstelle = Einstellung("Schnittstelle", "COM1");
            foreach (Bus i_Bus in priv_Busse)
            {
                i_Bus.Schnittstelle = new Schnittstelle(str_Schnittstelle + " " + i_Bus.Plugin.BusName(), i_Bus.Plugin.GetType(), null);
                i_Bus.Schnittstelle.PluginType = i_Bus.Plugin.GetType();
                i_Bus.Schnittstelle.ErweiterteSchnittstellenKonfiguration = str_Schnittstelle;
                priv_Computer.SchnittstelleHinzufügen(i_Bus.Schnittstelle);
                Anmelden(i_Bus);
                i_Bus.Plugin.SchnittstellenIdentifikation(str_Schnittstelle, Environment.MachineName);
                i_Bus.Plugin.VerfügbareSchnittstellenAuflisten();
                i_Bus.Plugin.AutoKonfiguration(true);
            }
            foreach (Bus i_Bus in priv_Busse)
            {
                if (!i_Bus.SucheBeendet.WaitOne(TimeSpan.FromMinutes(2)))
                    Ausgabe(i_Bus, "Modulsuche nicht beendet");
                i_Bus.Plugin.VerbindungÖffnen();
            }
            NetzwerkÖffnen();

            // Die Anzeigewerte der Kanäle in ihrer Zykluszeit anfordern; sie kommen über
            // evh_WertAngekommen zurück. Im Takt des Datensammlers werden die Schaltfunktionen ausgewertet.
            priv_Zyklus = new Thread(() =>
            {
                DateTime dt_Auswertung = DateTime.UtcNow;
                while (!priv_Ende.WaitOne(100))
                {
                    foreach (Bus i_Bus in priv_Busse)
                    {
                        List<Kanal> l_Kanäle;
                        lock (priv_Busse)
                            l_Kanäle = i_Bus.Kanäle.Values.Where(k => k.ZyklusZeitAbgelaufen).ToList();
                        foreach (Kanal i_Kanal in l_Kanäle)
                        {
                            i_Kanal.ZyklusZeitTimerZurücksetzen();
                            i_Bus.Plugin.WertAnfordern(i_Kanal.SerienNummer.Value, i_Kanal.KanalNummer, WerteTyp.AnzeigeAktuellerWert, null);
                        }
                    }
                    if (DateTime.UtcNow - dt_Auswertung >= priv_ts_Zyklus)
                    {
                        dt_Auswertung = DateTime.UtcNow;
                        SchaltFunktionenAuswerten();
                    }
                }
            }) { IsBackground = true };
            priv_Zyklus.Start();
        }

        /// <summary>
        /// Beendet die zyklische Abfrage, trennt die Anzeigen und schließt die Datenverbindungen
        /// </summary>
        public static void Beenden()
        {
            priv_Ende.Set();
            priv_Zyklus?.Join();
            priv_Netzwerk?.VerbindungSchliessen();
            // Eine laufende Suche am Bus endet erst, dann wird seine Datenverbindung geschlossen.
            foreach (Bus i_Bus in priv_Busse)
            {
                lock (i_Bus)
                {
                    i_Bus.Plugin.VerbindungSchliessen();
                    i_Bus.ThreadBeendet.WaitOne(TimeSpan.FromSeconds(10));
                }
            }
        }

        public static int Main(string[] args)
        {
            ManualResetEvent i_Beenden = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; i_Beenden.Set(); };
            Starten(args);
            // Zyklen (0 = bis Strg+C) zählen in der Zykluszeit des Datensammlers.
            int i32_Zyklen = int.Parse(Einstellung("Zyklen", "0"));
            if (i32_Zyklen > 0)
                i_Beenden.WaitOne(TimeSpan.FromTicks(priv_ts_Zyklus.Ticks * i32_Zyklen));
            else
                i_Beenden.WaitOne();
            Beenden();
            return 0;
        }

        #endregion
    }
}
