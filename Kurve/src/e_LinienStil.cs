namespace Kurve
{
    /// <summary>
    /// Linienart einer Kurve; die Reihenfolge ist die der Auswahlliste in uc_LinienEinstellungen.
    /// </summary>
    public enum e_LinienStil
    {
        Durchgezogen,
        Strichliert,
        Punktiert,
        StrichPunkt
    }
}
