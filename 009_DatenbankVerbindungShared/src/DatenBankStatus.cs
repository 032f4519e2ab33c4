namespace DatenbankVerbindungShared
{
    /// <summary>
    /// Status codes 0 to 5 describe the connection, 10 a table problem and 1000 overall success, so
    /// success is not the zero value.
    /// </summary>
    public enum DatenBankStatus
    {
        VerbindungHergestellt = 0,
        VerbindungNichtHergestellt = 1,
        VerbindungAbgewiesenUnbekannterBenutzerOderFalschesPasswort = 2,
        VerbindungstypNichtUnterstützt = 3,
        VerbindungNichtInitialisiert = 4,
        VerbindungKonnteNichtHergestelltWerden = 5,
        
        TabelleNichtVorhanden = 10,
        
        /// <summary>
        /// A default-initialised DatenBankStatus is VerbindungHergestellt (0), not AllesOK; callers
        /// testing for success must compare against the right value.
        /// </summary>
        AllesOK = 1000
    }
}
