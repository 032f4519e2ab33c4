/*
 * Implements iDatenbankVerbindung on PostgreSQL through Npgsql. It checks a login and remembers
 * the server, port and database, sets up roles, a database and a user table, and edits that user
 * table. It also creates tables with fixed grants, reads the newest row of per-device tables and
 * builds a joined time view. Each operation builds a new connection string from the stored target
 * plus the credentials it is given, opens one connection and closes it. Most operations need the
 * address stored by DatenbankVerbindung(IPAddress, ...) or BelreDorBenutzerErstellen; without it
 * they return KeineDatenbankVerbindung or -1. Failures are caught, passed to
 * FehlerBerichtErstattung.Erzeugen and turned into a DatenBankStatus or an integer code.
 */
using DatenbankVerbindungShared;
using FehlerBerichtErstattung;
using Lokalisierung;
using MD5Kryptographie;
using Npgsql;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Reflection;
using System.Text;

namespace PostgreSQL
{
    /// <summary>
    /// Holds one connection target (address, port, database name) and the admin credentials that
    /// table creation runs under. Every other method builds its connection string from these
    /// fields, so they must be set before the user, table and view methods are called. The
    /// connection string field is static, so every instance shares it.
    /// </summary>
    public class PostgreSQL : iDatenbankVerbindung
    {
        /// <summary>
        /// Null until a successful DatenbankVerbindung(IPAddress, ...) or a call of
        /// BelreDorBenutzerErstellen with a non-null address. Most public methods test this field
        /// for null before doing anything.
        /// </summary>
        private IPAddress priv_IPAdresseDesSQLServers;
        /// <summary>
        /// Static, so shared by all instances. Only DatenbankVerbindung(IPAddress, ...) writes it.
        /// It is set to null at the start of each attempt and keeps the built string even when
        /// opening that connection fails.
        /// </summary>
        private static String priv_str_VerbindungsString;
        /// <summary>
        /// Returns the string built by the most recent DatenbankVerbindung(IPAddress, ...) call of
        /// any instance. That string may belong to an attempt that failed, or be null if building
        /// it threw.
        /// </summary>
        public String SQLConnectionString
        {
            get
            {
                return priv_str_VerbindungsString;
            }
        }
        /// <summary>
        /// Credentials that IstDieTabelleBereitsVorhanden and NeueTabelleAnlegen use. A successful
        /// DatenbankVerbindung stores the caller's credentials here, and BelreDorBenutzerErstellen
        /// stores the fixed admin login role. Both fields are null before either has run.
        /// </summary>
        private String priv_str_BelreDorAdminName;
        private String priv_str_BelreDorAdminPassword;
        /// <summary>
        /// -1 means no port has been stored yet. DatenbankVerbindungsName and TextFürReport print
        /// it unchanged.
        /// </summary>
        private Int32 priv_i32_PortNummer = -1;
        private String priv_str_DatenbankName = "";
        /// <summary>
        /// VerbindungsStringErstellen overwrites this on every call. It therefore holds the last
        /// user a connection string was built for, whether or not that login later succeeds.
        /// </summary>
        private String priv_str_LetzterErfolgreichAngemeldeterBenutzer = "";
        private String priv_str_TextFürReport = "";
        private System.Text.ASCIIEncoding priv_ASCIIEncoding = new System.Text.ASCIIEncoding();

        public Int32 SQLPort
        {
            get { return (priv_i32_PortNummer); }
        }
        public IPAddress IPAddress
        {
            get { return (priv_IPAdresseDesSQLServers); }
        }
        public String SQLDatenbank
        {
            get { return (priv_str_DatenbankName); }
        }

        /// <summary>
        /// Fills the localized resource text with the database name, address and port. The literal
        /// "{0}" is passed as a fourth argument, so a fourth placeholder in the resource comes out
        /// as the text {0} and can be filled by a later String.Format. A malformed resource makes
        /// String.Format throw; the error is reported and "" is returned.
        /// </summary>
        public String TextFürReport()
        {
            String l_str_Text = "";
            try
            {
                String l_str = Lokalisierung.Properties.Resources.Labels_VerbundenZuDatenbank_Auf_Als_;
                l_str_Text = String.Format(l_str, priv_str_DatenbankName, priv_IPAdresseDesSQLServers, priv_i32_PortNummer, @"{0}");
            }
            catch (Exception l_ex)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen("", this.GetType(), MethodBase.GetCurrentMethod(), l_ex);
                l_str_Text = "";
            }
            return l_str_Text;
        }

        /// <summary>
        /// Gives "database host:port". Before any connection the name is "", the address is null
        /// (formatted as empty) and the port is -1, so the result is " :-1".
        /// </summary>
        public String DatenbankVerbindungsName()
        {
            return String.Format(@"{0} {1}:{2}", priv_str_DatenbankName, priv_IPAdresseDesSQLServers, priv_i32_PortNummer);
        }

        /// <summary>
        /// Like the next two overloads, this returns UnbekanntesProgrammError without contacting
        /// any server. Only the IPAddress overload below opens a connection.
        /// </summary>
        public DatenBankStatus DatenbankVerbindung(String in_str_FileName)
        {
            return (DatenBankStatus.UnbekanntesProgrammError);
        }
        public DatenBankStatus DatenbankVerbindung(String in_str_FileName, String in_str_BenutzerName, String in_str_MD5Sum_Passwort)
        {
            return (DatenBankStatus.UnbekanntesProgrammError);
        }
        public DatenBankStatus DatenbankVerbindung(String in_str_QualifizierterNameDesSQLServers, Int32 in_i32_PortNummer, String in_str_DatenbankName, String in_str_BenutzerName, String in_str_MD5Sum_Passwort)
        {
            return (DatenBankStatus.UnbekanntesProgrammError);
        }
        /// <summary>
        /// Opens a test connection with a 25 second command timeout. Only after Open succeeds does
        /// it store the address, port, database and credentials; the credentials serve both as the
        /// admin credentials for table creation and as the last user. A null address makes ToString
        /// throw inside the outer try, so the result is UnbekanntesProgrammError. Server-reported
        /// login and missing-database errors are mapped to their own statuses below.
        /// </summary>
        public DatenBankStatus DatenbankVerbindung(IPAddress in_IPAdresseDesSQLServers, Int32 in_i32_PortNummer, String in_str_DatenbankName, String in_str_BenutzerName, String in_str_MD5Sum_Passwort)
        {
            DatenBankStatus l_status = DatenBankStatus.UnbekanntesProgrammError;
            // Cleared first, so a failure while building the string does not leave the string from
            // an earlier attempt in the shared field.
            priv_str_VerbindungsString = null;
            try
            {
                // Every option of the builder is set here. The resulting string, and the stored
                // fields later, are what VerbindungsStringErstellen copies for all further calls.
                NpgsqlConnectionStringBuilder l_csb = new NpgsqlConnectionStringBuilder();
                l_csb.CommandTimeout = 25;
                l_csb.Host = in_IPAdresseDesSQLServers.ToString();
                l_csb.Username = in_str_BenutzerName;
                l_csb.Password = in_str_MD5Sum_Passwort;
                l_csb.Port = in_i32_PortNummer;
                l_csb.Database = in_str_DatenbankName;
                priv_str_VerbindungsString = l_csb.ToString();
                NpgsqlConnection l_con = new NpgsqlConnection(priv_str_VerbindungsString);
                try
                {
                    l_con.Open();
                    // These assignments come after Open, so a failed attempt leaves the previous
                    // target and credentials in place for the other methods. The shared connection
                    // string has already been overwritten by then.
                    priv_i32_PortNummer = in_i32_PortNummer;
                    priv_str_DatenbankName = in_str_DatenbankName;
                    priv_IPAdresseDesSQLServers = in_IPAdresseDesSQLServers;
                    priv_str_BelreDorAdminName = in_str_BenutzerName;
                    priv_str_LetzterErfolgreichAngemeldeterBenutzer = in_str_BenutzerName;
                    priv_str_BelreDorAdminPassword = in_str_MD5Sum_Passwort;
                    // The finally block closes the connection again, which also covers the paths
                    // where Open threw.
                    l_con.Close();
                    l_status = DatenBankStatus.Verbunden;
                }
                catch (NpgsqlException l_e)
                {
                    // The cast yields null for client-side Npgsql errors such as an unreachable
                    // host, so those fall through to the last branch. SQLSTATE 28000 (invalid
                    // authorization) and 28P01 (invalid password) both map to
                    // Unbekannter_DatenBankBenutzer. 3D000 (database does not exist) maps to
                    // KeineNutzerdatenbank.
                    if ((l_e as PostgresException)?.SqlState == "28000")
                    {
                        l_status = DatenBankStatus.Unbekannter_DatenBankBenutzer;
                    }
                    else if ((l_e as PostgresException)?.SqlState == "28P01")
                    {
                        l_status = DatenBankStatus.Unbekannter_DatenBankBenutzer;
                    }
                    else if ((l_e as PostgresException)?.SqlState == "3D000")
                    {
                        l_status = DatenBankStatus.KeineNutzerdatenbank;
                    }
                    else
                    {
                        // Any other Npgsql error is reported and becomes
                        // DatenbankVerbunden_Fehler_BeiDerKommunikation, the same status as a
                        // non-Npgsql exception during Open.
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), l_e);
                        l_status = DatenBankStatus.DatenbankVerbunden_Fehler_BeiDerKommunikation;
                    }
                }
                catch (Exception l_e)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), l_e);
                    l_status = DatenBankStatus.DatenbankVerbunden_Fehler_BeiDerKommunikation;
                }
                finally
                {
                    l_con.Close();
                }
            }
            catch (Exception l_e)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), l_e);
                l_status = DatenBankStatus.UnbekanntesProgrammError;
            }
            return (l_status);
        }
        /// <summary>
        /// Opens one connection to the stored target as the fixed admin login role that
        /// BelreDorBenutzerErstellen creates. Any error reported by the server maps to
        /// Unbekannter_DatenBankBenutzer, not only a class-28 login rejection. A client-side Npgsql
        /// error maps to DatenbankServer_NichtErreichbar. Without a stored address, or when
        /// something throws outside the inner try, the result is KeineDatenbankVerbindung.
        /// </summary>
        public DatenBankStatus DatenbankVerbindungPrüfen(String in_str_BenutzerName, String in_str_MD5Sum_Passwort)
        {
            if (priv_IPAdresseDesSQLServers != null)
            {
                try
                {
                    String l_strVerbindung;
                    VerbindungsStringErstellen("ECtrl_Admin", "TheAdminPassword", out l_strVerbindung);
                    if (l_strVerbindung != null)
                    {
                        NpgsqlConnection l_con = new NpgsqlConnection(l_strVerbindung);
                        try
                        {
                            l_con.Open();
                            l_con.Close();
                            return (DatenBankStatus.Verbunden);
                        }
                        catch (NpgsqlException l_e)
                        {
                            // PostgresException is the Npgsql subtype for errors sent back by the
                            // server. Any server answer counts as a rejected user here; no answer
                            // counts as an unreachable server.
                            if (l_e is PostgresException)
                            {
                                return (DatenBankStatus.Unbekannter_DatenBankBenutzer);
                            }
                            else
                            {
                                return (DatenBankStatus.DatenbankServer_NichtErreichbar);
                            }
                        }
                        catch (Exception l_e)
                        {
                            return (DatenBankStatus.UnbekanntesProgrammError);
                        }
                    }
                }
                catch (Exception l_e)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), l_e);
                }
            }
            return (DatenBankStatus.KeineDatenbankVerbindung);
        }

        /// <summary>
        /// Opens no connection. It only builds a connection string for the given user, and building
        /// it records that user name; the assignment below records the same name again. Without a
        /// stored address nothing happens.
        /// </summary>
        public void AnDatenbankAnmelden(String in_str_BenutzerName, String in_str_Passwort)
        {
            if (priv_IPAdresseDesSQLServers != null)
            {
                try
                {
                    String str_VerbindungsString;
                    VerbindungsStringErstellen(in_str_BenutzerName, in_str_Passwort, out str_VerbindungsString);
                    if (str_VerbindungsString != null)
                    {
                        priv_str_LetzterErfolgreichAngemeldeterBenutzer = in_str_BenutzerName;
                    }
                }
                catch (Exception l_ex)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), l_ex);
                }
            }
        }

        /// <summary>
        /// Sets up a fresh server while connected as the given admin, with no database set in the
        /// connection string. It creates three group roles, three login roles, their memberships,
        /// the user database owned by the admin login role, and database-level rights. Address and
        /// port are stored before connecting, so even a failed setup changes the target that later
        /// calls use. On success the result comes from BenuterTabelleAnlegen.
        /// </summary>
        public DatenBankStatus BelreDorBenutzerErstellen(String in_str_DatenbankAdmin, String in_str_AdminPasswort, IPAddress in_IPAdresseDesDatenbankservers, Int32 in_i32_DatenbankPortNummer)
        {
            DatenBankStatus l_eErgebnis = DatenBankStatus.KeineDatenbankVerbindung;
            if (in_IPAdresseDesDatenbankservers != null)
            {
                priv_IPAdresseDesSQLServers = in_IPAdresseDesDatenbankservers;
                priv_i32_PortNummer = in_i32_DatenbankPortNummer;
                NpgsqlConnectionStringBuilder csb = new NpgsqlConnectionStringBuilder();
                csb.CommandTimeout = 25;
                csb.Host = in_IPAdresseDesDatenbankservers.ToString();
                csb.Username = in_str_DatenbankAdmin;
                csb.Password = in_str_AdminPasswort;
                csb.Port = in_i32_DatenbankPortNummer;
                try
                {
                    NpgsqlCommand l_cmd;
                    NpgsqlConnection l_con = new NpgsqlConnection(csb.ToString());
                    // Open sits outside the inner try, so a rejected login reaches the outer
                    // NpgsqlException handler. A class-28 SQLSTATE there gives
                    // Unbekannter_DatenBankBenutzer; anything else gives UnbekanntesProgrammError
                    // without a report.
                    l_con.Open();
                    try
                    {
                        String l_strCommandText;
                        l_eErgebnis = DatenBankStatus.Verbunden;
                        // A first round trip that reads one row of the catalog and discards it. If
                        // it fails, the setup ends before any role exists.
                        l_strCommandText = "SELECT DATNAME FROM PG_CATALOG.PG_DATABASE";
                        l_cmd = new NpgsqlCommand(l_strCommandText, l_con);
                        NpgsqlDataReader l_reader = l_cmd.ExecuteReader();
                        l_reader.Read();
                        l_reader.Close();

                        // Lege die Gruppe der Administratoren an
                        l_strCommandText = "CREATE ROLE \"BelreDor_Administratoren\" CREATEROLE "
                                + "NOLOGIN CONNECTION LIMIT 20";
                        // Each statement runs alone and no transaction is opened. When one fails,
                        // the ones before it stay applied and the inner catch returns
                        // UnbekanntesProgrammError. A second run against the same server fails
                        // here, because the role already exists.
                        l_cmd = new NpgsqlCommand(l_strCommandText, l_con);
                        l_cmd.ExecuteNonQuery();

                        // Lege die Gruppe der Datensammler Aufzeichnungs-Dienste an
                        l_strCommandText = "CREATE ROLE \"BelreDor_DatenSammlerDienst\" "
                                                + "NOLOGIN CONNECTION LIMIT -1";
                        // The data collector group gets CONNECTION LIMIT -1, which PostgreSQL
                        // treats as no limit.
                        l_cmd = new NpgsqlCommand(l_strCommandText, l_con);
                        l_cmd.ExecuteNonQuery();

                        // Lege die Gruppe der Benutzer der grafischen Oberfläche an
                        l_strCommandText = "CREATE ROLE \"BelreDor_GraphischeBenutzerSchnittstelle\" "
                                                + "NOLOGIN CONNECTION LIMIT 50";
                        l_cmd = new NpgsqlCommand(l_strCommandText, l_con);
                        l_cmd.ExecuteNonQuery();

                        // Lege den Benutzer BelreDor_Administator an
                        l_strCommandText = "CREATE ROLE \"ECtrl_Admin\" WITH "
                                                + "LOGIN PASSWORD 'TheAdminPassword' CONNECTION LIMIT 20";
                        l_cmd = new NpgsqlCommand(l_strCommandText, l_con);
                        // The login roles must exist before the ALTER GROUP statements below can
                        // add them, and the admin login role must exist before it is named as the
                        // database owner.
                        l_cmd.ExecuteNonQuery();

                        // Lege den Benutzer ECtrl_DaSaDi an
                        l_strCommandText = "CREATE ROLE \"ECtrl_DaSaDi\" WITH "
                                                + "LOGIN PASSWORD 'TheServicePassword' CONNECTION LIMIT 50";
                        l_cmd = new NpgsqlCommand(l_strCommandText, l_con);
                        l_cmd.ExecuteNonQuery();
                        // Lege den Benutzer ECtrl_GUI an
                        l_strCommandText = "CREATE ROLE \"ECtrl_GUI\" WITH "
                                                + "LOGIN PASSWORD 'ECtrl_GUI' CONNECTION LIMIT 50";
                        l_cmd = new NpgsqlCommand(l_strCommandText, l_con);
                        l_cmd.ExecuteNonQuery();

                        //       Mitgliedschaft    Benutzer      
                        l_strCommandText = "ALTER GROUP \"BelreDor_Administratoren\" "
                                                + "ADD USER \"ECtrl_Admin\"";
                        // ALTER GROUP ... ADD USER makes the login role a member of the group.
                        // Through that membership it receives the database and table rights that
                        // are granted to the group.
                        l_cmd = new NpgsqlCommand(l_strCommandText, l_con);
                        l_cmd.ExecuteNonQuery();

                        //       Mitgliedschaft    Benutzer      
                        l_strCommandText = "ALTER GROUP \"BelreDor_DatenSammlerDienst\" "
                                                + "ADD USER \"ECtrl_DaSaDi\"";
                        l_cmd = new NpgsqlCommand(l_strCommandText, l_con);
                        l_cmd.ExecuteNonQuery();

                        //       Mitgliedschaft    Benutzer      
                        l_strCommandText = "ALTER GROUP \"BelreDor_GraphischeBenutzerSchnittstelle\" "
                                                + "ADD USER \"ECtrl_GUI\"";
                        l_cmd = new NpgsqlCommand(l_strCommandText, l_con);
                        l_cmd.ExecuteNonQuery();

                        // Lege die DenNutzerdatenbank an
                        l_strCommandText = "CREATE DATABASE \"BelreDorDB\" "
                                                        + "WITH ENCODING='UTF8' "
                                                        + "OWNER \"ECtrl_Admin\" "
                                                        + "CONNECTION LIMIT=-1 TABLESPACE=pg_default";
                        l_cmd = new NpgsqlCommand(l_strCommandText, l_con);
                        // CREATE DATABASE runs on the setup connection, which is not connected to
                        // the new database. Later work reaches the new database through the fields
                        // stored below.
                        l_cmd.ExecuteNonQuery();

                        // Setze die Zugriffsrechte in der Datenbank
                        l_strCommandText = "REVOKE ALL ON DATABASE \"BelreDorDB\" FROM public";
                        l_cmd = new NpgsqlCommand(l_strCommandText, l_con);
                        // Removing the default PUBLIC rights first means only the three groups
                        // granted below can connect.
                        l_cmd.ExecuteNonQuery();

                        // WITH GRANT OPTION lets the administrator group pass its database rights
                        // on to other roles.
                        l_strCommandText = "GRANT ALL ON DATABASE \"BelreDorDB\" TO "
                                                       + "GROUP \"BelreDor_Administratoren\" WITH GRANT OPTION";
                        l_cmd = new NpgsqlCommand(l_strCommandText, l_con);
                        l_cmd.ExecuteNonQuery();

                        // The data collector group may connect and, through CREATE on the
                        // database, create schemas. The GUI group below may only connect; its
                        // table rights come from NeueTabelleAnlegen.
                        l_strCommandText = "GRANT CONNECT, CREATE ON DATABASE \"BelreDorDB\" TO "
                                                     + "GROUP \"BelreDor_DatenSammlerDienst\"";
                        l_cmd = new NpgsqlCommand(l_strCommandText, l_con);
                        l_cmd.ExecuteNonQuery();

                        l_strCommandText = "GRANT CONNECT ON DATABASE \"BelreDorDB\" TO "
                                                     + "GROUP \"BelreDor_GraphischeBenutzerSchnittstelle\"";
                        l_cmd = new NpgsqlCommand(l_strCommandText, l_con);
                        l_cmd.ExecuteNonQuery();

                        // Closed before BenuterTabelleAnlegen, which opens its own connections to
                        // the new database.
                        l_con.Close();

                        // These fields must be set before BenuterTabelleAnlegen.
                        // VerbindungsStringErstellen reads the address, port and database name
                        // from them, and NeueTabelleAnlegen runs under the admin name and password
                        // stored here.
                        priv_str_BelreDorAdminName = "ECtrl_Admin";
                        priv_str_BelreDorAdminPassword = "TheAdminPassword";
                        priv_IPAdresseDesSQLServers = in_IPAdresseDesDatenbankservers;
                        priv_i32_PortNummer = in_i32_DatenbankPortNummer;
                        priv_str_DatenbankName = "BelreDorDB";
                        l_eErgebnis = BenuterTabelleAnlegen();
                    }
                    catch (Exception l_e)
                    {
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), l_e);
                        l_eErgebnis = DatenBankStatus.UnbekanntesProgrammError;
                    }
                    finally
                    {
                        l_con.Close();
                        l_con.Dispose();
                    }
                }
                catch (NpgsqlException l_e)
                {
                    l_eErgebnis = DatenBankStatus.UnbekanntesProgrammError;
                    if (IstAnmeldeFehler(l_e))
                    {
                        // Ungültiger Datenbank Benutzer oder Passwort
                        l_eErgebnis = DatenBankStatus.Unbekannter_DatenBankBenutzer;
                    }
                }
                catch (Exception l_e)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), l_e);
                    l_eErgebnis = DatenBankStatus.UnbekanntesProgrammError;
                }
            }
            return l_eErgebnis;
        }
        /// <summary>
        /// Creates the user table with nine columns: UserID bigint as primary key (column 0), text
        /// for the name, password and the two reason columns, and boolean for the four flags. The
        /// table is created WITH OIDS. It then inserts one row for each of the three login roles,
        /// with IDs -2, -1 and 0. Only the table creation result decides the status: 0 gives
        /// Befehl_Erfolgreich_Ausgeführt, anything else the communication error.
        /// </summary>
        private DatenBankStatus BenuterTabelleAnlegen()
        {
            DatenBankStatus l_eErgebnis = DatenBankStatus.KeineDatenbankVerbindung;
            try
            {
                String l_strTabellenName = @"BenutzerListe";
                String l_strHash;
                String[] l_arr_strSpaltenNamen;
                Type[] l_arr_SpaltenTypen;
                l_arr_strSpaltenNamen = new String[9] { @"UserID",
                                                        @"BenutzerName",
                                                        @"PasswortHash",
                                                        @"Gesperrt",
                                                        @"DarfInitialisieren",
                                                        @"DarfAufzeichnungVerändern",
                                                        @"DarfEinstellungenVerändern",
                                                        @"ÄnderungsGrund",
                                                        @"SperrungsGrund"
                                                        };
                l_arr_SpaltenTypen = new Type[9] {   typeof(Int64), 
                                                     typeof(String), 
                                                     typeof(String),                                                   
                                                     typeof(Boolean),
                                                     typeof(Boolean),
                                                     typeof(Boolean),
                                                     typeof(Boolean),
                                                     typeof(String), 
                                                     typeof(String)};
                // Int64 maps to bigint in NeueTabelleAnlegen. The return value there is the result
                // of its last GRANT, or the existence check's result when the table is already
                // present.
                Int32 l_i32_Tabelle = NeueTabelleAnlegen(l_strTabellenName, l_arr_strSpaltenNamen, l_arr_SpaltenTypen, 0, true);
                // The PasswortHash column receives the string MD5.HashErzeugen returns for each
                // role's login password, so later comparisons must use that same form. The results
                // of the three inserts are not checked.
                l_strHash = MD5.HashErzeugen("TheAdminPassword");
                NeuenBenutzerAnlegen("ECtrl_Admin", l_strHash, MD5.HashErzeugen("TheAdminPassword"), -2);
                l_strHash = MD5.HashErzeugen("TheServicePassword");
                NeuenBenutzerAnlegen("ECtrl_DaSaDi", l_strHash, MD5.HashErzeugen("TheAdminPassword"), -1);
                l_strHash = MD5.HashErzeugen("ECtrl_GUI");
                NeuenBenutzerAnlegen("ECtrl_GUI", l_strHash, MD5.HashErzeugen("TheAdminPassword"), 0);

                l_eErgebnis = (l_i32_Tabelle == 0) ? DatenBankStatus.Befehl_Erfolgreich_Ausgeführt : DatenBankStatus.DatenbankVerbunden_Fehler_BeiDerKommunikation;
            }
            catch (NpgsqlException l_e)
            {
                l_eErgebnis = DatenBankStatus.UnbekanntesProgrammError;

                if (IstAnmeldeFehler(l_e))
                {
                    // Ungültiger Datenbank Benutzer oder Passwort
                    l_eErgebnis = DatenBankStatus.Unbekannter_DatenBankBenutzer;
                }
            }
            catch (Exception l_e)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), l_e);
                l_eErgebnis = DatenBankStatus.UnbekanntesProgrammError;
            }
            return (l_eErgebnis);
        }
        /// <summary>
        /// Inserts one user row with a caller-chosen ID, always as the fixed admin login role; the
        /// admin hash parameter is not read. IDs up to 1 get Gesperrt false and the three rights
        /// true. Higher IDs get all four flags false. With the IDs -2, -1 and 0 used during setup,
        /// every setup row gets the rights.
        /// </summary>
        private DatenBankStatus NeuenBenutzerAnlegen(String in_str_BenutzerName, String in_str_MD5Sum_Passwort,
                String in_str_MD5Sum_AdminPasswort, Int32 in_i32_UserKennung)
        {

            DatenBankStatus l_eErgebnis = DatenBankStatus.KeineDatenbankVerbindung;
            try
            {
                int l_i32_Ergebnis = 0;
                if (in_i32_UserKennung <= 1)
                {
                    // The write helper converts empty strings to NULL, so both reason columns are
                    // stored as NULL, not "". The nine @p values fill the columns in table order.
                    l_i32_Ergebnis = DatenbankBefehlMitParameternAusführen("ECtrl_Admin", "TheAdminPassword",
                        @"INSERT INTO ""BenutzerListe"" VALUES(@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)",
                                                    in_i32_UserKennung, in_str_BenutzerName, in_str_MD5Sum_Passwort, false, true, true, true, "", "");
                }
                else
                {
                    l_i32_Ergebnis = DatenbankBefehlMitParameternAusführen("ECtrl_Admin", "TheAdminPassword",
                        @"INSERT INTO ""BenutzerListe"" VALUES(@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)",
                                                in_i32_UserKennung, in_str_BenutzerName, in_str_MD5Sum_Passwort, false, false, false, false, "", "");
                }

                // The helpers return the exception's ErrorCode only for a class-28 login
                // rejection, and this constant is the value matched for that case. Any other
                // nonzero result, such as -1, maps to
                // DatenbankVerbunden_Fehler_BeiDerKommunikation.
                if (-2147467259 == l_i32_Ergebnis)
                {
                    l_eErgebnis = DatenBankStatus.Unbekannter_DatenBankBenutzer;
                }
                else if (l_i32_Ergebnis == 0)
                {
                    l_eErgebnis = DatenBankStatus.Befehl_Erfolgreich_Ausgeführt;
                }
                else
                {
                    l_eErgebnis = DatenBankStatus.DatenbankVerbunden_Fehler_BeiDerKommunikation;
                }
            }
            catch (NpgsqlException l_e)
            {
                l_eErgebnis = DatenBankStatus.UnbekanntesProgrammError;

                if (IstAnmeldeFehler(l_e))
                {
                    // Ungültiger Datenbank Benutzer oder Passwort
                    l_eErgebnis = DatenBankStatus.Unbekannter_DatenBankBenutzer;
                }
            }
            catch (Exception l_e)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), l_e);
                l_eErgebnis = DatenBankStatus.UnbekanntesProgrammError;
            }
            return (l_eErgebnis);
        }
        /// <summary>
        /// Runs as the given admin credentials. It first looks up an unlocked row with this name,
        /// then reads MAX(UserID) and inserts the new user with that maximum plus one. The read
        /// helper returns 0 whenever a query ran, whether or not it found a row, and each later
        /// step runs only if the step before returned 0. The final code maps to a status as in the
        /// private overload.
        /// </summary>
        public DatenBankStatus NeuenBenutzerAnlegen(String in_str_BenutzerName, String in_str_MD5Sum_Passwort,
                String in_str_AdminUserName, String in_str_MD5Sum_AdminPasswort)
        {
            DatenBankStatus l_eErgebnis = DatenBankStatus.KeineDatenbankVerbindung;
            if (priv_IPAdresseDesSQLServers != null)
            {
                try
                {
                    Type[] l_arr_Typen;
                    Object[] l_obj_Werte;
                    Int32 l_i32_Ergebnis;

                    l_arr_Typen = new Type[] { typeof(Int64), typeof(String), typeof(String), 
                                               typeof(Boolean), typeof(Boolean), typeof(Boolean), 
                                               typeof(Boolean), typeof(String), typeof(String) };
                    l_i32_Ergebnis = DatenbankDataReaderMitParameternAusführen(in_str_AdminUserName, in_str_MD5Sum_AdminPasswort, 
                                            l_arr_Typen, out l_obj_Werte, String.Format(@"SELECT {0} FROM ""{1}"" WHERE ""{2}"" = @p0 AND ""{3}"" = @p1", 
                                                "*", "BenutzerListe", @"BenutzerName", @"Gesperrt"), in_str_BenutzerName, false);
                    if (l_i32_Ergebnis == 0)
                    {
                        l_arr_Typen = new Type[] { typeof(Int64) };
                        // MAX always yields one row, and its value is NULL on an empty table.
                        // DBNull does not match the requested Int64, so the slot stays null and
                        // Convert.ToInt64(null) gives 0, making the new ID 1.
                        l_i32_Ergebnis = DatenbankDataReaderBefehlAusführen(in_str_AdminUserName, in_str_MD5Sum_AdminPasswort, 
                                                l_arr_Typen, out l_obj_Werte, String.Format(@"SELECT {0} FROM ""{1}""", 
                                                    @"MAX(""UserID"")", "BenutzerListe"));
                        if (l_i32_Ergebnis == 0)
                        {
                            // Worked numbers: after setup the IDs are -2, -1 and 0, so the first
                            // added user gets 0 + 1 = 1, which is at most 1 and receives the three
                            // rights. The next user gets 2, which has none.
                            Int64 l_i64_NeueNutzerNummer = Convert.ToInt64(l_obj_Werte[0]) + 1;
                            if (l_i64_NeueNutzerNummer <= 1)
                            {
                                l_i32_Ergebnis = DatenbankBefehlMitParameternAusführen(in_str_AdminUserName, in_str_MD5Sum_AdminPasswort,
                                @"INSERT INTO ""BenutzerListe"" VALUES(@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)",
                                                            l_i64_NeueNutzerNummer, in_str_BenutzerName, in_str_MD5Sum_Passwort, false, true, true, true, "", "");
                            }
                            else
                            {
                                l_i32_Ergebnis = DatenbankBefehlMitParameternAusführen(in_str_AdminUserName, in_str_MD5Sum_AdminPasswort,
                                @"INSERT INTO ""BenutzerListe"" VALUES(@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)",
                                                            l_i64_NeueNutzerNummer, in_str_BenutzerName, in_str_MD5Sum_Passwort, false, false, false, false, "", "");
                            }
                        }
                    }
                    if (-2147467259 == l_i32_Ergebnis)
                    {
                        l_eErgebnis = DatenBankStatus.Unbekannter_DatenBankBenutzer;
                    }
                    else if (l_i32_Ergebnis == 0)
                    {
                        l_eErgebnis = DatenBankStatus.Befehl_Erfolgreich_Ausgeführt;
                    }
                    else
                    {
                        l_eErgebnis = DatenBankStatus.DatenbankVerbunden_Fehler_BeiDerKommunikation;
                    }
                }
                catch (NpgsqlException l_e)
                {
                    l_eErgebnis = DatenBankStatus.UnbekanntesProgrammError;

                    if (IstAnmeldeFehler(l_e))
                    {
                        // Ungültiger Datenbank Benutzer oder Passwort
                        l_eErgebnis = DatenBankStatus.Unbekannter_DatenBankBenutzer;
                    }
                }
                catch (Exception l_e)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), l_e);
                    l_eErgebnis = DatenBankStatus.UnbekanntesProgrammError;
                }
            }
            return (l_eErgebnis);
        }
        /// <summary>
        /// Looks up an unlocked row with this name and, if one came back, updates its lock flag,
        /// the three right flags and ÄnderungsGrund. The lookup asks for six typed columns from a
        /// nine-column row; slots whose types do not match stay null. Only whether the array exists
        /// is used, and it exists whenever a row was read.
        /// </summary>
        public DatenBankStatus BenutzerZugriffsrechteÄndern(String in_str_BenutzerName,
                String in_str_AdminUserName, String in_str_MD5Sum_AdminPasswort,
                String in_str_GrundFürNeuzuweisung,
                bool in_b_Sperren, bool in_b_InitialisierenErlauben,
                bool in_b_EinstellungenÄndernErlauben, bool in_b_AufzeichnungEinstellenÄndernErlauben)
        {

            DatenBankStatus l_eErgebnis = DatenBankStatus.KeineDatenbankVerbindung;
            if (priv_IPAdresseDesSQLServers != null)
            {
                try
                {
                    Type[] l_arr_Typen;
                    Object[] l_obj_Werte;
                    Int32 l_i32_Ergebnis;

                    l_arr_Typen = new Type[] { typeof(Int64), typeof(String), typeof(String), 
                                               typeof(Boolean), typeof(String), typeof(String)};
                    l_i32_Ergebnis = DatenbankDataReaderMitParameternAusführen(in_str_AdminUserName, in_str_MD5Sum_AdminPasswort, 
                                            l_arr_Typen, out l_obj_Werte, String.Format(@"SELECT {0} FROM ""{1}"" WHERE ""{2}"" = @p0 AND ""{3}"" = @p1",
                                                "*", "BenutzerListe", @"BenutzerName", @"Gesperrt"), in_str_BenutzerName, false);

                    if (l_obj_Werte != null && l_obj_Werte.Length > 0)
                    {
                        // Parameter order differs from the method signature: @p2 writes
                        // DarfAufzeichnungVerändern from
                        // in_b_AufzeichnungEinstellenÄndernErlauben, and @p3 writes
                        // DarfEinstellungenVerändern from in_b_EinstellungenÄndernErlauben.
                        // Swapping them here would swap the two rights.
                        l_i32_Ergebnis = DatenbankBefehlMitParameternAusführen(in_str_AdminUserName, in_str_MD5Sum_AdminPasswort,
                            String.Format(@"UPDATE ""{0}"" SET ""{1}"" = @p0, ""{2}"" = @p1, ""{3}"" = @p2, ""{4}"" = @p3, ""{5}"" = @p4 WHERE ""{6}"" = @p5",
                                "BenutzerListe", "Gesperrt", "DarfInitialisieren", "DarfAufzeichnungVerändern", "DarfEinstellungenVerändern",
                                "ÄnderungsGrund", "BenutzerName"),
                            in_b_Sperren, in_b_InitialisierenErlauben, in_b_AufzeichnungEinstellenÄndernErlauben, in_b_EinstellungenÄndernErlauben,
                            in_str_GrundFürNeuzuweisung, in_str_BenutzerName);
                        l_eErgebnis = DatenBankStatus.Befehl_Erfolgreich_Ausgeführt;
                    }
                    else
                    {
                        // Reached when no unlocked row was read. For an unknown name or an already
                        // locked user the lookup still returns 0, so the status becomes
                        // DatenbankVerbunden_Fehler_BeiDerKommunikation. Only a class-28 rejection
                        // of the admin login gives Unbekannter_DatenBankBenutzer.
                        if (-2147467259 == l_i32_Ergebnis)
                        {
                            l_eErgebnis = DatenBankStatus.Unbekannter_DatenBankBenutzer;
                        }
                        else
                        {
                            l_eErgebnis = DatenBankStatus.DatenbankVerbunden_Fehler_BeiDerKommunikation;
                        }
                    }
                }
                catch (NpgsqlException l_e)
                {
                    l_eErgebnis = DatenBankStatus.UnbekanntesProgrammError;

                    if (IstAnmeldeFehler(l_e))
                    {
                        // Ungültiger Datenbank Benutzer oder Passwort
                        l_eErgebnis = DatenBankStatus.Unbekannter_DatenBankBenutzer;
                    }
                }
                catch (Exception l_e)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), l_e);
                    l_eErgebnis = DatenBankStatus.UnbekanntesProgrammError;
                }
            }
            return (l_eErgebnis);
        }
        /// <summary>
        /// Uses the same lookup of an unlocked row as BenutzerZugriffsrechteÄndern. When a row is
        /// found it sets Gesperrt to true and stores the reason in SperrungsGrund. A user who is
        /// already locked is not found, so locking twice gives the communication-error status
        /// instead of a second update.
        /// </summary>
        public DatenBankStatus BenutzerSperren(String in_str_BenutzerName,
                String in_str_AdminUserName, String in_str_MD5Sum_AdminPasswort,
                String in_str_GrundFürSperrung)
        {
            DatenBankStatus l_eErgebnis = DatenBankStatus.KeineDatenbankVerbindung;
            if (priv_IPAdresseDesSQLServers != null)
            {
                try
                {
                    Type[] l_arr_Typen;
                    Object[] l_obj_Werte;
                    Int32 l_i32_Ergebnis;

                    l_arr_Typen = new Type[] { typeof(Int64), typeof(String), typeof(String),
                                               typeof(Boolean), typeof(String), typeof(String)};
                    l_i32_Ergebnis = DatenbankDataReaderMitParameternAusführen(in_str_AdminUserName, in_str_MD5Sum_AdminPasswort,
                                                l_arr_Typen, out l_obj_Werte, String.Format(@"SELECT {0} FROM ""{1}"" WHERE ""{2}"" = @p0 AND ""{3}"" = @p1",
                                                    "*", "BenutzerListe", @"BenutzerName", @"Gesperrt"), in_str_BenutzerName, false);
                    if (l_obj_Werte != null && l_obj_Werte.Length > 0)
                    {
                        l_i32_Ergebnis = DatenbankBefehlMitParameternAusführen(in_str_AdminUserName, in_str_MD5Sum_AdminPasswort,
                            String.Format(@"UPDATE ""{0}"" SET ""{1}"" = @p0, ""{2}"" = @p1 WHERE ""{3}"" = @p2",
                                    "BenutzerListe", "Gesperrt", "SperrungsGrund", "BenutzerName"),
                            true, in_str_GrundFürSperrung, in_str_BenutzerName);
                        l_eErgebnis = DatenBankStatus.Befehl_Erfolgreich_Ausgeführt;
                    }
                    else
                    {
                        if (-2147467259 == l_i32_Ergebnis)
                        {
                            l_eErgebnis = DatenBankStatus.Unbekannter_DatenBankBenutzer;
                        }
                        else
                        {
                            l_eErgebnis = DatenBankStatus.DatenbankVerbunden_Fehler_BeiDerKommunikation;
                        }
                    }
                }
                catch (NpgsqlException l_e)
                {
                    l_eErgebnis = DatenBankStatus.UnbekanntesProgrammError;

                    if (IstAnmeldeFehler(l_e))
                    {
                        // Ungültiger Datenbank Benutzer oder Passwort
                        l_eErgebnis = DatenBankStatus.Unbekannter_DatenBankBenutzer;
                    }
                }
                catch (Exception l_e)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), l_e);
                    l_eErgebnis = DatenBankStatus.UnbekanntesProgrammError;
                }
            }
            return (l_eErgebnis);
        }
        /// <summary>
        /// The new password handed to the caller is the string MD5.HashErzeugen returns for 32
        /// random bytes in Base64; 32 bytes give ceil(32 / 3) * 4 = 44 Base64 characters. The table
        /// receives MD5.HashErzeugen of that password, the same form the setup stores. The out
        /// value is set before the update runs, so callers must check the status before giving it
        /// out.
        /// </summary>
        public DatenBankStatus BenutzerNeuesPasswortZuweisen(String in_str_BenutzerName,
                String in_str_AdminUserName, String in_str_MD5Sum_AdminPasswort,
                String in_str_GrundFürNeuzuweisung,
                out String out_str_NeuesPasswort)
        {
            out_str_NeuesPasswort = null;
            DatenBankStatus l_eErgebnis = DatenBankStatus.KeineDatenbankVerbindung;
            if (priv_IPAdresseDesSQLServers != null)
            {
                try
                {
                    Byte[] l_arr_Zufall = new Byte[32];
                    // RNGCryptoServiceProvider fills the array from the operating system's
                    // cryptographic random source. The using block disposes it right after the
                    // single call.
                    using (System.Security.Cryptography.RNGCryptoServiceProvider l_Zufallsgenerator = new System.Security.Cryptography.RNGCryptoServiceProvider())
                    {
                        l_Zufallsgenerator.GetBytes(l_arr_Zufall);
                    }
                    String l_str_Passwort = MD5.HashErzeugen(Convert.ToBase64String(l_arr_Zufall));
                    out_str_NeuesPasswort = l_str_Passwort;

                    // No existence check comes first. The write helper returns 0 even when the
                    // UPDATE matched no rows, so an unknown user name also yields
                    // Befehl_Erfolgreich_Ausgeführt.
                    Int32 l_i32_Ergebnis = DatenbankBefehlMitParameternAusführen(in_str_AdminUserName, in_str_MD5Sum_AdminPasswort,
                        String.Format(@"UPDATE ""{0}"" SET ""PasswortHash"" = @p0, ""ÄnderungsGrund"" = @p1 WHERE ""BenutzerName"" = @p2",
                                "BenutzerListe"),
                        MD5.HashErzeugen(out_str_NeuesPasswort), in_str_GrundFürNeuzuweisung, in_str_BenutzerName);

                    if (-2147467259 == l_i32_Ergebnis)
                    {
                        l_eErgebnis = DatenBankStatus.Unbekannter_DatenBankBenutzer;
                    }
                    else if (l_i32_Ergebnis == 0)
                    {
                        l_eErgebnis = DatenBankStatus.Befehl_Erfolgreich_Ausgeführt;
                    }
                    else
                    {
                        l_eErgebnis = DatenBankStatus.DatenbankVerbunden_Fehler_BeiDerKommunikation;
                    }
                }
                catch (NpgsqlException l_e)
                {
                    l_eErgebnis = DatenBankStatus.UnbekanntesProgrammError;

                    if (IstAnmeldeFehler(l_e))
                    {
                        // Ungültiger Datenbank Benutzer oder Passwort
                        l_eErgebnis = DatenBankStatus.Unbekannter_DatenBankBenutzer;
                    }
                }
                catch (Exception l_e)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), l_e);
                    l_eErgebnis = DatenBankStatus.UnbekanntesProgrammError;
                }
            }
            return (l_eErgebnis);
        }
        /// <summary>
        /// Writes in_str_NeuesPasswort unchanged, but only into a row whose PasswortHash equals
        /// in_str_AltesPasswort. Both values must therefore already be in the stored form. A
        /// mismatched old value updates nothing, and the helper still returns 0, which maps to
        /// Befehl_Erfolgreich_Ausgeführt.
        /// </summary>
        public DatenBankStatus BenutzerPasswortÄndern(String in_str_BenutzerName,
                String in_str_NeuesPasswort,
                String in_str_AltesPasswort,
                String in_str_AdminUserName, String in_str_MD5Sum_AdminPasswort,
                String in_str_GrundFürPasswortänderung)
        {
            DatenBankStatus l_eErgebnis = DatenBankStatus.KeineDatenbankVerbindung;
            if (priv_IPAdresseDesSQLServers != null)
            {
                try
                {
                    Int32 l_i32_Ergebnis = DatenbankBefehlMitParameternAusführen(in_str_AdminUserName, in_str_MD5Sum_AdminPasswort,
                        String.Format(@"UPDATE ""{0}"" SET ""PasswortHash"" = @p0, ""ÄnderungsGrund"" = @p1 WHERE ""BenutzerName"" = @p2 AND ""PasswortHash"" = @p3",
                                "BenutzerListe"),
                        in_str_NeuesPasswort, in_str_GrundFürPasswortänderung, in_str_BenutzerName, in_str_AltesPasswort);

                    if (-2147467259 == l_i32_Ergebnis)
                    {
                        l_eErgebnis = DatenBankStatus.Unbekannter_DatenBankBenutzer;
                    }
                    else if (l_i32_Ergebnis == 0)
                    {
                        l_eErgebnis = DatenBankStatus.Befehl_Erfolgreich_Ausgeführt;
                    }
                    else
                    {
                        l_eErgebnis = DatenBankStatus.DatenbankVerbunden_Fehler_BeiDerKommunikation;
                    }
                }
                catch (NpgsqlException l_e)
                {
                    l_eErgebnis = DatenBankStatus.UnbekanntesProgrammError;

                    if (IstAnmeldeFehler(l_e))
                    {
                        // Ungültiger Datenbank Benutzer oder Passwort
                        l_eErgebnis = DatenBankStatus.Unbekannter_DatenBankBenutzer;
                    }
                }
                catch (Exception l_e)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), l_e);
                    l_eErgebnis = DatenBankStatus.UnbekanntesProgrammError;
                }
            }
            return (l_eErgebnis);
        }

        /// <summary>
        /// Looks the name up in pg_tables (any schema) under the stored admin credentials. A table
        /// that exists but lacks an "Index" column gets one added as bigserial with a unique
        /// constraint. Returns 0 when the check ran, the exception's ErrorCode for a class-28
        /// rejection, and -1 for other failures or when no address is stored. The out flag is false
        /// on every failure path.
        /// </summary>
        private Int32 IstDieTabelleBereitsVorhanden(String in_str_TabellenName, out bool out_b_TabelleIstVorhanden)
        {
            out_b_TabelleIstVorhanden = false;
            if (priv_IPAdresseDesSQLServers != null)
            {
                Int32 l_i32_Ergebnis = -1;

                try
                {
                    String str_VerbindungsString;
                    VerbindungsStringErstellen(priv_str_BelreDorAdminName, priv_str_BelreDorAdminPassword, out str_VerbindungsString);
                    if (str_VerbindungsString != null)
                    {
                        String l_str_CommandText = @"SELECT * FROM pg_tables WHERE tablename = @p0";
                        NpgsqlConnection l_Con = new NpgsqlConnection(str_VerbindungsString);
                        try
                        {
                            l_Con.Open();
                            NpgsqlCommand l_Cmd = new NpgsqlCommand(l_str_CommandText, l_Con);
                            ParameterHinzufügen(l_Cmd, new Object[] { in_str_TabellenName }, false);
                            NpgsqlDataReader l_dr = l_Cmd.ExecuteReader();
                            // HasRows is read before the reader is closed. The reader must be
                            // closed before the same connection runs the next command, because a
                            // connection carries one open reader at a time.
                            out_b_TabelleIstVorhanden = l_dr.HasRows;
                            l_dr.Close();
                            if (out_b_TabelleIstVorhanden)
                            {
                                // es muss mindestenz die Spalte Index vorhanden sein 
                                try
                                {
                                    l_Cmd.Parameters.Clear();
                                    // Probes for the column with LIMIT 1. SQLSTATE 42703
                                    // (undefined column) triggers the two ALTER TABLE statements.
                                    // Every other error of this probe or the repair is dropped by
                                    // the empty catch, and the check still returns 0.
                                    l_Cmd.CommandText = String.Format(@"SELECT ""Index"" FROM ""{0}"" LIMIT 1;", BezeichnerMaskieren(in_str_TabellenName));
                                    try
                                    {
                                        l_dr = l_Cmd.ExecuteReader();
                                        l_dr.Close();
                                    }
                                    catch (NpgsqlException npge)
                                    {
                                        if ("42703" == (npge as PostgresException)?.SqlState)
                                        {
                                            // Both statements run in one command. The constraint
                                            // is named idx_ followed by the escaped table name;
                                            // NeueTabelleAnlegen gives the "Index" column it adds
                                            // the same name.
                                            l_Cmd.CommandText = String.Format(@"ALTER TABLE ""{0}"" ADD COLUMN ""Index"" bigserial NOT NULL;
ALTER TABLE ""{0}"" ADD CONSTRAINT ""idx_{0}"" UNIQUE (""Index"");", BezeichnerMaskieren(in_str_TabellenName));
                                            l_Cmd.ExecuteNonQuery();
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                            l_dr.Dispose();
                            l_i32_Ergebnis = 0;
                        }
                        catch (NpgsqlException l_NpgsqlE)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), l_NpgsqlE);
                            
                            // Passing ErrorCode through only for class-28 SQLSTATEs is what lets
                            // callers tell a rejected login apart from the plain -1 failure.
                            l_i32_Ergebnis = IstAnmeldeFehler(l_NpgsqlE) ? l_NpgsqlE.ErrorCode : -1;
                            out_b_TabelleIstVorhanden = false;
                        }
                        catch (Exception l_e)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), l_e);
                            out_b_TabelleIstVorhanden = false;
                            l_i32_Ergebnis = -1;
                        }
                        finally
                        {
                            l_Con.Close();
                            l_Con.Dispose();
                        }
                    }
                }
                catch (Exception l_e)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), l_e);
                    l_i32_Ergebnis = -1;
                    out_b_TabelleIstVorhanden = false;
                }
                return (l_i32_Ergebnis);
            }
            out_b_TabelleIstVorhanden = false;
            return (-1);
        }

        /// <summary>
        /// Builds and runs CREATE TABLE, then revokes all table rights from PUBLIC and the three
        /// groups. After that it grants SELECT to the administrator and GUI groups, and SELECT plus
        /// INSERT to the data collector group. All statements run under the stored admin
        /// credentials. If the table already exists, nothing is created or granted, and the
        /// existence check's result, normally 0, is returned. in_TypeDerSpalten must have at least
        /// as many entries as in_str_NameDerSpalten, because both are indexed by the name count.
        /// </summary>
        public Int32 NeueTabelleAnlegen(String in_str_NameDerTabelle, String[] in_str_NameDerSpalten, Type[] in_TypeDerSpalten, Int32? in_i32_PrimaryKey, Boolean in_b_OIDS)
        {
            if (priv_IPAdresseDesSQLServers != null)
            {
                Boolean l_b_GibtEsEineSpalteMitNamenZeit = false;
                Boolean l_b_GibtEsEineSpalteMitNamenIndex = false;
                Boolean l_b_TabelleVorhanden = false;
                Int32 l_i32_Ergebnis = IstDieTabelleBereitsVorhanden(in_str_NameDerTabelle, out l_b_TabelleVorhanden);
                if (!l_b_TabelleVorhanden)
                {
                    String l_str_Tabelle = BezeichnerMaskieren(in_str_NameDerTabelle);
                    String l_str_CommandText = String.Format(@"CREATE TABLE ""{0}"" ( ", l_str_Tabelle);
                    for (Int32 l_i32_Iterator = 0; l_i32_Iterator < in_str_NameDerSpalten.Length; l_i32_Iterator++)
                    {
                        if ("Zeit" == in_str_NameDerSpalten[l_i32_Iterator])
                        {
                            l_b_GibtEsEineSpalteMitNamenZeit = true;
                        }
                        if ("Index" == in_str_NameDerSpalten[l_i32_Iterator])
                        {
                            l_b_GibtEsEineSpalteMitNamenIndex = true;
                        }
                        String l_strttyp = "";
                        // Type mapping: DateTime becomes timestamp without time zone, Double and
                        // Single double precision, Char character, String text, Boolean boolean,
                        // and IntPtr bigserial. Every other type, including Int32, Int64 and
                        // Decimal, falls through to bigint.
                        if (in_TypeDerSpalten[l_i32_Iterator] == typeof(DateTime))
                        {
                            l_strttyp = "timestamp without time zone";
                        }
                        else if (in_TypeDerSpalten[l_i32_Iterator] == typeof(Double) || in_TypeDerSpalten[l_i32_Iterator] == typeof(Single))
                        {
                            l_strttyp = "double precision";
                        }
                        else if (in_TypeDerSpalten[l_i32_Iterator] == typeof(Char))
                        {
                            l_strttyp = "character";
                        }
                        else if (in_TypeDerSpalten[l_i32_Iterator] == typeof(String))
                        {
                            l_strttyp = "text";
                        }
                        else if (in_TypeDerSpalten[l_i32_Iterator] == typeof(Boolean))
                        {
                            l_strttyp = "boolean";
                        }
                        else if (in_TypeDerSpalten[l_i32_Iterator] == typeof(IntPtr))
                        {
                            l_strttyp = "bigserial";
                        }
                        else
                        {
                            l_strttyp = "bigint";
                        }

                        String l_strSpalte = String.Format(@"""{0}"" {1}", BezeichnerMaskieren(in_str_NameDerSpalten[l_i32_Iterator]), l_strttyp);

                        // Only the column at the given position gets PRIMARY KEY. A null index, or
                        // one outside 0..count-1, gives a table without one.
                        if (in_i32_PrimaryKey.HasValue && (Convert.ToInt32(in_i32_PrimaryKey.Value) == l_i32_Iterator))
                        {
                            l_strSpalte += " PRIMARY KEY";
                        }

                        // Commas go between columns only. The "Index" clause below brings its own
                        // leading comma, so it can follow the last column directly.
                        if (l_i32_Iterator + 1 < in_str_NameDerSpalten.Length)
                        {
                            l_strSpalte += ", ";
                        }
                        l_str_CommandText += l_strSpalte;
                    }

                    // Worked example: names {"Zeit","Messwert"}, types {Double,Double}, key 0 and
                    // OIDS false on table T give CREATE TABLE "T" ( "Zeit" double precision
                    // PRIMARY KEY, "Messwert" double precision, "Index" bigserial NOT NULL,
                    // followed by a line break and CONSTRAINT "idx_T" UNIQUE ("Index") ). A
                    // caller-supplied "Index" column suppresses this clause.
                    if (l_b_GibtEsEineSpalteMitNamenZeit && !l_b_GibtEsEineSpalteMitNamenIndex)
                    {
                        l_str_CommandText += String.Format(@", ""Index"" bigserial NOT NULL,
");
                        l_str_CommandText += String.Format(@"CONSTRAINT ""idx_{0}"" UNIQUE (""Index"")", l_str_Tabelle);
                    }
                    l_str_CommandText += @" )";
                    if (in_b_OIDS)
                    {
                        l_str_CommandText += @" WITH ( OIDS = TRUE )";
                    }

                    // Each call overwrites l_i32_Ergebnis, so the method returns the result of the
                    // last GRANT only. Failures of earlier statements are reported by the helper
                    // but not returned.
                    l_i32_Ergebnis = DatenbankAllgemeinenBefehlAusführen(priv_str_BelreDorAdminName, priv_str_BelreDorAdminPassword, l_str_CommandText);
                    l_i32_Ergebnis = DatenbankAllgemeinenBefehlAusführen(priv_str_BelreDorAdminName, priv_str_BelreDorAdminPassword,
                                        String.Format(@"REVOKE ALL ON TABLE ""{0}"" FROM public", l_str_Tabelle));
                    l_i32_Ergebnis = DatenbankAllgemeinenBefehlAusführen(priv_str_BelreDorAdminName, priv_str_BelreDorAdminPassword,
                                        String.Format(@"REVOKE ALL ON TABLE ""{0}"" FROM GROUP ""BelreDor_Administratoren""", l_str_Tabelle));
                    l_i32_Ergebnis = DatenbankAllgemeinenBefehlAusführen(priv_str_BelreDorAdminName, priv_str_BelreDorAdminPassword,
                                        String.Format(@"REVOKE ALL ON TABLE ""{0}"" FROM GROUP ""BelreDor_DatenSammlerDienst""", l_str_Tabelle));
                    l_i32_Ergebnis = DatenbankAllgemeinenBefehlAusführen(priv_str_BelreDorAdminName, priv_str_BelreDorAdminPassword,
                                        String.Format(@"REVOKE ALL ON TABLE ""{0}"" FROM GROUP ""BelreDor_GraphischeBenutzerSchnittstelle""", l_str_Tabelle));

                    l_i32_Ergebnis = DatenbankAllgemeinenBefehlAusführen(priv_str_BelreDorAdminName, priv_str_BelreDorAdminPassword,
                                        String.Format(@"GRANT SELECT ON TABLE ""{0}"" TO GROUP ""BelreDor_Administratoren""", l_str_Tabelle));
                    l_i32_Ergebnis = DatenbankAllgemeinenBefehlAusführen(priv_str_BelreDorAdminName, priv_str_BelreDorAdminPassword,
                                        String.Format(@"GRANT SELECT, INSERT ON TABLE ""{0}"" TO GROUP ""BelreDor_DatenSammlerDienst""", l_str_Tabelle));
                    l_i32_Ergebnis = DatenbankAllgemeinenBefehlAusführen(priv_str_BelreDorAdminName, priv_str_BelreDorAdminPassword,
                                        String.Format(@"GRANT SELECT ON TABLE ""{0}"" TO GROUP ""BelreDor_GraphischeBenutzerSchnittstelle""", l_str_Tabelle));

                }
                return (l_i32_Ergebnis);
            }
            return (-1);
        }

        /// <summary>
        /// Uses a 25 second command timeout. The view methods call the other overload directly with
        /// 200.
        /// </summary>
        private void VerbindungsStringErstellen(String in_str_BenutzerName, String in_str_Passwort, out String out_str_VerbindungsString)
        {
            VerbindungsStringErstellen(in_str_BenutzerName, in_str_Passwort, 25, out out_str_VerbindungsString);
        }
        /// <summary>
        /// Copies host, port and database from the stored fields; only user, password and timeout
        /// come from the caller. A null stored address makes ToString throw, so callers either test
        /// the field first or run this inside a try. Every call also records the user name as the
        /// last user.
        /// </summary>
        private void VerbindungsStringErstellen(String in_str_BenutzerName, String in_str_Passwort, int in_i32_TimeOutZeit, out String out_str_VerbindungsString)
        {
            NpgsqlConnectionStringBuilder l_csb = new NpgsqlConnectionStringBuilder();
            l_csb.CommandTimeout = in_i32_TimeOutZeit;
            l_csb.Host = priv_IPAdresseDesSQLServers.ToString();
            l_csb.Username = in_str_BenutzerName;
            l_csb.Password = in_str_Passwort;
            l_csb.Port = priv_i32_PortNummer;
            l_csb.Database = priv_str_DatenbankName;
            out_str_VerbindungsString = l_csb.ConnectionString;

            priv_str_LetzterErfolgreichAngemeldeterBenutzer = in_str_BenutzerName;
        }

        private static void ParameterHinzufügen(NpgsqlCommand in_Cmd, Object[] in_o_Parameter, Boolean in_b_LeerAlsNull)
        {
            if (in_o_Parameter != null)
            {
                for (Int32 l_i32_Iterator = 0; l_i32_Iterator < in_o_Parameter.Length; l_i32_Iterator++)
                {
                    Object l_Wert = in_o_Parameter[l_i32_Iterator];
                    if (l_Wert == null)
                    {
                        l_Wert = in_b_LeerAlsNull ? (Object)DBNull.Value : String.Empty;
                    }
                    else if (in_b_LeerAlsNull && l_Wert is String && ((String)l_Wert).Length == 0)
                    {
                        l_Wert = DBNull.Value;
                    }
                    in_Cmd.Parameters.AddWithValue("@p" + l_i32_Iterator.ToString(CultureInfo.InvariantCulture), l_Wert);
                }
            }
        }

        // Abgewiesene Anmeldung (SQLSTATE Klasse 28: unbekannter Benutzer oder falsches Passwort)
        private static Boolean IstAnmeldeFehler(NpgsqlException in_e)
        {
            // Client-side failures such as a refused socket are NpgsqlException but not
            // PostgresException, so the cast yields null and they are not counted as a login
            // rejection.
            String l_str_SqlState = (in_e as PostgresException)?.SqlState;
            return (l_str_SqlState != null && l_str_SqlState.StartsWith("28"));
        }

        /// <summary>
        /// Doubles every double quote so that a name stays one quoted identifier; callers add the
        /// surrounding quotes themselves. Example: a"b becomes a""b, written into SQL as "a""b".
        /// </summary>
        private static String BezeichnerMaskieren(String in_str_Bezeichner)
        {
            return (in_str_Bezeichner == null) ? null : in_str_Bezeichner.Replace("\"", "\"\"");
        }

        /// <summary>
        /// Escapes each element with the string overload and returns a new array. A null array
        /// gives null, and null elements stay null.
        /// </summary>
        private static String[] BezeichnerMaskieren(String[] in_arr_Bezeichner)
        {
            if (in_arr_Bezeichner == null)
            {
                return null;
            }
            String[] l_arr_Ergebnis = new String[in_arr_Bezeichner.Length];
            for (Int32 l_i32_Iterator = 0; l_i32_Iterator < in_arr_Bezeichner.Length; l_i32_Iterator++)
            {
                l_arr_Ergebnis[l_i32_Iterator] = BezeichnerMaskieren(in_arr_Bezeichner[l_i32_Iterator]);
            }
            return l_arr_Ergebnis;
        }

        /// <summary>
        /// Runs a statement without parameters. The result follows the same code scheme as the
        /// helper.
        /// </summary>
        public Int32 DatenbankAllgemeinenBefehlAusführen(String in_str_BenutzerName, String in_str_Passwort, String in_str_CommandText)
        {
            return (DatenbankBefehlMitParameternAusführen(in_str_BenutzerName, in_str_Passwort, in_str_CommandText));
        }
        /// <summary>
        /// Runs one statement with positional parameters on a new connection. Returns 0 once
        /// ExecuteNonQuery has run, whatever the row count, and -1 on failures. For a class-28
        /// rejection it returns the exception's ErrorCode. Without a stored address, nothing runs:
        /// a FailureAudit entry with the command text is written and -1 returned.
        /// </summary>
        private Int32 DatenbankBefehlMitParameternAusführen(String in_str_BenutzerName, String in_str_Passwort, String in_str_CommandText, params Object[] in_o_Parameter)
        {
            if (priv_IPAdresseDesSQLServers != null)
            {
                Int32 l_i32_Ergebnis = -1;
                try
                {
                    String str_VerbindungsString;
                    VerbindungsStringErstellen(in_str_BenutzerName, in_str_Passwort, out str_VerbindungsString);
                    if (str_VerbindungsString != null)
                    {

                        // Every pair of single quotes in the text becomes the SQL word null.
                        // Example: VALUES(@p0, '') turns into VALUES(@p0, null). This rewriting
                        // applies only to literal text, not to the @p values.
                        in_str_CommandText = in_str_CommandText.Replace("''", "null");
                        NpgsqlConnection l_Con = new NpgsqlConnection(str_VerbindungsString);
                        try
                        {
                            l_Con.Open();
                            NpgsqlCommand l_Cmd = new NpgsqlCommand(in_str_CommandText, l_Con);
                            ParameterHinzufügen(l_Cmd, in_o_Parameter, true);
                            l_i32_Ergebnis =l_Cmd.ExecuteNonQuery();
                            l_Cmd.Dispose();
                            // The affected row count is overwritten with 0, so callers cannot tell
                            // an UPDATE that matched rows from one that matched none.
                            l_i32_Ergebnis = 0;
                        }
                        catch (NpgsqlException l_NpgsqlE)
                        {
                            // SQLSTATE 42P07 (relation already exists) is not reported, but the
                            // result stays at its initial -1. Every other Npgsql error is reported
                            // together with the command text.
                            if ((l_NpgsqlE as PostgresException)?.SqlState != "42P07")
                            {
                                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(in_str_CommandText, this.GetType(), MethodBase.GetCurrentMethod(), l_NpgsqlE, false);
                                l_i32_Ergebnis = IstAnmeldeFehler(l_NpgsqlE) ? l_NpgsqlE.ErrorCode : -1;
                            }
                        }
                        catch (Exception l_e)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(in_str_CommandText, this.GetType(), MethodBase.GetCurrentMethod(), l_e, false);
                            l_i32_Ergebnis = -1;
                        }
                        finally
                        {
                            l_Con.Close();
                            l_Con.Dispose();
                        }
                    }
                }
                catch (Exception l_e)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(in_str_CommandText, this.GetType(), MethodBase.GetCurrentMethod(), l_e, false);
                    l_i32_Ergebnis = -1;
                }
                return (l_i32_Ergebnis);
            }
            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen("Datenbankverbindung nicht initialisiert Befehl nicht ausgeführt:\r\n" + in_str_CommandText, this.GetType(), MethodBase.GetCurrentMethod(), EventLogEntryType.FailureAudit);
            return (-1);
        }
        /// <summary>
        /// Runs nothing: the values are set to null and -1 is returned.
        /// </summary>
        public Int32 DatenbankDataReaderParameterBefehlAusführen(String in_str_BenutzerName, String in_str_Passwort, Type[] in_Types, out Object[][] out_o_Werte, String in_str_Kommando)
        {
            out_o_Werte = null;
            return (-1);
        }

        public Int32 DatenbankDataWriterParameterBefehlAusführen(String in_str_BenutzerName, String in_str_Passwort, Object[][] out_o_Werte, String in_str_Kommando)
        {
            Int32 l_i32_Ergebnis = -1;
            try
            {
                String str_VerbindungsString;
                // The connection string built here is not passed on. The call still records the
                // user, and with no stored address it throws into the catch below, which returns
                // -1.
                VerbindungsStringErstellen(in_str_BenutzerName, in_str_Passwort, out str_VerbindungsString);
                // Der Befehl wird für jede Zeile der Werte einmal ausgeführt, die Werte sind @p0, @p1, ...
                foreach (Object[] l_obj_Zeile in out_o_Werte)
                {
                    l_i32_Ergebnis = DatenbankBefehlMitParameternAusführen(in_str_BenutzerName, in_str_Passwort, in_str_Kommando, l_obj_Zeile);
                    if (l_i32_Ergebnis != 0)
                    {
                        break;
                    }
                }
            }
            catch (Exception l_e)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(in_str_Kommando, this.GetType(), MethodBase.GetCurrentMethod(), l_e);
                l_i32_Ergebnis = -1;
            }
            return (l_i32_Ergebnis);
        }
        /// <summary>
        /// Runs a query without parameters through the reader helper. The code scheme and the typed
        /// first-row result are the same.
        /// </summary>
        public Int32 DatenbankDataReaderBefehlAusführen(String in_str_BenutzerName, String in_str_Passwort, Type[] in_Types, out Object[] out_o_Werte, String in_str_Kommando)
        {
            return (DatenbankDataReaderMitParameternAusführen(in_str_BenutzerName, in_str_Passwort, in_Types, out out_o_Werte, in_str_Kommando));
        }
        /// <summary>
        /// Reads only the first row. The out array has in_Types.Length slots, and slot i is filled
        /// only when the column value's runtime type equals in_Types[i] exactly, so DBNull, or an
        /// Int32 read for a requested Int64, leaves null. With no rows the array stays null. The
        /// method returns 0 whenever the query ran, and on the same failures as the write helper
        /// returns -1 or ErrorCode.
        /// </summary>
        private Int32 DatenbankDataReaderMitParameternAusführen(String in_str_BenutzerName, String in_str_Passwort, Type[] in_Types, out Object[] out_o_Werte, String in_str_Kommando, params Object[] in_o_Parameter)
        {
            out_o_Werte = null;
            Int32 l_i32_Ergebnis = -1;
            try
            {
                String str_VerbindungsString;
                VerbindungsStringErstellen(in_str_BenutzerName, in_str_Passwort, out str_VerbindungsString);
                if (str_VerbindungsString != null)
                {
                    NpgsqlConnection l_Con = new NpgsqlConnection(str_VerbindungsString);
                    try
                    {
                        l_Con.Open();
                        NpgsqlCommand l_Cmd = new NpgsqlCommand(in_str_Kommando, l_Con);
                        ParameterHinzufügen(l_Cmd, in_o_Parameter, false);
                        NpgsqlDataReader l_dr = l_Cmd.ExecuteReader();
                        if (l_dr.HasRows)
                        {
                            out_o_Werte = new Object[in_Types.Length];
                            l_dr.Read();
                            try
                            {
                                // When the row has fewer columns than in_Types, GetValue throws.
                                // The inner catch reports it and leaves the remaining slots null,
                                // while the method still returns 0.
                                for (Int32 l_i32_Iterator = 0; l_i32_Iterator < in_Types.Length; l_i32_Iterator++)
                                {
                                    Object l_Obj = l_dr.GetValue(l_i32_Iterator);
                                    if (l_Obj.GetType() == in_Types[l_i32_Iterator])
                                    {
                                        out_o_Werte[l_i32_Iterator] = l_Obj;
                                    }
                                }
                            }
                            catch (Exception l_e)
                            {
                                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), l_e);
                            }
                            finally
                            {
                                l_dr.Close();
                                l_dr.Dispose();
                            }
                        }
                        l_i32_Ergebnis = 0;
                    }
                    catch (NpgsqlException l_NpgsqlE)
                    {
                        // Class-28 rejections are not reported here, since callers map the
                        // returned ErrorCode to an unknown-user status themselves.
                        if (!IstAnmeldeFehler(l_NpgsqlE))
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), l_NpgsqlE);
                        }
                        l_i32_Ergebnis = IstAnmeldeFehler(l_NpgsqlE) ? l_NpgsqlE.ErrorCode : -1;
                    }
                    catch (Exception l_e)
                    {
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), l_e);
                        l_i32_Ergebnis = -1;
                    }
                    finally
                    {
                        l_Con.Close();
                        l_Con.Dispose();
                    }
                }
            }
            catch (Exception l_e)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), l_e);
                l_i32_Ergebnis = -1;
            }
            return (l_i32_Ergebnis);
        }

        public Int32 DatenbankDataWriterBefehlAusführen(String in_str_BenutzerName, String in_str_Passwort, Object[] in_o_Werte, String in_str_Kommando)
        {
            try
            {
                String str_VerbindungsString;
                VerbindungsStringErstellen(in_str_BenutzerName, in_str_Passwort, out str_VerbindungsString);
                // Die Werte sind im Befehl die Parameter @p0, @p1, ...
                return (DatenbankBefehlMitParameternAusführen(in_str_BenutzerName, in_str_Passwort, in_str_Kommando, in_o_Werte));
            }
            catch (Exception l_e)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), l_e);
            }
            return (-1);
        }


        /// <summary>
        /// Reads the newest row, by descending "Index", of a device and channel table whose name
        /// comes from the serial and channel numbers. Example: serial 42 and channel 3 give "ID:
        /// 00000042 CH: 0003 Messdaten". A MAC address adds a parameterized filter. The out values
        /// keep their defaults (current UTC time, 0.0, status 0, error 23, null comment) when no
        /// row came back or the query failed.
        /// </summary>
        public Int32 LetzteMesswertTabellenZeileLesen(
                String in_str_BenutzerName, String in_str_Passwort,
                String in_str_MACAdresse, Decimal in_dec_SerienNummer,
                Int16 in_i16_KanalNummer,
                out DateTime out_dt_Uhrzeit, out Double out_dbl_Messwert,
                out Int64 out_i64_StatusCode, out Int64 out_i64_FehlerCode, out String out_str_Kommentar)
        {
            Int32 l_int_Ergebnis = -1;
            out_dbl_Messwert = 0.0;
            out_i64_FehlerCode = 23;
            out_i64_StatusCode = 0;
            out_dt_Uhrzeit = DateTime.UtcNow;
            out_str_Kommentar = null;
            Type[] l_arr_Typen;
            Object[] l_obj_Values;
            String l_strCommandText;
            Object[] l_obj_Parameter = new Object[0];

            // Expected column layout: time as an OLE Automation day count, measured value, error
            // code, status code, the MAC text and the comment. Column 2 feeds the error code and
            // column 3 the status code; the MAC column is read but not returned.
            l_arr_Typen = new Type[] { typeof(Double), typeof(Double), typeof(Int64), typeof(Int64), typeof(String), typeof(String)};

            l_strCommandText = "";
            if (in_str_MACAdresse != null)
            {
                l_strCommandText = String.Format(@"SELECT * FROM ""ID: {0:00000000} CH: {1:0000} Messdaten"" WHERE ""MAC-Adresse"" = @p0 ORDER BY ""Index"" DESC LIMIT 1", in_dec_SerienNummer, in_i16_KanalNummer);
                l_obj_Parameter = new Object[] { in_str_MACAdresse };
            }
            else
            {
                l_strCommandText = String.Format(@"SELECT * FROM ""ID: {0:00000000} CH: {1:0000} Messdaten"" ORDER BY ""Index"" DESC LIMIT 1", in_dec_SerienNummer, in_i16_KanalNummer);
            }
            l_int_Ergebnis = DatenbankDataReaderMitParameternAusführen(in_str_BenutzerName, in_str_Passwort, l_arr_Typen, out l_obj_Values, l_strCommandText, l_obj_Parameter);
            if (l_obj_Values != null)
            {
                // Slots whose types did not match are null. Convert turns them into 0, 0.0 or "",
                // and time 0 becomes the OLE Automation base date.
                out_dt_Uhrzeit = DateTime.FromOADate(Convert.ToDouble(l_obj_Values[0]));
                out_dbl_Messwert = Convert.ToDouble(l_obj_Values[1]);
                out_i64_FehlerCode = Convert.ToInt64(l_obj_Values[2]);
                out_i64_StatusCode = Convert.ToInt64(l_obj_Values[3]);
                out_str_Kommentar = Convert.ToString(l_obj_Values[5]);
            }
            return (l_int_Ergebnis);
        }
        /// <summary>
        /// Same query and defaults, with the comment column dropped.
        /// </summary>
        public Int32 LetzteMesswertTabellenZeileLesen(
                String in_str_BenutzerName, String in_str_Passwort,
                String in_str_MACAdresse, Decimal in_dec_SerienNummer,
                Int16 in_i16_KanalNummer,
                out DateTime out_dt_Uhrzeit, out Double out_dbl_Messwert,
                out Int64 out_i64_StatusCode, out Int64 out_i64_FehlerCode)
        {
            String l_str_Kommentar = "";
            Int32 l_int_Ergebnis = LetzteMesswertTabellenZeileLesen(in_str_BenutzerName, in_str_Passwort, in_str_MACAdresse, in_dec_SerienNummer, in_i16_KanalNummer, out out_dt_Uhrzeit, out
                out_dbl_Messwert, out out_i64_StatusCode, out out_i64_FehlerCode, out l_str_Kommentar);
            return (l_int_Ergebnis);
        }
        /// <summary>
        /// Always reads channel 1 of the device and returns that row's comment column as the
        /// configuration string. Measured value, status and error code are read and dropped.
        /// </summary>
        public Int32 LetzteSchaltModulKonfigurationLesen(
                String in_str_BenutzerName, String in_str_Passwort,
                String in_str_MACAdresse, Decimal in_dec_SerienNummer, 
                out DateTime out_dt_Uhrzeit,
                out String out_str_KonfigurationsString)
        {
            Double out_dbl_Messwert = 0;
            Int64 out_i64_FehlerCode = 23;
            Int64 out_i64_StatusCode = 0;
            out_dt_Uhrzeit = DateTime.UtcNow;
            out_str_KonfigurationsString = "";
            Int32 l_int_Ergebnis = LetzteMesswertTabellenZeileLesen(in_str_BenutzerName, in_str_Passwort, in_str_MACAdresse, in_dec_SerienNummer, 1, out out_dt_Uhrzeit, out
                out_dbl_Messwert, out out_i64_StatusCode, out out_i64_FehlerCode, out out_str_KonfigurationsString);
            return (l_int_Ergebnis);
        }

        public Int32 SchaltModulKonfigurationSpeichern(
                String in_str_BenutzerName, String in_str_Passwort,
                String in_str_MACAdresse, Decimal in_dec_SerienNummer, 
                DateTime in_dt_Uhrzeit,
                String in_str_KonfigurationsString)
        {
            Int32 l_i32_Ergebnis = -1;
            try
            {
                l_i32_Ergebnis = DatenbankBefehlMitParameternAusführen(in_str_BenutzerName, in_str_Passwort,
                    String.Format(@"INSERT INTO ""ID: {0:00000000} CH: {1:0000} Messdaten"" VALUES({2}, {3}, {4}, {5}, @p0, @p1)",
                        in_dec_SerienNummer, 1, in_dt_Uhrzeit.ToOADate().ToString(CultureInfo.InvariantCulture), 
                        Convert.ToDouble(0).ToString(CultureInfo.InvariantCulture), 
                        "0", "0"),
                    in_str_MACAdresse, in_str_KonfigurationsString);
                return (l_i32_Ergebnis);
            }
            catch (Exception l_e)
            {
                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), l_e);
            }
            return (l_i32_Ergebnis);
        }
        /// <summary>
        /// Reads the newest row, by OID, of the device and channel description table, so that table
        /// must have been created with OIDs. Expected types: OLE Automation time, name, text, a
        /// use-in-recording flag and a cycle time. Defaults stay when no row came back: a default
        /// DateTime, empty strings, false and 600000000.
        /// </summary>
        public Int32 LetzteModulBeschreibungTabellenZeileLesen(
            String in_str_BenutzerName, String in_str_Passwort, 
            Decimal in_dec_SerienNummer, Int16 in_i16_KanalNummer,
             out DateTime out_dt_Uhrzeit, out String out_str_KanalBeschreibungName, 
             out String out_str_KanalBeschreibungText,
             out bool out_VerwendeKanalInAufzeichnung , out Int64 out_i64_ZyklusZeit)
        {
            Int32 l_int_Ergebnis = -1;
            out_dt_Uhrzeit = new DateTime();
            out_str_KanalBeschreibungName = "";
            out_str_KanalBeschreibungText = "";
            out_VerwendeKanalInAufzeichnung = false;
            out_i64_ZyklusZeit = 600000000;
            Type[] l_arr_Typen;
            Object[] l_obj_Values;
            String l_strCommandText;

            l_arr_Typen = new Type[] { typeof(Double), typeof(String), typeof(String), typeof(Boolean), typeof(Int64)};

            l_strCommandText = String.Format(@"SELECT * FROM ""ID: {0:00000000} CH: {1:0000} ModulBeschreibung"" ORDER BY OID DESC LIMIT 1", in_dec_SerienNummer, in_i16_KanalNummer);
            l_int_Ergebnis = DatenbankDataReaderBefehlAusführen(in_str_BenutzerName, in_str_Passwort, l_arr_Typen, out l_obj_Values, l_strCommandText);
            if (l_obj_Values != null)
            {
                out_dt_Uhrzeit = DateTime.FromOADate(Convert.ToDouble(l_obj_Values[0]));
                out_str_KanalBeschreibungName = Convert.ToString(l_obj_Values[1]);
                out_str_KanalBeschreibungText = Convert.ToString(l_obj_Values[2]);
                out_VerwendeKanalInAufzeichnung = Convert.ToBoolean(l_obj_Values[3]);
                out_i64_ZyklusZeit = Convert.ToInt64(l_obj_Values[4]);
            }
            return (l_int_Ergebnis);
        }

        /// <summary>
        /// Fills a DataTable through an adapter that opens and closes its own connection from the
        /// string. The table is named after the text between the first two double quotes of the
        /// command. Example: SELECT * FROM "ID: 00000042 CH: 0003 Messdaten" gives the name ID:
        /// 00000042 CH: 0003 Messdaten. Returns null when filling fails.
        /// </summary>
        public System.Data.DataTable GebundeneDatenTabelle(String in_str_BenutzerName, String in_str_Passwort, String in_str_Kommando)
        {
            String str_VerbindungsString;
            System.Data.DataTable l_DataTable = null;
            VerbindungsStringErstellen(in_str_BenutzerName, in_str_Passwort, out str_VerbindungsString);
            if (str_VerbindungsString != null)
            {
                try
                {
                    NpgsqlDataAdapter l_dataAdapter = new NpgsqlDataAdapter(in_str_Kommando, str_VerbindungsString);
                    NpgsqlCommandBuilder l_commandBuilder = new NpgsqlCommandBuilder(l_dataAdapter);
                    l_DataTable = new System.Data.DataTable();
                    l_DataTable.Locale = System.Globalization.CultureInfo.InvariantCulture;
                    l_dataAdapter.Fill(l_DataTable);
                    String l_str_tmp = in_str_Kommando;
                    try
                    {
                        // Without any quote, IndexOf gives -1, so Substring(0) keeps the whole
                        // command, Remove(-1) then throws, and the whole command becomes the name.
                        // With a single quote, the name is everything after it.
                        l_str_tmp = in_str_Kommando.Substring(1 + in_str_Kommando.IndexOf("\""));
                        l_str_tmp = l_str_tmp.Remove(l_str_tmp.IndexOf("\""));
                    }
                    catch (Exception l_e)
                    {
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), l_e);
                    }
                    l_DataTable.TableName = l_str_tmp;
                }
                catch (Exception l_e)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), l_e);
                    l_DataTable = null;
                }
            }
            return (l_DataTable);
        }

        /// <summary>
        /// Rebuilds the view View_GesamtZeit as the sorted union of distinct "Zeit" values from all
        /// module tables, taken strictly between the start and stop times. Each module table is
        /// then left-joined to it on "Zeit". The view name is fixed, so each call replaces the view
        /// the previous call left. Module names are quote-escaped first. An empty module array
        /// leaves the view statement without a body, which fails and makes the method return null.
        /// </summary>
        public System.Data.DataTable TabellenAnsichtGenerieren(
                String in_str_BenutzerName, String in_str_Passwort,
                String[] in_arr_Module, DateTime in_dt_StartZeit, DateTime in_dt_StoppZeit)
        {
            in_arr_Module = BezeichnerMaskieren(in_arr_Module);
            String str_VerbindungsString;
            String l_strCommandText = @"CREATE OR REPLACE VIEW ""View_GesamtZeit"" AS ";
            System.Data.DataTable l_DataTable = null;
            VerbindungsStringErstellen(in_str_BenutzerName, in_str_Passwort, 200, out str_VerbindungsString);
            if (str_VerbindungsString != null)
            {
                try
                {
                    NpgsqlConnection l_Con = new NpgsqlConnection(str_VerbindungsString);
                    try
                    {
                        l_Con.Open();
                        try
                        {
                            NpgsqlCommand l_Cmd = new NpgsqlCommand(@"DROP VIEW ""View_GesamtZeit""", l_Con);
                            try
                            {
                                l_Cmd.ExecuteNonQuery();
                            }
                            catch (NpgsqlException l_NpgsqlE)
                            {
                                // SQLSTATE 42P01 (undefined table) is expected when no view exists
                                // yet and is not reported. In every case the method goes on to
                                // create the view.
                                if ((l_NpgsqlE as PostgresException)?.SqlState != "42P01")
                                {
                                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), l_NpgsqlE);
                                }
                            }
                            catch (Exception l_e)
                            {
                                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), l_e);
                            }

                            for (Int16 l_i16_Iterator = 0; l_i16_Iterator < in_arr_Module.Length; l_i16_Iterator++)
                            {
                                String l_strUnionBuilder;
                                // Times are compared as OLE Automation day counts written with the
                                // invariant culture. UNION removes times that occur in several
                                // tables, and the ORDER BY placed after the last SELECT sorts the
                                // whole union.
                                l_strUnionBuilder = String.Format(@"SELECT DISTINCT ""{0}"".""Zeit"" AS ""Zeit"" FROM ""{0}"" WHERE ""Zeit"" > {1} AND ""Zeit"" < {2}", in_arr_Module[l_i16_Iterator],
                                    in_dt_StartZeit.ToOADate().ToString(CultureInfo.InvariantCulture), in_dt_StoppZeit.ToOADate().ToString(CultureInfo.InvariantCulture));
                                if (l_i16_Iterator + 1 == in_arr_Module.Length)
                                {
                                    l_strUnionBuilder += @" ORDER BY ""Zeit"" ";
                                }
                                else
                                {
                                    l_strUnionBuilder += " UNION ";
                                }
                                l_strCommandText += l_strUnionBuilder;
                            }
                            l_Cmd = new NpgsqlCommand(l_strCommandText, l_Con);
                            l_Cmd.ExecuteNonQuery();

                            String l_strSelectBuilder = @"SELECT DISTINCT ""View_GesamtZeit"".""Zeit"", ";
                            for (Int16 l_i16_Iterator = 0; l_i16_Iterator < in_arr_Module.Length; l_i16_Iterator++)
                            {
                                String l_strAnhaengen;
                                // For each module: the value is shown only when FehlerCode is 0,
                                // the error code only when it is not 0, and the status only when
                                // it is not 0. Example: module A with error 0, value 3.5 and
                                // status 0 gives "A Messwert" 3.5 and nulls in the other two. A
                                // time with no row in A gives three nulls, because the comparisons
                                // with NULL are not true.
                                l_strAnhaengen = String.Format(@"CASE WHEN ""{0}"".""FehlerCode"" = 0 THEN ""{0}"".""Messwert"" ELSE null END AS ""{0} Messwert"", "
                                    + @"CASE WHEN ""{0}"".""FehlerCode"" = 0 THEN null ELSE ""{0}"".""FehlerCode"" END AS ""{0} FehlerCode"", "
                                    + @"CASE WHEN ""{0}"".""StatusCode"" = 0 THEN null ELSE ""{0}"".""StatusCode"" END AS ""{0} StatusCode""",
                                    in_arr_Module[l_i16_Iterator]);

                                if (l_i16_Iterator + 1 == in_arr_Module.Length)
                                {
                                    l_strAnhaengen += " FROM \"View_GesamtZeit\" ";
                                }
                                else
                                {
                                    l_strAnhaengen += ", ";
                                }
                                l_strSelectBuilder += l_strAnhaengen;
                            }
                            for (Int16 l_i16_Iterator = 0; l_i16_Iterator < in_arr_Module.Length; l_i16_Iterator++)
                            {
                                String l_strAnhaengen;
                                // LEFT JOIN keeps every time from the view, even those that some
                                // modules lack.
                                l_strAnhaengen = String.Format(@"LEFT JOIN ""{0}"" ON ""{0}"".""Zeit"" = ""View_GesamtZeit"".""Zeit"" ", in_arr_Module[l_i16_Iterator]);
                                l_strSelectBuilder += l_strAnhaengen;
                            }
                            l_strSelectBuilder += String.Format(@" ORDER BY ""View_GesamtZeit"".""Zeit""");

                            // The adapter fills through its own connection, opened from the same
                            // string, while l_Con is used only to drop and create the view.
                            NpgsqlDataAdapter l_dataAdapter = new NpgsqlDataAdapter(l_strSelectBuilder, str_VerbindungsString);
                            NpgsqlCommandBuilder l_commandBuilder = new NpgsqlCommandBuilder(l_dataAdapter);
                            l_DataTable = new System.Data.DataTable();
                            l_DataTable.Locale = System.Globalization.CultureInfo.InvariantCulture;
                            l_dataAdapter.Fill(l_DataTable);
                            l_dataAdapter.Dispose();
                        }
                        catch (Exception l_e)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), l_e);
                        }
                        finally
                        {
                            l_Con.Close();
                            l_Con.Dispose();
                        }
                    }
                    catch (Exception l_e)
                    {
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), l_e);
                    }
                }
                catch (Exception l_e)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), l_e);
                }
            }
            return (l_DataTable);
        }
        /// <summary>
        /// Same as the overload above, except that it takes every time after the start with no
        /// upper bound. l_Con is closed once the view exists, because the fill below uses the
        /// adapter's own connection.
        /// </summary>
        public System.Data.DataTable TabellenAnsichtGenerieren(
                String in_str_BenutzerName, String in_str_Passwort,
                String[] in_arr_Module, DateTime in_dt_StartZeit)
        {
            in_arr_Module = BezeichnerMaskieren(in_arr_Module);
            String str_VerbindungsString;
            String l_strCommandText = @"CREATE OR REPLACE VIEW ""View_GesamtZeit"" AS ";
            System.Data.DataTable l_DataTable = null;
            VerbindungsStringErstellen(in_str_BenutzerName, in_str_Passwort, 200, out str_VerbindungsString);
            if (str_VerbindungsString != null)
            {
                try
                {
                    NpgsqlConnection l_Con = new NpgsqlConnection(str_VerbindungsString);
                    try
                    {
                        l_Con.Open();
                        try
                        {
                            NpgsqlCommand l_Cmd = new NpgsqlCommand(@"DROP VIEW ""View_GesamtZeit""", l_Con);
                            try
                            {
                                l_Cmd.ExecuteNonQuery();
                            }
                            catch (NpgsqlException l_NpgsqlE)
                            {
                                // Same handling as in the first overload: a missing view is not
                                // reported, and the method continues with the creation.
                                if ((l_NpgsqlE as PostgresException)?.SqlState != "42P01")
                                {
                                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), l_NpgsqlE);
                                }
                            }
                            catch (Exception l_e)
                            {
                                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), l_e);
                            }

                            for (Int16 l_i16_Iterator = 0; l_i16_Iterator < in_arr_Module.Length; l_i16_Iterator++)
                            {
                                String l_strUnionBuilder;
                                // Only the lower bound is applied, with the same invariant-culture
                                // day count.
                                l_strUnionBuilder = String.Format(@"SELECT DISTINCT  ""{0}"".""Zeit"" AS ""Zeit"" FROM ""{0}"" WHERE ""Zeit"" > {1}", in_arr_Module[l_i16_Iterator],
                                    in_dt_StartZeit.ToOADate().ToString(CultureInfo.InvariantCulture));
                                if (l_i16_Iterator + 1 == in_arr_Module.Length)
                                {
                                    l_strUnionBuilder += @" ORDER BY ""Zeit"" ";
                                }
                                else
                                {
                                    l_strUnionBuilder += " UNION ";
                                }
                                l_strCommandText += l_strUnionBuilder;
                            }
                            // The view must exist before the SELECT below is built and run against
                            // it.
                            l_Cmd = new NpgsqlCommand(l_strCommandText, l_Con);
                            l_Cmd.ExecuteNonQuery();
                            l_Con.Close();
                            String l_strSelectBuilder = @"SELECT DISTINCT ""View_GesamtZeit"".""Zeit"", ";
                            for (Int16 l_i16_Iterator = 0; l_i16_Iterator < in_arr_Module.Length; l_i16_Iterator++)
                            {
                                String l_strAnhaengen;
                                l_strAnhaengen = String.Format(@"CASE WHEN ""{0}"".""FehlerCode"" = 0 THEN ""{0}"".""Messwert"" ELSE null END AS ""{0} Messwert"", "
                                    + @"CASE WHEN ""{0}"".""FehlerCode"" = 0 THEN null ELSE ""{0}"".""FehlerCode"" END AS ""{0} FehlerCode"", "
                                    + @"CASE WHEN ""{0}"".""StatusCode"" = 0 THEN null ELSE ""{0}"".""StatusCode"" END AS ""{0} StatusCode""",
                                in_arr_Module[l_i16_Iterator]);

                                if (l_i16_Iterator + 1 == in_arr_Module.Length)
                                {
                                    l_strAnhaengen += " FROM \"View_GesamtZeit\" ";
                                }
                                else
                                {
                                    l_strAnhaengen += ", ";
                                }
                                l_strSelectBuilder += l_strAnhaengen;
                            }
                            for (Int16 l_i16_Iterator = 0; l_i16_Iterator < in_arr_Module.Length; l_i16_Iterator++)
                            {
                                String l_strAnhaengen;
                                l_strAnhaengen = String.Format(@"LEFT JOIN ""{0}"" ON ""{0}"".""Zeit"" = ""View_GesamtZeit"".""Zeit"" ", in_arr_Module[l_i16_Iterator]);
                                l_strSelectBuilder += l_strAnhaengen;
                            }
                            l_strSelectBuilder += String.Format(@" ORDER BY ""View_GesamtZeit"".""Zeit""");

                            NpgsqlDataAdapter l_dataAdapter = new NpgsqlDataAdapter(l_strSelectBuilder, str_VerbindungsString);
                            NpgsqlCommandBuilder l_commandBuilder = new NpgsqlCommandBuilder(l_dataAdapter);
                            l_DataTable = new System.Data.DataTable();
                            l_DataTable.Locale = System.Globalization.CultureInfo.InvariantCulture;
                            l_dataAdapter.Fill(l_DataTable);
                        }
                        catch (Exception l_e)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), l_e);
                        }
                        finally
                        {
                            l_Con.Close();
                            l_Con.Dispose();
                        }
                    }
                    catch (Exception l_e)
                    {
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), l_e);
                    }
                }
                catch (Exception l_e)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), l_e);
                }
            }
            return (l_DataTable);
        }
        /// <summary>
        /// Same as the other overloads, but the union takes all times of every module table without
        /// any time filter.
        /// </summary>
        public System.Data.DataTable TabellenAnsichtGenerieren(
                String in_str_BenutzerName, String in_str_Passwort,
                String[] in_arr_Module)
        {
            in_arr_Module = BezeichnerMaskieren(in_arr_Module);
            String str_VerbindungsString;
            String l_strCommandText = @"CREATE OR REPLACE VIEW ""View_GesamtZeit"" AS ";
            System.Data.DataTable l_DataTable = null;
            VerbindungsStringErstellen(in_str_BenutzerName, in_str_Passwort, 200, out str_VerbindungsString);
            if (str_VerbindungsString != null)
            {
                try
                {
                    NpgsqlConnection l_Con = new NpgsqlConnection(str_VerbindungsString);
                    try
                    {
                        l_Con.Open();
                        try
                        {
                            NpgsqlCommand l_Cmd = new NpgsqlCommand(@"DROP VIEW ""View_GesamtZeit""", l_Con);
                            try
                            {
                                l_Cmd.ExecuteNonQuery();
                            }
                            catch (NpgsqlException l_NpgsqlE)
                            {
                                // Same handling as in the other overloads: a missing view is not
                                // reported.
                                if ((l_NpgsqlE as PostgresException)?.SqlState != "42P01")
                                {
                                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), l_NpgsqlE);
                                }
                            }
                            catch (Exception l_e)
                            {
                                FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), l_e);
                            }

                            for (Int16 l_i16_Iterator = 0; l_i16_Iterator < in_arr_Module.Length; l_i16_Iterator++)
                            {
                                String l_strUnionBuilder;
                                // Without a WHERE clause, the view covers every time recorded in
                                // any of the module tables.
                                l_strUnionBuilder = String.Format(@"SELECT DISTINCT  ""{0}"".""Zeit"" AS ""Zeit"" FROM ""{0}""", in_arr_Module[l_i16_Iterator]);
                                if (l_i16_Iterator + 1 == in_arr_Module.Length)
                                {
                                    l_strUnionBuilder += @" ORDER BY ""Zeit"" ";
                                }
                                else
                                {
                                    l_strUnionBuilder += " UNION ";
                                }
                                l_strCommandText += l_strUnionBuilder;
                            }
                            l_Cmd = new NpgsqlCommand(l_strCommandText, l_Con);
                            l_Cmd.ExecuteNonQuery();
                            l_Con.Close();
                            String l_strSelectBuilder = @"SELECT DISTINCT ""View_GesamtZeit"".""Zeit"", ";
                            for (Int16 l_i16_Iterator = 0; l_i16_Iterator < in_arr_Module.Length; l_i16_Iterator++)
                            {
                                String l_strAnhaengen;
                                l_strAnhaengen = String.Format(@"CASE WHEN ""{0}"".""FehlerCode"" = 0 THEN ""{0}"".""Messwert"" ELSE null END AS ""{0} Messwert"", "
                                    + @"CASE WHEN ""{0}"".""FehlerCode"" = 0 THEN null ELSE ""{0}"".""FehlerCode"" END AS ""{0} FehlerCode"", "
                                    + @"CASE WHEN ""{0}"".""StatusCode"" = 0 THEN null ELSE ""{0}"".""StatusCode"" END AS ""{0} StatusCode""",
                                in_arr_Module[l_i16_Iterator]);

                                if (l_i16_Iterator + 1 == in_arr_Module.Length)
                                {
                                    l_strAnhaengen += " FROM \"View_GesamtZeit\" ";
                                }
                                else
                                {
                                    l_strAnhaengen += ", ";
                                }
                                l_strSelectBuilder += l_strAnhaengen;
                            }
                            for (Int16 l_i16_Iterator = 0; l_i16_Iterator < in_arr_Module.Length; l_i16_Iterator++)
                            {
                                String l_strAnhaengen;
                                l_strAnhaengen = String.Format(@"LEFT JOIN ""{0}"" ON ""{0}"".""Zeit"" = ""View_GesamtZeit"".""Zeit"" ", in_arr_Module[l_i16_Iterator]);
                                l_strSelectBuilder += l_strAnhaengen;
                            }
                            // The final sort is by the view's time column, so rows come back in
                            // time order across all modules.
                            l_strSelectBuilder += " ORDER BY \"View_GesamtZeit\".\"Zeit\"";

                            NpgsqlDataAdapter l_dataAdapter = new NpgsqlDataAdapter(l_strSelectBuilder, str_VerbindungsString);
                            NpgsqlCommandBuilder l_commandBuilder = new NpgsqlCommandBuilder(l_dataAdapter);
                            l_DataTable = new System.Data.DataTable();
                            l_DataTable.Locale = System.Globalization.CultureInfo.InvariantCulture;
                            l_dataAdapter.Fill(l_DataTable);
                        }
                        catch (Exception l_e)
                        {
                            FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), l_e);
                        }
                        finally
                        {
                            l_Con.Close();
                            l_Con.Dispose();
                        }
                    }
                    catch (Exception l_e)
                    {
                        FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), l_e);
                    }
                }
                catch (Exception l_e)
                {
                    FehlerBerichtErstattung.FehlerBerichtErstattung.Erzeugen(null, this.GetType(), MethodBase.GetCurrentMethod(), l_e);
                }
            }
            return (l_DataTable);
        }
    }
}
