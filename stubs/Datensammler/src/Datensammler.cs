/*
 * Stellvertreter für den Datensammler-Dienst, mit dem sich 018 (DrareRel) verbindet. Hier die erste
 * Hälfte: ein Konsolenprogramm, das die Kommunikations-Plug-ins betreibt, ausgibt, was sie finden und
 * melden, und ihre Messwerte über das Datenbank-Plug-in in PostgreSQL schreibt.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Threading;
using DatenbankVerbindungShared;
using KommunikationShared;
using WerteTypen;
using static KanalBeschreibung.KanalBeschreibung;

namespace Datensammler
{
    /// <summary>
    /// Lädt die Plug-ins aus dem Ordner Plugins, lässt jedes Kommunikations-Plug-in seinen Bus selbst
    /// einrichten, fordert zyklisch die Anzeigewerte aller gefundenen Kanäle an und schreibt sie in die
    /// Messdaten-Tabellen der Datenbank.
    /// </summary>
    public static class Datensammler
    {
        #region Einstellungen

        // Die Rollen aus 019_PostgreSQL/schema/BelreDorDB.sql: der Administrator legt die Tabellen an,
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
        /// Ein Kommunikations-Plug-in mit den Kanälen, die es gefunden hat
        /// </summary>
        private sealed class Bus
        {
            public iKommunikation Plugin;
            public readonly Dictionary<string, Kanal> Kanäle = new Dictionary<string, Kanal>();
            public readonly ManualResetEvent SucheBeendet = new ManualResetEvent(false);
            public readonly ManualResetEvent ThreadBeendet = new ManualResetEvent(false);

            public static string Schlüssel(decimal in_dec_SerienNummer, short in_i16_KanalNummer)
            {
                return in_dec_SerienNummer + "/" + in_i16_KanalNummer;
            }
        }

        private static readonly object priv_o_Sperre = new object();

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
        /// Meldet sich an allen Ereignissen des Plug-ins an und gibt aus, was es meldet
        /// </summary>
        private static void Anmelden(Bus in_Bus)
        {
            iKommunikation i_Plugin = in_Bus.Plugin;
            i_Plugin.evh_SchnittstelleGefunden += (s, e) => Ausgabe(in_Bus, "Schnittstelle {0}: {1}", e.SchnittstellenBezeichnung, Zustand(e.SchnittstellenStatus));
            i_Plugin.evh_SchnittstellenStatusGeändert += (s, e) => Ausgabe(in_Bus, "Status {0}: {1}", e.SchnittstellenBezeichnung, Zustand(e.SchnittstellenStatus));
            i_Plugin.evh_ModulGefunden += (s, e) => Ausgabe(in_Bus, "Modul {0} ({1})", e.Modul.Identifikation, e.Modul.GeräteType);
            i_Plugin.evh_SchaltModulGefunden += (s, e) => Ausgabe(in_Bus, "Schaltmodul {0} ({1}), {2} Ausgänge", e.SchaltModul.Identifikation, e.SchaltModul.GeräteType, e.SchaltModul.SchaltAusgänge.Count);
            i_Plugin.evh_KanalGefunden += (s, e) => KanalGefunden(in_Bus, e.Kanal);
            i_Plugin.evh_ModulSucheBeendet += (s, e) =>
            {
                Ausgabe(in_Bus, "Modulsuche beendet, {0} Kanäle", in_Bus.Kanäle.Count);
                in_Bus.SucheBeendet.Set();
            };
            i_Plugin.evh_MeldungAusgeben += (s, e) => Ausgabe(in_Bus, "Meldung {0} ({1}): {2}", e.MeldungsCode, e.ArtDerMeldung, string.Join(", ", e.Parameter ?? new object[0]));
            i_Plugin.evh_StatusAusgeben += (s, e) => Ausgabe(in_Bus, "Statusmeldung {0} ({1})", e.StatusCode, e.ArtDerMeldung);
            i_Plugin.evh_WertAngekommen += (s, e) => WertAngekommen(in_Bus, e);
            i_Plugin.evh_AufzeichnungsThreadBeendet += (s, e) =>
            {
                Ausgabe(in_Bus, "Datenverbindung {0} beendet{1}", e.EindeutigeSchnittstellenIdentifikation, e.Exception == null ? "" : ", Fehler: " + e.Exception.Message);
                in_Bus.ThreadBeendet.Set();
            };
        }

        private static void KanalGefunden(Bus in_Bus, Kanal in_Kanal)
        {
            lock (in_Bus.Kanäle)
                in_Bus.Kanäle[Bus.Schlüssel(in_Kanal.SerienNummer.Value, in_Kanal.KanalNummer)] = in_Kanal;
            Ausgabe(in_Bus, "Kanal {0} K{1}: {2}, Adresse {3}, {4} in {5}, Anzeige {6} bis {7}",
                in_Kanal.Identifikation, in_Kanal.KanalNummer, in_Kanal.BeschreibungName, in_Kanal.BusAdresse,
                Lokalisierung.Lokalisierung.Messarten.GetString(in_Kanal.AnzeigeMessart), Lokalisierung.Lokalisierung.Einheiten.GetString(in_Kanal.AnzeigeEinheit),
                in_Kanal.AnzeigeBereichMinWert, in_Kanal.AnzeigeBereichMaxWert);
            TabellenAnlegen(in_Kanal);
        }

        private static void WertAngekommen(Bus in_Bus, ÜbertragungEventArgs e)
        {
            Kanal i_Kanal;
            lock (in_Bus.Kanäle)
                in_Bus.Kanäle.TryGetValue(Bus.Schlüssel(e.SerienNummer, e.KanalNummer), out i_Kanal);
            string str_Einheit = i_Kanal == null ? "" : Lokalisierung.Lokalisierung.Einheiten.GetString(i_Kanal.AnzeigeEinheit);
            Ausgabe(in_Bus, "{0} K{1} {2} {3}: {4}{5}", e.Identifikation, e.KanalNummer, i_Kanal?.BeschreibungName, e.WerteTyp,
                e.Wert == null ? "Fehler " + e.FehlerCode : string.Format("{0} {1}", e.Wert, str_Einheit),
                e.StatusCode == 0 ? "" : ", " + Lokalisierung.Lokalisierung.SystemStatus.GetText(e.StatusCode));
            if (e.WerteTyp == WerteTyp.AnzeigeAktuellerWert && e.Lesen)
                MesswertSchreiben(e);
        }

        #endregion

        #region Datenbank

        private static iDatenbankVerbindung priv_DatenbankAdmin, priv_DatenbankDienst;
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
                int i32_Port = int.Parse(Einstellung("DatenbankPort", "5432"));
                IPAddress i_Adresse;
                if (!IPAddress.TryParse(str_Adresse, out i_Adresse))
                    i_Adresse = Dns.GetHostAddresses(str_Adresse)[0];
                iDatenbankVerbindung i_Admin = (iDatenbankVerbindung)Activator.CreateInstance(in_DatenbankPlugin);
                iDatenbankVerbindung i_Dienst = (iDatenbankVerbindung)Activator.CreateInstance(in_DatenbankPlugin);
                DatenBankStatus e_Admin = i_Admin.DatenbankVerbindung(i_Adresse, i32_Port, cstr_Datenbank, cstr_Admin, cstr_AdminPasswort);
                DatenBankStatus e_Dienst = i_Dienst.DatenbankVerbindung(i_Adresse, i32_Port, cstr_Datenbank, cstr_Dienst, cstr_DienstPasswort);
                Console.WriteLine("Datenbank {0} auf {1}:{2}: {3}", cstr_Datenbank, i_Adresse, i32_Port, e_Dienst);
                if (e_Admin == DatenBankStatus.Verbunden && e_Dienst == DatenBankStatus.Verbunden)
                {
                    priv_DatenbankAdmin = i_Admin;
                    priv_DatenbankDienst = i_Dienst;
                }
                NetworkInterface i_Netz = NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(
                    n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.GetPhysicalAddress().GetAddressBytes().Length == 6);
                priv_str_MACAdresse = i_Netz == null ? "000000000000" : i_Netz.GetPhysicalAddress().ToString();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Keine Datenbank: {0}", ex.Message);
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, typeof(Datensammler), MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Legt die Tabellen eines Kanals an (Messdaten und ModulBeschreibung), wie sie die Anzeigen lesen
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
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, typeof(Datensammler), MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Schreibt einen angekommenen Anzeigewert als Zeile in die Messdaten-Tabelle seines Kanals
        /// </summary>
        private static void MesswertSchreiben(ÜbertragungEventArgs e)
        {
            if (priv_DatenbankDienst == null)
                return;
            try
            {
                priv_DatenbankDienst.DatenbankDataWriterBefehlAusführen(cstr_Dienst, cstr_DienstPasswort,
                    new object[] { e.Zeitpunkt.ToOADate(), e.Wert == null ? 0.0 : Convert.ToDouble(e.Wert), e.FehlerCode, e.StatusCode, priv_str_MACAdresse, null },
                    "INSERT INTO \"" + Tabelle(e.SerienNummer, e.KanalNummer, "Messdaten") + "\" VALUES(@p0, @p1, @p2, @p3, @p4, @p5)");
            }
            catch (Exception ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, typeof(Datensammler), MethodBase.GetCurrentMethod(), ex);
            }
        }

        #endregion

        #region Main

        public static int Main(string[] args)
        {
            priv_str_Argumente = args;
            ManualResetEvent i_Beenden = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; i_Beenden.Set(); };

            // Die Plug-ins werden wie in 018 an ihrer Schnittstelle erkannt.
            List<Bus> l_Busse = new List<Bus>();
            Type i_DatenbankPlugin = null;
            string str_Plugins = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugins");
            foreach (string str_Datei in Directory.GetFiles(str_Plugins, "*.dll"))
            {
                foreach (Type i_Typ in Assembly.LoadFile(str_Datei).GetTypes().Where(t => t.IsClass && !t.IsAbstract))
                {
                    if (i_Typ.GetInterface(typeof(iKommunikation).Name) == typeof(iKommunikation))
                        l_Busse.Add(new Bus { Plugin = (iKommunikation)Activator.CreateInstance(i_Typ) });
                    else if (i_Typ.GetInterface(typeof(iDatenbankVerbindung).Name) == typeof(iDatenbankVerbindung))
                        i_DatenbankPlugin = i_Typ;
                }
            }
            Console.WriteLine("Plug-ins aus {0}: {1}{2}", str_Plugins, string.Join(", ", l_Busse.Select(b => b.Plugin.GetType().FullName)),
                i_DatenbankPlugin == null ? "" : ", " + i_DatenbankPlugin.FullName);
            if (i_DatenbankPlugin != null)
                DatenbankVerbinden(i_DatenbankPlugin);

            // Jeder Bus sucht an der Schnittstelle selbst nach Pegelwandler, Modulen und Kanälen.
            string str_Schnittstelle = Einstellung("Schnittstelle", "COM1");
            foreach (Bus i_Bus in l_Busse)
            {
                Anmelden(i_Bus);
                i_Bus.Plugin.SchnittstellenIdentifikation(str_Schnittstelle, Environment.MachineName);
                i_Bus.Plugin.VerfügbareSchnittstellenAuflisten();
                i_Bus.Plugin.AutoKonfiguration(true);
            }
            foreach (Bus i_Bus in l_Busse)
            {
                if (!i_Bus.SucheBeendet.WaitOne(TimeSpan.FromMinutes(2)))
                    Ausgabe(i_Bus, "Modulsuche nicht beendet");
                i_Bus.Plugin.VerbindungÖffnen();
            }

            // Zyklisch die Anzeigewerte aller Kanäle anfordern; sie kommen über evh_WertAngekommen zurück.
            int i32_Zyklen = int.Parse(Einstellung("Zyklen", "0"));
            TimeSpan ts_Zyklus = TimeSpan.FromMilliseconds(int.Parse(Einstellung("Zykluszeit", "2000")));
            for (int i32_Zyklus = 0; i32_Zyklen <= 0 || i32_Zyklus < i32_Zyklen; i32_Zyklus++)
            {
                foreach (Bus i_Bus in l_Busse)
                {
                    List<Kanal> l_Kanäle;
                    lock (i_Bus.Kanäle)
                        l_Kanäle = i_Bus.Kanäle.Values.ToList();
                    foreach (Kanal i_Kanal in l_Kanäle)
                        i_Bus.Plugin.WertAnfordern(i_Kanal.SerienNummer.Value, i_Kanal.KanalNummer, WerteTyp.AnzeigeAktuellerWert, null);
                }
                if (i_Beenden.WaitOne(ts_Zyklus))
                    break;
            }

            foreach (Bus i_Bus in l_Busse)
            {
                i_Bus.Plugin.VerbindungSchliessen();
                i_Bus.ThreadBeendet.WaitOne(TimeSpan.FromSeconds(10));
            }
            return 0;
        }

        #endregion
    }
}
