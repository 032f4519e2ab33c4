/*
 * Drives a Kanal through WertSetzen and reads its properties back. The tests cover several names
 * for the same quantity, error codes that hide a value, tracking of status-bit changes, and a
 * Modul whose error and status flags count only channels in recording. Each test builds a fresh
 * channel with the same serial, channel number 1 and module type text, so no state is shared
 * between tests.
 */
using System;
using WerteTypen;
using Xunit;
using static KanalBeschreibung.KanalBeschreibung;

namespace Grundlagen.Tests
{
    public class KanalTests
    {
        private static Kanal NeuerKanal()
        {
            return new Kanal(4001234m, 1, "EBT-IF3");
        }

        [Fact]
        public void WertSetzen_GibtMesswertAlarmUndBereichZurück_UnterJedemNamen()
        {
            Kanal k = NeuerKanal();
            // die Namen von 002, 006, 008 und 018 für dieselben Größen
            k.WertSetzen(WerteTyp.Anzeigewert, DateTime.UtcNow, 21.5, 0, true);
            k.WertSetzen(WerteTyp.i32_AlarmMin, DateTime.UtcNow, -5.0, 0, true);
            k.WertSetzen(WerteTyp.AlarmMaxGrenze, DateTime.UtcNow, 40.0, 0, true);
            k.WertSetzen(WerteTyp.AnzeigeBereichMin, DateTime.UtcNow, -20.0, 0, true);
            k.WertSetzen(WerteTyp.eAnzeigeMax, DateTime.UtcNow, 80.0, 0, true);
            k.WertSetzen(WerteTyp.MessbereichMinimum, DateTime.UtcNow, -50.0, 0, true);
            k.WertSetzen(WerteTyp.ModulBereichMaximum, DateTime.UtcNow, 150.0, 0, true);

            Assert.Equal(21.5, k.AnzeigeMesswert);
            Assert.Equal(-5.0, k.AlarmMinWert);
            Assert.Equal(40.0, k.AlarmMaxWert);
            Assert.Equal(-20.0, k.AnzeigeBereichMinWert);
            Assert.Equal(80.0, k.AnzeigeBereichMaxWert);
            Assert.Equal(-50.0, k.MessBereichMinWert);
            Assert.Equal(150.0, k.MessBereichMaxWert);
        }

        [Fact]
        public void Fehlercode_VerdecktDenWert_UndNichtUnterstütztIstKeinWert()
        {
            Kanal k = NeuerKanal();
            // After a reading with code 1001, AnzeigeMesswert is null although 13.0 was passed,
            // and the code is reported under WerteTyp.Messwert, another name for the same
            // quantity.
            k.WertSetzen(WerteTyp.eAnzeigeMesswert, DateTime.UtcNow, 12.0, 0, true);
            k.WertSetzen(WerteTyp.eAnzeigeMesswert, DateTime.UtcNow, 13.0, 1001, true);
            Assert.Null(k.AnzeigeMesswert);
            Assert.Equal(1001, k.FehlerCode(WerteTyp.Messwert));

            // ein Schreibbefehl mit Fehler behält den alten Wert und merkt sich den Schreibfehler
            k.WertSetzen(WerteTyp.eAlarmMaxWert, DateTime.UtcNow, 30.0, 0, true);
            // With the last argument false, code 25 counts as a failed write: the earlier 30.0
            // stays, and 25 is kept as SchreibFehlerCode.
            k.WertSetzen(WerteTyp.eAlarmMaxWert, DateTime.UtcNow, 35.0, 25, false);
            Assert.Equal(30.0, k.AlarmMaxWert);
            Assert.Equal(25, k.SchreibFehlerCode(WerteTyp.AlarmMax));

            // Code 38 with a successful call still clears the value, so an unsupported function
            // yields no value rather than the 1.0 passed.
            k.WertSetzen(WerteTyp.eAlarmMinWert, DateTime.UtcNow, 1.0, 38, true);
            Assert.Null(k.AlarmMinWert);
        }

        [Fact]
        public void StatusCode_MeldetÄnderungUndGesetzteUndGelöschteBits()
        {
            Kanal k = NeuerKanal();
            // Worked example: going from 2 to 1 sets bit value 1 and clears bit value 2; setting 1
            // again changes nothing, so the change flag turns false.
            k.WertSetzen(WerteTyp.eStatuscode, DateTime.UtcNow, 2, 0, true);
            k.WertSetzen(WerteTyp.eStatuscode, DateTime.UtcNow, 1, 0, true);
            Assert.True(k.StatusCodeHatSichGeändert);
            Assert.Equal(1, k.StatusCode_Gesetzt);
            Assert.Equal(2, k.StatusCode_Gelöscht);

            k.WertSetzen(WerteTyp.eStatuscode, DateTime.UtcNow, 1, 0, true);
            Assert.False(k.StatusCodeHatSichGeändert);
        }

        [Fact]
        public void Modul_MeldetNurEchteFehlerUndStatusVonAufgezeichnetenKanälen()
        {
            Modul m = new Modul(4001234m, "EBT-IF3");
            Kanal k = NeuerKanal();
            m.KanalHinzufügen(k);
            k.VerwendeKanalInAufzeichnung = true;

            // Code 1100 leaves IstEinFehlerVorhanden false, while code 5 makes it true; setting
            // VerwendeKanalInAufzeichnung to false later turns both module flags off without
            // another WertSetzen.
            k.WertSetzen(WerteTyp.eAnzeigeMesswert, DateTime.UtcNow, 0.0, 1100, true);
            Assert.False(m.IstEinFehlerVorhanden);
            k.WertSetzen(WerteTyp.eAnzeigeMesswert, DateTime.UtcNow, 0.0, 5, true);
            Assert.True(m.IstEinFehlerVorhanden);

            k.WertSetzen(WerteTyp.eStatuscode, DateTime.UtcNow, 4, 0, true);
            Assert.True(m.IstEinStatusVorhanden);
            k.VerwendeKanalInAufzeichnung = false;
            Assert.False(m.IstEinFehlerVorhanden);
            Assert.False(m.IstEinStatusVorhanden);
        }
    }
}
