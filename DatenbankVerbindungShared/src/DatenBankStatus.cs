namespace DatenbankVerbindungShared
{
    /// <summary>
    /// Status codes 0 to 6 and 20 to 23 describe the connection, 10 and 11 a table or database
    /// problem, 30 and 999 errors while working and 1000 overall success, so success is not the
    /// zero value. Names that mean the same thing share one value.
    /// </summary>
    public enum DatenBankStatus
    {
        VerbindungHergestellt = 0,
        Verbunden = VerbindungHergestellt,
        VerbindungNichtHergestellt = 1,
        KeineDatenbankVerbindung = VerbindungNichtHergestellt,
        DatenbankIstNichtVerfügbar = VerbindungNichtHergestellt,
        VerbindungAbgewiesenUnbekannterBenutzerOderFalschesPasswort = 2,
        Unbekannter_DatenBankBenutzer = VerbindungAbgewiesenUnbekannterBenutzerOderFalschesPasswort,
        AuthentifizierungFehlgeschlagen = VerbindungAbgewiesenUnbekannterBenutzerOderFalschesPasswort,
        VerbindungstypNichtUnterstützt = 3,
        VerbindungNichtInitialisiert = 4,
        VerbindungKonnteNichtHergestelltWerden = 5,
        DatenbankServer_NichtErreichbar = VerbindungKonnteNichtHergestelltWerden,
        VerbindungBereitsHergestellt = 6,

        ZeitablaufDesVorgangs = 20,
        Verbindungsabbruch = 21,
        ServerNichtBekannt = 22,
        VerbindungAbgelehnt = 23,
        
        TabelleNichtVorhanden = 10,
        KeineNutzerdatenbank = 11,

        DatenbankVerbunden_Fehler_BeiDerKommunikation = 30,
        UnbekanntesProgrammError = 999,
        
        /// <summary>
        /// A default-initialised DatenBankStatus is VerbindungHergestellt (0), not AllesOK; callers
        /// testing for success must compare against the right value.
        /// </summary>
        AllesOK = 1000,
        Befehl_Erfolgreich_Ausgeführt = AllesOK
    }
}
