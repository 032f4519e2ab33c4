using System;
using System.Text;
using System.Data;

using System.Net;

namespace DatenbankVerbindungShared
{
    /// <summary>
    /// Contract every database backend implements: connecting, user and rights management, generic
    /// commands, reading measured values and channel descriptions, switching-module settings and
    /// table views.
    /// </summary>
    public interface iDatenbankVerbindung
    {
        /// <summary>
        /// Connection string used by the implementation; read-only through this contract.
        /// </summary>
        string SQLConnectionString
        {
            get;
        }
        /// <summary>
        /// Port of the database server as an int; its range is not checked by this contract.
        /// </summary>
        int SQLPort
        {
            get;
        }
        /// <summary>
        /// Server address of the current connection; read-only here.
        /// </summary>
        IPAddress IPAddress
        {
            get;
        }
        /// <summary>
        /// Name of the database in use.
        /// </summary>
        string SQLDatenbank
        {
            get;
        }
        
        /// <summary>
        /// Name identifying this connection type.
        /// </summary>
        string DatenbankVerbindungsName();

        /// <summary>
        /// Text describing the connection for inclusion in a report.
        /// </summary>
        string TextFürReport();

        /// <summary>
        /// Herstellen der Datenbank Verbindung
        /// </summary>
        /// <param name="in_str_FileName">Dessen Sinn ist anzugeben, wo die Logon Informationen abgelegt sind</param>
        DatenBankStatus DatenbankVerbindung(string in_str_FileName);

        /// <summary>
        /// Herstellen der Datenbank Verbindung
        /// </summary>
        /// <param name="in_str_FileName">Dessen Sinn ist anzugeben, wo die Logon Informationen abgelegt sind</param>
        /// <param name="in_str_BenutzerName">Dessen Sinn ist der Benutzer für den Login</param>
        /// <param name="in_str_MD5Sum_Passwort">Dessen Sinn ist das richtige Passwort</param>
        DatenBankStatus DatenbankVerbindung(string in_str_FileName, string in_str_BenutzerName, string in_str_MD5Sum_Passwort);

        /// <summary>
        /// Herstellen der Datenbank Verbindung
        /// </summary>
        /// <param name="in_str_QualifizierterNameDesSQLServers">Dessen Sinn ist den Servernamen bekannt zu geben</param>
        /// <param name="in_i32_PortNummer">Dessen Sinn ist die Angabe der Portnummer</param>
        /// <param name="in_str_DatenbankName">Dessen Sinn ist der Name der Datenbank</param>
        /// <param name="in_str_BenutzerName">Dessen Sinn ist der Benutzer für den Login</param>
        /// <param name="in_str_MD5Sum_Passwort">Dessen Sinn ist das richtige Passwort</param>
        DatenBankStatus DatenbankVerbindung(string in_str_QualifizierterNameDesSQLServers, int in_i32_PortNummer, string in_str_DatenbankName, string in_str_BenutzerName, string in_str_MD5Sum_Passwort);

        /// <summary>
        /// Same as the overload taking a server name, but addresses the server by IPAddress.
        /// </summary>
        DatenBankStatus DatenbankVerbindung(IPAddress in_IPAdresseDesSQLServers, int in_i32_PortNummer, string in_str_DatenbankName, string in_str_BenutzerName, string in_str_MD5Sum_Passwort);
        
        /// <summary>
        /// Prüft, ob die Datenbank Verbindung besteht
        /// </summary>
        /// <param name="in_str_BenutzerName">Benutzername für den Login</param>
        /// <param name="in_str_MD5Sum_Passwort">Passwort für den Login</param>
        DatenBankStatus DatenbankVerbindungPrüfen(string in_str_BenutzerName, string in_str_MD5Sum_Passwort);

        /// <summary>
        /// Nur zum Login verwenden
        /// </summary>
        /// <param name="in_str_BenutzerName">Name des Users bei dem Serovermanagementstudio</param>
        /// <param name="in_str_MD5Sum_Passwort">Passwort ist MD5 Hash Summe</param>
        void AnDatenbankAnmelden(string in_str_BenutzerName, string in_str_MD5Sum_Passwort);

        /// <param name="in_str_DatenbankAdmin">Dessen Sinn ist der DBA Benutzer</param>
        /// <param name="in_str_AdminPasswort">Dessen Sinn ist der DBA Passwort</param>
        /// <param name="in_IPAdresseDesDatenbankservers">Dessen Sinn ist die IPAdresse des Datenbankservers</param>
        /// <param name="in_i32_DatenbankPortNummer">Dessen Sinn ist die Portnummer der Datenbank</param>
        DatenBankStatus BelreDorBenutzerErstellen(string in_str_DatenbankAdmin, string in_str_AdminPasswort, IPAddress in_IPAdresseDesDatenbankservers, int in_i32_DatenbankPortNummer);

        /// <summary>
        /// Anlegen eines neuen Benutzer
        /// </summary>
        /// <admFunction>Automatisch Rechte erteilen und anderes</admFunction>
        /// <param name="in_str_BenutzerName">Datenbank Benutzer für PostgreSQL User || SQL Benutzer Name für MS SQL ODBC/OLE DB</param>
        /// <param name="in_str_MD5Sum_Passwort">Datenbank Benutzer für PostgreSQL User || SQL Benutzer Passwort für MS SQL ODBC/OLE DB</param>
        /// <param name="in_str_AdminUserName">Admin User Name</param>
        /// <param name="in_str_MD5Sum_AdminPasswort">Admin Passwort</param>
        DatenBankStatus NeuenBenutzerAnlegen(string in_str_BenutzerName, string in_str_MD5Sum_Passwort, 
                                             string in_str_AdminUserName, string in_str_MD5Sum_AdminPasswort);

        /// <summary>
        /// Benutzer Sperren
        /// </summary>
        /// <admFunction>Automatisch Rechte erteilen und anderes</admFunction>
        /// <param name="in_str_BenutzerName">Datenbank Benutzer für PostgreSQL User || SQL Benutzer Name für MS SQL ODBC/OLE DB</param>
        /// <param name="in_str_AdminUserName">Admin User Name</param>
        /// <param name="in_str_MD5Sum_AdminPasswort">Admin Passwort</param>
        /// <param name="in_str_GrundFürSperrung">Grund für Sperre</param>
        DatenBankStatus BenutzerSperren(string in_str_BenutzerName, string in_str_AdminUserName, string in_str_MD5Sum_AdminPasswort, string in_str_GrundFürSperrung);

        /// <summary>
        /// Benutzer neues Passwort zuweisen
        /// </summary>
        /// <admFunction>Automatisch Rechte erteilen und anderes</admFunction>
        /// <param name="in_str_BenutzerName">Datenbank Benutzer für PostgreSQL User || SQL Benutzer Name für MS SQL ODBC/OLE DB</param>
        /// <param name="in_str_AdminUserName">Admin User Name</param>
        /// <param name="in_str_MD5Sum_AdminPasswort">Admin Passwort</param>
        /// <param name="in_str_GrundFürNeuzuweisung">Grund für neue Zuweisung</param>
        /// <param name="out_str_NeuesPasswort">Benutzerpasswort</param>
        DatenBankStatus BenutzerNeuesPasswortZuweisen(string in_str_BenutzerName, string in_str_AdminUserName, string in_str_MD5Sum_AdminPasswort, string in_str_GrundFürNeuzuweisung, out string out_str_NeuesPasswort);

        /// <summary>
        /// Benutzerpasswort ändern
        /// </summary>
        /// <admFunction>Automatisch Rechte erteilen und anderes</admFunction>
        /// <param name="in_str_BenutzerName">Datenbank Benutzer für PostgreSQL User || SQL Benutzer Name für MS SQL ODBC/OLE DB</param>
        /// <param name="in_str_NeuesPasswort">MD5 Summe des neuen Passworts</param>
        /// <param name="in_str_AltesPasswort">MD5 Summe des alten Passworts</param>
        /// <param name="in_str_AdminUserName">Admin User Name</param>
        /// <param name="in_str_MD5Sum_AdminPasswort">Admin Passwort</param>
        /// <param name="in_str_GrundFürPasswortänderung">Grund für Passwortänderung</param>
        DatenBankStatus BenutzerPasswortÄndern(string in_str_BenutzerName, string in_str_NeuesPasswort, string in_str_AltesPasswort,
                                               string in_str_AdminUserName, string in_str_MD5Sum_AdminPasswort, string in_str_GrundFürPasswortänderung);

        /// <summary>
        /// Passwort kann nur vom Administrieren geändert werden, Usernamen und Adminusernamen sind zu unterscheiden
        /// (Insertieren und so weiter erlauben)
        /// (Ändern erlauben)
        /// (Aufzeichnung starten oder stoppen erlauben)
        /// </summary>
        /// <admFunction>Automatisch Rechte erteilen und anderes</admFunction>
        /// <param name="in_str_BenutzerName">Datenbank Benutzer für PostgreSQL User || SQL Benutzer Name für MS SQL ODBC/OLE DB</param>
        /// <param name="in_str_AdminUserName">Admin User Name</param>
        /// <param name="in_str_MD5Sum_AdminPasswort">Admin Passwort</param>
        /// <param name="in_str_GrundFürNeuzuweisung">Grund für neue Zuordnung</param>
        /// <param name="in_b_InitialisierenErlauben">Ermöglichen von Initialisieren und Kanalbeschreibungsliste erstellen</param>
        /// <param name="in_b_EinstellungenÄndernErlauben">Ermöglichen von änderungen in der Datenbank</param>
        /// <param name="in_b_AufzeichnungEinstellenÄndernErlauben">Ermöglichen, Aufzeichnung zu starten bzw. zu stoppen</param>
        /// <returns>Rückgabestatus</returns>
        DatenBankStatus BenutzerZugriffsrechteÄndern(string in_str_BenutzerName,
                                                     string in_str_AdminUserName, string in_str_MD5Sum_AdminPasswort, string in_str_GrundFürNeuzuweisung,
                                                     bool in_b_Sperren,
                                                     bool in_b_InitialisierenErlauben, bool in_b_EinstellungenÄndernErlauben, bool in_b_AufzeichnungEinstellenÄndernErlauben);

        /// <summary>
        /// Neue Tabelle muss angelegt werden und auch kann.
        /// </summary>
        /// <param name="in_str_NameDerTabelle">Eineindeutiger Name der Tabelle</param>
        /// <param name="in_str_NameDerSpalten">Die Namen der Spalten der Datenbank</param>
        /// <param name="in_TypeDerSpalten">Die Datentypen der Spalten der Datenbank</param>
        /// <param name="in_i32_PrimaryKey">Spaltennummer des Primary Keys</param>
        /// <returns>
        /// Ja = 0
        /// Nein = -1
        /// </returns>
        int NeueTabelleAnlegen(string in_str_NameDerTabelle,
                               string[] in_str_NameDerSpalten, Type[] in_TypeDerSpalten,
                               int? in_i32_PrimaryKey, bool in_b_OIDS);

        /// <summary>
        /// Führt ein SQL Befehl aus, wobei der Rückgabewert der Fehler mit 0 (OK) und größer 0 falls ein Fehler auftritt
        /// </summary>
        /// <param name="in_str_BenutzerName">Benutzername</param>
        /// <param name="in_str_Passwort">MD5 Sum des Passworts</param>
        /// <param name="in_str_CommandText">auszuführendes Kommando</param>
        /// <returns>Rückgabe des Status der Ausführung</returns>
        int DatenbankAllgemeinenBefehlAusführen(string in_str_BenutzerName, string in_str_Passwort, string in_str_CommandText);

        /// <summary>
        /// Diese Methode führt einen Befehl aus und returniert die Parameter schon als zuweisbare klasse, zum Beispiel StringBuilder ist nicht erlaubt, aber System.Text.String ist ok
        /// </summary>
        /// <param name="in_str_BenutzerName">In-Parameter - Name des Benutzers</param>
        /// <param name="in_str_Passwort">In-Parameter - Passwort des Benutzers</param>
        /// <param name="in_Types">In-Parameter - Werte als Typenklasse  die oben mit anzugebende ist ist und im Befehlsstring vorkommen muss positioniert</param>
        /// <param name="out_o_Werte">Out-Parameter - Werte d.h. erstmal etwas reserviert</param>
        /// <param name="in_str_Kommando">Ausführender Befehl wurden fehler gefunden, bishierhin</param>
        int DatenbankDataReaderParameterBefehlAusführen(string in_str_BenutzerName, string in_str_Passwort, Type[] in_Types,
                                                        out object[][] out_o_Werte, string in_str_Kommando);

        /// <summary>
        /// Diese Methode führt einen Befehl aus und returniert die Parameter schon als zuweisbare klasse, zum Beispiel StringBuilder ist nicht erlaubt, aber System.Text.String ist ok
        /// </summary>
        /// <param name="in_str_BenutzerName">In-Parameter - Name des Benutzers</param>
        /// <param name="in_str_Passwort">In-Parameter - Passwort des Benutzers</param>
        /// <param name="out_o_Werte">In-Parameter - Werte werden geschrieben, mit denen Ausgeführt am besten auch für die Spaltengröße prüfen</param>
        /// <param name="in_str_Kommando">Ausführender Befehl wurden fehler gefunden, bishierhin</param>
        int DatenbankDataWriterParameterBefehlAusführen(string in_str_BenutzerName, string in_str_Passwort, object[][] out_o_Werte, string in_str_Kommando);

        /// <summary>
        /// Diese Methode führt einen Befehl aus und returniert die Parameter schon als zuweisbare klasse, zum Beispiel StringBuilder ist nicht erlaubt, aber System.Text.String ist ok
        /// </summary>
        /// <param name="in_str_BenutzerName">In-Parameter - Name des Benutzers</param>
        /// <param name="in_str_Passwort">In-Parameter - Passwort des Benutzers</param>
        /// <param name="in_Types">In-Parameter - Werte als Typenklasse  die oben mit anzugebende ist ist und im Befehlsstring vorkommen muss positioniert</param>
        /// <param name="out_o_Werte">Out-Parameter - Werte d.h. erstmal etwas reserviert</param>
        /// <param name="in_str_Kommando">Ausführender Befehl wurden fehler gefunden, bishierhin</param>
        int DatenbankDataReaderBefehlAusführen(string in_str_BenutzerName, string in_str_Passwort, Type[] in_Types,
                                               out object[] out_o_Werte, string in_str_Kommando);

        /// <summary>
        /// Diese Methode führt einen Befehl aus und returniert die Parameter schon als zuweisbare klasse, zum Beispiel StringBuilder ist nicht erlaubt, aber System.Text.String ist ok
        /// </summary>
        /// <param name="in_str_BenutzerName">In-Parameter - Name des Benutzers</param>
        /// <param name="in_str_Passwort">In-Parameter - Passwort des Benutzers</param>
        /// <param name="out_o_Werte">In-Parameter - Werte d.h. erstmal etwas reserviert</param>
        /// <param name="in_str_Kommando">Ausführender Befehl wurden fehler gefunden, bishierhin</param>
        int DatenbankDataWriterBefehlAusführen(string in_str_BenutzerName, string in_str_Passwort, object[] out_o_Werte, string in_str_Kommando);

        /// <summary>
        /// Lesen vom letzten gesendetem Messwert aus der Datenbank
        /// </summary>
        /// <param name="in_str_BenutzerName">In-Parameter - Name des Benutzers</param>
        /// <param name="in_str_Passwort">In-Parameter - Passwort des Benutzers</param>
        /// <param name="in_str_MACAdresse">In-Parameter - MAC Adresse zum zugreifen</param>
        /// <param name="in_dec_SerienNummer">In-Parameter - SerienNummer auf dem Modul</param>
        /// <param name="in_i16_KanalNummer">In-Parameter - KanalNummer</param>
        /// <param name="out_dt_Uhrzeit">Out-Parameter - Uhrzeit auch schon auf 1000stel auf und abrunden, kann auch sein, dass fehler vorkommt 
        /// vor ca. 1/1000 Sekunde wurde ein Messwert gesendet, da nicht 1/1000 s auswerten geht. Wichtig ist, dass die tochterklasse 2010,12.12 12:12:12.120 zurückgibt wird nun auf 1/1000
        /// geprüft. </param>
        /// <param name="out_dbl_Messwert">Out-Parameter - MesswertDatenbankPuffer mit letztem Messwert</param>
        /// <param name="out_i64_StatusCode">Out-Parameter - StatusCode ist Sonderbehandlung von Messwert. Siehe Enum EventCodes</param>
        /// <param name="out_i64_FehlerCode">Out-Parameter - FehlerCode vom Controller</param>
        int LetzteMesswertTabellenZeileLesen(string in_str_BenutzerName, string in_str_Passwort,
                                             string in_str_MACAdresse, decimal in_dec_SerienNummer, Int16 in_i16_KanalNummer,
                                             out DateTime out_dt_Uhrzeit,
                                             out double out_dbl_Messwert, out Int64 out_i64_StatusCode, out Int64 out_i64_FehlerCode);

        /// <summary>
        /// Same as the overload above, additionally returning the comment stored with the row in
        /// out_str_KommentarOut.
        /// </summary>
        int LetzteMesswertTabellenZeileLesen(string in_str_BenutzerName, string in_str_Passwort,
                                             string in_str_MACAdresse, decimal in_dec_SerienNummer, Int16 in_i16_KanalNummer,
                                             out DateTime out_dt_Uhrzeit,
                                             out double out_dbl_Messwert, out Int64 out_i64_StatusCode, out Int64 out_i64_FehlerCode,
                                             out string out_str_Kommentar);

        /// <summary>
        /// Reads the most recent configuration string saved for the switching module identified by
        /// MAC address and serial number, together with its timestamp.
        /// </summary>
        int LetzteSchaltModulKonfigurationLesen(string in_str_BenutzerName, string in_str_Passwort,
                                                string in_str_MACAdresse,
                                                decimal in_dec_SerienNummer,
                                                out DateTime out_dt_Uhrzeit,
                                                out string out_str_KonfigurationsString);

        /// <summary>
        /// Stores a configuration string for the switching module with the given timestamp;
        /// LetzteSchaltModulKonfigurationLesen returns the most recent one.
        /// </summary>
        int SchaltModulKonfigurationSpeichern(string in_str_BenutzerName, string in_str_Passwort,
                                              string in_str_MACAdresse,
                                              decimal in_dec_SerienNummer,
                                              DateTime in_dt_Uhrzeit,
                                              string in_str_KonfigurationsString);
        /// <summary>
        /// Lesen vom letzten Kanalbeschreibungstext aus der Datenbank
        /// </summary>
        /// <param name="in_str_BenutzerName">In-Parameter - Name des Benutzers</param>
        /// <param name="in_str_Passwort">In-Parameter - Passwort des Benutzers</param>
        /// <param name="in_dec_SerienNummer">In-Parameter - SerienNummer des Moduls</param>
        /// <param name="in_i16_KanalNummer">In-Parameter - KanalNummer</param>
        /// <param name="out_dt_Uhrzeit">Out-Parameter - KanalBeschreibungUhrzeit</param>
        /// <param name="out_str_KanalBeschreibungName">Out-Parameter - KanalBeschreibungName</param>
        /// <param name="out_str_KanalBeschreibungText">Out-Parameter - KanalBeschreibungKommentar</param>
        /// <param name="out_VerwendeKanalInAufzeichnung">Out-Parameter - VerwendeKanalInAufzeichnung</param>
        /// <param name="out_i64_ZyklusZeit">In Ticks zu 100 ns</param>
        /// <returns>Rückgabe kein Datum ist bitte abzufangen</returns>
        int LetzteModulBeschreibungTabellenZeileLesen(string in_str_BenutzerName, string in_str_Passwort, 
            decimal in_dec_SerienNummer, Int16 in_i16_KanalNummer, 
            out DateTime out_dt_Uhrzeit, out string out_str_KanalBeschreibungName, out string out_str_KanalBeschreibungText,
            out bool out_VerwendeKanalInAufzeichnung, out Int64 out_i64_ZyklusZeit);

        /// <summary>
        /// Auslesen die gesamte Informations der Datenbank
        /// </summary>
        /// <param name="in_str_BenutzerName">In-Parameter - Name des Benutzers</param>
        /// <param name="in_str_Passwort">In-Parameter - Passwort des Benutzers</param>
        /// <param name="in_str_Kommando">kannst du selbst davon ausführen und der gleichen bekommst du eine gebundene Tabelle</param>
        /// <returns>Auslesen die gesamte Informations der Datenbank</returns>
        DataTable GebundeneDatenTabelle(string in_str_BenutzerName, string in_str_Passwort, string in_str_Kommando);

        /// <summary>
        /// Auslesen alle geforderten Informationen der Datenbank
        /// </summary>
        /// <param name="in_str_BenutzerName">In-Parameter - Name des Benutzers</param>
        /// <param name="in_str_Passwort">In-Parameter - Passwort des Benutzers</param>
        /// <param name="in_arr_Module">Devices die als Zeilennummer angezeigt werden sollen</param>
        /// <returns>Table mit den Werten. Kanäle als Spalten MACAdresse und Serennummer als Zeile</returns>
        DataTable TabellenAnsichtGenerieren(string in_str_BenutzerName, string in_str_Passwort, string[] in_arr_Module);

        /// <summary>
        /// Auslesen alle geforderten Informationen der Datenbank
        /// </summary>
        /// <param name="in_str_BenutzerName">In-Parameter - Name des Benutzers</param>
        /// <param name="in_str_Passwort">In-Parameter - Passwort des Benutzers</param>
        /// <param name="in_arr_Module">Devices die als Zeilennummer angezeigt werden sollen</param>
        /// <param name="in_dt_StartZeit">Startzeit ab wann gelesen werden soll</param>
        /// <returns>Table mit den Werten. Kanäle als Spalten MACAdresse und Serennummer als Zeile</returns>
        DataTable TabellenAnsichtGenerieren(string in_str_BenutzerName, string in_str_Passwort, string[] in_arr_Module, DateTime in_dt_StartZeit);

        /// <summary>
        /// Auslesen alle geforderten Informationen der Datenbank
        /// </summary>
        /// <param name="in_str_BenutzerName">In-Parameter - Name des Benutzers</param>
        /// <param name="in_str_Passwort">In-Parameter - Passwort des Benutzers</param>
        /// <param name="in_dt_StartZeit">Startzeit ab wann gelesen werden soll</param>
        /// <param name="in_dt_StoppZeit">Endzeit bis wann gelesen werden soll</param>
        /// <param name="in_arr_Module">Devices die als Zeilennummer angezeigt werden sollen</param>
        /// <returns>Table mit den Werten. Kanäle als Spalten MACAdresse und Serennummer als Zeile</returns>
        DataTable TabellenAnsichtGenerieren(string in_str_BenutzerName, string in_str_Passwort, string[] in_arr_Module, DateTime in_dt_StartZeit, DateTime in_dt_StoppZeit);
    }
}
