/*
 * Builds a three-line template for the configuration string: each line is a fixed label followed
 * by placeholder {0}, {1} or {2}.
 */
using Lokalisierung;
using KanalBeschreibung;
namespace MinMaxStatusÜberwachung
{
    public static class Konfiguration
    {
        public static string[] EinzelStrings = new string[] { "ArtDerÜberwachung:", "nSchaltZustand:", "nImFehlerFall:" };
        public static string FormatString = 
            string.Format("{0}{3}\r\n{1}{4}\r\n{2}{5}", EinzelStrings[0], EinzelStrings[1], EinzelStrings[2], "{0}", "{1}", "{2}");
    }
}
