namespace MeldungsAusgabe {
    [System.Serializable]
    public enum ArtDerMeldung : int {
        /// <summary>
        /// Values are gapped by tens above errors; keep existing numbers stable because serialized
        /// events store them.
        /// </summary>
        AnwendungsFehler = 0,
        KritischerFehler = 1,
        EingabeFehler = 2,
        VerbindungsFehler = 3,
        Warnung = 10,
        Information = 20,
        // eine Information mit der Zeitspanne, die sie begleitet, als zweitem Parameter
        InformationZurBegleitung = 21,
        ZyklusZeitÜberschritten = 30
    }
}
