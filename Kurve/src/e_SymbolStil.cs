namespace Kurve
{
    /// <summary>
    /// Symbol an den Messpunkten einer Kurve; die Reihenfolge ist die der Auswahlliste in
    /// uc_LinienEinstellungen.
    /// </summary>
    public enum e_SymbolStil
    {
        Kreuz,
        Punkt,
        Kreis,
        Keines
    }
}
