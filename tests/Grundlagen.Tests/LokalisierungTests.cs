/*
 * Switches Lokalisierung.Sprache and checks that resource strings and error and status texts
 * follow it. The setter is global, so the class is in the "Sprache" collection, whose tests xUnit
 * does not run in parallel, and the first test restores de-DE in finally.
 */
using System.Globalization;
using Xunit;
using L = Lokalisierung.Lokalisierung;
using Ressourcen = Lokalisierung.Properties.Resources;

namespace Grundlagen.Tests
{
    [Collection("Sprache")]
    public class LokalisierungTests
    {
        [Fact]
        public void Sprache_WechseltDieTexte()
        {
            try
            {
                L.Sprache = new CultureInfo("en-GB");
                Assert.Equal("View", Ressourcen.Labels_Ansicht);
                Assert.Equal("Function not supported", L.FehlerMeldungen.GetText(38));
                L.Sprache = new CultureInfo("de-DE");
                Assert.Equal("Ansicht", Ressourcen.Labels_Ansicht);
            }
            finally
            {
                L.Sprache = new CultureInfo("de-DE");
            }
        }

        [Fact]
        public void FehlerMeldungen_BekannterUndUnbekannterCode()
        {
            L.Sprache = new CultureInfo("de-DE");
            // der Treiber meldet -38, das Modell speichert 38: beide ergeben denselben Text
            Assert.Equal("Funktion wird nicht unterstützt", L.FehlerMeldungen.GetText(-38));
            Assert.Equal(L.FehlerMeldungen._enum.Messwertfehler1000, L.FehlerMeldungen.GetEnum(1000));
            // An unknown code yields a generic text with its number instead of an exception or an
            // empty string.
            Assert.Equal("Fehler 4711", L.FehlerMeldungen.GetText(4711));
        }

        [Fact]
        public void SystemStatus_NenntJedesGesetzteBit()
        {
            L.Sprache = new CultureInfo("de-DE");
            Assert.Equal("", L.SystemStatus.GetText(0));
            // Two set bits give two comma-separated parts; 0 gives the empty string.
            string str_Text = L.SystemStatus.GetText(L.SystemStatus.SystemStatusÜberMaxAlarm | L.SystemStatus.SytemStatusÜberMessBereich);
            Assert.Equal(2, str_Text.Split(',').Length);
        }
    }
}
